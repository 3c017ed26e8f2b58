using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace DatevModul
{
	/// <summary>
	/// The DATEV export window the main window opens (menu DATEV), a child of the main window.
	/// It belongs to the accounting package (licence RW). One tab lists the records waiting for
	/// export of the chosen kind (movements, account labels, debtors/creditors): they are taken
	/// over from the bookings, accounts and partners (Datev.CreateBewegung, CreateStammsatzKonten,
	/// CreateStammsatzDK), written to the DATEV file through the SELF writer, deleted, or all reset;
	/// a master-data record is edited in StammdatenEditFormular. The other tab holds the settings
	/// (DatevEinrichtung).
	/// </summary>
	public class DatevFormular : FenvitoBaseForm
	{
		private FenvitoTabControl tcDatev;
		private TabPage tabAuslagerung;
		private TabPage tabEinrichtung;
		private FenvitoComboBox cobDaten;
		private FenvitoListView lvDaten;
		private FenvitoLabel laAnzahl;
		private Button buÜbernehmen;
		private Button buExportieren;
		private Button buDatenLöschen;
		private Button buZurücksetzen;
		private FenvitoComboBox cobKontonummern;
		private IntegerTextBox tbBeraternummer;
		private FenvitoTextBox tbBeratername;
		private FenvitoTextBox tbDFVKennzeichen;
		private IntegerTextBox tbPrimanota;
		private FenvitoTextBox tbPasswort;
		private IntegerTextBox tbMandantennummer;
		private FenvitoDatePicker dpDatumVon;
		private FenvitoDatePicker dpDatumBis;
		private IntegerTextBox tbJahr;
		private FenvitoTextBox tbDokumentenPfad;

		private DatevEinrichtung einrichtung;

		public DatevFormular(Form mainWindow) : base(LizenzTyp.RW, "")
		{
			MdiParent = mainWindow;
			InitializeComponent();
			InitFenvitoBaseClass(null, tcDatev, false);
			toolBar.Buttons.Clear();
			toolBar.Buttons.AddRange(new ToolBarButton[] { buBearbeiten, buSpeichern, buVerwerfen, buTrenner, buHilfe, buBeenden });
			cobKontonummern.Items.AddRange(EnumWrapper.GetValues(typeof(Kontonummern)));
			cobDaten.Items.AddRange(DatevSchema.GetValues());
			cobDaten.SelectedIndexChanged += delegate { DatenLaden(); };
			lvDaten.ItemActivate += new EventHandler(lvDaten_ItemActivate);
			buÜbernehmen.Click += delegate { Ausführen(delegate { Übernehmen(Schema, einrichtung); }); };
			buExportieren.Click += delegate { Exportieren(); };
			buDatenLöschen.Click += delegate { Ausführen(delegate { new Datev(Schema).AuslagerungLöschen(Schema, einrichtung.DatumVon, einrichtung.DatumBis); }); };
			buZurücksetzen.Click += delegate { Zurücksetzen(); };
			try
			{
				// loaded by its ID, with its row lock (the shared settings may be a record saved as new)
				einrichtung = new DatevEinrichtung(DatevEinrichtung.GetEinrichtung().ID);
			}
			catch (ApplicationException)
			{
				// no settings stored yet: a new record, saved from the settings tab
				einrichtung = new DatevEinrichtung();
				einrichtung.Kontonummern = FiBuModul.FiBuParameter.GetFibuParameter().Kontonummern;
				DateTime heute = dbConn.GetDate();
				einrichtung.Jahr = heute.Year;
				einrichtung.DatumVon = new FenvitoDate(new DateTime(heute.Year, heute.Month, 1));
				einrichtung.DatumBis = new FenvitoDate(heute);
			}
			MaskenLaden();
			Editiermodus(false);
			cobDaten.SelectedItem = DatevSchema.Bewegungsdaten;
		}

		protected override IDatensatz Datensatz { get { return einrichtung; } }

		private DatevSchema Schema
		{
			get { return (DatevSchema)cobDaten.SelectedItem; }
		}

		/// <summary>
		/// Takes what is to be exported into the DATEV tables: movements from every booking dated
		/// within the settings' range that is not exported yet (Datev.CreateBewegung marks it);
		/// debtors and creditors from every partner not exported yet but the default customer and
		/// supplier 1 and 2 (CreateStammsatzDK, dunning key by the partner's level); account labels
		/// from every ledger account of the chart in use but the empty account 0
		/// (CreateStammsatzKonten), replacing the labels still waiting. Returns the number of
		/// records taken over.
		/// </summary>
		public static int Übernehmen(DatevSchema typ, DatevEinrichtung einrichtung)
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			Datev datev = new Datev(typ);
			int anzahl = 0;
			if (typ == DatevSchema.Bewegungsdaten)
			{
				IList ids = db.getSingleColumn("SELECT BuchungID FROM buchung WHERE IFNULL(bDatevAusgelagert,0)=0 AND dateBelegDatum>=@von AND dateBelegDatum<@bis ORDER BY BuchungID",
					new Parameter("von", einrichtung.DatumVon.Date), new Parameter("bis", einrichtung.DatumBis.Date.AddDays(1)));
				foreach (object id in ids)
					anzahl += datev.CreateBewegung(new BuchungModul.Standardbuchung(User.Current, Convert.ToInt32(id))).Count;
			}
			else if (typ == DatevSchema.StammDebKred)
			{
				foreach (object id in db.getSingleColumn("SELECT KundenID FROM kunden WHERE bDatevAusgelagert=0 AND KundenID>2 ORDER BY Nummer"))
					anzahl += datev.CreateStammsatzDK(GeschäftspartnerModul.Geschäftspartner.CreateGeschäftspartner(Convert.ToInt32(id)), " ").Count;
			}
			else
			{
				datev.AuslagerungLöschen(typ, null, null);
				using (IDataReaderEx dr = db.getResultReaderEx("SELECT Nummer, aBezeichnung FROM sachkonto WHERE SKRNummer=@skr AND Nummer<>0 ORDER BY Nummer",
					new Parameter("skr", FiBuModul.FiBuParameter.GetFibuParameter().SKR.ID)))
				{
					while (dr.Read())
						anzahl += datev.CreateStammsatzKonten(dr.GetInt32("Nummer"), dr.GetString("aBezeichnung"), Sprachtools.Translate("Sachkonto")).Count;
				}
			}
			return anzahl;
		}

		/// <summary>
		/// Writes the records of the kind still waiting (movements: those dated within the
		/// settings' range) into the DATEV file in the settings' document folder: movements as
		/// "Datev-FBOP-BW-KNE" closed by their total, master data as "Datev-OPOS-ST-KNE"; then
		/// marks them exported. Refuses while an account number is longer than the settings allow.
		/// Returns the SELF writer's error list (empty when it found none).
		/// </summary>
		public static string Auslagern(DatevSchema typ, DatevEinrichtung einrichtung)
		{
			if (!DatevEinrichtung.KontonummernPrüfen(typ))
				throw new ApplicationException(Sprachtools.Translate("Es sind Kontonummern länger als in der Einrichtung angegeben ({0}).", einrichtung.Kontonummern.Bezeichnung));
			DB_Connection db = User.Current.Datenbankverbindung;
			Datev datev = new Datev(typ);
			string fehler;
			if (typ == DatevSchema.Bewegungsdaten)
			{
				List<DatevBewegungsdaten> sätze = new List<DatevBewegungsdaten>();
				foreach (object id in db.getSingleColumn("SELECT DatevBewegungsdatenID FROM datevbewegungsdaten WHERE bAusgelagert=0 AND eDatenTyp=@typ"
					+ " AND dateDatumVon>=@von AND dateDatumBis<@bis ORDER BY dateDatum, DatevBewegungsdatenID",
					new Parameter("typ", typ.ID), new Parameter("von", einrichtung.DatumVon.Date), new Parameter("bis", einrichtung.DatumBis.Date.AddDays(1))))
					sätze.Add(new DatevBewegungsdaten(Convert.ToInt32(id)));
				decimal summe = 0;
				datev.StartFBOP(einrichtung);
				foreach (DatevBewegungsdaten satz in sätze)
				{
					datev.BewegungssatzFBOP(satz);
					summe += satz.Umsatzkennzeichen == "-" ? -Math.Abs(satz.Umsatz) : Math.Abs(satz.Umsatz);
				}
				fehler = datev.AbschlussFBOP(summe, einrichtung);
				foreach (DatevBewegungsdaten satz in sätze)
				{
					satz.Ausgelagert = true;
					satz.Save_Ausgelagert();
				}
			}
			else
			{
				List<DatevStammdaten> sätze = new List<DatevStammdaten>();
				foreach (object id in db.getSingleColumn("SELECT DatevStammdatenID FROM datevstammdaten WHERE bAusgelagert=0 AND eDatenTyp=@typ ORDER BY DatevStammdatenID",
					new Parameter("typ", typ.ID)))
					sätze.Add(new DatevStammdaten(Convert.ToInt32(id)));
				datev.StartOPOS(einrichtung);
				foreach (DatevStammdaten satz in sätze)
					datev.StammsatzOPOS(satz.Kennzeichen.ToString(), satz.Wert);
				fehler = datev.AbschlussOPOS(einrichtung);
				foreach (DatevStammdaten satz in sätze)
				{
					satz.Ausgelagert = true;
					satz.Save_Ausgelagert();
				}
			}
			return fehler ?? "";
		}

		/// <summary>Runs a step of the export on the chosen kind, then lists what is waiting.</summary>
		private void Ausführen(MethodInvoker schritt)
		{
			if (Schema == null)
				return;
			try
			{
				Cursor = Cursors.WaitCursor;
				schritt();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
			DatenLaden();
		}

		private void Exportieren()
		{
			if (einrichtung.IsNew)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Bitte speichern Sie zuerst die DATEV-Einrichtung."));
				return;
			}
			string fehler = "";
			Ausführen(delegate { fehler = Auslagern(Schema, einrichtung); });
			if (fehler != "")
				FenvitoEvents.Notification(Sprachtools.Translate("Der DATEV-Export hat Fehler gemeldet (siehe DATEV_Error.txt):") + "\n" + fehler);
		}

		private void Zurücksetzen()
		{
			if (Schema == null || MessageBox.Show(Sprachtools.Translate("Sollen alle DATEV-Daten der Art '{0}' gelöscht und zum erneuten Auslagern freigegeben werden?", Schema.Bezeichnung),
				Sprachtools.Translate("Zurücksetzen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			Ausführen(delegate { new Datev(Schema).Reset(Schema); });
		}

		/// <summary>Lists the records of the chosen kind waiting for export.</summary>
		private void DatenLaden()
		{
			lvDaten.BeginUpdate();
			lvDaten.Items.Clear();
			lvDaten.Columns.Clear();
			if (Schema == DatevSchema.Bewegungsdaten)
			{
				foreach (string spalte in new string[] { "Datum", "Konto", "Gegenkonto", "Umsatz", "BU", "Belegfeld 1", "Buchungstext" })
					lvDaten.Columns.Add(Sprachtools.Translate(spalte), spalte == "Buchungstext" ? 200 : 80);
				if (einrichtung.DatumVon != null && einrichtung.DatumBis != null)
				{
					using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT * FROM datevbewegungsdaten WHERE bAusgelagert=0 AND eDatenTyp=@typ"
						+ " AND dateDatumVon>=@von AND dateDatumBis<@bis ORDER BY dateDatum, DatevBewegungsdatenID",
						new Parameter("typ", Schema.ID), new Parameter("von", einrichtung.DatumVon.Date), new Parameter("bis", einrichtung.DatumBis.Date.AddDays(1))))
					{
						while (dr.Read())
						{
							ListViewItem item = new ListViewItem(new string[] { dr.GetFenvitoDate("dateDatum").Date.ToShortDateString(),
								dr.GetInt64("Konto").ToString(), dr.GetInt64("Gegenkonto").ToString(),
								dr.GetString("aUmsatzKennzeichen") + dr.GetDecimal("fpUmsatz").ToString("n2"), dr.GetInt32("Buchungsschluessel").ToString(),
								dr.GetString("aBelegfeld1"), dr.GetString("aBuchungstext") });
							item.Tag = dr.GetInt32("DatevBewegungsdatenID");
							lvDaten.Items.Add(item);
						}
					}
				}
			}
			else if (Schema != null)
			{
				foreach (string spalte in new string[] { "Kennzeichen", "Bezeichnung", "Wert" })
					lvDaten.Columns.Add(Sprachtools.Translate(spalte), spalte == "Kennzeichen" ? 90 : 200);
				using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT * FROM datevstammdaten WHERE bAusgelagert=0 AND eDatenTyp=@typ ORDER BY DatevStammdatenID",
					new Parameter("typ", Schema.ID)))
				{
					while (dr.Read())
					{
						ListViewItem item = new ListViewItem(new string[] { dr.GetInt64("Kennzeichen").ToString(), dr.GetString("aKennzeichenBezeichnung"), dr.GetString("aWert") });
						item.Tag = dr.GetInt32("DatevStammdatenID");
						lvDaten.Items.Add(item);
					}
				}
			}
			lvDaten.EndUpdate();
			laAnzahl.Text = Sprachtools.Translate("{0} Datensätze", lvDaten.Items.Count);
		}

		/// <summary>A master-data record is edited in its dialog (StammdatenEditFormular).</summary>
		private void lvDaten_ItemActivate(object sender, EventArgs e)
		{
			if (Schema == DatevSchema.Bewegungsdaten || lvDaten.SelectedItems.Count != 1)
				return;
			try
			{
				DatevStammdaten stamm = new DatevStammdaten((int)lvDaten.SelectedItems[0].Tag);
				using (StammdatenEditFormular dlg = new StammdatenEditFormular(user, ref stamm))
				{
					if (dlg.ShowDialog(this) == DialogResult.OK)
						DatenLaden();
				}
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
		}

		protected override void MaskenLaden()
		{
			IsLoading = true;
			cobKontonummern.SelectedItem = einrichtung.Kontonummern;
			tbBeraternummer.Value = einrichtung.Beraternummer;
			tbBeratername.Text = einrichtung.Beratername;
			tbDFVKennzeichen.Text = einrichtung.DFVKennzeichen;
			tbPrimanota.Value = einrichtung.Primanota;
			tbPasswort.Text = einrichtung.Passwort;
			tbMandantennummer.Value = einrichtung.Mandantennummer;
			dpDatumVon.FenvitoValue = einrichtung.DatumVon;
			dpDatumBis.FenvitoValue = einrichtung.DatumBis;
			tbJahr.Value = einrichtung.Jahr;
			tbDokumentenPfad.Text = einrichtung.DokumentenPfad;
			IsLoading = false;
		}

		protected override void Bearbeiten()
		{
			try
			{
				if (!einrichtung.IsNew && !einrichtung.QueryEditmode())
					return;
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return;
			}
			einrichtung.SetModified();
			MaskenLaden();
			Editiermodus(true);
			tcDatev.SelectedTab = tabEinrichtung;
		}

		protected override bool Speichern()
		{
			if (!ValidateAllControls(tabEinrichtung))
				return false;
			einrichtung.Kontonummern = (Kontonummern)cobKontonummern.SelectedItem;
			einrichtung.Beraternummer = tbBeraternummer.Value;
			einrichtung.Beratername = tbBeratername.Text;
			einrichtung.DFVKennzeichen = tbDFVKennzeichen.Text;
			einrichtung.Primanota = tbPrimanota.Value;
			einrichtung.Passwort = tbPasswort.Text;
			einrichtung.Mandantennummer = tbMandantennummer.Value;
			einrichtung.DatumVon = new FenvitoDate(dpDatumVon.Value.Date);
			einrichtung.DatumBis = new FenvitoDate(dpDatumBis.Value.Date);
			einrichtung.Jahr = tbJahr.Value;
			einrichtung.DokumentenPfad = tbDokumentenPfad.Text;
			bool neu = einrichtung.IsNew;
			try
			{
				einrichtung.Save();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return false;
			}
			// a new record gets its row lock only when loaded by its ID
			if (neu)
				einrichtung = new DatevEinrichtung(einrichtung.ID);
			else
				einrichtung.LeaveEditmode();
			Editiermodus(false);
			DatenLaden();
			return true;
		}

		protected override void Verwerfen()
		{
			if (!einrichtung.IsNew)
			{
				einrichtung.Reject();
				einrichtung = new DatevEinrichtung(einrichtung.ID);
			}
			MaskenLaden();
			Editiermodus(false);
		}

		protected override void Editiermodus(bool an)
		{
			base.Editiermodus(an);
			SetEditable(tabEinrichtung, an);
			// the transfer tab is no part of the mask: its data kind is picked in either mode
			cobDaten.Protected = false;
			foreach (Button b in new Button[] { buÜbernehmen, buExportieren, buDatenLöschen, buZurücksetzen })
				b.Enabled = !an;
		}

		private void InitializeComponent()
		{
			tcDatev = new FenvitoTabControl();
			tabAuslagerung = new TabPage(Sprachtools.Translate("Auslagerung"));
			tabEinrichtung = new TabPage(Sprachtools.Translate("Einrichtung"));
			cobDaten = new FenvitoComboBox();
			lvDaten = new FenvitoListView();
			laAnzahl = new FenvitoLabel();
			buÜbernehmen = new Button();
			buExportieren = new Button();
			buDatenLöschen = new Button();
			buZurücksetzen = new Button();
			cobKontonummern = new FenvitoComboBox();
			tbBeraternummer = new IntegerTextBox();
			tbBeratername = new FenvitoTextBox();
			tbDFVKennzeichen = new FenvitoTextBox();
			tbPrimanota = new IntegerTextBox();
			tbPasswort = new FenvitoTextBox();
			tbMandantennummer = new IntegerTextBox();
			dpDatumVon = new FenvitoDatePicker();
			dpDatumBis = new FenvitoDatePicker();
			tbJahr = new IntegerTextBox();
			tbDokumentenPfad = new FenvitoTextBox();
			SuspendLayout();
			tcDatev.SetBounds(0, 48, 760, 520);
			tcDatev.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcDatev.Controls.Add(tabAuslagerung);
			tcDatev.Controls.Add(tabEinrichtung);

			FenvitoLabel laDaten = new FenvitoLabel();
			laDaten.Text = Sprachtools.Translate("Daten");
			laDaten.SetBounds(8, 16, 80, 21);
			cobDaten.DropDownStyle = ComboBoxStyle.DropDownList;
			cobDaten.SetBounds(90, 16, 260, 21);
			laAnzahl.SetBounds(370, 16, 200, 21);
			lvDaten.View = View.Details;
			lvDaten.FullRowSelect = true;
			lvDaten.SetBounds(8, 48, 736, 390);
			lvDaten.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			// The page's size in the tab control, from which the anchors take their distances (not its first 200 x 100).
			tabAuslagerung.Size = new System.Drawing.Size(753, 495);
			string[] knöpfe = { "Daten übernehmen", "DATEV-Datei erstellen", "Daten löschen", "Zurücksetzen" };
			Button[] buttons = { buÜbernehmen, buExportieren, buDatenLöschen, buZurücksetzen };
			for (int i = 0; i < buttons.Length; i++)
			{
				buttons[i].Text = Sprachtools.Translate(knöpfe[i]);
				buttons[i].SetBounds(8 + i * 160, 448, 150, 26);
				buttons[i].Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
				tabAuslagerung.Controls.Add(buttons[i]);
			}
			tabAuslagerung.Controls.Add(laDaten);
			tabAuslagerung.Controls.Add(cobDaten);
			tabAuslagerung.Controls.Add(laAnzahl);
			tabAuslagerung.Controls.Add(lvDaten);

			cobKontonummern.DropDownStyle = ComboBoxStyle.DropDownList;
			string[] beschriftungen = { "Kontonummern", "Beraternummer", "Beratername", "DFV-Kennzeichen", "Primanota", "Passwort",
				"Mandantennummer", "Datum von", "Datum bis", "Jahr", "Dokumentenpfad" };
			Control[] felder = { cobKontonummern, tbBeraternummer, tbBeratername, tbDFVKennzeichen, tbPrimanota, tbPasswort,
				tbMandantennummer, dpDatumVon, dpDatumBis, tbJahr, tbDokumentenPfad };
			for (int i = 0; i < felder.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = Sprachtools.Translate(beschriftungen[i]);
				label.SetBounds(8, 16 + i * 32, 130, 21);
				felder[i].SetBounds(140, 16 + i * 32, felder[i] == tbDokumentenPfad || felder[i] == cobKontonummern ? 400 : 200, 21);
				tabEinrichtung.Controls.Add(label);
				tabEinrichtung.Controls.Add(felder[i]);
			}
			ClientSize = new System.Drawing.Size(760, 568);
			Controls.Add(tcDatev);
			Name = "DatevFormular";
			Text = Sprachtools.Translate("DATEV-Export");
			ResumeLayout(false);
		}
	}
}
