/*
 * Provides the cash book search panel: an upper list of cash books (Kassenbuch) found by a search,
 * and a lower list of the cash sheets (Kassenblatt) of one book. SucheBeginnen takes the search
 * text and the chosen search field and builds a shared FROM/WHERE clause with SucheToolkit. It
 * counts the matches, then reads at most 100 rows ordered by number into lvKassenbuchListView.
 * KassenblätterFüllen loads every sheet of one book id into lvKassenblattListView. Changes to the
 * text, the field or the radio buttons all go to the base class's OnBenutzereingabe. Both loaders
 * rely on the inherited user and dbConn fields, and they do nothing while user is null.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Data;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Zusammenfassung für KassenbuchSuchPanel.
	/// </summary>
	public class KassenbuchSuchPanel : WindowsControlLibrary.SuchPanel
	{
		#region Attribute
		private System.Windows.Forms.Panel panel1;
		public System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// Public so that owners of the panel can read or set the search text directly.
		/// </summary>
		public FenvitoTextBox tbSuchText;
		private FenvitoLabel label1;
		/// <summary>
		/// SucheBeginnen switches on this box's Text, so each item added to it must equal one of
		/// the case labels there.
		/// </summary>
		private FenvitoComboBox cobSuchFelder;
        private const string Betrag = "Betrag";
        private const string AlleFelder = "Alle Felder";
        private const string Datum = "Datum";
        private const string Bearbeiter = "Bearbeiter";
        private const string Bezeichnung = "Bezeichnung";
        private const string Nummer = "Nummer";
        private const string Kontonummer = "Kto.Nummer";
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Shows either the "too many" message or the text written by DisplayResultStatus after
		/// each search.
		/// </summary>
		public SuchergebnisLabel tbSearchResult;
		public System.Windows.Forms.RadioButton raOffeneBücher;
		private System.Windows.Forms.RadioButton raalleKassenbücher;
		private System.Windows.Forms.Button buErweitern;
		private System.Windows.Forms.GroupBox gbKassenbuch;
		private FocusableGroupBox gbKassenblatt;
		private FenvitoListView lvKassenblattListView;
		private FenvitoSplitter spKassenbuchKassenblatt;
		private FenvitoListView lvKassenbuchListView;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		private System.Windows.Forms.ColumnHeader columnHeader11;
		private System.Windows.Forms.ColumnHeader columnHeader12;
		private System.Windows.Forms.ColumnHeader chKassenbuchNr;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chKontoNr;
		private System.Windows.Forms.ColumnHeader chAnfangsbesatnd;
		private System.Windows.Forms.ColumnHeader chEinnahmen;
		private System.Windows.Forms.ColumnHeader chAusgaben;
		private System.Windows.Forms.ColumnHeader chEndbestand;
		private System.Windows.Forms.ColumnHeader chStatus;
		private System.Windows.Forms.ColumnHeader chEroeffnetDatum;
		private System.Windows.Forms.ColumnHeader chGeoeffnetVon;
		private System.Windows.Forms.ColumnHeader chDatumVerbucht;
		private System.Windows.Forms.ColumnHeader chVerbuchtVon;
		#endregion
		#region Konstruktor, Destruktor

		/// <summary>
		/// </summary>
		public KassenbuchSuchPanel()
		{
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			// Liste der Suchfelder füllen
			cobSuchFelder.Items.Clear();
			// These strings are both the visible choices and the switch keys in SucheBeginnen, so
			// renaming one constant changes both at once.
			cobSuchFelder.Items.Add(AlleFelder);
			cobSuchFelder.Items.Add(Datum);
			cobSuchFelder.Items.Add(Nummer);
			cobSuchFelder.Items.Add(Bearbeiter);
			cobSuchFelder.Items.Add(Bezeichnung);
			// Voreinstellungen Suche
			cobSuchFelder.Text = AlleFelder;

			// One type per column of lvKassenbuchListView, in column order; adding, removing or
			// moving a column there requires the same change here.
			lvKassenbuchListView.SetColumnTypes(new FenvitoColumnTypes[] {
																			FenvitoColumnTypes.Integer,			// Nummer
																			FenvitoColumnTypes.String,			// Bezeichnung
																			FenvitoColumnTypes.String,			// KontoNr
																			FenvitoColumnTypes.Decimal,			// Anfangsbestand
																			FenvitoColumnTypes.Decimal,			// Einnahmen
																			FenvitoColumnTypes.Decimal,			// Ausgaben
																			FenvitoColumnTypes.Decimal,			// Endbestand
																			FenvitoColumnTypes.String,			// Status
																			FenvitoColumnTypes.DateTime,			// Geöffnet Datum
																			FenvitoColumnTypes.String,			// Geöffnet von
																			FenvitoColumnTypes.DateTime,			// Abgeschl. am
																			FenvitoColumnTypes.String			// Abgeschl. von
																		}
				);
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components is only non-null when the designer created container-owned
				// components, so the check avoids a null dereference.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion
		#region Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.gbKassenbuch = new System.Windows.Forms.GroupBox();
			this.gbKassenblatt = new FocusableGroupBox();
			this.lvKassenblattListView = new FenvitoListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.spKassenbuchKassenblatt = new FenvitoSplitter();
			this.lvKassenbuchListView = new FenvitoListView();
			this.chKassenbuchNr = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chKontoNr = new System.Windows.Forms.ColumnHeader();
			this.chAnfangsbesatnd = new System.Windows.Forms.ColumnHeader();
			this.chEinnahmen = new System.Windows.Forms.ColumnHeader();
			this.chAusgaben = new System.Windows.Forms.ColumnHeader();
			this.chEndbestand = new System.Windows.Forms.ColumnHeader();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.chEroeffnetDatum = new System.Windows.Forms.ColumnHeader();
			this.chGeoeffnetVon = new System.Windows.Forms.ColumnHeader();
			this.chDatumVerbucht = new System.Windows.Forms.ColumnHeader();
			this.chVerbuchtVon = new System.Windows.Forms.ColumnHeader();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.buErweitern = new System.Windows.Forms.Button();
			this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
			this.raOffeneBücher = new System.Windows.Forms.RadioButton();
			this.raalleKassenbücher = new System.Windows.Forms.RadioButton();
			this.tbSuchText = new WindowsControlLibrary.FenvitoTextBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.cobSuchFelder = new WindowsControlLibrary.FenvitoComboBox();
			this.panel1.SuspendLayout();
			this.gbKassenbuch.SuspendLayout();
			this.gbKassenblatt.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.gbKassenbuch);
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(432, 568);
			this.panel1.TabIndex = 18;
			// 
			// gbKassenbuch
			// 
			this.gbKassenbuch.Controls.Add(this.gbKassenblatt);
			this.gbKassenbuch.Controls.Add(this.spKassenbuchKassenblatt);
			this.gbKassenbuch.Controls.Add(this.lvKassenbuchListView);
			this.gbKassenbuch.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbKassenbuch.Location = new System.Drawing.Point(0, 96);
			this.gbKassenbuch.Name = "gbKassenbuch";
			this.gbKassenbuch.Size = new System.Drawing.Size(432, 472);
			this.gbKassenbuch.TabIndex = 17;
			this.gbKassenbuch.TabStop = false;
			this.gbKassenbuch.Text = "Kassenbücher";
			// 
			// gbKassenblatt
			// 
			this.gbKassenblatt.Controls.Add(this.lvKassenblattListView);
			this.gbKassenblatt.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbKassenblatt.ForeColor = System.Drawing.Color.Black;
			this.gbKassenblatt.Location = new System.Drawing.Point(3, 200);
			this.gbKassenblatt.Name = "gbKassenblatt";
			this.gbKassenblatt.Size = new System.Drawing.Size(426, 269);
			this.gbKassenblatt.TabIndex = 4;
			this.gbKassenblatt.TabStop = false;
			this.gbKassenblatt.Text = "Kassenblätter";
			// 
			// lvKassenblattListView
			// 
			this.lvKassenblattListView.AllowColumnReorder = true;
			this.lvKassenblattListView.BackColor = System.Drawing.SystemColors.Window;
			this.lvKassenblattListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																									 this.columnHeader1,
																									 this.columnHeader2,
																									 this.columnHeader3,
																									 this.columnHeader4,
																									 this.columnHeader5,
																									 this.columnHeader6,
																									 this.columnHeader7,
																									 this.columnHeader8,
																									 this.columnHeader9,
																									 this.columnHeader10,
																									 this.columnHeader11,
																									 this.columnHeader12});
			this.lvKassenblattListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvKassenblattListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvKassenblattListView.FullRowSelect = true;
			this.lvKassenblattListView.GridLines = true;
			this.lvKassenblattListView.HideSelection = false;
			this.lvKassenblattListView.Location = new System.Drawing.Point(3, 17);
			this.lvKassenblattListView.MultiSelect = true;
			this.lvKassenblattListView.Name = "lvKassenblattListView";
			this.lvKassenblattListView.Protected = false;
			this.lvKassenblattListView.Size = new System.Drawing.Size(420, 249);
			this.lvKassenblattListView.TabIndex = 2;
			this.lvKassenblattListView.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = Nummer;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = Bezeichnung;
			this.columnHeader2.Width = 84;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "KontoNr";
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Anfangsbestand";
			this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader4.Width = 80;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Einnahmen";
			this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Ausgaben";
			this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "Endbestand";
			this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "Status";
			this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// columnHeader9
			// 
			this.columnHeader9.Text = "Geöffnet Datum";
			// 
			// columnHeader10
			// 
			this.columnHeader10.Text = "Geöffnet von";
			this.columnHeader10.Width = 100;
			// 
			// columnHeader11
			// 
			this.columnHeader11.Text = "Abgeschl. am";
			this.columnHeader11.Width = 70;
			// 
			// columnHeader12
			// 
			this.columnHeader12.Text = "Abgeschl. von";
			this.columnHeader12.Width = 100;
			// 
			// spKassenbuchKassenblatt
			// 
			this.spKassenbuchKassenblatt.Dock = System.Windows.Forms.DockStyle.Top;
			this.spKassenbuchKassenblatt.Location = new System.Drawing.Point(3, 184);
			this.spKassenbuchKassenblatt.MinExtra = 50;
			this.spKassenbuchKassenblatt.MinSize = 50;
			this.spKassenbuchKassenblatt.Name = "spKassenbuchKassenblatt";
			this.spKassenbuchKassenblatt.Size = new System.Drawing.Size(426, 16);
			this.spKassenbuchKassenblatt.TabIndex = 3;
			this.spKassenbuchKassenblatt.TabStop = false;
			// 
			// lvKassenbuchListView
			// 
			this.lvKassenbuchListView.AllowColumnReorder = true;
			this.lvKassenbuchListView.BackColor = System.Drawing.SystemColors.Window;
			this.lvKassenbuchListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																									this.chKassenbuchNr,
																									this.chBezeichnung,
																									this.chKontoNr,
																									this.chAnfangsbesatnd,
																									this.chEinnahmen,
																									this.chAusgaben,
																									this.chEndbestand,
																									this.chStatus,
																									this.chEroeffnetDatum,
																									this.chGeoeffnetVon,
																									this.chDatumVerbucht,
																									this.chVerbuchtVon});
			this.lvKassenbuchListView.Dock = System.Windows.Forms.DockStyle.Top;
			this.lvKassenbuchListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvKassenbuchListView.FullRowSelect = true;
			this.lvKassenbuchListView.GridLines = true;
			this.lvKassenbuchListView.HideSelection = false;
			this.lvKassenbuchListView.Location = new System.Drawing.Point(3, 17);
			this.lvKassenbuchListView.MultiSelect = true;
			this.lvKassenbuchListView.Name = "lvKassenbuchListView";
			this.lvKassenbuchListView.Protected = false;
			this.lvKassenbuchListView.Size = new System.Drawing.Size(426, 167);
			this.lvKassenbuchListView.TabIndex = 0;
			this.lvKassenbuchListView.View = System.Windows.Forms.View.Details;
			// 
			// chKassenbuchNr
			// 
			this.chKassenbuchNr.Text = Nummer;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = Bezeichnung;
			this.chBezeichnung.Width = 84;
			// 
			// chKontoNr
			// 
			this.chKontoNr.Text = "KontoNr";
			// 
			// chAnfangsbesatnd
			// 
			this.chAnfangsbesatnd.Text = "Anfangsbestand";
			this.chAnfangsbesatnd.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chAnfangsbesatnd.Width = 80;
			// 
			// chEinnahmen
			// 
			this.chEinnahmen.Text = "Einnahmen";
			this.chEinnahmen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chAusgaben
			// 
			this.chAusgaben.Text = "Ausgaben";
			this.chAusgaben.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chEndbestand
			// 
			this.chEndbestand.Text = "Endbestand";
			this.chEndbestand.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chStatus
			// 
			this.chStatus.Text = "Status";
			this.chStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// chEroeffnetDatum
			// 
			this.chEroeffnetDatum.Text = "Geöffnet Datum";
			// 
			// chGeoeffnetVon
			// 
			this.chGeoeffnetVon.Text = "Geöffnet von";
			this.chGeoeffnetVon.Width = 100;
			// 
			// chDatumVerbucht
			// 
			this.chDatumVerbucht.Text = "Abgeschl. am";
			this.chDatumVerbucht.Width = 70;
			// 
			// chVerbuchtVon
			// 
			this.chVerbuchtVon.Text = "Abgeschl. von";
			this.chVerbuchtVon.Width = 100;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.buErweitern);
			this.groupBox1.Controls.Add(this.tbSearchResult);
			this.groupBox1.Controls.Add(this.raOffeneBücher);
			this.groupBox1.Controls.Add(this.raalleKassenbücher);
			this.groupBox1.Controls.Add(this.tbSuchText);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.cobSuchFelder);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(432, 96);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Suche";
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(280, 64);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(104, 23);
			this.buErweitern.TabIndex = 23;
			this.buErweitern.Text = "Erweitern";
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			// 
			// tbSearchResult
			// 
			this.tbSearchResult.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.tbSearchResult.Location = new System.Drawing.Point(8, 72);
			this.tbSearchResult.Name = "tbSearchResult";
			this.tbSearchResult.Size = new System.Drawing.Size(264, 14);
			this.tbSearchResult.TabIndex = 22;
			// 
			// raOffeneBücher
			// 
			this.raOffeneBücher.Location = new System.Drawing.Point(96, 40);
			this.raOffeneBücher.Name = "raOffeneBücher";
			this.raOffeneBücher.Size = new System.Drawing.Size(144, 24);
			this.raOffeneBücher.TabIndex = 19;
			this.raOffeneBücher.Text = "offene Kassenbücher";
			this.raOffeneBücher.CheckedChanged += new System.EventHandler(this.raKassenbuch_CheckedChanged);
			// 
			// raalleKassenbücher
			// 
			this.raalleKassenbücher.Location = new System.Drawing.Point(256, 40);
			this.raalleKassenbücher.Name = "raalleKassenbücher";
			this.raalleKassenbücher.Size = new System.Drawing.Size(128, 24);
			this.raalleKassenbücher.TabIndex = 18;
			this.raalleKassenbücher.Text = "alle Kassenbücher";
			this.raalleKassenbücher.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.raalleKassenbücher.CheckedChanged += new System.EventHandler(this.raKassenbuch_CheckedChanged);
			// 
			// tbSuchText
			// 
			this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchText.Location = new System.Drawing.Point(90, 16);
			this.tbSuchText.Name = "tbSuchText";
			this.tbSuchText.Size = new System.Drawing.Size(182, 21);
			this.tbSuchText.TabIndex = 0;
			this.tbSuchText.Text = "";
			this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 24);
			this.label1.TabIndex = 17;
			this.label1.Text = "Suchbegriffe";
			// 
			// cobSuchFelder
			// 
			this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchFelder.Location = new System.Drawing.Point(280, 16);
			this.cobSuchFelder.Name = "cobSuchFelder";
			this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
			this.cobSuchFelder.TabIndex = 1;
			this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
			// 
			// KassenbuchSuchPanel
			// 
			this.Controls.Add(this.panel1);
			this.Name = "KassenbuchSuchPanel";
			this.Size = new System.Drawing.Size(432, 568);
			this.panel1.ResumeLayout(false);
			this.gbKassenbuch.ResumeLayout(false);
			this.gbKassenblatt.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#region Kernfunktionalität
		/// <summary>
		/// Runs the search with the current UI state; the selected field is read as the combo box
		/// text.
		/// </summary>
		public override void SucheBeginnen()
		{
			this.SucheBeginnen(this.tbSuchText.Text,this.cobSuchFelder.Text);
		}

		private void SucheBeginnen(string search, string searchLocation)
		{
			// Without a logged-in user nothing is queried and the book list keeps its previous
			// contents.
			if (user == null)
				return;

			#region SQL-Query Kassenbuch aufbauen
			// Query für die Datenbankanfrage aufbauen
			string countQuery = 
				" from Kassenbuch kb " +
				" left join sachkonto s on kb.KontoID = s.SachKontoID " +
				" left join user ua on kb.GeoeffnetUserID = ua.UserID " +
				" left join user ue on kb.AbgeschlossenUserID = ue.UserID ";

			// The fixed 1=1 lets the search condition from SucheToolkit follow a single "and"
			// regardless of which field was chosen.
			countQuery +=
				" where " +
				" 1=1 and ";
			
			// Suchstring erzeugen
			switch (searchLocation)
			{
				case AlleFelder:
					// Searches opening and closing dates, book and account numbers, the
					// description, all four amounts and the names of both the opening and the
					// closing user.
					countQuery += SucheToolkit.GetSuchString(new string[] {
						"dateEroeffnet",
						"kb.Nummer",
						"s.Nummer",
						"kb.aBezeichnung",
						"fpAnfangsbestand",
						"fpEndbestand",
						"fpEinnahme_Betrag",
						"fpAusgabe_Betrag",
						"dateAbgeschlossen",
						"ua.aName",
						"ua.aVname",
						"ue.aName",
						"ue.aVname"},
						search);
					break;
				case Datum:
					countQuery += SucheToolkit.GetSuchString(new string[] {
						"kb.dateEroeffnet"},
						search);
					break;
				case Nummer:
					countQuery += SucheToolkit.GetSuchString(new string[] {
						"kb.Nummer"},
						search);
					break;
				case Bearbeiter:
					// Matches first names and usernames of the opening user (ua) and the closing
					// user (ue).
					countQuery += SucheToolkit.GetSuchString(new string[] {
						"ue.aVname",
						"ue.aUsername",
						"ua.aVname",
						"ua.aUsername"},
						search);
					break;
				case Bezeichnung:
					countQuery += SucheToolkit.GetSuchString(new string[] {
						"kb.aBezeichnung"},
						search);
					break;
			}

			// Limits results to books whose bAbgeschlossen flag is 0; with "alle Kassenbücher"
			// checked, no status filter is added.
			if (raOffeneBücher.Checked)
				countQuery += " and kb.bAbgeschlossen=0";
			#endregion
			#region Anzahl Suchergebnisse abfragen und anzeigen
			// Anzahl der Datenbankeinträge die der Suchkriterien entsprechen
			int count = int.Parse(dbConn.gettext("select count(kb.KassenbuchID) " + countQuery));
					
			// Query vervollständigen
			string query = 
				" select KassenbuchID, kb.Nummer as Nummer, kb.aBezeichnung as Bezeichnung, " + 
				" s.Nummer as aKontoNr, fpAnfangsbestand, fpEndbestand, fpEinnahme_Betrag, fpAusgabe_Betrag, " + 
				" dateEroeffnet, dateAbgeschlossen, bAbgeschlossen, ua.aVname as AVname, ua.aName as AName, " + 
				" ue.aVname as EVname, ue.aName EName " ;

			// Liste der .Net-Suchergebnisse
			ArrayList results = new ArrayList(100);
			// 100 is the threshold for the "too many" message and the most rows listed. The
			// ArrayList capacity of 100 is only an initial size.
			if (count>100) 
			{
				// Example: 250 matches gives "Zu viele Datensätze gefunden(250). Es werden nur 100
				// angezeigt." and the reader loop stops after 100 rows.
				tbSearchResult.Text = "Zu viele Datensätze gefunden(" + count + "). Es werden nur 100 angezeigt.";
			} 
			else 
			{
				DisplayResultStatus(tbSearchResult,count);
			}

			using(IDataReaderEx reader = dbConn.getResultReaderEx(query + countQuery + " order by kb.Nummer"))
			{
				// The Count check comes first, so once 100 items exist no further row is read from
				// the reader.
				while (results.Count < 100 && reader.Read()) 
				{
					// Neuen Eintrag für die Suchergebnistabelle erstellen
					ListViewItem line = new ListViewItem(new string[lvKassenbuchListView.Columns.Count]);
					// Each cell is placed by its column header's Index, so the order of these
					// assignments does not matter; a null opening date leaves the cell empty.
					line.SubItems[chEroeffnetDatum.Index].Text = ((reader.GetFenvitoDate("dateEroeffnet") != null) ? reader.GetFenvitoDate("dateEroeffnet").Date.ToShortDateString() : "");
					// "n2" formats in the current culture with group separators and two decimals,
					// e.g. 1234.5 becomes "1,234.50" in en-US.
					line.SubItems[chAnfangsbesatnd.Index].Text = reader.GetDecimal("fpAnfangsbestand").ToString("n2");
					line.SubItems[chEndbestand.Index].Text = reader.GetDecimal("fpEndbestand").ToString("n2");
					line.SubItems[chEinnahmen.Index].Text = reader.GetDecimal("fpEinnahme_Betrag").ToString("n2");
					line.SubItems[chAusgaben.Index].Text = reader.GetDecimal("fpAusgabe_Betrag").ToString("n2");
					// The first name and last name of the opening user are passed to
					// Sprachtools.Translate with the pattern "{0}{1}".
					line.SubItems[chGeoeffnetVon.Index].Text = Sprachtools.Translate("{0}{1}", reader.GetString("AVname"), reader.GetString("AName"));
					line.SubItems[chVerbuchtVon.Index].Text = Sprachtools.Translate("{0}{1}", reader.GetString("EVname"), reader.GetString("EName"));
					line.SubItems[chBezeichnung.Index].Text = reader.GetString(Bezeichnung);
					// The closing date is shown only when it is non-null and its date part is not
					// 1/1/0001; otherwise the cell is empty.
					line.SubItems[chDatumVerbucht.Index].Text = !(reader.GetFenvitoDate("dateAbgeschlossen") == null || reader.GetFenvitoDate("dateAbgeschlossen") != null &&(reader.GetFenvitoDate("dateAbgeschlossen").Date == new DateTime(1,1,1)))
														? reader.GetFenvitoDate("dateAbgeschlossen").Date.ToShortDateString()
														: "";
					// Status text is derived from the closed flag: true gives "Gebucht", false
					// gives "Offen".
					line.SubItems[chStatus.Index].Text = reader.GetBoolean("bAbgeschlossen") ? "Gebucht" : "Offen";
					line.SubItems[chKassenbuchNr.Index].Text = reader.GetString(Nummer);
					line.SubItems[chKontoNr.Index].Text = Sprachtools.Translate("S{0}", reader.GetString("aKontoNr"));
					// The Tag carries the KassenbuchID, which a caller can pass to
					// KassenblätterFüllen to load that book's sheets.
					line.Tag = reader.GetInt32("KassenbuchID");

					results.Add(line);
				}
			}

			// All previous results are replaced; BeginUpdate/EndUpdate suppress repainting while
			// the new items are added in one AddRange.
			lvKassenbuchListView.Items.Clear();
			lvKassenbuchListView.BeginUpdate();
			lvKassenbuchListView.Items.AddRange((ListViewItem[])results.ToArray(typeof(ListViewItem)));
			lvKassenbuchListView.EndUpdate();
			#endregion
		}
		#endregion
		#region Öffentliche Eigenschaften
		/// <summary>
		/// Maximale Anzahl angezeigter Einträge.
		/// </summary>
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
		/// Exposes the book list so owners can react to its selection or read item Tags.
		/// </summary>
		public FenvitoListView KassenbuchListView
		{
			get
			{
				return lvKassenbuchListView;
			}
		}
		#endregion
		#region Kalkulationen
		/// <summary>
		/// Loads every sheet of the book with the given id, with no search filter and no row limit,
		/// ordered by sheet number.
		/// </summary>
		public void KassenblätterFüllen(int id)
		{
			// Returns without changes to the sheet list when no user is set.
			if (user == null)
				return;

			#region Sql-Query aufbauen
			// Tabellen und Bedingung der Abfrage
			string countQuery = " from Kassenblatt kbl " +
				" left join user ua on kbl.GeoeffnetBearbeiterID = ua.UserID " +
				" left join user ue on kbl.VerbuchtBearbeiterID = ue.UserID " +
				" where " +
				" KassenbuchID = " + id;

			// Query vervollständigen
			string query = 
				" select KassenbuchID,kbl.Nummer as Nummer, kbl.aBezeichnung as Bezeichnung, " + 
				" aKontoNr, fpAnfangsbestand, fpEndbestand, fpEinnahme_Betrag, fpAusgabe_Betrag, " + 
				" dateEroeffnet, dateVerbucht, bVerbucht, ua.aVname as AVname, ua.aName as AName, " + 
				" ue.aVname as EVname, ue.aName EName " ;

			// Liste der .Net-Suchergebnisse
			ArrayList results = new ArrayList(1000);
			#endregion

			using(IDataReaderEx reader = dbConn.getResultReaderEx(query + countQuery + " order by kbl.Nummer"))
			{
				while (reader.Read()) 
				{
					// Neuen Eintrag für die Suchergebnistabelle erstellen
					ListViewItem line = new ListViewItem(new string[lvKassenblattListView.Columns.Count]);
					// The column headers of the book list are used to index sheet items; this
					// works because both lists have the same twelve columns in the same order.
					line.SubItems[chEroeffnetDatum.Index].Text = ((reader.GetFenvitoDate("dateEroeffnet") != null) ? reader.GetFenvitoDate("dateEroeffnet").Date.ToShortDateString() : "");
					line.SubItems[chAnfangsbesatnd.Index].Text = reader.GetDecimal("fpAnfangsbestand").ToString("n2");
					line.SubItems[chEndbestand.Index].Text = reader.GetDecimal("fpEndbestand").ToString("n2");
					line.SubItems[chEinnahmen.Index].Text = reader.GetDecimal("fpEinnahme_Betrag").ToString("n2");
					line.SubItems[chAusgaben.Index].Text = reader.GetDecimal("fpAusgabe_Betrag").ToString("n2");
					line.SubItems[chGeoeffnetVon.Index].Text = Sprachtools.Translate("{0}{1}", reader.GetString("AVname"), reader.GetString("AName"));
					line.SubItems[chVerbuchtVon.Index].Text = Sprachtools.Translate("{0}{1}", reader.GetString("EVname"), reader.GetString("EName"));
					line.SubItems[chBezeichnung.Index].Text = reader.GetString(Bezeichnung);
					// Same rule as for books: a null date or the date 1/1/0001 leaves the cell
					// empty.
					line.SubItems[chDatumVerbucht.Index].Text = !(reader.GetFenvitoDate("dateVerbucht") == null || reader.GetFenvitoDate("dateVerbucht") != null &&(reader.GetFenvitoDate("dateVerbucht").Date == new DateTime(1,1,1)))
														? reader.GetFenvitoDate("dateVerbucht").Date.ToShortDateString()
														: "";
					line.SubItems[chStatus.Index].Text = reader.GetBoolean("bVerbucht") ? "Gebucht" : "Offen";
					line.SubItems[chKassenbuchNr.Index].Text = reader.GetString(Nummer);
					// Unlike the book list, the account number is shown as read, without the "S"
					// pattern.
					line.SubItems[chKontoNr.Index].Text = reader.GetString("aKontoNr");
					// Every row gets the same KassenbuchID, namely the id passed in, because the
					// query filters on it.
					line.Tag = reader.GetInt32("KassenbuchID");

					results.Add(line);
				}
			}

			lvKassenblattListView.Items.Clear();
			lvKassenblattListView.BeginUpdate();
			lvKassenblattListView.Items.AddRange((ListViewItem[])results.ToArray(typeof(ListViewItem)));
			lvKassenblattListView.EndUpdate();
		}
		#endregion
		#region Offentliche Funktionen
		/// <summary>
		/// Bewegt Focus in das Suchfeld.
		/// </summary>
		public override void SuchfeldFokussieren()
		{
			tbSuchText.Focus();
		}

		/// <summary>
		/// Wird aufgerufen wenn Focus auf eine andere Liste wechselt.
		/// Diese Funktion überschreibt die gleichnamige Methode der Basisklasse.
		/// </summary>
		public override void Listenwechsel()
		{
			// Alternates focus: from anywhere else it moves to the book list and selects the first
			// item if one exists; from the book list it returns to the search box.
			if(lvKassenbuchListView.Focused == false)
			{
				this.lvKassenbuchListView.Focus();
				this.lvKassenbuchListView.Select();
				if (lvKassenbuchListView.Items.Count > 0) 
				{
					this.lvKassenbuchListView.Items[0].Selected = true;
				}
			}
				//Ansonsten in das Suchfeld
			else
			{
				tbSuchText.Focus();
			}
		}

		/// <summary>
		/// Gibt die Gerade aktive Suchergebnisliste zurück.
		///	Diese Methode überschreibt die gleichnamige der Basisklasse.
		/// </summary>
		public override FenvitoListView ActiveListView
		{
			// Always the book list, even when the sheet list has focus.
			get
			{
				return lvKassenbuchListView;
			}
		}
		
		#endregion
		#region Event Funktionen
		private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// All three input handlers forward to the same base-class notification, so any change
			// of field, text or open/all filter is reported in the same way.
			OnBenutzereingabe(sender, e);
		}

		private void tbSuchText_TextChanged(object sender, System.EventArgs e)
		{
			OnBenutzereingabe(sender, e);
		}

		private void raKassenbuch_CheckedChanged(object sender, System.EventArgs e)
		{
			OnBenutzereingabe(sender, e);
		}

		/// <summary>
		/// Klick auf Erweitern löst das Erweitern aus.
		/// </summary>
		private void buErweitern_Click(object sender, EventArgs e)
		{
			Erweitern();
		}

		#endregion

		public override void Erweitern()
		{
			// Hiding buErweitern also disables expansion for callers of Erweitern, not just for
			// the button click.
			if(buErweitern.Visible)
			{
				OnErweitern(buErweitern);
			}
		}

		#region Attribute
		private int displayMax = 5000;
		#endregion
	}
}
