/*
 * Shows the samples handed in through the Stichproben property as rows of a detail list view with
 * number, date and inspector columns. SucheBeginnen clears the list. When the base panel's user is
 * set, AbfrageBeginnen then adds one row per sample in list order and writes the row count into
 * the record label. Each row's Tag carries its Stichprobe, and ActiveListView hands the list view
 * to code that works through the SuchPanel base type. The search controls sit in a strip docked
 * above the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Benutzerverwaltung;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace QMModul.QDE.GUI
{
    /// <summary>
    /// Lists the samples assigned through Stichproben; the search text and mode are passed on but
    /// do not filter the list.
    /// </summary>
    public class StichprobenSuchPanel : SuchPanel
    {
        private const string AlleFelder = "Alle Felder";
        private const string Nummer = "Nummer";
        private const string Datum = "Datum";
        #region Variablen
        private IContainer components;

        private GroupBox groupBox1;
        private FenvitoListView lvStichproben;
        private ColumnHeader chNummer;
        private ColumnHeader chDatum;
        private GroupBox gbSuche;
        private FenvitoButton buErweitern;
        private FenvitoLabel lblDatensätze;
        private FenvitoComboBox cobSuchArt;
        private FenvitoTextBox tbSuche;
        private FenvitoLabel laSuche;
        private ColumnHeader chPrüfer;

        /// <summary>
        /// Starts empty so a search before assignment shows zero records instead of failing.
        /// </summary>
        private List<Stichprobe> stichproben;
        #endregion

        #region Konstruktoren
        /// <summary>
        /// Konstruktor
        /// </summary>
        public StichprobenSuchPanel()
        {
            this.InitializeComponent();
            // A later assignment through Stichproben replaces this empty list.
            stichproben = new List<Stichprobe>();
        }
        #endregion

        #region Steuerelemente
        /// <summary>
        /// Wird aufgerufen, wenn das Formular geschlossen wird
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
                this.components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialisiert das Formular
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lvStichproben = new WindowsControlLibrary.FenvitoListView();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chDatum = new System.Windows.Forms.ColumnHeader();
            this.chPrüfer = new System.Windows.Forms.ColumnHeader();
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.buErweitern = new WindowsControlLibrary.FenvitoButton();
            this.lblDatensätze = new WindowsControlLibrary.FenvitoLabel();
            this.cobSuchArt = new WindowsControlLibrary.FenvitoComboBox();
            this.tbSuche = new WindowsControlLibrary.FenvitoTextBox();
            this.laSuche = new WindowsControlLibrary.FenvitoLabel();
            this.groupBox1.SuspendLayout();
            this.gbSuche.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lvStichproben);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 82);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(768, 534);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Stichproben";
            // 
            // lvStichproben
            // 
            this.lvStichproben.AllowColumnReorder = true;
            this.lvStichproben.BackColor = System.Drawing.SystemColors.Window;
            this.lvStichproben.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chDatum,
            this.chPrüfer});
            this.lvStichproben.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvStichproben.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvStichproben.FullRowSelect = true;
            this.lvStichproben.GridLines = true;
            this.lvStichproben.HideSelection = false;
            this.lvStichproben.Location = new System.Drawing.Point(3, 17);
            this.lvStichproben.Name = "lvStichproben";
            this.lvStichproben.Protected = false;
            this.lvStichproben.Size = new System.Drawing.Size(762, 514);
            this.lvStichproben.TabIndex = 1;
            this.lvStichproben.UseCompatibleStateImageBehavior = false;
            this.lvStichproben.View = System.Windows.Forms.View.Details;
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nr";
            this.chNummer.Width = 61;
            // 
            // chDatum
            // 
            this.chDatum.Text = "Datum";
            this.chDatum.Width = 172;
            // 
            // chPrüfer
            // 
            this.chPrüfer.Text = "Prüfer";
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.buErweitern);
            this.gbSuche.Controls.Add(this.lblDatensätze);
            this.gbSuche.Controls.Add(this.cobSuchArt);
            this.gbSuche.Controls.Add(this.tbSuche);
            this.gbSuche.Controls.Add(this.laSuche);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(768, 82);
            this.gbSuche.TabIndex = 10;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(280, 50);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(96, 23);
            this.buErweitern.TabIndex = 3;
            this.buErweitern.Text = "Erweitern";
            this.buErweitern.UseVisualStyleBackColor = true;
            // 
            // lblDatensätze
            // 
            this.lblDatensätze.Location = new System.Drawing.Point(8, 50);
            this.lblDatensätze.Name = "lblDatensätze";
            this.lblDatensätze.Size = new System.Drawing.Size(82, 21);
            this.lblDatensätze.TabIndex = 2;
            this.lblDatensätze.Text = "Datensätze: 0";
            this.lblDatensätze.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobSuchArt
            // 
            this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchArt.Location = new System.Drawing.Point(280, 20);
            this.cobSuchArt.Name = "cobSuchArt";
            this.cobSuchArt.Size = new System.Drawing.Size(96, 23);
            this.cobSuchArt.TabIndex = 1;
            // 
            // tbSuche
            // 
            this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuche.Location = new System.Drawing.Point(88, 20);
            this.tbSuche.Name = "tbSuche";
            this.tbSuche.Size = new System.Drawing.Size(184, 21);
            this.tbSuche.TabIndex = 0;
            // 
            // laSuche
            // 
            this.laSuche.Location = new System.Drawing.Point(8, 20);
            this.laSuche.Name = "laSuche";
            this.laSuche.Size = new System.Drawing.Size(80, 21);
            this.laSuche.TabIndex = 0;
            this.laSuche.Text = "Suchbegriffe";
            this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // StichprobenSuchPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gbSuche);
            this.Name = "StichprobenSuchPanel";
            this.Size = new System.Drawing.Size(768, 616);
            this.groupBox1.ResumeLayout(false);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region Suchfunktion
        /// <summary>
        /// Lässt die Suche los
        /// </summary>
        public override void SucheBeginnen()
        {
            // Cleared first so repeated searches do not add duplicate rows.
            this.lvStichproben.Items.Clear();

            // Without a logged-in user the list stays empty and the record count is not updated.
            if (this.user != null)
            {
                this.AbfrageBeginnen(this.tbSuche.Text, this.cobSuchArt.Text);
            }
        }

        private void AbfrageBeginnen(string search, string art)
        {
            // The loop reads the field directly, so Stichproben must not be set to null before a
            // search.
            foreach (var stichprobe in stichproben)
            {
                // One empty subitem per column so the Index-based assignments below always hit an
                // existing cell.
                ListViewItem item = new ListViewItem(new string[lvStichproben.Columns.Count]);

                // Cells are addressed by each header's Index. That index stays fixed when the user
                // drags columns, since AllowColumnReorder changes only DisplayIndex.
                item.SubItems[chNummer.Index].Text = stichprobe.Nummer.ToString();
                // Date and time follow the current culture's short date and long time patterns,
                // joined by a comma and a space.
                item.SubItems[chDatum.Index].Text = stichprobe.Datum.ToShortDateString() + ", " + stichprobe.Datum.ToLongTimeString();
                // Samples without an inspector keep an empty Prüfer cell.
                if (stichprobe.Prüfer != null)
                    item.SubItems[chPrüfer.Index].Text = stichprobe.Prüfer.VollName;

                // The Tag holds the sample object so a selection leads back to it.
                item.Tag = stichprobe;
                lvStichproben.Items.Add(item);
            }
            // The count is passed as the {0} argument, so three samples give a count of 3. The
            // list was emptied just before, so the count equals the number of rows added here.
            lblDatensätze.Text = Sprachtools.Translate("Datensätze: {0}", lvStichproben.Items.Count);
        }

        /// <summary>
        /// Setzt den Fokus auf das Suchen-Textfeld
        /// </summary>
        public override void SuchfeldFokussieren()
        {
            tbSuche.Focus();
            // Focus alone does not place the caret; Select makes the text box ready for typing.
            tbSuche.Select();
        }
        #endregion
        #region Properties
        public override FenvitoListView ActiveListView
        {
            get
            {
                return lvStichproben;
            }
        }

        public List<Stichprobe> Stichproben
        {
            get { return stichproben; }
            // The caller's list is kept by reference, so later changes to it appear at the next
            // search.
            set { stichproben = value; }
        }
        #endregion
    }
}
