/*
 * Shows the posting lines of one booking as rows of a five-column list. Setting BuchungID stores
 * the id and runs the query at once. Calling SucheBeginnen or a timer tick repeats the query for
 * the stored id. The query runs only after DataBase has been given a connection; until then, every
 * search request leaves the list unchanged. Each run replaces all rows with the lines read for
 * that id.
 */
namespace WindowsControlLibrary
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Collections;
    using System.Data;
    using System.Windows.Forms;
    using System.Text;
    using System.Data.SqlClient;
    using Fenvito;
    using WindowsControlLibrary.Data;
    using Fenvito.Globalization;
    using WindowsControlLibrary;

    /// <summary> Gets or sets the Buchungsnachweis Panel (Buchungsnachweis = transaction verification); Panel with different bookings for the employees to see. </summary>
    public class BuchungsnachweisPanel : UserControl
    {
        #region Variablen
        
        /// <summary>Required designer variable.</summary>
        private IContainer components;

        /// <summary>The timer.</summary>
        private Timer suchVerzögerungsTimer;

        /// <summary>The panel.</summary>
        private Panel panel1;

        /// <summary>The database connection.</summary>
        private DB_Connection dbConn;

        /// <summary>The groupbox Buchungsnachweis (Buchungsnachweis = transaction verification)</summary>
        private GroupBox gbBuchNachweis;
        
        /// <summary>The listview for bookings</summary>
        private FenvitoListView lvBuchungsnachweis;
        
        /// <summary>The column header for account (Konto).</summary>
        private ColumnHeader chKonto;
        
        /// <summary>The column header for contraaccount (Gegenkonto).</summary>
        private ColumnHeader chGKonto;
        
        /// <summary>The column header positive amount (Umsatz Soll).</summary>
        private ColumnHeader chUmsatzSoll;

        /// <summary>The column header negative amount (Umsatz Haben).</summary>
        private ColumnHeader chUmsatzHaben;

        /// <summary>The column header booking text (BuchungsText).</summary>
        private ColumnHeader chBText;

        /// <summary>The booking ID.</summary>
        private int buchungID;

        /// <summary>The maximum to display.</summary>
        private int displayMax = 5000;

        #endregion

        #region Konstruktor

        /// <summary>Initializes a new instance of the <see cref="BuchungsnachweisPanel"/> class.</summary>
        public BuchungsnachweisPanel()
        {
            // InitializeComponent has to run first because it creates the list view and its five
            // columns; the five column types given here apply to those columns in the order they
            // were added.
            InitializeComponent();
            lvBuchungsnachweis.SetColumnTypes(
                    FenvitoColumnTypes.TEXT,
                    FenvitoColumnTypes.TEXT,
                    FenvitoColumnTypes.TEXT,
                    FenvitoColumnTypes.TEXT,
                    FenvitoColumnTypes.TEXT
                    );
        }

        #endregion

        #region Properties

        /// <summary>Gets or sets the buchung id.</summary>
        /// <value>The buchung id.</value>
        public int BuchungID
        {
            get { return buchungID; }
            set 
            {
                buchungID = value;
                // The search starts from the setter, so if DataBase has not been set yet nothing
                // loads; set DataBase first, or call SucheBeginnen after it.
                SucheBeginnen(buchungID);
            }
        }

        /// <summary>Gets or sets the display maximum.</summary>
        /// <value>The display maximum.</value>
        public int DisplayMax
        {
            get { return this.displayMax; }
            set { this.displayMax = value; }
        }

        /// <summary>Sets the database.</summary>
        /// <value>The database.</value>
        public DB_Connection DataBase
        {
            set
            {
                this.dbConn = value;
            }
        }

        /// <summary>Gets the buchungsnachweis list view.</summary>
        /// <value>The buchungsnachweis list view.</value>
        public FenvitoListView BuchungsnachweisListView
        {
            get
            {
                return this.lvBuchungsnachweis;
            }
        }

        #endregion

        #region Dispose
        /// <summary>Clean up any resources being used.</summary>
        /// <param name="disposing">true, if this is disposing.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code
        
        /// <summary>Initializes the designer variables.</summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
            this.gbBuchNachweis = new System.Windows.Forms.GroupBox();
            this.lvBuchungsnachweis = new FenvitoListView();
            this.chKonto = new System.Windows.Forms.ColumnHeader();
            this.chGKonto = new System.Windows.Forms.ColumnHeader();
            this.chUmsatzSoll = new System.Windows.Forms.ColumnHeader();
            this.chUmsatzHaben = new System.Windows.Forms.ColumnHeader();
            this.chBText = new System.Windows.Forms.ColumnHeader();
            this.panel1.SuspendLayout();
            this.gbBuchNachweis.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbBuchNachweis);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(552, 160);
            this.panel1.TabIndex = 18;
            // 
            // suchVerzögerungsTimer
            // 
            this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
            // 
            // gbBuchNachweis
            // 
            this.gbBuchNachweis.Controls.Add(this.lvBuchungsnachweis);
            this.gbBuchNachweis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbBuchNachweis.Location = new System.Drawing.Point(0, 0);
            this.gbBuchNachweis.Name = "gbBuchNachweis";
            this.gbBuchNachweis.Size = new System.Drawing.Size(552, 160);
            this.gbBuchNachweis.TabIndex = 3;
            this.gbBuchNachweis.TabStop = false;
            this.gbBuchNachweis.Text = "Buchungsnachweis";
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
            this.chBText});
            this.lvBuchungsnachweis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvBuchungsnachweis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvBuchungsnachweis.FullRowSelect = true;
            this.lvBuchungsnachweis.GridLines = true;
            this.lvBuchungsnachweis.HideSelection = false;
            this.lvBuchungsnachweis.Location = new System.Drawing.Point(3, 16);
            this.lvBuchungsnachweis.MultiSelect = false;
            this.lvBuchungsnachweis.Name = "lvBuchungsnachweis";
            this.lvBuchungsnachweis.Protected = false;
            this.lvBuchungsnachweis.Size = new System.Drawing.Size(546, 141);
            this.lvBuchungsnachweis.TabIndex = 0;
            this.lvBuchungsnachweis.View = System.Windows.Forms.View.Details;
            // 
            // chKonto
            // 
            this.chKonto.Text = "Konto";
            this.chKonto.Width = 80;
            // 
            // chGKonto
            // 
            this.chGKonto.Text = "Gegenkonto";
            this.chGKonto.Width = 93;
            // 
            // chUmsatzSoll
            // 
            this.chUmsatzSoll.Text = "Umsatz Soll";
            this.chUmsatzSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chUmsatzSoll.Width = 98;
            // 
            // chUmsatzHaben
            // 
            this.chUmsatzHaben.Text = "Umsatz Haben";
            this.chUmsatzHaben.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chUmsatzHaben.Width = 106;
            // 
            // chBText
            // 
            this.chBText.Text = "Buchungstext";
            this.chBText.Width = 165;
            // 
            // BuchungsnachweisPanel
            // 
            this.Controls.Add(this.panel1);
            this.Name = "BuchungsnachweisPanel";
            this.Size = new System.Drawing.Size(552, 160);
            this.panel1.ResumeLayout(false);
            this.gbBuchNachweis.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Controlmethoden
        #region Suche


        /// <summary>Suches the beginnen.</summary>
        public void SucheBeginnen()
        {
            // Re-runs the search for the id last given to BuchungID, so the list can be reloaded
            // without setting the id again.
            SucheBeginnen(this.buchungID);
        }

        /// <summary>Suches the beginnen.</summary>
        /// <param name="Übergabe">The übergabe.</param>
        private void SucheBeginnen(int Übergabe)
        {
            // Without a connection the method returns without a sign of failure and leaves the
            // current rows in place.
            if (dbConn != null)
            {
                // The join keeps only posting lines whose BuchungID also exists in Buchung, and
                // the id is appended to the SQL text as an integer.
                string sql = @" select eKontoArtKonto, Konto, eKontoArtGegenKonto, GegenKonto, aBuchungsText, fpUmsatzSoll, fpUmsatzHaben, BuchungvorgangID from Buchungsvorgang bv, Buchung b where bv.BuchungID=b.BuchungID and bv.BuchungID=" + Übergabe;

                ArrayList ar = new ArrayList(100);

                using (IDataReaderEx reader = this.dbConn.getResultReaderEx(sql))
                {
                    while (reader.Read())
                    {

                        // The item starts with one empty string per column, so SubItems has an
                        // entry at every column index; cells are then filled by header Index, so
                        // the order of the assignments below does not matter.
                        ListViewItem li = new ListViewItem(new String[lvBuchungsnachweis.Columns.Count]);

                        li.SubItems[chBText.Index].Text = reader.GetString("aBuchungsText");
                        // Each account cell is the account type from KontoArt.GetByID followed
                        // directly by the account number, with no separator between them.
                        li.SubItems[chGKonto.Index].Text = Sprachtools.Translate("{0}{1}", KontoArt.GetByID(reader.GetInt32("eKontoArtGegenKonto")),reader.GetString("GegenKonto"));
                        li.SubItems[chKonto.Index].Text = Sprachtools.Translate("{0}{1}", KontoArt.GetByID(reader.GetInt32("eKontoArtKonto")), reader.GetString("Konto"));
                        // The "n2" format uses the current culture and always shows two decimals;
                        // for example, 1234.5 becomes "1,234.50" under en-US.
                        li.SubItems[chUmsatzHaben.Index].Text = reader.GetDecimal("fpUmsatzHaben").ToString("n2");
                        li.SubItems[chUmsatzSoll.Index].Text = reader.GetDecimal("fpUmsatzSoll").ToString("n2");
                        // The Tag holds BuchungvorgangID, so code that reads
                        // BuchungsnachweisListView can link a selected row back to its posting
                        // line.
                        li.Tag = reader.GetInt32("BuchungvorgangID");

                        ar.Add(li);
                    }
                }
                // The rows are cleared only after the reader has finished, so an exception while
                // reading leaves the previous rows visible.
                lvBuchungsnachweis.Items.Clear();
                // BeginUpdate and EndUpdate stop the list from redrawing while the whole batch is
                // added in one AddRange call.
                lvBuchungsnachweis.BeginUpdate();
                lvBuchungsnachweis.Items.AddRange((ListViewItem[])ar.ToArray(typeof(ListViewItem)));
                lvBuchungsnachweis.EndUpdate();
            }
        }

        #endregion
        #endregion

        private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
        {
            // The timer is stopped before the search runs, so one tick triggers only one query.
            suchVerzögerungsTimer.Stop();
            SucheBeginnen();
            return;
        }
    }
}
