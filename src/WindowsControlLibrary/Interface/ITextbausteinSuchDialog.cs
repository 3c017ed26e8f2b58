namespace WindowsControlLibrary.Interface
{
	/// <summary>A dialog to pick a text block; after OK it holds the block's text.</summary>
	public interface ITextbausteinSuchDialog
	{
		string SelectedRtf { get; }
	}
}
