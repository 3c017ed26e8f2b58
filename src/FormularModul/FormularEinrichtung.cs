/*
 * Edits the print parameters of one form for the current user in a dialog with three tabs. The
 * constructor works on a clone of the given PRINTER_PARAMS2 in pp, loads the PrinterSettings of
 * its printer into currPS and fills the controls from both. OK runs ApplyData to copy the controls
 * into pp and currPS, and only on success exposes them through PrinterSettings and PrinterParams.
 * Save writes the control values to the DruckerParam table, keyed by form, user, parameter name
 * and quick-print flag, and Delete removes the normal rows; both use the SQL suffix sql2 built in
 * the constructor. Choosing another printer replaces currPS and refills the paper and duplex
 * lists.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Runtime.InteropServices;

using Benutzerverwaltung;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace FormularModul
{
	public class FormularEinrichtung : FenvitoBaseDialog
	{	
		/// <summary>
		/// ps_public stays null until OK succeeds. currPS holds the settings of the printer
		/// currently shown and is replaced whenever the printer selection changes.
		/// </summary>
		PrinterSettings ps_public , currPS;
		/// <summary>
		/// pp is the working copy that all edits go into, and pp_public is what PrinterParams
		/// returns.
		/// </summary>
		PRINTER_PARAMS2 pp, pp_public;
		CrystalDecisions.CrystalReports.Engine.ReportDocument doc;
		/// <summary>
		/// formID, paramName and sql2 together select the DruckerParam rows that Save, Delete and
		/// the delete-button check work on.
		/// </summary>
		int formID;
		string paramName, sql2;
		User user;
		DB_Connection dbConn;
		private WindowsControlLibrary.FenvitoTabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.FenvitoComboBox comboPaperSize;
		private WindowsControlLibrary.FenvitoComboBox comboPaperSource;
		private WindowsControlLibrary.FenvitoLabel label1;
		private WindowsControlLibrary.FenvitoLabel label2;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private WindowsControlLibrary.FenvitoLabel label3;
		private WindowsControlLibrary.FenvitoLabel label4;
		private WindowsControlLibrary.FenvitoLabel label5;
		private WindowsControlLibrary.FenvitoLabel label6;
		private System.Windows.Forms.RadioButton rbHochfmt;
		private System.Windows.Forms.RadioButton rbQuerfmt;
		internal WindowsControlLibrary.DecimalTextBox dtbLinks;
		internal WindowsControlLibrary.DecimalTextBox dtbOben;
		internal WindowsControlLibrary.DecimalTextBox dtbRechts;
		internal WindowsControlLibrary.DecimalTextBox dtbUnten;
		private System.Windows.Forms.Button btOK;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.Label lbDruckerName;
		private System.Windows.Forms.PrintDialog printDialog1;
		private System.Drawing.Printing.PrintDocument printDocument1;
		private System.Windows.Forms.Button btSave;
		private System.Windows.Forms.GroupBox groupBox4;
		private WindowsControlLibrary.FenvitoLabel label7;
		private WindowsControlLibrary.FenvitoComboBox cbPrinters;
		private WindowsControlLibrary.FenvitoComboBox zcbDuplex;
		private WindowsControlLibrary.FenvitoLabel label8;
		private WindowsControlLibrary.DecimalTextBox dtbKopien;
		private WindowsControlLibrary.FenvitoLabel label9;
		private WindowsControlLibrary.FenvitoCheckBox ckbAusgabeDatei;
		internal WindowsControlLibrary.FenvitoCheckBox ckbSortieren;
		private System.Windows.Forms.Button btEinstellungen;
		private System.Windows.Forms.TabPage tabPage3;
		private WindowsControlLibrary.FenvitoLabel label10;
		private System.Windows.Forms.ComboBox cbF9Key;
		private System.Windows.Forms.GroupBox gbCustomFormat;
		private WindowsControlLibrary.FenvitoLabel labelCustomFormat;
		internal System.Windows.Forms.CheckBox ckbCustomFormat;
		private System.Windows.Forms.GroupBox groupBox5;
		internal WindowsControlLibrary.FenvitoCheckBox ckbQuick;
		private System.Windows.Forms.Button btDelete;
		private System.ComponentModel.Container components;
		/// <summary>
		/// The F9 action index as loaded at start. OK compares against it, so the user setting is
		/// written only when the selection changed.
		/// </summary>
		private int idxF9;		

		public FormularEinrichtung(PRINTER_PARAMS2 PP, int FormID, CrystalDecisions.CrystalReports.Engine.ReportDocument repdoc, string ParamName)
		{
			// pp_public keeps the caller's object and pp is a working copy. Cancel therefore
			// leaves the caller's parameters untouched, and only btOK_Click replaces pp_public.
			pp_public = PP;
			pp = PP.Clone() as PRINTER_PARAMS2;
			user = User.Current;
			dbConn = user.Datenbankverbindung;

			InitializeComponent();

			doc = repdoc;
			formID = FormID;
			paramName = ParamName;

			lbDruckerName.Text = pp.Druckername;
			// If the stored printer is not valid, only the printer list is filled. The paper boxes
			// keep empty text, so CheckValid below disables OK until paper values exist.
			currPS = Printers.GetPrinterSettings(pp.Druckername);
			if (currPS == null) currPS = new PrinterSettings();
			if (currPS.IsValid)
			{
				Printers.Fill_PrinterName(cbPrinters, pp.Druckername);
				comboPaperSize.Text = pp.Papiername;
				Printers.Fill_PaperSize(currPS, comboPaperSize);
				
				comboPaperSource.Text = pp.Papierquelle;
				Printers.Fill_PaperSource(currPS, comboPaperSource);
			}
			else
				Printers.Fill_PrinterName(cbPrinters, "");

			// InitDuplex reads currPS, so it must run after currPS is set above.
			InitDuplex();

			ckbQuick.Checked = pp.Schnelldruck;
			ckbSortieren.Checked = pp.Sortieren;
			ckbAusgabeDatei.Checked = pp.Dateidruck;
			rbHochfmt.Checked = !pp.Querformat;
			rbQuerfmt.Checked = pp.Querformat;
			dtbKopien.Value = pp.Kopien;
			// Margins are stored in tenths of a millimetre and shown in millimetres. For example
			// 125 becomes 12.5 mm, and ApplyData and btSave_Click multiply by 10 on the way back.
			dtbOben.Value = (decimal)pp.RandOben / (decimal)10;
			dtbLinks.Value = (decimal)pp.RandLinks / (decimal)10;
			dtbUnten.Value = (decimal)pp.RandUnten / (decimal)10;
			dtbRechts.Value = (decimal)pp.RandRechts / (decimal)10;

			// When the flag is off, the group stays disabled as the designer created it.
			if (pp.Benutzerdef)
			{
				ckbCustomFormat.Checked = true;
				gbCustomFormat.Enabled = true;
			}

			// Shared suffix for every DruckerParam query. An empty or null paramName matches rows
			// whose aParamName is NULL or empty. Single quotes are doubled because the value is
			// concatenated into SQL text.
			sql2 = " AND " + ((String.IsNullOrEmpty(paramName)) ? "(aParamName IS NULL OR aParamName='')" : "aParamName='" + paramName.Replace("'", "''") + "'");

			// Sets the initial state of the delete button. This must come after sql2 is built,
			// because the handler queries the database with it.
			ckbQuick_CheckedChanged(this, EventArgs.Empty);

			// The stored index defaults to 0 and is used directly as SelectedIndex, which accepts
			// only 0 to 2 for the three designer items.
			idxF9 = Benutzerverwaltung.User.Current.GetIntValue(typeof(PreviewForm),"def_F9_Druckaktion",0);
			cbF9Key.SelectedIndex = idxF9;
			
			// Sets the initial enabled state of OK from the paper texts filled above.
			CheckValid();
			
			// Event nach den init=false --> super beim speichern
			cbPrinters.SelectedIndexChanged += new EventHandler(cbPrinters_SelectedIndexChanged);
	

			// Installiert für alle Controls die internen Änderungsevents
			FenvitoDialogHelper.ChangedHandlerInstallieren(this, new EventHandler(IrgendwasWurdeGeändert));
		}



		/// <summary>
		/// Any control change enables Save again. btSave_Click disables it after a successful
		/// write.
		/// </summary>
		private void IrgendwasWurdeGeändert(object sender, EventArgs e)
		{			
			btSave.Enabled = true;			
		}

		#region public Eigenschaften

		/// <summary>
		/// Null unless OK succeeded, because only btOK_Click assigns ps_public.
		/// </summary>
		public PrinterSettings PrinterSettings {
			get {
				return ps_public;
			}
		}

		/// <summary>
		/// Returns the caller's own object after Cancel or a failed OK, and the edited clone after
		/// a successful OK.
		/// </summary>
		public PRINTER_PARAMS2 PrinterParams {
			get {
				return pp_public;
			}
		}

		#endregion		
		
		/// <summary>
		/// Rebuilds the duplex list from currPS. It runs at start, after a printer change and after
		/// the print dialog, so the list always matches the current printer's duplex capability.
		/// </summary>
		private void InitDuplex()
		{
			zcbDuplex.Items.Clear();
			// A printer without duplex offers only Simplex, and the box is locked.
			if (!currPS.CanDuplex)
			{
				zcbDuplex.Items.Add(Duplex.Simplex);
				zcbDuplex.SelectedIndex = 0;
				zcbDuplex.Protected = true;
			}
			else
			{
				zcbDuplex.Items.Add(Duplex.Default);
				zcbDuplex.Items.Add(Duplex.Simplex);
				zcbDuplex.Items.Add(Duplex.Vertical);
				zcbDuplex.Items.Add(Duplex.Horizontal);
				// On a duplex-capable printer the printer's own duplex mode is preselected. The
				// list was just cleared, so SelectedItem is always null here.
				zcbDuplex.SelectedItem = (zcbDuplex.SelectedItem == null) ? currPS.Duplex : (Duplex)zcbDuplex.SelectedItem;
				
				zcbDuplex.Protected = false;
			}
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormularEinrichtung));
            this.btOK = new System.Windows.Forms.Button();
            this.tabControl1 = new WindowsControlLibrary.FenvitoTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.ckbCustomFormat = new System.Windows.Forms.CheckBox();
            this.labelCustomFormat = new WindowsControlLibrary.FenvitoLabel();
            this.gbCustomFormat = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rbQuerfmt = new System.Windows.Forms.RadioButton();
            this.rbHochfmt = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.dtbUnten = new WindowsControlLibrary.DecimalTextBox();
            this.dtbRechts = new WindowsControlLibrary.DecimalTextBox();
            this.dtbOben = new WindowsControlLibrary.DecimalTextBox();
            this.dtbLinks = new WindowsControlLibrary.DecimalTextBox();
            this.label6 = new WindowsControlLibrary.FenvitoLabel();
            this.label5 = new WindowsControlLibrary.FenvitoLabel();
            this.label4 = new WindowsControlLibrary.FenvitoLabel();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.lbDruckerName = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboPaperSource = new WindowsControlLibrary.FenvitoComboBox();
            this.comboPaperSize = new WindowsControlLibrary.FenvitoComboBox();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.btEinstellungen = new System.Windows.Forms.Button();
            this.ckbAusgabeDatei = new WindowsControlLibrary.FenvitoCheckBox();
            this.ckbSortieren = new WindowsControlLibrary.FenvitoCheckBox();
            this.dtbKopien = new WindowsControlLibrary.DecimalTextBox();
            this.label9 = new WindowsControlLibrary.FenvitoLabel();
            this.zcbDuplex = new WindowsControlLibrary.FenvitoComboBox();
            this.label8 = new WindowsControlLibrary.FenvitoLabel();
            this.label7 = new WindowsControlLibrary.FenvitoLabel();
            this.cbPrinters = new WindowsControlLibrary.FenvitoComboBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label10 = new WindowsControlLibrary.FenvitoLabel();
            this.cbF9Key = new System.Windows.Forms.ComboBox();
            this.ckbQuick = new WindowsControlLibrary.FenvitoCheckBox();
            this.btCancel = new System.Windows.Forms.Button();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.btSave = new System.Windows.Forms.Button();
            this.btDelete = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.gbCustomFormat.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // btOK
            // 
            this.btOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOK.Location = new System.Drawing.Point(232, 304);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(80, 24);
            this.btOK.TabIndex = 0;
            this.btOK.Text = "OK";
            this.toolTip.SetToolTip(this.btOK, "Übernimmt die Änderungen nur für diesen Druckvorgang");
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.ControlGuid = new System.Guid("02aa192b-268b-4df3-b41b-3f24045a5d83");
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new System.Drawing.Point(8, 8);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(402, 290);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.ckbCustomFormat);
            this.tabPage1.Controls.Add(this.labelCustomFormat);
            this.tabPage1.Controls.Add(this.gbCustomFormat);
            this.tabPage1.Controls.Add(this.lbDruckerName);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Location = new System.Drawing.Point(4, 24);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(394, 262);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = " Seite einrichten ";
            // 
            // ckbCustomFormat
            // 
            this.ckbCustomFormat.AutoSize = true;
            this.ckbCustomFormat.Location = new System.Drawing.Point(26, 134);
            this.ckbCustomFormat.Name = "ckbCustomFormat";
            this.ckbCustomFormat.Size = new System.Drawing.Size(109, 19);
            this.ckbCustomFormat.TabIndex = 7;
            this.ckbCustomFormat.Text = "Benutzerformat";
            this.ckbCustomFormat.Click += new System.EventHandler(this.cbCustomFormat_Click);
            // 
            // labelCustomFormat
            // 
            this.labelCustomFormat.Location = new System.Drawing.Point(20, 136);
            this.labelCustomFormat.Name = "labelCustomFormat";
            this.labelCustomFormat.Size = new System.Drawing.Size(2, 21);
            this.labelCustomFormat.TabIndex = 9;
            // 
            // gbCustomFormat
            // 
            this.gbCustomFormat.Controls.Add(this.groupBox2);
            this.gbCustomFormat.Controls.Add(this.groupBox3);
            this.gbCustomFormat.Enabled = false;
            this.gbCustomFormat.Location = new System.Drawing.Point(8, 136);
            this.gbCustomFormat.Name = "gbCustomFormat";
            this.gbCustomFormat.Size = new System.Drawing.Size(376, 120);
            this.gbCustomFormat.TabIndex = 8;
            this.gbCustomFormat.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rbQuerfmt);
            this.groupBox2.Controls.Add(this.rbHochfmt);
            this.groupBox2.Location = new System.Drawing.Point(8, 24);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(104, 88);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = " Ausrichtung";
            // 
            // rbQuerfmt
            // 
            this.rbQuerfmt.AutoSize = true;
            this.rbQuerfmt.Location = new System.Drawing.Point(12, 56);
            this.rbQuerfmt.Name = "rbQuerfmt";
            this.rbQuerfmt.Size = new System.Drawing.Size(87, 19);
            this.rbQuerfmt.TabIndex = 1;
            this.rbQuerfmt.Text = "Querformat";
            // 
            // rbHochfmt
            // 
            this.rbHochfmt.AutoSize = true;
            this.rbHochfmt.Checked = true;
            this.rbHochfmt.Location = new System.Drawing.Point(12, 24);
            this.rbHochfmt.Name = "rbHochfmt";
            this.rbHochfmt.Size = new System.Drawing.Size(89, 19);
            this.rbHochfmt.TabIndex = 0;
            this.rbHochfmt.TabStop = true;
            this.rbHochfmt.Text = "Hochformat";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.dtbUnten);
            this.groupBox3.Controls.Add(this.dtbRechts);
            this.groupBox3.Controls.Add(this.dtbOben);
            this.groupBox3.Controls.Add(this.dtbLinks);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Location = new System.Drawing.Point(120, 24);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(248, 88);
            this.groupBox3.TabIndex = 6;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = " Ränder (mm)";
            // 
            // dtbUnten
            // 
            this.dtbUnten.BackColor = System.Drawing.SystemColors.Window;
            this.dtbUnten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbUnten.Format = "F1";
            this.dtbUnten.Location = new System.Drawing.Point(176, 56);
            this.dtbUnten.MaxValue = new decimal(new int[] {
            9999,
            0,
            0,
            65536});
            this.dtbUnten.MinValue = new decimal(new int[] {
            9999,
            0,
            0,
            -2147418112});
            this.dtbUnten.Name = "dtbUnten";
            this.dtbUnten.Size = new System.Drawing.Size(64, 21);
            this.dtbUnten.TabIndex = 3;
            this.dtbUnten.Value = new decimal(new int[] {
            0,
            0,
            0,
            65536});
            // 
            // dtbRechts
            // 
            this.dtbRechts.BackColor = System.Drawing.SystemColors.Window;
            this.dtbRechts.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbRechts.Format = "F1";
            this.dtbRechts.Location = new System.Drawing.Point(176, 24);
            this.dtbRechts.MaxValue = new decimal(new int[] {
            9999,
            0,
            0,
            65536});
            this.dtbRechts.MinValue = new decimal(new int[] {
            9999,
            0,
            0,
            -2147418112});
            this.dtbRechts.Name = "dtbRechts";
            this.dtbRechts.Size = new System.Drawing.Size(64, 21);
            this.dtbRechts.TabIndex = 1;
            this.dtbRechts.Value = new decimal(new int[] {
            0,
            0,
            0,
            65536});
            // 
            // dtbOben
            // 
            this.dtbOben.BackColor = System.Drawing.SystemColors.Window;
            this.dtbOben.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbOben.Format = "F1";
            this.dtbOben.Location = new System.Drawing.Point(48, 56);
            this.dtbOben.MaxValue = new decimal(new int[] {
            9999,
            0,
            0,
            65536});
            this.dtbOben.MinValue = new decimal(new int[] {
            9999,
            0,
            0,
            -2147418112});
            this.dtbOben.Name = "dtbOben";
            this.dtbOben.Size = new System.Drawing.Size(64, 21);
            this.dtbOben.TabIndex = 2;
            this.dtbOben.Value = new decimal(new int[] {
            0,
            0,
            0,
            65536});
            // 
            // dtbLinks
            // 
            this.dtbLinks.BackColor = System.Drawing.SystemColors.Window;
            this.dtbLinks.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbLinks.Format = "F1";
            this.dtbLinks.Location = new System.Drawing.Point(48, 24);
            this.dtbLinks.MaxValue = new decimal(new int[] {
            9999,
            0,
            0,
            65536});
            this.dtbLinks.MinValue = new decimal(new int[] {
            9999,
            0,
            0,
            -2147418112});
            this.dtbLinks.Name = "dtbLinks";
            this.dtbLinks.Size = new System.Drawing.Size(64, 21);
            this.dtbLinks.TabIndex = 0;
            this.dtbLinks.Value = new decimal(new int[] {
            0,
            0,
            0,
            65536});
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(128, 56);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(35, 21);
            this.label6.TabIndex = 6;
            this.label6.Text = "Unten";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(128, 24);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(40, 21);
            this.label5.TabIndex = 4;
            this.label5.Text = "Rechts";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 56);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(33, 21);
            this.label4.TabIndex = 2;
            this.label4.Text = "Oben";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(32, 21);
            this.label3.TabIndex = 0;
            this.label3.Text = "Links";
            // 
            // lbDruckerName
            // 
            this.lbDruckerName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbDruckerName.Location = new System.Drawing.Point(8, 8);
            this.lbDruckerName.Name = "lbDruckerName";
            this.lbDruckerName.Size = new System.Drawing.Size(376, 25);
            this.lbDruckerName.TabIndex = 7;
            this.lbDruckerName.Text = "Druckername";
            this.lbDruckerName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comboPaperSource);
            this.groupBox1.Controls.Add(this.comboPaperSize);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(8, 36);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(376, 96);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = " Papier";
            // 
            // comboPaperSource
            // 
            this.comboPaperSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.comboPaperSource.Location = new System.Drawing.Point(56, 56);
            this.comboPaperSource.Name = "comboPaperSource";
            this.comboPaperSource.Size = new System.Drawing.Size(304, 23);
            this.comboPaperSource.Sorted = true;
            this.comboPaperSource.TabIndex = 1;
            this.comboPaperSource.SelectedIndexChanged += new System.EventHandler(this.comboPaperSource_SelectedIndexChanged);
            // 
            // comboPaperSize
            // 
            this.comboPaperSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.comboPaperSize.Location = new System.Drawing.Point(56, 24);
            this.comboPaperSize.Name = "comboPaperSize";
            this.comboPaperSize.Size = new System.Drawing.Size(304, 23);
            this.comboPaperSize.Sorted = true;
            this.comboPaperSize.TabIndex = 0;
            this.comboPaperSize.SelectedIndexChanged += new System.EventHandler(this.comboPaperSize_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(38, 21);
            this.label2.TabIndex = 4;
            this.label2.Text = "Quelle";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 21);
            this.label1.TabIndex = 3;
            this.label1.Text = "Größe";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBox4);
            this.tabPage2.Location = new System.Drawing.Point(4, 24);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(394, 262);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = " Drucker einrichten ";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.btEinstellungen);
            this.groupBox4.Controls.Add(this.ckbAusgabeDatei);
            this.groupBox4.Controls.Add(this.ckbSortieren);
            this.groupBox4.Controls.Add(this.dtbKopien);
            this.groupBox4.Controls.Add(this.label9);
            this.groupBox4.Controls.Add(this.zcbDuplex);
            this.groupBox4.Controls.Add(this.label8);
            this.groupBox4.Controls.Add(this.label7);
            this.groupBox4.Controls.Add(this.cbPrinters);
            this.groupBox4.Location = new System.Drawing.Point(8, 8);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(376, 248);
            this.groupBox4.TabIndex = 12;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = " Parameter";
            // 
            // btEinstellungen
            // 
            this.btEinstellungen.Location = new System.Drawing.Point(56, 184);
            this.btEinstellungen.Name = "btEinstellungen";
            this.btEinstellungen.Size = new System.Drawing.Size(152, 24);
            this.btEinstellungen.TabIndex = 18;
            this.btEinstellungen.Text = "weitere Einstellungen";
            this.btEinstellungen.Click += new System.EventHandler(this.btEinstellungen_Click);
            // 
            // ckbAusgabeDatei
            // 
            this.ckbAusgabeDatei.AutoSize = true;
            this.ckbAusgabeDatei.Location = new System.Drawing.Point(56, 144);
            this.ckbAusgabeDatei.Name = "ckbAusgabeDatei";
            this.ckbAusgabeDatei.Size = new System.Drawing.Size(171, 19);
            this.ckbAusgabeDatei.TabIndex = 17;
            this.ckbAusgabeDatei.Text = "Ausgabe in Datei umleiten";
            // 
            // ckbSortieren
            // 
            this.ckbSortieren.AutoSize = true;
            this.ckbSortieren.Location = new System.Drawing.Point(56, 120);
            this.ckbSortieren.Name = "ckbSortieren";
            this.ckbSortieren.Size = new System.Drawing.Size(76, 19);
            this.ckbSortieren.TabIndex = 16;
            this.ckbSortieren.Text = "Sortieren";
            // 
            // dtbKopien
            // 
            this.dtbKopien.Format = "F0";
            this.dtbKopien.Location = new System.Drawing.Point(56, 85);
            this.dtbKopien.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.dtbKopien.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.dtbKopien.Name = "dtbKopien";
            this.dtbKopien.Size = new System.Drawing.Size(32, 21);
            this.dtbKopien.TabIndex = 19;
            this.dtbKopien.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(8, 88);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(41, 21);
            this.label9.TabIndex = 14;
            this.label9.Text = "Kopien";
            // 
            // zcbDuplex
            // 
            this.zcbDuplex.BackColor = System.Drawing.SystemColors.Window;
            this.zcbDuplex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.zcbDuplex.ForeColor = System.Drawing.SystemColors.ControlText;
            this.zcbDuplex.Location = new System.Drawing.Point(56, 56);
            this.zcbDuplex.Name = "zcbDuplex";
            this.zcbDuplex.Size = new System.Drawing.Size(80, 23);
            this.zcbDuplex.TabIndex = 13;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(8, 56);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(40, 21);
            this.label8.TabIndex = 12;
            this.label8.Text = "Duplex";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 24);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(35, 21);
            this.label7.TabIndex = 5;
            this.label7.Text = "Name";
            // 
            // cbPrinters
            // 
            this.cbPrinters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPrinters.Location = new System.Drawing.Point(56, 24);
            this.cbPrinters.Name = "cbPrinters";
            this.cbPrinters.Size = new System.Drawing.Size(304, 23);
            this.cbPrinters.Sorted = true;
            this.cbPrinters.TabIndex = 4;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.groupBox5);
            this.tabPage3.Location = new System.Drawing.Point(4, 24);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(394, 262);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = " Sonstiges";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.label10);
            this.groupBox5.Controls.Add(this.cbF9Key);
            this.groupBox5.Controls.Add(this.ckbQuick);
            this.groupBox5.Location = new System.Drawing.Point(8, 8);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(376, 248);
            this.groupBox5.TabIndex = 18;
            this.groupBox5.TabStop = false;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(8, 24);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(133, 21);
            this.label10.TabIndex = 4;
            this.label10.Text = "Aktion der Drucken-Taste";
            // 
            // cbF9Key
            // 
            this.cbF9Key.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbF9Key.Items.AddRange(new object[] {
            "Dokument drucken",
            "Dokument faxen",
            "Dokument als EMail versenden"});
            this.cbF9Key.Location = new System.Drawing.Point(160, 24);
            this.cbF9Key.Name = "cbF9Key";
            this.cbF9Key.Size = new System.Drawing.Size(208, 23);
            this.cbF9Key.TabIndex = 0;
            // 
            // ckbQuick
            // 
            this.ckbQuick.AutoSize = true;
            this.ckbQuick.Location = new System.Drawing.Point(16, 64);
            this.ckbQuick.Name = "ckbQuick";
            this.ckbQuick.Size = new System.Drawing.Size(292, 19);
            this.ckbQuick.TabIndex = 17;
            this.ckbQuick.Text = "Parameter auch für den Schnelldruck verwenden";
            this.ckbQuick.CheckedChanged += new System.EventHandler(this.ckbQuick_CheckedChanged);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(320, 304);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(80, 24);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Abbrechen";
            this.toolTip.SetToolTip(this.btCancel, "Änderungen verwerfen");
            // 
            // printDialog1
            // 
            this.printDialog1.Document = this.printDocument1;
            this.printDialog1.ShowHelp = true;
            // 
            // btSave
            // 
            this.btSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btSave.Location = new System.Drawing.Point(16, 304);
            this.btSave.Name = "btSave";
            this.btSave.Size = new System.Drawing.Size(80, 24);
            this.btSave.TabIndex = 16;
            this.btSave.Text = "Speichern";
            this.toolTip.SetToolTip(this.btSave, "Speichert diese Einstellungen");
            this.btSave.Click += new System.EventHandler(this.btSave_Click);
            // 
            // btDelete
            // 
            this.btDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btDelete.Location = new System.Drawing.Point(104, 304);
            this.btDelete.Name = "btDelete";
            this.btDelete.Size = new System.Drawing.Size(80, 24);
            this.btDelete.TabIndex = 17;
            this.btDelete.Text = "Löschen";
            this.toolTip.SetToolTip(this.btDelete, "Löscht diese Einstellungen, so dass beim nächsten mal wieder die Voreinstellungen" +
                    " vorgeschlagen werden");
            this.btDelete.Click += new System.EventHandler(this.btDelete_Click);
            // 
            // FormularEinrichtung
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(418, 335);
            this.Controls.Add(this.btDelete);
            this.Controls.Add(this.btSave);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FormularEinrichtung";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Formulareinrichtung";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormularEinrichtung_KeyDown);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.gbCustomFormat.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The F9 setting is written before ApplyData runs, so it persists even when applying the
		/// printer settings fails.
		/// </summary>
		private void btOK_Click(object sender, EventArgs e)
		{
			// F9 
			if (cbF9Key.SelectedIndex != idxF9)
				User.Current.SetIntValue(typeof(PreviewForm),"def_F9_Druckaktion",cbF9Key.SelectedIndex);

			// PrinterParameter speichern		
			if(ApplyData())
			{
				// The settings are handed to the caller and stored per printer name only if
				// ApplyData succeeded. On failure a message is shown and the dialog stays open.
				ps_public = currPS;
				Printers.SetPrinterSettings(currPS.PrinterName, currPS);
				pp_public = pp;
			}
			else
			{
				MessageBox.Show(Sprachtools.Translate("Die Einstellungen konnten nicht übernommen werden."), Sprachtools.Translate(" Formulareinrichtung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				DialogResult= DialogResult.None;
			}
		}

		/// <summary>
		/// Copies the control values into pp and into the PrinterSettings of the current printer.
		/// It returns false if any step throws, for example when a combo box has no selected item.
		/// Fields assigned before the exception stay changed.
		/// </summary>
		private bool ApplyData()
		{
			try
			{
				pp.Druckername = cbPrinters.SelectedItem.ToString();
				pp.Papiername = comboPaperSize.SelectedItem.ToString();
				pp.Papierquelle = comboPaperSource.SelectedItem.ToString();
				pp.Dplx = (Duplex)zcbDuplex.SelectedItem; // keine Vereinfachungen
				pp.Dateidruck = ckbAusgabeDatei.Checked;
				pp.Sortieren = ckbSortieren.Checked;
				pp.Querformat = rbQuerfmt.Checked;
				pp.Benutzerdef = ckbCustomFormat.Checked;
				// The copies field is limited to 1 to 100 by the designer, so the Int16 conversion
				// cannot overflow.
				pp.Kopien = Convert.ToInt16(dtbKopien.Value);
				// Convert.ToInt32 rounds to the nearest integer, with halves going to even. The
				// field allows 0.1 mm steps, so 12.5 mm becomes 125.
				pp.RandOben = Convert.ToInt32(dtbOben.Value * 10);
				pp.RandUnten = Convert.ToInt32(dtbUnten.Value * 10);
				pp.RandLinks = Convert.ToInt32(dtbLinks.Value * 10);
				pp.RandRechts = Convert.ToInt32(dtbRechts.Value * 10);

				// DefaultPageSettings returns a copy on .NET, so there the page settings are
				// written back to currPS through a DEVMODE below (Mono hands out its own object).
				PageSettings pgSt = currPS.DefaultPageSettings;
				// The paper combo items are read as strings, and the lookup turns the chosen name
				// back into the printer's PaperSize object.
				pgSt.PaperSize = Printers.GetPaperSize(currPS, (string)comboPaperSize.SelectedItem);
				pgSt.PaperSource = Printers.GetPaperSource(currPS, (string)comboPaperSource.SelectedItem);
				// Copies, duplex, print to file and collation are always applied, whatever the
				// custom-format flag says.
				currPS.Copies = Convert.ToInt16(dtbKopien.Value);
				currPS.Duplex = (Duplex)zcbDuplex.SelectedItem;
				currPS.PrintToFile = pp.Dateidruck;
				currPS.Collate = pp.Sortieren;

				// Eigene Formulareinstellungen
				if(pp.Benutzerdef)
				{	// Das sind Porpertys und somit keine daueranpassung
					pgSt.Landscape = pp.Querformat;
					// Tenths of a millimetre become hundredths of an inch. For example 125 (12.5
					// mm) gives 12.5 / 25.4 * 100 = 49.2, stored as 49.
					pgSt.Margins.Top = PrinterUnitConvert.Convert(pp.RandOben, PrinterUnit.TenthsOfAMillimeter, PrinterUnit.Display);
					pgSt.Margins.Left = PrinterUnitConvert.Convert(pp.RandLinks, PrinterUnit.TenthsOfAMillimeter, PrinterUnit.Display);
					pgSt.Margins.Right = PrinterUnitConvert.Convert(pp.RandRechts, PrinterUnit.TenthsOfAMillimeter, PrinterUnit.Display);
					pgSt.Margins.Bottom = PrinterUnitConvert.Convert(pp.RandUnten, PrinterUnit.TenthsOfAMillimeter, PrinterUnit.Display);
				}				
				if (!ReferenceEquals(pgSt, currPS.DefaultPageSettings))
				{
					// GetHdevmode allocates unmanaged memory that SetHdevmode copies from, so the
					// block must be freed right after to avoid a leak.
					IntPtr hDevMode = currPS.GetHdevmode(pgSt);
					currPS.SetHdevmode(hDevMode);
					Marshal.FreeHGlobal(hDevMode);
				}
				return true;
			}
			catch { return false; }
		}

		/// <summary>
		/// Subscribed only at the end of the constructor, so filling the printer list there does
		/// not reset copies, collation and the paper lists. pp itself is updated only when
		/// ApplyData runs later.
		/// </summary>
		private void cbPrinters_SelectedIndexChanged(object sender, EventArgs e)
		{
			lbDruckerName.Text = cbPrinters.Text;
			// This replaces currPS with the settings of the newly chosen printer. Copies, print to
			// file and collation are reset to that printer's values, and the paper lists are
			// rebuilt.
			currPS = Printers.GetPrinterSettings(cbPrinters.Text);

			dtbKopien.Value = Convert.ToDecimal(currPS.Copies);
			ckbAusgabeDatei.Checked = currPS.PrintToFile;
			ckbSortieren.Checked = currPS.Collate;
			Printers.Fill_PaperSource(currPS, comboPaperSource);
			Printers.Fill_PaperSize(currPS, comboPaperSize);
			InitDuplex();
		}

		/// <summary>
		/// The return value of ApplyData is ignored here, so a failure on switching tabs shows no
		/// message; OK applies again and reports it.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// wenn man zum zweiten Tabsheet wechselt, 
			// Papierquelle und -grösse speichern
			if(tabControl1.SelectedIndex==1)
				ApplyData();
		}		

		/// <summary>
		/// The print dialog works on currPS and its default page settings. Values taken from it are
		/// written into both pp and currPS, then mirrored into the controls.
		/// </summary>
		private void btEinstellungen_Click(object sender, EventArgs e)
		{			
			printDocument1.PrinterSettings = currPS;
			printDocument1.DefaultPageSettings = currPS.DefaultPageSettings;
			printDialog1.Document = printDocument1;
			DialogResult result = printDialog1.ShowDialog();
			// The printer chosen in the print dialog is taken over only when it matches the
			// selection in the combo box. Other changes to the printer are discarded.
			if (result == DialogResult.OK && (string)cbPrinters.SelectedItem == currPS.PrinterName)
			{
				PrinterSettings ps = printDocument1.PrinterSettings;
				PageSettings pgSt = printDocument1.DefaultPageSettings;

				// pp zum Übertragen an den ActiveXViewer
				pp.Papierquelle = pgSt.PaperSource.SourceName;
				pp.Papiername = pgSt.PaperSize.PaperName;

				pp.Dateidruck = ps.PrintToFile;		
				pp.Dplx = ps.Duplex;

				// Den DrDocument.Printerpramatern übertragen
				currPS.DefaultPageSettings.PaperSource = pgSt.PaperSource;
				currPS.DefaultPageSettings.PaperSize = pgSt.PaperSize;
				currPS.PrintToFile = pp.Dateidruck;		
				currPS.Duplex = pp.Dplx;

				comboPaperSource.SelectedItem = pp.Papierquelle;
				comboPaperSize.SelectedItem = pp.Papiername;
				ckbAusgabeDatei.Checked = pp.Dateidruck;

				// Rebuilt so the duplex list's preselection reflects the duplex mode just copied
				// into currPS.
				InitDuplex();		
			}
		}

		private void dtbKopien_Validated(object sender, EventArgs e)
		{
			currPS.Copies = Convert.ToInt16(dtbKopien.Value);
		}

		/// <summary>
		/// Changing the paper source or size re-evaluates whether OK may be pressed.
		/// </summary>
		private void comboPaperSource_SelectedIndexChanged(object sender, EventArgs e)
		{
			CheckValid();
		}
	
		private void comboPaperSize_SelectedIndexChanged(object sender, EventArgs e)
		{
			CheckValid();
		}

		/// <summary>
		/// Only the box texts are checked, not whether an item is selected.
		/// </summary>
		private void CheckValid()
		{
			
			// OK needs both a paper source and a paper size, because ApplyData reads both selected
			// items.
			btOK.Enabled = 
				comboPaperSource.Text != "" && 
				comboPaperSize.Text != ""
				; 
		}

		/// <summary>
		/// KeyPreview is on in the designer, so the form sees Escape before the focused control
		/// does.
		/// </summary>
		private void FormularEinrichtung_KeyDown(object sender, KeyEventArgs e)
		{
			// bei Esc schließen, wie Abbrechen
			if(e.KeyCode == Keys.Escape)
			{
				// Setting DialogResult before Close makes Esc report Cancel, the same as the
				// cancel button.
				this.DialogResult= DialogResult.Cancel;
				this.Close();
			}
		}

		/// <summary>
		/// Click fires only on user clicks, which is why the constructor enables the group itself
		/// when it checks the box.
		/// </summary>
		private void cbCustomFormat_Click(object sender, EventArgs e)
		{
			gbCustomFormat.Enabled = ckbCustomFormat.Checked;
		}

		/// <summary>
		/// Save writes the control values straight to the database without going through ApplyData,
		/// so it does not touch currPS. Duplex is stored as the list index, which depends on the
		/// printer: index 0 means Simplex on a printer without duplex but Default on one with
		/// duplex.
		/// </summary>
		private void btSave_Click(object sender, EventArgs e)
		{

			// 0 stores a normal row, and 1 marks the row as the quick-print variant.
			int qck = 0;

			try
			{
				string sql, id, qckid;
				
				// With quick print on, ORDER BY bQuick DESC makes gettext return the quick row
				// before a normal one. Without it, only rows with bQuick=0 are considered. A null
				// id leads to an insert below.
				sql = "SELECT DruckerParamID FROM DruckerParam WHERE FormularID=" + formID + " AND UserID=" + user.ID + sql2;
				if (ckbQuick.Checked)			
					sql += " ORDER BY bQuick DESC";			
				else 
					sql += " AND bQuick=0";
				
				id = dbConn.gettext(sql);

				if (ckbQuick.Checked)
				{
					// Quick-print lookup masks FormularID with 0x7FFFFC00, so it matches any form
					// sharing the bits above the low ten. For example 0x00000C05 and 0x00000C3F
					// share the masked value 0x00000C00 and see each other's quick-print row.
					qckid = dbConn.gettext("SELECT DruckerParamID FROM DruckerParam WHERE (FormularID & " + (0x7FFFFC00) + ")=" + (formID & (0x7FFFFC00)) + " AND UserID=" + user.ID + sql2 + " AND bQuick=1");
					
					// Another quick-print row exists for this form family. Saving this one as
					// quick print requires clearing bQuick on the other row first. If the user
					// says no, qck stays 0 and this row is stored without the quick flag.
					if (qckid != null && qckid != id)
					{
						DialogResult result = MessageBox.Show(Sprachtools.Translate("Es existiert bereits eine Formularvariante für den Schnelldruck\nmöchten sie stattdessen diese Variante übernehmen?"), Sprachtools.Translate(" Speichern"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
						if(result == DialogResult.Yes)
						{
							dbConn.UpdateValues("DruckerParam", "DruckerParamID=" + qckid,
								new Parameter("bQuick", 0));
							qck = 1;
						}
					}
					else
						qck = 1;
				}				

				if (id == null)
				{					
					dbConn.InsertValues("DruckerParam", 
						new Parameter("FormularID", formID),
						new Parameter("UserID", User.Current.ID),
						new Parameter("aDruckerName", cbPrinters.Text),
						new Parameter("aPapierQuelle", comboPaperSource.Text),
						new Parameter("aPapierName", comboPaperSize.Text),
						new Parameter("aParamName", paramName),
						new Parameter("bSortierung", ckbSortieren.Checked?1:0),
						new Parameter("Kopien", dtbKopien.Value),
						new Parameter("eDuplex", zcbDuplex.SelectedIndex),
						new Parameter("bCustomFormat", ckbCustomFormat.Checked ? 1 : 0),
						new Parameter("bQuerformat", rbQuerfmt.Checked ? 1 : 0),
						new Parameter("bQuick", qck),
						new Parameter("RandOben", Convert.ToInt32(dtbOben.Value * 10)),
						new Parameter("RandUnten", Convert.ToInt32(dtbUnten.Value * 10)),
						new Parameter("RandLinks", Convert.ToInt32(dtbLinks.Value * 10)),
						new Parameter("RandRechts", Convert.ToInt32(dtbRechts.Value * 10))
						);
				}
				else
				{
					dbConn.UpdateValues("DruckerParam", "DruckerParamID=" + id,
						new Parameter("aDruckerName", cbPrinters.Text),
						new Parameter("aPapierQuelle", comboPaperSource.Text),
						new Parameter("aPapierName", comboPaperSize.Text),
						new Parameter("aParamName", paramName),
						new Parameter("bSortierung", ckbSortieren.Checked?1:0),
						new Parameter("Kopien", dtbKopien.Value),
						new Parameter("eDuplex", zcbDuplex.SelectedIndex),
						new Parameter("bCustomFormat", ckbCustomFormat.Checked ? 1 : 0),
						new Parameter("bQuerformat", rbQuerfmt.Checked ? 1 : 0),
						new Parameter("bQuick", qck),
						new Parameter("RandOben", Convert.ToInt32(dtbOben.Value * 10)),
						new Parameter("RandUnten", Convert.ToInt32(dtbUnten.Value * 10)),
						new Parameter("RandLinks", Convert.ToInt32(dtbLinks.Value * 10)),
						new Parameter("RandRechts", Convert.ToInt32(dtbRechts.Value * 10))
						);
				}
				// The quick flag in pp now reflects what was saved. A quick-print row cannot be
				// deleted here, since deletion only affects rows with bQuick=0.
				pp.Schnelldruck = qck == 1;
				btDelete.Enabled = !pp.Schnelldruck;
				// Stays disabled until IrgendwasWurdeGeändert sees the next change.
				btSave.Enabled = false;
			}
			catch (Exception ex)
			{
				// Save errors are traced and reported. Save stays enabled so the user can try again.
				Trace.WriteLine(ex.Message, "FormEinrichtung");
				MessageBox.Show(Sprachtools.Translate("Die Druckparameter konnten nicht gespeichert werden."), Sprachtools.Translate(" Speichern"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Also called once from the constructor after sql2 is built, to set the initial delete
		/// state.
		/// </summary>
		private void ckbQuick_CheckedChanged(object sender, EventArgs e)
		{
			// Delete is offered only for normal rows, so it is disabled while quick print is
			// checked.
			if (ckbQuick.Checked)
			{
				btDelete.Enabled = false;
				return;
			}
			
			string sql = "SELECT Count(*) FROM DruckerParam WHERE FormularID=" + formID +
				" AND UserID=" + user.ID + sql2 + " AND bQuick=0";

			// gettext returns the count as text, so the comparison below is against the string
			// "0".
			string cnt = dbConn.gettext(sql);

			// Delete is enabled when at least one normal row exists for this form, user and
			// parameter name.
			btDelete.Enabled = cnt != "0";
		}

		private void btDelete_Click(object sender, EventArgs e)
		{
			DialogResult result = MessageBox.Show(Sprachtools.Translate("Möchten Sie diese Druckparameter wirklich löschen?"), Sprachtools.Translate(" Löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if(result == DialogResult.Yes)
			{
				// This removes every normal row for this form, user and parameter name.
				// Quick-print rows are kept.
				dbConn.DeleteMultipleRows("DruckerParam", "FormularID=" + formID + " AND UserID=" + user.ID + sql2 + " AND bQuick=0");
				// No normal row is left for this key, so there is nothing more to delete.
				btDelete.Enabled = false;
			}
		}
	}
}
