namespace WindowsControlLibrary
{
	/// <summary>What activating a row of an editable list does.</summary>
	public enum ItemActivateAktion
	{
		Keine,
		BearbeiteListViewItem,
		Bearbeiten,
		Bearbeitungsform
	}
}
