namespace BelegeModul
{
	/// <summary>A text line of a document: its number, heading and formatted text.</summary>
	public interface ITextPosition : IPosition
	{
		int BelegPosition { get; set; }
		string Bezeichnung { get; set; }
		/// <summary>The text as RTF.</summary>
		string Rtf { get; set; }
	}
}
