using System.Windows.Forms;
using Fenvito.Globalization;

namespace Fenvito.Base
{
	/// <summary>
	/// The extended settings of a search panel: search when the window opens, search while typing.
	/// </summary>
	public class FormErweiterteEinstellungenDialog : Form
	{
		private readonly CheckBox cbSucheBeimStart = new CheckBox();
		private readonly CheckBox cbAutomatischeSuche = new CheckBox();
		private readonly Button buOK = new Button();
		private readonly Button buAbbrechen = new Button();

		public FormErweiterteEinstellungenDialog()
		{
			Text = Sprachtools.Translate("Erweiterte Einstellungen");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ClientSize = new System.Drawing.Size(260, 100);
			cbSucheBeimStart.Text = Sprachtools.Translate("Suche beim Start");
			cbSucheBeimStart.SetBounds(12, 12, 230, 20);
			cbAutomatischeSuche.Text = Sprachtools.Translate("Automatische Suche");
			cbAutomatischeSuche.SetBounds(12, 36, 230, 20);
			buOK.Text = Sprachtools.Translate("OK");
			buOK.DialogResult = DialogResult.OK;
			buOK.SetBounds(92, 68, 75, 23);
			buAbbrechen.Text = Sprachtools.Translate("Abbrechen");
			buAbbrechen.DialogResult = DialogResult.Cancel;
			buAbbrechen.SetBounds(173, 68, 75, 23);
			AcceptButton = buOK;
			CancelButton = buAbbrechen;
			Controls.AddRange(new Control[] { cbSucheBeimStart, cbAutomatischeSuche, buOK, buAbbrechen });
		}

		/// <summary>The panel searches when its window opens.</summary>
		public bool SucheBeimStart
		{
			get { return cbSucheBeimStart.Checked; }
			set { cbSucheBeimStart.Checked = value; }
		}

		/// <summary>The panel searches while the search text is typed.</summary>
		public bool AutomatischeSuche
		{
			get { return cbAutomatischeSuche.Checked; }
			set { cbAutomatischeSuche.Checked = value; }
		}
	}
}
