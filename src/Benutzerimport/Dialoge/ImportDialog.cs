/*
 * Backs a form that edits import profiles and runs them. ImportDialog loads a Profil for the
 * profile picked in the search list and mirrors its scripts, plus the current script's settings
 * and mappings, into the two tabs. Edits go back through SkriptÜbernehmen before the current
 * script changes or the profile is saved. Every handler reads the profile in the profil field, and
 * isLoading is raised while controls are filled so the script list's selection event does not
 * switch scripts. Saving writes the profile row first and then its scripts under its ID. The
 * public static Importieren runs the marked scripts through the import class that Importklasse
 * picks and closes the profile's log afterwards, so it needs only a Profil and no form.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Benutzerimport.Base;
using Benutzerimport.Importklassen;
using Benutzerimport.Log;
using Benutzerverwaltung;
using CallaTia;
using Fenvito.Globalization;
using Import.DataSetKlassen.Stammdaten;
using Import.DataSetKlassen.WaWi;
using WindowsControlLibrary;

namespace Benutzerimport.Dialoge
{
	/// <summary>
	/// The ASCII import: the search panel lists the import profiles, the first tab shows the
	/// selected one (name, description, its scripts in their order), the second the script chosen
	/// in that list (what it imports, its transfer file and how the file is read, and its field
	/// mappings: field of a line → column of the import's table). A profile is edited, saved,
	/// discarded and copied with its scripts. Importieren runs the profile's scripts, Protokoll
	/// shows the profile's log. Profiles are loaded with the scripts the import mode lets through.
	/// </summary>
	public class ImportDialog : FenvitoBaseForm
	{
		/// <summary>
		/// Passed to every Profil this form loads or creates; it decides which of a profile's
		/// scripts are listed, saved, imported and deleted here.
		/// </summary>
		private readonly ImportModus importModus;
		/// <summary>
		/// The profile on show, or null when none is chosen, after a delete, or after discarding a
		/// new one; the handlers test it before use.
		/// </summary>
		private Profil profil;

		private ProfilSuchPanel ucSuchPanel;
		private FenvitoTabControl tcProfil;
		private TabPage tabProfil;
		private TabPage tabSkript;
		private FenvitoTextBox tbName;
		private FenvitoTextBox tbBeschreibung;
		private FenvitoTextBox tbDatum;
		private FenvitoListView lvSkripte;
		private FenvitoButton buNeuesSkript;
		private FenvitoButton buSkriptLöschen;
		private FenvitoButton buSkriptHoch;
		private FenvitoButton buSkriptRunter;
		private Button buImportieren;
		private Button buProtokoll;
		private FenvitoComboBox cobArt;
		private FenvitoTextBox tbTransferdatei;
		private FenvitoButton buTransferdatei;
		private FenvitoComboBox cobDateityp;
		private FenvitoComboBox cobCodierung;
		private FenvitoComboBox cobTrennzeichen;
		private FenvitoComboBox cobZusatztrennzeichen;
		private IntegerTextBox tbStartindex;
		private FenvitoCheckBox cbTrimmen;
		private FenvitoCheckBox cbImportieren;
		private FenvitoTextBox tbKommentar;
		private FenvitoListView lvZuordnung;
		private IntegerTextBox tbQuellfeldindex;
		private FenvitoTextBox tbQuellfeldname;
		private FenvitoComboBox cobZielfeld;
		private FenvitoButton buZuordnen;
		private FenvitoButton buZuordnungEntfernen;

		public ImportDialog(User user, Benutzerimport.Base.ImportModus importModus) : base(user, LizenzTyp.WaWi)
		{
			// Must be set before Init, because Init already runs a search and fills the masks.
			this.importModus = importModus;
			Init();
		}

		private void Init()
		{
			InitializeComponent();
			InitFenvitoBaseClass(ucSuchPanel, tcProfil, false);
			ucSuchPanel.SucheBeginnen();
			buKopieren.Visible = true;
			// NONE and TABELLENIMPORT are not offered, matching the kinds for which Importklasse
			// and Zieltabelle return null.
			cobArt.Items.AddRange(new object[] { ImportTyp.KUNDE, ImportTyp.LIEFERANT, ImportTyp.ANSPRECHPARTNER, ImportTyp.ARTIKEL,
				ImportTyp.ARTIKELTEXT, ImportTyp.ARTIKELPREISE, ImportTyp.KATALOGARTIKEL, ImportTyp.KATALOGARTIKELPREISE,
				ImportTyp.KATALOGARTIKELSTÜCKLISTENPOSITION, ImportTyp.LAGER, ImportTyp.PROJEKT, ImportTyp.STÜCKLISTE,
				ImportTyp.STÜCKLISTENPOSITION, ImportTyp.ORT, ImportTyp.TERMIN, ImportTyp.KONTAKTADRESSE, ImportTyp.ROHSTOFFPREIS });
			cobDateityp.Items.AddRange(new object[] { Dateityp.TEXT });
			cobCodierung.Items.AddRange(new object[] { Codierung.ANSI, Codierung.ASCII, Codierung.UTF8, Codierung.UNICODE });
			// "TAB" is stored as the tab character by Zeichencode; any other entry is stored as
			// its first character.
			cobTrennzeichen.Items.AddRange(new object[] { ";", ",", "|", "TAB" });
			cobZusatztrennzeichen.Items.AddRange(new object[] { "\"", "'" });
			ucSuchPanel.ActiveListView.SelectedIndexChanged += new EventHandler(ListView_SelectedIndexChanged);
			// Activating a profile in the search list (not just selecting it) starts editing it.
			ucSuchPanel.ActiveListView.ItemActivate += delegate { Bearbeiten(); };
			lvSkripte.SelectedIndexChanged += new EventHandler(lvSkripte_SelectedIndexChanged);
			cobArt.SelectedIndexChanged += delegate { ZielfelderLaden(); };
			buNeuesSkript.Click += new EventHandler(buNeuesSkript_Click);
			buSkriptLöschen.Click += new EventHandler(buSkriptLöschen_Click);
			buSkriptHoch.Click += delegate { SkriptVerschieben(-1); };
			buSkriptRunter.Click += delegate { SkriptVerschieben(1); };
			buTransferdatei.Click += new EventHandler(buTransferdatei_Click);
			buZuordnen.Click += new EventHandler(buZuordnen_Click);
			buZuordnungEntfernen.Click += new EventHandler(buZuordnungEntfernen_Click);
			buImportieren.Click += new EventHandler(buImportieren_Click);
			buProtokoll.Click += new EventHandler(buProtokoll_Click);
			// With profil still null at this point, MaskenLaden clears every field and both lists.
			Editiermodus(false);
			MaskenLaden();
		}

		/// <summary>
		/// Runs the profile's scripts that are marked for import, in their order. Each is checked
		/// first (Check); one whose required settings are missing is left out and its messages
		/// stand in the result. Otherwise its transfer file goes through the import of its kind,
		/// counted from zero and entered in the profile's log. Returns per script run the name of
		/// its import's error log, or the reason it was left out.
		/// </summary>
		public static ArrayList Importieren(Profil profil)
		{
			ArrayList ergebnis = new ArrayList();
			try
			{
				foreach (ImportSkript skript in profil.Skripte)
				{
					// Scripts whose import checkbox is off are skipped silently and add no line to
					// the result.
					if (!skript.SkriptImportieren)
						continue;
					// Check runs before Pflichtfelder is read. Each entry other than "OK" names a
					// missing setting; for example {"OK", "Transferdatei", "Trennzeichen"} gives
					// fehlt = "Transferdatei Trennzeichen", each word translated.
					skript.Check();
					string fehlt = "";
					foreach (string pflichtfeld in skript.Pflichtfelder)
						if (pflichtfeld != "OK")
							fehlt += (fehlt == "" ? "" : " ") + Sprachtools.Translate(pflichtfeld);
					// Set before Importklasse, which switches on AktuellesSkript, and before the
					// import, which receives the whole profile; buImportieren restores the shown
					// script afterwards.
					profil.AktuellesSkript = skript;
					Basis import = fehlt == "" ? Importklasse(profil) : null;
					if (import == null)
					{
						// A script with all settings present whose kind has no import class (NONE
						// or TABELLENIMPORT) gets the translated "is not imported" line instead.
						ergebnis.Add(fehlt != "" ? fehlt : Sprachtools.Translate("{0} wird nicht importiert.", skript.Importtyp));
						continue;
					}
					// Zeroes AnzahlFehler and AnzahlErfolgreich so the counts the import gathers
					// cover only this script.
					profil.FortschrittReset();
					ergebnis.Add(import.Importieren());
				}
			}
			finally
			{
				// Runs even when an import throws, so the log file is closed and the next run's
				// LogEintragAnlegen opens a new one.
				profil.LogSchließen();
			}
			return ergebnis;
		}

		/// <summary>The import of the kind of the profile's current script (null for a kind without one).</summary>
		private static Basis Importklasse(Profil profil)
		{
			switch (profil.AktuellesSkript.Importtyp)
			{
				case ImportTyp.KUNDE: return new KundenImport(profil);
				case ImportTyp.LIEFERANT: return new LieferantenImport(profil);
				case ImportTyp.ANSPRECHPARTNER: return new AnsprechpartnerImport(profil);
				case ImportTyp.ARTIKEL: return new ArtikelImport(profil);
				case ImportTyp.ARTIKELTEXT: return new ArtikeltextImport(profil);
				case ImportTyp.ARTIKELPREISE: return new ArtikelpreiseImport(profil);
				case ImportTyp.KATALOGARTIKEL: return new KatalogartikelImport(profil);
				case ImportTyp.KATALOGARTIKELPREISE: return new KatalogartikelpreiseImport(profil);
				case ImportTyp.KATALOGARTIKELSTÜCKLISTENPOSITION: return new KatalogartikelStücklistenPositionImport(profil);
				case ImportTyp.LAGER: return new LagerImport(profil);
				case ImportTyp.PROJEKT: return new ProjektImport(profil);
				case ImportTyp.STÜCKLISTE: return new StücklistenImport(profil);
				case ImportTyp.STÜCKLISTENPOSITION: return new StücklistenPositionImport(profil);
				case ImportTyp.ORT: return new OrtImport(profil);
				case ImportTyp.TERMIN: return new TerminImport(profil);
				case ImportTyp.KONTAKTADRESSE: return new KontaktadressenImport(profil);
				case ImportTyp.ROHSTOFFPREIS: return new RohstoffpreisImport(profil);
				default: return null;
			}
		}

		/// <summary>The table the import of this kind fills, whose columns the mappings name (null for none).</summary>
		private static DataTable Zieltabelle(ImportTyp typ)
		{
			// Fresh datasets are built on each call; only the returned table's column schema is
			// used, by ZielfelderLaden.
			WaWiDataSet wawi = new WaWiDataSet();
			StammdatenDataSet stamm = new StammdatenDataSet();
			switch (typ)
			{
				case ImportTyp.KUNDE: return wawi.Kunden;
				case ImportTyp.LIEFERANT: return wawi.Lieferanten;
				case ImportTyp.ANSPRECHPARTNER: return wawi.Ansprechpartner;
				case ImportTyp.ARTIKEL: return wawi.Artikel;
				case ImportTyp.ARTIKELTEXT: return wawi.Artikeltext;
				case ImportTyp.ARTIKELPREISE: return wawi.Artikelpreise;
				case ImportTyp.KATALOGARTIKEL: return wawi.Katalogartikel;
				case ImportTyp.KATALOGARTIKELPREISE: return wawi.Katalogartikelpreise;
				case ImportTyp.KATALOGARTIKELSTÜCKLISTENPOSITION: return wawi.KatalogartikelStücklistenPositionen;
				case ImportTyp.LAGER: return wawi.Lager;
				case ImportTyp.PROJEKT: return wawi.Projekte;
				case ImportTyp.STÜCKLISTE: return wawi.Stücklisten;
				case ImportTyp.STÜCKLISTENPOSITION: return wawi.StücklistenPositionen;
				case ImportTyp.ORT: return stamm.Ort;
				case ImportTyp.TERMIN: return stamm.Termine;
				case ImportTyp.KONTAKTADRESSE: return stamm.Kontaktadressen;
				case ImportTyp.ROHSTOFFPREIS: return stamm.Rohstoffpreis;
				default: return null;
			}
		}

		/// <summary>
		/// Hands the current profile, possibly null, to the base form as its record.
		/// </summary>
		protected override IDatensatz Datensatz { get { return profil; } }

		private void ListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView lv = ucSuchPanel.ActiveListView;
			// Only a single selection whose Tag is an int loads; because of short-circuiting,
			// Speicherabfrage is asked only then, and a false answer keeps the current profile.
			if (lv.SelectedItems.Count != 1 || !(lv.SelectedItems[0].Tag is int) || !Speicherabfrage())
				return;
			ProfilLaden((int)lv.SelectedItems[0].Tag);
		}

		/// <summary>Loads the profile with its scripts; a script that can't be loaded is reported.</summary>
		private void ProfilLaden(int id)
		{
			// The constructor catches a failed script load and reports it only through
			// GetFehlerCode and GetFehlerMeldung, hence the check below.
			profil = new Profil(id, importModus);
			if (profil.GetFehlerCode != 0)
				MessageBox.Show(this, profil.GetFehlerMeldung, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			Editiermodus(false);
			MaskenLaden();
		}

		protected override void MaskenLaden()
		{
			isLoading = true;
			tbName.Text = profil == null ? "" : profil.Name;
			tbBeschreibung.Text = profil == null ? "" : profil.Beschreibung;
			tbDatum.Text = profil == null || profil.Erstellungsdatum == null ? "" : profil.Erstellungsdatum.Date.ToShortDateString();
			// Without a current script the first one in the list (position 0) becomes current, so
			// the script tab is filled whenever the profile has scripts.
			if (profil != null && profil.AktuellesSkript == null && profil.Skripte.Count > 0)
				profil.EinzelSkriptLaden_(0);
			// Reset before SkripteLaden and SkriptLaden, which each raise and lower the flag
			// themselves.
			isLoading = false;
			SkripteLaden();
			SkriptLaden();
		}

		/// <summary>Lists the profile's scripts in their order and selects the current one.</summary>
		private void SkripteLaden()
		{
			isLoading = true;
			lvSkripte.Empty();
			if (profil != null)
				for (int i = 0; i < profil.Skripte.Count; i++)
				{
					ImportSkript skript = (ImportSkript)profil.Skripte[i];
					// The item's tag is the list position i, which lvSkripte_SelectedIndexChanged
					// passes to EinzelSkriptLaden_; the number shown is one-based, so position 0
					// reads "1".
					ListViewItem item = lvSkripte.CreateNewItem(i);
					item.SubItems[0].Text = (i + 1).ToString();
					item.SubItems[1].Text = skript.Importtyp.ToString();
					item.SubItems[2].Text = skript.TransferdateiPfad;
					item.SubItems[3].Text = Sprachtools.Translate(skript.SkriptImportieren ? "ja" : "nein");
					// Compared by reference, so only the object held as AktuellesSkript is
					// selected; isLoading keeps this from firing the script switch.
					item.Selected = skript == profil.AktuellesSkript;
				}
			isLoading = false;
		}

		/// <summary>Shows the current script on its tab.</summary>
		private void SkriptLaden()
		{
			ImportSkript s = profil == null ? null : profil.AktuellesSkript;
			isLoading = true;
			// The casts to object give both branches of the conditional one type.
			cobArt.SelectedItem = s == null ? null : (object)s.Importtyp;
			tbTransferdatei.Text = s == null ? "" : s.TransferdateiPfad;
			cobDateityp.SelectedItem = s == null ? null : (object)s.Dateiformat;
			cobCodierung.SelectedItem = s == null ? null : (object)s.Codierung;
			cobTrennzeichen.Text = s == null ? "" : Zeichen(s.Trennzeichen);
			cobZusatztrennzeichen.Text = s == null ? "" : Zeichen(s.Zusatztrennzeichen);
			tbStartindex.Value = s == null ? 0 : s.Startindex;
			cbTrimmen.Checked = s != null && s.Trimmen;
			cbImportieren.Checked = s != null && s.SkriptImportieren;
			tbKommentar.Text = s == null ? "" : s.Kommentar;
			isLoading = false;
			// Called after cobArt is set so the offered target fields belong to the shown script's
			// kind.
			ZielfelderLaden();
			ZuordnungenLaden();
		}

		/// <summary>Takes what the script's tab shows into the current script (only while editing).</summary>
		private void SkriptÜbernehmen()
		{
			ImportSkript s = profil == null ? null : profil.AktuellesSkript;
			// Outside edit mode the controls are not written back, so browsing scripts never
			// alters them.
			if (s == null || !editiermodus)
				return;
			// An empty choice maps to NONE, and Check then reports the setting as missing at
			// import time.
			s.Importtyp = cobArt.SelectedItem == null ? ImportTyp.NONE : (ImportTyp)cobArt.SelectedItem;
			s.TransferdateiPfad = tbTransferdatei.Text;
			s.Dateiformat = cobDateityp.SelectedItem == null ? Dateityp.NONE : (Dateityp)cobDateityp.SelectedItem;
			s.Codierung = cobCodierung.SelectedItem == null ? Codierung.NONE : (Codierung)cobCodierung.SelectedItem;
			s.Trennzeichen = Zeichencode(cobTrennzeichen.Text);
			s.Zusatztrennzeichen = Zeichencode(cobZusatztrennzeichen.Text);
			s.Startindex = tbStartindex.Value;
			s.Trimmen = cbTrimmen.Checked;
			s.SkriptImportieren = cbImportieren.Checked;
			s.Kommentar = tbKommentar.Text;
		}

		/// <summary>A delimiter's character code as the box shows it ("TAB" for the tab, empty for none).</summary>
		private static string Zeichen(int code)
		{
			// A code below zero means no delimiter; for example 9 gives "TAB" and 59 gives ";".
			return code < 0 ? "" : code == '\t' ? "TAB" : ((char)code).ToString();
		}

		private static int Zeichencode(string text)
		{
			// The reverse of Zeichen: "" gives -1, "tab" in any case gives 9, and ";" gives 59;
			// longer text keeps only its first character.
			return text == "" ? -1 : text.ToUpper() == "TAB" ? '\t' : text[0];
		}

		/// <summary>Offers the columns of the table the chosen kind imports into.</summary>
		private void ZielfelderLaden()
		{
			// Items follow the table's column order, because buZuordnen passes the selected index
			// to NeueFeldzuordnung together with the name.
			cobZielfeld.Items.Clear();
			DataTable tabelle = cobArt.SelectedItem == null ? null : Zieltabelle((ImportTyp)cobArt.SelectedItem);
			if (tabelle != null)
				foreach (DataColumn spalte in tabelle.Columns)
					cobZielfeld.Items.Add(spalte.ColumnName);
		}

		/// <summary>Lists the current script's mappings that are not marked for removal.</summary>
		private void ZuordnungenLaden()
		{
			lvZuordnung.Empty();
			ImportSkript s = profil == null ? null : profil.AktuellesSkript;
			if (s == null)
				return;
			foreach (FeldZuordnung zuordnung in s.Feldzuordnung)
			{
				// Mappings removed with buZuordnungEntfernen stay in Feldzuordnung, only flagged,
				// and are hidden here.
				if (zuordnung.ZumLöschenMarkiert)
					continue;
				// The mapping object itself is the tag that buZuordnungEntfernen reads back.
				ListViewItem item = lvZuordnung.CreateNewItem(zuordnung);
				item.SubItems[0].Text = zuordnung.Quellfeldindex.ToString();
				item.SubItems[1].Text = zuordnung.Quellfeldnamen;
				item.SubItems[2].Text = zuordnung.Zielfeldnamen;
			}
		}

		private void lvSkripte_SelectedIndexChanged(object sender, EventArgs e)
		{
			// isLoading guards against selection changes made while SkripteLaden refills the list.
			if (isLoading || profil == null || lvSkripte.SelectedItems.Count != 1)
				return;
			// Written back first so the edits on the tab go into the script being left, not the
			// one being opened.
			SkriptÜbernehmen();
			profil.EinzelSkriptLaden_((int)lvSkripte.SelectedItems[0].Tag);
			SkriptLaden();
		}

		private void buNeuesSkript_Click(object sender, EventArgs e)
		{
			if (profil == null)
				return;
			SkriptÜbernehmen();
			// NeuesSkript appends an unsaved script and makes it current; it reaches the database
			// only with Speichern.
			profil.NeuesSkript();
			SkripteLaden();
			SkriptLaden();
			tcProfil.SelectedTab = tabSkript;
		}

		private void buSkriptLöschen_Click(object sender, EventArgs e)
		{
			if (profil == null || profil.AktuellesSkript == null)
				return;
			// SkriptLöschen deletes the script right away, not at save time, and clears
			// AktuellesSkript, so MaskenLaden then falls back to the first script.
			profil.SkriptLöschen(profil.AktuellesSkript);
			MaskenLaden();
		}

		/// <summary>Swaps the current script with its neighbour (-1 before, 1 after); both are saved with the profile.</summary>
		private void SkriptVerschieben(int richtung)
		{
			if (profil == null)
				return;
			int i = profil.Skripte.IndexOf(profil.AktuellesSkript);
			// Nothing happens at either end of the list: position 0 with -1, or the last position
			// with +1.
			if (i < 0 || i + richtung < 0 || i + richtung >= profil.Skripte.Count)
				return;
			SkriptÜbernehmen();
			ImportSkript nachbar = (ImportSkript)profil.Skripte[i + richtung];
			profil.AktuellesSkript.SkripteTauschen(nachbar);
			// Afterwards the current script is the object at position i + richtung, so the
			// selection follows the move.
			profil.AktuellesSkript = nachbar;
			SkripteLaden();
			SkriptLaden();
		}

		private void buTransferdatei_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				// Starts from the current path; only an OK result replaces the text.
				dlg.FileName = tbTransferdatei.Text;
				if (dlg.ShowDialog(this) == DialogResult.OK)
					tbTransferdatei.Text = dlg.FileName;
			}
		}

		private void buZuordnen_Click(object sender, EventArgs e)
		{
			// A target field must be chosen; the source index and name are taken as typed.
			if (profil == null || profil.AktuellesSkript == null || cobZielfeld.SelectedIndex < 0)
				return;
			profil.AktuellesSkript.NeueFeldzuordnung(tbQuellfeldindex.Value, tbQuellfeldname.Text, cobZielfeld.SelectedIndex, cobZielfeld.Text);
			ZuordnungenLaden();
		}

		private void buZuordnungEntfernen_Click(object sender, EventArgs e)
		{
			if (profil == null || profil.AktuellesSkript == null || lvZuordnung.SelectedItems.Count != 1)
				return;
			// The mapping is removed by its target field name, not by the object that was
			// selected.
			profil.AktuellesSkript.FeldZuordnungEntfernen(((FeldZuordnung)lvZuordnung.SelectedItems[0].Tag).Zielfeldnamen);
			ZuordnungenLaden();
		}

		/// <summary>Runs the saved profile's import and names the error logs of its scripts.</summary>
		private void buImportieren_Click(object sender, EventArgs e)
		{
			// Unsaved changes go through Speicherabfrage first, and a profile never saved has no
			// ID under which its scripts could run.
			if (profil == null || !Speicherabfrage() || profil == null || profil.IsNew)
				return;
			// Importieren switches AktuellesSkript to each script it runs; the shown one is put
			// back in finally.
			ImportSkript gezeigt = profil.AktuellesSkript;
			Cursor = Cursors.WaitCursor;
			try
			{
				ArrayList ergebnis = Importieren(profil);
				// The result lines, one per script run or left out, are joined under a translated
				// closing message.
				MessageBox.Show(this, Sprachtools.Translate("Der Import ist beendet.") + Environment.NewLine
					+ string.Join(Environment.NewLine, (string[])ergebnis.ToArray(typeof(string))), Text);
			}
			catch (Exception ex)
			{
				FenvitoEvents.Notification(ex);
			}
			finally
			{
				profil.AktuellesSkript = gezeigt;
				Cursor = Cursors.Default;
			}
		}

		private void buProtokoll_Click(object sender, EventArgs e)
		{
			if (profil == null)
				return;
			// LogPfad is set only after a log entry was created in this session; otherwise
			// NeuesLogFile is asked for a path under the profile's name.
			string pfad = profil.LogPfad != "" ? profil.LogPfad : new LogFile().NeuesLogFile(profil.Name);
			using (Protokolldialog dlg = new Protokolldialog(profil.Name, pfad))
				dlg.ShowDialog(this);
		}

		protected override void Neu()
		{
			if (!Speicherabfrage())
				return;
			profil = new Profil();
			// The parameterless constructor leaves the public Modus field at NONE, so the form's
			// mode is set here.
			profil.Modus = importModus;
			profil.Erstellungsdatum = new FenvitoDate(DateTime.Now.Date);
			profil.SetModified();
			MaskenLaden();
			Editiermodus(true);
			tcProfil.SelectedTab = tabProfil;
			tbName.Focus();
		}

		protected override void Bearbeiten()
		{
			if (profil == null)
				return;
			try
			{
				// A false answer or an ApplicationException leaves the form out of edit mode.
				if (!profil.QueryEditmode())
					return;
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return;
			}
			profil.SetModified();
			Editiermodus(true);
		}

		/// <summary>Saves the profile, then each of its scripts under it with the script's mappings.</summary>
		protected override bool Speichern()
		{
			// With nothing shown there is nothing to save, which counts as success.
			if (profil == null)
				return true;
			if (!ValidateAllControls(tcProfil))
				return false;
			// The current script is written back before anything is saved, so edits on the script
			// tab are not lost.
			SkriptÜbernehmen();
			profil.Name = tbName.Text;
			profil.Beschreibung = tbBeschreibung.Text;
			try
			{
				// Saving the profile first gives a new profile its ID before its scripts are
				// stored under it.
				profil.Speichern();
				foreach (ImportSkript skript in profil.Skripte)
				{
					skript.ProfilID = profil.ID;
					skript.Speichern();
					skript.FeldZuordnungSpeichern();
				}
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				// On failure the form stays in edit mode so the input can be corrected and saved
				// again.
				return false;
			}
			profil.LeaveEditmode();
			Editiermodus(false);
			ProfileSuchen();
			MaskenLaden();
			return true;
		}

		/// <summary>Searches the profiles again and selects the shown one, without loading it anew.</summary>
		private void ProfileSuchen()
		{
			// Detached so the new search and the reselection below do not reload the profile or
			// trigger Speicherabfrage; a new delegate of the same method removes the one added in
			// Init.
			ucSuchPanel.ActiveListView.SelectedIndexChanged -= new EventHandler(ListView_SelectedIndexChanged);
			ucSuchPanel.SucheBeginnen();
			ListViewItem item = profil == null ? null : ucSuchPanel.ActiveListView.FindByTag(profil.ID);
			if (item != null)
				item.Selected = true;
			ucSuchPanel.ActiveListView.SelectedIndexChanged += new EventHandler(ListView_SelectedIndexChanged);
		}

		/// <summary>Drops the mappings added since the last save (their rows stand at once) and loads the profile anew.</summary>
		protected override void Verwerfen()
		{
			if (profil != null)
			{
				// Runs on every loaded script before the profile is reloaded, or dropped if it was
				// never saved.
				foreach (ImportSkript skript in profil.Skripte)
					skript.FeldZurodnungVerwerfen();
				profil.LeaveEditmode();
				profil = profil.IsNew ? null : new Profil(profil.ID, importModus);
			}
			Editiermodus(false);
			MaskenLaden();
		}

		protected override void Löschen()
		{
			// The default button is No, so Enter does not delete.
			if (profil == null || MessageBox.Show(this, Sprachtools.Translate("Dieses Profil mit seinen Skripten wirklich löschen?"), Sprachtools.Translate("Achtung"),
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				return;
			// A new profile has no row yet and is simply dropped; Profil.Löschen deletes only the
			// scripts loaded under the current mode before the profile row.
			if (!profil.IsNew)
				profil.Löschen();
			profil = null;
			Editiermodus(false);
			ProfileSuchen();
			MaskenLaden();
		}

		/// <summary>Copies the saved profile with its scripts and mappings and shows the copy.</summary>
		protected override void Kopieren()
		{
			if (profil == null || !Speicherabfrage() || profil == null || profil.IsNew)
				return;
			// The inner constructor saves the copy, dated today, and its scripts; the copy is then
			// reloaded from the database by its new ID.
			profil = new Profil(new Profil(profil).ID, importModus);
			ProfileSuchen();
			MaskenLaden();
		}

		protected override void Editiermodus(bool an)
		{
			base.Editiermodus(an);
			SetEditable(tcProfil, an);
			// The search list is locked while editing, so another profile cannot be picked
			// mid-edit.
			ucSuchPanel.Enabled = !an;
			buKopieren.Enabled = !an && profil != null;
		}

		/// <summary>
		/// The transfer file box is narrowed by 32 pixels to make room for the 28-pixel browse
		/// button placed 4 pixels to its right; the two check boxes get empty labels.
		/// </summary>
		private void InitializeComponent()
		{
			ucSuchPanel = new ProfilSuchPanel();
			tcProfil = new FenvitoTabControl();
			tabProfil = new TabPage(Sprachtools.Translate("Profil"));
			tabSkript = new TabPage(Sprachtools.Translate("Skript"));
			tbName = new FenvitoTextBox();
			tbBeschreibung = new FenvitoTextBox();
			tbDatum = new FenvitoTextBox();
			lvSkripte = new FenvitoListView();
			buNeuesSkript = new FenvitoButton();
			buSkriptLöschen = new FenvitoButton();
			buSkriptHoch = new FenvitoButton();
			buSkriptRunter = new FenvitoButton();
			buImportieren = new Button();
			buProtokoll = new Button();
			cobArt = new FenvitoComboBox();
			tbTransferdatei = new FenvitoTextBox();
			buTransferdatei = new FenvitoButton();
			cobDateityp = new FenvitoComboBox();
			cobCodierung = new FenvitoComboBox();
			cobTrennzeichen = new FenvitoComboBox();
			cobZusatztrennzeichen = new FenvitoComboBox();
			tbStartindex = new IntegerTextBox();
			cbTrimmen = new FenvitoCheckBox();
			cbImportieren = new FenvitoCheckBox();
			tbKommentar = new FenvitoTextBox();
			lvZuordnung = new FenvitoListView();
			tbQuellfeldindex = new IntegerTextBox();
			tbQuellfeldname = new FenvitoTextBox();
			cobZielfeld = new FenvitoComboBox();
			buZuordnen = new FenvitoButton();
			buZuordnungEntfernen = new FenvitoButton();
			SuspendLayout();
			ucSuchPanel.SetBounds(0, 56, 320, 480);
			ucSuchPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			tcProfil.SetBounds(320, 56, 552, 480);
			tcProfil.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcProfil.Controls.Add(tabProfil);
			tcProfil.Controls.Add(tabSkript);
			tbDatum.ReadOnly = true;
			tbBeschreibung.Multiline = true;
			Felder(tabProfil, new string[] { "Name", "Datum", "Beschreibung" }, new Control[] { tbName, tbDatum, tbBeschreibung });
			tbBeschreibung.Height = 53;
			Liste(lvSkripte, tabProfil, 136, 216, "Nr.", "Art", "Transferdatei", "importieren");
			Knöpfe(tabProfil, 360, new Button[] { buNeuesSkript, buSkriptLöschen, buSkriptHoch, buSkriptRunter },
				"Neues Skript", "Skript löschen", "Nach oben", "Nach unten");
			Knöpfe(tabProfil, 400, new Button[] { buImportieren, buProtokoll }, "Importieren", "Protokoll");
			foreach (ComboBox box in new ComboBox[] { cobArt, cobDateityp, cobCodierung, cobZielfeld })
				box.DropDownStyle = ComboBoxStyle.DropDownList;
			cbTrimmen.Text = Sprachtools.Translate("Felder trimmen");
			cbImportieren.Text = Sprachtools.Translate("Skript importieren");
			Felder(tabSkript, new string[] { "Art", "Transferdatei", "Dateityp", "Codierung", "Trennzeichen", "Textqualifizierer", "Startzeile", "", "", "Kommentar" },
				new Control[] { cobArt, tbTransferdatei, cobDateityp, cobCodierung, cobTrennzeichen, cobZusatztrennzeichen, tbStartindex, cbTrimmen, cbImportieren, tbKommentar });
			tbTransferdatei.Width -= 32;
			buTransferdatei.Text = "...";
			buTransferdatei.SetBounds(tbTransferdatei.Right + 4, tbTransferdatei.Top, 28, 23);
			tabSkript.Controls.Add(buTransferdatei);
			Liste(lvZuordnung, tabSkript, 328, 72, "Quellfeldindex", "Quellfeld", "Zielfeld");
			tbQuellfeldindex.SetBounds(8, 404, 60, 21);
			tbQuellfeldname.SetBounds(72, 404, 120, 21);
			cobZielfeld.SetBounds(196, 404, 160, 21);
			tabSkript.Controls.AddRange(new Control[] { tbQuellfeldindex, tbQuellfeldname, cobZielfeld });
			Knöpfe(tabSkript, 432, new Button[] { buZuordnen, buZuordnungEntfernen }, "Zuordnen", "Zuordnung entfernen");
			ClientSize = new System.Drawing.Size(872, 540);
			Controls.Add(tcProfil);
			Controls.Add(ucSuchPanel);
			Name = "ImportDialog";
			Text = Sprachtools.Translate("Import");
			ResumeLayout(false);
		}

		/// <summary>Puts the fields one under the other on the page, each with its label.</summary>
		private static void Felder(TabPage seite, string[] beschriftungen, Control[] felder)
		{
			// Both arrays are indexed by the field count, so they must be the same length; row i
			// sits at 12 + 30·i, so the third row is at 72.
			for (int i = 0; i < felder.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = Sprachtools.Translate(beschriftungen[i]);
				label.SetBounds(8, 12 + i * 30, 110, 21);
				felder[i].SetBounds(120, 12 + i * 30, 300, 21);
				seite.Controls.Add(label);
				seite.Controls.Add(felder[i]);
			}
		}

		private static void Liste(FenvitoListView liste, TabPage seite, int oben, int höhe, params string[] spalten)
		{
			foreach (string spalte in spalten)
				liste.Columns.Add(Sprachtools.Translate(spalte), 100);
			liste.View = View.Details;
			liste.FullRowSelect = true;
			// The selection stays visible when the list loses focus, and only one row can be
			// selected, as the handlers that read SelectedItems[0] expect.
			liste.HideSelection = false;
			liste.MultiSelect = false;
			liste.SetBounds(8, oben, 528, höhe);
			liste.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			seite.Controls.Add(liste);
		}

		private static void Knöpfe(TabPage seite, int oben, Button[] knöpfe, params string[] texte)
		{
			for (int i = 0; i < knöpfe.Length; i++)
			{
				knöpfe[i].Text = Sprachtools.Translate(texte[i]);
				// Buttons sit side by side 130 pixels apart, so the second one starts at x = 138;
				// texte must have at least as many entries as knöpfe.
				knöpfe[i].SetBounds(8 + i * 130, oben, 124, 24);
				seite.Controls.Add(knöpfe[i]);
			}
		}
	}
}
