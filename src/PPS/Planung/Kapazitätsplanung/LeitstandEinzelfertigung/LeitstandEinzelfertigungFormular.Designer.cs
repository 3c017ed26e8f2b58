namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    partial class LeitstandEinzelfertigungFormular
    {
        /// <summary>
        /// Designer-generated layout; edits here are overwritten when the form designer regenerates
        /// it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LeitstandEinzelfertigungFormular));
            System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1 = new System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            this.panelVonBis = new System.Windows.Forms.Panel();
            this.rbMonat = new System.Windows.Forms.RadioButton();
            this.rbVonBis = new System.Windows.Forms.RadioButton();
            this.cobMonat = new WindowsControlLibrary.FenvitoComboBox();
            this.lbBis = new WindowsControlLibrary.FenvitoLabel();
            this.dtZeitBis = new WindowsControlLibrary.FenvitoDatePicker();
            this.dtZeitVon = new WindowsControlLibrary.FenvitoDatePicker();
            this.panelFooter = new System.Windows.Forms.Panel();
            this.gbMeldungen = new System.Windows.Forms.GroupBox();
            this.lvMeldungen = new WindowsControlLibrary.FenvitoListView();
            this.chFSymbol = new System.Windows.Forms.ColumnHeader();
            this.chFText = new System.Windows.Forms.ColumnHeader();
            this.chFArt = new System.Windows.Forms.ColumnHeader();
            this.chFBetroffen = new System.Windows.Forms.ColumnHeader();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.panelMeldungenScroll = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cbKollisionAG = new System.Windows.Forms.CheckBox();
            this.cbKollisionAufträge = new System.Windows.Forms.CheckBox();
            this.fenvitoLabel6 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel7 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel5 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel4 = new WindowsControlLibrary.FenvitoLabel();
            this.cbMInfo = new System.Windows.Forms.CheckBox();
            this.cbMKostenAuslastung1 = new System.Windows.Forms.CheckBox();
            this.panelMInfo = new System.Windows.Forms.Panel();
            this.cbMKostenAuftrag1 = new System.Windows.Forms.CheckBox();
            this.cbMTermineLieferdatum2 = new System.Windows.Forms.CheckBox();
            this.fenvitoLabel3 = new WindowsControlLibrary.FenvitoLabel();
            this.cbMTermineLieferdatum1 = new System.Windows.Forms.CheckBox();
            this.cbMWarnung = new System.Windows.Forms.CheckBox();
            this.cbMTermineVerspätet2 = new System.Windows.Forms.CheckBox();
            this.cbMTermineVerspätet1 = new System.Windows.Forms.CheckBox();
            this.panelMWarnung = new System.Windows.Forms.Panel();
            this.cbMPlanungReihenfolge2 = new System.Windows.Forms.CheckBox();
            this.cbMPlanungReihenfolge1 = new System.Windows.Forms.CheckBox();
            this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
            this.cbMPlanungELFL2 = new System.Windows.Forms.CheckBox();
            this.cbMPlanungELFL1 = new System.Windows.Forms.CheckBox();
            this.cbMKritisch = new System.Windows.Forms.CheckBox();
            this.cbMPlanungMasch2 = new System.Windows.Forms.CheckBox();
            this.cbMPlanungMasch1 = new System.Windows.Forms.CheckBox();
            this.panelMKritisch = new System.Windows.Forms.Panel();
            this.cbMPlanungAK2 = new System.Windows.Forms.CheckBox();
            this.cbMPlanungAK1 = new System.Windows.Forms.CheckBox();
            this.fenvitoLabel2 = new WindowsControlLibrary.FenvitoLabel();
            this.lbMKostenAuslastung = new WindowsControlLibrary.FenvitoLabel();
            this.lbMKostenAuftrag = new WindowsControlLibrary.FenvitoLabel();
            this.lbMKosten = new WindowsControlLibrary.FenvitoLabel();
            this.lbMTermineLieferdatum = new WindowsControlLibrary.FenvitoLabel();
            this.lbMTermineVerspätet = new WindowsControlLibrary.FenvitoLabel();
            this.lbMTermine = new WindowsControlLibrary.FenvitoLabel();
            this.lbMPlanungReihenfolge = new WindowsControlLibrary.FenvitoLabel();
            this.lbMPlanungELFL = new WindowsControlLibrary.FenvitoLabel();
            this.lbMPlanungMasch = new WindowsControlLibrary.FenvitoLabel();
            this.lbMPlanungAK = new WindowsControlLibrary.FenvitoLabel();
            this.lbMPlanung = new WindowsControlLibrary.FenvitoLabel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tbJahr = new WindowsControlLibrary.IntegerTextBox();
            this.lbJahr = new WindowsControlLibrary.FenvitoLabel();
            this.gbTop = new System.Windows.Forms.GroupBox();
            this.tabControl = new WindowsControlLibrary.FenvitoTabControl();
            this.tabFilter = new System.Windows.Forms.TabPage();
            this.fenvitoLabel10 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel9 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel8 = new WindowsControlLibrary.FenvitoLabel();
            this.ucTechnologie = new PPS.Planung.Technologien.TechnologiePicker();
            this.ucArbeitsgang = new PPS.Planung.Arbeitsgänge.ArbeitsgangPicker();
            this.ucKunde = new KundenModul.KundenPicker();
            this.cbFilterNichtAbg = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbFilterAbg = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbTimer = new System.Windows.Forms.CheckBox();
            this.cbFilterFA = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbFilterAN = new WindowsControlLibrary.FenvitoCheckBox();
            this.buLetzterToolTip = new WindowsControlLibrary.FenvitoButton();
            this.labelAuswahl = new WindowsControlLibrary.FenvitoLabel();
            this.tbLetzterToolTip = new WindowsControlLibrary.FenvitoTextBox();
            this.dtGoto = new WindowsControlLibrary.FenvitoDateTimePicker();
            this.buGoto = new System.Windows.Forms.Button();
            this.tabZuordnungen = new System.Windows.Forms.TabPage();
            this.lvZuordnungen = new LeitstandEFdragDropListView();
            this.chZRAuftrag = new System.Windows.Forms.ColumnHeader();
            this.chZRArtNr = new System.Windows.Forms.ColumnHeader();
            this.chZRArtBez = new System.Windows.Forms.ColumnHeader();
            this.chZRFA = new System.Windows.Forms.ColumnHeader();
            this.chZRPos = new System.Windows.Forms.ColumnHeader();
            this.chZRAGNr = new System.Windows.Forms.ColumnHeader();
            this.chZRAGBez = new System.Windows.Forms.ColumnHeader();
            this.chZRRüst = new System.Windows.Forms.ColumnHeader();
            this.chZRKommentar = new System.Windows.Forms.ColumnHeader();
            this.chZRZeitBrutto = new System.Windows.Forms.ColumnHeader();
            this.chZRZeitNetto = new System.Windows.Forms.ColumnHeader();
            this.chZRKunden = new System.Windows.Forms.ColumnHeader();
            this.tabSuche = new System.Windows.Forms.TabPage();
            this.buFaEingabe = new WindowsControlLibrary.FenvitoSuchButton();
            this.ucAngebote = new BelegeModul.BelegPicker();
            this.ucAufträge = new BelegeModul.BelegPicker();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rbAngebotEingabe = new WindowsControlLibrary.FenvitoRadioButton();
            this.rbFaEingabe = new WindowsControlLibrary.FenvitoRadioButton();
            this.rbAuftragEingabe = new WindowsControlLibrary.FenvitoRadioButton();
            this.lvLefZuordnungen = new WindowsControlLibrary.FenvitoListView();
            this.chLEFpos = new System.Windows.Forms.ColumnHeader();
            this.chLEFarbeitsgang = new System.Windows.Forms.ColumnHeader();
            this.chLEFagTyp = new System.Windows.Forms.ColumnHeader();
            this.chLEFzuordnung = new System.Windows.Forms.ColumnHeader();
            this.chLEFstart = new System.Windows.Forms.ColumnHeader();
            this.chLEFende = new System.Windows.Forms.ColumnHeader();
            this.chLEFbrutto = new System.Windows.Forms.ColumnHeader();
            this.chLEFnetto = new System.Windows.Forms.ColumnHeader();
            this.chLEFak = new System.Windows.Forms.ColumnHeader();
            this.chLEFbezeichnung = new System.Windows.Forms.ColumnHeader();
            this.tbFaEingabe = new WindowsControlLibrary.FenvitoTextBox();
            this.tabAuswertung = new System.Windows.Forms.TabPage();
            this.gbAuswertung = new System.Windows.Forms.GroupBox();
            this.cbNurFilter = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbNurZeitraum = new WindowsControlLibrary.FenvitoCheckBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.rbSollIstVerhältnis = new System.Windows.Forms.RadioButton();
            this.rbSollIstDifferenz = new System.Windows.Forms.RadioButton();
            this.buAuswerten = new System.Windows.Forms.Button();
            this.fenvitoLabel17 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel14 = new WindowsControlLibrary.FenvitoLabel();
            this.dt_Bis = new WindowsControlLibrary.FenvitoDatePicker();
            this.dt_Von = new WindowsControlLibrary.FenvitoDatePicker();
            this.uc_Auftrag = new BelegeModul.BelegPicker();
            this.label34 = new WindowsControlLibrary.FenvitoLabel();
            this.uc_FA = new PPS.Fertigungsaufträge.FertigungsauftragPicker();
            this.fenvitoLabel16 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel15 = new WindowsControlLibrary.FenvitoLabel();
            this.label38 = new WindowsControlLibrary.FenvitoLabel();
            this.uc_Maschine = new PPS.RessourcenPicker();
            this.uc_Arbeitsgang = new PPS.Planung.Arbeitsgänge.ArbeitsgangPicker();
            this.uc_Kunde = new KundenModul.KundenPicker();
            this.fenvitoLabel12 = new WindowsControlLibrary.FenvitoLabel();
            this.uc_Technologie = new PPS.Planung.Technologien.TechnologiePicker();
            this.fenvitoLabel13 = new WindowsControlLibrary.FenvitoLabel();
            this.pnAuswertung = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.panelMO = new System.Windows.Forms.Panel();
            this.lvMO = new WindowsControlLibrary.FenvitoListView();
            this.chMO = new System.Windows.Forms.ColumnHeader();
            this.chMOkostenPlan = new System.Windows.Forms.ColumnHeader();
            this.chMOkostenIst = new System.Windows.Forms.ColumnHeader();
            this.chMOkhSoll = new System.Windows.Forms.ColumnHeader();
            this.chMOkhIst = new System.Windows.Forms.ColumnHeader();
            this.chMOzeitSoll = new System.Windows.Forms.ColumnHeader();
            this.chMOzeitIst = new System.Windows.Forms.ColumnHeader();
            this.chMOkostenRate = new System.Windows.Forms.ColumnHeader();
            this.chMOzeitRate = new System.Windows.Forms.ColumnHeader();
            this.chMObeginn = new System.Windows.Forms.ColumnHeader();
            this.chMOende = new System.Windows.Forms.ColumnHeader();
            this.chMObeginnIst = new System.Windows.Forms.ColumnHeader();
            this.chMOendeIst = new System.Windows.Forms.ColumnHeader();
            this.fenvitoLabel23 = new WindowsControlLibrary.FenvitoLabel();
            this.spAusw3 = new WindowsControlLibrary.FenvitoSplitter();
            this.panelAG = new System.Windows.Forms.Panel();
            this.fenvitoLabel22 = new WindowsControlLibrary.FenvitoLabel();
            this.lvAG = new WindowsControlLibrary.FenvitoListView();
            this.chAGpos = new System.Windows.Forms.ColumnHeader();
            this.chAG = new System.Windows.Forms.ColumnHeader();
            this.chAGzuordnung = new System.Windows.Forms.ColumnHeader();
            this.chAGbearbTyp = new System.Windows.Forms.ColumnHeader();
            this.chAGkostenPlan = new System.Windows.Forms.ColumnHeader();
            this.chAGkostenIst = new System.Windows.Forms.ColumnHeader();
            this.chAGkostenPlanAnt = new System.Windows.Forms.ColumnHeader();
            this.chAGkostenIstAnt = new System.Windows.Forms.ColumnHeader();
            this.chAGkhSoll = new System.Windows.Forms.ColumnHeader();
            this.chAGkhIst = new System.Windows.Forms.ColumnHeader();
            this.chAGzeitSoll = new System.Windows.Forms.ColumnHeader();
            this.chAGzeitIst = new System.Windows.Forms.ColumnHeader();
            this.chAGkostenRate = new System.Windows.Forms.ColumnHeader();
            this.chAGzeitRate = new System.Windows.Forms.ColumnHeader();
            this.chAGbeginn = new System.Windows.Forms.ColumnHeader();
            this.chAGende = new System.Windows.Forms.ColumnHeader();
            this.chAGbeginnIst = new System.Windows.Forms.ColumnHeader();
            this.chAGendeIst = new System.Windows.Forms.ColumnHeader();
            this.chAGabgeschlossen = new System.Windows.Forms.ColumnHeader();
            this.chAGzeLäuft = new System.Windows.Forms.ColumnHeader();
            this.spAusw2 = new WindowsControlLibrary.FenvitoSplitter();
            this.panelBeleg = new System.Windows.Forms.Panel();
            this.fenvitoLabel21 = new WindowsControlLibrary.FenvitoLabel();
            this.lvBelege = new WindowsControlLibrary.FenvitoListView();
            this.cbBelege = new System.Windows.Forms.ColumnHeader();
            this.chBelegePos = new System.Windows.Forms.ColumnHeader();
            this.chBelegeKndNr = new System.Windows.Forms.ColumnHeader();
            this.chBelegeKunde = new System.Windows.Forms.ColumnHeader();
            this.chBelegeMenge = new System.Windows.Forms.ColumnHeader();
            this.chBelegeEP = new System.Windows.Forms.ColumnHeader();
            this.chBelegeGP = new System.Windows.Forms.ColumnHeader();
            this.chBelegeLiefer = new System.Windows.Forms.ColumnHeader();
            this.spAusw1 = new WindowsControlLibrary.FenvitoSplitter();
            this.panelFA = new System.Windows.Forms.Panel();
            this.fenvitoLabel11 = new WindowsControlLibrary.FenvitoLabel();
            this.lvFA = new WindowsControlLibrary.FenvitoListView();
            this.chFA = new System.Windows.Forms.ColumnHeader();
            this.chFAartikel = new System.Windows.Forms.ColumnHeader();
            this.chFAwert = new System.Windows.Forms.ColumnHeader();
            this.chFAkostenPlan = new System.Windows.Forms.ColumnHeader();
            this.chFAkostenIst = new System.Windows.Forms.ColumnHeader();
            this.chFAkostenPlanAnt = new System.Windows.Forms.ColumnHeader();
            this.chFAkostenIstAnt = new System.Windows.Forms.ColumnHeader();
            this.chFAwertIst = new System.Windows.Forms.ColumnHeader();
            this.chFAkhSoll = new System.Windows.Forms.ColumnHeader();
            this.chFAkhIst = new System.Windows.Forms.ColumnHeader();
            this.chFAzeitPlan = new System.Windows.Forms.ColumnHeader();
            this.chFAzeitIst = new System.Windows.Forms.ColumnHeader();
            this.chFAkostenRate = new System.Windows.Forms.ColumnHeader();
            this.chFAzeitRate = new System.Windows.Forms.ColumnHeader();
            this.chFAbeginn = new System.Windows.Forms.ColumnHeader();
            this.chFAende = new System.Windows.Forms.ColumnHeader();
            this.chFAbeginnIst = new System.Windows.Forms.ColumnHeader();
            this.chFAendeIst = new System.Windows.Forms.ColumnHeader();
            this.chFAzeLäuft = new System.Windows.Forms.ColumnHeader();
            this.chFAzn = new System.Windows.Forms.ColumnHeader();
            this.tabStatus = new System.Windows.Forms.TabPage();
            this.gbStatus = new System.Windows.Forms.GroupBox();
            this.fenvitoLabel41 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel42 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel40 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel39 = new WindowsControlLibrary.FenvitoLabel();
            this.tbPrognose = new WindowsControlLibrary.FenvitoTextBox();
            this.tbIststunden = new WindowsControlLibrary.FenvitoTextBox();
            this.tbPlanstunden = new WindowsControlLibrary.FenvitoTextBox();
            this.tbSollstunden = new WindowsControlLibrary.FenvitoTextBox();
            this.gbFA = new System.Windows.Forms.GroupBox();
            this.tlvFA = new WindowsControlLibrary.SpecialControls.PPSComponentTreeView();
            this.chTnummer = new System.Windows.Forms.ColumnHeader();
            this.chTbezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chTmenge = new System.Windows.Forms.ColumnHeader();
            this.chTwert = new System.Windows.Forms.ColumnHeader();
            this.chTwertant = new System.Windows.Forms.ColumnHeader();
            this.chTplank = new System.Windows.Forms.ColumnHeader();
            this.chTistk = new System.Windows.Forms.ColumnHeader();
            this.chTprognk = new System.Windows.Forms.ColumnHeader();
            this.chTplanz = new System.Windows.Forms.ColumnHeader();
            this.chTistz = new System.Windows.Forms.ColumnHeader();
            this.chTprognz = new System.Windows.Forms.ColumnHeader();
            this.chTbeginnp = new System.Windows.Forms.ColumnHeader();
            this.chTendep = new System.Windows.Forms.ColumnHeader();
            this.chTbeginni = new System.Windows.Forms.ColumnHeader();
            this.chTendei = new System.Windows.Forms.ColumnHeader();
            this.chThinweis = new System.Windows.Forms.ColumnHeader();
            this.chTzn = new System.Windows.Forms.ColumnHeader();
            this.gbMaschinen = new System.Windows.Forms.GroupBox();
            this.fenvitoLabel43 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel38 = new WindowsControlLibrary.FenvitoLabel();
            this.ucSollStunden = new WindowsControlLibrary.EinheitenControl();
            this.lvMaschinen = new WindowsControlLibrary.FenvitoListView();
            this.chSTmaschNr = new System.Windows.Forms.ColumnHeader();
            this.chSTmaschBez = new System.Windows.Forms.ColumnHeader();
            this.chSTsollh = new System.Windows.Forms.ColumnHeader();
            this.chSTplanh = new System.Windows.Forms.ColumnHeader();
            this.chSTplanhbis = new System.Windows.Forms.ColumnHeader();
            this.chSTplanaus = new System.Windows.Forms.ColumnHeader();
            this.chSTisth = new System.Windows.Forms.ColumnHeader();
            this.chSTistaus = new System.Windows.Forms.ColumnHeader();
            this.chSTplanrest = new System.Windows.Forms.ColumnHeader();
            this.chSTprognoseh = new System.Windows.Forms.ColumnHeader();
            this.chSTsollk = new System.Windows.Forms.ColumnHeader();
            this.chSTsollks = new System.Windows.Forms.ColumnHeader();
            this.chSTplanks = new System.Windows.Forms.ColumnHeader();
            this.chSTprogks = new System.Windows.Forms.ColumnHeader();
            this.ucIstStundenNetto = new WindowsControlLibrary.EinheitenControl();
            this.ucPlanStundenNetto = new WindowsControlLibrary.EinheitenControl();
            this.tbSollKosten = new WindowsControlLibrary.DecimalTextBox();
            this.fenvitoLabel37 = new WindowsControlLibrary.FenvitoLabel();
            this.ucPlanStundenNettoAngebot = new WindowsControlLibrary.EinheitenControl();
            this.fenvitoLabel36 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel34 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel35 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel30 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel32 = new WindowsControlLibrary.FenvitoLabel();
            this.dbKostenFL = new WindowsControlLibrary.DecimalTextBox();
            this.fenvitoLabel28 = new WindowsControlLibrary.FenvitoLabel();
            this.dbPrognose = new WindowsControlLibrary.DecimalTextBox();
            this.fenvitoLabel29 = new WindowsControlLibrary.FenvitoLabel();
            this.dbIststunden = new WindowsControlLibrary.DecimalTextBox();
            this.fenvitoLabel31 = new WindowsControlLibrary.FenvitoLabel();
            this.dbPlanstunden = new WindowsControlLibrary.DecimalTextBox();
            this.fenvitoLabel33 = new WindowsControlLibrary.FenvitoLabel();
            this.dbSollstunden = new WindowsControlLibrary.DecimalTextBox();
            this.fenvitoLabel26 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel27 = new WindowsControlLibrary.FenvitoLabel();
            this.dbGewinn = new WindowsControlLibrary.DecimalTextBox();
            this.fenvitoLabel24 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel25 = new WindowsControlLibrary.FenvitoLabel();
            this.dbAuftragswert = new WindowsControlLibrary.DecimalTextBox();
            this.fenvitoLabel20 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel19 = new WindowsControlLibrary.FenvitoLabel();
            this.dbSollkosten = new WindowsControlLibrary.DecimalTextBox();
            this.buMonatZurück = new WindowsControlLibrary.FenvitoButton();
            this.buMonatVor = new WindowsControlLibrary.FenvitoButton();
            this.fenvitoLabel18 = new WindowsControlLibrary.FenvitoLabel();
            this.cobMonat2 = new WindowsControlLibrary.FenvitoComboBox();
            this.tbJahr2 = new WindowsControlLibrary.IntegerTextBox();
            this.buAuswahlFinden = new WindowsControlLibrary.FenvitoButton();
            this.panelMain = new System.Windows.Forms.Panel();
            this.buAuftragJetzt = new WindowsControlLibrary.FenvitoButton();
            this.buAnfang = new WindowsControlLibrary.FenvitoButton();
            this.buZurück = new WindowsControlLibrary.FenvitoButton();
            this.buEnde = new WindowsControlLibrary.FenvitoButton();
            this.buVor = new WindowsControlLibrary.FenvitoButton();
            this.panelZeichenbereich = new ZeichenPanel();
            this.splitterBottom = new WindowsControlLibrary.FenvitoSplitter();
            this.panelAll = new WindowsControlLibrary.FenvitoPanel();
            this.splitterTop = new WindowsControlLibrary.FenvitoSplitter();
            this.timerAutoLoad = new System.Windows.Forms.Timer(this.components);
            this.fenvitoButton2 = new WindowsControlLibrary.FenvitoButton();
            this.panelVonBis.SuspendLayout();
            this.panelFooter.SuspendLayout();
            this.gbMeldungen.SuspendLayout();
            this.panelMeldungenScroll.SuspendLayout();
            this.panel2.SuspendLayout();
            this.gbTop.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabFilter.SuspendLayout();
            this.tabZuordnungen.SuspendLayout();
            this.tabSuche.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabAuswertung.SuspendLayout();
            this.gbAuswertung.SuspendLayout();
            this.panel3.SuspendLayout();
            this.pnAuswertung.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panelMO.SuspendLayout();
            this.panelAG.SuspendLayout();
            this.panelBeleg.SuspendLayout();
            this.panelFA.SuspendLayout();
            this.tabStatus.SuspendLayout();
            this.gbStatus.SuspendLayout();
            this.gbFA.SuspendLayout();
            this.gbMaschinen.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.panelAll.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(215, 406);
            this.buAbbrechen.Size = new System.Drawing.Size(84, 27);
            this.buAbbrechen.Visible = false;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "");
            this.imageList.Images.SetKeyName(19, "");
            this.imageList.Images.SetKeyName(20, "");
            // 
            // toolBar
            // 
            this.toolBar.Size = new System.Drawing.Size(1003, 42);
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(308, 406);
            this.buErweitern.Size = new System.Drawing.Size(37, 27);
            this.buErweitern.Visible = false;
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(121, 406);
            this.buOK.Size = new System.Drawing.Size(84, 27);
            this.buOK.Visible = false;
            // 
            // panelVonBis
            // 
            this.panelVonBis.Controls.Add(this.rbMonat);
            this.panelVonBis.Controls.Add(this.rbVonBis);
            this.panelVonBis.Location = new System.Drawing.Point(4, 4);
            this.panelVonBis.Name = "panelVonBis";
            this.panelVonBis.Size = new System.Drawing.Size(80, 48);
            this.panelVonBis.TabIndex = 49;
            // 
            // rbMonat
            // 
            this.rbMonat.AutoSize = true;
            this.rbMonat.Location = new System.Drawing.Point(0, 24);
            this.rbMonat.Name = "rbMonat";
            this.rbMonat.Size = new System.Drawing.Size(58, 19);
            this.rbMonat.TabIndex = 4;
            this.rbMonat.Text = "Monat";
            this.toolTip.SetToolTip(this.rbMonat, "Monat als Anzeigezeitraum festlegen");
            this.rbMonat.CheckedChanged += new System.EventHandler(this.rbVonBis_CheckedChanged);
            // 
            // rbVonBis
            // 
            this.rbVonBis.AutoSize = true;
            this.rbVonBis.Checked = true;
            this.rbVonBis.Location = new System.Drawing.Point(0, 2);
            this.rbVonBis.Name = "rbVonBis";
            this.rbVonBis.Size = new System.Drawing.Size(44, 19);
            this.rbVonBis.TabIndex = 3;
            this.rbVonBis.TabStop = true;
            this.rbVonBis.Text = "von";
            this.toolTip.SetToolTip(this.rbVonBis, "Anzeigezeitraum über Datum festlegen");
            this.rbVonBis.CheckedChanged += new System.EventHandler(this.rbVonBis_CheckedChanged);
            // 
            // cobMonat
            // 
            this.cobMonat.BackColor = System.Drawing.Color.Beige;
            this.cobMonat.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobMonat.FormattingEnabled = true;
            this.cobMonat.Location = new System.Drawing.Point(84, 28);
            this.cobMonat.Name = "cobMonat";
            this.cobMonat.Protected = true;
            this.cobMonat.Size = new System.Drawing.Size(88, 23);
            this.cobMonat.TabIndex = 19;
            this.cobMonat.TabStop = false;
            this.cobMonat.SelectedIndexChanged += new System.EventHandler(this.cobMonat_SelectedIndexChanged);
            // 
            // lbBis
            // 
            this.lbBis.AutoSize = true;
            this.lbBis.Location = new System.Drawing.Point(176, 6);
            this.lbBis.Name = "lbBis";
            this.lbBis.Size = new System.Drawing.Size(24, 15);
            this.lbBis.TabIndex = 18;
            this.lbBis.Text = "bis";
            this.lbBis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtZeitBis
            // 
            this.dtZeitBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtZeitBis.Location = new System.Drawing.Point(216, 4);
            this.dtZeitBis.MaxDate = new System.DateTime(2999, 12, 31, 0, 0, 0, 0);
            this.dtZeitBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtZeitBis.Name = "dtZeitBis";
            this.dtZeitBis.Size = new System.Drawing.Size(88, 24);
            this.dtZeitBis.TabIndex = 17;
            this.toolTip.SetToolTip(this.dtZeitBis, "Ende Anzeigezeitraum");
            this.dtZeitBis.Leave += new System.EventHandler(this.dtZeitBis_Leave);
            // 
            // dtZeitVon
            // 
            this.dtZeitVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtZeitVon.Location = new System.Drawing.Point(84, 4);
            this.dtZeitVon.MaxDate = new System.DateTime(2999, 12, 31, 0, 0, 0, 0);
            this.dtZeitVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtZeitVon.Name = "dtZeitVon";
            this.dtZeitVon.Size = new System.Drawing.Size(88, 24);
            this.dtZeitVon.TabIndex = 15;
            this.toolTip.SetToolTip(this.dtZeitVon, "Beginn Anzeigezeitraum");
            this.dtZeitVon.Leave += new System.EventHandler(this.dtZeitVon_Leave);
            // 
            // panelFooter
            // 
            this.panelFooter.Controls.Add(this.gbMeldungen);
            this.panelFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelFooter.Location = new System.Drawing.Point(0, 433);
            this.panelFooter.Name = "panelFooter";
            this.panelFooter.Size = new System.Drawing.Size(1003, 129);
            this.panelFooter.TabIndex = 48;
            // 
            // gbMeldungen
            // 
            this.gbMeldungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbMeldungen.Controls.Add(this.lvMeldungen);
            this.gbMeldungen.Controls.Add(this.panelMeldungenScroll);
            this.gbMeldungen.Location = new System.Drawing.Point(0, 0);
            this.gbMeldungen.Name = "gbMeldungen";
            this.gbMeldungen.Size = new System.Drawing.Size(1003, 128);
            this.gbMeldungen.TabIndex = 1;
            this.gbMeldungen.TabStop = false;
            this.gbMeldungen.Text = "Meldungen";
            // 
            // lvMeldungen
            // 
            this.lvMeldungen.AllowColumnReorder = true;
            this.lvMeldungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvMeldungen.BackColor = System.Drawing.SystemColors.Window;
            this.lvMeldungen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chFSymbol,
            this.chFText,
            this.chFArt,
            this.chFBetroffen});
            this.lvMeldungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvMeldungen.FullRowSelect = true;
            this.lvMeldungen.GridLines = true;
            this.lvMeldungen.HideSelection = false;
            this.lvMeldungen.Location = new System.Drawing.Point(228, 16);
            this.lvMeldungen.Name = "lvMeldungen";
            this.lvMeldungen.Protected = false;
            this.lvMeldungen.Size = new System.Drawing.Size(771, 105);
            this.lvMeldungen.SmallImageList = this.imageList2;
            this.lvMeldungen.TabIndex = 0;
            this.lvMeldungen.UseCompatibleStateImageBehavior = false;
            this.lvMeldungen.View = System.Windows.Forms.View.Details;
            this.lvMeldungen.FenvitoFontHeight = 14;
            this.lvMeldungen.SelectedIndexChanged += new System.EventHandler(this.lvMeldungen_SelectedIndexChanged);
            this.lvMeldungen.ItemActivate += new System.EventHandler(this.lvMeldungen_ItemActivate);
            // 
            // chFSymbol
            // 
            this.chFSymbol.Text = "";
            // 
            // chFText
            // 
            this.chFText.Text = "Beschreibung";
            this.chFText.Width = 500;
            // 
            // chFArt
            // 
            this.chFArt.Text = "Meldungstyp";
            this.chFArt.Width = 180;
            // 
            // chFBetroffen
            // 
            this.chFBetroffen.Text = "betroffen";
            this.chFBetroffen.Width = 200;
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "");
            this.imageList2.Images.SetKeyName(1, "");
            this.imageList2.Images.SetKeyName(2, "");
            // 
            // panelMeldungenScroll
            // 
            this.panelMeldungenScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panelMeldungenScroll.AutoScroll = true;
            this.panelMeldungenScroll.BackColor = System.Drawing.SystemColors.Control;
            this.panelMeldungenScroll.Controls.Add(this.panel2);
            this.panelMeldungenScroll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panelMeldungenScroll.Location = new System.Drawing.Point(4, 17);
            this.panelMeldungenScroll.Name = "panelMeldungenScroll";
            this.panelMeldungenScroll.Size = new System.Drawing.Size(222, 102);
            this.panelMeldungenScroll.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.cbKollisionAG);
            this.panel2.Controls.Add(this.cbKollisionAufträge);
            this.panel2.Controls.Add(this.fenvitoLabel6);
            this.panel2.Controls.Add(this.fenvitoLabel7);
            this.panel2.Controls.Add(this.fenvitoLabel5);
            this.panel2.Controls.Add(this.fenvitoLabel4);
            this.panel2.Controls.Add(this.cbMInfo);
            this.panel2.Controls.Add(this.cbMKostenAuslastung1);
            this.panel2.Controls.Add(this.panelMInfo);
            this.panel2.Controls.Add(this.cbMKostenAuftrag1);
            this.panel2.Controls.Add(this.cbMTermineLieferdatum2);
            this.panel2.Controls.Add(this.fenvitoLabel3);
            this.panel2.Controls.Add(this.cbMTermineLieferdatum1);
            this.panel2.Controls.Add(this.cbMWarnung);
            this.panel2.Controls.Add(this.cbMTermineVerspätet2);
            this.panel2.Controls.Add(this.cbMTermineVerspätet1);
            this.panel2.Controls.Add(this.panelMWarnung);
            this.panel2.Controls.Add(this.cbMPlanungReihenfolge2);
            this.panel2.Controls.Add(this.cbMPlanungReihenfolge1);
            this.panel2.Controls.Add(this.fenvitoLabel1);
            this.panel2.Controls.Add(this.cbMPlanungELFL2);
            this.panel2.Controls.Add(this.cbMPlanungELFL1);
            this.panel2.Controls.Add(this.cbMKritisch);
            this.panel2.Controls.Add(this.cbMPlanungMasch2);
            this.panel2.Controls.Add(this.cbMPlanungMasch1);
            this.panel2.Controls.Add(this.panelMKritisch);
            this.panel2.Controls.Add(this.cbMPlanungAK2);
            this.panel2.Controls.Add(this.cbMPlanungAK1);
            this.panel2.Controls.Add(this.fenvitoLabel2);
            this.panel2.Controls.Add(this.lbMKostenAuslastung);
            this.panel2.Controls.Add(this.lbMKostenAuftrag);
            this.panel2.Controls.Add(this.lbMKosten);
            this.panel2.Controls.Add(this.lbMTermineLieferdatum);
            this.panel2.Controls.Add(this.lbMTermineVerspätet);
            this.panel2.Controls.Add(this.lbMTermine);
            this.panel2.Controls.Add(this.lbMPlanungReihenfolge);
            this.panel2.Controls.Add(this.lbMPlanungELFL);
            this.panel2.Controls.Add(this.lbMPlanungMasch);
            this.panel2.Controls.Add(this.lbMPlanungAK);
            this.panel2.Controls.Add(this.lbMPlanung);
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(196, 409);
            this.panel2.TabIndex = 2;
            // 
            // cbKollisionAG
            // 
            this.cbKollisionAG.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbKollisionAG.Checked = true;
            this.cbKollisionAG.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbKollisionAG.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbKollisionAG.Location = new System.Drawing.Point(146, 384);
            this.cbKollisionAG.Name = "cbKollisionAG";
            this.cbKollisionAG.Size = new System.Drawing.Size(24, 24);
            this.cbKollisionAG.TabIndex = 92;
            this.cbKollisionAG.Text = "•";
            this.cbKollisionAG.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.cbKollisionAG, "Meldungen anzeigen");
            this.cbKollisionAG.CheckedChanged += new System.EventHandler(this.cbKollisionAG_CheckedChanged);
            // 
            // cbKollisionAufträge
            // 
            this.cbKollisionAufträge.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbKollisionAufträge.Checked = true;
            this.cbKollisionAufträge.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbKollisionAufträge.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbKollisionAufträge.Location = new System.Drawing.Point(146, 360);
            this.cbKollisionAufträge.Name = "cbKollisionAufträge";
            this.cbKollisionAufträge.Size = new System.Drawing.Size(24, 24);
            this.cbKollisionAufträge.TabIndex = 91;
            this.cbKollisionAufträge.Text = "•";
            this.cbKollisionAufträge.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.cbKollisionAufträge, "Meldungen anzeigen");
            this.cbKollisionAufträge.CheckedChanged += new System.EventHandler(this.cbKollisionAufträge_CheckedChanged);
            // 
            // fenvitoLabel6
            // 
            this.fenvitoLabel6.AutoSize = true;
            this.fenvitoLabel6.Location = new System.Drawing.Point(14, 388);
            this.fenvitoLabel6.Name = "fenvitoLabel6";
            this.fenvitoLabel6.Size = new System.Drawing.Size(128, 15);
            this.fenvitoLabel6.TabIndex = 90;
            this.fenvitoLabel6.Text = "Innerhalb Arbeitsgang";
            this.fenvitoLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel7
            // 
            this.fenvitoLabel7.AutoSize = true;
            this.fenvitoLabel7.Location = new System.Drawing.Point(14, 364);
            this.fenvitoLabel7.Name = "fenvitoLabel7";
            this.fenvitoLabel7.Size = new System.Drawing.Size(100, 15);
            this.fenvitoLabel7.TabIndex = 89;
            this.fenvitoLabel7.Text = "Innerhalb Auftrag";
            this.fenvitoLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel5
            // 
            this.fenvitoLabel5.AutoSize = true;
            this.fenvitoLabel5.Location = new System.Drawing.Point(4, 340);
            this.fenvitoLabel5.Name = "fenvitoLabel5";
            this.fenvitoLabel5.Size = new System.Drawing.Size(137, 15);
            this.fenvitoLabel5.TabIndex = 88;
            this.fenvitoLabel5.Text = "Kollisionen schraffieren";
            this.fenvitoLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel4
            // 
            this.fenvitoLabel4.AutoSize = true;
            this.fenvitoLabel4.Location = new System.Drawing.Point(4, 4);
            this.fenvitoLabel4.Name = "fenvitoLabel4";
            this.fenvitoLabel4.Size = new System.Drawing.Size(75, 15);
            this.fenvitoLabel4.TabIndex = 87;
            this.fenvitoLabel4.Text = "Meldungsart";
            this.fenvitoLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbMInfo
            // 
            this.cbMInfo.Checked = true;
            this.cbMInfo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMInfo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbMInfo.Location = new System.Drawing.Point(149, 73);
            this.cbMInfo.Name = "cbMInfo";
            this.cbMInfo.Size = new System.Drawing.Size(20, 24);
            this.cbMInfo.TabIndex = 60;
            this.cbMInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbMInfo.CheckedChanged += new System.EventHandler(this.cbMeldungsart_CheckedChanged);
            // 
            // cbMKostenAuslastung1
            // 
            this.cbMKostenAuslastung1.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbMKostenAuslastung1.Checked = true;
            this.cbMKostenAuslastung1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMKostenAuslastung1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbMKostenAuslastung1.Location = new System.Drawing.Point(152, 336);
            this.cbMKostenAuslastung1.Name = "cbMKostenAuslastung1";
            this.cbMKostenAuslastung1.Size = new System.Drawing.Size(24, 24);
            this.cbMKostenAuslastung1.TabIndex = 76;
            this.cbMKostenAuslastung1.Text = "•";
            this.cbMKostenAuslastung1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.cbMKostenAuslastung1, "Meldungen anzeigen");
            this.cbMKostenAuslastung1.Visible = false;
            this.cbMKostenAuslastung1.CheckedChanged += new System.EventHandler(this.cbMKostenAuslastung1_CheckedChanged);
            // 
            // panelMInfo
            // 
            this.panelMInfo.Location = new System.Drawing.Point(172, 76);
            this.panelMInfo.Name = "panelMInfo";
            this.panelMInfo.Size = new System.Drawing.Size(16, 16);
            this.panelMInfo.TabIndex = 85;
            // 
            // cbMKostenAuftrag1
            // 
            this.cbMKostenAuftrag1.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbMKostenAuftrag1.Checked = true;
            this.cbMKostenAuftrag1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMKostenAuftrag1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbMKostenAuftrag1.Location = new System.Drawing.Point(146, 312);
            this.cbMKostenAuftrag1.Name = "cbMKostenAuftrag1";
            this.cbMKostenAuftrag1.Size = new System.Drawing.Size(24, 24);
            this.cbMKostenAuftrag1.TabIndex = 74;
            this.cbMKostenAuftrag1.Text = "•";
            this.cbMKostenAuftrag1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.cbMKostenAuftrag1, "Meldungen anzeigen");
            this.cbMKostenAuftrag1.CheckedChanged += new System.EventHandler(this.cbMKostenAuftrag1_CheckedChanged);
            // 
            // cbMTermineLieferdatum2
            // 
            this.cbMTermineLieferdatum2.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbMTermineLieferdatum2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbMTermineLieferdatum2.Location = new System.Drawing.Point(170, 264);
            this.cbMTermineLieferdatum2.Name = "cbMTermineLieferdatum2";
            this.cbMTermineLieferdatum2.Size = new System.Drawing.Size(24, 24);
            this.cbMTermineLieferdatum2.TabIndex = 73;
            this.cbMTermineLieferdatum2.Text = "X";
            this.cbMTermineLieferdatum2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.cbMTermineLieferdatum2, "auch ausgeblendete Meldungen anzeigen");
            this.cbMTermineLieferdatum2.CheckedChanged += new System.EventHandler(this.cbMTermineLieferdatum2_CheckedChanged);
            // 
            // fenvitoLabel3
            // 
            this.fenvitoLabel3.AutoSize = true;
            this.fenvitoLabel3.Location = new System.Drawing.Point(16, 76);
            this.fenvitoLabel3.Name = "fenvitoLabel3";
            this.fenvitoLabel3.Size = new System.Drawing.Size(69, 15);
            this.fenvitoLabel3.TabIndex = 84;
            this.fenvitoLabel3.Text = "Information";
            this.fenvitoLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbMTermineLieferdatum1
            // 
            this.cbMTermineLieferdatum1.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbMTermineLieferdatum1.Checked = true;
            this.cbMTermineLieferdatum1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMTermineLieferdatum1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbMTermineLieferdatum1.Location = new System.Drawing.Point(146, 264);
            this.cbMTermineLieferdatum1.Name = "cbMTermineLieferdatum1";
            this.cbMTermineLieferdatum1.Size = new System.Drawing.Size(24, 24);
            this.cbMTermineLieferdatum1.TabIndex = 72;
            this.cbMTermineLieferdatum1.Text = "•";
            this.cbMTermineLieferdatum1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.cbMTermineLieferdatum1, "Meldungen anzeigen");
            this.cbMTermineLieferdatum1.CheckedChanged += new System.EventHandler(this.cbMTermineLieferdatum1_CheckedChanged);
            // 
            // cbMWarnung
            // 
            this.cbMWarnung.Checked = true;
            this.cbMWarnung.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMWarnung.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbMWarnung.Location = new System.Drawing.Point(149, 49);
            this.cbMWarnung.Name = "cbMWarnung";
            this.cbMWarnung.Size = new System.Drawing.Size(20, 24);
            this.cbMWarnung.TabIndex = 59;
            this.cbMWarnung.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbMWarnung.CheckedChanged += new System.EventHandler(this.cbMeldungsart_CheckedChanged);
            // 
            // cbMTermineVerspätet2
            // 
            this.cbMTermineVerspätet2.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbMTermineVerspätet2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbMTermineVerspätet2.Location = new System.Drawing.Point(170, 240);
            this.cbMTermineVerspätet2.Name = "cbMTermineVerspätet2";
            this.cbMTermineVerspätet2.Size = new System.Drawing.Size(24, 24);
            this.cbMTermineVerspätet2.TabIndex = 71;
            this.cbMTermineVerspätet2.Text = "X";
            this.cbMTermineVerspätet2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.cbMTermineVerspätet2, "auch ausgeblendete Meldungen anzeigen");
            this.cbMTermineVerspätet2.CheckedChanged += new System.EventHandler(this.cbMTermineVerspätet2_CheckedChanged);
            // 
            // cbMTermineVerspätet1
            // 
            this.cbMTermineVerspätet1.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbMTermineVerspätet1.Checked = true;
            this.cbMTermineVerspätet1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMTermineVerspätet1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbMTermineVerspätet1.Location = new System.Drawing.Point(146, 240);
            this.cbMTermineVerspätet1.Name = "cbMTermineVerspätet1";
            this.cbMTermineVerspätet1.Size = new System.Drawing.Size(24, 24);
            this.cbMTermineVerspätet1.TabIndex = 70;
            this.cbMTermineVerspätet1.Text = "•";
            this.cbMTermineVerspätet1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.cbMTermineVerspätet1, "Meldungen anzeigen");
            this.cbMTermineVerspätet1.CheckedChanged += new System.EventHandler(this.cbMTermineVerspätet1_CheckedChanged);
            // 
            // panelMWarnung
            // 
            this.panelMWarnung.Location = new System.Drawing.Point(172, 52);
            this.panelMWarnung.Name = "panelMWarnung";
            this.panelMWarnung.Size = new System.Drawing.Size(16, 16);
            this.panelMWarnung.TabIndex = 82;
            // 
            // cbMPlanungReihenfolge2
            // 
            this.cbMPlanungReihenfolge2.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbMPlanungReihenfolge2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbMPlanungReihenfolge2.Location = new System.Drawing.Point(170, 192);
            this.cbMPlanungReihenfolge2.Name = "cbMPlanungReihenfolge2";
            this.cbMPlanungReihenfolge2.Size = new System.Drawing.Size(24, 24);
            this.cbMPlanungReihenfolge2.TabIndex = 69;
            this.cbMPlanungReihenfolge2.Text = "X";
            this.cbMPlanungReihenfolge2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.cbMPlanungReihenfolge2, "auch ausgeblendete Meldungen anzeigen");
            this.cbMPlanungReihenfolge2.CheckedChanged += new System.EventHandler(this.cbMPlanungReihenfolge2_CheckedChanged);
            // 
            // cbMPlanungReihenfolge1
            // 
            this.cbMPlanungReihenfolge1.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbMPlanungReihenfolge1.Checked = true;
            this.cbMPlanungReihenfolge1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMPlanungReihenfolge1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbMPlanungReihenfolge1.Location = new System.Drawing.Point(146, 192);
            this.cbMPlanungReihenfolge1.Name = "cbMPlanungReihenfolge1";
            this.cbMPlanungReihenfolge1.Size = new System.Drawing.Size(24, 24);
            this.cbMPlanungReihenfolge1.TabIndex = 68;
            this.cbMPlanungReihenfolge1.Text = "•";
            this.cbMPlanungReihenfolge1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.cbMPlanungReihenfolge1, "Meldungen anzeigen");
            this.cbMPlanungReihenfolge1.CheckedChanged += new System.EventHandler(this.cbMPlanungReihenfolge1_CheckedChanged);
            // 
            // fenvitoLabel1
            // 
            this.fenvitoLabel1.AutoSize = true;
            this.fenvitoLabel1.Location = new System.Drawing.Point(16, 52);
            this.fenvitoLabel1.Name = "fenvitoLabel1";
            this.fenvitoLabel1.Size = new System.Drawing.Size(57, 15);
            this.fenvitoLabel1.TabIndex = 81;
            this.fenvitoLabel1.Text = "Warnung";
            this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbMPlanungELFL2
            // 
            this.cbMPlanungELFL2.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbMPlanungELFL2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbMPlanungELFL2.Location = new System.Drawing.Point(170, 168);
            this.cbMPlanungELFL2.Name = "cbMPlanungELFL2";
            this.cbMPlanungELFL2.Size = new System.Drawing.Size(24, 24);
            this.cbMPlanungELFL2.TabIndex = 67;
            this.cbMPlanungELFL2.Text = "X";
            this.cbMPlanungELFL2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.cbMPlanungELFL2, "auch ausgeblendete Meldungen anzeigen");
            this.cbMPlanungELFL2.CheckedChanged += new System.EventHandler(this.cbMPlanungELFL2_CheckedChanged);
            // 
            // cbMPlanungELFL1
            // 
            this.cbMPlanungELFL1.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbMPlanungELFL1.Checked = true;
            this.cbMPlanungELFL1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMPlanungELFL1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbMPlanungELFL1.Location = new System.Drawing.Point(146, 168);
            this.cbMPlanungELFL1.Name = "cbMPlanungELFL1";
            this.cbMPlanungELFL1.Size = new System.Drawing.Size(24, 24);
            this.cbMPlanungELFL1.TabIndex = 66;
            this.cbMPlanungELFL1.Text = "•";
            this.cbMPlanungELFL1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.cbMPlanungELFL1, "Meldungen anzeigen");
            this.cbMPlanungELFL1.CheckedChanged += new System.EventHandler(this.cbMPlanungELFL1_CheckedChanged);
            // 
            // cbMKritisch
            // 
            this.cbMKritisch.Checked = true;
            this.cbMKritisch.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMKritisch.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbMKritisch.Location = new System.Drawing.Point(149, 25);
            this.cbMKritisch.Name = "cbMKritisch";
            this.cbMKritisch.Size = new System.Drawing.Size(20, 24);
            this.cbMKritisch.TabIndex = 58;
            this.cbMKritisch.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbMKritisch.CheckedChanged += new System.EventHandler(this.cbMeldungsart_CheckedChanged);
            // 
            // cbMPlanungMasch2
            // 
            this.cbMPlanungMasch2.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbMPlanungMasch2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbMPlanungMasch2.Location = new System.Drawing.Point(170, 144);
            this.cbMPlanungMasch2.Name = "cbMPlanungMasch2";
            this.cbMPlanungMasch2.Size = new System.Drawing.Size(24, 24);
            this.cbMPlanungMasch2.TabIndex = 65;
            this.cbMPlanungMasch2.Text = "X";
            this.cbMPlanungMasch2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.cbMPlanungMasch2, "auch ausgeblendete Meldungen anzeigen");
            this.cbMPlanungMasch2.CheckedChanged += new System.EventHandler(this.cbMPlanungMasch2_CheckedChanged);
            // 
            // cbMPlanungMasch1
            // 
            this.cbMPlanungMasch1.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbMPlanungMasch1.Checked = true;
            this.cbMPlanungMasch1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMPlanungMasch1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbMPlanungMasch1.Location = new System.Drawing.Point(146, 144);
            this.cbMPlanungMasch1.Name = "cbMPlanungMasch1";
            this.cbMPlanungMasch1.Size = new System.Drawing.Size(24, 24);
            this.cbMPlanungMasch1.TabIndex = 64;
            this.cbMPlanungMasch1.Text = "•";
            this.cbMPlanungMasch1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.cbMPlanungMasch1, "Meldungen anzeigen");
            this.cbMPlanungMasch1.CheckedChanged += new System.EventHandler(this.cbMPlanungMasch1_CheckedChanged);
            // 
            // panelMKritisch
            // 
            this.panelMKritisch.Location = new System.Drawing.Point(172, 28);
            this.panelMKritisch.Name = "panelMKritisch";
            this.panelMKritisch.Size = new System.Drawing.Size(16, 16);
            this.panelMKritisch.TabIndex = 78;
            // 
            // cbMPlanungAK2
            // 
            this.cbMPlanungAK2.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbMPlanungAK2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbMPlanungAK2.Location = new System.Drawing.Point(170, 120);
            this.cbMPlanungAK2.Name = "cbMPlanungAK2";
            this.cbMPlanungAK2.Size = new System.Drawing.Size(24, 24);
            this.cbMPlanungAK2.TabIndex = 63;
            this.cbMPlanungAK2.Text = "X";
            this.cbMPlanungAK2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.cbMPlanungAK2, "auch ausgeblendete Meldungen anzeigen");
            this.cbMPlanungAK2.CheckedChanged += new System.EventHandler(this.cbMPlanungAK2_CheckedChanged);
            // 
            // cbMPlanungAK1
            // 
            this.cbMPlanungAK1.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbMPlanungAK1.Checked = true;
            this.cbMPlanungAK1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMPlanungAK1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbMPlanungAK1.Location = new System.Drawing.Point(146, 120);
            this.cbMPlanungAK1.Name = "cbMPlanungAK1";
            this.cbMPlanungAK1.Size = new System.Drawing.Size(24, 24);
            this.cbMPlanungAK1.TabIndex = 61;
            this.cbMPlanungAK1.Text = "•";
            this.cbMPlanungAK1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.cbMPlanungAK1, "Meldungen anzeigen");
            this.cbMPlanungAK1.CheckedChanged += new System.EventHandler(this.cbMPlanungAK1_CheckedChanged);
            // 
            // fenvitoLabel2
            // 
            this.fenvitoLabel2.AutoSize = true;
            this.fenvitoLabel2.Location = new System.Drawing.Point(16, 28);
            this.fenvitoLabel2.Name = "fenvitoLabel2";
            this.fenvitoLabel2.Size = new System.Drawing.Size(110, 15);
            this.fenvitoLabel2.TabIndex = 63;
            this.fenvitoLabel2.Text = "kritisches Problem";
            this.fenvitoLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbMKostenAuslastung
            // 
            this.lbMKostenAuslastung.AutoSize = true;
            this.lbMKostenAuslastung.Location = new System.Drawing.Point(56, 340);
            this.lbMKostenAuslastung.Name = "lbMKostenAuslastung";
            this.lbMKostenAuslastung.Size = new System.Drawing.Size(129, 15);
            this.lbMKostenAuslastung.TabIndex = 62;
            this.lbMKostenAuslastung.Text = "Maschinenauslastung";
            this.lbMKostenAuslastung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbMKostenAuslastung.Visible = false;
            // 
            // lbMKostenAuftrag
            // 
            this.lbMKostenAuftrag.AutoSize = true;
            this.lbMKostenAuftrag.Location = new System.Drawing.Point(14, 316);
            this.lbMKostenAuftrag.Name = "lbMKostenAuftrag";
            this.lbMKostenAuftrag.Size = new System.Drawing.Size(91, 15);
            this.lbMKostenAuftrag.TabIndex = 61;
            this.lbMKostenAuftrag.Text = "Auftrag zu teuer";
            this.lbMKostenAuftrag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbMKosten
            // 
            this.lbMKosten.AutoSize = true;
            this.lbMKosten.Location = new System.Drawing.Point(4, 292);
            this.lbMKosten.Name = "lbMKosten";
            this.lbMKosten.Size = new System.Drawing.Size(46, 15);
            this.lbMKosten.TabIndex = 60;
            this.lbMKosten.Text = "Kosten";
            this.lbMKosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbMTermineLieferdatum
            // 
            this.lbMTermineLieferdatum.AutoSize = true;
            this.lbMTermineLieferdatum.Location = new System.Drawing.Point(14, 268);
            this.lbMTermineLieferdatum.Name = "lbMTermineLieferdatum";
            this.lbMTermineLieferdatum.Size = new System.Drawing.Size(126, 15);
            this.lbMTermineLieferdatum.TabIndex = 59;
            this.lbMTermineLieferdatum.Text = "Lieferdatum in Gefahr";
            this.lbMTermineLieferdatum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbMTermineVerspätet
            // 
            this.lbMTermineVerspätet.AutoSize = true;
            this.lbMTermineVerspätet.Location = new System.Drawing.Point(14, 244);
            this.lbMTermineVerspätet.Name = "lbMTermineVerspätet";
            this.lbMTermineVerspätet.Size = new System.Drawing.Size(76, 15);
            this.lbMTermineVerspätet.TabIndex = 58;
            this.lbMTermineVerspätet.Text = "AG verspätet";
            this.lbMTermineVerspätet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbMTermine
            // 
            this.lbMTermine.AutoSize = true;
            this.lbMTermine.Location = new System.Drawing.Point(4, 220);
            this.lbMTermine.Name = "lbMTermine";
            this.lbMTermine.Size = new System.Drawing.Size(53, 15);
            this.lbMTermine.TabIndex = 57;
            this.lbMTermine.Text = "Termine";
            this.lbMTermine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbMPlanungReihenfolge
            // 
            this.lbMPlanungReihenfolge.AutoSize = true;
            this.lbMPlanungReihenfolge.Location = new System.Drawing.Point(14, 196);
            this.lbMPlanungReihenfolge.Name = "lbMPlanungReihenfolge";
            this.lbMPlanungReihenfolge.Size = new System.Drawing.Size(74, 15);
            this.lbMPlanungReihenfolge.TabIndex = 56;
            this.lbMPlanungReihenfolge.Text = "Reihenfolge";
            this.lbMPlanungReihenfolge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbMPlanungELFL
            // 
            this.lbMPlanungELFL.AutoSize = true;
            this.lbMPlanungELFL.Location = new System.Drawing.Point(14, 172);
            this.lbMPlanungELFL.Name = "lbMPlanungELFL";
            this.lbMPlanungELFL.Size = new System.Drawing.Size(83, 15);
            this.lbMPlanungELFL.TabIndex = 55;
            this.lbMPlanungELFL.Text = "EL/FL-Konflikt";
            this.lbMPlanungELFL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbMPlanungMasch
            // 
            this.lbMPlanungMasch.AutoSize = true;
            this.lbMPlanungMasch.Location = new System.Drawing.Point(14, 148);
            this.lbMPlanungMasch.Name = "lbMPlanungMasch";
            this.lbMPlanungMasch.Size = new System.Drawing.Size(60, 15);
            this.lbMPlanungMasch.TabIndex = 54;
            this.lbMPlanungMasch.Text = "Maschine";
            this.lbMPlanungMasch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbMPlanungAK
            // 
            this.lbMPlanungAK.AutoSize = true;
            this.lbMPlanungAK.Location = new System.Drawing.Point(14, 124);
            this.lbMPlanungAK.Name = "lbMPlanungAK";
            this.lbMPlanungAK.Size = new System.Drawing.Size(75, 15);
            this.lbMPlanungAK.TabIndex = 53;
            this.lbMPlanungAK.Text = "Arbeitskräfte";
            this.lbMPlanungAK.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbMPlanung
            // 
            this.lbMPlanung.AutoSize = true;
            this.lbMPlanung.Location = new System.Drawing.Point(4, 100);
            this.lbMPlanung.Name = "lbMPlanung";
            this.lbMPlanung.Size = new System.Drawing.Size(53, 15);
            this.lbMPlanung.TabIndex = 52;
            this.lbMPlanung.Text = "Planung";
            this.lbMPlanung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            this.imageList1.Images.SetKeyName(4, "");
            this.imageList1.Images.SetKeyName(5, "");
            this.imageList1.Images.SetKeyName(6, "");
            this.imageList1.Images.SetKeyName(7, "");
            this.imageList1.Images.SetKeyName(8, "");
            this.imageList1.Images.SetKeyName(9, "");
            // 
            // tbJahr
            // 
            this.tbJahr.BackColor = System.Drawing.Color.Beige;
            this.tbJahr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJahr.Location = new System.Drawing.Point(216, 28);
            this.tbJahr.MaxLength = 11;
            this.tbJahr.Name = "tbJahr";
            this.tbJahr.Protected = true;
            this.tbJahr.ReadOnly = true;
            this.tbJahr.Size = new System.Drawing.Size(86, 21);
            this.tbJahr.TabIndex = 50;
            this.tbJahr.TabStop = false;
            this.tbJahr.Leave += new System.EventHandler(this.tbJahr_Leave);
            // 
            // lbJahr
            // 
            this.lbJahr.AutoSize = true;
            this.lbJahr.Location = new System.Drawing.Point(176, 30);
            this.lbJahr.Name = "lbJahr";
            this.lbJahr.Size = new System.Drawing.Size(31, 15);
            this.lbJahr.TabIndex = 51;
            this.lbJahr.Text = "Jahr";
            this.lbJahr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbTop
            // 
            this.gbTop.Controls.Add(this.tabControl);
            this.gbTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbTop.Location = new System.Drawing.Point(0, 0);
            this.gbTop.Name = "gbTop";
            this.gbTop.Size = new System.Drawing.Size(1003, 123);
            this.gbTop.TabIndex = 52;
            this.gbTop.TabStop = false;
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.ControlGuid = new System.Guid("d91de856-39a4-40c3-8093-1e138a5cc781");
            this.tabControl.Controls.Add(this.tabFilter);
            this.tabControl.Controls.Add(this.tabZuordnungen);
            this.tabControl.Controls.Add(this.tabSuche);
            this.tabControl.Controls.Add(this.tabAuswertung);
            this.tabControl.Controls.Add(this.tabStatus);
            this.tabControl.Location = new System.Drawing.Point(3, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(997, 108);
            this.tabControl.TabIndex = 54;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabFilter
            // 
            this.tabFilter.Controls.Add(this.fenvitoLabel10);
            this.tabFilter.Controls.Add(this.fenvitoLabel9);
            this.tabFilter.Controls.Add(this.fenvitoLabel8);
            this.tabFilter.Controls.Add(this.ucTechnologie);
            this.tabFilter.Controls.Add(this.ucArbeitsgang);
            this.tabFilter.Controls.Add(this.ucKunde);
            this.tabFilter.Controls.Add(this.cbFilterNichtAbg);
            this.tabFilter.Controls.Add(this.cbFilterAbg);
            this.tabFilter.Controls.Add(this.cbTimer);
            this.tabFilter.Controls.Add(this.cbFilterFA);
            this.tabFilter.Controls.Add(this.cbFilterAN);
            this.tabFilter.Controls.Add(this.buLetzterToolTip);
            this.tabFilter.Controls.Add(this.labelAuswahl);
            this.tabFilter.Controls.Add(this.tbLetzterToolTip);
            this.tabFilter.Controls.Add(this.panelVonBis);
            this.tabFilter.Controls.Add(this.dtGoto);
            this.tabFilter.Controls.Add(this.cobMonat);
            this.tabFilter.Controls.Add(this.buGoto);
            this.tabFilter.Controls.Add(this.lbBis);
            this.tabFilter.Controls.Add(this.dtZeitVon);
            this.tabFilter.Controls.Add(this.tbJahr);
            this.tabFilter.Controls.Add(this.lbJahr);
            this.tabFilter.Controls.Add(this.dtZeitBis);
            this.tabFilter.Location = new System.Drawing.Point(4, 24);
            this.tabFilter.Name = "tabFilter";
            this.tabFilter.Size = new System.Drawing.Size(989, 80);
            this.tabFilter.TabIndex = 2;
            this.tabFilter.Text = "Anzeige";
            this.tabFilter.UseVisualStyleBackColor = true;
            // 
            // fenvitoLabel10
            // 
            this.fenvitoLabel10.AutoSize = true;
            this.fenvitoLabel10.Location = new System.Drawing.Point(492, 62);
            this.fenvitoLabel10.Name = "fenvitoLabel10";
            this.fenvitoLabel10.Size = new System.Drawing.Size(43, 15);
            this.fenvitoLabel10.TabIndex = 78;
            this.fenvitoLabel10.Text = "Kunde";
            this.fenvitoLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel9
            // 
            this.fenvitoLabel9.AutoSize = true;
            this.fenvitoLabel9.Location = new System.Drawing.Point(492, 34);
            this.fenvitoLabel9.Name = "fenvitoLabel9";
            this.fenvitoLabel9.Size = new System.Drawing.Size(75, 15);
            this.fenvitoLabel9.TabIndex = 77;
            this.fenvitoLabel9.Text = "Technologie";
            this.fenvitoLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel8
            // 
            this.fenvitoLabel8.AutoSize = true;
            this.fenvitoLabel8.Location = new System.Drawing.Point(492, 6);
            this.fenvitoLabel8.Name = "fenvitoLabel8";
            this.fenvitoLabel8.Size = new System.Drawing.Size(73, 15);
            this.fenvitoLabel8.TabIndex = 76;
            this.fenvitoLabel8.Text = "Arbeitsgang";
            this.fenvitoLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucTechnologie
            // 
            this.ucTechnologie.Location = new System.Drawing.Point(572, 32);
            this.ucTechnologie.Name = "ucTechnologie";
            this.ucTechnologie.Size = new System.Drawing.Size(86, 21);
            this.ucTechnologie.TabIndex = 72;
            this.toolTip.SetToolTip(this.ucTechnologie, "Filter für Technologie");
            // 
            // ucArbeitsgang
            // 
            this.ucArbeitsgang.Arbeitsgang = null;
            this.ucArbeitsgang.ArbeitsgangNummer = "";
            this.ucArbeitsgang.Location = new System.Drawing.Point(572, 4);
            this.ucArbeitsgang.Name = "ucArbeitsgang";
            this.ucArbeitsgang.Size = new System.Drawing.Size(86, 21);
            this.ucArbeitsgang.TabIndex = 70;
            this.toolTip.SetToolTip(this.ucArbeitsgang, "Filter für Arbeitsgang");
            // 
            // ucKunde
            // 
            this.ucKunde.KundenNummer = "";
            this.ucKunde.KundeValidieren = true;
            this.ucKunde.Location = new System.Drawing.Point(572, 60);
            this.ucKunde.Name = "ucKunde";
            this.ucKunde.Size = new System.Drawing.Size(86, 21);
            this.ucKunde.TabIndex = 71;
            this.toolTip.SetToolTip(this.ucKunde, "Filter für Kunde");
            // 
            // cbFilterNichtAbg
            // 
            this.cbFilterNichtAbg.AutoSize = true;
            this.cbFilterNichtAbg.Checked = true;
            this.cbFilterNichtAbg.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFilterNichtAbg.Location = new System.Drawing.Point(320, 63);
            this.cbFilterNichtAbg.Name = "cbFilterNichtAbg";
            this.cbFilterNichtAbg.Size = new System.Drawing.Size(148, 19);
            this.cbFilterNichtAbg.TabIndex = 68;
            this.cbFilterNichtAbg.Text = "nicht abgeschlossene";
            this.toolTip.SetToolTip(this.cbFilterNichtAbg, "zeigt noch nicht abgeschlossene Fertigungsaufträge");
            this.cbFilterNichtAbg.UseVisualStyleBackColor = true;
            this.cbFilterNichtAbg.CheckedChanged += new System.EventHandler(this.cbFilterNichtAbg_CheckedChanged);
            // 
            // cbFilterAbg
            // 
            this.cbFilterAbg.AutoSize = true;
            this.cbFilterAbg.Checked = true;
            this.cbFilterAbg.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFilterAbg.Location = new System.Drawing.Point(320, 43);
            this.cbFilterAbg.Name = "cbFilterAbg";
            this.cbFilterAbg.Size = new System.Drawing.Size(119, 19);
            this.cbFilterAbg.TabIndex = 67;
            this.cbFilterAbg.Text = "abgeschlossene";
            this.toolTip.SetToolTip(this.cbFilterAbg, "zeigt abgschlossene Fertigungsaufträge");
            this.cbFilterAbg.UseVisualStyleBackColor = true;
            this.cbFilterAbg.CheckedChanged += new System.EventHandler(this.cbFilterAbg_CheckedChanged);
            // 
            // cbTimer
            // 
            this.cbTimer.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbTimer.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbTimer.Location = new System.Drawing.Point(4, 56);
            this.cbTimer.Name = "cbTimer";
            this.cbTimer.Size = new System.Drawing.Size(76, 24);
            this.cbTimer.TabIndex = 52;
            this.cbTimer.Text = "Timer";
            this.cbTimer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.cbTimer, "Timer für automatisches Neuladen");
            this.cbTimer.CheckedChanged += new System.EventHandler(this.cbTimer_CheckedChanged);
            // 
            // cbFilterFA
            // 
            this.cbFilterFA.AutoSize = true;
            this.cbFilterFA.Checked = true;
            this.cbFilterFA.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFilterFA.Location = new System.Drawing.Point(320, 23);
            this.cbFilterFA.Name = "cbFilterFA";
            this.cbFilterFA.Size = new System.Drawing.Size(130, 19);
            this.cbFilterFA.TabIndex = 66;
            this.cbFilterFA.Text = "Fertigungsaufträge";
            this.toolTip.SetToolTip(this.cbFilterFA, "zeigt auch Fertigungsaufträge");
            this.cbFilterFA.UseVisualStyleBackColor = true;
            this.cbFilterFA.CheckedChanged += new System.EventHandler(this.cbFilterFA_CheckedChanged);
            // 
            // cbFilterAN
            // 
            this.cbFilterAN.AutoSize = true;
            this.cbFilterAN.Checked = true;
            this.cbFilterAN.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFilterAN.Location = new System.Drawing.Point(320, 3);
            this.cbFilterAN.Name = "cbFilterAN";
            this.cbFilterAN.Size = new System.Drawing.Size(78, 19);
            this.cbFilterAN.TabIndex = 65;
            this.cbFilterAN.Text = "Angebote";
            this.toolTip.SetToolTip(this.cbFilterAN, "zeigt auch Angebote");
            this.cbFilterAN.UseVisualStyleBackColor = true;
            this.cbFilterAN.CheckedChanged += new System.EventHandler(this.cbFilterAN_CheckedChanged);
            // 
            // buLetzterToolTip
            // 
            this.buLetzterToolTip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buLetzterToolTip.Image = ((System.Drawing.Image)(resources.GetObject("buLetzterToolTip.Image")));
            this.buLetzterToolTip.Location = new System.Drawing.Point(970, 4);
            this.buLetzterToolTip.Name = "buLetzterToolTip";
            this.buLetzterToolTip.Size = new System.Drawing.Size(16, 16);
            this.buLetzterToolTip.TabIndex = 64;
            this.toolTip.SetToolTip(this.buLetzterToolTip, "löscht Inhalt der Textbox \"letzter Tooltip\"");
            this.buLetzterToolTip.Click += new System.EventHandler(this.buLetzterToolTip_Click);
            // 
            // labelAuswahl
            // 
            this.labelAuswahl.AutoSize = true;
            this.labelAuswahl.Location = new System.Drawing.Point(688, 4);
            this.labelAuswahl.Name = "labelAuswahl";
            this.labelAuswahl.Size = new System.Drawing.Size(79, 15);
            this.labelAuswahl.TabIndex = 63;
            this.labelAuswahl.Text = "letzter Tooltip";
            this.labelAuswahl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbLetzterToolTip
            // 
            this.tbLetzterToolTip.AcceptsReturn = true;
            this.tbLetzterToolTip.AcceptsTab = true;
            this.tbLetzterToolTip.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLetzterToolTip.BackColor = System.Drawing.Color.Beige;
            this.tbLetzterToolTip.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbLetzterToolTip.Location = new System.Drawing.Point(684, 24);
            this.tbLetzterToolTip.MaxLength = 65000;
            this.tbLetzterToolTip.Multiline = true;
            this.tbLetzterToolTip.Name = "tbLetzterToolTip";
            this.tbLetzterToolTip.Protected = true;
            this.tbLetzterToolTip.ReadOnly = true;
            this.tbLetzterToolTip.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbLetzterToolTip.Size = new System.Drawing.Size(304, 55);
            this.tbLetzterToolTip.TabForwardHandling = false;
            this.tbLetzterToolTip.TabIndex = 75;
            this.tbLetzterToolTip.TabStop = false;
            // 
            // dtGoto
            // 
            this.dtGoto.Algorithmus = 0;
            this.dtGoto.Enabled = false;
            this.dtGoto.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtGoto.LeftAllign = false;
            this.dtGoto.Location = new System.Drawing.Point(182, 56);
            this.dtGoto.MaxDate = new System.DateTime(2999, 12, 31, 23, 59, 0, 0);
            this.dtGoto.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtGoto.Name = "dtGoto";
            this.dtGoto.Protected = false;
            this.dtGoto.Size = new System.Drawing.Size(120, 24);
            this.dtGoto.TabIndex = 54;
            this.dtGoto.TopAllign = false;
            this.dtGoto.Leave += new System.EventHandler(this.dtGoto_Leave);
            // 
            // buGoto
            // 
            this.buGoto.Location = new System.Drawing.Point(84, 56);
            this.buGoto.Name = "buGoto";
            this.buGoto.Size = new System.Drawing.Size(88, 24);
            this.buGoto.TabIndex = 53;
            this.buGoto.Text = "Gehe zu....";
            this.buGoto.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buGoto.Click += new System.EventHandler(this.buGoto_Click);
            // 
            // tabZuordnungen
            // 
            this.tabZuordnungen.Controls.Add(this.lvZuordnungen);
            this.tabZuordnungen.Location = new System.Drawing.Point(4, 24);
            this.tabZuordnungen.Name = "tabZuordnungen";
            this.tabZuordnungen.Padding = new System.Windows.Forms.Padding(1, 3, 1, 1);
            this.tabZuordnungen.Size = new System.Drawing.Size(989, 80);
            this.tabZuordnungen.TabIndex = 0;
            this.tabZuordnungen.Text = "Ressourcenzuordnungen";
            this.tabZuordnungen.UseVisualStyleBackColor = true;
            // 
            // lvZuordnungen
            // 
            this.lvZuordnungen.AllowColumnReorder = true;
            this.lvZuordnungen.AllowDrop = true;
            this.lvZuordnungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvZuordnungen.BackColor = System.Drawing.SystemColors.Window;
            this.lvZuordnungen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chZRAuftrag,
            this.chZRArtNr,
            this.chZRArtBez,
            this.chZRFA,
            this.chZRPos,
            this.chZRAGNr,
            this.chZRAGBez,
            this.chZRRüst,
            this.chZRKommentar,
            this.chZRZeitBrutto,
            this.chZRZeitNetto,
            this.chZRKunden});
            this.lvZuordnungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvZuordnungen.FullRowSelect = true;
            this.lvZuordnungen.GridLines = true;
            this.lvZuordnungen.HideSelection = false;
            this.lvZuordnungen.Location = new System.Drawing.Point(1, 3);
            this.lvZuordnungen.MultiSelect = true;
            this.lvZuordnungen.Name = "lvZuordnungen";
            this.lvZuordnungen.Protected = false;
            this.lvZuordnungen.Size = new System.Drawing.Size(987, 76);
            this.lvZuordnungen.TabIndex = 0;
            this.lvZuordnungen.UseCompatibleStateImageBehavior = false;
            this.lvZuordnungen.View = System.Windows.Forms.View.Details;
            this.lvZuordnungen.FenvitoFontHeight = 14;
            this.lvZuordnungen.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvZuordnungen_MouseUp);
            this.lvZuordnungen.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvZuordnungen_MouseDown);
            this.lvZuordnungen.Leave += new System.EventHandler(this.lvZuordnungen_Leave);
            this.lvZuordnungen.MouseLeave += new System.EventHandler(this.lvZuordnungen_MouseLeave);
            this.lvZuordnungen.SelectedIndexChanged += new System.EventHandler(this.lvZuordnungen_SelectedIndexChanged);
            this.lvZuordnungen.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvZuordnungen_MouseMove);
            this.lvZuordnungen.ItemActivate += new System.EventHandler(this.lvZuordnungen_ItemActivate);
            // 
            // chZRAuftrag
            // 
            this.chZRAuftrag.Text = "Auftrag";
            this.chZRAuftrag.Width = 113;
            // 
            // chZRArtNr
            // 
            this.chZRArtNr.Text = "Artikel-Nr.";
            this.chZRArtNr.Width = 120;
            // 
            // chZRArtBez
            // 
            this.chZRArtBez.Text = "Artikel";
            this.chZRArtBez.Width = 140;
            // 
            // chZRFA
            // 
            this.chZRFA.Text = "Fertigungsauftrag";
            this.chZRFA.Width = 129;
            // 
            // chZRPos
            // 
            this.chZRPos.Text = "FA-Pos.";
            this.chZRPos.Width = 90;
            // 
            // chZRAGNr
            // 
            this.chZRAGNr.Text = "Arbeitsgang-Nr.";
            this.chZRAGNr.Width = 113;
            // 
            // chZRAGBez
            // 
            this.chZRAGBez.Text = "Arbeitsgang";
            this.chZRAGBez.Width = 157;
            // 
            // chZRRüst
            // 
            this.chZRRüst.Text = "Typ";
            this.chZRRüst.Width = 102;
            // 
            // chZRKommentar
            // 
            this.chZRKommentar.Text = "Hinweis";
            this.chZRKommentar.Width = 200;
            // 
            // chZRZeitBrutto
            // 
            this.chZRZeitBrutto.Text = "Zeit Brutto";
            this.chZRZeitBrutto.Width = 120;
            // 
            // chZRZeitNetto
            // 
            this.chZRZeitNetto.Text = "Zeit Netto";
            this.chZRZeitNetto.Width = 120;
            // 
            // chZRKunden
            // 
            this.chZRKunden.Text = "Kunde";
            this.chZRKunden.Width = 200;
            // 
            // tabSuche
            // 
            this.tabSuche.Controls.Add(this.buFaEingabe);
            this.tabSuche.Controls.Add(this.ucAngebote);
            this.tabSuche.Controls.Add(this.ucAufträge);
            this.tabSuche.Controls.Add(this.panel1);
            this.tabSuche.Controls.Add(this.lvLefZuordnungen);
            this.tabSuche.Controls.Add(this.tbFaEingabe);
            this.tabSuche.Location = new System.Drawing.Point(4, 24);
            this.tabSuche.Name = "tabSuche";
            this.tabSuche.Size = new System.Drawing.Size(989, 80);
            this.tabSuche.TabIndex = 3;
            this.tabSuche.Text = "Suche";
            this.tabSuche.UseVisualStyleBackColor = true;
            // 
            // buFaEingabe
            // 
            this.buFaEingabe.Enabled = false;
            this.buFaEingabe.Location = new System.Drawing.Point(153, 51);
            this.buFaEingabe.Name = "buFaEingabe";
            this.buFaEingabe.Size = new System.Drawing.Size(17, 21);
            this.buFaEingabe.TabIndex = 11;
            this.buFaEingabe.UseVisualStyleBackColor = true;
            this.buFaEingabe.Click += new System.EventHandler(this.buFaEingabe_Click);
            // 
            // ucAngebote
            // 
            this.ucAngebote.Beleg = null;
            this.ucAngebote.BelegTyp = BelegeModul.BelegTyp.Angebot;
            this.ucAngebote.BezeichnungVisible = false;
            this.ucAngebote.Location = new System.Drawing.Point(84, 27);
            this.ucAngebote.Name = "ucAngebote";
            this.ucAngebote.Protected = true;
            this.ucAngebote.Size = new System.Drawing.Size(86, 21);
            this.ucAngebote.TabIndex = 9;
            this.ucAngebote.TabStop = false;
            this.ucAngebote.AuswahlGeändert += new System.EventHandler(this.ucAngebote_AuswahlGeändert);
            // 
            // ucAufträge
            // 
            this.ucAufträge.Beleg = null;
            this.ucAufträge.BelegTyp = BelegeModul.BelegTyp.Angebot;
            this.ucAufträge.BezeichnungVisible = false;
            this.ucAufträge.Location = new System.Drawing.Point(84, 3);
            this.ucAufträge.Name = "ucAufträge";
            this.ucAufträge.Size = new System.Drawing.Size(86, 21);
            this.ucAufträge.TabIndex = 8;
            this.ucAufträge.AuswahlGeändert += new System.EventHandler(this.ucAufträge_AuswahlGeändert);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbAngebotEingabe);
            this.panel1.Controls.Add(this.rbFaEingabe);
            this.panel1.Controls.Add(this.rbAuftragEingabe);
            this.panel1.Location = new System.Drawing.Point(4, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(80, 76);
            this.panel1.TabIndex = 60;
            // 
            // rbAngebotEingabe
            // 
            this.rbAngebotEingabe.AutoSize = true;
            this.rbAngebotEingabe.Location = new System.Drawing.Point(0, 25);
            this.rbAngebotEingabe.Name = "rbAngebotEingabe";
            this.rbAngebotEingabe.Size = new System.Drawing.Size(70, 19);
            this.rbAngebotEingabe.TabIndex = 4;
            this.rbAngebotEingabe.Text = "Angebot";
            this.rbAngebotEingabe.CheckedChanged += new System.EventHandler(this.rbAngebotEingabe_CheckedChanged);
            // 
            // rbFaEingabe
            // 
            this.rbFaEingabe.AutoSize = true;
            this.rbFaEingabe.Location = new System.Drawing.Point(0, 48);
            this.rbFaEingabe.Name = "rbFaEingabe";
            this.rbFaEingabe.Size = new System.Drawing.Size(39, 19);
            this.rbFaEingabe.TabIndex = 5;
            this.rbFaEingabe.Text = "FA";
            this.rbFaEingabe.CheckedChanged += new System.EventHandler(this.rbFaEingabe_CheckedChanged);
            // 
            // rbAuftragEingabe
            // 
            this.rbAuftragEingabe.AutoSize = true;
            this.rbAuftragEingabe.Checked = true;
            this.rbAuftragEingabe.Location = new System.Drawing.Point(0, 2);
            this.rbAuftragEingabe.Name = "rbAuftragEingabe";
            this.rbAuftragEingabe.Size = new System.Drawing.Size(63, 19);
            this.rbAuftragEingabe.TabIndex = 3;
            this.rbAuftragEingabe.TabStop = true;
            this.rbAuftragEingabe.Text = "Auftrag";
            this.rbAuftragEingabe.CheckedChanged += new System.EventHandler(this.rbAuftragEingabe_CheckedChanged);
            // 
            // lvLefZuordnungen
            // 
            this.lvLefZuordnungen.AllowColumnReorder = true;
            this.lvLefZuordnungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvLefZuordnungen.BackColor = System.Drawing.SystemColors.Window;
            this.lvLefZuordnungen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chLEFpos,
            this.chLEFarbeitsgang,
            this.chLEFagTyp,
            this.chLEFzuordnung,
            this.chLEFstart,
            this.chLEFende,
            this.chLEFbrutto,
            this.chLEFnetto,
            this.chLEFak,
            this.chLEFbezeichnung});
            this.lvLefZuordnungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvLefZuordnungen.FullRowSelect = true;
            this.lvLefZuordnungen.GridLines = true;
            this.lvLefZuordnungen.HideSelection = false;
            this.lvLefZuordnungen.Location = new System.Drawing.Point(180, 3);
            this.lvLefZuordnungen.Margin = new System.Windows.Forms.Padding(0);
            this.lvLefZuordnungen.Name = "lvLefZuordnungen";
            this.lvLefZuordnungen.Protected = false;
            this.lvLefZuordnungen.Size = new System.Drawing.Size(808, 76);
            this.lvLefZuordnungen.TabIndex = 54;
            this.lvLefZuordnungen.UseCompatibleStateImageBehavior = false;
            this.lvLefZuordnungen.View = System.Windows.Forms.View.Details;
            this.lvLefZuordnungen.FenvitoFontHeight = 14;
            this.lvLefZuordnungen.Leave += new System.EventHandler(this.lvLefZuordnungen_Leave);
            this.lvLefZuordnungen.SelectedIndexChanged += new System.EventHandler(this.lvLefZuordnungen_SelectedIndexChanged);
            this.lvLefZuordnungen.ItemActivate += new System.EventHandler(this.lvLefZuordnungen_ItemActivate);
            // 
            // chLEFpos
            // 
            this.chLEFpos.Text = "Pos.";
            this.chLEFpos.Width = 58;
            // 
            // chLEFarbeitsgang
            // 
            this.chLEFarbeitsgang.Text = "Arbeitsgang";
            this.chLEFarbeitsgang.Width = 157;
            // 
            // chLEFagTyp
            // 
            this.chLEFagTyp.Text = "Arbeitsgang-Typ";
            this.chLEFagTyp.Width = 120;
            // 
            // chLEFzuordnung
            // 
            this.chLEFzuordnung.Text = "Zuordnung";
            this.chLEFzuordnung.Width = 105;
            // 
            // chLEFstart
            // 
            this.chLEFstart.Text = "Beginn";
            this.chLEFstart.Width = 102;
            // 
            // chLEFende
            // 
            this.chLEFende.Text = "Ende";
            this.chLEFende.Width = 103;
            // 
            // chLEFbrutto
            // 
            this.chLEFbrutto.Text = "Zeit brutto";
            this.chLEFbrutto.Width = 91;
            // 
            // chLEFnetto
            // 
            this.chLEFnetto.Text = "Zeit netto";
            this.chLEFnetto.Width = 94;
            // 
            // chLEFak
            // 
            this.chLEFak.Text = "Arbeitskräfte";
            this.chLEFak.Width = 82;
            // 
            // chLEFbezeichnung
            // 
            this.chLEFbezeichnung.Text = "Bez. Zuordnung";
            this.chLEFbezeichnung.Width = 150;
            // 
            // tbFaEingabe
            // 
            this.tbFaEingabe.BackColor = System.Drawing.Color.Beige;
            this.tbFaEingabe.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbFaEingabe.Location = new System.Drawing.Point(84, 51);
            this.tbFaEingabe.Name = "tbFaEingabe";
            this.tbFaEingabe.Protected = true;
            this.tbFaEingabe.ReadOnly = true;
            this.tbFaEingabe.Size = new System.Drawing.Size(69, 21);
            this.tbFaEingabe.TabIndex = 10;
            this.tbFaEingabe.TabStop = false;
            this.toolTip.SetToolTip(this.tbFaEingabe, "Fertigungsauftrag oder -angebot");
            this.tbFaEingabe.Leave += new System.EventHandler(this.tbFaEingabe_Leave);
            // 
            // tabAuswertung
            // 
            this.tabAuswertung.Controls.Add(this.gbAuswertung);
            this.tabAuswertung.Controls.Add(this.pnAuswertung);
            this.tabAuswertung.Location = new System.Drawing.Point(4, 24);
            this.tabAuswertung.Name = "tabAuswertung";
            this.tabAuswertung.Padding = new System.Windows.Forms.Padding(3);
            this.tabAuswertung.Size = new System.Drawing.Size(989, 80);
            this.tabAuswertung.TabIndex = 1;
            this.tabAuswertung.Text = "Auswertung";
            this.tabAuswertung.UseVisualStyleBackColor = true;
            // 
            // gbAuswertung
            // 
            this.gbAuswertung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbAuswertung.Controls.Add(this.cbNurFilter);
            this.gbAuswertung.Controls.Add(this.cbNurZeitraum);
            this.gbAuswertung.Controls.Add(this.panel3);
            this.gbAuswertung.Controls.Add(this.buAuswerten);
            this.gbAuswertung.Controls.Add(this.fenvitoLabel17);
            this.gbAuswertung.Controls.Add(this.fenvitoLabel14);
            this.gbAuswertung.Controls.Add(this.dt_Bis);
            this.gbAuswertung.Controls.Add(this.dt_Von);
            this.gbAuswertung.Controls.Add(this.uc_Auftrag);
            this.gbAuswertung.Controls.Add(this.label34);
            this.gbAuswertung.Controls.Add(this.uc_FA);
            this.gbAuswertung.Controls.Add(this.fenvitoLabel16);
            this.gbAuswertung.Controls.Add(this.fenvitoLabel15);
            this.gbAuswertung.Controls.Add(this.label38);
            this.gbAuswertung.Controls.Add(this.uc_Maschine);
            this.gbAuswertung.Controls.Add(this.uc_Arbeitsgang);
            this.gbAuswertung.Controls.Add(this.uc_Kunde);
            this.gbAuswertung.Controls.Add(this.fenvitoLabel12);
            this.gbAuswertung.Controls.Add(this.uc_Technologie);
            this.gbAuswertung.Controls.Add(this.fenvitoLabel13);
            this.gbAuswertung.Location = new System.Drawing.Point(0, 0);
            this.gbAuswertung.Name = "gbAuswertung";
            this.gbAuswertung.Size = new System.Drawing.Size(988, 90);
            this.gbAuswertung.TabIndex = 85;
            this.gbAuswertung.TabStop = false;
            this.gbAuswertung.Text = "Auswahlkriterien";
            // 
            // cbNurFilter
            // 
            this.cbNurFilter.AutoSize = true;
            this.cbNurFilter.Location = new System.Drawing.Point(660, 67);
            this.cbNurFilter.Name = "cbNurFilter";
            this.cbNurFilter.Size = new System.Drawing.Size(172, 19);
            this.cbNurFilter.TabIndex = 106;
            this.cbNurFilter.Text = "nur Maschine, Arbeitsgang";
            this.toolTip.SetToolTip(this.cbNurFilter, "zeigt nur Ergebnisse mit angegebenen Filter statt kompletter Aufträge");
            this.cbNurFilter.UseVisualStyleBackColor = true;
            this.cbNurFilter.CheckedChanged += new System.EventHandler(this.cbNurFilter_CheckedChanged);
            // 
            // cbNurZeitraum
            // 
            this.cbNurZeitraum.AutoSize = true;
            this.cbNurZeitraum.Location = new System.Drawing.Point(660, 45);
            this.cbNurZeitraum.Name = "cbNurZeitraum";
            this.cbNurZeitraum.Size = new System.Drawing.Size(96, 19);
            this.cbNurZeitraum.TabIndex = 105;
            this.cbNurZeitraum.Text = "nur Zeitraum";
            this.toolTip.SetToolTip(this.cbNurZeitraum, "wertet nur angegebenen Zeitraum aus statt komplette Aufträge, die Zeitraum schneid" +
                    "en");
            this.cbNurZeitraum.UseVisualStyleBackColor = true;
            this.cbNurZeitraum.CheckedChanged += new System.EventHandler(this.cbNurZeitraum_CheckedChanged);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.rbSollIstVerhältnis);
            this.panel3.Controls.Add(this.rbSollIstDifferenz);
            this.panel3.Location = new System.Drawing.Point(884, 44);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(100, 40);
            this.panel3.TabIndex = 104;
            // 
            // rbSollIstVerhältnis
            // 
            this.rbSollIstVerhältnis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rbSollIstVerhältnis.AutoSize = true;
            this.rbSollIstVerhältnis.Checked = true;
            this.rbSollIstVerhältnis.Location = new System.Drawing.Point(22, 1);
            this.rbSollIstVerhältnis.Name = "rbSollIstVerhältnis";
            this.rbSollIstVerhältnis.Size = new System.Drawing.Size(68, 19);
            this.rbSollIstVerhältnis.TabIndex = 102;
            this.rbSollIstVerhältnis.TabStop = true;
            this.rbSollIstVerhältnis.Text = "Ist / Soll";
            this.toolTip.SetToolTip(this.rbSollIstVerhältnis, "zeigt Verhältnis der Soll- und Istwerte von Kosten und Zeiten");
            this.rbSollIstVerhältnis.CheckedChanged += new System.EventHandler(this.rbSollIstVerhältnis_CheckedChanged);
            // 
            // rbSollIstDifferenz
            // 
            this.rbSollIstDifferenz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rbSollIstDifferenz.AutoSize = true;
            this.rbSollIstDifferenz.Location = new System.Drawing.Point(22, 23);
            this.rbSollIstDifferenz.Name = "rbSollIstDifferenz";
            this.rbSollIstDifferenz.Size = new System.Drawing.Size(69, 19);
            this.rbSollIstDifferenz.TabIndex = 103;
            this.rbSollIstDifferenz.Text = "Soll - Ist";
            this.toolTip.SetToolTip(this.rbSollIstDifferenz, "zeigt Differenz aus Soll- und Istwerten von Kosten und Zeiten");
            this.rbSollIstDifferenz.CheckedChanged += new System.EventHandler(this.rbSollIstDifferenz_CheckedChanged);
            // 
            // buAuswerten
            // 
            this.buAuswerten.Location = new System.Drawing.Point(906, 14);
            this.buAuswerten.Name = "buAuswerten";
            this.buAuswerten.Size = new System.Drawing.Size(76, 24);
            this.buAuswerten.TabIndex = 81;
            this.buAuswerten.Text = "Auswerten";
            this.buAuswerten.Click += new System.EventHandler(this.buAuswerten_Click);
            // 
            // fenvitoLabel17
            // 
            this.fenvitoLabel17.AutoSize = true;
            this.fenvitoLabel17.Location = new System.Drawing.Point(756, 17);
            this.fenvitoLabel17.Name = "fenvitoLabel17";
            this.fenvitoLabel17.Size = new System.Drawing.Size(24, 15);
            this.fenvitoLabel17.TabIndex = 97;
            this.fenvitoLabel17.Text = "bis";
            this.fenvitoLabel17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel14
            // 
            this.fenvitoLabel14.AutoSize = true;
            this.fenvitoLabel14.Location = new System.Drawing.Point(624, 17);
            this.fenvitoLabel14.Name = "fenvitoLabel14";
            this.fenvitoLabel14.Size = new System.Drawing.Size(26, 15);
            this.fenvitoLabel14.TabIndex = 96;
            this.fenvitoLabel14.Text = "von";
            this.fenvitoLabel14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dt_Bis
            // 
            this.dt_Bis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dt_Bis.Location = new System.Drawing.Point(788, 16);
            this.dt_Bis.MaxDate = new System.DateTime(2999, 12, 31, 0, 0, 0, 0);
            this.dt_Bis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dt_Bis.Name = "dt_Bis";
            this.dt_Bis.Size = new System.Drawing.Size(88, 24);
            this.dt_Bis.TabIndex = 80;
            this.dt_Bis.Leave += new System.EventHandler(this.dt_Bis_Leave);
            // 
            // dt_Von
            // 
            this.dt_Von.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dt_Von.Location = new System.Drawing.Point(660, 16);
            this.dt_Von.MaxDate = new System.DateTime(2999, 12, 31, 0, 0, 0, 0);
            this.dt_Von.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dt_Von.Name = "dt_Von";
            this.dt_Von.Size = new System.Drawing.Size(88, 24);
            this.dt_Von.TabIndex = 70;
            this.dt_Von.Leave += new System.EventHandler(this.dt_Von_Leave);
            // 
            // uc_Auftrag
            // 
            this.uc_Auftrag.Beleg = null;
            this.uc_Auftrag.BelegTyp = BelegeModul.BelegTyp.Angebot;
            this.uc_Auftrag.BezeichnungVisible = false;
            this.uc_Auftrag.Location = new System.Drawing.Point(404, 40);
            this.uc_Auftrag.Name = "uc_Auftrag";
            this.uc_Auftrag.Size = new System.Drawing.Size(86, 21);
            this.uc_Auftrag.TabIndex = 50;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(324, 65);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(43, 15);
            this.label34.TabIndex = 91;
            this.label34.Text = "Kunde";
            this.label34.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // uc_FA
            // 
            this.uc_FA.Fertigungsauftrag = null;
            this.uc_FA.Location = new System.Drawing.Point(404, 16);
            this.uc_FA.Name = "uc_FA";
            this.uc_FA.Size = new System.Drawing.Size(204, 21);
            this.uc_FA.TabIndex = 40;
            this.uc_FA.AuswahlGeändert += new System.EventHandler(this.uc_FA_AuswahlGeändert);
            // 
            // fenvitoLabel16
            // 
            this.fenvitoLabel16.AutoSize = true;
            this.fenvitoLabel16.Location = new System.Drawing.Point(324, 17);
            this.fenvitoLabel16.Name = "fenvitoLabel16";
            this.fenvitoLabel16.Size = new System.Drawing.Size(73, 15);
            this.fenvitoLabel16.TabIndex = 88;
            this.fenvitoLabel16.Text = "Fert.-Auftrag";
            this.fenvitoLabel16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel15
            // 
            this.fenvitoLabel15.AutoSize = true;
            this.fenvitoLabel15.Location = new System.Drawing.Point(8, 65);
            this.fenvitoLabel15.Name = "fenvitoLabel15";
            this.fenvitoLabel15.Size = new System.Drawing.Size(60, 15);
            this.fenvitoLabel15.TabIndex = 87;
            this.fenvitoLabel15.Text = "Maschine";
            this.fenvitoLabel15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(324, 41);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(45, 15);
            this.label38.TabIndex = 86;
            this.label38.Text = "Auftrag";
            this.label38.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // uc_Maschine
            // 
            this.uc_Maschine.Location = new System.Drawing.Point(88, 64);
            this.uc_Maschine.Name = "uc_Maschine";
            this.uc_Maschine.Ressource = null;
            this.uc_Maschine.RessourcenNummer = "";
            this.uc_Maschine.Size = new System.Drawing.Size(224, 22);
            this.uc_Maschine.TabIndex = 30;
            // 
            // uc_Arbeitsgang
            // 
            this.uc_Arbeitsgang.Arbeitsgang = null;
            this.uc_Arbeitsgang.ArbeitsgangNummer = "";
            this.uc_Arbeitsgang.Location = new System.Drawing.Point(88, 40);
            this.uc_Arbeitsgang.Name = "uc_Arbeitsgang";
            this.uc_Arbeitsgang.Size = new System.Drawing.Size(224, 21);
            this.uc_Arbeitsgang.TabIndex = 20;
            // 
            // uc_Kunde
            // 
            this.uc_Kunde.KundeValidieren = true;
            this.uc_Kunde.Location = new System.Drawing.Point(404, 64);
            this.uc_Kunde.Name = "uc_Kunde";
            this.uc_Kunde.Size = new System.Drawing.Size(204, 21);
            this.uc_Kunde.TabIndex = 60;
            // 
            // fenvitoLabel12
            // 
            this.fenvitoLabel12.AutoSize = true;
            this.fenvitoLabel12.Location = new System.Drawing.Point(8, 41);
            this.fenvitoLabel12.Name = "fenvitoLabel12";
            this.fenvitoLabel12.Size = new System.Drawing.Size(73, 15);
            this.fenvitoLabel12.TabIndex = 83;
            this.fenvitoLabel12.Text = "Arbeitsgang";
            this.fenvitoLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // uc_Technologie
            // 
            this.uc_Technologie.Location = new System.Drawing.Point(88, 16);
            this.uc_Technologie.Name = "uc_Technologie";
            this.uc_Technologie.Size = new System.Drawing.Size(224, 21);
            this.uc_Technologie.TabIndex = 10;
            this.uc_Technologie.AuswahlGeändert += new System.EventHandler(this.uc_Technologie_AuswahlGeändert);
            // 
            // fenvitoLabel13
            // 
            this.fenvitoLabel13.AutoSize = true;
            this.fenvitoLabel13.Location = new System.Drawing.Point(8, 17);
            this.fenvitoLabel13.Name = "fenvitoLabel13";
            this.fenvitoLabel13.Size = new System.Drawing.Size(75, 15);
            this.fenvitoLabel13.TabIndex = 82;
            this.fenvitoLabel13.Text = "Technologie";
            this.fenvitoLabel13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnAuswertung
            // 
            this.pnAuswertung.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnAuswertung.BackColor = System.Drawing.SystemColors.Control;
            this.pnAuswertung.Controls.Add(this.panel6);
            this.pnAuswertung.Controls.Add(this.spAusw1);
            this.pnAuswertung.Controls.Add(this.panelFA);
            this.pnAuswertung.Location = new System.Drawing.Point(0, 92);
            this.pnAuswertung.Name = "pnAuswertung";
            this.pnAuswertung.Size = new System.Drawing.Size(989, 13);
            this.pnAuswertung.TabIndex = 96;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.panel8);
            this.panel6.Controls.Add(this.spAusw2);
            this.panel6.Controls.Add(this.panelBeleg);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(0, 153);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(989, 0);
            this.panel6.TabIndex = 99;
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.panelMO);
            this.panel8.Controls.Add(this.spAusw3);
            this.panel8.Controls.Add(this.panelAG);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel8.Location = new System.Drawing.Point(0, 113);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(989, 0);
            this.panel8.TabIndex = 101;
            // 
            // panelMO
            // 
            this.panelMO.BackColor = System.Drawing.SystemColors.Control;
            this.panelMO.Controls.Add(this.lvMO);
            this.panelMO.Controls.Add(this.fenvitoLabel23);
            this.panelMO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMO.Location = new System.Drawing.Point(0, 153);
            this.panelMO.Name = "panelMO";
            this.panelMO.Size = new System.Drawing.Size(989, 0);
            this.panelMO.TabIndex = 103;
            // 
            // lvMO
            // 
            this.lvMO.AllowColumnReorder = true;
            this.lvMO.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvMO.BackColor = System.Drawing.SystemColors.Window;
            this.lvMO.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chMO,
            this.chMOkostenPlan,
            this.chMOkostenIst,
            this.chMOkhSoll,
            this.chMOkhIst,
            this.chMOzeitSoll,
            this.chMOzeitIst,
            this.chMOkostenRate,
            this.chMOzeitRate,
            this.chMObeginn,
            this.chMOende,
            this.chMObeginnIst,
            this.chMOendeIst});
            this.lvMO.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvMO.FullRowSelect = true;
            this.lvMO.GridLines = true;
            this.lvMO.HideSelection = false;
            this.lvMO.Location = new System.Drawing.Point(1, 20);
            this.lvMO.Name = "lvMO";
            this.lvMO.Protected = false;
            this.lvMO.Size = new System.Drawing.Size(987, 0);
            this.lvMO.TabIndex = 95;
            this.lvMO.UseCompatibleStateImageBehavior = false;
            this.lvMO.View = System.Windows.Forms.View.Details;
            this.lvMO.FenvitoFontHeight = 14;
            // 
            // chMO
            // 
            this.chMO.Text = "Monat";
            this.chMO.Width = 70;
            // 
            // chMOkostenPlan
            // 
            this.chMOkostenPlan.Text = "Plankosten";
            this.chMOkostenPlan.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMOkostenPlan.Width = 100;
            // 
            // chMOkostenIst
            // 
            this.chMOkostenIst.Text = "Istkosten";
            this.chMOkostenIst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMOkostenIst.Width = 100;
            // 
            // chMOkhSoll
            // 
            this.chMOkhSoll.Text = "Kosten/h Soll";
            this.chMOkhSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMOkhSoll.Width = 100;
            // 
            // chMOkhIst
            // 
            this.chMOkhIst.Text = "Kosten/h Ist";
            this.chMOkhIst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMOkhIst.Width = 100;
            // 
            // chMOzeitSoll
            // 
            this.chMOzeitSoll.Text = "Nettozeit Plan";
            this.chMOzeitSoll.Width = 100;
            // 
            // chMOzeitIst
            // 
            this.chMOzeitIst.Text = "Nettozeit Ist";
            this.chMOzeitIst.Width = 100;
            // 
            // chMOkostenRate
            // 
            this.chMOkostenRate.Text = "Kosten Ist/Soll";
            this.chMOkostenRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMOkostenRate.Width = 100;
            // 
            // chMOzeitRate
            // 
            this.chMOzeitRate.Text = "Zeit Ist/Soll";
            this.chMOzeitRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMOzeitRate.Width = 100;
            // 
            // chMObeginn
            // 
            this.chMObeginn.Text = "Beginn Plan";
            this.chMObeginn.Width = 130;
            // 
            // chMOende
            // 
            this.chMOende.Text = "Ende Plan";
            this.chMOende.Width = 130;
            // 
            // chMObeginnIst
            // 
            this.chMObeginnIst.Text = "Beginn Ist";
            this.chMObeginnIst.Width = 130;
            // 
            // chMOendeIst
            // 
            this.chMOendeIst.Text = "Ende Ist";
            this.chMOendeIst.Width = 130;
            // 
            // fenvitoLabel23
            // 
            this.fenvitoLabel23.AutoSize = true;
            this.fenvitoLabel23.Location = new System.Drawing.Point(4, 2);
            this.fenvitoLabel23.Name = "fenvitoLabel23";
            this.fenvitoLabel23.Size = new System.Drawing.Size(361, 15);
            this.fenvitoLabel23.TabIndex = 88;
            this.fenvitoLabel23.Text = "Kosten und Zeiten des ausgewählten Arbeitsganges nach Monat";
            this.fenvitoLabel23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // spAusw3
            // 
            this.spAusw3.Dock = System.Windows.Forms.DockStyle.Top;
            this.spAusw3.Location = new System.Drawing.Point(0, 144);
            this.spAusw3.MinExtra = 5;
            this.spAusw3.MinSize = 5;
            this.spAusw3.Name = "spAusw3";
            this.spAusw3.Size = new System.Drawing.Size(989, 9);
            this.spAusw3.TabIndex = 102;
            this.spAusw3.TabStop = false;
            // 
            // panelAG
            // 
            this.panelAG.BackColor = System.Drawing.SystemColors.Control;
            this.panelAG.Controls.Add(this.fenvitoLabel22);
            this.panelAG.Controls.Add(this.lvAG);
            this.panelAG.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelAG.Location = new System.Drawing.Point(0, 0);
            this.panelAG.Name = "panelAG";
            this.panelAG.Size = new System.Drawing.Size(989, 144);
            this.panelAG.TabIndex = 101;
            // 
            // fenvitoLabel22
            // 
            this.fenvitoLabel22.AutoSize = true;
            this.fenvitoLabel22.Location = new System.Drawing.Point(4, 2);
            this.fenvitoLabel22.Name = "fenvitoLabel22";
            this.fenvitoLabel22.Size = new System.Drawing.Size(292, 15);
            this.fenvitoLabel22.TabIndex = 88;
            this.fenvitoLabel22.Text = "Arbeitsgänge des ausgewählten Fertigungsauftrags";
            this.fenvitoLabel22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lvAG
            // 
            this.lvAG.AllowColumnReorder = true;
            this.lvAG.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvAG.BackColor = System.Drawing.SystemColors.Window;
            this.lvAG.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chAGpos,
            this.chAG,
            this.chAGzuordnung,
            this.chAGbearbTyp,
            this.chAGkostenPlan,
            this.chAGkostenIst,
            this.chAGkostenPlanAnt,
            this.chAGkostenIstAnt,
            this.chAGkhSoll,
            this.chAGkhIst,
            this.chAGzeitSoll,
            this.chAGzeitIst,
            this.chAGkostenRate,
            this.chAGzeitRate,
            this.chAGbeginn,
            this.chAGende,
            this.chAGbeginnIst,
            this.chAGendeIst,
            this.chAGabgeschlossen,
            this.chAGzeLäuft});
            this.lvAG.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvAG.FullRowSelect = true;
            this.lvAG.GridLines = true;
            this.lvAG.HideSelection = false;
            this.lvAG.Location = new System.Drawing.Point(1, 20);
            this.lvAG.Name = "lvAG";
            this.lvAG.Protected = false;
            this.lvAG.Size = new System.Drawing.Size(987, 124);
            this.lvAG.TabIndex = 94;
            this.lvAG.UseCompatibleStateImageBehavior = false;
            this.lvAG.View = System.Windows.Forms.View.Details;
            this.lvAG.FenvitoFontHeight = 14;
            this.lvAG.SelectedIndexChanged += new System.EventHandler(this.lvAG_SelectedIndexChanged);
            // 
            // chAGpos
            // 
            this.chAGpos.Text = "Pos.";
            this.chAGpos.Width = 70;
            // 
            // chAG
            // 
            this.chAG.Text = "Arbeitsgang";
            this.chAG.Width = 144;
            // 
            // chAGzuordnung
            // 
            this.chAGzuordnung.Text = "Maschine / FL";
            this.chAGzuordnung.Width = 157;
            // 
            // chAGbearbTyp
            // 
            this.chAGbearbTyp.Text = "TA / TS";
            this.chAGbearbTyp.Width = 100;
            // 
            // chAGkostenPlan
            // 
            this.chAGkostenPlan.Text = "Plankosten";
            this.chAGkostenPlan.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAGkostenPlan.Width = 100;
            // 
            // chAGkostenIst
            // 
            this.chAGkostenIst.Text = "Istkosten";
            this.chAGkostenIst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAGkostenIst.Width = 100;
            // 
            // chAGkostenPlanAnt
            // 
            this.chAGkostenPlanAnt.Text = "Plankosten ant.";
            this.chAGkostenPlanAnt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAGkostenPlanAnt.Width = 100;
            // 
            // chAGkostenIstAnt
            // 
            this.chAGkostenIstAnt.Text = "Istkosten ant.";
            this.chAGkostenIstAnt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAGkostenIstAnt.Width = 100;
            // 
            // chAGkhSoll
            // 
            this.chAGkhSoll.Text = "Kosten/h Soll";
            this.chAGkhSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAGkhSoll.Width = 100;
            // 
            // chAGkhIst
            // 
            this.chAGkhIst.Text = "Kosten/h Ist";
            this.chAGkhIst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAGkhIst.Width = 100;
            // 
            // chAGzeitSoll
            // 
            this.chAGzeitSoll.Text = "Nettozeit Plan";
            this.chAGzeitSoll.Width = 100;
            // 
            // chAGzeitIst
            // 
            this.chAGzeitIst.Text = "Nettozeit Ist";
            this.chAGzeitIst.Width = 100;
            // 
            // chAGkostenRate
            // 
            this.chAGkostenRate.Text = "Kosten Ist/Soll";
            this.chAGkostenRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAGkostenRate.Width = 100;
            // 
            // chAGzeitRate
            // 
            this.chAGzeitRate.Text = "Zeit Ist/Soll";
            this.chAGzeitRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAGzeitRate.Width = 100;
            // 
            // chAGbeginn
            // 
            this.chAGbeginn.Text = "Beginn Plan";
            this.chAGbeginn.Width = 130;
            // 
            // chAGende
            // 
            this.chAGende.Text = "Ende Plan";
            this.chAGende.Width = 130;
            // 
            // chAGbeginnIst
            // 
            this.chAGbeginnIst.Text = "Beginn Ist";
            this.chAGbeginnIst.Width = 130;
            // 
            // chAGendeIst
            // 
            this.chAGendeIst.Text = "Ende Ist";
            this.chAGendeIst.Width = 130;
            // 
            // chAGabgeschlossen
            // 
            this.chAGabgeschlossen.Text = "abgeschl.";
            this.chAGabgeschlossen.Width = 100;
            // 
            // chAGzeLäuft
            // 
            this.chAGzeLäuft.Text = "Zeiterfass.";
            this.chAGzeLäuft.Width = 100;
            // 
            // spAusw2
            // 
            this.spAusw2.Dock = System.Windows.Forms.DockStyle.Top;
            this.spAusw2.Location = new System.Drawing.Point(0, 104);
            this.spAusw2.MinExtra = 5;
            this.spAusw2.MinSize = 5;
            this.spAusw2.Name = "spAusw2";
            this.spAusw2.Size = new System.Drawing.Size(989, 9);
            this.spAusw2.TabIndex = 100;
            this.spAusw2.TabStop = false;
            // 
            // panelBeleg
            // 
            this.panelBeleg.BackColor = System.Drawing.SystemColors.Control;
            this.panelBeleg.Controls.Add(this.fenvitoLabel21);
            this.panelBeleg.Controls.Add(this.lvBelege);
            this.panelBeleg.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelBeleg.Location = new System.Drawing.Point(0, 0);
            this.panelBeleg.Name = "panelBeleg";
            this.panelBeleg.Size = new System.Drawing.Size(989, 104);
            this.panelBeleg.TabIndex = 99;
            // 
            // fenvitoLabel21
            // 
            this.fenvitoLabel21.AutoSize = true;
            this.fenvitoLabel21.Location = new System.Drawing.Point(4, 2);
            this.fenvitoLabel21.Name = "fenvitoLabel21";
            this.fenvitoLabel21.Size = new System.Drawing.Size(397, 15);
            this.fenvitoLabel21.TabIndex = 88;
            this.fenvitoLabel21.Text = "Zusammensetzung Auftragswert des ausgewählten Fertigungsauftrags";
            this.fenvitoLabel21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lvBelege
            // 
            this.lvBelege.AllowColumnReorder = true;
            this.lvBelege.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvBelege.BackColor = System.Drawing.SystemColors.Window;
            this.lvBelege.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.cbBelege,
            this.chBelegePos,
            this.chBelegeKndNr,
            this.chBelegeKunde,
            this.chBelegeMenge,
            this.chBelegeEP,
            this.chBelegeGP,
            this.chBelegeLiefer});
            this.lvBelege.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvBelege.FullRowSelect = true;
            this.lvBelege.GridLines = true;
            this.lvBelege.HideSelection = false;
            this.lvBelege.Location = new System.Drawing.Point(1, 20);
            this.lvBelege.Name = "lvBelege";
            this.lvBelege.Protected = false;
            this.lvBelege.Size = new System.Drawing.Size(987, 84);
            this.lvBelege.TabIndex = 93;
            this.lvBelege.UseCompatibleStateImageBehavior = false;
            this.lvBelege.View = System.Windows.Forms.View.Details;
            this.lvBelege.FenvitoFontHeight = 14;
            // 
            // cbBelege
            // 
            this.cbBelege.Text = "Beleg";
            this.cbBelege.Width = 80;
            // 
            // chBelegePos
            // 
            this.chBelegePos.Text = "Pos.";
            // 
            // chBelegeKndNr
            // 
            this.chBelegeKndNr.Text = "Kunde.-Nr.";
            this.chBelegeKndNr.Width = 100;
            // 
            // chBelegeKunde
            // 
            this.chBelegeKunde.Text = "Kunde";
            this.chBelegeKunde.Width = 130;
            // 
            // chBelegeMenge
            // 
            this.chBelegeMenge.Text = "Menge Artikel";
            this.chBelegeMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBelegeMenge.Width = 100;
            // 
            // chBelegeEP
            // 
            this.chBelegeEP.Text = "Einzelpreis";
            this.chBelegeEP.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBelegeEP.Width = 100;
            // 
            // chBelegeGP
            // 
            this.chBelegeGP.Text = "Gesamtpreis";
            this.chBelegeGP.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBelegeGP.Width = 100;
            // 
            // chBelegeLiefer
            // 
            this.chBelegeLiefer.Text = "Lieferdatum";
            this.chBelegeLiefer.Width = 100;
            // 
            // spAusw1
            // 
            this.spAusw1.Dock = System.Windows.Forms.DockStyle.Top;
            this.spAusw1.Location = new System.Drawing.Point(0, 144);
            this.spAusw1.MinExtra = 5;
            this.spAusw1.MinSize = 5;
            this.spAusw1.Name = "spAusw1";
            this.spAusw1.Size = new System.Drawing.Size(989, 9);
            this.spAusw1.TabIndex = 98;
            this.spAusw1.TabStop = false;
            // 
            // panelFA
            // 
            this.panelFA.BackColor = System.Drawing.SystemColors.Control;
            this.panelFA.Controls.Add(this.fenvitoLabel11);
            this.panelFA.Controls.Add(this.lvFA);
            this.panelFA.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelFA.Location = new System.Drawing.Point(0, 0);
            this.panelFA.Name = "panelFA";
            this.panelFA.Size = new System.Drawing.Size(989, 144);
            this.panelFA.TabIndex = 97;
            // 
            // fenvitoLabel11
            // 
            this.fenvitoLabel11.AutoSize = true;
            this.fenvitoLabel11.Location = new System.Drawing.Point(4, 2);
            this.fenvitoLabel11.Name = "fenvitoLabel11";
            this.fenvitoLabel11.Size = new System.Drawing.Size(111, 15);
            this.fenvitoLabel11.TabIndex = 88;
            this.fenvitoLabel11.Text = "Fertigungsaufträge";
            this.fenvitoLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lvFA
            // 
            this.lvFA.AllowColumnReorder = true;
            this.lvFA.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvFA.BackColor = System.Drawing.SystemColors.Window;
            this.lvFA.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chFA,
            this.chFAartikel,
            this.chFAwert,
            this.chFAkostenPlan,
            this.chFAkostenIst,
            this.chFAkostenPlanAnt,
            this.chFAkostenIstAnt,
            this.chFAwertIst,
            this.chFAkhSoll,
            this.chFAkhIst,
            this.chFAzeitPlan,
            this.chFAzeitIst,
            this.chFAkostenRate,
            this.chFAzeitRate,
            this.chFAbeginn,
            this.chFAende,
            this.chFAbeginnIst,
            this.chFAendeIst,
            this.chFAzeLäuft,
            this.chFAzn});
            this.lvFA.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvFA.FullRowSelect = true;
            this.lvFA.GridLines = true;
            this.lvFA.HideSelection = false;
            this.lvFA.Location = new System.Drawing.Point(1, 20);
            this.lvFA.Name = "lvFA";
            this.lvFA.Protected = false;
            this.lvFA.Size = new System.Drawing.Size(987, 124);
            this.lvFA.TabIndex = 90;
            this.lvFA.UseCompatibleStateImageBehavior = false;
            this.lvFA.View = System.Windows.Forms.View.Details;
            this.lvFA.FenvitoFontHeight = 14;
            this.lvFA.SelectedIndexChanged += new System.EventHandler(this.lvFA_SelectedIndexChanged);
            // 
            // chFA
            // 
            this.chFA.Text = "FA";
            this.chFA.Width = 70;
            // 
            // chFAartikel
            // 
            this.chFAartikel.Text = "Artikel";
            this.chFAartikel.Width = 100;
            // 
            // chFAwert
            // 
            this.chFAwert.Text = "Auftragswert";
            this.chFAwert.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chFAwert.Width = 100;
            // 
            // chFAkostenPlan
            // 
            this.chFAkostenPlan.Text = "Plankosten";
            this.chFAkostenPlan.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chFAkostenPlan.Width = 100;
            // 
            // chFAkostenIst
            // 
            this.chFAkostenIst.Text = "Istkosten";
            this.chFAkostenIst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chFAkostenIst.Width = 100;
            // 
            // chFAkostenPlanAnt
            // 
            this.chFAkostenPlanAnt.Text = "Plankosten ant.";
            this.chFAkostenPlanAnt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chFAkostenPlanAnt.Width = 100;
            // 
            // chFAkostenIstAnt
            // 
            this.chFAkostenIstAnt.Text = "Istkosten ant.";
            this.chFAkostenIstAnt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chFAkostenIstAnt.Width = 100;
            // 
            // chFAwertIst
            // 
            this.chFAwertIst.Text = "Wert - Istkosten";
            this.chFAwertIst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chFAwertIst.Width = 100;
            // 
            // chFAkhSoll
            // 
            this.chFAkhSoll.Text = "Kosten/h Soll";
            this.chFAkhSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chFAkhSoll.Width = 100;
            // 
            // chFAkhIst
            // 
            this.chFAkhIst.Text = "Kosten/h Ist";
            this.chFAkhIst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chFAkhIst.Width = 100;
            // 
            // chFAzeitPlan
            // 
            this.chFAzeitPlan.Text = "Nettozeit Plan";
            this.chFAzeitPlan.Width = 100;
            // 
            // chFAzeitIst
            // 
            this.chFAzeitIst.Text = "Nettozeit Ist";
            this.chFAzeitIst.Width = 100;
            // 
            // chFAkostenRate
            // 
            this.chFAkostenRate.Text = "Kosten Ist/Soll";
            this.chFAkostenRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chFAkostenRate.Width = 100;
            // 
            // chFAzeitRate
            // 
            this.chFAzeitRate.Text = "Zeit Ist/Soll";
            this.chFAzeitRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chFAzeitRate.Width = 100;
            // 
            // chFAbeginn
            // 
            this.chFAbeginn.Text = "Beginn Plan";
            this.chFAbeginn.Width = 130;
            // 
            // chFAende
            // 
            this.chFAende.Text = "Ende Plan";
            this.chFAende.Width = 130;
            // 
            // chFAbeginnIst
            // 
            this.chFAbeginnIst.Text = "Beginn Ist";
            this.chFAbeginnIst.Width = 130;
            // 
            // chFAendeIst
            // 
            this.chFAendeIst.Text = "Ende Ist";
            this.chFAendeIst.Width = 130;
            // 
            // chFAzeLäuft
            // 
            this.chFAzeLäuft.Text = "Zeiterfass.";
            this.chFAzeLäuft.Width = 100;
            // 
            // chFAzn
            // 
            this.chFAzn.Text = "Zeichn.-Nr.";
            this.chFAzn.Width = 100;
            // 
            // tabStatus
            // 
            this.tabStatus.Controls.Add(this.gbStatus);
            this.tabStatus.Location = new System.Drawing.Point(4, 24);
            this.tabStatus.Name = "tabStatus";
            this.tabStatus.Size = new System.Drawing.Size(989, 80);
            this.tabStatus.TabIndex = 4;
            this.tabStatus.Text = "Status";
            this.tabStatus.UseVisualStyleBackColor = true;
            // 
            // gbStatus
            // 
            this.gbStatus.Controls.Add(this.fenvitoLabel41);
            this.gbStatus.Controls.Add(this.fenvitoLabel42);
            this.gbStatus.Controls.Add(this.fenvitoLabel40);
            this.gbStatus.Controls.Add(this.fenvitoLabel39);
            this.gbStatus.Controls.Add(this.tbPrognose);
            this.gbStatus.Controls.Add(this.tbIststunden);
            this.gbStatus.Controls.Add(this.tbPlanstunden);
            this.gbStatus.Controls.Add(this.tbSollstunden);
            this.gbStatus.Controls.Add(this.gbFA);
            this.gbStatus.Controls.Add(this.gbMaschinen);
            this.gbStatus.Controls.Add(this.fenvitoLabel30);
            this.gbStatus.Controls.Add(this.fenvitoLabel32);
            this.gbStatus.Controls.Add(this.dbKostenFL);
            this.gbStatus.Controls.Add(this.fenvitoLabel28);
            this.gbStatus.Controls.Add(this.dbPrognose);
            this.gbStatus.Controls.Add(this.fenvitoLabel29);
            this.gbStatus.Controls.Add(this.dbIststunden);
            this.gbStatus.Controls.Add(this.fenvitoLabel31);
            this.gbStatus.Controls.Add(this.dbPlanstunden);
            this.gbStatus.Controls.Add(this.fenvitoLabel33);
            this.gbStatus.Controls.Add(this.dbSollstunden);
            this.gbStatus.Controls.Add(this.fenvitoLabel26);
            this.gbStatus.Controls.Add(this.fenvitoLabel27);
            this.gbStatus.Controls.Add(this.dbGewinn);
            this.gbStatus.Controls.Add(this.fenvitoLabel24);
            this.gbStatus.Controls.Add(this.fenvitoLabel25);
            this.gbStatus.Controls.Add(this.dbAuftragswert);
            this.gbStatus.Controls.Add(this.fenvitoLabel20);
            this.gbStatus.Controls.Add(this.fenvitoLabel19);
            this.gbStatus.Controls.Add(this.dbSollkosten);
            this.gbStatus.Controls.Add(this.buMonatZurück);
            this.gbStatus.Controls.Add(this.buMonatVor);
            this.gbStatus.Controls.Add(this.fenvitoLabel18);
            this.gbStatus.Controls.Add(this.cobMonat2);
            this.gbStatus.Controls.Add(this.tbJahr2);
            this.gbStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbStatus.Location = new System.Drawing.Point(0, 0);
            this.gbStatus.Name = "gbStatus";
            this.gbStatus.Size = new System.Drawing.Size(989, 80);
            this.gbStatus.TabIndex = 0;
            this.gbStatus.TabStop = false;
            this.gbStatus.Resize += new System.EventHandler(this.gbStatus_Resize);
            // 
            // fenvitoLabel41
            // 
            this.fenvitoLabel41.AutoSize = true;
            this.fenvitoLabel41.Location = new System.Drawing.Point(676, 121);
            this.fenvitoLabel41.Name = "fenvitoLabel41";
            this.fenvitoLabel41.Size = new System.Drawing.Size(27, 15);
            this.fenvitoLabel41.TabIndex = 158;
            this.fenvitoLabel41.Text = "h  =";
            this.fenvitoLabel41.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel42
            // 
            this.fenvitoLabel42.AutoSize = true;
            this.fenvitoLabel42.Location = new System.Drawing.Point(676, 97);
            this.fenvitoLabel42.Name = "fenvitoLabel42";
            this.fenvitoLabel42.Size = new System.Drawing.Size(27, 15);
            this.fenvitoLabel42.TabIndex = 157;
            this.fenvitoLabel42.Text = "h  =";
            this.fenvitoLabel42.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel40
            // 
            this.fenvitoLabel40.AutoSize = true;
            this.fenvitoLabel40.Location = new System.Drawing.Point(676, 73);
            this.fenvitoLabel40.Name = "fenvitoLabel40";
            this.fenvitoLabel40.Size = new System.Drawing.Size(27, 15);
            this.fenvitoLabel40.TabIndex = 156;
            this.fenvitoLabel40.Text = "h  =";
            this.fenvitoLabel40.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel39
            // 
            this.fenvitoLabel39.AutoSize = true;
            this.fenvitoLabel39.Location = new System.Drawing.Point(676, 49);
            this.fenvitoLabel39.Name = "fenvitoLabel39";
            this.fenvitoLabel39.Size = new System.Drawing.Size(27, 15);
            this.fenvitoLabel39.TabIndex = 155;
            this.fenvitoLabel39.Text = "h  =";
            this.fenvitoLabel39.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbPrognose
            // 
            this.tbPrognose.BackColor = System.Drawing.Color.Beige;
            this.tbPrognose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbPrognose.Location = new System.Drawing.Point(708, 120);
            this.tbPrognose.Name = "tbPrognose";
            this.tbPrognose.Protected = true;
            this.tbPrognose.ReadOnly = true;
            this.tbPrognose.Size = new System.Drawing.Size(140, 21);
            this.tbPrognose.TabIndex = 154;
            this.tbPrognose.TabStop = false;
            this.toolTip.SetToolTip(this.tbPrognose, "Fertigungsauftrag oder -angebot");
            // 
            // tbIststunden
            // 
            this.tbIststunden.BackColor = System.Drawing.Color.Beige;
            this.tbIststunden.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbIststunden.Location = new System.Drawing.Point(708, 96);
            this.tbIststunden.Name = "tbIststunden";
            this.tbIststunden.Protected = true;
            this.tbIststunden.ReadOnly = true;
            this.tbIststunden.Size = new System.Drawing.Size(140, 21);
            this.tbIststunden.TabIndex = 153;
            this.tbIststunden.TabStop = false;
            this.toolTip.SetToolTip(this.tbIststunden, "Fertigungsauftrag oder -angebot");
            // 
            // tbPlanstunden
            // 
            this.tbPlanstunden.BackColor = System.Drawing.Color.Beige;
            this.tbPlanstunden.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbPlanstunden.Location = new System.Drawing.Point(708, 72);
            this.tbPlanstunden.Name = "tbPlanstunden";
            this.tbPlanstunden.Protected = true;
            this.tbPlanstunden.ReadOnly = true;
            this.tbPlanstunden.Size = new System.Drawing.Size(140, 21);
            this.tbPlanstunden.TabIndex = 152;
            this.tbPlanstunden.TabStop = false;
            this.toolTip.SetToolTip(this.tbPlanstunden, "Fertigungsauftrag oder -angebot");
            // 
            // tbSollstunden
            // 
            this.tbSollstunden.BackColor = System.Drawing.Color.Beige;
            this.tbSollstunden.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSollstunden.Location = new System.Drawing.Point(708, 48);
            this.tbSollstunden.Name = "tbSollstunden";
            this.tbSollstunden.Protected = true;
            this.tbSollstunden.ReadOnly = true;
            this.tbSollstunden.Size = new System.Drawing.Size(140, 21);
            this.tbSollstunden.TabIndex = 151;
            this.tbSollstunden.TabStop = false;
            this.toolTip.SetToolTip(this.tbSollstunden, "Fertigungsauftrag oder -angebot");
            // 
            // gbFA
            // 
            this.gbFA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbFA.Controls.Add(this.tlvFA);
            this.gbFA.Location = new System.Drawing.Point(4, 316);
            this.gbFA.Name = "gbFA";
            this.gbFA.Size = new System.Drawing.Size(981, 364);
            this.gbFA.TabIndex = 140;
            this.gbFA.TabStop = false;
            this.gbFA.Text = "Fertigungsaufträge";
            // 
            // tlvFA
            // 
            this.tlvFA.AllowColumnReorder = true;
            this.tlvFA.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlvFA.BackColor = System.Drawing.SystemColors.Window;
            this.tlvFA.CollapseOnDblClick = true;
            this.tlvFA.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chTnummer,
            this.chTbezeichnung,
            this.chTmenge,
            this.chTwert,
            this.chTwertant,
            this.chTplank,
            this.chTistk,
            this.chTprognk,
            this.chTplanz,
            this.chTistz,
            this.chTprognz,
            this.chTbeginnp,
            this.chTendep,
            this.chTbeginni,
            this.chTendei,
            this.chThinweis,
            this.chTzn});
            treeListViewItemCollectionComparer1.Column = 0;
            treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tlvFA.Comparer = treeListViewItemCollectionComparer1;
            this.tlvFA.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tlvFA.GridLines = true;
            this.tlvFA.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.tlvFA.HideSelection = false;
            this.tlvFA.IsSortable = false;
            this.tlvFA.Location = new System.Drawing.Point(4, 16);
            this.tlvFA.Name = "tlvFA";
            this.tlvFA.Protected = false;
            this.tlvFA.Size = new System.Drawing.Size(972, 344);
            this.tlvFA.SucheErmöglichen = false;
            this.tlvFA.TabIndex = 141;
            this.tlvFA.UseCompatibleStateImageBehavior = false;
            this.tlvFA.FenvitoFontHeight = 14;
            // 
            // chTnummer
            // 
            this.chTnummer.Text = "Nummer / Position";
            this.chTnummer.Width = 140;
            // 
            // chTbezeichnung
            // 
            this.chTbezeichnung.Text = "Bezeichnung";
            this.chTbezeichnung.Width = 120;
            // 
            // chTmenge
            // 
            this.chTmenge.Text = "Menge / Zuordnung";
            this.chTmenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chTmenge.Width = 120;
            // 
            // chTwert
            // 
            this.chTwert.Text = "Auftragswert";
            this.chTwert.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chTwert.Width = 100;
            // 
            // chTwertant
            // 
            this.chTwertant.Text = "Auftragsw. ant.";
            this.chTwertant.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chTwertant.Width = 120;
            // 
            // chTplank
            // 
            this.chTplank.Text = "Plankosten ant.";
            this.chTplank.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chTplank.Width = 100;
            // 
            // chTistk
            // 
            this.chTistk.Text = "Istkosten ant.";
            this.chTistk.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chTistk.Width = 100;
            // 
            // chTprognk
            // 
            this.chTprognk.Text = "Kosten progn.";
            this.chTprognk.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chTprognk.Width = 100;
            // 
            // chTplanz
            // 
            this.chTplanz.Text = "Planzeit ant.";
            this.chTplanz.Width = 100;
            // 
            // chTistz
            // 
            this.chTistz.Text = "Istzeit ant.";
            this.chTistz.Width = 100;
            // 
            // chTprognz
            // 
            this.chTprognz.Text = "Zeit progn.";
            this.chTprognz.Width = 100;
            // 
            // chTbeginnp
            // 
            this.chTbeginnp.Text = "Beginn Plan";
            this.chTbeginnp.Width = 130;
            // 
            // chTendep
            // 
            this.chTendep.Text = "Ende Plan / Liefert.";
            this.chTendep.Width = 130;
            // 
            // chTbeginni
            // 
            this.chTbeginni.Text = "Beginn Ist";
            this.chTbeginni.Width = 130;
            // 
            // chTendei
            // 
            this.chTendei.Text = "Ende ist";
            this.chTendei.Width = 130;
            // 
            // chThinweis
            // 
            this.chThinweis.Text = "Status";
            this.chThinweis.Width = 100;
            // 
            // chTzn
            // 
            this.chTzn.Text = "Zecihn.-Nr.";
            this.chTzn.Width = 100;
            // 
            // gbMaschinen
            // 
            this.gbMaschinen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbMaschinen.Controls.Add(this.fenvitoLabel43);
            this.gbMaschinen.Controls.Add(this.fenvitoLabel38);
            this.gbMaschinen.Controls.Add(this.ucSollStunden);
            this.gbMaschinen.Controls.Add(this.lvMaschinen);
            this.gbMaschinen.Controls.Add(this.ucIstStundenNetto);
            this.gbMaschinen.Controls.Add(this.ucPlanStundenNetto);
            this.gbMaschinen.Controls.Add(this.tbSollKosten);
            this.gbMaschinen.Controls.Add(this.fenvitoLabel37);
            this.gbMaschinen.Controls.Add(this.ucPlanStundenNettoAngebot);
            this.gbMaschinen.Controls.Add(this.fenvitoLabel36);
            this.gbMaschinen.Controls.Add(this.fenvitoLabel34);
            this.gbMaschinen.Controls.Add(this.fenvitoLabel35);
            this.gbMaschinen.Location = new System.Drawing.Point(4, 152);
            this.gbMaschinen.Name = "gbMaschinen";
            this.gbMaschinen.Size = new System.Drawing.Size(981, 160);
            this.gbMaschinen.TabIndex = 130;
            this.gbMaschinen.TabStop = false;
            this.gbMaschinen.Text = "Maschinen";
            // 
            // fenvitoLabel43
            // 
            this.fenvitoLabel43.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fenvitoLabel43.AutoSize = true;
            this.fenvitoLabel43.Location = new System.Drawing.Point(959, 17);
            this.fenvitoLabel43.Name = "fenvitoLabel43";
            this.fenvitoLabel43.Size = new System.Drawing.Size(14, 15);
            this.fenvitoLabel43.TabIndex = 138;
            this.fenvitoLabel43.Text = "€";
            this.fenvitoLabel43.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel38
            // 
            this.fenvitoLabel38.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fenvitoLabel38.AutoSize = true;
            this.fenvitoLabel38.Location = new System.Drawing.Point(695, 42);
            this.fenvitoLabel38.Name = "fenvitoLabel38";
            this.fenvitoLabel38.Size = new System.Drawing.Size(103, 15);
            this.fenvitoLabel38.TabIndex = 120;
            this.fenvitoLabel38.Text = "Sollstunden netto";
            this.fenvitoLabel38.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucSollStunden
            // 
            this.ucSollStunden.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ucSollStunden.ComboboxProtected = true;
            this.ucSollStunden.EinheitenListe = null;
            this.ucSollStunden.Location = new System.Drawing.Point(816, 40);
            this.ucSollStunden.Name = "ucSollStunden";
            this.ucSollStunden.Protected = true;
            this.ucSollStunden.Size = new System.Drawing.Size(136, 24);
            this.ucSollStunden.TabIndex = 134;
            this.ucSollStunden.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucSollStunden.TextboxProtected = true;
            this.ucSollStunden.TextboxProtectedSperre = false;
            this.ucSollStunden.Leave += new System.EventHandler(this.ucSollStunden_Leave);
            // 
            // lvMaschinen
            // 
            this.lvMaschinen.AllowColumnReorder = true;
            this.lvMaschinen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvMaschinen.BackColor = System.Drawing.SystemColors.Window;
            this.lvMaschinen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chSTmaschNr,
            this.chSTmaschBez,
            this.chSTsollh,
            this.chSTplanh,
            this.chSTplanhbis,
            this.chSTplanaus,
            this.chSTisth,
            this.chSTistaus,
            this.chSTplanrest,
            this.chSTprognoseh,
            this.chSTsollk,
            this.chSTsollks,
            this.chSTplanks,
            this.chSTprogks});
            this.lvMaschinen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvMaschinen.FullRowSelect = true;
            this.lvMaschinen.GridLines = true;
            this.lvMaschinen.HideSelection = false;
            this.lvMaschinen.Location = new System.Drawing.Point(4, 16);
            this.lvMaschinen.Margin = new System.Windows.Forms.Padding(0);
            this.lvMaschinen.Name = "lvMaschinen";
            this.lvMaschinen.Protected = false;
            this.lvMaschinen.Size = new System.Drawing.Size(676, 140);
            this.lvMaschinen.TabIndex = 131;
            this.lvMaschinen.UseCompatibleStateImageBehavior = false;
            this.lvMaschinen.View = System.Windows.Forms.View.Details;
            this.lvMaschinen.FenvitoFontHeight = 14;
            this.lvMaschinen.SelectedIndexChanged += new System.EventHandler(this.lvMaschinen_SelectedIndexChanged);
            // 
            // chSTmaschNr
            // 
            this.chSTmaschNr.Text = "Nr.";
            this.chSTmaschNr.Width = 58;
            // 
            // chSTmaschBez
            // 
            this.chSTmaschBez.Text = "Bezeichnung";
            this.chSTmaschBez.Width = 157;
            // 
            // chSTsollh
            // 
            this.chSTsollh.Text = "Sollzeit";
            this.chSTsollh.Width = 120;
            // 
            // chSTplanh
            // 
            this.chSTplanh.Text = "Planzeit";
            this.chSTplanh.Width = 120;
            // 
            // chSTplanhbis
            // 
            this.chSTplanhbis.Text = "Planzeit bis jetzt";
            this.chSTplanhbis.Width = 120;
            // 
            // chSTplanaus
            // 
            this.chSTplanaus.Text = "Ausl. Plan";
            this.chSTplanaus.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSTplanaus.Width = 100;
            // 
            // chSTisth
            // 
            this.chSTisth.Text = "Istzeit (bis jetzt)";
            this.chSTisth.Width = 120;
            // 
            // chSTistaus
            // 
            this.chSTistaus.Text = "Ausl. Ist";
            this.chSTistaus.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSTistaus.Width = 120;
            // 
            // chSTplanrest
            // 
            this.chSTplanrest.Text = "Planzeit Rest";
            this.chSTplanrest.Width = 120;
            // 
            // chSTprognoseh
            // 
            this.chSTprognoseh.Text = "Zeitprognose";
            this.chSTprognoseh.Width = 120;
            // 
            // chSTsollk
            // 
            this.chSTsollk.Text = "Sollkosten";
            this.chSTsollk.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSTsollk.Width = 100;
            // 
            // chSTsollks
            // 
            this.chSTsollks.Text = "€/h Soll";
            this.chSTsollks.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSTsollks.Width = 100;
            // 
            // chSTplanks
            // 
            this.chSTplanks.Text = "€/h Plan";
            this.chSTplanks.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSTplanks.Width = 100;
            // 
            // chSTprogks
            // 
            this.chSTprogks.Text = "€/h progn.";
            this.chSTprogks.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSTprogks.Width = 100;
            // 
            // ucIstStundenNetto
            // 
            this.ucIstStundenNetto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ucIstStundenNetto.ComboboxProtected = true;
            this.ucIstStundenNetto.EinheitenListe = null;
            this.ucIstStundenNetto.Location = new System.Drawing.Point(816, 112);
            this.ucIstStundenNetto.Name = "ucIstStundenNetto";
            this.ucIstStundenNetto.Protected = true;
            this.ucIstStundenNetto.Size = new System.Drawing.Size(136, 24);
            this.ucIstStundenNetto.TabIndex = 137;
            this.ucIstStundenNetto.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucIstStundenNetto.TextboxProtected = true;
            this.ucIstStundenNetto.TextboxProtectedSperre = false;
            // 
            // ucPlanStundenNetto
            // 
            this.ucPlanStundenNetto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ucPlanStundenNetto.ComboboxProtected = true;
            this.ucPlanStundenNetto.EinheitenListe = null;
            this.ucPlanStundenNetto.Location = new System.Drawing.Point(816, 88);
            this.ucPlanStundenNetto.Name = "ucPlanStundenNetto";
            this.ucPlanStundenNetto.Protected = true;
            this.ucPlanStundenNetto.Size = new System.Drawing.Size(136, 24);
            this.ucPlanStundenNetto.TabIndex = 136;
            this.ucPlanStundenNetto.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucPlanStundenNetto.TextboxProtected = true;
            this.ucPlanStundenNetto.TextboxProtectedSperre = false;
            // 
            // tbSollKosten
            // 
            this.tbSollKosten.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSollKosten.BackColor = System.Drawing.Color.Beige;
            this.tbSollKosten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSollKosten.Location = new System.Drawing.Point(816, 16);
            this.tbSollKosten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSollKosten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbSollKosten.Name = "tbSollKosten";
            this.tbSollKosten.Protected = true;
            this.tbSollKosten.ReadOnly = true;
            this.tbSollKosten.Size = new System.Drawing.Size(136, 21);
            this.tbSollKosten.TabIndex = 132;
            this.tbSollKosten.TabStop = false;
            this.tbSollKosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbSollKosten.Leave += new System.EventHandler(this.tbSollKosten_Leave);
            // 
            // fenvitoLabel37
            // 
            this.fenvitoLabel37.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fenvitoLabel37.AutoSize = true;
            this.fenvitoLabel37.Location = new System.Drawing.Point(695, 114);
            this.fenvitoLabel37.Name = "fenvitoLabel37";
            this.fenvitoLabel37.Size = new System.Drawing.Size(95, 15);
            this.fenvitoLabel37.TabIndex = 112;
            this.fenvitoLabel37.Text = "Iststunden netto";
            this.fenvitoLabel37.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucPlanStundenNettoAngebot
            // 
            this.ucPlanStundenNettoAngebot.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ucPlanStundenNettoAngebot.ComboboxProtected = true;
            this.ucPlanStundenNettoAngebot.EinheitenListe = null;
            this.ucPlanStundenNettoAngebot.Location = new System.Drawing.Point(816, 64);
            this.ucPlanStundenNettoAngebot.Name = "ucPlanStundenNettoAngebot";
            this.ucPlanStundenNettoAngebot.Protected = true;
            this.ucPlanStundenNettoAngebot.Size = new System.Drawing.Size(136, 24);
            this.ucPlanStundenNettoAngebot.TabIndex = 135;
            this.ucPlanStundenNettoAngebot.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucPlanStundenNettoAngebot.TextboxProtected = true;
            this.ucPlanStundenNettoAngebot.TextboxProtectedSperre = false;
            // 
            // fenvitoLabel36
            // 
            this.fenvitoLabel36.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fenvitoLabel36.AutoSize = true;
            this.fenvitoLabel36.Location = new System.Drawing.Point(695, 90);
            this.fenvitoLabel36.Name = "fenvitoLabel36";
            this.fenvitoLabel36.Size = new System.Drawing.Size(77, 15);
            this.fenvitoLabel36.TabIndex = 111;
            this.fenvitoLabel36.Text = "Planstunden";
            this.fenvitoLabel36.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel34
            // 
            this.fenvitoLabel34.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fenvitoLabel34.AutoSize = true;
            this.fenvitoLabel34.Location = new System.Drawing.Point(695, 18);
            this.fenvitoLabel34.Name = "fenvitoLabel34";
            this.fenvitoLabel34.Size = new System.Drawing.Size(65, 15);
            this.fenvitoLabel34.TabIndex = 109;
            this.fenvitoLabel34.Text = "Sollkosten";
            this.fenvitoLabel34.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel35
            // 
            this.fenvitoLabel35.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fenvitoLabel35.AutoSize = true;
            this.fenvitoLabel35.Location = new System.Drawing.Point(695, 66);
            this.fenvitoLabel35.Name = "fenvitoLabel35";
            this.fenvitoLabel35.Size = new System.Drawing.Size(89, 15);
            this.fenvitoLabel35.TabIndex = 110;
            this.fenvitoLabel35.Text = "Angebote netto";
            this.fenvitoLabel35.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel30
            // 
            this.fenvitoLabel30.AutoSize = true;
            this.fenvitoLabel30.Location = new System.Drawing.Point(352, 97);
            this.fenvitoLabel30.Name = "fenvitoLabel30";
            this.fenvitoLabel30.Size = new System.Drawing.Size(14, 15);
            this.fenvitoLabel30.TabIndex = 104;
            this.fenvitoLabel30.Text = "€";
            this.fenvitoLabel30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel32
            // 
            this.fenvitoLabel32.AutoSize = true;
            this.fenvitoLabel32.Location = new System.Drawing.Point(12, 97);
            this.fenvitoLabel32.Name = "fenvitoLabel32";
            this.fenvitoLabel32.Size = new System.Drawing.Size(186, 15);
            this.fenvitoLabel32.TabIndex = 103;
            this.fenvitoLabel32.Text = "Kosten Fremdleistungen anteilig";
            this.fenvitoLabel32.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbKostenFL
            // 
            this.dbKostenFL.BackColor = System.Drawing.Color.Beige;
            this.dbKostenFL.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dbKostenFL.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dbKostenFL.Location = new System.Drawing.Point(232, 96);
            this.dbKostenFL.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dbKostenFL.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dbKostenFL.Name = "dbKostenFL";
            this.dbKostenFL.Protected = true;
            this.dbKostenFL.ReadOnly = true;
            this.dbKostenFL.Size = new System.Drawing.Size(108, 21);
            this.dbKostenFL.TabIndex = 102;
            this.dbKostenFL.TabStop = false;
            this.dbKostenFL.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // fenvitoLabel28
            // 
            this.fenvitoLabel28.AutoSize = true;
            this.fenvitoLabel28.Location = new System.Drawing.Point(428, 121);
            this.fenvitoLabel28.Name = "fenvitoLabel28";
            this.fenvitoLabel28.Size = new System.Drawing.Size(61, 15);
            this.fenvitoLabel28.TabIndex = 100;
            this.fenvitoLabel28.Text = "Prognose";
            this.fenvitoLabel28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip.SetToolTip(this.fenvitoLabel28, "Iststunden von Monatsanfang bis jetzt + Sollstunden von jetzt bis Monatsende");
            // 
            // dbPrognose
            // 
            this.dbPrognose.BackColor = System.Drawing.Color.Beige;
            this.dbPrognose.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dbPrognose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dbPrognose.Location = new System.Drawing.Point(560, 120);
            this.dbPrognose.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dbPrognose.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.dbPrognose.Name = "dbPrognose";
            this.dbPrognose.Protected = true;
            this.dbPrognose.ReadOnly = true;
            this.dbPrognose.Size = new System.Drawing.Size(108, 21);
            this.dbPrognose.TabIndex = 124;
            this.dbPrognose.TabStop = false;
            this.dbPrognose.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // fenvitoLabel29
            // 
            this.fenvitoLabel29.AutoSize = true;
            this.fenvitoLabel29.Location = new System.Drawing.Point(428, 97);
            this.fenvitoLabel29.Name = "fenvitoLabel29";
            this.fenvitoLabel29.Size = new System.Drawing.Size(109, 15);
            this.fenvitoLabel29.TabIndex = 98;
            this.fenvitoLabel29.Text = "Iststunden bis jetzt";
            this.fenvitoLabel29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbIststunden
            // 
            this.dbIststunden.BackColor = System.Drawing.Color.Beige;
            this.dbIststunden.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dbIststunden.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dbIststunden.Location = new System.Drawing.Point(560, 96);
            this.dbIststunden.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dbIststunden.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dbIststunden.Name = "dbIststunden";
            this.dbIststunden.Protected = true;
            this.dbIststunden.ReadOnly = true;
            this.dbIststunden.Size = new System.Drawing.Size(108, 21);
            this.dbIststunden.TabIndex = 123;
            this.dbIststunden.TabStop = false;
            this.dbIststunden.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // fenvitoLabel31
            // 
            this.fenvitoLabel31.AutoSize = true;
            this.fenvitoLabel31.Location = new System.Drawing.Point(428, 73);
            this.fenvitoLabel31.Name = "fenvitoLabel31";
            this.fenvitoLabel31.Size = new System.Drawing.Size(77, 15);
            this.fenvitoLabel31.TabIndex = 95;
            this.fenvitoLabel31.Text = "Planstunden";
            this.fenvitoLabel31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbPlanstunden
            // 
            this.dbPlanstunden.BackColor = System.Drawing.Color.Beige;
            this.dbPlanstunden.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dbPlanstunden.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dbPlanstunden.Location = new System.Drawing.Point(560, 72);
            this.dbPlanstunden.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dbPlanstunden.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dbPlanstunden.Name = "dbPlanstunden";
            this.dbPlanstunden.Protected = true;
            this.dbPlanstunden.ReadOnly = true;
            this.dbPlanstunden.Size = new System.Drawing.Size(108, 21);
            this.dbPlanstunden.TabIndex = 122;
            this.dbPlanstunden.TabStop = false;
            this.dbPlanstunden.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // fenvitoLabel33
            // 
            this.fenvitoLabel33.AutoSize = true;
            this.fenvitoLabel33.Location = new System.Drawing.Point(428, 49);
            this.fenvitoLabel33.Name = "fenvitoLabel33";
            this.fenvitoLabel33.Size = new System.Drawing.Size(73, 15);
            this.fenvitoLabel33.TabIndex = 92;
            this.fenvitoLabel33.Text = "Sollstunden";
            this.fenvitoLabel33.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbSollstunden
            // 
            this.dbSollstunden.BackColor = System.Drawing.Color.Beige;
            this.dbSollstunden.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dbSollstunden.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dbSollstunden.Location = new System.Drawing.Point(560, 48);
            this.dbSollstunden.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dbSollstunden.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dbSollstunden.Name = "dbSollstunden";
            this.dbSollstunden.Protected = true;
            this.dbSollstunden.ReadOnly = true;
            this.dbSollstunden.Size = new System.Drawing.Size(108, 21);
            this.dbSollstunden.TabIndex = 121;
            this.dbSollstunden.TabStop = false;
            this.dbSollstunden.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // fenvitoLabel26
            // 
            this.fenvitoLabel26.AutoSize = true;
            this.fenvitoLabel26.Location = new System.Drawing.Point(352, 121);
            this.fenvitoLabel26.Name = "fenvitoLabel26";
            this.fenvitoLabel26.Size = new System.Drawing.Size(14, 15);
            this.fenvitoLabel26.TabIndex = 90;
            this.fenvitoLabel26.Text = "€";
            this.fenvitoLabel26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel27
            // 
            this.fenvitoLabel27.AutoSize = true;
            this.fenvitoLabel27.Location = new System.Drawing.Point(12, 121);
            this.fenvitoLabel27.Name = "fenvitoLabel27";
            this.fenvitoLabel27.Size = new System.Drawing.Size(209, 15);
            this.fenvitoLabel27.TabIndex = 89;
            this.fenvitoLabel27.Text = "Auftragswert - Sollkosten - Kosten FL";
            this.fenvitoLabel27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbGewinn
            // 
            this.dbGewinn.BackColor = System.Drawing.Color.Beige;
            this.dbGewinn.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dbGewinn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dbGewinn.Location = new System.Drawing.Point(232, 120);
            this.dbGewinn.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dbGewinn.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.dbGewinn.Name = "dbGewinn";
            this.dbGewinn.Protected = true;
            this.dbGewinn.ReadOnly = true;
            this.dbGewinn.Size = new System.Drawing.Size(108, 21);
            this.dbGewinn.TabIndex = 104;
            this.dbGewinn.TabStop = false;
            this.dbGewinn.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // fenvitoLabel24
            // 
            this.fenvitoLabel24.AutoSize = true;
            this.fenvitoLabel24.Location = new System.Drawing.Point(352, 73);
            this.fenvitoLabel24.Name = "fenvitoLabel24";
            this.fenvitoLabel24.Size = new System.Drawing.Size(14, 15);
            this.fenvitoLabel24.TabIndex = 87;
            this.fenvitoLabel24.Text = "€";
            this.fenvitoLabel24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel25
            // 
            this.fenvitoLabel25.AutoSize = true;
            this.fenvitoLabel25.Location = new System.Drawing.Point(12, 73);
            this.fenvitoLabel25.Name = "fenvitoLabel25";
            this.fenvitoLabel25.Size = new System.Drawing.Size(118, 15);
            this.fenvitoLabel25.TabIndex = 86;
            this.fenvitoLabel25.Text = "Auftragswert anteilig";
            this.fenvitoLabel25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbAuftragswert
            // 
            this.dbAuftragswert.BackColor = System.Drawing.Color.Beige;
            this.dbAuftragswert.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dbAuftragswert.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dbAuftragswert.Location = new System.Drawing.Point(232, 72);
            this.dbAuftragswert.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dbAuftragswert.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dbAuftragswert.Name = "dbAuftragswert";
            this.dbAuftragswert.Protected = true;
            this.dbAuftragswert.ReadOnly = true;
            this.dbAuftragswert.Size = new System.Drawing.Size(108, 21);
            this.dbAuftragswert.TabIndex = 85;
            this.dbAuftragswert.TabStop = false;
            this.dbAuftragswert.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // fenvitoLabel20
            // 
            this.fenvitoLabel20.AutoSize = true;
            this.fenvitoLabel20.Location = new System.Drawing.Point(352, 49);
            this.fenvitoLabel20.Name = "fenvitoLabel20";
            this.fenvitoLabel20.Size = new System.Drawing.Size(14, 15);
            this.fenvitoLabel20.TabIndex = 84;
            this.fenvitoLabel20.Text = "€";
            this.fenvitoLabel20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel19
            // 
            this.fenvitoLabel19.AutoSize = true;
            this.fenvitoLabel19.Location = new System.Drawing.Point(12, 49);
            this.fenvitoLabel19.Name = "fenvitoLabel19";
            this.fenvitoLabel19.Size = new System.Drawing.Size(65, 15);
            this.fenvitoLabel19.TabIndex = 83;
            this.fenvitoLabel19.Text = "Sollkosten";
            this.fenvitoLabel19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbSollkosten
            // 
            this.dbSollkosten.BackColor = System.Drawing.Color.Beige;
            this.dbSollkosten.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dbSollkosten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dbSollkosten.Location = new System.Drawing.Point(232, 48);
            this.dbSollkosten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dbSollkosten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dbSollkosten.Name = "dbSollkosten";
            this.dbSollkosten.Protected = true;
            this.dbSollkosten.ReadOnly = true;
            this.dbSollkosten.Size = new System.Drawing.Size(108, 21);
            this.dbSollkosten.TabIndex = 82;
            this.dbSollkosten.TabStop = false;
            this.dbSollkosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.dbSollkosten.Leave += new System.EventHandler(this.dbSollkosten_Leave);
            // 
            // buMonatZurück
            // 
            this.buMonatZurück.Image = ((System.Drawing.Image)(resources.GetObject("buMonatZurück.Image")));
            this.buMonatZurück.Location = new System.Drawing.Point(292, 16);
            this.buMonatZurück.Name = "buMonatZurück";
            this.buMonatZurück.Size = new System.Drawing.Size(24, 22);
            this.buMonatZurück.TabIndex = 80;
            this.toolTip.SetToolTip(this.buMonatZurück, "bewegt Ansicht auf dem Zeitstrahl nach links");
            this.buMonatZurück.Click += new System.EventHandler(this.buMonatZurück_Click);
            // 
            // buMonatVor
            // 
            this.buMonatVor.Image = ((System.Drawing.Image)(resources.GetObject("buMonatVor.Image")));
            this.buMonatVor.Location = new System.Drawing.Point(316, 16);
            this.buMonatVor.Name = "buMonatVor";
            this.buMonatVor.Size = new System.Drawing.Size(24, 22);
            this.buMonatVor.TabIndex = 81;
            this.toolTip.SetToolTip(this.buMonatVor, "bewegt Ansicht auf dem Zeitstrahl nach rechts");
            this.buMonatVor.Click += new System.EventHandler(this.buMonatVor_Click);
            // 
            // fenvitoLabel18
            // 
            this.fenvitoLabel18.AutoSize = true;
            this.fenvitoLabel18.Location = new System.Drawing.Point(12, 17);
            this.fenvitoLabel18.Name = "fenvitoLabel18";
            this.fenvitoLabel18.Size = new System.Drawing.Size(40, 15);
            this.fenvitoLabel18.TabIndex = 79;
            this.fenvitoLabel18.Text = "Monat";
            this.fenvitoLabel18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobMonat2
            // 
            this.cobMonat2.BackColor = System.Drawing.SystemColors.Window;
            this.cobMonat2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobMonat2.FormattingEnabled = true;
            this.cobMonat2.Location = new System.Drawing.Point(124, 16);
            this.cobMonat2.Name = "cobMonat2";
            this.cobMonat2.Size = new System.Drawing.Size(108, 23);
            this.cobMonat2.TabIndex = 51;
            this.cobMonat2.SelectedIndexChanged += new System.EventHandler(this.cobMonat2_SelectedIndexChanged);
            // 
            // tbJahr2
            // 
            this.tbJahr2.AcceptsReturn = true;
            this.tbJahr2.AcceptsTab = true;
            this.tbJahr2.BackColor = System.Drawing.SystemColors.Window;
            this.tbJahr2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJahr2.Location = new System.Drawing.Point(232, 16);
            this.tbJahr2.MaxLength = 11;
            this.tbJahr2.Name = "tbJahr2";
            this.tbJahr2.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbJahr2.Size = new System.Drawing.Size(60, 21);
            this.tbJahr2.TabForwardHandling = false;
            this.tbJahr2.TabIndex = 52;
            this.tbJahr2.Leave += new System.EventHandler(this.tbJahr2_Leave);
            // 
            // buAuswahlFinden
            // 
            this.buAuswahlFinden.Enabled = false;
            this.buAuswahlFinden.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buAuswahlFinden.Image = ((System.Drawing.Image)(resources.GetObject("buAuswahlFinden.Image")));
            this.buAuswahlFinden.Location = new System.Drawing.Point(153, 4);
            this.buAuswahlFinden.Name = "buAuswahlFinden";
            this.buAuswahlFinden.Size = new System.Drawing.Size(34, 32);
            this.buAuswahlFinden.TabIndex = 10;
            this.toolTip.SetToolTip(this.buAuswahlFinden, "zeigt ausgewählten Arbeitsgang in der grafischen Übersicht");
            this.buAuswahlFinden.Click += new System.EventHandler(this.buAuswahlFinden_Click);
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.buAuftragJetzt);
            this.panelMain.Controls.Add(this.buAuswahlFinden);
            this.panelMain.Controls.Add(this.buAnfang);
            this.panelMain.Controls.Add(this.buZurück);
            this.panelMain.Controls.Add(this.buEnde);
            this.panelMain.Controls.Add(this.buVor);
            this.panelMain.Controls.Add(this.panelZeichenbereich);
            this.panelMain.Controls.Add(this.splitterBottom);
            this.panelMain.Controls.Add(this.panelFooter);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 137);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(1003, 562);
            this.panelMain.TabIndex = 59;
            this.panelMain.Resize += new System.EventHandler(this.LeitstandEinzelfertigungFormular_Resize);
            // 
            // buAuftragJetzt
            // 
            this.buAuftragJetzt.Enabled = false;
            this.buAuftragJetzt.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buAuftragJetzt.Image = ((System.Drawing.Image)(resources.GetObject("buAuftragJetzt.Image")));
            this.buAuftragJetzt.Location = new System.Drawing.Point(190, 4);
            this.buAuftragJetzt.Name = "buAuftragJetzt";
            this.buAuftragJetzt.Size = new System.Drawing.Size(34, 32);
            this.buAuftragJetzt.TabIndex = 58;
            this.toolTip.SetToolTip(this.buAuftragJetzt, "zeigt, wo sich der Auftrag oder das Angebot momentan befindet");
            this.buAuftragJetzt.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buAuftragJetzt_MouseUp);
            // 
            // buAnfang
            // 
            this.buAnfang.Enabled = false;
            this.buAnfang.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buAnfang.Image = ((System.Drawing.Image)(resources.GetObject("buAnfang.Image")));
            this.buAnfang.Location = new System.Drawing.Point(5, 4);
            this.buAnfang.Name = "buAnfang";
            this.buAnfang.Size = new System.Drawing.Size(34, 32);
            this.buAnfang.TabIndex = 54;
            this.toolTip.SetToolTip(this.buAnfang, "springt bis zum Anfang des Zeitstrahls");
            this.buAnfang.Click += new System.EventHandler(this.buAnfang_Click);
            // 
            // buZurück
            // 
            this.buZurück.Enabled = false;
            this.buZurück.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buZurück.Image = ((System.Drawing.Image)(resources.GetObject("buZurück.Image")));
            this.buZurück.Location = new System.Drawing.Point(42, 4);
            this.buZurück.Name = "buZurück";
            this.buZurück.Size = new System.Drawing.Size(34, 32);
            this.buZurück.TabIndex = 55;
            this.toolTip.SetToolTip(this.buZurück, "bewegt Ansicht auf dem Zeitstrahl nach links");
            this.buZurück.Click += new System.EventHandler(this.buZurück_Click);
            // 
            // buEnde
            // 
            this.buEnde.Enabled = false;
            this.buEnde.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buEnde.Image = ((System.Drawing.Image)(resources.GetObject("buEnde.Image")));
            this.buEnde.Location = new System.Drawing.Point(116, 4);
            this.buEnde.Name = "buEnde";
            this.buEnde.Size = new System.Drawing.Size(34, 32);
            this.buEnde.TabIndex = 57;
            this.toolTip.SetToolTip(this.buEnde, "springt bis zum Ende des Zeitstrahls");
            this.buEnde.Click += new System.EventHandler(this.buEnde_Click);
            // 
            // buVor
            // 
            this.buVor.Enabled = false;
            this.buVor.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buVor.Image = ((System.Drawing.Image)(resources.GetObject("buVor.Image")));
            this.buVor.Location = new System.Drawing.Point(79, 4);
            this.buVor.Name = "buVor";
            this.buVor.Size = new System.Drawing.Size(34, 32);
            this.buVor.TabIndex = 56;
            this.toolTip.SetToolTip(this.buVor, "bewegt Ansicht auf dem Zeitstrahl nach rechts");
            this.buVor.Click += new System.EventHandler(this.buVor_Click);
            // 
            // panelZeichenbereich
            // 
            this.panelZeichenbereich.AllowDrop = true;
            this.panelZeichenbereich.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelZeichenbereich.Location = new System.Drawing.Point(0, 0);
            this.panelZeichenbereich.Name = "panelZeichenbereich";
            this.panelZeichenbereich.ParentWindowFocused = true;
            this.panelZeichenbereich.Size = new System.Drawing.Size(1003, 419);
            this.panelZeichenbereich.TabIndex = 49;
            // 
            // splitterBottom
            // 
            this.splitterBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitterBottom.Location = new System.Drawing.Point(0, 419);
            this.splitterBottom.MinExtra = 50;
            this.splitterBottom.MinSize = 5;
            this.splitterBottom.Name = "splitterBottom";
            this.splitterBottom.Size = new System.Drawing.Size(1003, 14);
            this.splitterBottom.TabIndex = 49;
            this.splitterBottom.TabStop = false;
            // 
            // panelAll
            // 
            this.panelAll.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelAll.Controls.Add(this.panelMain);
            this.panelAll.Controls.Add(this.splitterTop);
            this.panelAll.Controls.Add(this.gbTop);
            this.panelAll.Location = new System.Drawing.Point(0, 36);
            this.panelAll.Name = "panelAll";
            this.panelAll.Size = new System.Drawing.Size(1003, 699);
            this.panelAll.TabIndex = 60;
            this.panelAll.Resize += new System.EventHandler(this.panelAll_Resize);
            // 
            // splitterTop
            // 
            this.splitterTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitterTop.Location = new System.Drawing.Point(0, 123);
            this.splitterTop.MinExtra = 50;
            this.splitterTop.MinSize = 45;
            this.splitterTop.Name = "splitterTop";
            this.splitterTop.Size = new System.Drawing.Size(1003, 14);
            this.splitterTop.TabIndex = 53;
            this.splitterTop.TabStop = false;
            // 
            // timerAutoLoad
            // 
            this.timerAutoLoad.Interval = 10000;
            this.timerAutoLoad.Tick += new System.EventHandler(this.timerAutoLoad_Tick);
            // 
            // fenvitoButton2
            // 
            this.fenvitoButton2.Enabled = false;
            this.fenvitoButton2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.fenvitoButton2.Location = new System.Drawing.Point(190, 4);
            this.fenvitoButton2.Name = "fenvitoButton2";
            this.fenvitoButton2.Size = new System.Drawing.Size(34, 32);
            this.fenvitoButton2.TabIndex = 58;
            this.toolTip.SetToolTip(this.fenvitoButton2, "zeigt ausgewählten Arbeitsgang in der grafischen Übersicht");
            this.fenvitoButton2.Visible = false;
            // 
            // LeitstandEinzelfertigungFormular
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1003, 735);
            this.Controls.Add(this.panelAll);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(1010, 700);
            this.Name = "LeitstandEinzelfertigungFormular";
            this.Text = "Leitstand manuell";
            this.Move += new System.EventHandler(this.LeitstandEinzelfertigungFormular_Move);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.panelAll, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.panelVonBis.ResumeLayout(false);
            this.panelVonBis.PerformLayout();
            this.panelFooter.ResumeLayout(false);
            this.gbMeldungen.ResumeLayout(false);
            this.panelMeldungenScroll.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.gbTop.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabFilter.ResumeLayout(false);
            this.tabFilter.PerformLayout();
            this.tabZuordnungen.ResumeLayout(false);
            this.tabSuche.ResumeLayout(false);
            this.tabSuche.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabAuswertung.ResumeLayout(false);
            this.gbAuswertung.ResumeLayout(false);
            this.gbAuswertung.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.pnAuswertung.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panelMO.ResumeLayout(false);
            this.panelMO.PerformLayout();
            this.panelAG.ResumeLayout(false);
            this.panelAG.PerformLayout();
            this.panelBeleg.ResumeLayout(false);
            this.panelBeleg.PerformLayout();
            this.panelFA.ResumeLayout(false);
            this.panelFA.PerformLayout();
            this.tabStatus.ResumeLayout(false);
            this.gbStatus.ResumeLayout(false);
            this.gbStatus.PerformLayout();
            this.gbFA.ResumeLayout(false);
            this.gbMaschinen.ResumeLayout(false);
            this.gbMaschinen.PerformLayout();
            this.panelMain.ResumeLayout(false);
            this.panelAll.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
