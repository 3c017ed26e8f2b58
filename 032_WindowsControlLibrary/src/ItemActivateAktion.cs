namespace WindowsControlLibrary
{
	/// <summary>What an editable list does when an item is activated (double click, Enter).</summary>
	public enum ItemActivateAktion
	{
		Keine,
		Bearbeiten
	}
}
