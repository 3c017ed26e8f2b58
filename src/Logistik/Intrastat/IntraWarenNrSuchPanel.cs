/*
 * Implements a search panel for Intrastat commodity numbers, where a text box and a field selector
 * drive a database-backed virtual list. The constructor, typing, changing the field,
 * VorauswahlSetzen and Laden all lead into SucheBeginnen(search, searchLocation). That method
 * builds a WHERE clause through SucheToolkit and passes the query to lvWarenNr.Init with dbConn.
 * The user and dbConn fields come from the base class and are refreshed from User.Current whenever
 * the User getter is read. UpdateListViewItem lets callers rewrite one visible row in place.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Collections;
using WindowsControlLibrary;
using Benutzerverwaltung;
using Stammdaten;

namespace Logistik.Intrastat
{
    /// <summary>
    /// Suche nach Intrastat-Warennummern
    /// </summary>
    public class IntraWarenNrSuchPanel : SuchPanel
    {
        /// <summary>
        /// These strings are both the combo box entries and the case labels in SucheBeginnen, which
        /// switches on cobSuchFeld.Text. An entry whose text matches no label falls to the default
        /// branch and gets no filter.
        /// </summary>
        private const string AlleFelder = "Alle Felder";
        private const string WarenNummer = "Warennummer";
        private const string Beschreibung = "Beschreibung";
        private GroupBox gbMeldung;
        private FenvitoLabel label1;
        private System.Windows.Forms.TextBox tbSuchbegriff;
        private System.Windows.Forms.GroupBox gbSuche;
        private WindowsControlLibrary.FenvitoComboBox cobSuchFeld;
        private WindowsControlLibrary.FenvitoVirtualListView lvWarenNr;
        private System.Windows.Forms.ColumnHeader chWarenNr;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chEinheit;
        private System.Windows.Forms.ColumnHeader chGewicht;
        private Button buErweitern;
        private FenvitoLabel laSearchResults;
        private System.ComponentModel.Container components;
        /// <summary>
        /// Preallocated for 100 entries.
        /// </summary>
        private System.Collections.IList search = new ArrayList(100);

        public string query;

        public IntraWarenNrSuchPanel()
        {
            InitializeComponent();
            this.cobSuchFeld.Items.Add(AlleFelder);
            this.cobSuchFeld.Items.Add(WarenNummer);
            this.cobSuchFeld.Items.Add(Beschreibung);
            // InitializeComponent has already wired SelectedIndexChanged, so setting the index
            // here starts a search before Laden runs its own.
            this.cobSuchFeld.SelectedIndex = 0;
            // One column type for each of the four column headers, in the order they are added.
            this.lvWarenNr.SetColumnTypes(
                FenvitoColumnTypes.String,FenvitoColumnTypes.String,FenvitoColumnTypes.String,FenvitoColumnTypes.String);
            // Runs the initial search while the text box is still empty, so the list starts with
            // every entry.
            Laden();
        }
        public override User User
        {
            // The getter also refreshes user and dbConn from User.Current, so any read brings the
            // cached connection up to date.
            get
            {
                this.user = User.Current;
                if (this.user != null)
                    this.dbConn = this.user.Datenbankverbindung;
                // Returns User.Current read a second time rather than the field just set, which
                // gives the same value unless User.Current changes between the two reads.
                return User.Current;
            }
            set
            {
                this.user = value;

                // A null user keeps the previous dbConn.
                if (value != null)
                {
                    this.dbConn = this.user.Datenbankverbindung;
                }
            }
        }

        /// <summary>
        /// Fills the text box and then searches explicitly; the TextChanged handler searches only
        /// when a user is set.
        /// </summary>
        public void VorauswahlSetzen(string nummer)
        {
            this.tbSuchbegriff.Text = nummer;
            // If user is already set, the TextChanged handler has just searched for the same term,
            // so this runs a second identical search.
            this.SucheBeginnen(nummer, this.cobSuchFeld.Text);
        }

        public void Laden()
        {
            this.SucheBeginnen();
        }

        public override void SuchfeldFokussieren()
        {
            this.tbSuchbegriff.Focus();
        }

        public FenvitoVirtualListView WarenNrListView
        {
            get
            {
                return this.lvWarenNr;
            }
        }

        public override void Listenwechsel()
        {
            // The count check keeps Items[0] from being read on an empty list.
            if (WarenNrListView.Items.Count > 0)
            {
                WarenNrListView.Focus();
                // Selects the first row so keyboard navigation can continue in the list.
                WarenNrListView.Items[0].Selected = true;
            }
        }

        public override FenvitoListView ActiveListView
        {
            get
            {
                return this.lvWarenNr;
            }
        }

        /// <summary>
        /// Searches on every keystroke, but only once a user has been assigned.
        /// </summary>
        private void tbSuchbegriff_TextChanged(object sender, System.EventArgs e)
        {
            // Checks the user field, not the User property, so this handler does not refresh from
            // User.Current. The field is filled by the setter or by any earlier read of User.
            if (this.user != null)
                this.SucheBeginnen(this.tbSuchbegriff.Text, this.cobSuchFeld.Text);

        }
        private void buErweitern_Click(object sender, System.EventArgs e)
        {
            this.Erweitern();
        }

        private void cobIntraSuchFeld_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.SucheBeginnen();
        }
        
        public override void SucheBeginnen()
        {
            this.SucheBeginnen(this.tbSuchbegriff.Text, this.cobSuchFeld.Text);
        }

        /// <summary>
        /// Rebuilds the list query from the chosen search field; searching is skipped while the
        /// panel is loading.
        /// </summary>
        public void SucheBeginnen(string search, string searchLocation)
        {
            if( this.isLoading )
                return;

            // Reading User here reloads user and dbConn from User.Current, so the Init call below
            // gets the current connection.
            if (this.User != null)
            {
                // Clears the old rows before Init loads the new query's results.
                this.lvWarenNr.Items.Clear();
                // The weight flag is translated to "Ja"/"Nein" in SQL, matching the text
                // UpdateListViewItem writes.
                string initQuery = " select  iwn.aWarenNummer,  iwn.aBeschreibung,  iwn.aBesMasseinheit,  if(iwn.bEigenmasse = 0, \"Nein\", \"Ja\") as GewichtAngeben,  iwn.WarenNummernID from intrastatWarenNummern iwn where ";
                
                // An empty term becomes "*" so that SucheToolkit matches everything rather than
                // nothing.
                if (search == "")
                    search = "*";
                
                switch (searchLocation)
                {
                    case AlleFelder:
                        {
                            // For example, "Alle Felder" with the term "abc" passes all three text
                            // columns with "abc", and SucheToolkit's result is appended right
                            // after "where ".
                            initQuery += SucheToolkit.GetSuchString(new string[] { "iwn.aWarenNummer", "iwn.aBeschreibung", "iwn.aBesMasseinheit" }, search);
                        }
                        break;
                    case WarenNummer:
                        {
                            initQuery += SucheToolkit.GetSuchString(new string[] { "iwn.aWarenNummer" }, search);
                        }
                        break;
                    case Beschreibung:
                        {
                            initQuery += SucheToolkit.GetSuchString(new string[] { "iwn.aBeschreibung" }, search);
                        }
                        break;
                    // An unknown field name adds no filter, and the query returns every row.
                    default:
                        // The always-true condition completes the trailing "where " so the SQL
                        // stays valid.
                        initQuery += "1=1";
                        break;
                }
                // WarenNummernID is the key column, and 500 is passed to the list view as a limit.
                this.lvWarenNr.Init(dbConn, initQuery, "WarenNummernID", 500);
            }
            // Runs even when no user is set, showing the current item count.
            DisplayResultStatus(laSearchResults, this.lvWarenNr.ItemCount);
        }

        /// <summary>
        /// Writes directly into the subitems using the column indexes; the order in warenNr must
        /// match the columns chosen at design time.
        /// </summary>
        public void UpdateListViewItem(ListViewItem lvi, IntraWarenNr warenNr)
        {
            // A null item makes the method do nothing; when lvi is set, warenNr is read without a
            // check and must not be null.
            if (lvi != null)
            {
                // ColumnHeader.Index is the header's position in Columns. It fixes which subitem
                // receives each value, independent of the order in warenNr.
                lvi.SubItems[chWarenNr.Index].Text = warenNr.IntraWarenNummer;
                lvi.SubItems[chBezeichnung.Index].Text = warenNr.IntraWarenNrBeschreibung;
                // Uses the same "Ja"/"Nein" texts as the SQL in SucheBeginnen, so edited rows and
                // loaded rows look the same.
                if (warenNr.GewichtAngeben)
                {
                    lvi.SubItems[chGewicht.Index].Text = "Ja";
                }
                else
                {
                    lvi.SubItems[chGewicht.Index].Text = "Nein";
                }
                lvi.SubItems[chEinheit.Index].Text = warenNr.BesondereMaßeinheit;
              
                // Update repaints the list at once so the changed subitem texts become visible
                // without waiting for the next paint.
                this.lvWarenNr.BeginUpdate();
                this.lvWarenNr.Update();
                this.lvWarenNr.EndUpdate();
            }
        }

        public override void Erweitern()
        {
            // The button click and direct callers both reach the base OnErweitern, with the button
            // passed as its argument.
            this.OnErweitern(this.buErweitern);
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Runs whether disposing is true or false, so the base class can always release its
            // own resources.
            base.Dispose(disposing);
        }


        
        /// <summary>
        /// Builds the designer layout: the search group docks at the top with height 91 and the
        /// list group fills the rest. The TextChanged, SelectedIndexChanged and Click handlers
        /// wired here are what make typing, changing the field and pressing the button trigger
        /// searches.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.buErweitern = new System.Windows.Forms.Button();
            this.cobSuchFeld = new WindowsControlLibrary.FenvitoComboBox();
            this.tbSuchbegriff = new System.Windows.Forms.TextBox();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.gbMeldung = new System.Windows.Forms.GroupBox();
            this.lvWarenNr = new WindowsControlLibrary.FenvitoVirtualListView();
            this.chWarenNr = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chBezeichnung = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chEinheit = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chGewicht = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.laSearchResults = new WindowsControlLibrary.FenvitoLabel();
            this.gbSuche.SuspendLayout();
            this.gbMeldung.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.laSearchResults);
            this.gbSuche.Controls.Add(this.buErweitern);
            this.gbSuche.Controls.Add(this.cobSuchFeld);
            this.gbSuche.Controls.Add(this.tbSuchbegriff);
            this.gbSuche.Controls.Add(this.label1);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(464, 91);
            this.gbSuche.TabIndex = 0;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(344, 53);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(72, 24);
            this.buErweitern.TabIndex = 9;
            this.buErweitern.Text = "Erweitern";
            this.buErweitern.UseVisualStyleBackColor = true;
            this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
            // 
            // cobSuchFeld
            // 
            this.cobSuchFeld.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchFeld.Location = new System.Drawing.Point(280, 24);
            this.cobSuchFeld.Name = "cobSuchFeld";
            this.cobSuchFeld.Size = new System.Drawing.Size(136, 23);
            this.cobSuchFeld.TabIndex = 8;
            this.cobSuchFeld.SelectedIndexChanged += new System.EventHandler(this.cobIntraSuchFeld_SelectedIndexChanged);
            // 
            // tbSuchbegriff
            // 
            this.tbSuchbegriff.Location = new System.Drawing.Point(96, 24);
            this.tbSuchbegriff.MaxLength = 200;
            this.tbSuchbegriff.Name = "tbSuchbegriff";
            this.tbSuchbegriff.Size = new System.Drawing.Size(176, 21);
            this.tbSuchbegriff.TabIndex = 7;
            this.tbSuchbegriff.TextChanged += new System.EventHandler(this.tbSuchbegriff_TextChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 16);
            this.label1.TabIndex = 6;
            this.label1.Text = "Suchbegriffe";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbMeldung
            // 
            this.gbMeldung.Controls.Add(this.lvWarenNr);
            this.gbMeldung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeldung.Location = new System.Drawing.Point(0, 91);
            this.gbMeldung.Name = "gbMeldung";
            this.gbMeldung.Size = new System.Drawing.Size(464, 309);
            this.gbMeldung.TabIndex = 1;
            this.gbMeldung.TabStop = false;
            // 
            // lvWarenNr
            // 
            this.lvWarenNr.AllowColumnReorder = true;
            this.lvWarenNr.BackColor = System.Drawing.SystemColors.Window;
            this.lvWarenNr.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chWarenNr,
            this.chBezeichnung,
            this.chEinheit,
            this.chGewicht});
            this.lvWarenNr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvWarenNr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvWarenNr.FullRowSelect = true;
            this.lvWarenNr.GridLines = true;
            this.lvWarenNr.HideSelection = false;
            this.lvWarenNr.Location = new System.Drawing.Point(3, 17);
            this.lvWarenNr.Name = "lvWarenNr";
            this.lvWarenNr.Protected = false;
            this.lvWarenNr.Size = new System.Drawing.Size(458, 289);
            this.lvWarenNr.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvWarenNr.TabIndex = 2;
            this.lvWarenNr.UseCompatibleStateImageBehavior = false;
            this.lvWarenNr.View = System.Windows.Forms.View.Details;
            // 
            // chWarenNr
            // 
            this.chWarenNr.Text = "Warennummer";
            this.chWarenNr.Width = 108;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Beschreibung";
            this.chBezeichnung.Width = 345;
            // 
            // chEinheit
            // 
            this.chEinheit.Text = "Besondere Maßeinheit";
            this.chEinheit.Width = 250;
            // 
            // chGewicht
            // 
            this.chGewicht.Text = "Gewicht angeben";
            // 
            // laSearchResults
            // 
            this.laSearchResults.AutoSize = true;
            this.laSearchResults.Location = new System.Drawing.Point(18, 62);
            this.laSearchResults.Name = "laSearchResults";
            this.laSearchResults.Size = new System.Drawing.Size(0, 15);
            this.laSearchResults.TabIndex = 10;
            this.laSearchResults.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // IntraWarenNrSuchPanel
            // 
            this.Controls.Add(this.gbMeldung);
            this.Controls.Add(this.gbSuche);
            this.Name = "IntraWarenNrSuchPanel";
            this.Size = new System.Drawing.Size(464, 400);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.gbMeldung.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
}
