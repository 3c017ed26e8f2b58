namespace PPS.Einkauf.Datenklassen
{
	/// <summary>
	/// A purchase document's kind as the control centre shows it: the stored kind (belegtyp, the
	/// numbers of Belegart and BelegeModul.BelegTyp), refined for a placed order by whether the
	/// supplier confirmed its date.
	/// </summary>
	public enum Einkaufbelegtyp
	{
		Bestellung = Belegart.Bestellungbestellt,
		Angebot = Belegart.Bestellungabvorläufig,
		Rücklieferung = Belegart.Bestellungrücklieferung,
		/// <summary>A placed order without a confirmed date.</summary>
		Bestellung_unklar = 1000,
		/// <summary>A placed order with the supplier's confirmed date.</summary>
		Bestellung_bestätigt = 1001
	}
}
