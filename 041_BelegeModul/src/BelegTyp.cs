namespace BelegeModul
{
	/// <summary>The kind of a document (column BelegTyp of the document tables).</summary>
	public enum BelegTyp
	{
		InLieferung = 5
	}
}
