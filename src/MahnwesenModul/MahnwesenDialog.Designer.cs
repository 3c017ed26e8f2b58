namespace MahnwesenModul
{
	partial class MahnwesenDialog
	{
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabPage tpMahnung;
		private WindowsControlLibrary.FenvitoTextBox tbKuFirm1;
		private WindowsControlLibrary.FenvitoTextBox tbKuNr;
		private WindowsControlLibrary.FenvitoLabel laKuFirma;
		private WindowsControlLibrary.FenvitoLabel laKuNr;
		private WindowsControlLibrary.FenvitoTabControl tcFormular;
		private WindowsControlLibrary.AnschriftsFeld ucAnschrift;
		private WindowsControlLibrary.FenvitoLabel label2;
		private WindowsControlLibrary.FenvitoLabel label3;
		private WindowsControlLibrary.FenvitoLabel label1;
		private WindowsControlLibrary.FenvitoLabel label4;
		private WindowsControlLibrary.FenvitoLabel label5;
		private WindowsControlLibrary.FenvitoLabel label6;
		private WindowsControlLibrary.FenvitoDatePicker dateZahlung;
		private WindowsControlLibrary.FenvitoDatePicker dateMahnDatum;
		private System.Windows.Forms.ContextMenu contextMenu2;
		private WindowsControlLibrary.FenvitoDatePicker dateBuchung;
		private WindowsControlLibrary.FenvitoLabel label7;
		private WindowsControlLibrary.FenvitoLabel label8;
		private WindowsControlLibrary.FenvitoLabel label76;
		private WindowsControlLibrary.FenvitoCheckBox cbMahnsperre;
		private WindowsControlLibrary.FenvitoLabel label21;
		private WindowsControlLibrary.FenvitoLabel label20;
		private WindowsControlLibrary.FenvitoLabel label19;
		private WindowsControlLibrary.IntegerTextBox tbMahn2;
		private WindowsControlLibrary.IntegerTextBox tbMahn3;
		private WindowsControlLibrary.IntegerTextBox tbMahn1;
		private WindowsControlLibrary.FenvitoTextBox tbLtzMahn;
		private WindowsControlLibrary.IntegerTextBox tbAnzahlOP;
		private System.Windows.Forms.GroupBox gbMahnung;
		private System.Windows.Forms.GroupBox gbKunde;
		private System.Windows.Forms.MenuItem miAktKu;
		private System.Windows.Forms.MenuItem miAlleKu;
		private System.Windows.Forms.MenuItem miListe;
		private System.Windows.Forms.GroupBox gbOP;
		private WindowsControlLibrary.FenvitoLabel label10;
		private WindowsControlLibrary.FenvitoLabel label11;
		private WindowsControlLibrary.FenvitoLabel label15;
		private WindowsControlLibrary.FenvitoLabel label16;
		private WindowsControlLibrary.FenvitoLabel label12;
		private WindowsControlLibrary.FenvitoDatePicker dateBeleg;
		private WindowsControlLibrary.FenvitoCheckBox cbMahnenOP;
		private WindowsControlLibrary.IntegerTextBox tbStufeOP;
		private WindowsControlLibrary.DecimalTextBox tbBetragOP;
		private WindowsControlLibrary.FenvitoDatePicker dateFällig;
		private WindowsControlLibrary.IntegerTextBox tbStufeM;
		private WindowsControlLibrary.DecimalTextBox tbBetragM;
		private WindowsControlLibrary.DecimalTextBox tbGebührM;
		private WindowsControlLibrary.DecimalTextBox tbZinsenM;
		private WindowsControlLibrary.FenvitoLabel label9;
		private WindowsControlLibrary.FenvitoLabel laMahnTage;
		private WindowsControlLibrary.FenvitoTextBox tbBelegNR;
		private WindowsControlLibrary.FenvitoLabel label13;
		private System.Windows.Forms.ImageList imageList1;
		private WindowsControlLibrary.AnsprechpartnerPicker ucAnsprechpartner;
		private WindowsControlLibrary.FenvitoDatePicker dateStund;
		private WindowsControlLibrary.FenvitoLabel laStund;
		private WindowsControlLibrary.DecimalTextBox tbZinsenOP;
		private WindowsControlLibrary.FenvitoTextBox tbLtzMahnOP;
		private WindowsControlLibrary.FenvitoLabel label17;
		private WindowsControlLibrary.FenvitoCheckBox cbMahnen;
		private WindowsControlLibrary.FenvitoCheckBox cbStunden;
		private System.Windows.Forms.TabPage tpText;
		private MahnwesenSuchPanel ucSuchPanel;
		private System.Windows.Forms.ToolBarButton buMaDrucken;
		private System.Windows.Forms.ToolBarButton buParameter;
		private WindowsControlLibrary.FocusableGroupBox gbMahntext;
		private WindowsControlLibrary.FenvitoLabel label43;
		private WindowsControlLibrary.FenvitoLabel label44;
		private WindowsControlLibrary.FenvitoTextBox tbTelefon;
		private WindowsControlLibrary.FenvitoTextBox tbFax;
		private WindowsControlLibrary.FenvitoLinkControl LinkEmail;
		private WindowsControlLibrary.FenvitoTextBox tbEmail;
		private WindowsControlLibrary.FenvitoRichTextBox riMahntext;
		private WindowsControlLibrary.FenvitoLabel laWährung1;
		private WindowsControlLibrary.FenvitoLabel laWährung2;
		private WindowsControlLibrary.FenvitoLabel laWährung3;
		private WindowsControlLibrary.FenvitoLabel laWährung4;
		private WindowsControlLibrary.FenvitoLabel laWährung5;
		private WindowsControlLibrary.IntegerTextBox tbMahn4;

		/// <summary> 
		/// Die benutzten Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MahnwesenDialog));
			this.contextMenu2 = new System.Windows.Forms.ContextMenu();
			this.miAktKu = new System.Windows.Forms.MenuItem();
			this.miAlleKu = new System.Windows.Forms.MenuItem();
			this.miListe = new System.Windows.Forms.MenuItem();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.tpMahnung = new System.Windows.Forms.TabPage();
			this.gbOP = new System.Windows.Forms.GroupBox();
			this.laWährung5 = new WindowsControlLibrary.FenvitoLabel();
			this.laWährung4 = new WindowsControlLibrary.FenvitoLabel();
			this.cbStunden = new WindowsControlLibrary.FenvitoCheckBox();
			this.tbLtzMahnOP = new WindowsControlLibrary.FenvitoTextBox();
			this.label17 = new WindowsControlLibrary.FenvitoLabel();
			this.dateStund = new WindowsControlLibrary.FenvitoDatePicker();
			this.laStund = new WindowsControlLibrary.FenvitoLabel();
			this.tbZinsenOP = new WindowsControlLibrary.DecimalTextBox();
			this.label13 = new WindowsControlLibrary.FenvitoLabel();
			this.tbBelegNR = new WindowsControlLibrary.FenvitoTextBox();
			this.dateBeleg = new WindowsControlLibrary.FenvitoDatePicker();
			this.label12 = new WindowsControlLibrary.FenvitoLabel();
			this.cbMahnenOP = new WindowsControlLibrary.FenvitoCheckBox();
			this.label10 = new WindowsControlLibrary.FenvitoLabel();
			this.label11 = new WindowsControlLibrary.FenvitoLabel();
			this.tbStufeOP = new WindowsControlLibrary.IntegerTextBox();
			this.tbBetragOP = new WindowsControlLibrary.DecimalTextBox();
			this.dateFällig = new WindowsControlLibrary.FenvitoDatePicker();
			this.label15 = new WindowsControlLibrary.FenvitoLabel();
			this.label16 = new WindowsControlLibrary.FenvitoLabel();
			this.gbMahnung = new System.Windows.Forms.GroupBox();
			this.laWährung3 = new WindowsControlLibrary.FenvitoLabel();
			this.laWährung2 = new WindowsControlLibrary.FenvitoLabel();
			this.laWährung1 = new WindowsControlLibrary.FenvitoLabel();
			this.cbMahnen = new WindowsControlLibrary.FenvitoCheckBox();
			this.label8 = new WindowsControlLibrary.FenvitoLabel();
			this.tbAnzahlOP = new WindowsControlLibrary.IntegerTextBox();
			this.dateBuchung = new WindowsControlLibrary.FenvitoDatePicker();
			this.label7 = new WindowsControlLibrary.FenvitoLabel();
			this.label6 = new WindowsControlLibrary.FenvitoLabel();
			this.tbStufeM = new WindowsControlLibrary.IntegerTextBox();
			this.tbBetragM = new WindowsControlLibrary.DecimalTextBox();
			this.tbGebührM = new WindowsControlLibrary.DecimalTextBox();
			this.label5 = new WindowsControlLibrary.FenvitoLabel();
			this.tbZinsenM = new WindowsControlLibrary.DecimalTextBox();
			this.label4 = new WindowsControlLibrary.FenvitoLabel();
			this.dateZahlung = new WindowsControlLibrary.FenvitoDatePicker();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.dateMahnDatum = new WindowsControlLibrary.FenvitoDatePicker();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.gbKunde = new System.Windows.Forms.GroupBox();
			this.LinkEmail = new WindowsControlLibrary.FenvitoLinkControl();
			this.tbEmail = new WindowsControlLibrary.FenvitoTextBox();
			this.label43 = new WindowsControlLibrary.FenvitoLabel();
			this.label44 = new WindowsControlLibrary.FenvitoLabel();
			this.tbTelefon = new WindowsControlLibrary.FenvitoTextBox();
			this.tbFax = new WindowsControlLibrary.FenvitoTextBox();
			this.ucAnsprechpartner = new WindowsControlLibrary.AnsprechpartnerPicker();
			this.label9 = new WindowsControlLibrary.FenvitoLabel();
			this.tbMahn2 = new WindowsControlLibrary.IntegerTextBox();
			this.tbMahn3 = new WindowsControlLibrary.IntegerTextBox();
			this.tbMahn4 = new WindowsControlLibrary.IntegerTextBox();
			this.tbMahn1 = new WindowsControlLibrary.IntegerTextBox();
			this.tbLtzMahn = new WindowsControlLibrary.FenvitoTextBox();
			this.label76 = new WindowsControlLibrary.FenvitoLabel();
			this.cbMahnsperre = new WindowsControlLibrary.FenvitoCheckBox();
			this.label21 = new WindowsControlLibrary.FenvitoLabel();
			this.label20 = new WindowsControlLibrary.FenvitoLabel();
			this.label19 = new WindowsControlLibrary.FenvitoLabel();
			this.laMahnTage = new WindowsControlLibrary.FenvitoLabel();
			this.ucAnschrift = new WindowsControlLibrary.AnschriftsFeld();
			this.tbKuFirm1 = new WindowsControlLibrary.FenvitoTextBox();
			this.tbKuNr = new WindowsControlLibrary.FenvitoTextBox();
			this.laKuFirma = new WindowsControlLibrary.FenvitoLabel();
			this.laKuNr = new WindowsControlLibrary.FenvitoLabel();
			this.tcFormular = new WindowsControlLibrary.FenvitoTabControl();
			this.tpText = new System.Windows.Forms.TabPage();
			this.gbMahntext = new WindowsControlLibrary.FocusableGroupBox();
			this.riMahntext = new WindowsControlLibrary.FenvitoRichTextBox();
			this.buMaDrucken = new System.Windows.Forms.ToolBarButton();
			this.buParameter = new System.Windows.Forms.ToolBarButton();
			this.ucSuchPanel = new MahnwesenModul.MahnwesenSuchPanel();
			this.tpMahnung.SuspendLayout();
			this.gbOP.SuspendLayout();
			this.gbMahnung.SuspendLayout();
			this.gbKunde.SuspendLayout();
			this.tcFormular.SuspendLayout();
			this.tpText.SuspendLayout();
			this.gbMahntext.SuspendLayout();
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
			// buBearbeiten
			// 
			this.buBearbeiten.ToolTipText = "Bearbeiten der ausgewählten Mahnung";
			// 
			// buSpeichern
			// 
			this.buSpeichern.ToolTipText = "Speichern der ausgewählten Mahnung";
			// 
			// buLöschen
			// 
			this.buLöschen.ToolTipText = "Löschen der ausgewählten Mahnung";
			// 
			// buDrucken
			// 
			this.buDrucken.ToolTipText = "Ausdrucken der ausgewählten Mahnung";
			this.buDrucken.Visible = true;
			// 
			// toolBar
			// 
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.buMaDrucken,
            this.buParameter});
			this.toolBar.Size = new System.Drawing.Size(1020, 42);
			this.toolBar.TabIndex = 2;
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(211, 696);
			this.buAbbrechen.Size = new System.Drawing.Size(96, 25);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(106, 696);
			this.buOK.Size = new System.Drawing.Size(96, 25);
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(317, 696);
			this.buErweitern.Size = new System.Drawing.Size(38, 25);
			// 
			// contextMenu2
			// 
			this.contextMenu2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miAktKu,
            this.miAlleKu,
            this.miListe});
			// 
			// miAktKu
			// 
			this.miAktKu.Index = 0;
			this.miAktKu.Text = "für aktuellen Kunden";
			this.miAktKu.Click += new System.EventHandler(this.miAktKu_Click);
			// 
			// miAlleKu
			// 
			this.miAlleKu.Index = 1;
			this.miAlleKu.Text = "für alle Kunden";
			this.miAlleKu.Click += new System.EventHandler(this.miAlleKu_Click);
			// 
			// miListe
			// 
			this.miListe.Index = 2;
			this.miListe.Text = "Liste";
			this.miListe.Click += new System.EventHandler(this.miListe_Click);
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
			// 
			// tpMahnung
			// 
			this.tpMahnung.Controls.Add(this.gbOP);
			this.tpMahnung.Controls.Add(this.gbMahnung);
			this.tpMahnung.Controls.Add(this.gbKunde);
			this.tpMahnung.Location = new System.Drawing.Point(4, 22);
			this.tpMahnung.Name = "tpMahnung";
			this.tpMahnung.Size = new System.Drawing.Size(552, 603);
			this.tpMahnung.TabIndex = 0;
			this.tpMahnung.Text = "Mahnung";
			// 
			// gbOP
			// 
			this.gbOP.Controls.Add(this.laWährung5);
			this.gbOP.Controls.Add(this.laWährung4);
			this.gbOP.Controls.Add(this.cbStunden);
			this.gbOP.Controls.Add(this.tbLtzMahnOP);
			this.gbOP.Controls.Add(this.label17);
			this.gbOP.Controls.Add(this.dateStund);
			this.gbOP.Controls.Add(this.laStund);
			this.gbOP.Controls.Add(this.tbZinsenOP);
			this.gbOP.Controls.Add(this.label13);
			this.gbOP.Controls.Add(this.tbBelegNR);
			this.gbOP.Controls.Add(this.dateBeleg);
			this.gbOP.Controls.Add(this.label12);
			this.gbOP.Controls.Add(this.cbMahnenOP);
			this.gbOP.Controls.Add(this.label10);
			this.gbOP.Controls.Add(this.label11);
			this.gbOP.Controls.Add(this.tbStufeOP);
			this.gbOP.Controls.Add(this.tbBetragOP);
			this.gbOP.Controls.Add(this.dateFällig);
			this.gbOP.Controls.Add(this.label15);
			this.gbOP.Controls.Add(this.label16);
			this.gbOP.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbOP.Location = new System.Drawing.Point(0, 458);
			this.gbOP.Name = "gbOP";
			this.gbOP.Size = new System.Drawing.Size(552, 145);
			this.gbOP.TabIndex = 2;
			this.gbOP.TabStop = false;
			this.gbOP.Text = "Offener Posten";
			// 
			// laWährung5
			// 
			this.laWährung5.Font = new System.Drawing.Font("Times New Roman", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.laWährung5.Location = new System.Drawing.Point(512, 112);
			this.laWährung5.Name = "laWährung5";
			this.laWährung5.Size = new System.Drawing.Size(32, 21);
			this.laWährung5.TabIndex = 115;
			this.laWährung5.Text = "€";
			this.laWährung5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laWährung4
			// 
			this.laWährung4.Font = new System.Drawing.Font("Times New Roman", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.laWährung4.Location = new System.Drawing.Point(512, 80);
			this.laWährung4.Name = "laWährung4";
			this.laWährung4.Size = new System.Drawing.Size(32, 21);
			this.laWährung4.TabIndex = 114;
			this.laWährung4.Text = "€";
			this.laWährung4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbStunden
			// 
			this.cbStunden.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbStunden.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cbStunden.Location = new System.Drawing.Point(240, 17);
			this.cbStunden.Name = "cbStunden";
			this.cbStunden.Size = new System.Drawing.Size(72, 17);
			this.cbStunden.TabIndex = 3;
			this.cbStunden.Text = "stunden";
			this.cbStunden.CheckedChanged += new System.EventHandler(this.cbStunden_CheckedChanged);
			// 
			// tbLtzMahnOP
			// 
			this.tbLtzMahnOP.BackColor = System.Drawing.SystemColors.Window;
			this.tbLtzMahnOP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbLtzMahnOP.Location = new System.Drawing.Point(96, 78);
			this.tbLtzMahnOP.Name = "tbLtzMahnOP";
			this.tbLtzMahnOP.Size = new System.Drawing.Size(75, 21);
			this.tbLtzMahnOP.TabIndex = 1;
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(10, 78);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(76, 21);
			this.label17.TabIndex = 113;
			this.label17.Text = "Ltz. Mahn.";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateStund
			// 
			this.dateStund.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateStund.Location = new System.Drawing.Point(251, 112);
			this.dateStund.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateStund.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateStund.Name = "dateStund";
			this.dateStund.Size = new System.Drawing.Size(96, 26);
			this.dateStund.TabIndex = 6;
			// 
			// laStund
			// 
			this.laStund.Location = new System.Drawing.Point(177, 112);
			this.laStund.Name = "laStund";
			this.laStund.Size = new System.Drawing.Size(88, 17);
			this.laStund.TabIndex = 111;
			this.laStund.Text = "Stunden bis";
			this.laStund.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbZinsenOP
			// 
			this.tbZinsenOP.BackColor = System.Drawing.SystemColors.Window;
			this.tbZinsenOP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbZinsenOP.Location = new System.Drawing.Point(400, 112);
			this.tbZinsenOP.MaxValue = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
			this.tbZinsenOP.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
			this.tbZinsenOP.Name = "tbZinsenOP";
			this.tbZinsenOP.Size = new System.Drawing.Size(105, 21);
			this.tbZinsenOP.TabIndex = 9;
			this.tbZinsenOP.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(344, 112);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(58, 17);
			this.label13.TabIndex = 109;
			this.label13.Text = "Zinsen";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBelegNR
			// 
			this.tbBelegNR.BackColor = System.Drawing.SystemColors.Window;
			this.tbBelegNR.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBelegNR.Location = new System.Drawing.Point(400, 43);
			this.tbBelegNR.Name = "tbBelegNR";
			this.tbBelegNR.Size = new System.Drawing.Size(105, 21);
			this.tbBelegNR.TabIndex = 7;
			this.tbBelegNR.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// dateBeleg
			// 
			this.dateBeleg.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateBeleg.Location = new System.Drawing.Point(251, 38);
			this.dateBeleg.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateBeleg.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateBeleg.Name = "dateBeleg";
			this.dateBeleg.Size = new System.Drawing.Size(96, 26);
			this.dateBeleg.TabIndex = 4;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(177, 45);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(64, 17);
			this.label12.TabIndex = 106;
			this.label12.Text = "Beleg vom";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbMahnenOP
			// 
			this.cbMahnenOP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbMahnenOP.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cbMahnenOP.Location = new System.Drawing.Point(96, 17);
			this.cbMahnenOP.Name = "cbMahnenOP";
			this.cbMahnenOP.Size = new System.Drawing.Size(96, 17);
			this.cbMahnenOP.TabIndex = 0;
			this.cbMahnenOP.Text = "OP mahnen";
			this.cbMahnenOP.CheckedChanged += new System.EventHandler(this.cbMahnenOP_CheckedChanged);
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(344, 43);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(64, 17);
			this.label10.TabIndex = 20;
			this.label10.Text = "Beleg Nr.";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(10, 112);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(76, 26);
			this.label11.TabIndex = 1;
			this.label11.Text = "vorhandene  Mahnstufe";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbStufeOP
			// 
			this.tbStufeOP.BackColor = System.Drawing.SystemColors.Window;
			this.tbStufeOP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbStufeOP.Location = new System.Drawing.Point(96, 112);
			this.tbStufeOP.MaxLength = 1;
			this.tbStufeOP.MaxValue = 9;
			this.tbStufeOP.MinValue = 0;
			this.tbStufeOP.Name = "tbStufeOP";
			this.tbStufeOP.Size = new System.Drawing.Size(29, 21);
			this.tbStufeOP.TabIndex = 2;
			this.tbStufeOP.TextChanged += new System.EventHandler(this.tbStufeOP_TextChanged);
			// 
			// tbBetragOP
			// 
			this.tbBetragOP.BackColor = System.Drawing.SystemColors.Window;
			this.tbBetragOP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBetragOP.Location = new System.Drawing.Point(400, 78);
			this.tbBetragOP.MaxValue = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
			this.tbBetragOP.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
			this.tbBetragOP.Name = "tbBetragOP";
			this.tbBetragOP.Size = new System.Drawing.Size(105, 21);
			this.tbBetragOP.TabIndex = 8;
			this.tbBetragOP.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// dateFällig
			// 
			this.dateFällig.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateFällig.Location = new System.Drawing.Point(251, 76);
			this.dateFällig.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateFällig.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateFällig.Name = "dateFällig";
			this.dateFällig.Size = new System.Drawing.Size(96, 25);
			this.dateFällig.TabIndex = 5;
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(344, 80);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(58, 17);
			this.label15.TabIndex = 8;
			this.label15.Text = "Betrag";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(177, 80);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(56, 17);
			this.label16.TabIndex = 5;
			this.label16.Text = "Fällig";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbMahnung
			// 
			this.gbMahnung.Controls.Add(this.laWährung3);
			this.gbMahnung.Controls.Add(this.laWährung2);
			this.gbMahnung.Controls.Add(this.laWährung1);
			this.gbMahnung.Controls.Add(this.cbMahnen);
			this.gbMahnung.Controls.Add(this.label8);
			this.gbMahnung.Controls.Add(this.tbAnzahlOP);
			this.gbMahnung.Controls.Add(this.dateBuchung);
			this.gbMahnung.Controls.Add(this.label7);
			this.gbMahnung.Controls.Add(this.label6);
			this.gbMahnung.Controls.Add(this.tbStufeM);
			this.gbMahnung.Controls.Add(this.tbBetragM);
			this.gbMahnung.Controls.Add(this.tbGebührM);
			this.gbMahnung.Controls.Add(this.label5);
			this.gbMahnung.Controls.Add(this.tbZinsenM);
			this.gbMahnung.Controls.Add(this.label4);
			this.gbMahnung.Controls.Add(this.dateZahlung);
			this.gbMahnung.Controls.Add(this.label1);
			this.gbMahnung.Controls.Add(this.dateMahnDatum);
			this.gbMahnung.Controls.Add(this.label2);
			this.gbMahnung.Controls.Add(this.label3);
			this.gbMahnung.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbMahnung.Location = new System.Drawing.Point(0, 312);
			this.gbMahnung.Name = "gbMahnung";
			this.gbMahnung.Size = new System.Drawing.Size(552, 146);
			this.gbMahnung.TabIndex = 1;
			this.gbMahnung.TabStop = false;
			this.gbMahnung.Text = "Mahnung";
			// 
			// laWährung3
			// 
			this.laWährung3.Font = new System.Drawing.Font("Times New Roman", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.laWährung3.Location = new System.Drawing.Point(512, 112);
			this.laWährung3.Name = "laWährung3";
			this.laWährung3.Size = new System.Drawing.Size(32, 21);
			this.laWährung3.TabIndex = 26;
			this.laWährung3.Text = "€";
			this.laWährung3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laWährung2
			// 
			this.laWährung2.Font = new System.Drawing.Font("Times New Roman", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.laWährung2.Location = new System.Drawing.Point(512, 80);
			this.laWährung2.Name = "laWährung2";
			this.laWährung2.Size = new System.Drawing.Size(32, 21);
			this.laWährung2.TabIndex = 25;
			this.laWährung2.Text = "€";
			this.laWährung2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laWährung1
			// 
			this.laWährung1.Font = new System.Drawing.Font("Times New Roman", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.laWährung1.Location = new System.Drawing.Point(512, 40);
			this.laWährung1.Name = "laWährung1";
			this.laWährung1.Size = new System.Drawing.Size(32, 21);
			this.laWährung1.TabIndex = 24;
			this.laWährung1.Text = "€";
			this.laWährung1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbMahnen
			// 
			this.cbMahnen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbMahnen.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cbMahnen.Location = new System.Drawing.Point(96, 17);
			this.cbMahnen.Name = "cbMahnen";
			this.cbMahnen.Size = new System.Drawing.Size(112, 17);
			this.cbMahnen.TabIndex = 0;
			this.cbMahnen.Text = "Kunde mahnen";
			this.cbMahnen.CheckedChanged += new System.EventHandler(this.cbMahnen_CheckedChanged);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(10, 112);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(76, 17);
			this.label8.TabIndex = 23;
			this.label8.Text = "Anzahl OPs";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbAnzahlOP
			// 
			this.tbAnzahlOP.BackColor = System.Drawing.SystemColors.Window;
			this.tbAnzahlOP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAnzahlOP.Location = new System.Drawing.Point(96, 112);
			this.tbAnzahlOP.MaxLength = 10;
			this.tbAnzahlOP.MinValue = 0;
			this.tbAnzahlOP.Name = "tbAnzahlOP";
			this.tbAnzahlOP.Size = new System.Drawing.Size(29, 21);
			this.tbAnzahlOP.TabIndex = 2;
			// 
			// dateBuchung
			// 
			this.dateBuchung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateBuchung.Location = new System.Drawing.Point(240, 112);
			this.dateBuchung.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateBuchung.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateBuchung.Name = "dateBuchung";
			this.dateBuchung.Protected = true;
			this.dateBuchung.Size = new System.Drawing.Size(88, 26);
			this.dateBuchung.TabIndex = 5;
			this.dateBuchung.TabStop = false;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(152, 112);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(86, 17);
			this.label7.TabIndex = 20;
			this.label7.Text = "Buchung bis";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(10, 78);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(76, 17);
			this.label6.TabIndex = 19;
			this.label6.Text = "Mahnstufe";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbStufeM
			// 
			this.tbStufeM.BackColor = System.Drawing.SystemColors.Window;
			this.tbStufeM.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbStufeM.Location = new System.Drawing.Point(96, 78);
			this.tbStufeM.MaxLength = 1;
			this.tbStufeM.MaxValue = 9;
			this.tbStufeM.MinValue = 0;
			this.tbStufeM.Name = "tbStufeM";
			this.tbStufeM.Size = new System.Drawing.Size(29, 21);
			this.tbStufeM.TabIndex = 1;
			// 
			// tbBetragM
			// 
			this.tbBetragM.BackColor = System.Drawing.SystemColors.Window;
			this.tbBetragM.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBetragM.Location = new System.Drawing.Point(400, 43);
			this.tbBetragM.MaxValue = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
			this.tbBetragM.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
			this.tbBetragM.Name = "tbBetragM";
			this.tbBetragM.Size = new System.Drawing.Size(105, 21);
			this.tbBetragM.TabIndex = 6;
			this.tbBetragM.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// tbGebührM
			// 
			this.tbGebührM.BackColor = System.Drawing.SystemColors.Window;
			this.tbGebührM.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGebührM.Location = new System.Drawing.Point(400, 112);
			this.tbGebührM.MaxValue = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
			this.tbGebührM.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
			this.tbGebührM.Name = "tbGebührM";
			this.tbGebührM.Size = new System.Drawing.Size(105, 21);
			this.tbGebührM.TabIndex = 8;
			this.tbGebührM.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(344, 112);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(58, 17);
			this.label5.TabIndex = 15;
			this.label5.Text = "Gebühr";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbZinsenM
			// 
			this.tbZinsenM.BackColor = System.Drawing.SystemColors.Window;
			this.tbZinsenM.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbZinsenM.Location = new System.Drawing.Point(400, 78);
			this.tbZinsenM.MaxValue = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
			this.tbZinsenM.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
			this.tbZinsenM.Name = "tbZinsenM";
			this.tbZinsenM.Size = new System.Drawing.Size(105, 21);
			this.tbZinsenM.TabIndex = 7;
			this.tbZinsenM.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(344, 78);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(58, 17);
			this.label4.TabIndex = 13;
			this.label4.Text = "Zinsen";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateZahlung
			// 
			this.dateZahlung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateZahlung.Location = new System.Drawing.Point(240, 78);
			this.dateZahlung.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateZahlung.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateZahlung.Name = "dateZahlung";
			this.dateZahlung.Size = new System.Drawing.Size(88, 25);
			this.dateZahlung.TabIndex = 4;
			this.dateZahlung.Validating += new System.ComponentModel.CancelEventHandler(this.dateZahlung_Validating);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(152, 78);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(86, 17);
			this.label1.TabIndex = 11;
			this.label1.Text = "Zahlungsziel";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateMahnDatum
			// 
			this.dateMahnDatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateMahnDatum.Location = new System.Drawing.Point(240, 43);
			this.dateMahnDatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateMahnDatum.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateMahnDatum.Name = "dateMahnDatum";
			this.dateMahnDatum.Size = new System.Drawing.Size(88, 26);
			this.dateMahnDatum.TabIndex = 3;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(344, 43);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(58, 17);
			this.label2.TabIndex = 8;
			this.label2.Text = "Betrag";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(152, 43);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(57, 17);
			this.label3.TabIndex = 5;
			this.label3.Text = "Datum";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbKunde
			// 
			this.gbKunde.Controls.Add(this.LinkEmail);
			this.gbKunde.Controls.Add(this.tbEmail);
			this.gbKunde.Controls.Add(this.label43);
			this.gbKunde.Controls.Add(this.label44);
			this.gbKunde.Controls.Add(this.tbTelefon);
			this.gbKunde.Controls.Add(this.tbFax);
			this.gbKunde.Controls.Add(this.ucAnsprechpartner);
			this.gbKunde.Controls.Add(this.label9);
			this.gbKunde.Controls.Add(this.tbMahn2);
			this.gbKunde.Controls.Add(this.tbMahn3);
			this.gbKunde.Controls.Add(this.tbMahn4);
			this.gbKunde.Controls.Add(this.tbMahn1);
			this.gbKunde.Controls.Add(this.tbLtzMahn);
			this.gbKunde.Controls.Add(this.label76);
			this.gbKunde.Controls.Add(this.cbMahnsperre);
			this.gbKunde.Controls.Add(this.label21);
			this.gbKunde.Controls.Add(this.label20);
			this.gbKunde.Controls.Add(this.label19);
			this.gbKunde.Controls.Add(this.laMahnTage);
			this.gbKunde.Controls.Add(this.ucAnschrift);
			this.gbKunde.Controls.Add(this.tbKuFirm1);
			this.gbKunde.Controls.Add(this.tbKuNr);
			this.gbKunde.Controls.Add(this.laKuFirma);
			this.gbKunde.Controls.Add(this.laKuNr);
			this.gbKunde.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbKunde.Location = new System.Drawing.Point(0, 0);
			this.gbKunde.Name = "gbKunde";
			this.gbKunde.Size = new System.Drawing.Size(552, 312);
			this.gbKunde.TabIndex = 0;
			this.gbKunde.TabStop = false;
			this.gbKunde.Text = "Kunde";
			// 
			// LinkEmail
			// 
			this.LinkEmail.LabelText = "E-Mail";
			this.LinkEmail.Location = new System.Drawing.Point(8, 280);
			this.LinkEmail.Name = "LinkEmail";
			this.LinkEmail.Protected = false;
			this.LinkEmail.Size = new System.Drawing.Size(56, 24);
			this.LinkEmail.TabIndex = 117;
			this.LinkEmail.TextBox = null;
			this.LinkEmail.Vollname = "";
			// 
			// tbEmail
			// 
			this.tbEmail.BackColor = System.Drawing.SystemColors.Window;
			this.tbEmail.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEmail.Location = new System.Drawing.Point(96, 280);
			this.tbEmail.Name = "tbEmail";
			this.tbEmail.Size = new System.Drawing.Size(320, 21);
			this.tbEmail.TabIndex = 12;
			// 
			// label43
			// 
			this.label43.Location = new System.Drawing.Point(248, 248);
			this.label43.Name = "label43";
			this.label43.Size = new System.Drawing.Size(29, 21);
			this.label43.TabIndex = 114;
			this.label43.Text = "Fax";
			this.label43.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label44
			// 
			this.label44.Location = new System.Drawing.Point(8, 248);
			this.label44.Name = "label44";
			this.label44.Size = new System.Drawing.Size(67, 21);
			this.label44.TabIndex = 115;
			this.label44.Text = "Telefon";
			this.label44.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbTelefon
			// 
			this.tbTelefon.BackColor = System.Drawing.SystemColors.Window;
			this.tbTelefon.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbTelefon.Location = new System.Drawing.Point(96, 248);
			this.tbTelefon.Name = "tbTelefon";
			this.tbTelefon.Size = new System.Drawing.Size(104, 21);
			this.tbTelefon.TabIndex = 10;
			this.tbTelefon.Text = "01234-56789";
			// 
			// tbFax
			// 
			this.tbFax.BackColor = System.Drawing.SystemColors.Window;
			this.tbFax.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbFax.Location = new System.Drawing.Point(288, 248);
			this.tbFax.Name = "tbFax";
			this.tbFax.Size = new System.Drawing.Size(128, 21);
			this.tbFax.TabIndex = 11;
			// 
			// ucAnsprechpartner
			// 
			this.ucAnsprechpartner.AnspID = 0;
			this.ucAnsprechpartner.Ansprechpartner = null;
			this.ucAnsprechpartner.BelegArt = GeschäftspartnerModul.BelegArt.Neutral;
			this.ucAnsprechpartner.Firma = null;
			this.ucAnsprechpartner.Location = new System.Drawing.Point(96, 48);
			this.ucAnsprechpartner.Name = "ucAnsprechpartner";
			this.ucAnsprechpartner.Size = new System.Drawing.Size(448, 21);
			this.ucAnsprechpartner.TabIndex = 2;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(10, 43);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(86, 25);
			this.label9.TabIndex = 110;
			this.label9.Text = "Ansprechp.";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbMahn2
			// 
			this.tbMahn2.BackColor = System.Drawing.SystemColors.Window;
			this.tbMahn2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMahn2.Location = new System.Drawing.Point(352, 216);
			this.tbMahn2.MaxLength = 11;
			this.tbMahn2.Name = "tbMahn2";
			this.tbMahn2.Size = new System.Drawing.Size(28, 21);
			this.tbMahn2.TabIndex = 7;
			// 
			// tbMahn3
			// 
			this.tbMahn3.BackColor = System.Drawing.SystemColors.Window;
			this.tbMahn3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMahn3.Location = new System.Drawing.Point(424, 216);
			this.tbMahn3.MaxLength = 11;
			this.tbMahn3.Name = "tbMahn3";
			this.tbMahn3.Size = new System.Drawing.Size(29, 21);
			this.tbMahn3.TabIndex = 8;
			// 
			// tbMahn4
			// 
			this.tbMahn4.BackColor = System.Drawing.SystemColors.Window;
			this.tbMahn4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMahn4.Location = new System.Drawing.Point(512, 216);
			this.tbMahn4.MaxLength = 11;
			this.tbMahn4.Name = "tbMahn4";
			this.tbMahn4.Size = new System.Drawing.Size(29, 21);
			this.tbMahn4.TabIndex = 9;
			// 
			// tbMahn1
			// 
			this.tbMahn1.BackColor = System.Drawing.SystemColors.Window;
			this.tbMahn1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMahn1.Location = new System.Drawing.Point(288, 216);
			this.tbMahn1.MaxLength = 11;
			this.tbMahn1.Name = "tbMahn1";
			this.tbMahn1.Size = new System.Drawing.Size(29, 21);
			this.tbMahn1.TabIndex = 6;
			// 
			// tbLtzMahn
			// 
			this.tbLtzMahn.BackColor = System.Drawing.SystemColors.Window;
			this.tbLtzMahn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbLtzMahn.Location = new System.Drawing.Point(96, 216);
			this.tbLtzMahn.Name = "tbLtzMahn";
			this.tbLtzMahn.Size = new System.Drawing.Size(104, 21);
			this.tbLtzMahn.TabIndex = 5;
			// 
			// label76
			// 
			this.label76.Location = new System.Drawing.Point(8, 216);
			this.label76.Name = "label76";
			this.label76.Size = new System.Drawing.Size(77, 22);
			this.label76.TabIndex = 104;
			this.label76.Text = "Ltz. Mahn.";
			this.label76.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbMahnsperre
			// 
			this.cbMahnsperre.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbMahnsperre.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cbMahnsperre.Location = new System.Drawing.Point(288, 16);
			this.cbMahnsperre.Name = "cbMahnsperre";
			this.cbMahnsperre.Size = new System.Drawing.Size(106, 24);
			this.cbMahnsperre.TabIndex = 1;
			this.cbMahnsperre.Text = "Mahnsperre";
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(456, 216);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(64, 22);
			this.label21.TabIndex = 101;
			this.label21.Text = "Mahnrhyt.";
			this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(392, 216);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(28, 22);
			this.label20.TabIndex = 100;
			this.label20.Text = "3.M";
			this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(328, 216);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(29, 22);
			this.label19.TabIndex = 98;
			this.label19.Text = "2.M";
			this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laMahnTage
			// 
			this.laMahnTage.Location = new System.Drawing.Point(208, 208);
			this.laMahnTage.Name = "laMahnTage";
			this.laMahnTage.Size = new System.Drawing.Size(88, 32);
			this.laMahnTage.TabIndex = 93;
			this.laMahnTage.Text = "Kulanztage 1.M";
			this.laMahnTage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucAnschrift
			// 
			this.ucAnschrift.Location = new System.Drawing.Point(8, 112);
			this.ucAnschrift.Name = "ucAnschrift";
			this.ucAnschrift.Size = new System.Drawing.Size(537, 94);
			this.ucAnschrift.TabIndex = 4;
			// 
			// tbKuFirm1
			// 
			this.tbKuFirm1.BackColor = System.Drawing.SystemColors.Window;
			this.tbKuFirm1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKuFirm1.Location = new System.Drawing.Point(96, 80);
			this.tbKuFirm1.Name = "tbKuFirm1";
			this.tbKuFirm1.Size = new System.Drawing.Size(448, 21);
			this.tbKuFirm1.TabIndex = 3;
			// 
			// tbKuNr
			// 
			this.tbKuNr.BackColor = System.Drawing.SystemColors.Window;
			this.tbKuNr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKuNr.Location = new System.Drawing.Point(96, 16);
			this.tbKuNr.Name = "tbKuNr";
			this.tbKuNr.Size = new System.Drawing.Size(104, 21);
			this.tbKuNr.TabIndex = 0;
			// 
			// laKuFirma
			// 
			this.laKuFirma.Location = new System.Drawing.Point(10, 80);
			this.laKuFirma.Name = "laKuFirma";
			this.laKuFirma.Size = new System.Drawing.Size(57, 25);
			this.laKuFirma.TabIndex = 10;
			this.laKuFirma.Text = "Firma";
			this.laKuFirma.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laKuNr
			// 
			this.laKuNr.Location = new System.Drawing.Point(10, 14);
			this.laKuNr.Name = "laKuNr";
			this.laKuNr.Size = new System.Drawing.Size(76, 25);
			this.laKuNr.TabIndex = 7;
			this.laKuNr.Text = "KundenNr.";
			this.laKuNr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tcFormular
			// 
			this.tcFormular.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.tcFormular.ControlGuid = new System.Guid("38b5cb41-4eb8-411d-a98a-4622ef734f69");
			this.tcFormular.Controls.Add(this.tpMahnung);
			this.tcFormular.Controls.Add(this.tpText);
			this.tcFormular.ItemSize = new System.Drawing.Size(57, 18);
			this.tcFormular.Location = new System.Drawing.Point(456, 48);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(560, 629);
			this.tcFormular.TabIndex = 1;
			// 
			// tpText
			// 
			this.tpText.Controls.Add(this.gbMahntext);
			this.tpText.Location = new System.Drawing.Point(4, 22);
			this.tpText.Name = "tpText";
			this.tpText.Size = new System.Drawing.Size(552, 603);
			this.tpText.TabIndex = 1;
			this.tpText.Text = "Mahntext";
			// 
			// gbMahntext
			// 
			this.gbMahntext.Controls.Add(this.riMahntext);
			this.gbMahntext.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbMahntext.ForeColor = System.Drawing.Color.Black;
			this.gbMahntext.Location = new System.Drawing.Point(0, 0);
			this.gbMahntext.Name = "gbMahntext";
			this.gbMahntext.Size = new System.Drawing.Size(552, 603);
			this.gbMahntext.TabIndex = 5;
			this.gbMahntext.TabStop = false;
			// 
			// riMahntext
			// 
			this.riMahntext.AcceptsTab = true;
			this.riMahntext.Dock = System.Windows.Forms.DockStyle.Fill;
			this.riMahntext.HideSelection = false;
			this.riMahntext.Location = new System.Drawing.Point(3, 17);
			this.riMahntext.Name = "riMahntext";
			this.riMahntext.Protected = false;
			this.riMahntext.Size = new System.Drawing.Size(546, 583);
			this.riMahntext.TabIndex = 0;
			this.riMahntext.TabStop = false;
			this.riMahntext.Text = "";
			// 
			// buMaDrucken
			// 
			this.buMaDrucken.DropDownMenu = this.contextMenu2;
			this.buMaDrucken.ImageIndex = 8;
			this.buMaDrucken.Name = "buMaDrucken";
			this.buMaDrucken.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.buMaDrucken.Text = "Drucken";
			this.buMaDrucken.ToolTipText = "Ausdrucken der ausgewählten Mahnung - F9";
			// 
			// buParameter
			// 
			this.buParameter.ImageIndex = 0;
			this.buParameter.Name = "buParameter";
			this.buParameter.Text = "Parameter";
			this.buParameter.ToolTipText = "Ruft den Parameter-Dialog auf";
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.AutomatischeSuche = true;
			this.ucSuchPanel.DisplayMax = 1000;
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 48);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.ProtectedSperre = true;
			this.ucSuchPanel.Size = new System.Drawing.Size(448, 629);
			this.ucSuchPanel.SucheBeimStart = true;
			this.ucSuchPanel.TabIndex = 0;
			this.ucSuchPanel.Typ = null;
			// 
			// MahnwesenDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1020, 686);
			this.Controls.Add(this.ucSuchPanel);
			this.Controls.Add(this.tcFormular);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MahnwesenDialog";
			this.Text = "Mahnwesen Kunden";
			this.Controls.SetChildIndex(this.tcFormular, 0);
			this.Controls.SetChildIndex(this.ucSuchPanel, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.tpMahnung.ResumeLayout(false);
			this.gbOP.ResumeLayout(false);
			this.gbOP.PerformLayout();
			this.gbMahnung.ResumeLayout(false);
			this.gbMahnung.PerformLayout();
			this.gbKunde.ResumeLayout(false);
			this.gbKunde.PerformLayout();
			this.tcFormular.ResumeLayout(false);
			this.tpText.ResumeLayout(false);
			this.gbMahntext.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
