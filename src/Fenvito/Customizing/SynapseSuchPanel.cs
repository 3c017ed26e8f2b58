/*
 * Searches the Synapse table: the user types search terms and picks a field, and the matching rows
 * fill a list view. Typing starts a 500 ms timer and the search runs when it ticks, while changing
 * the field searches at once. Each search first counts all matches for the status label, then
 * reads rows ordered by SynapseID until DisplayMax items are loaded, so a large result shows its
 * lowest ids. No search runs until a connection is set through DataBase.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Benutzerverwaltung;
using WindowsControlLibrary;
using Fenvito.Globalization;

using WindowsControlLibrary.SpecialControls;

#endregion

namespace Fenvito.Customizing
{
    /// <summary>
    /// Summary description for SynapseSearchPanel.
    /// </summary>
    public class SynapseSuchPanel : WindowsControlLibrary.SuchPanel
    {
        /// <summary>
        /// Designer-created controls; SynapseListView is also exposed through PersonalListView and
        /// ActiveListView.
        /// </summary>
        public WindowsControlLibrary.FenvitoListView SynapseListView;
        public System.Windows.Forms.GroupBox SynapseGroupBox;
        private System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.GroupBox groupBox1;
        public WindowsControlLibrary.FenvitoTextBox tbSuchText;
        private WindowsControlLibrary.FenvitoLabel label1;
        private WindowsControlLibrary.FenvitoComboBox cobSuchFelder;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Each constant is at once an entry of the field combo box, a case label in SucheBeginnen
        /// and, except AlleFelder, a column header text, so renaming one changes all three;
        /// Aktiviert is shown as Status and searches bEnabled.
        /// </summary>
        private const string AlleFelder = "Alle Felder";
        private const string Modul = "Modul";
        private const string Formular = "Formular";
        private const string Methode = "Methode";
        private const string Pfad = "Pfad";
        private const string Klasse = "Klasse";
        private const string Beschreibung = "Beschreibung";
        private const string Aktiviert = "Status";

        private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
        private System.Windows.Forms.Button buErweitern;
        /// <summary>
        /// Delays the search after typing; its interval is set when it is started.
        /// </summary>
        private System.Windows.Forms.Timer suchVerzögerungsTimer;
        private System.Windows.Forms.ColumnHeader chModul;
        private System.Windows.Forms.ColumnHeader chFormular;
        private System.Windows.Forms.ColumnHeader chMethode;
        private System.Windows.Forms.ColumnHeader chPfad;
        private System.Windows.Forms.ColumnHeader chKlasse;
        private System.Windows.Forms.ColumnHeader chBeschreibung;
        private System.Windows.Forms.ColumnHeader chAktiviert;

        public SynapseSuchPanel() : base()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Replaces the designer's single empty entry with the field choices; their order here
            // only affects the drop-down.
            this.cobSuchFelder.Items.Clear();
            this.cobSuchFelder.Items.Add(AlleFelder);
            this.cobSuchFelder.Items.Add(Modul);
            this.cobSuchFelder.Items.Add(Formular);
            this.cobSuchFelder.Items.Add(Methode);
            this.cobSuchFelder.Items.Add(Aktiviert);
            this.cobSuchFelder.Items.Add(Pfad);
            this.cobSuchFelder.Items.Add(Klasse);
            this.cobSuchFelder.Items.Add(Beschreibung);

            this.cobSuchFelder.Text = AlleFelder;

            // The array is indexed by each header's Index, so each type stays with its column
            // whatever the header order; all seven columns are typed as strings.
            FenvitoColumnTypes[] columnTypes = new FenvitoColumnTypes[this.PersonalListView.Columns.Count];
            columnTypes[this.chAktiviert.Index] = FenvitoColumnTypes.String;
            columnTypes[this.chModul.Index] = FenvitoColumnTypes.String;
            columnTypes[this.chFormular.Index] = FenvitoColumnTypes.String;
            columnTypes[this.chMethode.Index] = FenvitoColumnTypes.String;
            columnTypes[this.chPfad.Index] = FenvitoColumnTypes.String;
            columnTypes[this.chKlasse.Index] = FenvitoColumnTypes.String;
            columnTypes[this.chBeschreibung.Index] = FenvitoColumnTypes.String;

            PersonalListView.SetColumnTypes(columnTypes);
        }

        #region Properties

        /// <summary>
        /// Caps how many rows are loaded into the list; the count shown in the status label is not
        /// capped.
        /// </summary>
        private Int32 displayMax = 5000;

        /// <summary>
        /// Anzeigemaximum der Suchergebnisse
        /// </summary>
        public Int32 DisplayMax
        {
            get { return this.displayMax; }
            set { this.displayMax = value; }
        }

        /// <summary>
        /// Write-only; until it is set, SucheBeginnen returns without searching.
        /// </summary>
        public WindowsControlLibrary.DB_Connection DataBase
        {
            set { this.dbConn = value; }
        }

        /// <summary>
        ///  Liste alle gefundenen Personendatensätze
        /// </summary>
        public WindowsControlLibrary.FenvitoListView PersonalListView
        {
            get { return this.SynapseListView; }
        }

        /// <summary>
        /// aktive ListView für Suchergebnisse
        /// </summary>
        public override WindowsControlLibrary.FenvitoListView ActiveListView
        {
            get { return this.SynapseListView; }
        }

        #endregion


        #region Privates

        /// <summary>
        /// Zeige die Anzahl der gefundenen Ergebnisse in einem Label dar
        /// </summary>
        /// <param name="count">Anzahl der gefundenen Datensätze</param>
        private void DisplayResultStatus(Int32 count)
        {
            // Example with the default maximum: 6200 hits give "Zu viele Datensätze
            // gefunden(6200)..." with 5000 shown in the text.
            if (count > this.DisplayMax)
                this.tbSearchResult.Text = Sprachtools.Translate("Zu viele Datensätze gefunden({0}). Es werden nur die ersten {1} angezeigt.", count, this.DisplayMax);
            else if (count == 0)
                this.tbSearchResult.Text = Sprachtools.Translate("Keine Datensätze gefunden.");
            else this.tbSearchResult.Text = Sprachtools.Translate("Datensätze: {0}", count);
        }

        /// <summary>
        /// Lege den Fokus in die Suchbox
        /// </summary>
        public override void SuchfeldFokussieren()
        {
            this.tbSuchText.Focus();
        }

        /// <summary>
        /// Starte eine neue Suche
        /// </summary>
        public override void SucheBeginnen()
        {
            // Searches with the current text and the current field choice.
            SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
        }

        /// <summary>
        /// Starte eine neue Suche
        /// </summary>
        private void SucheBeginnen(String search, String searchLocation)
        {
            // Abbruch wenn keine DB-Verbindung gesetzt ist
            if (this.dbConn == null)
                return;

            // These column names must match the names read from the reader below.
            string selectClause = " select SynapseID, aModul, aFormular,aMethode, aPfad,  aKlasse, aBeschreibung, bEnabled ";
            string whereClause = " from Synapse where ";

            // Appends the condition that SucheToolkit builds for the chosen columns; AlleFelder
            // searches all seven columns at once.
            switch (searchLocation)
            {
                case AlleFelder:
                    whereClause += SucheToolkit.GetSuchString(new string[] { "aModul", "aFormular", "aMethode", "bEnabled", "aPfad", "aKlasse", "aBeschreibung" }, search);
                    break;
                case Modul:
                    whereClause += SucheToolkit.GetSuchString(new string[] { "aModul" }, search);
                    break;
                case Formular:
                    whereClause += SucheToolkit.GetSuchString(new string[] { "aFormular" }, search);
                    break;
                case Methode:
                    whereClause += SucheToolkit.GetSuchString(new string[] { "aMethode" }, search);
                    break;
                case Aktiviert:
                    whereClause += SucheToolkit.GetSuchString(new string[] { "bEnabled" }, search);
                    break;
                case Pfad:
                    whereClause += SucheToolkit.GetSuchString(new string[] { "aPfad" }, search);
                    break;
                case Klasse:
                    whereClause += SucheToolkit.GetSuchString(new string[] { "aKlasse" }, search);
                    break;
                case Beschreibung:
                    whereClause += SucheToolkit.GetSuchString(new string[] { "aBeschreibung" }, search);
                    break;
            }

            // Reuses the same FROM and WHERE so the count covers every match, not only the
            // displayed ones; the returned text must parse as an int.
            Int32 count = Int32.Parse(dbConn.gettext("select count(distinct SynapseID) " + whereClause));
            DisplayResultStatus(count);

            // Only the initial capacity; the list grows up to DisplayMax.
            ArrayList items = new ArrayList(100);
            // Stops at DisplayMax items or at the last row, whichever comes first; with a maximum
            // of 5000 and 6200 matches, only the first 5000 rows by SynapseID are read.
            using (IDataReaderEx reader = dbConn.getResultReaderEx(selectClause + whereClause + " order by SynapseID"))
                while (items.Count < this.DisplayMax && reader.Read())
                {
                    // Starts with one empty subitem per column so that each value can be set by
                    // its header's Index.
                    System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(new string[this.SynapseListView.Columns.Count]);
                    item.SubItems[this.chModul.Index].Text = reader.GetString("aModul"); ;
                    item.SubItems[this.chFormular.Index].Text = reader.GetString("aFormular");
                    item.SubItems[this.chMethode.Index].Text = reader.GetString("aMethode");
                    // Only the stored value 1 shows as Aktiviert; any other value leaves the cell
                    // empty.
                    item.SubItems[this.chAktiviert.Index].Text = reader.GetString("bEnabled") == "1" ? "Aktiviert" : "";
                    item.SubItems[this.chPfad.Index].Text = reader.GetString("aPfad");
                    item.SubItems[this.chKlasse.Index].Text = reader.GetString("aKlasse");
                    item.SubItems[this.chBeschreibung.Index].Text = reader.GetString("aBeschreibung");
                    // The Tag holds the row's SynapseID, which is not shown in any column.
                    item.Tag = reader.GetInt32("SynapseID");

                    items.Add(item);
                }

            // Old results are cleared even when the new search finds nothing.
            this.SynapseListView.Items.Clear();
            
            // Adding all items between BeginUpdate and EndUpdate repaints the list once.
            this.SynapseListView.BeginUpdate();
            this.SynapseListView.Items.AddRange((System.Windows.Forms.ListViewItem[])items.ToArray(typeof(System.Windows.Forms.ListViewItem)));
            this.SynapseListView.EndUpdate();
        }

        #endregion

        #region EventHandler

        private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Stops a pending delayed search, so the new field choice is searched once and right
            // away.
            if (suchVerzögerungsTimer.Enabled) suchVerzögerungsTimer.Stop();
            SucheBeginnen();
        }

        private void tbSuchText_TextChanged(object sender, System.EventArgs e)
        {
            // A running timer is not restarted, so the search runs 500 ms after the first change
            // of a burst, not the last; keys at 0, 200 and 400 ms give one search at 500 ms with
            // the text typed by then.
            if (!suchVerzögerungsTimer.Enabled)
            {
                suchVerzögerungsTimer.Interval = 500;
                suchVerzögerungsTimer.Start();
            }
        }

        private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
        {
            // Stopping first makes each timer start produce one search.
            suchVerzögerungsTimer.Stop();
            SucheBeginnen();
        }

        private void buErweitern_Click(object sender, System.EventArgs e)
        {
            Erweitern();
        }

        #endregion

        #region Methods


        /// <summary>
        /// Läßt das Suchgebnis erscheinen
        /// </summary>
        public override void Erweitern()
        {
            // Hands the Erweitern button to the base class's OnErweitern.
            base.OnErweitern(this.buErweitern);
        }


        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container also owns the delay timer, so disposing it disposes the
            // timer.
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
        /// Designer layout: the search group box is docked at the top with the terms box, field
        /// combo, result label and Erweitern button, and the result group box fills the rest with
        /// the list view in Details view; this method also wires the four event handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SynapseGroupBox = new System.Windows.Forms.GroupBox();
            this.SynapseListView = new WindowsControlLibrary.FenvitoListView();
            this.chModul = new System.Windows.Forms.ColumnHeader();
            this.chFormular = new System.Windows.Forms.ColumnHeader();
            this.chMethode = new System.Windows.Forms.ColumnHeader();
            this.chPfad = new System.Windows.Forms.ColumnHeader();
            this.chKlasse = new System.Windows.Forms.ColumnHeader();
            this.chBeschreibung = new System.Windows.Forms.ColumnHeader();
            this.chAktiviert = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buErweitern = new System.Windows.Forms.Button();
            this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
            this.tbSuchText = new WindowsControlLibrary.FenvitoTextBox();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.cobSuchFelder = new WindowsControlLibrary.FenvitoComboBox();
            this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.SynapseGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.SynapseGroupBox);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(392, 504);
            this.panel1.TabIndex = 18;
            // 
            // SynapseGroupBox
            // 
            this.SynapseGroupBox.Controls.Add(this.SynapseListView);
            this.SynapseGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SynapseGroupBox.ForeColor = System.Drawing.Color.Black;
            this.SynapseGroupBox.Location = new System.Drawing.Point(0, 88);
            this.SynapseGroupBox.Name = "SynapseGroupBox";
            this.SynapseGroupBox.Size = new System.Drawing.Size(392, 416);
            this.SynapseGroupBox.TabIndex = 1;
            this.SynapseGroupBox.TabStop = false;
            this.SynapseGroupBox.Text = "Synapse";
            // 
            // SynapseListView
            // 
            this.SynapseListView.AllowColumnReorder = true;
            this.SynapseListView.BackColor = System.Drawing.SystemColors.Window;
            this.SynapseListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chModul,
            this.chFormular,
            this.chMethode,
            this.chAktiviert,
            this.chPfad,
            this.chKlasse,
            this.chBeschreibung});
            this.SynapseListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SynapseListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.SynapseListView.FullRowSelect = true;
            this.SynapseListView.GridLines = true;
            this.SynapseListView.HideSelection = false;
            this.SynapseListView.Location = new System.Drawing.Point(3, 17);
            this.SynapseListView.Name = "SynapseListView";
            this.SynapseListView.Protected = false;
            this.SynapseListView.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SynapseListView.Size = new System.Drawing.Size(386, 396);
            this.SynapseListView.TabIndex = 0;
            this.SynapseListView.View = System.Windows.Forms.View.Details;
            // 
            // chModul
            // 
            this.chModul.Text = SynapseSuchPanel.Modul;
            this.chModul.Width = 80;
            // 
            // chFormular
            // 
            this.chFormular.Text = SynapseSuchPanel.Formular;
            this.chFormular.Width = 80;
            // 
            // chMethode
            // 
            this.chMethode.Text = SynapseSuchPanel.Methode;
            this.chMethode.Width = 80;
            // 
            // chPfad
            // 
            this.chPfad.Text = SynapseSuchPanel.Pfad;
            this.chPfad.Width = 100;
            // 
            // chKlasse
            // 
            this.chKlasse.Text = SynapseSuchPanel.Klasse;
            this.chKlasse.Width = 80;
            // 
            // chBeschreibung
            // 
            this.chBeschreibung.Text = SynapseSuchPanel.Beschreibung;
            this.chBeschreibung.Width = 100;
            // 
            // chAktiviert
            // 
            this.chAktiviert.Text = SynapseSuchPanel.Aktiviert;
            this.chAktiviert.Width = 100;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buErweitern);
            this.groupBox1.Controls.Add(this.tbSearchResult);
            this.groupBox1.Controls.Add(this.tbSuchText);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cobSuchFelder);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(392, 88);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Suche";
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(280, 56);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(104, 24);
            this.buErweitern.TabIndex = 20;
            this.buErweitern.Text = "Erweitern";
            this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
            // 
            // tbSearchResult
            // 
            this.tbSearchResult.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.tbSearchResult.Location = new System.Drawing.Point(8, 56);
            this.tbSearchResult.Name = "tbSearchResult";
            this.tbSearchResult.Size = new System.Drawing.Size(248, 16);
            this.tbSearchResult.TabIndex = 19;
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
            this.label1.Size = new System.Drawing.Size(80, 24);
            this.label1.TabIndex = 17;
            this.label1.Text = "Suchbegriffe";
            // 
            // cobSuchFelder
            // 
            this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchFelder.Items.AddRange(new object[] {
        ""});
            this.cobSuchFelder.Location = new System.Drawing.Point(280, 24);
            this.cobSuchFelder.Name = "cobSuchFelder";
            this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
            this.cobSuchFelder.TabIndex = 1;
            this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
            // 
            // suchVerzögerungsTimer
            // 
            this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
            // 
            // SynapseSuchPanel
            // 
            this.Controls.Add(this.panel1);
            this.Name = "SynapseSuchPanel";
            this.Size = new System.Drawing.Size(392, 504);
            this.panel1.ResumeLayout(false);
            this.SynapseGroupBox.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
