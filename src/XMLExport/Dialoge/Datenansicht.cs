/*
 * Shows the records of one export area (articles, supplier catalogue or orders) in a list and lets
 * the user pick several of them. The constructor sets the column captions and fills the list
 * through DatenSelect, storing each row's id in the item's Tag. It then preselects items whose Tag
 * appears in the passed list. Pressing Übernehmen collects the Tags of the selected items into
 * xids, which is exposed through ids. Cancel closes without touching xids, so ids stays null
 * unless the accept button was used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;

using XMLExport.Verarbeitung;

namespace XMLExport.Dialoge
{
    /// <summary>
    /// Zusammenfassung für Datenanlsicht.
    /// </summary>
    public class Datenansicht : FenvitoBaseDialog
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private SuchPanel suchPanel1;
        private string exportbereich;
        /// <summary>
        /// Ids of the items selected when the user accepted; null until buÜbernehmen_Click runs.
        /// </summary>
        private ArrayList xids;
        private ColumnHeader id;
        private ColumnHeader Bez;
        private FenvitoListView lvDaten;
        private FenvitoButton buAbbrechen;
        private FenvitoButton buÜbernehmen;
        protected DB_Connection dbConn; 
        
        /// <summary>
        /// The passed ids are compared with item Tags, which hold the int id column of the
        /// DatenSelect result, so they must be boxed ints with matching values for preselection to
        /// work.
        /// </summary>
        public Datenansicht(string exportbereich, ArrayList ids)
        {
            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            InitializeComponent();

            // Listviews mit den entsprechenden Daten laden
            SetLVDataStructure(exportbereich);
            // The area name is kept and appended, translated, to the dialog caption.
            this.exportbereich = exportbereich;
            this.Text += Sprachtools.Translate("{0}", exportbereich);

            // bereits ausgewählte elemente auswählen
            if (ids != null)
            {
                // Runs after SetLVDataStructure, so the list is already filled when the selection
                // is applied.
                SelectItems(ids);
            }
        }

        /// <summary>
        /// Null after cancel or closing the window; otherwise a new list, possibly empty, of the
        /// selected Tags in list order.
        /// </summary>
        public ArrayList ids
        {
            get
            {
                return this.xids;
            }
        }

        /// <summary>
        /// Names der gewählten Liste setzen und Struktur der entsprechenden ListView setzen
        /// </summary>
        /// <param name="name"></param>
        private void SetLVDataStructure(string name)
        {
            // Modul für Data query (vgl. DatenSelect)
            int modul = - 1;
            // Namen der Spalten setzen
            lvDaten.Columns[0].Text = Sprachtools.Translate("{0}nummer", name);
			this.lvDaten.Columns[1].Text = Sprachtools.Translate("{0}bezeichnung", name);
            // Names are matched exactly and case-sensitively, for example "Artikel" gives module
            // 0. An unknown name leaves modul at -1, so DatenSelect runs no query, the list stays
            // empty and the generic "{0}nummer" captions remain.
            if (name.Equals("Artikel"))
            {
                modul = 0;
            }
            else if (name.Equals("Lieferantenkatalog"))
            {
                modul = 1;
            }
            else if (name.Equals("Bestellung"))
            {
                // Orders replace the generic captions with document number and supplier.
                lvDaten.Columns[0].Text = Sprachtools.Translate("Belegnummer");
                lvDaten.Columns[1].Text = Sprachtools.Translate("Lieferant");
                modul = 2;
            }
            InitData(modul);
        }

        /// <summary>
        /// selektierte elemente aus ArrayList auswählen
        /// </summary>
        /// <param name="ids"></param>
        private void SelectItems(ArrayList ids)
        {
            foreach (ListViewItem item in this.lvDaten.Items)
            {
                // ArrayList.Contains compares with Equals, so a boxed int 5 matches Tag 5 but a
                // boxed long 5 does not.
                if (ids.Contains(item.Tag))
                {
                    item.Selected = true;
                }
            }    
        }

        /// <summary>
        /// Datenbankabfrage, Datenbankwerte in ListView setzen
        /// </summary>
        /// <param name="modul"></param>
        private void InitData(int modul)
        {
            // DatenSelect runs its query in its constructor; the result table has the columns id,
            // nr and name.
            DatenSelect d = new DatenSelect(modul);
            // Datenbankwerte in ListView setzen
            foreach (System.Data.DataRow r in d.Ergebnis.Rows)
            {
                // Creates one empty subitem per column so that id.Index and Bez.Index are valid
                // before their texts are set.
                ListViewItem lvitem = new ListViewItem(new string[this.lvDaten.Columns.Count]);
                // The id is kept only in Tag; the visible columns show number and name. Example:
                // row (17, "A-100", "Schraube") gives Tag 17 and the texts "A-100" and "Schraube".
                lvitem.Tag = r[0];
                lvitem.SubItems[id.Index].Text = r[1].ToString();
                lvitem.SubItems[Bez.Index].Text = r[2].ToString();
                this.lvDaten.Items.Add(lvitem);
            }  
        }

        /// <summary>
        /// Abbrechen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buAbbrechen_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Auswahl übernehmen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buÜbernehmen_Click(object sender, System.EventArgs e)
        {
            // A fresh list on each acceptance, so an earlier result is replaced rather than
            // extended.
            this.xids = new ArrayList();
            for (int i = 0; i < this.lvDaten.Items.Count; i++)
            {
                if (lvDaten.Items[i].Selected)
                {
                    this.xids.Add(lvDaten.Items[i].Tag );
                }
            }
            this.Close();

        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Die einzelnen verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing && components != null)
                components.Dispose();
            
            base.Dispose(disposing);
        }
        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.suchPanel1 = new WindowsControlLibrary.SuchPanel();
            this.lvDaten = new WindowsControlLibrary.FenvitoListView();
            this.id = new System.Windows.Forms.ColumnHeader();
            this.Bez = new System.Windows.Forms.ColumnHeader();
            this.buAbbrechen = new WindowsControlLibrary.FenvitoButton();
            this.buÜbernehmen = new WindowsControlLibrary.FenvitoButton();
            this.SuspendLayout();
            // 
            // suchPanel1
            // 
            this.suchPanel1.Extended = true;
            this.suchPanel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.suchPanel1.Location = new System.Drawing.Point(8, 16);
            this.suchPanel1.Name = "suchPanel1";
            this.suchPanel1.Size = new System.Drawing.Size(672, 328);
            this.suchPanel1.TabIndex = 1001;
            // 
            // lvDaten
            // 
            this.lvDaten.AllowColumnReorder = true;
            this.lvDaten.BackColor = System.Drawing.SystemColors.Window;
            this.lvDaten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                      this.id,
                                                                                      this.Bez});
            this.lvDaten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvDaten.FullRowSelect = true;
            this.lvDaten.GridLines = true;
            this.lvDaten.HideSelection = false;
            this.lvDaten.Location = new System.Drawing.Point(0, 0);
            this.lvDaten.MultiSelect = true;
            this.lvDaten.Name = "lvDaten";
            this.lvDaten.Protected = false;
            this.lvDaten.Size = new System.Drawing.Size(696, 320);
            this.lvDaten.TabIndex = 1003;
            this.lvDaten.View = System.Windows.Forms.View.Details;
            // 
            // id
            // 
            this.id.Text = "Nr.";
            // 
            // Bez
            // 
            this.Bez.Text = "Bezeichnung";
            this.Bez.Width = 130;
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(128, 344);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(80, 24);
            this.buAbbrechen.TabIndex = 1004;
            this.buAbbrechen.Text = "&Abbrechen";
            this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
            // 
            // buÜbernehmen
            // 
            this.buÜbernehmen.Location = new System.Drawing.Point(16, 344);
            this.buÜbernehmen.Name = "buÜbernehmen";
            this.buÜbernehmen.Size = new System.Drawing.Size(96, 24);
            this.buÜbernehmen.TabIndex = 1005;
            this.buÜbernehmen.Text = "&Übernehmen";
            this.buÜbernehmen.Click += new System.EventHandler(this.buÜbernehmen_Click);
            // 
            // Datenansicht
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(698, 391);
            this.Controls.Add(this.buÜbernehmen);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.lvDaten);
            this.Controls.Add(this.suchPanel1);
            this.Name = "Datenansicht";
            this.Text = "Datenansicht";
            this.ResumeLayout(false);
        }
        #endregion
        #endregion    
    }
}
