/*
 * Fills a list of profit-and-loss positions from the database connection, which comes from the
 * User or DataBase setter. SucheBeginnen, called directly or by the delay timer, runs one grouped
 * query for the position numbers and then one query per number for that number's rows. It turns
 * each group into list rows whose Tag holds a position ID as text; a host such as GuVSuchDialog
 * reads the selected row's Tag through GuVListView.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Benutzerverwaltung;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace FiBuModul
{
    /// <summary>
    /// Search panel that lists profit-and-loss positions, with a group header row shown above
    /// positions that have sub-lines.
    /// </summary>
    public class GuVSuchPanel : SuchPanel
    {
        private System.Windows.Forms.Panel panel1;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer suchVerzögerungsTimer;
        private System.Windows.Forms.GroupBox BWA;
        private System.Windows.Forms.ColumnHeader chaBezeichnung;
        private WindowsControlLibrary.FenvitoListView lvGuVListView;
        private System.Windows.Forms.ColumnHeader chGuVID;
        private System.Windows.Forms.ColumnHeader chGuVPos;

        /// <summary>
        /// Limit for both queries, so by default up to 5000 groups are read, each with up to 5000
        /// lines.
        /// </summary>
        private int displayMax = 5000;
        /// <summary>
        /// A single bold font is shared by every group row and owned by the panel, so it is
        /// disposed once in Dispose rather than per item.
        /// </summary>
        private readonly Font fettSchrift = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(0)));
        public GuVSuchPanel()
        {
            InitializeComponent();
            
            GuVListView.SetColumnTypes(FenvitoColumnTypes.Interpret, FenvitoColumnTypes.String, FenvitoColumnTypes.String);
        }
        public int DisplayMax
        {
            get { return displayMax; }
            set { displayMax = value; }
        }
        public DB_Connection DataBase
        {
            set { dbConn = value; }
        }
        public FenvitoListView GuVListView
        {
            get { return lvGuVListView; }
        }

        #region Protected Member

        /// <summary>
        /// Does nothing; the panel has no search field, only the list.
        /// </summary>
        public override void SuchfeldFokussieren()
        {
        }

        /// <summary>
        /// Selecting the first item raises SelectedIndexChanged; if that item is a header row
        /// without a Tag, GuVSuchDialog leaves OK disabled.
        /// </summary>
        public override void Listenwechsel()
        {
            if (GuVListView.Visible)
            {
                GuVListView.Focus();
                if (GuVListView.Items.Count > 0)
                    GuVListView.Items[0].Selected = true;
            }

        }

        public override User User
        {
            set
            {
                user = value;

                // A null user leaves the previous dbConn in place.
                if (value != null)
                {
                    dbConn = user.Datenbankverbindung;
                }
            }
        }


        // --------------------------------------------------------------------------
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        // --------------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // Released only here, after the list items that reference it go away with the
                // panel.
                fettSchrift.Dispose();

            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        // --------------------------------------------------------------------------
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        // --------------------------------------------------------------------------
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.BWA = new System.Windows.Forms.GroupBox();
            this.lvGuVListView = new WindowsControlLibrary.FenvitoListView();
            this.chGuVPos = new System.Windows.Forms.ColumnHeader();
            this.chaBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chGuVID = new System.Windows.Forms.ColumnHeader();
            this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.BWA.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.BWA);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(688, 504);
            this.panel1.TabIndex = 18;
            // 
            // BWA
            // 
            this.BWA.Controls.Add(this.lvGuVListView);
            this.BWA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BWA.Location = new System.Drawing.Point(0, 0);
            this.BWA.Name = "BWA";
            this.BWA.Padding = new System.Windows.Forms.Padding(4, 0, 4, 4);
            this.BWA.Size = new System.Drawing.Size(688, 504);
            this.BWA.TabIndex = 1;
            this.BWA.TabStop = false;
            this.BWA.Text = "Übersicht";
            // 
            // lvGuVListView
            // 
            this.lvGuVListView.AllowColumnReorder = true;
            this.lvGuVListView.BackColor = System.Drawing.SystemColors.Window;
            this.lvGuVListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chGuVPos,
            this.chaBezeichnung,
            this.chGuVID});
            this.lvGuVListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvGuVListView.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lvGuVListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvGuVListView.FullRowSelect = true;
            this.lvGuVListView.GridLines = true;
            this.lvGuVListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvGuVListView.HideSelection = false;
            this.lvGuVListView.Location = new System.Drawing.Point(4, 14);
            this.lvGuVListView.Name = "lvGuVListView";
            this.lvGuVListView.Protected = false;
            this.lvGuVListView.Size = new System.Drawing.Size(680, 486);
            this.lvGuVListView.TabIndex = 16;
            this.lvGuVListView.UseCompatibleStateImageBehavior = false;
            this.lvGuVListView.View = System.Windows.Forms.View.Details;
            // 
            // chGuVPos
            // 
            this.chGuVPos.Text = "Pos.-Nr.";
            this.chGuVPos.Width = 59;
            // 
            // chaBezeichnung
            // 
            this.chaBezeichnung.Text = "Bezeichnung";
            this.chaBezeichnung.Width = 537;
            // 
            // chGuVID
            // 
            this.chGuVID.Text = "GuV-Position";
            this.chGuVID.Width = 86;
            // 
            // suchVerzögerungsTimer
            // 
            this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
            // 
            // GuVSuchPanel
            // 
            this.Controls.Add(this.panel1);
            this.Name = "GuVSuchPanel";
            this.Size = new System.Drawing.Size(688, 504);
            this.panel1.ResumeLayout(false);
            this.BWA.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        
        #endregion

        /// <summary>
        /// One-shot delay: the timer stops itself before starting the search.
        /// </summary>
        private void suchVerzögerungsTimer_Tick(object sender, EventArgs e)
        {
            suchVerzögerungsTimer.Stop();
            SucheBeginnen();
        }

        public override void SucheBeginnen()
        {
            SucheBeginnen_GuV();
        }
        private void SucheBeginnen_GuV()
        {
            GuVListView.Visible = true;
            // Without a connection the list is shown but keeps whatever items it already had.
            if (dbConn == null)
                return;
            // One row per GuVPosition number, capped at DisplayMax.
            System.Collections.IList results = dbConn.getmore("select g.GuVPositionID, g.aBezeichnung, g.GuVPosition,aGuVZeile " +
                                                      "from GuVPositionen g group by g.GuVPosition " +
                                                      " limit " + DisplayMax);
  
            // Suspends repainting while many rows are added; EndUpdate at the end resumes it.
            lvGuVListView.BeginUpdate();

            // Clearing first makes a repeated search replace the rows instead of appending to
            // them.
            lvGuVListView.Items.Clear();

            foreach (System.Collections.IList l in results)
            {
                // Row columns by index: 0 the ID, 1 the description, 2 the position number, 3 the
                // line.
                ListViewItem item = new ListViewItem(l[2] + "");
                item.SubItems.Add(l[1].ToString());

                // One additional query per group; DisplayMax also caps each group's sub-lines.
                System.Collections.IList results2 = 
                    dbConn.getmore("select  g.GuVPositionID, g.aDetailliert, g.GuVPosition,aGuVZeile " +
                                        "from GuVPositionen g where  g.GuVPosition= " + l[2].ToString() + " limit " + DisplayMax);
                // With more than one row, the group row is only a bold header with no Tag, and
                // every sub-line gets an empty first column, its detail text, its line and its ID
                // as Tag. With a single row, the group row itself carries the line and the ID.
                if (results2.Count > 1)
                {
                    // The header is added before its lines so it appears above them. Example:
                    // number 10 with three rows gives a bold row "10" with no Tag, then three rows
                    // with an empty first column.
                    lvGuVListView.Items.Add(item);
                    item.Font = fettSchrift;
                    foreach (System.Collections.IList l2 in results2)
                    {
                        ListViewItem item2 = new ListViewItem();
                        item2.SubItems.Add(l2[1].ToString());
                        item2.SubItems.Add(l2[3].ToString());
                        // Stored as text; GuVSuchDialog turns it back into a number with
                        // int.Parse.
                        item2.Tag = l2[0].ToString();
                        lvGuVListView.Items.Add(item2);
                    }
                }
                else
                {
                    // The only row of the group carries its line and ID on the bold row itself, so
                    // that row is selectable.
                    item.SubItems.Add(l[3].ToString());
                    item.Tag = l[0].ToString(); ;
                    lvGuVListView.Items.Add(item);
                    item.Font = fettSchrift;
                }

            }
            lvGuVListView.EndUpdate();

        }
    }
}
