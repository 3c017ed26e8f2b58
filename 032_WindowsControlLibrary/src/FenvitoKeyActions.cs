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
		ListviewChange,
		/// <summary>Moves the selected entry of an ordered list up (two keys can do it).</summary>
		SequenceListBoxHochsetzen,
		SequenceListBoxHochsetzen2,
		/// <summary>Moves the selected entry of an ordered list down.</summary>
		SequenceListBoxRunterSetzen,
		SequenceListBoxRunterSetzen2,
		/// <summary>Jump to the search list of the mask.</summary>
		ClientSearch,
		/// <summary>Print (the name some windows use for AppPrint).</summary>
		Drucken = AppPrint,
		Speichern = AppSave,
		OK = ApplyData,
		ÜbertragWaWi,
		SchnellKalkulieren,
		Grafik,
		Archivieren
	}
}
