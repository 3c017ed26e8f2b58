namespace WindowsControlLibrary
{
	/// <summary>The actions a key can be bound to.</summary>
	public enum FenvitoKeyActions
	{
		IMAGE_RIGHT,
		/// <summary>Jump to the search list of the mask.</summary>
		ClientSearch,
		/// <summary>Delete the selected entry.</summary>
		Delete
	}
}
