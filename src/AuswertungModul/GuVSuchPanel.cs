/*
 * Lists booking periods and fiscal years for the profit and loss statement, and lets the user
 * narrow both lists by search text and search field. SucheBeginnen reloads both lists from SQL
 * made of a fixed query plus a clause from SucheToolkit.GetSuchString. Typing starts a half-second
 * timer before the search runs, while a change of the search field runs it at once. Each list
 * item's Tag carries the row's PeriodeID or JahrID, which GuVFormular reads together with tcGuV,
 * tabPeriode and the two period pickers to choose what to print. Nothing loads while dbConn is
 * null.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;

namespace AuswertungModul
{
	public class GuVSuchPanel : WindowsControlLibrary.SuchPanel
	{

		/// <summary>
		/// These strings are both the combo box entries and the case labels of the search switches,
		/// so changing one changes which branch a selection reaches. Monat and Jahr are also read
		/// as column names from the period query.
		/// </summary>
		private const string AlleFelder = "Alle Felder";
		private const string Bezeichnung = "Bezeichnung";
		private const string Periode = "Periode";
		private const string Monat = "Monat";
		private const string Jahr = "Jahr";
		private const string Datum = "DatumAbschl";

		private System.Windows.Forms.Panel panel1;
		public System.Windows.Forms.GroupBox groupBox1;
		public WindowsControlLibrary.FenvitoTextBox tbSuchText;
		private WindowsControlLibrary.FenvitoLabel label1;
		private WindowsControlLibrary.FenvitoComboBox cobSuchFelder;
		private System.ComponentModel.IContainer components;
		private Timer suchVerzögerungsTimer;
		private GroupBox groupBox3;
		private int displayMax = 5000;
		/// <summary>
		/// Public because GuVFormular compares tcGuV.SelectedTab with this page to choose between a
		/// period range and a whole fiscal year.
		/// </summary>
		public TabPage tabPeriode;
		private WindowsControlLibrary.FenvitoListView lvPeriodeListView;
		private ColumnHeader chMonat;
		private ColumnHeader chJahr;
		private ColumnHeader chStatus;
		private ColumnHeader chGesperrt;
		private ColumnHeader chDatumAbschl;
		private WindowsControlLibrary.FenvitoLabel label2;
		private WindowsControlLibrary.FenvitoLabel label3;
		private GroupBox gbBWA;
		/// <summary>
		/// The period ID last picked in the period list, set by
		/// lvPeriodeListView_SelectedIndexChanged.
		/// </summary>
		private int periodeID;
		private ColumnHeader chVorlJahr;
		private ColumnHeader chEndJahr;
		private TabPage tabJahr;
		private GroupBox groupBox2;
		private WindowsControlLibrary.FenvitoListView lvGeschäftsjahrListView;
		private ColumnHeader chNr;
		private ColumnHeader chBeginn;
		private ColumnHeader chEnde;
		private ColumnHeader chBearbID;
		private ColumnHeader chDatumAbschluss;
		private ColumnHeader chJAbschluss;

		/// <summary>
		/// GuVFormular reads these through PeriodeVon and PeriodeBis as the range to print when no
		/// period is selected in the list.
		/// </summary>
		private FiBuModul.BuchPeriodePicker ucPeriodeVon;
		private FiBuModul.BuchPeriodePicker ucPeriodeBis;
        public WindowsControlLibrary.FenvitoTabControl tcGuV;

		public GuVSuchPanel()
		{
			InitializeComponent();
			// Clearing first leaves exactly these six entries, and each of them is a case label in
			// the period search switch.
			cobSuchFelder.Items.Clear();
			cobSuchFelder.Items.Add(AlleFelder);
			cobSuchFelder.Items.Add(Bezeichnung);
			cobSuchFelder.Items.Add(Periode);
			cobSuchFelder.Items.Add(Monat);
			cobSuchFelder.Items.Add(Jahr);
			cobSuchFelder.Items.Add(Datum);
			// Selects the all-fields entry, so the first search covers every searchable column.
			this.cobSuchFelder.Text = AlleFelder;
			// TextChanged is already wired by InitializeComponent, so this assignment starts the
			// delay timer and a search follows half a second later.
			this.tbSuchText.Text = Fenvito.Globalization.Sprachtools.Translate("*");

			// The types follow the column order Monat, Jahr, Status, Gesperrt, Abgeschl. am,
			// VorlJahrAb, EndJahrAb, so adding or moving a column means changing this list as
			// well.
			lvPeriodeListView.SetColumnTypes(
				WindowsControlLibrary.FenvitoColumnTypes.Int,
				WindowsControlLibrary.FenvitoColumnTypes.Int,
				WindowsControlLibrary.FenvitoColumnTypes.Text,
				WindowsControlLibrary.FenvitoColumnTypes.Text,
				WindowsControlLibrary.FenvitoColumnTypes.Date,
				WindowsControlLibrary.FenvitoColumnTypes.Text,
				WindowsControlLibrary.FenvitoColumnTypes.Text);

			// The types follow the column order Nr., Beginn, Ende, Jahresabschluss, abgeschl. am,
			// abgeschl. von.
			lvGeschäftsjahrListView.SetColumnTypes(
                WindowsControlLibrary.FenvitoColumnTypes.Int,
				WindowsControlLibrary.FenvitoColumnTypes.Date,
                WindowsControlLibrary.FenvitoColumnTypes.Date,
				WindowsControlLibrary.FenvitoColumnTypes.Text,
				WindowsControlLibrary.FenvitoColumnTypes.Date,
				WindowsControlLibrary.FenvitoColumnTypes.Text);

		}

		public int DisplayMax
		{
			get
			{
				return this.displayMax;
			}
			set
			{
				this.displayMax = value;
			}
		}

		public WindowsControlLibrary.FenvitoListView PeriodeListView
		{
			get
			{
				return this.lvPeriodeListView;
			}
		}

		public WindowsControlLibrary.FenvitoListView GeschäftsjahrListView
		{
			get
			{
				return this.lvGeschäftsjahrListView;
			}
		}

		public FiBuModul.BuchPeriodePicker PeriodeVon
		{
			get
			{
				return this.ucPeriodeVon;
			}
		}

		public FiBuModul.BuchPeriodePicker PeriodeBis
		{
			get
			{
				return this.ucPeriodeBis;
			}
		}
	
		public override void SuchfeldFokussieren()
		{
			this.tbSuchText.Focus();
		}

		/// <summary>
		/// Moves the focus to the period list and selects its first item when there is one. This is
		/// skipped while gbBWA holds the focus.
		/// </summary>
		public override void Listenwechsel()
		{
			if (!this.gbBWA.Focused)
			{
				this.lvPeriodeListView.Focus();
				this.lvPeriodeListView.Select();
				if (this.lvPeriodeListView.Items.Count > 0)
				{
					this.lvPeriodeListView.Items[0].Selected = true;
				}
			}
		}

		/// <summary>
		/// Returns whichever list holds the focus, and null when neither does, for example while
		/// the search text box is focused.
		/// </summary>
		public override WindowsControlLibrary.FenvitoListView ActiveListView
		{
			get
			{
				if (this.lvPeriodeListView.Focused)
				{
					return this.lvPeriodeListView;
				}
				if (this.lvGeschäftsjahrListView.Focused)
				{
					return this.lvGeschäftsjahrListView;
				}
				return null;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panel1 = new System.Windows.Forms.Panel();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.tcGuV = new WindowsControlLibrary.FenvitoTabControl();
			this.tabPeriode = new System.Windows.Forms.TabPage();
			this.gbBWA = new System.Windows.Forms.GroupBox();
			this.lvPeriodeListView = new WindowsControlLibrary.FenvitoListView();
			this.chMonat = new System.Windows.Forms.ColumnHeader();
			this.chJahr = new System.Windows.Forms.ColumnHeader();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.chGesperrt = new System.Windows.Forms.ColumnHeader();
			this.chDatumAbschl = new System.Windows.Forms.ColumnHeader();
			this.chVorlJahr = new System.Windows.Forms.ColumnHeader();
			this.chEndJahr = new System.Windows.Forms.ColumnHeader();
			this.tabJahr = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.lvGeschäftsjahrListView = new WindowsControlLibrary.FenvitoListView();
			this.chNr = new System.Windows.Forms.ColumnHeader();
			this.chBeginn = new System.Windows.Forms.ColumnHeader();
			this.chEnde = new System.Windows.Forms.ColumnHeader();
			this.chJAbschluss = new System.Windows.Forms.ColumnHeader();
			this.chDatumAbschluss = new System.Windows.Forms.ColumnHeader();
			this.chBearbID = new System.Windows.Forms.ColumnHeader();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.ucPeriodeBis = new FiBuModul.BuchPeriodePicker();
			this.ucPeriodeVon = new FiBuModul.BuchPeriodePicker();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.tbSuchText = new WindowsControlLibrary.FenvitoTextBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.cobSuchFelder = new WindowsControlLibrary.FenvitoComboBox();
			this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
			this.panel1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.tcGuV.SuspendLayout();
			this.tabPeriode.SuspendLayout();
			this.gbBWA.SuspendLayout();
			this.tabJahr.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.groupBox3);
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(432, 544);
			this.panel1.TabIndex = 18;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.tcGuV);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox3.Location = new System.Drawing.Point(0, 88);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Padding = new System.Windows.Forms.Padding(6, 0, 6, 6);
			this.groupBox3.Size = new System.Drawing.Size(432, 456);
			this.groupBox3.TabIndex = 1;
			this.groupBox3.TabStop = false;
			// 
			// tcGuV
			// 
			this.tcGuV.ControlGuid = new System.Guid("8d081090-edc9-43d9-8549-9b4fe186a57a");
			this.tcGuV.Controls.Add(this.tabPeriode);
			this.tcGuV.Controls.Add(this.tabJahr);
			this.tcGuV.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcGuV.ItemSize = new System.Drawing.Size(86, 18);
			this.tcGuV.Location = new System.Drawing.Point(6, 14);
			this.tcGuV.Name = "tcGuV";
			this.tcGuV.SelectedIndex = 0;
			this.tcGuV.Size = new System.Drawing.Size(420, 436);
			this.tcGuV.TabIndex = 15;
			// 
			// tabPeriode
			// 
			this.tabPeriode.Controls.Add(this.gbBWA);
			this.tabPeriode.Location = new System.Drawing.Point(4, 22);
			this.tabPeriode.Name = "tabPeriode";
			this.tabPeriode.Size = new System.Drawing.Size(412, 410);
			this.tabPeriode.TabIndex = 1;
			this.tabPeriode.Text = "Buchungsperiode";
			// 
			// gbBWA
			// 
			this.gbBWA.Controls.Add(this.lvPeriodeListView);
			this.gbBWA.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbBWA.Location = new System.Drawing.Point(0, 0);
			this.gbBWA.Name = "gbBWA";
			this.gbBWA.Size = new System.Drawing.Size(412, 410);
			this.gbBWA.TabIndex = 4;
			this.gbBWA.TabStop = false;
			this.gbBWA.Text = "Übersicht";
			// 
			// lvPeriodeListView
			// 
			this.lvPeriodeListView.AllowColumnReorder = true;
			this.lvPeriodeListView.BackColor = System.Drawing.SystemColors.Window;
			this.lvPeriodeListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chMonat,
            this.chJahr,
            this.chStatus,
            this.chGesperrt,
            this.chDatumAbschl,
            this.chVorlJahr,
            this.chEndJahr});
			this.lvPeriodeListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvPeriodeListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvPeriodeListView.FullRowSelect = true;
			this.lvPeriodeListView.GridLines = true;
			this.lvPeriodeListView.HideSelection = false;
			this.lvPeriodeListView.Location = new System.Drawing.Point(3, 17);
			this.lvPeriodeListView.MultiSelect = true;
			this.lvPeriodeListView.Name = "lvPeriodeListView";
			this.lvPeriodeListView.Protected = false;
			this.lvPeriodeListView.Size = new System.Drawing.Size(406, 390);
			this.lvPeriodeListView.TabIndex = 0;
			this.lvPeriodeListView.UseCompatibleStateImageBehavior = false;
			this.lvPeriodeListView.View = System.Windows.Forms.View.Details;
			// 
			// chMonat
			// 
			this.chMonat.Text = "Monat";
			this.chMonat.Width = 45;
			// 
			// chJahr
			// 
			this.chJahr.Text = "Jahr";
			// 
			// chStatus
			// 
			this.chStatus.Text = "Status";
			// 
			// chGesperrt
			// 
			this.chGesperrt.Text = "Gesperrt";
			// 
			// chDatumAbschl
			// 
			this.chDatumAbschl.Text = "Abgeschl. am";
			this.chDatumAbschl.Width = 70;
			// 
			// chVorlJahr
			// 
			this.chVorlJahr.Text = "VorlJahrAb";
			// 
			// chEndJahr
			// 
			this.chEndJahr.Text = "EndJahrAb";
			// 
			// tabJahr
			// 
			this.tabJahr.Controls.Add(this.groupBox2);
			this.tabJahr.Location = new System.Drawing.Point(4, 22);
			this.tabJahr.Name = "tabJahr";
			this.tabJahr.Size = new System.Drawing.Size(418, 411);
			this.tabJahr.TabIndex = 2;
			this.tabJahr.Text = "Geschäftsjahr";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.lvGeschäftsjahrListView);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox2.Location = new System.Drawing.Point(0, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(418, 411);
			this.groupBox2.TabIndex = 5;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Übersicht";
			// 
			// lvGeschäftsjahrListView
			// 
			this.lvGeschäftsjahrListView.AllowColumnReorder = true;
			this.lvGeschäftsjahrListView.BackColor = System.Drawing.SystemColors.Window;
			this.lvGeschäftsjahrListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNr,
            this.chBeginn,
            this.chEnde,
            this.chJAbschluss,
            this.chDatumAbschluss,
            this.chBearbID});
			this.lvGeschäftsjahrListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvGeschäftsjahrListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvGeschäftsjahrListView.FullRowSelect = true;
			this.lvGeschäftsjahrListView.GridLines = true;
			this.lvGeschäftsjahrListView.HideSelection = false;
			this.lvGeschäftsjahrListView.Location = new System.Drawing.Point(3, 17);
			this.lvGeschäftsjahrListView.MultiSelect = true;
			this.lvGeschäftsjahrListView.Name = "lvGeschäftsjahrListView";
			this.lvGeschäftsjahrListView.Protected = false;
			this.lvGeschäftsjahrListView.Size = new System.Drawing.Size(412, 391);
			this.lvGeschäftsjahrListView.TabIndex = 1;
			this.lvGeschäftsjahrListView.UseCompatibleStateImageBehavior = false;
			this.lvGeschäftsjahrListView.View = System.Windows.Forms.View.Details;
			// 
			// chNr
			// 
			this.chNr.Text = "Nr.";
			// 
			// chBeginn
			// 
			this.chBeginn.Text = "Beginn";
			// 
			// chEnde
			// 
			this.chEnde.Text = "Ende";
			// 
			// chJAbschluss
			// 
			this.chJAbschluss.Text = "Jahresabschluss";
			// 
			// chDatumAbschluss
			// 
			this.chDatumAbschluss.Text = "abgeschl. am";
			// 
			// chBearbID
			// 
			this.chBearbID.Text = "abgeschl. von";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.ucPeriodeBis);
			this.groupBox1.Controls.Add(this.ucPeriodeVon);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.tbSuchText);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.cobSuchFelder);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(432, 88);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Suche";
			// 
			// ucPeriodeBis
			// 
			this.ucPeriodeBis.BuchPeriode = null;
			this.ucPeriodeBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.ucPeriodeBis.Location = new System.Drawing.Point(240, 56);
			this.ucPeriodeBis.Name = "ucPeriodeBis";
			this.ucPeriodeBis.PeriodeID = 0;
			this.ucPeriodeBis.Protected = false;
			this.ucPeriodeBis.Size = new System.Drawing.Size(81, 21);
			this.ucPeriodeBis.TabIndex = 25;
			// 
			// ucPeriodeVon
			// 
			this.ucPeriodeVon.BuchPeriode = null;
			this.ucPeriodeVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.ucPeriodeVon.Location = new System.Drawing.Point(96, 56);
			this.ucPeriodeVon.Name = "ucPeriodeVon";
			this.ucPeriodeVon.PeriodeID = 0;
			this.ucPeriodeVon.Protected = false;
			this.ucPeriodeVon.Size = new System.Drawing.Size(81, 21);
			this.ucPeriodeVon.TabIndex = 24;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(208, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(24, 21);
			this.label3.TabIndex = 23;
			this.label3.Text = "bis";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(128, 21);
			this.label2.TabIndex = 21;
			this.label2.Text = "Zeitraum von";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSuchText
			// 
			this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchText.Location = new System.Drawing.Point(96, 24);
			this.tbSuchText.MaxLength = 100;
			this.tbSuchText.Name = "tbSuchText";
			this.tbSuchText.Size = new System.Drawing.Size(128, 21);
			this.tbSuchText.TabIndex = 0;
			this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 21);
			this.label1.TabIndex = 17;
			this.label1.Text = "Suchbegriffe";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobSuchFelder
			// 
			this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchFelder.Location = new System.Drawing.Point(240, 24);
			this.cobSuchFelder.Name = "cobSuchFelder";
			this.cobSuchFelder.Size = new System.Drawing.Size(128, 23);
			this.cobSuchFelder.TabIndex = 1;
			this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
			// 
			// suchVerzögerungsTimer
			// 
			this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
			// 
			// GuVSuchPanel
			// 
			this.Controls.Add(this.panel1);
			this.Name = "GuVSuchPanel";
			this.Size = new System.Drawing.Size(432, 544);
			this.panel1.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.tcGuV.ResumeLayout(false);
			this.tabPeriode.ResumeLayout(false);
			this.gbBWA.ResumeLayout(false);
			this.tabJahr.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Both lists are searched with the same text and field, with the fiscal years loaded
		/// first.
		/// </summary>
		public override void SucheBeginnen()
		{
            this.LadenGeschäftsjahrListView(tbSuchText.Text, cobSuchFelder.Text);
            this.LadenPeriodeListView(tbSuchText.Text, cobSuchFelder.Text);
		}

        private void LadenPeriodeListView(string search, string searchLocation)
        {
            // Without a database connection the list keeps its current items.
            if (dbConn == null)
            {
                return;
            }
            // The trailing "1=1 and" lets the search clause always follow an AND. The combo holds
            // only the six values handled below, so a clause is always appended.
            string query = "Select bp.*, ue.*  " +
                "from BuchungsPeriode bp  " +
                "left join user ue on bp.EndeBearbeiterID = ue.UserID  " +
                "where  1=1 and ";
			switch(searchLocation)
			{
				case AlleFelder:
					// All fields means a match on any of the closing date, number, description,
					// month or year.
					query += WindowsControlLibrary.SucheToolkit.GetSuchString(
						new string[]{"bp.dateAbschluss", "bp.Nummer",  "bp.aBezeichnung", "bp.Monat", "bp.Jahr"}, 
						search);
					break;
				case Datum:
					query += WindowsControlLibrary.SucheToolkit.GetSuchString(
						new string[]{"bp.dateAbschluss"}, 
						search);
					break;
				case Periode:
					query += WindowsControlLibrary.SucheToolkit.GetSuchString(
						new string[]{"bp.Nummer"}, 
						search);
					break;
				case Monat:
					query += WindowsControlLibrary.SucheToolkit.GetSuchString(
						new string[]{"bp.Monat"}, 
						search);
					break;
				case Jahr:
					query += WindowsControlLibrary.SucheToolkit.GetSuchString(
						new string[]{"bp.Jahr"}, 
						search);
					break;
				case Bezeichnung:
					query += WindowsControlLibrary.SucheToolkit.GetSuchString(
						new string[]{"bp.aBezeichnung"}, 
						search);
					break;
			}
			// Items are gathered first and the list is cleared only after the reader has finished,
			// so an exception while reading leaves the old list in place.
			ArrayList items = new ArrayList(100);
            using (WindowsControlLibrary.IDataReaderEx reader = dbConn.getResultReaderEx(query)) 
			{
				while(reader.Read()) 
				{
					// One empty string per column makes every SubItems index exist. Cells are then
					// addressed by each header's Index, so the order of the assignments below does
					// not matter.
					ListViewItem newItem = new ListViewItem(new string[this.lvPeriodeListView.Columns.Count]);
					// A period without a closing date shows an empty cell.
					newItem.SubItems[this.chDatumAbschl.Index].Text = (reader.GetFenvitoDate("dateAbschluss") == null) ? "" : reader.GetFenvitoDate("dateAbschluss").Date.ToShortDateString();
					// Locked periods show "ja" and unlocked ones show nothing.
					newItem.SubItems[this.chGesperrt.Index].Text = (reader.GetBoolean("bGesperrt")) ? "ja" : "";
					// Only the EndJahrAb column is filled here; VorlJahrAb stays empty.
					newItem.SubItems[this.chEndJahr.Index].Text = WindowsControlLibrary.Jahresabschluss.GetByID(reader.GetInt32("eJahresabschluss")).Bezeichnung;
					newItem.SubItems[this.chJahr.Index].Text = reader.GetString(Jahr);
					newItem.SubItems[this.chMonat.Index].Text = reader.GetString(Monat);
					newItem.SubItems[this.chStatus.Index].Text = WindowsControlLibrary.BPStatus.GetByID(reader.GetInt32("eStatus")).Bezeichnung;
					// GuVFormular takes the smallest and largest of these IDs among the selected
					// items as its print range.
					newItem.Tag = reader.GetInt32("PeriodeID");
					items.Add(newItem);
				}
			}
			this.lvPeriodeListView.Items.Clear();
			// The update block covers only the AddRange, so the list redraws once for the whole
			// batch.
			this.lvPeriodeListView.BeginUpdate();
			this.lvPeriodeListView.Items.AddRange((ListViewItem[])items.ToArray(typeof(ListViewItem)));
			this.lvPeriodeListView.EndUpdate();
        }

        private void LadenGeschäftsjahrListView(string search, string searchLocation)
        {
            if (dbConn == null)
            {
                return;
            }
            // The left join to user supplies the name of whoever closed the year.
            string query = "Select ue.*,gj.* from  geschaeftsjahr gj " +
                "  left join user ue on gj.AbschlussBearbeiterID = ue.UserID  where  1 = 1 and ";
            // Bezeichnung and Monat have no case here, so with either chosen the default branch
            // lists every year.
            switch (searchLocation)
            {
                case AlleFelder:
                    query += WindowsControlLibrary.SucheToolkit.GetSuchString(
                        new string[] { "gj.dateBeginn", "gj.dateEnde", "gj.dateAbschluss", "gj.JahrID" },
                        search);
                    break;
                case Datum:
                    query += WindowsControlLibrary.SucheToolkit.GetSuchString(
                        new string[] { "gj.dateBeginn", "gj.dateEnde", "gj.dateAbschluss" },
                        search);
                    break;
                case Periode:
                    query += WindowsControlLibrary.SucheToolkit.GetSuchString(
                        new string[] { "MONTH(gj.dateBeginn)", "MONTH(gj.dateEnde)", "MONTH(gj.dateAbschluss)" },
                        search);
                    break;
                case Jahr:
                    query += WindowsControlLibrary.SucheToolkit.GetSuchString(
                        new string[] { "YEAR(gj.dateBeginn)", "YEAR(gj.dateEnde)", "YEAR(gj.dateAbschluss)" },
                        search);
                    break;
                default:
                    // Appending "1 = 1" keeps the clause after AND valid and filters nothing.
                    query += "1 = 1";
                    break;
            }
            ArrayList items = new ArrayList(100);
            // Grouping by the beginning year yields one row per such year.
            using (WindowsControlLibrary.IDataReaderEx reader = dbConn.getResultReaderEx(query + "  group by YEAR(dateBeginn)"))
            {
                while (reader.Read())
                {
                    ListViewItem newItem = new ListViewItem(new string[this.lvGeschäftsjahrListView.Columns.Count]);
                    // The closing date is shown only when it is neither null nor
                    // DateTime.MinValue; otherwise the cell stays empty.
                    newItem.SubItems[this.chDatumAbschluss.Index].Text = (reader.GetFenvitoDate("dateAbschluss") != null && reader.GetDateTime("dateAbschluss") != DateTime.MinValue) ? reader.GetFenvitoDate("dateAbschluss").Date.ToShortDateString() : "";
                    newItem.SubItems[this.chJAbschluss.Index].Text = WindowsControlLibrary.Jahresabschluss.GetByID(reader.GetInt32("eJahresabschluss")).Bezeichnung;
                    newItem.SubItems[this.chBeginn.Index].Text = (reader.GetFenvitoDate("dateBeginn") != null) ? reader.GetFenvitoDate("dateBeginn").Date.ToShortDateString() : "";
                    newItem.SubItems[this.chEnde.Index].Text = (reader.GetFenvitoDate("dateEnde") != null) ? reader.GetFenvitoDate("dateEnde").Date.ToShortDateString() : "";
                    // The closer is shown as first name, then last name, taken from the joined
                    // user row.
                    newItem.SubItems[this.chBearbID.Index].Text = Fenvito.Globalization.Sprachtools.Translate("{0} {1}", reader.GetString("aVName"), reader.GetString("aName"));
                    newItem.SubItems[this.chNr.Index].Text = reader.GetString("JahrID");
                    // GuVFormular builds a GeschaeftsJahr from this ID when the fiscal-year tab is
                    // active.
                    newItem.Tag = reader.GetInt32("JahrID");
                    items.Add(newItem);
                }
            }
            this.lvGeschäftsjahrListView.Items.Clear();
            this.lvGeschäftsjahrListView.BeginUpdate();
            this.lvGeschäftsjahrListView.Items.AddRange((ListViewItem[])items.ToArray(typeof(ListViewItem)));
            this.lvGeschäftsjahrListView.EndUpdate();
        }

		/// <summary>
		/// Fills only the period list, with the same query and clause rules as
		/// LadenPeriodeListView. The difference is that the locked flag is shown as Boolean text,
		/// "True" or "False", instead of "ja" or empty.
		/// </summary>
		private void SucheBeginnen(string search, string searchLocation)
		{
			if (dbConn == null)
			{
				return;
			}
            string query = "Select bp.*, ue.*  " +
                "from BuchungsPeriode bp  " +
                "left join user ue on bp.EndeBearbeiterID = ue.UserID  " +
                "where  1=1 and ";
			switch(searchLocation)
			{
				case AlleFelder:
					query += WindowsControlLibrary.SucheToolkit.GetSuchString(
						new string[]{"bp.dateAbschluss", "bp.Nummer",  "bp.aBezeichnung", "bp.Monat", "bp.Jahr"}, 
						search);
					break;
				case Datum:
					query += WindowsControlLibrary.SucheToolkit.GetSuchString(
						new string[]{"bp.dateAbschluss"}, 
						search);
					break;
				case Periode:
					query += WindowsControlLibrary.SucheToolkit.GetSuchString(
						new string[]{"bp.Nummer"}, 
						search);
					break;
				case Monat:
					query += WindowsControlLibrary.SucheToolkit.GetSuchString(
						new string[]{"bp.Monat"}, 
						search);
					break;
				case Jahr:
					query += WindowsControlLibrary.SucheToolkit.GetSuchString(
						new string[]{"bp.Jahr"}, 
						search);
					break;
				case Bezeichnung:
					query += WindowsControlLibrary.SucheToolkit.GetSuchString(
                        new string[] { "bp.aBezeichnung" },
                        search);
					break;
			}
			ArrayList items = new ArrayList(100);
            using (WindowsControlLibrary.IDataReaderEx reader = dbConn.getResultReaderEx(query))
			{
				while(reader.Read()) 
				{
					ListViewItem newItem = new ListViewItem(new string[this.lvPeriodeListView.Columns.Count]);
					newItem.SubItems[this.chDatumAbschl.Index].Text = (reader.GetFenvitoDate("dateAbschluss") == null) ? "" : reader.GetFenvitoDate("dateAbschluss").Date.ToShortDateString();
					newItem.SubItems[this.chGesperrt.Index].Text = reader.GetBoolean("bGesperrt").ToString();
					newItem.SubItems[this.chEndJahr.Index].Text = WindowsControlLibrary.Jahresabschluss.GetByID(reader.GetInt32("eJahresabschluss")).Bezeichnung;
					newItem.SubItems[this.chJahr.Index].Text = reader.GetString(Jahr);
					newItem.SubItems[this.chMonat.Index].Text = reader.GetString(Monat);
					newItem.SubItems[this.chStatus.Index].Text = WindowsControlLibrary.BPStatus.GetByID(reader.GetInt32("eStatus")).Bezeichnung;
					newItem.Tag = reader.GetInt32("PeriodeID");
					items.Add(newItem);
				}
			}
			this.lvPeriodeListView.Items.Clear();
			this.lvPeriodeListView.BeginUpdate();
			this.lvPeriodeListView.Items.AddRange((ListViewItem[])items.ToArray(typeof(ListViewItem)));
			this.lvPeriodeListView.EndUpdate();
		}

		/// <summary>
		/// A change of the search field searches at once, without the typing delay.
		/// </summary>
		private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.SucheBeginnen();
		}

		/// <summary>
		/// The timer is started only when it is not already running, so a burst of typing searches
		/// 500 ms after its first keystroke rather than its last. For example, keys at 0 ms and 300
		/// ms lead to one search at 500 ms that sees both characters.
		/// </summary>
		private void tbSuchText_TextChanged(object sender, System.EventArgs e)
		{
			if(!this.suchVerzögerungsTimer.Enabled)
			{
				this.suchVerzögerungsTimer.Interval=500;
				this.suchVerzögerungsTimer.Start();
			}
		}

		private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
		{
			// Stopping before the search lets the next keystroke start a fresh delay.
			this.suchVerzögerungsTimer.Stop();
			this.SucheBeginnen();
		}

		private void lvPeriodeListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// With nothing selected, SelectedItems[0] throws. The empty catch then leaves
			// periodeID at its previous value.
			try
			{
				this.periodeID = (int)this.lvPeriodeListView.SelectedItems[0].Tag;
			}
			catch(Exception)
			{}
		}

	}
}
