namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Summary-Beschreibung für TechnologieEditForm.
	/// </summary>
	public partial class TechnologieEditForm : WindowsControlLibrary.FenvitoBaseForm
	{
        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TechnologieEditForm));
            System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1 = new System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer2 = new System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tcHeader = new WindowsControlLibrary.FenvitoTabControl();
            this.tabStammdaten = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.tabSprachenKurztext = new WindowsControlLibrary.MehrsprachenTextTab();
            this.gbMain = new System.Windows.Forms.GroupBox();
            this.label28 = new WindowsControlLibrary.FenvitoLabel();
            this.dateGeändertAm = new WindowsControlLibrary.FenvitoDatePicker();
            this.labelBezeichnung2 = new WindowsControlLibrary.FenvitoLabel();
            this.tbBezeichnung2 = new WindowsControlLibrary.FenvitoTextBox();
            this.buHistoryInfo = new WindowsControlLibrary.SpecialControls.FenvitoInfoButton();
            this.label10 = new WindowsControlLibrary.FenvitoLabel();
            this.tbZeichnNrVersion = new WindowsControlLibrary.FenvitoTextBox();
            this.labelSuchbegriff = new WindowsControlLibrary.FenvitoLabel();
            this.tbMatchcode = new WindowsControlLibrary.FenvitoTextBox();
            this.labelNummer = new WindowsControlLibrary.FenvitoLabel();
            this.labelBezeichnung = new WindowsControlLibrary.FenvitoLabel();
            this.label21 = new WindowsControlLibrary.FenvitoLabel();
            this.tbNummer = new WindowsControlLibrary.FenvitoTextBox();
            this.tbBezeichnung = new WindowsControlLibrary.FenvitoTextBox();
            this.cobEinheitKat = new WindowsControlLibrary.FenvitoComboBox();
            this.label19 = new WindowsControlLibrary.FenvitoLabel();
            this.ucLosgröße = new WindowsControlLibrary.EinheitenControl();
            this.ucTeilbar = new WindowsControlLibrary.FenvitoCheckBox();
            this.label5 = new WindowsControlLibrary.FenvitoLabel();
            this.ucBearbeiter = new Benutzerverwaltung.UserPicker();
            this.label18 = new WindowsControlLibrary.FenvitoLabel();
            this.tbVersion = new WindowsControlLibrary.IntegerTextBox();
            this.label24 = new WindowsControlLibrary.FenvitoLabel();
            this.dateAngelegtAm = new WindowsControlLibrary.FenvitoDatePicker();
            this.label17 = new WindowsControlLibrary.FenvitoLabel();
            this.cobStatus = new WindowsControlLibrary.FenvitoComboBox();
            this.label23 = new WindowsControlLibrary.FenvitoLabel();
            this.label22 = new WindowsControlLibrary.FenvitoLabel();
            this.dateGültigAB = new WindowsControlLibrary.FenvitoDatePicker();
            this.dateGültigBis = new WindowsControlLibrary.FenvitoDatePicker();
            this.label16 = new WindowsControlLibrary.FenvitoLabel();
            this.tbZeichnungsNummer = new WindowsControlLibrary.FenvitoTextBox();
            this.tbNummerUBG = new WindowsControlLibrary.FenvitoTextBox();
            this.tabDokumente = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tabSprachenLangtext = new WindowsControlLibrary.MehrsprachenTextTab();
            this.fenvitoSplitter1 = new WindowsControlLibrary.FenvitoSplitter();
            this.docControl1 = new WindowsControlLibrary.SpecialControls.DocControl();
            this.tabKosten = new System.Windows.Forms.TabPage();
            this.ucKalkStaffelErgebnis = new PPS.Planung.Technologien.Kalkulation2.Controls.KalkulationStaffelErgebnisControl();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.gbBezAus = new System.Windows.Forms.GroupBox();
            this.rbAusBezProdmenge = new WindowsControlLibrary.FenvitoRadioButton();
            this.rbAusBezGutmenge = new WindowsControlLibrary.FenvitoRadioButton();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.label4 = new WindowsControlLibrary.FenvitoLabel();
            this.label7 = new WindowsControlLibrary.FenvitoLabel();
            this.tbKalkBetriebsm = new WindowsControlLibrary.DecimalTextBox();
            this.label9 = new WindowsControlLibrary.FenvitoLabel();
            this.label25 = new WindowsControlLibrary.FenvitoLabel();
            this.tbKalkFremd = new WindowsControlLibrary.DecimalTextBox();
            this.label6 = new WindowsControlLibrary.FenvitoLabel();
            this.tbKalkLohn = new WindowsControlLibrary.DecimalTextBox();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.label8 = new WindowsControlLibrary.FenvitoLabel();
            this.tbKalkRess = new WindowsControlLibrary.DecimalTextBox();
            this.label12 = new WindowsControlLibrary.FenvitoLabel();
            this.ucDateWaWiÜbernommen = new WindowsControlLibrary.FenvitoDatePicker();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.label27 = new WindowsControlLibrary.FenvitoLabel();
            this.label26 = new WindowsControlLibrary.FenvitoLabel();
            this.ucBearbKalk = new Benutzerverwaltung.UserPicker();
            this.ucDateKalkAm = new WindowsControlLibrary.FenvitoDatePicker();
            this.tabDruckoption = new System.Windows.Forms.TabPage();
            this.fenvitoPanel1 = new WindowsControlLibrary.FenvitoPanel();
            this.gbÜberführung = new System.Windows.Forms.GroupBox();
            this.uctechnologieÜberführung = new PPS.Planung.Technologien.Druckoptionen.TechnologieÜberführungsControl();
            this.splitDruck = new WindowsControlLibrary.FenvitoSplitter();
            this.techPrintCheckBox1 = new PPS.Planung.Technologien.Druckoptionen.TechPrintCheckBox();
            this.tabVerantwortungsbereiche = new System.Windows.Forms.TabPage();
            this.techVerantwortungBereichControl = new TechVerantwortungBereich();
            this.tabHistory = new System.Windows.Forms.TabPage();
            this.logControl1 = new WindowsControlLibrary.Logging.LogControl();
            this.tabKopien = new System.Windows.Forms.TabPage();
            this.gbKopien = new System.Windows.Forms.GroupBox();
            this.lvKopien = new WindowsControlLibrary.FenvitoListView();
            this.chKopien = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chKopienGeändert = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tcListview = new WindowsControlLibrary.FenvitoTabControl();
            this.tabPosition = new System.Windows.Forms.TabPage();
            this.tlvArbeitsgänge = new PPS.Planung.Technologien.TechnologieTreeView();
            this.tabStruktur = new System.Windows.Forms.TabPage();
            this.ucStruktur = new PPS.Planung.Technologien.MengenAuswertControl();
            this.tabMenge = new System.Windows.Forms.TabPage();
            this.ucMengen = new PPS.Planung.Technologien.MengenAuswertControl();
            this.tabLager = new System.Windows.Forms.TabPage();
            this.ucLager = new PPS.Planung.Technologien.MengenAuswertControl();
            this.tabLagerStruktur = new System.Windows.Forms.TabPage();
            this.ucLagerStruktur = new PPS.Planung.Technologien.MengenAuswertControl();
            this.tabBaugruppen = new System.Windows.Forms.TabPage();
            this.tlvBaugruppenhierarchie = new WindowsControlLibrary.SpecialControls.PPSComponentTreeView();
            this.chHierTechnr = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chHierBez1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chHierBez2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chHierPosition = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chHierAGNr = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chHierAGBez1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chHierAGBez2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.fenvitoSplitter2 = new WindowsControlLibrary.FenvitoSplitter();
            this.techPosDetailInfoPanel = new PPS.Planung.Technologien.TechPosDetailInfoPanel();
            this.groupBox2.SuspendLayout();
            this.tcHeader.SuspendLayout();
            this.tabStammdaten.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.gbMain.SuspendLayout();
            this.tabDokumente.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tabKosten.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.gbBezAus.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.tabDruckoption.SuspendLayout();
            this.fenvitoPanel1.SuspendLayout();
            this.gbÜberführung.SuspendLayout();
            this.tabVerantwortungsbereiche.SuspendLayout();
            this.tabHistory.SuspendLayout();
            this.tabKopien.SuspendLayout();
            this.gbKopien.SuspendLayout();
            this.tcListview.SuspendLayout();
            this.tabPosition.SuspendLayout();
            this.tabStruktur.SuspendLayout();
            this.tabMenge.SuspendLayout();
            this.tabLager.SuspendLayout();
            this.tabLagerStruktur.SuspendLayout();
            this.tabBaugruppen.SuspendLayout();
            this.SuspendLayout();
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
            this.toolBar.Size = new System.Drawing.Size(1000, 42);
            this.toolBar.TabIndex = 0;
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(136, 592);
            this.buAbbrechen.TabIndex = 3;
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(48, 592);
            this.buOK.TabIndex = 2;
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(224, 592);
            this.buErweitern.TabIndex = 4;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tcHeader);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(0, 42);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(1000, 241);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            // 
            // tcHeader
            // 
            this.tcHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tcHeader.ControlGuid = new System.Guid("0da60036-67dd-497b-ad1f-f7d66850b98d");
            this.tcHeader.Controls.Add(this.tabStammdaten);
            this.tcHeader.Controls.Add(this.tabDokumente);
            this.tcHeader.Controls.Add(this.tabKosten);
            this.tcHeader.Controls.Add(this.tabDruckoption);
            this.tcHeader.Controls.Add(this.tabVerantwortungsbereiche);
            this.tcHeader.Controls.Add(this.tabHistory);
            this.tcHeader.Controls.Add(this.tabKopien);
            this.tcHeader.Location = new System.Drawing.Point(3, 12);
            this.tcHeader.Name = "tcHeader";
            this.tcHeader.SelectedIndex = 0;
            this.tcHeader.Size = new System.Drawing.Size(994, 226);
            this.tcHeader.TabIndex = 0;
            this.tcHeader.SelectedIndexChanged += new System.EventHandler(this.tcHeader_SelectedIndexChanged);
            this.tcHeader.Resize += new System.EventHandler(this.tcHeader_Resize);
            // 
            // tabStammdaten
            // 
            this.tabStammdaten.Controls.Add(this.groupBox5);
            this.tabStammdaten.Controls.Add(this.gbMain);
            this.tabStammdaten.Location = new System.Drawing.Point(4, 24);
            this.tabStammdaten.Name = "tabStammdaten";
            this.tabStammdaten.Size = new System.Drawing.Size(986, 198);
            this.tabStammdaten.TabIndex = 2;
            this.tabStammdaten.Text = "Stammdaten";
            this.tabStammdaten.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.tabSprachenKurztext);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox5.Location = new System.Drawing.Point(648, 0);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(338, 198);
            this.groupBox5.TabIndex = 1;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Kurztext";
            // 
            // tabSprachenKurztext
            // 
        this.tabSprachenKurztext.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabSprachenKurztext.ControlGuid = new System.Guid("09409dc3-19f7-430f-863a-f90050adfdba");
            this.tabSprachenKurztext.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabSprachenKurztext.ItemSize = new System.Drawing.Size(52, 18);
            this.tabSprachenKurztext.Location = new System.Drawing.Point(3, 17);    
        this.tabSprachenKurztext.MehrsprachenText = null;
            this.tabSprachenKurztext.Name = "tabSprachenKurztext";
            this.tabSprachenKurztext.Protected = false;
            this.tabSprachenKurztext.SelectedIndex = 0;
            this.tabSprachenKurztext.Size = new System.Drawing.Size(332, 178);
            this.tabSprachenKurztext.TabIndex = 4;
            this.tabSprachenKurztext.Text = "MehrsprachenTextTab";
            this.tabSprachenKurztext.User = null;
            this.tabSprachenKurztext.Leave += new System.EventHandler(this.tabSprachenKurztext_Leave);
            // 
            // gbMain
            // 
            this.gbMain.Controls.Add(this.label28);
            this.gbMain.Controls.Add(this.dateGeändertAm);
            this.gbMain.Controls.Add(this.labelBezeichnung2);
            this.gbMain.Controls.Add(this.tbBezeichnung2);
            this.gbMain.Controls.Add(this.buHistoryInfo);
            this.gbMain.Controls.Add(this.label10);
            this.gbMain.Controls.Add(this.tbZeichnNrVersion);
            this.gbMain.Controls.Add(this.labelSuchbegriff);
            this.gbMain.Controls.Add(this.tbMatchcode);
            this.gbMain.Controls.Add(this.labelNummer);
            this.gbMain.Controls.Add(this.labelBezeichnung);
            this.gbMain.Controls.Add(this.label21);
            this.gbMain.Controls.Add(this.tbNummer);
            this.gbMain.Controls.Add(this.tbBezeichnung);
            this.gbMain.Controls.Add(this.cobEinheitKat);
            this.gbMain.Controls.Add(this.label19);
            this.gbMain.Controls.Add(this.ucLosgröße);
            this.gbMain.Controls.Add(this.ucTeilbar);
            this.gbMain.Controls.Add(this.label5);
            this.gbMain.Controls.Add(this.ucBearbeiter);
            this.gbMain.Controls.Add(this.label18);
            this.gbMain.Controls.Add(this.tbVersion);
            this.gbMain.Controls.Add(this.label24);
            this.gbMain.Controls.Add(this.dateAngelegtAm);
            this.gbMain.Controls.Add(this.label17);
            this.gbMain.Controls.Add(this.cobStatus);
            this.gbMain.Controls.Add(this.label23);
            this.gbMain.Controls.Add(this.label22);
            this.gbMain.Controls.Add(this.dateGültigAB);
            this.gbMain.Controls.Add(this.dateGültigBis);
            this.gbMain.Controls.Add(this.label16);
            this.gbMain.Controls.Add(this.tbZeichnungsNummer);
            this.gbMain.Controls.Add(this.tbNummerUBG);
            this.gbMain.Dock = System.Windows.Forms.DockStyle.Left;
            this.gbMain.Location = new System.Drawing.Point(0, 0);
            this.gbMain.Name = "gbMain";
            this.gbMain.Size = new System.Drawing.Size(648, 198);
            this.gbMain.TabIndex = 0;
            this.gbMain.TabStop = false;
            // 
            // label28
            // 
            this.label28.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label28.Location = new System.Drawing.Point(448, 45);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(80, 24);
            this.label28.TabIndex = 30;
            this.label28.Text = "geändert am";
            this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateGeändertAm
            // 
            this.dateGeändertAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateGeändertAm.Location = new System.Drawing.Point(552, 45);
            this.dateGeändertAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateGeändertAm.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateGeändertAm.Name = "dateGeändertAm";
            this.dateGeändertAm.Protected = true;
            this.dateGeändertAm.Size = new System.Drawing.Size(88, 24);
            this.dateGeändertAm.TabIndex = 13;
            this.dateGeändertAm.TabStop = false;
            // 
            // labelBezeichnung2
            // 
            this.labelBezeichnung2.Location = new System.Drawing.Point(8, 74);
            this.labelBezeichnung2.Name = "labelBezeichnung2";
            this.labelBezeichnung2.Size = new System.Drawing.Size(88, 24);
            this.labelBezeichnung2.TabIndex = 28;
            this.labelBezeichnung2.Text = "Bezeichnung 2";
            this.labelBezeichnung2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBezeichnung2
            // 
            this.tbBezeichnung2.BackColor = System.Drawing.SystemColors.Window;
            this.tbBezeichnung2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBezeichnung2.Location = new System.Drawing.Point(96, 74);
            this.tbBezeichnung2.Name = "tbBezeichnung2";
            this.tbBezeichnung2.Size = new System.Drawing.Size(336, 21);
            this.tbBezeichnung2.TabIndex = 5;
            this.tbBezeichnung2.TextChanged += new System.EventHandler(this.control_ContentChanged);
            this.tbBezeichnung2.Leave += new System.EventHandler(this.control_Leave);
            // 
            // buHistoryInfo
            // 
            this.buHistoryInfo.Location = new System.Drawing.Point(408, 160);
            this.buHistoryInfo.Name = "buHistoryInfo";
            this.buHistoryInfo.Size = new System.Drawing.Size(24, 23);
            this.buHistoryInfo.TabIndex = 20;
            this.toolTip.SetToolTip(this.buHistoryInfo, "Klicken Sie hier, um die Änderungen dieses Artikel anzuzeigen");
            this.buHistoryInfo.Click += new System.EventHandler(this.buHistoryInfo_Click);
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(305, 161);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(49, 24);
            this.label10.TabIndex = 26;
            this.label10.Text = "Version";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbZeichnNrVersion
            // 
            this.tbZeichnNrVersion.BackColor = System.Drawing.Color.Beige;
            this.tbZeichnNrVersion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZeichnNrVersion.Location = new System.Drawing.Point(360, 161);
            this.tbZeichnNrVersion.Name = "tbZeichnNrVersion";
            this.tbZeichnNrVersion.Protected = true;
            this.tbZeichnNrVersion.ReadOnly = true;
            this.tbZeichnNrVersion.Size = new System.Drawing.Size(48, 21);
            this.tbZeichnNrVersion.TabIndex = 19;
            this.tbZeichnNrVersion.TabStop = false;
            this.toolTip.SetToolTip(this.tbZeichnNrVersion, "Die Version dieses Artikels");
            // 
            // labelSuchbegriff
            // 
            this.labelSuchbegriff.Location = new System.Drawing.Point(448, 132);
            this.labelSuchbegriff.Name = "labelSuchbegriff";
            this.labelSuchbegriff.Size = new System.Drawing.Size(72, 24);
            this.labelSuchbegriff.TabIndex = 16;
            this.labelSuchbegriff.Text = "Matchcode";
            this.labelSuchbegriff.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbMatchcode
            // 
            this.tbMatchcode.BackColor = System.Drawing.SystemColors.Window;
            this.tbMatchcode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMatchcode.Location = new System.Drawing.Point(552, 132);
            this.tbMatchcode.Name = "tbMatchcode";
            this.tbMatchcode.Size = new System.Drawing.Size(88, 21);
            this.tbMatchcode.TabIndex = 16;
            this.tbMatchcode.TextChanged += new System.EventHandler(this.control_ContentChanged);
            this.tbMatchcode.Leave += new System.EventHandler(this.control_Leave);
            // 
            // labelNummer
            // 
            this.labelNummer.Location = new System.Drawing.Point(8, 16);
            this.labelNummer.Name = "labelNummer";
            this.labelNummer.Size = new System.Drawing.Size(56, 24);
            this.labelNummer.TabIndex = 0;
            this.labelNummer.Text = "Nummer";
            this.labelNummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelBezeichnung
            // 
            this.labelBezeichnung.Location = new System.Drawing.Point(8, 45);
            this.labelBezeichnung.Name = "labelBezeichnung";
            this.labelBezeichnung.Size = new System.Drawing.Size(88, 24);
            this.labelBezeichnung.TabIndex = 2;
            this.labelBezeichnung.Text = "Bezeichnung 1";
            this.labelBezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(8, 103);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(72, 24);
            this.label21.TabIndex = 7;
            this.label21.Text = "Messgröße";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbNummer
            // 
            this.tbNummer.BackColor = System.Drawing.SystemColors.Window;
            this.tbNummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNummer.Location = new System.Drawing.Point(96, 16);
            this.tbNummer.Name = "tbNummer";
            this.tbNummer.Size = new System.Drawing.Size(144, 21);
            this.tbNummer.TabIndex = 1;
            this.tbNummer.TextChanged += new System.EventHandler(this.control_ContentChanged);
            this.tbNummer.Validating += new System.ComponentModel.CancelEventHandler(this.tbNummer_Validating);
            this.tbNummer.Leave += new System.EventHandler(this.control_Leave);
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
            this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBezeichnung.Location = new System.Drawing.Point(96, 45);
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Size = new System.Drawing.Size(336, 21);
            this.tbBezeichnung.TabIndex = 4;
            this.tbBezeichnung.TextChanged += new System.EventHandler(this.control_ContentChanged);
            this.tbBezeichnung.Validating += new System.ComponentModel.CancelEventHandler(this.tbBezeichnung_Validating);
            this.tbBezeichnung.Leave += new System.EventHandler(this.control_Leave);
            // 
            // cobEinheitKat
            // 
            this.cobEinheitKat.Location = new System.Drawing.Point(96, 103);
            this.cobEinheitKat.Name = "cobEinheitKat";
            this.cobEinheitKat.Size = new System.Drawing.Size(96, 23);
            this.cobEinheitKat.TabIndex = 5;
            this.cobEinheitKat.Text = "fenvitoComboBox13";
            this.cobEinheitKat.Leave += new System.EventHandler(this.control_Leave);
            // 
            // label19
            // 
            this.label19.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label19.Location = new System.Drawing.Point(198, 103);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(64, 24);
            this.label19.TabIndex = 9;
            this.label19.Text = "Losgröße";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucLosgröße
            // 
            this.ucLosgröße.CausesValidation = false;
            this.ucLosgröße.ComboboxProtected = false;
            this.ucLosgröße.EinheitenListe = null;
            this.ucLosgröße.Location = new System.Drawing.Point(264, 102);
            this.ucLosgröße.Name = "ucLosgröße";
            this.ucLosgröße.Protected = false;
            this.ucLosgröße.Size = new System.Drawing.Size(168, 24);
            this.ucLosgröße.TabIndex = 11;
            this.ucLosgröße.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucLosgröße.TextboxProtected = false;
            this.ucLosgröße.TextboxProtectedSperre = false;
            this.ucLosgröße.ContentChanged += new System.EventHandler(this.control_ContentChanged);
            this.ucLosgröße.Leave += new System.EventHandler(this.control_Leave);
            // 
            // ucTeilbar
            // 
            this.ucTeilbar.Location = new System.Drawing.Point(552, 137);
            this.ucTeilbar.Name = "ucTeilbar";
            this.ucTeilbar.Size = new System.Drawing.Size(82, 21);
            this.ucTeilbar.TabIndex = 17;
            this.ucTeilbar.Text = "teilbar";
            this.ucTeilbar.CheckedChanged += new System.EventHandler(this.control_ContentChanged);
            this.ucTeilbar.Leave += new System.EventHandler(this.control_Leave);
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(8, 132);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(64, 24);
            this.label5.TabIndex = 12;
            this.label5.Text = "Bearbeiter";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucBearbeiter
            // 
            this.ucBearbeiter.Location = new System.Drawing.Point(96, 132);
            this.ucBearbeiter.Name = "ucBearbeiter";
            this.ucBearbeiter.Size = new System.Drawing.Size(336, 24);
            this.ucBearbeiter.TabIndex = 8;
            // 
            // label18
            // 
            this.label18.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label18.Location = new System.Drawing.Point(448, 161);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(96, 24);
            this.label18.TabIndex = 24;
            this.label18.Text = "Techn.-Version";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbVersion
            // 
            this.tbVersion.BackColor = System.Drawing.Color.Beige;
            this.tbVersion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbVersion.Location = new System.Drawing.Point(552, 161);
            this.tbVersion.MaxLength = 11;
            this.tbVersion.Name = "tbVersion";
            this.tbVersion.Protected = true;
            this.tbVersion.ReadOnly = true;
            this.tbVersion.Size = new System.Drawing.Size(88, 21);
            this.tbVersion.TabIndex = 22;
            this.tbVersion.TabStop = false;
            // 
            // label24
            // 
            this.label24.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label24.Location = new System.Drawing.Point(448, 16);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(80, 24);
            this.label24.TabIndex = 22;
            this.label24.Text = "angelegt am";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateAngelegtAm
            // 
            this.dateAngelegtAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateAngelegtAm.Location = new System.Drawing.Point(552, 16);
            this.dateAngelegtAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateAngelegtAm.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateAngelegtAm.Name = "dateAngelegtAm";
            this.dateAngelegtAm.Protected = true;
            this.dateAngelegtAm.Size = new System.Drawing.Size(88, 24);
            this.dateAngelegtAm.TabIndex = 11;
            this.dateAngelegtAm.TabStop = false;
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(248, 14);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(48, 24);
            this.label17.TabIndex = 4;
            this.label17.Text = "Status";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobStatus
            // 
            this.cobStatus.Location = new System.Drawing.Point(296, 16);
            this.cobStatus.Name = "cobStatus";
            this.cobStatus.Size = new System.Drawing.Size(136, 23);
            this.cobStatus.TabIndex = 2;
            this.cobStatus.Text = "fenvitoComboBox2";
            this.cobStatus.SelectedIndexChanged += new System.EventHandler(this.control_ContentChanged);
            this.cobStatus.Leave += new System.EventHandler(this.control_Leave);
            this.cobStatus.LostFocus += new System.EventHandler(this.cobStatus_LostFocus);
            // 
            // label23
            // 
            this.label23.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label23.Location = new System.Drawing.Point(448, 103);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(64, 24);
            this.label23.TabIndex = 20;
            this.label23.Text = "gültig bis";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label22
            // 
            this.label22.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label22.Location = new System.Drawing.Point(448, 74);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(64, 24);
            this.label22.TabIndex = 18;
            this.label22.Text = "gültig von";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateGültigAB
            // 
            this.dateGültigAB.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateGültigAB.Location = new System.Drawing.Point(552, 74);
            this.dateGültigAB.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateGültigAB.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateGültigAB.Name = "dateGültigAB";
            this.dateGültigAB.Size = new System.Drawing.Size(88, 24);
            this.dateGültigAB.TabIndex = 14;
            this.dateGültigAB.ContentChanged += new System.EventHandler(this.control_ContentChanged);
            this.dateGültigAB.Leave += new System.EventHandler(this.control_Leave);
            // 
            // dateGültigBis
            // 
            this.dateGültigBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateGültigBis.Location = new System.Drawing.Point(552, 103);
            this.dateGültigBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateGültigBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateGültigBis.Name = "dateGültigBis";
            this.dateGültigBis.Size = new System.Drawing.Size(88, 24);
            this.dateGültigBis.TabIndex = 15;
            this.dateGültigBis.ContentChanged += new System.EventHandler(this.control_ContentChanged);
            this.dateGültigBis.Leave += new System.EventHandler(this.control_Leave);
            // 
            // label16
            // 
            this.label16.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(8, 161);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(72, 24);
            this.label16.TabIndex = 14;
            this.label16.Text = "Zeichn. Nr.";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbZeichnungsNummer
            // 
            this.tbZeichnungsNummer.BackColor = System.Drawing.Color.Beige;
            this.tbZeichnungsNummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZeichnungsNummer.Location = new System.Drawing.Point(96, 161);
            this.tbZeichnungsNummer.Name = "tbZeichnungsNummer";
            this.tbZeichnungsNummer.Protected = true;
            this.tbZeichnungsNummer.ReadOnly = true;
            this.tbZeichnungsNummer.Size = new System.Drawing.Size(203, 21);
            this.tbZeichnungsNummer.TabIndex = 18;
            this.tbZeichnungsNummer.TabStop = false;
            // 
            // tbNummerUBG
            // 
            this.tbNummerUBG.BackColor = System.Drawing.Color.Beige;
            this.tbNummerUBG.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNummerUBG.Location = new System.Drawing.Point(96, 16);
            this.tbNummerUBG.Name = "tbNummerUBG";
            this.tbNummerUBG.Protected = true;
            this.tbNummerUBG.ReadOnly = true;
            this.tbNummerUBG.Size = new System.Drawing.Size(144, 21);
            this.tbNummerUBG.TabIndex = 31;
            this.tbNummerUBG.TabStop = false;
            this.tbNummerUBG.Visible = false;
            // 
            // tabDokumente
            // 
            this.tabDokumente.Controls.Add(this.groupBox3);
            this.tabDokumente.Controls.Add(this.fenvitoSplitter1);
            this.tabDokumente.Controls.Add(this.docControl1);
            this.tabDokumente.Location = new System.Drawing.Point(4, 24);
            this.tabDokumente.Name = "tabDokumente";
            this.tabDokumente.Size = new System.Drawing.Size(986, 198);
            this.tabDokumente.TabIndex = 4;
            this.tabDokumente.Text = "Dokumente";
            this.tabDokumente.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.tabSprachenLangtext);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(688, 0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(298, 198);
            this.groupBox3.TabIndex = 54;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Langtext";
            // 
            // tabSprachenLangtext
            // 
        this.tabSprachenLangtext.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabSprachenLangtext.ControlGuid = new System.Guid("09409dc3-19f7-430f-863a-f90050adfdba");
            this.tabSprachenLangtext.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabSprachenLangtext.ItemSize = new System.Drawing.Size(52, 18);
            this.tabSprachenLangtext.Location = new System.Drawing.Point(3, 17);
        this.tabSprachenLangtext.MehrsprachenText = null;
            this.tabSprachenLangtext.Name = "tabSprachenLangtext";
            this.tabSprachenLangtext.Protected = false;
            this.tabSprachenLangtext.SelectedIndex = 0;
            this.tabSprachenLangtext.Size = new System.Drawing.Size(292, 178);
            this.tabSprachenLangtext.TabIndex = 3;
            this.tabSprachenLangtext.Text = "MehrsprachenTextTab";
            this.tabSprachenLangtext.User = null;
            this.tabSprachenLangtext.Leave += new System.EventHandler(this.tabSprachenLangtext_Leave);
            // 
            // fenvitoSplitter1
            // 
            this.fenvitoSplitter1.Location = new System.Drawing.Point(672, 0);
            this.fenvitoSplitter1.MinExtra = 250;
            this.fenvitoSplitter1.MinSize = 250;
            this.fenvitoSplitter1.Name = "fenvitoSplitter1";
            this.fenvitoSplitter1.Size = new System.Drawing.Size(16, 198);
            this.fenvitoSplitter1.TabIndex = 1;
            this.fenvitoSplitter1.TabStop = false;
            // 
            // docControl1
            // 
            this.docControl1.DocDataTable = null;
            this.docControl1.Dock = System.Windows.Forms.DockStyle.Left;
            this.docControl1.HalfProtected = false;
            this.docControl1.Location = new System.Drawing.Point(0, 0);
            this.docControl1.Name = "docControl1";
            this.docControl1.Protected = false;
            this.docControl1.Size = new System.Drawing.Size(672, 198);
            this.docControl1.TabIndex = 0;
            // 
            // tabKosten
            // 
            this.tabKosten.Controls.Add(this.ucKalkStaffelErgebnis);
            this.tabKosten.Controls.Add(this.groupBox7);
            this.tabKosten.Location = new System.Drawing.Point(4, 24);
            this.tabKosten.Name = "tabKosten";
            this.tabKosten.Size = new System.Drawing.Size(986, 198);
            this.tabKosten.TabIndex = 3;
            this.tabKosten.Text = "Kosten und Kalkulation";
            this.tabKosten.UseVisualStyleBackColor = true;
            this.tabKosten.Visible = false;
            // 
            // ucKalkStaffelErgebnis
            // 
            this.ucKalkStaffelErgebnis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucKalkStaffelErgebnis.Location = new System.Drawing.Point(432, 0);
            this.ucKalkStaffelErgebnis.Name = "ucKalkStaffelErgebnis";
            this.ucKalkStaffelErgebnis.Size = new System.Drawing.Size(554, 198);
            this.ucKalkStaffelErgebnis.TabIndex = 7;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.gbBezAus);
            this.groupBox7.Controls.Add(this.groupBox10);
            this.groupBox7.Controls.Add(this.ucDateWaWiÜbernommen);
            this.groupBox7.Controls.Add(this.label2);
            this.groupBox7.Controls.Add(this.label27);
            this.groupBox7.Controls.Add(this.label26);
            this.groupBox7.Controls.Add(this.ucBearbKalk);
            this.groupBox7.Controls.Add(this.ucDateKalkAm);
            this.groupBox7.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox7.Location = new System.Drawing.Point(0, 0);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(432, 198);
            this.groupBox7.TabIndex = 14;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "aktuelle Kalkulation";
            // 
            // gbBezAus
            // 
            this.gbBezAus.Controls.Add(this.rbAusBezProdmenge);
            this.gbBezAus.Controls.Add(this.rbAusBezGutmenge);
            this.gbBezAus.Location = new System.Drawing.Point(8, 148);
            this.gbBezAus.Name = "gbBezAus";
            this.gbBezAus.Size = new System.Drawing.Size(416, 44);
            this.gbBezAus.TabIndex = 94;
            this.gbBezAus.TabStop = false;
            this.gbBezAus.Text = "Berechnung variabler Ausschuss";
            // 
            // rbAusBezProdmenge
            // 
            this.rbAusBezProdmenge.AutoSize = true;
            this.rbAusBezProdmenge.Location = new System.Drawing.Point(200, 20);
            this.rbAusBezProdmenge.Name = "rbAusBezProdmenge";
            this.rbAusBezProdmenge.Size = new System.Drawing.Size(194, 19);
            this.rbAusBezProdmenge.TabIndex = 1;
            this.rbAusBezProdmenge.TabStop = true;
            this.rbAusBezProdmenge.Text = "abzügl. von Produktionsmenge";
            this.rbAusBezProdmenge.UseVisualStyleBackColor = true;
            this.rbAusBezProdmenge.CheckedChanged += new System.EventHandler(this.OnBezugAusschussChanged);
            // 
            // rbAusBezGutmenge
            // 
            this.rbAusBezGutmenge.AutoSize = true;
            this.rbAusBezGutmenge.Location = new System.Drawing.Point(8, 20);
            this.rbAusBezGutmenge.Name = "rbAusBezGutmenge";
            this.rbAusBezGutmenge.Size = new System.Drawing.Size(138, 19);
            this.rbAusBezGutmenge.TabIndex = 0;
            this.rbAusBezGutmenge.TabStop = true;
            this.rbAusBezGutmenge.Text = "zuzügl. zu Gutmenge";
            this.rbAusBezGutmenge.UseVisualStyleBackColor = true;
            this.rbAusBezGutmenge.CheckedChanged += new System.EventHandler(this.OnBezugAusschussChanged);
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.label4);
            this.groupBox10.Controls.Add(this.label7);
            this.groupBox10.Controls.Add(this.tbKalkBetriebsm);
            this.groupBox10.Controls.Add(this.label9);
            this.groupBox10.Controls.Add(this.label25);
            this.groupBox10.Controls.Add(this.tbKalkFremd);
            this.groupBox10.Controls.Add(this.label6);
            this.groupBox10.Controls.Add(this.tbKalkLohn);
            this.groupBox10.Controls.Add(this.label3);
            this.groupBox10.Controls.Add(this.label8);
            this.groupBox10.Controls.Add(this.tbKalkRess);
            this.groupBox10.Controls.Add(this.label12);
            this.groupBox10.Location = new System.Drawing.Point(8, 76);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(416, 72);
            this.groupBox10.TabIndex = 93;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "verwendete Zuschlagsfaktoren:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(8, 20);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 15);
            this.label4.TabIndex = 89;
            this.label4.Text = "Maschine";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(392, 44);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(16, 21);
            this.label7.TabIndex = 92;
            this.label7.Text = "%";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbKalkBetriebsm
            // 
            this.tbKalkBetriebsm.BackColor = System.Drawing.Color.Beige;
            this.tbKalkBetriebsm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbKalkBetriebsm.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKalkBetriebsm.Format = "";
            this.tbKalkBetriebsm.Location = new System.Drawing.Point(80, 44);
            this.tbKalkBetriebsm.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbKalkBetriebsm.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbKalkBetriebsm.Name = "tbKalkBetriebsm";
            this.tbKalkBetriebsm.Protected = true;
            this.tbKalkBetriebsm.ReadOnly = true;
            this.tbKalkBetriebsm.Size = new System.Drawing.Size(112, 21);
            this.tbKalkBetriebsm.TabIndex = 5;
            this.tbKalkBetriebsm.TabStop = false;
            this.tbKalkBetriebsm.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(392, 20);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(16, 21);
            this.label9.TabIndex = 91;
            this.label9.Text = "%";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label25.Location = new System.Drawing.Point(8, 44);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(50, 15);
            this.label25.TabIndex = 80;
            this.label25.Text = "Material";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbKalkFremd
            // 
            this.tbKalkFremd.BackColor = System.Drawing.Color.Beige;
            this.tbKalkFremd.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbKalkFremd.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKalkFremd.Format = "";
            this.tbKalkFremd.Location = new System.Drawing.Point(280, 20);
            this.tbKalkFremd.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbKalkFremd.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbKalkFremd.Name = "tbKalkFremd";
            this.tbKalkFremd.Protected = true;
            this.tbKalkFremd.ReadOnly = true;
            this.tbKalkFremd.Size = new System.Drawing.Size(112, 21);
            this.tbKalkFremd.TabIndex = 4;
            this.tbKalkFremd.TabStop = false;
            this.tbKalkFremd.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(232, 20);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(21, 15);
            this.label6.TabIndex = 78;
            this.label6.Text = "FL";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbKalkLohn
            // 
            this.tbKalkLohn.BackColor = System.Drawing.Color.Beige;
            this.tbKalkLohn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbKalkLohn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKalkLohn.Format = "";
            this.tbKalkLohn.Location = new System.Drawing.Point(280, 44);
            this.tbKalkLohn.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbKalkLohn.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbKalkLohn.Name = "tbKalkLohn";
            this.tbKalkLohn.Protected = true;
            this.tbKalkLohn.ReadOnly = true;
            this.tbKalkLohn.Size = new System.Drawing.Size(112, 21);
            this.tbKalkLohn.TabIndex = 6;
            this.tbKalkLohn.TabStop = false;
            this.tbKalkLohn.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(232, 44);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 15);
            this.label3.TabIndex = 79;
            this.label3.Text = "Lohn";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(192, 20);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(16, 21);
            this.label8.TabIndex = 86;
            this.label8.Text = "%";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbKalkRess
            // 
            this.tbKalkRess.BackColor = System.Drawing.Color.Beige;
            this.tbKalkRess.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbKalkRess.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKalkRess.Format = "";
            this.tbKalkRess.Location = new System.Drawing.Point(80, 20);
            this.tbKalkRess.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbKalkRess.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbKalkRess.Name = "tbKalkRess";
            this.tbKalkRess.Protected = true;
            this.tbKalkRess.ReadOnly = true;
            this.tbKalkRess.Size = new System.Drawing.Size(112, 21);
            this.tbKalkRess.TabIndex = 3;
            this.tbKalkRess.TabStop = false;
            this.tbKalkRess.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label12
            // 
            this.label12.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(192, 44);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(16, 21);
            this.label12.TabIndex = 88;
            this.label12.Text = "%";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucDateWaWiÜbernommen
            // 
            this.ucDateWaWiÜbernommen.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucDateWaWiÜbernommen.Location = new System.Drawing.Point(336, 24);
            this.ucDateWaWiÜbernommen.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucDateWaWiÜbernommen.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ucDateWaWiÜbernommen.Name = "ucDateWaWiÜbernommen";
            this.ucDateWaWiÜbernommen.Size = new System.Drawing.Size(86, 24);
            this.ucDateWaWiÜbernommen.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(200, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(104, 24);
            this.label2.TabIndex = 56;
            this.label2.Text = "übernommen am";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(8, 48);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(56, 24);
            this.label27.TabIndex = 55;
            this.label27.Text = "durch";
            this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label26
            // 
            this.label26.Location = new System.Drawing.Point(8, 24);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(80, 24);
            this.label26.TabIndex = 54;
            this.label26.Text = "kalkuliert am";
            this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucBearbKalk
            // 
            this.ucBearbKalk.Location = new System.Drawing.Point(88, 48);
            this.ucBearbKalk.Name = "ucBearbKalk";
            this.ucBearbKalk.Size = new System.Drawing.Size(336, 24);
            this.ucBearbKalk.TabIndex = 2;
            // 
            // ucDateKalkAm
            // 
            this.ucDateKalkAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucDateKalkAm.Location = new System.Drawing.Point(88, 24);
            this.ucDateKalkAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucDateKalkAm.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ucDateKalkAm.Name = "ucDateKalkAm";
            this.ucDateKalkAm.Size = new System.Drawing.Size(86, 24);
            this.ucDateKalkAm.TabIndex = 0;
            // 
            // tabDruckoption
            // 
            this.tabDruckoption.Controls.Add(this.fenvitoPanel1);
            this.tabDruckoption.Controls.Add(this.splitDruck);
            this.tabDruckoption.Controls.Add(this.techPrintCheckBox1);
            this.tabDruckoption.Location = new System.Drawing.Point(4, 24);
            this.tabDruckoption.Name = "tabDruckoption";
            this.tabDruckoption.Size = new System.Drawing.Size(986, 198);
            this.tabDruckoption.TabIndex = 5;
            this.tabDruckoption.Text = "Druck / Überführung";
            this.tabDruckoption.UseVisualStyleBackColor = true;
            // 
            // fenvitoPanel1
            // 
            this.fenvitoPanel1.Controls.Add(this.gbÜberführung);
            this.fenvitoPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fenvitoPanel1.Location = new System.Drawing.Point(399, 0);
            this.fenvitoPanel1.Name = "fenvitoPanel1";
            this.fenvitoPanel1.Size = new System.Drawing.Size(587, 198);
            this.fenvitoPanel1.TabIndex = 4;
            // 
            // gbÜberführung
            // 
            this.gbÜberführung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gbÜberführung.Controls.Add(this.uctechnologieÜberführung);
            this.gbÜberführung.Location = new System.Drawing.Point(4, 0);
            this.gbÜberführung.Name = "gbÜberführung";
            this.gbÜberführung.Size = new System.Drawing.Size(582, 189);
            this.gbÜberführung.TabIndex = 2;
            this.gbÜberführung.TabStop = false;
            this.gbÜberführung.Text = "Überführung in Artikel Langtext";
            // 
            // uctechnologieÜberführung
            // 
            this.uctechnologieÜberführung.AktTechnologie = null;
            this.uctechnologieÜberführung.AktTechPos = null;
            this.uctechnologieÜberführung.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.uctechnologieÜberführung.Location = new System.Drawing.Point(8, 17);
            this.uctechnologieÜberführung.Name = "uctechnologieÜberführung";
            this.uctechnologieÜberführung.Size = new System.Drawing.Size(568, 170);
            this.uctechnologieÜberführung.TabIndex = 0;
            // 
            // splitDruck
            // 
            this.splitDruck.Location = new System.Drawing.Point(387, 0);
            this.splitDruck.MinExtra = 550;
            this.splitDruck.MinSize = 387;
            this.splitDruck.Name = "splitDruck";
            this.splitDruck.Size = new System.Drawing.Size(12, 198);
            this.splitDruck.TabIndex = 3;
            this.splitDruck.TabStop = false;
            this.splitDruck.Visible = false;
            // 
            // techPrintCheckBox1
            // 
            this.techPrintCheckBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.techPrintCheckBox1.Location = new System.Drawing.Point(0, 0);
            this.techPrintCheckBox1.Name = "techPrintCheckBox1";
            this.techPrintCheckBox1.Size = new System.Drawing.Size(387, 198);
            this.techPrintCheckBox1.TabIndex = 0;
            // 
            // tabVerantwortungsbereiche
            // 
            this.tabVerantwortungsbereiche.Controls.Add(this.techVerantwortungBereichControl);
            this.tabVerantwortungsbereiche.Location = new System.Drawing.Point(4, 24);
            this.tabVerantwortungsbereiche.Name = "tabVerantwortungsbereiche";
            this.tabVerantwortungsbereiche.Size = new System.Drawing.Size(986, 198);
            this.tabVerantwortungsbereiche.TabIndex = 6;
            this.tabVerantwortungsbereiche.Text = "Verantwortungsbereiche";
            this.tabVerantwortungsbereiche.UseVisualStyleBackColor = true;
            // 
            // techVerantwortungBereichControl
            // 
            this.techVerantwortungBereichControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.techVerantwortungBereichControl.Location = new System.Drawing.Point(0, 0);
            this.techVerantwortungBereichControl.Name = "techVerantwortungBereichControl";
            this.techVerantwortungBereichControl.Protected = false;
            this.techVerantwortungBereichControl.Size = new System.Drawing.Size(986, 198);
            this.techVerantwortungBereichControl.TabIndex = 0;
            this.techVerantwortungBereichControl.VerantwortungsBereicheGeändert += new System.EventHandler(this.techVerantwortungBereichControl_VerantwortungsBereicheGeändert);
            // 
            // tabHistory
            // 
            this.tabHistory.Controls.Add(this.logControl1);
            this.tabHistory.Location = new System.Drawing.Point(4, 24);
            this.tabHistory.Name = "tabHistory";
            this.tabHistory.Size = new System.Drawing.Size(986, 198);
            this.tabHistory.TabIndex = 7;
            this.tabHistory.Text = "Historie";
            this.tabHistory.UseVisualStyleBackColor = true;
            // 
            // logControl1
            // 
            this.logControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logControl1.Location = new System.Drawing.Point(0, 0);
            this.logControl1.Name = "logControl1";
            this.logControl1.Size = new System.Drawing.Size(986, 198);
            this.logControl1.TabIndex = 0;
            // 
            // tabKopien
            // 
            this.tabKopien.Controls.Add(this.gbKopien);
            this.tabKopien.Location = new System.Drawing.Point(4, 24);
            this.tabKopien.Name = "tabKopien";
            this.tabKopien.Size = new System.Drawing.Size(986, 198);
            this.tabKopien.TabIndex = 8;
            this.tabKopien.Text = "Kopien";
            this.tabKopien.UseVisualStyleBackColor = true;
            // 
            // gbKopien
            // 
            this.gbKopien.Controls.Add(this.lvKopien);
            this.gbKopien.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbKopien.Location = new System.Drawing.Point(0, 0);
            this.gbKopien.Name = "gbKopien";
            this.gbKopien.Size = new System.Drawing.Size(986, 198);
            this.gbKopien.TabIndex = 0;
            this.gbKopien.TabStop = false;
            // 
            // lvKopien
            // 
            this.lvKopien.AllowColumnReorder = true;
            this.lvKopien.BackColor = System.Drawing.SystemColors.Window;
            this.lvKopien.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chKopien,
            this.chKopienGeändert});
            this.lvKopien.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvKopien.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvKopien.FullRowSelect = true;
            this.lvKopien.GridLines = true;
            this.lvKopien.HideSelection = false;
            this.lvKopien.Location = new System.Drawing.Point(3, 17);
            this.lvKopien.Name = "lvKopien";
            this.lvKopien.Protected = false;
            this.lvKopien.Size = new System.Drawing.Size(980, 178);
            this.lvKopien.TabIndex = 0;
            this.lvKopien.UseCompatibleStateImageBehavior = false;
            this.lvKopien.View = System.Windows.Forms.View.Details;
            this.lvKopien.FenvitoFontHeight = 14;
            this.lvKopien.ItemActivate += new System.EventHandler(this.lvKopien_ItemActivate);
            // 
            // chKopien
            // 
            this.chKopien.Text = "Kopien dieser Technologie (Baugruppen)";
            this.chKopien.Width = 816;
            // 
            // chKopienGeändert
            // 
            this.chKopienGeändert.Text = "letzte Änderung";
            this.chKopienGeändert.Width = 160;
            // 
            // tabPage1
            // 
            this.tabPage1.ImageIndex = 0;
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(324, 152);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Neu";
            this.tabPage1.Visible = false;
            // 
            // tabPage2
            // 
            this.tabPage2.ImageIndex = 0;
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(292, 274);
            this.tabPage2.TabIndex = 0;
            this.tabPage2.Text = "Neu";
            this.tabPage2.Visible = false;
            // 
            // tcListview
            // 
            this.tcListview.ControlGuid = new System.Guid("0f6efa7d-4a4b-4731-977e-c07680ec746e");
            this.tcListview.Controls.Add(this.tabPosition);
            this.tcListview.Controls.Add(this.tabStruktur);
            this.tcListview.Controls.Add(this.tabMenge);
            this.tcListview.Controls.Add(this.tabLager);
            this.tcListview.Controls.Add(this.tabLagerStruktur);
            this.tcListview.Controls.Add(this.tabBaugruppen);
            this.tcListview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcListview.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tcListview.ItemSize = new System.Drawing.Size(53, 20);
            this.tcListview.Location = new System.Drawing.Point(0, 283);
            this.tcListview.Name = "tcListview";
            this.tcListview.SelectedIndex = 0;
            this.tcListview.Size = new System.Drawing.Size(1000, 301);
            this.tcListview.TabIndex = 0;
            this.tcListview.SelectedIndexChanged += new System.EventHandler(this.tcListview_SelectedIndexChanged);
            // 
            // tabPosition
            // 
            this.tabPosition.Controls.Add(this.tlvArbeitsgänge);
            this.tabPosition.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tabPosition.Location = new System.Drawing.Point(4, 24);
            this.tabPosition.Name = "tabPosition";
            this.tabPosition.Size = new System.Drawing.Size(992, 273);
            this.tabPosition.TabIndex = 1;
            this.tabPosition.Text = "Technologieposition";
            this.tabPosition.UseVisualStyleBackColor = true;
            // 
            // tlvArbeitsgänge
            // 
            this.tlvArbeitsgänge.AllowColumnReorder = true;
            this.tlvArbeitsgänge.AllowDrop = true;
            this.tlvArbeitsgänge.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tlvArbeitsgänge.BackColor = System.Drawing.SystemColors.Window;
            this.tlvArbeitsgänge.CollapseOnDblClick = false;
            treeListViewItemCollectionComparer1.Column = 0;
            treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tlvArbeitsgänge.Comparer = treeListViewItemCollectionComparer1;
            this.tlvArbeitsgänge.DruckenErmöglichen = false;
            this.tlvArbeitsgänge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tlvArbeitsgänge.GridLines = true;
            this.tlvArbeitsgänge.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.tlvArbeitsgänge.HideSelection = false;
            this.tlvArbeitsgänge.IsSortable = false;
            this.tlvArbeitsgänge.Location = new System.Drawing.Point(1, 3);
            this.tlvArbeitsgänge.MultiSelect = true;
            this.tlvArbeitsgänge.Name = "tlvArbeitsgänge";
            this.tlvArbeitsgänge.NeuItemActivated = true;
            this.tlvArbeitsgänge.Protected = false;
            this.tlvArbeitsgänge.Size = new System.Drawing.Size(989, 268);
            this.tlvArbeitsgänge.SucheErmöglichen = false;
            this.tlvArbeitsgänge.TabIndex = 0;
            this.tlvArbeitsgänge.UseCompatibleStateImageBehavior = false;
            this.tlvArbeitsgänge.FenvitoFontHeight = 14;
            this.tlvArbeitsgänge.ItemPosBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.tlvArbeitsgänge_ItemPosBearbeiten);
            this.tlvArbeitsgänge.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.tlvArbeitsgänge_ItemHinzufügen);
            this.tlvArbeitsgänge.ItemPosBearbeitenStamm += new WindowsControlLibrary.ListViewEditEventHandler(this.tlvArbeitsgänge_ItemPosBearbeitenStamm);
            this.tlvArbeitsgänge.ItemPosBaugruppeSynchronisieren += new WindowsControlLibrary.ListViewEditEventHandler(this.tlvArbeitsgänge_ItemPosBaugruppeSynchronisieren);
            this.tlvArbeitsgänge.ItemPosKopieren += new WindowsControlLibrary.ListViewEditEventHandler(this.tlvArbeitsgänge_ItemPosKopieren);
            this.tlvArbeitsgänge.ItemLöschen += new WindowsControlLibrary.ListViewEditEventHandler(this.tlvArbeitsgänge_ItemLöschen);
            this.tlvArbeitsgänge.ItemBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.tlvArbeitsgänge_ItemBearbeiten);
            this.tlvArbeitsgänge.SelectedIndexChanged += new System.EventHandler(this.tlvArbeitsgänge_SelectedIndexChanged);
            // 
            // tabStruktur
            // 
            this.tabStruktur.Controls.Add(this.ucStruktur);
            this.tabStruktur.Location = new System.Drawing.Point(4, 24);
            this.tabStruktur.Name = "tabStruktur";
            this.tabStruktur.Size = new System.Drawing.Size(992, 273);
            this.tabStruktur.TabIndex = 3;
            this.tabStruktur.Text = "Mengenübersicht";
            this.tabStruktur.UseVisualStyleBackColor = true;
            // 
            // ucStruktur
            // 
            this.ucStruktur.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ucStruktur.Location = new System.Drawing.Point(1, 3);
            this.ucStruktur.Name = "ucStruktur";
            this.ucStruktur.Protected = false;
            this.ucStruktur.Size = new System.Drawing.Size(989, 268);
            this.ucStruktur.TabIndex = 0;
            // 
            // tabMenge
            // 
            this.tabMenge.Controls.Add(this.ucMengen);
            this.tabMenge.Location = new System.Drawing.Point(4, 24);
            this.tabMenge.Name = "tabMenge";
            this.tabMenge.Size = new System.Drawing.Size(992, 273);
            this.tabMenge.TabIndex = 2;
            this.tabMenge.Text = "Mengenstückliste";
            this.tabMenge.UseVisualStyleBackColor = true;
            this.tabMenge.Visible = false;
            // 
            // ucMengen
            // 
            this.ucMengen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ucMengen.Location = new System.Drawing.Point(1, 3);
            this.ucMengen.Name = "ucMengen";
            this.ucMengen.Protected = false;
            this.ucMengen.Size = new System.Drawing.Size(989, 268);
            this.ucMengen.TabIndex = 2;
            // 
            // tabLager
            // 
            this.tabLager.Controls.Add(this.ucLager);
            this.tabLager.Location = new System.Drawing.Point(4, 24);
            this.tabLager.Name = "tabLager";
            this.tabLager.Size = new System.Drawing.Size(992, 273);
            this.tabLager.TabIndex = 4;
            this.tabLager.Text = "Lagerübersicht";
            this.tabLager.UseVisualStyleBackColor = true;
            // 
            // ucLager
            // 
            this.ucLager.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ucLager.Location = new System.Drawing.Point(1, 3);
            this.ucLager.Name = "ucLager";
            this.ucLager.Protected = false;
            this.ucLager.Size = new System.Drawing.Size(989, 268);
            this.ucLager.TabIndex = 0;
            // 
            // tabLagerStruktur
            // 
            this.tabLagerStruktur.Controls.Add(this.ucLagerStruktur);
            this.tabLagerStruktur.Location = new System.Drawing.Point(4, 24);
            this.tabLagerStruktur.Name = "tabLagerStruktur";
            this.tabLagerStruktur.Size = new System.Drawing.Size(992, 273);
            this.tabLagerStruktur.TabIndex = 5;
            this.tabLagerStruktur.Text = "Lagerstrukturübersicht";
            this.tabLagerStruktur.UseVisualStyleBackColor = true;
            // 
            // ucLagerStruktur
            // 
            this.ucLagerStruktur.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ucLagerStruktur.Location = new System.Drawing.Point(1, 3);
            this.ucLagerStruktur.Name = "ucLagerStruktur";
            this.ucLagerStruktur.Protected = false;
            this.ucLagerStruktur.Size = new System.Drawing.Size(989, 268);
            this.ucLagerStruktur.TabIndex = 0;
            // 
            // tabBaugruppen
            // 
            this.tabBaugruppen.Controls.Add(this.tlvBaugruppenhierarchie);
            this.tabBaugruppen.Location = new System.Drawing.Point(4, 24);
            this.tabBaugruppen.Name = "tabBaugruppen";
            this.tabBaugruppen.Size = new System.Drawing.Size(992, 273);
            this.tabBaugruppen.TabIndex = 6;
            this.tabBaugruppen.Text = "Baugruppenhierarchie";
            this.tabBaugruppen.UseVisualStyleBackColor = true;
            // 
            // tlvBaugruppenhierarchie
            // 
            this.tlvBaugruppenhierarchie.AllowColumnReorder = true;
            this.tlvBaugruppenhierarchie.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tlvBaugruppenhierarchie.BackColor = System.Drawing.SystemColors.Window;
            this.tlvBaugruppenhierarchie.CollapseOnDblClick = true;
            this.tlvBaugruppenhierarchie.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chHierTechnr,
            this.chHierBez1,
            this.chHierBez2,
            this.chHierPosition,
            this.chHierAGNr,
            this.chHierAGBez1,
            this.chHierAGBez2});
            treeListViewItemCollectionComparer2.Column = 0;
            treeListViewItemCollectionComparer2.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tlvBaugruppenhierarchie.Comparer = treeListViewItemCollectionComparer2;
            this.tlvBaugruppenhierarchie.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tlvBaugruppenhierarchie.GridLines = true;
            this.tlvBaugruppenhierarchie.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.tlvBaugruppenhierarchie.HideSelection = false;
            this.tlvBaugruppenhierarchie.IsSortable = false;
            this.tlvBaugruppenhierarchie.Location = new System.Drawing.Point(1, 3);
            this.tlvBaugruppenhierarchie.Name = "tlvBaugruppenhierarchie";
            this.tlvBaugruppenhierarchie.Protected = false;
            this.tlvBaugruppenhierarchie.Size = new System.Drawing.Size(989, 268);
            this.tlvBaugruppenhierarchie.SucheErmöglichen = false;
            this.tlvBaugruppenhierarchie.TabIndex = 0;
            this.tlvBaugruppenhierarchie.UseCompatibleStateImageBehavior = false;
            this.tlvBaugruppenhierarchie.FenvitoFontHeight = 14;
            this.tlvBaugruppenhierarchie.ItemActivate += new System.EventHandler(this.tlvBaugruppenhierarchie_ItemActivate);
            // 
            // chHierTechnr
            // 
            this.chHierTechnr.Text = "Technologienummer";
            this.chHierTechnr.Width = 213;
            // 
            // chHierBez1
            // 
            this.chHierBez1.Text = "Tech.-Bezeichnung 1";
            this.chHierBez1.Width = 175;
            // 
            // chHierBez2
            // 
            this.chHierBez2.DisplayIndex = 5;
            this.chHierBez2.Text = "Tech.-Bezeichnung 2";
            // 
            // chHierPosition
            // 
            this.chHierPosition.DisplayIndex = 2;
            this.chHierPosition.Text = "Position";
            this.chHierPosition.Width = 120;
            // 
            // chHierAGNr
            // 
            this.chHierAGNr.DisplayIndex = 3;
            this.chHierAGNr.Text = "Arbeitsgang-Nr.";
            this.chHierAGNr.Width = 120;
            // 
            // chHierAGBez1
            // 
            this.chHierAGBez1.DisplayIndex = 4;
            this.chHierAGBez1.Text = "Arbeitsgang-Bezeichnung 1";
            this.chHierAGBez1.Width = 221;
            // 
            // chHierAGBez2
            // 
            this.chHierAGBez2.Text = "Arbeitsgang-Bezeichnung 2";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "down.gif");
            this.imageList1.Images.SetKeyName(4, "up.gif");
            // 
            // fenvitoSplitter2
            // 
            this.fenvitoSplitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.fenvitoSplitter2.Location = new System.Drawing.Point(0, 584);
            this.fenvitoSplitter2.MinExtra = 200;
            this.fenvitoSplitter2.MinSize = 46;
            this.fenvitoSplitter2.Name = "fenvitoSplitter2";
            this.fenvitoSplitter2.Size = new System.Drawing.Size(1000, 14);
            this.fenvitoSplitter2.TabIndex = 47;
            this.fenvitoSplitter2.TabStop = false;
            // 
            // techPosDetailInfoPanel
            // 
            this.techPosDetailInfoPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.techPosDetailInfoPanel.Location = new System.Drawing.Point(0, 598);
            this.techPosDetailInfoPanel.Name = "techPosDetailInfoPanel";
            this.techPosDetailInfoPanel.Size = new System.Drawing.Size(1000, 42);
            this.techPosDetailInfoPanel.TabIndex = 5;
            // 
            // TechnologieEditForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(1000, 640);
            this.Controls.Add(this.tcListview);
            this.Controls.Add(this.fenvitoSplitter2);
            this.Controls.Add(this.techPosDetailInfoPanel);
            this.Controls.Add(this.groupBox2);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TechnologieEditForm";
            this.Text = "Technologie bearbeiten";
            this.Closed += new System.EventHandler(this.TechnologieEditForm_Closed);
            this.Load += new System.EventHandler(this.TechnologieEditForm_Load);
            this.Resize += new System.EventHandler(this.TechnologieEditForm_Resize);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.Controls.SetChildIndex(this.groupBox2, 0);
            this.Controls.SetChildIndex(this.techPosDetailInfoPanel, 0);
            this.Controls.SetChildIndex(this.fenvitoSplitter2, 0);
            this.Controls.SetChildIndex(this.tcListview, 0);
            this.groupBox2.ResumeLayout(false);
            this.tcHeader.ResumeLayout(false);
            this.tabStammdaten.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.gbMain.ResumeLayout(false);
            this.gbMain.PerformLayout();
            this.tabDokumente.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.tabKosten.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.gbBezAus.ResumeLayout(false);
            this.gbBezAus.PerformLayout();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.tabDruckoption.ResumeLayout(false);
            this.fenvitoPanel1.ResumeLayout(false);
            this.gbÜberführung.ResumeLayout(false);
            this.tabVerantwortungsbereiche.ResumeLayout(false);
            this.tabHistory.ResumeLayout(false);
            this.tabKopien.ResumeLayout(false);
            this.gbKopien.ResumeLayout(false);
            this.tcListview.ResumeLayout(false);
            this.tabPosition.ResumeLayout(false);
            this.tabStruktur.ResumeLayout(false);
            this.tabMenge.ResumeLayout(false);
            this.tabLager.ResumeLayout(false);
            this.tabLagerStruktur.ResumeLayout(false);
            this.tabBaugruppen.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
