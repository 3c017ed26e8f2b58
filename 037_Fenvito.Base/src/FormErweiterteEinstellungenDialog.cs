using System.Windows.Forms;

namespace Fenvito.Base
{
	/// <summary>The extended settings of a search panel: search at its start, search on its own while typing.</summary>
	public class FormErweiterteEinstellungenDialog : WindowsControlLibrary.FenvitoDialog
	{
		private readonly CheckBox cbSucheBeimStart = new CheckBox();
		private readonly CheckBox cbAutomatischeSuche = new CheckBox();

		public FormErweiterteEinstellungenDialog()
		{
			Text = Fenvito.Globalization.Sprachtools.Translate("Erweiterte Einstellungen");
			ClientSize = new System.Drawing.Size(300, 110);
			cbSucheBeimStart.Text = Fenvito.Globalization.Sprachtools.Translate("Suche beim Start");
			cbSucheBeimStart.SetBounds(12, 12, 276, 20);
			cbAutomatischeSuche.Text = Fenvito.Globalization.Sprachtools.Translate("Automatische Suche");
			cbAutomatischeSuche.SetBounds(12, 38, 276, 20);
			Controls.Add(cbSucheBeimStart);
			Controls.Add(cbAutomatischeSuche);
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
