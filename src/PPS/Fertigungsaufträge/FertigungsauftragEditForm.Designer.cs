using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using PPS.Fertigungsauftrag.Druckoptionen;
using PPS.Planung.Technologien;
using Control = System.Windows.Forms.Control;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Designer part of the order edit window (in no piece): creates the controls its code uses.
	/// </summary>
	public partial class FertigungsauftragEditForm
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			// The base's image list gets its pictures, as the other windows' designers give them; the constructor takes one by number (Images).
			this.imageList.ImageStream = (ImageListStreamer)new System.ComponentModel.ComponentResourceManager(typeof(FertigungsauftragEditForm)).GetObject("imageList.ImageStream");
			this.miEinsteuern = new MenuItem();
			this.miFertigstellen = new MenuItem();
			this.miAussteuern = new MenuItem();
			this.miÜberführen = new MenuItem();
			this.miTerminübersicht = new MenuItem();
			this.miDispoübersicht = new MenuItem();
			this.miKalkulation = new MenuItem();
			this.miTerminierung = new MenuItem();
			this.miTerminieren = new MenuItem();
			this.miPlantafelÖffnen = new MenuItem();
			this.miTermLöschen = new MenuItem();
			this.miDisposition = new MenuItem();
			this.miDisponieren = new MenuItem();
			this.miDispLöschen = new MenuItem();
			this.miAutoDispo = new MenuItem();
			this.miSynchMain = new MenuItem();
			this.miSynchOhneUA = new MenuItem();
			this.miSynchMitUA = new MenuItem();
			this.miSynchTech = new MenuItem();
			this.miSynchNeueTech = new MenuItem();
			this.miVorkalkulation = new MenuItem();
			this.miNachkalkulation = new MenuItem();
			this.miMaterialliste = new MenuItem();
			this.miLohnschein = new MenuItem();
			this.miProdDLSchein = new MenuItem();
			this.miBDEListe = new MenuItem();
			this.miSammeldruck = new MenuItem();
			this.miMateriallisteSD = new MenuItem();
			this.miLohnscheinSD = new MenuItem();
			this.miProdDLScheinSD = new MenuItem();
			this.miBDEListeSD = new MenuItem();
			this.miUmrechnen = new MenuItem();
			this.miUmrechnenEinzeln = new MenuItem();
			this.miLetztesFunktionen = new MenuItem();
			this.miLetztesDruck = new MenuItem();
			this.miStandardDruck = new MenuItem();
			this.miNeuLaden = new MenuItem();
			this.buFunktionen = new ToolBarButton();
			this.buPlanen = new ToolBarButton();
			this.buÜbernehmen = new ToolBarButton();
			this.funktionenMenu = new ContextMenu();
			this.groupBox3 = new GroupBox();
			this.groupBox1 = new GroupBox();
			this.tbStatus = new FenvitoTextBox();
			this.ucTechnologie = new PPS.Planung.Technologien.TechnologiePicker();
			this.ucBearbeiter = new Benutzerverwaltung.UserPicker();
			this.ucSollmenge = new EinheitenControl();
			this.ucZusatzmenge = new EinheitenControl();
			this.laStatus = new FenvitoLabel();
			this.tbArt = new FenvitoTextBox();
			this.laTechnologie = new FenvitoLabel();
			this.label1 = new FenvitoLabel();
			this.laSollmenge = new FenvitoLabel();
			this.laZusatzmenge = new FenvitoLabel();
			this.laWunschStart = new FenvitoLabel();
			this.laWunschFertig = new FenvitoLabel();
			this.laAngelegt = new FenvitoLabel();
			this.laEinsteuernBis = new FenvitoLabel();
			this.laEingesteuert = new FenvitoLabel();
			this.laFruehster = new FenvitoLabel();
			this.laSpaetester = new FenvitoLabel();
			this.laFertiggestellt = new FenvitoLabel();
			this.groupBox4 = new GroupBox();
			this.groupBox6 = new GroupBox();
			this.lvBGLager = new FenvitoListView();
			this.chBGPosNr = new ColumnHeader();
			this.chBGPosBez = new ColumnHeader();
			this.chBGLagermenge = new ColumnHeader();
			this.chBGLager = new ColumnHeader();
			this.chBGSeriennr = new ColumnHeader();
			this.chBGChargennr = new ColumnHeader();
			this.ucBGSeriennr = new EinheitenControl();
			this.laBGSeriennr = new FenvitoLabel();
			this.ucBGLager = new LagerModul.LagerPicker();
			this.laBGLager = new FenvitoLabel();
			this.lvMengen = new FenvitoListView();
			this.chNummerMenge = new ColumnHeader();
			this.chPositionMenge = new ColumnHeader();
			this.chStatusMenge = new ColumnHeader();
			this.chIstMenge = new ColumnHeader();
			this.chSollMenge = new ColumnHeader();
			this.lvPositionen = new FertigungsauftragListView(this.components);
			this.chMehrarbeitMenge = new ColumnHeader();
			this.chNacharbeitMenge = new ColumnHeader();
			this.chAusschussMenge = new ColumnHeader();
			this.tabStammdaten = new TabPage();
			this.tabFaktura = new TabPage();
			this.tabLager = new TabPage();
			this.tcFormular = new FenvitoTabControl();
			this.gbZeitenKosten = new GroupBox();
			this.lvZeitenKosten = new FenvitoListView();
			this.chNummerZeitenKosten = new ColumnHeader();
			this.chPositionZeitenKosten = new ColumnHeader();
			this.chStatusZeitenKosten = new ColumnHeader();
			this.chRüstzeitIst = new ColumnHeader();
			this.chRüstzeitSoll = new ColumnHeader();
			this.chIstZeit = new ColumnHeader();
			this.chSollZeit = new ColumnHeader();
			this.chIstZeitMaschine = new ColumnHeader();
			this.chSollZeitMaschine = new ColumnHeader();
			this.chIstKosten = new ColumnHeader();
			this.chSollKosten = new ColumnHeader();
			this.rbPlanung = new FenvitoRadioButton();
			this.rbProduktion = new FenvitoRadioButton();
			this.dtWunschstart = new FenvitoDateTimePicker();
			this.dtAngelegt = new FenvitoDateTimePicker();
			this.dtEinsteuernBis = new FenvitoDateTimePicker();
			this.dtEingesteuert = new FenvitoDateTimePicker();
			this.dtWunschFertig = new FenvitoDateTimePicker();
			this.dtFrühester = new FenvitoDateTimePicker();
			this.dtSpätester = new FenvitoDateTimePicker();
			this.dtFertiggestellt = new FenvitoDateTimePicker();
			this.printDialog1 = new PrintDialog();
			this.laAuftragsnummer = new FenvitoLabel();
			this.tbAuftragsnummer = new FenvitoTextBox();
			this.contextMenu1 = new ContextMenu();
			this.spMengenKosten = new FenvitoSplitter();
			this.groupBox7 = new GroupBox();
			this.cobNummernFilter = new ComboBox();
			this.tbChargennummer = new FenvitoTextBox();
			this.tbSeriennummer = new FenvitoTextBox();
			this.laChargennummer = new FenvitoLabel();
			this.laSeriennummer = new FenvitoLabel();
			this.laNummernFilter = new FenvitoLabel();
			this.groupBox8 = new GroupBox();
			this.lvNummern = new FenvitoListView();
			this.chNummernPosition = new ColumnHeader();
			this.chNummernArtikel = new ColumnHeader();
			this.chNummernBezeichnung = new ColumnHeader();
			this.chNummernArt = new ColumnHeader();
			this.chNummernSeriennr = new ColumnHeader();
			this.chNummernChargennr = new ColumnHeader();
			this.chNummernMenge = new ColumnHeader();
			this.chNummernLager = new ColumnHeader();
			this.chNummernZeit = new ColumnHeader();
			this.tabZeitübersicht = new TabPage();
			this.groupBox11 = new GroupBox();
			this.label3 = new FenvitoLabel();
			this.ucBelegzuordnung = new BelegZuordnungControl();
			this.zdtLieferfrist = new FenvitoDateTimePicker();
			this.label2 = new FenvitoLabel();
			this.zdtAngebotsfrist = new FenvitoDateTimePicker();
			this.lbAngebotsLieferFrist = new FenvitoLabel();
			this.ucMehrmenge = new EinheitenControl();
			this.label4 = new FenvitoLabel();
			this.label5 = new FenvitoLabel();
			this.tbZeichnungsNummer = new FenvitoTextBox();
			this.groupBox12 = new GroupBox();
			this.tabDokumente = new TabPage();
			this.groupBox13 = new GroupBox();
			this.docControl = new DocControl();
			this.cbArchiviert = new FenvitoCheckBox();
			this.groupBox14 = new GroupBox();
			this.tcGanzUnten = new TabControl();
			this.tpUnteraufträge = new TabPage();
			this.tpMenge = new TabPage();
			this.lvListeUnteraufträge = new PPSComponentTreeView();
			this.ucMengen = new MengenAuswertControl();
			this.rbAusBezProdmenge = new FenvitoRadioButton();
			this.rbAusBezGutmenge = new FenvitoRadioButton();
			this.imageListfortlvHistory = new ImageList();
			this.tabHistory = new TabPage();
			this.groupBox5 = new GroupBox();
			this.gbHistory = new GroupBox();
			this.lvHistory = new TreeListView();
			this.chTree = new ColumnHeader();
			this.chPositionenHistory = new ColumnHeader();
			this.chBezeichnungHistory = new ColumnHeader();
			this.chSollmengeBDE = new ColumnHeader();
			this.chIstmengeBDE = new ColumnHeader();
			this.chDifferenzBDE = new ColumnHeader();
			this.chStueckzahl = new ColumnHeader();
			this.chEreignis = new ColumnHeader();
			this.chVeranlasst = new ColumnHeader();
			this.chHistoryMaschine = new ColumnHeader();
			this.chEingetragenAm = new ColumnHeader();
			this.chAusschussBDE = new ColumnHeader();
			this.chMehrarbeitBDE = new ColumnHeader();
			this.chNacharbeitBDE = new ColumnHeader();
			this.gbHistoryFilter = new GroupBox();
			this.ucFilterPersonal = new RessourcenPicker();
			this.cobFilterArbeitsgang = new ComboBox();
			this.ucHistoryMaschine = new RessourcenPicker();
			this.laHistoryMaschine = new FenvitoLabel();
			this.laFilterPersonal = new FenvitoLabel();
			this.laFilterArbeitsgang = new FenvitoLabel();
			this.fenvitoSplitter2 = new FenvitoSplitter();
			this.gbDruckstatus = new GroupBox();
			this.groupBox9 = new GroupBox();
			this.cbLohnschein = new FenvitoCheckBox();
			this.cbDurchlauf = new FenvitoCheckBox();
			this.cbMaterial = new FenvitoCheckBox();
			this.cbDruckoption = new FertigungsauftragDruckoptionCheckBox();
			this.chUAuftragNr = new ColumnHeader();
			this.chUTechNr = new ColumnHeader();
			this.chUTechBezeichnung = new ColumnHeader();
			this.chUSoll = new ColumnHeader();
			this.chUZusatz = new ColumnHeader();
			this.chUIst = new ColumnHeader();
			this.chUNacharbeit = new ColumnHeader();
			this.chUAusschuss = new ColumnHeader();
			this.chUFertigZum = new ColumnHeader();
			this.chUEingesteuertAm = new ColumnHeader();
			this.chUFertigAm = new ColumnHeader();
			this.chUMaterialliste = new ColumnHeader();
			this.chULohnschein = new ColumnHeader();
			this.chUDurchlaufschein = new ColumnHeader();
			this.chUStatus = new ColumnHeader();
			this.zdtVersionVon = new FenvitoDateTimePicker();
			this.label5c = new FenvitoLabel();
			this.tbVersion = new FenvitoTextBox();
			this.label5b = new FenvitoLabel();
			this.tbBez2 = new FenvitoTextBox();
			this.laBez2 = new FenvitoLabel();
			this.laDLZ = new FenvitoLabel();
			this.groupBox10 = new GroupBox();
			this.tabSprachenKurztext = new MehrsprachenTextTab();
			this.tabPage1 = new TabPage();
			this.tabSprachenLangtext = new MehrsprachenTextTab();
			this.tabPage3 = new TabPage();
			this.tabPage2 = new TabPage();
			this.tabPage4 = new TabPage();
			this.tbKurztext = new FenvitoTextBox();
			this.lbKurztext = new FenvitoLabel();
			this.buBDEKorrektur = new FenvitoButton();
			this.fenvitoSplitter1 = new FenvitoSplitter();
			this.tpStruktur = new TabPage();
			this.tpLager = new TabPage();
			this.tpLagerStruktur = new TabPage();
			this.ucStruktur = new MengenAuswertControl();
			this.ucLager = new MengenAuswertControl();
			this.ucLagerStruktur = new MengenAuswertControl();
			this.chNummernReststücknr = new ColumnHeader();
			this.laDLZpro = new FenvitoLabel();
			this.panel1 = new Panel();
			this.ucEingelagert = new EinheitenControl();
			this.laFertigZu = new FenvitoLabel();
			this.laMeldung = new FenvitoLabel();
			this.fenvitoLabel1 = new FenvitoLabel();
			this.spZeiterfassung = new FenvitoSplitter();
			this.ucZeiterfassung = new FertigungsauftragZeiterfassungPanel();
			this.ucZeitübersicht = new PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Fertigungsauftragübersicht();

			// The columns of the lists, in the order of the order window's.
			Spalten(lvHistory, chTree, "", chPositionenHistory, "Position", chBezeichnungHistory, "Bezeichnung", chSollmengeBDE, "Sollmenge",
				chIstmengeBDE, "Istmenge", chDifferenzBDE, "Differenz(Soll-Ist)", chStueckzahl, "Menge/Dauer", chEreignis, "Ereignis",
				chVeranlasst, "Mitarbeiter", chHistoryMaschine, "Maschine", chEingetragenAm, "Eingetragen am", chAusschussBDE, "Ausschuss",
				chMehrarbeitBDE, "Mehrarbeit", chNacharbeitBDE, "Nacharbeit");
			Spalten(lvMengen, chNummerMenge, "Positionsnr.", chPositionMenge, "Bezeichnung", chStatusMenge, "Status", chIstMenge, "Istmenge",
				chSollMenge, "Vorgabe", chMehrarbeitMenge, "Mehrmenge", chNacharbeitMenge, "Nacharbeit", chAusschussMenge, "Ausschuss");
			Spalten(lvZeitenKosten, chNummerZeitenKosten, "Positionsnr.", chPositionZeitenKosten, "Bezeichnung", chStatusZeitenKosten, "Status",
				chRüstzeitIst, "Rüstzeit (Ist)", chRüstzeitSoll, "Rüstzeit (Soll)", chIstZeit, "Istzeit", chSollZeit, "Sollzeit",
				chIstZeitMaschine, "Istzeit (Maschine)", chSollZeitMaschine, "Sollzeit (Maschine)", chIstKosten, "Istkosten", chSollKosten, "Sollkosten");
			Spalten(lvNummern, chNummernPosition, "Position", chNummernArtikel, "Artikelnr.", chNummernBezeichnung, "Bezeichnung", chNummernArt, "Art",
				chNummernSeriennr, "Seriennr.", chNummernChargennr, "Chargennr.", chNummernReststücknr, "Reststücknr.", chNummernMenge, "Menge",
				chNummernLager, "Lager", chNummernZeit, "Zeit");
			Spalten(lvBGLager, chBGPosNr, "Positionsnr.", chBGPosBez, "Positionsbez.", chBGLagermenge, "einzulagernde Menge", chBGLager, "Lagerort",
				chBGSeriennr, "Seriennr.", chBGChargennr, "Chargennr.");
			Spalten(lvListeUnteraufträge, chUAuftragNr, "Auftrag Nr.", chUTechNr, "Technologie", chUTechBezeichnung, "Bezeichnung", chUStatus, "Status",
				chUSoll, "Sollmenge", chUZusatz, "Zusatzmenge", chUIst, "Istmenge", chUNacharbeit, "Nacharbeit", chUAusschuss, "Ausschuss",
				chUFertigZum, "Fertig zum", chUEingesteuertAm, "Eingesteuert am", chUFertigAm, "Fertig am", chUMaterialliste, "Materialliste",
				chULohnschein, "Lohnschein", chUDurchlaufschein, "Durchlaufschein");

			// Stammdaten: the order's fields and dates above, its positions and the evaluations below.
			Seite(tcFormular, tabStammdaten, "Stammdaten", groupBox12, groupBox14, groupBox11, groupBox1, groupBox3);
			Felder(groupBox3, "Stammdaten", laAuftragsnummer, "Auftrag Nr.", tbAuftragsnummer, laStatus, "Status", tbStatus,
				laTechnologie, "Bez. 1 (Tech.)", ucTechnologie, null, null, tbArt, laBez2, "Bezeichnung 2", tbBez2, label1, "Bearbeiter", ucBearbeiter,
				label5, "Zeichn. Nr.", tbZeichnungsNummer, label5b, "Version", tbVersion, label5c, "von", zdtVersionVon, null, null, cbArchiviert,
				laSollmenge, "Sollmenge", ucSollmenge, laZusatzmenge, "Zusatzmenge", ucZusatzmenge, label4, "Mehrmenge", ucMehrmenge,
				fenvitoLabel1, "Eingelagert", panel1, laDLZ, null, laDLZpro, lbKurztext, "Kurztext", tbKurztext, null, null, laMeldung);
			cbArchiviert.Text = "Archiviert";
			ucEingelagert.Dock = DockStyle.Left;
			laFertigZu.Dock = DockStyle.Fill;
			panel1.Controls.AddRange(new Control[] { laFertigZu, ucEingelagert });
			Felder(groupBox1, "Zeiten", laWunschStart, "Wunschstart", dtWunschstart, laWunschFertig, "Wunschtermin", dtWunschFertig,
				laFruehster, "Früh. Ende", dtFrühester, laSpaetester, "Spät. Beginn", dtSpätester, laEinsteuernBis, "Einst. bis", dtEinsteuernBis,
				laEingesteuert, "Eingest. am", dtEingesteuert, laAngelegt, "Angelegt", dtAngelegt, laFertiggestellt, "Fertig. am", dtFertiggestellt,
				lbAngebotsLieferFrist, "Angebot gültig bis", zdtAngebotsfrist, label2, "Liefertermin", zdtLieferfrist);
			Felder(groupBox14, "Ausschuss bezogen auf", null, null, rbAusBezProdmenge, null, null, rbAusBezGutmenge);
			rbAusBezProdmenge.Text = "Produktionsmenge";
			rbAusBezGutmenge.Text = "Gutmenge";
			tabStammdaten.AutoScrollMinSize = new System.Drawing.Size(0, 900);
			groupBox11.Text = "Kunde(n)";
			groupBox11.Height = 120;
			Füllen(groupBox11, ucBelegzuordnung);
			lvPositionen.Dock = DockStyle.Top;
			lvPositionen.Height = 150;
			lvPositionen.EditForm = this;
			fenvitoSplitter1.Dock = DockStyle.Top;
			tcGanzUnten.Dock = DockStyle.Fill;
			groupBox12.Controls.AddRange(new Control[] { tcGanzUnten, fenvitoSplitter1, lvPositionen });
			Seite(tcGanzUnten, tpUnteraufträge, "Unteraufträge", lvListeUnteraufträge);
			Seite(tcGanzUnten, tpStruktur, "Mengenübersicht", ucStruktur);
			Seite(tcGanzUnten, tpMenge, "Mengenstückliste", ucMengen);
			Seite(tcGanzUnten, tpLager, "Lagerübersicht", ucLager);
			Seite(tcGanzUnten, tpLagerStruktur, "Lagerstrukturübersicht", ucLagerStruktur);

			// Faktura: quantities, times/costs and the time recording.
			Seite(tcFormular, tabFaktura, "Faktura", ucZeiterfassung, spZeiterfassung, gbZeitenKosten, spMengenKosten, groupBox4);
			groupBox4.Text = "Mengen";
			gbZeitenKosten.Text = "Zeiten / Kosten";
			groupBox4.Height = gbZeitenKosten.Height = 200;
			Füllen(groupBox4, lvMengen);
			Füllen(gbZeitenKosten, lvZeitenKosten);

			// Ziellager / Bewegungen: where assemblies go, and the stock movements with their filter.
			Seite(tcFormular, tabLager, "Ziellager / Bewegungen", groupBox8, groupBox7, groupBox6);
			Felder(groupBox6, "Baugruppen Lagerbestimmung", laBGLager, "Lager", ucBGLager, laBGSeriennr, "Seriennr. pro", ucBGSeriennr);
			lvBGLager.Dock = DockStyle.Bottom;
			lvBGLager.Height = 120;
			groupBox6.Height += lvBGLager.Height;
			groupBox6.Controls.Add(lvBGLager);
			Felder(groupBox7, "Filter Lagerbewegung", laNummernFilter, "Auftragsposition", cobNummernFilter, null, null, null,
				laSeriennummer, "Seriennummer", tbSeriennummer, laChargennummer, "Chargennummer", tbChargennummer);
			groupBox8.Text = "Lagerbewegungen";
			Füllen(groupBox8, lvNummern);

			Seite(tcFormular, tabZeitübersicht, "Zeitübersicht", ucZeitübersicht);

			// BDE-Historie / Druck: print state above, the history with its filter below.
			Seite(tcFormular, tabHistory, "BDE-Historie / Druck", groupBox5, fenvitoSplitter2, gbDruckstatus);
			Felder(gbDruckstatus, "Druckstatus", null, null, cbMaterial, null, null, cbLohnschein, null, null, cbDurchlauf, null, null, cbDruckoption);
			cbMaterial.Text = "Materialliste";
			cbLohnschein.Text = "Lohnschein";
			cbDurchlauf.Text = "Durchlaufschein";
			groupBox5.Text = "BDE-Historie";
			gbHistory.Text = "Historie";
			gbHistory.Dock = DockStyle.Fill;
			Füllen(gbHistory, lvHistory);
			Felder(gbHistoryFilter, "Filter", laFilterArbeitsgang, "Arbeitsgang", cobFilterArbeitsgang, laFilterPersonal, "Arbeitskraft", ucFilterPersonal,
				null, null, buBDEKorrektur, laHistoryMaschine, "Maschine", ucHistoryMaschine);
			buBDEKorrektur.Text = "BDE-Korrektur";
			ucFilterPersonal.Typ = StrukturTyp.Personal;
			ucHistoryMaschine.Typ = StrukturTyp.Maschine;
			gbHistoryFilter.Dock = DockStyle.Top;
			groupBox5.Controls.AddRange(new Control[] { gbHistory, gbHistoryFilter });

			// Dokumente: the short and long texts and the order's documents.
			Seite(tcFormular, tabDokumente, "Dokumente", groupBox13, groupBox10);
			groupBox10.Text = "Kurztext / Langtext";
			groupBox10.Height = 300;
			tabSprachenKurztext.Dock = DockStyle.Top;
			tabSprachenKurztext.Height = 140;
			tabSprachenLangtext.Dock = DockStyle.Fill;
			groupBox10.Controls.AddRange(new Control[] { tabSprachenLangtext, tabSprachenKurztext });
			groupBox13.Text = "Dokumente";
			Füllen(groupBox13, docControl);

			this.tcFormular.Dock = DockStyle.Fill;
			this.Controls.Add(this.tcFormular);
			this.Text = "Fertigungsauftrag";
			this.ClientSize = new System.Drawing.Size(984, 683);
			this.tcFormular.SelectedIndexChanged += new System.EventHandler(this.tcFormular_SelectedIndexChanged);
			this.tcGanzUnten.SelectedIndexChanged += new System.EventHandler(this.tcGanzUnten_SelectedIndexChanged);

			// The menus: the functions under the Funktionen button (Überführen is added for plain orders
			// when the order is loaded), the prints under the Drucken button, the conversion of a
			// list column under the right mouse button of the quantity and time lists.
			Menü(miKalkulation, "Kalkulation", miVorkalkulation, "Vorkalkulation", miNachkalkulation, "Nachkalkulation");
			Menü(miTerminierung, "Terminierung", miTerminieren, "Terminieren", miPlantafelÖffnen, "Plantafel öffnen",
				miTermLöschen, "Terminierung löschen");
			Menü(miDisposition, "Disposition", miDisponieren, "Disponieren", miAutoDispo, "Automatisch disponieren",
				miDispLöschen, "Disposition löschen");
			Menü(miSynchMain, "Synchronisieren", miSynchOhneUA, "Mit Technologie (ohne Unteraufträge)",
				miSynchMitUA, "Mit Technologie (mit Unteraufträgen)", miSynchTech, "Stammtechnologie überschreiben",
				miSynchNeueTech, "Als neue Technologie speichern");
			Menü(funktionenMenu, null, miEinsteuern, "Einsteuern", miFertigstellen, "Fertigstellen", miAussteuern, "Aussteuern",
				miTerminübersicht, "Terminübersicht", miDispoübersicht, "Dispositionsübersicht", miKalkulation, null,
				miTerminierung, null, miDisposition, null, miSynchMain, null, miNeuLaden, "Neu laden");
			this.miÜberführen.Text = "In Fertigungsauftrag überführen";
			Menü(miSammeldruck, "Sammeldruck (Schnelldruck inkl. aller Unteraufträge)", miMateriallisteSD, "Materialliste",
				miLohnscheinSD, "Lohnscheine", miProdDLScheinSD, "Produktionsdurchlaufschein", miBDEListeSD, "Fertigungsauftrag");
			ContextMenu druckMenu = new ContextMenu();
			Menü(druckMenu, null, miMaterialliste, "Materialliste", miLohnschein, "Lohnscheine", miProdDLSchein, "Produktionsdurchlaufschein",
				miBDEListe, "Fertigungsauftrag (mit AG-Übersicht,BDE-Historie)", miSammeldruck, null);
			Menü(contextMenu1, null, miUmrechnen, "Spalte umrechnen", miUmrechnenEinzeln, "Zelle umrechnen");
			this.buDrucken.Style = ToolBarButtonStyle.DropDownButton;
			this.buDrucken.DropDownMenu = druckMenu;
			this.buFunktionen.Text = "Funktionen";
			this.buFunktionen.Style = ToolBarButtonStyle.DropDownButton;
			this.buFunktionen.DropDownMenu = this.funktionenMenu;
			this.buPlanen.Text = "Planen";
			this.buÜbernehmen.Text = "Übernehmen";
			this.toolBar.Buttons.AddRange(new ToolBarButton[] { this.buFunktionen, this.buPlanen, this.buÜbernehmen });

			// The handlers of the menus, fields and lists.
			this.miEinsteuern.Click += new System.EventHandler(this.miEinsteuern_Click);
			this.miFertigstellen.Click += new System.EventHandler(this.miFertigstellen_Click);
			this.miAussteuern.Click += new System.EventHandler(this.miAussteuern_Click);
			this.miÜberführen.Click += new System.EventHandler(this.miÜberführen_Click);
			this.miTerminübersicht.Click += new System.EventHandler(this.miTerminübersicht_Click);
			this.miDispoübersicht.Click += new System.EventHandler(this.miDispositionsübersicht_Click);
			this.miVorkalkulation.Click += new System.EventHandler(this.miVorkalkulation_Click);
			this.miNachkalkulation.Click += new System.EventHandler(this.miNachkalkulation_Click);
			this.miTerminieren.Click += new System.EventHandler(this.miTerminierung_Click);
			this.miPlantafelÖffnen.Click += new System.EventHandler(this.miPlantafelÖffnen_Click);
			this.miTermLöschen.Click += new System.EventHandler(this.miTermLöschen_Click);
			this.miDisponieren.Click += new System.EventHandler(this.miDisponierung_Click);
			this.miAutoDispo.Click += new System.EventHandler(this.miAutoDispo_Click);
			this.miDispLöschen.Click += new System.EventHandler(this.miDispLöschen_Click);
			this.miSynchOhneUA.Click += new System.EventHandler(this.miSynchOhneUA_Click);
			this.miSynchMitUA.Click += new System.EventHandler(this.miSynchMitUA_Click);
			this.miSynchTech.Click += new System.EventHandler(this.miSynchTech_Click);
			this.miSynchNeueTech.Click += new System.EventHandler(this.miSynchNeueTech_Click);
			this.miNeuLaden.Click += new System.EventHandler(this.miNeuLaden_Click);
			this.miMaterialliste.Click += new System.EventHandler(this.miMaterialliste_Click);
			this.miLohnschein.Click += new System.EventHandler(this.miLohnschein_Click);
			this.miProdDLSchein.Click += new System.EventHandler(this.miProdDLSchein_Click);
			this.miBDEListe.Click += new System.EventHandler(this.miBDEListe_Click);
			this.miMateriallisteSD.Click += new System.EventHandler(this.miMateriallisteSD_Click);
			this.miLohnscheinSD.Click += new System.EventHandler(this.miLohnscheinSD_Click);
			this.miProdDLScheinSD.Click += new System.EventHandler(this.miProdDLScheinSD_Click);
			this.miBDEListeSD.Click += new System.EventHandler(this.miBDEListeSD_Click);
			this.miUmrechnen.Click += new System.EventHandler(this.miUmrechnen_Click);
			this.miUmrechnenEinzeln.Click += new System.EventHandler(this.miUmrechnenEinzeln_Click);
			this.ucTechnologie.AuswahlGeändert += new System.EventHandler(this.ucTechnologie_AuswahlGeändert);
			this.ucSollmenge.Validating += new System.ComponentModel.CancelEventHandler(this.ucSollmenge_Validating);
			this.ucZusatzmenge.Validating += new System.ComponentModel.CancelEventHandler(this.ucZusatzmenge_Validating);
			this.ucMehrmenge.Validating += new System.ComponentModel.CancelEventHandler(this.ucMehrmenge_Validating);
			this.dtWunschstart.Validating += new System.ComponentModel.CancelEventHandler(this.dtWunschstart_Validating);
			this.dtWunschFertig.Validating += new System.ComponentModel.CancelEventHandler(this.dtWunschFertig_Validating);
			this.dtFrühester.Validating += new System.ComponentModel.CancelEventHandler(this.dtFrühester_Validating);
			this.dtSpätester.Validating += new System.ComponentModel.CancelEventHandler(this.dtSpätester_Validating);
			this.dtEinsteuernBis.Validating += new System.ComponentModel.CancelEventHandler(this.dtEinsteuernBis_Validating);
			this.cbArchiviert.CheckedChanged += new System.EventHandler(this.cbArchiviert_CheckedChanged);
			// The fields that Speichern takes into the order mark it changed as they are typed.
			this.ucBearbeiter.ContentChanged += new System.EventHandler(this.FeldGeändert);
			this.tbZeichnungsNummer.ContentChanged += new System.EventHandler(this.FeldGeändert);
			this.tbVersion.ContentChanged += new System.EventHandler(this.FeldGeändert);
			this.ucSollmenge.ContentChanged += new System.EventHandler(this.FeldGeändert);
			this.ucZusatzmenge.ContentChanged += new System.EventHandler(this.FeldGeändert);
			foreach (FenvitoDateTimePicker datum in new[] { zdtVersionVon, dtAngelegt, dtEingesteuert, dtFrühester, dtSpätester, dtFertiggestellt, dtWunschstart, dtWunschFertig, dtEinsteuernBis })
				datum.ContentChanged += new System.EventHandler(this.FeldGeändert);
			this.tbKurztext.DoubleClick += new System.EventHandler(this.tbKurztext_DoubleClick);
			this.rbAusBezProdmenge.CheckedChanged += new System.EventHandler(this.OnBezugAusschussChanged);
			this.rbAusBezGutmenge.CheckedChanged += new System.EventHandler(this.OnBezugAusschussChanged);
			this.lvPositionen.OnUpdate += new System.EventHandler(this.lvPositionen_OnUpdate);
			this.lvPositionen.Click += new System.EventHandler(this.lvPositionen_Click);
			this.lvListeUnteraufträge.DoubleClick += new System.EventHandler(this.OnUnterauftrag_DoubleClick);
			this.groupBox12.Resize += new System.EventHandler(this.groupBox12_Resize);
			this.lvMengen.MouseUp += new MouseEventHandler(this.lvMengen_MouseUp);
			this.lvZeitenKosten.MouseUp += new MouseEventHandler(this.lvZeitenKosten_MouseUp);
			this.lvBGLager.SelectedIndexChanged += new System.EventHandler(this.lvUnterBGLager_SelectedIndexChanged);
			this.ucBGLager.AuswahlGeändert += new System.EventHandler(this.ucUnterBGLager_AuswahlGeändert);
			this.ucBGSeriennr.Validated += new System.EventHandler(this.ucBGSeriennr_Validated);
			this.cobNummernFilter.SelectedIndexChanged += new System.EventHandler(this.cobNummernFilter_SelectedIndexChanged);
			this.tbSeriennummer.TextChanged += new System.EventHandler(this.tbSeriennummer_TextChanged);
			this.tbChargennummer.TextChanged += new System.EventHandler(this.tbChargennummer_TextChanged);
			this.cobFilterArbeitsgang.SelectedIndexChanged += new System.EventHandler(this.cobFilterArbeitsgang_SelectedIndexChanged);
			this.ucFilterPersonal.AuswahlGeändert += new System.EventHandler(this.ucFilterPersonal_AuswahlGeändert);
			this.ucHistoryMaschine.AuswahlGeändert += new System.EventHandler(this.ucHistoryMaschine_AuswahlGeändert);
			this.buBDEKorrektur.Click += new System.EventHandler(this.buBDEKorrektur_Click);
			this.tabSprachenKurztext.ContentChanged += new System.EventHandler(this.tabSprachenKurztext_ContentChanged);
			this.tabSprachenLangtext.ContentChanged += new System.EventHandler(this.tabSprachenLangtext_ContentChanged);
			this.tcFormular.Resize += new System.EventHandler(this.tcFormular_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FertigungsauftragEditForm_Closing);
		}

		/// <summary>Gives the menu (a menu item or a context menu) its text (null: as it is) and its
		/// items (item, its text, item, its text, …; null text: the item keeps its own).</summary>
		private static void Menü(Menu menü, string text, params object[] einträge)
		{
			if (text != null)
				((MenuItem)menü).Text = text;
			for (int i = 0; i < einträge.Length; i += 2)
			{
				MenuItem eintrag = (MenuItem)einträge[i];
				if (einträge[i + 1] != null)
					eintrag.Text = (string)einträge[i + 1];
				menü.MenuItems.Add(eintrag);
			}
		}

		/// <summary>Gives the columns (header, text, header, text, …) their texts and puts them into the list.</summary>
		private static void Spalten(ListView liste, params object[] spalten)
		{
			liste.View = View.Details;
			for (int i = 0; i < spalten.Length; i += 2)
			{
				ColumnHeader spalte = (ColumnHeader)spalten[i];
				spalte.Text = (string)spalten[i + 1];
				spalte.Width = 100;
				liste.Columns.Add(spalte);
			}
		}

		/// <summary>Adds the page to the tab control and puts the controls on it: the first fills the
		/// page, the others stand above it (the last one on top).</summary>
		private static void Seite(TabControl reiter, TabPage seite, string text, params Control[] inhalt)
		{
			seite.Text = text;
			seite.AutoScroll = true;
			for (int i = 0; i < inhalt.Length; i++)
				inhalt[i].Dock = i == 0 ? DockStyle.Fill : DockStyle.Top;
			seite.Controls.AddRange(inhalt);
			reiter.TabPages.Add(seite);
		}

		/// <summary>Puts the control into the box, filling it.</summary>
		private static void Füllen(Control box, Control inhalt)
		{
			inhalt.Dock = DockStyle.Fill;
			box.Controls.Add(inhalt);
		}

		/// <summary>Lays label/field pairs (label, its text, field; null for no label) into the box,
		/// two pairs a row, and sizes the box to them.</summary>
		private static void Felder(Control box, string titel, params object[] felder)
		{
			box.Text = titel;
			for (int i = 0; i < felder.Length; i += 3)
			{
				int x = 8 + i / 3 % 2 * 340, y = 20 + i / 6 * 26;
				Control label = (Control)felder[i], feld = (Control)felder[i + 2];
				if (label != null)
				{
					label.Text = (string)felder[i + 1] ?? label.Text;
					label.SetBounds(x, y + 3, 110, 20);
					box.Controls.Add(label);
				}
				if (feld != null)
				{
					feld.SetBounds(x + 116, y, 210, System.Math.Min(feld.Height, 24));
					box.Controls.Add(feld);
				}
			}
			box.Height = 28 + (felder.Length / 3 + 1) / 2 * 26;
		}
	}
}
