namespace WindowsControlLibrary
{
	/// <summary>
	/// Positions of the toolbar pictures in a form's image list (its imageList1), for the buttons
	/// a form adds to the standard toolbar.
	/// </summary>
	public enum Images
	{
		/// <summary>Floppy disc: write a file.</summary>
		Disc = 2,
		/// <summary>Circular arrows: refresh.</summary>
		Reload = 12,
		/// <summary>Waste bin: discard.</summary>
		Button_Trash = 13
	}
}
