/*
 * A Windows Forms dialog offers two imports, and each writes its outcome as text into one
 * read-only result box. The first tab reads the root element of an XML export file and picks the
 * typed DataSet whose name matches it. It fills that DataSet, sends each non-empty table to its
 * static import routine and collects the returned log names; the click handler then reads each log
 * back. The second tab takes a client number and up to four pairs of transfer and structure files,
 * then runs the cost centre, tax key and payment term importers for the pairs that are filled. In
 * either handler an exception ends the run and shows its message, and the cursor is restored in
 * finally.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Benutzerverwaltung;
using CallaTia;
using Fenvito.Globalization;
using Import.DataSetKlassen.FiBu;
using Import.DataSetKlassen.Personal;
using Import.DataSetKlassen.PPS;
using Import.DataSetKlassen.Stammdaten;
using Import.DataSetKlassen.WaWi;
using Import.ImportFactorys.FiBu;
using Import.ImportFactorys.Personal;
using Import.ImportFactorys.PPS;
using Import.ImportFactorys.Stammdaten;
using Import.ImportFactorys.WaWi;
using WindowsControlLibrary;

namespace Import
{
	/// <summary>
	/// The data import from FENVITO Projekt. The first tab imports an export file (a DataSet of
	/// FiBu, PPS, personnel, WaWi or master data written as XML) through the imports of its
	/// tables; the second imports one client's FiBu data from the transfer files of the old FiBu
	/// program (each with its structure file): cost centres and cost units, tax keys (output tax,
	/// then input tax, optionally assigned to the ledger accounts), payment terms; the old-to-new
	/// ID mapping files go to the import folder (IdZuordnung.Verzeichnis). The box below shows
	/// what came back.
	/// </summary>
	public class ImportFormular : FenvitoBaseForm
	{
		private FenvitoTabControl tcImport;
		private TabPage tabProjekt;
		private TabPage tabTransfer;
		private FenvitoTextBox tbDatei;
		private Button buDatei;
		private Button buDatenImportieren;
		private FenvitoTextBox tbMandant;
		/// <summary>
		/// These are parallel arrays indexed like transferArten: row i of the second tab is
		/// tbTransferdateien[i] paired with tbStrukturdateien[i], and both are created in
		/// InitializeComponent.
		/// </summary>
		private FenvitoTextBox[] tbTransferdateien;
		private FenvitoTextBox[] tbStrukturdateien;
		private FenvitoCheckBox cbSachkonten;
		private Button buTransferImportieren;
		private FenvitoTextBox tbErgebnis;

		/// <summary>The transfer files of the second tab, in this order.</summary>
		private static readonly string[] transferArten = { "Kostenstellen/Kostenträger", "Steuerschlüssel (Mehrwertsteuer)", "Steuerschlüssel (Vorsteuer)", "Zahlungsbedingungen" };

		/// <summary>
		/// The base form receives the user and the WaWi licence type; the user member passed to the
		/// transfer importers is not declared in this class.
		/// </summary>
		public ImportFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			Init();
		}

		private void Init()
		{
			InitializeComponent();
			InitFenvitoBaseClass();
			// These are the base form's record toolbar buttons; the dialog hides them because it
			// has no record of its own to create, edit, save or print.
			foreach (ToolBarButton b in new ToolBarButton[] { buNeu, buBearbeiten, buSpeichern, buVerwerfen, buLöschen, buDrucken, buSchnelldrucken, buÄnderungen })
				b.Visible = false;
		}

		/// <summary>
		/// Imports an export file of FENVITO Projekt: a typed DataSet written as XML, whose root
		/// element names it (FiBuDataSet, PPSDataSet, PersonalDataSet, WaWiDataSet,
		/// StammdatenDataSet). Each of its tables that holds rows goes through its import, in the
		/// order the records need each other. Returns the names of the imports' error logs
		/// (folder Import_Log); a file of none of these DataSets is refused.
		/// </summary>
		public static ArrayList DatenImportieren(string datei)
		{
			string wurzel;
			// Only the start of the file is read. MoveToContent skips the declaration, whitespace
			// and comments, so wurzel gets the root's local name, or stays empty if the content
			// does not start with an element.
			using (XmlReader reader = XmlReader.Create(datei))
				wurzel = reader.MoveToContent() == XmlNodeType.Element ? reader.LocalName : "";
			DataSet ds = null;
			// Each candidate is a new, empty DataSet matched by DataSetName; a root named
			// WaWiDataSet selects the new WaWiDataSet, and ds stays null when no name matches.
			foreach (DataSet kandidat in new DataSet[] { new FiBuDataSet(), new PPSDataSet(), new PersonalDataSet(), new WaWiDataSet(), new StammdatenDataSet() })
				if (kandidat.DataSetName == wurzel)
					ds = kandidat;
			if (ds == null)
				throw new ApplicationException(Sprachtools.Translate("Die Datei {0} enthält keine Importdaten von FENVITO Projekt.", datei));
			// IgnoreSchema reads rows into the typed tables' existing schema, ignoring any inline
			// schema and discarding data that does not fit those tables.
			ds.ReadXml(datei, XmlReadMode.IgnoreSchema);

			ArrayList logs = new ArrayList();
			// Only the cast that matches the runtime type of ds is non-null, and only the blocks
			// below that test it will run.
			FiBuDataSet fibu = ds as FiBuDataSet;
			PPSDataSet pps = ds as PPSDataSet;
			PersonalDataSet personal = ds as PersonalDataSet;
			WaWiDataSet wawi = ds as WaWiDataSet;
			StammdatenDataSet stamm = ds as StammdatenDataSet;
			if (fibu != null)
			{
				Importiere(logs, fibu.Kostenstelle, delegate { return FiBuImport.ImportiereKostenstelle(fibu); });
				Importiere(logs, fibu.Sachkonto, delegate { return FiBuImport.ImportiereSachkonto(fibu); });
				Importiere(logs, fibu.Steuerschlüssel, delegate { return FiBuImport.ImportiereSteuerschlüssel(fibu); });
				Importiere(logs, fibu.Zahlungsbedingung, delegate { return FiBuImport.ImportiereZahlungsbedingung(fibu); });
			}
			if (pps != null)
			{
				Importiere(logs, pps.Maschine, delegate { return PPSImport.ImportiereMaschinen(pps); });
				Importiere(logs, pps.Werkzeug, delegate { return PPSImport.ImportiereWerkzeuge(pps); });
				Importiere(logs, pps.Arbeitsgang, delegate { return PPSImport.ImportiereArbeitsgänge(pps); });
				// ImportiereTechnologien returns nothing, so the delegate yields null and
				// Importiere records no log for this table.
				Importiere(logs, pps.Technologie, delegate { PPSImport.ImportiereTechnologien(pps); return null; });
			}
			if (personal != null)
				Importiere(logs, personal.Personal, delegate { return PersonalImport.ImportPersonal(personal); });
			if (wawi != null)
			{
				Importiere(logs, wawi.Kunden, delegate { return WaWiImport.ImportKunden(wawi); });
				Importiere(logs, wawi.Lieferanten, delegate { return WaWiImport.ImportLieferanten(wawi); });
				Importiere(logs, wawi.Ansprechpartner, delegate { return WaWiImport.ImportAnsprechpartner(wawi); });
				Importiere(logs, wawi.BankverbindungenGP, delegate { return WaWiImport.ImportBankverbindungenGP(wawi); });
				Importiere(logs, wawi.Projekte, delegate { return WaWiImport.ImportProjekte(wawi); });
				Importiere(logs, wawi.Artikel, delegate { return WaWiImport.ImportArtikel(wawi); });
				Importiere(logs, wawi.Artikeltext, delegate { return WaWiImport.ImportArtikeltext(wawi); });
				Importiere(logs, wawi.Artikelpreise, delegate { return WaWiImport.ImportArtikelpreise(wawi); });
				Importiere(logs, wawi.Folgeartikel, delegate { return WaWiImport.ImportFolgeartikel(wawi); });
				Importiere(logs, wawi.Katalogartikel, delegate { return WaWiImport.ImportKatalogartikel(wawi); });
				Importiere(logs, wawi.Katalogartikelpreise, delegate { return WaWiImport.ImportKatalogartikelpreise(wawi); });
				Importiere(logs, wawi.Stücklisten, delegate { return WaWiImport.ImportStücklisten(wawi); });
				Importiere(logs, wawi.StücklistenPositionen, delegate { return WaWiImport.ImportStücklistenPositionen(wawi); });
				Importiere(logs, wawi.KatalogartikelStücklistenPositionen, delegate { return WaWiImport.ImportKatalogartikelStücklistenPositionen(wawi, null); });
				Importiere(logs, wawi.Lager, delegate { return WaWiImport.ImportLager(wawi); });
				Importiere(logs, wawi.Belege, delegate { return WaWiImport.ImportBelege(wawi); });
				Importiere(logs, wawi.Belegpositionen, delegate { return WaWiImport.ImportBelegpositionen(wawi); });
			}
			if (stamm != null)
			{
				Importiere(logs, stamm.Ort, delegate { return StammdatenImport.ImportiereOrte(stamm); });
				Importiere(logs, stamm.Kontaktadressen, delegate { return StammdatenImport.ImportiereKontaktadressen(stamm); });
				Importiere(logs, stamm.Termine, delegate { return StammdatenImport.ImportiereTermine(stamm); });
				Importiere(logs, stamm.Rohstoffpreis, delegate { return StammdatenImport.ImportiereRohstoffpreise(stamm); });
			}
			return logs;
		}

		/// <summary>
		/// This is one table import: it runs the import and returns its log file name, or null when
		/// there is none to report.
		/// </summary>
		private delegate string Einzelimport();

		/// <summary>Runs the import when the table holds rows and notes its error log (an import without one notes none).</summary>
		private static void Importiere(ArrayList logs, DataTable tabelle, Einzelimport import)
		{
			// An empty table is skipped, so its import never runs and contributes no log name.
			if (tabelle.Rows.Count == 0)
				return;
			string log = import();
			if (log != null)
				logs.Add(log);
		}

		/// <summary>Imports the chosen export file and shows each error log with what it holds, read (so deleted) by Fehlerdatei.</summary>
		private void buDatenImportieren_Click(object sender, EventArgs e)
		{
			// With no file chosen the click does nothing, and the result box keeps its previous
			// text.
			if (tbDatei.Text == "")
				return;
			StringBuilder bericht = new StringBuilder();
			Cursor = Cursors.WaitCursor;
			try
			{
				foreach (string log in DatenImportieren(tbDatei.Text))
				{
					// Log names are relative and are resolved under the Import_Log folder next to
					// the executable.
					string pfad = Path.Combine(Path.Combine(Application.StartupPath, "Import_Log"), log);
					// A missing log file counts as empty. Otherwise its lines are joined with
					// newlines and trimmed, so a file of only blank lines also reports no errors.
					string inhalt = File.Exists(pfad) ? String.Join(Environment.NewLine, (string[])ImportFactorys.Fehlerdatei.FehlerdateiAuslesen(log).ToArray(typeof(string))).Trim() : "";
					// An empty log puts the translated "no errors" on the same line as its name; a
					// log with content starts that content on the next line.
					bericht.AppendLine(log + ": " + (inhalt == "" ? Sprachtools.Translate("keine Fehler") : Environment.NewLine + inhalt));
				}
				bericht.AppendLine(Sprachtools.Translate("Der Import ist beendet."));
			}
			catch (Exception ex)
			{
				// If DatenImportieren throws, no log entries appear, because the list is only
				// walked after it returns. A failure while reading a log keeps the entries already
				// written. In both cases the closing line is skipped.
				bericht.AppendLine(ex.Message);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
			// The box is replaced, not appended to, on every click that passes the empty-file
			// check.
			tbErgebnis.Text = bericht.ToString();
		}

		/// <summary>
		/// Imports the client's transfer files that are given, each with its structure file: cost
		/// centres, the tax keys (both files, output tax first; then the ledger accounts' keys if
		/// chosen) and the payment terms.
		/// </summary>
		private void buTransferImportieren_Click(object sender, EventArgs e)
		{
			// The number is trimmed, so input of only spaces counts as missing and a message is
			// shown instead of importing.
			string mdnr = tbMandant.Text.Trim();
			if (mdnr == "")
			{
				MessageBox.Show(this, Sprachtools.Translate("Bitte geben Sie die Mandantennummer an."), Text);
				return;
			}
			StringBuilder bericht = new StringBuilder();
			Cursor = Cursors.WaitCursor;
			try
			{
				// Indices 0 to 3 follow transferArten, and rows whose boxes are not both filled
				// are skipped without a note.
				if (Gegeben(0))
				{
					Kostenstellenimport kst = new Kostenstellenimport(user, tbTransferdateien[0].Text, mdnr, tbStrukturdateien[0].Text);
					kst.Importieren();
					bericht.AppendLine(Sprachtools.Translate("{0}: {1} zugeordnet", transferArten[0], kst.anzahl));
				}
				// The tax keys need rows 1 and 2 together, because every Laden call takes both
				// file pairs.
				if (Gegeben(1) && Gegeben(2))
				{
					Steuerschlüsselimport st = new Steuerschlüsselimport(user, mdnr);
					// One importer makes two passes over the same four files: 'M' loads and
					// imports first, then 'V'. st.anzahl is read only after both passes.
					st.Laden('M', tbTransferdateien[1].Text, tbStrukturdateien[1].Text, tbTransferdateien[2].Text, tbStrukturdateien[2].Text);
					st.Importieren();
					st.Laden('V', tbTransferdateien[1].Text, tbStrukturdateien[1].Text, tbTransferdateien[2].Text, tbStrukturdateien[2].Text);
					st.Importieren();
					bericht.AppendLine(Sprachtools.Translate("Steuerschlüssel: {0} neu angelegt", st.anzahl));
					if (cbSachkonten.Checked)
					{
						// This runs only when the checkbox is ticked and only after both passes
						// have imported.
						st.SteuerschlZuSachkonto();
						bericht.AppendLine(Sprachtools.Translate("Die Steuerschlüssel sind den Sachkonten zugeordnet."));
					}
				}
				else if (Gegeben(1) || Gegeben(2))
					bericht.AppendLine(Sprachtools.Translate("Für die Steuerschlüssel sind beide Transferdateien nötig."));
				if (Gegeben(3))
				{
					Zahlungsbedinungimport zb = new Zahlungsbedinungimport(user, tbTransferdateien[3].Text, mdnr, tbStrukturdateien[3].Text);
					zb.Importieren();
					bericht.AppendLine(Sprachtools.Translate("{0}: {1} zugeordnet", transferArten[3], zb.anzahl));
				}
				// This line is added whenever no exception occurred, even when no row was filled.
				bericht.AppendLine(Sprachtools.Translate("Die Zuordnungsdateien stehen in {0}.", IdZuordnung.Verzeichnis));
			}
			catch (Exception ex)
			{
				// An exception stops the remaining rows; report lines for rows that already
				// finished stay above the message.
				bericht.AppendLine(ex.Message);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
			tbErgebnis.Text = bericht.ToString();
		}

		/// <summary>The transfer file of this line and its structure file are given.</summary>
		private bool Gegeben(int i)
		{
			// The text is compared untrimmed, so a box holding only spaces counts as given.
			return tbTransferdateien[i].Text != "" && tbStrukturdateien[i].Text != "";
		}

		/// <summary>Lets the user pick a file into the box.</summary>
		private void DateiWählen(TextBox box)
		{
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				// The dialog opens with the box's current text as the preselected file; Cancel
				// leaves the box unchanged.
				dlg.FileName = box.Text;
				if (dlg.ShowDialog(this) == DialogResult.OK)
					box.Text = dlg.FileName;
			}
		}

		/// <summary>
		/// The controls are built in code. Transfer row i sits at y = 60 + 28·i, with the transfer
		/// column at x 200 and the structure column at x 450, so row 3 (payment terms) is at y 144,
		/// above the checkbox at 176. Each "..." handler captures the box declared inside the loop
		/// body, so every button fills its own box.
		/// </summary>
		private void InitializeComponent()
		{
			tcImport = new FenvitoTabControl();
			tabProjekt = new TabPage(Sprachtools.Translate("FENVITO Projekt"));
			tabTransfer = new TabPage(Sprachtools.Translate("FiBu-Transferdateien"));
			tbDatei = new FenvitoTextBox();
			buDatei = new Button();
			buDatenImportieren = new Button();
			tbMandant = new FenvitoTextBox();
			tbTransferdateien = new FenvitoTextBox[transferArten.Length];
			tbStrukturdateien = new FenvitoTextBox[transferArten.Length];
			cbSachkonten = new FenvitoCheckBox();
			buTransferImportieren = new Button();
			tbErgebnis = new FenvitoTextBox();
			SuspendLayout();
			tcImport.SetBounds(0, 56, 720, 250);
			tcImport.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			tcImport.Controls.Add(tabProjekt);
			tcImport.Controls.Add(tabTransfer);

			FenvitoLabel label = new FenvitoLabel();
			label.Text = Sprachtools.Translate("Exportdatei");
			label.SetBounds(8, 16, 110, 21);
			tbDatei.SetBounds(120, 16, 500, 21);
			buDatei.Text = "...";
			buDatei.SetBounds(624, 16, 28, 23);
			buDatei.Click += delegate { DateiWählen(tbDatei); };
			buDatenImportieren.Text = Sprachtools.Translate("Importieren");
			buDatenImportieren.SetBounds(120, 48, 124, 24);
			buDatenImportieren.Click += new EventHandler(buDatenImportieren_Click);
			tabProjekt.Controls.AddRange(new Control[] { label, tbDatei, buDatei, buDatenImportieren });

			label = new FenvitoLabel();
			label.Text = Sprachtools.Translate("Mandant");
			label.SetBounds(8, 12, 110, 21);
			tbMandant.SetBounds(200, 12, 60, 21);
			tabTransfer.Controls.AddRange(new Control[] { label, tbMandant });
			string[] köpfe = { "Transferdatei", "Strukturdatei" };
			for (int k = 0; k < köpfe.Length; k++)
			{
				label = new FenvitoLabel();
				label.Text = Sprachtools.Translate(köpfe[k]);
				label.SetBounds(200 + k * 250, 40, 200, 18);
				tabTransfer.Controls.Add(label);
			}
			for (int i = 0; i < transferArten.Length; i++)
			{
				label = new FenvitoLabel();
				label.Text = Sprachtools.Translate(transferArten[i]);
				label.SetBounds(8, 60 + i * 28, 190, 21);
				tabTransfer.Controls.Add(label);
				FenvitoTextBox[][] spalten = { tbTransferdateien, tbStrukturdateien };
				for (int k = 0; k < spalten.Length; k++)
				{
					FenvitoTextBox box = spalten[k][i] = new FenvitoTextBox();
					box.SetBounds(200 + k * 250, 60 + i * 28, 212, 21);
					Button wählen = new Button();
					wählen.Text = "...";
					wählen.SetBounds(box.Right + 4, box.Top, 28, 23);
					wählen.Click += delegate { DateiWählen(box); };
					tabTransfer.Controls.AddRange(new Control[] { box, wählen });
				}
			}
			cbSachkonten.Text = Sprachtools.Translate("Steuerschlüssel den Sachkonten zuordnen");
			cbSachkonten.SetBounds(200, 176, 300, 21);
			buTransferImportieren.Text = Sprachtools.Translate("Importieren");
			buTransferImportieren.SetBounds(200, 200, 124, 24);
			buTransferImportieren.Click += new EventHandler(buTransferImportieren_Click);
			tabTransfer.Controls.AddRange(new Control[] { cbSachkonten, buTransferImportieren });

			tbErgebnis.Multiline = true;
			tbErgebnis.ReadOnly = true;
			tbErgebnis.ScrollBars = ScrollBars.Both;
			tbErgebnis.SetBounds(0, 310, 720, 190);
			tbErgebnis.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			ClientSize = new System.Drawing.Size(720, 500);
			Controls.Add(tcImport);
			Controls.Add(tbErgebnis);
			Name = "ImportFormular";
			Text = Sprachtools.Translate("Import");
			ResumeLayout(false);
		}
	}
}
