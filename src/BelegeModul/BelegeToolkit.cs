namespace BelegeModul
{
	/// <summary>Helpers for documents.</summary>
	public static class BelegeToolkit
	{
		/// <summary>The short mark of a document kind used in booking texts, e.g. "AR".</summary>
		public static string BelegTypKurzzeichen(BelegTyp typ)
		{
			switch (typ)
			{
				case BelegTyp.Ausgangsrechnung: return "AR";
				case BelegTyp.Gutschrift: return "GS";
				case BelegTyp.Eingangsrechnung: return "ER";
				case BelegTyp.Baueinkauf: return "BE";
				default: return "";
			}
		}

		/// <summary>An amount of the document as it is shown: rounded to the cent of its currency.</summary>
		public static decimal WertAnzeigen(this IBeleg beleg, decimal wert, WährungsModul.Währung währung)
		{
			return System.Math.Round(wert, 2, System.MidpointRounding.AwayFromZero);
		}
	}
}
