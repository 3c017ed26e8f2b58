namespace BelegeModul
{
	/// <summary>The kinds of documents (the BelegTyp column of the document tables).</summary>
	public enum BelegTyp
	{
		Auftrag = 2,
		Ausgangsrechnung = 3,
		Gutschrift = 4,
		InLieferung = 5,
		Bestellung = 6,
		Eingangsrechnung = 7,
		Baueinkauf = 8
	}
}
