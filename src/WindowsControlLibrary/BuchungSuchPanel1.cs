/*
 * Provides a search panel over bookings (Buchung) and their posting lines (Buchungsvorgang), with
 * a search box, a field selector and two tabs. SucheBeginnen picks the path from the selected tab.
 * The booking tab runs SucheBeginnenBuchung. The posting tab runs AbfrageBuchungsvorgänge,
 * ErweiterteAbfrage and VorgangListViewFüllen, which share the SQL fragments in head and query:
 * the first resets them, the second extends them and the third reads them. Each search first
 * counts the matching rows with the same from/where text, writes the count to tbSearchResult, then
 * reads head plus query and refills its list view in one batch. Listenwechsel and
 * ListenwechselKonto move focus between the lists, and ListenwechselKonto also switches between an
 * unfiltered and a filtered posting list through isAll.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using FiBuModul;
using System.Text;
using WindowsControlLibrary.Data;

namespace WindowsControlLibrary
{
    public class BuchungSuchPanel1 : SuchPanel
    {
        private Panel panel1;
        private GroupBox groupBox3;
        public WindowsControlLibrary.FenvitoTabControl tabControl1;
        public FenvitoTextBox tbSuche;
        private WindowsControlLibrary.FenvitoLabel label1;
        private WindowsControlLibrary.FenvitoComboBox cobSuchFelder;
        private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
        private FenvitoListView lvBuchungListView;
        private ColumnHeader chNr;
        private ColumnHeader chDatum;
        private ColumnHeader chKtoSoll;
        private ColumnHeader chKtoHaben;
        private ColumnHeader chBuchText;
        private ColumnHeader chStSchl;
        private ColumnHeader chBetrag;
        private ColumnHeader chSitzung;
        public TabPage tabBuchung;
        private FenvitoSplitter splStandardbuchung;
        private FenvitoListView lvBuchungsnachweis;
        private ColumnHeader chKonto;
        private ColumnHeader chGKonto;
        private ColumnHeader chUmsatzSoll;
        private ColumnHeader chUmsatzHaben;
        private ColumnHeader chBText;
        private GroupBox gbBuchungsnachweis;
        private GroupBox gbBuchung;
        public GroupBox gbSuche;
        private ColumnHeader chBelegNr;
        private ColumnHeader chBelegNr2;
        private TabPage tabVorgang;
        private GroupBox gbVorgang;
        private ColumnHeader chKto;
        private ColumnHeader chGKto;
        private ColumnHeader chSoll;
        private ColumnHeader chHaben;
        private ColumnHeader chText;
        private ColumnHeader chPeriode;
        private ColumnHeader chBelegDate;
        private ColumnHeader chBeleg1;
        private ColumnHeader chBeleg2;
        private ColumnHeader chStSch;
        private ColumnHeader chBearb;
        private ColumnHeader chKst;
        private ColumnHeader chKTr;
        private ColumnHeader chDate;
        private FenvitoListView lvVorgangListView;
        private ColumnHeader chID;
        private ColumnHeader chMonJahr;
        private ColumnHeader chSteuer;
        private WindowsControlLibrary.FenvitoCheckBox cbBuchungPeriode;
        private ColumnHeader chKST1;
        public int AktBuchungPeriodeID;
        /// <summary>
        /// The combo box items and the case labels in both search switches use these same strings,
        /// so the visible text of cobSuchFelder decides which columns are searched; renaming one
        /// constant changes both the shown choice and the match.
        /// </summary>
        private const string Betrag = "Betrag";
        private const string AlleFelder = "Alle Felder";
        private const string Datum = "Datum";
        private Button buErweitern;
        private ColumnHeader chBelegNr1;
        private const string Bearbeiter = "Bearbeiter";
        private const string Bezeichnung = "Bezeichnung";
        private const string SitzungNr = "SitzungNr";
        private const string BelegNr = "BelegNr";
        private const string Kontonummer = "KontoNr";
        /// <summary>
        /// When greater than zero, searches add a b.SitzungID condition; SucheBeginnenBuchung skips
        /// it for the SitzungNr field, while ErweiterteAbfrage adds it for every field.
        /// </summary>
        public int SitzungID;

        /// <summary>
        /// Join and where part of the last built query; it is reused for both the count query and
        /// the row query.
        /// </summary>
        private string query;
        /// <summary>
        /// Select list that belongs to query; the row query is head + query, while the count query
        /// puts a count select in place of head.
        /// </summary>
        private string head;

        private int displayMax = 5000;
        /// <summary>
        /// True after SucheBeginnenAlle loaded every posting line, false after a filtered
        /// SucheBeginnen; ListenwechselKonto reads it to decide its next step.
        /// </summary>
        private bool isAll = false;

        public BuchungSuchPanel1()
        {
            // While isLoading is true the search methods return at once, so events raised while
            // the controls are built and preset do not query the database.
            isLoading = true;
            InitializeComponent();

            tabBuchung.Select();
            cbBuchungPeriode.Checked = false;

            // The item order sets the drop-down order, and AlleFelder is preselected below.
            cobSuchFelder.Items.Add(AlleFelder);
            cobSuchFelder.Items.Add(Datum);
            cobSuchFelder.Items.Add(Kontonummer);
            cobSuchFelder.Items.Add(Betrag);
            cobSuchFelder.Items.Add(BelegNr);
            cobSuchFelder.Items.Add(SitzungNr);
            cobSuchFelder.Text = AlleFelder;

            // One type per column in Columns order, twelve here for the twelve headers added in
            // InitializeComponent; adding, removing or moving a header needs the same change in
            // this array.
            BuchungListView.SetColumnTypes(new FenvitoColumnTypes[12] {
                FenvitoColumnTypes.Integer,
                FenvitoColumnTypes.String,
                FenvitoColumnTypes.DateTime,
                FenvitoColumnTypes.String,
                FenvitoColumnTypes.String,
                FenvitoColumnTypes.String,
                FenvitoColumnTypes.Decimal,
                FenvitoColumnTypes.Decimal,
                FenvitoColumnTypes.String,
                FenvitoColumnTypes.Integer,
                FenvitoColumnTypes.String,
                FenvitoColumnTypes.String });

            // Seven entries for the seven Buchungsnachweis columns, in the same order.
            Buchungnachweis.SetColumnTypes(new FenvitoColumnTypes[7] {
                FenvitoColumnTypes.String,
                FenvitoColumnTypes.String,
                FenvitoColumnTypes.Decimal,
                FenvitoColumnTypes.Decimal,
                FenvitoColumnTypes.String,
                FenvitoColumnTypes.String,
                FenvitoColumnTypes.String });

            // Fifteen entries for the fifteen posting-line columns; the two DateTime entries line
            // up with BelegDatum and Datum.
            lvVorgangListView.SetColumnTypes(new FenvitoColumnTypes[15] {
                FenvitoColumnTypes.Integer,
                FenvitoColumnTypes.String,
                FenvitoColumnTypes.String,
                FenvitoColumnTypes.String,
                FenvitoColumnTypes.Decimal,
                FenvitoColumnTypes.Decimal,
                FenvitoColumnTypes.String,
                FenvitoColumnTypes.DateTime,
                FenvitoColumnTypes.String,
                FenvitoColumnTypes.String,
                FenvitoColumnTypes.String,
                FenvitoColumnTypes.String,
                FenvitoColumnTypes.String,
                FenvitoColumnTypes.DateTime,
                FenvitoColumnTypes.String });

            this.AutoScroll = true;
            isLoading = false;
        }

        /// <summary>
        /// Die maximale Anzahl darzustellender Objekte
        /// </summary>
        public int DisplayMax
        {
            get { return displayMax; }
            set { displayMax = value; }
        }

        public FenvitoListView BuchungListView
        {
            get { return this.lvBuchungListView; }
        }

        public FenvitoListView Buchungnachweis
        {
            get { return lvBuchungsnachweis; }
        }

        public FenvitoListView VorgangListView
        {
            get { return lvVorgangListView; }
        }

        public override void SuchfeldFokussieren()
        {
            this.ActiveControl = tbSuche;
        }

        /// <summary>
        ///  Hier wird ein einzelnes Konto übergeben.
        /// </summary>
        public void SetParameter(string konto)
        {
            // The account is written with a leading plus, the same form ListenwechselKonto builds
            // from a selected row. If the field actually changes while the box holds text,
            // cobSuchFelder_SelectedIndexChanged can start a search here, before the tab switch
            // below.
            tbSuche.Text = "+" + konto;
            cobSuchFelder.Text = Kontonummer;
            buErweitern.Visible = false;

            // The panel is reduced to the posting-line tab: the booking tab is removed rather than
            // hidden, so it cannot be selected again, and the expand button was hidden above.
            tabControl1.SelectedTab = tabVorgang;
            tabControl1.TabPages.Remove(tabBuchung);

            cbBuchungPeriode.Checked = false;
        }

        /// <summary>
        /// Moves focus from the search group to the bookings, from the bookings to
        /// Buchungsnachweis, from Buchungsnachweis or other parts of the booking tab to the posting
        /// lines, and from the posting-line tab back to the search box; with focus anywhere else
        /// nothing happens.
        /// </summary>
        public override void Listenwechsel()
        {
            if (gbSuche.ContainsFocus)
            {
                this.EnsureListViewSelected(this.lvBuchungListView);
            }

            else if (tabBuchung.ContainsFocus && !gbBuchung.ContainsFocus && !gbBuchungsnachweis.ContainsFocus)
            {
                // Focus is inside the booking tab but outside both group boxes, for example on the
                // splitter; the exclusions are needed because both groups lie inside tabBuchung
                // and are handled by the branches below.
                this.EnsureListViewSelected(lvVorgangListView);
                return;
            }

            else if (gbBuchung.ContainsFocus)
            {
                this.EnsureListViewSelected(lvBuchungsnachweis);
                return;
            }

            else if (gbBuchungsnachweis.ContainsFocus)
            {
                this.EnsureListViewSelected(lvVorgangListView);
                return;
            }

            else if (tabVorgang.ContainsFocus)
            {
                SuchfeldFokussieren();
                return;
            }
        }

        /// <summary>
        /// From the search group, focus moves to the posting list. On the posting tab, each call
        /// either loads every posting line or filters the list again.
        /// </summary>
        public void ListenwechselKonto()
        {
            if (gbSuche.ContainsFocus)
            {
                EnsureListViewSelected(this.lvVorgangListView);
            }

            else if (tabVorgang.ContainsFocus)
            {
                // Each call switches the view: a filtered list (isAll false) is replaced by the
                // full list, and the next call filters again by the selected row's account or by
                // the box text.
                if (!isAll)
                {
                    // Wenn nur die Konten in einer Liste dargestellt werden, löse Suche erneut
                    // aus und zeige alle Konten an.

                    SucheBeginnenAlle();
                    return;
                }
                else if (lvVorgangListView.SelectedItems.Count > 0)
                {
                    // ansonsten zeige die Gegenkontenverteilung einer Kontonummer an.

                    string kto = lvVorgangListView.SelectedItems[0].SubItems[chKto.Index].Text;

                    // Drops the first character of the shown account text, which begins with the
                    // KontoArt.GetByID output, and adds a plus; a cell reading X1200 searches for
                    // +1200 in the currently chosen field.
                    SucheBeginnen("+" + kto.Substring(1), this.cobSuchFelder.Text);
                }
                else
                {
                    // Without a selected row, the box text and field are reused as in a normal
                    // search.
                    SucheBeginnen(this.tbSuche.Text, this.cobSuchFelder.Text);
                }
            }
        }

        /// <summary>
        /// The posting list counts as active only while focus is inside its tab. Otherwise,
        /// including when focus is in Buchungsnachweis or the search box, the booking list is
        /// returned.
        /// </summary>
        public override FenvitoListView ActiveListView
        {
            get
            {
                if (tabVorgang.ContainsFocus)
                {
                    return this.lvVorgangListView;
                }
                else
                {
                    return this.lvBuchungListView;
                }
            }
        }

		/// <summary>
		/// In tabBuchung the Fill-docked Buchungsnachweis group is added before the splitter and
		/// the booking group, both docked Top, so the booking list sits on top, the splitter below
		/// it, and the detail list fills the rest. Column order here fixes each header's Index,
		/// which the fill methods and SetColumnTypes arrays rely on.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.tabControl1 = new WindowsControlLibrary.FenvitoTabControl();
			this.tabBuchung = new System.Windows.Forms.TabPage();
			this.gbBuchungsnachweis = new System.Windows.Forms.GroupBox();
			this.lvBuchungsnachweis = new WindowsControlLibrary.FenvitoListView();
			this.chKonto = new System.Windows.Forms.ColumnHeader();
			this.chGKonto = new System.Windows.Forms.ColumnHeader();
			this.chUmsatzSoll = new System.Windows.Forms.ColumnHeader();
			this.chUmsatzHaben = new System.Windows.Forms.ColumnHeader();
			this.chBText = new System.Windows.Forms.ColumnHeader();
			this.chKST1 = new System.Windows.Forms.ColumnHeader();
			this.chBelegNr1 = new System.Windows.Forms.ColumnHeader();
			this.splStandardbuchung = new WindowsControlLibrary.FenvitoSplitter();
			this.gbBuchung = new System.Windows.Forms.GroupBox();
			this.lvBuchungListView = new WindowsControlLibrary.FenvitoListView();
			this.chNr = new System.Windows.Forms.ColumnHeader();
			this.chMonJahr = new System.Windows.Forms.ColumnHeader();
			this.chDatum = new System.Windows.Forms.ColumnHeader();
			this.chBelegNr = new System.Windows.Forms.ColumnHeader();
			this.chKtoSoll = new System.Windows.Forms.ColumnHeader();
			this.chKtoHaben = new System.Windows.Forms.ColumnHeader();
			this.chBetrag = new System.Windows.Forms.ColumnHeader();
			this.chSteuer = new System.Windows.Forms.ColumnHeader();
			this.chBuchText = new System.Windows.Forms.ColumnHeader();
			this.chStSchl = new System.Windows.Forms.ColumnHeader();
			this.chSitzung = new System.Windows.Forms.ColumnHeader();
			this.chBelegNr2 = new System.Windows.Forms.ColumnHeader();
			this.tabVorgang = new System.Windows.Forms.TabPage();
			this.gbVorgang = new System.Windows.Forms.GroupBox();
			this.lvVorgangListView = new WindowsControlLibrary.FenvitoListView();
			this.chID = new System.Windows.Forms.ColumnHeader();
			this.chPeriode = new System.Windows.Forms.ColumnHeader();
			this.chKto = new System.Windows.Forms.ColumnHeader();
			this.chGKto = new System.Windows.Forms.ColumnHeader();
			this.chSoll = new System.Windows.Forms.ColumnHeader();
			this.chHaben = new System.Windows.Forms.ColumnHeader();
			this.chText = new System.Windows.Forms.ColumnHeader();
			this.chBelegDate = new System.Windows.Forms.ColumnHeader();
			this.chBeleg1 = new System.Windows.Forms.ColumnHeader();
			this.chBeleg2 = new System.Windows.Forms.ColumnHeader();
			this.chStSch = new System.Windows.Forms.ColumnHeader();
			this.chKst = new System.Windows.Forms.ColumnHeader();
			this.chKTr = new System.Windows.Forms.ColumnHeader();
			this.chDate = new System.Windows.Forms.ColumnHeader();
			this.chBearb = new System.Windows.Forms.ColumnHeader();
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.buErweitern = new System.Windows.Forms.Button();
			this.cbBuchungPeriode = new WindowsControlLibrary.FenvitoCheckBox();
			this.tbSuche = new WindowsControlLibrary.FenvitoTextBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.cobSuchFelder = new WindowsControlLibrary.FenvitoComboBox();
			this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
			this.panel1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabBuchung.SuspendLayout();
			this.gbBuchungsnachweis.SuspendLayout();
			this.gbBuchung.SuspendLayout();
			this.tabVorgang.SuspendLayout();
			this.gbVorgang.SuspendLayout();
			this.gbSuche.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.groupBox3);
			this.panel1.Controls.Add(this.gbSuche);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(704, 616);
			this.panel1.TabIndex = 18;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.tabControl1);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox3.Location = new System.Drawing.Point(0, 88);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Padding = new System.Windows.Forms.Padding(6, 0, 6, 6);
			this.groupBox3.Size = new System.Drawing.Size(704, 528);
			this.groupBox3.TabIndex = 0;
			this.groupBox3.TabStop = false;
			// 
			// tabControl1
			// 
			this.tabControl1.ControlGuid = new System.Guid("4a26ff7b-6021-484a-9c22-28c382b7f4e5");
			this.tabControl1.Controls.Add(this.tabBuchung);
			this.tabControl1.Controls.Add(this.tabVorgang);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.ItemSize = new System.Drawing.Size(86, 18);
			this.tabControl1.Location = new System.Drawing.Point(6, 14);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(692, 508);
			this.tabControl1.TabIndex = 0;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tabBuchung
			// 
			this.tabBuchung.Controls.Add(this.gbBuchungsnachweis);
			this.tabBuchung.Controls.Add(this.splStandardbuchung);
			this.tabBuchung.Controls.Add(this.gbBuchung);
			this.tabBuchung.Location = new System.Drawing.Point(4, 22);
			this.tabBuchung.Name = "tabBuchung";
			this.tabBuchung.Size = new System.Drawing.Size(684, 482);
			this.tabBuchung.TabIndex = 0;
			this.tabBuchung.Text = "alle Buchungen";
			// 
			// gbBuchungsnachweis
			// 
			this.gbBuchungsnachweis.Controls.Add(this.lvBuchungsnachweis);
			this.gbBuchungsnachweis.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbBuchungsnachweis.Location = new System.Drawing.Point(0, 280);
			this.gbBuchungsnachweis.Name = "gbBuchungsnachweis";
			this.gbBuchungsnachweis.Size = new System.Drawing.Size(684, 202);
			this.gbBuchungsnachweis.TabIndex = 1;
			this.gbBuchungsnachweis.TabStop = false;
			this.gbBuchungsnachweis.Text = "Buchungsnachweis";
			// 
			// lvBuchungsnachweis
			// 
			this.lvBuchungsnachweis.AllowColumnReorder = true;
			this.lvBuchungsnachweis.BackColor = System.Drawing.SystemColors.Window;
			this.lvBuchungsnachweis.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chKonto,
            this.chGKonto,
            this.chUmsatzSoll,
            this.chUmsatzHaben,
            this.chBText,
            this.chKST1,
            this.chBelegNr1});
			this.lvBuchungsnachweis.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvBuchungsnachweis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvBuchungsnachweis.FullRowSelect = true;
			this.lvBuchungsnachweis.GridLines = true;
			this.lvBuchungsnachweis.HideSelection = false;
			this.lvBuchungsnachweis.Location = new System.Drawing.Point(3, 17);
			this.lvBuchungsnachweis.Name = "lvBuchungsnachweis";
			this.lvBuchungsnachweis.Protected = false;
			this.lvBuchungsnachweis.Size = new System.Drawing.Size(678, 182);
			this.lvBuchungsnachweis.TabIndex = 0;
			this.lvBuchungsnachweis.UseCompatibleStateImageBehavior = false;
			this.lvBuchungsnachweis.View = System.Windows.Forms.View.Details;
			// 
			// chKonto
			// 
			this.chKonto.Text = "Konto";
			this.chKonto.Width = 55;
			// 
			// chGKonto
			// 
			this.chGKonto.Text = "Gegenk.";
			this.chGKonto.Width = 55;
			// 
			// chUmsatzSoll
			// 
			this.chUmsatzSoll.Text = "Umsatz Soll  ";
			this.chUmsatzSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chUmsatzSoll.Width = 95;
			// 
			// chUmsatzHaben
			// 
			this.chUmsatzHaben.Text = "Umsatz Haben";
			this.chUmsatzHaben.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chUmsatzHaben.Width = 95;
			// 
			// chBText
			// 
			this.chBText.Text = "Buchungstext";
			this.chBText.Width = 90;
			// 
			// chKST1
			// 
			this.chKST1.Text = "KST";
			this.chKST1.Width = 45;
			// 
			// chBelegNr1
			// 
			this.chBelegNr1.Text = "Belegnummer";
			// 
			// splStandardbuchung
			// 
			this.splStandardbuchung.Dock = System.Windows.Forms.DockStyle.Top;
			this.splStandardbuchung.Location = new System.Drawing.Point(0, 264);
			this.splStandardbuchung.MinExtra = 50;
			this.splStandardbuchung.MinSize = 50;
			this.splStandardbuchung.Name = "splStandardbuchung";
			this.splStandardbuchung.Size = new System.Drawing.Size(684, 16);
			this.splStandardbuchung.TabIndex = 20;
			this.splStandardbuchung.TabStop = false;
			// 
			// gbBuchung
			// 
			this.gbBuchung.Controls.Add(this.lvBuchungListView);
			this.gbBuchung.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbBuchung.Location = new System.Drawing.Point(0, 0);
			this.gbBuchung.Name = "gbBuchung";
			this.gbBuchung.Size = new System.Drawing.Size(684, 264);
			this.gbBuchung.TabIndex = 0;
			this.gbBuchung.TabStop = false;
			this.gbBuchung.Text = "Buchungen";
			// 
			// lvBuchungListView
			// 
			this.lvBuchungListView.AllowColumnReorder = true;
			this.lvBuchungListView.BackColor = System.Drawing.SystemColors.Window;
			this.lvBuchungListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNr,
            this.chMonJahr,
            this.chDatum,
            this.chBelegNr,
            this.chKtoSoll,
            this.chKtoHaben,
            this.chBetrag,
            this.chSteuer,
            this.chBuchText,
            this.chStSchl,
            this.chSitzung,
            this.chBelegNr2});
			this.lvBuchungListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvBuchungListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvBuchungListView.FullRowSelect = true;
			this.lvBuchungListView.GridLines = true;
			this.lvBuchungListView.HideSelection = false;
			this.lvBuchungListView.Location = new System.Drawing.Point(3, 17);
			this.lvBuchungListView.Name = "lvBuchungListView";
			this.lvBuchungListView.Protected = false;
			this.lvBuchungListView.Size = new System.Drawing.Size(678, 244);
			this.lvBuchungListView.TabIndex = 0;
			this.lvBuchungListView.UseCompatibleStateImageBehavior = false;
			this.lvBuchungListView.View = System.Windows.Forms.View.Details;
			// 
			// chNr
			// 
			this.chNr.Text = "Nr.";
			this.chNr.Width = 30;
			// 
			// chMonJahr
			// 
			this.chMonJahr.Text = "Mon/Jahr";
			this.chMonJahr.Width = 65;
			// 
			// chDatum
			// 
			this.chDatum.Text = "BelegDat.";
			this.chDatum.Width = 70;
			// 
			// chBelegNr
			// 
			this.chBelegNr.Text = "Belegnummer 1";
			this.chBelegNr.Width = 65;
			// 
			// chKtoSoll
			// 
			this.chKtoSoll.Text = "Kto. Soll";
			this.chKtoSoll.Width = 65;
			// 
			// chKtoHaben
			// 
			this.chKtoHaben.Text = "Kto.Haben";
			this.chKtoHaben.Width = 65;
			// 
			// chBetrag
			// 
			this.chBetrag.Text = "Betrag";
			this.chBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chBetrag.Width = 70;
			// 
			// chSteuer
			// 
			this.chSteuer.Text = "Steuer";
			this.chSteuer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chSteuer.Width = 55;
			// 
			// chBuchText
			// 
			this.chBuchText.Text = "Buchungstext";
			this.chBuchText.Width = 100;
			// 
			// chStSchl
			// 
			this.chStSchl.Text = "StSchl";
			this.chStSchl.Width = 50;
			// 
			// chSitzung
			// 
			this.chSitzung.Text = "Sitzung";
			this.chSitzung.Width = 48;
			// 
			// chBelegNr2
			// 
			this.chBelegNr2.Text = "Belegnummer 2";
			// 
			// tabVorgang
			// 
			this.tabVorgang.Controls.Add(this.gbVorgang);
			this.tabVorgang.Location = new System.Drawing.Point(4, 22);
			this.tabVorgang.Name = "tabVorgang";
			this.tabVorgang.Size = new System.Drawing.Size(684, 482);
			this.tabVorgang.TabIndex = 1;
			this.tabVorgang.Text = "Buchungsvorgänge";
			// 
			// gbVorgang
			// 
			this.gbVorgang.Controls.Add(this.lvVorgangListView);
			this.gbVorgang.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbVorgang.Location = new System.Drawing.Point(0, 0);
			this.gbVorgang.Name = "gbVorgang";
			this.gbVorgang.Size = new System.Drawing.Size(684, 482);
			this.gbVorgang.TabIndex = 0;
			this.gbVorgang.TabStop = false;
			this.gbVorgang.Text = "Übersicht";
			// 
			// lvVorgangListView
			// 
			this.lvVorgangListView.AllowColumnReorder = true;
			this.lvVorgangListView.BackColor = System.Drawing.SystemColors.Window;
			this.lvVorgangListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chID,
            this.chPeriode,
            this.chKto,
            this.chGKto,
            this.chSoll,
            this.chHaben,
            this.chText,
            this.chBelegDate,
            this.chBeleg1,
            this.chBeleg2,
            this.chStSch,
            this.chKst,
            this.chKTr,
            this.chDate,
            this.chBearb});
			this.lvVorgangListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvVorgangListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvVorgangListView.FullRowSelect = true;
			this.lvVorgangListView.GridLines = true;
			this.lvVorgangListView.HideSelection = false;
			this.lvVorgangListView.Location = new System.Drawing.Point(3, 17);
			this.lvVorgangListView.Name = "lvVorgangListView";
			this.lvVorgangListView.Protected = false;
			this.lvVorgangListView.Size = new System.Drawing.Size(678, 462);
			this.lvVorgangListView.TabIndex = 0;
			this.lvVorgangListView.UseCompatibleStateImageBehavior = false;
			this.lvVorgangListView.View = System.Windows.Forms.View.Details;
			// 
			// chID
			// 
			this.chID.Text = "Nr.";
			// 
			// chPeriode
			// 
			this.chPeriode.Text = "Mon/Jahr";
			// 
			// chKto
			// 
			this.chKto.Text = "Konto";
			this.chKto.Width = 40;
			// 
			// chGKto
			// 
			this.chGKto.Text = "Gegenk.";
			this.chGKto.Width = 55;
			// 
			// chSoll
			// 
			this.chSoll.Text = "Umsatz Soll";
			this.chSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chSoll.Width = 70;
			// 
			// chHaben
			// 
			this.chHaben.Text = "Umsatz Haben";
			this.chHaben.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chHaben.Width = 83;
			// 
			// chText
			// 
			this.chText.Text = "Buchungstext";
			this.chText.Width = 108;
			// 
			// chBelegDate
			// 
			this.chBelegDate.Text = "BelegDatum";
			// 
			// chBeleg1
			// 
			this.chBeleg1.Text = "Belegnummer 1";
			// 
			// chBeleg2
			// 
			this.chBeleg2.Text = "Belegnummer 2";
			// 
			// chStSch
			// 
			this.chStSch.Text = "StSchl";
			// 
			// chKst
			// 
			this.chKst.Text = "KSt";
			// 
			// chKTr
			// 
			this.chKTr.Text = "KTr";
			// 
			// chDate
			// 
			this.chDate.Text = "Datum";
			// 
			// chBearb
			// 
			this.chBearb.Text = "Erzeugt";
			// 
			// gbSuche
			// 
			this.gbSuche.Controls.Add(buErweitern);
			this.gbSuche.Controls.Add(this.cbBuchungPeriode);
			this.gbSuche.Controls.Add(this.tbSuche);
			this.gbSuche.Controls.Add(this.label1);
			this.gbSuche.Controls.Add(this.cobSuchFelder);
			this.gbSuche.Controls.Add(this.tbSearchResult);
			this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSuche.Location = new System.Drawing.Point(0, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(704, 88);
			this.gbSuche.TabIndex = 0;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = "Suche";
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(280, 56);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(96, 23);
			this.buErweitern.TabIndex = 18;
			this.buErweitern.Text = "Erweitern";
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			//
			// cbBuchungPeriode
			//
			this.cbBuchungPeriode.Location = new System.Drawing.Point(88, 56);
			this.cbBuchungPeriode.Name = "cbBuchungPeriode";
			this.cbBuchungPeriode.Size = new System.Drawing.Size(176, 20);
			this.cbBuchungPeriode.TabIndex = 2;
			this.cbBuchungPeriode.Text = "aktuelle Buchungsperiode";
			this.cbBuchungPeriode.Visible = false;
			this.cbBuchungPeriode.CheckedChanged += new System.EventHandler(this.cbBuchungPeriode_CheckedChanged);
			//
			// tbSuche
			//
			this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuche.Location = new System.Drawing.Point(88, 24);
			this.tbSuche.Name = "tbSuche";
			this.tbSuche.Size = new System.Drawing.Size(184, 21);
			this.tbSuche.SucheBeginnenBeiEnter = false;
			this.tbSuche.TabIndex = 0;
			this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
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
			this.cobSuchFelder.Location = new System.Drawing.Point(280, 24);
			this.cobSuchFelder.Name = "cobSuchFelder";
			this.cobSuchFelder.Size = new System.Drawing.Size(96, 23);
			this.cobSuchFelder.TabIndex = 1;
			this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
			//
			// tbSearchResult
			//
			this.tbSearchResult.Location = new System.Drawing.Point(16, 88);
			this.tbSearchResult.Name = "tbSearchResult";
			this.tbSearchResult.Size = new System.Drawing.Size(272, 16);
			this.tbSearchResult.TabIndex = 3;
			// 
			// BuchungSuchPanel1
			// 
			this.Controls.Add(this.panel1);
			this.Name = "BuchungSuchPanel1";
			this.Size = new System.Drawing.Size(704, 616);
			this.panel1.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tabBuchung.ResumeLayout(false);
			this.gbBuchungsnachweis.ResumeLayout(false);
			this.gbBuchung.ResumeLayout(false);
			this.tabVorgang.ResumeLayout(false);
			this.gbVorgang.ResumeLayout(false);
			this.gbSuche.ResumeLayout(false);
			this.gbSuche.PerformLayout();
			this.ResumeLayout(false);
		}

		/// <summary>
        /// Wird bei der Suche ausgelöst
        /// </summary>
        public override void SucheBeginnen()
        {
            // The booking tab also clears Buchungsnachweis, since its lines belong to a booking
            // from the old result.
            if (tabControl1.SelectedTab == tabBuchung)
            {
                this.Buchungnachweis.Items.Clear();
                this.SucheBeginnenBuchung(tbSuche.Text, cobSuchFelder.Text);
            }
            else
            {
                this.SucheBeginnen(tbSuche.Text, cobSuchFelder.Text);
            }
        }

        /// <summary>
        /// Builds the booking query, counts the hits, shows the count and refills
        /// lvBuchungListView. The left joins keep bookings without a tax key, session or period in
        /// the result.
        /// </summary>
        private void SucheBeginnenBuchung(string search, string searchLocation)
        {
            if (isLoading || dbConn == null)
                return;

            head = @" select BuchungID, dateBelegDatum, KontoSoll,  KontoHaben, aBuchungText, ss.Nummer as stSchl, fpBetrag, eKontoArtSoll, eKontoArtHaben, si.Nummer as sitzung, aBelegNr1, aBelegNr2, (fpSteuerBetrag1+fpSteuerBetrag2+fpSteuerBetrag3) as steuer ,Monat, Jahr, b.Nummer as Nummer";
            query = @" from Buchung b left join steuerschluessel ss on b.SteuerschluesselID1 = ss.SteuerschluesselID
 left join sitzung si on b.SitzungID = si.SitzungID
 left join buchungsperiode bp on si.PeriodeID = bp.PeriodeID ";
            // The where clause ends in "and", so the chosen switch case appends the condition
            // built by SucheToolkit.GetSuchString directly after it.
            query += @" where 1=1 and";

            // Erhält der Suchstring gar keine Inhalt, suche nach allen Feldern und wird bei der
            // nachfolgenden Switch-Anweisung umdefiniert.

            if (search == "")
                search = "*";

            // searchLocation is the combo text and is compared with the constant labels; each case
            // lists the columns the term is applied to.
            switch (searchLocation)
            {
                case AlleFelder:
                    query += SucheToolkit.GetSuchString(new string[7] { "dateBelegDatum", "KontoSoll", "KontoHaben", "fpBetrag", "aBuchungText", "aBelegNr1", "aBelegNr2" }, search);
                    break;

                case Datum:
                    query += SucheToolkit.GetSuchString(new string[1] { "dateBelegDatum" }, search);
                    break;

                case Kontonummer:
                    query += SucheToolkit.GetSuchString(new string[2] { "KontoSoll", "KontoHaben" }, search);
                    break;

                case Betrag:
                    try
                    {
                        // A term that parses as a decimal is converted into the database's decimal
                        // text form. If parsing fails, as for the "*" of an empty search, the
                        // exception is swallowed and the raw term is passed on.
                        search = DB_Connection.DecimalToDBDecimal(decimal.Parse(search));
                    }

                    catch (Exception)
                    {
                    }
                    query += SucheToolkit.GetSuchString(new string[1] { "fpBetrag" }, search);
                    break;

                case BelegNr:
                    query += SucheToolkit.GetSuchString(new string[2] { "aBelegNr1", "aBelegNr2" }, search);
                    break;

                case SitzungNr:
                    query += SucheToolkit.GetSuchString(new string[1] { "si.Nummer" }, search);
                    break;
            }

            // The session filter is added only when a session is set and the user is not searching
            // by session number, so a SitzungNr search can reach other sessions.
            if (SitzungID > 0 && searchLocation != SitzungNr)
                query += " and b.SitzungID =" + SitzungID;

            // Users in role "47" get no extra condition; everyone else sees only bookings whose
            // BearbeiterID equals their own user ID.
            if (user.IsInRole("47"))
                query += " ";
            else
                query += " and b.BearbeiterID =" + user.ID;

            // gettext returns the count as text, which int.Parse converts. Above 1000, the label
            // shows both the total and 1000 as the displayed number.
            int gefunden = int.Parse(dbConn.gettext("select count(b.BuchungID) " + query));
            if (gefunden > 1000)
            {
                tbSearchResult.Text = Fenvito.Globalization.Sprachtools.Translate(
              "Datensätze: {0} Angezeigt: 1000", gefunden);
            }
            else
            {
                tbSearchResult.Text = Fenvito.Globalization.Sprachtools.Translate(
              "Datensätze:{0}", gefunden.ToString());
            }

            // Items are collected first and then added with one AddRange between BeginUpdate and
            // EndUpdate, so the list repaints once instead of once per row.
            ArrayList items = new ArrayList(1000);

            using (IDataReaderEx xReader = dbConn.getResultReaderEx(head + query))
            {
                while (xReader.Read())
                {
                    // Each item gets one empty subitem per column, so SubItems can be addressed by
                    // each header's Index. Index follows the Columns collection and stays fixed
                    // when the user drags columns, since AllowColumnReorder only changes the
                    // display order.
                    ListViewItem item = new ListViewItem(new string[lvBuchungListView.Columns.Count]);
                    item.SubItems[chNr.Index].Text = xReader.GetInt32("Nummer").ToString();
                    item.SubItems[chMonJahr.Index].Text = Fenvito.Globalization.Sprachtools.Translate(
                  "{0} / {1}", xReader.GetString("Monat"), xReader.GetString("Jahr"));
                    item.SubItems[chDatum.Index].Text = xReader.GetDateTime("dateBelegDatum").ToShortDateString();
                    item.SubItems[chBelegNr.Index].Text = xReader.GetString("aBelegNr1");
                    // Account cells join the KontoArt.GetByID value for the stored account kind
                    // with the account number, with nothing between them.
                    item.SubItems[chKtoSoll.Index].Text = Fenvito.Globalization.Sprachtools.Translate("{0}{1}",
                        KontoArt.GetByID(xReader.GetInt32("eKontoArtSoll")), xReader.GetString("KontoSoll"));
                    item.SubItems[chKtoHaben.Index].Text = Fenvito.Globalization.Sprachtools.Translate("{0}{1}",
                        KontoArt.GetByID(xReader.GetInt32("eKontoArtHaben")), xReader.GetString("KontoHaben"));
                    item.SubItems[chBetrag.Index].Text = xReader.GetDecimal("fpBetrag").ToString("n2");
                    item.SubItems[chSteuer.Index].Text = xReader.GetDecimal("steuer").ToString("n2");
                    item.SubItems[chBuchText.Index].Text = xReader.GetString("aBuchungText");
                    item.SubItems[chStSchl.Index].Text = xReader.GetInt32("stSchl").ToString();
                    item.SubItems[chSitzung.Index].Text = xReader.GetString("sitzung");
                    item.SubItems[chBelegNr2.Index].Text = xReader.GetString("aBelegNr2");
                    // Tag holds the BuchungID, which is the kind of ID BuchungsnachweisFüllen
                    // expects.
                    item.Tag = xReader.GetInt32("BuchungID");
                    items.Add(item);
                }
            }

            lvBuchungListView.Items.Clear();
            lvBuchungListView.BeginUpdate();
            lvBuchungListView.Items.AddRange((ListViewItem[])items.ToArray(typeof(ListViewItem)));
            lvBuchungListView.EndUpdate();

            // Scrolls to the last row; the guard skips this for an empty result.
            if (lvBuchungListView.Items.Count > 0)
                lvBuchungListView.EnsureVisible(lvBuchungListView.Items.Count - 1);
        }

        /// <summary>
        /// Running VorgangListViewFüllen without the reset first would reuse whatever head and
        /// query the last search left, possibly the booking query.
        /// </summary>
        private void SucheBeginnen(string search, string searchLocation)
        {
            if (isLoading || dbConn == null)
                return;

            this.AbfrageBuchungsvorgänge();
            this.ErweiterteAbfrage(search, searchLocation);
            this.VorgangListViewFüllen();

            // Marks the list as filtered for ListenwechselKonto.
            isAll = false;
        }

        /// <summary>
        /// Skips ErweiterteAbfrage, so the query ends at "where 1=1" and returns every posting
        /// line, with no search term and no session filter.
        /// </summary>
        private void SucheBeginnenAlle()
        {
            if (isLoading || dbConn == null)
            {
                return;
            }
            AbfrageBuchungsvorgänge();
            VorgangListViewFüllen();

            isAll = true;
        }

        /// <summary>
        /// Resets head and query for posting lines; it must run before ErweiterteAbfrage or
        /// VorgangListViewFüllen.
        /// </summary>
        private void AbfrageBuchungsvorgänge()
        {
            head = @" select BuchungvorgangID, Monat, Jahr, eKontoArtKonto, Konto, eKontoArtGegenKonto, GegenKonto, fpUmsatzSoll, fpUmsatzHaben, 
 bv.aBuchungsText as text, DateBelegDatum, bv.aBelegNr1, bv.aBelegNr2, ss.Nummer as stSchl, kst.Nummer as kst, ktr.Nummer as ktr, dateaktDatum,  
 us.aVName as VName, us.aName as Name, bv.Nummer as Nummer ";

            // Kostenstelle is joined twice, under the aliases kst and ktr, told apart by eTyp; the
            // enum values are cast to int and written into the SQL text. The user join supplies
            // the creator name shown in the Erzeugt column.
            this.query = @" from Buchungsvorgang bv 
 left join buchung b on b.buchungID = bv. buchungID
 left join steuerschluessel ss on bv.SteuerschluesselID = ss.SteuerschluesselID 
 left join user us on b.BearbeiterID = us.UserID 
 left join kostenstelle kst on kst.KostenstelleID = bv.KostenstelleID and kst.eTyp="
+(int)KstKtrTyp.Kostenstelle
+" left join kostenstelle ktr on ktr.KostenstelleID = bv.KostentraegerID and ktr.eTyp="
+(int)KstKtrTyp.Kostenträger
+@" left join sitzung si on b.SitzungID = si.SitzungID 
 left join buchungsperiode bp on si.PeriodeID = bp.PeriodeID ";

            // The trailing "where 1=1" lets ErweiterteAbfrage append " and ..." without checking
            // whether a condition already exists.
            query += @" where 1=1 ";
        }

        /// <summary>
        /// Compared with the booking search, Datum and AlleFelder use b.dateaktDatum instead of the
        /// document date, and Betrag also matches both turnover columns.
        /// </summary>
        private void ErweiterteAbfrage(string search, string searchLocation)
        {
            // An empty term becomes "*", so an empty box still builds a condition for the chosen
            // field.
            if (search == "")
                search = "*";

            query += " and ";

            switch (searchLocation)
            {
                case AlleFelder:
                    query += SucheToolkit.GetSuchString(new string[8] { "b.dateaktDatum", "bv.Konto", "bv.GegenKonto", "bv.fpUmsatzSoll", "bv.fpUmsatzHaben", "bv.aBuchungstext", "b.aBelegNr1","b.aBelegNr2"}, search);
                    break;

                case Datum:
                    query += SucheToolkit.GetSuchString(new string[1] { "b.dateaktDatum" }, search);
                    break;

                case Kontonummer:
                    query += SucheToolkit.GetSuchString(new string[1] { "bv.Konto" }, search);
                    break;

                case Betrag:
                    try
                    {
                        // As in the booking search, a term that does not parse stays as typed.
                        search = DB_Connection.DecimalToDBDecimal(decimal.Parse(search));
                    }

                    catch (Exception)
                    {
                    }
                    query += SucheToolkit.GetSuchString(new string[3] { "b.fpBetrag", "bv.fpUmsatzSoll", "bv.fpUmsatzHaben" }, search);
                    break;

                case BelegNr:
                    query += SucheToolkit.GetSuchString(new string[2] { "b.aBelegNr1", "b.aBelegNr2" }, search);
                    break;

                case SitzungNr:
                    query += SucheToolkit.GetSuchString(new string[1] { "si.Nummer" }, search);
                    break;
            }

            // Unlike the booking search, this condition is also added for SitzungNr searches, so
            // both conditions must hold.
            if (SitzungID > 0 )
                query += " and b.SitzungID =" + SitzungID;
        }

        /// <summary>
        /// Fills Buchungsnachweis with all posting lines of the booking whose ID is Übergabe; the
        /// int is written straight into the where clause, and an unknown ID leaves the list empty
        /// after the clear below.
        /// </summary>
        public void BuchungsnachweisFüllen(int Übergabe)
        {
            // A local query hides the field, so this call leaves the shared head and query as the
            // last search left them.
            string query = @" select eKontoArtKonto, Konto, eKontoArtGegenKonto, 
 GegenKonto, bv.aBuchungsText as Text, fpUmsatzSoll, fpUmsatzHaben, kst.Nummer as Kst, bv.aBelegNr1, BuchungvorgangID from Buchungsvorgang bv
 left join Buchung b on bv.BuchungID=b.BuchungID
 left join kostenstelle kst on kst.KostenstelleID = bv.KostenstelleID and kst.eTyp="
+(int)(KstKtrTyp.Kostenstelle)
+@" left join kostenstelle ktr on ktr.KostenstelleID = bv.KostentraegerID and ktr.eTyp="
+(int)(KstKtrTyp.Kostenträger)
+" where bv.BuchungID="
+Übergabe;

            ArrayList items = new ArrayList(100);

            using (IDataReaderEx dbReader = dbConn.getResultReaderEx(query))
            {
                while (dbReader.Read())
                {
                    ListViewItem item = new ListViewItem(new string[lvBuchungsnachweis.Columns.Count]);

                    item.SubItems[chBText.Index].Text = dbReader.GetString("Text");
                    item.SubItems[chGKonto.Index].Text = Fenvito.Globalization.Sprachtools.Translate("{0}{1}",
                        KontoArt.GetByID(dbReader.GetInt32("eKontoArtGegenKonto")), dbReader.GetString("GegenKonto"));
                    item.SubItems[chKonto.Index].Text = Fenvito.Globalization.Sprachtools.Translate("{0}{1}",
                        KontoArt.GetByID(dbReader.GetInt32("eKontoArtKonto")), dbReader.GetString("Konto"));
                    item.SubItems[chUmsatzHaben.Index].Text = dbReader.GetDecimal("fpUmsatzHaben").ToString("n2");
                    item.SubItems[chUmsatzSoll.Index].Text = dbReader.GetDecimal("fpUmsatzSoll").ToString("n2");
                    item.SubItems[chKST1.Index].Text = dbReader.GetString("Kst");
                    item.SubItems[chBelegNr1.Index].Text = dbReader.GetString("aBelegNr1");
                    // Tag here is the BuchungvorgangID of the line, not the booking ID.
                    item.Tag = dbReader.GetInt32("BuchungvorgangID");
                    items.Add(item);
                }
            }
            lvBuchungsnachweis.Items.Clear();
            lvBuchungsnachweis.BeginUpdate();
            lvBuchungsnachweis.Items.AddRange((ListViewItem[])items.ToArray(typeof(ListViewItem)));
            lvBuchungsnachweis.EndUpdate();
        }

        /// <summary>
        /// lvVorgangListView wird aufgefüllt
        /// </summary>
        private void VorgangListViewFüllen()
        {
            // The count uses the shared query, so it only matches the rows read below when
            // AbfrageBuchungsvorgänge, and for a filtered search ErweiterteAbfrage, ran just
            // before.
            int gefunden = int.Parse(dbConn.gettext("select count(bv.BuchungvorgangID) " + this.query));
            if (gefunden > 1000)
            {
                tbSearchResult.Text = Fenvito.Globalization.Sprachtools.Translate(
              "Datensätze: {0} Angezeigt: 1000", gefunden);
            }
            else
            {
                tbSearchResult.Text = Fenvito.Globalization.Sprachtools.Translate(
              "Datensätze: {0}", gefunden.ToString());
            }

            // The selected row's BuchungvorgangID is remembered so the same posting line is
            // selected again after the reload; with no selection it stays 0.
            int selVorgang = 0;
            if (lvVorgangListView.SelectedItems.Count > 0)
            {
                selVorgang = (int)lvVorgangListView.SelectedItems[0].Tag;
            }

            ArrayList items = new ArrayList(1000);

            using (IDataReaderEx dbReader = dbConn.getResultReaderEx(head + query))
            {
                while (dbReader.Read())
                {
                    ListViewItem item = new ListViewItem(new string[lvVorgangListView.Columns.Count]);

                    item.SubItems[chID.Index].Text = dbReader.GetInt32("Nummer").ToString();
                    item.SubItems[chPeriode.Index].Text = Fenvito.Globalization.Sprachtools.Translate(
                  "{0} / {1}", dbReader.GetString("Monat"), dbReader.GetString("Jahr"));
                    item.SubItems[chKto.Index].Text = Fenvito.Globalization.Sprachtools.Translate("{0}{1}",
                        KontoArt.GetByID(dbReader.GetInt32("eKontoArtKonto")), dbReader.GetString("Konto"));
                    item.SubItems[chGKto.Index].Text = Fenvito.Globalization.Sprachtools.Translate("{0}{1}",
                        KontoArt.GetByID(dbReader.GetInt32("eKontoArtGegenKonto")), dbReader.GetString("GegenKonto"));
                    item.SubItems[chSoll.Index].Text = dbReader.GetDecimal("fpUmsatzSoll").ToString("n2");
                    item.SubItems[chHaben.Index].Text = dbReader.GetDecimal("fpUmsatzHaben").ToString("n2");
                    item.SubItems[chText.Index].Text = dbReader.GetString("text");
                    item.SubItems[chBelegDate.Index].Text = dbReader.GetDateTime("dateBelegDatum").ToShortDateString();
                    item.SubItems[chBeleg1.Index].Text = dbReader.GetString("aBelegNr1");
                    item.SubItems[chBeleg2.Index].Text = dbReader.GetString("aBelegNr2");
                    item.SubItems[chStSch.Index].Text = dbReader.GetString("stSchl");
                    item.SubItems[chKst.Index].Text = dbReader.GetString("kst");
                    item.SubItems[chKTr.Index].Text = dbReader.GetString("ktr");
                    item.SubItems[chDate.Index].Text = dbReader.GetDateTime("dateaktDatum").ToShortDateString();
                    item.SubItems[chBearb.Index].Text = Fenvito.Globalization.Sprachtools.Translate("{0}  {1}",
                        dbReader.GetString("VName"), dbReader.GetString("Name"));
                    item.Tag = dbReader.GetInt32("BuchungvorgangID");
                    items.Add(item);

                    // Selection is set on the new item before it is added, so it is not lost when
                    // the old items are cleared below.
                    if (selVorgang == (int)item.Tag)
                    {
                        item.Focused = true;
                        item.Selected = true;
                    }
                }

                lvVorgangListView.Items.Clear();
                lvVorgangListView.BeginUpdate();
                lvVorgangListView.Items.AddRange((ListViewItem[])items.ToArray(typeof(ListViewItem)));
                lvVorgangListView.EndUpdate();

                // Scrolls to the last row when the result is not empty.
                if (lvVorgangListView.Items.Count > 0)
                    lvVorgangListView.EnsureVisible(lvVorgangListView.Items.Count - 1);
            }
        }

        /// <summary>
        /// Changing the field reruns the current search on the active tab, but only when the box
        /// holds text; the wait text is shown first and then replaced by the result count.
        /// </summary>
        private void cobSuchFelder_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tbSuche.Text != "")
            {
                tbSearchResult.Text = Fenvito.Globalization.Sprachtools.Translate("Bitte warten, Suche läuft...");
                this.SucheBeginnen();
            }
        }

        /// <summary>
        /// Text changes do not search here; they go to the base panel's OnBenutzereingabe, and
        /// tbSuche has SucheBeginnenBeiEnter turned off.
        /// </summary>
        private void tbSuche_TextChanged(object sender, EventArgs e)
        {
            OnBenutzereingabe(sender, e);
        }

        /// <summary>
        /// Switching tabs is reported the same way and does not start a search in this class.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnBenutzereingabe(sender, e);
        }

        private void cbBuchungPeriode_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs Erweitern only while the button has focus, as after a mouse click or a key press; a
        /// Click raised without focus does nothing.
        /// </summary>
        private void buErweitern_Click(object sender, EventArgs e)
        {
            if (buErweitern.Focused)
            {
                Erweitern();
            }

        }

        /// <summary>
        /// Passes the button to the base panel's OnErweitern as the source of the request; this
        /// override can also be called without the button.
        /// </summary>
        public override void Erweitern()
        {
            //Suche erweitern
            OnErweitern(buErweitern);
        }
    }
}
