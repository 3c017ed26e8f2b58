/*
 * Shows booking journal search results and prints them as report previews. The constructor builds
 * the designer controls, passes the search panel and tab control to the base form, hides the
 * record-editing buttons and subscribes to the panel's selection event, which turns the print
 * button on or off. Drucken prints the simple journal, the detailed journal or both, depending on
 * which result list has rows. Unless the panel reports a repeat print, it then asks for
 * confirmation before setting the booking print status. Each print method copies its query's rows
 * into a DataSet, adds header parameters and opens a PreviewForm with the form's single
 * MailMessage.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Benutzerverwaltung;
using BuchungModul;
using FormularModul;
using WindowsControlLibrary;
using Fenvito.Globalization;
using Fenvito.Mailing;
namespace AuswertungModul
{
	/// <summary>
	/// A read-only evaluation form: the editing hooks of the base form are overridden with empty
	/// bodies or fixed results, and only printing does any work.
	/// </summary>
	public class BuchungsjournalFormular : FenvitoBaseForm
	{
		private System.Windows.Forms.ImageList imageList1;
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.FenvitoTabControl tcFormular;
		private AuswertungModul.BuchungsjournalSuchPanel ucSuchPanel;
		
		/// <summary>
		/// Created once in the constructor and shared by both print methods. Each method overwrites
		/// Betreff and Anhang before opening the preview, so the values always belong to the most
		/// recent print.
		/// </summary>
		private MailMessage emh;

		public BuchungsjournalFormular(User user) : this(user, false) {}
		/// <summary>
		/// InitializeComponent has to run first, because it creates ucSuchPanel and tcFormular,
		/// which InitFenvitoBaseClass then receives together with the suche flag.
		/// </summary>
		public BuchungsjournalFormular(User user, bool suche) : base(user, CallaTia.LizenzTyp.RW, "26")
		{
			InitializeComponent();
			InitFenvitoBaseClass(ucSuchPanel, tcFormular, suche);

			WindowState = FormWindowState.Maximized;

			emh = new MailMessage();

			// Fills the panel's year selection. ucSuchPanel.Jahr is later passed to both reports
			// as the "Jahr" parameter.
			ucSuchPanel.CobJahrFüllen();
			LeereMaskeLaden(tcFormular);
			Editiermodus(false);
			DefaultButtons();
			// Subscribed after the default buttons are set, so each later selection change in the
			// panel re-evaluates buDrucken.
			ucSuchPanel.AuswahlGeändert += new EventHandler(SucheAusgewählt);
			ucSuchPanel.SuchfeldFokussieren();


		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BuchungsjournalFormular));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.ucSuchPanel = new AuswertungModul.BuchungsjournalSuchPanel();
			this.tcFormular = new WindowsControlLibrary.FenvitoTabControl();
			this.SuspendLayout();
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(120, 612);
			this.buOK.Size = new System.Drawing.Size(96, 24);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(224, 612);
			this.buAbbrechen.Size = new System.Drawing.Size(96, 24);
			// 
			// buBeenden
			// 
			this.buBeenden.ToolTipText = "ESC - Beendet dieses Modul";
			// 
			// buDrucken
			// 
			this.buDrucken.ToolTipText = "F9 - Den ausgewählten Datensatz ausdrucken";
			this.buDrucken.Visible = true;
			// 
			// toolBar
			// 
			this.toolBar.Size = new System.Drawing.Size(582, 50);
			this.toolBar.TabIndex = 1;
			// 
			// buHilfe
			// 
			this.buHilfe.ToolTipText = "F1 - Ruft die Hilfe zu diesem Modul auf";
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(328, 612);
			this.buErweitern.Size = new System.Drawing.Size(38, 24);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.AutomatischeSuche = true;
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 50);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.ProtectedSperre = true;
			this.ucSuchPanel.Size = new System.Drawing.Size(496, 592);
			this.ucSuchPanel.SucheBeimStart = true;
			this.ucSuchPanel.TabIndex = 0;
			// 
			// tcFormular
			// 
			this.tcFormular.ControlGuid = new System.Guid("1a51a764-e5fc-4475-9ac4-79e4ed20cf5e");
			this.tcFormular.Location = new System.Drawing.Point(504, 56);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(0, 584);
			this.tcFormular.TabIndex = 46;
			this.tcFormular.Visible = false;
			// 
			// BuchungsjournalFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(582, 642);
			this.Controls.Add(this.tcFormular);
			this.Controls.Add(this.ucSuchPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "BuchungsjournalFormular";
			this.Text = "Buchungsjournal";
			this.Controls.SetChildIndex(this.ucSuchPanel, 0);
			this.Controls.SetChildIndex(this.tcFormular, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// No single record is bound to this form, so the base class receives null.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get { return null; }
		}

		override protected void UpdateButtons()
		{
		}

		/// <summary>
		/// Hides the buttons whose actions (Neu, Bearbeiten, Speichern, Verwerfen, Löschen,
		/// Kopieren) are empty in this form.
		/// </summary>
		private void DefaultButtons()
		{
			buNeu.Visible = false;
			buBearbeiten.Visible = false;
			buSpeichern.Visible = false;
			buVerwerfen.Visible = false;
			buLöschen.Visible = false;
			buKopieren.Visible = false;
		}

		override protected void Neu()
		{
		}

		override protected void Bearbeiten()
		{
		}

		/// <summary>
		/// Nothing is edited here, so saving always reports success.
		/// </summary>
		override protected bool Speichern()
		{
			return true;
		}

		override protected void Verwerfen()
		{
		}

		override protected void Löschen()
		{
		}

		/// <summary>
		/// The two list checks are independent. If both lists have rows, the simple preview opens
		/// and then the detailed one, each modal. An ApplicationException from either print method
		/// ends here as a notification; other exception types are not caught.
		/// </summary>
		override protected void Drucken()
		{
			try
			{
				if (ucSuchPanel.EinfachBuchungListView.Items.Count > 0)
				{
					DruckenEinfach();
				}

				if (ucSuchPanel.DetailBuchungListView.Items.Count > 0)
				{
					DruckenDetailliert();
				}

				// The confirmation appears only for a first print. It defaults to No (Button2), so
				// pressing Enter does not change the status. Answering No leaves the print status
				// and the focus unchanged.
				if (!ucSuchPanel.Wiederholung)
				{
					DialogResult result =
						MessageBox.Show(
						this,
						Sprachtools.Translate("Ist der Druck in Ordnung?\nDie Buchungen werden als gedruckt gekennzeichnet und\nein weiterer Ausdruck des Buchungsjournals kann nur über den Infodruck erfolgen."),
						Sprachtools.Translate("Achtung"),
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question,
						MessageBoxDefaultButton.Button2);

					if (result == DialogResult.Yes)
					{
						Standardbuchung.DruckStatusSetzen();
						ucSuchPanel.SuchfeldFokussieren();
					}
				}
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
		}

		override protected void Schnelldrucken()
		{
		}

		override protected void Kopieren()
		{
		}

		override protected void MaskenLaden()
		{

		}

		/// <summary>
		/// Reads every row of the panel's QueryEinfach into a table named "Buchungsjournal". The
		/// DataSet and table names, the column names and the parameter names are what the preview
		/// receives.
		/// </summary>
		public void DruckenEinfach()
		{
			try
			{
				DataSet ds = new DataSet("Buchungsjournal");
				DataTable table = new DataTable("Buchungsjournal");

				table.Columns.Add("nummer", typeof(int));
				table.Columns.Add("monatjahr", typeof(string));
				table.Columns.Add("belegdatum", typeof(DateTime));
				table.Columns.Add("belegnummer", typeof(string));
				table.Columns.Add("belegnummer2", typeof(string));
				table.Columns.Add("KontoSoll", typeof(string));
				table.Columns.Add("KontoHaben", typeof(string));
				table.Columns.Add("Betrag", typeof(decimal));
				table.Columns.Add("text", typeof(string));
				table.Columns.Add("stschl", typeof(int));
				table.Columns.Add("steuerbetrag", typeof(decimal));
				table.Columns.Add("sitzung", typeof(int));
				table.Columns.Add("herkunft", typeof(string));

				using (WindowsControlLibrary.IDataReaderEx dataReader = user.Datenbankverbindung.getResultReaderEx(ucSuchPanel.QueryEinfach))
				{
					while (dataReader.Read())
					{
						DataRow row = table.NewRow();
						row["nummer"] = dataReader.GetInt32("Nummer");
						// Joins the month and year text, for example "03" and "2021" become "03 /
						// 2021".
						row["monatjahr"] = dataReader.GetString("Monat") + " / " + dataReader.GetString("Jahr");
						// Keeps only the date part, so the time of day is dropped.
						row["belegdatum"] = dataReader.GetDateTime("dateBelegDatum").Date;
						row["belegnummer"] = dataReader.GetString("aBelegNr1");
						row["belegnummer2"] = dataReader.GetString("aBelegNr2");
						// The string form of the account type returned by KontoArt.GetByID is
						// placed in front of the account number.
						row["KontoSoll"] = KontoArt.GetByID(dataReader.GetInt32("eKontoArtSoll")) + dataReader.GetString("KontoSoll");
						row["KontoHaben"] = KontoArt.GetByID(dataReader.GetInt32("eKontoArtHaben")) + dataReader.GetString("KontoHaben");
						row["Betrag"] = dataReader.GetDecimal("fpBetrag");
						row["text"] = dataReader.GetString("aBuchungText");
						row["stschl"] = dataReader.GetInt32("stSchl");
						row["steuerbetrag"] = dataReader.GetDecimal("steuer");
						row["sitzung"] = dataReader.GetInt32("sitzung");
						// The stored integer is cast to Herkunft and printed by name. A value with
						// no matching member prints as its number.
						row["herkunft"] = ((Herkunft)dataReader.GetInt32("eHerkunft")).ToString();
						table.Rows.Add(row);
					}
				}
				ds.Tables.Add(table);

				AuswertungEinrichtung ein = AuswertungEinrichtung.GetEinrichtung(user);
				ArrayList parameter = new ArrayList();
				parameter.Add(new FormParam("Mandant", user.Mandant.Firma1 + " " + user.Mandant.Firma2));
				parameter.Add(new FormParam("KundenKZ", KontoArt.Kunde.Bezeichnung));
				parameter.Add(new FormParam("LieferantenKZ", KontoArt.Lieferant.Bezeichnung));
				parameter.Add(new FormParam("Druckdatum", ein.Druckdatum));
				parameter.Add(new FormParam("Druckzeit", ein.Druckzeit));
				// The currency label is fixed and does not come from the data.
				parameter.Add(new FormParam("Währung", "EURO"));
				parameter.Add(new FormParam("Jahr", ucSuchPanel.Jahr));

				emh.Betreff = "Buchungsjournal(Einfach)";
				emh.Anhang = "Buchungsjournal(Einfach)";

				// Apart from the data, parameters and caption, the constructor arguments differ
				// from the detailed print only in the third value (2 here, 3 there).
				PreviewForm pf = new PreviewForm(user, 10, 1, 2, 0, parameter, ds, emh, null);
				pf.Caption = "Buchungsjournal(Einfach)";
				pf.ShowDialog();
			}
			catch (ApplicationException ex)
			{
				throw ex;
			}
		}

		public void DruckenDetailliert()
		{
			try
			{
				DataSet ds = new DataSet("Buchungsjournal_D");
				DataTable table = new DataTable("Buchungsjournal_D");
				// Running control sum built while the rows are read and passed to the report as
				// "Kontrollsumme".
				decimal controlsumme = 0.00m;

				table.Columns.Add("nummer", typeof(int));
				table.Columns.Add("monatjahr", typeof(string));
				table.Columns.Add("belegdatum", typeof(DateTime));
				table.Columns.Add("belegnummer", typeof(string));
				table.Columns.Add("Konto", typeof(string));
				table.Columns.Add("GegenKonto", typeof(string));
				table.Columns.Add("Soll", typeof(decimal));
				table.Columns.Add("Haben", typeof(decimal));
				table.Columns.Add("text", typeof(string));
				table.Columns.Add("stschl", typeof(string));
				table.Columns.Add("stsatz", typeof(decimal));
				table.Columns.Add("kst", typeof(string));
				table.Columns.Add("ktr", typeof(string));
				table.Columns.Add("herkunft", typeof(string));

				using (WindowsControlLibrary.IDataReaderEx dataReader = user.Datenbankverbindung.getResultReaderEx(ucSuchPanel.QueryDetailliert))
				{
					while (dataReader.Read())
					{
						DataRow row = table.NewRow();
						row["nummer"] = dataReader.GetInt32("Nummer");
						row["monatjahr"] = dataReader.GetString("Monat") + " / " + dataReader.GetString("Jahr");
						row["belegdatum"] = dataReader.GetDateTime("dateBelegDatum").Date;
						row["belegnummer"] = dataReader.GetString("aBelegNr1");
						row["Konto"] = KontoArt.GetByID(dataReader.GetInt32("eKontoArtKonto")) + dataReader.GetString("Konto");
						row["GegenKonto"] = KontoArt.GetByID(dataReader.GetInt32("eKontoArtGegenKonto")) + dataReader.GetString("GegenKonto");
						row["Soll"] = dataReader.GetDecimal("fpUmsatzSoll");
						row["Haben"] = dataReader.GetDecimal("fpUmsatzHaben");
						row["text"] = dataReader.GetString("text");
						// Unlike the simple journal, the tax key is read and stored as a string
						// here.
						row["stschl"] = dataReader.GetString("stSchl");
						row["stsatz"] = dataReader.GetDecimal("Steuersatz");
						row["kst"] = dataReader.GetString("kst");
						row["ktr"] = dataReader.GetString("ktr");
						row["herkunft"] = ((Herkunft)dataReader.GetInt32("eHerkunft")).ToString();

						// Only rows whose own account type is Sachkonto count, each adding Haben
						// minus Soll. Example: Soll 100 and Haben 0 adds -100, Soll 0 and Haben 40
						// adds 40, giving -60. Rows of any other account type add 0.
						controlsumme += KontoArt.GetByID(dataReader.GetInt32("eKontoArtKonto")) == KontoArt.Sachkonto ? dataReader.GetDecimal("fpUmsatzHaben") - dataReader.GetDecimal("fpUmsatzSoll") : 0;
						table.Rows.Add(row);
					}
				}
				ds.Tables.Add(table);

				AuswertungEinrichtung ein = AuswertungEinrichtung.GetEinrichtung(user);
				ArrayList parameter = new ArrayList();
				parameter.Add(new FormParam("Mandant", user.Mandant.Firma1 + " " + user.Mandant.Firma2));
				parameter.Add(new FormParam("KundenKZ", KontoArt.Kunde.Bezeichnung));
				parameter.Add(new FormParam("LieferantenKZ", KontoArt.Lieferant.Bezeichnung));
				parameter.Add(new FormParam("Druckdatum", ein.Druckdatum));
				parameter.Add(new FormParam("Druckzeit", ein.Druckzeit));
				parameter.Add(new FormParam("Kontrollsumme", controlsumme));
				parameter.Add(new FormParam("Jahr", ucSuchPanel.Jahr));
				
				emh.Betreff = "Buchungsjournal(Detailliert)";
				emh.Anhang = "Buchungsjournal(Detailliert)";

				PreviewForm pf = new PreviewForm(user, 10, 1, 3, 0, parameter, ds, emh, null);
				pf.Caption = "Buchungsjournal(Detailliert)";
				pf.ShowDialog();
			}
			catch (ApplicationException ex)
			{
				throw ex;
			}
		}

		private void miEinfach_Click(object sender, EventArgs e)
		{
			DruckenEinfach();
		}

		private void miDetailliert_Click(object sender, EventArgs e)
		{
			DruckenDetailliert();
		}

		/// <summary>
		/// Printing is enabled when at least one of the two result lists has items. If both are
		/// empty, buDrucken is disabled.
		/// </summary>
		private void SucheAusgewählt(object sender, EventArgs e)
		{
			buDrucken.Enabled = (ucSuchPanel.EinfachBuchungListView.Items.Count > 0 || ucSuchPanel.DetailBuchungListView.Items.Count > 0);
		}
	}
}
