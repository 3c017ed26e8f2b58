namespace WindowsControlLibrary
{
	/// <summary>The actions a key can be bound to.</summary>
	public enum FenvitoKeyActions
	{
		IMAGE_RIGHT,
		/// <summary>Opens the search of a picker.</summary>
		Suchen,
		/// <summary>Opens the picker beside a field (as IMAGE_RIGHT).</summary>
		ExpandLookup,
		ApplyData,
		ExecuteLink,
		ExecuteEMail,
		NextField,
		NextFieldAlt1,
		PrevField,
		PrevFieldAlt1,
		Löschen,
		AppNew,
		AppEdit,
		AppSave,
		AppDelete,
		AppClose,
		AppRefresh,
		AppPrint,
		ListviewChange
	}
}
