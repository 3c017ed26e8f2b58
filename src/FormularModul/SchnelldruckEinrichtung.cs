/*
 * Maintains quick-print entries in the DruckerParam table, each tying a form (and optionally one
 * of its parameter variants) and one user or all users to a printer, paper size and source, duplex
 * mode, copies, collation, orientation and margins. The list panel on the left shows the entries.
 * Selecting one makes MaskenLaden load the row into zdt and the controls. The overridden Neu,
 * Bearbeiten, Speichern, Verwerfen and Löschen switch between browsing and editing through
 * SwitchButtons and ProtectControls. The inherited editiermodus flag decides whether control
 * events mark the record modified, and Speichern writes the controls back into zdt after a
 * duplicate check.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Drawing.Printing;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Data;

namespace FormularModul
{
	/// <summary>
	/// The toolbar buttons, dbConn, user and editiermodus used throughout are not declared here, so
	/// they come from the base form.
	/// </summary>
	public class SchnelldruckEinrichtung : FenvitoBaseForm
	{
		/// <summary>
		/// Holds the one DruckerParam row being shown or edited. The constructor opens it empty,
		/// and Neu and MaskenLaden resync it to a new or a stored row.
		/// </summary>
		private FenvitoDataTable zdt;
		/// <summary>
		/// Tracks whether the current record is new or modified. Neu replaces the instance, and the
		/// Datensatz property hands the current one to the base form.
		/// </summary>
		private Datensatz datensatz = null;
		private bool bAdmin;

		/// <summary>
		/// Settings for the printer chosen in the mask. Speichern refuses to save while IsValid is
		/// false and falls back to its Duplex value when no duplex item is selected.
		/// </summary>
		private System.Drawing.Printing.PrinterSettings currPS;
		private System.Collections.SortedList sl_printers = null;
		private FormularPicker formularPicker;
		private Benutzerverwaltung.UserPicker userPicker;
		private WindowsControlLibrary.FenvitoLabel label1;
		private WindowsControlLibrary.FenvitoLabel label2;
		private WindowsControlLibrary.FenvitoLabel label3;
		private WindowsControlLibrary.FenvitoLabel label4;
		private WindowsControlLibrary.FenvitoLabel label5;
		private WindowsControlLibrary.FenvitoLabel label7;
		private SchnelldruckSuchPanel ucSchnellDruck;
		private WindowsControlLibrary.FenvitoLabel label8;
		private WindowsControlLibrary.FenvitoComboBox cbFormTyp;
        private WindowsControlLibrary.FenvitoComboBox cbPrinters;
		private WindowsControlLibrary.FenvitoLabel label9;
		private WindowsControlLibrary.IntegerTextBox itbKopien;
		private WindowsControlLibrary.FenvitoLabel label10;
		private WindowsControlLibrary.FenvitoLabel label15;
		private WindowsControlLibrary.FenvitoComboBox comboPaperSize;
		private WindowsControlLibrary.FenvitoComboBox comboPaperSource;
		private System.Windows.Forms.GroupBox gbPaper;
		private System.Windows.Forms.GroupBox gbAusrichtung;
		private System.Windows.Forms.GroupBox gbRänder;
		private System.Windows.Forms.GroupBox gbMain;
		internal WindowsControlLibrary.FenvitoCheckBox ckbSortieren;
		internal WindowsControlLibrary.FenvitoCheckBox cbCustomFormat;
		private WindowsControlLibrary.FenvitoLabel lbCustomFormat;
		private System.Windows.Forms.GroupBox gbCustomFormat;
		internal WindowsControlLibrary.DecimalTextBox dtbUnten;
		internal WindowsControlLibrary.DecimalTextBox dtbRechts;
		internal WindowsControlLibrary.DecimalTextBox dtbOben;
		internal WindowsControlLibrary.DecimalTextBox dtbLinks;
		private WindowsControlLibrary.FenvitoLabel label16;
		private WindowsControlLibrary.FenvitoLabel label17;
		private WindowsControlLibrary.FenvitoLabel label18;
		private WindowsControlLibrary.FenvitoLabel label19;
		private System.Windows.Forms.RadioButton rbQuerfmt;
		private System.Windows.Forms.RadioButton rbHochfmt;
        private System.Windows.Forms.GroupBox groupBox4;
		/// <summary>
		/// Holds Duplex enum values rather than strings, so Speichern can cast SelectedItem
		/// straight to Duplex and MaskenLaden can select by enum value.
		/// </summary>
		private WindowsControlLibrary.FenvitoComboBox zcbDuplex;
        /// <summary>
        /// Marks the control whose check failed in Speichern. LeereMaskeLaden and MaskenLaden clear
        /// all three markers.
        /// </summary>
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Builds the controls first, then wires the list, fills the printer and duplex choices,
        /// loads an empty mask and opens the empty DruckerParam table.
        /// </summary>
        public SchnelldruckEinrichtung(Benutzerverwaltung.User usr)
            : base(usr, CallaTia.LizenzTyp.Base)
		{
			InitializeComponent();

			// In the designer or without a logged-in user, the form stops here, so no printer or
			// database access happens.
			if (DesignMode || Benutzerverwaltung.User.Current == null)
                return;

            SecurityLevel = 2;

            InitFenvitoBaseClass(ucSchnellDruck);

            ucSchnellDruck.Init(user);
            datensatz = new Datensatz();

            // Activating an item starts editing, while a selection change loads or clears the
            // mask.
            ucSchnellDruck.fenvitoListView1.ItemActivate += new EventHandler(ucSchnellDruck_ItemActivate);
            ucSchnellDruck.fenvitoListView1.SelectedIndexChanged += new EventHandler(ucSchnellDruck_SelectedIndexChanged);

            //load available printers
            currPS = new PrinterSettings();

            // The printer box is sorted, so its order can differ from the installation order shown
            // by InstalledPrinters.
            cbPrinters.BeginUpdate();
            // The sorted list only records the installed printer names as keys. The values stay
            // null.
            sl_printers = new System.Collections.SortedList(PrinterSettings.InstalledPrinters.Count);
            foreach (string printer in PrinterSettings.InstalledPrinters)
            {
                cbPrinters.Items.Add(printer);
                sl_printers.Add(printer, null);
            }
            // No printer is preselected. MaskenLaden later sets the box text from the stored row.
            cbPrinters.SelectedIndex = -1;
            cbPrinters.EndUpdate();

            
            // Only these three Duplex values are offered. Duplex.Default is not in the list.
            zcbDuplex.BeginUpdate();
            zcbDuplex.Items.Add(Duplex.Simplex);
            zcbDuplex.Items.Add(Duplex.Vertical);
            zcbDuplex.Items.Add(Duplex.Horizontal);
            zcbDuplex.EndUpdate();            


            // Starts with an empty, non-editable mask and only the Neu button enabled.
            LeereMaskeLaden(true);
            SwitchButtons(0);

            //ChangedHandler installieren
            ChangedHandlerInstallieren(this.gbMain);

            // Role "45" marks admins, who may set entries for other users or for all users.
            bAdmin = Benutzerverwaltung.User.Current.IsInRole("45");
			// The WHERE FALSE query matches no row, so zdt starts with the table's columns and no
			// data. DruckerParamID is the column the other methods use as the row id.
			zdt = new FenvitoDataTable(dbConn, "DruckerParam", @"SELECT * FROM DruckerParam WHERE FALSE", null, false
				, "DruckerParamID");
		}

		/// <summary>
		/// Returns the field itself, so after Neu replaces datensatz the base form sees the new
		/// instance.
		/// </summary>
		protected override WindowsControlLibrary.IDatensatz Datensatz
		{
			get
			{
				return datensatz;
			}
		}
		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Vom Designer generierter Code
		/// <summary>
		/// Designer layout: the list panel on the left and gbMain on the right, holding the form,
		/// type and user pickers and the printer, paper and custom-format groups. Every input
		/// starts protected, and the margin and copy boxes also start read-only.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SchnelldruckEinrichtung));
			this.gbMain = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.itbKopien = new WindowsControlLibrary.IntegerTextBox();
            this.ckbSortieren = new WindowsControlLibrary.FenvitoCheckBox();
            this.label9 = new WindowsControlLibrary.FenvitoLabel();
            this.zcbDuplex = new WindowsControlLibrary.FenvitoComboBox();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.label7 = new WindowsControlLibrary.FenvitoLabel();
            this.cbPrinters = new WindowsControlLibrary.FenvitoComboBox();
            this.cbCustomFormat = new WindowsControlLibrary.FenvitoCheckBox();
            this.lbCustomFormat = new WindowsControlLibrary.FenvitoLabel();
            this.gbCustomFormat = new System.Windows.Forms.GroupBox();
            this.gbAusrichtung = new System.Windows.Forms.GroupBox();
            this.label5 = new WindowsControlLibrary.FenvitoLabel();
            this.label4 = new WindowsControlLibrary.FenvitoLabel();
            this.rbQuerfmt = new System.Windows.Forms.RadioButton();
            this.rbHochfmt = new System.Windows.Forms.RadioButton();
            this.gbRänder = new System.Windows.Forms.GroupBox();
            this.dtbUnten = new WindowsControlLibrary.DecimalTextBox();
            this.dtbRechts = new WindowsControlLibrary.DecimalTextBox();
            this.dtbOben = new WindowsControlLibrary.DecimalTextBox();
            this.dtbLinks = new WindowsControlLibrary.DecimalTextBox();
            this.label16 = new WindowsControlLibrary.FenvitoLabel();
            this.label17 = new WindowsControlLibrary.FenvitoLabel();
            this.label18 = new WindowsControlLibrary.FenvitoLabel();
            this.label19 = new WindowsControlLibrary.FenvitoLabel();
            this.gbPaper = new System.Windows.Forms.GroupBox();
            this.label10 = new WindowsControlLibrary.FenvitoLabel();
            this.label15 = new WindowsControlLibrary.FenvitoLabel();
            this.comboPaperSize = new WindowsControlLibrary.FenvitoComboBox();
            this.comboPaperSource = new WindowsControlLibrary.FenvitoComboBox();
            this.cbFormTyp = new WindowsControlLibrary.FenvitoComboBox();
            this.label8 = new WindowsControlLibrary.FenvitoLabel();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.userPicker = new Benutzerverwaltung.UserPicker();
            this.formularPicker = new FormularModul.FormularPicker();
            this.ucSchnellDruck = new FormularModul.SchnelldruckSuchPanel();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.gbMain.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.gbCustomFormat.SuspendLayout();
            this.gbAusrichtung.SuspendLayout();
            this.gbRänder.SuspendLayout();
            this.gbPaper.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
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
            // gbMain
            // 
            this.gbMain.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right;
            this.gbMain.Controls.Add(this.groupBox4);
            this.gbMain.Controls.Add(this.cbCustomFormat);
            this.gbMain.Controls.Add(this.lbCustomFormat);
            this.gbMain.Controls.Add(this.gbCustomFormat);
            this.gbMain.Controls.Add(this.gbPaper);
            this.gbMain.Controls.Add(this.cbFormTyp);
            this.gbMain.Controls.Add(this.label8);
            this.gbMain.Controls.Add(this.label2);
            this.gbMain.Controls.Add(this.label1);
            this.gbMain.Controls.Add(this.userPicker);
            this.gbMain.Controls.Add(this.formularPicker);
            this.gbMain.Location = new System.Drawing.Point(400, 48);
            this.gbMain.Name = "gbMain";
            this.gbMain.Size = new System.Drawing.Size(408, 470);
            this.gbMain.TabIndex = 47;
            this.gbMain.TabStop = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.itbKopien);
            this.groupBox4.Controls.Add(this.ckbSortieren);
            this.groupBox4.Controls.Add(this.label9);
            this.groupBox4.Controls.Add(this.zcbDuplex);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Controls.Add(this.label7);
            this.groupBox4.Controls.Add(this.cbPrinters);
            this.groupBox4.Location = new System.Drawing.Point(16, 104);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(376, 120);
            this.groupBox4.TabIndex = 54;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = " Drucker";
            // 
            // itbKopien
            // 
            this.itbKopien.BackColor = System.Drawing.Color.Beige;
            this.itbKopien.ForeColor = System.Drawing.SystemColors.ControlText;
            this.itbKopien.Location = new System.Drawing.Point(56, 88);
            this.itbKopien.MaxLength = 3;
            this.itbKopien.MaxValue = 999;
            this.itbKopien.MinValue = 1;
            this.itbKopien.Name = "itbKopien";
            this.itbKopien.Protected = true;
            this.itbKopien.ReadOnly = true;
            this.itbKopien.Size = new System.Drawing.Size(40, 21);
            this.itbKopien.TabIndex = 17;
            this.itbKopien.TabStop = false;
            // 
            // ckbSortieren
            // 
            this.ckbSortieren.Location = new System.Drawing.Point(168, 89);
            this.ckbSortieren.Name = "ckbSortieren";
            this.ckbSortieren.Protected = true;
            this.ckbSortieren.Size = new System.Drawing.Size(81, 20);
            this.ckbSortieren.TabIndex = 16;
            this.ckbSortieren.TabStop = false;
            this.ckbSortieren.Text = "Sortieren";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(8, 88);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(48, 20);
            this.label9.TabIndex = 14;
            this.label9.Text = "Kopien";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zcbDuplex
            // 
            this.zcbDuplex.BackColor = System.Drawing.Color.Beige;
            this.zcbDuplex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.zcbDuplex.ForeColor = System.Drawing.SystemColors.ControlText;
            this.zcbDuplex.Location = new System.Drawing.Point(56, 56);
            this.zcbDuplex.Name = "zcbDuplex";
            this.zcbDuplex.Protected = true;
            this.zcbDuplex.Size = new System.Drawing.Size(80, 23);
            this.zcbDuplex.TabIndex = 13;
            this.zcbDuplex.TabStop = false;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 56);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 21);
            this.label3.TabIndex = 12;
            this.label3.Text = "Duplex";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 24);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(48, 21);
            this.label7.TabIndex = 5;
            this.label7.Text = "Name";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbPrinters
            // 
            this.cbPrinters.BackColor = System.Drawing.Color.Beige;
            this.cbPrinters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPrinters.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbPrinters.Location = new System.Drawing.Point(56, 24);
            this.cbPrinters.Name = "cbPrinters";
            this.cbPrinters.Protected = true;
            this.cbPrinters.Size = new System.Drawing.Size(304, 23);
            this.cbPrinters.Sorted = true;
            this.cbPrinters.TabIndex = 4;
            this.cbPrinters.TabStop = false;
            this.cbPrinters.SelectedIndexChanged += new System.EventHandler(this.cbPrinters_SelectedIndexChanged);
            // 
            // cbCustomFormat
            // 
            this.cbCustomFormat.Location = new System.Drawing.Point(34, 332);
            this.cbCustomFormat.Name = "cbCustomFormat";
            this.cbCustomFormat.Protected = true;
            this.cbCustomFormat.Size = new System.Drawing.Size(110, 24);
            this.cbCustomFormat.TabIndex = 51;
            this.cbCustomFormat.TabStop = false;
            this.cbCustomFormat.Text = "Benutzerformat";
            this.cbCustomFormat.CheckedChanged += new System.EventHandler(this.cbCustomFormat_CheckedChanged);
            // 
            // lbCustomFormat
            // 
            this.lbCustomFormat.Location = new System.Drawing.Point(32, 336);
            this.lbCustomFormat.Name = "lbCustomFormat";
            this.lbCustomFormat.Size = new System.Drawing.Size(111, 23);
            this.lbCustomFormat.TabIndex = 53;
            this.lbCustomFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbCustomFormat
            // 
            this.gbCustomFormat.Controls.Add(this.gbAusrichtung);
            this.gbCustomFormat.Controls.Add(this.gbRänder);
            this.gbCustomFormat.Location = new System.Drawing.Point(16, 336);
            this.gbCustomFormat.Name = "gbCustomFormat";
            this.gbCustomFormat.Size = new System.Drawing.Size(376, 120);
            this.gbCustomFormat.TabIndex = 52;
            this.gbCustomFormat.TabStop = false;
            // 
            // gbAusrichtung
            // 
            this.gbAusrichtung.Controls.Add(this.label5);
            this.gbAusrichtung.Controls.Add(this.label4);
            this.gbAusrichtung.Controls.Add(this.rbQuerfmt);
            this.gbAusrichtung.Controls.Add(this.rbHochfmt);
            this.gbAusrichtung.Location = new System.Drawing.Point(8, 24);
            this.gbAusrichtung.Name = "gbAusrichtung";
            this.gbAusrichtung.Size = new System.Drawing.Size(104, 88);
            this.gbAusrichtung.TabIndex = 5;
            this.gbAusrichtung.TabStop = false;
            this.gbAusrichtung.Text = " Ausrichtung";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(30, 56);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(70, 20);
            this.label5.TabIndex = 3;
            this.label5.Text = "Querformat";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(30, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(72, 20);
            this.label4.TabIndex = 2;
            this.label4.Text = "Hochformat";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rbQuerfmt
            // 
            this.rbQuerfmt.Enabled = false;
            this.rbQuerfmt.Location = new System.Drawing.Point(12, 56);
            this.rbQuerfmt.Name = "rbQuerfmt";
            this.rbQuerfmt.Size = new System.Drawing.Size(16, 22);
            this.rbQuerfmt.TabIndex = 1;
            this.rbQuerfmt.CheckedChanged += new System.EventHandler(this.rbHochfmt_CheckedChanged);
            // 
            // rbHochfmt
            // 
            this.rbHochfmt.Checked = true;
            this.rbHochfmt.Enabled = false;
            this.rbHochfmt.Location = new System.Drawing.Point(12, 24);
            this.rbHochfmt.Name = "rbHochfmt";
            this.rbHochfmt.Size = new System.Drawing.Size(16, 22);
            this.rbHochfmt.TabIndex = 0;
            this.rbHochfmt.TabStop = true;
            this.rbHochfmt.CheckedChanged += new System.EventHandler(this.rbHochfmt_CheckedChanged);
            // 
            // gbRänder
            // 
            this.gbRänder.Controls.Add(this.dtbUnten);
            this.gbRänder.Controls.Add(this.dtbRechts);
            this.gbRänder.Controls.Add(this.dtbOben);
            this.gbRänder.Controls.Add(this.dtbLinks);
            this.gbRänder.Controls.Add(this.label16);
            this.gbRänder.Controls.Add(this.label17);
            this.gbRänder.Controls.Add(this.label18);
            this.gbRänder.Controls.Add(this.label19);
            this.gbRänder.Location = new System.Drawing.Point(120, 24);
            this.gbRänder.Name = "gbRänder";
            this.gbRänder.Size = new System.Drawing.Size(248, 88);
            this.gbRänder.TabIndex = 6;
            this.gbRänder.TabStop = false;
            this.gbRänder.Text = " Ränder (mm)";
            // 
            // dtbUnten
            // 
            this.dtbUnten.BackColor = System.Drawing.Color.Beige;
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
            this.dtbUnten.Protected = true;
            this.dtbUnten.ReadOnly = true;
            this.dtbUnten.Size = new System.Drawing.Size(64, 21);
            this.dtbUnten.TabIndex = 3;
            this.dtbUnten.TabStop = false;
            this.dtbUnten.Value = new decimal(new int[] {
            0,
            0,
            0,
            65536});
            // 
            // dtbRechts
            // 
            this.dtbRechts.BackColor = System.Drawing.Color.Beige;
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
            this.dtbRechts.Protected = true;
            this.dtbRechts.ReadOnly = true;
            this.dtbRechts.Size = new System.Drawing.Size(64, 21);
            this.dtbRechts.TabIndex = 1;
            this.dtbRechts.TabStop = false;
            this.dtbRechts.Value = new decimal(new int[] {
            0,
            0,
            0,
            65536});
            // 
            // dtbOben
            // 
            this.dtbOben.BackColor = System.Drawing.Color.Beige;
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
            this.dtbOben.Protected = true;
            this.dtbOben.ReadOnly = true;
            this.dtbOben.Size = new System.Drawing.Size(64, 21);
            this.dtbOben.TabIndex = 2;
            this.dtbOben.TabStop = false;
            this.dtbOben.Value = new decimal(new int[] {
            0,
            0,
            0,
            65536});
            // 
            // dtbLinks
            // 
            this.dtbLinks.BackColor = System.Drawing.Color.Beige;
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
            this.dtbLinks.Protected = true;
            this.dtbLinks.ReadOnly = true;
            this.dtbLinks.Size = new System.Drawing.Size(64, 21);
            this.dtbLinks.TabIndex = 0;
            this.dtbLinks.TabStop = false;
            this.dtbLinks.Value = new decimal(new int[] {
            0,
            0,
            0,
            65536});
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(128, 56);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(40, 20);
            this.label16.TabIndex = 6;
            this.label16.Text = "Unten";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(128, 24);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(48, 20);
            this.label17.TabIndex = 4;
            this.label17.Text = "Rechts";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(8, 56);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(40, 20);
            this.label18.TabIndex = 2;
            this.label18.Text = "Oben";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(8, 24);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(40, 20);
            this.label19.TabIndex = 0;
            this.label19.Text = "Links";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbPaper
            // 
            this.gbPaper.Controls.Add(this.label10);
            this.gbPaper.Controls.Add(this.label15);
            this.gbPaper.Controls.Add(this.comboPaperSize);
            this.gbPaper.Controls.Add(this.comboPaperSource);
            this.gbPaper.Location = new System.Drawing.Point(16, 232);
            this.gbPaper.Name = "gbPaper";
            this.gbPaper.Size = new System.Drawing.Size(376, 96);
            this.gbPaper.TabIndex = 50;
            this.gbPaper.TabStop = false;
            this.gbPaper.Text = " Papier";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(8, 56);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(48, 21);
            this.label10.TabIndex = 4;
            this.label10.Text = "Quelle";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(8, 24);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(48, 21);
            this.label15.TabIndex = 3;
            this.label15.Text = "Größe";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboPaperSize
            // 
            this.comboPaperSize.BackColor = System.Drawing.Color.Beige;
            this.comboPaperSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboPaperSize.ForeColor = System.Drawing.SystemColors.ControlText;
            this.comboPaperSize.Location = new System.Drawing.Point(56, 24);
            this.comboPaperSize.Name = "comboPaperSize";
            this.comboPaperSize.Protected = true;
            this.comboPaperSize.Size = new System.Drawing.Size(304, 23);
            this.comboPaperSize.Sorted = true;
            this.comboPaperSize.TabIndex = 0;
            this.comboPaperSize.TabStop = false;
            // 
            // comboPaperSource
            // 
            this.comboPaperSource.BackColor = System.Drawing.Color.Beige;
            this.comboPaperSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboPaperSource.ForeColor = System.Drawing.SystemColors.ControlText;
            this.comboPaperSource.Location = new System.Drawing.Point(56, 56);
            this.comboPaperSource.Name = "comboPaperSource";
            this.comboPaperSource.Protected = true;
            this.comboPaperSource.Size = new System.Drawing.Size(304, 23);
            this.comboPaperSource.Sorted = true;
            this.comboPaperSource.TabIndex = 1;
            this.comboPaperSource.TabStop = false;
            // 
            // cbFormTyp
            // 
            this.cbFormTyp.BackColor = System.Drawing.Color.Beige;
            this.cbFormTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFormTyp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbFormTyp.Location = new System.Drawing.Point(80, 47);
            this.cbFormTyp.Name = "cbFormTyp";
            this.cbFormTyp.Protected = true;
            this.cbFormTyp.Size = new System.Drawing.Size(312, 23);
            this.cbFormTyp.TabIndex = 49;
            this.cbFormTyp.TabStop = false;
            this.cbFormTyp.SelectedIndexChanged += new System.EventHandler(this.cbFormTyp_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(16, 47);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(32, 21);
            this.label8.TabIndex = 48;
            this.label8.Text = "Typ";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 71);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 21);
            this.label2.TabIndex = 22;
            this.label2.Text = "Benutzer";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 21);
            this.label1.TabIndex = 21;
            this.label1.Text = "Formular";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // userPicker
            // 
            this.userPicker.Location = new System.Drawing.Point(80, 71);
            this.userPicker.Name = "userPicker";
            this.userPicker.Protected = true;
            this.userPicker.Size = new System.Drawing.Size(312, 21);
            this.userPicker.TabIndex = 20;
            this.userPicker.TabStop = false;
            this.userPicker.ContentChanged += new System.EventHandler(this.userPicker_ContentChanged);
            // 
            // formularPicker
            // 
            this.formularPicker.FormularFilter = FormularPicker.FormularJokerID.Keines;
            this.formularPicker.FormularID = 0;
            this.formularPicker.Location = new System.Drawing.Point(80, 23);
            this.formularPicker.Name = "formularPicker";
            this.formularPicker.Protected = true;
            this.formularPicker.Size = new System.Drawing.Size(312, 21);
            this.formularPicker.TabIndex = 19;
            this.formularPicker.TabStop = false;
            this.formularPicker.ContentChanged += new System.EventHandler(this.formularPicker_ContentChanged);
            // 
            // ucSchnellDruck
            // 
            this.ucSchnellDruck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
            this.ucSchnellDruck.AutomatischeSuche = true;
            this.ucSchnellDruck.Location = new System.Drawing.Point(0, 48);
            this.ucSchnellDruck.Name = "ucSchnellDruck";
            this.ucSchnellDruck.ProtectedSperre = true;
            this.ucSchnellDruck.Size = new System.Drawing.Size(394, 470);
            this.ucSchnellDruck.SucheBeimStart = true;
            this.ucSchnellDruck.TabIndex = 48;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // SchnelldruckEinrichtung
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(808, 519);
            this.Controls.Add(this.ucSchnellDruck);
            this.Controls.Add(this.gbMain);
            this.MinimumSize = new System.Drawing.Size(816, 546);
            this.Name = "SchnelldruckEinrichtung";
            this.Text = "Schnelldruck Einrichtung";
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.Controls.SetChildIndex(this.gbMain, 0);
            this.Controls.SetChildIndex(this.ucSchnellDruck, 0);
            this.gbMain.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.gbCustomFormat.ResumeLayout(false);
            this.gbAusrichtung.ResumeLayout(false);
            this.gbRänder.ResumeLayout(false);
            this.gbRänder.PerformLayout();
            this.gbPaper.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Editing starts only with a selected item and an enabled edit button. For entries for all
		/// users, SwitchButtons(1) enables that button only for admins.
		/// </summary>
		protected override void Bearbeiten()
		{
			if( ucSchnellDruck.fenvitoListView1.SelectedItems != null &&
                ucSchnellDruck.fenvitoListView1.SelectedItems.Count > 0 &&
				buBearbeiten.Enabled == true)
			{
				// Mode 3 sets editiermodus before the inputs are unlocked. ProtectControls(false)
				// unlocks orientation and margins only if the custom format is already checked.
				SwitchButtons(3);
				ProtectControls(false);
				// Passing true makes InitMask tell the user when the stored printer is no longer
				// installed.
				InitMask(true);
				// Reject is called after InitMask, so the changes that InitMask makes while
				// filling the lists do not count as user edits.
				datensatz.Reject();
				// Because Reject cleared the modified state, UpdateButtons leaves save and discard
				// disabled until a real edit.
				UpdateButtons();
			}
		}

		/// <summary>
		/// Returns to the browsing buttons and locks the inputs. For an existing record, only
		/// datensatz is reset here.
		/// </summary>
		protected override void Verwerfen()
		{
			FenvitoListView li = ucSchnellDruck.fenvitoListView1;
			SwitchButtons(1);
			ProtectControls(true);
			// Discarding a new record also removes its unsaved row and list item.
			if (datensatz.IsNew )
			{
				// Delete removes the zdt row and the list item tagged -1, then selects a neighbour
				// or clears the mask.
				Delete();
				datensatz.Delete();
			}
			else
			{
				datensatz.Reject();
			}
		}

		/// <summary>
		/// No is the default button, so pressing Enter keeps the edits.
		/// </summary>
		protected override void Verwerfenabfrage()
		{
			if (MessageBox.Show(Sprachtools.Translate("Wollen Sie Ihre Änderungen wirklich verwerfen?"), 
				Sprachtools.Translate(" Verwerfen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, 
				MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				Verwerfen();
			}
		}

		/// <summary>
		/// Answering No leaves the record and the list untouched.
		/// </summary>
		protected override void Löschen()
		{
            if (MessageBox.Show(Sprachtools.Translate("Möchten sie diesen Datensatz wirklich löschen?"),
				Sprachtools.Translate(" Löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}
			Delete();
		}

		/// <summary>
		/// Removes the current row from the database at once, resets datensatz, and removes the
		/// matching list item while keeping a selection where one is left.
		/// </summary>
		private void Delete()
		{
			int z;
			// A new row has no database id. Its list item is tagged -1, so that is the key used to
			// find and remove it.
			if (datensatz.IsNew)
				z = -1;
			else
				z = zdt.GetInt32("DruckerParamID");
			// Writes the id, the cursor and the row count to the trace output under the category
			// DEL.
			System.Diagnostics.Trace.WriteLine(z + " / " + zdt.Cursor + " / " + zdt.RowCount
				, "DEL");

			zdt.DeleteRow();
			zdt.Update();
			datensatz.Delete();

			FenvitoListView li = ucSchnellDruck.fenvitoListView1;
			ListViewItem it = li.FindByTag(z);
			if (it != null)
			{
				// The removed item's index is kept so the item now at that position can be
				// selected. Example: with four items, removing index 1 selects the former index 2,
				// now at index 1, and removing index 3 selects index 2.
				int i = it.Index;
				li.Items.Remove(it);
				if (li.Items.Count > 0)
				{
					// When the last item was removed, the selection moves to the new last item
					// instead of past the end.
					if (li.Items.Count == i) i--;
					(li.Items[i]).Focused = true;
					(li.Items[i]).Selected = true;
				}
				else
				{
					// With the list empty, nothing is selected, so the mask is reset completely.
					LeereMaskeLaden(true);
				}
			}
		}

		/// <summary>
		/// Starts a new record: a fresh datensatz, an empty zdt with one row of defaults, and a
		/// selected list item tagged -1 that stands for that row.
		/// </summary>
		protected override void Neu()
		{
			datensatz = new Datensatz();
			datensatz.New();
			// Resync with a query that matches nothing empties zdt before the new row is added.
			zdt.Resync("SELECT * FROM DruckerParam WHERE FALSE");
			zdt.AddRow();
			// The id 0 marks an unsaved row. Speichern relies on this to re-tag the list item
			// after Update.
			zdt["DruckerParamID"] = 0;
			zdt["FormularID"] = 0;
			zdt["UserID"] = System.DBNull.Value;
			zdt["aParamName"] = System.DBNull.Value;
			zdt["aDruckerName"] = "";
			zdt["aPapierName"] = "A4";
			zdt["aPapierQuelle"] = "";
			zdt["bCustomFormat"] = false;
			zdt["bQuerformat"] = false;
			// Duplex value 1 is Simplex in System.Drawing.Printing.Duplex.
			zdt["eDuplex"] = 1;
			zdt["Kopien"] = 1;
			zdt["bSortierung"] = true;
			// Defaults are in tenths of a millimetre, so 100 means 10 mm per side.
			zdt["RandOben"] = 100;
			zdt["RandUnten"] = 100;
            zdt["RandLinks"] = 100;
            zdt["RandRechts"] = 100;

			// The placeholder item is tagged -1 until Speichern replaces the tag with the real id.
			ListViewItem ni = ucSchnellDruck.fenvitoListView1.Items.Add("Neu");
			ni.SubItems.Add("");
			ni.SubItems.Add("");
			ni.SubItems.Add("");
			ni.Tag = -1;
			ni.Focused = true;
			// When not already editing, selecting the item runs the selection handler before
			// SwitchButtons(3). MaskenLaden then fills the mask from the default row, because tag
			// -1 stops it from resyncing zdt.
			ni.Selected = true;
			ucSchnellDruck.fenvitoListView1.EnsureVisible(ni.Index);

			SwitchButtons (3);
			ProtectControls(false);
			// False suppresses the missing-printer message, which the empty default printer name
			// could otherwise cause.
			InitMask(false);
			ckbSortieren.Checked = true;
			// Non-admins create entries only for themselves.
			if (bAdmin != true)
			{
				userPicker.UserID = user.UserID;
                userPicker.Protected = true;
			}
			itbKopien.Value = 1;
			// SwitchButtons(3) disabled save and discard, so this enables them again and a new
			// record can be saved without further edits.
			SetModified();
		}

		/// <summary>
		/// 0 = Not Saveable ... only NEU enabled
		/// 1 = correct button state for non-change but selected item
		/// 2 = Edit... only SAVE, UNDO enabled
		/// 3 = NEW ... NEW, DELETE and PRINT enabled, editing mode
		/// </summary>
		/// <param name="i"></param>
		private void SwitchButtons(int i)
		{
			bool b;
			switch (i)
			{
				case 0:
					buNeu.Enabled = true;
					buBearbeiten.Enabled = false;
					buKopieren.Enabled = false;
					buSpeichern.Enabled = false;
					buVerwerfen.Enabled = false;
					buLöschen.Enabled = false;
					buDrucken.Enabled = false;
					editiermodus = false;
					break;
				case 1:
					// Editing and deleting an entry for all users (UserID -1) is only allowed for
					// admins.
					b = (userPicker.UserID != -1) || bAdmin;
					buNeu.Enabled = true;
					buBearbeiten.Enabled = b;
					buKopieren.Enabled = true;
					buSpeichern.Enabled = false;
					buVerwerfen.Enabled = false;
					buLöschen.Enabled = b;
					buDrucken.Enabled = true;
					editiermodus = false;
					break;
				case 2:
					buNeu.Enabled = false;
					buBearbeiten.Enabled = false;
					buKopieren.Enabled = false;
					buSpeichern.Enabled = true;
					buVerwerfen.Enabled = true;
					buLöschen.Enabled = false;
					buDrucken.Enabled = false;
					editiermodus = true;
					break;
				case 3:
					buNeu.Enabled = true;
					buBearbeiten.Enabled = false;
					buKopieren.Enabled = false;
					buSpeichern.Enabled = false;
					buVerwerfen.Enabled = false;
					buLöschen.Enabled = true;
					buDrucken.Enabled = true;
					editiermodus = true;
					break;
			}
			// After the buttons, the mode alone decides the orientation buttons here.
			// ProtectControls later narrows this to custom formats.
			b = editiermodus;
			rbHochfmt.Enabled = b;
			rbQuerfmt.Enabled = b;
			b = !b;
			formularPicker.Protected = b;
			// Non-admins can never change the user, so they can only edit entries for themselves.
			userPicker.Protected = b || !bAdmin;
			// The type box stays locked while browsing, and also in editing when the chosen form
			// has no variants.
			cbFormTyp.Protected = b || (cbFormTyp.Items.Count == 0);
		}

		/// <summary>
		/// While editing, save and discard follow datensatz.Modified and the pickers are unlocked
		/// as in SwitchButtons. Otherwise the button set depends only on whether a list item is
		/// selected.
		/// </summary>
		protected override void UpdateButtons()
		{
			if (editiermodus)
			{
				buSpeichern.Enabled = datensatz.Modified;
				buVerwerfen.Enabled = datensatz.Modified;
				formularPicker.Protected = false;
				userPicker.Protected = !bAdmin;
				cbFormTyp.Protected = (cbFormTyp.Items.Count == 0);
			}
			else
			{
				if (ucSchnellDruck.fenvitoListView1.SelectedItems != null
					&& ucSchnellDruck.fenvitoListView1.SelectedItems.Count > 0)
					SwitchButtons(1);
				else
					SwitchButtons(0);
			}
		}

		/// <summary>
		/// Checks form and printer, resolves a conflicting entry for the same form, user and type,
		/// copies every control into zdt, writes it, and refreshes the list item. Returns false
		/// without leaving editing when a check fails or the user refuses to replace the conflict.
		/// </summary>
		protected override bool Speichern()
		{
			// FormularID 0 is the empty picker state that LeereMaskeLaden sets.
			if (formularPicker.FormularID == 0)
			{
				errorProvider1.SetError(formularPicker, Sprachtools.Translate(
					"Kein Formular ausgewählt."));
				return false;
			}
			else
			{
				errorProvider1.SetError(formularPicker, Sprachtools.Translate(""));
			}

			// currPS comes from InitMask or the printer handler. An invalid printer chosen in the
			// box therefore blocks saving even though its name is shown.
			if (cbPrinters.Text == "" || currPS.IsValid == false)
			{
				errorProvider1.SetError(cbPrinters, Sprachtools.Translate(
					"Kein (verfügbarer) Drucker ausgewählt."));
				return false;
			}
			else
			{
				errorProvider1.SetError(cbPrinters, Sprachtools.Translate(""));
			}

			string sql;
			// Compares only the main form part of FormularID (masked with maskForMainID), so
			// variants of the same main form count as one for the duplicate check. A user id of -1
			// or 0 means an entry for all users and matches rows with a NULL UserID.
			sql = "SELECT DruckerParamID,FormularID FROM DruckerParam WHERE (FormularID & "
				+FormularPicker.maskForMainID+")="+(formularPicker.FormularID & FormularPicker.maskForMainID) 
				+ " AND bQuick=1 AND UserID";
            int i = userPicker.UserID;
			if (i != -1 && i != 0)
				sql += "=" + userPicker.UserID;
			else
				sql += " IS NULL";
			// With a variant chosen, only rows with the same aParamName conflict. Without one the
			// clause is left out, so any quick entry for that form and user matches. Backslashes
			// and single quotes in the name are doubled before it goes into the SQL text.
			if (cbFormTyp.Text != "")
				sql += " AND aParamName='" + cbFormTyp.Text.Replace("\\", "\\\\").Replace("'", "''") + "'";
			string s, fid;
			s = null;
			fid = "0";
			// Only the last matching row is kept. If several conflicts exist, only one is offered
			// for replacement.
			using (DataReaderEx r = dbConn.getResultReaderEx(sql))
			{
				while( r.Read())
				{
					s = r.GetString(0);
					if (s != null)
						fid = r.GetString(1);
				}
			}
			// A hit on the record's own id is no conflict, so an existing entry can be saved again
			// unchanged.
			if (s != null && s != "" && (s != zdt.GetString("DruckerParamID")))
			{
				// fid belongs to the conflicting row, so the message may name another variant of
				// the same main form.
				string s_fname = dbConn.gettext(
					"SELECT aName FROM Formulare WHERE FormularID="+fid);

				string sStatement ="Das Formular '"+s_fname+"' ist bereits für den Schnelldruck registriert.\n"
					+"Möchten sie nun dieses Formular für den Schnelldruck verwenden?";

				if (MessageBox.Show(sStatement, 
					Sprachtools.Translate(" Speichern"), MessageBoxButtons.YesNo, MessageBoxIcon.Question)
					== DialogResult.Yes)
				{
					// Deletes the conflicting row at once, before this record is written. If the
					// later Update fails, the old entry is already gone.
					dbConn.DeleteMultipleRows("DruckerParam","DruckerParamID="+s);
					// Also removes the replaced entry from the list, found by its id tag.
					ucSchnellDruck.fenvitoListView1.DeleteItem(Convert.ToInt32(s));
				}
				else
				{
					// The error is shown at the user picker because changing the user is one way
					// to avoid the conflict.
					errorProvider1.SetError(userPicker, Sprachtools.Translate(
						"Diese Formular/Benutzer-Kombination existiert schon."));
					return false;
				}
			}
			else
			{
				errorProvider1.SetError(userPicker, Sprachtools.Translate(""));
			}

			datensatz.Save();

			zdt["FormularID"] = formularPicker.FormularID;
            // Both -1 and 0 become NULL, matching how the duplicate query above treats them.
            if (userPicker.UserID != -1 && userPicker.UserID != 0)
                zdt["UserID"] = userPicker.UserID;
			else
				zdt["UserID"] = System.DBNull.Value;

			if (cbFormTyp.Protected)
				zdt["aParamName"] = System.DBNull.Value;
			else
				zdt["aParamName"] = cbFormTyp.Text;

			zdt["aDruckerName"] = cbPrinters.Text;
			zdt["aPapierName"] = comboPaperSize.Text;
			zdt["aPapierQuelle"] = comboPaperSource.Text;
			zdt["bCustomFormat"] = cbCustomFormat.Checked;
			zdt["bQuerformat"] = rbQuerfmt.Checked;
			// Without a selected duplex item, the chosen printer's own Duplex setting is stored.
			zdt["eDuplex"] = zcbDuplex.SelectedItem != null ? (int)(Duplex)zcbDuplex.SelectedItem : (int)currPS.Duplex;
			// Guarantees that at least one copy is stored, even when the box is empty.
			if (itbKopien.Value < 1 || itbKopien.Text=="")
				itbKopien.Value = 1;
			zdt["Kopien"] = itbKopien.Value;
			zdt["bSortierung"] = ckbSortieren.Checked;
			// The duplicate query filters on bQuick=1, so this marks the row as a quick-print
			// entry.
			zdt["bQuick"] = 1;
			// Margins are stored as integer tenths of a millimetre: 12.5 mm in the box becomes
			// 125. MaskenLaden divides by 10 to reverse this, so both sides must change together.
			zdt["RandOben"] = Convert.ToInt32(dtbOben.Value*10);
			zdt["RandUnten"] = Convert.ToInt32(dtbUnten.Value*10);
			zdt["RandLinks"] = Convert.ToInt32(dtbLinks.Value*10);
			zdt["RandRechts"] = Convert.ToInt32(dtbRechts.Value*10);

			// The id is read before Update because a new row still has the placeholder 0 and is
			// tagged -1 in the list. After Update the tag is replaced with the real id.
			int uid = zdt.GetInt32("DruckerParamID");
			zdt.Update();
			if (uid == 0)
				uid = -1;
			ListViewItem lit = ucSchnellDruck.fenvitoListView1.FindByTag(uid);
			if (lit != null)
			{
				// Refreshes the four columns: form name, type, printer and user name. The user
				// column is left empty when UserID is -1.
				lit.SubItems[0].Text = formularPicker.Bezeichnung;
				lit.SubItems[1].Text = cbFormTyp.Text;
				lit.SubItems[2].Text = cbPrinters.Text;
				lit.SubItems[3].Text = userPicker.UserID==-1 ? "" : userPicker.Mitarbeiter.Username;
				// Only the item of a new row gets its tag replaced. Existing items already carry
				// their id.
				if (uid == -1)
					lit.Tag = zdt.GetInt32("DruckerParamID");
			}
			return true;
		}

		/// <summary>
		/// Locks (true) or unlocks (false) the printer, duplex, copies and paper inputs together.
		/// </summary>
		private void ProtectControls(bool bOn)
		{
			cbPrinters.Protected = bOn;
			zcbDuplex.Protected = bOn;
			itbKopien.Protected = bOn;
			ckbSortieren.Protected = bOn;
			comboPaperSize.Protected = bOn;
			comboPaperSource.Protected = bOn;
			cbCustomFormat.Protected = bOn;
			// Orientation and margins stay locked unless the custom format is checked, even in
			// editing mode.
			if (bOn == false && cbCustomFormat.Checked == false)
				bOn = true;
			rbHochfmt.Enabled = ! bOn;
			rbQuerfmt.Enabled = ! bOn;
			dtbOben.Protected = bOn;
			dtbUnten.Protected = bOn;
			dtbLinks.Protected = bOn;
			dtbRechts.Protected = bOn;
		}

		/// <summary>
		/// Clears the printer and paper inputs and the error markers. With bAlles it also resets
		/// form, type, user and printer and makes gbMain non-editable. Without it, the inputs are
		/// only locked, which the printer handler uses when no valid printer is chosen.
		/// </summary>
		private void LeereMaskeLaden(bool bAlles)
		{
			if (bAlles)
			{
				formularPicker.FormularID = 0;
				cbFormTyp.Items.Clear();
				cbFormTyp.Text = Sprachtools.Translate("");
				userPicker.UserID = 0;
				// If this changes the selection, cbPrinters_SelectedIndexChanged runs and calls
				// LeereMaskeLaden(false).
				cbPrinters.SelectedIndex = -1;
				SetEditable(this.gbMain, false);
			}
			else
			{
				ProtectControls(true);
			}
			errorProvider1.SetError(userPicker, Sprachtools.Translate(""));
			errorProvider1.SetError(formularPicker, Sprachtools.Translate(""));
			errorProvider1.SetError(cbPrinters, Sprachtools.Translate(""));
			comboPaperSize.SelectedIndex = -1;
			comboPaperSource.SelectedIndex = -1;
			cbCustomFormat.Checked = false;
			rbHochfmt.Checked = false;
			rbQuerfmt.Checked = false;
			zcbDuplex.SelectedIndex = -1;
			itbKopien.Text = Sprachtools.Translate("");
			ckbSortieren.Checked = false;
			dtbOben.Text = Sprachtools.Translate("");
			dtbUnten.Text = Sprachtools.Translate("");
			dtbLinks.Text = Sprachtools.Translate("");
			dtbRechts.Text = Sprachtools.Translate("");
		}

		/// <summary>
		/// Loads the selected item's row into the controls. It reads SelectedItems[0], so the
		/// selection handler checks for a selection before calling it.
		/// </summary>
		protected override void MaskenLaden()
		{
			errorProvider1.SetError(userPicker, Sprachtools.Translate(""));
			errorProvider1.SetError(formularPicker, Sprachtools.Translate(""));
			errorProvider1.SetError(cbPrinters, Sprachtools.Translate(""));

			// The tag is the DruckerParamID, or -1 for a row that is not saved yet. In that case
			// zdt already holds the new row from Neu and is not reloaded.
			int z = (int)ucSchnellDruck.fenvitoListView1.SelectedItems[0].Tag;
			if (z != -1)
			{
				zdt.Resync("SELECT * FROM DruckerParam WHERE DruckerParamID=" + z);
			}

            // Setting the form may raise ContentChanged, but formularPicker_ContentChanged acts
            // only in editing mode.
            formularPicker.FormularID = zdt.GetInt32("FormularID");
            
            // Simple style lets Text show stored values that are not in the item list, such as a
            // printer that has since been uninstalled. InitMask switches back to DropDownList when
            // editing starts.
            cbFormTyp.DropDownStyle = ComboBoxStyle.Simple;
            cbFormTyp.Text = zdt.GetString("aParamName");
            //Benutzer
            userPicker.UserID = zdt.GetNullsafeInt("UserID");

            //Drucker
            cbPrinters.DropDownStyle = ComboBoxStyle.Simple;
            cbPrinters.Text = zdt.GetString("aDruckerName");

            //Papierformat
            comboPaperSize.DropDownStyle = ComboBoxStyle.Simple;
            comboPaperSize.Text = zdt.GetString("aPapierName");

            //Papierquelle
            comboPaperSource.DropDownStyle = ComboBoxStyle.Simple;
            comboPaperSource.Text = zdt.GetString("aPapierQuelle");

            //Benutzdefiniertes Format
            cbCustomFormat.Checked = zdt.GetBoolean("bCustomFormat");

            //Querformat
            rbQuerfmt.Checked = zdt.GetBoolean("bQuerformat");
            // The two orientation buttons are kept opposite, so exactly one is checked after
            // loading.
            rbHochfmt.Checked = ! rbQuerfmt.Checked;

            //Duplex
            int iDuplex = zdt.GetInt32("eDuplex");
            // A stored value of 0 or less is shown as Simplex (1), the same fallback InitPrinter
            // uses, so that old or empty rows still select an item.
            zcbDuplex.SelectedItem = (Duplex)(iDuplex > 0 ? iDuplex : 1);

            //Kopien
            itbKopien.Value = zdt.GetInt32("Kopien");
            //Sortierung
            ckbSortieren.Checked = zdt.GetBoolean("bSortierung");

            // Reverses the factor 10 used in Speichern: a stored 100 shows as 10.0 mm.
            dtbOben.Value = ((decimal)zdt.GetInt32("RandOben"))/10;
            dtbUnten.Value = ((decimal)zdt.GetInt32("RandUnten"))/10;
            dtbLinks.Value = ((decimal)zdt.GetInt32("RandLinks"))/10;
            dtbRechts.Value = ((decimal)zdt.GetInt32("RandRechts"))/10;
		}

		/// <summary>
		/// Prepares the mask for editing. It reloads the variant list with the stored aParamName,
		/// turns the printer box back into a list, and refills the paper lists from the stored
		/// printer. The duplex box is locked when that printer cannot print on both sides.
		/// </summary>
		private void InitMask(bool bWarning)
		{
            LoadFormularParam(zdt.GetString("aParamName"));
            //hole aktuelle PrinterSettings...
			cbPrinters.DropDownStyle = ComboBoxStyle.DropDownList;
            // If the stored printer is missing, the paper lists cannot be filled and only a
            // placeholder text is shown. bWarning controls whether the user is also told.
            currPS = Printers.GetPrinterSettings(zdt.GetString("aDruckerName"));
            if (currPS.IsValid)
			{
				Printers.Fill_PaperSize(currPS, comboPaperSize);
				Printers.Fill_PaperSource(currPS, comboPaperSource);

				zcbDuplex.DropDownStyle = ComboBoxStyle.DropDownList;
				zcbDuplex.Protected = !currPS.CanDuplex;
            }
            else
            {
                comboPaperSize.DropDownStyle = ComboBoxStyle.Simple;
                comboPaperSize.Text = Sprachtools.Translate("Nicht verfügbar");

                comboPaperSource.DropDownStyle = ComboBoxStyle.Simple;
                comboPaperSource.Text = Sprachtools.Translate("Nicht verfügbar");

                if (bWarning)
                {
                    MessageBox.Show(this,
                        "Der ausgewählte Drucker '" + zdt.GetString("aDruckerName") +
                        "' ist auf ihrem System nicht (mehr) verfügbar.",
                        "Schnelldruck Einrichtung",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                }
			}
		}

		/// <summary>
		/// Routes activation to Bearbeiten, which checks the selection and button state itself.
		/// </summary>
		private void ucSchnellDruck_ItemActivate(object sender, EventArgs e)
		{
			Bearbeiten();
		}

		private void ucSchnellDruck_SelectedIndexChanged(object sender, EventArgs e)
		{
			FenvitoListView l = ucSchnellDruck.fenvitoListView1;
			if (editiermodus)
			{
				// Leaving editing mode requires the save prompt to succeed. Otherwise the
				// selection change is ignored and the mask keeps its edits.
				if (l.FocusedItem == null || (datensatz != null && ! Speicherabfrage())) return;
				// After a successful prompt, the inputs are locked before the newly selected item
				// is loaded.
				ProtectControls(true);	
			}
			if (l.SelectedItems != null && l.SelectedItems.Count > 0)
			{
				MaskenLaden();
				// Mode 1 also ends editing mode and enables editing only where the user may change
				// the entry.
				SwitchButtons(1);
			}
			else
			{
				LeereMaskeLaden(true);
				SwitchButtons(0);
			}
		}

		/// <summary>
		/// Enables save and discard directly, without going through UpdateButtons.
		/// </summary>
		private void SetModified()
		{
			datensatz.SetModified();
			buSpeichern.Enabled=true;
			buVerwerfen.Enabled=true;
		}

		/// <summary>
		/// Choosing another form reloads its variants with no stored name, so the first variant is
		/// preselected.
		/// </summary>
		private void formularPicker_ContentChanged(object sender, EventArgs e)
		{
			if (editiermodus)
			{
				SetModified();
				LoadFormularParam(null);
			}
		}

		/// <summary>
		/// Formular-Parameter laden!
		/// </summary>
		private void LoadFormularParam(string s)
		{
			// MaskenLaden leaves the box in Simple style, so it is switched back to a list before
			// refilling.
			cbFormTyp.BeginUpdate();
			if (cbFormTyp.DropDownStyle != ComboBoxStyle.DropDownList)
				cbFormTyp.DropDownStyle = ComboBoxStyle.DropDownList;
			cbFormTyp.Items.Clear();

			// Variants are stored per main form, so the picker's FormularID is masked to its
			// main-form part.
			string sql = "SELECT aParamName FROM FormularParam WHERE FormMainID="
				+(formularPicker.FormularID & FormularPicker.maskForMainID);
			using (DataReaderEx r = dbConn.getResultReaderEx(sql))
			{
				while( r.Read())
				{
					cbFormTyp.Items.Add(r.GetString(0));
				}
			}
			// Forms without variants lock the type box. Speichern then stores NULL for aParamName.
			cbFormTyp.Protected = (cbFormTyp.Items.Count == 0);
			if (cbFormTyp.Protected)
				cbFormTyp.DropDownStyle = ComboBoxStyle.Simple;
			else
			{
				// Selects the stored parameter name. If it is missing or null, the first variant
				// is chosen so that a form with variants never saves an empty type.
				cbFormTyp.SelectedItem = s;
				if (cbFormTyp.SelectedIndex == -1)
					cbFormTyp.SelectedIndex = 0;
			}

			cbFormTyp.EndUpdate();
		}

		/// <summary>
		/// Like the other change handlers, this counts an event as an edit only in editing mode, so
		/// changes made while loading are ignored.
		/// </summary>
		private void userPicker_ContentChanged(object sender, EventArgs e)
		{
			if (editiermodus)
				SetModified();
		}
		private void cbFormTyp_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (editiermodus)
				SetModified();
		}
		/// <summary>
		/// Index -1 clears and locks the paper inputs in any mode. In editing mode a valid printer
		/// replaces currPS and refills the paper and duplex choices, while an invalid one shows
		/// placeholders and returns without marking the record modified.
		/// </summary>
		private void cbPrinters_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cbPrinters.SelectedIndex == -1)
			{
				LeereMaskeLaden(false);
				return;
			}
			if (editiermodus)
			{
                string pname = cbPrinters.Text;
                PrinterSettings prts = null;
                prts = Printers.GetPrinterSettings(pname);
                if (prts.IsValid)
                {
                    currPS = prts;
                    // A protected custom-format box shows that LeereMaskeLaden(false) locked the
                    // inputs earlier, so they are unlocked again.
                    if (cbCustomFormat.Protected)
                        ProtectControls(false);
                    Printers.Fill_PaperSize(currPS, comboPaperSize);
                    Printers.Fill_PaperSource(currPS, comboPaperSource);
                    zcbDuplex.DropDownStyle = ComboBoxStyle.DropDownList;
                    zcbDuplex.Protected = !currPS.CanDuplex;
                    System.Diagnostics.Trace.WriteLine(pname, "Prt is valid");
                }
                else
                {
                    LeereMaskeLaden(false);
                    // LeereMaskeLaden(false) also locked the printer box, so it is unlocked to let
                    // the user pick another printer.
                    cbPrinters.Protected = false;

                    comboPaperSize.DropDownStyle = ComboBoxStyle.Simple;
                    comboPaperSize.Text = Sprachtools.Translate("Nicht verfügbar");

                    comboPaperSource.DropDownStyle = ComboBoxStyle.Simple;
                    comboPaperSource.Text = Sprachtools.Translate("Nicht verfügbar");
                    // Keeps the chosen name in currPS so the invalid state persists. Speichern
                    // rejects it through currPS.IsValid.
                    currPS.PrinterName = pname;

                    System.Diagnostics.Trace.WriteLine(pname, "Prt NOT VALID");
                    return;
                }
				SetModified();
			}			
		}

		/// <summary>
		/// In editing mode the custom-format group becomes editable and the orientation buttons
		/// follow the check box. Outside editing they stay disabled.
		/// </summary>
		private void cbCustomFormat_CheckedChanged(object sender, EventArgs e)
		{
			bool s;
			if(editiermodus)
			{
				SetEditable(this.gbCustomFormat, true);
				s = cbCustomFormat.Checked;
				SetModified();
			}
			else
				s = false;

			rbHochfmt.Enabled = s;
			rbQuerfmt.Enabled = s;
		}

		/// <summary>
		/// Both orientation buttons share this handler, so one toggle calls it twice. Each call in
		/// editing mode marks the record modified.
		/// </summary>
		private void rbHochfmt_CheckedChanged(object sender, EventArgs e)
		{
			if(editiermodus)
			{
				SetModified();
			}
		}

		private void Drucken(int formID)
		{
		}

		/// <summary>
		/// Builds PrinterSettings for printing one form from the stored row for the current user,
		/// or for all users when that user has none.
		/// </summary>
		[Obsolete]
		public static PrinterSettings InitPrinter(int formID, Kernel kernel)
		{
			// Returns null when no row matches. When the stored printer is not installed, it
			// returns settings with only the name set.
			PrinterSettings prtset = null;

			WindowsControlLibrary.DB_Connection conn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			// ORDER BY UserID DESC puts a user-specific row ahead of the row for all users (NULL),
			// so the personal setting wins.
			string sql = "SELECT * FROM DruckerParam WHERE FormularID="+formID
				+" AND (UserID="+Benutzerverwaltung.User.Current.UserID+" OR UserID IS NULL) ORDER BY UserID DESC LIMIT 1";
			
			using(DataReaderEx reader = conn.getResultReaderEx(sql))
			{
				if (reader.Read())
				{
					prtset = new PrinterSettings();
					prtset.PrinterName = reader.GetString("aDruckerName");
					if (prtset.IsValid == true)
					{
						System.Diagnostics.Trace.WriteLine("Printer ("
							+prtset.PrinterName +") is valid!");
						string papername = reader.GetString("aPapierName");
						string papersource = reader.GetString("aPapierQuelle");
                        // Paper size and source are matched by exact name against what the printer
                        // offers. Without a match the printer's default stays.
                        foreach (PaperSize ps in prtset.PaperSizes)
                        {
                            if (ps.PaperName == papername)
                            {
                                prtset.DefaultPageSettings.PaperSize = ps;
                                break;
                            }
                        }
                        foreach (PaperSource pso in prtset.PaperSources)
                        {
                            if (pso.SourceName == papersource)
                            {
                                prtset.DefaultPageSettings.PaperSource = pso;
                                break;
                            }
                        }

                        // Margins are stored in tenths of a millimetre, while
                        // System.Drawing.Printing.Margins expects hundredths of an inch, so they
                        // are converted here.
                        prtset.DefaultPageSettings.Margins = new Margins(
                            PrinterUnitConvert.Convert(reader.GetInt32("RandLinks"), PrinterUnit.TenthsOfAMillimeter, PrinterUnit.Display),
                            PrinterUnitConvert.Convert(reader.GetInt32("RandRechts"), PrinterUnit.TenthsOfAMillimeter, PrinterUnit.Display),
                            PrinterUnitConvert.Convert(reader.GetInt32("RandOben"), PrinterUnit.TenthsOfAMillimeter, PrinterUnit.Display),
                            PrinterUnitConvert.Convert(reader.GetInt32("RandUnten"), PrinterUnit.TenthsOfAMillimeter, PrinterUnit.Display));

                        // The margins set above turn the default 100, that is 10 mm, into about 39
                        // hundredths of an inch. Orientation comes from bQuerformat.
                        prtset.DefaultPageSettings.Landscape = reader.GetBoolean("bQuerformat");
                        // Kopien is read as an integer. The input box allows up to 999.
                        prtset.Copies = (short)reader.GetInt32("Kopien");
                        prtset.Collate = reader.GetBoolean("bSortierung");

                        prtset.PrintToFile = false;
                        int iDuplex = reader.GetInt32("eDuplex");
                        // A value of 0 or less falls back to Simplex (1), as in MaskenLaden.
                        prtset.Duplex = (Duplex)(iDuplex > 0 ? iDuplex : 1);
					}
				}
			}
				
			return prtset;
		}
	}
}
