namespace BelegeModul
{
	/// <summary>Purchase or sales side of a document.</summary>
	public enum EinkaufVerkauf
	{
		Einkauf,
		Verkauf
	}
}
