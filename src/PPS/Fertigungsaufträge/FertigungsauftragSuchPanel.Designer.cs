namespace PPS.Fertigungsaufträge
{
    partial class FertigungsauftragSuchPanel
    {
        ///<summary>
        ///Designeroberfläche
        ///</summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FertigungsauftragSuchPanel));
            System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1 = new System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.tcOptionen = new WindowsControlLibrary.FenvitoTabControl();
            this.tabErweiterteOptionen = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.panelOptionen = new System.Windows.Forms.Panel();
            this.buErwSuchEinst = new System.Windows.Forms.Button();
            this.laStatus = new WindowsControlLibrary.FenvitoLabel();
            this.laFertiggestelltZuProzentMin = new WindowsControlLibrary.FenvitoLabel();
            this.tbFertiggestelltZuMin = new WindowsControlLibrary.IntegerTextBox();
            this.cbAbgeschlossen = new WindowsControlLibrary.FenvitoCheckBox();
            this.cobArt = new System.Windows.Forms.ComboBox();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.cbArchiviert = new WindowsControlLibrary.FenvitoCheckBox();
            this.ucEinzusteuern = new WindowsControlLibrary.FenvitoDatePicker();
            this.fenvitoLabel3 = new WindowsControlLibrary.FenvitoLabel();
            this.FertiggestelltZuMin = new WindowsControlLibrary.FenvitoLabel();
            this.cbErstellt = new WindowsControlLibrary.FenvitoCheckBox();
            this.laEinzusteuern = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel2 = new WindowsControlLibrary.FenvitoLabel();
            this.laFertiggestelltZuProzentMax = new WindowsControlLibrary.FenvitoLabel();
            this.cbTerminiert = new WindowsControlLibrary.FenvitoCheckBox();
            this.laFertig = new WindowsControlLibrary.FenvitoLabel();
            this.ucErsteller = new Benutzerverwaltung.UserPicker();
            this.cbEingesteuert = new WindowsControlLibrary.FenvitoCheckBox();
            this.ucFertig = new WindowsControlLibrary.FenvitoDatePicker();
            this.cbAusgesteuert = new WindowsControlLibrary.FenvitoCheckBox();
            this.FertiggestelltZuMax = new WindowsControlLibrary.FenvitoLabel();
            this.cbDisponiert = new WindowsControlLibrary.FenvitoCheckBox();
            this.ucLiefernBis = new WindowsControlLibrary.FenvitoDatePicker();
            this.tbFertiggestelltZuMax = new WindowsControlLibrary.IntegerTextBox();
            this.ucBearbeiter = new Benutzerverwaltung.UserPicker();
            this.tabLEF = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbLEFschon = new WindowsControlLibrary.FenvitoRadioButton();
            this.rbLEFnochNicht = new WindowsControlLibrary.FenvitoRadioButton();
            this.rbLEFalle = new WindowsControlLibrary.FenvitoRadioButton();
            this.rbLEFnichtVollständig = new WindowsControlLibrary.FenvitoRadioButton();
            this.cbFremdleistungen = new WindowsControlLibrary.FenvitoCheckBox();
            this.ucKunde = new KundenModul.KundenPicker();
            this.laRessource = new WindowsControlLibrary.FenvitoLabel();
            this.cobResTyp = new WindowsControlLibrary.FenvitoComboBox();
            this.ucRessource = new PPS.RessourcenPicker();
            this.cbRekursiv = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbBaugruppen = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbMaterial = new WindowsControlLibrary.FenvitoCheckBox();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.ucMaterial = new ArtikelModul.ArtikelPicker();
            this.laErgebnis = new WindowsControlLibrary.FenvitoLabel();
            this.buErweitern = new WindowsControlLibrary.FenvitoButton();
            this.cobSuchfelder = new System.Windows.Forms.ComboBox();
            this.laSuche = new WindowsControlLibrary.FenvitoLabel();
            this.tbSuche = new WindowsControlLibrary.FenvitoTextBox();
            this.cbEinstellungenSpeichern = new WindowsControlLibrary.FenvitoCheckBox();
            this.gbErgebnisse = new System.Windows.Forms.GroupBox();
            this.vlvSearchResults = new ToolTipVirtualListView();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.chAuftragnummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung2 = new System.Windows.Forms.ColumnHeader();
            this.chTechnologienummer = new System.Windows.Forms.ColumnHeader();
            this.chZeichnungsNummer = new System.Windows.Forms.ColumnHeader();
            this.chPositionen = new System.Windows.Forms.ColumnHeader();
            this.chArchiv = new System.Windows.Forms.ColumnHeader();
            this.chFertigZuProzent = new System.Windows.Forms.ColumnHeader();
            this.chSollmenge = new System.Windows.Forms.ColumnHeader();
            this.chZusatzmenge = new System.Windows.Forms.ColumnHeader();
            this.chGutmenge = new System.Windows.Forms.ColumnHeader();
            this.chNacharbeit = new System.Windows.Forms.ColumnHeader();
            this.chAusschuss = new System.Windows.Forms.ColumnHeader();
            this.chFertigZum = new System.Windows.Forms.ColumnHeader();
            this.chEingesteuertAm = new System.Windows.Forms.ColumnHeader();
            this.chFertiggestelltAm = new System.Windows.Forms.ColumnHeader();
            this.chMaterialscheine = new System.Windows.Forms.ColumnHeader();
            this.chLohnscheine = new System.Windows.Forms.ColumnHeader();
            this.chKooperationaufträge = new System.Windows.Forms.ColumnHeader();
            this.chProdDLSchein = new System.Windows.Forms.ColumnHeader();
            this.chWunschstart = new System.Windows.Forms.ColumnHeader();
            this.chWunschEnde = new System.Windows.Forms.ColumnHeader();
            this.chLiefernBis = new System.Windows.Forms.ColumnHeader();
            this.chKunde = new System.Windows.Forms.ColumnHeader();
            this.chAuftrag = new System.Windows.Forms.ColumnHeader();
            this.chKundenauftragsnummer = new System.Windows.Forms.ColumnHeader();
            this.chBaugruppe = new System.Windows.Forms.ColumnHeader();
            this.chBearbeiter = new System.Windows.Forms.ColumnHeader();
            this.chErstelltVon = new System.Windows.Forms.ColumnHeader();
            this.ilAusrufezeichen = new System.Windows.Forms.ImageList(this.components);
            this.tabControl1 = new WindowsControlLibrary.FenvitoTabControl();
            this.tabAngebote = new System.Windows.Forms.TabPage();
            this.gbAngebote = new System.Windows.Forms.GroupBox();
            this.tabStruktur = new System.Windows.Forms.TabPage();
            this.panelErgebnisse = new System.Windows.Forms.Panel();
            this.fenvitoSplitter1 = new WindowsControlLibrary.FenvitoSplitter();
            this.gbAngeschlosseneAuftraege = new System.Windows.Forms.GroupBox();
            this.lvUnterauftraege = new WindowsControlLibrary.SpecialControls.PPSComponentTreeView();
            this.chUAuftragsNr = new System.Windows.Forms.ColumnHeader();
            this.chUTechNr = new System.Windows.Forms.ColumnHeader();
            this.chUStatus = new System.Windows.Forms.ColumnHeader();
            this.chUTechBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chUSoll = new System.Windows.Forms.ColumnHeader();
            this.chUZusatz = new System.Windows.Forms.ColumnHeader();
            this.chUGut = new System.Windows.Forms.ColumnHeader();
            this.chUNacharbeit = new System.Windows.Forms.ColumnHeader();
            this.chUAuschuss = new System.Windows.Forms.ColumnHeader();
            this.chUFertigZum = new System.Windows.Forms.ColumnHeader();
            this.chUEingesteuertAm = new System.Windows.Forms.ColumnHeader();
            this.chUFertigAm = new System.Windows.Forms.ColumnHeader();
            this.chUMaterialliste = new System.Windows.Forms.ColumnHeader();
            this.chULohnschein = new System.Windows.Forms.ColumnHeader();
            this.chUKooperation = new System.Windows.Forms.ColumnHeader();
            this.chUDurchlaufschein = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tabAlleAufträge = new System.Windows.Forms.TabPage();
            this.gbAlleAufträge = new System.Windows.Forms.GroupBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.gbSuche.SuspendLayout();
            this.tcOptionen.SuspendLayout();
            this.tabErweiterteOptionen.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panelOptionen.SuspendLayout();
            this.tabLEF.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gbErgebnisse.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabAngebote.SuspendLayout();
            this.tabStruktur.SuspendLayout();
            this.panelErgebnisse.SuspendLayout();
            this.gbAngeschlosseneAuftraege.SuspendLayout();
            this.tabAlleAufträge.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.tcOptionen);
            this.gbSuche.Controls.Add(this.cbFremdleistungen);
            this.gbSuche.Controls.Add(this.ucKunde);
            this.gbSuche.Controls.Add(this.laRessource);
            this.gbSuche.Controls.Add(this.cobResTyp);
            this.gbSuche.Controls.Add(this.ucRessource);
            this.gbSuche.Controls.Add(this.cbRekursiv);
            this.gbSuche.Controls.Add(this.cbBaugruppen);
            this.gbSuche.Controls.Add(this.cbMaterial);
            this.gbSuche.Controls.Add(this.label3);
            this.gbSuche.Controls.Add(this.label1);
            this.gbSuche.Controls.Add(this.ucMaterial);
            this.gbSuche.Controls.Add(this.laErgebnis);
            this.gbSuche.Controls.Add(this.buErweitern);
            this.gbSuche.Controls.Add(this.cobSuchfelder);
            this.gbSuche.Controls.Add(this.laSuche);
            this.gbSuche.Controls.Add(this.tbSuche);
            this.gbSuche.Controls.Add(this.cbEinstellungenSpeichern);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(928, 202);
            this.gbSuche.TabIndex = 0;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // tcOptionen
            // 
            this.tcOptionen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcOptionen.ControlGuid = new System.Guid("84975592-0e3a-4cbc-9a72-e230d47d5cd4");
            this.tcOptionen.Controls.Add(this.tabErweiterteOptionen);
            this.tcOptionen.Controls.Add(this.tabLEF);
            this.tcOptionen.Location = new System.Drawing.Point(396, 10);
            this.tcOptionen.Name = "tcOptionen";
            this.tcOptionen.SelectedIndex = 0;
            this.tcOptionen.Size = new System.Drawing.Size(528, 188);
            this.tcOptionen.TabIndex = 75;
            // 
            // tabErweiterteOptionen
            // 
            this.tabErweiterteOptionen.Controls.Add(this.groupBox2);
            this.tabErweiterteOptionen.Location = new System.Drawing.Point(4, 24);
            this.tabErweiterteOptionen.Name = "tabErweiterteOptionen";
            this.tabErweiterteOptionen.Size = new System.Drawing.Size(520, 160);
            this.tabErweiterteOptionen.TabIndex = 0;
            this.tabErweiterteOptionen.Text = "erweiterte Optionen";
            this.tabErweiterteOptionen.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.panelOptionen);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(520, 160);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            // 
            // panelOptionen
            // 
            this.panelOptionen.Controls.Add(this.buErwSuchEinst);
            this.panelOptionen.Controls.Add(this.laStatus);
            this.panelOptionen.Controls.Add(this.laFertiggestelltZuProzentMin);
            this.panelOptionen.Controls.Add(this.tbFertiggestelltZuMin);
            this.panelOptionen.Controls.Add(this.cbAbgeschlossen);
            this.panelOptionen.Controls.Add(this.cobArt);
            this.panelOptionen.Controls.Add(this.label2);
            this.panelOptionen.Controls.Add(this.cbArchiviert);
            this.panelOptionen.Controls.Add(this.ucEinzusteuern);
            this.panelOptionen.Controls.Add(this.fenvitoLabel3);
            this.panelOptionen.Controls.Add(this.FertiggestelltZuMin);
            this.panelOptionen.Controls.Add(this.cbErstellt);
            this.panelOptionen.Controls.Add(this.laEinzusteuern);
            this.panelOptionen.Controls.Add(this.fenvitoLabel2);
            this.panelOptionen.Controls.Add(this.laFertiggestelltZuProzentMax);
            this.panelOptionen.Controls.Add(this.cbTerminiert);
            this.panelOptionen.Controls.Add(this.laFertig);
            this.panelOptionen.Controls.Add(this.ucErsteller);
            this.panelOptionen.Controls.Add(this.cbEingesteuert);
            this.panelOptionen.Controls.Add(this.ucFertig);
            this.panelOptionen.Controls.Add(this.cbAusgesteuert);
            this.panelOptionen.Controls.Add(this.FertiggestelltZuMax);
            this.panelOptionen.Controls.Add(this.cbDisponiert);
            this.panelOptionen.Controls.Add(this.ucLiefernBis);
            this.panelOptionen.Controls.Add(this.tbFertiggestelltZuMax);
            this.panelOptionen.Controls.Add(this.ucBearbeiter);
            this.panelOptionen.Location = new System.Drawing.Point(4, 8);
            this.panelOptionen.Name = "panelOptionen";
            this.panelOptionen.Size = new System.Drawing.Size(512, 149);
            this.panelOptionen.TabIndex = 76;
            // 
            // buErwSuchEinst
            // 
            this.buErwSuchEinst.Image = ((System.Drawing.Image)(resources.GetObject("buErwSuchEinst.Image")));
            this.buErwSuchEinst.Location = new System.Drawing.Point(456, 60);
            this.buErwSuchEinst.Name = "buErwSuchEinst";
            this.buErwSuchEinst.Size = new System.Drawing.Size(32, 28);
            this.buErwSuchEinst.TabIndex = 65;
            this.toolTip.SetToolTip(this.buErwSuchEinst, "erweiterte Sucheinstellungen");
            this.buErwSuchEinst.Click += new System.EventHandler(this.buErwSuchEinst_Click);
            // 
            // laStatus
            // 
            this.laStatus.Location = new System.Drawing.Point(132, 4);
            this.laStatus.Name = "laStatus";
            this.laStatus.Size = new System.Drawing.Size(64, 24);
            this.laStatus.TabIndex = 5;
            this.laStatus.Text = "Typ";
            this.laStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laFertiggestelltZuProzentMin
            // 
            this.laFertiggestelltZuProzentMin.Location = new System.Drawing.Point(492, 2);
            this.laFertiggestelltZuProzentMin.Name = "laFertiggestelltZuProzentMin";
            this.laFertiggestelltZuProzentMin.Size = new System.Drawing.Size(24, 24);
            this.laFertiggestelltZuProzentMin.TabIndex = 15;
            this.laFertiggestelltZuProzentMin.Text = "%";
            this.laFertiggestelltZuProzentMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbFertiggestelltZuMin
            // 
            this.tbFertiggestelltZuMin.BackColor = System.Drawing.SystemColors.Window;
            this.tbFertiggestelltZuMin.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbFertiggestelltZuMin.Location = new System.Drawing.Point(452, 4);
            this.tbFertiggestelltZuMin.MaxLength = 10;
            this.tbFertiggestelltZuMin.MinValue = 0;
            this.tbFertiggestelltZuMin.Name = "tbFertiggestelltZuMin";
            this.tbFertiggestelltZuMin.Size = new System.Drawing.Size(40, 21);
            this.tbFertiggestelltZuMin.TabIndex = 50;
            this.tbFertiggestelltZuMin.ContentChanged += new System.EventHandler(this.tbFertiggestelltZu_ContentChanged);
            // 
            // cbAbgeschlossen
            // 
            this.cbAbgeschlossen.AutoSize = true;
            this.cbAbgeschlossen.Location = new System.Drawing.Point(4, 106);
            this.cbAbgeschlossen.Name = "cbAbgeschlossen";
            this.cbAbgeschlossen.Size = new System.Drawing.Size(112, 19);
            this.cbAbgeschlossen.TabIndex = 33;
            this.cbAbgeschlossen.Text = "abgeschlossen";
            // 
            // cobArt
            // 
            this.cobArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobArt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cobArt.ItemHeight = 15;
            this.cobArt.Location = new System.Drawing.Point(244, 4);
            this.cobArt.Name = "cobArt";
            this.cobArt.Size = new System.Drawing.Size(88, 23);
            this.cobArt.TabIndex = 35;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(133, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 24);
            this.label2.TabIndex = 19;
            this.label2.Text = "Lieferung bis";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbArchiviert
            // 
            this.cbArchiviert.AutoSize = true;
            this.cbArchiviert.Location = new System.Drawing.Point(4, 126);
            this.cbArchiviert.Name = "cbArchiviert";
            this.cbArchiviert.Size = new System.Drawing.Size(75, 19);
            this.cbArchiviert.TabIndex = 34;
            this.cbArchiviert.Text = "archiviert";
            // 
            // ucEinzusteuern
            // 
            this.ucEinzusteuern.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucEinzusteuern.Location = new System.Drawing.Point(244, 76);
            this.ucEinzusteuern.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucEinzusteuern.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ucEinzusteuern.Name = "ucEinzusteuern";
            this.ucEinzusteuern.AllowEmpty = true;
            this.ucEinzusteuern.Size = new System.Drawing.Size(88, 24);
            this.ucEinzusteuern.TabIndex = 40;
            // 
            // fenvitoLabel3
            // 
            this.fenvitoLabel3.Location = new System.Drawing.Point(133, 100);
            this.fenvitoLabel3.Name = "fenvitoLabel3";
            this.fenvitoLabel3.Size = new System.Drawing.Size(103, 24);
            this.fenvitoLabel3.TabIndex = 64;
            this.fenvitoLabel3.Text = "lzt. Bearbeiter";
            this.fenvitoLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FertiggestelltZuMin
            // 
            this.FertiggestelltZuMin.Location = new System.Drawing.Point(364, 2);
            this.FertiggestelltZuMin.Name = "FertiggestelltZuMin";
            this.FertiggestelltZuMin.Size = new System.Drawing.Size(88, 24);
            this.FertiggestelltZuMin.TabIndex = 13;
            this.FertiggestelltZuMin.Text = "fertig zu  >=";
            this.FertiggestelltZuMin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbErstellt
            // 
            this.cbErstellt.AutoSize = true;
            this.cbErstellt.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(194)))), ((int)(((byte)(188)))));
            this.cbErstellt.Checked = true;
            this.cbErstellt.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbErstellt.Location = new System.Drawing.Point(4, 6);
            this.cbErstellt.Name = "cbErstellt";
            this.cbErstellt.Size = new System.Drawing.Size(66, 19);
            this.cbErstellt.TabIndex = 28;
            this.cbErstellt.Text = "erstellt ";
            this.cbErstellt.UseVisualStyleBackColor = false;
            // 
            // laEinzusteuern
            // 
            this.laEinzusteuern.Location = new System.Drawing.Point(133, 76);
            this.laEinzusteuern.Name = "laEinzusteuern";
            this.laEinzusteuern.Size = new System.Drawing.Size(102, 24);
            this.laEinzusteuern.TabIndex = 9;
            this.laEinzusteuern.Text = "einzusteuern bis";
            this.laEinzusteuern.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel2
            // 
            this.fenvitoLabel2.Location = new System.Drawing.Point(133, 124);
            this.fenvitoLabel2.Name = "fenvitoLabel2";
            this.fenvitoLabel2.Size = new System.Drawing.Size(95, 24);
            this.fenvitoLabel2.TabIndex = 63;
            this.fenvitoLabel2.Text = "erstellt von";
            this.fenvitoLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laFertiggestelltZuProzentMax
            // 
            this.laFertiggestelltZuProzentMax.Location = new System.Drawing.Point(492, 26);
            this.laFertiggestelltZuProzentMax.Name = "laFertiggestelltZuProzentMax";
            this.laFertiggestelltZuProzentMax.Size = new System.Drawing.Size(24, 24);
            this.laFertiggestelltZuProzentMax.TabIndex = 27;
            this.laFertiggestelltZuProzentMax.Text = "%";
            this.laFertiggestelltZuProzentMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbTerminiert
            // 
            this.cbTerminiert.AutoSize = true;
            this.cbTerminiert.Checked = true;
            this.cbTerminiert.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbTerminiert.Location = new System.Drawing.Point(4, 26);
            this.cbTerminiert.Name = "cbTerminiert";
            this.cbTerminiert.Size = new System.Drawing.Size(81, 19);
            this.cbTerminiert.TabIndex = 29;
            this.cbTerminiert.Text = "terminiert ";
            // 
            // laFertig
            // 
            this.laFertig.Location = new System.Drawing.Point(133, 52);
            this.laFertig.Name = "laFertig";
            this.laFertig.Size = new System.Drawing.Size(64, 24);
            this.laFertig.TabIndex = 7;
            this.laFertig.Text = "fertig zum";
            this.laFertig.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucErsteller
            // 
            this.ucErsteller.Location = new System.Drawing.Point(244, 124);
            this.ucErsteller.Name = "ucErsteller";
            this.ucErsteller.Size = new System.Drawing.Size(248, 24);
            this.ucErsteller.TabIndex = 46;
            this.ucErsteller.ContentChanged += new System.EventHandler(this.ucErsteller_ContentChanged);
            this.ucErsteller.Validated += new System.EventHandler(this.ucErsteller_Validated);
            // 
            // cbEingesteuert
            // 
            this.cbEingesteuert.AutoSize = true;
            this.cbEingesteuert.Checked = true;
            this.cbEingesteuert.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbEingesteuert.Location = new System.Drawing.Point(4, 66);
            this.cbEingesteuert.Name = "cbEingesteuert";
            this.cbEingesteuert.Size = new System.Drawing.Size(98, 19);
            this.cbEingesteuert.TabIndex = 31;
            this.cbEingesteuert.Text = "eingesteuert ";
            // 
            // ucFertig
            // 
            this.ucFertig.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucFertig.Location = new System.Drawing.Point(244, 52);
            this.ucFertig.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucFertig.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ucFertig.Name = "ucFertig";
            this.ucFertig.AllowEmpty = true;
            this.ucFertig.Size = new System.Drawing.Size(88, 24);
            this.ucFertig.TabIndex = 39;
            // 
            // cbAusgesteuert
            // 
            this.cbAusgesteuert.AutoSize = true;
            this.cbAusgesteuert.Checked = true;
            this.cbAusgesteuert.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAusgesteuert.Location = new System.Drawing.Point(4, 86);
            this.cbAusgesteuert.Name = "cbAusgesteuert";
            this.cbAusgesteuert.Size = new System.Drawing.Size(102, 19);
            this.cbAusgesteuert.TabIndex = 32;
            this.cbAusgesteuert.Text = "ausgesteuert ";
            // 
            // FertiggestelltZuMax
            // 
            this.FertiggestelltZuMax.Location = new System.Drawing.Point(428, 26);
            this.FertiggestelltZuMax.Name = "FertiggestelltZuMax";
            this.FertiggestelltZuMax.Size = new System.Drawing.Size(24, 24);
            this.FertiggestelltZuMax.TabIndex = 25;
            this.FertiggestelltZuMax.Text = "<=";
            this.FertiggestelltZuMax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbDisponiert
            // 
            this.cbDisponiert.AutoSize = true;
            this.cbDisponiert.Checked = true;
            this.cbDisponiert.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbDisponiert.Location = new System.Drawing.Point(4, 46);
            this.cbDisponiert.Name = "cbDisponiert";
            this.cbDisponiert.Size = new System.Drawing.Size(84, 19);
            this.cbDisponiert.TabIndex = 30;
            this.cbDisponiert.Text = "disponiert ";
            // 
            // ucLiefernBis
            // 
            this.ucLiefernBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucLiefernBis.Location = new System.Drawing.Point(244, 28);
            this.ucLiefernBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucLiefernBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ucLiefernBis.Name = "ucLiefernBis";
            this.ucLiefernBis.AllowEmpty = true;
            this.ucLiefernBis.Size = new System.Drawing.Size(88, 24);
            this.ucLiefernBis.TabIndex = 38;
            // 
            // tbFertiggestelltZuMax
            // 
            this.tbFertiggestelltZuMax.BackColor = System.Drawing.SystemColors.Window;
            this.tbFertiggestelltZuMax.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbFertiggestelltZuMax.Location = new System.Drawing.Point(452, 28);
            this.tbFertiggestelltZuMax.MaxLength = 10;
            this.tbFertiggestelltZuMax.MinValue = 0;
            this.tbFertiggestelltZuMax.Name = "tbFertiggestelltZuMax";
            this.tbFertiggestelltZuMax.Size = new System.Drawing.Size(40, 21);
            this.tbFertiggestelltZuMax.TabIndex = 52;
            this.tbFertiggestelltZuMax.ContentChanged += new System.EventHandler(this.tbFertiggestelltZu_ContentChanged);
            // 
            // ucBearbeiter
            // 
            this.ucBearbeiter.Location = new System.Drawing.Point(244, 100);
            this.ucBearbeiter.Name = "ucBearbeiter";
            this.ucBearbeiter.Size = new System.Drawing.Size(248, 24);
            this.ucBearbeiter.TabIndex = 45;
            this.ucBearbeiter.ContentChanged += new System.EventHandler(this.ucBearbeiter_ContentChanged);
            this.ucBearbeiter.Validated += new System.EventHandler(this.ucBearbeiter_Validated);
            // 
            // tabLEF
            // 
            this.tabLEF.Controls.Add(this.groupBox1);
            this.tabLEF.Location = new System.Drawing.Point(4, 24);
            this.tabLEF.Name = "tabLEF";
            this.tabLEF.Size = new System.Drawing.Size(520, 166);
            this.tabLEF.TabIndex = 1;
            this.tabLEF.Text = "Filter für Leitstand manuell";
            this.tabLEF.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbLEFschon);
            this.groupBox1.Controls.Add(this.rbLEFnochNicht);
            this.groupBox1.Controls.Add(this.rbLEFalle);
            this.groupBox1.Controls.Add(this.rbLEFnichtVollständig);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(520, 166);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // rbLEFschon
            // 
            this.rbLEFschon.AutoSize = true;
            this.rbLEFschon.Location = new System.Drawing.Point(8, 35);
            this.rbLEFschon.Name = "rbLEFschon";
            this.rbLEFschon.Size = new System.Drawing.Size(361, 19);
            this.rbLEFschon.TabIndex = 1;
            this.rbLEFschon.Text = "nur in den \'Leitstand manuell\' eingeplante Fertigungsaufträge";
            this.rbLEFschon.UseVisualStyleBackColor = true;
            this.rbLEFschon.CheckedChanged += new System.EventHandler(this.rbLEFschon_CheckedChanged);
            // 
            // rbLEFnochNicht
            // 
            this.rbLEFnochNicht.AutoSize = true;
            this.rbLEFnochNicht.Location = new System.Drawing.Point(8, 56);
            this.rbLEFnochNicht.Name = "rbLEFnochNicht";
            this.rbLEFnochNicht.Size = new System.Drawing.Size(420, 19);
            this.rbLEFnochNicht.TabIndex = 2;
            this.rbLEFnochNicht.Text = "nur noch nicht in den \'Leitstand manuell\' eingeplante Fertigungsaufträge";
            this.rbLEFnochNicht.UseVisualStyleBackColor = true;
            this.rbLEFnochNicht.CheckedChanged += new System.EventHandler(this.rbLEFnochNicht_CheckedChanged);
            // 
            // rbLEFalle
            // 
            this.rbLEFalle.AutoSize = true;
            this.rbLEFalle.BackColor = System.Drawing.SystemColors.Control;
            this.rbLEFalle.Checked = true;
            this.rbLEFalle.Location = new System.Drawing.Point(8, 14);
            this.rbLEFalle.Name = "rbLEFalle";
            this.rbLEFalle.Size = new System.Drawing.Size(152, 19);
            this.rbLEFalle.TabIndex = 0;
            this.rbLEFalle.TabStop = true;
            this.rbLEFalle.Text = "alle Fertigungsaufträge";
            this.rbLEFalle.UseVisualStyleBackColor = false;
            this.rbLEFalle.CheckedChanged += new System.EventHandler(this.rbLEFalle_CheckedChanged);
            // 
            // rbLEFnichtVollständig
            // 
            this.rbLEFnichtVollständig.AutoSize = true;
            this.rbLEFnichtVollständig.Location = new System.Drawing.Point(8, 77);
            this.rbLEFnichtVollständig.Name = "rbLEFnichtVollständig";
            this.rbLEFnichtVollständig.Size = new System.Drawing.Size(431, 19);
            this.rbLEFnichtVollständig.TabIndex = 3;
            this.rbLEFnichtVollständig.Text = "nicht vollständig in den \'Leitstand manuell\' eingeplante Fertigungsaufträge";
            this.rbLEFnichtVollständig.UseVisualStyleBackColor = true;
            this.rbLEFnichtVollständig.CheckedChanged += new System.EventHandler(this.rbLEFnichtVollständig_CheckedChanged);
            // 
            // cbFremdleistungen
            // 
            this.cbFremdleistungen.AutoSize = true;
            this.cbFremdleistungen.Checked = true;
            this.cbFremdleistungen.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFremdleistungen.Location = new System.Drawing.Point(297, 74);
            this.cbFremdleistungen.Name = "cbFremdleistungen";
            this.cbFremdleistungen.Size = new System.Drawing.Size(77, 19);
            this.cbFremdleistungen.TabIndex = 44;
            this.cbFremdleistungen.Text = "FL-Artikel";
            this.toolTip.SetToolTip(this.cbFremdleistungen, "sucht nach Fertigungsaufträgen mit dem angegebenen Fremdleistungsartikel");
            // 
            // ucKunde
            // 
            this.ucKunde.KundenNummer = "";
            this.ucKunde.KundeValidieren = true;
            this.ucKunde.Location = new System.Drawing.Point(96, 135);
            this.ucKunde.Name = "ucKunde";
            this.ucKunde.Size = new System.Drawing.Size(280, 24);
            this.ucKunde.TabIndex = 18;
            this.ucKunde.AuswahlGeändert += new System.EventHandler(this.ucKunde_AuswahlGeändert);
            // 
            // laRessource
            // 
            this.laRessource.AutoSize = true;
            this.laRessource.Location = new System.Drawing.Point(8, 105);
            this.laRessource.Name = "laRessource";
            this.laRessource.Size = new System.Drawing.Size(68, 15);
            this.laRessource.TabIndex = 47;
            this.laRessource.Text = "Ressource";
            this.laRessource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobResTyp
            // 
            this.cobResTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobResTyp.Location = new System.Drawing.Point(96, 100);
            this.cobResTyp.Name = "cobResTyp";
            this.cobResTyp.Size = new System.Drawing.Size(124, 23);
            this.cobResTyp.TabIndex = 45;
            this.cobResTyp.SelectedIndexChanged += new System.EventHandler(this.cobResTyp_SelectedIndexChanged);
            // 
            // ucRessource
            // 
            this.ucRessource.Location = new System.Drawing.Point(220, 101);
            this.ucRessource.Name = "ucRessource";
            this.ucRessource.Ressource = null;
            this.ucRessource.RessourcenNummer = "";
            this.ucRessource.Size = new System.Drawing.Size(156, 23);
            this.ucRessource.TabIndex = 46;
            this.ucRessource.Typ = WindowsControlLibrary.SpecialControls.StrukturTyp.Ressource;
            this.ucRessource.AuswahlGeändert += new System.EventHandler(this.ucRessource_AuswahlGeändert);
            // 
            // cbRekursiv
            // 
            this.cbRekursiv.Checked = true;
            this.cbRekursiv.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbRekursiv.Location = new System.Drawing.Point(197, 74);
            this.cbRekursiv.Name = "cbRekursiv";
            this.cbRekursiv.Size = new System.Drawing.Size(96, 18);
            this.cbRekursiv.TabIndex = 43;
            this.cbRekursiv.Text = "BG gestaffelt";
            this.toolTip.SetToolTip(this.cbRekursiv, "sucht auch nach Fertigungsaufträgen mit der gegebenen Unterbaugruppe in tieferen" +
        " Ebenen (Suche kann lange dauern)");
            // 
            // cbBaugruppen
            // 
            this.cbBaugruppen.Checked = true;
            this.cbBaugruppen.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbBaugruppen.Location = new System.Drawing.Point(148, 74);
            this.cbBaugruppen.Name = "cbBaugruppen";
            this.cbBaugruppen.Size = new System.Drawing.Size(48, 18);
            this.cbBaugruppen.TabIndex = 42;
            this.cbBaugruppen.Text = "BG";
            this.toolTip.SetToolTip(this.cbBaugruppen, "sucht nach Fertigungsaufträgen mit gegebener Baugruppe in der ersten Ebene");
            // 
            // cbMaterial
            // 
            this.cbMaterial.Checked = true;
            this.cbMaterial.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMaterial.Location = new System.Drawing.Point(96, 74);
            this.cbMaterial.Name = "cbMaterial";
            this.cbMaterial.Size = new System.Drawing.Size(48, 18);
            this.cbMaterial.TabIndex = 40;
            this.cbMaterial.Text = "Mat.";
            this.toolTip.SetToolTip(this.cbMaterial, "sucht nach Fertigungsaufträgen mit gegebenem Material");
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 134);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 24);
            this.label3.TabIndex = 21;
            this.label3.Text = "Kunde";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 52);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 16);
            this.label1.TabIndex = 18;
            this.label1.Text = "Material";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucMaterial
            // 
            this.ucMaterial.Artikel = null;
            this.ucMaterial.ArtikelNummer = "";
            this.ucMaterial.ArtikelValidieren = true;
            this.ucMaterial.Location = new System.Drawing.Point(96, 49);
            this.ucMaterial.Name = "ucMaterial";
            this.ucMaterial.Size = new System.Drawing.Size(280, 21);
            this.ucMaterial.TabIndex = 17;
            this.ucMaterial.AuswahlGeändert += new System.EventHandler(this.ucMaterial_AuswahlGeändert);
            // 
            // laErgebnis
            // 
            this.laErgebnis.Location = new System.Drawing.Point(7, 171);
            this.laErgebnis.Name = "laErgebnis";
            this.laErgebnis.Size = new System.Drawing.Size(2, 21);
            this.laErgebnis.TabIndex = 4;
            this.laErgebnis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(280, 170);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(96, 23);
            this.buErweitern.TabIndex = 20;
            this.buErweitern.Text = "Erweitern";
            this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
            // 
            // cobSuchfelder
            // 
            this.cobSuchfelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchfelder.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cobSuchfelder.ItemHeight = 15;
            this.cobSuchfelder.Location = new System.Drawing.Point(272, 15);
            this.cobSuchfelder.Name = "cobSuchfelder";
            this.cobSuchfelder.Size = new System.Drawing.Size(104, 23);
            this.cobSuchfelder.TabIndex = 2;
            // 
            // laSuche
            // 
            this.laSuche.Location = new System.Drawing.Point(8, 14);
            this.laSuche.Name = "laSuche";
            this.laSuche.Size = new System.Drawing.Size(80, 24);
            this.laSuche.TabIndex = 0;
            this.laSuche.Text = "Suchbegriffe";
            this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSuche
            // 
            this.tbSuche.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuche.Location = new System.Drawing.Point(96, 16);
            this.tbSuche.Name = "tbSuche";
            this.tbSuche.Size = new System.Drawing.Size(170, 21);
            this.tbSuche.TabIndex = 0;
            this.tbSuche.Tag = "-";
            this.tbSuche.Text = " ";
            // 
            // cbEinstellungenSpeichern
            // 
            this.cbEinstellungenSpeichern.AutoSize = true;
            this.cbEinstellungenSpeichern.Location = new System.Drawing.Point(548, 128);
            this.cbEinstellungenSpeichern.Name = "cbEinstellungenSpeichern";
            this.cbEinstellungenSpeichern.Size = new System.Drawing.Size(135, 19);
            this.cbEinstellungenSpeichern.TabIndex = 66;
            this.cbEinstellungenSpeichern.Text = "Suchfilter speichern";
            this.cbEinstellungenSpeichern.CheckedChanged += new System.EventHandler(this.cbEinstellungenSpeichern_CheckedChanged);
            // 
            // gbErgebnisse
            // 
            this.gbErgebnisse.Controls.Add(this.vlvSearchResults);
            this.gbErgebnisse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbErgebnisse.Location = new System.Drawing.Point(0, 0);
            this.gbErgebnisse.Name = "gbErgebnisse";
            this.gbErgebnisse.Size = new System.Drawing.Size(920, 219);
            this.gbErgebnisse.TabIndex = 2;
            this.gbErgebnisse.TabStop = false;
            this.gbErgebnisse.Text = "Suchergebnisse";
            // 
            // vlvSearchResults
            // 
            this.vlvSearchResults.AllowColumnReorder = true;
            this.vlvSearchResults.BackColor = System.Drawing.SystemColors.Window;
            this.vlvSearchResults.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chTyp,
            this.chStatus,
            this.chAuftragnummer,
            this.chBezeichnung,
            this.chBezeichnung2,
            this.chTechnologienummer,
            this.chZeichnungsNummer,
            this.chPositionen,
            this.chArchiv,
            this.chFertigZuProzent,
            this.chSollmenge,
            this.chZusatzmenge,
            this.chGutmenge,
            this.chNacharbeit,
            this.chAusschuss,
            this.chFertigZum,
            this.chEingesteuertAm,
            this.chFertiggestelltAm,
            this.chMaterialscheine,
            this.chLohnscheine,
            this.chKooperationaufträge,
            this.chProdDLSchein,
            this.chWunschstart,
            this.chWunschEnde,
            this.chLiefernBis,
            this.chKunde,
            this.chAuftrag,
            this.chKundenauftragsnummer,
            this.chBaugruppe,
            this.chBearbeiter,
            this.chErstelltVon});
            this.vlvSearchResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vlvSearchResults.ForeColor = System.Drawing.SystemColors.ControlText;
            this.vlvSearchResults.FullRowSelect = true;
            this.vlvSearchResults.GridLines = true;
            this.vlvSearchResults.HideSelection = false;
            this.vlvSearchResults.InitialDelay = 100;
            this.vlvSearchResults.Location = new System.Drawing.Point(3, 17);
            this.vlvSearchResults.Name = "vlvSearchResults";
            this.vlvSearchResults.Protected = false;
            this.vlvSearchResults.ReshowDelay = 0;
            this.vlvSearchResults.Size = new System.Drawing.Size(914, 199);
            this.vlvSearchResults.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.vlvSearchResults.TabIndex = 0;
            this.vlvSearchResults.UseCompatibleStateImageBehavior = false;
            this.vlvSearchResults.View = System.Windows.Forms.View.Details;
            this.vlvSearchResults.QueryItem += new WindowsControlLibrary.QueryItemHandler(this.vlvSearchResults_QueryItem);
            this.vlvSearchResults.QueryTooltipText += new ToolTipVirtualListView.QueryTooltipTextHandler(this.vlvSearchResult_QueryToolTipText);
            this.vlvSearchResults.SelectedIndexChanged += new System.EventHandler(this.vlvSearchResults_SelectedIndexChanged);
            // 
            // chTyp
            // 
            this.chTyp.Text = "Typ";
            this.chTyp.Width = 36;
            // 
            // chStatus
            // 
            this.chStatus.Text = "Status";
            this.chStatus.Width = 58;
            // 
            // chAuftragnummer
            // 
            this.chAuftragnummer.Text = "Auftrag Nr.";
            this.chAuftragnummer.Width = 76;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 100;
            // 
            // chBezeichnung2
            // 
            this.chBezeichnung2.Text = "Bezeichnung 2";
            this.chBezeichnung2.Width = 100;
            // 
            // chTechnologienummer
            // 
            this.chTechnologienummer.Text = "Technologie Nr.";
            this.chTechnologienummer.Width = 101;
            // 
            // chZeichnungsNummer
            // 
            this.chZeichnungsNummer.Text = "Zeichn. Nr.";
            this.chZeichnungsNummer.Width = 72;
            // 
            // chPositionen
            // 
            this.chPositionen.Text = "Anzahl Pos.";
            this.chPositionen.Width = 78;
            // 
            // chArchiv
            // 
            this.chArchiv.Text = "archiviert";
            this.chArchiv.Width = 65;
            // 
            // chFertigZuProzent
            // 
            this.chFertigZuProzent.Text = "fertig zu";
            this.chFertigZuProzent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chFertigZuProzent.Width = 57;
            // 
            // chSollmenge
            // 
            this.chSollmenge.Text = "Sollmenge";
            this.chSollmenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSollmenge.Width = 73;
            // 
            // chZusatzmenge
            // 
            this.chZusatzmenge.Text = "Zusatzmenge";
            this.chZusatzmenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chZusatzmenge.Width = 90;
            // 
            // chGutmenge
            // 
            this.chGutmenge.Text = "Gutmenge";
            this.chGutmenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chGutmenge.Width = 66;
            // 
            // chNacharbeit
            // 
            this.chNacharbeit.Text = "Nacharbeit";
            this.chNacharbeit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chNacharbeit.Width = 72;
            // 
            // chAusschuss
            // 
            this.chAusschuss.Text = "Ausschuss";
            this.chAusschuss.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAusschuss.Width = 74;
            // 
            // chFertigZum
            // 
            this.chFertigZum.Text = "fertig zum";
            this.chFertigZum.Width = 67;
            // 
            // chEingesteuertAm
            // 
            this.chEingesteuertAm.Text = "eingesteuert am";
            this.chEingesteuertAm.Width = 101;
            // 
            // chFertiggestelltAm
            // 
            this.chFertiggestelltAm.Text = "fertiggestellt am";
            this.chFertiggestelltAm.Width = 103;
            // 
            // chMaterialscheine
            // 
            this.chMaterialscheine.Text = "Materialliste";
            this.chMaterialscheine.Width = 82;
            // 
            // chLohnscheine
            // 
            this.chLohnscheine.Text = "Lohnscheine";
            this.chLohnscheine.Width = 89;
            // 
            // chKooperationaufträge
            // 
            this.chKooperationaufträge.Text = "Kooperationsaufträge";
            // 
            // chProdDLSchein
            // 
            this.chProdDLSchein.Text = "PDLS";
            // 
            // chWunschstart
            // 
            this.chWunschstart.Text = "FA-Start";
            // 
            // chWunschEnde
            // 
            this.chWunschEnde.Text = "FA-Ende";
            // 
            // chLiefernBis
            // 
            this.chLiefernBis.Text = "Liefertermin";
            // 
            // chKunde
            // 
            this.chKunde.Text = "Kunde";
            this.chKunde.Width = 200;
            // 
            // chAuftrag
            // 
            this.chAuftrag.Text = "Auftrags.-Nr.";
            // 
            // chKundenauftragsnummer
            // 
            this.chKundenauftragsnummer.Text = "Kundenauftragsnummer";
            // 
            // chBaugruppe
            // 
            this.chBaugruppe.Text = "enthält BG";
            // 
            // chBearbeiter
            // 
            this.chBearbeiter.Text = "Bearbeiter";
            // 
            // chErstelltVon
            // 
            this.chErstelltVon.Text = "erstellt von";
            // 
            // ilAusrufezeichen
            // 
            this.ilAusrufezeichen.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilAusrufezeichen.ImageStream")));
            this.ilAusrufezeichen.TransparentColor = System.Drawing.Color.Transparent;
            this.ilAusrufezeichen.Images.SetKeyName(0, "");
            this.ilAusrufezeichen.Images.SetKeyName(1, "");
            // 
            // tabControl1
            // 
            this.tabControl1.ControlGuid = new System.Guid("3ed372ac-6e5a-44f7-95f6-8c559b23e94c");
            this.tabControl1.Controls.Add(this.tabAngebote);
            this.tabControl1.Controls.Add(this.tabStruktur);
            this.tabControl1.Controls.Add(this.tabAlleAufträge);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 202);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(928, 378);
            this.tabControl1.TabIndex = 5;
            // 
            // tabAngebote
            // 
            this.tabAngebote.Controls.Add(this.gbAngebote);
            this.tabAngebote.Location = new System.Drawing.Point(4, 24);
            this.tabAngebote.Name = "tabAngebote";
            this.tabAngebote.Size = new System.Drawing.Size(920, 350);
            this.tabAngebote.TabIndex = 2;
            this.tabAngebote.Text = "Angebote";
            // 
            // gbAngebote
            // 
            this.gbAngebote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbAngebote.Location = new System.Drawing.Point(0, 0);
            this.gbAngebote.Name = "gbAngebote";
            this.gbAngebote.Size = new System.Drawing.Size(920, 350);
            this.gbAngebote.TabIndex = 0;
            this.gbAngebote.TabStop = false;
            this.gbAngebote.Text = "Suchergebnisse";
            // 
            // tabStruktur
            // 
            this.tabStruktur.Controls.Add(this.panelErgebnisse);
            this.tabStruktur.Controls.Add(this.fenvitoSplitter1);
            this.tabStruktur.Controls.Add(this.gbAngeschlosseneAuftraege);
            this.tabStruktur.Location = new System.Drawing.Point(4, 24);
            this.tabStruktur.Name = "tabStruktur";
            this.tabStruktur.Size = new System.Drawing.Size(920, 342);
            this.tabStruktur.TabIndex = 1;
            this.tabStruktur.Text = "Aufträge";
            this.tabStruktur.Resize += new System.EventHandler(this.tabStruktur_Resize);
            // 
            // panelErgebnisse
            // 
            this.panelErgebnisse.Controls.Add(this.gbErgebnisse);
            this.panelErgebnisse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelErgebnisse.Location = new System.Drawing.Point(0, 0);
            this.panelErgebnisse.Name = "panelErgebnisse";
            this.panelErgebnisse.Size = new System.Drawing.Size(920, 219);
            this.panelErgebnisse.TabIndex = 7;
            // 
            // fenvitoSplitter1
            // 
            this.fenvitoSplitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.fenvitoSplitter1.Location = new System.Drawing.Point(0, 219);
            this.fenvitoSplitter1.MinExtra = 100;
            this.fenvitoSplitter1.MinSize = 100;
            this.fenvitoSplitter1.Name = "fenvitoSplitter1";
            this.fenvitoSplitter1.Size = new System.Drawing.Size(920, 15);
            this.fenvitoSplitter1.TabIndex = 6;
            this.fenvitoSplitter1.TabStop = false;
            // 
            // gbAngeschlosseneAuftraege
            // 
            this.gbAngeschlosseneAuftraege.Controls.Add(this.lvUnterauftraege);
            this.gbAngeschlosseneAuftraege.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gbAngeschlosseneAuftraege.Location = new System.Drawing.Point(0, 234);
            this.gbAngeschlosseneAuftraege.Name = "gbAngeschlosseneAuftraege";
            this.gbAngeschlosseneAuftraege.Size = new System.Drawing.Size(920, 108);
            this.gbAngeschlosseneAuftraege.TabIndex = 5;
            this.gbAngeschlosseneAuftraege.TabStop = false;
            this.gbAngeschlosseneAuftraege.Text = "Unteraufträge";
            // 
            // lvUnterauftraege
            // 
            this.lvUnterauftraege.AllowColumnReorder = true;
            this.lvUnterauftraege.BackColor = System.Drawing.SystemColors.Window;
            this.lvUnterauftraege.CollapseOnDblClick = true;
            this.lvUnterauftraege.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chUAuftragsNr,
            this.chUTechNr,
            this.chUStatus,
            this.chUTechBezeichnung,
            this.chUSoll,
            this.chUZusatz,
            this.chUGut,
            this.chUNacharbeit,
            this.chUAuschuss,
            this.chUFertigZum,
            this.chUEingesteuertAm,
            this.chUFertigAm,
            this.chUMaterialliste,
            this.chULohnschein,
            this.chUKooperation,
            this.chUDurchlaufschein});
            treeListViewItemCollectionComparer1.Column = 0;
            treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.lvUnterauftraege.Comparer = treeListViewItemCollectionComparer1;
            this.lvUnterauftraege.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvUnterauftraege.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvUnterauftraege.GridLines = true;
            this.lvUnterauftraege.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvUnterauftraege.HideSelection = false;
            this.lvUnterauftraege.IsSortable = false;
            this.lvUnterauftraege.Location = new System.Drawing.Point(3, 17);
            this.lvUnterauftraege.Name = "lvUnterauftraege";
            this.lvUnterauftraege.Protected = false;
            this.lvUnterauftraege.Size = new System.Drawing.Size(914, 88);
            this.lvUnterauftraege.SmallImageList = this.imageList1;
            this.lvUnterauftraege.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvUnterauftraege.SucheErmöglichen = false;
            this.lvUnterauftraege.TabIndex = 0;
            this.lvUnterauftraege.UseCompatibleStateImageBehavior = false;
            this.lvUnterauftraege.DoubleClick += new System.EventHandler(this.OnUnterauftrag_DoubleClick);
            // 
            // chUAuftragsNr
            // 
            this.chUAuftragsNr.Text = "Auftrags-Nr.";
            this.chUAuftragsNr.Width = 74;
            // 
            // chUTechNr
            // 
            this.chUTechNr.Text = "Technologie-Nr.";
            this.chUTechNr.Width = 105;
            // 
            // chUStatus
            // 
            this.chUStatus.Text = "Status";
            this.chUStatus.Width = 94;
            // 
            // chUTechBezeichnung
            // 
            this.chUTechBezeichnung.Text = "Bezeichnung";
            this.chUTechBezeichnung.Width = 103;
            // 
            // chUSoll
            // 
            this.chUSoll.Text = "Sollmenge";
            this.chUSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chUSoll.Width = 76;
            // 
            // chUZusatz
            // 
            this.chUZusatz.Text = "Zusatzmenge";
            this.chUZusatz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chUZusatz.Width = 90;
            // 
            // chUGut
            // 
            this.chUGut.Text = "Gutmenge";
            this.chUGut.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chUGut.Width = 74;
            // 
            // chUNacharbeit
            // 
            this.chUNacharbeit.Text = "Nacharbeit";
            this.chUNacharbeit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chUNacharbeit.Width = 77;
            // 
            // chUAuschuss
            // 
            this.chUAuschuss.Text = "Ausschuss";
            this.chUAuschuss.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chUAuschuss.Width = 86;
            // 
            // chUFertigZum
            // 
            this.chUFertigZum.Text = "fertig zum";
            this.chUFertigZum.Width = 78;
            // 
            // chUEingesteuertAm
            // 
            this.chUEingesteuertAm.Text = "eingesteuert am";
            this.chUEingesteuertAm.Width = 101;
            // 
            // chUFertigAm
            // 
            this.chUFertigAm.Text = "fertiggestellt am";
            this.chUFertigAm.Width = 80;
            // 
            // chUMaterialliste
            // 
            this.chUMaterialliste.Text = "Materialliste";
            this.chUMaterialliste.Width = 61;
            // 
            // chULohnschein
            // 
            this.chULohnschein.Text = "Lohnscheine";
            // 
            // chUKooperation
            // 
            this.chUKooperation.Text = "Kooperationsaufträge";
            // 
            // chUDurchlaufschein
            // 
            this.chUDurchlaufschein.Text = "Durchlaufschein";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Weiterleiten.gif");
            // 
            // tabAlleAufträge
            // 
            this.tabAlleAufträge.Controls.Add(this.gbAlleAufträge);
            this.tabAlleAufträge.Location = new System.Drawing.Point(4, 24);
            this.tabAlleAufträge.Name = "tabAlleAufträge";
            this.tabAlleAufträge.Size = new System.Drawing.Size(920, 342);
            this.tabAlleAufträge.TabIndex = 0;
            this.tabAlleAufträge.Text = "Belege";
            // 
            // gbAlleAufträge
            // 
            this.gbAlleAufträge.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbAlleAufträge.Location = new System.Drawing.Point(0, 0);
            this.gbAlleAufträge.Name = "gbAlleAufträge";
            this.gbAlleAufträge.Size = new System.Drawing.Size(920, 342);
            this.gbAlleAufträge.TabIndex = 3;
            this.gbAlleAufträge.TabStop = false;
            this.gbAlleAufträge.Text = "Suchergebnisse";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // FertigungsauftragSuchPanel
            // 
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.gbSuche);
            this.Name = "FertigungsauftragSuchPanel";
            this.Size = new System.Drawing.Size(928, 580);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.tcOptionen.ResumeLayout(false);
            this.tabErweiterteOptionen.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.panelOptionen.ResumeLayout(false);
            this.panelOptionen.PerformLayout();
            this.tabLEF.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbErgebnisse.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabAngebote.ResumeLayout(false);
            this.tabStruktur.ResumeLayout(false);
            this.panelErgebnisse.ResumeLayout(false);
            this.gbAngeschlosseneAuftraege.ResumeLayout(false);
            this.tabAlleAufträge.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
