/*
 * Shows a task's resources in an upper list and their logged project hours in a lower list. Laden
 * keeps references to the caller's collections and fills both lists. Selecting a resource filters
 * the hours list to that resource. Adding and editing go through dialogs, and deleting asks for
 * confirmation first. Each successful change writes to the collections, refreshes the affected
 * rows and raises Änderung. Two flags record which list the user touched last, so the public
 * Löschen deletes from that list.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito;
using Fenvito.Globalization;

#endregion

namespace ProjektModul.Ressourcen
{
    public class RessourcenListView : FenvitoUserControl
    {



        #region Felder

        private RessourcenCollection ressourcen;
        private ProjektstundenCollection stunden;
        private int projektID;
        private System.Windows.Forms.GroupBox groupBox3;
        private int aufgabenID;
        /// <summary>
        /// Together with isProjektStundenLV, this is set by clicks and selection changes in either
        /// list. Löschen reads both flags to pick a list, then clears them.
        /// </summary>
        private bool isRessourcenLV = false;
        private bool isProjektStundenLV = false;
        

        #endregion

        #region Controls

        private EditableListView lvRessourcen;
        private System.Windows.Forms.ColumnHeader chMAName;
        private System.Windows.Forms.ColumnHeader chMAVName;
        private System.Windows.Forms.ColumnHeader chMASoll;
        private System.Windows.Forms.ColumnHeader chMAIst;
        private System.Windows.Forms.ColumnHeader chMASaldo;
        private WindowsControlLibrary.EditableListView lvProjektstunden;
        private System.Windows.Forms.ColumnHeader chStunden;
        private System.Windows.Forms.ColumnHeader chDatum;
        private System.Windows.Forms.ColumnHeader chBemerkungen;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private FenvitoSplitter splRessourcenUndStunden;
        private System.Windows.Forms.ColumnHeader chVorname;
        private System.Windows.Forms.ColumnHeader chNachname;
        private System.ComponentModel.Container components;

        #endregion

        #region Ereignisse

        /// <summary>
        /// Raised after each successful add, edit or delete in either list.
        /// </summary>
        public event EventHandler Änderung;

        private void OnÄnderung()
        {
            // Skipped when nothing is subscribed.
            if (Änderung != null) Änderung(this, EventArgs.Empty);
        }

        #endregion

        #region Konstruktoren

        public RessourcenListView()
        {
            InitializeComponent();

            // The array is sized to the column count and indexed by each header's Index, so it
            // stays correct if the designer's column order changes.
            FenvitoColumnTypes[] types = new FenvitoColumnTypes[lvRessourcen.Columns.Count];
            types[chMAName.Index] = FenvitoColumnTypes.Text;
            types[chMAVName.Index] = FenvitoColumnTypes.Text;
            types[chMASaldo.Index] = FenvitoColumnTypes.Menge;
            types[chMAIst.Index] = FenvitoColumnTypes.Menge;
            types[chMASoll.Index] = FenvitoColumnTypes.Menge;
            lvRessourcen.SetColumnTypes(types);

            types = new FenvitoColumnTypes[lvProjektstunden.Columns.Count];
                        types[chStunden.Index] = FenvitoColumnTypes.Menge;
            types[chBemerkungen.Index] = FenvitoColumnTypes.Text;
            types[chDatum.Index] = FenvitoColumnTypes.Datum;
            lvProjektstunden.SetColumnTypes(types);


        }

        #endregion

        #region Methoden

        /// <summary>
        /// The collections are held by reference, not copied. Adds and removes made here change the
        /// caller's collections.
        /// </summary>
        /// <summary>Locks both lists (true) or opens them for editing (false).</summary>
        public void SetEdit(bool gesperrt)
        {
            lvRessourcen.Protected = gesperrt;
            lvProjektstunden.Protected = gesperrt;
        }

        /// <summary>
        /// Neuladen and every add or delete work on the stored collections, so this must run before
        /// the lists are used. New resources take projektID and aufgabenID from here.
        /// </summary>
        public void Laden(int projektID, int aufgabenID, RessourcenCollection ressourcen, ProjektstundenCollection stunden)
        {
            this.ressourcen = ressourcen;
            this.stunden = stunden;
            this.projektID = projektID;
            this.aufgabenID = aufgabenID;
            Neuladen();
        }

        private void Neuladen()
        {
            // Rebuilds all rows. Each item starts with one empty string per column so
            // UpdateRessourcenItem can write subitems by index. The Tag holds the Ressource that
            // later edits and deletes read back.
            lvRessourcen.Empty();

            foreach (Ressource ressource in ressourcen) {
                ListViewItem lvi = new ListViewItem(new String[lvRessourcen.Columns.Count]);
                lvi.Tag = ressource;
                UpdateRessourcenItem(lvi);
                lvRessourcen.Items.Add(lvi);
            }
            // The hours list is rebuilt to match the resource list's current selection.
            ProjektstundenLaden();

        }

        /// <summary>
        /// Rewrites the text of existing rows without rebuilding them, so the selection stays. Hour
        /// changes call this to bring Soll, Ist and Saldo up to date.
        /// </summary>
        private void RessourcenAktualisieren()
        {
            foreach (ListViewItem lvi in lvRessourcen.Items) {
                UpdateRessourcenItem(lvi);
            }
        }

        #endregion

        #region Designer Generated Code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lvRessourcen = new EditableListView();
            this.chMAName = new System.Windows.Forms.ColumnHeader();
            this.chMAVName = new System.Windows.Forms.ColumnHeader();
            this.chMASoll = new System.Windows.Forms.ColumnHeader();
            this.chMAIst = new System.Windows.Forms.ColumnHeader();
            this.chMASaldo = new System.Windows.Forms.ColumnHeader();
            this.lvProjektstunden = new WindowsControlLibrary.EditableListView();
            this.chNachname = new System.Windows.Forms.ColumnHeader();
            this.chVorname = new System.Windows.Forms.ColumnHeader();
            this.chStunden = new System.Windows.Forms.ColumnHeader();
            this.chDatum = new System.Windows.Forms.ColumnHeader();
            this.chBemerkungen = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.splRessourcenUndStunden = new WindowsControlLibrary.FenvitoSplitter();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvRessourcen
            // 
            this.lvRessourcen.AllowColumnReorder = true;
            this.lvRessourcen.BackColor = System.Drawing.SystemColors.Window;
            this.lvRessourcen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chMAName,
            this.chMAVName,
            this.chMASoll,
            this.chMAIst,
            this.chMASaldo});
            this.lvRessourcen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvRessourcen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvRessourcen.FullRowSelect = true;
            this.lvRessourcen.GridLines = true;
            this.lvRessourcen.HideSelection = false;
            this.lvRessourcen.ItemActivateAktion = WindowsControlLibrary.ItemActivateAktion.Bearbeiten;
            this.lvRessourcen.Location = new System.Drawing.Point(3, 17);
            this.lvRessourcen.Name = "lvRessourcen";
            this.lvRessourcen.Protected = false;
            this.lvRessourcen.Size = new System.Drawing.Size(522, 252);
            this.lvRessourcen.TabIndex = 1;
            this.lvRessourcen.UseCompatibleStateImageBehavior = false;
            this.lvRessourcen.View = System.Windows.Forms.View.Details;
            this.lvRessourcen.ItemLöschen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvRessourcen_ItemLöschen);
            this.lvRessourcen.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvRessourcen_ItemHinzufügen);
            this.lvRessourcen.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lvRessourcen_gewaehlt);
            this.lvRessourcen.SelectedIndexChanged += new System.EventHandler(this.lvRessourcen_SelectedIndexChanged);
            this.lvRessourcen.ItemBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.lvRessourcen_ItemBearbeiten);
            // 
            // chMAName
            // 
            this.chMAName.Text = "Name";
            this.chMAName.Width = 130;
            // 
            // chMAVName
            // 
            this.chMAVName.Text = "Vorname";
            this.chMAVName.Width = 128;
            // 
            // chMASoll
            // 
            this.chMASoll.Text = "Soll";
            this.chMASoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMASoll.Width = 80;
            // 
            // chMAIst
            // 
            this.chMAIst.Text = "Ist";
            this.chMAIst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMAIst.Width = 91;
            // 
            // chMASaldo
            // 
            this.chMASaldo.Text = "Saldo";
            this.chMASaldo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMASaldo.Width = 86;
            // 
            // lvProjektstunden
            // 
            this.lvProjektstunden.AllowColumnReorder = true;
            this.lvProjektstunden.BackColor = System.Drawing.SystemColors.Window;
            this.lvProjektstunden.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNachname,
            this.chVorname,
            this.chStunden,
            this.chDatum,
            this.chBemerkungen});
            this.lvProjektstunden.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvProjektstunden.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvProjektstunden.FullRowSelect = true;
            this.lvProjektstunden.GridLines = true;
            this.lvProjektstunden.HideSelection = false;
            this.lvProjektstunden.ItemActivateAktion = WindowsControlLibrary.ItemActivateAktion.Bearbeiten;
            this.lvProjektstunden.Location = new System.Drawing.Point(3, 17);
            this.lvProjektstunden.Name = "lvProjektstunden";
            this.lvProjektstunden.Protected = false;
            this.lvProjektstunden.Size = new System.Drawing.Size(516, 288);
            this.lvProjektstunden.TabIndex = 3;
            this.lvProjektstunden.UseCompatibleStateImageBehavior = false;
            this.lvProjektstunden.View = System.Windows.Forms.View.Details;
            this.lvProjektstunden.ItemLöschen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvProjektstunden_ItemLöschen);
            this.lvProjektstunden.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvProjektstunden_ItemHinzufügen);
            this.lvProjektstunden.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lvProjektstunden_gewaehlt);
            this.lvProjektstunden.ItemBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.lvProjektstunden_ItemBearbeiten);
            this.lvProjektstunden.SelectedIndexChanged += new System.EventHandler(this.lvProjektstunden_SelectedIndexChanged);
            // 
            // chNachname
            // 
            this.chNachname.Text = "Name";
            this.chNachname.Width = 132;
            // 
            // chVorname
            // 
            this.chVorname.Text = "Vorname";
            this.chVorname.Width = 127;
            // 
            // chStunden
            // 
            this.chStunden.Text = "Stunden";
            this.chStunden.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chDatum
            // 
            this.chDatum.Text = "Datum";
            this.chDatum.Width = 90;
            // 
            // chBemerkungen
            // 
            this.chBemerkungen.Text = "Bemerkungen";
            this.chBemerkungen.Width = 243;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lvRessourcen);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(528, 272);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Ressourcen";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBox3);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 272);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(528, 328);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Stunden";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lvProjektstunden);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(3, 17);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(522, 308);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Zeiterfassung";
            // 
            // splRessourcenUndStunden
            // 
            this.splRessourcenUndStunden.Dock = System.Windows.Forms.DockStyle.Top;
            this.splRessourcenUndStunden.Location = new System.Drawing.Point(0, 272);
            this.splRessourcenUndStunden.MinExtra = 50;
            this.splRessourcenUndStunden.MinSize = 50;
            this.splRessourcenUndStunden.Name = "splRessourcenUndStunden";
            this.splRessourcenUndStunden.Size = new System.Drawing.Size(528, 15);
            this.splRessourcenUndStunden.TabIndex = 8;
            this.splRessourcenUndStunden.TabStop = false;
            // 
            // RessourcenListView
            // 
            this.Controls.Add(this.splRessourcenUndStunden);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "RessourcenListView";
            this.Size = new System.Drawing.Size(528, 600);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Ressourcen

        #region Events

        private void lvRessourcen_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            RessourcenHinzufügen();
        }

        private void lvRessourcen_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            RessourcenBearbeiten();
        }

        private void lvRessourcen_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            RessourcenLöschen();
        }

        #endregion

        #region ListItems

        private void UpdateRessourcenItem(ListViewItem lvi)
        {
            Ressource ressource = lvi.Tag as Ressource;
            // Rows without a Ressource in Tag are left unchanged.
            if (ressource == null) return;
            lvi.SubItems[chMAName.Index].Text = ressource.Mitarbeiter.Kontaktdaten.Nachname;
            lvi.SubItems[chMAVName.Index].Text = ressource.Mitarbeiter.Kontaktdaten.Vorname;
            lvi.SubItems[chMASoll.Index].Text = ressource.SollStunden.ToString("n2");
            lvi.SubItems[chMAIst.Index].Text = ressource.IstStunden.ToString("n2");
            // Example: Soll 10.00 and Ist 12.50 give a Saldo of -2.50, which is shown in bold red.
            decimal saldo = ressource.SollStunden-ressource.IstStunden;
            lvi.SubItems[chMASaldo.Index].Text = saldo.ToString("n2");
            if(saldo < 0M)
            {
                // WinForms applies subitem fonts and colors only when UseItemStyleForSubItems is
                // false.
                lvi.UseItemStyleForSubItems=false;
                lvi.SubItems[chMASaldo.Index].Font = new Font(lvi.Font,FontStyle.Bold);
                lvi.SubItems[chMASaldo.Index].ForeColor = Color.Red;
            }
            else
            {
                // Resets the style, so a row whose Saldo returns to zero or above loses the red
                // bold marking from an earlier refresh.
                lvi.UseItemStyleForSubItems=false;
                lvi.SubItems[chMASaldo.Index].Font = lvi.Font;
                lvi.SubItems[chMASaldo.Index].ForeColor = lvi.ForeColor;
            }
        }

        #endregion

        #region Buttons

        private void RessourcenHinzufügen()
        {
            // The new resource joins the collection only once its dialog has saved it (OK).
            Ressource ressource = new Ressource(projektID, aufgabenID);
            RessourcenDialog ressourcenDialog = new RessourcenDialog(ressource);         
            if (ressourcenDialog.ShowDialog() == DialogResult.OK)
            {
                ressourcen.Add(ressource);
                Neuladen();
                OnÄnderung();
            }
        }

        private void RessourcenBearbeiten()
        {
            // Editing does nothing without a selected row that carries a Ressource.
            if (lvRessourcen.SelectedItems.Count == 0) return;
            if (lvRessourcen.SelectedItems[0].Tag == null) return;
            Ressource ressource = (Ressource)lvRessourcen.SelectedItems[0].Tag;         
            RessourcenDialog ressourcenDialog = new RessourcenDialog(ressource);    
            if (ressourcenDialog.ShowDialog() == DialogResult.OK)
            {
                // Only the selected row is refreshed from its Tag object. Other rows are left as
                // they are.
                UpdateRessourcenItem(lvRessourcen.SelectedItems[0]);
                OnÄnderung();
            }
        }

        /// <summary>
        /// Only a mouse click sets this flag; a selection change sets it as well.
        /// </summary>
        private void lvRessourcen_gewaehlt(object sender, MouseEventArgs e)
        {
            isRessourcenLV =true;
            isProjektStundenLV = false;
        }

        private void lvProjektstunden_gewaehlt(object sender, MouseEventArgs e)
        {
            isRessourcenLV = false ;
            isProjektStundenLV = true;
        }

        /// <summary>
        /// Deletes from whichever list was touched last. If neither flag is set, nothing happens.
        /// Both flags are cleared afterwards, so a second call needs a new click or selection
        /// first.
        /// </summary>
        public void Löschen()
        {
            if (isRessourcenLV == true && isProjektStundenLV == false) RessourcenLöschen();
            if(isRessourcenLV == false && isProjektStundenLV == true) ProjektstundenLöschen();
            isRessourcenLV= false;
            isProjektStundenLV= false;
        }

        private void RessourcenLöschen()
        {
            // Same guard as for editing: nothing happens without a selected row that carries a
            // Ressource.
            if (lvRessourcen.SelectedItems.Count == 0) return;
            if (lvRessourcen.SelectedItems[0].Tag == null) return;
            try
                {
                    Ressource ressource = (Ressource)lvRessourcen.SelectedItems[0].Tag;
                    // Per the confirmation text, deleting a resource also deletes its logged
                    // hours, in storage and in the hours collection and list.
                    if (MessageBox.Show(Sprachtools.Translate("Möchten Sie diesen Mitarbeiter wirklich aus dem Projekt entfernen und seine Projektstunden löschen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo) == DialogResult.Yes) {
                        ressource.Delete();
                        // The loop runs backwards because Remove shifts later entries down. With 3
                        // entries, removing index 2 and then index 1 skips nothing.
                        for (int i = stunden.Count - 1; i >= 0; i--)
                            if (stunden[i].Ressource.ID == ressource.ID) { stunden[i].Delete(); stunden.Remove(stunden[i]); }
                        ressourcen.Remove(ressource);
                        lvRessourcen.DeleteItem(ressource);
                        OnÄnderung();
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the deletes is reported under the "Löschen" caption.
                    // Steps completed before the exception are not undone here.
                    FenvitoEvents.Notification(ex, Sprachtools.Translate("Löschen"));
                }               
        }
        #endregion

        #endregion

        #region Stunden


        private void lvRessourcen_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Selecting a resource reloads the hours list filtered to that resource.
            ProjektstundenLaden();
            isRessourcenLV = true;
            isProjektStundenLV= false;
        }

        private void lvProjektstunden_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            isRessourcenLV = false;
            isProjektStundenLV = true;
        }

        /// <summary>
        /// Gives the Tag of the first selected resource row, or null when nothing is selected.
        /// </summary>
        private Ressource GewählteRessource
        {
            get
            {
                if (lvRessourcen.SelectedItems.Count == 0) return null;
                return (Ressource)lvRessourcen.SelectedItems[0].Tag;
            }
        }

        private void ProjektstundenLaden()
        {
            lvProjektstunden.Empty();

            Ressource res = GewählteRessource;
            // New hours can only be added while a resource is selected, because new entries are
            // built for GewählteRessource.
            lvProjektstunden.AllowNew = GewählteRessource != null;
            foreach (Projektstunde lz in stunden) {
                // With no selection, every hour is listed. Otherwise only matching IDs are listed;
                // for example, a resource with ID 7 shows only entries whose Ressource.ID is 7.
                if (res == null || res.ID == lz.Ressource.ID) {
                    ListViewItem lvi = new ListViewItem(new String[lvProjektstunden.Columns.Count]);
                    lvi.Tag = lz;
                    UpdateProjektstundenItem(lvi);
                    lvProjektstunden.Items.Add(lvi);
                }
            }

        }


        private void UpdateProjektstundenItem(ListViewItem lvi)
        {
            // The cast expects every row's Tag to be a Projektstunde, which ProjektstundenLaden
            // guarantees.
            Projektstunde ls = (Projektstunde)lvi.Tag;
            lvi.SubItems[chVorname.Index].Text = ls.Ressource.Mitarbeiter.Kontaktdaten.Vorname;
            lvi.SubItems[chNachname.Index].Text = ls.Ressource.Mitarbeiter.Kontaktdaten.Nachname;
            lvi.SubItems[chBemerkungen.Index].Text = ls.Bemerkungen;
            lvi.SubItems[chDatum.Index].Text = Format.Date(ls.Datum);
            lvi.SubItems[chStunden.Index].Text = Format.Menge(ls.Stunden);
        }

        #region Events

        private void lvProjektstunden_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            // Editing does nothing without a selected row that carries an entry.
            if (lvProjektstunden.SelectedItems.Count == 0) return;
            if (lvProjektstunden.SelectedItems[0].Tag == null) return;
            Projektstunde ls = (Projektstunde)lvProjektstunden.SelectedItems[0].Tag;
            StundenHinzufügenDialog StundenHinzufügenDialog = new StundenHinzufügenDialog(ls);         
            if (StundenHinzufügenDialog.ShowDialog() == DialogResult.OK)
            {
                UpdateProjektstundenItem(lvProjektstunden.SelectedItems[0]);
                // A changed entry can affect the hour totals, so the resource rows are refreshed
                // as well.
                RessourcenAktualisieren();
                OnÄnderung();
            }
        }

        private void lvProjektstunden_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            // The new entry joins the collection only once its dialog has saved it (OK).
            Projektstunde lz = new Projektstunde(GewählteRessource);
            StundenHinzufügenDialog StundenHinzufügenDialog = new StundenHinzufügenDialog(lz);         
            if (StundenHinzufügenDialog.ShowDialog() == DialogResult.OK)
            {
                stunden.Add(lz);
                // Rebuilding the list keeps the current resource filter applied to the new entry.
                ProjektstundenLaden();
                RessourcenAktualisieren();
                OnÄnderung();
            }
        }

        private void lvProjektstunden_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            ProjektstundenLöschen();
        }

        #endregion

        #region Buttons

        private void ProjektstundenLöschen()
        {
            // Deleting does nothing without a selected row that carries an entry.
            if (lvProjektstunden.SelectedItems.Count == 0) return;
            if (lvProjektstunden.SelectedItems[0].Tag == null) return;
                try
                {
                    Projektstunde ls = (Projektstunde)lvProjektstunden.SelectedItems[0].Tag;
                    if (MessageBox.Show(Sprachtools.Translate("Möchten Sie diese Projektstundenzuordnung wirklich löschen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo) == DialogResult.Yes) {
                        // The entry is deleted, then removed from the shared collection, then
                        // removed from the list, and finally the resource totals are refreshed.
                        ls.Delete();
                        stunden.Remove(ls);
                        lvProjektstunden.DeleteItem(ls);
                        RessourcenAktualisieren();
                        OnÄnderung();
                    }
                }
                catch (Exception ex)
                {
                    FenvitoEvents.Notification(ex, Sprachtools.Translate("Löschen"));
                }               
            
        }
        #endregion
        #endregion
    }
}
