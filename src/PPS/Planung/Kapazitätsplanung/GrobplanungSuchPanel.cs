/*
 * Lists the Grobplanung records of one production order chosen in a FertigungsauftragPicker and
 * serves as the search panel for them. Picking an order, or calling SucheBeginnen, refills the
 * list view from the Grobplanung table and stores each record's GrPlID in the row's Tag for code
 * that reads the selection.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Fenvito.Globalization;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using PPS.Planung.Kapazitätsplanung.Einplanung;

namespace PPS.Planung.Kapazitätsplanung
{
    /// <summary>
    /// Summary description for GrobplanungSuchPanel.
    /// </summary>
    public class GrobplanungSuchPanel : SuchPanel
    {
        public System.Windows.Forms.ColumnHeader chErstelltAn;
        public System.Windows.Forms.ColumnHeader chVon;
        public System.Windows.Forms.ColumnHeader chBis;
        public System.Windows.Forms.ColumnHeader chTyp;
        private System.Windows.Forms.GroupBox gbSuche;
        private System.Windows.Forms.GroupBox gbGrobplanung;
        public PPS.Fertigungsaufträge.FertigungsauftragPicker ucAufträge;
        public System.Windows.Forms.ColumnHeader chGeändertAn;
        private FenvitoListView zlvGrobplanung;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public GrobplanungSuchPanel()
        {
            InitializeComponent();

            // One type per column, in the order the columns are added in InitializeComponent:
            // created, changed, start, end and type.
            GrobplanungListView.SetColumnTypes(new FenvitoColumnTypes[] {FenvitoColumnTypes.DateTime, FenvitoColumnTypes.DateTime,
                                                                        FenvitoColumnTypes.DateTime, FenvitoColumnTypes.DateTime,
                                                                        FenvitoColumnTypes.Integer});

            // Without a current user, dbConn is not assigned here.
            if (User.Current != null)
                dbConn = User.Current.Datenbankverbindung;

        }

        public FenvitoListView GrobplanungListView
        {
            get { return zlvGrobplanung; }
        }

        /// <summary>
        /// Wird aufgerufen, wenn die Suchergebnisse vom User verlangt werden
        /// </summary>
        public override void SucheBeginnen()
        {
            // When no order is picked, this does nothing and the current rows stay.
            if (ucAufträge.Fertigungsauftrag != null) SucheBeginnen(ucAufträge.Fertigungsauftrag.ID);
        }

        public override FenvitoListView ActiveListView
        {
            get { return zlvGrobplanung; }
        }

        /// <summary>
        /// Fuehrt die Suche nach allen Grobplanungen mit der angegebenen Auftrags-ID durch
        /// </summary>
        /// <param name="auftragID"></param>
        private void SucheBeginnen(int auftragID)
        {
            // Each call rebuilds the list from scratch for the given order.
            zlvGrobplanung.Items.Clear();
            string sql = "SELECT GrPlID, dateErstelltAn, dateGeandertAn, dateVon, dateBis, eTYp FROM Grobplanung WHERE AuftragID = " + auftragID;
            FenvitoDataTable dt = new FenvitoDataTable(dbConn, sql);
            while (!dt.EOF)
            {
                // The item starts with one empty text per column, so each SubItem can be reached
                // through its header's Index.
                ListViewItem lvi = new ListViewItem(new string[zlvGrobplanung.Columns.Count]);

                lvi.SubItems[chErstelltAn.Index].Text = dt.GetDateTime("dateErstelltAn").ToString();
                lvi.SubItems[chGeändertAn.Index].Text = dt.GetDateTime("dateGeandertAn").ToString();

                // A year below 2 marks an unset date: DateTime.MinValue, 0001-01-01, has year 1
                // and gives an empty cell, while any real date is printed with ToString.
                if (dt.GetDateTime("dateVon").Year < 2)
                    lvi.SubItems[chVon.Index].Text = "";
                else
                    lvi.SubItems[chVon.Index].Text = dt.GetDateTime("dateVon").ToString();

                if (dt.GetDateTime("dateBis").Year < 2)
                    lvi.SubItems[chBis.Index].Text = "";
                else
                    lvi.SubItems[chBis.Index].Text = dt.GetDateTime("dateBis").ToString();

                // The stored integer is shown as the name of its Planungstyp member; a value with
                // no member is shown as the plain number.
                lvi.SubItems[chTyp.Index].Text = ((Planungstyp)dt.GetInt32("eTyp")).ToString();
                lvi.Tag = dt.GetInt32("GrPlID");

                dt.Next();
                zlvGrobplanung.Items.Add(lvi);
            }

        }

        public override void SuchfeldFokussieren()
        {
            ucAufträge.Focus();
        }

        public PPS.Fertigungsaufträge.Fertigungsauftrag Auftrag
        {
            get
            {
                return ucAufträge.Fertigungsauftrag;
            }
        }

        /// <summary>
        /// Unlike SucheBeginnen(), this also clears the list when the selection was emptied, so no
        /// rows of the previous order remain.
        /// </summary>
        private void ucAufträge_AuswahlGeändert(object sender, System.EventArgs e)
        {
            zlvGrobplanung.Items.Clear();
            if (ucAufträge.Fertigungsauftrag != null)
            {
                SucheBeginnen(ucAufträge.Fertigungsauftrag.ID);
            }
        }

        #region Vom Komponentendesigner generierter Code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.zlvGrobplanung = new WindowsControlLibrary.FenvitoListView();
            this.chErstelltAn = new System.Windows.Forms.ColumnHeader();
            this.chGeändertAn = new System.Windows.Forms.ColumnHeader();
            this.chVon = new System.Windows.Forms.ColumnHeader();
            this.chBis = new System.Windows.Forms.ColumnHeader();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.ucAufträge = new PPS.Fertigungsaufträge.FertigungsauftragPicker();
            this.gbGrobplanung = new System.Windows.Forms.GroupBox();
            this.gbSuche.SuspendLayout();
            this.gbGrobplanung.SuspendLayout();
            this.SuspendLayout();
            // 
            // zlvGrobplanung
            // 
            this.zlvGrobplanung.AllowColumnReorder = true;
            this.zlvGrobplanung.AllowSorting = true;
            this.zlvGrobplanung.BackColor = System.Drawing.SystemColors.Window;
            this.zlvGrobplanung.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                              this.chErstelltAn,
                                                                                              this.chGeändertAn,
                                                                                              this.chVon,
                                                                                              this.chBis,
                                                                                              this.chTyp});
            this.zlvGrobplanung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zlvGrobplanung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.zlvGrobplanung.FullRowSelect = true;
            this.zlvGrobplanung.GridLines = true;
            this.zlvGrobplanung.HideSelection = false;
            this.zlvGrobplanung.Location = new System.Drawing.Point(3, 17);
            this.zlvGrobplanung.MultiSelect = false;
            this.zlvGrobplanung.Name = "zlvGrobplanung";
            this.zlvGrobplanung.Protected = false;
            this.zlvGrobplanung.Scrolled = false;
            this.zlvGrobplanung.Size = new System.Drawing.Size(314, 348);
            this.zlvGrobplanung.TabIndex = 0;
            this.zlvGrobplanung.View = System.Windows.Forms.View.Details;
            // 
            // chErstelltAn
            // 
            this.chErstelltAn.Text = "Erstellt";
            // 
            // chGeändertAn
            // 
            this.chGeändertAn.Text = "Geändert";
            this.chGeändertAn.Width = 81;
            // 
            // chVon
            // 
            this.chVon.Text = "Beginn";
            // 
            // chBis
            // 
            this.chBis.Text = "Ende";
            // 
            // chTyp
            // 
            this.chTyp.Text = "Art";
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.ucAufträge);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(320, 48);
            this.gbSuche.TabIndex = 1;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // ucAufträge
            // 
            this.ucAufträge.AllowEmpty = true;
            this.ucAufträge.BezeichnungVisible = true;
            this.ucAufträge.Fertigungsauftrag = null;
            this.ucAufträge.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.ucAufträge.Location = new System.Drawing.Point(8, 16);
            this.ucAufträge.Name = "ucAufträge";
            this.ucAufträge.Protected = false;
            this.ucAufträge.Size = new System.Drawing.Size(304, 24);
            this.ucAufträge.TabIndex = 0;
            this.ucAufträge.AuswahlGeändert += new System.EventHandler(this.ucAufträge_AuswahlGeändert);
            // 
            // gbGrobplanung
            // 
            this.gbGrobplanung.Controls.Add(this.zlvGrobplanung);
            this.gbGrobplanung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbGrobplanung.Location = new System.Drawing.Point(0, 48);
            this.gbGrobplanung.Name = "gbGrobplanung";
            this.gbGrobplanung.Size = new System.Drawing.Size(320, 368);
            this.gbGrobplanung.TabIndex = 2;
            this.gbGrobplanung.TabStop = false;
            this.gbGrobplanung.Text = "Grobplanungen";
            // 
            // GrobplanungSuchPanel
            // 
            this.Controls.Add(this.gbGrobplanung);
            this.Controls.Add(this.gbSuche);
            this.Name = "GrobplanungSuchPanel";
            this.Size = new System.Drawing.Size(320, 416);
            this.gbSuche.ResumeLayout(false);
            this.gbGrobplanung.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
