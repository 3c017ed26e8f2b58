/*
 * Keeps a list of dates, held as the picker's text, that the user adds and removes in a dialog,
 * with the field daten and the list view lvDaten kept as mirrors of each other. Each operation
 * writes one of the two and then rebuilds the other from it. Adding appends the picker text to
 * daten and redraws the view. Removing rebuilds daten from the view without the focused entry's
 * text. Loading from outside fills the view and copies it into daten, and reading copies the view
 * into daten before returning it. The Ok and Abbrechen buttons close the dialog with the OK and
 * Abort results.
 */
#region USING

using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using PPS;
using PPS.Ressourcen;
using PPS.Planung;
using PPS.Planung.Arbeitsgänge;
using PPS.Stammdaten;
using Stammdaten;
using WindowsControlLibrary;
using Fenvito.Globalization;

#endregion

namespace Import.FenvitoProjektTechnologieImport.Auswahlformulare
{
    /// <summary>
    /// Dialog that keeps a list of date strings to leave out of the technology import; callers load
    /// it with ListViewVonAußenBeschreiben and read it back with ListViewVonAußenLesen.
    /// </summary>
    public class Technologieauswahl : Form
    {
        /// <summary>
        /// Holds the dates as the picker's display text, not as DateTime values, so entries compare
        /// and sort as strings.
        /// </summary>
        private ArrayList daten=new ArrayList();

