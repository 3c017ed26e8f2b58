/*
 * A Windows Forms search panel for countries: the user types terms and picks a field, matching
 * countries fill the upper list, and the lower list shows the states of a country handed in by the
 * caller. Typing arms a 500 ms timer, and its tick runs the search with the current text and
 * field; changing the field in the combo box searches at once. The search builds one SQL
 * FROM/WHERE part from space-separated words. It first counts the matches to set the status line,
 * then loads at most DisplayMax rows into the country list. Callers fill the state list through
 * BundesländerAuflisten and refresh single rows through the two Update methods.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fenvito.Globalization;

using Benutzerverwaltung;
using WindowsControlLibrary;


namespace Stammdaten.Länder
{
    public class LänderSuchPanel : SuchPanel
    {
        #region Ausprägungen der Listbox-Suchkategorien
        /// <summary>
        /// These texts serve both as the combo box entries and as the case labels in SucheBeginnen,
        /// so changing one text changes which branch a selection reaches.
        /// </summary>
        private const string AlleFelder = "Alle Felder";
        private const string Art = "Art";
        private const string Land = "Land";
        private const string Reg = "Region";
        private const string KrzZ = "Kurzz.";
        private const string Vorwahl = "Vorwahl";
        private const string Code = "Code";
        #endregion

        #region private Felder
        private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
        private WindowsControlLibrary.FenvitoSplitter splLänderUndBundesländer;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer suchVerzögerungsTimer;
        private System.Windows.Forms.GroupBox groupBox1;
        private WindowsControlLibrary.FenvitoTextBox tbSuchText;
        private WindowsControlLibrary.FenvitoLabel label1;
        private WindowsControlLibrary.FenvitoComboBox cobSuchFelder;
        private System.Windows.Forms.Panel panel1;
        private WindowsControlLibrary.FenvitoListView lvPrimary;
        private System.Windows.Forms.ColumnHeader chCode;
        public WindowsControlLibrary.FocusableGroupBox grbLänder;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader chKZ;
        private System.Windows.Forms.ColumnHeader chArt;
        public WindowsControlLibrary.FocusableGroupBox grbBundesländer;
        private WindowsControlLibrary.FenvitoListView lvBundesländer;
        private System.Windows.Forms.ColumnHeader chRegion;
        private System.Windows.Forms.ColumnHeader chVorwahl;
        private System.Windows.Forms.ColumnHeader chBundesland;

        /// <summary>
        /// Upper bound of countries loaded per search; it is used both as the SQL LIMIT and in the
        /// status message.
        /// </summary>
        int displayMax = 5000;
        #endregion

        #region Ctor
        /// <summary>
        /// Adds the categories in the order shown and preselects "Alle Felder". The six column
        /// types match the designer columns Code, Name, Kurzz., Art, Region and Vorwahl, so Code,
        /// Art and Region are typed as integers.
        /// </summary>
        public LänderSuchPanel()
        {
            // Diese Aufrufe sind für den Windows Form-Designer erforderlich.
            InitializeComponent();

            // Kategorien für die Auswahl liste 
            cobSuchFelder.Items.Add(AlleFelder);
            cobSuchFelder.Items.Add(Art);
            cobSuchFelder.Items.Add(Land);
            cobSuchFelder.Items.Add(Reg);
            cobSuchFelder.Items.Add(KrzZ);
            cobSuchFelder.Items.Add(Vorwahl);
            cobSuchFelder.Items.Add(Code);
            cobSuchFelder.Text = AlleFelder;  // Alle Felder auswählen

            // LänderListView
            lvPrimary.SetColumnTypes(new[] {
                FenvitoColumnTypes.Integer,
                FenvitoColumnTypes.String,
                FenvitoColumnTypes.String,
                FenvitoColumnTypes.Integer,
                FenvitoColumnTypes.Integer,
                FenvitoColumnTypes.String
            });

        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Lässt den Focus in das Suchfenster springen.
        /// </summary>
        public override void SuchfeldFokussieren()
        {
            tbSuchText.Focus();
        }
        #endregion

        #region Getter
        public int DisplayMax
        {
            get { return displayMax; }
            set { displayMax = value; }
        }

        public FenvitoListView LänderListView
        {
            get
            {
                return lvPrimary;
            }
        }

        public FenvitoListView BundesländerListView
        {
            get
            {
                return lvBundesländer;
            }
        }


        #endregion

        #region Designerbaugruppe
        /// <summary>
        /// The components container owns the search delay timer, so the timer is disposed only on
        /// explicit disposal.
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

        #region Vom Komponenten-Designer generierter Code
        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
            this.grbLänder = new WindowsControlLibrary.FocusableGroupBox();
            this.lvPrimary = new WindowsControlLibrary.FenvitoListView();
            this.chCode = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chKZ = new System.Windows.Forms.ColumnHeader();
            this.chArt = new System.Windows.Forms.ColumnHeader();
            this.chRegion = new System.Windows.Forms.ColumnHeader();
            this.chVorwahl = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbSuchText = new WindowsControlLibrary.FenvitoTextBox();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.cobSuchFelder = new WindowsControlLibrary.FenvitoComboBox();
            this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.splLänderUndBundesländer = new WindowsControlLibrary.FenvitoSplitter();
            this.grbBundesländer = new WindowsControlLibrary.FocusableGroupBox();
            this.lvBundesländer = new WindowsControlLibrary.FenvitoListView();
            this.chBundesland = new System.Windows.Forms.ColumnHeader();
            this.grbLänder.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.grbBundesländer.SuspendLayout();
            this.SuspendLayout();
            // 
            // suchVerzögerungsTimer
            // 
            this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
            // 
            // grbLänder
            // 
            this.grbLänder.Controls.Add(this.lvPrimary);
            this.grbLänder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grbLänder.ForeColor = System.Drawing.Color.Black;
            this.grbLänder.Location = new System.Drawing.Point(0, 80);
            this.grbLänder.Name = "grbLänder";
            this.grbLänder.Size = new System.Drawing.Size(400, 152);
            this.grbLänder.TabIndex = 1;
            this.grbLänder.TabStop = false;
            this.grbLänder.Text = "Länder";
            // 
            // lvPrimary
            // 
            this.lvPrimary.AllowColumnReorder = true;
            this.lvPrimary.BackColor = System.Drawing.SystemColors.Window;
            this.lvPrimary.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                        this.chCode,
                                                                                        this.chName,
                                                                                        this.chKZ,
                                                                                        this.chArt,
                                                                                        this.chRegion,
                                                                                        this.chVorwahl});
            this.lvPrimary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPrimary.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPrimary.FullRowSelect = true;
            this.lvPrimary.GridLines = true;
            this.lvPrimary.HideSelection = false;
            this.lvPrimary.Location = new System.Drawing.Point(3, 17);
            this.lvPrimary.Name = "lvPrimary";
            this.lvPrimary.Protected = false;
            this.lvPrimary.Scrolled = false;
            this.lvPrimary.Size = new System.Drawing.Size(394, 132);
            this.lvPrimary.TabIndex = 17;
            this.lvPrimary.View = System.Windows.Forms.View.Details;
            // 
            // chCode
            // 
            this.chCode.Text = "Code";
            this.chCode.Width = 44;
            // 
            // chName
            // 
            this.chName.Text = "Name";
            this.chName.Width = 146;
            // 
            // chKZ
            // 
            this.chKZ.Text = "Kurzz.";
            this.chKZ.Width = 46;
            // 
            // chArt
            // 
            this.chArt.Text = "Art";
            this.chArt.Width = 40;
            // 
            // chRegion
            // 
            this.chRegion.Text = "Region";
            this.chRegion.Width = 54;
            // 
            // chVorwahl
            // 
            this.chVorwahl.Text = "Vorwahl";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbSuchText);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cobSuchFelder);
            this.groupBox1.Controls.Add(this.tbSearchResult);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(400, 80);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Suche";
            // 
            // tbSuchText
            // 
            this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchText.Location = new System.Drawing.Point(96, 24);
            this.tbSuchText.Name = "tbSuchText";
            this.tbSuchText.Size = new System.Drawing.Size(176, 21);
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
            this.cobSuchFelder.BackColor = System.Drawing.SystemColors.Window;
            this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchFelder.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobSuchFelder.ItemHeight = 15;
            this.cobSuchFelder.Location = new System.Drawing.Point(280, 24);
            this.cobSuchFelder.Name = "cobSuchFelder";
            this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
            this.cobSuchFelder.TabIndex = 1;
            this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
            // 
            // tbSearchResult
            // 
            this.tbSearchResult.Location = new System.Drawing.Point(8, 55);
            this.tbSearchResult.Name = "tbSearchResult";
            this.tbSearchResult.Size = new System.Drawing.Size(376, 23);
            this.tbSearchResult.TabIndex = 18;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.grbLänder);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(400, 232);
            this.panel1.TabIndex = 18;
            // 
            // splLänderUndBundesländer
            // 
            this.splLänderUndBundesländer.Dock = System.Windows.Forms.DockStyle.Top;
            this.splLänderUndBundesländer.Location = new System.Drawing.Point(0, 232);
            this.splLänderUndBundesländer.MinExtra = 50;
            this.splLänderUndBundesländer.MinSize = 50;
            this.splLänderUndBundesländer.Name = "splLänderUndBundesländer";
            this.splLänderUndBundesländer.Size = new System.Drawing.Size(400, 16);
            this.splLänderUndBundesländer.TabIndex = 27;
            this.splLänderUndBundesländer.TabStop = false;
            // 
            // grbBundesländer
            // 
            this.grbBundesländer.Controls.Add(this.lvBundesländer);
            this.grbBundesländer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grbBundesländer.ForeColor = System.Drawing.Color.Black;
            this.grbBundesländer.Location = new System.Drawing.Point(0, 248);
            this.grbBundesländer.Name = "grbBundesländer";
            this.grbBundesländer.Size = new System.Drawing.Size(400, 112);
            this.grbBundesländer.TabIndex = 26;
            this.grbBundesländer.TabStop = false;
            this.grbBundesländer.Text = "Bundesländer";
            // 
            // lvBundesländer
            // 
            this.lvBundesländer.AllowColumnReorder = true;
            this.lvBundesländer.BackColor = System.Drawing.SystemColors.Window;
            this.lvBundesländer.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                             this.chBundesland});
            this.lvBundesländer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvBundesländer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvBundesländer.FullRowSelect = true;
            this.lvBundesländer.GridLines = true;
            this.lvBundesländer.HideSelection = false;
            this.lvBundesländer.Location = new System.Drawing.Point(3, 17);
            this.lvBundesländer.Name = "lvBundesländer";
            this.lvBundesländer.Protected = false;
            this.lvBundesländer.Scrolled = false;
            this.lvBundesländer.Size = new System.Drawing.Size(394, 92);
            this.lvBundesländer.TabIndex = 1;
            this.lvBundesländer.View = System.Windows.Forms.View.Details;
            // 
            // chBundesland
            // 
            this.chBundesland.Text = "Bezeichnung";
            this.chBundesland.Width = 300;
            // 
            // LänderSuchPanel
            // 
            this.Controls.Add(this.grbBundesländer);
            this.Controls.Add(this.splLänderUndBundesländer);
            this.Controls.Add(this.panel1);
            this.Extended = true;
            this.Name = "LänderSuchPanel";
            this.Size = new System.Drawing.Size(400, 360);
            this.grbLänder.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.grbBundesländer.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        /// <summary>
        /// Startet die Suche in der Datenquelle
        /// </summary>
        public override void SucheBeginnen()
        {
            // Runs with whatever text and field are shown at that moment; the timer tick reaches
            // the search through this method.
            SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
        }

        /// <summary>
        /// Startet die Suche in der Datenquelle anhand der übergebenen Kriterien
        /// </summary>
        /// <param name="search"></param>
        /// <param name="searchLocation"></param>
        private void SucheBeginnen(string search, string searchLocation)
        {
            // Without a connection the method leaves both lists and the status line as they are.
            if (dbConn == null) return;

            // Suchtext "escapen"
            // % und _ können über einen Backslash maskiert werden, ' wird verdoppelt
            // Escapen des Backslashes erfolgt im folgenden Replace zuerst!
            search = search.Replace(@"\", @"\\");
            search = search.Replace("_", @"\_");
            search = search.Replace("%", @"\%");
            search = search.Replace("'", "''");
            search = search.Replace("\"", @"\""");

            // These run after the escaping, so the % and _ they produce stay unescaped and act as
            // LIKE wildcards: "a_b*" becomes "a\_b%".
            search = search.Replace('*', '%');
            search = search.Replace('?', '_');

            // liste leeren
            lvPrimary.Items.Clear();
            // The state list is cleared too, so it never shows the states of a country that the
            // new result may no longer contain.
            lvBundesländer.Items.Clear();

            // Datensätze anfordern, aktualisierung anzeigen
            System.Collections.IList zeilen = null;
            // Only the FROM/WHERE part is kept here, so the count query and the row query share
            // the same filter; LandID>0 limits both to positive ids.
            string query =
            " FROM Land l " +
            " LEFT JOIN LandArt a ON l.LandArtID=a.LandArtID " +
            " LEFT JOIN LandRegion r ON l.LandRegionID=r.LandRegionID " +
            " WHERE l.LandID>0 ";

            // Sondersuchzeichen ersetzen
            search = search.Replace('*', '%');
            search = search.Replace('?', '_');

            // Splitting on a single space turns each word into its own AND group, so every word
            // must match, each as a prefix through the trailing %. An empty search text gives one
            // empty word and thus the pattern '%'.
            string[] words = search.Split(' ');
            foreach (string word in words)
            {
                // Eine Suche über mehrere Felder ist nur bei
                // Suche in allen Feldern erlaubt!
                query += "AND(";
                switch (searchLocation)
                {
                    // Alle Felder
                    case AlleFelder:
                        // Inside one word's group any of the six columns may match, e.g. "49" hits
                        // a country whose code or dialling prefix starts with 49.
                        query +=
                      "l.LandID LIKE '" + word + "%'"
                      + " OR l.aLandname LIKE '" + word + "%'"
                      + " OR l.aKrzZeichen LIKE '" + word + "%'"
                      + " OR a.LandArtID LIKE '" + word + "%'"
                      + " OR r.LandRegionID LIKE '" + word + "%'"
                      + " OR l.aVorwahl LIKE '" + word + "%'";
                        break;
                    // Kategorie = Code
                    case Code:
                        query += "l.LandID LIKE '" + word + "%'";
                        break;
                    // Kategorie = Name
                    case Land:
                        query += "l.aLandname LIKE '" + word + "%'";
                        break;
                    // Kategorie = Kürzel
                    case KrzZ:
                        query += "l.aKrzZeichen LIKE '" + word + "%'";
                        break;
                    // Kategorie = Art
                    case Art:
                        query += "a.LandArtID LIKE '" + word + "%'";
                        break;
                    // Kategorie = Region
                    case Reg:
                        query += "r.LandRegionID LIKE '" + word + "%'";
                        break;
                    case Vorwahl:
                        query += "l.aVorwahl LIKE '" + word + "%'";
                        break;
                }
                query += ")";
            }

            // Counts distinct country ids to fit the GROUP BY LandID of the row query, so the
            // status shows the total before the LIMIT cuts it.
            int rowcount = int.Parse(dbConn.gettext("SELECT COUNT(DISTINCT l.LandID) " + query));
            DisplayResultStatus(rowcount);

            // GROUP BY yields one row per country; the selected columns come back in the same
            // order as the list columns.
            zeilen = dbConn.getmore("SELECT LandID,aLandname,aKrzZeichen,l.LandArtId,l.LandRegionID,aVorwahl " +
                query + " GROUP BY LandID LIMIT " + DisplayMax);
            foreach (System.Collections.IList row in zeilen)
            {
                System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(row[0].ToString());
                lvi.SubItems.Add(row[1].ToString());
                lvi.SubItems.Add(row[2].ToString());
                lvi.SubItems.Add(row[3].ToString());    // ArtID
                lvi.SubItems.Add(row[4].ToString());    // RegionID
                lvi.SubItems.Add(row[5].ToString());

                // The tag holds the id as an int; the row whose id equals the current Mandant's
                // default country is drawn in blue.
                lvi.Tag = int.Parse(row[0].ToString());  // id-number

                // is the entry standard?
                if (int.Parse(row[0].ToString()) == User.Current.Mandant.DefaultLandID)
                    lvi.ForeColor = Color.Blue;
                LänderListView.Items.Add(lvi);
            }
        }

        /// <summary>
        /// With DisplayMax 5000 a count of 6000 reports that only the first 5000 are shown, 0
        /// reports no hits, and any other count is shown as is.
        /// </summary>
        private void DisplayResultStatus(int count)
        {
            if (count > DisplayMax)
                this.tbSearchResult.Text = Sprachtools.Translate("Zu viele Datensätze gefunden({0}). Es werden nur die ersten {1} angezeigt.", count, DisplayMax);
            else if (count == 0)
                this.tbSearchResult.Text = Sprachtools.Translate("Keine Datensätze gefunden.");
            else
                this.tbSearchResult.Text = Sprachtools.Translate("Datensätze: {0}", count);
        }

        private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
        }

        private void tbSuchText_TextChanged(object sender, System.EventArgs e)
        {
            // Clears the old status at once, because it no longer fits the changed text.
            tbSearchResult.Text = "";
            // The timer is started only when it is idle, so a burst of keystrokes leads to one
            // search 500 ms after the first keystroke of the burst, not after the last.
            if (!this.suchVerzögerungsTimer.Enabled)
            {
                this.suchVerzögerungsTimer.Interval = 500;
                this.suchVerzögerungsTimer.Start();
            }
        }

        public void BundesländerAuflisten(Land land)
        {
            // Rebuilds the state list from land.Bundesländer and writes each name into the
            // Bezeichnung column of the item that CreateNewItem returns.
            lvBundesländer.Empty();

            foreach (Bundesland b in land.Bundesländer)
            {
                ListViewItem item = lvBundesländer.CreateNewItem(b);
                item.SubItems[chBundesland.Index].Text = b.Name;
            }
        }

        private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
        {
            // Stopping first makes each arming fire once; the next text change can start the timer
            // again.
            this.suchVerzögerungsTimer.Stop();
            SucheBeginnen();
        }


        public override FenvitoListView ActiveListView
        {
            get
            {
                // Unless the country group is activated, the state list counts as active.
                if (grbLänder.Activated) return LänderListView;
                else return BundesländerListView;
            }
        }


        /// <summary>
        /// Die Anzeige für das Land in der Liste aktualisieren.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="land"></param>
        public void UpdateListViewItem(ListViewItem item, Land land)
        {
            // Cells are addressed by the header's Index in the Columns collection, which stays the
            // same even when the user reorders the columns on screen.
            item.SubItems[chCode.Index].Text = land.ID.ToString();
            item.SubItems[chName.Index].Text = land.Ländername;
            item.SubItems[chKZ.Index].Text = land.KurzZeichen;
            item.SubItems[chArt.Index].Text = land.ArtID.ToString();
            item.SubItems[chRegion.Index].Text = land.RegionID.ToString();
            item.SubItems[chVorwahl.Index].Text = land.Vorwahl;
        }

        /// <summary>
        /// Zeigt das übergebene Bundesland in der Liste korrekt an.
        /// </summary>
        /// <param name="bundesland"></param>
        public void UpdateBundesländerItem(Bundesland bundesland)
        {
            // Looks the row up by the Bundesland object used as its tag and rewrites only its name
            // cell.
            ListViewItem item = BundesländerListView.FindByTag(bundesland);
            item.SubItems[chBundesland.Index].Text = bundesland.Name;
        }
        
    }
}
