/*
 * Lets the user edit how one report is printed: paper size and source, orientation and margins,
 * printer, duplex, copies, collation, file output, the F9 action and quick-print use. The
 * constructor copies the report holder's parameters into the working objects pp_curr and ps_curr,
 * and every handler reads and edits those. Only the OK handler moves them into the public fields,
 * the holder and the Printers2 store. ApplyData turns control values into the working objects; it
 * runs on OK and when the printer tab is opened. Save, Delete and the quick-print check box work
 * directly on DruckerParam rows chosen by form, user and parameter name, through the SQL fragment
 * sql2 built once in the constructor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Diagnostics;
using WindowsControlLibrary;
using Benutzerverwaltung;
using Fenvito.Globalization;

namespace FormularModul {
	/// <summary>
	/// Zusammenfassung für FormularEinrichtung.
	/// </summary>
	public class FormularEinrichtung2 : WindowsControlLibrary.FenvitoBaseDialog {
		//Zustände beim Start
		private PrinterSettings ps_public, ps_curr;
		/// <summary>
		/// pp_public is what PrinterParams returns. pp_curr is the working copy that the handlers
		/// edit, and it is replaced as a whole when another printer is picked in cbPrinters.
		/// </summary>
		private PRINTER_PARAMS2 pp_public, pp_curr;

		/// <summary>
		/// Supplies the starting parameters, the form ID and the parameter name for every query,
		/// and receives the accepted parameters on OK.
		/// </summary>
		ReportDocumentHolder rdh;

		/// <summary>
		/// Written unchanged into aParamName on save; the queries match it through sql2 instead.
		/// </summary>
		string paramName;
		/// <summary>
		/// Appended after the UserID condition in the save, count and delete queries, so all of
		/// them select the same parameter name.
		/// </summary>
		string sql2;

		User user;
		DB_Connection dbConn;

		/// <summary>
		/// F9 action index as loaded at start; OK writes the user setting only when the combo
		/// differs from it.
		/// </summary>
		int idxF9;

		private WindowsControlLibrary.FenvitoTabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.FenvitoComboBox comboPaperSize;
		private WindowsControlLibrary.FenvitoComboBox comboPaperSource;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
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
		private System.Windows.Forms.Label label7;
		private WindowsControlLibrary.FenvitoComboBox cbPrinters;
		private WindowsControlLibrary.FenvitoComboBox zcbDuplex;
		private System.Windows.Forms.Label label8;
		private WindowsControlLibrary.DecimalTextBox dtbKopien;
		private System.Windows.Forms.Label label9;
		private WindowsControlLibrary.FenvitoCheckBox ckbAusgabeDatei;
		internal WindowsControlLibrary.FenvitoCheckBox ckbSortieren;
		private System.Windows.Forms.Button btEinstellungen;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.ComboBox cbF9Key;
		private System.Windows.Forms.GroupBox gbCustomFormat;
		private System.Windows.Forms.Label labelCustomFormat;
		internal System.Windows.Forms.CheckBox ckbCustomFormat;
		private System.Windows.Forms.GroupBox groupBox5;
		internal WindowsControlLibrary.FenvitoCheckBox ckbQuick;
		private System.Windows.Forms.Button btDelete;
		private System.Windows.Forms.Label lbDruckerNOTvalid;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The order matters: pp_curr must exist before the controls are filled from it, and
		/// ps_curr must be set before InitDuplex, which reads its duplex capability.
		/// </summary>
		public FormularEinrichtung2(ReportDocumentHolder RDH) {
			// Initialisierung
			rdh = RDH;
			this.pp_public = rdh.PP;
			this.pp_curr = pp_public.Clone() as PRINTER_PARAMS2;

			this.user = User.Current;
			this.dbConn = user.Datenbankverbindung;

			// Erforderlich für die Windows Form-Designerunterstützung
			InitializeComponent();

			paramName = RDH.ParamName;
			lbDruckerName.Text = pp_curr.Druckername;
			// GetPrinterSettings can return null, for example for an unknown name; a new
			// PrinterSettings is used instead so later code can read ps_curr without a null check.
			this.ps_curr = Printers2.GetPrinterSettings(pp_curr.Druckername);
			if (ps_curr == null)
				ps_curr = new PrinterSettings();
			// For an invalid printer the list is filled with nothing preselected and the paper
			// combos are never filled, so their text stays empty and CheckValid below disables OK.
			if (ps_curr.IsValid) {
				Printers2.Fill_PrinterName(this.cbPrinters, pp_curr.Druckername);
				this.comboPaperSize.Text = pp_curr.Papiername;
				Printers2.Fill_PaperSize(pp_curr, this.comboPaperSize);
				this.comboPaperSource.Text = pp_curr.Papierquelle;
				Printers2.Fill_PaperSource(pp_curr, this.comboPaperSource);
			}
			else {
				Printers2.Fill_PrinterName(this.cbPrinters, "");
			}
			this.InitDuplex();
			this.ckbQuick.Checked = pp_curr.Schnelldruck;
			this.ckbSortieren.Checked = pp_curr.Sortieren;
			this.ckbAusgabeDatei.Checked = pp_curr.Dateidruck;

			// Both radio buttons are set explicitly because the designer checks Hochformat by
			// default.
			this.rbHochfmt.Checked = !pp_curr.Querformat;
			this.rbQuerfmt.Checked = pp_curr.Querformat;
			this.dtbKopien.Value = pp_curr.Kopien;
			// Stored margins are in tenths of a millimetre and shown in millimetres, so 125
			// displays as 12.5.
			this.dtbOben.Value = pp_curr.RandOben / 10m;
			this.dtbLinks.Value = pp_curr.RandLinks / 10m;
			this.dtbUnten.Value = pp_curr.RandUnten / 10m;
			this.dtbRechts.Value = pp_curr.RandRechts / 10m;
			// The custom-format group starts disabled from the designer and is enabled here only
			// for stored custom formats; cbCustomFormat_Click toggles it afterwards.
			if(pp_curr.Benutzerdef) {
				this.ckbCustomFormat.Checked = true;
				this.gbCustomFormat.Enabled = true;
			}
			// SQL fragment shared by save, count and delete queries. An empty or null parameter
			// name matches NULL or empty aParamName. Single quotes are doubled so the name stays
			// inside the string literal.
			sql2 = " AND " + ((string.IsNullOrEmpty(RDH.ParamName))?"(aParamName IS NULL OR aParamName='')":"aParamName='" + RDH.ParamName.Replace("'", "''") + "'");

			// Called once by hand so the Delete button's state matches the stored rows before any
			// user input.
			this.ckbQuick_CheckedChanged(this, EventArgs.Empty);

			// The setting is stored under PreviewForm2's type, so it is shared with that form; the
			// default 0 selects the first entry, "Dokument drucken".
			this.idxF9 = Benutzerverwaltung.User.Current.GetIntValue(typeof(PreviewForm2),"def_F9_Druckaktion", 0);
			this.cbF9Key.SelectedIndex = this.idxF9;
			
			// CheckValid runs after the paper combos are filled. The printer handler and the
			// change handler are attached after this line, so the values set during setup reach
			// neither cbPrinters_SelectedIndexChanged nor IrgendwasWurdeGeändert.
			CheckValid();

			//Prüfe, ob der Druckername geändert wird
			this.cbPrinters.SelectedIndexChanged += new EventHandler(this.cbPrinters_SelectedIndexChanged);
			// Handler für alle Änderungen hinzufügen
			FenvitoDialogHelper.ChangedHandlerInstallieren(this, new EventHandler(IrgendwasWurdeGeändert));
		}

		/// <summary>
		/// Any change to a dialog control re-enables Save; btSave_Click disables it again after a
		/// successful write.
		/// </summary>
		private void IrgendwasWurdeGeändert(object sender, EventArgs e) {
			btSave.Enabled = true;
		}

		/// <summary>
		/// Returns null until OK succeeds, because ps_public is assigned only in btOK_Click.
		/// </summary>
		public PrinterSettings PrinterSettings {
			get {
				return this.ps_public;
			}
		}

		/// <summary>
		/// Returns the holder's parameters from construction until OK replaces them with the
		/// working copy.
		/// </summary>
		public PRINTER_PARAMS2 PrinterParams {
			get {
				return this.pp_public;
			}
		}


		/// <summary>
		/// Printers without duplex offer only Simplex, and the field is locked. Otherwise all four
		/// modes are offered.
		/// </summary>
		private void InitDuplex() {
			// Clearing first lets the method be called again after a printer change or the system
			// dialog without stacking duplicate entries.
			this.zcbDuplex.Items.Clear();
			if (!ps_curr.CanDuplex) {
				this.zcbDuplex.Items.Add(Duplex.Simplex);
				this.zcbDuplex.SelectedIndex = 0;
				this.zcbDuplex.Protected = true;
			}
			else {
				this.zcbDuplex.Items.Add(Duplex.Default);
				this.zcbDuplex.Items.Add(Duplex.Simplex);
				this.zcbDuplex.Items.Add(Duplex.Vertical);
				this.zcbDuplex.Items.Add(Duplex.Horizontal);
				// Items were just cleared, so the selection is normally null here and the
				// printer's own duplex setting is shown.
				this.zcbDuplex.SelectedItem = (this.zcbDuplex.SelectedItem == null) ? ps_curr.Duplex : (Duplex)this.zcbDuplex.SelectedItem;
				this.zcbDuplex.Protected = false;
			}
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormularEinrichtung2));
			this.btOK = new System.Windows.Forms.Button();
			this.tabControl1 = new WindowsControlLibrary.FenvitoTabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.ckbCustomFormat = new System.Windows.Forms.CheckBox();
			this.labelCustomFormat = new System.Windows.Forms.Label();
			this.gbCustomFormat = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.rbQuerfmt = new System.Windows.Forms.RadioButton();
			this.rbHochfmt = new System.Windows.Forms.RadioButton();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.dtbUnten = new WindowsControlLibrary.DecimalTextBox();
			this.dtbRechts = new WindowsControlLibrary.DecimalTextBox();
			this.dtbOben = new WindowsControlLibrary.DecimalTextBox();
			this.dtbLinks = new WindowsControlLibrary.DecimalTextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.lbDruckerName = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.comboPaperSource = new WindowsControlLibrary.FenvitoComboBox();
			this.comboPaperSize = new WindowsControlLibrary.FenvitoComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.btEinstellungen = new System.Windows.Forms.Button();
			this.ckbAusgabeDatei = new WindowsControlLibrary.FenvitoCheckBox();
			this.ckbSortieren = new WindowsControlLibrary.FenvitoCheckBox();
			this.dtbKopien = new WindowsControlLibrary.DecimalTextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.zcbDuplex = new WindowsControlLibrary.FenvitoComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.cbPrinters = new WindowsControlLibrary.FenvitoComboBox();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.label10 = new System.Windows.Forms.Label();
			this.cbF9Key = new System.Windows.Forms.ComboBox();
			this.ckbQuick = new WindowsControlLibrary.FenvitoCheckBox();
			this.btCancel = new System.Windows.Forms.Button();
			this.printDialog1 = new System.Windows.Forms.PrintDialog();
			this.printDocument1 = new System.Drawing.Printing.PrintDocument();
			this.btSave = new System.Windows.Forms.Button();
			this.btDelete = new System.Windows.Forms.Button();
			this.lbDruckerNOTvalid = new System.Windows.Forms.Label();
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
			this.btOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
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
			this.tabControl1.Anchor = ((AnchorStyles)((((AnchorStyles.Top 
				| AnchorStyles.Bottom) 
				| AnchorStyles.Left) 
				| AnchorStyles.Right)));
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
			this.labelCustomFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
			this.dtbUnten.MaxValue = new System.Decimal(new int[] {
																	  9999,
																	  0,
																	  0,
																	  65536});
			this.dtbUnten.MinValue = new System.Decimal(new int[] {
																	  9999,
																	  0,
																	  0,
																	  -2147418112});
			this.dtbUnten.Name = "dtbUnten";
			this.dtbUnten.Size = new System.Drawing.Size(64, 21);
			this.dtbUnten.TabIndex = 3;
			this.dtbUnten.Value = new System.Decimal(new int[] {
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
			this.dtbRechts.MaxValue = new System.Decimal(new int[] {
																	   9999,
																	   0,
																	   0,
																	   65536});
			this.dtbRechts.MinValue = new System.Decimal(new int[] {
																	   9999,
																	   0,
																	   0,
																	   -2147418112});
			this.dtbRechts.Name = "dtbRechts";
			this.dtbRechts.Size = new System.Drawing.Size(64, 21);
			this.dtbRechts.TabIndex = 1;
			this.dtbRechts.Value = new System.Decimal(new int[] {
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
			this.dtbOben.MaxValue = new System.Decimal(new int[] {
																	 9999,
																	 0,
																	 0,
																	 65536});
			this.dtbOben.MinValue = new System.Decimal(new int[] {
																	 9999,
																	 0,
																	 0,
																	 -2147418112});
			this.dtbOben.Name = "dtbOben";
			this.dtbOben.Size = new System.Drawing.Size(64, 21);
			this.dtbOben.TabIndex = 2;
			this.dtbOben.Value = new System.Decimal(new int[] {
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
			this.dtbLinks.MaxValue = new System.Decimal(new int[] {
																	  9999,
																	  0,
																	  0,
																	  65536});
			this.dtbLinks.MinValue = new System.Decimal(new int[] {
																	  9999,
																	  0,
																	  0,
																	  -2147418112});
			this.dtbLinks.Name = "dtbLinks";
			this.dtbLinks.Size = new System.Drawing.Size(64, 21);
			this.dtbLinks.TabIndex = 0;
			this.dtbLinks.Value = new System.Decimal(new int[] {
																   0,
																   0,
																   0,
																   65536});
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(128, 56);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(42, 21);
			this.label6.TabIndex = 6;
			this.label6.Text = "Unten";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(128, 24);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(46, 21);
			this.label5.TabIndex = 4;
			this.label5.Text = "Rechts";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 56);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(38, 21);
			this.label4.TabIndex = 2;
			this.label4.Text = "Oben";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 24);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(38, 21);
			this.label3.TabIndex = 0;
			this.label3.Text = "Links";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
			this.label2.Size = new System.Drawing.Size(44, 21);
			this.label2.TabIndex = 4;
			this.label2.Text = "Quelle";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(43, 21);
			this.label1.TabIndex = 3;
			this.label1.Text = "Größe";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
			this.groupBox4.Controls.Add(this.lbDruckerNOTvalid);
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
			this.dtbKopien.MaxValue = new System.Decimal(new int[] {
																	   100,
																	   0,
																	   0,
																	   0});
			this.dtbKopien.MinValue = new System.Decimal(new int[] {
																	   1,
																	   0,
																	   0,
																	   0});
			this.dtbKopien.Name = "dtbKopien";
			this.dtbKopien.Size = new System.Drawing.Size(32, 21);
			this.dtbKopien.TabIndex = 19;
			this.dtbKopien.Value = new System.Decimal(new int[] {
																	1,
																	0,
																	0,
																	0});
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 85);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(47, 21);
			this.label9.TabIndex = 14;
			this.label9.Text = "Kopien";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
			this.label8.Size = new System.Drawing.Size(46, 21);
			this.label8.TabIndex = 12;
			this.label8.Text = "Duplex";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 24);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(42, 21);
			this.label7.TabIndex = 5;
			this.label7.Text = "Name";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
			this.label10.Size = new System.Drawing.Size(146, 21);
			this.label10.TabIndex = 4;
			this.label10.Text = "Aktion der Drucken-Taste";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
			this.btCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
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
			this.btSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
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
			this.btDelete.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btDelete.Location = new System.Drawing.Point(104, 304);
			this.btDelete.Name = "btDelete";
			this.btDelete.Size = new System.Drawing.Size(80, 24);
			this.btDelete.TabIndex = 17;
			this.btDelete.Text = "Löschen";
			this.toolTip.SetToolTip(this.btDelete, "Löscht diese Einstellungen, so dass beim nächsten mal wieder die Voreinstellungen" +
				" vorgeschlagen werden");
			this.btDelete.Click += new System.EventHandler(this.btDelete_Click);
			// 
			// lbDruckerNOTvalid
			// 
			this.lbDruckerNOTvalid.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.lbDruckerNOTvalid.ForeColor = System.Drawing.Color.Red;
			this.lbDruckerNOTvalid.Location = new System.Drawing.Point(11, 216);
			this.lbDruckerNOTvalid.Name = "lbDruckerNOTvalid";
			this.lbDruckerNOTvalid.Size = new System.Drawing.Size(353, 22);
			this.lbDruckerNOTvalid.TabIndex = 20;
			this.lbDruckerNOTvalid.Text = "Der Drucker ist z.Z. nicht verfügbar!";
			this.lbDruckerNOTvalid.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lbDruckerNOTvalid.Visible = false;
			// 
			// FormularEinrichtung2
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

		// Button <OK> gedrückt
		//--------------------
		private void btOK_Click(object sender, System.EventArgs e) {
			// The F9 action is saved on its own as a user setting, and only when it changed. It is
			// saved even if ApplyData later fails.
			if (this.cbF9Key.SelectedIndex != this.idxF9) User.Current.SetIntValue(typeof(PreviewForm2),"def_F9_Druckaktion", this.cbF9Key.SelectedIndex);
			if (ApplyData()) {
				// The public fields change only on OK. Until then the dialog works on pp_curr and
				// ps_curr, so Cancel leaves the report's settings untouched.
				this.ps_public = ps_curr;
				this.pp_public = pp_curr;
				// The accepted settings are written back to the report holder and to the Printers2
				// store under the printer's name.
				this.pp_public.PrtSet = this.ps_public;
				Printers2.SetPrinterSettings(ps_public.PrinterName, ps_public);
				rdh.PP = this.pp_public;
			}
			else {
				MessageBox.Show(Sprachtools.Translate("Die Einstellungen konnten nicht übernommen werden."), Sprachtools.Translate(" Formulareinrichtung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// btOK carries DialogResult.OK, which would close the dialog; resetting it to None
				// keeps the dialog open after the warning.
				this.DialogResult = DialogResult.None;
			}
		}

		/// <summary>
		/// Copies the controls into pp_curr and then into ps_curr. Any exception returns false, for
		/// example a combo without a selected item, whose SelectedItem is null. Fields already
		/// assigned before the exception stay changed in pp_curr.
		/// </summary>
		private bool ApplyData() {
			try {
				pp_curr.Druckername = this.cbPrinters.SelectedItem.ToString();
				pp_curr.Papiername = this.comboPaperSize.SelectedItem.ToString();
				pp_curr.Papierquelle = this.comboPaperSource.SelectedItem.ToString();
				pp_curr.Dplx = (Duplex)this.zcbDuplex.SelectedItem;
				pp_curr.Dateidruck = this.ckbAusgabeDatei.Checked;
				pp_curr.Sortieren = this.ckbSortieren.Checked;
				pp_curr.Querformat = this.rbQuerfmt.Checked;
				pp_curr.Benutzerdef = this.ckbCustomFormat.Checked;
				// dtbKopien is limited to 1..100 with no decimals, so the value fits an Int16.
				pp_curr.Kopien = Convert.ToInt16(this.dtbKopien.Value);
			
				// Margins are stored in tenths of a millimetre; the text boxes show millimetres
				// with one decimal. For example, 12.5 mm is stored as 125.
				pp_curr.RandOben = Convert.ToInt32(this.dtbOben.Value * 10);
				pp_curr.RandUnten = Convert.ToInt32(this.dtbUnten.Value * 10);
				pp_curr.RandLinks = Convert.ToInt32(this.dtbLinks.Value * 10);
				pp_curr.RandRechts = Convert.ToInt32(this.dtbRechts.Value * 10);

				// The same pS object is changed below and written back at the end if it turns out
				// to be a copy.
				PageSettings pS = ps_curr.DefaultPageSettings;
				pS.PaperSize = Printers2.GetPaperSize(ps_curr, (string)this.comboPaperSize.SelectedItem);
				pS.PaperSource = Printers2.GetPaperSource(ps_curr, (string)this.comboPaperSource.SelectedItem);
				ps_curr.Copies = Convert.ToInt16(this.dtbKopien.Value);
				ps_curr.Duplex = (Duplex)this.zcbDuplex.SelectedItem;
				ps_curr.PrintToFile = pp_curr.Dateidruck;
				ps_curr.Collate = pp_curr.Sortieren;

				// Orientation and margins reach the page settings only when the custom format is
				// checked. Otherwise the printer's defaults stay in place, although pp_curr still
				// records the entered values.
				if (pp_curr.Benutzerdef) {
					pS.Landscape = pp_curr.Querformat;
					// Margins go from tenths of a millimetre to display units, which are
					// hundredths of an inch. For example, a stored 125 (12.5 mm) becomes about 49.
					pS.Margins.Top = PrinterUnitConvert.Convert(pp_curr.RandOben, PrinterUnit.TenthsOfAMillimeter, PrinterUnit.Display);
					pS.Margins.Left = PrinterUnitConvert.Convert(pp_curr.RandLinks, PrinterUnit.TenthsOfAMillimeter, PrinterUnit.Display);
					pS.Margins.Right = PrinterUnitConvert.Convert(pp_curr.RandRechts, PrinterUnit.TenthsOfAMillimeter, PrinterUnit.Display);
					pS.Margins.Bottom = PrinterUnitConvert.Convert(pp_curr.RandUnten, PrinterUnit.TenthsOfAMillimeter, PrinterUnit.Display);
				}
				// DefaultPageSettings returns a copy on .NET, so there the page settings are
				// written back to ps_curr through a DEVMODE (Mono hands out its own object).
				if (!ReferenceEquals(pS, ps_curr.DefaultPageSettings)) {
					// GetHdevmode allocates a global memory block that the caller must release, so
					// it is freed right after SetHdevmode has taken over its contents.
					IntPtr hDevMode = ps_curr.GetHdevmode(pS);
					ps_curr.SetHdevmode(hDevMode);
					System.Runtime.InteropServices.Marshal.FreeHGlobal(hDevMode);
				}
				// Keeps the name inside the printer settings in step with Druckername, which
				// btOK_Click uses as the key for SetPrinterSettings.
				pp_curr.PrtSet.PrinterName = pp_curr.Druckername;
				return true;
			}
			catch {
				return false;
			}
		}

		private void cbPrinters_SelectedIndexChanged(object sender, EventArgs e) {
			lbDruckerName.Text = this.cbPrinters.Text;
			// A null result means the chosen printer is currently unavailable. OK stays disabled
			// until a valid printer is picked.
			PRINTER_PARAMS2 p = Printers2.GetPrinterParams(this.cbPrinters.Text);
			if (p == null) {
				btOK.Enabled = false;
				lbDruckerNOTvalid.Visible = true;
				return;
			}
			//diese gibt es noch nicht, also bitte default
			pp_curr = p;
			ps_curr = pp_curr.PrtSet;

			// Copies, file output and collation are shown from the newly chosen printer's
			// settings, so earlier entries in these controls are replaced.
			this.dtbKopien.Value = Convert.ToDecimal(ps_curr.Copies);
			this.ckbAusgabeDatei.Checked = ps_curr.PrintToFile;
			this.ckbSortieren.Checked = ps_curr.Collate;

			Printers2.Fill_PaperSource(pp_curr, this.comboPaperSource);
			Printers2.Fill_PaperSize(pp_curr, this.comboPaperSize);
			this.InitDuplex();
			btOK.Enabled = true;
			lbDruckerNOTvalid.Visible = false;
		}

		/// <summary>
		/// The return value is ignored, so a failure here shows no message; OK calls ApplyData
		/// again and reports failure there.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e) {
			//Beim Tabwechsel werden die Daten gepeichert
			//nur DruckerEinrichtung ist wichtig, da man direkt darauf den Namen usw abfragt
			if (this.tabControl1.SelectedIndex == 1)
				ApplyData();
		}

		/// <summary>
		/// Opens the system print dialog on a copy of the working printer and page settings, so the
		/// dialog starts from the current choices.
		/// </summary>
		private void btEinstellungen_Click(object sender, System.EventArgs e) {
			//Default-Einstellungen von Papier & Papierquelle setzen
			printDocument1.PrinterSettings = ps_curr;
			printDocument1.DefaultPageSettings = ps_curr.DefaultPageSettings;
			printDialog1.Document = printDocument1;
			// Results are taken over only if the printer picked in the system dialog is still the
			// one in the combo box, so settings for another printer are not mixed in.
			if ((this.printDialog1.ShowDialog() == DialogResult.OK)
				&& ((string)this.cbPrinters.SelectedItem == ps_curr.PrinterName)) {
				// Only paper source, paper size, file output and duplex are taken from the system
				// dialog; copies and collation are not read back.
				PrinterSettings ps = printDocument1.PrinterSettings;
				PageSettings dPS = printDocument1.DefaultPageSettings;
				//Nur die geänderten Daten übernehmen
				this.pp_curr.Papierquelle = dPS.PaperSource.SourceName; 
				this.pp_curr.Papiername = dPS.PaperSize.PaperName;
				this.pp_curr.Dateidruck = ps.PrintToFile;
				this.pp_curr.Dplx = ps.Duplex;
				//Damit man alles direkt testen kann
				this.ps_curr.DefaultPageSettings.PaperSource = dPS.PaperSource;
				this.ps_curr.DefaultPageSettings.PaperSize = dPS.PaperSize;
				this.ps_curr.PrintToFile = this.pp_curr.Dateidruck;
				this.ps_curr.Duplex = this.pp_curr.Dplx;

				//man hätte auch alle anderen Daten holen können
				this.comboPaperSource.SelectedItem = this.pp_curr.Papierquelle;
				this.comboPaperSize.SelectedItem = this.pp_curr.Papiername;
				this.ckbAusgabeDatei.Checked = this.pp_curr.Dateidruck;
				this.InitDuplex();
			}
		}

		private void dtbKopien_Validated(object sender, EventArgs e) {
			this.ps_curr.Copies = System.Convert.ToInt16(this.dtbKopien.Value);
		}

		private void comboPaperSource_SelectedIndexChanged(object sender, EventArgs e) {
			CheckValid();
		}

		private void comboPaperSize_SelectedIndexChanged(object sender, EventArgs e) {
			CheckValid();
		}

		/// <summary>
		/// Tests the combos' Text, not their selection. For example, an empty paper source text
		/// disables OK even when a paper size is set.
		/// </summary>
		private void CheckValid() {
			// nur OK wenn beide Werte gültig
			btOK.Enabled = (this.comboPaperSource.Text != "" && this.comboPaperSize.Text != "");
		}

		/// <summary>
		/// KeyPreview is set on the form, so Escape reaches this handler even while a child control
		/// has focus.
		/// </summary>
		private void FormularEinrichtung_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			if (e.KeyCode == Keys.Escape) {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
			}
		}

		/// <summary>
		/// The Click event of a CheckBox fires after Checked has toggled, so the group's enabled
		/// state follows the new value.
		/// </summary>
		private void cbCustomFormat_Click(object sender, EventArgs e) {
			this.gbCustomFormat.Enabled = this.ckbCustomFormat.Checked;
		}

		private void btSave_Click(object sender, EventArgs e) {
			int bQuick = 0;
			try {
				// Looks up this form's row for this user and parameter name. With quick print
				// requested, quick rows sort first so an existing quick row is reused; otherwise
				// only non-quick rows match.
				string iD = dbConn.gettext("SELECT DruckerParamID FROM DruckerParam WHERE FormularID=" + rdh.FormID + " AND UserID=" + user.ID + sql2 + (this.ckbQuick.Checked?" ORDER BY bQuick DESC":" AND bQuick=0"));
				// The quick-print lookup masks the form IDs with 0x7FFFFC00 on both sides, which
				// clears the low ten bits. For example, forms 1030 and 1100 both give 1024, so
				// they compete for one quick-print row.
				if (this.ckbQuick.Checked) {
					//möchte gerne als Schnelldruckoption speichern, kann aber eventuell schon vorhanden sein
					string schnelliD = dbConn.gettext("SELECT DruckerParamID FROM DruckerParam WHERE (FormularID & " + 0x7FFFFC00 + ")=" + (rdh.FormID & 0x7FFFFC00) + " AND UserID=" + user.ID + sql2 + " AND bQuick=1");
					// Quick print may be claimed when no other form in the block holds it, or when
					// the holder is the row being saved. Otherwise the user must confirm taking it
					// over.
					if (schnelliD == null || schnelliD == iD) {
						bQuick = 1;
					} else if (MessageBox.Show(Sprachtools.Translate("Es existiert bereits eine Formularvariante für den Schnelldruck\nmöchten sie stattdessen diese Variante übernehmen?"), Sprachtools.Translate(" Speichern"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
						//die andere Variante ungültig machen
						dbConn.UpdateValues("DruckerParam", "DruckerParamID=" + schnelliD, new Parameter("bQuick", 0));
						// The previous holder was reset to bQuick=0 first, so at most one
						// quick-print row remains per form block, user and parameter name.
						bQuick = 1;
					}
				}
				//iD: DruckerParamID oder null
				if (iD == null) {
					// gettext returned null, so there is no row for this form, user and parameter
					// name yet. eDuplex stores the combo index, whose meaning depends on the list
					// InitDuplex built: for a printer without duplex, index 0 is Simplex;
					// otherwise index 0 is Default.
					this.dbConn.InsertValues("DruckerParam",
						new Parameter("FormularID", rdh.FormID),
						new Parameter("UserID", Benutzerverwaltung.User.Current.ID),
						new Parameter("aDruckerName", this.cbPrinters.Text),
						new Parameter("aPapierQuelle", this.comboPaperSource.Text),
						new Parameter("aPapierName", this.comboPaperSize.Text),
						new Parameter("aParamName", paramName),
						new Parameter("bSortierung", (this.ckbSortieren.Checked ? 1 : 0)),
						new Parameter("Kopien", (this.dtbKopien.Value)),
						new Parameter("eDuplex", this.zcbDuplex.SelectedIndex),
						new Parameter("bCustomFormat", (this.ckbCustomFormat.Checked ? 1 : 0)),
						new Parameter("bQuerformat", (this.rbQuerfmt.Checked ? 1 : 0)),
						new Parameter("bQuick", bQuick),
						new Parameter("RandOben", Convert.ToInt32(this.dtbOben.Value * 10)),
						new Parameter("RandUnten", Convert.ToInt32(this.dtbUnten.Value * 10)),
						new Parameter("RandLinks", Convert.ToInt32(this.dtbLinks.Value * 10)),
						new Parameter("RandRechts", Convert.ToInt32(this.dtbRechts.Value * 10))
						);
				}
				else {
					// FormularID and UserID are not rewritten, because the row was found by them;
					// bQuick is set anew, so an unconfirmed quick-print request saves the row with
					// 0.
					this.dbConn.UpdateValues("DruckerParam", "DruckerParamID=" + iD,
						new Parameter("aDruckerName", this.cbPrinters.Text),
						new Parameter("aPapierQuelle", this.comboPaperSource.Text),
						new Parameter("aPapierName", this.comboPaperSize.Text),
						new Parameter("aParamName", paramName),
						new Parameter("bSortierung", (this.ckbSortieren.Checked ? 1 : 0)),
						new Parameter("Kopien", (this.dtbKopien.Value)),
						new Parameter("eDuplex", this.zcbDuplex.SelectedIndex),
						new Parameter("bCustomFormat", (this.ckbCustomFormat.Checked ? 1 : 0)),
						new Parameter("bQuerformat", (this.rbQuerfmt.Checked ? 1 : 0)),
						new Parameter("bQuick", bQuick),
						new Parameter("RandOben", Convert.ToInt32(this.dtbOben.Value * 10)),
						new Parameter("RandUnten", Convert.ToInt32(this.dtbUnten.Value * 10)),
						new Parameter("RandLinks", Convert.ToInt32(this.dtbLinks.Value * 10)),
						new Parameter("RandRechts", Convert.ToInt32(this.dtbRechts.Value * 10))
						);
				}
				// After saving, a quick-print row cannot be deleted from this dialog, and Save
				// stays disabled until the next change.
				pp_curr.Schnelldruck = bQuick == 1;
				btDelete.Enabled = !pp_curr.Schnelldruck;
				this.btSave.Enabled = false;
			}
			catch (Exception ex) {
				// Database errors are traced and reported. Save stays enabled, so the user can try again.
				Trace.WriteLine(ex.Message, "FormEinrichtung");
				MessageBox.Show(Sprachtools.Translate("Die Druckparameter konnten nicht gespeichert werden."), Sprachtools.Translate(" Speichern"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Also called by hand from the constructor. Checking quick print disables Delete at once,
		/// without a query.
		/// </summary>
		private void ckbQuick_CheckedChanged(object sender, EventArgs e) {
			if (this.ckbQuick.Checked) {
				this.btDelete.Enabled = false;
				return;
			}
			// Delete is enabled only while non-quick rows exist for this form, user and parameter
			// name.
			string anzahlSchnelldruck = "0";
			// The count comes back as text and is compared with "0". Any other result, including a
			// null from gettext, enables Delete.
			anzahlSchnelldruck = dbConn.gettext("SELECT Count(*) FROM DruckerParam WHERE FormularID=" + rdh.FormID + " AND UserID=" + user.ID + sql2 + " AND bQuick=0");
			btDelete.Enabled = anzahlSchnelldruck != "0";
		}

		private void btDelete_Click(object sender, EventArgs e) {
			//Der letzte Datensatz für den aktuellen Benutzer soll gelöscht werden
			if (MessageBox.Show(Sprachtools.Translate("Möchten Sie diese Druckparameter wirklich löschen?"), Sprachtools.Translate(" Löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
				// Removes all non-quick rows for this form, user and parameter name. The
				// quick-print row is kept.
				dbConn.DeleteMultipleRows("DruckerParam", "FormularID=" + rdh.FormID + " AND UserID=" + user.ID + sql2 + " AND bQuick=0");
				// After the delete no non-quick rows remain for this form, user and parameter
				// name, which matches the state the count query would report.
				btDelete.Enabled = false;
			}
		}
	}
}
