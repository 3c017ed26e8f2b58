namespace BelegeModul
{
	/// <summary>How a text line of a document is printed.</summary>
	public enum FormatPositionsTyp
	{
		/// <summary>Only the text.</summary>
		NurText = 0
	}
}