        private Button buEntfernen;
        private Button buAusschließen;
        private ColumnHeader chMandantennummer;
        private ImageList imageList;
        private GroupBox gbDatenausschließen;
        private ListView lvDaten;
        private WinFormsDateTimePicker dtpDatum;
        private FenvitoLabel lblDatum;
        private Button buOk;
        private Button buAbbrechen;
        private ToolTip toolTip;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The list view sorts ascending and allows only one selected row, and the two image
        /// buttons have no text, only icons from the image list's resource stream.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Technologieauswahl));
            this.gbDatenausschließen = new System.Windows.Forms.GroupBox();
            this.lblDatum = new WindowsControlLibrary.FenvitoLabel();
            this.dtpDatum = new WindowsControlLibrary.WinFormsDateTimePicker();
            this.buEntfernen = new System.Windows.Forms.Button();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.buAusschließen = new System.Windows.Forms.Button();
            this.lvDaten = new System.Windows.Forms.ListView();
            this.chMandantennummer = new System.Windows.Forms.ColumnHeader();
            this.buOk = new System.Windows.Forms.Button();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.gbDatenausschließen.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbDatenausschließen
            // 
            this.gbDatenausschließen.Controls.Add(this.lblDatum);
            this.gbDatenausschließen.Controls.Add(this.dtpDatum);
            this.gbDatenausschließen.Controls.Add(this.buEntfernen);
            this.gbDatenausschließen.Controls.Add(this.buAusschließen);
            this.gbDatenausschließen.Controls.Add(this.lvDaten);
            this.gbDatenausschließen.Location = new System.Drawing.Point(16, 8);
            this.gbDatenausschließen.Name = "gbDatenausschließen";
            this.gbDatenausschließen.Size = new System.Drawing.Size(360, 232);
            this.gbDatenausschließen.TabIndex = 6;
            this.gbDatenausschließen.TabStop = false;
            this.gbDatenausschließen.Text = "Daten ausschließen";
            // 
            // lblDatum
            // 
            this.lblDatum.Location = new System.Drawing.Point(16, 56);
            this.lblDatum.Name = "lblDatum";
            this.lblDatum.Size = new System.Drawing.Size(64, 24);
            this.lblDatum.TabIndex = 7;
            this.lblDatum.Text = "Datum:";
            // 
            // dtpDatum
            // 
            this.dtpDatum.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDatum.Location = new System.Drawing.Point(88, 56);
            this.dtpDatum.Name = "dtpDatum";
            this.dtpDatum.Size = new System.Drawing.Size(88, 20);
            this.dtpDatum.TabIndex = 6;
            // 
            // buEntfernen
            // 
            this.buEntfernen.ImageIndex = 0;
            this.buEntfernen.ImageList = this.imageList;
            this.buEntfernen.Location = new System.Drawing.Point(136, 152);
            this.buEntfernen.Name = "buEntfernen";
            this.buEntfernen.Size = new System.Drawing.Size(40, 32);
            this.buEntfernen.TabIndex = 5;
            // 
            // imageList
            // 
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // buAusschließen
            // 
            this.buAusschließen.ImageIndex = 1;
            this.buAusschließen.ImageList = this.imageList;
            this.buAusschließen.Location = new System.Drawing.Point(136, 112);
            this.buAusschließen.Name = "buAusschließen";
            this.buAusschließen.Size = new System.Drawing.Size(40, 32);
            this.buAusschließen.TabIndex = 4;
            // 
            // lvDaten
            // 
            this.lvDaten.AllowColumnReorder = true;
            this.lvDaten.BackColor = System.Drawing.SystemColors.Window;
            this.lvDaten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                       this.chMandantennummer});
            this.lvDaten.FullRowSelect = true;
            this.lvDaten.GridLines = true;
            this.lvDaten.HideSelection = false;
            this.lvDaten.Location = new System.Drawing.Point(192, 32);
            this.lvDaten.MultiSelect = false;
            this.lvDaten.Name = "lvDaten";
            this.lvDaten.Size = new System.Drawing.Size(160, 176);
            this.lvDaten.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvDaten.TabIndex = 0;
            this.lvDaten.View = System.Windows.Forms.View.Details;
            // 
            // chMandantennummer
            // 
            this.chMandantennummer.Text = "Außgeschlossene Daten";
            this.chMandantennummer.Width = 156;
            // 
            // buOk
            // 
            this.buOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOk.Location = new System.Drawing.Point(184, 248);
            this.buOk.Name = "buOk";
            this.buOk.Size = new System.Drawing.Size(88, 24);
            this.buOk.TabIndex = 9;
            this.buOk.Text = "Ok";
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.buAbbrechen.Location = new System.Drawing.Point(288, 248);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(88, 24);
            this.buAbbrechen.TabIndex = 8;
            this.buAbbrechen.Text = "Abbrechen";
            // 
            // Technologieauswahl
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(392, 285);
            this.Controls.Add(this.buOk);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.gbDatenausschließen);
            this.Name = "Technologieauswahl";
            this.Text = "Erweiterte Einstellungen";
            this.gbDatenausschließen.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public Technologieauswahl()
        {
            InitializeComponent();
            // The handlers are attached after InitializeComponent, because the buttons exist only
            // once it has run.
            this.buAusschließen.Click += new EventHandler(buAusschließen_Click);
            this.buEntfernen.Click += new EventHandler(buEntfernen_Click);

            // The tooltip texts go through Sprachtools.Translate, unlike the designer texts above,
            // which are set as they stand.
            this.toolTip.SetToolTip(this.buAusschließen,Sprachtools.Translate("Datum ausschließen"));
            this.toolTip.SetToolTip(this.buEntfernen,Sprachtools.Translate("Datum aus der Ausschlußliste löschen"));
            this.toolTip.SetToolTip(this.lvDaten,Sprachtools.Translate("Enthält Daten die vom Technologieimport ausgeschlossen werden"));
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // components owns the image list and the tooltip, so disposing it releases both.
                if( this.components != null )
                {
                    this.components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #region PRIVATE METHODEN
        private void DatenListViewFüllen()
        {
            lvDaten.Items.Clear();
            // Rebuilds the list view wholly from daten; the view sorts ascending, so its order may
            // differ from the order in daten.
            foreach (string x in daten)
                lvDaten.Items.Add(x);
        }

        #endregion
        #region PUBLIC METHODEN

        /// <summary>
        /// Writes the view only and then copies it into daten; a null or empty list leaves both
        /// empty.
        /// </summary>
        public void ListViewVonAußenBeschreiben(ArrayList externe)
        {
            // Clearing first means a load replaces the earlier entries instead of adding to them.
            lvDaten.Items.Clear();
            if (externe!=null && externe.Count>0)
            {
                foreach (string str in externe)
                {
                    lvDaten.Items.Add(str);
                }
            }
            DatenRefresh();
        }

        /// <summary>
        /// Makes daten a copy of the view's texts in view order, so daten follows the view and not
        /// the other way round.
        /// </summary>
        private void DatenRefresh()
        {
            if (daten!=null && daten.Count>0)
                daten.Clear();
            // Copying only after the clear keeps daten empty when the view is empty.
            if (lvDaten.Items.Count>0)
            {
                foreach (System.Windows.Forms.ListViewItem lvi in lvDaten.Items)
                {
                    daten.Add(lvi.Text);
                }
            }
        }

        /// <summary>
        /// Returns the live field, not a copy; a later click or refresh changes the list the caller
        /// holds.
        /// </summary>
        public System.Collections.ArrayList ListViewVonAußenLesen()
        {
            // Because daten is refreshed from the view first, the caller gets the entries in the
            // view's ascending text order, not by date value.
            DatenRefresh();
            return daten;
        }
        #endregion
        #region EVENTS

        private void buAusschließen_Click(object sender, System.EventArgs e)
        {
            // No duplicate check, so the same date can be added more than once.
            daten.Add(dtpDatum.Text);
            // The whole view is rebuilt after each add, so its ascending sort places the new
            // entry.
            DatenListViewFüllen();
        }

        private void buEntfernen_Click(object sender, System.EventArgs e)
        {
            // The focused item, not the selection, decides what is removed; if none is focused,
            // the user is told so and both lists stay unchanged.
            if (lvDaten.FocusedItem != null)
            {
                // Builds a new list rather than clearing, so a list handed out earlier by
                // ListViewVonAußenLesen keeps its old contents.
                daten=new ArrayList();
                foreach (ListViewItem lvi in lvDaten.Items)
                {
                    // Matches by text, so every entry equal to the focused date is removed,
                    // including duplicates.
                    if (lvDaten.FocusedItem.Text!=lvi.Text)
                        daten.Add(lvi.Text);
                }
                DatenListViewFüllen();
            }
            else
            {
                FenvitoEvents.Notification(Sprachtools.Translate("Sie haben kein zu löschendes Datum ausgewählt."),Sprachtools.Translate("Hinweis"));
                return;
            }
        }
        #endregion
    }
}
