/*
 * Search panel for the dunning workflow. It shows four tabs: payment reminders, dunning proposals,
 * printed dunning letters and legal cases. Each tab has a partner list above an open-items list.
 * The public SucheBeginnen sends a search to one of two query builders, depending on the selected
 * tab. Each builder stores the FROM/WHERE part of its SQL in a field, which FillListViewOP and
 * OPList reuse later for the item lists and aggregates. Per-tab "loaded" flags stop a repeat
 * search when the user switches back to a tab whose filters have not changed. The isLoading flag
 * keeps searches from starting while properties are being set.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Benutzerverwaltung;
using BuchungModul;
using FiBuModul;
using GeschäftspartnerModul;
using Mandanten;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls;
using Fenvito.Globalization;

namespace MahnwesenModul
{
    /// <summary>
    /// Panel derived from SuchPanel; the inherited fields user, dbConn and isLoading hold the
    /// connection and the loading state that every search checks.
    /// </summary>
    public class MahnwesenSuchPanel : SuchPanel
    {
        /// <summary>
        /// These labels serve both as combo entries and as switch cases in both query builders; the
        /// constructor adds only the first, third and fourth to the combo.
        /// </summary>
        private const string AlleFelder = "Alle Felder";
        private const string Betrag = "Betrag";
        private const string KuNr = "KontoNr";
        private const string KuName = "Geschäftspartner";
        private const string MahnSt = "Mahnstufe";

        #region Designer

        private GroupBox gbSuche;
        private SuchergebnisLabel tbSearchResult;
        private FenvitoLabel label2;
        private FenvitoDatePicker dateFällig;
        private FenvitoTextBox tbSuchText;
        private FenvitoLabel label1;
        private FenvitoComboBox cobSuchFelder;
        private Panel panel1;
        private FenvitoCheckBox cbGutschrift;
        private FenvitoCheckBox cbLastschrift;
        private FenvitoCheckBox cbRechnung;
        private FenvitoTabControl tabControl1;
        private TabPage tabErinnerung;
        private TabPage tabRechtsfall;
        private FenvitoSplitter splMahnwesen;
        private KundenOPListView lvErinnerungOP;
        private KundenListView lvErinnerungKunden;
        private FocusableGroupBox ErinnerungOPGB;
        private FocusableGroupBox ErinnerungKundenGB;
        private FocusableGroupBox MahnvorschlagOPGB;
        private KundenOPListView lvMahnvorschlagOP;
        private FocusableGroupBox MahnvorschlagKundenGB;
        private KundenListView lvMahnvorschlagKunden;
        private FocusableGroupBox MahnungOPGB;
        private KundenOPListView lvMahnungOP;
        private FocusableGroupBox MahnungKundenGB;
        private KundenListView lvMahnungKunden;
        private FocusableGroupBox RechtsfallOPGB;
        private KundenOPListView lvRechtsfallOP;
        private FocusableGroupBox RechtsfallKundenGB;
        private KundenListView lvRechtsfallKunden;
        private TabPage tabVorschlag;
        private TabPage tabMahnung;
        private FenvitoCheckBox cbAchiv;
        protected internal EditableComboBox cobWährung;
        private FenvitoLabel label9;
        private Button buErweitern;
        private FenvitoSplitter splZahlungserinnerung;
        private FenvitoSplitter splGedruckte;
        private FenvitoSplitter splRechtsfall;

        #endregion Designer

        public event EventHandler AuswahlGeändert;

        /// <summary>
        /// Wait window opened by the private SucheBeginnen and closed in the finally block of the
        /// public SucheBeginnen.
        /// </summary>
        private warteWin wawi;
        /// <summary>
        /// SQL fragment starting with " from" and ending with WHERE conditions; the reminder tab
        /// and the proposal tab both rebuild it on each search, so it always reflects whichever of
        /// them searched last.
        /// </summary>
        private string queryVorschlag;
        private string queryMahnung;
        /// <summary>
        /// Copy of queryVorschlag saved only by a proposal-tab search, so the proposal OP list
        /// keeps its query after a reminder search overwrites queryVorschlag.
        /// </summary>
        private string queryVorschlagMahnung;
        /// <summary>
        /// Copy of queryMahnung saved only by a legal-case search, for the same reason as
        /// queryVorschlagMahnung.
        /// </summary>
        private string queryMahnungRechtsfall;
        private GeschäftspartnerTyp typ;
        /// <summary>
        /// Used as the SQL LIMIT in SucheBeginnenGedruckte and FillListViewOP, and as the threshold
        /// for the "too many" message in DisplayResultStatus.
        /// </summary>
        private int displayMax = 1000;

        /// <summary>
        /// True once the tab's list has been filled with the current filters; filter handlers clear
        /// these flags and tabControl1_SelectedIndexChanged reads them to decide whether to search
        /// again.
        /// </summary>
        private bool tabErinnerungLoaded;
        private bool tabVorschlagLoaded;
        private bool tabMahnungLoaded;
        private bool tabRechtsfallLoaded;

        public MahnwesenSuchPanel()
        {
            this.InitializeComponent();

            // In the designer only the layout is built; no combo entries are added and no tab is
            // preselected.
            if (DesignMode)
                return;

            // Selecting the proposal tab fires tabControl1_SelectedIndexChanged; isLoading makes
            // any search it requests return early.
            this.isLoading = true;

            cobSuchFelder.Items.Add(AlleFelder);
            cobSuchFelder.Items.Add(KuNr);
            cobSuchFelder.Items.Add(KuName);

            cobSuchFelder.Text = AlleFelder;

            this.tabControl1.SelectedTab = this.tabVorschlag;
            this.isLoading = false;
        }

        /// <summary>
        /// Designer layout: the search group box is docked at the top and the tab control fills the
        /// rest; each tab stacks a 272 px partner group at the top, a splitter with a 50 px minimum
        /// and an OP group that fills the remainder. Every filter control is wired to a handler
        /// that invalidates the loaded flags. Tab pages are added in the order reminder, proposal,
        /// printed, legal case, which fixes SelectedIndex 0 as the reminder tab.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvErinnerungOP = new MahnwesenModul.KundenOPListView();
            this.lvErinnerungKunden = new MahnwesenModul.KundenListView();
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.buErweitern = new System.Windows.Forms.Button();
            this.cobWährung = new WindowsControlLibrary.EditableComboBox();
            this.label9 = new WindowsControlLibrary.FenvitoLabel();
            this.cbAchiv = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbRechnung = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbLastschrift = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbGutschrift = new WindowsControlLibrary.FenvitoCheckBox();
            this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.dateFällig = new WindowsControlLibrary.FenvitoDatePicker();
            this.tbSuchText = new WindowsControlLibrary.FenvitoTextBox();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.cobSuchFelder = new WindowsControlLibrary.FenvitoComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabControl1 = new WindowsControlLibrary.FenvitoTabControl();
            this.tabErinnerung = new System.Windows.Forms.TabPage();
            this.ErinnerungOPGB = new WindowsControlLibrary.FocusableGroupBox();
            this.splZahlungserinnerung = new WindowsControlLibrary.FenvitoSplitter();
            this.ErinnerungKundenGB = new WindowsControlLibrary.FocusableGroupBox();
            this.tabVorschlag = new System.Windows.Forms.TabPage();
            this.MahnvorschlagOPGB = new WindowsControlLibrary.FocusableGroupBox();
            this.lvMahnvorschlagOP = new MahnwesenModul.KundenOPListView();
            this.splMahnwesen = new WindowsControlLibrary.FenvitoSplitter();
            this.MahnvorschlagKundenGB = new WindowsControlLibrary.FocusableGroupBox();
            this.lvMahnvorschlagKunden = new MahnwesenModul.KundenListView();
            this.tabMahnung = new System.Windows.Forms.TabPage();
            this.MahnungOPGB = new WindowsControlLibrary.FocusableGroupBox();
            this.lvMahnungOP = new MahnwesenModul.KundenOPListView();
            this.splGedruckte = new WindowsControlLibrary.FenvitoSplitter();
            this.MahnungKundenGB = new WindowsControlLibrary.FocusableGroupBox();
            this.lvMahnungKunden = new MahnwesenModul.KundenListView();
            this.tabRechtsfall = new System.Windows.Forms.TabPage();
            this.RechtsfallOPGB = new WindowsControlLibrary.FocusableGroupBox();
            this.lvRechtsfallOP = new MahnwesenModul.KundenOPListView();
            this.splRechtsfall = new WindowsControlLibrary.FenvitoSplitter();
            this.RechtsfallKundenGB = new WindowsControlLibrary.FocusableGroupBox();
            this.lvRechtsfallKunden = new MahnwesenModul.KundenListView();
            this.gbSuche.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabErinnerung.SuspendLayout();
            this.ErinnerungOPGB.SuspendLayout();
            this.ErinnerungKundenGB.SuspendLayout();
            this.tabVorschlag.SuspendLayout();
            this.MahnvorschlagOPGB.SuspendLayout();
            this.MahnvorschlagKundenGB.SuspendLayout();
            this.tabMahnung.SuspendLayout();
            this.MahnungOPGB.SuspendLayout();
            this.MahnungKundenGB.SuspendLayout();
            this.tabRechtsfall.SuspendLayout();
            this.RechtsfallOPGB.SuspendLayout();
            this.RechtsfallKundenGB.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvErinnerungOP
            // 
            lvErinnerungOP.AllowColumnReorder = true;
            lvErinnerungOP.BackColor = System.Drawing.SystemColors.Window;
            lvErinnerungOP.Dock = System.Windows.Forms.DockStyle.Fill;
            lvErinnerungOP.ForeColor = System.Drawing.SystemColors.ControlText;
            lvErinnerungOP.FullRowSelect = true;
            lvErinnerungOP.GridLines = true;
            lvErinnerungOP.HideSelection = false;
            lvErinnerungOP.IsVerkauf = false;
            lvErinnerungOP.Location = new System.Drawing.Point(3, 17);
            lvErinnerungOP.Name = "lvErinnerungOP";
            lvErinnerungOP.Protected = false;
            lvErinnerungOP.Size = new System.Drawing.Size(730, 170);
            lvErinnerungOP.TabIndex = 0;
            lvErinnerungOP.View = System.Windows.Forms.View.Details;
            // 
            // lvErinnerungKunden
            // 
            lvErinnerungKunden.AllowColumnReorder = true;
            lvErinnerungKunden.BackColor = System.Drawing.SystemColors.Window;
            lvErinnerungKunden.Dock = System.Windows.Forms.DockStyle.Fill;
            lvErinnerungKunden.ForeColor = System.Drawing.SystemColors.ControlText;
            lvErinnerungKunden.FullRowSelect = true;
            lvErinnerungKunden.GridLines = true;
            lvErinnerungKunden.HideSelection = false;
            lvErinnerungKunden.IsVerkauf = false;
            lvErinnerungKunden.Location = new System.Drawing.Point(3, 17);
            lvErinnerungKunden.Name = "lvErinnerungKunden";
            lvErinnerungKunden.Protected = false;
            lvErinnerungKunden.Size = new System.Drawing.Size(730, 252);
            lvErinnerungKunden.Sorting = System.Windows.Forms.SortOrder.Ascending;
            lvErinnerungKunden.TabIndex = 0;
            lvErinnerungKunden.View = System.Windows.Forms.View.Details;
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.buErweitern);
            this.gbSuche.Controls.Add(this.cobWährung);
            this.gbSuche.Controls.Add(this.label9);
            this.gbSuche.Controls.Add(this.cbAchiv);
            this.gbSuche.Controls.Add(this.cbRechnung);
            this.gbSuche.Controls.Add(this.cbLastschrift);
            this.gbSuche.Controls.Add(this.cbGutschrift);
            this.gbSuche.Controls.Add(this.tbSearchResult);
            this.gbSuche.Controls.Add(this.label2);
            this.gbSuche.Controls.Add(this.dateFällig);
            this.gbSuche.Controls.Add(this.tbSuchText);
            this.gbSuche.Controls.Add(this.label1);
            this.gbSuche.Controls.Add(this.cobSuchFelder);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(744, 128);
            this.gbSuche.TabIndex = 0;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(264, 48);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(88, 23);
            this.buErweitern.TabIndex = 36;
            this.buErweitern.Text = "<>";
            this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
            // 
            // cobWährung
            // 
            this.cobWährung.AllowEmpty = true;
            this.cobWährung.FragenObHinzufügen = true;
            this.cobWährung.HinzufügenOhneFrage = false;
            this.cobWährung.Location = new System.Drawing.Point(520, 16);
            this.cobWährung.Name = "cobWährung";
            this.cobWährung.Size = new System.Drawing.Size(88, 23);
            this.cobWährung.Sorted = true;
            this.cobWährung.SortInteger = false;
            this.cobWährung.TabIndex = 34;
            this.cobWährung.SelectedIndexChanged += new System.EventHandler(cobWährung_SelectedIndexChanged);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(448, 16);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(64, 23);
            this.label9.TabIndex = 35;
            this.label9.Text = "Währung";
            // 
            // cbAchiv
            // 
            this.cbAchiv.Location = new System.Drawing.Point(520, 48);
            this.cbAchiv.Name = "cbAchiv";
            this.cbAchiv.TabIndex = 25;
            this.cbAchiv.Text = "Archiv";
            this.cbAchiv.CheckedChanged += new System.EventHandler(this.cbAchiv_CheckedChanged);
            // 
            // cbRechnung
            // 
            this.cbRechnung.Location = new System.Drawing.Point(96, 80);
            this.cbRechnung.Name = "cbRechnung";
            this.cbRechnung.Size = new System.Drawing.Size(96, 24);
            this.cbRechnung.TabIndex = 4;
            this.cbRechnung.Text = "Rechnungen";
            this.cbRechnung.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // cbLastschrift
            // 
            this.cbLastschrift.Location = new System.Drawing.Point(520, 80);
            this.cbLastschrift.Name = "cbLastschrift";
            this.cbLastschrift.TabIndex = 5;
            this.cbLastschrift.Text = "Lastschriften";
            this.cbLastschrift.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // cbGutschrift
            // 
            this.cbGutschrift.Location = new System.Drawing.Point(264, 80);
            this.cbGutschrift.Name = "cbGutschrift";
            this.cbGutschrift.TabIndex = 3;
            this.cbGutschrift.Text = "Gutschriften";
            this.cbGutschrift.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // tbSearchResult
            // 
            this.tbSearchResult.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbSearchResult.Location = new System.Drawing.Point(8, 104);
            this.tbSearchResult.Name = "tbSearchResult";
            this.tbSearchResult.Size = new System.Drawing.Size(248, 16);
            this.tbSearchResult.TabIndex = 37;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 24);
            this.label2.TabIndex = 19;
            this.label2.Text = "Fälligkeits- datum bis";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateFällig
            // 
            this.dateFällig.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateFällig.Location = new System.Drawing.Point(96, 48);
            this.dateFällig.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateFällig.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateFällig.Name = "dateFällig";
            this.dateFällig.Size = new System.Drawing.Size(88, 24);
            this.dateFällig.TabIndex = 2;
            this.dateFällig.Validated += new System.EventHandler(dateFällig_Validated);
            // 
            // tbSuchText
            // 
            this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchText.Location = new System.Drawing.Point(96, 16);
            this.tbSuchText.Name = "tbSuchText";
            this.tbSuchText.Size = new System.Drawing.Size(160, 21);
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
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobSuchFelder
            // 
            this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchFelder.ItemHeight = 15;
            this.cobSuchFelder.Location = new System.Drawing.Point(264, 16);
            this.cobSuchFelder.Name = "cobSuchFelder";
            this.cobSuchFelder.Size = new System.Drawing.Size(120, 23);
            this.cobSuchFelder.TabIndex = 1;
            this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tabControl1);
            this.panel1.Controls.Add(this.gbSuche);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(744, 632);
            this.panel1.TabIndex = 18;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabErinnerung);
            this.tabControl1.Controls.Add(this.tabVorschlag);
            this.tabControl1.Controls.Add(this.tabMahnung);
            this.tabControl1.Controls.Add(this.tabRechtsfall);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.ItemSize = new System.Drawing.Size(86, 18);
            this.tabControl1.Location = new System.Drawing.Point(0, 128);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(744, 504);
            this.tabControl1.TabIndex = 1;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(tabControl1_SelectedIndexChanged);
            // 
            // tabErinnerung
            // 
            this.tabErinnerung.Controls.Add(this.ErinnerungOPGB);
            this.tabErinnerung.Controls.Add(this.splZahlungserinnerung);
            this.tabErinnerung.Controls.Add(this.ErinnerungKundenGB);
            this.tabErinnerung.Location = new System.Drawing.Point(4, 22);
            this.tabErinnerung.Name = "tabErinnerung";
            this.tabErinnerung.Size = new System.Drawing.Size(736, 478);
            this.tabErinnerung.TabIndex = 3;
            this.tabErinnerung.Text = "Zahlungserinnerung";
            // 
            // ErinnerungOPGB
            // 
            this.ErinnerungOPGB.Controls.Add(lvErinnerungOP);
            this.ErinnerungOPGB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ErinnerungOPGB.ForeColor = System.Drawing.Color.Black;
            this.ErinnerungOPGB.Location = new System.Drawing.Point(0, 288);
            this.ErinnerungOPGB.Name = "ErinnerungOPGB";
            this.ErinnerungOPGB.Size = new System.Drawing.Size(736, 190);
            this.ErinnerungOPGB.TabIndex = 1;
            this.ErinnerungOPGB.TabStop = false;
            this.ErinnerungOPGB.Text = "Offene Posten";
            // 
            // splZahlungserinnerung
            // 
            this.splZahlungserinnerung.Dock = System.Windows.Forms.DockStyle.Top;
            this.splZahlungserinnerung.Location = new System.Drawing.Point(0, 272);
            this.splZahlungserinnerung.MinExtra = 50;
            this.splZahlungserinnerung.MinSize = 50;
            this.splZahlungserinnerung.Name = "splZahlungserinnerung";
            this.splZahlungserinnerung.Size = new System.Drawing.Size(736, 16);
            this.splZahlungserinnerung.TabIndex = 6;
            this.splZahlungserinnerung.TabStop = false;
            // 
            // ErinnerungKundenGB
            // 
            this.ErinnerungKundenGB.Controls.Add(lvErinnerungKunden);
            this.ErinnerungKundenGB.Dock = System.Windows.Forms.DockStyle.Top;
            this.ErinnerungKundenGB.ForeColor = System.Drawing.Color.Black;
            this.ErinnerungKundenGB.Location = new System.Drawing.Point(0, 0);
            this.ErinnerungKundenGB.Name = "ErinnerungKundenGB";
            this.ErinnerungKundenGB.Size = new System.Drawing.Size(736, 272);
            this.ErinnerungKundenGB.TabIndex = 0;
            this.ErinnerungKundenGB.TabStop = false;
            this.ErinnerungKundenGB.Text = "Kunden";
            // 
            // tabVorschlag
            // 
            this.tabVorschlag.Controls.Add(this.MahnvorschlagOPGB);
            this.tabVorschlag.Controls.Add(this.splMahnwesen);
            this.tabVorschlag.Controls.Add(this.MahnvorschlagKundenGB);
            this.tabVorschlag.Location = new System.Drawing.Point(4, 22);
            this.tabVorschlag.Name = "tabVorschlag";
            this.tabVorschlag.Size = new System.Drawing.Size(736, 478);
            this.tabVorschlag.TabIndex = 0;
            this.tabVorschlag.Text = "Mahnvorschlag";
            this.tabVorschlag.Visible = false;
            // 
            // MahnvorschlagOPGB
            // 
            this.MahnvorschlagOPGB.Controls.Add(lvMahnvorschlagOP);
            this.MahnvorschlagOPGB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MahnvorschlagOPGB.ForeColor = System.Drawing.Color.Black;
            this.MahnvorschlagOPGB.Location = new System.Drawing.Point(0, 288);
            this.MahnvorschlagOPGB.Name = "MahnvorschlagOPGB";
            this.MahnvorschlagOPGB.Size = new System.Drawing.Size(736, 190);
            this.MahnvorschlagOPGB.TabIndex = 1;
            this.MahnvorschlagOPGB.TabStop = false;
            this.MahnvorschlagOPGB.Text = "Offene Posten";
            // 
            // lvMahnvorschlagOP
            // 
            lvMahnvorschlagOP.AllowColumnReorder = true;
            lvMahnvorschlagOP.BackColor = System.Drawing.SystemColors.Window;
            lvMahnvorschlagOP.Dock = System.Windows.Forms.DockStyle.Fill;
            lvMahnvorschlagOP.ForeColor = System.Drawing.SystemColors.ControlText;
            lvMahnvorschlagOP.FullRowSelect = true;
            lvMahnvorschlagOP.GridLines = true;
            lvMahnvorschlagOP.HideSelection = false;
            lvMahnvorschlagOP.IsVerkauf = false;
            lvMahnvorschlagOP.Location = new System.Drawing.Point(3, 17);
            lvMahnvorschlagOP.Name = "lvMahnvorschlagOP";
            lvMahnvorschlagOP.Protected = false;
            lvMahnvorschlagOP.Size = new System.Drawing.Size(730, 170);
            lvMahnvorschlagOP.TabIndex = 0;
            lvMahnvorschlagOP.View = System.Windows.Forms.View.Details;
            // 
            // splMahnwesen
            // 
            this.splMahnwesen.Dock = System.Windows.Forms.DockStyle.Top;
            this.splMahnwesen.Location = new System.Drawing.Point(0, 272);
            this.splMahnwesen.MinExtra = 50;
            this.splMahnwesen.MinSize = 50;
            this.splMahnwesen.Name = "splMahnwesen";
            this.splMahnwesen.Size = new System.Drawing.Size(736, 16);
            this.splMahnwesen.TabIndex = 9;
            this.splMahnwesen.TabStop = false;
            // 
            // MahnvorschlagKundenGB
            // 
            this.MahnvorschlagKundenGB.Controls.Add(lvMahnvorschlagKunden);
            this.MahnvorschlagKundenGB.Dock = System.Windows.Forms.DockStyle.Top;
            this.MahnvorschlagKundenGB.ForeColor = System.Drawing.Color.Black;
            this.MahnvorschlagKundenGB.Location = new System.Drawing.Point(0, 0);
            this.MahnvorschlagKundenGB.Name = "MahnvorschlagKundenGB";
            this.MahnvorschlagKundenGB.Size = new System.Drawing.Size(736, 272);
            this.MahnvorschlagKundenGB.TabIndex = 0;
            this.MahnvorschlagKundenGB.TabStop = false;
            this.MahnvorschlagKundenGB.Text = "Kunden";
            // 
            // lvMahnvorschlagKunden
            // 
            lvMahnvorschlagKunden.AllowColumnReorder = true;
            lvMahnvorschlagKunden.BackColor = System.Drawing.SystemColors.Window;
            lvMahnvorschlagKunden.Dock = System.Windows.Forms.DockStyle.Fill;
            lvMahnvorschlagKunden.ForeColor = System.Drawing.SystemColors.ControlText;
            lvMahnvorschlagKunden.FullRowSelect = true;
            lvMahnvorschlagKunden.GridLines = true;
            lvMahnvorschlagKunden.HideSelection = false;
            lvMahnvorschlagKunden.IsVerkauf = false;
            lvMahnvorschlagKunden.Location = new System.Drawing.Point(3, 17);
            lvMahnvorschlagKunden.Name = "lvMahnvorschlagKunden";
            lvMahnvorschlagKunden.Protected = false;
            lvMahnvorschlagKunden.Size = new System.Drawing.Size(730, 252);
            lvMahnvorschlagKunden.Sorting = System.Windows.Forms.SortOrder.Ascending;
            lvMahnvorschlagKunden.TabIndex = 0;
            lvMahnvorschlagKunden.View = System.Windows.Forms.View.Details;
            // 
            // tabMahnung
            // 
            this.tabMahnung.Controls.Add(this.MahnungOPGB);
            this.tabMahnung.Controls.Add(this.splGedruckte);
            this.tabMahnung.Controls.Add(this.MahnungKundenGB);
            this.tabMahnung.Location = new System.Drawing.Point(4, 22);
            this.tabMahnung.Name = "tabMahnung";
            this.tabMahnung.Size = new System.Drawing.Size(736, 478);
            this.tabMahnung.TabIndex = 1;
            this.tabMahnung.Text = "Gedruckte Mahnungen";
            this.tabMahnung.Visible = false;
            // 
            // MahnungOPGB
            // 
            this.MahnungOPGB.Controls.Add(lvMahnungOP);
            this.MahnungOPGB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MahnungOPGB.ForeColor = System.Drawing.Color.Black;
            this.MahnungOPGB.Location = new System.Drawing.Point(0, 288);
            this.MahnungOPGB.Name = "MahnungOPGB";
            this.MahnungOPGB.Size = new System.Drawing.Size(736, 190);
            this.MahnungOPGB.TabIndex = 1;
            this.MahnungOPGB.TabStop = false;
            this.MahnungOPGB.Text = "Offene Posten";
            // 
            // lvMahnungOP
            // 
            lvMahnungOP.AllowColumnReorder = true;
            lvMahnungOP.BackColor = System.Drawing.SystemColors.Window;
            lvMahnungOP.Dock = System.Windows.Forms.DockStyle.Fill;
            lvMahnungOP.ForeColor = System.Drawing.SystemColors.ControlText;
            lvMahnungOP.FullRowSelect = true;
            lvMahnungOP.GridLines = true;
            lvMahnungOP.HideSelection = false;
            lvMahnungOP.IsVerkauf = false;
            lvMahnungOP.Location = new System.Drawing.Point(3, 17);
            lvMahnungOP.Name = "lvMahnungOP";
            lvMahnungOP.Protected = false;
            lvMahnungOP.Size = new System.Drawing.Size(730, 170);
            lvMahnungOP.TabIndex = 0;
            lvMahnungOP.View = System.Windows.Forms.View.Details;
            // 
            // splGedruckte
            // 
            this.splGedruckte.Dock = System.Windows.Forms.DockStyle.Top;
            this.splGedruckte.Location = new System.Drawing.Point(0, 272);
            this.splGedruckte.MinExtra = 50;
            this.splGedruckte.MinSize = 50;
            this.splGedruckte.Name = "splGedruckte";
            this.splGedruckte.Size = new System.Drawing.Size(736, 16);
            this.splGedruckte.TabIndex = 9;
            this.splGedruckte.TabStop = false;
            // 
            // MahnungKundenGB
            // 
            this.MahnungKundenGB.Controls.Add(lvMahnungKunden);
            this.MahnungKundenGB.Dock = System.Windows.Forms.DockStyle.Top;
            this.MahnungKundenGB.ForeColor = System.Drawing.Color.Black;
            this.MahnungKundenGB.Location = new System.Drawing.Point(0, 0);
            this.MahnungKundenGB.Name = "MahnungKundenGB";
            this.MahnungKundenGB.Size = new System.Drawing.Size(736, 272);
            this.MahnungKundenGB.TabIndex = 0;
            this.MahnungKundenGB.TabStop = false;
            this.MahnungKundenGB.Text = "Kunden";
            // 
            // lvMahnungKunden
            // 
            lvMahnungKunden.AllowColumnReorder = true;
            lvMahnungKunden.BackColor = System.Drawing.SystemColors.Window;
            lvMahnungKunden.Dock = System.Windows.Forms.DockStyle.Fill;
            lvMahnungKunden.ForeColor = System.Drawing.SystemColors.ControlText;
            lvMahnungKunden.FullRowSelect = true;
            lvMahnungKunden.GridLines = true;
            lvMahnungKunden.HideSelection = false;
            lvMahnungKunden.IsVerkauf = false;
            lvMahnungKunden.Location = new System.Drawing.Point(3, 17);
            lvMahnungKunden.Name = "lvMahnungKunden";
            lvMahnungKunden.Protected = false;
            lvMahnungKunden.Size = new System.Drawing.Size(730, 252);
            lvMahnungKunden.Sorting = System.Windows.Forms.SortOrder.Ascending;
            lvMahnungKunden.TabIndex = 0;
            lvMahnungKunden.View = System.Windows.Forms.View.Details;
            // 
            // tabRechtsfall
            // 
            this.tabRechtsfall.Controls.Add(this.RechtsfallOPGB);
            this.tabRechtsfall.Controls.Add(this.splRechtsfall);
            this.tabRechtsfall.Controls.Add(this.RechtsfallKundenGB);
            this.tabRechtsfall.Location = new System.Drawing.Point(4, 22);
            this.tabRechtsfall.Name = "tabRechtsfall";
            this.tabRechtsfall.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tabRechtsfall.Size = new System.Drawing.Size(736, 478);
            this.tabRechtsfall.TabIndex = 2;
            this.tabRechtsfall.Text = "Rechtsfall";
            this.tabRechtsfall.Visible = false;
            // 
            // RechtsfallOPGB
            // 
            this.RechtsfallOPGB.Controls.Add(lvRechtsfallOP);
            this.RechtsfallOPGB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RechtsfallOPGB.ForeColor = System.Drawing.Color.Black;
            this.RechtsfallOPGB.Location = new System.Drawing.Point(0, 288);
            this.RechtsfallOPGB.Name = "RechtsfallOPGB";
            this.RechtsfallOPGB.Size = new System.Drawing.Size(736, 190);
            this.RechtsfallOPGB.TabIndex = 1;
            this.RechtsfallOPGB.TabStop = false;
            this.RechtsfallOPGB.Text = "Offene Posten";
            // 
            // lvRechtsfallOP
            // 
            lvRechtsfallOP.AllowColumnReorder = true;
            lvRechtsfallOP.BackColor = System.Drawing.SystemColors.Window;
            lvRechtsfallOP.Dock = System.Windows.Forms.DockStyle.Fill;
            lvRechtsfallOP.ForeColor = System.Drawing.SystemColors.ControlText;
            lvRechtsfallOP.FullRowSelect = true;
            lvRechtsfallOP.GridLines = true;
            lvRechtsfallOP.HideSelection = false;
            lvRechtsfallOP.IsVerkauf = false;
            lvRechtsfallOP.Location = new System.Drawing.Point(3, 17);
            lvRechtsfallOP.Name = "lvRechtsfallOP";
            lvRechtsfallOP.Protected = false;
            lvRechtsfallOP.Size = new System.Drawing.Size(730, 170);
            lvRechtsfallOP.TabIndex = 0;
            lvRechtsfallOP.View = System.Windows.Forms.View.Details;
            // 
            // splRechtsfall
            // 
            this.splRechtsfall.Dock = System.Windows.Forms.DockStyle.Top;
            this.splRechtsfall.Location = new System.Drawing.Point(0, 272);
            this.splRechtsfall.MinExtra = 50;
            this.splRechtsfall.MinSize = 50;
            this.splRechtsfall.Name = "splRechtsfall";
            this.splRechtsfall.Size = new System.Drawing.Size(736, 16);
            this.splRechtsfall.TabIndex = 9;
            this.splRechtsfall.TabStop = false;
            // 
            // RechtsfallKundenGB
            // 
            this.RechtsfallKundenGB.Controls.Add(lvRechtsfallKunden);
            this.RechtsfallKundenGB.Dock = System.Windows.Forms.DockStyle.Top;
            this.RechtsfallKundenGB.ForeColor = System.Drawing.Color.Black;
            this.RechtsfallKundenGB.Location = new System.Drawing.Point(0, 0);
            this.RechtsfallKundenGB.Name = "RechtsfallKundenGB";
            this.RechtsfallKundenGB.Size = new System.Drawing.Size(736, 272);
            this.RechtsfallKundenGB.TabIndex = 0;
            this.RechtsfallKundenGB.TabStop = false;
            this.RechtsfallKundenGB.Text = "Kunden";
            // 
            // lvRechtsfallKunden
            // 
            lvRechtsfallKunden.AllowColumnReorder = true;
            lvRechtsfallKunden.BackColor = System.Drawing.SystemColors.Window;
            lvRechtsfallKunden.Dock = System.Windows.Forms.DockStyle.Fill;
            lvRechtsfallKunden.ForeColor = System.Drawing.SystemColors.ControlText;
            lvRechtsfallKunden.FullRowSelect = true;
            lvRechtsfallKunden.GridLines = true;
            lvRechtsfallKunden.HideSelection = false;
            lvRechtsfallKunden.IsVerkauf = false;
            lvRechtsfallKunden.Location = new System.Drawing.Point(3, 17);
            lvRechtsfallKunden.Name = "lvRechtsfallKunden";
            lvRechtsfallKunden.Protected = false;
            lvRechtsfallKunden.Size = new System.Drawing.Size(730, 252);
            lvRechtsfallKunden.Sorting = System.Windows.Forms.SortOrder.Ascending;
            lvRechtsfallKunden.TabIndex = 0;
            lvRechtsfallKunden.View = System.Windows.Forms.View.Details;
            // 
            // MahnwesenSuchPanel
            // 
            this.Controls.Add(this.panel1);
            this.Extended = true;
            this.Name = "MahnwesenSuchPanel";
            this.Size = new System.Drawing.Size(744, 632);
            this.gbSuche.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabErinnerung.ResumeLayout(false);
            this.ErinnerungOPGB.ResumeLayout(false);
            this.ErinnerungKundenGB.ResumeLayout(false);
            this.tabVorschlag.ResumeLayout(false);
            this.MahnvorschlagOPGB.ResumeLayout(false);
            this.MahnvorschlagKundenGB.ResumeLayout(false);
            this.tabMahnung.ResumeLayout(false);
            this.MahnungOPGB.ResumeLayout(false);
            this.MahnungKundenGB.ResumeLayout(false);
            this.tabRechtsfall.ResumeLayout(false);
            this.RechtsfallOPGB.ResumeLayout(false);
            this.RechtsfallKundenGB.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Returns the OP list of the selected tab only when it has focus and at least one selected
        /// row; otherwise returns that tab's partner list. The final else covers the legal-case
        /// tab.
        /// </summary>
        public override FenvitoListView ActiveListView
        {
            get {
                if (this.tabControl1.SelectedTab == this.tabErinnerung) {
                    if (lvErinnerungOP.SelectedItems.Count != 0 && lvErinnerungOP.Focused)
                        return lvErinnerungOP;

                    return lvErinnerungKunden;
                }

                if (this.tabControl1.SelectedTab == this.tabVorschlag) {
                    if (lvMahnvorschlagOP.SelectedItems.Count != 0 && lvMahnvorschlagOP.Focused)
                        return lvMahnvorschlagOP;

                    return lvMahnvorschlagKunden;
                }
                else if (this.tabControl1.SelectedTab == this.tabMahnung) {
                    if (lvMahnungOP.SelectedItems.Count != 0 && lvMahnungOP.Focused)
                        return lvMahnungOP;

                    return lvMahnungKunden;
                }
                else {
                    if (lvRechtsfallOP.SelectedItems.Count != 0 && lvRechtsfallOP.Focused)
                        return lvRechtsfallOP;

                    return lvRechtsfallKunden;
                }
            }
        }
        /// <summary>
        /// Direct access to each tab's two lists, so callers can work on a tab other than the
        /// selected one.
        /// </summary>
        public FenvitoListView ErinnerungListView { get { return lvErinnerungKunden; } }
        public FenvitoListView ErinnerungOPListView { get { return lvErinnerungOP; } }
        public FenvitoListView VorschlagKundenListView { get { return lvMahnvorschlagKunden; } }
        public FenvitoListView VorschlagOPListView { get { return lvMahnvorschlagOP; } }
        public FenvitoListView GedruckteMahnListView { get { return lvMahnungKunden; } }
        public FenvitoListView GedruckteOPListView { get { return lvMahnungOP; } }
        public FenvitoListView RechtsfallKundenListView { get { return lvRechtsfallKunden; } }
        public FenvitoListView RechtsfallOPListView { get { return lvRechtsfallOP; } }

        /// <summary>
        /// The setter sets IsVerkauf on all eight lists and retitles the partner groups. It checks
        /// Rechnungen for customers and Gutschriften for any other type, and never unchecks the
        /// other box.
        /// </summary>
        public GeschäftspartnerTyp Typ
        {
            get { return typ; }
            set {
                // The check box change below fires checkBox_CheckedChanged; with isLoading set,
                // SucheBeginnen returns without querying.
                this.isLoading = true;
                typ = value;

                if (typ == GeschäftspartnerTyp.Kunde) {
                    lvErinnerungKunden.IsVerkauf = true;
                    lvErinnerungOP.IsVerkauf = true;
                    lvMahnungKunden.IsVerkauf = true;
                    lvMahnungOP.IsVerkauf = true;
                    lvMahnvorschlagKunden.IsVerkauf = true;
                    lvMahnvorschlagOP.IsVerkauf = true;
                    lvRechtsfallKunden.IsVerkauf = true;
                    lvRechtsfallOP.IsVerkauf = true;
                    cbRechnung.Checked = true;
                    string search = Sprachtools.Translate("Kunden");

                    MahnvorschlagKundenGB.Text = search;
                    ErinnerungKundenGB.Text = search;
                    RechtsfallKundenGB.Text = search;
                    MahnungKundenGB.Text = search;
                }
                else {
                    lvErinnerungKunden.IsVerkauf = false;
                    lvErinnerungOP.IsVerkauf = false;
                    lvMahnungKunden.IsVerkauf = false;
                    lvMahnungOP.IsVerkauf = false;
                    lvMahnvorschlagKunden.IsVerkauf = false;
                    lvMahnvorschlagOP.IsVerkauf = false;
                    lvRechtsfallKunden.IsVerkauf = false;
                    lvRechtsfallOP.IsVerkauf = false;
                    cbGutschrift.Checked = true;
                    string search = Sprachtools.Translate("Lieferanten");

                    MahnvorschlagKundenGB.Text = search;
                    ErinnerungKundenGB.Text = search;
                    RechtsfallKundenGB.Text = search;
                    MahnungKundenGB.Text = search;
                }
                this.isLoading = false;
            }
        }
        /// <summary>
        /// Changing this value takes effect with the next search; lists that are already filled are
        /// not trimmed.
        /// </summary>
        public int DisplayMax { get { return displayMax; } set { displayMax = value; } }

        /// <summary>
        /// The getter always returns User.Current, not the value passed to the setter.
        /// </summary>
        public override Benutzerverwaltung.User User
        {
            get { return Benutzerverwaltung.User.Current; }
            set {
                this.isLoading = true;
                user = value;
                if (value != null) {
                    dbConn = value.Datenbankverbindung;
                    // The due-date filter starts at the database server's current date and time,
                    // not the client clock.
                    dateFällig.Value = dbConn.GetDateTime();
                    // Fills the currency combo from the waehrung table and preselects the client's
                    // currency; AllowEmpty is then turned off, so a currency key is always
                    // available for the WaehrungID condition in both queries.
                    cobWährung.SetContent("Währung", user.Datenbankverbindung, "waehrung", "waehrungID", "aKuerzel");
                    cobWährung.AllowEmpty = false;
                    cobWährung.SetSelectedValueDBKey(Benutzerverwaltung.User.Current.Mandant.WährungID);
                    // Listeners are told that the selection context changed after the connection
                    // and currency are in place.
                    if (AuswahlGeändert != null)
                        AuswahlGeändert(null, null);
                }
                else
                    dbConn = null;

                this.isLoading = false;
            }
        }
        public TabControl TabControl
        {
            get { return tabControl1; }
        }

        public override void SuchfeldFokussieren()
        {
            tbSuchText.Focus();
        }

        public override void Listenwechsel()
        {
        }

        /// <summary>
        /// Marks all four tabs as stale, so the next switch to any tab requests a new search.
        /// </summary>
        public void TabLoadedReset()
        {
            tabErinnerungLoaded = false;
            tabVorschlagLoaded = false;
            tabMahnungLoaded = false;
            tabRechtsfallLoaded = false;
        }

        /// <summary>
        /// Entry point for every search; it does nothing without a connection or while isLoading is
        /// set. The printed and legal-case tabs use SucheBeginnenGedruckte and the other two tabs
        /// use the private overload.
        /// </summary>
        public override void SucheBeginnen()
        {
            if (dbConn == null || isLoading)
                return;

            Cursor old = Cursor;
            try {
                if (this.tabControl1.SelectedTab == this.tabMahnung || this.tabControl1.SelectedTab == this.tabRechtsfall)
                    SucheBeginnenGedruckte(tbSuchText.Text, cobSuchFelder.Text);
                else
                    SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
            }
            catch (Exception ex) {
                // Query and fill errors are reported through FenvitoEvents instead of being
                // rethrown; the finally block still closes the wait window and restores the
                // cursor.
                FenvitoEvents.Notification(ex);
            }
            finally {
                // wawi is set only by the reminder/proposal path; bDenyClosing is cleared first so
                // that Close takes effect.
                if (wawi != null) {
                    wawi.bDenyClosing = false;
                    wawi.Close();
                }

                Cursor = old;
            }
        }

        private void SucheBeginnen(string search, string searchLocation)
        {
            // Returns silently when there is no user, no due date or no partner type set, so the
            // lists keep their old content.
            if (user == null || dateFällig.FenvitoValue == null || typ == null)
                return;
            if (this.tabControl1.SelectedTab != this.tabErinnerung && this.tabControl1.SelectedTab != this.tabVorschlag)
                return;

            Cursor = Cursors.WaitCursor;
            wawi = new warteWin("Die Daten werden geladen ...");
            wawi.Font = new Font("Arial", 10, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            wawi.timer1.Interval = 33;
            wawi.timer1.Start();
            wawi.Show();
            // Lets the wait window paint before the blocking database calls below.
            Application.DoEvents();

            // Open items that are not settled, joined to partners of the panel's type.
            queryVorschlag =
                " from offene_posten op " +
                " left join  Kunden ku " +
                " on  ku.KundenID = op.KundenID " +
                " where op.eStatus <> " + (int)OPStatus.ausgeglichen +
                " and ku.eTyp = " + typ.ID;

            // These four lines map the two check boxes to an item-type filter. Example: Rechnungen
            // checked and Gutschriften unchecked gives "eOPTyp = Rechnung or ProformaRechnung".
            // With both unchecked, all three types are excluded. Exactly one of the four
            // conditions applies.
            queryVorschlag += (cbGutschrift.Checked && cbRechnung.Checked) ? " and (op.eOPTyp = " + OPTyp.Gutschrift.ID + " or  op.eOPTyp = " + OPTyp.Rechnung.ID + " or  op.eOPTyp = " + OPTyp.ProformaRechnung.ID + " ) " : "";
            queryVorschlag += (!cbGutschrift.Checked && cbRechnung.Checked) ? "  and (op.eOPTyp = " + OPTyp.Rechnung.ID + " or  op.eOPTyp = " + OPTyp.ProformaRechnung.ID + " ) " : "";
            queryVorschlag += (cbGutschrift.Checked && !cbRechnung.Checked) ? " and op.eOPTyp = " + OPTyp.Gutschrift.ID : "";
            queryVorschlag += (!cbGutschrift.Checked && !cbRechnung.Checked) ? " and op.eOPTyp <> " + OPTyp.Gutschrift.ID + " and op.eOPTyp <> " + OPTyp.Rechnung.ID + " and op.eOPTyp <> " + OPTyp.ProformaRechnung.ID : "";
            // When Lastschriften is unchecked, items with direct-debit payment are excluded; when
            // it is checked, no payment-type condition is added.
            queryVorschlag += cbLastschrift.Checked ? "" : " and op.eZahlungsart <> " + ZahlungsArt.Lastschrift.ID;
            queryVorschlag += " and op.WaehrungID = " + cobWährung.GetSelectedValueDBKey();

            // The reminder tab keeps items at dunning level 0 that are not yet proposed; the
            // proposal tab keeps only proposed items.
            if (this.tabControl1.SelectedTab == this.tabErinnerung) {
                queryVorschlag += " and op.MahnStufe = 0" +
                " and op.bMahnVorschlag = 0";
            }
            else {
                queryVorschlag += " and op.bMahnVorschlag = 1";
            }

            // Keeps items whose absolute debit or credit remainder reaches the FiBu minimum amount
            // and that fall due on or before the chosen date. The fragment ends with " and ", so
            // the search condition from the switch must follow.
            queryVorschlag += " and (" +
                " ABS(op.fpRestbetragSoll)>=" + DB_Connection.DecimalToDBDecimal(FiBuParameter.GetFibuParameter().MinBetrag) +
                " or " +
                " ABS(op.fpRestbetragHaben)>=" + DB_Connection.DecimalToDBDecimal(FiBuParameter.GetFibuParameter().MinBetrag) + ") and" +
                " op.dateFaelligOhneSK <= '" + DB_Connection.DateToDBString(dateFällig.Value) + "' and ";

            // Gives GetSuchString a non-empty term when the search box is empty.
            if (search == "") {
                search = "*";
            }

            switch (searchLocation) {
                case AlleFelder:
                    // Amount columns are multiplied by op.fpKurs, so amount searches compare
                    // against converted values rather than the raw remainders.
                    queryVorschlag += SucheToolkit.GetSuchString(
                        new string[] {
							"ku.Nummer",
							"ku.aFirm1",
							"ku.aFirm2",
							"ABS(op.fpRestbetragSoll)*op.fpKurs",
							"ABS(op.fpRestbetragHaben)*op.fpKurs",
							"op.Mahnstufe"
						}, search);
                    break;

                case KuNr:
                    queryVorschlag += SucheToolkit.GetSuchString(
                        new string[] {
							"ku.Nummer"
						}, search);
                    break;

                case KuName:
                    queryVorschlag += SucheToolkit.GetSuchString(
                        new string[] {
							"ku.aFirm1",
							"ku.aFirm2"
						}, search);
                    break;

                case Betrag:
                    queryVorschlag += SucheToolkit.GetSuchString(
                        new string[] {
							"ABS(op.fpRestbetragSoll)*op.fpKurs",
							"ABS(op.fpRestbetragHaben)*op.fpKurs"
						}, search);
                    break;

                case MahnSt:
                    queryVorschlag = queryVorschlag + SucheToolkit.GetSuchString(
                        new string[] {
                            "op.Mahnstufe"
						}, search);
                    break;

            }
            // Counts distinct partners, not items, and reports that number against DisplayMax.
            DisplayResultStatus(DB_Connection.DBToInt(dbConn.gettext("select count(distinct op.KundenID) " + queryVorschlag)));
            // Runs on every reminder or proposal search, before the partner list is refilled.
            MahnVorschlag.DeleteAll(dbConn);

            // Each of these two tabs marks itself loaded and the other stale, because both rebuild
            // the shared queryVorschlag.
            if (this.tabControl1.SelectedTab == this.tabErinnerung) {
                lvErinnerungKunden.FillListView(user, queryVorschlag);
                tabVorschlagLoaded = false;
                tabErinnerungLoaded = true;
            }
            else {
                lvMahnvorschlagKunden.FillListView(user, queryVorschlag);
                tabErinnerungLoaded = false;
                tabVorschlagLoaded = true;
                queryVorschlagMahnung = queryVorschlag;
            }
        }

        /// <summary>
        /// Builds the query for printed letters, joining each letter to its partner and, through
        /// OPMahnungZuordnung, to its open items, so that the currency filter can apply to the
        /// items.
        /// </summary>
        private void SucheBeginnenGedruckte(string search, string searchLocation)
        {
            if (user == null || typ == null)
                return;
            if (this.tabControl1.SelectedTab != this.tabMahnung && this.tabControl1.SelectedTab != this.tabRechtsfall)
                return;

            queryMahnung =
                " from GedruckteMahn ma " +
                " left join  Kunden ku " +
                " on  ku.KundenID = ma.KundenID " +
                " left join OPMahnungZuordnung op on op.MahnungID = ma.MahnungID " +
                " left join Offene_posten o on o.OPID = op.opID " +
                " where ku.eTyp = " + (int)typ +
                " and o.WaehrungID = " + cobWährung.GetSelectedValueDBKey() +
                " and ";

            // The legal-case tab keeps letters at or above the maximum dunning level. The printed
            // tab hides archived letters unless Archiv is checked. A false condition appends null,
            // which adds nothing to the string.
            queryMahnung += this.tabControl1.SelectedTab == this.tabRechtsfall ? " (  ma.MahnStufe >= " + FiBuParameter.GetFibuParameter().MaxMahnStufe + ") and " : null;
            queryMahnung += this.tabControl1.SelectedTab != this.tabRechtsfall && !cbAchiv.Checked ? " (  ma.bArchiv = 0) and " : null;

            if (search == "")
                search = "*";

            switch (searchLocation) {
                case AlleFelder:
                    queryMahnung +=
                        SucheToolkit.GetSuchString(
                            new string[] {
							"ku.Nummer",
							"ma.aFirma",
							"ma.fpBetragM",
							"ma.Mahnstufe"
						}, search);
                    break;

                case KuNr:
                    queryMahnung +=
                        SucheToolkit.GetSuchString(
                            new string[] {
							"ku.Nummer"
						}, search);
                    break;

                case KuName:
                    queryMahnung +=
                        SucheToolkit.GetSuchString(
                            new string[] {
							"ma.aFirma"
						}, search);
                    break;

                case Betrag:
                    queryMahnung +=
                        SucheToolkit.GetSuchString(
                            new string[] {
							"ma.fpBetragM"
						}, search);
                    break;

                case MahnSt:
                    queryMahnung = queryMahnung + SucheToolkit.GetSuchString(
                        new string[] {
                            "ma.Mahnstufe"
						}, search);
                    break;
            }
            // Counts distinct letters; the list query below groups by MahnungID, so each letter
            // appears in one row, sorted by partner number and capped at DisplayMax.
            DisplayResultStatus(DB_Connection.DBToInt(dbConn.gettext("select count(distinct ma.MahnungID) " + queryMahnung)));
            string suche =
                " select  ku.Nummer" +
                ",  ma.aFirma, ma.MahnStufe, ma.AnzahlOP, ma.fpBetragM, ma.fpZinsenM, ma.fpGebuehrM, ma.dateMahnung, ma.MahnungID" +
                queryMahnung +
                " group by ma.MahnungID " +
                " order by ku.Nummer" +
                " limit " + DisplayMax;
            // Only the legal-case search saves its fragment separately; the printed tab uses
            // queryMahnung directly in FillListViewOP.
            if (this.tabControl1.SelectedTab == this.tabMahnung) {
                lvMahnungKunden.FillListViewMahnung(user, suche);
                tabMahnungLoaded = true;
            }
            else {
                lvRechtsfallKunden.FillListViewMahnung(user, suche);
                tabRechtsfallLoaded = true;
                queryMahnungRechtsfall = queryMahnung;
            }
        }

        /// <summary>
        /// kontoID means a partner ID on the reminder and proposal tabs, and a letter ID
        /// (MahnungID) on the printed and legal-case tabs. Both queries are built every time, but
        /// only the one that matches the selected tab is run.
        /// </summary>
        public void FillListViewOP(int kontoID)
        {
            string queryOP = "select "
                + " op.OPID, op.KundenID, op.aBelegNr1, op.dateBelegDatum, (op.fpRestbetragSoll-op.fpRestbetragHaben) as fpBetragOP,op.fpZinsen as fpZinsenOP, op.eOPTyp, op.dateFaelligOhneSK, op.MahnStufe, op.dateLtzMahn, op.bMahnStatus "
                ;
            queryOP +=
                ", ku.Nummer " ;

            // Reuses the fragment from the last search of this tab, narrowed to one partner;
            // calling this before any search leaves the fragment null and produces an incomplete
            // query.
            if (this.tabControl1.SelectedTab == this.tabErinnerung) {
                queryOP += queryVorschlag + " and op.KundenID = " + kontoID
                + " group by op.OPID limit " + DisplayMax;
            }
            else {
                queryOP += queryVorschlagMahnung + " and op.KundenID = " + kontoID
                + " group by op.OPID limit " + DisplayMax;
            }

            // Columns of the letter items are aliased to the names used in queryOP (OPID,
            // aBelegNr1, Mahnstufe, dateLtzMahn, bMahnStatus), so one FillListView can show both
            // kinds of rows.
            string queryOPMahnung = "select "
                + " ma.KundenID,op.OPMahnungID as OPID, op.aBuchBelegNr as aBelegNr1, op.dateBelegDatum, op.fpBetragOP, op.fpZinsenOP, "
                + " op.MahnStufeOP as Mahnstufe, op.dateFaelligOhneSK, op.eOPTyp,op.dateLtzMahnOP as dateLtzMahn, op.OPMahnungID, op.eStatus as bMahnStatus "
                ;
            queryOPMahnung +=
                ", ku.Nummer " ;

            if (this.tabControl1.SelectedTab == this.tabMahnung)
                queryOPMahnung += queryMahnung + " and op.MahnungID = " + kontoID + " group by op.OPID limit "
                    + DisplayMax;
            else
                queryOPMahnung += queryMahnungRechtsfall + " and op.MahnungID = " + kontoID + " group by op.OPID limit "
                    + DisplayMax;

            if (this.tabControl1.SelectedTab == this.tabErinnerung)
                lvErinnerungOP.FillListView(user, queryOP);
            else if (this.tabControl1.SelectedTab == this.tabVorschlag)
                lvMahnvorschlagOP.FillListView(user, queryOP);
            else if (this.tabControl1.SelectedTab == this.tabMahnung)
                lvMahnungOP.FillListView(user, queryOPMahnung);
            else
                lvRechtsfallOP.FillListView(user, queryOPMahnung);
        }

        public void UpdateKundenListView(Geschäftspartner aktFirma, MahnVorschlag aktVorschlag)
        {
            // Index 0 is the reminder tab; every other index, including the printed and legal-case
            // tabs, updates the proposal list.
            if (TabControl.SelectedIndex == 0)
                lvErinnerungKunden.UpdateKundenListView(aktFirma, aktVorschlag);
            else
                lvMahnvorschlagKunden.UpdateKundenListView(aktFirma, aktVorschlag);
        }

        public void UpdateKundenOPListView(OffenePosten aktOP)
        {
            if (TabControl.SelectedIndex == 0)
                lvErinnerungOP.UpdateKundenOPListView(aktOP);
            else
                lvMahnvorschlagOP.UpdateKundenOPListView(aktOP);
        }

        /// <summary>
        /// Runs the current queryVorschlag for one partner and returns the distinct OP IDs; with
        /// mahnen set, only items whose bMahnStatus is 1 are returned.
        /// </summary>
        public IList OPList(int kontoID, bool mahnen)
        {
            return dbConn.getSingleColumn(
                "SELECT OPID " +
                queryVorschlag +
                " AND op.KundenID=" + kontoID +
                (mahnen ? " AND bMahnStatus=1" : "") +
                " GROUP BY op.OPID");
        }

        /// <summary>
        /// Returns the SQL without running it: one row per partner with highest level, interest
        /// sum, remaining balance and item count over items that are proposed and flagged for
        /// dunning.
        /// </summary>
        public string OPList(int kontoID)
        {
            return
                "SELECT MAX(op.MahnStufe) AS Stufe, SUM(fpZinsen) AS Zinsen, op.WaehrungID, SUM(fpRestbetragSoll - fpRestbetragHaben) AS Restbetrag, COUNT(OPID) AS Anzahl " +
                queryVorschlag +
                " AND op.KundenID=" + kontoID +
                " AND bMahnVorschlag=1 AND bMahnstatus=1 GROUP BY op.KundenID";
        }

        /// <summary>
        /// Example: a count of 1500 with DisplayMax 1000 reports 1500 found and 1000 shown; a count
        /// of zero or less reports that nothing was found.
        /// </summary>
        private void DisplayResultStatus(int count)
        {
            if (count > DisplayMax)
                tbSearchResult.Text = Sprachtools.Translate("Zu viele Datensätze gefunden({0}). Es werden nur die ersten {1} angezeigt.", count, DisplayMax);
            else if (count <= 0)
                tbSearchResult.Text = Sprachtools.Translate("Keine Datensätze gefunden.");
            else
                tbSearchResult.Text = Sprachtools.Translate("Datensätze: {0}", count);
        }

        #region EVENT_METHODE

        /// <summary>
        /// Any change to the search field or search text invalidates all four tabs before the
        /// search request.
        /// </summary>
        private void cobSuchFelder_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.TabLoadedReset();
            this.OnBenutzereingabe(sender, e);
        }
        private void tbSuchText_TextChanged(object sender, EventArgs e)
        {
            this.TabLoadedReset();
            this.OnBenutzereingabe(sender, e);
        }
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Listeners are notified on every tab change, even when no search follows.
            if (AuswahlGeändert != null)
                AuswahlGeändert(null, null);

            // A search is requested only when the newly selected tab is stale; its own flag is set
            // later by the search, and the other three flags are cleared.
            if (this.tabControl1.SelectedTab == this.tabErinnerung && !tabErinnerungLoaded) {
                tabMahnungLoaded = false;
                tabRechtsfallLoaded = false;
                tabVorschlagLoaded = false;
                this.OnBenutzereingabe(sender, e);
            }
            else if (this.tabControl1.SelectedTab == this.tabMahnung && !tabMahnungLoaded) {
                tabErinnerungLoaded = false;
                tabRechtsfallLoaded = false;
                tabVorschlagLoaded = false;
                this.OnBenutzereingabe(sender, e);
            }
            else if (this.tabControl1.SelectedTab == this.tabRechtsfall && !tabRechtsfallLoaded) {
                tabErinnerungLoaded = false;
                tabMahnungLoaded = false;
                tabVorschlagLoaded = false;
                this.OnBenutzereingabe(sender, e);
            }
            else if (this.tabControl1.SelectedTab == this.tabVorschlag && !tabVorschlagLoaded) {
                tabErinnerungLoaded = false;
                tabMahnungLoaded = false;
                tabRechtsfallLoaded = false;
                this.OnBenutzereingabe(sender, e);
            }
        }
        /// <summary>
        /// Only the reminder and proposal queries filter on the due date, so only their flags are
        /// cleared.
        /// </summary>
        private void dateFällig_Validated(object sender, EventArgs e)
        {
            tabErinnerungLoaded = false;
            tabVorschlagLoaded = false;
            this.OnBenutzereingabe(sender, e);
        }
        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            this.TabLoadedReset();
            this.OnBenutzereingabe(sender, e);
        }
        private void buErweitern_Click(object sender, EventArgs e)
        {
            Erweitern();
        }

        public override void Erweitern()
        {
            OnErweitern(buErweitern);
        }

        /// <summary>
        /// The archive filter applies only to printed letters. On the printed or legal-case tab it
        /// searches at once; on the other tabs it marks those two tabs stale.
        /// </summary>
        private void cbAchiv_CheckedChanged(object sender, EventArgs e)
        {
            if (this.tabControl1.SelectedTab == this.tabMahnung || this.tabControl1.SelectedTab == this.tabRechtsfall)
                this.OnBenutzereingabe(sender, e);
            else {
                tabMahnungLoaded = false;
                tabRechtsfallLoaded = false;
            }
        }
        /// <summary>
        /// Currency enters every query, so all tabs are invalidated; listeners are notified after
        /// the search request.
        /// </summary>
        private void cobWährung_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.TabLoadedReset();
            this.OnBenutzereingabe(sender, e);
            if (AuswahlGeändert != null)
                AuswahlGeändert(null, null);
        }

        #endregion EVENT_METHODE
    }
}
