using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Base of the program's small modal dialogs: a button row at the bottom with OK and
	/// Abbrechen, which close the dialog with DialogResult OK or Cancel.
	/// </summary>
	public class FenvitoDialog : Form
	{
		private readonly Button okButton = new Button();
		private readonly Button abbrechenButton = new Button();

		public FenvitoDialog()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			okButton.Text = "OK";
			okButton.DialogResult = DialogResult.OK;
			abbrechenButton.Text = "Abbrechen";
			abbrechenButton.DialogResult = DialogResult.Cancel;
			FlowLayoutPanel leiste = new FlowLayoutPanel();
			leiste.Dock = DockStyle.Bottom;
			leiste.Height = 34;
			leiste.FlowDirection = FlowDirection.RightToLeft;
			leiste.Controls.Add(abbrechenButton);
			leiste.Controls.Add(okButton);
			Controls.Add(leiste);
			AcceptButton = okButton;
			CancelButton = abbrechenButton;
		}

		/// <summary>The dialog's OK button.</summary>
		public Button OkButton { get { return okButton; } }

		/// <summary>The dialog's cancel button.</summary>
		public Button AbbrechenButton { get { return abbrechenButton; } }
	}
}
