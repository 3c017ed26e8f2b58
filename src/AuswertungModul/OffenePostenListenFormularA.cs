/*
 * Lists and prints open items. Each change of partner kind, key date or account range calls
 * Suchen, which copies the mask's choice into the search panel and restarts its search, so the
 * panel keeps the settings of the list shown. Printing reads back from that panel: the head takes
 * the key date and the panel's partner kind, and Druckdaten turns the panel's list view into the
 * report's table.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using FiBuModul;
using FormularModul;
using WindowsControlLibrary;
using Fenvito.Mailing;

namespace AuswertungModul
{
	/// <summary>
	/// The open-item list: its mask chooses customers or suppliers, the key date and, if wanted,
	/// an account range; the search panel lists their open items (OffenePostenSuchPanelA).
	/// Printing hands the list as shown to the report 10/1/5.
	/// </summary>
	public class OffenePostenListenFormularA : FenvitoBaseForm
	{
		private OffenePostenSuchPanelA ucSuchPanel;
		private FenvitoTabControl tcFormular;
		private TabPage tabAuswahl;
		private FenvitoRadioButton raKunden;
		private FenvitoRadioButton raLieferanten;
		private FenvitoDatePicker dateBis;
		private KontoPicker ucKontoVon;
		private KontoPicker ucKontoBis;
		private MailMessage emh = new MailMessage();

		public OffenePostenListenFormularA(User user) : base(user, LizenzTyp.RW)
		{
			InitializeComponent();
			InitFenvitoBaseClass(ucSuchPanel, tcFormular, false);
			toolBar.Buttons.Clear();
			toolBar.Buttons.AddRange(new ToolBarButton[] { buDrucken, buHilfe, buBeenden });
			// Both pickers offer person accounts only, and each new pick reruns the search.
			foreach (KontoPicker picker in new KontoPicker[] { ucKontoVon, ucKontoBis })
			{
				picker.user = user;
				picker.SetKontoArt();
				picker.NurPersonKonto = true;
				picker.AuswahlGeändert += delegate { Suchen(); };
			}
			// The date is set before its ContentChanged handler is attached, so this does not
			// search; the first search comes from checking raKunden below.
			dateBis.Value = DateTime.Today;
			// Only raKunden is watched: picking suppliers unchecks it, which raises this event
			// too.
			raKunden.CheckedChanged += delegate { Suchen(); };
			dateBis.ContentChanged += delegate { Suchen(); };
			raKunden.Checked = true;
		}

		/// <summary>Hands the mask's choice to the search panel and lists the open items.</summary>
		private void Suchen()
		{
			ucSuchPanel.GeschäftspartnerTyp = raKunden.Checked ? GeschäftspartnerTyp.Kunde : GeschäftspartnerTyp.Lieferant;
			ucSuchPanel.DatumBis = dateBis.FenvitoValue;
			ucSuchPanel.KontoVon = ucKontoVon.Konto;
			ucSuchPanel.KontoBis = ucKontoBis.Konto;
			ucSuchPanel.SucheBeginnen();
		}

		protected override void Drucken()
		{
			try
			{
				ArrayList parameter = AuswertungsDruck.Parameter(user, dateBis.Value.ToShortDateString());
				parameter.Add(new FormParam("Geschäftspartner", ucSuchPanel.GeschäftspartnerTyp.Bezeichnung));
				parameter.Add(new FormParam("SeiteJeFirma", AuswertungEinrichtung.GetEinrichtung(user).SeiteJeFirma));
				AuswertungsDruck.Vorschau(user, 5, Text, parameter, Druckdaten(ucSuchPanel), emh);
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
		}

		/// <summary>
		/// The report's data: the table "OffenePosten" with the panel's list as shown, one column
		/// per list column (named by its header), one row per open item.
		/// </summary>
		public static DataSet Druckdaten(OffenePostenSuchPanelA panel)
		{
			DataTable table = new DataTable("OffenePosten");
			foreach (ColumnHeader spalte in panel.OPListView.Columns)
				table.Columns.Add(spalte.Text.Trim());
			foreach (ListViewItem item in panel.OPListView.Items)
			{
				DataRow row = table.NewRow();
				foreach (ColumnHeader spalte in panel.OPListView.Columns)
					row[spalte.Index] = item.SubItems[spalte.Index].Text;
				table.Rows.Add(row);
			}
			DataSet ds = new DataSet("OffenePosten");
			ds.Tables.Add(table);
			return ds;
		}

		private void InitializeComponent()
		{
			ucSuchPanel = new OffenePostenSuchPanelA();
			tcFormular = new FenvitoTabControl();
			tabAuswahl = new TabPage(Fenvito.Globalization.Sprachtools.Translate("Auswahl"));
			raKunden = new FenvitoRadioButton();
			raLieferanten = new FenvitoRadioButton();
			dateBis = new FenvitoDatePicker();
			ucKontoVon = new KontoPicker();
			ucKontoBis = new KontoPicker();
			SuspendLayout();
			tcFormular.Dock = DockStyle.Top;
			tcFormular.Height = 150;
			tcFormular.Controls.Add(tabAuswahl);
			raKunden.Text = Fenvito.Globalization.Sprachtools.Translate("Kunden");
			raKunden.SetBounds(120, 8, 110, 21);
			raLieferanten.Text = Fenvito.Globalization.Sprachtools.Translate("Lieferanten");
			raLieferanten.SetBounds(240, 8, 110, 21);
			tabAuswahl.Controls.Add(raKunden);
			tabAuswahl.Controls.Add(raLieferanten);
			string[] beschriftungen = { "Stichtag", "Konto von", "Konto bis" };
			Control[] felder = { dateBis, ucKontoVon, ucKontoBis };
			for (int i = 0; i < felder.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = Fenvito.Globalization.Sprachtools.Translate(beschriftungen[i]);
				label.SetBounds(8, 36 + i * 28, 110, 21);
				felder[i].SetBounds(120, 36 + i * 28, i == 0 ? 100 : 200, 21);
				tabAuswahl.Controls.Add(label);
				tabAuswahl.Controls.Add(felder[i]);
			}
			ucSuchPanel.Dock = DockStyle.Fill;
			ClientSize = new System.Drawing.Size(800, 560);
			Controls.Add(tcFormular);
			Controls.Add(ucSuchPanel);
			Controls.SetChildIndex(tcFormular, 0);
			Controls.SetChildIndex(ucSuchPanel, 0);
			Name = "OffenePostenListenFormularA";
			Text = Fenvito.Globalization.Sprachtools.Translate("Offene Posten");
			WindowState = FormWindowState.Maximized;
			ResumeLayout(false);
		}
	}
}
