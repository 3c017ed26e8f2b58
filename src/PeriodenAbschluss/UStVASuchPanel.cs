/*
 * Builds a search panel with four tabs: existing VAT advance returns, quarters, fiscal years and
 * booking periods. The user types search text, picks a search field and may tick a checkbox to
 * filter. SucheBeginnen then reads the stored filing kind and IsNew flag. It removes the tabs that
 * do not apply and runs one loader. Each loader builds SQL from the search text with
 * SucheToolkit.GetSuchString, reads the rows through the inherited dbConn and refills its list
 * view. UStVoranmeldung and IsNew have to be set before the first search, because the tab removals
 * are never reversed.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using WindowsControlLibrary;

namespace PeriodenAbschluss
{
	/// <summary>
	/// A search panel that lists existing VAT advance returns, open booking months or open
	/// quarters, depending on the filing rhythm and on IsNew.
	/// </summary>
	public class UStVASuchPanel : WindowsControlLibrary.SuchPanel
	{
		/// <summary>
		/// The four constants serve both as combo box entries and as switch case labels. Jahr and
		/// Periode are also used as SQL column names and as reader field names, as in
		/// dr.GetString(Jahr). Changing their text would therefore break the queries and the reads
		/// as well as the search.
		/// </summary>
		private const string AlleFelder = "Alle Felder";
		private const string Periode   = "Periode";
		private const string Jahr	= "Jahr";
		private const string Datum = "DatumAbschl";
		private int displayMax = 5000;
		/// <summary>
		/// These two fields can only be written through the write-only properties below. Every
		/// search reads them, including searches started from the combo box. With isNew left at
		/// false, the panel always lists existing returns.
		/// </summary>
		private UStVoranmeldungArt uStVoranmeldung;
		private bool isNew;
		private System.Windows.Forms.Panel panel1;
		public System.Windows.Forms.GroupBox groupBox1;
		public WindowsControlLibrary.FenvitoTextBox tbSuchText;
		private WindowsControlLibrary.FenvitoLabel label1;
		private WindowsControlLibrary.FenvitoComboBox cobSuchFelder;
		private System.ComponentModel.IContainer components;
		public WindowsControlLibrary.FenvitoTabControl tabControl1;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox gbPeriode;
		private System.Windows.Forms.ColumnHeader chJahr;
		public System.Windows.Forms.TabPage tabUStVa;
		private System.Windows.Forms.ColumnHeader chUStVAID;
		private System.Windows.Forms.ColumnHeader chWiderruf;
		private System.Windows.Forms.ColumnHeader chPeriode;
		private System.Windows.Forms.ColumnHeader chZeitraum;
		private System.Windows.Forms.ColumnHeader chBerichtigt;
		private System.Windows.Forms.ColumnHeader chZahllast;
		private System.Windows.Forms.ColumnHeader chVerrechnung;
		private WindowsControlLibrary.FenvitoListView lvUStVAListView;
		public System.Windows.Forms.TabPage tabPeriode;
		public System.Windows.Forms.TabPage tabJahr;
		private System.Windows.Forms.GroupBox gbBuchungsperioden;
		private WindowsControlLibrary.FenvitoListView lvPeriodeListView;
		private System.Windows.Forms.GroupBox groupBox2;
		private WindowsControlLibrary.FenvitoListView lvGeschäftsjahrListView;
		private System.Windows.Forms.ColumnHeader chNr;
		private System.Windows.Forms.ColumnHeader chBeginn;
		private System.Windows.Forms.ColumnHeader chEnde;
		private System.Windows.Forms.ColumnHeader chBearbID;
		public System.Windows.Forms.TabPage tabQuartal;
		private System.Windows.Forms.GroupBox groupBox4;
		private WindowsControlLibrary.FenvitoListView lvQuartalListView;
		private System.Windows.Forms.ColumnHeader chNummer;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chMonat;
		private System.Windows.Forms.ColumnHeader chJahrPeriode;
		private System.Windows.Forms.ColumnHeader chStatus;
		private System.Windows.Forms.ColumnHeader chGesperrt;
		private System.Windows.Forms.ColumnHeader chDatumAbsch;
		private System.Windows.Forms.ColumnHeader chJahresabschluss;
		private System.Windows.Forms.ColumnHeader chDatumAbschluss;
		private System.Windows.Forms.ColumnHeader chJAbschluss;
		private System.Windows.Forms.ColumnHeader chQuartal;
		private System.Windows.Forms.ColumnHeader chJahrQ;
		private System.Windows.Forms.ColumnHeader chDateBeginnQ;
		private System.Windows.Forms.ColumnHeader chDateEndeQ;
		private System.Windows.Forms.ColumnHeader chDateAbgeschl;
		private System.Windows.Forms.ColumnHeader chJahresabschl;
		private System.Windows.Forms.ColumnHeader chBearbeiter;
		private WindowsControlLibrary.FenvitoCheckBox cbOffene;
		private System.Windows.Forms.ColumnHeader chDatumGesendet;
		private System.Windows.Forms.ColumnHeader chDatumAbschl;

		public UStVASuchPanel()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			
			// These entries must stay equal to the constants used in the switch statements of the
			// loader methods.
			cobSuchFelder.Items.Clear();
			
			cobSuchFelder.Items.Add(AlleFelder);
			cobSuchFelder.Items.Add(Periode);
			cobSuchFelder.Items.Add(Jahr);
			cobSuchFelder.Items.Add(Datum);
			
			// Sets the starting search field to all fields. The text must equal one of the items
			// just added, because the box only offers its list entries.
			cobSuchFelder.Text = AlleFelder;

			// There must be one type per column, in the order of the Columns.AddRange call below.
			// This list has ten types for ten columns. The types have to change whenever a column
			// is added or moved.
			lvUStVAListView.SetColumnTypes(
				FenvitoColumnTypes.Integer, FenvitoColumnTypes.Integer, FenvitoColumnTypes.Integer,
				FenvitoColumnTypes.String, FenvitoColumnTypes.Money, FenvitoColumnTypes.String,
				FenvitoColumnTypes.String, FenvitoColumnTypes.String,FenvitoColumnTypes.Date,FenvitoColumnTypes.Date);
			
			// Eight types for the eight period columns, from Nummer through DatumAbsch, in Columns
			// order.
			lvPeriodeListView.SetColumnTypes(
				FenvitoColumnTypes.Integer, FenvitoColumnTypes.String, FenvitoColumnTypes.Integer,
				FenvitoColumnTypes.Integer, FenvitoColumnTypes.String, FenvitoColumnTypes.String,
				FenvitoColumnTypes.String, FenvitoColumnTypes.Date);

			// Seven types for the seven quarter columns, from Quartal through Bearbeiter.
			lvQuartalListView.SetColumnTypes(
				FenvitoColumnTypes.Integer, FenvitoColumnTypes.Integer, FenvitoColumnTypes.Date,
				FenvitoColumnTypes.Date, FenvitoColumnTypes.String, FenvitoColumnTypes.Date,
				FenvitoColumnTypes.String);

			// Six types for the six fiscal year columns, from Nr through BearbID.
			lvGeschäftsjahrListView.SetColumnTypes(
				FenvitoColumnTypes.Integer, FenvitoColumnTypes.Date, FenvitoColumnTypes.Date,
				FenvitoColumnTypes.String, FenvitoColumnTypes.Date, FenvitoColumnTypes.String);
			
			// Changing Checked from its default fires cbOffene_CheckedChanged and so
			// OnBenutzereingabe while the panel is being constructed.
			cbOffene.Checked = true;
			
		}
		
		public int DisplayMax
		{
			get
			{
				return displayMax;
			}
			set
			{
				displayMax = value;
			}
		}
		/// <summary>
		/// These getters return the list views themselves. Callers can then read the selection and
		/// each item's Tag directly. What the Tag holds differs per list; the loaders set it.
		/// </summary>
		public FenvitoListView UStVAListView
		{
			get
			{
				return lvUStVAListView;
			}
		}

		public FenvitoListView PeriodeListView
		{
			get
			{
				return lvPeriodeListView;
			}
		}

		public FenvitoListView GeschäftsjahrListView
		{
			get
			{
				return lvGeschäftsjahrListView;
			}
		}

		public FenvitoListView QuartalListView
		{
			get
			{
				return lvQuartalListView;
			}
		}

		public UStVoranmeldungArt UStVoranmeldung
		{
			set
			{
				uStVoranmeldung = value;
			}
		}

		/// <summary>
		/// When set to true together with a monthly or quarterly kind, the next search removes
		/// every other tab. Only the period list or the quarter list then remains.
		/// </summary>
		public bool IsNew
		{
			set
			{
				isNew = value;
			}
		}

		public override void SuchfeldFokussieren()
		{
			tbSuchText.Focus();
		}

		/// <summary>
		/// Moves the focus to the list of returns and selects its first row, but only when the list
		/// has rows.
		/// </summary>
		public override void Listenwechsel()
		{
			// Focus and Select run whenever gbPeriode itself is not focused. Only the selection of
			// row 0 depends on Count > 0, which avoids indexing an empty list.
			if (!gbPeriode.Focused)
			{
				lvUStVAListView.Focus();
				lvUStVAListView.Select();
				if (lvUStVAListView.Items.Count > 0)
				{
					lvUStVAListView.Items[0].Selected = true;
				}
			}
		}

		public override FenvitoListView ActiveListView
		{
			get
			{
				// Returns the returns list only while focus lies somewhere inside gbPeriode. Focus
				// in the quarter, year or period list gives null.
				if (gbPeriode.ContainsFocus)
				{
					return lvUStVAListView;
				}
				else
				{
					return null;
				}
			}
		}
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components holds designer-created components that are not child controls. It is null
			// when the designer created none.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.tabControl1 = new WindowsControlLibrary.FenvitoTabControl();
			this.tabUStVa = new System.Windows.Forms.TabPage();
			this.gbPeriode = new System.Windows.Forms.GroupBox();
			this.lvUStVAListView = new WindowsControlLibrary.FenvitoListView();
			this.chUStVAID = new System.Windows.Forms.ColumnHeader();
			this.chPeriode = new System.Windows.Forms.ColumnHeader();
			this.chJahr = new System.Windows.Forms.ColumnHeader();
			this.chZeitraum = new System.Windows.Forms.ColumnHeader();
			this.chZahllast = new System.Windows.Forms.ColumnHeader();
			this.chVerrechnung = new System.Windows.Forms.ColumnHeader();
			this.chWiderruf = new System.Windows.Forms.ColumnHeader();
			this.chBerichtigt = new System.Windows.Forms.ColumnHeader();
			this.chDatumAbschl = new System.Windows.Forms.ColumnHeader();
			this.chDatumGesendet = new System.Windows.Forms.ColumnHeader();
			this.tabQuartal = new System.Windows.Forms.TabPage();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.lvQuartalListView = new WindowsControlLibrary.FenvitoListView();
			this.chQuartal = new System.Windows.Forms.ColumnHeader();
			this.chJahrQ = new System.Windows.Forms.ColumnHeader();
			this.chDateBeginnQ = new System.Windows.Forms.ColumnHeader();
			this.chDateEndeQ = new System.Windows.Forms.ColumnHeader();
			this.chJahresabschl = new System.Windows.Forms.ColumnHeader();
			this.chDateAbgeschl = new System.Windows.Forms.ColumnHeader();
			this.chBearbeiter = new System.Windows.Forms.ColumnHeader();
			this.tabJahr = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.lvGeschäftsjahrListView = new WindowsControlLibrary.FenvitoListView();
			this.chNr = new System.Windows.Forms.ColumnHeader();
			this.chBeginn = new System.Windows.Forms.ColumnHeader();
			this.chEnde = new System.Windows.Forms.ColumnHeader();
			this.chJAbschluss = new System.Windows.Forms.ColumnHeader();
			this.chDatumAbschluss = new System.Windows.Forms.ColumnHeader();
			this.chBearbID = new System.Windows.Forms.ColumnHeader();
			this.tabPeriode = new System.Windows.Forms.TabPage();
			this.gbBuchungsperioden = new System.Windows.Forms.GroupBox();
			this.lvPeriodeListView = new WindowsControlLibrary.FenvitoListView();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chMonat = new System.Windows.Forms.ColumnHeader();
			this.chJahrPeriode = new System.Windows.Forms.ColumnHeader();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.chGesperrt = new System.Windows.Forms.ColumnHeader();
			this.chJahresabschluss = new System.Windows.Forms.ColumnHeader();
			this.chDatumAbsch = new System.Windows.Forms.ColumnHeader();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cbOffene = new WindowsControlLibrary.FenvitoCheckBox();
			this.tbSuchText = new WindowsControlLibrary.FenvitoTextBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.cobSuchFelder = new WindowsControlLibrary.FenvitoComboBox();
			this.panel1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabUStVa.SuspendLayout();
			this.gbPeriode.SuspendLayout();
			this.tabQuartal.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.tabJahr.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tabPeriode.SuspendLayout();
			this.gbBuchungsperioden.SuspendLayout();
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
			this.groupBox3.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.groupBox3.Controls.Add(this.tabControl1);
			this.groupBox3.Location = new System.Drawing.Point(0, 88);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(432, 456);
			this.groupBox3.TabIndex = 1;
			this.groupBox3.TabStop = false;
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabUStVa);
			this.tabControl1.Controls.Add(this.tabQuartal);
			this.tabControl1.Controls.Add(this.tabJahr);
			this.tabControl1.Controls.Add(this.tabPeriode);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.ItemSize = new System.Drawing.Size(86, 18);
			this.tabControl1.Location = new System.Drawing.Point(3, 17);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(426, 436);
			this.tabControl1.TabIndex = 15;
			// 
			// tabUStVa
			// 
			this.tabUStVa.Controls.Add(this.gbPeriode);
			this.tabUStVa.Location = new System.Drawing.Point(4, 22);
			this.tabUStVa.Name = "tabUStVa";
			this.tabUStVa.Size = new System.Drawing.Size(418, 410);
			this.tabUStVa.TabIndex = 1;
			this.tabUStVa.Text = "Umsatzsteuer - Voranmeldung";
			// 
			// gbPeriode
			// 
			this.gbPeriode.Controls.Add(this.lvUStVAListView);
			this.gbPeriode.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbPeriode.Location = new System.Drawing.Point(0, 0);
			this.gbPeriode.Name = "gbPeriode";
			this.gbPeriode.Size = new System.Drawing.Size(418, 410);
			this.gbPeriode.TabIndex = 2;
			this.gbPeriode.TabStop = false;
			// 
			// lvUStVAListView
			// 
			this.lvUStVAListView.AllowColumnReorder = true;
			this.lvUStVAListView.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lvUStVAListView.BackColor = System.Drawing.SystemColors.Window;
			this.lvUStVAListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							   this.chUStVAID,
																							   this.chPeriode,
																							   this.chJahr,
																							   this.chZeitraum,
																							   this.chZahllast,
																							   this.chVerrechnung,
																							   this.chWiderruf,
																							   this.chBerichtigt,
																							   this.chDatumAbschl,
																							   this.chDatumGesendet});
			this.lvUStVAListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvUStVAListView.FullRowSelect = true;
			this.lvUStVAListView.GridLines = true;
			this.lvUStVAListView.HideSelection = false;
			this.lvUStVAListView.Location = new System.Drawing.Point(3, 19);
			this.lvUStVAListView.Name = "lvUStVAListView";
			this.lvUStVAListView.Protected = false;
			this.lvUStVAListView.Size = new System.Drawing.Size(412, 388);
			this.lvUStVAListView.TabIndex = 0;
			this.lvUStVAListView.View = System.Windows.Forms.View.Details;
			// 
			// chUStVAID
			// 
			this.chUStVAID.Text = "Nr.";
			this.chUStVAID.Width = 30;
			// 
			// chPeriode
			// 
			this.chPeriode.Text = "Periode";
			this.chPeriode.Width = 55;
			// 
			// chJahr
			// 
			this.chJahr.Text = "Jahr";
			this.chJahr.Width = 55;
			// 
			// chZeitraum
			// 
			this.chZeitraum.Text = "Zeitraum";
			this.chZeitraum.Width = 70;
			// 
			// chZahllast
			// 
			this.chZahllast.Text = "Zahllast";
			this.chZahllast.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chZahllast.Width = 70;
			// 
			// chVerrechnung
			// 
			this.chVerrechnung.Text = "Verrechnung";
			this.chVerrechnung.Width = 85;
			// 
			// chWiderruf
			// 
			this.chWiderruf.Text = "Widerruf";
			this.chWiderruf.Width = 80;
			// 
			// chBerichtigt
			// 
			this.chBerichtigt.Text = "Berichtigt";
			this.chBerichtigt.Width = 70;
			// 
			// chDatumAbschl
			// 
			this.chDatumAbschl.Text = "Erstellt am";
			this.chDatumAbschl.Width = 75;
			// 
			// chDatumGesendet
			// 
			this.chDatumGesendet.Text = "Gesendet am";
			// 
			// tabQuartal
			// 
			this.tabQuartal.Controls.Add(this.groupBox4);
			this.tabQuartal.Location = new System.Drawing.Point(4, 22);
			this.tabQuartal.Name = "tabQuartal";
			this.tabQuartal.Size = new System.Drawing.Size(418, 410);
			this.tabQuartal.TabIndex = 4;
			this.tabQuartal.Text = "Quartal";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.lvQuartalListView);
			this.groupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox4.Location = new System.Drawing.Point(0, 0);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(418, 410);
			this.groupBox4.TabIndex = 6;
			this.groupBox4.TabStop = false;
			// 
			// lvQuartalListView
			// 
			this.lvQuartalListView.AllowColumnReorder = true;
			this.lvQuartalListView.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lvQuartalListView.BackColor = System.Drawing.SystemColors.Window;
			this.lvQuartalListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								this.chQuartal,
																								this.chJahrQ,
																								this.chDateBeginnQ,
																								this.chDateEndeQ,
																								this.chJahresabschl,
																								this.chDateAbgeschl,
																								this.chBearbeiter});
			this.lvQuartalListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvQuartalListView.FullRowSelect = true;
			this.lvQuartalListView.GridLines = true;
			this.lvQuartalListView.HideSelection = false;
			this.lvQuartalListView.Location = new System.Drawing.Point(3, 19);
			this.lvQuartalListView.Name = "lvQuartalListView";
			this.lvQuartalListView.Protected = false;
			this.lvQuartalListView.Size = new System.Drawing.Size(412, 389);
			this.lvQuartalListView.TabIndex = 0;
			this.lvQuartalListView.View = System.Windows.Forms.View.Details;
			// 
			// chQuartal
			// 
			this.chQuartal.Text = "Quartal";
			// 
			// chJahrQ
			// 
			this.chJahrQ.Text = "Jahr";
			// 
			// chDateBeginnQ
			// 
			this.chDateBeginnQ.Text = "Beginn";
			// 
			// chDateEndeQ
			// 
			this.chDateEndeQ.Text = "Ende";
			// 
			// chJahresabschl
			// 
			this.chJahresabschl.Text = "Jahresabschluss";
			// 
			// chDateAbgeschl
			// 
			this.chDateAbgeschl.Text = "abgeschl. am";
			// 
			// chBearbeiter
			// 
			this.chBearbeiter.Text = "abgeschl. von";
			// 
			// tabJahr
			// 
			this.tabJahr.Controls.Add(this.groupBox2);
			this.tabJahr.Location = new System.Drawing.Point(4, 22);
			this.tabJahr.Name = "tabJahr";
			this.tabJahr.Size = new System.Drawing.Size(418, 410);
			this.tabJahr.TabIndex = 3;
			this.tabJahr.Text = "Geschäftsjahr";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.lvGeschäftsjahrListView);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox2.Location = new System.Drawing.Point(0, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(418, 410);
			this.groupBox2.TabIndex = 5;
			this.groupBox2.TabStop = false;
			// 
			// lvGeschäftsjahrListView
			// 
			this.lvGeschäftsjahrListView.AllowColumnReorder = true;
			this.lvGeschäftsjahrListView.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lvGeschäftsjahrListView.BackColor = System.Drawing.SystemColors.Window;
			this.lvGeschäftsjahrListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																									  this.chNr,
																									  this.chBeginn,
																									  this.chEnde,
																									  this.chJAbschluss,
																									  this.chDatumAbschluss,
																									  this.chBearbID});
			this.lvGeschäftsjahrListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvGeschäftsjahrListView.FullRowSelect = true;
			this.lvGeschäftsjahrListView.GridLines = true;
			this.lvGeschäftsjahrListView.HideSelection = false;
			this.lvGeschäftsjahrListView.Location = new System.Drawing.Point(3, 19);
			this.lvGeschäftsjahrListView.Name = "lvGeschäftsjahrListView";
			this.lvGeschäftsjahrListView.Protected = false;
			this.lvGeschäftsjahrListView.Size = new System.Drawing.Size(412, 388);
			this.lvGeschäftsjahrListView.TabIndex = 0;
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
			// tabPeriode
			// 
			this.tabPeriode.Controls.Add(this.gbBuchungsperioden);
			this.tabPeriode.Location = new System.Drawing.Point(4, 22);
			this.tabPeriode.Name = "tabPeriode";
			this.tabPeriode.Size = new System.Drawing.Size(418, 410);
			this.tabPeriode.TabIndex = 2;
			this.tabPeriode.Text = "Buchungsperiode";
			// 
			// gbBuchungsperioden
			// 
			this.gbBuchungsperioden.Controls.Add(this.lvPeriodeListView);
			this.gbBuchungsperioden.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbBuchungsperioden.Location = new System.Drawing.Point(0, 0);
			this.gbBuchungsperioden.Name = "gbBuchungsperioden";
			this.gbBuchungsperioden.Size = new System.Drawing.Size(418, 410);
			this.gbBuchungsperioden.TabIndex = 1;
			this.gbBuchungsperioden.TabStop = false;
			// 
			// lvPeriodeListView
			// 
			this.lvPeriodeListView.AllowColumnReorder = true;
			this.lvPeriodeListView.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lvPeriodeListView.BackColor = System.Drawing.SystemColors.Window;
			this.lvPeriodeListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								 this.chNummer,
																								 this.chBezeichnung,
																								 this.chMonat,
																								 this.chJahrPeriode,
																								 this.chStatus,
																								 this.chGesperrt,
																								 this.chJahresabschluss,
																								 this.chDatumAbsch});
			this.lvPeriodeListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvPeriodeListView.FullRowSelect = true;
			this.lvPeriodeListView.GridLines = true;
			this.lvPeriodeListView.HideSelection = false;
			this.lvPeriodeListView.Location = new System.Drawing.Point(3, 19);
			this.lvPeriodeListView.Name = "lvPeriodeListView";
			this.lvPeriodeListView.Protected = false;
			this.lvPeriodeListView.Size = new System.Drawing.Size(412, 388);
			this.lvPeriodeListView.TabIndex = 1;
			this.lvPeriodeListView.View = System.Windows.Forms.View.Details;
			// 
			// chNummer
			// 
			this.chNummer.Text = "Nr.";
			this.chNummer.Width = 30;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 84;
			// 
			// chMonat
			// 
			this.chMonat.Text = "Monat";
			this.chMonat.Width = 45;
			// 
			// chJahrPeriode
			// 
			this.chJahrPeriode.Text = "Jahr";
			// 
			// chStatus
			// 
			this.chStatus.Text = "Status";
			// 
			// chGesperrt
			// 
			this.chGesperrt.Text = "Gesperrt";
			// 
			// chJahresabschluss
			// 
			this.chJahresabschluss.Text = "Jahresabschuss";
			// 
			// chDatumAbsch
			// 
			this.chDatumAbsch.Text = "Abgeschl. am";
			this.chDatumAbsch.Width = 70;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.groupBox1.Controls.Add(this.cbOffene);
			this.groupBox1.Controls.Add(this.tbSuchText);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.cobSuchFelder);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(432, 88);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Suche";
			// 
			// cbOffene
			// 
			this.cbOffene.Location = new System.Drawing.Point(104, 56);
			this.cbOffene.Name = "cbOffene";
			this.cbOffene.Size = new System.Drawing.Size(280, 24);
			this.cbOffene.TabIndex = 18;
			this.cbOffene.Text = "offene Buchungsperioden";
			this.cbOffene.CheckedChanged += new System.EventHandler(this.cbOffene_CheckedChanged);
			// 
			// tbSuchText
			// 
			this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchText.Location = new System.Drawing.Point(104, 24);
			this.tbSuchText.Name = "tbSuchText";
			this.tbSuchText.Size = new System.Drawing.Size(168, 21);
			this.tbSuchText.TabIndex = 0;
			this.tbSuchText.Text = "";
			this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 24);
			this.label1.TabIndex = 17;
			this.label1.Text = "Suchbegriffe";
			// 
			// cobSuchFelder
			// 
			this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchFelder.Location = new System.Drawing.Point(280, 24);
			this.cobSuchFelder.Name = "cobSuchFelder";
			this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
			this.cobSuchFelder.TabIndex = 1;
			this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
			// 
			// UStVASuchPanel
			// 
			this.Controls.Add(this.panel1);
			this.Name = "UStVASuchPanel";
			this.Size = new System.Drawing.Size(432, 544);
			this.panel1.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tabUStVa.ResumeLayout(false);
			this.gbPeriode.ResumeLayout(false);
			this.tabQuartal.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.tabJahr.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.tabPeriode.ResumeLayout(false);
			this.gbBuchungsperioden.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The argument only decides which kind of return the else branch loads. Both callers in
		/// this class pass the stored uStVoranmeldung. Nothing here adds removed tab pages back, so
		/// flags changed later cannot restore them.
		/// </summary>
		public void SucheBeginnen(UStVoranmeldungArt UStVAArt)
		{
			// Without a database connection nothing is queried and the lists keep their current
			// contents.
			if(dbConn == null)
				return;

			// The branch is chosen by the stored uStVoranmeldung and isNew, not by the UStVAArt
			// argument. For a new return, only the tab matching the filing rhythm remains visible.
			if (this.isNew && uStVoranmeldung == UStVoranmeldungArt.Monatliche)
			{
				this.tabControl1.TabPages.Remove(tabJahr);
				this.tabControl1.TabPages.Remove(tabQuartal);
				this.tabControl1.TabPages.Remove(tabUStVa);
				this.cbOffene.Visible = true;
				// Monthly filing for a new return lists the booking periods that still lack a
				// reported monthly return.
				this.LadenPeriodeListView(this.tbSuchText.Text, this.cobSuchFelder.Text);
			}
			else if(this.isNew && uStVoranmeldung == UStVoranmeldungArt.Vierteljährliche)
			{
				this.tabControl1.TabPages.Remove(tabPeriode);
				this.tabControl1.TabPages.Remove(tabJahr);
				this.tabControl1.TabPages.Remove(tabUStVa);
				this.cbOffene.Visible = true;

				// Quarterly filing for a new return lists the quarters that still lack a reported
				// quarterly return.
				this.LadenQuartalListView(this.tbSuchText.Text,this.cobSuchFelder.Text);

			}
			else
			{
				this.tabControl1.TabPages.Remove(tabJahr);
				this.tabControl1.TabPages.Remove(tabPeriode);
				this.tabControl1.TabPages.Remove(tabQuartal);
				// The "open periods" filter only applies to the period and quarter lists. It is
				// hidden for the list of existing returns.
				this.cbOffene.Visible = false;
				// This branch also covers a new return with any kind other than monthly or
				// quarterly, such as yearly. Such a return is searched among the existing returns.
				this.LadenUStVAListView(this.tbSuchText.Text, this.cobSuchFelder.Text,UStVAArt);
			}
		}

		private void LadenUStVAListView(string search, string searchLocation, UStVoranmeldungArt UStVAArt)
		{
			if(dbConn == null)
				return;

			// Every value is later read by field name, so the order of this select list does not
			// have to match the column order.
			string sql = "select UStVAID, Periode, Jahr, eTyp, fpUSTZahllast, bVerrechngErstattgsbetrag, bWiderrufEinzugerm, bBerichtigt, dateDatum, dateGesendet";
			// The variable starts with the FROM clause and then collects the WHERE conditions. It
			// is joined to the select list only at the reader call.
			string where = " from UStVA ";

			// Yearly returns are listed only when the yearly kind is requested. Every other kind
			// lists all non-yearly returns.
			if (UStVAArt != UStVoranmeldungArt.Jährliche) //Hier sollen keine Jahres-UStVA angezeigt werden
			{
				where += " where eTyp <> " + (int)UStVoranmeldungArt.Jährliche;
			}
			else
			{
				where += " where eTyp = " + (int)UStVoranmeldungArt.Jährliche;
			}

			where += " and ";
			// The combo box is a DropDownList filled only with the four constants. The cases must
			// use the same constants, or the search text is ignored.
			switch (searchLocation)
			{
				// The Periode and Jahr constants are used here directly as column names of UStVA.
				case AlleFelder	: where += SucheToolkit.GetSuchString(new string[] {"dateDatum",Periode,Jahr,"dateGesendet"}, search); break;
				// Datum searches both the creation date and the send date of a return.
				case Datum		: where += SucheToolkit.GetSuchString(new string[] {"dateDatum", "dateGesendet"}, search); break;
				case Periode	: where += SucheToolkit.GetSuchString(new string[] {Periode}, search); break;
				case Jahr		: where += SucheToolkit.GetSuchString(new string[] {Jahr}, search); break;
			}

			// 100 is only an initial capacity, and the list grows as rows are read.
			ArrayList zeilen = new ArrayList(100);
			// The reader is disposed after the loop, before the list view is touched.
			using(IDataReaderEx dr = dbConn.getResultReaderEx(sql+where)) 
			{
				while (dr.Read()) 
				{
					// The item is created with one empty subitem per column. This lets each value
					// be written by its column's Index, whatever the order of the reads.
					ListViewItem item = new ListViewItem(new string[lvUStVAListView.Columns.Count]);
					// Each subitem index comes from its header's Index, which follows the Columns
					// collection. The on-screen order, which AllowColumnReorder lets the user
					// change, plays no part, so reordered columns still get the right values.
					item.SubItems[chUStVAID.Index].Text = dr.GetInt32("UStVAID").ToString();
					item.SubItems[chBerichtigt.Index].Text = dr.GetBoolean("bBerichtigt") ? "ja" : ""; 
					// eTyp is turned into its display text through UStVoranmeldungArt.GetByID.
					item.SubItems[chZeitraum.Index].Text = UStVoranmeldungArt.GetByID(dr.GetInt32("eTyp")).Bezeichnung;
					item.SubItems[chDatumAbschl.Index].Text = dr.GetFenvitoDate("dateDatum") != null ? (dr.GetFenvitoDate("dateDatum").Date).ToShortDateString() : "";
					item.SubItems[chJahr.Index].Text = dr.GetString(Jahr);
					item.SubItems[chWiderruf.Index].Text = dr.GetBoolean("bWiderrufEinzugerm") ? "ja" : "";
					item.SubItems[chVerrechnung.Index].Text = dr.GetBoolean("bVerrechngErstattgsbetrag") ? "ja" : "";
					item.SubItems[chPeriode.Index].Text = dr.GetString(Periode);					
					// n2 gives two decimals with group separators in the current culture. For
					// example, 1234.5 becomes 1.234,50 under German settings.
					item.SubItems[chZahllast.Index].Text = dr.GetDecimal("fpUSTZahllast").ToString("n2");										
					// A send date equal to DateTime(1,1,1) counts as not sent and is shown empty,
					// just like a null date.
					item.SubItems[chDatumGesendet.Index].Text = dr.GetFenvitoDate("dateGesendet")!=null && dr.GetFenvitoDate("dateGesendet").Date != new DateTime(1,1,1) ? (dr.GetFenvitoDate("dateGesendet").Date).ToShortDateString() : "";
					// The Tag holds the UStVAID as an int, so callers can identify the return
					// without parsing the text.
					item.Tag = dr.GetInt32("UStVAID");
					zeilen.Add(item);
				}
			}

			// The list is cleared before new rows are added, so a repeated search replaces the
			// rows instead of appending.
			lvUStVAListView.Items.Clear();
			// BeginUpdate and EndUpdate suppress redrawing while the whole row array is added in
			// one call.
			lvUStVAListView.BeginUpdate();
			lvUStVAListView.Items.AddRange((ListViewItem[])zeilen.ToArray(typeof(ListViewItem)));
			lvUStVAListView.EndUpdate();

			// Sorts the refilled list by column 0, the return number.
			lvUStVAListView.SortBy(0, false);
		}

		private void LadenPeriodeListView(string search, string searchLocation)
		{
			if(dbConn == null)
				return;

			// Each booking period is left-joined to the UStVA rows with eTyp 1 for the same year
			// and month. The fixed 1=1 lets the optional lock filter and the search condition each
			// follow a trailing and.
			string where = "Select bp.*, va.*  from BuchungsPeriode bp  left join UStVA va on bp.Jahr = va.Jahr and bp.Monat = va.Periode and eTyp = 1 where  1=1 and " ;
			
			// When checked, locked booking periods are left out.
			if (cbOffene.Checked)
			{
				where += "bp.bgesperrt = 0 and";
			}

			// Here Periode searches the period number bp.Nummer, not the month.
			switch (searchLocation)
			{
				case AlleFelder	: where += SucheToolkit.GetSuchString(new string[] {"bp.dateAbschluss","bp.Nummer","bp.aBezeichnung","bp.Monat","bp.Jahr"}, search); break;
				case Datum		: where += SucheToolkit.GetSuchString(new string[] {"bp.dateAbschluss"}, search); break;
				case Periode	: where += SucheToolkit.GetSuchString(new string[] {"bp.Nummer"}, search); break;
				case Jahr		: where += SucheToolkit.GetSuchString(new string[] {"bp.Jahr"}, search); break;
			}

			ArrayList zeilen = null;
			
			using(IDataReaderEx dr = dbConn.getResultReaderEx(where)) 
			{
				// The capacity is taken from the reader's row count. Rows that are skipped leave
				// the list shorter than that.
				zeilen = new ArrayList(dr.Rows);
				while (dr.Read()) 
				{
					// This runs one extra count query per period row. It skips any month of that
					// year that already has a reported return with eTyp 0, so only unreported
					// months are listed.
					if (int.Parse(dbConn.gettext("SELECT count(*) FROM ustva WHERE Jahr = " + dr.GetString(Jahr) + " AND Periode = " + dr.GetString("Monat") + " AND eTyp = 0 AND bGemeldet = 1")) == 0)	
					{
						// The item again has one empty slot per column, and the fields are written
						// by header Index.
						ListViewItem item = new ListViewItem(new string[lvPeriodeListView.Columns.Count]);
						item.SubItems[chDatumAbsch.Index].Text = dr.GetFenvitoDate("dateAbschluss")!=null ? (dr.GetFenvitoDate("dateAbschluss").Date).ToShortDateString() : "";
						item.SubItems[chGesperrt.Index].Text = dr.GetBoolean("bGesperrt") ? "ja" : "";
						item.SubItems[chJahresabschluss.Index].Text = Jahresabschluss.GetByID(dr.GetInt32("eJahresabschluss")).Bezeichnung;
						item.SubItems[chBezeichnung.Index].Text = dr.GetString("aBezeichnung");
						item.SubItems[chJahrPeriode.Index].Text = dr.GetString(Jahr);
						item.SubItems[chMonat.Index].Text = dr.GetString("Monat");
						item.SubItems[chStatus.Index].Text = BPStatus.GetByID(dr.GetInt32("eStatus")).Bezeichnung;
						item.SubItems[chNummer.Index].Text = dr.GetString("Nummer");
						// The Tag holds the PeriodeID of the booking period.
						item.Tag = dr.GetInt32("PeriodeID");
						zeilen.Add(item);
					}
				}}

			// The old rows are cleared inside the update block, so the list is not redrawn empty
			// in between.
			lvPeriodeListView.BeginUpdate();
			lvPeriodeListView.Items.Clear();
			if (zeilen!=null)
				lvPeriodeListView.Items.AddRange((ListViewItem[])zeilen.ToArray(typeof(ListViewItem)));
			lvPeriodeListView.EndUpdate();


			
		}

		private void LadenQuartalListView(string search, string searchLocation)
		{
			if(dbConn == null)
				return;

			// Booking periods come from a derived table sorted by closing date descending. They
			// are joined to their fiscal year and to the user who closed that year. The condition
			// that follows is completed by the optional open-year filter and the search condition.
			string sqlwhere =
				"SELECT bp.*, ue.*, gj.* FROM (SELECT * FROM buchungsperiode ORDER BY dateAbschluss DESC) bp " +
					"LEFT JOIN geschaeftsjahr gj ON bp.JahrID = gj.JahrID " +
					"LEFT JOIN user ue ON gj.AbschlussBearbeiterID = ue.UserID " +
				"WHERE ";

			// When checked, only quarters of fiscal years without a year-end closing
			// (Jahresabschluss.Kein) are listed.
			if(cbOffene.Checked)
				sqlwhere += "gj.eJahresabschluss = " + Jahresabschluss.Kein.ID + " AND ";

			switch (searchLocation)
			{
				// Under all fields the year is matched against gj.JahrID. Under Jahr it is matched
				// against bp.Jahr instead.
				case AlleFelder	: sqlwhere += SucheToolkit.GetSuchString(new string[] {"gj.dateBeginn","gj.dateEnde","gj.dateAbschluss","bp.Quartal","gj.JahrID"}, search); break;
				case Datum		: sqlwhere += SucheToolkit.GetSuchString(new string[] {"gj.dateBeginn","gj.dateEnde","gj.dateAbschluss"}, search); break;
				case Periode	: sqlwhere += SucheToolkit.GetSuchString(new string[] {"bp.Quartal"}, search); break;
				case Jahr		: sqlwhere += SucheToolkit.GetSuchString(new string[] {"bp.Jahr"}, search); break;
			}

			ArrayList zeilen = null;

			// Grouping by quarter and year reduces the booking periods to one row per quarter.
			// Jahr and Quartal are then read from that row.
			using(IDataReaderEx dr = dbConn.getResultReaderEx(sqlwhere + " GROUP BY bp.Quartal,bp.Jahr")) 
			{
				// The reader's row count is used as the capacity. Skipped quarters leave the list
				// shorter.
				zeilen = new ArrayList(dr.Rows);
				while (dr.Read()) 
				{
					// This runs one extra count query per quarter row. It skips any quarter of
					// that year that already has a reported quarterly return (eTyp 1, bGemeldet
					// 1), so only unreported quarters are listed.
					if (int.Parse(dbConn.gettext("SELECT COUNT(*) FROM ustva WHERE Jahr = " + dr.GetString(Jahr) + " AND Periode = " + dr.GetString("Quartal") + " AND eTyp = 1 AND bGemeldet = 1")) == 0)	
					{
						// Quarter n starts in month (n-1)*3+1. For example, Quartal 3 gives
						// (3-1)*3+1 = 7, so the quarter starts on 1 July.
						DateTime von = new DateTime(dr.GetInt32(Jahr),(dr.GetInt32("Quartal")-1)*3+1,1); //Durch 3 teilbare Monate (III, VI, IX, XII) + 1(davon 1. Monat)
						// The end is the day before the next quarter starts. For example, 1 July
						// plus 3 months minus 1 day is 30 September. This also covers quarters
						// ending on the 31st.
						DateTime bis = von.AddMonths(3).AddDays(-1); //Von + 3 Monate -1 Tag

						ListViewItem item = new ListViewItem(new string[lvQuartalListView.Columns.Count]);
						item.SubItems[chDateAbgeschl.Index].Text = 
							dr.GetFenvitoDate("dateAbschluss")!=null ? (dr.GetFenvitoDate("dateAbschluss").Date).ToShortDateString() : "";
						// The year-end status comes from the joined fiscal year row. A period
						// without a matching fiscal year has no value there to map.
						item.SubItems[chJahresabschl.Index].Text = Jahresabschluss.GetByID(dr.GetInt32("eJahresabschluss")).Bezeichnung;
						item.SubItems[chJahrQ.Index].Text = dr.GetString(Jahr);
						item.SubItems[chQuartal.Index].Text = dr.GetString("Quartal");
						item.SubItems[chDateBeginnQ.Index].Text = von.ToShortDateString();
						item.SubItems[chDateEndeQ.Index].Text = bis.ToShortDateString();
						// The user comes from a LEFT JOIN, so the first and last name may be
						// missing when no closing user is recorded.
						item.SubItems[chBearbeiter.Index].Text = String.Format("{0} {1}", dr.GetString("aVName"), dr.GetString("aName"));
						// The Tag holds the PeriodeID of the booking period row that represents
						// this quarter.
						item.Tag = dr.GetInt32("PeriodeID");
						zeilen.Add(item);
					}
				}
			}

			// Like the period list, the quarter list is cleared and refilled inside one update
			// block, so a new search replaces the old rows.
			lvQuartalListView.BeginUpdate();
			lvQuartalListView.Items.Clear();
			if (zeilen!=null)
				lvQuartalListView.Items.AddRange((ListViewItem[])zeilen.ToArray(typeof(ListViewItem)));
			lvQuartalListView.EndUpdate();
		}

		/// <summary>
		/// A change of the search field reloads at once. Text and checkbox changes go through
		/// OnBenutzereingabe instead.
		/// </summary>
		private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen(uStVoranmeldung);
		}

		/// <summary>
		/// Override of the base panel's search entry point. It searches with the stored filing
		/// kind.
		/// </summary>
		public override void SucheBeginnen()
		{
			SucheBeginnen(uStVoranmeldung);
		}

		/// <summary>
		/// Every edit of the search text is passed to the base class's OnBenutzereingabe, not
		/// straight to SucheBeginnen.
		/// </summary>
		private void tbSuchText_TextChanged(object sender, System.EventArgs e)
		{
			OnBenutzereingabe(sender,e);
		}

		/// <summary>
		/// The checkbox acts as the lock filter in the period list and as the open-year filter in
		/// the quarter list. The list of existing returns ignores it.
		/// </summary>
		private void cbOffene_CheckedChanged(object sender, System.EventArgs e)
		{
			OnBenutzereingabe(sender,e);
		}
	}
}
