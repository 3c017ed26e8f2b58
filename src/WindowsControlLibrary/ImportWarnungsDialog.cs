/*
 * Builds a fixed-size warning dialog in code, with a translated message and two buttons; because
 * each button has a DialogResult, clicking it closes the dialog when it is shown modally, and
 * ShowDialog returns OK or Cancel.
 */
using System.Windows.Forms;
using Fenvito.Globalization;

namespace WindowsControlLibrary
{
	/// <summary>Warns before an import writes into the database; OK goes on, Abbrechen stops.</summary>
	public class ImportWarnungsDialog : Form
	{
		public ImportWarnungsDialog()
		{
			Text = Sprachtools.Translate("Achtung");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = false;
			MinimizeBox = false;
			ClientSize = new System.Drawing.Size(360, 120);
			Label text = new Label();
			text.Text = Sprachtools.Translate("Der Import schreibt Daten in die Datenbank. Bitte sichern Sie die Datenbank vorher. Import starten?");
			// The label spans the client width less 12-pixel margins: 12 + 336 + 12 = 360.
			text.SetBounds(12, 12, 336, 60);
			Button ok = new Button();
			ok.Text = Sprachtools.Translate("OK");
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(192, 84, 75, 24);
			Button abbrechen = new Button();
			abbrechen.Text = Sprachtools.Translate("Abbrechen");
			abbrechen.DialogResult = DialogResult.Cancel;
			abbrechen.SetBounds(273, 84, 75, 24);
			Controls.AddRange(new Control[] { text, ok, abbrechen });
			// Enter presses OK and Escape presses Abbrechen, so the keyboard gives the same two
			// results.
			AcceptButton = ok;
			CancelButton = abbrechen;
		}
	}
}
