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
		Löschen
	}
}
