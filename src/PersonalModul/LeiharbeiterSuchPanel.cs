/*
 * Provides a search panel for temporary staff. It builds an SQL query from the search text, the
 * chosen field, the active/departed checkbox and, in extended mode, a date. It then counts the
 * matches and fills the list view with at most DisplayMax rows. Typing starts a 500 ms timer, so
 * searches are grouped rather than run on every keystroke; changing the field, the checkbox or the
 * date searches at once. DataBase must be set first, because SucheBeginnen returns early while the
 * connection is null. Column visibility is handled separately, either for a fixed group of columns
 * or by the current user's role rights.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;
using WindowsControlLibrary.SpecialControls;
using Benutzerverwaltung;
using CallaTia;

namespace PersonalModul
{
	/// <summary>
	/// Suchtafel für Leiharbeiter
	/// </summary>
	public class LeiharbeiterSuchPanel : SuchPanel
	{
		#region private Zeichenketten

		/// <summary>
		/// These display strings also serve as the case labels in SucheBeginnen, so editing one
		/// changes both the combo box text and which case is matched.
		/// </summary>
		private const string AlleFelder = "Alle Felder";
		private const string LeihArbNr = "Fremdpers.-Nr.";
		private const string Vorname = "Vorname";
		private const string Nachname = "Nachname";
		private const string Abteilung = "Bereich";
		private const string Funktion = "Funktion";
		private const string Matchcode = "Matchcode";
		private const string Lieferant = "Arbeitgeber";
		private SuchergebnisLabel tbSearchResult;
		public FenvitoCheckBox cbNurAusgeschiedeneAnzeigen;
		private System.Windows.Forms.ColumnHeader chFunktion;
		private System.Windows.Forms.ColumnHeader chPN;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chVorname;
		private System.Windows.Forms.ColumnHeader chAbteilung;
		private FenvitoListView lvPrimary;
		public FocusableGroupBox PersonalGroupBox;
		private System.Windows.Forms.ColumnHeader chBeschäftigtSeit;
		private System.Windows.Forms.ColumnHeader chEmailPrivat;
		private System.Windows.Forms.ColumnHeader chTelefonPrivat;
		private System.Windows.Forms.ColumnHeader chWohnort;
		private System.Windows.Forms.ColumnHeader chStraße;
		private System.Windows.Forms.ColumnHeader chMobil;
		private System.Windows.Forms.Panel panel1;
		public GroupBox groupBox1;
		public FenvitoTextBox tbSuchText;
		private FenvitoLabel label1;
		private FenvitoComboBox cobSuchFelder;
		private System.ComponentModel.IContainer components;
		public Button buErweitern;
		/// <summary>
		/// Row limit for one search: it caps how many reader rows become list items and decides
		/// whether DisplayResultStatus shows the too-many warning.
		/// </summary>
		private int displayMax = 5000;
		private FenvitoLabel label2;
		private FenvitoDatePicker dateVerfügbar;
		private System.Windows.Forms.ColumnHeader chBeschäftigtBis;
		private System.Windows.Forms.ColumnHeader chLieferant;
		private System.Windows.Forms.ColumnHeader chStatus;
		/// <summary>
		/// Typing timer: started by tbSuchText_TextChanged and stopped either by its own tick or by
		/// a field change that searches at once.
		/// </summary>
		private System.Windows.Forms.Timer suchVerzögerungsTimer;

		#endregion

		#region Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panel1 = new System.Windows.Forms.Panel();
			this.PersonalGroupBox = new WindowsControlLibrary.FocusableGroupBox();
			this.lvPrimary = new WindowsControlLibrary.FenvitoListView();
			this.chPN = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chVorname = new System.Windows.Forms.ColumnHeader();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.chLieferant = new System.Windows.Forms.ColumnHeader();
			this.chAbteilung = new System.Windows.Forms.ColumnHeader();
			this.chFunktion = new System.Windows.Forms.ColumnHeader();
			this.chBeschäftigtSeit = new System.Windows.Forms.ColumnHeader();
			this.chBeschäftigtBis = new System.Windows.Forms.ColumnHeader();
			this.chStraße = new System.Windows.Forms.ColumnHeader();
			this.chWohnort = new System.Windows.Forms.ColumnHeader();
			this.chTelefonPrivat = new System.Windows.Forms.ColumnHeader();
			this.chMobil = new System.Windows.Forms.ColumnHeader();
			this.chEmailPrivat = new System.Windows.Forms.ColumnHeader();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.dateVerfügbar = new WindowsControlLibrary.FenvitoDatePicker();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.buErweitern = new System.Windows.Forms.Button();
			this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
			this.cbNurAusgeschiedeneAnzeigen = new WindowsControlLibrary.FenvitoCheckBox();
			this.tbSuchText = new WindowsControlLibrary.FenvitoTextBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.cobSuchFelder = new WindowsControlLibrary.FenvitoComboBox();
			this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
			this.panel1.SuspendLayout();
			this.PersonalGroupBox.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.PersonalGroupBox);
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(728, 504);
			this.panel1.TabIndex = 18;
			// 
			// PersonalGroupBox
			// 
			this.PersonalGroupBox.Activated = false;
			this.PersonalGroupBox.Controls.Add(this.lvPrimary);
			this.PersonalGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PersonalGroupBox.ForeColor = System.Drawing.Color.Black;
			this.PersonalGroupBox.Location = new System.Drawing.Point(0, 104);
			this.PersonalGroupBox.Name = "PersonalGroupBox";
			this.PersonalGroupBox.Size = new System.Drawing.Size(728, 400);
			this.PersonalGroupBox.TabIndex = 1;
			this.PersonalGroupBox.TabStop = false;
			this.PersonalGroupBox.Text = "Fremdpersonal";
			// 
			// lvPrimary
			// 
			this.lvPrimary.AllowColumnReorder = true;
			this.lvPrimary.AllowSorting = true;
			this.lvPrimary.BackColor = System.Drawing.SystemColors.Window;
			this.lvPrimary.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPN,
            this.chName,
            this.chVorname,
            this.chStatus,
            this.chLieferant,
            this.chAbteilung,
            this.chFunktion,
            this.chBeschäftigtSeit,
            this.chBeschäftigtBis,
            this.chStraße,
            this.chWohnort,
            this.chTelefonPrivat,
            this.chMobil,
            this.chEmailPrivat});
			this.lvPrimary.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvPrimary.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvPrimary.FullRowSelect = true;
			this.lvPrimary.GridLines = true;
			this.lvPrimary.HideSelection = false;
			this.lvPrimary.Location = new System.Drawing.Point(3, 17);
			this.lvPrimary.MultiSelect = false;
			this.lvPrimary.Name = "lvPrimary";
			this.lvPrimary.Protected = false;
			this.lvPrimary.Scrolled = false;
			this.lvPrimary.Size = new System.Drawing.Size(722, 380);
			this.lvPrimary.TabIndex = 0;
			this.lvPrimary.View = System.Windows.Forms.View.Details;
			// 
			// chPN
			// 
			this.chPN.Text = "FN";
			this.chPN.Width = 30;
			// 
			// chName
			// 
			this.chName.Text = "Name";
			this.chName.Width = 80;
			// 
			// chVorname
			// 
			this.chVorname.Text = "Vorname";
			this.chVorname.Width = 80;
			// 
			// chStatus
			// 
			this.chStatus.Text = "Status";
			this.chStatus.Width = 70;
			// 
			// chLieferant
			// 
			this.chLieferant.Text = "Arbeitgeber";
			this.chLieferant.Width = 80;
			// 
			// chAbteilung
			// 
			this.chAbteilung.Text = "Bereich";
			this.chAbteilung.Width = 90;
			// 
			// chFunktion
			// 
			this.chFunktion.Text = "Funktion";
			this.chFunktion.Width = 70;
			// 
			// chBeschäftigtSeit
			// 
			this.chBeschäftigtSeit.Text = "beschäftigt seit";
			this.chBeschäftigtSeit.Width = 100;
			// 
			// chBeschäftigtBis
			// 
			this.chBeschäftigtBis.Text = "beschäftigt bis";
			this.chBeschäftigtBis.Width = 100;
			// 
			// chStraße
			// 
			this.chStraße.Text = "Straße";
			this.chStraße.Width = 80;
			// 
			// chWohnort
			// 
			this.chWohnort.Text = "Wohnort";
			this.chWohnort.Width = 80;
			// 
			// chTelefonPrivat
			// 
			this.chTelefonPrivat.Text = "Telefon privat";
			this.chTelefonPrivat.Width = 80;
			// 
			// chMobil
			// 
			this.chMobil.Text = "Mobiltelefon privat";
			this.chMobil.Width = 80;
			// 
			// chEmailPrivat
			// 
			this.chEmailPrivat.Text = "E-Mail privat";
			this.chEmailPrivat.Width = 80;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.dateVerfügbar);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.buErweitern);
			this.groupBox1.Controls.Add(this.tbSearchResult);
			this.groupBox1.Controls.Add(this.cbNurAusgeschiedeneAnzeigen);
			this.groupBox1.Controls.Add(this.tbSuchText);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.cobSuchFelder);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(728, 104);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Suche";
			// 
			// dateVerfügbar
			// 
			this.dateVerfügbar.AllowEmpty = true;
			this.dateVerfügbar.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateVerfügbar.LeftAllign = false;
			this.dateVerfügbar.Location = new System.Drawing.Point(496, 24);
			this.dateVerfügbar.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateVerfügbar.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateVerfügbar.Name = "dateVerfügbar";
			this.dateVerfügbar.Protected = false;
			this.dateVerfügbar.Size = new System.Drawing.Size(86, 24);
			this.dateVerfügbar.TabIndex = 22;
			this.dateVerfügbar.ContentChanged += new System.EventHandler(this.dateVerfügbar_ContentChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(392, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(88, 16);
			this.label2.TabIndex = 21;
			this.label2.Text = "Beschäftigt am:";
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(280, 72);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(88, 24);
			this.buErweitern.TabIndex = 20;
			this.buErweitern.Text = "Erweitern";
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			// 
			// tbSearchResult
			// 
			this.tbSearchResult.BackColor = System.Drawing.Color.Beige;
			this.tbSearchResult.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSearchResult.Location = new System.Drawing.Point(8, 72);
			this.tbSearchResult.Name = "tbSearchResult";
			this.tbSearchResult.Size = new System.Drawing.Size(248, 16);
			this.tbSearchResult.TabIndex = 19;
			this.tbSearchResult.TabStop = false;
			this.tbSearchResult.Text = "";
			// 
			// cbNurAusgeschiedeneAnzeigen
			// 
			this.cbNurAusgeschiedeneAnzeigen.Location = new System.Drawing.Point(8, 48);
			this.cbNurAusgeschiedeneAnzeigen.Name = "cbNurAusgeschiedeneAnzeigen";
			this.cbNurAusgeschiedeneAnzeigen.Protected = false;
			this.cbNurAusgeschiedeneAnzeigen.Size = new System.Drawing.Size(296, 24);
			this.cbNurAusgeschiedeneAnzeigen.TabIndex = 18;
			this.cbNurAusgeschiedeneAnzeigen.Text = "nur ausgeschiedenes Fremdpersonal anzeigen";
			this.cbNurAusgeschiedeneAnzeigen.CheckedChanged += new System.EventHandler(this.cbAktiveMitarbeiter_Checked);
			// 
			// tbSuchText
			// 
			this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchText.Location = new System.Drawing.Point(96, 24);
			this.tbSuchText.Name = "tbSuchText";
			this.tbSuchText.Protected = false;
			this.tbSuchText.Size = new System.Drawing.Size(168, 21);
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
			this.cobSuchFelder.Items.AddRange(new object[] {
            ""});
			this.cobSuchFelder.Location = new System.Drawing.Point(272, 24);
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
			// LeiharbeiterSuchPanel
			// 
			this.Controls.Add(this.panel1);
			this.Name = "LeiharbeiterSuchPanel";
			this.Size = new System.Drawing.Size(728, 504);
			this.panel1.ResumeLayout(false);
			this.PersonalGroupBox.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		public LeiharbeiterSuchPanel()
		{
			// required for designer support, do not delete
			InitializeComponent();
			// Replaces the single empty placeholder item from the designer with the field choices;
			// setting Text to AlleFelder makes the all-fields search the default.
			cobSuchFelder.Items.Clear();
			cobSuchFelder.Items.Add(AlleFelder);
			cobSuchFelder.Items.Add(LeihArbNr);
			cobSuchFelder.Items.Add(Vorname);
			cobSuchFelder.Items.Add(Nachname);
			cobSuchFelder.Items.Add(Matchcode);
			cobSuchFelder.Items.Add(Lieferant);
			cobSuchFelder.Items.Add(Abteilung);
			cobSuchFelder.Items.Add(Funktion);
			cobSuchFelder.Text = AlleFelder;
			// initialisieren, wichtig zum sortieren.
			FenvitoColumnTypes[] types = new FenvitoColumnTypes[lvPrimary.Columns.Count];
			// Types are stored at each header's own index, so the array stays aligned if the
			// column order changes; chPN is sorted as a number, so 10 follows 9 rather than 1.
			types[chPN.Index] = FenvitoColumnTypes.Int;
			types[chName.Index] = FenvitoColumnTypes.String;
			types[chVorname.Index] = FenvitoColumnTypes.String;
			types[chAbteilung.Index] = FenvitoColumnTypes.String;
			types[chFunktion.Index] = FenvitoColumnTypes.String;
			types[chBeschäftigtSeit.Index] = FenvitoColumnTypes.String;
			types[chStraße.Index] = FenvitoColumnTypes.String;
			types[chWohnort.Index] = FenvitoColumnTypes.String;
			types[chTelefonPrivat.Index] = FenvitoColumnTypes.String;
			types[chMobil.Index] = FenvitoColumnTypes.String;
			types[chEmailPrivat.Index] = FenvitoColumnTypes.String;
			LeiharbeiterListView.SetColumnTypes(types);
		}

		/// <summary>
		/// Anzahl der Datensätze, die angezeigt werden sollen, bevor eine Warnung ausgegeben wird. Der Standardwert ist 5000.
		/// </summary>
		public int DisplayMax
		{
			get { return displayMax; }
			set { displayMax = value; }
		}

		/// <summary>
		/// setzt die DB_Connection, mit der gearbeitet wird. Wird benötigt, um die Suche starten zu können.
		/// </summary>
		public WindowsControlLibrary.DB_Connection DataBase
		{
			// Write-only; the connection goes into dbConn, and until it is set every search
			// returns without touching the list.
			set { dbConn = value; }
		}

		public FenvitoListView LeiharbeiterListView
		{
			// Both this and ActiveListView return the same control, so outside callers and the
			// base class work on one list.
			get { return lvPrimary; }
		}

		public override FenvitoListView ActiveListView
		{
			get { return lvPrimary; }
		}

		/// <summary>
		/// Ergebnis der Suche im zugehörigen Label anzeigen, bzw. Meldung ausgeben, falls zu viele Datensätze gefunden wurden.
		/// </summary>
		private void DisplayResultStatus(int count)
		{
			// Example with the default 5000: 7200 hits give the warning with 7200 and 5000, 0
			// gives the no-records text, and 12 gives the plain count. A count exactly equal to
			// DisplayMax is shown as a normal count because all rows fit.
			if (count > DisplayMax)
			{
				tbSearchResult.Text = Sprachtools.Translate("Zu viele Datensätze gefunden({0}). Es werden nur die ersten {1} angezeigt.", count, DisplayMax);
			}
			else
			{
				if (count == 0)
				{
					tbSearchResult.Text = Sprachtools.Translate("Keine Datensätze gefunden.");
				}
				else
					tbSearchResult.Text = Sprachtools.Translate("Datensätze: {0}", count);
			}
		}

		/// <summary>
		/// Setzt den Fokus in das Suchfeld
		/// </summary>
		public override void SuchfeldFokussieren()
		{
			tbSuchText.Focus();
		}

		public override void SucheBeginnen()
		{
			// Entry point for the event handlers; passes the current text and the selected field
			// name on.
			SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
		}

		/// <summary>
		/// Startet die DB-Suche und listet die gefundenen Leiharbeiter auf.
		/// </summary>
		private void SucheBeginnen(string search, string searchLocation)
		{
			if (dbConn == null)
				// in diesem Fall gibt es auch nichts zu tun.
				return;

			// The column list is kept apart from the from/where part so the same sqlBase can be
			// used for both the count query and the row query.
			string sqlSelect = " select l.Nummer, l.aName,l.aVName, k.afirm1, a.aBez,  f.aFunktion, l.dateEintritt," +
				" l.AnschriftID, l.aprivtelvorw,  l.aprivtel,l.aprivHandyVorw, l.aprivHandy, l.aPrivEmail, " +
				" l.LeihArbID, an.aOrt, an.aStrasse ";

			string sqlBase =
				" from Leiharbeiter l " +
				" left join Anschrift an on l.AnschriftID=an.AnschriftID " +
				" left join Bereiche a on l.BereichID=a.BereicheID" +
				" left join Funktion f on l.FunkID=f.FunkID" +
				" left join Kunden k on k.kundenID=l.LieferantID" +
				" where ";

			// Every search is limited to either current or departed staff, and the search
			// condition is appended after the trailing and.
			if (cbNurAusgeschiedeneAnzeigen.Checked)
			// nur die Ausgeschiedenen anzeigen
			{
				sqlBase += " l.bNochaktiv = 0 and ";
			}
			else
				// nur die Aktiven anzeigen
			{
				sqlBase += " l.bNochaktiv = 1 and ";
			}
			
			// The field name selects the columns GetSuchString matches the text against; all
			// fields covers first name, last name, matchcode, number, function, area and employer
			// together.
			switch(searchLocation)
			{
				case AlleFelder:
					sqlBase += SucheToolkit.GetSuchString(
						new string[]{
										"l.aVName",
										"l.aName",
										"l.Matchcode",
										"l.Nummer",
										"f.aFunktion",
										"a.aBez",
										"k.afirm1"}, search);
					break;
				case Vorname:
					sqlBase += SucheToolkit.GetSuchString(
						new string[]{"l.aVName"}, search);
					break;
				case Nachname:
					sqlBase += SucheToolkit.GetSuchString(
						new string[]{"l.aName"}, search);
					break;
				case Matchcode:
					sqlBase += SucheToolkit.GetSuchString(
						new string[]{"l.Matchcode"}, search);
					break;
				case LeihArbNr:
					sqlBase += SucheToolkit.GetSuchString(
						new string[]{"l.Nummer"}, search);
					break;
				case Funktion:
					sqlBase += SucheToolkit.GetSuchString(
						new string[]{"f.aFunktion"}, search);
					break;
				case Abteilung:
					sqlBase += SucheToolkit.GetSuchString(
						new string[]{"a.aBez"}, search);
					break;
				case Lieferant:
					sqlBase += SucheToolkit.GetSuchString(
						new string[]{"k.afirm1"}, search);
					break;
			}
			// Applies only in extended mode with a date chosen. It keeps people whose entry date
			// is on or before that day and whose leaving date is empty or on or after it. For a
			// chosen 15th, someone who joined on the 1st with no leaving date matches, and someone
			// joining on the 16th does not.
			if(Extended && dateVerfügbar.FenvitoValue != null)
			{
				// da die tatsächliche Beschäftigung noch aus den Verleihungen ermittelt werden muss kann die Suche nur bekannten Datumsbereich eingrenzen
				sqlBase += " and l.dateEintritt<='"+ DB_Connection.DateTimeToDBString(dateVerfügbar.FenvitoValue.Date) +
							"' and (l.dateAustritt is null or dateAustritt>='"+DB_Connection.DateTimeToDBString(dateVerfügbar.FenvitoValue.Date)+"')";
			}
			// Erst einmal die Anzahl ermitteln, damit eine Warnung ausgegeben werden kann.

			int count = int.Parse(dbConn.gettext("select count(distinct l.LeihArbID) " + sqlBase));
			// The count uses distinct LeihArbID over the same from/where part, so the status text
			// reports every match even though only DisplayMax rows are loaded below.
			DisplayResultStatus(count);

			IDataReaderEx rd;
			
			// Items are collected here and added with one AddRange after the reader is closed, so
			// the list is replaced in a single update.
			ArrayList lvElements = new ArrayList(100);
			// Hole Kennziffern als Suchergebnis aus der Datenbank.
			rd = dbConn.getResultReaderEx(sqlSelect + sqlBase + " order by nummer");
			try
			{
				// Reading stops at DisplayMax items even if more rows remain; with 5000 and 7200
				// matches, the first 5000 in nummer order are shown.
				while (lvElements.Count < DisplayMax && rd.Read())
				{
					// Each item starts with one empty subitem per column, so every column index
					// below can be assigned directly, whatever the column order.
					ListViewItem lvi = new ListViewItem(new string[lvPrimary.Columns.Count]);
					// A missing entry date shows as an empty cell instead of a formatted date.
					lvi.SubItems[chBeschäftigtSeit.Index].Text = rd.GetFenvitoDate("dateEintritt") == null ? "" : rd.GetFenvitoDate("dateEintritt").Date.ToShortDateString();
					lvi.SubItems[chEmailPrivat.Index].Text = rd.GetString("aPrivEmail");
					lvi.SubItems[chFunktion.Index].Text = rd.GetString("aFunktion");
					lvi.SubItems[chMobil.Index].Text = Fenvito.Format.Telefonnummer(rd.GetString("aprivHandyVorw"), rd.GetString("aprivHandy"));
					lvi.SubItems[chName.Index].Text = rd.GetString("aName");
					lvi.SubItems[chPN.Index].Text = rd.GetString("Nummer");
					// The status is not part of the query; it is looked up per person by
					// LeihArbID.
					lvi.SubItems[chStatus.Index].Text = Leiharbeiter.GetStatus(rd.GetInt32("LeihArbID")).ToString();
					lvi.SubItems[chStraße.Index].Text = rd.GetString("aStrasse");
					lvi.SubItems[chTelefonPrivat.Index].Text = Fenvito.Format.Telefonnummer(rd.GetString("aprivtelvorw"),rd.GetString("aprivtel"));
					lvi.SubItems[chVorname.Index].Text = rd.GetString("aVName");
					lvi.SubItems[chWohnort.Index].Text = rd.GetString("aOrt");
					lvi.SubItems[chAbteilung.Index].Text = rd.GetString("aBez");
					lvi.SubItems[chLieferant.Index].Text = rd.GetString("aFirm1");

					// The tag holds the LeihArbID so callers can identify the selected person; the
					// record with ID 1 is drawn in blue.
					lvi.Tag = rd.GetInt32("LeihArbID");
					if((int)lvi.Tag ==  1)
					{
						lvi.ForeColor = Color.Blue;
					}
					// People whose status is Anwesend get a pale green background.
					if(Leiharbeiter.GetStatus(rd.GetInt32("LeihArbID")) == PersonalStatus.Anwesend)
					{
						lvi.BackColor = Color.PaleGreen;
					}
					lvElements.Add(lvi);
				}
			}
			finally
			{
				// Disposing in finally closes the reader even if reading a row throws.
				if (rd != null)
					rd.Dispose();
			}
			// The list is cleared only after all rows are read, so the old results stay visible
			// while the query runs.
			lvPrimary.Items.Clear();
			lvPrimary.BeginUpdate();
			lvPrimary.Items.AddRange((ListViewItem[])lvElements.ToArray(typeof(ListViewItem)));
			lvPrimary.EndUpdate();
			// After a search with real text, the next item is selected; with empty text or a
			// single asterisk, this call selects nothing.
			if(search != "" &&search != "*")
			{
				lvPrimary.SelectNextItem();
			}
		}

		/// <summary>
		/// Eigenschaften bestimmter Spalten ausblenden
		/// </summary>
		public void SpaltenAusblenden()
		{
			// 'Status'
			lvPrimary.HideColumn(chStatus);
			// 'Abteilung'
			lvPrimary.HideColumn(chAbteilung);
			// 'Funktion'
			lvPrimary.HideColumn(chFunktion);
			// 'beschäftigt seit'
			lvPrimary.HideColumn(chBeschäftigtSeit);
			// 'Straße'
			lvPrimary.HideColumn(chStraße);
			// 'Wohnort'
			lvPrimary.HideColumn(chWohnort);
			// 'Telefon privat'
			lvPrimary.HideColumn(chTelefonPrivat);
			// 'Mobiltelefon privat'
			lvPrimary.HideColumn(chMobil);
			// 'E-Mail privat'
			lvPrimary.HideColumn(chEmailPrivat);
			// 'beschäftigt bis'
			lvPrimary.HideColumn(chBeschäftigtBis);
			// 'Leiharbeiterfirma'
			lvPrimary.HideColumn(chLieferant);
		}

		/// <summary>
		/// Undoes SpaltenAusblenden column by column; number, name and first name are not touched
		/// by either method.
		/// </summary>
		public void SpaltenEinblenden()
		{
			// 'Status'
			lvPrimary.ShowColumn(chStatus);
			// 'Abteilung'
			lvPrimary.ShowColumn(chAbteilung);
			// 'Funktion'
			lvPrimary.ShowColumn(chFunktion);
			// 'beschäftigt seit'
			lvPrimary.ShowColumn(chBeschäftigtSeit);
			// 'Straße'
			lvPrimary.ShowColumn(chStraße);
			// 'Wohnort'
			lvPrimary.ShowColumn(chWohnort);
			// 'Telefon privat'
			lvPrimary.ShowColumn(chTelefonPrivat);
			// 'Mobiltelefon privat'
			lvPrimary.ShowColumn(chMobil);
			// 'E-Mail privat'
			lvPrimary.ShowColumn(chEmailPrivat);
			// 'beschäftigt bis'
			lvPrimary.ShowColumn(chBeschäftigtBis);
			// 'Leiharbeiterfirma'
			lvPrimary.ShowColumn(chLieferant);
		}

		/// <summary>
		/// Sets column visibility from the current user's role rights. A9 governs number, name,
		/// first name, area, function and employer. AD governs dates, address and private contact
		/// columns. The status column is shown if any of AF, AB, A9, AC, AA or AD grants read
		/// access. Hide and show for a group are separate ifs, so a user who meets neither
		/// condition leaves that group as it was.
		/// </summary>
		public void SpaltenOhneRechtAusblenden()
		{ 
			// Leiharbeiter A9
			// 'FremdPers.-Nr.'
			if(User.Current.RolePermission("A9", RoleAccess.Keine) || !User.Current.IsInRole("A9"))
			{
				lvPrimary.HideColumn(chPN);
				lvPrimary.HideColumn(chName);
				lvPrimary.HideColumn(chVorname);
				lvPrimary.HideColumn(chAbteilung);
				lvPrimary.HideColumn(chFunktion);
				lvPrimary.HideColumn(chLieferant);
			}
			// 'FremdPers.-Nr.'
			if(User.Current.RolePermission("A9", RoleAccess.Lesen) && User.Current.IsInRole("A9"))
			{
				lvPrimary.ShowColumn(chPN);
				lvPrimary.ShowColumn(chName);
				lvPrimary.ShowColumn(chVorname);
				lvPrimary.ShowColumn(chAbteilung);
				lvPrimary.ShowColumn(chFunktion);
				lvPrimary.ShowColumn(chLieferant);
			}
			//Leiharbeiter. AD
			if(User.Current.RolePermission("AD", RoleAccess.Keine) || !User.Current.IsInRole("AD"))
			{
				lvPrimary.HideColumn(chBeschäftigtSeit);
				lvPrimary.HideColumn(chBeschäftigtBis);
				lvPrimary.HideColumn(chStraße);
				lvPrimary.HideColumn(chWohnort);
				lvPrimary.HideColumn(chTelefonPrivat);
				lvPrimary.HideColumn(chMobil);
				lvPrimary.HideColumn(chEmailPrivat);
			}
			if(User.Current.RolePermission("AD", RoleAccess.Lesen) && User.Current.IsInRole("AD"))
			{
				lvPrimary.ShowColumn(chBeschäftigtSeit);
				lvPrimary.ShowColumn(chBeschäftigtBis);
				lvPrimary.ShowColumn(chStraße);
				lvPrimary.ShowColumn(chWohnort);
				lvPrimary.ShowColumn(chTelefonPrivat);
				lvPrimary.ShowColumn(chMobil);
				lvPrimary.ShowColumn(chEmailPrivat);
			}


			//Leiharbeiter.AF
			if((User.Current.RolePermission("AF", RoleAccess.Lesen) && User.Current.IsInRole("AF"))
				// AB-Status
				||(User.Current.RolePermission("AB", RoleAccess.Lesen) && User.Current.IsInRole("AB"))
				// A9-Status
				||(User.Current.RolePermission("A9", RoleAccess.Lesen) && User.Current.IsInRole("A9"))
				// AC-Status
				||(User.Current.RolePermission("AC", RoleAccess.Lesen) && User.Current.IsInRole("AC"))
				// AA-Status
				||(User.Current.RolePermission("AA", RoleAccess.Lesen) && User.Current.IsInRole("AA"))
				// AD-Status
				||(User.Current.RolePermission("AD", RoleAccess.Lesen) && User.Current.IsInRole("AD")))
			{
				lvPrimary.ShowColumn(chStatus);
			}
			else
			{
				lvPrimary.HideColumn(chStatus);
			}
		}

		/// <summary>
		/// Stops a pending typing timer before searching at once, so the same text is not searched
		/// again when the timer would have fired.
		/// </summary>
		private void cobSuchFelder_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(suchVerzögerungsTimer.Enabled)
				suchVerzögerungsTimer.Stop();
			SucheBeginnen();
		}

		private void tbSuchText_TextChanged(object sender, EventArgs e)
		{
			// The timer starts only if it is not already running, and later keystrokes do not
			// restart it. During continuous typing, a search therefore runs 500 ms after the first
			// keystroke, not 500 ms after the last.
			if(!suchVerzögerungsTimer.Enabled)
			{
				suchVerzögerungsTimer.Interval = 500; //0.5 Sekunden warten
				suchVerzögerungsTimer.Start();
			}
		}

		private void suchVerzögerungsTimer_Tick(object sender, EventArgs e)
		{
			// Stopping first makes each interval fire once; the next keystroke starts a new one.
			suchVerzögerungsTimer.Stop();
			SucheBeginnen();
		}

		private void cbAktiveMitarbeiter_Checked(object sender, EventArgs e)
		{
			// Switching between active and departed staff reruns the search with the current text
			// and field.
			SucheBeginnen();
		}

		private void dateVerfügbar_ContentChanged(object sender, EventArgs e)
		{
			// Any date change reruns the search, though the date only affects the query in
			// extended mode.
			SucheBeginnen();
		}

		private void buErweitern_Click(object sender, EventArgs e)
		{
			Erweitern();
		}

		/// <summary>
		/// Panel erweitern
		/// </summary>
		public override void Erweitern()
		{
			// Hands the button to the base class's OnErweitern, which performs the expansion.
			OnErweitern(buErweitern);
		}

		protected override void Dispose( bool disposing )
		{
			// Disposing the designer container also disposes the timer, because the timer was
			// created with that container.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
