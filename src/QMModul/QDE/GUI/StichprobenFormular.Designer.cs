namespace QMModul.QDE.GUI
{
	partial class StichprobenFormular
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StichprobenFormular));
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.focusableGroupBox1 = new WindowsControlLibrary.FocusableGroupBox();
            this.dtbStdAbw = new WindowsControlLibrary.DecimalTextBox();
            this.fenvitoLabel4 = new WindowsControlLibrary.FenvitoLabel();
            this.decimalTextBox1 = new WindowsControlLibrary.DecimalTextBox();
            this.decimalTextBox2 = new WindowsControlLibrary.DecimalTextBox();
            this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel2 = new WindowsControlLibrary.FenvitoLabel();
            this.dtbErwartungswert = new WindowsControlLibrary.DecimalTextBox();
            this.fenvitoLabel3 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoTabControl2 = new WindowsControlLibrary.FenvitoTabControl();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.ucGrafik = new QDE.GUI.VerteilungPlot();
            this.fenvitoRadioButton1 = new WindowsControlLibrary.FenvitoRadioButton();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.tpStatistik = new System.Windows.Forms.TabPage();
            this.focusableGroupBox6 = new WindowsControlLibrary.FocusableGroupBox();
            this.dtbCpk = new WindowsControlLibrary.DecimalTextBox();
            this.fenvitoLabel35 = new WindowsControlLibrary.FenvitoLabel();
            this.dtbMaxGesamt = new WindowsControlLibrary.DecimalTextBox();
            this.dtbMinGesamt = new WindowsControlLibrary.DecimalTextBox();
            this.dtbSpannGesamt = new WindowsControlLibrary.DecimalTextBox();
            this.dtbStdAbwGesamt = new WindowsControlLibrary.DecimalTextBox();
            this.dtbMittelwertGesamt = new WindowsControlLibrary.DecimalTextBox();
            this.fenvitoLabel36 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel37 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel38 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel39 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel40 = new WindowsControlLibrary.FenvitoLabel();
            this.tbMwNIO = new WindowsControlLibrary.FenvitoTextBox();
            this.tbMwIO = new WindowsControlLibrary.FenvitoTextBox();
            this.tbMwGesamt = new WindowsControlLibrary.FenvitoTextBox();
            this.tbMwJeSP = new WindowsControlLibrary.FenvitoTextBox();
            this.tbAnzSp = new WindowsControlLibrary.FenvitoTextBox();
            this.fenvitoLabel41 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel42 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel43 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel44 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel45 = new WindowsControlLibrary.FenvitoLabel();
            this.focusableGroupBox2 = new WindowsControlLibrary.FocusableGroupBox();
            this.tbSpMwNIO = new WindowsControlLibrary.FenvitoTextBox();
            this.dtbMaximum = new WindowsControlLibrary.DecimalTextBox();
            this.dtbMinimum = new WindowsControlLibrary.DecimalTextBox();
            this.tbSPMwIO = new WindowsControlLibrary.FenvitoTextBox();
            this.dtbSpannweite = new WindowsControlLibrary.DecimalTextBox();
            this.dtbStdAbweichung = new WindowsControlLibrary.DecimalTextBox();
            this.tbSPMwGesamt = new WindowsControlLibrary.FenvitoTextBox();
            this.dtbMittelwert = new WindowsControlLibrary.DecimalTextBox();
            this.fenvitoLabel18 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel28 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel19 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel20 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel29 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel21 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel23 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel30 = new WindowsControlLibrary.FenvitoLabel();
            this.tpAllgemein = new System.Windows.Forms.TabPage();
            this.focusableGroupBox3 = new WindowsControlLibrary.FocusableGroupBox();
            this.lvMesswerte = new WindowsControlLibrary.FenvitoListView();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chIstwert = new System.Windows.Forms.ColumnHeader();
            this.chErgebnis = new System.Windows.Forms.ColumnHeader();
            this.focusableGroupBox4 = new WindowsControlLibrary.FocusableGroupBox();
            this.ucPrüfer = new PersonalModul.PersonalPicker();
            this.zdpDatum = new WindowsControlLibrary.FenvitoDatePicker();
            this.fenvitoLabel27 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel25 = new WindowsControlLibrary.FenvitoLabel();
            this.tbNummer = new WindowsControlLibrary.FenvitoTextBox();
            this.fenvitoLabel24 = new WindowsControlLibrary.FenvitoLabel();
            this.tcStichprobe = new WindowsControlLibrary.FenvitoTabControl();
            this.ucStichprobe = new StichprobenSuchPanel();
            this.tabPage4.SuspendLayout();
            this.focusableGroupBox1.SuspendLayout();
            this.fenvitoTabControl2.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tpStatistik.SuspendLayout();
            this.focusableGroupBox6.SuspendLayout();
            this.focusableGroupBox2.SuspendLayout();
            this.tpAllgemein.SuspendLayout();
            this.focusableGroupBox3.SuspendLayout();
            this.focusableGroupBox4.SuspendLayout();
            this.tcStichprobe.SuspendLayout();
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
            this.imageList.Images.SetKeyName(15, "Info2.gif");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "Historie.gif");
            this.imageList.Images.SetKeyName(19, "reload.gif");
            this.imageList.Images.SetKeyName(20, "lkw2.gif");
            // 
            // toolBar
            // 
            this.toolBar.Size = new System.Drawing.Size(911, 42);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(90, 416);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(12, 416);
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(168, 416);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.focusableGroupBox1);
            this.tabPage4.Controls.Add(this.fenvitoTabControl2);
            this.tabPage4.Location = new System.Drawing.Point(4, 24);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(508, 475);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Grafik";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // focusableGroupBox1
            // 
            this.focusableGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.focusableGroupBox1.Controls.Add(this.dtbStdAbw);
            this.focusableGroupBox1.Controls.Add(this.fenvitoLabel4);
            this.focusableGroupBox1.Controls.Add(this.decimalTextBox1);
            this.focusableGroupBox1.Controls.Add(this.decimalTextBox2);
            this.focusableGroupBox1.Controls.Add(this.fenvitoLabel1);
            this.focusableGroupBox1.Controls.Add(this.fenvitoLabel2);
            this.focusableGroupBox1.Controls.Add(this.dtbErwartungswert);
            this.focusableGroupBox1.Controls.Add(this.fenvitoLabel3);
            this.focusableGroupBox1.Location = new System.Drawing.Point(2, 0);
            this.focusableGroupBox1.Name = "focusableGroupBox1";
            this.focusableGroupBox1.Size = new System.Drawing.Size(504, 79);
            this.focusableGroupBox1.TabIndex = 4;
            this.focusableGroupBox1.TabStop = false;
            this.focusableGroupBox1.Text = "Prozessanalyse";
            // 
            // dtbStdAbw
            // 
            this.dtbStdAbw.Location = new System.Drawing.Point(118, 48);
            this.dtbStdAbw.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtbStdAbw.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dtbStdAbw.Name = "dtbStdAbw";
            this.dtbStdAbw.Size = new System.Drawing.Size(62, 21);
            this.dtbStdAbw.TabIndex = 7;
            this.dtbStdAbw.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.dtbStdAbw.Validating += new System.ComponentModel.CancelEventHandler(this.dtbStdAbw_Validating);
            // 
            // fenvitoLabel4
            // 
            this.fenvitoLabel4.Location = new System.Drawing.Point(6, 48);
            this.fenvitoLabel4.Name = "fenvitoLabel4";
            this.fenvitoLabel4.Size = new System.Drawing.Size(96, 21);
            this.fenvitoLabel4.TabIndex = 6;
            this.fenvitoLabel4.Text = "Std-Abweichung";
            this.fenvitoLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // decimalTextBox1
            // 
            this.decimalTextBox1.Location = new System.Drawing.Point(242, 48);
            this.decimalTextBox1.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.decimalTextBox1.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.decimalTextBox1.Name = "decimalTextBox1";
            this.decimalTextBox1.Size = new System.Drawing.Size(62, 21);
            this.decimalTextBox1.TabIndex = 5;
            this.decimalTextBox1.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // decimalTextBox2
            // 
            this.decimalTextBox2.Location = new System.Drawing.Point(242, 20);
            this.decimalTextBox2.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.decimalTextBox2.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.decimalTextBox2.Name = "decimalTextBox2";
            this.decimalTextBox2.Size = new System.Drawing.Size(62, 21);
            this.decimalTextBox2.TabIndex = 4;
            this.decimalTextBox2.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // fenvitoLabel1
            // 
            this.fenvitoLabel1.Location = new System.Drawing.Point(203, 48);
            this.fenvitoLabel1.Name = "fenvitoLabel1";
            this.fenvitoLabel1.Size = new System.Drawing.Size(33, 21);
            this.fenvitoLabel1.TabIndex = 3;
            this.fenvitoLabel1.Text = "OEG";
            this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel2
            // 
            this.fenvitoLabel2.Location = new System.Drawing.Point(203, 20);
            this.fenvitoLabel2.Name = "fenvitoLabel2";
            this.fenvitoLabel2.Size = new System.Drawing.Size(33, 21);
            this.fenvitoLabel2.TabIndex = 2;
            this.fenvitoLabel2.Text = "UEG";
            this.fenvitoLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtbErwartungswert
            // 
            this.dtbErwartungswert.Location = new System.Drawing.Point(118, 20);
            this.dtbErwartungswert.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtbErwartungswert.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.dtbErwartungswert.Name = "dtbErwartungswert";
            this.dtbErwartungswert.Size = new System.Drawing.Size(62, 21);
            this.dtbErwartungswert.TabIndex = 1;
            this.dtbErwartungswert.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.dtbErwartungswert.Validating += new System.ComponentModel.CancelEventHandler(this.dtbErwartungswert_Validating);
            // 
            // fenvitoLabel3
            // 
            this.fenvitoLabel3.Location = new System.Drawing.Point(6, 20);
            this.fenvitoLabel3.Name = "fenvitoLabel3";
            this.fenvitoLabel3.Size = new System.Drawing.Size(93, 21);
            this.fenvitoLabel3.TabIndex = 0;
            this.fenvitoLabel3.Text = "Erwartungswert";
            this.fenvitoLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoTabControl2
            // 
            this.fenvitoTabControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fenvitoTabControl2.ControlGuid = new System.Guid("65db854b-a865-4a57-abef-4e5bff0f346d");
            this.fenvitoTabControl2.Controls.Add(this.tabPage5);
            this.fenvitoTabControl2.Controls.Add(this.tabPage8);
            this.fenvitoTabControl2.Controls.Add(this.tabPage6);
            this.fenvitoTabControl2.Location = new System.Drawing.Point(2, 86);
            this.fenvitoTabControl2.Name = "fenvitoTabControl2";
            this.fenvitoTabControl2.SelectedIndex = 0;
            this.fenvitoTabControl2.Size = new System.Drawing.Size(504, 384);
            this.fenvitoTabControl2.TabIndex = 0;
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.ucGrafik);
            this.tabPage5.Controls.Add(this.fenvitoRadioButton1);
            this.tabPage5.Location = new System.Drawing.Point(4, 24);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(496, 356);
            this.tabPage5.TabIndex = 0;
            this.tabPage5.Text = "Verteilung";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // ucGrafik
            // 
            this.ucGrafik.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucGrafik.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ucGrafik.Location = new System.Drawing.Point(5, 31);
            this.ucGrafik.Name = "ucGrafik";
            this.ucGrafik.Size = new System.Drawing.Size(485, 323);
            this.ucGrafik.TabIndex = 1;
            // 
            // fenvitoRadioButton1
            // 
            this.fenvitoRadioButton1.AutoSize = true;
            this.fenvitoRadioButton1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.fenvitoRadioButton1.Checked = true;
            this.fenvitoRadioButton1.Location = new System.Drawing.Point(5, 6);
            this.fenvitoRadioButton1.Name = "fenvitoRadioButton1";
            this.fenvitoRadioButton1.Size = new System.Drawing.Size(119, 19);
            this.fenvitoRadioButton1.TabIndex = 0;
            this.fenvitoRadioButton1.TabStop = true;
            this.fenvitoRadioButton1.Text = "Normalverteilung";
            this.fenvitoRadioButton1.UseVisualStyleBackColor = false;
            // 
            // tabPage8
            // 
            this.tabPage8.Location = new System.Drawing.Point(4, 24);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Size = new System.Drawing.Size(496, 356);
            this.tabPage8.TabIndex = 3;
            this.tabPage8.Text = "XquerR";
            this.tabPage8.UseVisualStyleBackColor = true;
            // 
            // tabPage6
            // 
            this.tabPage6.Location = new System.Drawing.Point(4, 24);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage6.Size = new System.Drawing.Size(496, 356);
            this.tabPage6.TabIndex = 1;
            this.tabPage6.Text = "Summe";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // tpStatistik
            // 
            this.tpStatistik.Controls.Add(this.focusableGroupBox6);
            this.tpStatistik.Controls.Add(this.focusableGroupBox2);
            this.tpStatistik.Location = new System.Drawing.Point(4, 24);
            this.tpStatistik.Name = "tpStatistik";
            this.tpStatistik.Padding = new System.Windows.Forms.Padding(3);
            this.tpStatistik.Size = new System.Drawing.Size(508, 475);
            this.tpStatistik.TabIndex = 0;
            this.tpStatistik.Text = "Statistik";
            this.tpStatistik.UseVisualStyleBackColor = true;
            this.tpStatistik.Enter += new System.EventHandler(this.tpStatistik_Enter);
            // 
            // focusableGroupBox6
            // 
            this.focusableGroupBox6.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.focusableGroupBox6.Controls.Add(this.dtbCpk);
            this.focusableGroupBox6.Controls.Add(this.fenvitoLabel35);
            this.focusableGroupBox6.Controls.Add(this.dtbMaxGesamt);
            this.focusableGroupBox6.Controls.Add(this.dtbMinGesamt);
            this.focusableGroupBox6.Controls.Add(this.dtbSpannGesamt);
            this.focusableGroupBox6.Controls.Add(this.dtbStdAbwGesamt);
            this.focusableGroupBox6.Controls.Add(this.dtbMittelwertGesamt);
            this.focusableGroupBox6.Controls.Add(this.fenvitoLabel36);
            this.focusableGroupBox6.Controls.Add(this.fenvitoLabel37);
            this.focusableGroupBox6.Controls.Add(this.fenvitoLabel38);
            this.focusableGroupBox6.Controls.Add(this.fenvitoLabel39);
            this.focusableGroupBox6.Controls.Add(this.fenvitoLabel40);
            this.focusableGroupBox6.Controls.Add(this.tbMwNIO);
            this.focusableGroupBox6.Controls.Add(this.tbMwIO);
            this.focusableGroupBox6.Controls.Add(this.tbMwGesamt);
            this.focusableGroupBox6.Controls.Add(this.tbMwJeSP);
            this.focusableGroupBox6.Controls.Add(this.tbAnzSp);
            this.focusableGroupBox6.Controls.Add(this.fenvitoLabel41);
            this.focusableGroupBox6.Controls.Add(this.fenvitoLabel42);
            this.focusableGroupBox6.Controls.Add(this.fenvitoLabel43);
            this.focusableGroupBox6.Controls.Add(this.fenvitoLabel44);
            this.focusableGroupBox6.Controls.Add(this.fenvitoLabel45);
            this.focusableGroupBox6.Location = new System.Drawing.Point(2, 165);
            this.focusableGroupBox6.Name = "focusableGroupBox6";
            this.focusableGroupBox6.Size = new System.Drawing.Size(504, 308);
            this.focusableGroupBox6.TabIndex = 5;
            this.focusableGroupBox6.TabStop = false;
            this.focusableGroupBox6.Text = "Gesamt";
            // 
            // dtbCpk
            // 
            this.dtbCpk.BackColor = System.Drawing.Color.Beige;
            this.dtbCpk.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbCpk.Location = new System.Drawing.Point(340, 158);
            this.dtbCpk.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtbCpk.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.dtbCpk.Name = "dtbCpk";
            this.dtbCpk.Protected = true;
            this.dtbCpk.ReadOnly = true;
            this.dtbCpk.Size = new System.Drawing.Size(67, 21);
            this.dtbCpk.TabIndex = 21;
            this.dtbCpk.TabStop = false;
            this.dtbCpk.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // fenvitoLabel35
            // 
            this.fenvitoLabel35.Location = new System.Drawing.Point(208, 158);
            this.fenvitoLabel35.Name = "fenvitoLabel35";
            this.fenvitoLabel35.Size = new System.Drawing.Size(29, 21);
            this.fenvitoLabel35.TabIndex = 20;
            this.fenvitoLabel35.Text = "Cpk";
            this.fenvitoLabel35.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtbMaxGesamt
            // 
            this.dtbMaxGesamt.BackColor = System.Drawing.Color.Beige;
            this.dtbMaxGesamt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbMaxGesamt.Location = new System.Drawing.Point(340, 131);
            this.dtbMaxGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtbMaxGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.dtbMaxGesamt.Name = "dtbMaxGesamt";
            this.dtbMaxGesamt.Protected = true;
            this.dtbMaxGesamt.ReadOnly = true;
            this.dtbMaxGesamt.Size = new System.Drawing.Size(67, 21);
            this.dtbMaxGesamt.TabIndex = 19;
            this.dtbMaxGesamt.TabStop = false;
            this.dtbMaxGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // dtbMinGesamt
            // 
            this.dtbMinGesamt.BackColor = System.Drawing.Color.Beige;
            this.dtbMinGesamt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbMinGesamt.Location = new System.Drawing.Point(340, 104);
            this.dtbMinGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtbMinGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.dtbMinGesamt.Name = "dtbMinGesamt";
            this.dtbMinGesamt.Protected = true;
            this.dtbMinGesamt.ReadOnly = true;
            this.dtbMinGesamt.Size = new System.Drawing.Size(67, 21);
            this.dtbMinGesamt.TabIndex = 18;
            this.dtbMinGesamt.TabStop = false;
            this.dtbMinGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // dtbSpannGesamt
            // 
            this.dtbSpannGesamt.BackColor = System.Drawing.Color.Beige;
            this.dtbSpannGesamt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbSpannGesamt.Location = new System.Drawing.Point(340, 77);
            this.dtbSpannGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtbSpannGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.dtbSpannGesamt.Name = "dtbSpannGesamt";
            this.dtbSpannGesamt.Protected = true;
            this.dtbSpannGesamt.ReadOnly = true;
            this.dtbSpannGesamt.Size = new System.Drawing.Size(67, 21);
            this.dtbSpannGesamt.TabIndex = 17;
            this.dtbSpannGesamt.TabStop = false;
            this.dtbSpannGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // dtbStdAbwGesamt
            // 
            this.dtbStdAbwGesamt.BackColor = System.Drawing.Color.Beige;
            this.dtbStdAbwGesamt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbStdAbwGesamt.Location = new System.Drawing.Point(340, 50);
            this.dtbStdAbwGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtbStdAbwGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.dtbStdAbwGesamt.Name = "dtbStdAbwGesamt";
            this.dtbStdAbwGesamt.Protected = true;
            this.dtbStdAbwGesamt.ReadOnly = true;
            this.dtbStdAbwGesamt.Size = new System.Drawing.Size(67, 21);
            this.dtbStdAbwGesamt.TabIndex = 16;
            this.dtbStdAbwGesamt.TabStop = false;
            this.dtbStdAbwGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // dtbMittelwertGesamt
            // 
            this.dtbMittelwertGesamt.BackColor = System.Drawing.Color.Beige;
            this.dtbMittelwertGesamt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbMittelwertGesamt.Location = new System.Drawing.Point(340, 23);
            this.dtbMittelwertGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtbMittelwertGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.dtbMittelwertGesamt.Name = "dtbMittelwertGesamt";
            this.dtbMittelwertGesamt.Protected = true;
            this.dtbMittelwertGesamt.ReadOnly = true;
            this.dtbMittelwertGesamt.Size = new System.Drawing.Size(67, 21);
            this.dtbMittelwertGesamt.TabIndex = 15;
            this.dtbMittelwertGesamt.TabStop = false;
            this.dtbMittelwertGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // fenvitoLabel36
            // 
            this.fenvitoLabel36.Location = new System.Drawing.Point(208, 131);
            this.fenvitoLabel36.Name = "fenvitoLabel36";
            this.fenvitoLabel36.Size = new System.Drawing.Size(60, 21);
            this.fenvitoLabel36.TabIndex = 14;
            this.fenvitoLabel36.Text = "Maximum";
            this.fenvitoLabel36.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel37
            // 
            this.fenvitoLabel37.Location = new System.Drawing.Point(208, 104);
            this.fenvitoLabel37.Name = "fenvitoLabel37";
            this.fenvitoLabel37.Size = new System.Drawing.Size(67, 21);
            this.fenvitoLabel37.TabIndex = 13;
            this.fenvitoLabel37.Text = "Minimum";
            this.fenvitoLabel37.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel38
            // 
            this.fenvitoLabel38.Location = new System.Drawing.Point(208, 77);
            this.fenvitoLabel38.Name = "fenvitoLabel38";
            this.fenvitoLabel38.Size = new System.Drawing.Size(72, 21);
            this.fenvitoLabel38.TabIndex = 12;
            this.fenvitoLabel38.Text = "Spannweite";
            this.fenvitoLabel38.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel39
            // 
            this.fenvitoLabel39.Location = new System.Drawing.Point(208, 50);
            this.fenvitoLabel39.Name = "fenvitoLabel39";
            this.fenvitoLabel39.Size = new System.Drawing.Size(124, 21);
            this.fenvitoLabel39.TabIndex = 11;
            this.fenvitoLabel39.Text = "Standardabweichung";
            this.fenvitoLabel39.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel40
            // 
            this.fenvitoLabel40.Location = new System.Drawing.Point(208, 23);
            this.fenvitoLabel40.Name = "fenvitoLabel40";
            this.fenvitoLabel40.Size = new System.Drawing.Size(58, 21);
            this.fenvitoLabel40.TabIndex = 10;
            this.fenvitoLabel40.Text = "Mittelwert";
            this.fenvitoLabel40.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbMwNIO
            // 
            this.tbMwNIO.BackColor = System.Drawing.Color.Beige;
            this.tbMwNIO.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMwNIO.Location = new System.Drawing.Point(135, 131);
            this.tbMwNIO.Name = "tbMwNIO";
            this.tbMwNIO.Protected = true;
            this.tbMwNIO.ReadOnly = true;
            this.tbMwNIO.Size = new System.Drawing.Size(67, 21);
            this.tbMwNIO.TabIndex = 9;
            this.tbMwNIO.TabStop = false;
            this.tbMwNIO.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tbMwIO
            // 
            this.tbMwIO.BackColor = System.Drawing.Color.Beige;
            this.tbMwIO.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMwIO.Location = new System.Drawing.Point(135, 104);
            this.tbMwIO.Name = "tbMwIO";
            this.tbMwIO.Protected = true;
            this.tbMwIO.ReadOnly = true;
            this.tbMwIO.Size = new System.Drawing.Size(67, 21);
            this.tbMwIO.TabIndex = 8;
            this.tbMwIO.TabStop = false;
            this.tbMwIO.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tbMwGesamt
            // 
            this.tbMwGesamt.BackColor = System.Drawing.Color.Beige;
            this.tbMwGesamt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMwGesamt.Location = new System.Drawing.Point(135, 77);
            this.tbMwGesamt.Name = "tbMwGesamt";
            this.tbMwGesamt.Protected = true;
            this.tbMwGesamt.ReadOnly = true;
            this.tbMwGesamt.Size = new System.Drawing.Size(67, 21);
            this.tbMwGesamt.TabIndex = 7;
            this.tbMwGesamt.TabStop = false;
            this.tbMwGesamt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tbMwJeSP
            // 
            this.tbMwJeSP.BackColor = System.Drawing.Color.Beige;
            this.tbMwJeSP.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMwJeSP.Location = new System.Drawing.Point(135, 50);
            this.tbMwJeSP.Name = "tbMwJeSP";
            this.tbMwJeSP.Protected = true;
            this.tbMwJeSP.ReadOnly = true;
            this.tbMwJeSP.Size = new System.Drawing.Size(67, 21);
            this.tbMwJeSP.TabIndex = 6;
            this.tbMwJeSP.TabStop = false;
            this.tbMwJeSP.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tbAnzSp
            // 
            this.tbAnzSp.BackColor = System.Drawing.Color.Beige;
            this.tbAnzSp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAnzSp.Location = new System.Drawing.Point(135, 23);
            this.tbAnzSp.Name = "tbAnzSp";
            this.tbAnzSp.Protected = true;
            this.tbAnzSp.ReadOnly = true;
            this.tbAnzSp.Size = new System.Drawing.Size(67, 21);
            this.tbAnzSp.TabIndex = 5;
            this.tbAnzSp.TabStop = false;
            this.tbAnzSp.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // fenvitoLabel41
            // 
            this.fenvitoLabel41.Location = new System.Drawing.Point(8, 131);
            this.fenvitoLabel41.Name = "fenvitoLabel41";
            this.fenvitoLabel41.Size = new System.Drawing.Size(98, 21);
            this.fenvitoLabel41.TabIndex = 4;
            this.fenvitoLabel41.Text = "Messwerte n.i.O.";
            this.fenvitoLabel41.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel42
            // 
            this.fenvitoLabel42.Location = new System.Drawing.Point(8, 104);
            this.fenvitoLabel42.Name = "fenvitoLabel42";
            this.fenvitoLabel42.Size = new System.Drawing.Size(67, 21);
            this.fenvitoLabel42.TabIndex = 3;
            this.fenvitoLabel42.Text = "Messwerte i.O.";
            this.fenvitoLabel42.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel43
            // 
            this.fenvitoLabel43.Location = new System.Drawing.Point(8, 77);
            this.fenvitoLabel43.Name = "fenvitoLabel43";
            this.fenvitoLabel43.Size = new System.Drawing.Size(112, 21);
            this.fenvitoLabel43.TabIndex = 2;
            this.fenvitoLabel43.Text = "Messwerte gesamt";
            this.fenvitoLabel43.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel44
            // 
            this.fenvitoLabel44.Location = new System.Drawing.Point(8, 50);
            this.fenvitoLabel44.Name = "fenvitoLabel44";
            this.fenvitoLabel44.Size = new System.Drawing.Size(99, 21);
            this.fenvitoLabel44.TabIndex = 1;
            this.fenvitoLabel44.Text = "Messwerte je SP";
            this.fenvitoLabel44.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel45
            // 
            this.fenvitoLabel45.Location = new System.Drawing.Point(8, 23);
            this.fenvitoLabel45.Name = "fenvitoLabel45";
            this.fenvitoLabel45.Size = new System.Drawing.Size(112, 21);
            this.fenvitoLabel45.TabIndex = 0;
            this.fenvitoLabel45.Text = "Anzahl Stichproben";
            this.fenvitoLabel45.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // focusableGroupBox2
            // 
            this.focusableGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.focusableGroupBox2.Controls.Add(this.tbSpMwNIO);
            this.focusableGroupBox2.Controls.Add(this.dtbMaximum);
            this.focusableGroupBox2.Controls.Add(this.dtbMinimum);
            this.focusableGroupBox2.Controls.Add(this.tbSPMwIO);
            this.focusableGroupBox2.Controls.Add(this.dtbSpannweite);
            this.focusableGroupBox2.Controls.Add(this.dtbStdAbweichung);
            this.focusableGroupBox2.Controls.Add(this.tbSPMwGesamt);
            this.focusableGroupBox2.Controls.Add(this.dtbMittelwert);
            this.focusableGroupBox2.Controls.Add(this.fenvitoLabel18);
            this.focusableGroupBox2.Controls.Add(this.fenvitoLabel28);
            this.focusableGroupBox2.Controls.Add(this.fenvitoLabel19);
            this.focusableGroupBox2.Controls.Add(this.fenvitoLabel20);
            this.focusableGroupBox2.Controls.Add(this.fenvitoLabel29);
            this.focusableGroupBox2.Controls.Add(this.fenvitoLabel21);
            this.focusableGroupBox2.Controls.Add(this.fenvitoLabel23);
            this.focusableGroupBox2.Controls.Add(this.fenvitoLabel30);
            this.focusableGroupBox2.Location = new System.Drawing.Point(2, 0);
            this.focusableGroupBox2.Name = "focusableGroupBox2";
            this.focusableGroupBox2.Size = new System.Drawing.Size(504, 163);
            this.focusableGroupBox2.TabIndex = 4;
            this.focusableGroupBox2.TabStop = false;
            this.focusableGroupBox2.Text = "Stichprobe";
            // 
            // tbSpMwNIO
            // 
            this.tbSpMwNIO.BackColor = System.Drawing.Color.Beige;
            this.tbSpMwNIO.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSpMwNIO.Location = new System.Drawing.Point(135, 78);
            this.tbSpMwNIO.Name = "tbSpMwNIO";
            this.tbSpMwNIO.Protected = true;
            this.tbSpMwNIO.ReadOnly = true;
            this.tbSpMwNIO.Size = new System.Drawing.Size(67, 21);
            this.tbSpMwNIO.TabIndex = 35;
            this.tbSpMwNIO.TabStop = false;
            this.tbSpMwNIO.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // dtbMaximum
            // 
            this.dtbMaximum.BackColor = System.Drawing.Color.Beige;
            this.dtbMaximum.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbMaximum.Location = new System.Drawing.Point(340, 132);
            this.dtbMaximum.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtbMaximum.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.dtbMaximum.Name = "dtbMaximum";
            this.dtbMaximum.Protected = true;
            this.dtbMaximum.ReadOnly = true;
            this.dtbMaximum.Size = new System.Drawing.Size(67, 21);
            this.dtbMaximum.TabIndex = 29;
            this.dtbMaximum.TabStop = false;
            this.dtbMaximum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // dtbMinimum
            // 
            this.dtbMinimum.BackColor = System.Drawing.Color.Beige;
            this.dtbMinimum.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbMinimum.Location = new System.Drawing.Point(340, 105);
            this.dtbMinimum.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtbMinimum.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.dtbMinimum.Name = "dtbMinimum";
            this.dtbMinimum.Protected = true;
            this.dtbMinimum.ReadOnly = true;
            this.dtbMinimum.Size = new System.Drawing.Size(67, 21);
            this.dtbMinimum.TabIndex = 28;
            this.dtbMinimum.TabStop = false;
            this.dtbMinimum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbSPMwIO
            // 
            this.tbSPMwIO.BackColor = System.Drawing.Color.Beige;
            this.tbSPMwIO.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSPMwIO.Location = new System.Drawing.Point(135, 51);
            this.tbSPMwIO.Name = "tbSPMwIO";
            this.tbSPMwIO.Protected = true;
            this.tbSPMwIO.ReadOnly = true;
            this.tbSPMwIO.Size = new System.Drawing.Size(67, 21);
            this.tbSPMwIO.TabIndex = 34;
            this.tbSPMwIO.TabStop = false;
            this.tbSPMwIO.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // dtbSpannweite
            // 
            this.dtbSpannweite.BackColor = System.Drawing.Color.Beige;
            this.dtbSpannweite.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbSpannweite.Location = new System.Drawing.Point(340, 78);
            this.dtbSpannweite.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtbSpannweite.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.dtbSpannweite.Name = "dtbSpannweite";
            this.dtbSpannweite.Protected = true;
            this.dtbSpannweite.ReadOnly = true;
            this.dtbSpannweite.Size = new System.Drawing.Size(67, 21);
            this.dtbSpannweite.TabIndex = 27;
            this.dtbSpannweite.TabStop = false;
            this.dtbSpannweite.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // dtbStdAbweichung
            // 
            this.dtbStdAbweichung.BackColor = System.Drawing.Color.Beige;
            this.dtbStdAbweichung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbStdAbweichung.Location = new System.Drawing.Point(340, 51);
            this.dtbStdAbweichung.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtbStdAbweichung.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.dtbStdAbweichung.Name = "dtbStdAbweichung";
            this.dtbStdAbweichung.Protected = true;
            this.dtbStdAbweichung.ReadOnly = true;
            this.dtbStdAbweichung.Size = new System.Drawing.Size(67, 21);
            this.dtbStdAbweichung.TabIndex = 26;
            this.dtbStdAbweichung.TabStop = false;
            this.dtbStdAbweichung.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbSPMwGesamt
            // 
            this.tbSPMwGesamt.BackColor = System.Drawing.Color.Beige;
            this.tbSPMwGesamt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSPMwGesamt.Location = new System.Drawing.Point(135, 24);
            this.tbSPMwGesamt.Name = "tbSPMwGesamt";
            this.tbSPMwGesamt.Protected = true;
            this.tbSPMwGesamt.ReadOnly = true;
            this.tbSPMwGesamt.Size = new System.Drawing.Size(67, 21);
            this.tbSPMwGesamt.TabIndex = 33;
            this.tbSPMwGesamt.TabStop = false;
            this.tbSPMwGesamt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // dtbMittelwert
            // 
            this.dtbMittelwert.BackColor = System.Drawing.Color.Beige;
            this.dtbMittelwert.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbMittelwert.Location = new System.Drawing.Point(340, 24);
            this.dtbMittelwert.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtbMittelwert.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.dtbMittelwert.Name = "dtbMittelwert";
            this.dtbMittelwert.Protected = true;
            this.dtbMittelwert.ReadOnly = true;
            this.dtbMittelwert.Size = new System.Drawing.Size(67, 21);
            this.dtbMittelwert.TabIndex = 25;
            this.dtbMittelwert.TabStop = false;
            this.dtbMittelwert.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // fenvitoLabel18
            // 
            this.fenvitoLabel18.Location = new System.Drawing.Point(208, 132);
            this.fenvitoLabel18.Name = "fenvitoLabel18";
            this.fenvitoLabel18.Size = new System.Drawing.Size(60, 21);
            this.fenvitoLabel18.TabIndex = 24;
            this.fenvitoLabel18.Text = "Maximum";
            this.fenvitoLabel18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel28
            // 
            this.fenvitoLabel28.Location = new System.Drawing.Point(8, 78);
            this.fenvitoLabel28.Name = "fenvitoLabel28";
            this.fenvitoLabel28.Size = new System.Drawing.Size(98, 21);
            this.fenvitoLabel28.TabIndex = 32;
            this.fenvitoLabel28.Text = "Messwerte n.i.O.";
            this.fenvitoLabel28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel19
            // 
            this.fenvitoLabel19.Location = new System.Drawing.Point(208, 105);
            this.fenvitoLabel19.Name = "fenvitoLabel19";
            this.fenvitoLabel19.Size = new System.Drawing.Size(58, 21);
            this.fenvitoLabel19.TabIndex = 23;
            this.fenvitoLabel19.Text = "Minimum";
            this.fenvitoLabel19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel20
            // 
            this.fenvitoLabel20.Location = new System.Drawing.Point(208, 78);
            this.fenvitoLabel20.Name = "fenvitoLabel20";
            this.fenvitoLabel20.Size = new System.Drawing.Size(72, 21);
            this.fenvitoLabel20.TabIndex = 22;
            this.fenvitoLabel20.Text = "Spannweite";
            this.fenvitoLabel20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel29
            // 
            this.fenvitoLabel29.Location = new System.Drawing.Point(8, 51);
            this.fenvitoLabel29.Name = "fenvitoLabel29";
            this.fenvitoLabel29.Size = new System.Drawing.Size(88, 21);
            this.fenvitoLabel29.TabIndex = 31;
            this.fenvitoLabel29.Text = "Messwerte i.O.";
            this.fenvitoLabel29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel21
            // 
            this.fenvitoLabel21.Location = new System.Drawing.Point(208, 51);
            this.fenvitoLabel21.Name = "fenvitoLabel21";
            this.fenvitoLabel21.Size = new System.Drawing.Size(99, 21);
            this.fenvitoLabel21.TabIndex = 21;
            this.fenvitoLabel21.Text = "Std.-abweichung";
            this.fenvitoLabel21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel23
            // 
            this.fenvitoLabel23.Location = new System.Drawing.Point(208, 24);
            this.fenvitoLabel23.Name = "fenvitoLabel23";
            this.fenvitoLabel23.Size = new System.Drawing.Size(58, 21);
            this.fenvitoLabel23.TabIndex = 20;
            this.fenvitoLabel23.Text = "Mittelwert";
            this.fenvitoLabel23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel30
            // 
            this.fenvitoLabel30.Location = new System.Drawing.Point(8, 24);
            this.fenvitoLabel30.Name = "fenvitoLabel30";
            this.fenvitoLabel30.Size = new System.Drawing.Size(112, 21);
            this.fenvitoLabel30.TabIndex = 30;
            this.fenvitoLabel30.Text = "Messwerte gesamt";
            this.fenvitoLabel30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tpAllgemein
            // 
            this.tpAllgemein.Controls.Add(this.focusableGroupBox3);
            this.tpAllgemein.Controls.Add(this.focusableGroupBox4);
            this.tpAllgemein.Location = new System.Drawing.Point(4, 24);
            this.tpAllgemein.Name = "tpAllgemein";
            this.tpAllgemein.Size = new System.Drawing.Size(508, 475);
            this.tpAllgemein.TabIndex = 1;
            this.tpAllgemein.Text = "Allgemein";
            this.tpAllgemein.UseVisualStyleBackColor = true;
            // 
            // focusableGroupBox3
            // 
            this.focusableGroupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.focusableGroupBox3.Controls.Add(this.lvMesswerte);
            this.focusableGroupBox3.Location = new System.Drawing.Point(2, 82);
            this.focusableGroupBox3.Name = "focusableGroupBox3";
            this.focusableGroupBox3.Size = new System.Drawing.Size(504, 390);
            this.focusableGroupBox3.TabIndex = 8;
            this.focusableGroupBox3.TabStop = false;
            this.focusableGroupBox3.Text = "Messwerte";
            // 
            // lvMesswerte
            // 
            this.lvMesswerte.AllowColumnReorder = true;
            this.lvMesswerte.BackColor = System.Drawing.SystemColors.Window;
            this.lvMesswerte.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chIstwert,
            this.chErgebnis});
            this.lvMesswerte.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvMesswerte.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvMesswerte.FullRowSelect = true;
            this.lvMesswerte.GridLines = true;
            this.lvMesswerte.HideSelection = false;
            this.lvMesswerte.Location = new System.Drawing.Point(3, 17);
            this.lvMesswerte.Name = "lvMesswerte";
            this.lvMesswerte.Protected = false;
            this.lvMesswerte.Size = new System.Drawing.Size(498, 370);
            this.lvMesswerte.TabIndex = 4;
            this.lvMesswerte.UseCompatibleStateImageBehavior = false;
            this.lvMesswerte.View = System.Windows.Forms.View.Details;
            this.lvMesswerte.SelectedIndexChanged += new System.EventHandler(this.lvMesswerte_SelectedIndexChanged);
            this.lvMesswerte.ItemActivate += new System.EventHandler(this.lvMesswerte_ItemActivate);
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nr";
            // 
            // chIstwert
            // 
            this.chIstwert.Text = "Istwert";
            this.chIstwert.Width = 133;
            // 
            // chErgebnis
            // 
            this.chErgebnis.Text = "Ergebnis";
            this.chErgebnis.Width = 82;
            // 
            // focusableGroupBox4
            // 
            this.focusableGroupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.focusableGroupBox4.Controls.Add(this.ucPrüfer);
            this.focusableGroupBox4.Controls.Add(this.zdpDatum);
            this.focusableGroupBox4.Controls.Add(this.fenvitoLabel27);
            this.focusableGroupBox4.Controls.Add(this.fenvitoLabel25);
            this.focusableGroupBox4.Controls.Add(this.tbNummer);
            this.focusableGroupBox4.Controls.Add(this.fenvitoLabel24);
            this.focusableGroupBox4.Location = new System.Drawing.Point(2, 0);
            this.focusableGroupBox4.Name = "focusableGroupBox4";
            this.focusableGroupBox4.Size = new System.Drawing.Size(504, 80);
            this.focusableGroupBox4.TabIndex = 1;
            this.focusableGroupBox4.TabStop = false;
            this.focusableGroupBox4.Text = "Stammdaten";
            // 
            // ucPrüfer
            // 
            this.ucPrüfer.Location = new System.Drawing.Point(94, 48);
            this.ucPrüfer.Mitarbeiter = null;
            this.ucPrüfer.Name = "ucPrüfer";
            this.ucPrüfer.Size = new System.Drawing.Size(313, 21);
            this.ucPrüfer.TabIndex = 6;
            // 
            // zdpDatum
            // 
            this.zdpDatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.zdpDatum.Location = new System.Drawing.Point(321, 20);
            this.zdpDatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.zdpDatum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.zdpDatum.Name = "zdpDatum";
            this.zdpDatum.Protected = true;
            this.zdpDatum.Size = new System.Drawing.Size(86, 21);
            this.zdpDatum.TabIndex = 4;
            this.zdpDatum.TabStop = false;
            // 
            // fenvitoLabel27
            // 
            this.fenvitoLabel27.Location = new System.Drawing.Point(8, 48);
            this.fenvitoLabel27.Name = "fenvitoLabel27";
            this.fenvitoLabel27.Size = new System.Drawing.Size(40, 21);
            this.fenvitoLabel27.TabIndex = 3;
            this.fenvitoLabel27.Text = "Prüfer";
            this.fenvitoLabel27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel25
            // 
            this.fenvitoLabel25.Location = new System.Drawing.Point(271, 20);
            this.fenvitoLabel25.Name = "fenvitoLabel25";
            this.fenvitoLabel25.Size = new System.Drawing.Size(44, 21);
            this.fenvitoLabel25.TabIndex = 2;
            this.fenvitoLabel25.Text = "Datum";
            this.fenvitoLabel25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbNummer
            // 
            this.tbNummer.Location = new System.Drawing.Point(94, 20);
            this.tbNummer.Name = "tbNummer";
            this.tbNummer.Size = new System.Drawing.Size(49, 21);
            this.tbNummer.TabIndex = 1;
            // 
            // fenvitoLabel24
            // 
            this.fenvitoLabel24.Location = new System.Drawing.Point(8, 20);
            this.fenvitoLabel24.Name = "fenvitoLabel24";
            this.fenvitoLabel24.Size = new System.Drawing.Size(56, 21);
            this.fenvitoLabel24.TabIndex = 0;
            this.fenvitoLabel24.Text = "Nummer";
            this.fenvitoLabel24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tcStichprobe
            // 
            this.tcStichprobe.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcStichprobe.ControlGuid = new System.Guid("09ee8529-8cd9-4b06-83d6-3a642255bb9b");
            this.tcStichprobe.Controls.Add(this.tpAllgemein);
            this.tcStichprobe.Controls.Add(this.tpStatistik);
            this.tcStichprobe.Controls.Add(this.tabPage4);
            this.tcStichprobe.Location = new System.Drawing.Point(393, 48);
            this.tcStichprobe.Name = "tcStichprobe";
            this.tcStichprobe.SelectedIndex = 0;
            this.tcStichprobe.Size = new System.Drawing.Size(516, 503);
            this.tcStichprobe.TabIndex = 47;
            // 
            // ucStichprobe
            // 
            this.ucStichprobe.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.ucStichprobe.AutomatischeSuche = true;
            this.ucStichprobe.Location = new System.Drawing.Point(0, 48);
            this.ucStichprobe.Name = "ucStichprobe";
            this.ucStichprobe.ProtectedSperre = true;
            this.ucStichprobe.Size = new System.Drawing.Size(387, 503);
            this.ucStichprobe.SucheBeimStart = true;
            this.ucStichprobe.TabIndex = 48;
            // 
            // StichprobenFormular
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(911, 554);
            this.Controls.Add(this.tcStichprobe);
            this.Controls.Add(this.ucStichprobe);
            this.Name = "StichprobenFormular";
            this.Text = "Stichproben";
            this.Controls.SetChildIndex(this.ucStichprobe, 0);
            this.Controls.SetChildIndex(this.tcStichprobe, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.tabPage4.ResumeLayout(false);
            this.focusableGroupBox1.ResumeLayout(false);
            this.focusableGroupBox1.PerformLayout();
            this.fenvitoTabControl2.ResumeLayout(false);
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            this.tpStatistik.ResumeLayout(false);
            this.focusableGroupBox6.ResumeLayout(false);
            this.focusableGroupBox6.PerformLayout();
            this.focusableGroupBox2.ResumeLayout(false);
            this.focusableGroupBox2.PerformLayout();
            this.tpAllgemein.ResumeLayout(false);
            this.focusableGroupBox3.ResumeLayout(false);
            this.focusableGroupBox4.ResumeLayout(false);
            this.focusableGroupBox4.PerformLayout();
            this.tcStichprobe.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		#endregion

        private System.Windows.Forms.TabPage tabPage4;
        private WindowsControlLibrary.FenvitoTabControl fenvitoTabControl2;
        private System.Windows.Forms.TabPage tabPage5;
        private QDE.GUI.VerteilungPlot ucGrafik;
        private WindowsControlLibrary.FenvitoRadioButton fenvitoRadioButton1;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.TabPage tabPage8;
        private WindowsControlLibrary.FocusableGroupBox focusableGroupBox1;
        private WindowsControlLibrary.DecimalTextBox dtbStdAbw;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel4;
        private WindowsControlLibrary.DecimalTextBox decimalTextBox1;
        private WindowsControlLibrary.DecimalTextBox decimalTextBox2;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel1;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel2;
        private WindowsControlLibrary.DecimalTextBox dtbErwartungswert;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel3;
        private System.Windows.Forms.TabPage tpStatistik;
        private WindowsControlLibrary.FocusableGroupBox focusableGroupBox2;
        private WindowsControlLibrary.FenvitoTextBox tbSpMwNIO;
        private WindowsControlLibrary.DecimalTextBox dtbMaximum;
        private WindowsControlLibrary.DecimalTextBox dtbMinimum;
        private WindowsControlLibrary.FenvitoTextBox tbSPMwIO;
        private WindowsControlLibrary.DecimalTextBox dtbSpannweite;
        private WindowsControlLibrary.DecimalTextBox dtbStdAbweichung;
        private WindowsControlLibrary.FenvitoTextBox tbSPMwGesamt;
        private WindowsControlLibrary.DecimalTextBox dtbMittelwert;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel18;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel28;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel19;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel20;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel29;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel21;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel23;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel30;
        private WindowsControlLibrary.FocusableGroupBox focusableGroupBox6;
        private WindowsControlLibrary.DecimalTextBox dtbCpk;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel35;
        private WindowsControlLibrary.DecimalTextBox dtbMaxGesamt;
        private WindowsControlLibrary.DecimalTextBox dtbMinGesamt;
        private WindowsControlLibrary.DecimalTextBox dtbSpannGesamt;
        private WindowsControlLibrary.DecimalTextBox dtbStdAbwGesamt;
        private WindowsControlLibrary.DecimalTextBox dtbMittelwertGesamt;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel36;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel37;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel38;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel39;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel40;
        private WindowsControlLibrary.FenvitoTextBox tbMwNIO;
        private WindowsControlLibrary.FenvitoTextBox tbMwIO;
        private WindowsControlLibrary.FenvitoTextBox tbMwGesamt;
        private WindowsControlLibrary.FenvitoTextBox tbMwJeSP;
        private WindowsControlLibrary.FenvitoTextBox tbAnzSp;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel41;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel42;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel43;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel44;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel45;
        private System.Windows.Forms.TabPage tpAllgemein;
        private WindowsControlLibrary.FocusableGroupBox focusableGroupBox3;
        private WindowsControlLibrary.FenvitoListView lvMesswerte;
        private System.Windows.Forms.ColumnHeader chNummer;
        private System.Windows.Forms.ColumnHeader chIstwert;
        private System.Windows.Forms.ColumnHeader chErgebnis;
        private WindowsControlLibrary.FocusableGroupBox focusableGroupBox4;
        private PersonalModul.PersonalPicker ucPrüfer;
        private WindowsControlLibrary.FenvitoDatePicker zdpDatum;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel27;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel25;
        private WindowsControlLibrary.FenvitoTextBox tbNummer;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel24;
        private WindowsControlLibrary.FenvitoTabControl tcStichprobe;
        private StichprobenSuchPanel ucStichprobe;
	}
}
