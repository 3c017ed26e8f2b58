/*
 * Searches the cash sheets of the cash book chosen in the picker and lists the entries of a sheet
 * in a second list below. SucheBeginnen turns the search text and the field chosen in the combo
 * into a SQL WHERE clause, counts the matches, then reads at most 100 sheets in number order into
 * the upper list, tagging each row with its sheet ID. EinträgeFüllen rebuilds the lower list from
 * one sheet's entries, and UpdateEintragListView rewrites a single existing row in place. Both
 * lists write each cell at its column header's Index, so cells follow the headers built in
 * InitializeComponent, and the constructor's column types must keep that same order. Typing,
 * changing the field or ticking the box only reports input to the base panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Data;
using WindowsControlLibrary.SpecialControls;
using Fenvito.Globalization;

namespace BuchungModul
{
	/// <summary>
	/// Fills the base search panel's hooks (search, focus, list switching, active list, expand) for
	/// cash sheets, and hands the inner lists and group boxes to callers through read-only
	/// properties.
	/// </summary>
	public class KassenblattSuchPanel : SuchPanel
	{
		private const string Betrag = "Betrag";
		private const string AlleFelder = "Alle Felder";
		private const string Datum = "Datum";
		private const string Bearbeiter = "Bearbeiter";
		/// <summary>
		/// Bezeichnung and Nummer also name reader columns further down and must match the "as
		/// Bezeichnung" and "as Nummer" aliases in the select list; Bearbeiter is also the entry
		/// list's header text.
		/// </summary>
		private const string Bezeichnung = "Bezeichnung";
		private const string Nummer = "Nummer";
		private const string Kontonummer = "Kto.Nummer";
		/// <summary>
		/// Never assigned, so it keeps the int default 0: unposted entries show image 0 of
		/// imageList2, and posted ones show image 1 from verbuchenImageIndex.
		/// </summary>
		private readonly int unverbuchenImageIndex;
		private ImageList imageList2;
		private Panel panel1;
		public GroupBox gbSuche;
		public FenvitoTextBox tbSuchText;
		private FenvitoLabel label1;
		private FenvitoComboBox cobSuchFelder;
		private IContainer components;
		public SuchergebnisLabel tbSearchResult;
		private Button buErweitern;
		private FenvitoCheckBox cbAlle;
		private FenvitoLabel label2;
		protected internal KassenbuchPicker ucKassenbuch;
		private FocusableGroupBox fgbKassenblatt;
		private FocusableGroupBox fgbEinträge;
		private FenvitoListView lvEintragListView;
		private FenvitoSplitter splKassenbeleg;
		private FenvitoListView lvKassenblattListView;
		private ColumnHeader chBNummer;
		private ColumnHeader chEinnahme;
		private ColumnHeader chAusgabe;
		private ColumnHeader chBestand;
		private ColumnHeader chGegenkontoNr;
		private ColumnHeader chBelegNr1;
		private ColumnHeader chBelegDatum;
		private ColumnHeader chSTSchl;
		private ColumnHeader chBuchungstext;
		private ColumnHeader chSteuerBetrag;
		private ColumnHeader chKostenstelleID;
		private ColumnHeader chKostentraegerID;
		private ColumnHeader chBelegNr2;
		private ColumnHeader chBearbeiter;
		private ColumnHeader chKassenblattNr;
		private ColumnHeader chBezeichnung;
		private ColumnHeader chKontoNr;
		private ColumnHeader chAnfangsbesatnd;
		private ColumnHeader chEinnahmen;
		private ColumnHeader chAusgaben;
		private ColumnHeader chEndbestand;
		private ColumnHeader chStatus;
		private ColumnHeader chEroeffnetDatum;
		private ColumnHeader chGeoeffnetVon;
		private ColumnHeader chDatumVerbucht;
		private ColumnHeader chVerbuchtVon;
		private int displayMax = 5000;
		private readonly int verbuchenImageIndex = 1;

		public KassenblattSuchPanel()
		{
			InitializeComponent();
			// The combo items are these constants, and the SucheBeginnen switch matches on the
			// combo text, so names here and in the cases must stay the same.
			this.cobSuchFelder.Items.Clear();
            this.cobSuchFelder.Items.Add(AlleFelder);
            this.cobSuchFelder.Items.Add(Datum);
            this.cobSuchFelder.Items.Add(Nummer);
            this.cobSuchFelder.Items.Add(Bearbeiter);
            this.cobSuchFelder.Items.Add(Bezeichnung);
			this.cobSuchFelder.Text = AlleFelder;
			var items1 = this.lvKassenblattListView;
			// Types are given in column order and are used when the list sorts; a column added in
			// InitializeComponent needs a matching entry here.
			items1.SetColumnTypes(new FenvitoColumnTypes[]
			{
				FenvitoColumnTypes.TInteger,
				FenvitoColumnTypes.TString,
				FenvitoColumnTypes.TString,
				FenvitoColumnTypes.TDecimal,
				FenvitoColumnTypes.TDecimal,
				FenvitoColumnTypes.TDecimal,
				FenvitoColumnTypes.TDecimal,
				FenvitoColumnTypes.TString,
				FenvitoColumnTypes.TDate,
				FenvitoColumnTypes.TString,
				FenvitoColumnTypes.TDate,
				FenvitoColumnTypes.TString
			});
			// The 14 entry-list types follow the header order: Nr as integer; Einnahme, Ausgabe
			// and Bestand as decimals; Gegenkonto and Belegnr. 1 as text; Belegdatum as date;
			// StSchl as integer; Buchungstext as text; Steuer as decimal; Kostenstelle and
			// Kostenträger as integers; Belegnummer 2 and Bearbeiter as text.
			var items = this.lvEintragListView;
			items.SetColumnTypes(new FenvitoColumnTypes[]
			{
				FenvitoColumnTypes.TInteger,
				FenvitoColumnTypes.TDecimal,
				FenvitoColumnTypes.TDecimal,
				FenvitoColumnTypes.TDecimal,
				FenvitoColumnTypes.TString,
				FenvitoColumnTypes.TString,
				FenvitoColumnTypes.TDate,
				FenvitoColumnTypes.TInteger,
				FenvitoColumnTypes.TString,
				FenvitoColumnTypes.TDecimal,
				FenvitoColumnTypes.TInteger,
				FenvitoColumnTypes.TInteger,
				FenvitoColumnTypes.TString,
				FenvitoColumnTypes.TString
			});
		}
		public int DisplayMax
		{
			get => displayMax;
			set => displayMax = value;
		}
		/// <summary>
		/// These return the live controls themselves, so whatever a caller changes shows directly
		/// in the panel.
		/// </summary>
		public FenvitoListView KassenblattListView => lvKassenblattListView;
		public FenvitoListView EintragListView => lvEintragListView;
		public FocusableGroupBox EinträgeGroupBox => fgbEinträge;
		public FocusableGroupBox KassenblattGroupBox => fgbKassenblatt;
		public void VorauswahlSetzen()
		{
			SuchfeldFokussieren();
			// Preselects the highest-ID cash book that is not closed. If none exists, the picker
			// is left alone and the user is told to create a cash book first.
			string kbl = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("select max(KassenbuchID) from Kassenbuch where bAbgeschlossen = 0");
			// Only a null result counts as no open cash book; any other text, including an empty
			// one, goes on to Int32.Parse.
			if (kbl != null)
			{
				// Int32.Parse throws if the text is not a whole number.
				this.ucKassenbuch.KassenbuchID = Int32.Parse(kbl);
			}
			else
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Bitte legen Sie zuerst ein Kassenbuch an!"), Sprachtools.Translate("Achtung"));
			}
		}
		public Kassenbuch Kassenbuch => ucKassenbuch.Kassenbuch;
		public override void SuchfeldFokussieren()
		{
			tbSuchText.Focus();
		}
		public void KassenbuchFokussieren()
		{
			this.ucKassenbuch.Focus();
		}
		/// <summary>
		/// Cycles focus from search to sheet list to entry list and back to the search box,
		/// selecting each list's first row when it has rows.
		/// </summary>
		public override void Listenwechsel()
		{
			if (gbSuche.ContainsFocus)
			{
				this.lvKassenblattListView.Focus();
				// MultiSelect is on for the sheet list, so selecting row 0 adds to any rows
				// already selected instead of replacing them.
				this.lvKassenblattListView.Select();
				if (this.lvKassenblattListView.Items.Count > 0)
				{
					this.lvKassenblattListView.Items[0].Selected = true;
				}
			}
			else if (this.fgbKassenblatt.ContainsFocus)
			{
				this.lvEintragListView.Focus();
				this.lvEintragListView.Select();
				if (this.lvEintragListView.Items.Count > 0)
				{
					this.lvEintragListView.Items[0].Selected = true;
				}
			}
			else
			{
				tbSuchText.Focus();
			}
		}
		/// <summary>
		/// The entry list counts as active only while its group box is activated; otherwise the
		/// sheet list is the one returned.
		/// </summary>
		public override FenvitoListView ActiveListView
		{
			get
			{
				if (this.fgbEinträge.Activated)
				{
					return this.lvEintragListView;
				}
				return this.lvKassenblattListView;
			}
		}
		/// <summary>
		/// imageList2 was created with components as its container, so disposing components also
		/// frees the image list; the child controls are handled by the base call.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Lays out a search group docked at the top (128 high) and a sheet group filling the rest,
		/// with the sheet list docked at its top (111 high), a splitter, and the entry group
		/// filling what remains. WinForms docks controls in reverse order of adding, so changing
		/// the Controls.Add order changes the layout. Only the entry list uses imageList2, which
		/// loads from the resources; the four input handlers are wired here as well.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(KassenblattSuchPanel));
			this.imageList2 = new System.Windows.Forms.ImageList(this.components);
			this.panel1 = new System.Windows.Forms.Panel();
			this.fgbKassenblatt = new WindowsControlLibrary.FocusableGroupBox();
			this.fgbEinträge = new WindowsControlLibrary.FocusableGroupBox();
			this.lvEintragListView = new WindowsControlLibrary.FenvitoListView();
			this.chBNummer = new System.Windows.Forms.ColumnHeader();
			this.chEinnahme = new System.Windows.Forms.ColumnHeader();
			this.chAusgabe = new System.Windows.Forms.ColumnHeader();
			this.chBestand = new System.Windows.Forms.ColumnHeader();
			this.chGegenkontoNr = new System.Windows.Forms.ColumnHeader();
			this.chBelegNr1 = new System.Windows.Forms.ColumnHeader();
			this.chBelegDatum = new System.Windows.Forms.ColumnHeader();
			this.chSTSchl = new System.Windows.Forms.ColumnHeader();
			this.chBuchungstext = new System.Windows.Forms.ColumnHeader();
			this.chSteuerBetrag = new System.Windows.Forms.ColumnHeader();
			this.chKostenstelleID = new System.Windows.Forms.ColumnHeader();
			this.chKostentraegerID = new System.Windows.Forms.ColumnHeader();
			this.chBelegNr2 = new System.Windows.Forms.ColumnHeader();
			this.chBearbeiter = new System.Windows.Forms.ColumnHeader();
			this.splKassenbeleg = new WindowsControlLibrary.FenvitoSplitter();
			this.lvKassenblattListView = new WindowsControlLibrary.FenvitoListView();
			this.chKassenblattNr = new System.Windows.Forms.ColumnHeader();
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
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.ucKassenbuch = new BuchungModul.KassenbuchPicker();
			this.cbAlle = new WindowsControlLibrary.FenvitoCheckBox();
			this.buErweitern = new System.Windows.Forms.Button();
			this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
			this.tbSuchText = new WindowsControlLibrary.FenvitoTextBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.cobSuchFelder = new WindowsControlLibrary.FenvitoComboBox();
			this.panel1.SuspendLayout();
			this.fgbKassenblatt.SuspendLayout();
			this.fgbEinträge.SuspendLayout();
			this.gbSuche.SuspendLayout();
			this.SuspendLayout();
			this.imageList2.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
			this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
			this.panel1.Controls.Add(this.fgbKassenblatt);
			this.panel1.Controls.Add(this.gbSuche);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(432, 568);
			this.panel1.TabIndex = 18;
			this.fgbKassenblatt.Controls.Add(this.fgbEinträge);
			this.fgbKassenblatt.Controls.Add(this.splKassenbeleg);
			this.fgbKassenblatt.Controls.Add(this.lvKassenblattListView);
			this.fgbKassenblatt.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fgbKassenblatt.Location = new System.Drawing.Point(0, 128);
			this.fgbKassenblatt.Name = "gbKassenblatt";
			this.fgbKassenblatt.Size = new System.Drawing.Size(432, 440);
			this.fgbKassenblatt.TabIndex = 2;
			this.fgbKassenblatt.TabStop = false;
			this.fgbKassenblatt.Text = "Kassenblätter";
			this.fgbEinträge.Controls.Add(this.lvEintragListView);
			this.fgbEinträge.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fgbEinträge.ForeColor = System.Drawing.Color.Black;
			this.fgbEinträge.Location = new System.Drawing.Point(3, 144);
			this.fgbEinträge.Name = "fgbEinträge";
			this.fgbEinträge.Size = new System.Drawing.Size(426, 293);
			this.fgbEinträge.TabIndex = 2;
			this.fgbEinträge.TabStop = false;
			this.fgbEinträge.Text = "Kassenbelege";
			this.lvEintragListView.AllowColumnReorder = true;
			this.lvEintragListView.BackColor = System.Drawing.SystemColors.Window;
			this.lvEintragListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chBNummer,
			this.chEinnahme,
			this.chAusgabe,
			this.chBestand,
			this.chGegenkontoNr,
			this.chBelegNr1,
			this.chBelegDatum,
			this.chSTSchl,
			this.chBuchungstext,
			this.chSteuerBetrag,
			this.chKostenstelleID,
			this.chKostentraegerID,
			this.chBelegNr2,
			this.chBearbeiter});
			this.lvEintragListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvEintragListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvEintragListView.FullRowSelect = true;
			this.lvEintragListView.GridLines = true;
			this.lvEintragListView.HideSelection = false;
			this.lvEintragListView.Location = new System.Drawing.Point(3, 17);
			this.lvEintragListView.Name = "lvEintragListView";
			this.lvEintragListView.Protected = false;
			this.lvEintragListView.Size = new System.Drawing.Size(420, 273);
			this.lvEintragListView.SmallImageList = this.imageList2;
			this.lvEintragListView.TabIndex = 0;
			this.lvEintragListView.View = System.Windows.Forms.View.Details;
			this.chBNummer.Text = "Nr.";
			this.chEinnahme.Text = "Einnahme";
			this.chEinnahme.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chEinnahme.Width = 80;
			this.chAusgabe.Text = "Ausgabe";
			this.chAusgabe.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chAusgabe.Width = 80;
			this.chBestand.Text = "Bestand";
			this.chBestand.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chBestand.Width = 80;
			this.chGegenkontoNr.Text = "Gegenkonto";
			this.chGegenkontoNr.Width = 96;
			this.chBelegNr1.Text = "Belegnr. 1";
			this.chBelegDatum.Text = "Belegdatum";
			this.chBelegDatum.Width = 80;
			this.chSTSchl.Text = "StSchl";
			this.chSTSchl.Width = 25;
			this.chBuchungstext.Text = "Buchungstext";
			this.chBuchungstext.Width = 100;
			this.chSteuerBetrag.Text = "Steuer";
			this.chSteuerBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chKostenstelleID.Text = "Kostenstelle";
			this.chKostenstelleID.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chKostenstelleID.Width = 80;
			this.chKostentraegerID.Text = "Kostenträger";
			this.chKostentraegerID.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chBelegNr2.Text = "Belegnummer 2";
			this.chBearbeiter.Text = Bearbeiter;
			this.splKassenbeleg.Dock = System.Windows.Forms.DockStyle.Top;
			this.splKassenbeleg.Location = new System.Drawing.Point(3, 128);
			this.splKassenbeleg.MinExtra = 50;
			this.splKassenbeleg.MinSize = 50;
			this.splKassenbeleg.Name = "splKassenbeleg";
			this.splKassenbeleg.Size = new System.Drawing.Size(426, 16);
			this.splKassenbeleg.TabIndex = 1;
			this.splKassenbeleg.TabStop = false;
			this.lvKassenblattListView.AllowColumnReorder = true;
			this.lvKassenblattListView.BackColor = System.Drawing.SystemColors.Window;
			this.lvKassenblattListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chKassenblattNr,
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
			this.lvKassenblattListView.Dock = System.Windows.Forms.DockStyle.Top;
			this.lvKassenblattListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvKassenblattListView.FullRowSelect = true;
			this.lvKassenblattListView.GridLines = true;
			this.lvKassenblattListView.HideSelection = false;
			this.lvKassenblattListView.Location = new System.Drawing.Point(3, 17);
			this.lvKassenblattListView.MultiSelect = true;
			this.lvKassenblattListView.Name = "lvKassenblattListView";
			this.lvKassenblattListView.Protected = false;
			this.lvKassenblattListView.Size = new System.Drawing.Size(426, 111);
			this.lvKassenblattListView.TabIndex = 0;
			this.lvKassenblattListView.View = System.Windows.Forms.View.Details;
			this.chKassenblattNr.Text = "Nr.";
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 84;
			this.chKontoNr.Text = "KontoNr";
			this.chAnfangsbesatnd.Text = "Anfangsbestand";
			this.chAnfangsbesatnd.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chAnfangsbesatnd.Width = 80;
			this.chEinnahmen.Text = "Einnahmen";
			this.chEinnahmen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chAusgaben.Text = "Ausgaben";
			this.chAusgaben.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chEndbestand.Text = "Endbestand";
			this.chEndbestand.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chStatus.Text = "Status";
			this.chStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chEroeffnetDatum.Text = "Geöffnet Datum";
			this.chGeoeffnetVon.Text = "Geöffnet von";
			this.chGeoeffnetVon.Width = 100;
			this.chDatumVerbucht.Text = "Abgeschl. am";
			this.chDatumVerbucht.Width = 70;
			this.chVerbuchtVon.Text = "Abgeschl. von";
			this.chVerbuchtVon.Width = 100;
			this.gbSuche.Controls.Add(this.label2);
			this.gbSuche.Controls.Add(this.ucKassenbuch);
			this.gbSuche.Controls.Add(this.cbAlle);
			this.gbSuche.Controls.Add(this.buErweitern);
			this.gbSuche.Controls.Add(this.tbSearchResult);
			this.gbSuche.Controls.Add(this.tbSuchText);
			this.gbSuche.Controls.Add(this.label1);
			this.gbSuche.Controls.Add(this.cobSuchFelder);
			this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSuche.Location = new System.Drawing.Point(0, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(432, 128);
			this.gbSuche.TabIndex = 0;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = "Suche";
			this.label2.Location = new System.Drawing.Point(8, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 24);
			this.label2.TabIndex = 26;
			this.label2.Text = "Kassenbuch";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ucKassenbuch.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucKassenbuch.KassenbuchValidieren = true;
			this.ucKassenbuch.Location = new System.Drawing.Point(88, 48);
			this.ucKassenbuch.Name = "ucKassenbuch";
			this.ucKassenbuch.Nummer = "";
			this.ucKassenbuch.Protected = false;
			this.ucKassenbuch.Size = new System.Drawing.Size(184, 24);
			this.ucKassenbuch.TabIndex = 2;
			this.cbAlle.Location = new System.Drawing.Point(88, 72);
			this.cbAlle.Name = "cbAlle";
			this.cbAlle.Size = new System.Drawing.Size(264, 24);
			this.cbAlle.TabIndex = 3;
			this.cbAlle.Text = "auch abgeschlossene Kassenblätter";
			this.cbAlle.CheckedChanged += new System.EventHandler(this.cbAlle_CheckedChanged);
			this.buErweitern.Location = new System.Drawing.Point(280, 48);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(96, 23);
			this.buErweitern.TabIndex = 4;
			this.buErweitern.Text = "Erweitern";
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			this.tbSearchResult.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tbSearchResult.Location = new System.Drawing.Point(8, 104);
			this.tbSearchResult.Name = "tbSearchResult";
			this.tbSearchResult.Size = new System.Drawing.Size(408, 14);
			this.tbSearchResult.TabIndex = 22;
			this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchText.Location = new System.Drawing.Point(88, 16);
			this.tbSuchText.Name = "tbSuchText";
			this.tbSuchText.Size = new System.Drawing.Size(184, 21);
			this.tbSuchText.TabIndex = 0;
			this.tbSuchText.Text = "";
			this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 24);
			this.label1.TabIndex = 17;
			this.label1.Text = "Suchbegriffe";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchFelder.Location = new System.Drawing.Point(280, 16);
			this.cobSuchFelder.Name = "cobSuchFelder";
			this.cobSuchFelder.Size = new System.Drawing.Size(96, 23);
			this.cobSuchFelder.TabIndex = 1;
			this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
			this.Controls.Add(this.panel1);
			this.Name = "KassenblattSuchPanel";
			this.Size = new System.Drawing.Size(432, 568);
			this.panel1.ResumeLayout(false);
			this.fgbKassenblatt.ResumeLayout(false);
			this.fgbEinträge.ResumeLayout(false);
			this.gbSuche.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		// Suchstring für die Kassenblätter zusammenbauen und aufrufen
		public override void SucheBeginnen()
		{
			// Uses the combo's display text as the field key, which must equal one of the
			// constants in the switch.
			SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
		}
		private void SucheBeginnen(string search, string searchLocation)
		{
			// With no user set, no query runs and the sheet list keeps its previous rows.
			if (user == null)
			{
				return;
			}

            // Joins the user table twice: ua is the user who opened the sheet and ue the user who
            // closed it. The left joins keep sheets that have no closing user yet, and their name
            // fields then come back empty.
            string qryFrom = " from Kassenblatt kbl " +
                " left join user ua on kbl.GeoeffnetBearbeiterID = ua.UserID " +
                " left join user ue on kbl.VerbuchtBearbeiterID = ue.UserID ";

            // The WHERE ends in " and ", so exactly one case below must append a condition. A
            // searchLocation outside these five names appends nothing and leaves the SQL ending in
            // "and".
            qryFrom = qryFrom + " where  KassenbuchID = " + ucKassenbuch.KassenbuchID + " and ";

            switch (searchLocation) {
				case AlleFelder: {
                        // Hands twelve columns to SucheToolkit.GetSuchString along with the raw
                        // search text; whatever text it returns is the only field condition added
                        // after the trailing "and". The user columns here are names (aName and
                        // aVname), while the Bearbeiter case uses aVname and aUsername.
                        qryFrom += SucheToolkit.GetSuchString(new[] {
                            "dateEroeffnet",
                            "kbl.Nummer",
                            "kbl.aBezeichnung",
                            "fpAnfangsbestand", "fpEndbestand",
                            "fpEinnahme_Betrag", "fpAusgabe_Betrag", "dateVerbucht",
                            "ua.aName", "ua.aVname", "ue.aName", "ue.aVname"
                        }, search);
                    }
					break;
                case Datum:
                    qryFrom += SucheToolkit.GetSuchString(new[] { "kbl.dateEroeffnet" }, search);
                    break;
                case Nummer:
                    qryFrom += SucheToolkit.GetSuchString(new[] { "kbl.Nummer" }, search);
                    break;
                // Names from both joined users are searched, the one who opened the sheet and the
                // one who closed it, so either of them finds the sheet.
                case Bearbeiter:
                    qryFrom += SucheToolkit.GetSuchString(new[] { "ue.aVname", "ue.aUsername", "ua.aVname", "ua.aUsername" }, search);
                    break;
                case Bezeichnung:
                    qryFrom += SucheToolkit.GetSuchString(new[] { "kbl.aBezeichnung" }, search);
                    break;
            }

            // Appended after the field condition, so closed sheets are excluded from both the
            // count and the listed rows unless the box is ticked.
            if (!this.cbAlle.Checked) { qryFrom += " and kbl.bVerbucht = 0"; }

            // The count runs on the same FROM/WHERE as the row query, so the status text matches
            // the filter; gettext's result goes straight into Int32.Parse with no check.
            int foundItems = Int32.Parse(dbConn.gettext("select count(kbl.KassenblattID) " + qryFrom));

            // AVname and AName come from the opening user, EVname and EName from the closing user;
            // KassenblattID is read only to fill each row's Tag.
            string qrySearch = " select KassenblattID,kbl.Nummer as Nummer, kbl.aBezeichnung as Bezeichnung, " +
            " aKontoNr, fpAnfangsbestand, fpEndbestand, " +
            " fpEinnahme_Betrag, fpAusgabe_Betrag, " +
            " dateEroeffnet, dateVerbucht, bVerbucht, " +
            " ua.aVname as AVname, ua.aName as AName, " +
            " ue.aVname as EVname, ue.aName EName ";
            // A starting capacity of 100 matches the row cap applied in the read loop.
            var items = new ArrayList(100);
            // With 250 matches the label reads "Zu viele Datensätze gefunden(250)…" and only the
            // first 100 in Nummer order are listed; with 100 or fewer the base status display is
            // used.
            if (foundItems > 100) { this.tbSearchResult.Text = "Zu viele Datensätze gefunden(" + foundItems + "). Es werden nur 100 angezeigt."; }
            else { DisplayResultStatus(tbSearchResult, foundItems); }

            // The using block closes the reader even when the loop stops at 100 rows with more
            // still unread.
            using (var dr = dbConn.getResultReaderEx(qrySearch + qryFrom + " order by kbl.Nummer"))
            {
                // The count is tested before Read, so no row past the 100th is fetched.
                while (items.Count < 100 && dr.Read())
                {
                    // Each row is pre-sized to one empty text per column, so the SubItems[...]
                    // writes below can index by each header's Index in any order; without this
                    // every indexed write past the first would throw.
                    var item = new ListViewItem(new string[lvKassenblattListView.Columns.Count]);
                    // The opening date shows as a short date, or as blank when the reader returns
                    // null.
                    item.SubItems[chEroeffnetDatum.Index].Text = dr.GetFenvitoDate("dateEroeffnet") != null ? dr.GetFenvitoDate("dateEroeffnet").Date.ToShortDateString() : "";
                    // n2 writes two decimals with group separators in the current culture, for
                    // example 1234.5 as "1,234.50" under en-US.
                    item.SubItems[chAnfangsbesatnd.Index].Text = dr.GetDecimal("fpAnfangsbestand").ToString("n2");
                    item.SubItems[chEndbestand.Index].Text = dr.GetDecimal("fpEndbestand").ToString("n2");
                    item.SubItems[chEinnahmen.Index].Text = dr.GetDecimal("fpEinnahme_Betrag").ToString("n2");
                    item.SubItems[chAusgaben.Index].Text = dr.GetDecimal("fpAusgabe_Betrag").ToString("n2");
                    // The "{0}{1}" pattern places first and last name side by side with no space
                    // in between.
                    item.SubItems[chGeoeffnetVon.Index].Text = Sprachtools.Translate("{0}{1}", dr.GetString("AVname"), dr.GetString("AName"));
                    item.SubItems[chVerbuchtVon.Index].Text = Sprachtools.Translate("{0}{1}", dr.GetString("EVname"), dr.GetString("EName"));
                    item.SubItems[chBezeichnung.Index].Text = dr.GetString(Bezeichnung);
                    // An empty date and a stored year-1 date (DateTime.MinValue) both show as
                    // blank; every other date shows as a short date.
                    item.SubItems[chDatumVerbucht.Index].Text = dr.GetFenvitoDate("dateVerbucht") == null ? "" : (dr.GetFenvitoDate("dateVerbucht") == null || dr.GetFenvitoDate("dateVerbucht").Date != new DateTime(1, 1, 1)) ? dr.GetFenvitoDate("dateVerbucht").Date.ToShortDateString() : "";
                    // The status column shows "Gebucht" when bVerbucht is true and "Offen"
                    // otherwise.
                    item.SubItems[chStatus.Index].Text = (dr.GetBoolean("bVerbucht")) ? "Gebucht" : "Offen";
                    item.SubItems[chKassenblattNr.Index].Text = dr.GetString(Nummer);
                    item.SubItems[chKontoNr.Index].Text = dr.GetString("aKontoNr");

                    // Stores the sheet ID as a boxed int, which callers can read back from the
                    // selected rows.
                    item.Tag = dr.GetInt32("KassenblattID");
                    items.Add(item);
                }
            }

            // Fill the ListView
            lvKassenblattListView.Items.Clear();
            // The old rows are cleared before BeginUpdate, then the new rows go in as one batch
            // through AddRange.
            lvKassenblattListView.BeginUpdate();

            lvKassenblattListView.Items.AddRange((ListViewItem[])items.ToArray(typeof(ListViewItem)));

            lvKassenblattListView.EndUpdate();
        }

		/// <summary>
		/// The search text, field choice and closed-sheets box all report only through the base
		/// panel's OnBenutzereingabe; none of them calls SucheBeginnen here.
		/// </summary>
		private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			base.OnBenutzereingabe(sender, e);
		}

		private void tbSuchText_TextChanged(object sender, System.EventArgs e)
		{
			base.OnBenutzereingabe(sender, e);
		}

		/// <summary>
		/// The click goes through Erweitern, so the visibility check there also applies to the
		/// button.
		/// </summary>
		private void buErweitern_Click(object sender, System.EventArgs e)
		{
			Erweitern();
		}

		/// <summary>
		/// Erweitern only acts while the button is visible, so calling it from elsewhere cannot
		/// bypass a hidden button.
		/// </summary>
		public override void Erweitern()
		{
			if (this.buErweitern.Visible)
			{
				OnErweitern(this.buErweitern);
			}
		}
		
		/// <summary>
		/// Rows appear in the order that Kassenbelege() returns them, and each row gets all 14
		/// cells set from one entry.
		/// </summary>
		public void EinträgeFüllen(Kassenblatt aktKassenblatt)
		{
			ListViewItem item;
		
			// A null sheet just empties the entry list.
			if (aktKassenblatt == null)
			{
				this.lvEintragListView.Empty();
				return;
			}
			// Remembers the selected entry's ID so the same entry is selected again after the list
			// is rebuilt; 0 means none selected. Tags are assumed to be int IDs, as set below.
			int selectedId = 0;
			if (this.lvEintragListView.SelectedItems.Count > 0)
			{
				// Reads only the first selected row; the entry list keeps its default single
				// selection, since only the sheet list turns MultiSelect on.
				selectedId = (int)this.lvEintragListView.SelectedItems[0].Tag;
			}
			this.lvEintragListView.BeginUpdate();
			// The list is emptied after BeginUpdate, so the clearing and refilling are drawn once
			// at EndUpdate.
			this.lvEintragListView.Empty();
			foreach (Kassenbeleg aktKassenbeleg in aktKassenblatt.Kassenbelege())
			{
				item = new ListViewItem(new string[this.lvEintragListView.Columns.Count]);
				item.SubItems[chBNummer.Index].Text = aktKassenbeleg.Nummer.ToString();
				// Only the date part is shown, in the current culture's short format.
				item.SubItems[chBelegDatum.Index].Text = aktKassenbeleg.DateBelegDatum.Date.ToShortDateString();
				item.SubItems[chEinnahme.Index].Text = aktKassenbeleg.BetragEinnahme.ToString("n2");
				item.SubItems[chAusgabe.Index].Text = aktKassenbeleg.BetragAusgabe.ToString("n2");
				item.SubItems[chBuchungstext.Index].Text = aktKassenbeleg.BuchungsText;
				item.SubItems[chBelegNr1.Index].Text = aktKassenbeleg.BelegNr1;
				item.SubItems[chBelegNr2.Index].Text = aktKassenbeleg.BelegNr2;
                // The account type's label and the account number are joined with no separator,
                // e.g. "Kasse" and 1000 become "Kasse1000"; with no account the cell stays blank.
                item.SubItems[chGegenkontoNr.Index].Text = aktKassenbeleg.Konto != null ? aktKassenbeleg.Konto.KontoArt.Bezeichnung + aktKassenbeleg.Konto.KontoNr : "";
                // Tax key, cost centre and cost unit each show blank when the entry has no such
                // object.
                item.SubItems[chSTSchl.Index].Text = aktKassenbeleg.Steuerschlüssel != null ? aktKassenbeleg.Steuerschlüssel.StSchlNr.ToString() : "";
                item.SubItems[chKostenstelleID.Index].Text = aktKassenbeleg.Kostenstelle != null ? aktKassenbeleg.Kostenstelle.Nummer.ToString() : "";
                item.SubItems[chKostentraegerID.Index].Text = aktKassenbeleg.Kostenträger != null ? aktKassenbeleg.Kostenträger.Nummer.ToString() : "";
                item.SubItems[chSteuerBetrag.Index].Text = aktKassenbeleg.Steuer.ToString("n2");
				item.SubItems[chBearbeiter.Index].Text = aktKassenbeleg.Bearbeiter.VollName;
				item.SubItems[chBestand.Index].Text = aktKassenbeleg.Bestand.ToString("n2");
				// The entry ID goes in Tag; the reselect check just below and the next call's
				// remembered selection both cast it back to int.
				item.Tag = aktKassenbeleg.ID;
                // The row is added before its colour, icon and selection are set; this works
                // because BeginUpdate holds off drawing until the loop ends.
                this.lvEintragListView.Items.Add(item);
				// In this full rebuild a negative balance colours the whole row red, as
				// UpdateEintragListView does too.
				if (aktKassenbeleg.Bestand < 0)
				{
					item.ForeColor = System.Drawing.Color.Red;
				}
				else
				{
					item.ForeColor = System.Drawing.Color.Black;
				}
				if (aktKassenbeleg.Verbucht)
				{
					item.ImageIndex = verbuchenImageIndex;
				}
				else
				{
					item.ImageIndex = unverbuchenImageIndex;
				}
				// When nothing was selected, selectedId stays 0, so only an entry whose ID is 0
				// could match.
				if (selectedId == (int)item.Tag)
				{
					item.Selected = true;
					item.Focused = true;
				}
				// Called on every row, so once the loop ends the last entry is scrolled into view,
				// not the reselected one.
				item.EnsureVisible();
			}
			// Ends the batch begun before Empty, so the rebuilt list is drawn once.
			this.lvEintragListView.EndUpdate();
		}

		/// <summary>
		/// Changes one row in place rather than rebuilding, so row order, selection and scroll
		/// position are kept; the row's Tag is left unchanged.
		/// </summary>
		public void UpdateEintragListView(Kassenbeleg aktKassenbeleg)
		{
			ListViewItem item;

			try
			{
				// FindByTag receives the Kassenbeleg object while EinträgeFüllen stores the int ID
				// in Tag; when no item is found, nothing is updated.
				item = this.lvEintragListView.FindByTag(aktKassenbeleg);
				if (item != null)
				{
					// Pads rows that have fewer cells than columns so the header-index writes
					// below stay in range.
					while (item.SubItems.Count < this.lvEintragListView.Columns.Count)
					{
						item.SubItems.Add("");
					}
					item.SubItems[chBNummer.Index].Text = aktKassenbeleg.Nummer.ToString();
					item.SubItems[chBelegDatum.Index].Text = aktKassenbeleg.DateBelegDatum.Date.ToShortDateString();
					item.SubItems[chEinnahme.Index].Text = aktKassenbeleg.BetragEinnahme.ToString("n2");
					item.SubItems[chAusgabe.Index].Text = aktKassenbeleg.BetragAusgabe.ToString("n2");
					item.SubItems[chBuchungstext.Index].Text = aktKassenbeleg.BuchungsText;
					item.SubItems[chBelegNr1.Index].Text = aktKassenbeleg.BelegNr1;
					item.SubItems[chBelegNr2.Index].Text = aktKassenbeleg.BelegNr2;
					// Builds the same label-plus-number text as EinträgeFüllen.
					item.SubItems[chGegenkontoNr.Index].Text = aktKassenbeleg.Konto != null ? aktKassenbeleg.Konto.KontoArt.Bezeichnung + aktKassenbeleg.Konto.KontoNr.ToString() : "";
					// The Steuerschlüssel column is filled from StSchl here but from
					// Steuerschlüssel.StSchlNr in EinträgeFüllen.
					item.SubItems[chSTSchl.Index].Text = aktKassenbeleg.StSchl.ToString();
					item.SubItems[chKostenstelleID.Index].Text = aktKassenbeleg.Kostenstelle != null ? aktKassenbeleg.Kostenstelle.Nummer.ToString() : "";
					item.SubItems[chKostentraegerID.Index].Text = aktKassenbeleg.Kostenträger != null ? aktKassenbeleg.Kostenträger.Nummer.ToString() : "";
					item.SubItems[chSteuerBetrag.Index].Text = aktKassenbeleg.Steuer.ToString("n2");
					item.SubItems[chBearbeiter.Index].Text = aktKassenbeleg.Bearbeiter.VollName.ToString();
					item.SubItems[chBestand.Index].Text = aktKassenbeleg.Bestand.ToString("n2");
					// The same colour and icon rules as in the full rebuild, so an edited row
					// matches a freshly filled one.
					if (aktKassenbeleg.Bestand < 0)
					{
						item.ForeColor = System.Drawing.Color.Red;
					}
					else
					{
						item.ForeColor = System.Drawing.Color.Black;
					}
					if (aktKassenbeleg.Verbucht)
					{
						item.ImageIndex = verbuchenImageIndex;
					}
					else
					{
						item.ImageIndex = unverbuchenImageIndex;
					}
				}
			}
			catch (System.ApplicationException ex)
			{
				// Only ApplicationException is caught and shown as a notification; any other
				// exception type is passed on to the caller.
				FenvitoEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Ticking or clearing the box changes the bVerbucht filter that SucheBeginnen applies on
		/// its next run.
		/// </summary>
		private void cbAlle_CheckedChanged(object sender, System.EventArgs e)
		{
			base.OnBenutzereingabe(sender, e);
		}
	}
}
