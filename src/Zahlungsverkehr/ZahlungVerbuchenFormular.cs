/*
 * A window that posts payments. The search panel lists payments, and picking one fills its
 * position list. The posting button takes the account, document date, number and text from the
 * fields on the right and posts every selected payment in one new Sitzung. It then searches again
 * so the list shows the current state.
 */
using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using BuchungModul;
using CallaTia;
using FiBuModul;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace Zahlungsverkehr
{
	/// <summary>
	/// Posts payment runs: the search panel lists the payments not yet posted and their positions;
	/// the selected payments are posted in one new session against the bank account given, with
	/// document date, number and text.
	/// </summary>
	public class ZahlungVerbuchenFormular : FenvitoBaseForm
	{
		private ZahlungSuchPanel ucSuchPanel;
		private DecimalTextBox tbKonto;
		private DateTimePicker dateBelegdatum;
		private FenvitoTextBox tbBelegNr;
		private FenvitoTextBox tbBuchungstext;
		private FenvitoButton buVerbuchen;

		public ZahlungVerbuchenFormular(User user) : base(user, LizenzTyp.RW)
		{
			InitializeComponent();
			ucSuchPanel.User = user;
			// The document date starts at the date the database connection reports.
			dateBelegdatum.Value = user.Datenbankverbindung.GetDate();
			ucSuchPanel.SucheBeginnen();
		}

		private void InitializeComponent()
		{
			ucSuchPanel = new ZahlungSuchPanel();
			tbKonto = new DecimalTextBox();
			dateBelegdatum = new DateTimePicker();
			tbBelegNr = new FenvitoTextBox();
			tbBuchungstext = new FenvitoTextBox();
			buVerbuchen = new FenvitoButton();
			SuspendLayout();
			ucSuchPanel.Dock = DockStyle.Left;
			ucSuchPanel.ZahlungListView.SelectedIndexChanged += new EventHandler(ZahlungListView_SelectedIndexChanged);
			tbKonto.Format = "0";
			Zeile("Bankkonto", tbKonto, 0);
			Zeile("Belegdatum", dateBelegdatum, 1);
			Zeile("Belegnummer", tbBelegNr, 2);
			Zeile("Buchungstext", tbBuchungstext, 3);
			buVerbuchen.Text = Sprachtools.Translate("Verbuchen");
			buVerbuchen.SetBounds(610, 170, 150, 25);
			buVerbuchen.Click += new EventHandler(buVerbuchen_Click);
			Controls.Add(buVerbuchen);
			Controls.Add(ucSuchPanel);
			ClientSize = new System.Drawing.Size(780, 620);
			Name = "ZahlungVerbuchenFormular";
			Text = Sprachtools.Translate("Zahlungen verbuchen");
			ResumeLayout(false);
		}

		/// <summary>
		/// Rows are 30 pixels apart from y 50, so row 3 ends above the post button at y 170.
		/// </summary>
		private void Zeile(string text, Control c, int zeile)
		{
			Label la = new Label();
			la.Text = Sprachtools.Translate(text);
			la.SetBounds(460, 50 + 30 * zeile, 140, 21);
			c.SetBounds(610, 50 + 30 * zeile, 150, 21);
			Controls.Add(la);
			Controls.Add(c);
		}

		/// <summary>Shows the positions of the selected payment.</summary>
		private void ZahlungListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The list is cleared first, so when nothing is selected the position list stays
			// empty.
			ucSuchPanel.PositionListView.Items.Clear();
			if (ucSuchPanel.ZahlungListView.SelectedItems.Count > 0)
				ucSuchPanel.FillZahlungPositionListView((int)ucSuchPanel.ZahlungListView.SelectedItems[0].Tag);
		}

		/// <summary>Posts the selected payments in a new session.</summary>
		private void buVerbuchen_Click(object sender, EventArgs e)
		{
			// With no selection the click does nothing and the list is not searched again.
			if (ucSuchPanel.ZahlungListView.SelectedItems.Count == 0)
				return;
			try
			{
				if (tbKonto.Value <= 0)
					throw new ApplicationException(Sprachtools.Translate("Geben Sie bitte das Bankkonto an."));
				IKontoInterface konto = KontoFactory.CreateKonto(user, (int)tbKonto.Value, KontoArt.Sachkonto);
				// All selected payments share this one session.
				Sitzung sitzung = new Sitzung(user);
				foreach (ListViewItem item in ucSuchPanel.ZahlungListView.SelectedItems)
					new Zahlung(user, (int)item.Tag).Verbuchen(sitzung, konto, dateBelegdatum.Value.Date, tbBelegNr.Text, tbBuchungstext.Text);
			}
			catch (ApplicationException ex)
			{
				// A failure stops the loop; payments posted before it stay posted. Exceptions
				// other than ApplicationException are not caught here.
				FenvitoEvents.Notification(ex);
			}
			// This runs after a failure too, so the list always shows the current state.
			ucSuchPanel.SucheBeginnen();
		}
	}
}
