using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>
	/// Shows the bookings of one account (its account sheet): the booking search panel set to
	/// the account's number lists its booking lines (F11 in the account pickers).
	/// </summary>
	public class KontenBuchungenDialog : FenvitoBaseDialog
	{
		private readonly string kontoNr;
		private BuchungSuchPanel1 ucSuchPanel;

		public KontenBuchungenDialog(User user, string kontoNr)
		{
			this.kontoNr = kontoNr;
			InitializeComponent();
			ucSuchPanel.User = user;
			ucSuchPanel.SetParameter(kontoNr);
			ucSuchPanel.SucheBeginnen();
		}

		private void InitializeComponent()
		{
			ucSuchPanel = new BuchungSuchPanel1();
			SuspendLayout();
			ucSuchPanel.Dock = DockStyle.Fill;
			ClientSize = new System.Drawing.Size(800, 480);
			Controls.Add(ucSuchPanel);
			FormBorderStyle = FormBorderStyle.Sizable;
			Name = "KontenBuchungenDialog";
			Text = Fenvito.Globalization.Sprachtools.Translate("Buchungen Konto {0}", kontoNr);
			ResumeLayout(false);
		}
	}
}
