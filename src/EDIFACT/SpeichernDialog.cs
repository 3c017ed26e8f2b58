/*
 * Shows a name field prefilled with the profile's current name and reads the entered text back
 * through ProfilName.
 */
using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace EDIFACT
{
	/// <summary>Asks for the name a profile is saved under.</summary>
	public class SpeichernDialog : FenvitoDialog
	{
		private readonly Label lbName = new Label();
		private readonly TextBox tbName = new TextBox();

		public SpeichernDialog(string profilName)
		{
			Text = Sprachtools.Translate("Profil speichern");
			ClientSize = new System.Drawing.Size(320, 100);
			lbName.Text = Sprachtools.Translate("Name");
			lbName.SetBounds(12, 15, 60, 20);
			tbName.SetBounds(80, 12, 228, 20);
			tbName.Text = profilName;
			Controls.Add(lbName);
			Controls.Add(tbName);
		}

		/// <summary>The name entered.</summary>
		public string ProfilName
		{
			// The text comes back as typed, without trimming, so an empty or blank-padded name
			// reaches the caller unchanged.
			get { return tbName.Text; }
		}
	}
}
