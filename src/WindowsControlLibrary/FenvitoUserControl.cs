using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A user control of the program's masks.</summary>
	public class FenvitoUserControl : UserControl
	{
		/// <summary>Keeps the control's settings for the user; called when the control is disposed.</summary>
		protected virtual void BenutzereinstellungenSpeichern()
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && !DesignMode && Benutzerverwaltung.User.Current != null)
				BenutzereinstellungenSpeichern();
			base.Dispose(disposing);
		}
	}
}
