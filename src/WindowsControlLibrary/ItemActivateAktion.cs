namespace WindowsControlLibrary
{
	/// <summary>What activating a row of an editable list does.</summary>
	public enum ItemActivateAktion
	{
		Keine,
		BearbeiteListViewItem,
		Bearbeiten,
		Bearbeitungsform,
		/// <summary>Activating a row adds a new one.</summary>
		Neu,
		/// <summary>Activating a row chooses it (a selection list).</summary>
		ItemAuswählen,
		/// <summary>Activating a row edits it unless it is locked.</summary>
		BearbeitenWennNichtGesperrt,
		Editieren = Bearbeiten,
		/// <summary>Activating a row edits it at once (as BearbeiteListViewItem).</summary>
		Gleich_ItemBearbeiten = BearbeiteListViewItem
	}
}
