namespace BelegeModul
{
	/// <summary>
	/// Kind of document (einkaufbeleg.eBelegTyp).
	/// </summary>
	public enum BelegTyp
	{
		Ausgangsrechnung = 1,
		Gutschrift = 2,
		Eingangsrechnung = 3,
		Baueinkauf = 4
	}
}
