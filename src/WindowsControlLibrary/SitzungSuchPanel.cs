/*
 * A search panel that queries sessions (Sitzung) from the database connection and user inherited
 * from SuchPanel, and fills the upper list with at most 100 matches. Changing the field combo,
 * switching a radio button and typing (through a 500 ms timer) all end in SucheBeginnen, which
 * reads the current text and field from the controls. Item Tags carry database keys: SitzungID for
 * sessions and BuchungID for bookings. SitzungBuchungFüllen takes a SitzungID and fills the lower
 * list with that session's bookings. Listenwechsel and ActiveListView switch between the two lists
 * by focus.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Data;
using WindowsControlLibrary.SpecialControls;
using Fenvito.Globalization;


namespace WindowsControlLibrary
{
	#region SitzungSuchPanel
	public class SitzungSuchPanel : SuchPanel
	{
		private const string Betrag = "Betrag";
		private const string AlleFelder = "Alle Felder";
		private const string Datum = "Datum";
		private const string Bearbeiter = "Bearbeiter";
		private const string Bezeichnung = "Bezeichnung";
		/// <summary>
		/// Holds the text "Sitzung-Nummer" that is shown in the combo and matched in the switch,
		/// not a table or column name.
		/// </summary>
		private const string Sitzung = "Sitzung-Nummer";
		private const string Kontonummer = "Kto.Nummer";
		private Panel panel1;
		public GroupBox groupBox1;
		public FenvitoTextBox tbSuchText;
		private FenvitoLabel label1;
		private FenvitoComboBox cobSuchFelder;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Created with the components container in InitializeComponent, so Dispose also releases
		/// this timer.
		/// </summary>
		private Timer suchVerzögerungsTimer;
		public FenvitoTabControl tabControl1;
		private GroupBox groupBox3;
		private GroupBox gbSitzung;
		private ColumnHeader chAnfangDatum;
		private ColumnHeader chDatumEnde;
		private ColumnHeader chSitzungID;
		private ColumnHeader chBezeichnung;
		private ColumnHeader chBearbeiter;
		private FenvitoListView lvSitzungListView;
		public TabPage tabSitzung;
		public RadioButton raOffenSitzungen;
		private RadioButton raalleSitzung;
		private FenvitoSplitter splSitzung;
		private GroupBox gbBuchungen;
		private FenvitoListView lvBuchungListView;
		private ColumnHeader chBearbeiterE;
		private ColumnHeader chPeriode;
		private ColumnHeader chStatus;
		private ColumnHeader chBNummer;
		private ColumnHeader chBDatum;
		private ColumnHeader chKontoSoll;
		private ColumnHeader chKontoHaben;
		private ColumnHeader chText;
		private ColumnHeader chSTSchl;
		private ColumnHeader chBetrag;

		public SuchergebnisLabel tbSearchResult;
		private int displayMax = 5000;
		private Button buErweitern;

		public int DisplayMax
		{
			get { return displayMax; }
			set { displayMax = value; }
		}

        
		/// <summary>
		/// Each item's Tag in this list holds the BuchungID set in SitzungBuchungFüllen.
		/// </summary>
		public FenvitoListView BuchungListView
		{
			get { return lvBuchungListView; }
		}

		public SitzungSuchPanel()
		{
			// The combo must be filled before its Text is set, because a DropDownList only accepts
			// Text that matches an existing item.
			InitializeComponent();
			cobSuchFelder.Items.Clear();
			cobSuchFelder.Items.Add(AlleFelder);
			cobSuchFelder.Items.Add(Datum);
			cobSuchFelder.Items.Add(Sitzung);
			cobSuchFelder.Items.Add(Bearbeiter);
			cobSuchFelder.Items.Add(Bezeichnung);
			// Setting Text on a DropDownList selects the item and raises SelectedIndexChanged,
			// which calls SucheBeginnen. dbConn may still be null at that point, which the guard
			// in SucheBeginnen absorbs.
			cobSuchFelder.Text = SitzungSuchPanel.AlleFelder;

			// The type arrays must follow the designer's column order. The bookings list has 7
			// columns and the session list has 8.
			BuchungListView.SetColumnTypes(new[] { FenvitoColumnTypes.Integer, FenvitoColumnTypes.Date, FenvitoColumnTypes.String, FenvitoColumnTypes.String,FenvitoColumnTypes.String, FenvitoColumnTypes.String,FenvitoColumnTypes.String});
			lvSitzungListView.SetColumnTypes(new[] { FenvitoColumnTypes.Integer, FenvitoColumnTypes.String, FenvitoColumnTypes.String, FenvitoColumnTypes.String, FenvitoColumnTypes.Date, FenvitoColumnTypes.String,  FenvitoColumnTypes.Date, FenvitoColumnTypes.String });
		}
		
        
		public override void SuchfeldFokussieren()
		{
			tbSuchText.Focus();
		}
		//LVSitzung
		public FenvitoListView SitzungListView
		{
			get { return this.lvSitzungListView; }
		}

		public override void Listenwechsel()
		{
			// Each call moves focus to the other list and selects its first row if there is one.
			if (!lvSitzungListView.Focused)
			{
				lvSitzungListView.Focus();
				lvSitzungListView.Select();
				// Without this check, Items[0] would throw on an empty list.
				if (lvSitzungListView.Items.Count > 0)
					lvSitzungListView.Items[0].Selected = true;
			}
			else
			{
				lvBuchungListView.Focus();
				lvBuchungListView.Select();
				if (lvBuchungListView.Items.Count > 0)
					lvBuchungListView.Items[0].Selected = true;
			}
		}
		public override FenvitoListView ActiveListView
		{
			get
			{
				// Any state other than a focused session list counts as the bookings list.
				if (lvSitzungListView.Focused)
					return lvSitzungListView;
				
				else
					return this.lvBuchungListView;
			}
		}
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components owns the search timer, so disposing it also stops and frees that timer.
			if (disposing)
				if (components != null) components.Dispose();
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
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.tabControl1 = new WindowsControlLibrary.FenvitoTabControl();
			this.tabSitzung = new System.Windows.Forms.TabPage();
			this.gbBuchungen = new System.Windows.Forms.GroupBox();
			this.lvBuchungListView = new WindowsControlLibrary.FenvitoListView();
			this.chBNummer = new System.Windows.Forms.ColumnHeader();
			this.chBDatum = new System.Windows.Forms.ColumnHeader();
			this.chKontoSoll = new System.Windows.Forms.ColumnHeader();
			this.chKontoHaben = new System.Windows.Forms.ColumnHeader();
			this.chText = new System.Windows.Forms.ColumnHeader();
			this.chSTSchl = new System.Windows.Forms.ColumnHeader();
			this.chBetrag = new System.Windows.Forms.ColumnHeader();
			this.splSitzung = new WindowsControlLibrary.FenvitoSplitter();
			this.gbSitzung = new System.Windows.Forms.GroupBox();
			this.lvSitzungListView = new WindowsControlLibrary.FenvitoListView();
			this.chSitzungID = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chPeriode = new System.Windows.Forms.ColumnHeader();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.chAnfangDatum = new System.Windows.Forms.ColumnHeader();
			this.chBearbeiter = new System.Windows.Forms.ColumnHeader();
			this.chDatumEnde = new System.Windows.Forms.ColumnHeader();
			this.chBearbeiterE = new System.Windows.Forms.ColumnHeader();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
			this.raOffenSitzungen = new System.Windows.Forms.RadioButton();
			this.raalleSitzung = new System.Windows.Forms.RadioButton();
			this.tbSuchText = new WindowsControlLibrary.FenvitoTextBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.cobSuchFelder = new WindowsControlLibrary.FenvitoComboBox();
			this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
			this.buErweitern = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabSitzung.SuspendLayout();
			this.gbBuchungen.SuspendLayout();
			this.gbSitzung.SuspendLayout();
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
			this.panel1.Size = new System.Drawing.Size(432, 568);
			this.panel1.TabIndex = 18;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.tabControl1);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox3.Location = new System.Drawing.Point(0, 104);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(432, 464);
			this.groupBox3.TabIndex = 1;
			this.groupBox3.TabStop = false;
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabSitzung);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.ItemSize = new System.Drawing.Size(86, 18);
			this.tabControl1.Location = new System.Drawing.Point(3, 17);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(426, 444);
			this.tabControl1.TabIndex = 15;
			// 
			// tabSitzung
			// 
			this.tabSitzung.Controls.Add(this.gbBuchungen);
			this.tabSitzung.Controls.Add(this.splSitzung);
			this.tabSitzung.Controls.Add(this.gbSitzung);
			this.tabSitzung.Location = new System.Drawing.Point(4, 22);
			this.tabSitzung.Name = "tabSitzung";
			this.tabSitzung.Size = new System.Drawing.Size(418, 418);
			this.tabSitzung.TabIndex = 1;
			this.tabSitzung.Text = "Sitzungen";
			// 
			// gbBuchungen
			// 
			this.gbBuchungen.Controls.Add(this.lvBuchungListView);
			this.gbBuchungen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbBuchungen.Location = new System.Drawing.Point(0, 196);
			this.gbBuchungen.Name = "gbBuchungen";
			this.gbBuchungen.Size = new System.Drawing.Size(418, 222);
			this.gbBuchungen.TabIndex = 24;
			this.gbBuchungen.TabStop = false;
			this.gbBuchungen.Text = "Buchungen";
			// 
			// lvBuchungListView
			// 
			this.lvBuchungListView.AllowColumnReorder = true;
			this.lvBuchungListView.AllowSorting = true;
			this.lvBuchungListView.BackColor = System.Drawing.SystemColors.Window;
			this.lvBuchungListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBNummer,
            this.chBDatum,
            this.chKontoSoll,
            this.chKontoHaben,
            this.chText,
            this.chSTSchl,
            this.chBetrag});
			this.lvBuchungListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvBuchungListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvBuchungListView.FullRowSelect = true;
			this.lvBuchungListView.GridLines = true;
			this.lvBuchungListView.HideSelection = false;
			this.lvBuchungListView.Location = new System.Drawing.Point(3, 17);
			this.lvBuchungListView.Name = "lvBuchungListView";
			this.lvBuchungListView.Protected = false;
			this.lvBuchungListView.Scrolled = false;
			this.lvBuchungListView.Size = new System.Drawing.Size(412, 202);
			this.lvBuchungListView.TabIndex = 15;
			this.lvBuchungListView.View = System.Windows.Forms.View.Details;
			// 
			// chBNummer
			// 
			this.chBNummer.Text = "Nr.";
			this.chBNummer.Width = 30;
			// 
			// chBDatum
			// 
			this.chBDatum.Text = "Datum";
			this.chBDatum.Width = 50;
			// 
			// chKontoSoll
			// 
			this.chKontoSoll.Text = "Kto. Soll";
			this.chKontoSoll.Width = 63;
			// 
			// chKontoHaben
			// 
			this.chKontoHaben.Text = "Kto.Haben";
			this.chKontoHaben.Width = 63;
			// 
			// chText
			// 
			this.chText.Text = "Buchungstext";
			this.chText.Width = 96;
			// 
			// chSTSchl
			// 
			this.chSTSchl.Text = "SL";
			this.chSTSchl.Width = 25;
			// 
			// chBetrag
			// 
			this.chBetrag.Text = "Betrag";
			this.chBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chBetrag.Width = 80;

			// 
			// splSitzung
			// 
			this.splSitzung.Dock = System.Windows.Forms.DockStyle.Top;
			this.splSitzung.Location = new System.Drawing.Point(0, 180);
			this.splSitzung.MinExtra = 50;
			this.splSitzung.MinSize = 50;
			this.splSitzung.Name = "splSitzung";
			this.splSitzung.Size = new System.Drawing.Size(418, 16);
			this.splSitzung.TabIndex = 23;
			this.splSitzung.TabStop = false;
		
			// 
			// gbSitzung
			// 
			this.gbSitzung.Controls.Add(this.lvSitzungListView);
			this.gbSitzung.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSitzung.Location = new System.Drawing.Point(0, 0);
			this.gbSitzung.Name = "gbSitzung";
			this.gbSitzung.Size = new System.Drawing.Size(418, 180);
			this.gbSitzung.TabIndex = 2;
			this.gbSitzung.TabStop = false;
			this.gbSitzung.Text = "Sitzungen";
			// 
			// lvSitzungListView
			// 
			this.lvSitzungListView.AllowColumnReorder = true;
			this.lvSitzungListView.AllowSorting = true;
			this.lvSitzungListView.BackColor = System.Drawing.SystemColors.Window;
			this.lvSitzungListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chSitzungID,
            this.chBezeichnung,
            this.chPeriode,
            this.chStatus,
            this.chAnfangDatum,
            this.chBearbeiter,
            this.chDatumEnde,
            this.chBearbeiterE});
			this.lvSitzungListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvSitzungListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvSitzungListView.FullRowSelect = true;
			this.lvSitzungListView.GridLines = true;
			this.lvSitzungListView.HideSelection = false;
			this.lvSitzungListView.Location = new System.Drawing.Point(3, 17);
			this.lvSitzungListView.Name = "lvSitzungListView";
			this.lvSitzungListView.Protected = false;
			this.lvSitzungListView.Scrolled = false;
			this.lvSitzungListView.Size = new System.Drawing.Size(412, 160);
			this.lvSitzungListView.TabIndex = 0;
			this.lvSitzungListView.View = System.Windows.Forms.View.Details;
			// 
			// chSitzungID
			// 
			this.chSitzungID.Text = "Nr.";
			this.chSitzungID.Width = 30;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 84;
			// 
			// chPeriode
			// 
			this.chPeriode.Text = "Buch.Periode";
			this.chPeriode.Width = 80;
			// 
			// chStatus
			// 
			this.chStatus.Text = "Status";
			// 
			// chAnfangDatum
			// 
			this.chAnfangDatum.Text = "Geöffnet am";
			this.chAnfangDatum.Width = 70;
			// 
			// chBearbeiter
			// 
			this.chBearbeiter.Text = "Bearbeiter";
			this.chBearbeiter.Width = 100;
			// 
			// chDatumEnde
			// 
			this.chDatumEnde.Text = "Beendet am";
			this.chDatumEnde.Width = 70;
			// 
			// chBearbeiterE
			// 
			this.chBearbeiterE.Text = "Beendet von";
			this.chBearbeiterE.Width = 100;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.buErweitern);
			this.groupBox1.Controls.Add(this.tbSearchResult);
			this.groupBox1.Controls.Add(this.raOffenSitzungen);
			this.groupBox1.Controls.Add(this.raalleSitzung);
			this.groupBox1.Controls.Add(this.tbSuchText);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.cobSuchFelder);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(432, 104);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Suche";
			// 
			// tbSearchResult
			// 
			this.tbSearchResult.BackColor = System.Drawing.Color.Beige;
			this.tbSearchResult.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSearchResult.Location = new System.Drawing.Point(8, 80);
			this.tbSearchResult.Name = "tbSearchResult";
			this.tbSearchResult.Size = new System.Drawing.Size(264, 14);
			this.tbSearchResult.TabIndex = 22;
			this.tbSearchResult.TabStop = false;
			this.tbSearchResult.Text = "";
			// 
			// raOffenSitzungen
			// 
			this.raOffenSitzungen.Location = new System.Drawing.Point(136, 48);
			this.raOffenSitzungen.Name = "raOffenSitzungen";
			this.raOffenSitzungen.Size = new System.Drawing.Size(136, 24);
			this.raOffenSitzungen.TabIndex = 19;
			this.raOffenSitzungen.Text = "offene Sitzungen";
			this.raOffenSitzungen.CheckedChanged += new System.EventHandler(this.raSitzung_CheckedChanged);
			// 
			// raalleSitzung
			// 
			this.raalleSitzung.Location = new System.Drawing.Point(280, 48);
			this.raalleSitzung.Name = "raalleSitzung";
			this.raalleSitzung.TabIndex = 18;
			this.raalleSitzung.Text = "alle Sitzungen";
			this.raalleSitzung.CheckedChanged += new System.EventHandler(this.raSitzung_CheckedChanged);
			// 
			// tbSuchText
			// 
			this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchText.Location = new System.Drawing.Point(90, 24);
			this.tbSuchText.Name = "tbSuchText";
			this.tbSuchText.Protected = false;
			this.tbSuchText.Size = new System.Drawing.Size(182, 21);
			this.tbSuchText.TabForwardHandling = true;
			this.tbSuchText.TabIndex = 0;
			this.tbSuchText.Text = "";
			this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 24);
			this.label1.TabIndex = 17;
			this.label1.Text = "Suchbegriffe";
			// 
			// cobSuchFelder
			// 
			this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchFelder.Location = new System.Drawing.Point(280, 24);
			this.cobSuchFelder.Name = "cobSuchFelder";
			this.cobSuchFelder.Protected = false;
			this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
			this.cobSuchFelder.TabIndex = 1;
			this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
			// 
			// suchVerzögerungsTimer
			// 
			this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(280, 72);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.TabIndex = 23;
			this.buErweitern.Text = "Erweitern";
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			// 
			// SitzungSuchPanel
			// 
			this.Controls.Add(this.panel1);
			this.Name = "SitzungSuchPanel";
			this.Size = new System.Drawing.Size(432, 568);
			this.panel1.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tabSitzung.ResumeLayout(false);
			this.gbBuchungen.ResumeLayout(false);
			this.gbSitzung.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		#region Suche

		// wird von der Basisklasse abgeleitet. 
		public override void SucheBeginnen()
		{
			// Reading the controls here means every trigger (combo, radio buttons, timer) searches
			// with the current text and field.
			SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
		}
		private void SucheBeginnen(string search,string searchLocation)
		{
			// The panel can search before a connection is assigned, for example when the combo is
			// filled in the constructor. In that case nothing happens.
			if (dbConn==null)
				return;

			// Aliases: ua is the user who opened the session, ue the user who ended it, bp the
			// period. Left joins keep sessions that have no matching user or period row.
			string fromsql = " from Sitzung si " +
				" left join user ua on si.AnfangBearbeiterID = ua.UserID " +
				" left join user ue on si.EndeBearbeiterID = ue.UserID " +
				" left join buchungsperiode bp on si.PeriodeID = bp.PeriodeID ";
           // Only users in role "47" see every session. Everyone else is limited to sessions whose
           // AnfangBearbeiterID matches their own UserID. Both branches end in " and " so the
           // search condition from the switch below can follow directly.
           if(user.IsInRole("47"))
                fromsql += " where  1=1 and ";
            else
				fromsql += " where  AnfangBearbeiterID =" +User.UserID+ " and ";
		

		
			// The case labels are the same constants that were added to cobSuchFelder, so renaming
			// a constant changes both the combo entry and the branch it selects.
			switch( searchLocation   )
			{
				case Sitzung :	// Sitzung-Nummer.
					// The result is appended right after the trailing " and ", so it has to form a
					// complete condition by itself.
					fromsql += SucheToolkit.GetSuchString( new[] { "si.Nummer" }, search );
					break;

                case Datum:
					fromsql += SucheToolkit.GetSuchString( new[] { "si.dateAnfang" }, search );
					break;
				
                case Bearbeiter:
					// One search text is matched against last name, first name and user name of
					// the opener only, not the ender.
					fromsql += SucheToolkit.GetSuchString( new[] { "ua.aName", "ua.aVname", "ua.aUsername" }, search );
					break;
				
				case Bezeichnung:
					fromsql += SucheToolkit.GetSuchString(new[] { "si.aBezeichnung" }, search );
					break;

				case AlleFelder:
					// Standard ist die Suche in allen Feldern:
                    fromsql += SucheToolkit.GetSuchString( new[] { "dateAnfang","si.Nummer",  "si.aBezeichnung","ua.aName", "ua.aVname", "ua.aUsername" }, search );
					break;

				default:
					break;
			}
			// Neither radio button is checked by the designer, so closed sessions are included
			// until the user picks "offene Sitzungen".
			if(raOffenSitzungen.Checked)
				fromsql += " and si.baktiv=1";

			// The count uses the same from/where clause as the row query, so the number shown
			// matches the rows that are read.
			int result_count = Int32.Parse(
				 dbConn.gettext("select count(si.SitzungID) " + fromsql)
				 );

			// SELECT

			string select= " select SitzungID,si.Nummer as Nummer, si.aBezeichnung as Bezeichnung, "+
				" Monat, Jahr, bAktiv, dateAnfang, ua.aVname as AVname, ua.aName as AName, "+
				" dateEnde,  ue.aVname as EVname, ue.aName EName ";
				
			// The initial capacity matches the 100-row cap used below.
			ArrayList all_rows = new System.Collections.ArrayList( 100 );

			// The label reports the full count while the loop stops at 100. For example, 250
			// matches show "(250)" and list the first 100 rows.
			if (result_count > 100)
			{
				 tbSearchResult.Text = "Zu viele Datensätze gefunden" + "("+result_count+"). Es werden nur 100 angezeigt.";
			}
			else
				// Prüfen ob Anzahl der gefundenen die Werte unterschreitet, ggf. Label tbSearchResult in details kolorieren.
				DisplayResultStatus(tbSearchResult, result_count);
				

			// Ordering by si.Nummer decides which rows fall within the cap: the 100 lowest numbers
			// are kept.
			using(IDataReaderEx temp = dbConn.getResultReaderEx(select + fromsql +" order by si.Nummer"))
			{
				// The count is checked before Read, so the reader never moves past the 100th row.
				while( all_rows.Count < 100 && temp.Read() ) 
				{
					// Each item starts with one empty subitem per column, so subitems can be
					// addressed by the header's Index in any order.
					ListViewItem current = new ListViewItem( new string[ lvSitzungListView.Columns.Count ] );
                    // A null start date leaves the cell empty instead of failing on .Date.
                    current.SubItems[chAnfangDatum.Index].Text = temp.GetFenvitoDate("dateAnfang") != null ? temp.GetFenvitoDate("dateAnfang").Date.ToShortDateString() : "";
                    // Opener first and last name are combined through Sprachtools.Translate with
                    // the pattern "{0}{1}". The next line does the same for the ender through the
                    // ue aliases.
                    current.SubItems[chBearbeiter.Index].Text = Sprachtools.Translate("{0}{1}", temp.GetString("AVname"), temp.GetString("AName")); 					
                    current.SubItems[chBearbeiterE.Index].Text = Sprachtools.Translate("{0}{1}", temp.GetString("EVname"), temp.GetString("EName"));
					// This reads the column by the constant "Bezeichnung", which must stay equal
					// to the alias "as Bezeichnung" in the select.
					current.SubItems[chBezeichnung.Index].Text = temp.GetString(Bezeichnung);
                    current.SubItems[chDatumEnde.Index].Text = temp.GetFenvitoDate("dateEnde") != null ? temp.GetFenvitoDate("dateEnde").Date.ToShortDateString() : "";
                    // Monat and Jahr are read as strings and shown as one period cell with the
                    // pattern "{0} / {1}".
                    current.SubItems[chPeriode.Index].Text = Sprachtools.Translate("{0} / {1}", temp.GetString("Monat"), temp.GetString("Jahr")); 					
					// bAktiv is the same flag the open-sessions filter checks with si.baktiv=1:
					// true shows "Aktiv", false shows "Beendet".
					current.SubItems[chStatus.Index].Text = (temp.GetBoolean("bAktiv") ? "Aktiv" : "Beendet");
                    current.SubItems[chSitzungID.Index].Text = temp.GetString("Nummer"); 					
					
					// Tag holds the SitzungID key, not the Nummer shown in the first column.
					current.Tag = temp.GetInt32( "SitzungID" );


					all_rows.Add( current );
				}
			}

			// Suchergebnis in die Liste einfügen
			lvSitzungListView.Items.Clear();
			// Clear runs before BeginUpdate, so the list is repainted empty once and then filled
			// in a single update.
			lvSitzungListView.BeginUpdate();
			// ArrayList.ToArray with a type returns a plain Array, so the cast to ListViewItem[]
			// is needed for AddRange.
			lvSitzungListView.Items.AddRange((ListViewItem[])all_rows.ToArray( typeof( ListViewItem ) ) );
			lvSitzungListView.EndUpdate();
		}
		
		/// <summary>
		/// Expects a SitzungID such as the Tag of a session list item. Unlike SucheBeginnen it has
		/// no dbConn check, so a connection must be assigned before calling it.
		/// </summary>
		public void SitzungBuchungFüllen(int SitzungID)
		{
			// Both buchung and steuerschluessel have a Nummer column, so they are aliased as
			// Nummer and StSchl to read them apart.
			string select = " select BuchungID, dateBelegdatum, KontoSoll,  KontoHaben," +
                "aBuchungText, ss.Nummer as StSchl ,  fpBetrag, eKontoArtSoll, eKontoArtHaben, b.Nummer as Nummer " +
                " from buchung b "+
                " left join steuerschluessel ss on b.SteuerschluesselID1 = ss.steuerschluesselID "+
    
			" where b.sitzungID ="+SitzungID;
			ArrayList all_rows = new ArrayList( 100 );
			using(IDataReaderEx temp = dbConn.getResultReaderEx(select))
			{
				// Unlike the session search there is no row cap here, so every booking of the
				// session is loaded.
				while( temp.Read() ) 
				{

					ListViewItem current = new ListViewItem(new string[ lvBuchungListView.Columns.Count ]);
                    current.SubItems[chBNummer.Index].Text = temp.GetString("Nummer"); 
                    // "n2" uses the current culture, so 1234.5 shows as "1.234,50" under German
                    // settings.
                    current.SubItems[chBetrag.Index].Text = temp.GetDecimal("fpBetrag").ToString("n2");
                    // The account type from KontoArt is shown directly in front of the account
                    // number.
                    current.SubItems[chKontoHaben.Index].Text = Sprachtools.Translate("{0}{1}", KontoArt.GetByID(temp.GetInt32("eKontoArtHaben")), temp.GetString("KontoHaben"));  
                    current.SubItems[chKontoSoll.Index].Text = Sprachtools.Translate("{0}{1}", KontoArt.GetByID(temp.GetInt32("eKontoArtSoll")), temp.GetString("KontoSoll"));
                    // This date is used without a null check, unlike the session dates.
                    current.SubItems[chBDatum.Index].Text = temp.GetFenvitoDate("dateBelegdatum").Date.ToShortDateString();
					current.SubItems[chSTSchl.Index].Text = temp.GetString("StSchl");
					current.SubItems[chText.Index].Text = temp.GetString("aBuchungText");
					
					// Tag holds the BuchungID key, not the Nummer shown in the first column.
					current.Tag = temp.GetInt32("BuchungID");
					
					all_rows.Add( current );
				}
			}
			// The same clear-then-update order as the session list: one repaint empty, then one
			// filled update.
			lvBuchungListView.Items.Clear();
			lvBuchungListView.BeginUpdate();
			lvBuchungListView.Items.AddRange((ListViewItem[])all_rows.ToArray( typeof( ListViewItem ) ) );
			lvBuchungListView.EndUpdate();
		}

		#endregion
		// Änderung des Suchfelds (alle Felder, Datum, Sitzung-Nummer ...)
		private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A field change searches at once and does not wait for the typing timer.
			SucheBeginnen();
		}

		private void tbSuchText_TextChanged(object sender, EventArgs e)
		{
			// The timer is only started when it is idle, so later keystrokes do not push the
			// search back. Typing "2024" within half a second searches once, 500 ms after the
			// first key.
			if (!suchVerzögerungsTimer.Enabled)
			{
				// The interval is set on each start, so the 500 ms delay holds even if it was
				// changed elsewhere.
				suchVerzögerungsTimer.Interval = 500;
				suchVerzögerungsTimer.Start();
			}
		}

		private void suchVerzögerungsTimer_Tick(object sender, EventArgs e)
		{
			// Stopping first makes each burst of typing trigger exactly one search.
			suchVerzögerungsTimer.Stop();
			SucheBeginnen();
		}

		private void lvBuchungListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Both radio buttons share this handler. Switching between them raises CheckedChanged on
		/// each, so one switch runs the search twice.
		/// </summary>
		private void raSitzung_CheckedChanged(object sender, EventArgs e)
		{
				SucheBeginnen();
			
		}

		public override void Erweitern()
		{
			// Extending only happens while the button is visible, whether the call comes from the
			// button or from outside.
			if(buErweitern.Visible)
				base.OnErweitern(buErweitern);
		}

		private void buErweitern_Click(object sender, EventArgs e)
		{
			// The button goes through Erweitern so the visibility check applies to clicks as well.
			Erweitern();
		}
	}
	#endregion
}
