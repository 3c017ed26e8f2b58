using System.Drawing;
using System.Windows.Forms;
using Fenvito.Globalization;
using BankenModul;
using Unternehmensstruktur;
using WindowsControlLibrary;

namespace PersonalModul
{
	/// <summary>
	/// The employee window's designer part (not in the checkout, written here): the search panel on
	/// the left, the employee's data on six tabs (Personal, Zeiterfassung, Kontakte, Fakturadaten,
	/// Vertrauliches, Dokumente), with the controls the other parts of the form use.
	/// </summary>
	public partial class PersonalFormular
	{
		private const int Zeilenhöhe = 26;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void Seite(TabPage seite, string text)
		{
			seite.Text = Sprachtools.Translate(text);
			this.tcFormular.TabPages.Add(seite);
		}

		private static void Gruppe(GroupBox gruppe, Control parent, string text, DockStyle dock)
		{
			gruppe.Text = Sprachtools.Translate(text);
			gruppe.Dock = dock;
			gruppe.Height = 200;
			parent.Controls.Add(gruppe);
		}

		private static void Beschriftung(Control parent, Label label, string text, int spalte, int zeile)
		{
			label.Text = Sprachtools.Translate(text);
			label.Location = new Point(8 + spalte * 320, 20 + zeile * Zeilenhöhe);
			label.Width = 120;
			parent.Controls.Add(label);
		}

