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
		/// <summary>Synchronises the record with its master data.</summary>
		Synchronisieren,
		/// <summary>Print (the name some windows use for AppPrint).</summary>
		Drucken = AppPrint,
		/// <summary>The names the order windows use for the mask commands.</summary>
		Close = AppClose,
		Speichern = AppSave,
		Aktualisieren = AppRefresh,
		Loeschen = AppDelete,
		/// <summary>Cancels a dialog.</summary>
		Cancel = 60,
		/// <summary>The order window's commands: release, complete, withdraw, print its papers, documents.</summary>
		Einsteuern,
		Fertigstellen,
		Aussteuern,
		Materialliste,
		Fertigmeldeschein,
		Lohnschein,
		Dokumente,
		/// <summary>The order list's commands: archive orders, print material list, routing slip, wage slip, archive one order.</summary>
		AufträgeArchivieren,
		DruckenLM,
		DruckenDS,
		DruckenLS,
		Archivieren,
		/// <summary>Names of the manual control centre's dialogs.</summary>
		NeuenDatensatzErstellen = AppNew,
		NeuerEintrag = AppNew,
		Editieren = AppEdit,
		AktuellenDatensatzSpeichern = AppSave,
		/// <summary>Drops the changes of the current record.</summary>
		AktuellenDatensatzVerwerfen = 70,
		Hinzufügen,
		Kopieren,
		Umbenennen,
		EditKey = AppEdit,
		SearchKey = Suchen,
		/// <summary>Keys named after themselves: F5, Escape, Insert, PageUp, PageDown.</summary>
		F5 = 100,
		Escape,
		Insert,
		PageUp,
		PageDown,
		/// <summary>Names some windows use for the actions above.</summary>
		Beenden = AppClose,
		Del = Löschen,
		Neu = AppNew,
		Neuanlage = AppNew,
		Edit = AppEdit,
		MoveUp = SequenceListBoxHochsetzen,
		MoveUpAlternative = SequenceListBoxHochsetzen2,
		MoveDown = SequenceListBoxRunterSetzen,
		MoveDownAlternative = SequenceListBoxRunterSetzen2,
		/// <summary>The names the order tree list uses: page keys, moving a row, deleting and adding one.</summary>
		NextPage = PageDown,
		PrevPage = PageUp,
		MoveRecordUp = SequenceListBoxHochsetzen,
		MoveRecordUpControlOnly = SequenceListBoxHochsetzen2,
		MoveRecordDown = SequenceListBoxRunterSetzen,
		MoveRecordDownControlOnly = SequenceListBoxRunterSetzen2,
		DeleteRecord = AppDelete,
		NewRecord = AppNew,
		NewRecordControlOnly = Insert,
		/// <summary>Actions of the technology windows (a key bound where the window names one).</summary>
		Umschalten = PageDown + 1,
		Wechsel,
		NeuEingeben,
		Override,
		NextArbeitsgang,
		NextWindow,
		PreviousArbeitsgang,
		PreviousWindow,
		PostingShortcut,
		Kalkulieren,
		KalkulierenBenutzerdefiniert,
		NeueTechPosition,
		Transferieren,
		KostenSynchronisation,
		KomplettSynchronisation,
		BaugruppenSynchronisation,
		/// <summary>Names the BDE dialogs use: Escape closes or cancels, Enter confirms or moves on.</summary>
		ESC = Escape,
		Esc = Escape,
		Abbrechen = Escape,
		Enter = NextField,
		EnterKey = NextField,
		EnterNextControl = NextField,
		OK = NextField,
		Accept = NextField,
		New = AppNew,
		Delete = Löschen,
		saveByF5 = F5,
		/// <summary>Keys named after themselves (the BDE correction's commands).</summary>
		F6 = 200,
		F8,
		F12,
		/// <summary>Actions of the calculation window and its dialogs (a key bound where the window names one).</summary>
		ÜbertragWaWi,
		SchnellKalkulieren,
		Grafik,
		/// <summary>Saves a list (the batch quantity dialog confirms with it; no key bound by default).</summary>
		ListenSpeichern = 230
	}
}
