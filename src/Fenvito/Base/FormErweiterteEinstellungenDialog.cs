/*
 * A fixed-size dialog that holds two checkboxes in a group box and an OK button. Its two bool
 * properties read and write the boxes' Checked state directly, so a caller sets them before
 * showing the dialog and reads them after it closes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Fenvito.Base
{
	/// <summary>
	/// The search panels' advanced settings: search when the window opens, search automatically
	/// while typing. Search panels derive from it to add their own options to the group box.
	/// </summary>
	public class FormErweiterteEinstellungenDialog : Form
	{
		/// <summary>
		/// Subclasses add their own option controls here; at 72 pixels high it just fits the two
		/// checkboxes at y 20 and 44.
		/// </summary>
		protected GroupBox groupBox = new GroupBox();
		protected CheckBox cbSucheBeimStart = new CheckBox();
		protected CheckBox cbAutomatischeSuche = new CheckBox();
		protected ToolTip toolTip = new ToolTip();
		protected Button buOK = new Button();

		public FormErweiterteEinstellungenDialog()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Text = Fenvito.Globalization.Sprachtools.Translate("Erweiterte Einstellungen");
			groupBox.Location = new Point(1, 1);
			groupBox.Size = new Size(221, 72);
			cbSucheBeimStart.Text = Fenvito.Globalization.Sprachtools.Translate("Suche beim Start");
			cbSucheBeimStart.Location = new Point(12, 20);
			cbSucheBeimStart.AutoSize = true;
			cbAutomatischeSuche.Text = Fenvito.Globalization.Sprachtools.Translate("Automatische Suche");
			cbAutomatischeSuche.Location = new Point(12, 44);
			cbAutomatischeSuche.AutoSize = true;
			groupBox.Controls.Add(cbSucheBeimStart);
			groupBox.Controls.Add(cbAutomatischeSuche);
			buOK.Text = "OK";
			buOK.DialogResult = DialogResult.OK;
			// Anchored to the bottom right, the button stays in that corner when a subclass makes
			// the dialog larger.
			buOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buOK.Location = new Point(140, 108);
			Controls.Add(groupBox);
			Controls.Add(buOK);
			// Enter closes the dialog with DialogResult.OK, just as clicking the button does.
			AcceptButton = buOK;
		}

		public bool SucheBeimStart
		{
			get { return cbSucheBeimStart.Checked; }
			set { cbSucheBeimStart.Checked = value; }
		}

		public bool AutomatischeSuche
		{
			get { return cbAutomatischeSuche.Checked; }
			set { cbAutomatischeSuche.Checked = value; }
		}
	}
}