		/// <summary>Places a field right of its row's label; a second field of the row (dialling code and number) follows it.</summary>
		private static void Feld(Control parent, Control feld, int spalte, int zeile, int nr)
		{
			feld.Location = new Point(130 + spalte * 320 + nr * 190, 18 + zeile * Zeilenhöhe);
			// one line high: a picker (a user control) would keep its default height of 150, over the fields below
			feld.Size = new Size(nr == 0 ? 180 : 110, 23);
			parent.Controls.Add(feld);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.cobFaxVorw = new InputHelperCombo();
			this.tcFormular = new FenvitoTabControl();
			this.cobVorw = new InputHelperCombo();
			this.tabPagePersonal = new TabPage();
			this.label2 = new FenvitoLabel();
			this.label3 = new FenvitoLabel();
			this.label4 = new FenvitoLabel();
			this.label12 = new FenvitoLabel();
			this.label21 = new FenvitoLabel();
			this.label22 = new FenvitoLabel();
			this.label27 = new FenvitoLabel();
			this.label28 = new FenvitoLabel();
			this.label30 = new FenvitoLabel();
			this.label31 = new FenvitoLabel();
			this.label32 = new FenvitoLabel();
			this.label33 = new FenvitoLabel();
			this.tbVorname = new FenvitoTextBox();
			this.tbNachname = new FenvitoTextBox();
			this.label47 = new FenvitoLabel();
			this.groupBox8 = new GroupBox();
			this.label53 = new FenvitoLabel();
			this.label52 = new FenvitoLabel();
			this.label17 = new FenvitoLabel();
			this.tbRentenversicherungsnummer = new FenvitoTextBox();
			this.label57 = new FenvitoLabel();
			this.cobAnrede = new EditableComboBox();
			this.cobTitel = new EditableComboBox();
			this.cobFunktion = new EditableComboBox();
			this.tbHandy = new FenvitoTextBox();
			this.tbFax = new FenvitoTextBox();
			this.tbTel = new FenvitoTextBox();
			this.cobPersonenGruppe = new EditableComboBox();
			this.label18 = new FenvitoLabel();
			this.label49 = new FenvitoLabel();
			this.label19 = new FenvitoLabel();
			this.cobHandyVorw = new EditableComboBox();
			this.passbild = new PictureHolder();
			this.tbPager = new FenvitoTextBox();
			this.tbVerrechnung = new DecimalTextBox();
			this.tbLohnkosten_min = new DecimalTextBox();
			this.tbStundenlohn = new DecimalTextBox();
			this.tbFaktorVKKalk = new DecimalTextBox();
			this.tbVWL_Monat = new DecimalTextBox();
			this.cobGehaltsgruppe = new EditableComboBox();
			this.cobLohngruppe = new EditableComboBox();
			this.cobKrankenkasse = new EditableComboBox();
			this.tbSozialversicherungsnummer = new FenvitoTextBox();
			this.grpFinanzbuchhaltung = new System.Windows.Forms.GroupBox();
			this.grpLohndaten = new System.Windows.Forms.GroupBox();
			this.GroupBox = new System.Windows.Forms.GroupBox();
			this.ucBankverbindungen = new BankverbindungPicker();
			this.AngehörigeGroupBox = new FocusableGroupBox();
			this.GroupBox4 = new GroupBox();
			this.ucAnschrift = new AnschriftsFeld();
			this.tbPrivPager = new FenvitoTextBox();
			this.label1 = new FenvitoLabel();
			this.cobPrivFaxVorw = new InputHelperCombo();
			this.cobPrivHandyVorw = new EditableComboBox();
			this.cobPrivVorw = new InputHelperCombo();
			this.label51 = new FenvitoLabel();
			this.tbPrivFax = new FenvitoTextBox();
			this.tbPrivHandy = new FenvitoTextBox();
			this.tbPrivTel = new FenvitoTextBox();
			this.label11 = new FenvitoLabel();
			this.label9 = new FenvitoLabel();
			this.tbMatchcode = new FenvitoTextBox();
			this.label34 = new FenvitoLabel();
			this.grpSchicht = new GroupBox();
			this.label43 = new FenvitoLabel();
			this.laKeinAufbau = new FenvitoLabel();
			this.cobSchichtArt = new FenvitoComboBox();
			this.label37 = new FenvitoLabel();
			this.ucSM = new Betriebskalender.SchichtModellPicker();
			this.ucSuchPanel = new PersonalSuchPanel();
			this.tabPageFakturadaten = new TabPage();
			this.tabPageZeiterfassung = new TabPage();
			this.tabPageVertrauliches = new TabPage();
			this.tabPageDokumente = new TabPage();
			this.tbPersonalNummer = new IntegerTextBox();
			this.grpKLRechnung = new GroupBox();
			this.label35 = new FenvitoLabel();
			this.label36 = new FenvitoLabel();
			this.PersönlichesGroupBox = new GroupBox();
			this.cobFamilienstand = new EditableComboBox();
			this.dateAustritt = new FenvitoDatePicker();
			this.dateEintritt = new FenvitoDatePicker();
			this.dateGeburtstag = new FenvitoDatePicker();
			this.label16 = new FenvitoLabel();
			this.label13 = new FenvitoLabel();
			this.label14 = new FenvitoLabel();
			this.label15 = new FenvitoLabel();
			this.cobAustrittsGrund = new EditableComboBox();
			this.label59 = new FenvitoLabel();
			this.grpKategorien = new FocusableGroupBox();
			this.ucKategorienListe = new KategorienListenAnzeige();
			this.splTextUndDokumente = new FenvitoSplitter();
			this.splPersonalPlanungQualif = new FenvitoSplitter();
			this.splPersonalTermineKontakte = new FenvitoSplitter();
			this.AusleiheGroupBox = new FocusableGroupBox();
			this.cbPPS = new FenvitoCheckBox();
			this.cbKinderVorhanden = new FenvitoCheckBox();
			this.cobPagerVorw = new EditableComboBox();
			this.cobPrivPagerVorw = new EditableComboBox();
			this.cobLohnGehalt = new FenvitoComboBox();
			this.cobSteuerklasse = new EditableComboBox();
			this.label26 = new FenvitoLabel();
			this.AlternativeLohnGroupBox = new FocusableGroupBox();
			this.lvAlternativeLohn = new EditableListView();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chArt = new System.Windows.Forms.ColumnHeader();
			this.chKostensatz = new System.Windows.Forms.ColumnHeader();
			this.chFaktor = new System.Windows.Forms.ColumnHeader();
			this.chVerrechnung = new System.Windows.Forms.ColumnHeader();
			this.chALBemerkung = new System.Windows.Forms.ColumnHeader();
			this.lvAusleihe = new EditableListView();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chAusleihdatum = new System.Windows.Forms.ColumnHeader();
			this.chRückgabefrist = new System.Windows.Forms.ColumnHeader();
			this.chGesamtmenge = new System.Windows.Forms.ColumnHeader();
			this.chAusgebucht = new System.Windows.Forms.ColumnHeader();
			this.chRestmenge = new System.Windows.Forms.ColumnHeader();
			this.chBemerkungen = new System.Windows.Forms.ColumnHeader();
			this.chRückgabedatum = new System.Windows.Forms.ColumnHeader();
			this.lvAngehörige = new EditableListView();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.chNachname = new System.Windows.Forms.ColumnHeader();
			this.chVorname = new System.Windows.Forms.ColumnHeader();
			this.chStraße = new System.Windows.Forms.ColumnHeader();
			this.chPostfach = new System.Windows.Forms.ColumnHeader();
			this.chPLZ = new System.Windows.Forms.ColumnHeader();
			this.chOrt = new System.Windows.Forms.ColumnHeader();
			this.chLand = new System.Windows.Forms.ColumnHeader();
			this.chBundesland = new System.Windows.Forms.ColumnHeader();
			this.chTelefon = new System.Windows.Forms.ColumnHeader();
			this.chEmail = new System.Windows.Forms.ColumnHeader();
			this.chGeburtstag = new System.Windows.Forms.ColumnHeader();
			this.chAnmerkungen = new System.Windows.Forms.ColumnHeader();
			this.label6 = new FenvitoLabel();
			this.tbÜberstunden = new DecimalTextBox();
			this.linkEmail = new FenvitoLinkControl();
			this.linkEmailPriv = new FenvitoLinkControl();
			this.linkWeb = new FenvitoLinkControl();
			this.tbEmail = new FenvitoTextBox();
			this.tbPrivEmail = new FenvitoTextBox();
			this.tbWeb = new FenvitoTextBox();
			this.tbGefahrtarifstelle = new FenvitoTextBox();
			this.label7 = new FenvitoLabel();
			this.laBereich = new FenvitoLabel();
			this.ucBereich = new BereichePicker();
			this.ucKstPicker = new FiBuModul.KostenstellePicker();
			this.ucKtrPicker = new FiBuModul.KostenstellePicker();
			this.tbText = new FenvitoTextBox();
			this.grpText = new GroupBox();
			this.fgbdocControl = new FocusableGroupBox();
			this.docControl1 = new WindowsControlLibrary.SpecialControls.DocControl();
			this.tbVWL_Monat2 = new DecimalTextBox();
			this.label8 = new FenvitoLabel();
			this.tbKinderfreibetrag = new DecimalTextBox();
			this.label10 = new FenvitoLabel();
			this.label20 = new FenvitoLabel();
			this.tabPageKontakte = new TabPage();
			this.fgbKontakte = new FocusableGroupBox();
			this.fgbTermine = new FocusableGroupBox();
			this.PlanungGroupBox = new FocusableGroupBox();
			this.lvSchichtModell = new EditableListView();
			this.chPos = new System.Windows.Forms.ColumnHeader();
			this.chSchichtmodellNr = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chDVon = new System.Windows.Forms.ColumnHeader();
			this.chDBis = new System.Windows.Forms.ColumnHeader();
			this.chAnfangsschicht = new System.Windows.Forms.ColumnHeader();
			this.QualiGroupBox = new FocusableGroupBox();
			this.lvQualifikation = new EditableListView();
			this.chQualifikationsart = new System.Windows.Forms.ColumnHeader();
			this.chQualifikationstyp = new System.Windows.Forms.ColumnHeader();
			this.chBez = new System.Windows.Forms.ColumnHeader();
			this.chAbschluss = new System.Windows.Forms.ColumnHeader();
			this.chVon = new System.Windows.Forms.ColumnHeader();
			this.chBis = new System.Windows.Forms.ColumnHeader();
			this.chDauer = new System.Windows.Forms.ColumnHeader();
			this.chBewertung = new System.Windows.Forms.ColumnHeader();
			this.chBemerkung = new System.Windows.Forms.ColumnHeader();
			this.ucTermineDummy = new FenvitoUserControl();
			this.ucKontakteDummy = new FenvitoUserControl();
			this.laNummer = new FenvitoLabel();
			this.gbZeitkonto = new GroupBox();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.chArbeitsplatz = new System.Windows.Forms.ColumnHeader();
			this.groupBox1 = new GroupBox();
			this.tbGeburtsort = new FenvitoTextBox();
			this.label5 = new FenvitoLabel();
			this.tcFormular.SuspendLayout();
			this.SuspendLayout();
			//
			// ucSuchPanel, tcFormular
			//
			this.ucSuchPanel.Dock = DockStyle.Left;
			this.ucSuchPanel.Width = 380;
			this.tcFormular.Dock = DockStyle.Fill;
			this.tcFormular.SelectedIndexChanged += new System.EventHandler(this.tcFormular_SelectedIndexChanged);
			Seite(this.tabPagePersonal, "Personal");
			Seite(this.tabPageZeiterfassung, "Zeiterfassung");
			Seite(this.tabPageKontakte, "Kontakte");
			Seite(this.tabPageFakturadaten, "Fakturadaten");
			Seite(this.tabPageVertrauliches, "Vertrauliches");
			Seite(this.tabPageDokumente, "Dokumente");
			//
			// tabPagePersonal
			//
			Gruppe(this.grpKategorien, this.tabPagePersonal, "Kategorien", DockStyle.Fill);
			Gruppe(this.groupBox8, this.tabPagePersonal, "Geschäftlich erreichbar", DockStyle.Top);
			Gruppe(this.GroupBox, this.tabPagePersonal, "Allgemein", DockStyle.Top);
			Beschriftung(this.GroupBox, this.laNummer, "Personal-Nr.", 0, 0);
			Feld(this.GroupBox, this.tbPersonalNummer, 0, 0, 0);
			Beschriftung(this.GroupBox, this.label21, "Anrede", 0, 1);
			Feld(this.GroupBox, this.cobAnrede, 0, 1, 0);
			Beschriftung(this.GroupBox, this.label47, "Titel", 0, 2);
			Feld(this.GroupBox, this.cobTitel, 0, 2, 0);
			Beschriftung(this.GroupBox, this.label2, "Name", 0, 3);
			Feld(this.GroupBox, this.tbNachname, 0, 3, 0);
			Beschriftung(this.GroupBox, this.label3, "Vorname", 0, 4);
			Feld(this.GroupBox, this.tbVorname, 0, 4, 0);
			Beschriftung(this.GroupBox, this.label34, "Matchcode", 0, 5);
			Feld(this.GroupBox, this.tbMatchcode, 0, 5, 0);
			// one column, the photo beside it: the applicants' window (1000 x 688 in the first commit) leaves the box some 610 pixels
			Beschriftung(this.GroupBox, this.label4, "Funktion", 0, 6);
			Feld(this.GroupBox, this.cobFunktion, 0, 6, 0);
			Beschriftung(this.GroupBox, this.label18, "Gruppe", 0, 7);
			Feld(this.GroupBox, this.cobPersonenGruppe, 0, 7, 0);
			Beschriftung(this.GroupBox, this.laBereich, "Bereich", 0, 8);
			Feld(this.GroupBox, this.ucBereich, 0, 8, 0);
			Feld(this.GroupBox, this.cbPPS, 0, 9, 0);
			this.cbPPS.Text = "PPS-Ressource";
			this.cbPPS.CheckedChanged += new System.EventHandler(this.cbPPS_CheckedChanged);
			this.passbild.Location = new Point(328, 16);
			this.passbild.Size = new Size(110, 140);
			this.GroupBox.Controls.Add(this.passbild);
			this.GroupBox.Height = 20 + 10 * Zeilenhöhe;
			Beschriftung(this.groupBox8, this.label53, "Telefon", 0, 0);
			Feld(this.groupBox8, this.cobVorw, 0, 0, 0);
			Feld(this.groupBox8, this.tbTel, 0, 0, 1);
			Beschriftung(this.groupBox8, this.label12, "Fax", 0, 1);
			Feld(this.groupBox8, this.cobFaxVorw, 0, 1, 0);
			Feld(this.groupBox8, this.tbFax, 0, 1, 1);
			Beschriftung(this.groupBox8, this.label52, "Mobil", 0, 2);
			Feld(this.groupBox8, this.cobHandyVorw, 0, 2, 0);
			Feld(this.groupBox8, this.tbHandy, 0, 2, 1);
			Beschriftung(this.groupBox8, this.label49, "Pager", 0, 3);
			Feld(this.groupBox8, this.cobPagerVorw, 0, 3, 0);
			Feld(this.groupBox8, this.tbPager, 0, 3, 1);
			Beschriftung(this.groupBox8, this.label33, "E-Mail", 0, 4);
			Feld(this.groupBox8, this.tbEmail, 0, 4, 0);
			Feld(this.groupBox8, this.linkEmail, 0, 4, 1);
			this.groupBox8.Height = 20 + 5 * Zeilenhöhe;
			this.ucKategorienListe.Dock = DockStyle.Fill;
			this.grpKategorien.Controls.Add(this.ucKategorienListe);
			//
			// tabPageZeiterfassung
			//
			Gruppe(this.AusleiheGroupBox, this.tabPageZeiterfassung, "Ausleihe", DockStyle.Fill);
			Gruppe(this.QualiGroupBox, this.tabPageZeiterfassung, "Qualifikationen", DockStyle.Top);
			this.splPersonalPlanungQualif.Dock = DockStyle.Top;
			this.tabPageZeiterfassung.Controls.Add(this.splPersonalPlanungQualif);
			Gruppe(this.gbZeitkonto, this.tabPageZeiterfassung, "Zeitkonto", DockStyle.Top);
			Gruppe(this.grpSchicht, this.tabPageZeiterfassung, "Aktuelles Schichtmodell", DockStyle.Top);
			Gruppe(this.PlanungGroupBox, this.tabPageZeiterfassung, "Schichtmodelle", DockStyle.Top);
			this.lvSchichtModell.Dock = DockStyle.Fill;
			this.PlanungGroupBox.Controls.Add(this.lvSchichtModell);
			this.chPos.Text = "Pos.";
			this.chPos.Width = 100;
			this.chSchichtmodellNr.Text = "Schichtmodell-Nr.";
			this.chSchichtmodellNr.Width = 100;
			this.chName.Text = "Bezeichnung";
			this.chName.Width = 100;
			this.chDVon.Text = "Von";
			this.chDVon.Width = 100;
			this.chDBis.Text = "Bis";
			this.chDBis.Width = 100;
			this.chAnfangsschicht.Text = "Anfangsschicht";
			this.chAnfangsschicht.Width = 100;
			this.chArbeitsplatz.Text = "Arbeitsplatz";
			this.chArbeitsplatz.Width = 100;
			this.lvSchichtModell.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.chPos, this.chSchichtmodellNr, this.chName, this.chDVon, this.chDBis, this.chAnfangsschicht, this.chArbeitsplatz });
			this.lvSchichtModell.View = View.Details;
			this.lvSchichtModell.FullRowSelect = true;
			Beschriftung(this.grpSchicht, this.label43, "Schichtmodell", 0, 0);
			Feld(this.grpSchicht, this.ucSM, 0, 0, 0);
			Beschriftung(this.grpSchicht, this.label37, "Mit welcher Schicht", 0, 1);
			Feld(this.grpSchicht, this.cobSchichtArt, 0, 1, 0);
			Feld(this.grpSchicht, this.laKeinAufbau, 0, 2, 0);
			this.laKeinAufbau.Text = "Für dieses Schichtmodell existieren keine Datensätze!";
			this.laKeinAufbau.Width = 400;
			this.laKeinAufbau.Visible = false;
			this.grpSchicht.Height = 20 + 3 * Zeilenhöhe;
			this.ucSM.ContentChanged += new System.EventHandler(this.ucSM_ContentChanged);
			Beschriftung(this.gbZeitkonto, this.label6, "Überstunden", 0, 0);
			Feld(this.gbZeitkonto, this.tbÜberstunden, 0, 0, 0);
			this.gbZeitkonto.Height = 20 + Zeilenhöhe;
			this.lvQualifikation.Dock = DockStyle.Fill;
			this.QualiGroupBox.Controls.Add(this.lvQualifikation);
			this.chQualifikationsart.Text = "Art";
			this.chQualifikationsart.Width = 100;
			this.chQualifikationstyp.Text = "Typ";
			this.chQualifikationstyp.Width = 100;
			this.chBez.Text = "Bezeichnung";
			this.chBez.Width = 100;
			this.chAbschluss.Text = "Abschluss";
			this.chAbschluss.Width = 100;
			this.chVon.Text = "Von";
			this.chVon.Width = 100;
			this.chBis.Text = "Bis";
			this.chBis.Width = 100;
			this.chDauer.Text = "Dauer";
			this.chDauer.Width = 100;
			this.chBewertung.Text = "Bewertung";
			this.chBewertung.Width = 100;
			this.chBemerkung.Text = "Bemerkung";
			this.chBemerkung.Width = 100;
			this.lvQualifikation.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.chQualifikationsart, this.chQualifikationstyp, this.chBez, this.chAbschluss, this.chVon, this.chBis, this.chDauer, this.chBewertung, this.chBemerkung });
			this.lvQualifikation.View = View.Details;
			this.lvQualifikation.FullRowSelect = true;
			this.lvAusleihe.Dock = DockStyle.Fill;
			this.AusleiheGroupBox.Controls.Add(this.lvAusleihe);
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 100;
			this.chAusleihdatum.Text = "Ausleihdatum";
			this.chAusleihdatum.Width = 100;
			this.chRückgabefrist.Text = "Rückgabefrist";
			this.chRückgabefrist.Width = 100;
			this.chGesamtmenge.Text = "Gesamtmenge";
			this.chGesamtmenge.Width = 100;
			this.chAusgebucht.Text = "Ausgebucht";
			this.chAusgebucht.Width = 100;
			this.chRestmenge.Text = "Restmenge";
			this.chRestmenge.Width = 100;
			this.chBemerkungen.Text = "Bemerkungen";
			this.chBemerkungen.Width = 100;
			this.chRückgabedatum.Text = "Rückgabedatum";
			this.chRückgabedatum.Width = 100;
			this.lvAusleihe.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.chBezeichnung, this.chAusleihdatum, this.chRückgabefrist, this.chGesamtmenge, this.chAusgebucht, this.chRestmenge, this.chBemerkungen, this.chRückgabedatum });
			this.lvAusleihe.View = View.Details;
			this.lvAusleihe.FullRowSelect = true;
			//
			// tabPageKontakte
			//
			Gruppe(this.fgbTermine, this.tabPageKontakte, "Termine", DockStyle.Fill);
			this.splPersonalTermineKontakte.Dock = DockStyle.Top;
			this.tabPageKontakte.Controls.Add(this.splPersonalTermineKontakte);
			Gruppe(this.fgbKontakte, this.tabPageKontakte, "Kontakte", DockStyle.Top);
			this.ucKontakteDummy.Dock = DockStyle.Fill;
			this.fgbKontakte.Controls.Add(this.ucKontakteDummy);
			this.ucTermineDummy.Dock = DockStyle.Fill;
			this.fgbTermine.Controls.Add(this.ucTermineDummy);
			//
			// tabPageFakturadaten
			//
			Gruppe(this.AlternativeLohnGroupBox, this.tabPageFakturadaten, "Alternative Lohnkosten", DockStyle.Fill);
			Gruppe(this.grpKLRechnung, this.tabPageFakturadaten, "Kosten- und Leistungsrechnung", DockStyle.Top);
			Gruppe(this.grpFinanzbuchhaltung, this.tabPageFakturadaten, "Bankverbindungen", DockStyle.Top);
			Gruppe(this.grpLohndaten, this.tabPageFakturadaten, "Lohndaten", DockStyle.Top);
			Beschriftung(this.grpLohndaten, this.label26, "Lohn / Gehalt", 0, 0);
			Feld(this.grpLohndaten, this.cobLohnGehalt, 0, 0, 0);
			Beschriftung(this.grpLohndaten, this.label32, "Gruppe", 0, 1);
			Feld(this.grpLohndaten, this.cobLohngruppe, 0, 1, 0);
			Feld(this.grpLohndaten, this.cobGehaltsgruppe, 0, 1, 0);
			Beschriftung(this.grpLohndaten, this.label22, "Stundenlohn", 0, 2);
			Feld(this.grpLohndaten, this.tbStundenlohn, 0, 2, 0);
			Beschriftung(this.grpLohndaten, this.label27, "Lohnkosten / min", 0, 3);
			Feld(this.grpLohndaten, this.tbLohnkosten_min, 0, 3, 0);
			Beschriftung(this.grpLohndaten, this.label28, "Verrechnung", 0, 4);
			Feld(this.grpLohndaten, this.tbVerrechnung, 0, 4, 0);
			Beschriftung(this.grpLohndaten, this.label30, "Faktor VK-Kalkulation", 0, 5);
			Feld(this.grpLohndaten, this.tbFaktorVKKalk, 0, 5, 0);
			Beschriftung(this.grpLohndaten, this.label7, "Gefahrtarifstelle", 0, 6);
			Feld(this.grpLohndaten, this.tbGefahrtarifstelle, 0, 6, 0);
			Beschriftung(this.grpLohndaten, this.label19, "Krankenkasse", 1, 0);
			Feld(this.grpLohndaten, this.cobKrankenkasse, 1, 0, 0);
			Beschriftung(this.grpLohndaten, this.label20, "Steuerklasse", 1, 1);
			Feld(this.grpLohndaten, this.cobSteuerklasse, 1, 1, 0);
			Beschriftung(this.grpLohndaten, this.label57, "Sozialvers. Nr.", 1, 2);
			Feld(this.grpLohndaten, this.tbSozialversicherungsnummer, 1, 2, 0);
			Beschriftung(this.grpLohndaten, this.label17, "Rentenvers. Nr.", 1, 3);
			Feld(this.grpLohndaten, this.tbRentenversicherungsnummer, 1, 3, 0);
			Beschriftung(this.grpLohndaten, this.label31, "VWL / Monat", 1, 4);
			Feld(this.grpLohndaten, this.tbVWL_Monat, 1, 4, 0);
			Beschriftung(this.grpLohndaten, this.label8, "VWL / Monat (2)", 1, 5);
			Feld(this.grpLohndaten, this.tbVWL_Monat2, 1, 5, 0);
			Beschriftung(this.grpLohndaten, this.label10, "Kinderfreibetrag", 1, 6);
			Feld(this.grpLohndaten, this.tbKinderfreibetrag, 1, 6, 0);
			Feld(this.grpLohndaten, this.cbKinderVorhanden, 1, 6, 1);
			this.cbKinderVorhanden.Text = "Kinder";
			this.grpLohndaten.Height = 20 + 7 * Zeilenhöhe;
			this.cobLohnGehalt.SelectedIndexChanged += new System.EventHandler(this.cobLohnGehalt_SelectedIndexChanged);
			this.tbStundenlohn.Validated += new System.EventHandler(this.tbStundenlohn_Validated);
			this.tbLohnkosten_min.Validated += new System.EventHandler(this.tbLohnkosten_min_Validated);
			Feld(this.grpFinanzbuchhaltung, this.ucBankverbindungen, 0, 0, 0);
			this.grpFinanzbuchhaltung.Height = 20 + Zeilenhöhe;
			Beschriftung(this.grpKLRechnung, this.label35, "Kostenstelle", 0, 0);
			Feld(this.grpKLRechnung, this.ucKstPicker, 0, 0, 0);
			Beschriftung(this.grpKLRechnung, this.label36, "Kostenträger", 1, 0);
			Feld(this.grpKLRechnung, this.ucKtrPicker, 1, 0, 0);
			this.grpKLRechnung.Height = 20 + Zeilenhöhe;
			this.lvAlternativeLohn.Dock = DockStyle.Fill;
			this.AlternativeLohnGroupBox.Controls.Add(this.lvAlternativeLohn);
			this.chNummer.Text = "Nr.";
			this.chNummer.Width = 100;
			this.chArt.Text = "Art";
			this.chArt.Width = 100;
			this.chKostensatz.Text = "Kostensatz";
			this.chKostensatz.Width = 100;
			this.chFaktor.Text = "Faktor";
			this.chFaktor.Width = 100;
			this.chVerrechnung.Text = "Verrechnung";
			this.chVerrechnung.Width = 100;
			this.chALBemerkung.Text = "Bemerkung";
			this.chALBemerkung.Width = 100;
			this.lvAlternativeLohn.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.chNummer, this.chArt, this.chKostensatz, this.chFaktor, this.chVerrechnung, this.chALBemerkung });
			this.lvAlternativeLohn.View = View.Details;
			this.lvAlternativeLohn.FullRowSelect = true;
			this.lvAlternativeLohn.SelectedIndexChanged += new System.EventHandler(this.lvAlternativeLohn_SelectedIndexChanged);
			//
			// tabPageVertrauliches
			//
			Gruppe(this.AngehörigeGroupBox, this.tabPageVertrauliches, "Angehörige", DockStyle.Fill);
			Gruppe(this.groupBox1, this.tabPageVertrauliches, "Privat erreichbar", DockStyle.Top);
			Gruppe(this.GroupBox4, this.tabPageVertrauliches, "Privatanschrift", DockStyle.Top);
			Gruppe(this.PersönlichesGroupBox, this.tabPageVertrauliches, "Persönliches", DockStyle.Top);
			Beschriftung(this.PersönlichesGroupBox, this.label13, "Geburtstag", 0, 0);
			Feld(this.PersönlichesGroupBox, this.dateGeburtstag, 0, 0, 0);
			Beschriftung(this.PersönlichesGroupBox, this.label5, "Geburtsort", 0, 1);
			Feld(this.PersönlichesGroupBox, this.tbGeburtsort, 0, 1, 0);
			Beschriftung(this.PersönlichesGroupBox, this.label16, "Familienstand", 0, 2);
			Feld(this.PersönlichesGroupBox, this.cobFamilienstand, 0, 2, 0);
			// one column, as the box Allgemein
			Beschriftung(this.PersönlichesGroupBox, this.label14, "Eintritt", 0, 3);
			Feld(this.PersönlichesGroupBox, this.dateEintritt, 0, 3, 0);
			Beschriftung(this.PersönlichesGroupBox, this.label15, "Austritt", 0, 4);
			Feld(this.PersönlichesGroupBox, this.dateAustritt, 0, 4, 0);
			Beschriftung(this.PersönlichesGroupBox, this.label59, "Austrittsgrund", 0, 5);
			Feld(this.PersönlichesGroupBox, this.cobAustrittsGrund, 0, 5, 0);
			this.PersönlichesGroupBox.Height = 20 + 6 * Zeilenhöhe;
			this.dateGeburtstag.Validated += new System.EventHandler(this.dateGeburtstag_Validated);
			this.dateEintritt.Validated += new System.EventHandler(this.dateEintritt_Validated);
			this.dateEintritt.ContentChanged += new System.EventHandler(this.dateEintritt_ContentChanged);
			this.dateAustritt.Validated += new System.EventHandler(this.dateAustritt_Validated);
			this.ucAnschrift.Dock = DockStyle.Fill;
			this.GroupBox4.Controls.Add(this.ucAnschrift);
			this.GroupBox4.Height = 140;
			Beschriftung(this.groupBox1, this.label9, "Telefon", 0, 0);
			Feld(this.groupBox1, this.cobPrivVorw, 0, 0, 0);
			Feld(this.groupBox1, this.tbPrivTel, 0, 0, 1);
			Beschriftung(this.groupBox1, this.label51, "Fax", 0, 1);
			Feld(this.groupBox1, this.cobPrivFaxVorw, 0, 1, 0);
			Feld(this.groupBox1, this.tbPrivFax, 0, 1, 1);
			Beschriftung(this.groupBox1, this.label11, "Mobil", 0, 2);
			Feld(this.groupBox1, this.cobPrivHandyVorw, 0, 2, 0);
			Feld(this.groupBox1, this.tbPrivHandy, 0, 2, 1);
			Beschriftung(this.groupBox1, this.label1, "Pager", 0, 3);
			Feld(this.groupBox1, this.cobPrivPagerVorw, 0, 3, 0);
			Feld(this.groupBox1, this.tbPrivPager, 0, 3, 1);
			Feld(this.groupBox1, this.tbPrivEmail, 0, 4, 0);
			Feld(this.groupBox1, this.linkEmailPriv, 0, 4, 1);
			Feld(this.groupBox1, this.tbWeb, 0, 5, 0);
			Feld(this.groupBox1, this.linkWeb, 0, 5, 1);
			this.groupBox1.Height = 20 + 6 * Zeilenhöhe;
			this.lvAngehörige.Dock = DockStyle.Fill;
			this.AngehörigeGroupBox.Controls.Add(this.lvAngehörige);
			this.chStatus.Text = "Status";
			this.chStatus.Width = 100;
			this.chNachname.Text = "Nachname";
			this.chNachname.Width = 100;
			this.chVorname.Text = "Vorname";
			this.chVorname.Width = 100;
			this.chStraße.Text = "Straße";
			this.chStraße.Width = 100;
			this.chPostfach.Text = "Postfach";
			this.chPostfach.Width = 100;
			this.chPLZ.Text = "PLZ";
			this.chPLZ.Width = 100;
			this.chOrt.Text = "Ort";
			this.chOrt.Width = 100;
			this.chLand.Text = "Land";
			this.chLand.Width = 100;
			this.chBundesland.Text = "Bundesland";
			this.chBundesland.Width = 100;
			this.chTelefon.Text = "Telefon";
			this.chTelefon.Width = 100;
			this.chEmail.Text = "E-Mail";
			this.chEmail.Width = 100;
			this.chGeburtstag.Text = "Geburtstag";
			this.chGeburtstag.Width = 100;
			this.chAnmerkungen.Text = "Anmerkungen";
			this.chAnmerkungen.Width = 100;
			this.lvAngehörige.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.chStatus, this.chNachname, this.chVorname, this.chStraße, this.chPostfach, this.chPLZ, this.chOrt, this.chLand, this.chBundesland, this.chTelefon, this.chEmail, this.chGeburtstag, this.chAnmerkungen });
			this.lvAngehörige.View = View.Details;
			this.lvAngehörige.FullRowSelect = true;
			//
			// tabPageDokumente
			//
			Gruppe(this.fgbdocControl, this.tabPageDokumente, "Dokumente", DockStyle.Fill);
			this.splTextUndDokumente.Dock = DockStyle.Top;
			this.tabPageDokumente.Controls.Add(this.splTextUndDokumente);
			Gruppe(this.grpText, this.tabPageDokumente, "Text", DockStyle.Top);
			this.tbText.Multiline = true;
			this.tbText.Dock = DockStyle.Fill;
			this.grpText.Controls.Add(this.tbText);
			this.grpText.Height = 160;
			this.docControl1.Dock = DockStyle.Fill;
			this.fgbdocControl.Controls.Add(this.docControl1);
			this.lvSchichtModell.ItemHinzufügen += new ListViewEditEventHandler(this.lvSchichtModell_ItemHinzufügen);
			this.lvSchichtModell.ItemBearbeiten += new ListViewEditEventHandler(this.lvSchichtModell_ItemBearbeiten);
			this.lvSchichtModell.ItemLöschen += new ListViewEditEventHandler(this.lvSchichtModell_ItemLöschen);
			this.lvQualifikation.ItemHinzufügen += new ListViewEditEventHandler(this.lvQualifikation_ItemHinzufügen);
			this.lvQualifikation.ItemBearbeiten += new ListViewEditEventHandler(this.lvQualifikation_ItemBearbeiten);
			this.lvQualifikation.ItemLöschen += new ListViewEditEventHandler(this.lvQualifikation_ItemLöschen);
			this.lvAusleihe.ItemHinzufügen += new ListViewEditEventHandler(this.lvAusleihe_ItemHinzufügen);
			this.lvAusleihe.ItemBearbeiten += new ListViewEditEventHandler(this.lvAusleihe_ItemBearbeiten);
			this.lvAlternativeLohn.ItemHinzufügen += new ListViewEditEventHandler(this.lvAlternativeLohn_ItemHinzufügen);
			this.lvAlternativeLohn.ItemBearbeiten += new ListViewEditEventHandler(this.lvAlternativeLohn_ItemBearbeiten);
			this.lvAlternativeLohn.ItemLöschen += new ListViewEditEventHandler(this.lvAlternativeLohn_ItemLöschen);
			this.lvAngehörige.ItemHinzufügen += new ListViewEditEventHandler(this.lvAngehörige_ItemHinzufügen);
			this.lvAngehörige.ItemBearbeiten += new ListViewEditEventHandler(this.lvAngehörige_ItemBearbeiten);
			this.lvAngehörige.ItemLöschen += new ListViewEditEventHandler(this.lvAngehörige_ItemLöschen);
			// a typed text that is no entry yet is added after asking, on the boxes the temp-worker window's designer asks on
			foreach (EditableComboBox box in new[] { this.cobAnrede, this.cobTitel, this.cobFunktion, this.cobPersonenGruppe, this.cobHandyVorw, this.cobPagerVorw, this.cobPrivHandyVorw, this.cobPrivPagerVorw, this.cobAustrittsGrund })
				box.FragenObHinzufügen = true;
			//
			// imageList1: the form's own button images (index 2: the hire button); the images are
			// not in the checkout, so they stay blank.
			//
			this.imageList1.Images.Add(new Bitmap(16, 16));
			this.imageList1.Images.Add(new Bitmap(16, 16));
			this.imageList1.Images.Add(new Bitmap(16, 16));
			//
			// PersonalFormular
			//
			this.ClientSize = new Size(1180, 760);
			this.Controls.Add(this.tcFormular);
			this.Controls.Add(this.ucSuchPanel);
			this.Name = "PersonalFormular";
			this.Text = "Personal";
			this.tcFormular.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
