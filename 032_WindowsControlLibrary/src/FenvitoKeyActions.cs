namespace WindowsControlLibrary
{
	/// <summary>The actions a key can be bound to.</summary>
	public enum FenvitoKeyActions
	{
		IMAGE_RIGHT,
		ApplyData,
		ExecuteLink,
		ExecuteEMail,
		NextField,
		NextFieldAlt1,
		PrevField,
		PrevFieldAlt1,
		Löschen,
		/// <summary>Jump to the search list of the mask.</summary>
		ClientSearch
	}
}
