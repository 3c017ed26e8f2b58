/*
 * Lists the posted journal entries of the fiscal year chosen in cobJahr, in two views: a detailed
 * list with one row per Buchungsvorgang and a simple list with one row per Buchung. SucheBeginnen
 * does all the work. It counts the entries still in the batch for the warning label, then for each
 * checked view it builds SQL, reads the rows, replaces that list's items, keeps the SQL for
 * callers, and finally raises AuswahlGeändert. Every input change leads back to SucheBeginnen: the
 * year, either view box, unchecking Infodruck, validating the range fields, and a timer tick. A
 * number range is used only when Infodruck is checked and both bounds are above 0; otherwise only
 * unprinted entries are listed.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Fenvito.Data;
using System.Collections.Generic;
using WindowsControlLibrary;
using Fenvito.Globalization;
using FiBuModul;
using Benutzerverwaltung;

#pragma warning disable 1591, 0168

namespace AuswertungModul
{
	/// <summary>
	/// Search panel for the posted journal entries of one fiscal year. It fills a detailed list
	/// (one row per Buchungsvorgang) and a simple list (one row per Buchung), and keeps the SQL of
	/// each for printing.
	/// </summary>
	public class BuchungsjournalSuchPanel: SuchPanel
	{
		private Panel panel1;
		private System.ComponentModel.IContainer components;
		public GroupBox gbSuche;
		private IntegerTextBox tbBis;
		private IntegerTextBox tbVon;
		/// <summary>
		/// Labelled "Infodruck". It switches both queries between the number range in tbVon/tbBis
		/// and the unprinted-only filter.
		/// </summary>
		private FenvitoCheckBox cbWiederholung;
		/// <summary>
		/// When checked, the detailed list is filled on each search; when unchecked, it is only
		/// cleared.
		/// </summary>
		private FenvitoCheckBox cbDetailliert;
		/// <summary>
		/// Same as cbDetailliert, but for the simple list.
		/// </summary>
		private FenvitoCheckBox cbEinfach;
		private FenvitoLabel laBis;
		private FenvitoLabel laVon;
		private FenvitoTabControl tabControl1;
		private TabPage tabEinfach;
		private GroupBox gbBuchungsjournal;
		private FenvitoListView lvEinfachBuchungListView;
		private ColumnHeader chBuchsatz;
		private ColumnHeader chMoJa;
		private ColumnHeader chBuchdatum;
		private ColumnHeader chSoll;
		private ColumnHeader chHaben;
		private ColumnHeader chBetrag;
		private ColumnHeader chSteuer;
		private ColumnHeader chBuchungtext;
		private ColumnHeader chSteuerschlüssel;
		private ColumnHeader chSitzung;
		private ColumnHeader chBenr2;
		private TabPage tabDetailliert;
		private FocusableGroupBox gbBuchung;
		private FenvitoListView lvDetailBuchungListView;
		private ColumnHeader chNummer;
		private ColumnHeader chMonatJahr;
		private ColumnHeader chKonto;
		private ColumnHeader chGegenkonto;
		private ColumnHeader chUmsatzSoll;
		private ColumnHeader chUmsatzHaben;
		private ColumnHeader chBuchungstext;
		private ColumnHeader chBelegDatum;
		private ColumnHeader chBelegNr1;
		private ColumnHeader chBelegNr2;
		private ColumnHeader chSteuerSchl;
		private ColumnHeader chKST;
		private ColumnHeader chKTR;
		private ColumnHeader chDate;
		private ColumnHeader chErzeugt;
		/// <summary>
		/// Its Tick stops the timer and then runs one search.
		/// </summary>
		private Timer suchVerzögerungsTimer;
		private Button buErweitern;
		/// <summary>
		/// Set on every search to the number of entries still in the batch.
		/// </summary>
		private FenvitoLabel laStapel;
		private ColumnHeader chBelegdat;
		private ColumnHeader chBelegNr;
		private ColumnHeader chSteuersatz;
		private ColumnHeader chHerkunft;
		private ColumnHeader chHerkunft1;

		/// <summary>
		/// Raised at the end of each SucheBeginnen call that gets past the user check.
		/// </summary>
		public event EventHandler AuswahlGeändert;

		public BuchungsjournalSuchPanel()
		{
			// Must come first, because every statement below uses controls created here. Checking
			// cbDetailliert on the next line already raises its CheckedChanged and so runs a
			// search.
			InitializeComponent();

			((CheckBox)cbDetailliert).Checked = true;
			Extended = false;
			// Runs the unchecked branch by hand so the range fields start hidden, since the box
			// starts unchecked and raises no event of its own.
			cbWiederholung_CheckedChanged(null, null);

			// One type per column, in the order the designer adds the columns (17 here). Adding,
			// removing or moving a column needs the same change here.
			lvDetailBuchungListView.SetColumnTypes(
				FenvitoColumnTypes.Int,
				FenvitoColumnTypes.String,
				FenvitoColumnTypes.String,
				FenvitoColumnTypes.String,
				FenvitoColumnTypes.Decimal,
				FenvitoColumnTypes.Decimal,
				FenvitoColumnTypes.String,
				FenvitoColumnTypes.Date,
				FenvitoColumnTypes.String,
				FenvitoColumnTypes.String,
				FenvitoColumnTypes.String,
				FenvitoColumnTypes.Decimal,
				FenvitoColumnTypes.String,
				FenvitoColumnTypes.String,
				FenvitoColumnTypes.String,
				FenvitoColumnTypes.Date,
				FenvitoColumnTypes.String);

			// 14 types, matching the 14 columns of the simple list in designer order.
			lvEinfachBuchungListView.SetColumnTypes(
				FenvitoColumnTypes.Int,
				FenvitoColumnTypes.String,
				FenvitoColumnTypes.Date,
				FenvitoColumnTypes.String,
				FenvitoColumnTypes.String,
				FenvitoColumnTypes.String,
				FenvitoColumnTypes.String,
				FenvitoColumnTypes.Decimal,
				FenvitoColumnTypes.String,
				FenvitoColumnTypes.Decimal,
				FenvitoColumnTypes.Int,
				FenvitoColumnTypes.String,
				FenvitoColumnTypes.Date,
				FenvitoColumnTypes.String);
		}

		/// <summary>
		/// Rows of this list carry their BuchungID in Tag.
		/// </summary>
		public FenvitoListView EinfachBuchungListView { get { return lvEinfachBuchungListView; } }
		/// <summary>
		/// Rows of this list carry their BuchungvorgangID in Tag.
		/// </summary>
		public FenvitoListView DetailBuchungListView { get { return lvDetailBuchungListView; } }

		/// <summary>
		/// Overwritten on each detailed search. Unchecking the detailed view clears the list but
		/// leaves the last SQL here.
		/// </summary>
		private string queryDetailliert;
		/// <summary>
		/// The queries filter on its DB key, not its text. Changing the selection starts a search.
		/// </summary>
		private EditableComboBox cobJahr;
		private FenvitoLabel label1;

		/// <summary>
		/// Holds the SQL as last built by SucheBeginnen. It stays null until the simple view has
		/// been searched once.
		/// </summary>
		public string QueryEinfach { get { return queryEinfach; } }
		/// <summary>
		/// Returns the displayed text of the chosen year, not its JahrID key.
		/// </summary>
		public string Jahr { get { return cobJahr.Text; } }

		/// <summary>
		/// Holds the detailed SQL as last built. It stays null until the detailed view has been
		/// searched once.
		/// </summary>
		public string QueryDetailliert { get { return queryDetailliert; } }
		/// <summary>
		/// True whenever Infodruck is checked, even if a bound is 0 and the query therefore fell
		/// back to unprinted entries.
		/// </summary>
		public bool Wiederholung { get { return cbWiederholung.Checked; } }

		/// <summary>
		/// Overwritten on each simple search. Like queryDetailliert, it keeps its old value when
		/// its view is unchecked.
		/// </summary>
		private string queryEinfach;

		/// <summary>
		/// Runs a full search instead of moving focus to a field.
		/// </summary>
		public override void SuchfeldFokussieren()
		{
			SucheBeginnen();
		}

		/// <summary>
		/// A list switch does nothing in this panel.
		/// </summary>
		public override void Listenwechsel()
		{
		}

		/// <summary>
		/// Passes the "&lt;&gt;" button to the base class's OnErweitern.
		/// </summary>
		public override void Erweitern()
		{
			OnErweitern(buErweitern);
		}

		/// <summary>
		/// Uses the connection of User.Current, while the searches use the panel's dbConn.
		/// </summary>
		public void CobJahrFüllen()
		{
			// Fills the year list from Geschaeftsjahr, keyed by JahrID and shown as "begin  …
			// end".
			cobJahr.SetContent("Jahr", User.Current.Datenbankverbindung, "Geschaeftsjahr", "JahrID", "CONCAT(dateBeginn,'  …  ',dateEnde)");
		}

		/// <summary>
		/// Always null, because this panel shows two lists and names neither as the active one.
		/// </summary>
		public override FenvitoListView ActiveListView
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Bereinigen der verwendeten Ressourcen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components owns the delay timer created in InitializeComponent, so disposing it also
			// releases the timer.
			if (disposing && (components != null))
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
			this.components = new System.ComponentModel.Container();
			this.panel1 = new System.Windows.Forms.Panel();
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.cobJahr = new WindowsControlLibrary.EditableComboBox();
			this.laStapel = new WindowsControlLibrary.FenvitoLabel();
			this.tabControl1 = new WindowsControlLibrary.FenvitoTabControl();
			this.tabDetailliert = new System.Windows.Forms.TabPage();
			this.gbBuchung = new WindowsControlLibrary.FocusableGroupBox();
			this.lvDetailBuchungListView = new WindowsControlLibrary.FenvitoListView();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chMonatJahr = new System.Windows.Forms.ColumnHeader();
			this.chKonto = new System.Windows.Forms.ColumnHeader();
			this.chGegenkonto = new System.Windows.Forms.ColumnHeader();
			this.chUmsatzSoll = new System.Windows.Forms.ColumnHeader();
			this.chUmsatzHaben = new System.Windows.Forms.ColumnHeader();
			this.chBuchungstext = new System.Windows.Forms.ColumnHeader();
			this.chBelegDatum = new System.Windows.Forms.ColumnHeader();
			this.chBelegNr1 = new System.Windows.Forms.ColumnHeader();
			this.chBelegNr2 = new System.Windows.Forms.ColumnHeader();
			this.chSteuerSchl = new System.Windows.Forms.ColumnHeader();
			this.chSteuersatz = new System.Windows.Forms.ColumnHeader();
			this.chKST = new System.Windows.Forms.ColumnHeader();
			this.chKTR = new System.Windows.Forms.ColumnHeader();
			this.chErzeugt = new System.Windows.Forms.ColumnHeader();
			this.chDate = new System.Windows.Forms.ColumnHeader();
			this.chHerkunft = new System.Windows.Forms.ColumnHeader();
			this.tabEinfach = new System.Windows.Forms.TabPage();
			this.gbBuchungsjournal = new System.Windows.Forms.GroupBox();
			this.lvEinfachBuchungListView = new WindowsControlLibrary.FenvitoListView();
			this.chBuchsatz = new System.Windows.Forms.ColumnHeader();
			this.chMoJa = new System.Windows.Forms.ColumnHeader();
			this.chBelegdat = new System.Windows.Forms.ColumnHeader();
			this.chBelegNr = new System.Windows.Forms.ColumnHeader();
			this.chBuchungtext = new System.Windows.Forms.ColumnHeader();
			this.chSoll = new System.Windows.Forms.ColumnHeader();
			this.chHaben = new System.Windows.Forms.ColumnHeader();
			this.chBetrag = new System.Windows.Forms.ColumnHeader();
			this.chSteuerschlüssel = new System.Windows.Forms.ColumnHeader();
			this.chSteuer = new System.Windows.Forms.ColumnHeader();
			this.chSitzung = new System.Windows.Forms.ColumnHeader();
			this.chBenr2 = new System.Windows.Forms.ColumnHeader();
			this.chBuchdatum = new System.Windows.Forms.ColumnHeader();
			this.chHerkunft1 = new System.Windows.Forms.ColumnHeader();
			this.tbBis = new WindowsControlLibrary.IntegerTextBox();
			this.tbVon = new WindowsControlLibrary.IntegerTextBox();
			this.cbWiederholung = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbDetailliert = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbEinfach = new WindowsControlLibrary.FenvitoCheckBox();
			this.laBis = new WindowsControlLibrary.FenvitoLabel();
			this.laVon = new WindowsControlLibrary.FenvitoLabel();
			this.buErweitern = new System.Windows.Forms.Button();
			this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
			this.panel1.SuspendLayout();
			this.gbSuche.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabDetailliert.SuspendLayout();
			this.gbBuchung.SuspendLayout();
			this.tabEinfach.SuspendLayout();
			this.gbBuchungsjournal.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.gbSuche);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(496, 592);
			this.panel1.TabIndex = 18;
			// 
			// gbSuche
			// 
			this.gbSuche.Controls.Add(this.label1);
			this.gbSuche.Controls.Add(this.cobJahr);
			this.gbSuche.Controls.Add(this.laStapel);
			this.gbSuche.Controls.Add(this.tabControl1);
			this.gbSuche.Controls.Add(this.tbBis);
			this.gbSuche.Controls.Add(this.tbVon);
			this.gbSuche.Controls.Add(this.cbDetailliert);
			this.gbSuche.Controls.Add(this.cbEinfach);
			this.gbSuche.Controls.Add(this.laBis);
			this.gbSuche.Controls.Add(this.buErweitern);
			this.gbSuche.Controls.Add(this.laVon);
			this.gbSuche.Controls.Add(this.cbWiederholung);
			this.gbSuche.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbSuche.Location = new System.Drawing.Point(0, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(496, 592);
			this.gbSuche.TabIndex = 0;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = "Suche";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(7, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(152, 21);
			this.label1.TabIndex = 24;
			this.label1.Text = "Geschäftsjahr";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobJahr
			// 
			this.cobJahr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobJahr.IsReadOnly = false;
			this.cobJahr.Location = new System.Drawing.Point(184, 16);
			this.cobJahr.Name = "cobJahr";
			this.cobJahr.Size = new System.Drawing.Size(208, 23);
			this.cobJahr.Sorted = true;
			this.cobJahr.TabIndex = 0;
			this.cobJahr.SelectedIndexChanged += new System.EventHandler(this.cobJahr_SelectedIndexChanged);
			// 
			// laStapel
			// 
			this.laStapel.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.laStapel.Location = new System.Drawing.Point(11, 112);
			this.laStapel.Name = "laStapel";
			this.laStapel.Size = new System.Drawing.Size(477, 21);
			this.laStapel.TabIndex = 7;
			this.laStapel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tabControl1.ControlGuid = new System.Guid("e3520db0-9286-4982-9f12-8a5733191a60");
			this.tabControl1.Controls.Add(this.tabDetailliert);
			this.tabControl1.Controls.Add(this.tabEinfach);
			this.tabControl1.Location = new System.Drawing.Point(3, 136);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(485, 448);
			this.tabControl1.TabIndex = 8;
			// 
			// tabDetailliert
			// 
			this.tabDetailliert.Controls.Add(this.gbBuchung);
			this.tabDetailliert.Location = new System.Drawing.Point(4, 24);
			this.tabDetailliert.Name = "tabDetailliert";
			this.tabDetailliert.Size = new System.Drawing.Size(477, 420);
			this.tabDetailliert.TabIndex = 2;
			this.tabDetailliert.Text = "Detailliert";
			// 
			// gbBuchung
			// 
			this.gbBuchung.Controls.Add(this.lvDetailBuchungListView);
			this.gbBuchung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbBuchung.ForeColor = System.Drawing.Color.Black;
			this.gbBuchung.Location = new System.Drawing.Point(0, 0);
			this.gbBuchung.Name = "gbBuchung";
			this.gbBuchung.Size = new System.Drawing.Size(477, 420);
			this.gbBuchung.TabIndex = 0;
			this.gbBuchung.TabStop = false;
			this.gbBuchung.Text = "Buchungsjournal";
			// 
			// lvDetailBuchungListView
			// 
			this.lvDetailBuchungListView.AllowColumnReorder = true;
			this.lvDetailBuchungListView.BackColor = System.Drawing.Color.Beige;
			this.lvDetailBuchungListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chMonatJahr,
            this.chKonto,
            this.chGegenkonto,
            this.chUmsatzSoll,
            this.chUmsatzHaben,
            this.chBuchungstext,
            this.chBelegDatum,
            this.chBelegNr1,
            this.chBelegNr2,
            this.chSteuerSchl,
            this.chSteuersatz,
            this.chKST,
            this.chKTR,
            this.chErzeugt,
            this.chDate,
            this.chHerkunft});
			this.lvDetailBuchungListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvDetailBuchungListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvDetailBuchungListView.FullRowSelect = true;
			this.lvDetailBuchungListView.GridLines = true;
			this.lvDetailBuchungListView.HideSelection = false;
			this.lvDetailBuchungListView.Location = new System.Drawing.Point(3, 17);
			this.lvDetailBuchungListView.MultiSelect = true;
			this.lvDetailBuchungListView.Name = "lvDetailBuchungListView";
			this.lvDetailBuchungListView.Protected = true;
			this.lvDetailBuchungListView.Size = new System.Drawing.Size(471, 400);
			this.lvDetailBuchungListView.TabIndex = 0;
			this.lvDetailBuchungListView.UseCompatibleStateImageBehavior = false;
			this.lvDetailBuchungListView.View = System.Windows.Forms.View.Details;
			this.lvDetailBuchungListView.FenvitoFontHeight = 14;
			// 
			// chNummer
			// 
			this.chNummer.Text = "Buchsatznr.";
			this.chNummer.Width = 75;
			// 
			// chMonatJahr
			// 
			this.chMonatJahr.Text = "Mon/Jahr";
			this.chMonatJahr.Width = 65;
			// 
			// chKonto
			// 
			this.chKonto.Text = "Konto";
			this.chKonto.Width = 62;
			// 
			// chGegenkonto
			// 
			this.chGegenkonto.Text = "Gegenkonto";
			this.chGegenkonto.Width = 79;
			// 
			// chUmsatzSoll
			// 
			this.chUmsatzSoll.Text = "Umsatz Soll";
			this.chUmsatzSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chUmsatzSoll.Width = 78;
			// 
			// chUmsatzHaben
			// 
			this.chUmsatzHaben.Text = "Umsatz Haben";
			this.chUmsatzHaben.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chUmsatzHaben.Width = 94;
			// 
			// chBuchungstext
			// 
			this.chBuchungstext.Text = "Buchungstext";
			this.chBuchungstext.Width = 108;
			// 
			// chBelegDatum
			// 
			this.chBelegDatum.Text = "Belegdatum";
			// 
			// chBelegNr1
			// 
			this.chBelegNr1.Text = "Belegnr.";
			// 
			// chBelegNr2
			// 
			this.chBelegNr2.Text = "Belegnr.2";
			// 
			// chSteuerSchl
			// 
			this.chSteuerSchl.Text = "Steuerschlüssel";
			// 
			// chSteuersatz
			// 
			this.chSteuersatz.Text = "Steuersatz %";
			this.chSteuersatz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chKST
			// 
			this.chKST.Text = "Kostenstelle";
			// 
			// chKTR
			// 
			this.chKTR.Text = "Kostenträger";
			// 
			// chErzeugt
			// 
			this.chErzeugt.Text = "Erzeugt";
			// 
			// chDate
			// 
			this.chDate.Text = "Buchungsdatum";
			// 
			// chHerkunft
			// 
			this.chHerkunft.Text = "Herkunft";
			// 
			// tabEinfach
			// 
			this.tabEinfach.Controls.Add(this.gbBuchungsjournal);
			this.tabEinfach.Location = new System.Drawing.Point(4, 24);
			this.tabEinfach.Name = "tabEinfach";
			this.tabEinfach.Size = new System.Drawing.Size(477, 420);
			this.tabEinfach.TabIndex = 1;
			this.tabEinfach.Text = "Einfach";
			this.tabEinfach.Visible = false;
			// 
			// gbBuchungsjournal
			// 
			this.gbBuchungsjournal.Controls.Add(this.lvEinfachBuchungListView);
			this.gbBuchungsjournal.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbBuchungsjournal.Location = new System.Drawing.Point(0, 0);
			this.gbBuchungsjournal.Name = "gbBuchungsjournal";
			this.gbBuchungsjournal.Size = new System.Drawing.Size(477, 420);
			this.gbBuchungsjournal.TabIndex = 1;
			this.gbBuchungsjournal.TabStop = false;
			this.gbBuchungsjournal.Text = "Buchungsjournal";
			// 
			// lvEinfachBuchungListView
			// 
			this.lvEinfachBuchungListView.AllowColumnReorder = true;
			this.lvEinfachBuchungListView.BackColor = System.Drawing.Color.Beige;
			this.lvEinfachBuchungListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBuchsatz,
            this.chMoJa,
            this.chBelegdat,
            this.chBelegNr,
            this.chBuchungtext,
            this.chSoll,
            this.chHaben,
            this.chBetrag,
            this.chSteuerschlüssel,
            this.chSteuer,
            this.chSitzung,
            this.chBenr2,
            this.chBuchdatum,
            this.chHerkunft1});
			this.lvEinfachBuchungListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvEinfachBuchungListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvEinfachBuchungListView.FullRowSelect = true;
			this.lvEinfachBuchungListView.GridLines = true;
			this.lvEinfachBuchungListView.HideSelection = false;
			this.lvEinfachBuchungListView.Location = new System.Drawing.Point(3, 17);
			this.lvEinfachBuchungListView.MultiSelect = true;
			this.lvEinfachBuchungListView.Name = "lvEinfachBuchungListView";
			this.lvEinfachBuchungListView.Protected = true;
			this.lvEinfachBuchungListView.Size = new System.Drawing.Size(471, 400);
			this.lvEinfachBuchungListView.TabIndex = 1;
			this.lvEinfachBuchungListView.UseCompatibleStateImageBehavior = false;
			this.lvEinfachBuchungListView.View = System.Windows.Forms.View.Details;
			this.lvEinfachBuchungListView.FenvitoFontHeight = 14;
			// 
			// chBuchsatz
			// 
			this.chBuchsatz.Text = "Buch.Nr.";
			this.chBuchsatz.Width = 59;
			// 
			// chMoJa
			// 
			this.chMoJa.Text = "Mon/Jahr";
			this.chMoJa.Width = 65;
			// 
			// chBelegdat
			// 
			this.chBelegdat.Text = "Belegdatum";
			this.chBelegdat.Width = 79;
			// 
			// chBelegNr
			// 
			this.chBelegNr.Text = "Belegnr.";
			this.chBelegNr.Width = 65;
			// 
			// chBuchungtext
			// 
			this.chBuchungtext.Text = "Buchungstext";
			this.chBuchungtext.Width = 100;
			// 
			// chSoll
			// 
			this.chSoll.Text = "Konto Soll";
			this.chSoll.Width = 68;
			// 
			// chHaben
			// 
			this.chHaben.Text = "Konto Haben";
			this.chHaben.Width = 65;
			// 
			// chBetrag
			// 
			this.chBetrag.Text = "Betrag";
			this.chBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chBetrag.Width = 70;
			// 
			// chSteuerschlüssel
			// 
			this.chSteuerschlüssel.Text = "Steuerschlüssel";
			this.chSteuerschlüssel.Width = 50;
			// 
			// chSteuer
			// 
			this.chSteuer.Text = "Steuer";
			this.chSteuer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chSteuer.Width = 55;
			// 
			// chSitzung
			// 
			this.chSitzung.Text = "Sitzung";
			this.chSitzung.Width = 48;
			// 
			// chBenr2
			// 
			this.chBenr2.Text = "Belegnr.2";
			// 
			// chBuchdatum
			// 
			this.chBuchdatum.Text = "Buchungsdatum";
			this.chBuchdatum.Width = 70;
			// 
			// chHerkunft1
			// 
			this.chHerkunft1.Text = "Herkunft";
			// 
			// tbBis
			// 
			this.tbBis.BackColor = System.Drawing.SystemColors.Window;
			this.tbBis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBis.Location = new System.Drawing.Point(308, 80);
			this.tbBis.MaxLength = 10;
			this.tbBis.MinValue = 0;
			this.tbBis.Name = "tbBis";
			this.tbBis.Size = new System.Drawing.Size(84, 21);
			this.tbBis.TabIndex = 5;
			this.tbBis.Validated += new System.EventHandler(this.tbBis_Validated);
			// 
			// tbVon
			// 
			this.tbVon.BackColor = System.Drawing.SystemColors.Window;
			this.tbVon.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbVon.Location = new System.Drawing.Point(184, 80);
			this.tbVon.MaxLength = 10;
			this.tbVon.MinValue = 0;
			this.tbVon.Name = "tbVon";
			this.tbVon.Size = new System.Drawing.Size(84, 21);
			this.tbVon.TabIndex = 4;
			this.tbVon.Validated += new System.EventHandler(this.tbVon_Validated);
			// 
			// cbWiederholung
			// 
			this.cbWiederholung.Location = new System.Drawing.Point(8, 80);
			this.cbWiederholung.Name = "cbWiederholung";
			this.cbWiederholung.Size = new System.Drawing.Size(78, 21);
			this.cbWiederholung.TabIndex = 3;
			this.cbWiederholung.Text = "Infodruck";
			this.cbWiederholung.CheckedChanged += new System.EventHandler(this.cbWiederholung_CheckedChanged);
			// 
			// cbDetailliert
			// 
			this.cbDetailliert.Location = new System.Drawing.Point(8, 48);
			this.cbDetailliert.Name = "cbDetailliert";
			this.cbDetailliert.Size = new System.Drawing.Size(208, 21);
			this.cbDetailliert.TabIndex = 1;
			this.cbDetailliert.Text = "Detailliert";
			this.cbDetailliert.CheckedChanged += new System.EventHandler(this.cbDetailliert_CheckedChanged);
			// 
			// cbEinfach
			// 
			this.cbEinfach.Location = new System.Drawing.Point(240, 48);
			this.cbEinfach.Name = "cbEinfach";
			this.cbEinfach.Size = new System.Drawing.Size(208, 21);
			this.cbEinfach.TabIndex = 2;
			this.cbEinfach.Text = "Einfach";
			this.cbEinfach.CheckedChanged += new System.EventHandler(this.cbEinfach_CheckedChanged);
			// 
			// laBis
			// 
			this.laBis.Location = new System.Drawing.Point(276, 80);
			this.laBis.Name = "laBis";
			this.laBis.Size = new System.Drawing.Size(24, 21);
			this.laBis.TabIndex = 23;
			this.laBis.Text = "bis";
			this.laBis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laVon
			// 
			this.laVon.Location = new System.Drawing.Point(80, 80);
			this.laVon.Name = "laVon";
			this.laVon.Size = new System.Drawing.Size(100, 21);
			this.laVon.TabIndex = 21;
			this.laVon.Text = ": Buchungen von";
			this.laVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(400, 80);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(88, 23);
			this.buErweitern.TabIndex = 6;
			this.buErweitern.Text = "<>";
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			// 
			// suchVerzögerungsTimer
			// 
			this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
			// 
			// BuchungsjournalSuchPanel
			// 
			this.Controls.Add(this.panel1);
			this.Name = "BuchungsjournalSuchPanel";
			this.Size = new System.Drawing.Size(496, 592);
			this.panel1.ResumeLayout(false);
			this.gbSuche.ResumeLayout(false);
			this.gbSuche.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.tabDetailliert.ResumeLayout(false);
			this.gbBuchung.ResumeLayout(false);
			this.tabEinfach.ResumeLayout(false);
			this.gbBuchungsjournal.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Suche starten
		/// </summary>
		public override void SucheBeginnen()
		{
			// Returns without touching the lists or raising AuswahlGeändert.
			if (user == null)
				return;

			// eStapelKennzeichen 0 marks entries still in the batch. The lists below only show 1,
			// posted entries. This count feeds only the warning label.
			string query2 = " select count(*) from buchung where eStapelKennzeichen = " + (int)StapelKennzeichenTyp.Stapel;
			// The count is returned as text and parsed. Text that is not a number makes int.Parse
			// throw before either list changes.
			int stapelanzahl = int.Parse(dbConn.gettext(query2));
			// For example, a count of 3 is inserted into {0}, giving "( 3 )".
			if (stapelanzahl > 0)
				laStapel.Text = Sprachtools.Translate("Achtung! Es existieren noch Buchungen im Stapel ( {0} )", stapelanzahl);
			else
				laStapel.Text = Sprachtools.Translate("Es existieren keine Buchungen im Stapel");


			// The detailed view is rebuilt only when its box is checked.
			if (cbDetailliert.Checked)
			{
				// Reaches the fiscal year through the Buchung's own PeriodeID. The simple query
				// reaches it through the Sitzung instead.
				queryDetailliert = " select BuchungvorgangID,eHerkunft, bv.Nummer as Nummer, Monat, Jahr, eKontoArtKonto, Konto, eKontoArtGegenKonto, GegenKonto, fpUmsatzSoll, fpUmsatzHaben,dateAktDatum,  bv.aBuchungsText as text, dateBelegDatum, bv.aBelegNr1, bv.aBelegNr2, ss.Nummer as stSchl, kst.Nummer as kst, ktr.Nummer as ktr, b.dateaktDatum,   us.aVName as VName, us.aName as Name, bv.fpSteuersatz as Steuersatz from Buchungsvorgang bv  left join buchung b on b.buchungID = bv.buchungID left join user us on b.BearbeiterID = us.UserID  left join steuerschluessel ss on bv.SteuerschluesselID = ss.SteuerschluesselID  left join kostenstelle kst on kst.KostenstelleID = bv.KostenstelleID and kst.eTyp=" + (int)KstKtrTyp.Kostenstelle + " left join kostenstelle ktr on ktr.KostenstelleID = bv.KostentraegerID and ktr.eTyp=" + (int)KstKtrTyp.Kostenträger + " left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID  left join geschaeftsjahr gj on bp.JahrID = gj.JahrID  where b.eStapelKennzeichen = " + (int)StapelKennzeichenTyp.Verbucht + " and gj.JahrID =" + cobJahr.GetSelectedValueDBKey();
				// A number range applies only when Infodruck is checked and both bounds are above
				// 0. Both ends are included, so 10 to 20 gives up to 11 entries, and "from"
				// greater than "to" gives none. Otherwise only entries with bGedruckt = 0 are
				// listed.
				if (cbWiederholung.Checked && tbBis.Value > 0 && tbVon.Value > 0)
				{
					// With Von 10 and Bis 20 this appends " and b.Nummer >=10 and b.Nummer <=20".
					// The test is on the Buchung number b.Nummer, while the Buchsatznr. column
					// shows bv.Nummer, so the displayed numbers need not lie within the bounds.
					this.queryDetailliert += " and b.Nummer >=" + tbVon.Value + " and b.Nummer <=" + tbBis.Value;
				}
				else
				{
					queryDetailliert += " and b.bGedruckt = 0";
				}

				IDataReaderEx dr;


				// 100 is only the starting capacity; the list grows with the result.
				List<ListViewItem> items = new List<ListViewItem>(100);
				// The reader is opened outside the try, so if opening fails there is nothing to
				// dispose.
				dr = dbConn.getResultReaderEx(this.queryDetailliert);
				try
				{
					while (dr.Read())
					{
						// Creates one empty subitem per column, so every chX.Index below can be
						// written. Index is the position in the Columns collection, so user column
						// reordering does not shift it.
						ListViewItem item = new ListViewItem(new string[lvDetailBuchungListView.Columns.Count]);
						item.SubItems[chNummer.Index].Text = dr.GetInt32("Nummer").ToString();
						item.SubItems[chMonatJahr.Index].Text = Sprachtools.Translate("{0} / {1}", dr.GetString("Monat"), dr.GetString("Jahr"));
						// The account-type text from KontoArt is put directly before the account
						// number, with no separator.
						item.SubItems[chKonto.Index].Text = Sprachtools.Translate("{0}{1}", KontoArt.GetByID(dr.GetInt32("eKontoArtKonto")), dr.GetString("Konto"));
						item.SubItems[chGegenkonto.Index].Text = Sprachtools.Translate("{0}{1}", KontoArt.GetByID(dr.GetInt32("eKontoArtGegenKonto")), dr.GetString("GegenKonto"));
						// "n2" follows the current culture. 1234.5 shows as 1,234.50 under an
						// English culture and as 1.234,50 under a German one.
						item.SubItems[chUmsatzSoll.Index].Text = dr.GetDecimal("fpUmsatzSoll").ToString("n2");
						item.SubItems[chUmsatzHaben.Index].Text = dr.GetDecimal("fpUmsatzHaben").ToString("n2");
						item.SubItems[chBuchungstext.Index].Text = dr.GetString("text");
						// Short date in the current culture.
						item.SubItems[chBelegDatum.Index].Text = dr.GetDateTime("dateBelegDatum").ToShortDateString();
						item.SubItems[chDate.Index].Text = dr.GetDateTime("dateAktDatum").ToShortDateString();
						item.SubItems[chBelegNr1.Index].Text = dr.GetString("aBelegNr1");
						item.SubItems[chBelegNr2.Index].Text = dr.GetString("aBelegNr2");
						item.SubItems[chSteuerSchl.Index].Text = dr.GetString("stSchl");
						item.SubItems[chKST.Index].Text = dr.GetString("kst");
						item.SubItems[chKTR.Index].Text = dr.GetString("ktr");
						// First and last name are joined with two spaces.
						item.SubItems[chErzeugt.Index].Text = Sprachtools.Translate("{0}  {1}", dr.GetString("VName"), dr.GetString("Name"));
						item.SubItems[chSteuersatz.Index].Text = dr.GetDecimal("Steuersatz").ToString("n2");
						// Shows the Herkunft member name. A stored value with no named member
						// shows as its number.
						item.SubItems[chHerkunft.Index].Text = ((Herkunft)dr.GetInt32("eHerkunft")).ToString();

						// Tag holds the BuchungvorgangID. In the simple list it holds the
						// BuchungID instead.
						item.Tag = dr.GetInt32("BuchungvorgangID");
						items.Add(item);
					}
				}
				finally
				{
					if (dr != null) dr.Dispose();
				}


				// The old rows are replaced only after the reader has been read to the end, so a
				// failure while reading leaves the previous rows shown.
				lvDetailBuchungListView.Items.Clear();
				lvDetailBuchungListView.BeginUpdate();
				lvDetailBuchungListView.Items.AddRange(items.ToArray());
				lvDetailBuchungListView.EndUpdate();

				// Scrolls to the last row. This is skipped on an empty list, where index -1 would
				// be out of range.
				if (lvDetailBuchungListView.Items.Count > 0)
					lvDetailBuchungListView.EnsureVisible(lvDetailBuchungListView.Items.Count - 1);
			}
			else
				lvDetailBuchungListView.Items.Clear();


			// The simple view is rebuilt only when its box is checked.
			if (cbEinfach.Checked)
			{
				// Uses the same posted-entry and year filter as the detailed query, but starts
				// from Buchung. The tax is the sum of the three tax amounts.
				this.queryEinfach = " select BuchungID, eHerkunft,dateBelegDatum, KontoSoll,  KontoHaben, aBuchungText, ss.Nummer as stSchl, fpBetrag, eKontoArtSoll, eKontoArtHaben, si.Nummer as sitzung, aBelegNr1, aBelegNr2,dateAktDatum,  (fpSteuerBetrag1+fpSteuerBetrag2+fpSteuerBetrag3) as steuer ,Monat, Jahr, b.Nummer as Nummer from Buchung b left join steuerschluessel ss on b.SteuerschluesselID1 = ss.SteuerschluesselID  left join sitzung si on b.SitzungID = si.SitzungID  left join buchungsperiode bp on si.PeriodeID = bp.PeriodeID  left join geschaeftsjahr gj on bp.JahrID = gj.JahrID  where b.eStapelKennzeichen = " + (int)StapelKennzeichenTyp.Verbucht + " and gj.JahrID =" + cobJahr.GetSelectedValueDBKey();
				// Same range rule as the detailed view: both bounds above 0 and inclusive.
				// Otherwise only unprinted entries are listed.
				if (cbWiederholung.Checked && tbBis.Value > 0 && tbVon.Value > 0)
				{
					// Example: Von 3 and Bis 3 lists only Buchung number 3.
					this.queryEinfach += "  and b.Nummer >=" + tbVon.Value + " and b.Nummer <=" + tbBis.Value;
				}
				else
				{
					queryEinfach += " and b.bGedruckt = 0";
				}

				List<ListViewItem> items = new List<ListViewItem>(100);
				// Unlike the detailed branch, the reader is opened in its declaration. A failure
				// here also leaves dr unassigned, so there is nothing to dispose.
				IDataReaderEx dr = dbConn.getResultReaderEx(this.queryEinfach);
				try
				{
					while (dr.Read())
					{
						// One empty subitem per column, so each indexed write below has a target.
						ListViewItem item = new ListViewItem(new string[lvEinfachBuchungListView.Columns.Count]);

						item.SubItems[chBuchsatz.Index].Text = dr.GetInt32("Nummer").ToString();
						item.SubItems[chMoJa.Index].Text = Sprachtools.Translate("{0} / {1}", dr.GetString("Monat"), dr.GetString("Jahr"));
						item.SubItems[chBelegdat.Index].Text = dr.GetDateTime("dateBelegDatum").ToShortDateString();
						item.SubItems[chBelegNr.Index].Text = dr.GetString("aBelegNr1");
						item.SubItems[chSoll.Index].Text = Sprachtools.Translate("{0}{1}", KontoArt.GetByID(dr.GetInt32("eKontoArtSoll")), dr.GetString("KontoSoll"));
						item.SubItems[chHaben.Index].Text = Sprachtools.Translate("{0}{1}", KontoArt.GetByID(dr.GetInt32("eKontoArtHaben")), dr.GetString("KontoHaben"));
						item.SubItems[chBetrag.Index].Text = dr.GetDecimal("fpBetrag").ToString("n2");
						// steuer is fpSteuerBetrag1 + fpSteuerBetrag2 + fpSteuerBetrag3. For
						// example, 19 + 0 + 0 shows as 19.00.
						item.SubItems[chSteuer.Index].Text = dr.GetDecimal("steuer").ToString("n2");
						item.SubItems[chBuchungtext.Index].Text = dr.GetString("aBuchungText");
						// Here the tax key number is read as an integer, while the detailed view
						// reads the same alias as a string.
						item.SubItems[chSteuerschlüssel.Index].Text = dr.GetInt32("stSchl").ToString();
						// The Sitzung number is shown as text. It comes from the same join that
						// leads to the fiscal year.
						item.SubItems[chSitzung.Index].Text = dr.GetString("sitzung");
						item.SubItems[chBenr2.Index].Text = dr.GetString("aBelegNr2");
						item.SubItems[chBuchdatum.Index].Text = dr.GetDateTime("dateAktDatum").ToShortDateString();
						item.SubItems[chHerkunft1.Index].Text = ((Herkunft)dr.GetInt32("eHerkunft")).ToString();


						// The simple list is tagged with BuchungID, not with a Buchungsvorgang
						// key.
						item.Tag = dr.GetInt32("BuchungID");

						items.Add(item);
					}
				}
				finally
				{
					if (dr != null) dr.Dispose();
				}

				// Here the clear happens inside BeginUpdate/EndUpdate, so the list redraws once.
				lvEinfachBuchungListView.BeginUpdate();
				lvEinfachBuchungListView.Items.Clear();
				lvEinfachBuchungListView.Items.AddRange(items.ToArray());
				lvEinfachBuchungListView.EndUpdate();

				// Scrolls to the newest row, and only when there is one.
				if (lvEinfachBuchungListView.Items.Count > 0)
					lvEinfachBuchungListView.EnsureVisible(lvEinfachBuchungListView.Items.Count - 1);
			}
			else
				lvEinfachBuchungListView.Items.Clear();


			// Raised after both lists are refilled or cleared, even when neither view is checked.
			if (AuswahlGeändert != null)
				AuswahlGeändert(this, new EventArgs());
		}

		#region Events

		/// <summary>
		/// Stopping first also drops any further ticks that were waiting while the search ran.
		/// </summary>
		private void suchVerzögerungsTimer_Tick(object sender, EventArgs e)
		{
			// Stopped first, so each tick runs only one search.
			suchVerzögerungsTimer.Stop();
			SucheBeginnen();
		}

		/// <summary>
		/// Shows or hides the range inputs. Checking the box only moves focus, and the search waits
		/// until both bounds are validated. Unchecking searches again at once for unprinted
		/// entries.
		/// </summary>
		private void cbWiederholung_CheckedChanged(object sender, EventArgs e)
		{
			if (cbWiederholung.Checked)
			{
				tbBis.Visible = true;
				tbVon.Visible = true;
				laVon.Visible = true;
				laBis.Visible = true;
				// Only focus moves here. No search runs until both bounds pass the check in the
				// Validated handlers.
				tbVon.Focus();
			}
			else
			{
				tbBis.Visible = false;
				tbVon.Visible = false;
				laVon.Visible = false;
				laBis.Visible = false;
				// The constructor calls this handler with null arguments, so this search also runs
				// during construction.
				SucheBeginnen();
			}
		}

		private void buErweitern_Click(object sender, EventArgs e)
		{
			// Goes through the public Erweitern, so a click and an outside call behave the same.
			Erweitern();
		}

		/// <summary>
		/// Searches only once both bounds are above 0, so entering the first bound alone does not
		/// search.
		/// </summary>
		private void tbVon_Validated(object sender, EventArgs e)
		{
			// With Von 5 and Bis 0 nothing happens. Once Bis is validated as 8, the search lists
			// numbers 5 through 8.
			if (tbVon.Value > 0 && tbBis.Value > 0)
				SucheBeginnen();
		}

		/// <summary>
		/// Same condition as for the lower bound. Either field may be filled last.
		/// </summary>
		private void tbBis_Validated(object sender, EventArgs e)
		{
			// Whichever bound is validated last starts the search.
			if (tbVon.Value > 0 && tbBis.Value > 0)
				SucheBeginnen();
		}

		private void cbDetailliert_CheckedChanged(object sender, EventArgs e)
		{
			// Toggling either view rebuilds both lists, not only the toggled one.
			SucheBeginnen();
		}

		private void cbEinfach_CheckedChanged(object sender, EventArgs e)
		{
			// Checking the simple view rebuilds its list, and also the detailed list if that one
			// is checked.
			SucheBeginnen();
		}

		private void cobJahr_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The new year applies to both queries, through JahrID.
			SucheBeginnen();
		}

		#endregion
	}
}
