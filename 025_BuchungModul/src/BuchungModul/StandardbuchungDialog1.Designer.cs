namespace BuchungModul
{
	// Designer part of the posting dialog. The dialog's two code files are still left out of the
	// build (see Fenvito.csproj); until they join, this part holds what the open items read of it.
	public partial class StandardbuchungDialog1 : WindowsControlLibrary.FenvitoBaseForm
	{
		/// <summary>The entry being edited in the open dialog (set in StandardbuchungDialog1.cs).</summary>
		private static Standardbuchung statBuchung;

		// Repeats StandardbuchungDialog1BW.cs:208 while that file is left out; drop it when it joins.
		public static Standardbuchung AktuelleBuchung => statBuchung;

		public StandardbuchungDialog1(Benutzerverwaltung.User user)
			: base(user, CallaTia.LizenzTyp.RW)
		{
		}

		/// <summary>The dialog for a posting of the origin (the main menu's manual posting); the entry is optional.</summary>
		public StandardbuchungDialog1(Benutzerverwaltung.User user, WindowsControlLibrary.Herkunft herkunft, Standardbuchung buchung)
			: this(user)
		{
		}

		// Repeats StandardbuchungDialog1BW.cs:95 while that file is left out; drop it when it joins.
		public void FocusSetzen()
		{
		}
	}
}
