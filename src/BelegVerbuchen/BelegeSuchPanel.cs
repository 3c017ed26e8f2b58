/*
 * Lists accounting documents from the EinkaufBeleg table in two virtual list views, one for
 * unbooked and one for booked documents, each on its own tab. User input (search text, search
 * mode, account, date and document-number ranges, editor, period checkbox) is forwarded to
 * OnBenutzereingabe of the base SuchPanel, and SucheBeginnen picks the loader for the visible tab.
 * Each loader builds an SQL string from fixed filters, a mode-specific search condition and the
 * range conditions of ErweiterungAbfragen, then hands it to the list view, which fills rows
 * through lvBelege_QueryItem. A query runs only after construction has finished, a connection has
 * come in through User and a Bereich has been assigned.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Drawing.Design;
using WindowsControlLibrary;
using System.Windows.Forms.Design;
using Fenvito.Globalization;
using WindowsControlLibrary.Data;
using WindowsControlLibrary.Interop;
using Benutzerverwaltung;
using BelegeModul;
using WindowsControlLibrary.SpecialControls;

namespace BelegVerbuchen
{
	public class BelegeSuchPanel : SuchPanel
	{
		#region enums/consts

		/// <summary>
		/// These texts are both the combo box entries and the case labels the two query builders
		/// compare cobSuchArt.Text against, so changing a text changes both what is shown and what
		/// is matched.
		/// </summary>
		const string AlleAbgBelege	 = "Abgeschl.Belege";
		const string AlleFelder    = "Alle Felder";
		const string BelegNummer   = "Belegnummer 1+2";
		const string Datum		   = "Datum";
		const string Faellig	   = "Fällig";
		const string KST		   = "KST 1+2+3";
		const string Lieferanten		 = "Lieferanten";
		const string Kunden		= "Kunden";
		const string Betrag        = "Betrag";


		#endregion

		/// <summary>
		/// Gates ErweiterungAbfragen; it starts true, so the range conditions are added as soon as
		/// loading is allowed.
		/// </summary>
		private bool			extended	= true;
		/// <summary>
		/// Stays null until the Bereich setter runs; both loaders return early while it is null.
		/// </summary>
		private WaWiBereich	    wawiBereich = null;
		/// <summary>
		/// Tooltip text from the previous mouse move, passed on as Oldtext with the next tooltip
		/// request.
		/// </summary>
		string strText = "";

		/// <summary>
		/// Last accounts taken from the two pickers by KontoVonAusgewählt and KontoBisAusgewählt.
		/// </summary>
		private FiBuModul.IKontoInterface KontoVon;
		private FiBuModul.IKontoInterface KontoBis;
		/// <summary>
		/// Start date of financial accounting from the FiBu parameters; when set, both queries hide
		/// documents created before it.
		/// </summary>
		private FenvitoDate			FiBuStart = null;

		private ImageList imageList1;
		private ColumnHeader chBelegnr1;
		private ColumnHeader chBelegNr1Gebucht;
		private ColumnHeader chBelegnr2;
		private ColumnHeader chBelegnr2Gebucht;
		public SuchergebnisLabel tbSearchResult;
		private FiBuModul.KontoPicker ucPickerVon;
		private FiBuModul.KontoPicker ucPickerBis;
		private ColumnHeader chVertreter1;
		private ColumnHeader chVertreter11;
		private ColumnHeader chVertreter21;
		private ColumnHeader chVertreter2;
		private ColumnHeader chAbgeschlossen;
		private ColumnHeader chAbgeschlossen1;
		private GroupBox gbSuche;
		public FenvitoComboBox cobSuchArt;
		public FenvitoTextBox tbSuche;
		private FenvitoLabel laSuche;
		private FenvitoTabControl tabControl1;
		private FenvitoVirtualListView lvBelege;
		private System.ComponentModel.IContainer components;
		private FenvitoLabel label3;
		private FenvitoLabel label4;
		private FenvitoLabel label7;
		private FenvitoLabel label8;
		private ColumnHeader chKL;
		private ColumnHeader chName;
		private ColumnHeader chWert;
		private ColumnHeader chDatum;
		private FenvitoLabel label9;
		private FenvitoLabel label2;
		private GroupBox groupBox1;
		private Button buErweitern;
		private FenvitoDatePicker tbDatumBis;
		private FenvitoDatePicker tbdatumvon;
		private FenvitoTextBox tbBelegNrVon;
		private FenvitoTextBox tbBelegNrBis;
		private FenvitoVirtualListView lvgebuchteBelege;
		private FenvitoCheckBox cbaktPeriode;
		private TabPage tabBelege;
		private TabPage tabVerbuchteBelege;
		private ColumnHeader chBelegTyp;
		private ColumnHeader chFällig;
		private ColumnHeader chRabatt;
		private ColumnHeader chDruck;
		private ColumnHeader chBearbeiter;
		private ColumnHeader chKst1;
		private ColumnHeader chKst2;
		private ColumnHeader chKst3;
		private ColumnHeader chBelegTyp1;
		private ColumnHeader chKL1;
		private ColumnHeader chName1;
		private ColumnHeader chWert1;
		private ColumnHeader chDatum1;
		private ColumnHeader chFällig1;
		private ColumnHeader chRabatt1;
		private ColumnHeader chDruck1;
		private ColumnHeader chBearbeiter1;
		private ColumnHeader chKst11;
		private ColumnHeader chKst21;
		private Benutzerverwaltung.UserPicker ucBearbeiter;
		private Label label1;
		private ColumnHeader chKst31;


		#region Konstruktion / Destruktion

		public BelegeSuchPanel()
		{
			// Blocks loading during setup, because setting Checked and SelectedIndex below fires
			// change handlers, and any load they lead to returns early while isLoading is true.
			this.isLoading = true;

			InitializeComponent();

			//Im Designer wird immer ohne User geöffnet
			if (User.Current == null) return;

			//Anfangswerte setzen
			cbaktPeriode.Checked	=	true;
			// The date bounds start empty (no bound) until a date is entered.
			tbdatumvon.AllowEmpty	=	true;
			tbDatumBis.AllowEmpty	=	true;
			ucPickerBis.ShowComboBox	=	false;
			ucPickerBis.SetKontoArt();
			ucPickerVon.SetKontoArt();
			// Both pickers are limited to person accounts, whose numbers ErweiterungAbfragen
			// compares with l.Nummer.
			ucPickerVon.NurPersonKonto	= true;
			ucPickerBis.NurPersonKonto	= true;
			// Only these seven modes are offered; Lieferanten and Kunden are not added.
			cobSuchArt.Items.Add(AlleAbgBelege);
			cobSuchArt.Items.Add(AlleFelder);
			cobSuchArt.Items.Add(BelegNummer);
			cobSuchArt.Items.Add(Betrag);
			cobSuchArt.Items.Add(Datum);
			cobSuchArt.Items.Add(Faellig);
			cobSuchArt.Items.Add(KST);
			// Index 1 is Alle Felder, the default mode.
			cobSuchArt.SelectedIndex	=	1;

			//Datentypen der Spalten zum korrekten Sortieren setzen
			FenvitoColumnTypes[] types	=	new FenvitoColumnTypes[lvBelege.Columns.Count];
			// The array has one slot per column of lvBelege (17); columns not assigned here keep
			// the enum's default value.
			types[chBelegnr1.Index]		= FenvitoColumnTypes.String;
			types[chBelegnr2.Index]		= FenvitoColumnTypes.String;
			types[chDatum.Index]		= FenvitoColumnTypes.FenvitoDate;
			types[chFällig.Index]		= FenvitoColumnTypes.FenvitoDate;
			types[chKL.Index]			= FenvitoColumnTypes.String;
			types[chKst1.Index]			= FenvitoColumnTypes.String;
			types[chKst2.Index]			= FenvitoColumnTypes.String;
			types[chKst3.Index]			= FenvitoColumnTypes.String;
			types[chRabatt.Index]		= FenvitoColumnTypes.Double;
			types[chVertreter1.Index]	= FenvitoColumnTypes.String;
			types[chVertreter2.Index]	= FenvitoColumnTypes.String;
			types[chWert.Index]			= FenvitoColumnTypes.Double;
			lvBelege.SetColumnTypes(types);
			// The same array fits lvgebuchteBelege because both lists declare the same 17 columns
			// in the same order.
			this.lvgebuchteBelege.SetColumnTypes(types);
			//EventHandler hinzufügen
			lvBelege.QueryItem	+=	new	QueryItemHandler(lvBelege_QueryItem);
			// Both lists share one row-filling handler, which relies on that identical column
			// order.
			lvgebuchteBelege.QueryItem	+=	new	QueryItemHandler(lvBelege_QueryItem);
			//wenn Pickerdaten übernommen worden sind wird angezeigt
			
			this.ucPickerBis.AuswahlGeändert += new EventHandler(KontoBisAusgewählt);
			// These handlers store the account and reload once both pickers hold one.
			this.ucPickerVon.AuswahlGeändert += new EventHandler(KontoVonAusgewählt);

			this.isLoading = false;
			// Read once here; later changes to the FiBu parameters do not reach this panel's
			// filters.
			FiBuStart = FiBuModul.FiBuParameter.GetFibuParameter().StartFibu;
		}

		/// <summary>
		/// Ressourcen bereinigen
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only managed components are released, and only on explicit disposal.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Die Methode unterstützt die Designerfunktion - füllen Sie nicht mit dem
		/// Code-Editor den Inhalt dieser Methode.
		/// </summary>

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BelegeSuchPanel));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.ucBearbeiter = new Benutzerverwaltung.UserPicker();
			this.ucPickerVon = new FiBuModul.KontoPicker();
			this.ucPickerBis = new FiBuModul.KontoPicker();
			this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
			this.tbBelegNrBis = new WindowsControlLibrary.FenvitoTextBox();
			this.tbBelegNrVon = new WindowsControlLibrary.FenvitoTextBox();
			this.buErweitern = new System.Windows.Forms.Button();
			this.label2 = new FenvitoLabel();
			this.label9 = new FenvitoLabel();
			this.tbDatumBis = new WindowsControlLibrary.FenvitoDatePicker();
			this.tbdatumvon = new WindowsControlLibrary.FenvitoDatePicker();
			this.label8 = new FenvitoLabel();
			this.label7 = new FenvitoLabel();
			this.label4 = new FenvitoLabel();
			this.label3 = new FenvitoLabel();
			this.cobSuchArt = new WindowsControlLibrary.FenvitoComboBox();
			this.tbSuche = new WindowsControlLibrary.FenvitoTextBox();
			this.laSuche = new FenvitoLabel();
			this.tabControl1 = new WindowsControlLibrary.FenvitoTabControl();
			this.tabBelege = new System.Windows.Forms.TabPage();
			this.lvBelege = new WindowsControlLibrary.FenvitoVirtualListView();
			this.chBelegTyp = new System.Windows.Forms.ColumnHeader();
			this.chBelegnr1 = new System.Windows.Forms.ColumnHeader();
			this.chBelegnr2 = new System.Windows.Forms.ColumnHeader();
			this.chKL = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chWert = new System.Windows.Forms.ColumnHeader();
			this.chDatum = new System.Windows.Forms.ColumnHeader();
			this.chFällig = new System.Windows.Forms.ColumnHeader();
			this.chRabatt = new System.Windows.Forms.ColumnHeader();
			this.chBearbeiter = new System.Windows.Forms.ColumnHeader();
			this.chDruck = new System.Windows.Forms.ColumnHeader();
			this.chKst1 = new System.Windows.Forms.ColumnHeader();
			this.chKst2 = new System.Windows.Forms.ColumnHeader();
			this.chKst3 = new System.Windows.Forms.ColumnHeader();
			this.chVertreter1 = new System.Windows.Forms.ColumnHeader();
			this.chVertreter2 = new System.Windows.Forms.ColumnHeader();
			this.chAbgeschlossen = new System.Windows.Forms.ColumnHeader();
			this.tabVerbuchteBelege = new System.Windows.Forms.TabPage();
			this.cbaktPeriode = new WindowsControlLibrary.FenvitoCheckBox();
			this.lvgebuchteBelege = new WindowsControlLibrary.FenvitoVirtualListView();
			this.chBelegTyp1 = new System.Windows.Forms.ColumnHeader();
			this.chBelegNr1Gebucht = new System.Windows.Forms.ColumnHeader();
			this.chBelegnr2Gebucht = new System.Windows.Forms.ColumnHeader();
			this.chKL1 = new System.Windows.Forms.ColumnHeader();
			this.chName1 = new System.Windows.Forms.ColumnHeader();
			this.chWert1 = new System.Windows.Forms.ColumnHeader();
			this.chDatum1 = new System.Windows.Forms.ColumnHeader();
			this.chFällig1 = new System.Windows.Forms.ColumnHeader();
			this.chRabatt1 = new System.Windows.Forms.ColumnHeader();
			this.chBearbeiter1 = new System.Windows.Forms.ColumnHeader();
			this.chDruck1 = new System.Windows.Forms.ColumnHeader();
			this.chKst11 = new System.Windows.Forms.ColumnHeader();
			this.chKst21 = new System.Windows.Forms.ColumnHeader();
			this.chKst31 = new System.Windows.Forms.ColumnHeader();
			this.chVertreter11 = new System.Windows.Forms.ColumnHeader();
			this.chVertreter21 = new System.Windows.Forms.ColumnHeader();
			this.chAbgeschlossen1 = new System.Windows.Forms.ColumnHeader();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.gbSuche.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabBelege.SuspendLayout();
			this.tabVerbuchteBelege.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			// 
			// gbSuche
			// 
			this.gbSuche.Controls.Add(this.label1);
			this.gbSuche.Controls.Add(this.ucBearbeiter);
			this.gbSuche.Controls.Add(this.ucPickerVon);
			this.gbSuche.Controls.Add(this.ucPickerBis);
			this.gbSuche.Controls.Add(this.tbSearchResult);
			this.gbSuche.Controls.Add(this.tbBelegNrBis);
			this.gbSuche.Controls.Add(this.tbBelegNrVon);
			this.gbSuche.Controls.Add(this.buErweitern);
			this.gbSuche.Controls.Add(this.label2);
			this.gbSuche.Controls.Add(this.label9);
			this.gbSuche.Controls.Add(this.tbDatumBis);
			this.gbSuche.Controls.Add(this.tbdatumvon);
			this.gbSuche.Controls.Add(this.label8);
			this.gbSuche.Controls.Add(this.label7);
			this.gbSuche.Controls.Add(this.label4);
			this.gbSuche.Controls.Add(this.label3);
			this.gbSuche.Controls.Add(this.cobSuchArt);
			this.gbSuche.Controls.Add(this.tbSuche);
			this.gbSuche.Controls.Add(this.laSuche);
			this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSuche.Location = new System.Drawing.Point(0, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(1054, 104);
			this.gbSuche.TabIndex = 0;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = "Suche";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(475, 74);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(67, 18);
			this.label1.TabIndex = 26;
			this.label1.Text = "Bearbeiter";
			// 
			// ucBearbeiter
			// 
			this.ucBearbeiter.Location = new System.Drawing.Point(571, 74);
			this.ucBearbeiter.Name = "ucBearbeiter";
			this.ucBearbeiter.Size = new System.Drawing.Size(239, 20);
			this.ucBearbeiter.TabIndex = 25;
			this.ucBearbeiter.AuswahlGeändert += new System.EventHandler(this.ucBearbeiter_AuswahlGeändert);
			// 
			// ucPickerVon
			// 
			this.ucPickerVon.BezeichnungVisible = false;
			this.ucPickerVon.Konto = null;
			this.ucPickerVon.Location = new System.Drawing.Point(551, 22);
			this.ucPickerVon.Name = "ucPickerVon";
			this.ucPickerVon.ShowComboBox = false;
			this.ucPickerVon.Sichtbar = true;
			this.ucPickerVon.Size = new System.Drawing.Size(88, 24);
			this.ucPickerVon.TabIndex = 24;
			// 
			// ucPickerBis
			// 
			this.ucPickerBis.BezeichnungVisible = false;
			this.ucPickerBis.Konto = null;
			this.ucPickerBis.Location = new System.Drawing.Point(551, 48);
			this.ucPickerBis.Name = "ucPickerBis";
			this.ucPickerBis.ShowComboBox = false;
			this.ucPickerBis.Sichtbar = true;
			this.ucPickerBis.Size = new System.Drawing.Size(88, 24);
			this.ucPickerBis.TabIndex = 23;
			// 
			// tbSearchResult
			// 
			this.tbSearchResult.Location = new System.Drawing.Point(8, 64);
			this.tbSearchResult.Name = "tbSearchResult";
			this.tbSearchResult.Size = new System.Drawing.Size(248, 14);
			this.tbSearchResult.TabIndex = 21;
			// 
			// tbBelegNrBis
			// 
			this.tbBelegNrBis.BackColor = System.Drawing.SystemColors.Window;
			this.tbBelegNrBis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBelegNrBis.Location = new System.Drawing.Point(918, 48);
			this.tbBelegNrBis.Name = "tbBelegNrBis";
			this.tbBelegNrBis.Size = new System.Drawing.Size(88, 21);
			this.tbBelegNrBis.TabIndex = 9;
			this.tbBelegNrBis.TextChanged += new System.EventHandler(this.tbBelegNrBis_TextChanged);
			// 
			// tbBelegNrVon
			// 
			this.tbBelegNrVon.BackColor = System.Drawing.SystemColors.Window;
			this.tbBelegNrVon.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBelegNrVon.Location = new System.Drawing.Point(918, 22);
			this.tbBelegNrVon.Name = "tbBelegNrVon";
			this.tbBelegNrVon.Size = new System.Drawing.Size(88, 21);
			this.tbBelegNrVon.TabIndex = 8;
			this.tbBelegNrVon.TextChanged += new System.EventHandler(this.tbBelegNrVon_TextChanged);
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(314, 54);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(128, 24);
			this.buErweitern.TabIndex = 2;
			this.buErweitern.Text = "Erweitert  ";
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(830, 22);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(81, 21);
			this.label2.TabIndex = 20;
			this.label2.Text = "Beleg-Nr. von";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(481, 22);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(61, 21);
			this.label9.TabIndex = 19;
			this.label9.Text = "Konto von";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbDatumBis
			// 
			this.tbDatumBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tbDatumBis.Location = new System.Drawing.Point(722, 48);
			this.tbDatumBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.tbDatumBis.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.tbDatumBis.Name = "tbDatumBis";
			this.tbDatumBis.Size = new System.Drawing.Size(88, 20);
			this.tbDatumBis.TabIndex = 7;
			this.tbDatumBis.Validated += new System.EventHandler(this.tbDatumBis_Validated);
			// 
			// tbdatumvon
			// 
			this.tbdatumvon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tbdatumvon.Location = new System.Drawing.Point(722, 22);
			this.tbdatumvon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.tbdatumvon.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.tbdatumvon.Name = "tbdatumvon";
			this.tbdatumvon.Size = new System.Drawing.Size(88, 24);
			this.tbdatumvon.TabIndex = 6;
			this.tbdatumvon.Validated += new System.EventHandler(this.tbdatumvon_Validated);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(692, 48);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(26, 21);
			this.label8.TabIndex = 17;
			this.label8.Text = "bis";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(651, 22);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(75, 21);
			this.label7.TabIndex = 16;
			this.label7.Text = "Datum von";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(886, 48);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(25, 21);
			this.label4.TabIndex = 13;
			this.label4.Text = "bis";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(516, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(26, 21);
			this.label3.TabIndex = 8;
			this.label3.Text = "bis";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobSuchArt
			// 
			this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchArt.Location = new System.Drawing.Point(314, 22);
			this.cobSuchArt.Name = "cobSuchArt";
			this.cobSuchArt.Size = new System.Drawing.Size(128, 23);
			this.cobSuchArt.TabIndex = 1;
			this.cobSuchArt.SelectedIndexChanged += new System.EventHandler(this.cobSuchArt_SelectedIndexChanged);
			// 
			// tbSuche
			// 
			this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuche.Location = new System.Drawing.Point(96, 24);
			this.tbSuche.Name = "tbSuche";
			this.tbSuche.Size = new System.Drawing.Size(212, 21);
			this.tbSuche.TabIndex = 0;
			this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
			// 
			// laSuche
			// 
			this.laSuche.Location = new System.Drawing.Point(8, 24);
			this.laSuche.Name = "laSuche";
			this.laSuche.Size = new System.Drawing.Size(75, 21);
			this.laSuche.TabIndex = 0;
			this.laSuche.Text = "Suchbegriffe";
			this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabControl1
			// 
			this.tabControl1.ControlGuid = new System.Guid("5ccaf9a6-83b4-4e7e-9ca4-f7531fc47631");
			this.tabControl1.Controls.Add(this.tabBelege);
			this.tabControl1.Controls.Add(this.tabVerbuchteBelege);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(3, 17);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(1048, 492);
			this.tabControl1.TabIndex = 7;
			this.tabControl1.TabStop = false;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.cobSuchArt_SelectedIndexChanged);
			// 
			// tabBelege
			// 
			this.tabBelege.Controls.Add(this.lvBelege);
			this.tabBelege.Location = new System.Drawing.Point(4, 24);
			this.tabBelege.Name = "tabBelege";
			this.tabBelege.Size = new System.Drawing.Size(1040, 464);
			this.tabBelege.TabIndex = 2;
			this.tabBelege.Text = "unverbuchte Belege";
			// 
			// lvBelege
			// 
			this.lvBelege.AllowColumnReorder = true;
			this.lvBelege.BackColor = System.Drawing.SystemColors.Window;
			this.lvBelege.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.chBelegTyp,
																					   this.chBelegnr1,
																					   this.chBelegnr2,
																					   this.chKL,
																					   this.chName,
																					   this.chWert,
																					   this.chDatum,
																					   this.chFällig,
																					   this.chRabatt,
																					   this.chBearbeiter,
																					   this.chDruck,
																					   this.chKst1,
																					   this.chKst2,
																					   this.chKst3,
																					   this.chVertreter1,
																					   this.chVertreter2,
																					   this.chAbgeschlossen});
			this.lvBelege.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvBelege.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvBelege.FullRowSelect = true;
			this.lvBelege.GridLines = true;
			this.lvBelege.HideSelection = false;
			this.lvBelege.Location = new System.Drawing.Point(0, 0);
			this.lvBelege.Name = "lvBelege";
			this.lvBelege.Protected = false;
			this.lvBelege.Size = new System.Drawing.Size(1040, 464);
			this.lvBelege.SmallImageList = this.imageList1;
			this.lvBelege.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvBelege.TabIndex = 1;
			this.lvBelege.UseCompatibleStateImageBehavior = false;
			this.lvBelege.View = System.Windows.Forms.View.Details;
			this.lvBelege.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvBelege_MouseMove);
			// 
			// chBelegTyp
			// 
			this.chBelegTyp.Text = "Typ";
			this.chBelegTyp.Width = 35;
			// 
			// chBelegnr1
			// 
			this.chBelegnr1.Text = "Belegnr. 1";
			this.chBelegnr1.Width = 70;
			// 
			// chBelegnr2
			// 
			this.chBelegnr2.Text = "Belegnr. 2";
			this.chBelegnr2.Width = 70;
			// 
			// chKL
			// 
			this.chKL.Text = "Lief./Kunde";
			this.chKL.Width = 76;
			// 
			// chName
			// 
			this.chName.Text = "Name";
			this.chName.Width = 100;
			// 
			// chWert
			// 
			this.chWert.Text = "Gesamtwert";
			this.chWert.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chWert.Width = 80;
			// 
			// chDatum
			// 
			this.chDatum.Text = "Datum";
			this.chDatum.Width = 75;
			// 
			// chFällig
			// 
			this.chFällig.Text = "Fällig";
			// 
			// chRabatt
			// 
			this.chRabatt.Text = "Rabatt %";
			this.chRabatt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chBearbeiter
			// 
			this.chBearbeiter.Text = "Bearbeiter";
			// 
			// chDruck
			// 
			this.chDruck.Text = "Ausgedruckt";
			// 
			// chKst1
			// 
			this.chKst1.Text = "KST1";
			// 
			// chKst2
			// 
			this.chKst2.Text = "KST2";
			// 
			// chKst3
			// 
			this.chKst3.Text = "KST3";
			// 
			// chVertreter1
			// 
			this.chVertreter1.Text = "Vertr1";
			// 
			// chVertreter2
			// 
			this.chVertreter2.Text = "Vertr2";
			// 
			// chAbgeschlossen
			// 
			this.chAbgeschlossen.Text = "Abgeschlossen";
			// 
			// tabVerbuchteBelege
			// 
			this.tabVerbuchteBelege.Controls.Add(this.cbaktPeriode);
			this.tabVerbuchteBelege.Controls.Add(this.lvgebuchteBelege);
			this.tabVerbuchteBelege.Location = new System.Drawing.Point(4, 24);
			this.tabVerbuchteBelege.Name = "tabVerbuchteBelege";
			this.tabVerbuchteBelege.Size = new System.Drawing.Size(1040, 464);
			this.tabVerbuchteBelege.TabIndex = 3;
			this.tabVerbuchteBelege.Text = "gebuchte Belege";
			// 
			// cbaktPeriode
			// 
			this.cbaktPeriode.Location = new System.Drawing.Point(8, 8);
			this.cbaktPeriode.Name = "cbaktPeriode";
			this.cbaktPeriode.Size = new System.Drawing.Size(113, 21);
			this.cbaktPeriode.TabIndex = 3;
			this.cbaktPeriode.Text = "aktuelle Periode";
			this.cbaktPeriode.CheckedChanged += new System.EventHandler(this.cbaktPeriode_CheckedChanged);
			// 
			// lvgebuchteBelege
			// 
			this.lvgebuchteBelege.AllowColumnReorder = true;
			this.lvgebuchteBelege.Anchor = (System.Windows.Forms.AnchorStyles)(((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvgebuchteBelege.BackColor = System.Drawing.SystemColors.Window;
			this.lvgebuchteBelege.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							   this.chBelegTyp1,
																							   this.chBelegNr1Gebucht,
																							   this.chBelegnr2Gebucht,
																							   this.chKL1,
																							   this.chName1,
																							   this.chWert1,
																							   this.chDatum1,
																							   this.chFällig1,
																							   this.chRabatt1,
																							   this.chBearbeiter1,
																							   this.chDruck1,
																							   this.chKst11,
																							   this.chKst21,
																							   this.chKst31,
																							   this.chVertreter11,
																							   this.chVertreter21,
																							   this.chAbgeschlossen1});
			this.lvgebuchteBelege.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvgebuchteBelege.FullRowSelect = true;
			this.lvgebuchteBelege.GridLines = true;
			this.lvgebuchteBelege.HideSelection = false;
			this.lvgebuchteBelege.Location = new System.Drawing.Point(0, 32);
			this.lvgebuchteBelege.Name = "lvgebuchteBelege";
			this.lvgebuchteBelege.Protected = false;
			this.lvgebuchteBelege.Size = new System.Drawing.Size(1040, 429);
			this.lvgebuchteBelege.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvgebuchteBelege.TabIndex = 2;
			this.lvgebuchteBelege.UseCompatibleStateImageBehavior = false;
			this.lvgebuchteBelege.View = System.Windows.Forms.View.Details;
			// 
			// chBelegTyp1
			// 
			this.chBelegTyp1.Text = "Typ";
			this.chBelegTyp1.Width = 35;
			// 
			// chBelegNr1Gebucht
			// 
			this.chBelegNr1Gebucht.Text = "Belegnr. 1";
			this.chBelegNr1Gebucht.Width = 68;
			// 
			// chBelegnr2Gebucht
			// 
			this.chBelegnr2Gebucht.Text = "Belegnr. 2";
			this.chBelegnr2Gebucht.Width = 75;
			// 
			// chKL1
			// 
			this.chKL1.Text = "Lief./Kunde";
			this.chKL1.Width = 76;
			// 
			// chName1
			// 
			this.chName1.Text = "Name";
			this.chName1.Width = 100;
			// 
			// chWert1
			// 
			this.chWert1.Text = "Gesamtwert";
			this.chWert1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chWert1.Width = 80;
			// 
			// chDatum1
			// 
			this.chDatum1.Text = "Datum";
			this.chDatum1.Width = 75;
			// 
			// chFällig1
			// 
			this.chFällig1.Text = "Fällig";
			// 
			// chRabatt1
			// 
			this.chRabatt1.Text = "Rabatt %";
			this.chRabatt1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chBearbeiter1
			// 
			this.chBearbeiter1.Text = "Bearbeiter";
			// 
			// chDruck1
			// 
			this.chDruck1.Text = "Ausgedruckt";
			// 
			// chKst11
			// 
			this.chKst11.Text = "KST1";
			// 
			// chKst21
			// 
			this.chKst21.Text = "KST2";
			// 
			// chKst31
			// 
			this.chKst31.Text = "KST3";
			// 
			// chVertreter11
			// 
			this.chVertreter11.Text = "Vertr1";
			// 
			// chVertreter21
			// 
			this.chVertreter21.Text = "Vertr2";
			// 
			// chAbgeschlossen1
			// 
			this.chAbgeschlossen1.Text = "Abgeschlossen";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.tabControl1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 104);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(1054, 512);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			// 
			// BelegeSuchPanel
			// 
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.gbSuche);
			this.Name = "BelegeSuchPanel";
			this.Size = new System.Drawing.Size(1054, 616);
			this.gbSuche.ResumeLayout(false);
			this.gbSuche.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.tabBelege.ResumeLayout(false);
			this.tabVerbuchteBelege.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public FenvitoVirtualListView BelegeListView
		{
			get { return this.lvBelege; }
		}
		public FenvitoVirtualListView GebuchteBelegeListView
		{
			get { return this.lvgebuchteBelege; }
		}

		/// <summary>
		/// Any tab other than the unbooked one counts as the booked list.
		/// </summary>
		public override FenvitoListView ActiveListView 
		{ 
			get 
			{ 
				if (this.tabControl1.SelectedTab == tabBelege)
					return lvBelege;
				return lvgebuchteBelege;
			} 
		}

		/// <summary>
		/// Der zur TabControl der Liste zugehörige TabControl
		/// </summary>
		public TabControl TabControl
		{
			get { return this.tabControl1; }
		}

		/// <summary>
		/// Setzt den User
		/// </summary>
		public override User User
		{
			// A null value clears the user on the panel and both pickers but leaves dbConn as it
			// was; only a non-null user supplies a new connection.
			set
			{
				this.user = value;
				this.ucPickerVon.user = value;
				this.ucPickerBis.user = value;

				if (value != null)
				{
					dbConn = user.Datenbankverbindung;
					ucPickerBis.SetKontoArt();
					ucPickerVon.SetKontoArt();
				}
			}
		}

		/// <summary>
		/// Übergeben des aktuellen Bereiches (Einkauf/Verkauf) von außen
		/// </summary>
		public WaWiBereich Bereich
		{
			set
			{
				wawiBereich = value;
				// Assigning the area reloads at once, since the area is one of the three
				// conditions the loaders wait for.
				SucheBeginnen();
			}
		}

		#region ISuchPanel-Implementation

		public override void SuchfeldFokussieren()
		{
			this.ActiveControl = this.tbSuche;
		}

		/// <summary>
		/// Der Fokus wird bei einem Wechsel von diesem ISUchPanel auf die gerade aktuelle
		/// Liste gesetzt.
		/// </summary>
		public override void Listenwechsel()
		{
			// Focus cycles: from the search group to the list of the visible tab, from the
			// unbooked tab to the booked list, otherwise back to the search field.
			if (this.gbSuche.ContainsFocus)
			{
				this.EnsureListViewSelected(ActiveListView);
				return;
			}

			// Listenwechsel nach Suchfeld
			if (this.tabControl1.SelectedTab == tabBelege)
			{
				this.EnsureListViewSelected(this.lvgebuchteBelege);
				return;
			}

			SuchfeldFokussieren();
		}

		/// <summary>
		/// Eventhandler falls der Artikeltyp oder die Suche geändert wird
		/// </summary>
		public override void SucheBeginnen()
		{
			// The selected tab decides which query is built; both loaders get the current search
			// text and mode.
			if (this.tabControl1.SelectedTab == tabBelege)
			{
				this.BelegeLaden(tbSuche.Text,cobSuchArt.Text);
			}
			else
			{
				this.VerbuchteBelegeLaden(tbSuche.Text,cobSuchArt.Text);
			}
		}

		public void BelegeLaden(string search,string Art)
		{
			// Returns without touching the list until construction is finished, a connection
			// exists and an area is set.
			if (isLoading || dbConn == null || wawiBereich == null)
				return;

			string query = GetAlleBelegeQueryString(false);
			// Sorts by document number with BelegID as second key, so rows with equal numbers
			// still have a defined order.
			lvBelege.SetSortingColumn("BelegNummer asc,BelegID",true);
			// belegID is the key column; lvBelege_QueryItem fills the rows the list asks for.
			lvBelege.Init(dbConn, query, "belegID", 500);
			// The count shown is the list's item count right after Init.
			this.tbSearchResult.Text = Sprachtools.Translate("Datensätze: {0}", this.lvBelege.ItemCount.ToString());

		}

		/// <summary>
		/// With nurID true only p.BelegID is selected, giving the IDs for the same filters; with
		/// false the columns carry the aliases lvBelege_QueryItem reads.
		/// </summary>
		public string GetAlleBelegeQueryString(bool nurID)
		{
			string search = tbSuche.Text;
			string query = "select ";

			if (nurID == false)
			{
				// Aliases such as Bezeichnung, betrag (net plus tax), username, kostenstelle1 to 3
				// and vertr1/vertr2 must match the names read in lvBelege_QueryItem.
				query += "p.BelegTyp, p.BelegNummer, p.BelegNummer2, l.Nummer, ConCat(l.aFirm1,' ', l.aFirm2) as Bezeichnung, fpGesamtwert+fpSteuerBetrag as betrag, dateAusgang, dateFaellig,  fpRabatt, ConCat(u.aVName,' ',u.aName) as username, druckstatus, kst1.nummer as kostenstelle1, kst2.nummer as kostenstelle2, kst3.nummer as kostenstelle3, vert1.nummer as vertr1, vert2.nummer as vertr2, bGebucht, ";
			}

			// The users table name comes from User.Current.table, so a current user is required
			// here.
			query += "p.BelegID from EinkaufBeleg p left join Kunden l on l.KundenID=p.GeschaeftspartnerID left join kostenstelle kst1 on p.defaultkostenstelleID = kst1.kostenstelleID left join kostenstelle kst2 on p.defaultkostenstelleID2 = kst2.kostenstelleID left join kostenstelle kst3 on p.defaultkostenstelleID3 = kst3.kostenstelleID left join vertreter vert1 on p.defaultVertreterID1 = vert1.vertreterID left join vertreter vert2 on p.defaultVertreterID2 = vert2.vertreterID left join " + User.Current.table + " u on p.bearbeiterID = u.userID"; //die kostenstellen gibt es nicht als definitives einkaufbeleg (nur mit aufgegliederter Sicht im Belegdesigner)
			// Every fixed filter ends with ' and ', leaving the clause open for the condition the
			// switch appends.
			string where = " where p.bVerbucht = 0 and "; //nur unverbuchte Belege

			//Am Anfang keine Belege aus Kassenzeitraum anzeigen
			if (FiBuStart != null)
				where += "p.dateErstellung >= " + WindowsControlLibrary.DbTools.ValueToDBValue(FiBuStart) + " and ";

			//unabhängig vom gewählten Bereich wird nach Einkauf gefiltert
			if (wawiBereich == WaWiBereich.Einkauf)
				where += "l.eTyp=" + (int) GeschäftspartnerTyp.Lieferant + " and (BelegTyp =" + (int)BelegTyp.Eingangsrechnung + " or BelegTyp = " + (int)BelegTyp.Einkaufsgutschrift + " or BelegTyp = " + (int)BelegTyp.Einkaufsrechnung_Proforma + ")  and ";

			//unabhängig vom gewählten Bereich wird nach Verkauf gefiltert
			if (wawiBereich == WaWiBereich.Verkauf)
				where += "l.eTyp=" + (int) GeschäftspartnerTyp.Kunde + " and (BelegTyp =" + (int)BelegTyp.Ausgangsrechnung + " or BelegTyp = " + (int)BelegTyp.Gutschrift + " or BelegTyp = " + (int)BelegTyp.Verkaufsrechnung_Proforma + ")  and ";

			// Unless the FiBu parameters allow posting zero documents, documents whose total
			// including tax is 0 are left out.
			if (FiBuModul.FiBuParameter.GetFibuParameter(User.Current).NullBelegeVerbuchen == false)
				where += " fpGesamtwert+fpSteuerBetrag <> 0 and ";

			//Bestimmen des Suchfilters und entsprechenden SQL-Abfragestring bauen
			switch (cobSuchArt.Text)
			{
				// Searches partner number, both company name parts, document number, supplier
				// label, net and gross value and outgoing date.
				case AlleFelder:
					where += SucheToolkit.GetSuchString(new string[] 
													{"l.Nummer",
													 "l.aFirm1",
													 "l.aFirm2",
													 "p.BelegNummer",
													 "p.aLieferantenBez",
													 "fpGesamtwert",
													 "dateAusgang",
													 "fpGesamtwert+fpSteuerBetrag"},
						search);
					break;

				// Same fields as Alle Felder, limited to documents with bGebucht set, shown as
				// Abgeschlossen in the list.
				case AlleAbgBelege:
					where += " p.bGebucht = 1 and ";
					where += SucheToolkit.GetSuchString(new string[] 
													{"l.Nummer",
													 "l.aFirm1",
													 "l.aFirm2",
													 "p.BelegNummer",
													 "p.aLieferantenBez",
													 "fpGesamtwert",
													 "dateAusgang",
													 "fpGesamtwert+fpSteuerBetrag"},
						search);
					break;

				case Datum:
					// A parsable date is turned into the connection's DB date string; if parsing
					// throws, the exception is swallowed and the raw text is searched instead.
					try {
						search = DB_Connection.DateTimeToDBString(DateTime.Parse(search));
					}
					catch (Exception){};
					where += SucheToolkit.GetSuchString(new string[] {"dateAusgang"},search);
					break;

				// Same handling as Datum, matched against the due date.
				case Faellig:
					try {
						search = DB_Connection.DateTimeToDBString(DateTime.Parse(search));
					}
					catch (Exception){};
					where += SucheToolkit.GetSuchString(new string[] {"dateFaellig"},search);
					break;

				case Betrag:
					// A parsable amount is turned into the DB decimal format and matched against
					// gross, net and tax amount; otherwise the raw text is used.
					try {
						search = DB_Connection.DecimalToDBDecimal(decimal.Parse(search));
					}
					catch (Exception){};
					where += SucheToolkit.GetSuchString(new string[] {"fpGesamtwert+fpSteuerBetrag"," fpGesamtwert","fpSteuerBetrag"},search);
					break;

				// Matches either of the two document numbers.
				case BelegNummer:
					where += SucheToolkit.GetSuchString(new string[] {"BelegNummer","BelegNummer2"},search);
					break;

				// Matches any of the three cost centre numbers from the left joins.
				case KST:
					where += SucheToolkit.GetSuchString(new string[] {"kst1.nummer","kst2.nummer","kst3.nummer"},search);
					break;
					
			}

			where += ErweiterungAbfragen();
			// ErweiterungAbfragen appends its ranges, each starting with ' and ', after the search
			// condition.
			return query + where;
		}

		/// <summary>
		/// Builds and runs the booked-document query in one step and filters with the search text
		/// passed in.
		/// </summary>
		public void VerbuchteBelegeLaden(string search,string Art) 
		{
			if (isLoading || dbConn == null || wawiBereich == null)
				return;

			// The inner join on Buchung keeps only documents that a booking refers to through
			// urBelegID; the join to Buchungsperiode makes the period filter below possible.
			string query = "select p.BelegTyp, p.BelegNummer, p.BelegNummer2, l.Nummer, ConCat(l.aFirm1,' ', l.aFirm2) as Bezeichnung, fpGesamtwert+fpSteuerBetrag as betrag, dateAusgang, dateFaellig, fpRabatt, ConCat(u.aVName,' ',u.aName) as username, druckstatus, kst1.nummer as kostenstelle1, kst2.nummer as kostenstelle2, kst3.nummer as kostenstelle3, vert1.nummer as vertr1, vert2.nummer as vertr2, bGebucht, p.BelegID from EinkaufBeleg p join Buchung b on b.urBelegID = p.BelegID left join Kunden l on l.KundenID=p.GeschaeftspartnerID left join Buchungsperiode bp on b.periodeID= bp.periodeiD left join kostenstelle kst1 on p.defaultkostenstelleID = kst1.kostenstelleID left join kostenstelle kst2 on p.defaultkostenstelleID2 = kst2.kostenstelleID left join kostenstelle kst3 on p.defaultkostenstelleID3 = kst3.kostenstelleID left join vertreter vert1 on p.defaultVertreterID1 = vert1.vertreterID left join vertreter vert2 on p.defaultVertreterID2 = vert2.vertreterID left join " + User.Current.table + " u on p.bearbeiterID = u.userID ";
			// Booked documents only, the counterpart of bVerbucht = 0 in the unbooked query.
			string where = " where p.bverbucht=1 and ";

			//Am Anfang keine Belege aus Kassenzeitraum anzeigen
			if (FiBuStart != null)
				where += "p.dateErstellung >= " + WindowsControlLibrary.DbTools.ValueToDBValue(FiBuStart) + " and ";

			//unabhängig vom gewählten Bereich wird nach Einkauf gefiltert
			if (wawiBereich == WaWiBereich.Einkauf)
				where += "l.eTyp=" + (int) GeschäftspartnerTyp.Lieferant + " and (BelegTyp =" + (int)BelegTyp.Eingangsrechnung + " or BelegTyp = " + (int)BelegTyp.Einkaufsgutschrift + " or BelegTyp = " + (int)BelegTyp.Einkaufsrechnung_Proforma + ")  and ";

			//unabhängig vom gewählten Bereich wird nach Verkauf gefiltert
			if (wawiBereich == WaWiBereich.Verkauf)
				where += "l.eTyp=" + (int)GeschäftspartnerTyp.Kunde + " and (BelegTyp =" + (int)BelegTyp.Ausgangsrechnung + " or BelegTyp = " + (int)BelegTyp.Gutschrift + " or BelegTyp = " + (int)BelegTyp.Verkaufsrechnung_Proforma + ")  and ";

			//es werden nur Belege aus der aktuellen Periode angezeigt sofern ausgewählt
			if (cbaktPeriode.Checked)
				where += " b.PeriodeID = bp.PeriodeID and bp.eStatus =" + (int)BPStatus.Aktuell + " and ";
			
			//Bestimmen des Suchfilters und entsprechenden SQL-Abfragestring bauen
			switch (cobSuchArt.Text)
			{
				// Unlike the unbooked search, Alle Felder here does not search the company names.
				case AlleFelder:
					where += SucheToolkit.GetSuchString(new string[] 
			             		{"l.Nummer",
								 "p.BelegNummer",
								 "p.aLieferantenBez",
								 "fpGesamtwert",
								 "dateAusgang",
								 "fpGesamtwert+fpSteuerBetrag"},
						search);
					break;

				case AlleAbgBelege:
					where += " p.bGebucht = 1 and ";
					where += SucheToolkit.GetSuchString(new string[] 
						{"l.Nummer",
							"p.BelegNummer",
							"p.aLieferantenBez",
							"fpGesamtwert",
							"dateAusgang",
							"fpGesamtwert+fpSteuerBetrag"},
						search);
					break;

				case Betrag:
					try {
						search = DB_Connection.DecimalToDBDecimal(decimal.Parse(search));
					}
					catch (Exception){};
					where += SucheToolkit.GetSuchString(new string[] 
							{"fpGesamtwert+fpSteuerBetrag"," fpGesamtwert","fpSteuerBetrag"},search);
					break;

				// Dates are matched against both dateAusgang and dateBelegdatum.
				case Datum:
					try {
						search = DB_Connection.DateTimeToDBString(DateTime.Parse(search));
					}
					catch (Exception){};
					where += SucheToolkit.GetSuchString(new string[] 
							{"dateAusgang",
								"dateBelegdatum"},
							search);
					break;

				case Faellig:
					try {
						search = DB_Connection.DateTimeToDBString(DateTime.Parse(search));
					}
					catch (Exception){};
					where += SucheToolkit.GetSuchString(new string[] 
												{"dateFaellig"},
						search);
					break;

				// Besides the two document numbers, the fields aBeleNr1 and aBelegNr2 are searched
				// as well.
				case BelegNummer:
					where += SucheToolkit.GetSuchString(new string[] 
												{"BelegNummer",
													"BelegNummer2",
													"aBeleNr1",
													"aBelegNr2"},
													search);
					break;

				case KST:
					where += SucheToolkit.GetSuchString(new string[] 
												{"kst1.nummer",
													"kst2.nummer",
													"kst3.nummer"},
													search);
					break;
			}

			where +=  ErweiterungAbfragen() ;
			lvgebuchteBelege.SetSortingColumn("BelegNummer asc,BelegID",true);
			// Same sort order, key column and row handler as the unbooked list.
			lvgebuchteBelege.Init(dbConn,query+where,"belegID",500);

			this.tbSearchResult.Text	=	Sprachtools.Translate("Datensätze: {0}" ,this.lvgebuchteBelege.ItemCount.ToString());
		}

		#endregion

		/// <summary>
		/// Fills one row of either list from a data record, addressing subitems by the lvBelege
		/// column indices, which are the same in lvgebuchteBelege. Dates use the short date format
		/// and amounts the n2 format, e.g. 1234.5 shows as 1,234.50 under an English culture.
		/// </summary>
		private void lvBelege_QueryItem(ListViewItem lvi, DataRecordEx rd)
		{
			BelegTyp belegTyp = (BelegTyp)rd.GetInt32("BelegTyp");
			bool abgeschlossen = rd.GetBoolean("bGebucht");

			lvi.SubItems[this.chName.Index].Text			= rd.GetString("Bezeichnung");
			lvi.SubItems[this.chBelegnr1.Index].Text		= rd.GetString("BelegNummer");
			lvi.SubItems[this.chBelegnr2.Index].Text		= rd.GetString("BelegNummer2");
			lvi.SubItems[this.chBelegTyp.Index].Text		= BelegeToolkit.BelegTypKurzzeichen(belegTyp);
			lvi.SubItems[this.chKL.Index].Text				= rd.GetString("Nummer");
			lvi.SubItems[this.chDatum.Index].Text			= rd.GetDateTime("dateAusgang").ToShortDateString();
			lvi.SubItems[this.chWert.Index].Text			= rd.GetDecimal("betrag").ToString("n2");
			lvi.SubItems[this.chFällig.Index].Text			= rd.GetDateTime("dateFaellig").ToShortDateString();
			lvi.SubItems[this.chRabatt.Index].Text			= rd.GetDecimal("fpRabatt").ToString("n2");
			lvi.SubItems[this.chKst1.Index].Text			= rd.GetString("kostenstelle1");
			lvi.SubItems[this.chKst2.Index].Text			= rd.GetString("kostenstelle2");
			lvi.SubItems[this.chKst3.Index].Text			= rd.GetString("kostenstelle3");
			lvi.SubItems[this.chBearbeiter.Index].Text		= rd.GetString("username");
			// Printed status and the closed flag show as ja or stay empty.
			lvi.SubItems[this.chDruck.Index].Text			= rd.GetBoolean("druckstatus") ? "ja" : "";
			lvi.SubItems[this.chVertreter1.Index].Text		= rd.GetString("vertr1");
			lvi.SubItems[this.chVertreter2.Index].Text		= rd.GetString("vertr2");
			lvi.SubItems[this.chAbgeschlossen.Index].Text	= rd.GetBoolean("bGebucht") ? "ja" : "";

			// Image 0 marks open documents and image 1 closed ones; OnMouseMove's tooltip reports
			// the same bGebucht flag.
			if (abgeschlossen == false)
				lvi.ImageIndex = 0;
			else
				lvi.ImageIndex = 1;
		}


		#region Erweitertencode

		/// <summary>
		/// Returns an empty string unless the extended search is on, construction is finished and
		/// an area is set.
		/// </summary>
		public string ErweiterungAbfragen()
		{
			string erweiterung = "";

			if (extended == true && isLoading == false && this.wawiBereich != null)
			{	
				// Account numbers are inserted unquoted into inclusive bounds on l.Nummer.
				if (ucPickerVon.Konto != null)
					erweiterung += " and l.Nummer >= " + ucPickerVon.Konto.KontoNr;

				if (ucPickerBis.Konto != null)
					erweiterung += " and l.Nummer <= " + ucPickerBis.Konto.KontoNr;

				// Only the date part of the picker values is used, and both bounds are inclusive.
				if (this.tbdatumvon.FenvitoValue != null)
						erweiterung += " and p.dateAusgang >= '" + DB_Connection.DateTimeToDBString(this.tbdatumvon.FenvitoValue.Date) + "'";

				if (this.tbDatumBis.FenvitoValue != null)
						erweiterung += " and p.dateAusgang <= '" + DB_Connection.DateTimeToDBString(this.tbDatumBis.FenvitoValue.Date)	+ "'";

				// Document-number bounds are quoted and passed through SqlText; an empty box adds
				// no bound.
				if (tbBelegNrVon.Text != "")
					erweiterung += " and p.BelegNummer >= '" + SqlText(tbBelegNrVon.Text.ToString()) + "'";
				
				if (tbBelegNrBis.Text != "")
					erweiterung += " and p.BelegNummer <= '" + SqlText(tbBelegNrBis.Text.ToString()) + "'";

				// The editor is matched by first and last name against the joined users table, not
				// by ID.
				if (this.ucBearbeiter.Mitarbeiter != null)
				{	
					erweiterung += " and u.aVName ='" + SqlText(ucBearbeiter.Mitarbeiter.Vorname) + "'";
					erweiterung += " and u.aName ='" + SqlText(ucBearbeiter.Mitarbeiter.Nachname) + "'";
				}
			}

			return erweiterung;
		}

		private static string SqlText(string value)
		{
			// Doubles every apostrophe so the value can sit inside a quoted SQL literal, e.g. ab'c
			// becomes ab''c; null stays null.
			return value == null ? null : value.Replace("'", "''");
		}


		#endregion

		/// <summary>
		/// Refreshes one row of lvBelege from a document object without running the query again.
		/// The row is found by its tag, the document ID, and nothing changes if that row isn't
		/// loaded. Values mirror the columns lvBelege_QueryItem fills.
		/// </summary>
		public void UpdateListViewItem(IBeleg aktBeleg)
		{
			if (aktBeleg == null) return;

			// Das Item anhand der BelegID suchen
			ListViewItem item = ((FenvitoListView)this.lvBelege).FindByTag(((IDatabaseRow)aktBeleg).ID);

			// Neue Werte in das ListView-Item kopieren
			if (item != null)
			{
				item.SubItems[this.chName.Index].Text			= aktBeleg.Geschäftspartner.Firmenname;
				item.SubItems[this.chBelegnr1.Index].Text		= aktBeleg.BelegNummer.ToString();
				item.SubItems[this.chBelegnr2.Index].Text		= aktBeleg.BelegNummer2.ToString();
				item.SubItems[this.chBelegTyp.Index].Text		= BelegeToolkit.BelegTypKurzzeichen(aktBeleg.BelegTyp);
				item.SubItems[this.chKL.Index].Text				= aktBeleg.Geschäftspartner.KontoNr.ToString();
				item.SubItems[this.chDatum.Index].Text			= aktBeleg.BelegDatum.Date.ToShortDateString();
				// Net plus tax, the same sum the queries return as betrag.
				item.SubItems[this.chWert.Index].Text			= (aktBeleg.Gesamtwert + aktBeleg.SteuerBetrag).ToString("n2");
				item.SubItems[this.chFällig.Index].Text			= aktBeleg.FälligkeitsDatum.Date.ToShortDateString();
				item.SubItems[this.chRabatt.Index].Text			= aktBeleg.BelegRabatt.ToString("n2");
				// Cost centres and representatives that are not set show as empty text.
				item.SubItems[this.chKst1.Index].Text			= aktBeleg.DefaultKostenstelle != null ? aktBeleg.DefaultKostenstelle.Nummer.ToString() : "";
				item.SubItems[this.chKst2.Index].Text			= aktBeleg.DefaultKostenstelle2 != null ? aktBeleg.DefaultKostenstelle2.Nummer.ToString() : "";
				item.SubItems[this.chKst3.Index].Text			= aktBeleg.DefaultKostenstelle3 != null ? aktBeleg.DefaultKostenstelle3.Nummer.ToString() : "";
				item.SubItems[this.chBearbeiter.Index].Text		= aktBeleg.Bearbeiter.VollName;
				item.SubItems[this.chDruck.Index].Text			= aktBeleg.Ausgedruckt ? "ja" : "";
				item.SubItems[this.chVertreter1.Index].Text		= aktBeleg.DefaultVertreter1 != null ? aktBeleg.DefaultVertreter1.Nummer : "";
				item.SubItems[this.chVertreter2.Index].Text		= aktBeleg.DefaultVertreter2 != null ? aktBeleg.DefaultVertreter2.Nummer : "";
				item.SubItems[this.chAbgeschlossen.Index].Text	= aktBeleg.Abgeschlossen ? "ja" : "";

				try 
				{
					if (aktBeleg.Abgeschlossen == false)
						item.ImageIndex = 0;
					else                   
						item.ImageIndex = 1;
				}
				catch(ArgumentException)
				{
					// Irrelevanter Index nicht vorhanden
				}
			}
		}


		#region Methoden/Eventhandler für erweiterte Suche

		private void buErweitern_Click(object sender, EventArgs e)
		{
			// Delegates to the base panel, passing the button.
			this.OnErweitern(this.buErweitern);
		}

		private void cbaktPeriode_CheckedChanged(object sender, EventArgs e)
		{
			// The input handlers below only forward to OnBenutzereingabe of the base panel; none
			// of them loads directly.
			this.OnBenutzereingabe(sender, e);
		}

		private void ucPickerVon_AuswahlGeändert(object sender, EventArgs e)
		{
			this.OnBenutzereingabe(sender, e);
		}

		private void ucPickerBis_AuswahlGeändert(object sender, EventArgs e)
		{
			this.OnBenutzereingabe(sender, e);
		}

		private void tbdatumvon_Validated(object sender, EventArgs e)
		{
			this.OnBenutzereingabe(sender, e);
		}
		private void tbDatumBis_Validated(object sender, EventArgs e)
		{
			this.OnBenutzereingabe(sender, e);
		}

		private void tbBelegNrVon_TextChanged(object sender, EventArgs e)
		{
			this.OnBenutzereingabe(sender, e);
		}

		private void tbBelegNrBis_TextChanged(object sender, EventArgs e)
		{
			this.OnBenutzereingabe(sender, e);
		}


		private void KontoVonAusgewählt(object sender, EventArgs e)
		{ 
			// Stores the chosen account and reloads only when both pickers hold an account, so a
			// change while one side is empty triggers no load here.
			KontoVon = ucPickerVon.Konto;
			if (ucPickerVon.Konto != null && ucPickerBis.Konto != null)
				SucheBeginnen();
		}

		private void KontoBisAusgewählt(object sender, EventArgs e)
		{
			// Mirror of KontoVonAusgewählt for the upper bound.
			KontoBis = ucPickerBis.Konto;
			if (ucPickerVon.Konto != null && ucPickerBis.Konto != null)
				SucheBeginnen();
		}

		#endregion

		private void tbSuche_TextChanged(object sender, EventArgs e)
		{
			this.OnBenutzereingabe(sender, e);
		}

		private void cobSuchArt_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Also wired to the tab control's SelectedIndexChanged, so switching tabs reports user
			// input too.
			this.OnBenutzereingabe(sender, e);
		}

		/// <summary>
		/// Shows a tooltip with the closed status when the pointer is over the Typ column of an
		/// lvBelege row. The row is estimated from the vertical scroll position with 17-pixel rows
		/// below a 20-pixel header: scroll position 10 and e.Y 71 give 10 + 51 / 17 = 13.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			// No rows means nothing to look up.
			if (this.lvBelege.ItemCount == 0)
				return;

			int first = Win32.GetScrollPos(this.lvBelege.Handle, (int)Win32.SBOrientation.SB_VERT);
			int i = first + (e.Y - 20) / 17;

			// Integer division truncates toward zero, so e.Y 10 still maps to the first visible
			// row; indices past the last item are ignored.
			if (i < 0 || i >= this.lvBelege.ItemCount) return;

			ListViewItem item = this.lvBelege.Items2[i];

			// x below 34 lies inside the 35-pixel Typ column while it stays first and keeps its
			// width.
			if (item != null && e.X < 34)
			{
				string text = "";

				RequestToolTipEventArgs args = new RequestToolTipEventArgs(item);

				// The flag is read fresh from the database for the row's BelegID tag on each
				// qualifying mouse move.
				using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(@"select bGebucht from einkaufbeleg where belegID=" + (int) item.Tag))
				{
					if (reader.Read())
					{
						if (reader.GetBoolean("bGebucht"))
							text = "Beleg ist abgeschlossen";
						else 
							text = "Beleg ist nicht abgeschlossen";
					}
				}

				// The previous text goes in as Oldtext before strText takes the new one.
				args.Oldtext	=	strText;
				args.SetToolTip(text);
				strText = text;
			}
			else
			{
				// Outside the Typ column the tooltip is cleared and the stored text reset.
				RequestToolTipEventArgs args = new RequestToolTipEventArgs(item);
				args.Oldtext	=	"";
				args.SetToolTip(null);
				strText = "";
			}
		}

		private void lvBelege_MouseMove(object sender, MouseEventArgs e)
		{
			// Forwards the list's mouse moves, so e carries coordinates relative to the list.
			this.OnMouseMove(e);
		}

		private void ucBearbeiter_AuswahlGeändert(object sender, EventArgs e)
		{
			this.OnBenutzereingabe(sender, e);
		}
	}
}
