namespace BelegeModul
{
	/// <summary>The kinds of documents (the BelegTyp column of the document tables).</summary>
	public enum BelegTyp
	{
		Auftrag = 2,
		InLieferung = 5,
		Bestellung = 6
	}
}
