namespace PPS.Planung.Technologien
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using WaWi;
    using WindowsControlLibrary;

    public partial class TechArbeitsgangAddDlg : FenvitoBaseDialog
    {
        /// <summary>
        /// Zurück and vor close with Yes and No; Schließen skips validation via CausesValidation
        /// false.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1 = new System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TechArbeitsgangAddDlg));
            this.gbAG = new System.Windows.Forms.GroupBox();
            this.fenvitoLabel5 = new WindowsControlLibrary.FenvitoLabel();
            this.cobDurchführungen = new WindowsControlLibrary.FenvitoComboBox();
            this.ucBenötigteMenge = new WindowsControlLibrary.EinheitenControl();
            this.tbMengeVar = new WindowsControlLibrary.DecimalTextBox();
            this.tbMengeFix = new WindowsControlLibrary.DecimalTextBox();
            this.ucBearbeitungsmenge = new WindowsControlLibrary.EinheitenControl();
            this.label4 = new WindowsControlLibrary.FenvitoLabel();
            this.rbOptional = new WindowsControlLibrary.FenvitoRadioButton();
            this.rbStandard = new WindowsControlLibrary.FenvitoRadioButton();
            this.cbFremd = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbKalkSperre = new WindowsControlLibrary.FenvitoCheckBox();
            this.lEinheit = new WindowsControlLibrary.FenvitoLabel();
            this.lMengeFix = new WindowsControlLibrary.FenvitoLabel();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.tbPosition = new WindowsControlLibrary.IntegerTextBox();
            this.lbBetriebsmittel = new WindowsControlLibrary.FenvitoLabel();
            this.ucTechnologiePosition = new PPS.TechnologiePositionPicker();
            this.cbEigen = new WindowsControlLibrary.FenvitoCheckBox();
            this.lMengeVar = new WindowsControlLibrary.FenvitoLabel();
            this.buOK = new System.Windows.Forms.Button();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.tabControl1 = new WindowsControlLibrary.FenvitoTabControl();
            this.tabUebersicht = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.rtbBemerkung = new WindowsControlLibrary.FenvitoRichTextBox();
            this.lBemerkung = new WindowsControlLibrary.FenvitoLabel();
            this.buLangtext = new WindowsControlLibrary.FenvitoButton();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.tbFixeKosten = new WindowsControlLibrary.DecimalTextBox();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.tabEigenleistung = new System.Windows.Forms.TabPage();
            this.tabControl2 = new WindowsControlLibrary.FenvitoTabControl();
            this.tabRessourcen = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.ucRessourcen = new PPS.Planung.Arbeitsgänge.RessourcenControl();
            this.tabMaterial = new System.Windows.Forms.TabPage();
            this.gbMaterial = new WindowsControlLibrary.FocusableGroupBox();
            this.lvMaterialZuordnung = new WindowsControlLibrary.EditableListView();
            this.chMatOptional = new System.Windows.Forms.ColumnHeader();
            this.chMatNr = new System.Windows.Forms.ColumnHeader();
            this.chMatBez = new System.Windows.Forms.ColumnHeader();
            this.chMatBez2 = new System.Windows.Forms.ColumnHeader();
            this.chMatMengeVar = new System.Windows.Forms.ColumnHeader();
            this.chMatMengeFix = new System.Windows.Forms.ColumnHeader();
            this.chMatKBS = new System.Windows.Forms.ColumnHeader();
            this.tabBaugruppen = new System.Windows.Forms.TabPage();
            this.fgBaugruppen = new WindowsControlLibrary.FocusableGroupBox();
            this.lvTechnologieZuordnung = new PPS.Planung.Technologien.EditableTechnologieTreeView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ucAusschuss = new PPS.Planung.Arbeitsgänge.AusschussControl();
            this.gbAGDaten = new System.Windows.Forms.GroupBox();
            this.ucDurchlaufZyklus = new PPS.Planung.Arbeitsgänge.ProduktionZeitEingabeControl();
            this.tabFremdleistung = new System.Windows.Forms.TabPage();
            this.tabFL = new WindowsControlLibrary.FenvitoTabControl();
            this.tabPreise = new System.Windows.Forms.TabPage();
            this.ucFremdleistungArtikelAnbieterliste = new ArtikelModul.Rabatte.FremdleistungsArtikelStaffelpreiseControl();
            this.tabAnfragen = new System.Windows.Forms.TabPage();
            this.lvPreisanfragen = new WindowsControlLibrary.FenvitoListView();
            this.chBelegnummer = new System.Windows.Forms.ColumnHeader();
            this.chLieferant = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.chEinzelpreis = new System.Windows.Forms.ColumnHeader();
            this.chRabatt = new System.Windows.Forms.ColumnHeader();
            this.chGesamtpreis = new System.Windows.Forms.ColumnHeader();
            this.chLiefertermin = new System.Windows.Forms.ColumnHeader();
            this.chZahlungsbedingungen = new System.Windows.Forms.ColumnHeader();
            this.chBez = new System.Windows.Forms.ColumnHeader();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.gbBeistellung = new System.Windows.Forms.GroupBox();
            this.cbBerücksichtigen = new WindowsControlLibrary.FenvitoCheckBox();
            this.laWert = new WindowsControlLibrary.FenvitoLabel();
            this.lvBeistellungen = new PPS.Planung.Arbeitsgänge.BeistellListView();
            this.fenvitoLabel4 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel3 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel2 = new WindowsControlLibrary.FenvitoLabel();
            this.dateDatum = new WindowsControlLibrary.FenvitoDatePicker();
            this.tbVersion = new WindowsControlLibrary.FenvitoTextBox();
            this.tbZeichnungsnummer = new WindowsControlLibrary.FenvitoTextBox();
            this.tbArtikelBezeichnung2 = new WindowsControlLibrary.FenvitoTextBox();
            this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
            this.buPreisanfrage = new WindowsControlLibrary.FenvitoButton();
            this.label8 = new WindowsControlLibrary.FenvitoLabel();
            this.rtbArtikelBemerkung = new WindowsControlLibrary.FenvitoRichTextBox();
            this.tbArtikelBezeichnung = new WindowsControlLibrary.FenvitoTextBox();
            this.label7 = new WindowsControlLibrary.FenvitoLabel();
            this.ucArtikel = new ArtikelModul.ArtikelPicker();
            this.label6 = new WindowsControlLibrary.FenvitoLabel();
            this.tabBedingung = new System.Windows.Forms.TabPage();
            this.gbDef = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.buAdd = new WindowsControlLibrary.FenvitoButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.buRemove = new WindowsControlLibrary.FenvitoButton();
            this.lvPosition = new WindowsControlLibrary.FenvitoListView();
            this.chPosNr = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.lvBedingungen = new WindowsControlLibrary.FenvitoListView();
            this.chPosNrB = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnungB = new System.Windows.Forms.ColumnHeader();
            this.chBedingungB = new System.Windows.Forms.ColumnHeader();
            this.chÜbergabemenge = new System.Windows.Forms.ColumnHeader();
            this.chMaxTransport = new System.Windows.Forms.ColumnHeader();
            this.gbMoeglichkeiten = new System.Windows.Forms.GroupBox();
            this.ucMaxTransport = new WindowsControlLibrary.EinheitenControl();
            this.ucÜbergabemenge = new WindowsControlLibrary.EinheitenControl();
            this.laMaxTransport = new WindowsControlLibrary.FenvitoLabel();
            this.laÜbergabemenge = new WindowsControlLibrary.FenvitoLabel();
            this.tbProz = new WindowsControlLibrary.DecimalTextBox();
            this.rbProz = new WindowsControlLibrary.FenvitoRadioButton();
            this.rbGleich = new WindowsControlLibrary.FenvitoRadioButton();
            this.ilCheckbox = new System.Windows.Forms.ImageList(this.components);
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.buZurück = new System.Windows.Forms.Button();
            this.buVor = new System.Windows.Forms.Button();
            this.gbAG.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabUebersicht.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.tabEigenleistung.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.tabRessourcen.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.tabMaterial.SuspendLayout();
            this.gbMaterial.SuspendLayout();
            this.tabBaugruppen.SuspendLayout();
            this.fgBaugruppen.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gbAGDaten.SuspendLayout();
            this.tabFremdleistung.SuspendLayout();
            this.tabFL.SuspendLayout();
            this.tabPreise.SuspendLayout();
            this.tabAnfragen.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.gbBeistellung.SuspendLayout();
            this.tabBedingung.SuspendLayout();
            this.gbDef.SuspendLayout();
            this.gbMoeglichkeiten.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // gbAG
            // 
            this.gbAG.Controls.Add(this.fenvitoLabel5);
            this.gbAG.Controls.Add(this.cobDurchführungen);
            this.gbAG.Controls.Add(this.ucBenötigteMenge);
            this.gbAG.Controls.Add(this.tbMengeVar);
            this.gbAG.Controls.Add(this.tbMengeFix);
            this.gbAG.Controls.Add(this.ucBearbeitungsmenge);
            this.gbAG.Controls.Add(this.label4);
            this.gbAG.Controls.Add(this.rbOptional);
            this.gbAG.Controls.Add(this.rbStandard);
            this.gbAG.Controls.Add(this.cbFremd);
            this.gbAG.Controls.Add(this.cbKalkSperre);
            this.gbAG.Controls.Add(this.lEinheit);
            this.gbAG.Controls.Add(this.lMengeFix);
            this.gbAG.Controls.Add(this.label2);
            this.gbAG.Controls.Add(this.tbPosition);
            this.gbAG.Controls.Add(this.lbBetriebsmittel);
            this.gbAG.Controls.Add(this.ucTechnologiePosition);
            this.gbAG.Controls.Add(this.cbEigen);
            this.gbAG.Controls.Add(this.lMengeVar);
            this.gbAG.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbAG.Location = new System.Drawing.Point(0, 0);
            this.gbAG.Name = "gbAG";
            this.gbAG.Size = new System.Drawing.Size(600, 160);
            this.gbAG.TabIndex = 0;
            this.gbAG.TabStop = false;
            this.gbAG.Text = "Position";
            // 
            // fenvitoLabel5
            // 
            this.fenvitoLabel5.Location = new System.Drawing.Point(328, 125);
            this.fenvitoLabel5.Name = "fenvitoLabel5";
            this.fenvitoLabel5.Size = new System.Drawing.Size(106, 24);
            this.fenvitoLabel5.TabIndex = 22;
            this.fenvitoLabel5.Text = "Art";
            this.fenvitoLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip.SetToolTip(this.fenvitoLabel5, "gibt an, ob die Durchführungen des Arbeitsganges von der Ausbringmenge anhängen");
            // 
            // cobDurchführungen
            // 
            this.cobDurchführungen.FormattingEnabled = true;
            this.cobDurchführungen.Location = new System.Drawing.Point(440, 125);
            this.cobDurchführungen.Name = "cobDurchführungen";
            this.cobDurchführungen.Size = new System.Drawing.Size(152, 23);
            this.cobDurchführungen.TabIndex = 21;
            this.toolTip.SetToolTip(this.cobDurchführungen, "gibt an, ob die Durchführungen des Arbeitsganges von der Ausbringmenge anhängen");
            this.cobDurchführungen.SelectedIndexChanged += new System.EventHandler(this.cobDurchführungen_SelectedIndexChanged);
            // 
            // ucBenötigteMenge
            // 
            this.ucBenötigteMenge.ComboboxProtected = false;
            this.ucBenötigteMenge.EinheitenListe = null;
            this.ucBenötigteMenge.Location = new System.Drawing.Point(133, 71);
            this.ucBenötigteMenge.Name = "ucBenötigteMenge";
            this.ucBenötigteMenge.Protected = false;
            this.ucBenötigteMenge.Size = new System.Drawing.Size(152, 24);
            this.ucBenötigteMenge.TabIndex = 4;
            this.ucBenötigteMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucBenötigteMenge.TextboxProtected = false;
            this.ucBenötigteMenge.TextboxProtectedSperre = false;
            this.ucBenötigteMenge.ContentChanged += new System.EventHandler(this.ucBenötigteMenge_ContentChanged);
            // 
            // tbMengeVar
            // 
            this.tbMengeVar.BackColor = System.Drawing.SystemColors.Window;
            this.tbMengeVar.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMengeVar.Format = "n0";
            this.tbMengeVar.Location = new System.Drawing.Point(133, 44);
            this.tbMengeVar.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbMengeVar.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbMengeVar.Name = "tbMengeVar";
            this.tbMengeVar.Size = new System.Drawing.Size(72, 21);
            this.tbMengeVar.TabIndex = 2;
            this.toolTip.SetToolTip(this.tbMengeVar, "Die Anzahl der Durchführung des Arbeitsganges.");
            this.tbMengeVar.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.tbMengeVar.TextChanged += new System.EventHandler(this.tbMengeVar_TextChanged);
            // 
            // tbMengeFix
            // 
            this.tbMengeFix.BackColor = System.Drawing.SystemColors.Window;
            this.tbMengeFix.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMengeFix.Format = "n0";
            this.tbMengeFix.Location = new System.Drawing.Point(440, 45);
            this.tbMengeFix.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbMengeFix.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbMengeFix.Name = "tbMengeFix";
            this.tbMengeFix.Size = new System.Drawing.Size(72, 21);
            this.tbMengeFix.TabIndex = 3;
            this.toolTip.SetToolTip(this.tbMengeFix, "Die feste Anzahl an Dürchführungen des Arbeitsganges.");
            this.tbMengeFix.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbMengeFix.TextChanged += new System.EventHandler(this.tbMengeFix_TextChanged);
            // 
            // ucBearbeitungsmenge
            // 
            this.ucBearbeitungsmenge.ComboboxProtected = false;
            this.ucBearbeitungsmenge.EinheitenListe = null;
            this.ucBearbeitungsmenge.Location = new System.Drawing.Point(440, 71);
            this.ucBearbeitungsmenge.Name = "ucBearbeitungsmenge";
            this.ucBearbeitungsmenge.Protected = false;
            this.ucBearbeitungsmenge.Size = new System.Drawing.Size(152, 24);
            this.ucBearbeitungsmenge.TabIndex = 5;
            this.ucBearbeitungsmenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucBearbeitungsmenge.TextboxProtected = false;
            this.ucBearbeitungsmenge.TextboxProtectedSperre = false;
            this.toolTip.SetToolTip(this.ucBearbeitungsmenge, "Die Ausbringmenge des Arbeitsganges bezogen auf eine Durchführung des Arbeitsgange" +
                    "s.");
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(288, 71);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(146, 24);
            this.label4.TabIndex = 4;
            this.label4.Text = "Ausbringmenge";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip.SetToolTip(this.label4, "Ausbringgröße des Arbeitsganges");
            // 
            // rbOptional
            // 
            this.rbOptional.AutoSize = true;
            this.rbOptional.Location = new System.Drawing.Point(254, 128);
            this.rbOptional.Name = "rbOptional";
            this.rbOptional.Size = new System.Drawing.Size(71, 19);
            this.rbOptional.TabIndex = 10;
            this.rbOptional.Text = "Optional";
            this.toolTip.SetToolTip(this.rbOptional, "Arbeitsgang ist in Fertigungsaufträgen optional");
            // 
            // rbStandard
            // 
            this.rbStandard.AutoSize = true;
            this.rbStandard.Location = new System.Drawing.Point(133, 128);
            this.rbStandard.Name = "rbStandard";
            this.rbStandard.Size = new System.Drawing.Size(75, 19);
            this.rbStandard.TabIndex = 9;
            this.rbStandard.Text = "Standard";
            this.toolTip.SetToolTip(this.rbStandard, "Arbeitsgang wird immer in Fertigungsaufträge übernommen");
            // 
            // cbFremd
            // 
            this.cbFremd.AutoSize = true;
            this.cbFremd.Location = new System.Drawing.Point(254, 101);
            this.cbFremd.Name = "cbFremd";
            this.cbFremd.Size = new System.Drawing.Size(110, 19);
            this.cbFremd.TabIndex = 7;
            this.cbFremd.Text = "Fremdfertigung";
            this.toolTip.SetToolTip(this.cbFremd, "Arbeitsgang kann in Fremdleistung ausgeführt werden");
            this.cbFremd.CheckedChanged += new System.EventHandler(this.cbFremd_CheckedChanged);
            // 
            // cbKalkSperre
            // 
            this.cbKalkSperre.AutoSize = true;
            this.cbKalkSperre.Location = new System.Drawing.Point(440, 101);
            this.cbKalkSperre.Name = "cbKalkSperre";
            this.cbKalkSperre.Size = new System.Drawing.Size(130, 19);
            this.cbKalkSperre.TabIndex = 8;
            this.cbKalkSperre.Text = "Kalkulationssperre";
            this.toolTip.SetToolTip(this.cbKalkSperre, "Arbeitsgang in Kalkulation ignorieren");
            // 
            // lEinheit
            // 
            this.lEinheit.Location = new System.Drawing.Point(8, 71);
            this.lEinheit.Name = "lEinheit";
            this.lEinheit.Size = new System.Drawing.Size(104, 24);
            this.lEinheit.TabIndex = 10;
            this.lEinheit.Text = "Benötigte Menge";
            this.lEinheit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lMengeFix
            // 
            this.lMengeFix.Location = new System.Drawing.Point(208, 43);
            this.lMengeFix.Name = "lMengeFix";
            this.lMengeFix.Size = new System.Drawing.Size(226, 24);
            this.lMengeFix.TabIndex = 13;
            this.lMengeFix.Text = "Anzahl Durchf. fix";
            this.lMengeFix.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip.SetToolTip(this.lMengeFix, "Anzahl der fixen, von der Ausbringmenge unabhängigen, Durchführungen des Arbeitsg" +
                    "anges");
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(119, 24);
            this.label2.TabIndex = 14;
            this.label2.Text = "Positionsnummer";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip.SetToolTip(this.label2, "Positionsnummer des Arbeitsganges in Technologie, bzw. Fertigungsauftrag");
            // 
            // tbPosition
            // 
            this.tbPosition.BackColor = System.Drawing.Color.Beige;
            this.tbPosition.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbPosition.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbPosition.Location = new System.Drawing.Point(133, 17);
            this.tbPosition.MaxLength = 11;
            this.tbPosition.Name = "tbPosition";
            this.tbPosition.Protected = true;
            this.tbPosition.ReadOnly = true;
            this.tbPosition.Size = new System.Drawing.Size(72, 21);
            this.tbPosition.TabIndex = 0;
            this.tbPosition.TabStop = false;
            // 
            // lbBetriebsmittel
            // 
            this.lbBetriebsmittel.Location = new System.Drawing.Point(208, 16);
            this.lbBetriebsmittel.Name = "lbBetriebsmittel";
            this.lbBetriebsmittel.Size = new System.Drawing.Size(85, 24);
            this.lbBetriebsmittel.TabIndex = 16;
            this.lbBetriebsmittel.Text = "Arbeitsgang";
            this.lbBetriebsmittel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip.SetToolTip(this.lbBetriebsmittel, "Nummer und Bezeichnung des Arbeitsganges");
            // 
            // ucTechnologiePosition
            // 
            this.ucTechnologiePosition.Location = new System.Drawing.Point(299, 16);
            this.ucTechnologiePosition.Name = "ucTechnologiePosition";
            this.ucTechnologiePosition.Size = new System.Drawing.Size(293, 22);
            this.ucTechnologiePosition.TabIndex = 1;
            this.ucTechnologiePosition.TechnologiePosition = null;
            this.ucTechnologiePosition.Validating += new System.ComponentModel.CancelEventHandler(this.ucTechnologiePosition_Validating);
            // 
            // cbEigen
            // 
            this.cbEigen.AutoSize = true;
            this.cbEigen.Location = new System.Drawing.Point(133, 101);
            this.cbEigen.Name = "cbEigen";
            this.cbEigen.Size = new System.Drawing.Size(106, 19);
            this.cbEigen.TabIndex = 6;
            this.cbEigen.Text = "Eigenfertigung";
            this.toolTip.SetToolTip(this.cbEigen, "Arbeitsgang kann in Eigenleistung ausgeführt werden");
            this.cbEigen.CheckedChanged += new System.EventHandler(this.cbFremd_CheckedChanged);
            // 
            // lMengeVar
            // 
            this.lMengeVar.Location = new System.Drawing.Point(8, 42);
            this.lMengeVar.Name = "lMengeVar";
            this.lMengeVar.Size = new System.Drawing.Size(127, 26);
            this.lMengeVar.TabIndex = 18;
            this.lMengeVar.Text = "Anz. Durchführungen";
            this.lMengeVar.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip.SetToolTip(this.lMengeVar, "Anzahl der Variablen, von der Ausbringmenge abhängigen, Durchführungen des Arbeit" +
                    "sganges");
            // 
            // buOK
            // 
            this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOK.Location = new System.Drawing.Point(440, 648);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(75, 23);
            this.buOK.TabIndex = 9;
            this.buOK.Text = "Hinzufügen";
            this.buOK.Click += new System.EventHandler(this.buOK_Click);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buAbbrechen.CausesValidation = false;
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(528, 648);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(75, 23);
            this.buAbbrechen.TabIndex = 10;
            this.buAbbrechen.Text = "Schließen";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.ControlGuid = new System.Guid("f1afb177-fa89-4fa5-9ef2-d44ee599d443");
            this.tabControl1.Controls.Add(this.tabUebersicht);
            this.tabControl1.Controls.Add(this.tabEigenleistung);
            this.tabControl1.Controls.Add(this.tabFremdleistung);
            this.tabControl1.Controls.Add(this.tabBedingung);
            this.tabControl1.Customizable = true;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(608, 640);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabUebersicht
            // 
            this.tabUebersicht.Controls.Add(this.groupBox4);
            this.tabUebersicht.Controls.Add(this.groupBox8);
            this.tabUebersicht.Controls.Add(this.gbAG);
            this.tabUebersicht.Location = new System.Drawing.Point(4, 24);
            this.tabUebersicht.Name = "tabUebersicht";
            this.tabUebersicht.Size = new System.Drawing.Size(600, 612);
            this.tabUebersicht.TabIndex = 0;
            this.tabUebersicht.Text = "Übersicht";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.rtbBemerkung);
            this.groupBox4.Controls.Add(this.lBemerkung);
            this.groupBox4.Controls.Add(this.buLangtext);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox4.Location = new System.Drawing.Point(0, 208);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(600, 404);
            this.groupBox4.TabIndex = 10;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Text";
            // 
            // rtbBemerkung
            // 
            this.rtbBemerkung.AcceptsTab = true;
            this.rtbBemerkung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.rtbBemerkung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rtbBemerkung.HideSelection = false;
            this.rtbBemerkung.Location = new System.Drawing.Point(133, 16);
            this.rtbBemerkung.Name = "rtbBemerkung";
            this.rtbBemerkung.Protected = false;
            this.rtbBemerkung.Size = new System.Drawing.Size(459, 380);
            this.rtbBemerkung.TabIndex = 12;
            this.rtbBemerkung.TabStop = false;
            this.rtbBemerkung.Text = "";
            // 
            // lBemerkung
            // 
            this.lBemerkung.AutoSize = true;
            this.lBemerkung.Location = new System.Drawing.Point(8, 16);
            this.lBemerkung.Name = "lBemerkung";
            this.lBemerkung.Size = new System.Drawing.Size(49, 15);
            this.lBemerkung.TabIndex = 12;
            this.lBemerkung.Text = "Kurztext";
            this.lBemerkung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buLangtext
            // 
            this.buLangtext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buLangtext.Location = new System.Drawing.Point(8, 364);
            this.buLangtext.Name = "buLangtext";
            this.buLangtext.Size = new System.Drawing.Size(64, 32);
            this.buLangtext.TabIndex = 13;
            this.buLangtext.Text = "Langtext";
            this.buLangtext.Click += new System.EventHandler(this.buLangtext_Click);
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.label3);
            this.groupBox8.Controls.Add(this.tbFixeKosten);
            this.groupBox8.Controls.Add(this.label1);
            this.groupBox8.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox8.Location = new System.Drawing.Point(0, 160);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(600, 48);
            this.groupBox8.TabIndex = 9;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Faktura";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label3.Location = new System.Drawing.Point(261, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(248, 24);
            this.label3.TabIndex = 23;
            this.label3.Text = "€ pro Durchführung des Arbeitsganges";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbFixeKosten
            // 
            this.tbFixeKosten.Location = new System.Drawing.Point(133, 16);
            this.tbFixeKosten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbFixeKosten.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbFixeKosten.Name = "tbFixeKosten";
            this.tbFixeKosten.Size = new System.Drawing.Size(120, 21);
            this.tbFixeKosten.TabIndex = 11;
            this.tbFixeKosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 24);
            this.label1.TabIndex = 22;
            this.label1.Text = "Fixe Kosten";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabEigenleistung
            // 
            this.tabEigenleistung.Controls.Add(this.tabControl2);
            this.tabEigenleistung.Controls.Add(this.groupBox1);
            this.tabEigenleistung.Controls.Add(this.gbAGDaten);
            this.tabEigenleistung.Location = new System.Drawing.Point(4, 24);
            this.tabEigenleistung.Name = "tabEigenleistung";
            this.tabEigenleistung.Size = new System.Drawing.Size(600, 612);
            this.tabEigenleistung.TabIndex = 1;
            this.tabEigenleistung.Text = "Eigenleistung";
            // 
            // tabControl2
            // 
            this.tabControl2.ControlGuid = new System.Guid("3f7268c5-204b-437b-b912-2db6bc36ac3b");
            this.tabControl2.Controls.Add(this.tabRessourcen);
            this.tabControl2.Controls.Add(this.tabMaterial);
            this.tabControl2.Controls.Add(this.tabBaugruppen);
            this.tabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tabControl2.ItemSize = new System.Drawing.Size(80, 20);
            this.tabControl2.Location = new System.Drawing.Point(0, 312);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(600, 300);
            this.tabControl2.TabIndex = 5;
            // 
            // tabRessourcen
            // 
            this.tabRessourcen.Controls.Add(this.groupBox5);
            this.tabRessourcen.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tabRessourcen.Location = new System.Drawing.Point(4, 24);
            this.tabRessourcen.Name = "tabRessourcen";
            this.tabRessourcen.Size = new System.Drawing.Size(592, 272);
            this.tabRessourcen.TabIndex = 0;
            this.tabRessourcen.Text = "Ressourcen";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.ucRessourcen);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox5.Location = new System.Drawing.Point(0, 0);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(592, 272);
            this.groupBox5.TabIndex = 0;
            this.groupBox5.TabStop = false;
            // 
            // ucRessourcen
            // 
            this.ucRessourcen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucRessourcen.Location = new System.Drawing.Point(3, 17);
            this.ucRessourcen.Name = "ucRessourcen";
            this.ucRessourcen.Size = new System.Drawing.Size(586, 252);
            this.ucRessourcen.TabIndex = 12;
            // 
            // tabMaterial
            // 
            this.tabMaterial.Controls.Add(this.gbMaterial);
            this.tabMaterial.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tabMaterial.Location = new System.Drawing.Point(4, 24);
            this.tabMaterial.Name = "tabMaterial";
            this.tabMaterial.Size = new System.Drawing.Size(592, 272);
            this.tabMaterial.TabIndex = 1;
            this.tabMaterial.Text = "Materialien";
            // 
            // gbMaterial
            // 
            this.gbMaterial.Controls.Add(this.lvMaterialZuordnung);
            this.gbMaterial.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMaterial.ForeColor = System.Drawing.Color.Black;
            this.gbMaterial.Location = new System.Drawing.Point(0, 0);
            this.gbMaterial.Name = "gbMaterial";
            this.gbMaterial.Size = new System.Drawing.Size(592, 272);
            this.gbMaterial.TabIndex = 0;
            this.gbMaterial.TabStop = false;
            // 
            // lvMaterialZuordnung
            // 
            this.lvMaterialZuordnung.AllowColumnReorder = true;
            this.lvMaterialZuordnung.BackColor = System.Drawing.SystemColors.Window;
            this.lvMaterialZuordnung.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chMatOptional,
            this.chMatNr,
            this.chMatBez,
            this.chMatBez2,
            this.chMatMengeVar,
            this.chMatMengeFix,
            this.chMatKBS});
            this.lvMaterialZuordnung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvMaterialZuordnung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvMaterialZuordnung.FullRowSelect = true;
            this.lvMaterialZuordnung.GridLines = true;
            this.lvMaterialZuordnung.HideSelection = false;
            this.lvMaterialZuordnung.ItemActivateAktion = WindowsControlLibrary.ItemActivateAktion.Bearbeiten;
            this.lvMaterialZuordnung.Location = new System.Drawing.Point(3, 17);
            this.lvMaterialZuordnung.MultiSelect = true;
            this.lvMaterialZuordnung.Name = "lvMaterialZuordnung";
            this.lvMaterialZuordnung.Protected = false;
            this.lvMaterialZuordnung.Size = new System.Drawing.Size(586, 252);
            this.lvMaterialZuordnung.TabIndex = 13;
            this.lvMaterialZuordnung.UseCompatibleStateImageBehavior = false;
            this.lvMaterialZuordnung.View = System.Windows.Forms.View.Details;
            this.lvMaterialZuordnung.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvMaterialZuordnung_ItemHinzufügen);
            this.lvMaterialZuordnung.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvMaterialZuordnung_MouseUp);
            this.lvMaterialZuordnung.ItemLöschen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvMaterialZuordnung_ItemLöschen);
            this.lvMaterialZuordnung.ItemBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.lvMaterialZuordnung_ItemBearbeiten);
            // 
            // chMatOptional
            // 
            this.chMatOptional.Text = "optional";
            this.chMatOptional.Width = 73;
            // 
            // chMatNr
            // 
            this.chMatNr.Text = "Materialnummer";
            this.chMatNr.Width = 118;
            // 
            // chMatBez
            // 
            this.chMatBez.Text = "Bezeichnung";
            this.chMatBez.Width = 150;
            // 
            // chMatBez2
            // 
            this.chMatBez2.Text = "Bezeichnung 2";
            this.chMatBez2.Width = 150;
            // 
            // chMatMengeVar
            // 
            this.chMatMengeVar.Text = "variable Menge";
            this.chMatMengeVar.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMatMengeVar.Width = 125;
            // 
            // chMatMengeFix
            // 
            this.chMatMengeFix.Text = "fixe Menge";
            this.chMatMengeFix.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMatMengeFix.Width = 142;
            // 
            // chMatKBS
            // 
            this.chMatKBS.Text = "Kundenbeistellung";
            this.chMatKBS.Width = 120;
            // 
            // tabBaugruppen
            // 
            this.tabBaugruppen.Controls.Add(this.fgBaugruppen);
            this.tabBaugruppen.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tabBaugruppen.Location = new System.Drawing.Point(4, 24);
            this.tabBaugruppen.Name = "tabBaugruppen";
            this.tabBaugruppen.Size = new System.Drawing.Size(592, 272);
            this.tabBaugruppen.TabIndex = 2;
            this.tabBaugruppen.Text = "Baugruppen";
            // 
            // fgBaugruppen
            // 
            this.fgBaugruppen.Controls.Add(this.lvTechnologieZuordnung);
            this.fgBaugruppen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fgBaugruppen.ForeColor = System.Drawing.Color.Black;
            this.fgBaugruppen.Location = new System.Drawing.Point(0, 0);
            this.fgBaugruppen.Name = "fgBaugruppen";
            this.fgBaugruppen.Size = new System.Drawing.Size(592, 272);
            this.fgBaugruppen.TabIndex = 2;
            this.fgBaugruppen.TabStop = false;
            // 
            // lvTechnologieZuordnung
            // 
            this.lvTechnologieZuordnung.AllowColumnReorder = true;
            this.lvTechnologieZuordnung.BackColor = System.Drawing.SystemColors.Window;
            this.lvTechnologieZuordnung.CollapseOnDblClick = false;
            this.lvTechnologieZuordnung.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader11,
            this.columnHeader12});
            treeListViewItemCollectionComparer1.Column = 0;
            treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.lvTechnologieZuordnung.Comparer = treeListViewItemCollectionComparer1;
            this.lvTechnologieZuordnung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvTechnologieZuordnung.DruckenErmöglichen = false;
            this.lvTechnologieZuordnung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvTechnologieZuordnung.GridLines = true;
            this.lvTechnologieZuordnung.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvTechnologieZuordnung.HideSelection = false;
            this.lvTechnologieZuordnung.IsSortable = false;
            this.lvTechnologieZuordnung.Location = new System.Drawing.Point(3, 17);
            this.lvTechnologieZuordnung.MultiSelect = true;
            this.lvTechnologieZuordnung.Name = "lvTechnologieZuordnung";
            this.lvTechnologieZuordnung.NeuItemActivated = true;
            this.lvTechnologieZuordnung.Protected = false;
            this.lvTechnologieZuordnung.Size = new System.Drawing.Size(586, 252);
            this.lvTechnologieZuordnung.SucheErmöglichen = false;
            this.lvTechnologieZuordnung.TabIndex = 14;
            this.lvTechnologieZuordnung.UseCompatibleStateImageBehavior = false;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "";
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Typ";
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Position";
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Nummer";
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Bezeichnung";
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "variable Menge";
            this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "fixe Menge";
            this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "TA";
            this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "TS Lohn";
            this.columnHeader9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "TS Maschine";
            this.columnHeader10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Wartezeit";
            this.columnHeader11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Übergangszeit";
            this.columnHeader12.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ucAusschuss);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(0, 264);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(600, 48);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Ausschuss";
            // 
            // ucAusschuss
            // 
            this.ucAusschuss.Location = new System.Drawing.Point(8, 16);
            this.ucAusschuss.Name = "ucAusschuss";
            this.ucAusschuss.Protected = false;
            this.ucAusschuss.Size = new System.Drawing.Size(584, 24);
            this.ucAusschuss.TabIndex = 11;
            // 
            // gbAGDaten
            // 
            this.gbAGDaten.Controls.Add(this.ucDurchlaufZyklus);
            this.gbAGDaten.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbAGDaten.Location = new System.Drawing.Point(0, 0);
            this.gbAGDaten.Name = "gbAGDaten";
            this.gbAGDaten.Size = new System.Drawing.Size(600, 264);
            this.gbAGDaten.TabIndex = 3;
            this.gbAGDaten.TabStop = false;
            this.gbAGDaten.Text = "Durchlaufzeiten";
            // 
            // ucDurchlaufZyklus
            // 
            this.ucDurchlaufZyklus.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucDurchlaufZyklus.Location = new System.Drawing.Point(8, 16);
            this.ucDurchlaufZyklus.Name = "ucDurchlaufZyklus";
            this.ucDurchlaufZyklus.Size = new System.Drawing.Size(584, 240);
            this.ucDurchlaufZyklus.TabIndex = 10;
            // 
            // tabFremdleistung
            // 
            this.tabFremdleistung.Controls.Add(this.tabFL);
            this.tabFremdleistung.Controls.Add(this.groupBox6);
            this.tabFremdleistung.Location = new System.Drawing.Point(4, 24);
            this.tabFremdleistung.Name = "tabFremdleistung";
            this.tabFremdleistung.Size = new System.Drawing.Size(600, 612);
            this.tabFremdleistung.TabIndex = 2;
            this.tabFremdleistung.Text = "Fremdleistung";
            // 
            // tabFL
            // 
            this.tabFL.ControlGuid = new System.Guid("1b8e1796-1e14-49d1-9e2d-012338b7eb74");
            this.tabFL.Controls.Add(this.tabPreise);
            this.tabFL.Controls.Add(this.tabAnfragen);
            this.tabFL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabFL.Location = new System.Drawing.Point(0, 388);
            this.tabFL.Name = "tabFL";
            this.tabFL.SelectedIndex = 0;
            this.tabFL.Size = new System.Drawing.Size(600, 224);
            this.tabFL.TabIndex = 1;
            this.tabFL.SelectedIndexChanged += new System.EventHandler(this.tabFL_SelectedIndexChanged);
            // 
            // tabPreise
            // 
            this.tabPreise.Controls.Add(this.ucFremdleistungArtikelAnbieterliste);
            this.tabPreise.Location = new System.Drawing.Point(4, 24);
            this.tabPreise.Name = "tabPreise";
            this.tabPreise.Padding = new System.Windows.Forms.Padding(3);
            this.tabPreise.Size = new System.Drawing.Size(592, 196);
            this.tabPreise.TabIndex = 0;
            this.tabPreise.Text = "Anbieterliste";
            this.tabPreise.UseVisualStyleBackColor = true;
            // 
            // ucFremdleistungArtikelAnbieterliste
            // 
            this.ucFremdleistungArtikelAnbieterliste.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucFremdleistungArtikelAnbieterliste.Location = new System.Drawing.Point(3, 3);
            this.ucFremdleistungArtikelAnbieterliste.Name = "ucFremdleistungArtikelAnbieterliste";
            this.ucFremdleistungArtikelAnbieterliste.Protected = false;
            this.ucFremdleistungArtikelAnbieterliste.Rabatte = null;
            this.ucFremdleistungArtikelAnbieterliste.Size = new System.Drawing.Size(586, 190);
            this.ucFremdleistungArtikelAnbieterliste.TabIndex = 0;
            // 
            // tabAnfragen
            // 
            this.tabAnfragen.Controls.Add(this.lvPreisanfragen);
            this.tabAnfragen.Location = new System.Drawing.Point(4, 24);
            this.tabAnfragen.Name = "tabAnfragen";
            this.tabAnfragen.Padding = new System.Windows.Forms.Padding(3);
            this.tabAnfragen.Size = new System.Drawing.Size(592, 196);
            this.tabAnfragen.TabIndex = 1;
            this.tabAnfragen.Text = "Preisanfragen";
            this.tabAnfragen.UseVisualStyleBackColor = true;
            // 
            // lvPreisanfragen
            // 
            this.lvPreisanfragen.AllowColumnReorder = true;
            this.lvPreisanfragen.BackColor = System.Drawing.SystemColors.Window;
            this.lvPreisanfragen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBelegnummer,
            this.chLieferant,
            this.chMenge,
            this.chEinzelpreis,
            this.chRabatt,
            this.chGesamtpreis,
            this.chLiefertermin,
            this.chZahlungsbedingungen,
            this.chBez});
            this.lvPreisanfragen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPreisanfragen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPreisanfragen.FullRowSelect = true;
            this.lvPreisanfragen.GridLines = true;
            this.lvPreisanfragen.HideSelection = false;
            this.lvPreisanfragen.Location = new System.Drawing.Point(3, 3);
            this.lvPreisanfragen.Name = "lvPreisanfragen";
            this.lvPreisanfragen.Protected = false;
            this.lvPreisanfragen.Size = new System.Drawing.Size(586, 190);
            this.lvPreisanfragen.TabIndex = 0;
            this.lvPreisanfragen.UseCompatibleStateImageBehavior = false;
            this.lvPreisanfragen.View = System.Windows.Forms.View.Details;
            this.lvPreisanfragen.ItemActivate += new System.EventHandler(this.lvPreisanfragen_ItemActivate);
            // 
            // chBelegnummer
            // 
            this.chBelegnummer.Text = "Preisanfrage";
            this.chBelegnummer.Width = 84;
            // 
            // chLieferant
            // 
            this.chLieferant.Text = "Lieferant";
            this.chLieferant.Width = 131;
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMenge.Width = 115;
            // 
            // chEinzelpreis
            // 
            this.chEinzelpreis.Text = "Einzelpreis";
            this.chEinzelpreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chEinzelpreis.Width = 92;
            // 
            // chRabatt
            // 
            this.chRabatt.Text = "Rabatt";
            this.chRabatt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chRabatt.Width = 86;
            // 
            // chGesamtpreis
            // 
            this.chGesamtpreis.Text = "Gesamtpreis";
            this.chGesamtpreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chGesamtpreis.Width = 103;
            // 
            // chLiefertermin
            // 
            this.chLiefertermin.Text = "Liefertermin";
            this.chLiefertermin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chLiefertermin.Width = 80;
            // 
            // chZahlungsbedingungen
            // 
            this.chZahlungsbedingungen.Text = "Zahlungsbedingung";
            // 
            // chBez
            // 
            this.chBez.Text = "Bezeichnung";
            this.chBez.Width = 150;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.gbBeistellung);
            this.groupBox6.Controls.Add(this.fenvitoLabel4);
            this.groupBox6.Controls.Add(this.fenvitoLabel3);
            this.groupBox6.Controls.Add(this.fenvitoLabel2);
            this.groupBox6.Controls.Add(this.dateDatum);
            this.groupBox6.Controls.Add(this.tbVersion);
            this.groupBox6.Controls.Add(this.tbZeichnungsnummer);
            this.groupBox6.Controls.Add(this.tbArtikelBezeichnung2);
            this.groupBox6.Controls.Add(this.fenvitoLabel1);
            this.groupBox6.Controls.Add(this.buPreisanfrage);
            this.groupBox6.Controls.Add(this.label8);
            this.groupBox6.Controls.Add(this.rtbArtikelBemerkung);
            this.groupBox6.Controls.Add(this.tbArtikelBezeichnung);
            this.groupBox6.Controls.Add(this.label7);
            this.groupBox6.Controls.Add(this.ucArtikel);
            this.groupBox6.Controls.Add(this.label6);
            this.groupBox6.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox6.Location = new System.Drawing.Point(0, 0);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(600, 388);
            this.groupBox6.TabIndex = 2;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Stammdaten";
            // 
            // gbBeistellung
            // 
            this.gbBeistellung.Controls.Add(this.cbBerücksichtigen);
            this.gbBeistellung.Controls.Add(this.laWert);
            this.gbBeistellung.Controls.Add(this.lvBeistellungen);
            this.gbBeistellung.Location = new System.Drawing.Point(3, 178);
            this.gbBeistellung.Name = "gbBeistellung";
            this.gbBeistellung.Size = new System.Drawing.Size(594, 207);
            this.gbBeistellung.TabIndex = 16;
            this.gbBeistellung.TabStop = false;
            this.gbBeistellung.Text = "Beistellungen";
            // 
            // cbBerücksichtigen
            // 
            this.cbBerücksichtigen.AutoSize = true;
            this.cbBerücksichtigen.Location = new System.Drawing.Point(197, 21);
            this.cbBerücksichtigen.Name = "cbBerücksichtigen";
            this.cbBerücksichtigen.Size = new System.Drawing.Size(218, 19);
            this.cbBerücksichtigen.TabIndex = 26;
            this.cbBerücksichtigen.Text = "bei der Kalkulation berücksichtigen";
            this.cbBerücksichtigen.UseVisualStyleBackColor = true;
            // 
            // laWert
            // 
            this.laWert.Location = new System.Drawing.Point(4, 17);
            this.laWert.Name = "laWert";
            this.laWert.Size = new System.Drawing.Size(178, 24);
            this.laWert.TabIndex = 25;
            this.laWert.Text = "Gesamtwert:";
            this.laWert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lvBeistellungen
            // 
            this.lvBeistellungen.AllowColumnReorder = true;
            this.lvBeistellungen.BackColor = System.Drawing.SystemColors.Window;
            this.lvBeistellungen.Beistellungen = null;
            this.lvBeistellungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvBeistellungen.FullRowSelect = true;
            this.lvBeistellungen.GridLines = true;
            this.lvBeistellungen.HideSelection = false;
            this.lvBeistellungen.ItemActivateAktion = WindowsControlLibrary.ItemActivateAktion.Bearbeiten;
            this.lvBeistellungen.Location = new System.Drawing.Point(3, 44);
            this.lvBeistellungen.Name = "lvBeistellungen";
            this.lvBeistellungen.Protected = false;
            this.lvBeistellungen.Size = new System.Drawing.Size(587, 158);
            this.lvBeistellungen.TabIndex = 3;
            this.lvBeistellungen.UseCompatibleStateImageBehavior = false;
            this.lvBeistellungen.View = System.Windows.Forms.View.Details;
            this.lvBeistellungen.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvBeistellungen_ItemChanged);
            this.lvBeistellungen.ItemLöschen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvBeistellungen_ItemChanged);
            this.lvBeistellungen.ItemBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.lvBeistellungen_ItemChanged);
            // 
            // fenvitoLabel4
            // 
            this.fenvitoLabel4.Location = new System.Drawing.Point(487, 78);
            this.fenvitoLabel4.Name = "fenvitoLabel4";
            this.fenvitoLabel4.Size = new System.Drawing.Size(30, 21);
            this.fenvitoLabel4.TabIndex = 15;
            this.fenvitoLabel4.Text = "vom";
            this.fenvitoLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel3
            // 
            this.fenvitoLabel3.Location = new System.Drawing.Point(309, 78);
            this.fenvitoLabel3.Name = "fenvitoLabel3";
            this.fenvitoLabel3.Size = new System.Drawing.Size(49, 21);
            this.fenvitoLabel3.TabIndex = 14;
            this.fenvitoLabel3.Text = "Version";
            this.fenvitoLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel2
            // 
            this.fenvitoLabel2.Location = new System.Drawing.Point(8, 78);
            this.fenvitoLabel2.Name = "fenvitoLabel2";
            this.fenvitoLabel2.Size = new System.Drawing.Size(76, 21);
            this.fenvitoLabel2.TabIndex = 13;
            this.fenvitoLabel2.Text = "Zeichn.-Nr.";
            this.fenvitoLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateDatum
            // 
            this.dateDatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateDatum.Location = new System.Drawing.Point(523, 78);
            this.dateDatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateDatum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateDatum.Name = "dateDatum";
            this.dateDatum.Protected = true;
            this.dateDatum.Size = new System.Drawing.Size(69, 21);
            this.dateDatum.TabIndex = 12;
            this.dateDatum.TabStop = false;
            // 
            // tbVersion
            // 
            this.tbVersion.BackColor = System.Drawing.Color.Beige;
            this.tbVersion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbVersion.Location = new System.Drawing.Point(364, 78);
            this.tbVersion.Name = "tbVersion";
            this.tbVersion.Protected = true;
            this.tbVersion.ReadOnly = true;
            this.tbVersion.Size = new System.Drawing.Size(116, 21);
            this.tbVersion.TabIndex = 11;
            this.tbVersion.TabStop = false;
            // 
            // tbZeichnungsnummer
            // 
            this.tbZeichnungsnummer.BackColor = System.Drawing.Color.Beige;
            this.tbZeichnungsnummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZeichnungsnummer.Location = new System.Drawing.Point(104, 78);
            this.tbZeichnungsnummer.Name = "tbZeichnungsnummer";
            this.tbZeichnungsnummer.Protected = true;
            this.tbZeichnungsnummer.ReadOnly = true;
            this.tbZeichnungsnummer.Size = new System.Drawing.Size(199, 21);
            this.tbZeichnungsnummer.TabIndex = 10;
            this.tbZeichnungsnummer.TabStop = false;
            // 
            // tbArtikelBezeichnung2
            // 
            this.tbArtikelBezeichnung2.BackColor = System.Drawing.SystemColors.Window;
            this.tbArtikelBezeichnung2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbArtikelBezeichnung2.Location = new System.Drawing.Point(312, 51);
            this.tbArtikelBezeichnung2.Name = "tbArtikelBezeichnung2";
            this.tbArtikelBezeichnung2.Size = new System.Drawing.Size(280, 21);
            this.tbArtikelBezeichnung2.TabIndex = 9;
            // 
            // fenvitoLabel1
            // 
            this.fenvitoLabel1.AutoSize = true;
            this.fenvitoLabel1.Location = new System.Drawing.Point(216, 51);
            this.fenvitoLabel1.Name = "fenvitoLabel1";
            this.fenvitoLabel1.Size = new System.Drawing.Size(88, 15);
            this.fenvitoLabel1.TabIndex = 8;
            this.fenvitoLabel1.Text = "Bezeichnung 2";
            this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buPreisanfrage
            // 
            this.buPreisanfrage.Location = new System.Drawing.Point(8, 136);
            this.buPreisanfrage.Name = "buPreisanfrage";
            this.buPreisanfrage.Size = new System.Drawing.Size(88, 40);
            this.buPreisanfrage.TabIndex = 7;
            this.buPreisanfrage.Text = "Preisanfrage starten";
            this.buPreisanfrage.Click += new System.EventHandler(this.buPreisanfrage_Click);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(8, 105);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(72, 24);
            this.label8.TabIndex = 6;
            this.label8.Text = "Kurztext";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rtbArtikelBemerkung
            // 
            this.rtbArtikelBemerkung.AcceptsTab = true;
            this.rtbArtikelBemerkung.HideSelection = false;
            this.rtbArtikelBemerkung.Location = new System.Drawing.Point(104, 105);
            this.rtbArtikelBemerkung.Name = "rtbArtikelBemerkung";
            this.rtbArtikelBemerkung.Protected = false;
            this.rtbArtikelBemerkung.Size = new System.Drawing.Size(488, 71);
            this.rtbArtikelBemerkung.TabIndex = 5;
            this.rtbArtikelBemerkung.TabStop = false;
            this.rtbArtikelBemerkung.Text = "";
            // 
            // tbArtikelBezeichnung
            // 
            this.tbArtikelBezeichnung.Location = new System.Drawing.Point(312, 24);
            this.tbArtikelBezeichnung.Name = "tbArtikelBezeichnung";
            this.tbArtikelBezeichnung.Size = new System.Drawing.Size(280, 21);
            this.tbArtikelBezeichnung.TabIndex = 4;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(216, 24);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(88, 15);
            this.label7.TabIndex = 3;
            this.label7.Text = "Bezeichnung 1";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucArtikel
            // 
            this.ucArtikel.Artikel = null;
            this.ucArtikel.ArtikelNummer = "";
            this.ucArtikel.ArtikelValidieren = true;
            this.ucArtikel.BezeichnungVisible = false;
            this.ucArtikel.Location = new System.Drawing.Point(104, 24);
            this.ucArtikel.Name = "ucArtikel";
            this.ucArtikel.Size = new System.Drawing.Size(104, 21);
            this.ucArtikel.TabIndex = 0;
            this.ucArtikel.AuswahlGeändert += new System.EventHandler(this.ucArtikel_AuswahlGeändert);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 24);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(54, 21);
            this.label6.TabIndex = 2;
            this.label6.Text = "Artikel";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabBedingung
            // 
            this.tabBedingung.Controls.Add(this.gbDef);
            this.tabBedingung.Controls.Add(this.gbMoeglichkeiten);
            this.tabBedingung.Location = new System.Drawing.Point(4, 24);
            this.tabBedingung.Name = "tabBedingung";
            this.tabBedingung.Size = new System.Drawing.Size(600, 612);
            this.tabBedingung.TabIndex = 3;
            this.tabBedingung.Text = "Bedingungen";
            // 
            // gbDef
            // 
            this.gbDef.Controls.Add(this.label9);
            this.gbDef.Controls.Add(this.label5);
            this.gbDef.Controls.Add(this.buAdd);
            this.gbDef.Controls.Add(this.buRemove);
            this.gbDef.Controls.Add(this.lvPosition);
            this.gbDef.Controls.Add(this.lvBedingungen);
            this.gbDef.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbDef.Location = new System.Drawing.Point(0, 80);
            this.gbDef.Name = "gbDef";
            this.gbDef.Size = new System.Drawing.Size(600, 532);
            this.gbDef.TabIndex = 0;
            this.gbDef.TabStop = false;
            this.gbDef.Text = "Definition";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(317, 26);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(209, 15);
            this.label9.TabIndex = 5;
            this.label9.Text = "In Beziehung stehende Arbeitsgänge";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 26);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(213, 15);
            this.label5.TabIndex = 4;
            this.label5.Text = "zur Verfügung stehende Arbeitsgänge";
            // 
            // buAdd
            // 
            this.buAdd.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.buAdd.ImageIndex = 1;
            this.buAdd.ImageList = this.imageList1;
            this.buAdd.Location = new System.Drawing.Point(286, 44);
            this.buAdd.Name = "buAdd";
            this.buAdd.Size = new System.Drawing.Size(24, 90);
            this.buAdd.TabIndex = 6;
            this.buAdd.Click += new System.EventHandler(this.buAdd_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            // 
            // buRemove
            // 
            this.buRemove.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.buRemove.ImageIndex = 0;
            this.buRemove.ImageList = this.imageList1;
            this.buRemove.Location = new System.Drawing.Point(286, 140);
            this.buRemove.Name = "buRemove";
            this.buRemove.Size = new System.Drawing.Size(24, 88);
            this.buRemove.TabIndex = 8;
            this.buRemove.Click += new System.EventHandler(this.buRemove_Click);
            // 
            // lvPosition
            // 
            this.lvPosition.AllowColumnReorder = true;
            this.lvPosition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lvPosition.BackColor = System.Drawing.SystemColors.Window;
            this.lvPosition.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPosNr,
            this.chBezeichnung});
            this.lvPosition.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPosition.FullRowSelect = true;
            this.lvPosition.GridLines = true;
            this.lvPosition.HideSelection = false;
            this.lvPosition.Location = new System.Drawing.Point(8, 44);
            this.lvPosition.Name = "lvPosition";
            this.lvPosition.Protected = false;
            this.lvPosition.Size = new System.Drawing.Size(272, 476);
            this.lvPosition.TabIndex = 5;
            this.lvPosition.UseCompatibleStateImageBehavior = false;
            this.lvPosition.View = System.Windows.Forms.View.Details;
            this.lvPosition.SelectedIndexChanged += new System.EventHandler(this.OnPositionSelChanged);
            // 
            // chPosNr
            // 
            this.chPosNr.Text = "Pos. nummer";
            this.chPosNr.Width = 96;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chBezeichnung.Width = 100;
            // 
            // lvBedingungen
            // 
            this.lvBedingungen.AllowColumnReorder = true;
            this.lvBedingungen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lvBedingungen.BackColor = System.Drawing.SystemColors.Window;
            this.lvBedingungen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPosNrB,
            this.chBezeichnungB,
            this.chBedingungB,
            this.chÜbergabemenge,
            this.chMaxTransport});
            this.lvBedingungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvBedingungen.FullRowSelect = true;
            this.lvBedingungen.GridLines = true;
            this.lvBedingungen.HideSelection = false;
            this.lvBedingungen.Location = new System.Drawing.Point(316, 44);
            this.lvBedingungen.Name = "lvBedingungen";
            this.lvBedingungen.Protected = false;
            this.lvBedingungen.Size = new System.Drawing.Size(276, 476);
            this.lvBedingungen.TabIndex = 7;
            this.lvBedingungen.UseCompatibleStateImageBehavior = false;
            this.lvBedingungen.View = System.Windows.Forms.View.Details;
            this.lvBedingungen.SelectedIndexChanged += new System.EventHandler(this.OnBedingungenSelChanged);
            // 
            // chPosNrB
            // 
            this.chPosNrB.Text = "Pos. nummer";
            this.chPosNrB.Width = 96;
            // 
            // chBezeichnungB
            // 
            this.chBezeichnungB.Text = "Bezeichnung";
            this.chBezeichnungB.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chBezeichnungB.Width = 100;
            // 
            // chBedingungB
            // 
            this.chBedingungB.Text = "Bedingung";
            this.chBedingungB.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chBedingungB.Width = 170;
            // 
            // chÜbergabemenge
            // 
            this.chÜbergabemenge.Text = "Übergabemenge";
            // 
            // chMaxTransport
            // 
            this.chMaxTransport.Text = "Transportmenge";
            // 
            // gbMoeglichkeiten
            // 
            this.gbMoeglichkeiten.Controls.Add(this.ucMaxTransport);
            this.gbMoeglichkeiten.Controls.Add(this.ucÜbergabemenge);
            this.gbMoeglichkeiten.Controls.Add(this.laMaxTransport);
            this.gbMoeglichkeiten.Controls.Add(this.laÜbergabemenge);
            this.gbMoeglichkeiten.Controls.Add(this.tbProz);
            this.gbMoeglichkeiten.Controls.Add(this.rbProz);
            this.gbMoeglichkeiten.Controls.Add(this.rbGleich);
            this.gbMoeglichkeiten.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbMoeglichkeiten.Location = new System.Drawing.Point(0, 0);
            this.gbMoeglichkeiten.Name = "gbMoeglichkeiten";
            this.gbMoeglichkeiten.Size = new System.Drawing.Size(600, 80);
            this.gbMoeglichkeiten.TabIndex = 1;
            this.gbMoeglichkeiten.TabStop = false;
            this.gbMoeglichkeiten.Text = "Möglichkeiten";
            // 
            // ucMaxTransport
            // 
            this.ucMaxTransport.ComboboxProtected = true;
            this.ucMaxTransport.EinheitenListe = null;
            this.ucMaxTransport.Location = new System.Drawing.Point(376, 48);
            this.ucMaxTransport.Name = "ucMaxTransport";
            this.ucMaxTransport.Protected = true;
            this.ucMaxTransport.Size = new System.Drawing.Size(192, 24);
            this.ucMaxTransport.TabIndex = 4;
            this.ucMaxTransport.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucMaxTransport.TextboxProtected = true;
            this.ucMaxTransport.TextboxProtectedSperre = false;
            this.ucMaxTransport.Leave += new System.EventHandler(this.OnLeave);
            // 
            // ucÜbergabemenge
            // 
            this.ucÜbergabemenge.ComboboxProtected = true;
            this.ucÜbergabemenge.EinheitenListe = null;
            this.ucÜbergabemenge.Location = new System.Drawing.Point(376, 16);
            this.ucÜbergabemenge.Name = "ucÜbergabemenge";
            this.ucÜbergabemenge.Protected = true;
            this.ucÜbergabemenge.Size = new System.Drawing.Size(192, 24);
            this.ucÜbergabemenge.TabIndex = 3;
            this.ucÜbergabemenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucÜbergabemenge.TextboxProtected = true;
            this.ucÜbergabemenge.TextboxProtectedSperre = false;
            this.ucÜbergabemenge.Leave += new System.EventHandler(this.OnLeave);
            // 
            // laMaxTransport
            // 
            this.laMaxTransport.AutoSize = true;
            this.laMaxTransport.Location = new System.Drawing.Point(240, 52);
            this.laMaxTransport.Name = "laMaxTransport";
            this.laMaxTransport.Size = new System.Drawing.Size(128, 15);
            this.laMaxTransport.TabIndex = 2;
            this.laMaxTransport.Text = "max. Transportmenge";
            this.laMaxTransport.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laÜbergabemenge
            // 
            this.laÜbergabemenge.AutoSize = true;
            this.laÜbergabemenge.Location = new System.Drawing.Point(240, 20);
            this.laÜbergabemenge.Name = "laÜbergabemenge";
            this.laÜbergabemenge.Size = new System.Drawing.Size(101, 15);
            this.laÜbergabemenge.TabIndex = 3;
            this.laÜbergabemenge.Text = "Übergabemenge";
            this.laÜbergabemenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbProz
            // 
            this.tbProz.BackColor = System.Drawing.Color.Beige;
            this.tbProz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbProz.Location = new System.Drawing.Point(96, 48);
            this.tbProz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbProz.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbProz.Name = "tbProz";
            this.tbProz.Protected = true;
            this.tbProz.ReadOnly = true;
            this.tbProz.Size = new System.Drawing.Size(128, 21);
            this.tbProz.TabIndex = 2;
            this.tbProz.TabStop = false;
            this.tbProz.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbProz.Leave += new System.EventHandler(this.OnLeave);
            // 
            // rbProz
            // 
            this.rbProz.AutoSize = true;
            this.rbProz.Location = new System.Drawing.Point(8, 52);
            this.rbProz.Name = "rbProz";
            this.rbProz.Protected = true;
            this.rbProz.Size = new System.Drawing.Size(83, 19);
            this.rbProz.TabIndex = 1;
            this.rbProz.Text = "ab % fertig";
            this.rbProz.Leave += new System.EventHandler(this.OnLeave);
            this.rbProz.CheckedChanged += new System.EventHandler(this.OnProzentCheckedChanged);
            // 
            // rbGleich
            // 
            this.rbGleich.AutoSize = true;
            this.rbGleich.Checked = true;
            this.rbGleich.Location = new System.Drawing.Point(8, 24);
            this.rbGleich.Name = "rbGleich";
            this.rbGleich.Protected = true;
            this.rbGleich.Size = new System.Drawing.Size(86, 19);
            this.rbGleich.TabIndex = 0;
            this.rbGleich.TabStop = true;
            this.rbGleich.Text = "gleichzeitig";
            this.rbGleich.Leave += new System.EventHandler(this.OnLeave);
            // 
            // ilCheckbox
            // 
            this.ilCheckbox.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilCheckbox.ImageStream")));
            this.ilCheckbox.TransparentColor = System.Drawing.Color.Transparent;
            this.ilCheckbox.Images.SetKeyName(0, "");
            this.ilCheckbox.Images.SetKeyName(1, "");
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // buZurück
            // 
            this.buZurück.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buZurück.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.buZurück.Location = new System.Drawing.Point(6, 648);
            this.buZurück.Name = "buZurück";
            this.buZurück.Size = new System.Drawing.Size(75, 23);
            this.buZurück.TabIndex = 11;
            this.buZurück.Text = "zurück";
            // 
            // buVor
            // 
            this.buVor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buVor.DialogResult = System.Windows.Forms.DialogResult.No;
            this.buVor.Location = new System.Drawing.Point(94, 648);
            this.buVor.Name = "buVor";
            this.buVor.Size = new System.Drawing.Size(75, 23);
            this.buVor.TabIndex = 12;
            this.buVor.Text = "vor";
            // 
            // TechArbeitsgangAddDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(610, 679);
            this.Controls.Add(this.buVor);
            this.Controls.Add(this.buZurück);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.buOK);
            this.Name = "TechArbeitsgangAddDlg";
            this.Text = "Technologiepositionen anfügen";
            this.gbAG.ResumeLayout(false);
            this.gbAG.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabUebersicht.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.tabEigenleistung.ResumeLayout(false);
            this.tabControl2.ResumeLayout(false);
            this.tabRessourcen.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.tabMaterial.ResumeLayout(false);
            this.gbMaterial.ResumeLayout(false);
            this.tabBaugruppen.ResumeLayout(false);
            this.fgBaugruppen.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.gbAGDaten.ResumeLayout(false);
            this.tabFremdleistung.ResumeLayout(false);
            this.tabFL.ResumeLayout(false);
            this.tabPreise.ResumeLayout(false);
            this.tabAnfragen.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.gbBeistellung.ResumeLayout(false);
            this.gbBeistellung.PerformLayout();
            this.tabBedingung.ResumeLayout(false);
            this.gbDef.ResumeLayout(false);
            this.gbDef.PerformLayout();
            this.gbMoeglichkeiten.ResumeLayout(false);
            this.gbMoeglichkeiten.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
