namespace PPS.Einkauf.Datenklassen
{
	/// <summary>Helpers for Einkaufbelegtyp.</summary>
	public static class EinkaufbelegtypTools
	{
		/// <summary>The short mark put before the document number: "B" for orders, "A" for provisional orders, "R" for returns, else that of the document kind.</summary>
		public static string BelegTypKurzzeichen(this Einkaufbelegtyp typ)
		{
			switch (typ)
			{
				case Einkaufbelegtyp.Bestellung:
				case Einkaufbelegtyp.Bestellung_unklar:
				case Einkaufbelegtyp.Bestellung_bestätigt:
					return "B";
				case Einkaufbelegtyp.Angebot:
					return "A";
				case Einkaufbelegtyp.Rücklieferung:
					return "R";
				default:
					return BelegeModul.BelegeToolkit.BelegTypKurzzeichen((BelegeModul.BelegTyp)(int)typ);
			}
		}
	}
}
