/*
 * Lists the document positions of a base evaluation mask, narrowed to the article chosen in
 * ucFlArtikel, an optional production order and a set of order-status checkboxes. The constructor
 * adapts the inherited layout, adds an order column with a context menu, collapses the mask and
 * restores the user's saved checkbox states. The checkbox handlers and the order picker share the
 * suspendSearch flag. While it is set, they can change several checkboxes without each change
 * firing its own reload. They then recompute SuchStatus, pass it to the order picker and call
 * updateData. updateData rebuilds the list through getBelegPositionGenerator, which passes the
 * picked article, the order ID, the status array and the technologies flag. Checkbox states are
 * saved per form type when the window handle is destroyed.
 */
using Fenvito.Globalization;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using WindowsControlLibrary.SpecialControls;
using Benutzerverwaltung;
using PPS.Fertigungsaufträge.Enum;
using PPS.Fertigungsaufträge;
using ArtikelModul;
using BelegeModul;
using System.Collections;

namespace PPS.Produktionsartikel
{
    using Fertigungsauftrag = PPS.Fertigungsaufträge.Fertigungsauftrag; // PPS.Fertigungsauftrag is also a namespace (its print options)

    public partial class FremdleistungArtikelHistorieMaske : ArtikelModul.AuswertungMaske, IPPSFremdleistungHistorieMaske
    {
        #region Variabeln
        /// <summary>
        /// Backing field for both LadenProdArtDaten and the Variante override, so the base class
        /// reads whatever LadenProdArtDaten stored.
        /// </summary>
        private ArtikelModul.Artikel variante = null;

        /// <summary>
        /// While true, updateData only sets mussNeuLaden and every checkbox handler returns at
        /// once. This lets code set checkboxes in code without each CheckedChanged triggering
        /// another handler or a reload.
        /// </summary>
        private bool suspendSearch;
        #endregion

        #region Konstruktoren
        public FremdleistungArtikelHistorieMaske() : base(true)
        {
            InitializeComponent();

            // The summary panel is taken out of the layout, which is why UpdateZusammenfassung
            // below does nothing.
            panelMain.Controls.Remove(this.panelZus);

            // The column is appended after the inherited ones. Its Index is what
            // lvBelege_QueryItem and miFAöffnen_Click use to find the order sub-item of a row.
            this.chFAuftrag = new ColumnHeader();
            this.chFAuftrag.Text = "Fertigungsauftrag";
            this.lvBelege.Columns.Add(this.chFAuftrag);

            // Width 0 hides these inherited columns while keeping them, so the base class can
            // still fill their sub-items.
            chSTLEinzelpreis.Width = 0;
            chSTLGesamtpreis.Width = 0;
            chSTLPOS.Width = 0;
            chStlNummer.Width = 0;
            
            miFAöffnen = new MenuItem();
            miFAöffnen.Index = 0;
            miFAöffnen.Text = "Fertigungsauftrag öffnen";
            miFAöffnen.Click += new EventHandler(miFAöffnen_Click);
            kontextMenü = new ContextMenu();
            kontextMenü.MenuItems.Add(miFAöffnen);

            lvBelege.ContextMenu = kontextMenü;

            // extended is set to true only so the following buErweit_Click flips it to false, and
            // the mask starts collapsed at height 116.
            isArtikel = true;
            suspendSearch = false;
            extended = true;
            buErweit_Click(null, null);

            // The picker gets the status filter once the saved settings are loaded.
            BenutzerEinstellungenLaden();
        }
        #endregion

        #region Eventhandler

        #region Basics
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Saved before the base call, while the checkboxes still exist in their final state.
            BenutzerEinstellungenSpeichern();
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// CheckBoxen für User speichern.
        /// </summary>
        private void BenutzerEinstellungenSpeichern()
        {
            // The keys are scoped by this.GetType() and must match those read in
            // BenutzerEinstellungenLaden. cbOffeneBelege is stored under "cbNurOffene".
            User.Current.SetBoolValue(this.GetType(), "cbEingesteuert", this.cbEingesteuert.Checked);
            User.Current.SetBoolValue(this.GetType(), "cbAusgesteuert", this.cbAusgesteuert.Checked);
            User.Current.SetBoolValue(this.GetType(), "cbAbgeschlossen", this.cbAbgeschlossen.Checked);
            User.Current.SetBoolValue(this.GetType(), "cbAndere", this.cbAndere.Checked);
            User.Current.SetBoolValue(this.GetType(), "cbTechnologien", this.cbTechnologien.Checked);
            User.Current.SetBoolValue(this.GetType(), "cbNurOffene", this.cbOffeneBelege.Checked);
        }

        /// <summary>
        /// CheckBoxen für User laden.
        /// </summary>
        private void BenutzerEinstellungenLaden()
        {
            // The previous value is restored afterwards rather than cleared, so a caller that had
            // already suspended the search stays suspended. Setting Checked fires the
            // CheckedChanged handlers, which return early while the flag is set.
            bool warSuspendiert = suspendSearch;
            suspendSearch = true;
            this.cbEingesteuert.Checked = User.Current.GetBoolValue(this.GetType(), "cbEingesteuert", true);
            this.cbAusgesteuert.Checked = User.Current.GetBoolValue(this.GetType(), "cbAusgesteuert", true);
            this.cbAbgeschlossen.Checked = User.Current.GetBoolValue(this.GetType(), "cbAbgeschlossen", false);
            this.cbAndere.Checked = User.Current.GetBoolValue(this.GetType(), "cbAndere", true);
            this.cbTechnologien.Checked = User.Current.GetBoolValue(this.GetType(), "cbTechnologien", false);
            this.cbOffeneBelege.Checked = User.Current.GetBoolValue(this.GetType(), "cbNurOffene", true);
            suspendSearch = warSuspendiert;
            // SuchStatus is computed once, after all the checkboxes have their loaded values.
            ucFAuftrag.SuchStatus = this.SuchStatus;
        }
        #endregion

        #region IPPSFremdleistungHistorieMaske Member
        /// <summary>
        /// Only stores the variant; no reload is started here.
        /// </summary>
        public void LadenProdArtDaten(Artikel aktuelleVariante)
        {
            this.variante = aktuelleVariante;
        }

        protected override Artikel Variante
        {
            get
            {
                return this.variante;
            }
            set
            {
                this.variante = value;
            }
        }
        #endregion

        #region Kernzeug

        protected override BelegPositionGenerator getBelegPositionGenerator()
        {
            // The order ID passed is 0 when no order is picked. cbTechnologien.Checked is passed
            // as the last argument.
            return new BelegPositionGenerator(bereich, this.Projekt,
                ((BelegTypWrapper)cobBelegArt.SelectedItem).BelegTyp, this.DateVon, this.DateBis, this.GeschäftspartnerGruppe,
                this.ArtikelGruppe, this.Artikel, ucFlArtikel.Artikel, this.Stückliste, this.Geschäftspartner, cbOffeneBelege.Checked,
                cbStückliste.Checked, false, isArtikel, true, ucFAuftrag.Fertigungsauftrag == null ? 0 : ucFAuftrag.Fertigungsauftrag.ID, SuchStatus, cbTechnologien.Checked);
        }

        protected override void updateData(object sender, EventArgs e)
        {
            // During loading or a suspended batch, the request is only remembered in mussNeuLaden,
            // so a later call can reload.
            if (isLoading || suspendSearch)
            {
                mussNeuLaden = true;
                return;
            }

            try
            {
                mussNeuLaden = false;
                // EndWait sits in finally, so the wait indicator ends even when UpdateLvBelege
                // throws.
                Toolkit.BeginWait();
                UpdateLvBelege(false);
            }
            finally
            {
                Toolkit.EndWait();
            }
        }

        private void miFAöffnen_Click(object sender, EventArgs e)
        {
            if (lvBelege.SelectedItems.Count > 0)
            {
                // The Tag is null for rows where lvBelege_QueryItem found no eArt, that is, rows
                // with no linked order.
                if (lvBelege.SelectedItems[0].SubItems[chFAuftrag.Index].Tag == null)
                {
                    MessageBox.Show(Sprachtools.Translate("Diesem Beleg ist kein Fertigungsauftrag zugeordnet."), Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                try
                {
                    Fertigungsauftrag fa;
                    int faID = (int)lvBelege.SelectedItems[0].SubItems[chFAuftrag.Index].Tag;

                    // If the row's order is the one already loaded in the picker, that instance is
                    // reused instead of being loaded again by ID.
                    if (this.ucFAuftrag.AuftragID == faID)
                    {
                        fa = this.ucFAuftrag.Fertigungsauftrag;
                    }
                    else
                    {
                        fa = new Fertigungsauftrag(faID);
                    }

                    // Called on the order before it is handed to the edit form, which is then
                    // opened as an MDI child.
                    fa.QueryEditmode();
                    FertigungsauftragEditForm faMaske = new FertigungsauftragEditForm(fa);
                    MdiHelper.AddChild(faMaske);
                }
                catch (Exception ex)
                {
                    // Failures while loading or opening the order are reported through
                    // FenvitoEvents.Notification and do not propagate out of the menu click.
                    FenvitoEvents.Notification(ex);
                }
            }
        }

        protected override void lvBelege_QueryItem(ListViewItem lvi, DataRecordEx rd)
        {
            base.lvBelege_QueryItem(lvi, rd);
            // Only rows with an eArt value get order text and a Tag. The text is the order-type
            // abbreviation for eArt, followed directly by aAuftragNummer.
            if (!rd.IsDBNull("eArt"))
            {
                lvi.SubItems[chFAuftrag.Index].Text = FertigungsauftragArt.GetAuftragArtKürzel(rd.GetInt32("eArt")) + rd.GetNullsafeString("aAuftragNummer");
                lvi.SubItems[chFAuftrag.Index].Tag = rd.GetNullsafeInt("auftragID");
            }
        }
        #endregion

        #region erweitern
        /// <summary>
        /// Maske erweitern bzw. verkleinern
        /// </summary>
        protected override void buErweit_Click(object sender, EventArgs e)
        {
            // The extended state is toggled. Height 176 puts gbPositionen at top 184, and height
            // 116 puts it at 124.
            this.extended = !this.extended;

            if (this.extended)
            {
                this.gbAnzeigeoptionen.Height = 176;
                this.gbPositionen.Top = this.gbAnzeigeoptionen.Height + 8;
                this.buErweit.Text = Sprachtools.Translate("Verringern");
                this.buErweit.ImageIndex = 1;
            }
            else
            {
                this.gbAnzeigeoptionen.Height = 116;
                this.gbPositionen.Top = this.gbAnzeigeoptionen.Height + 8;
                this.buErweit.Text = Sprachtools.Translate("Erweitern");
                this.buErweit.ImageIndex = 0;
            }

            this.laArtikelkategorie.Visible = this.extended;
            this.lbLieferantenKat.Visible = this.extended;
            this.ucArtGruppe.Visible = this.extended;
            this.ucGruppe.Visible = this.extended;
            this.cbEingesteuert.Visible = this.extended;
            this.cbAusgesteuert.Visible = this.extended;
            this.cbAbgeschlossen.Visible = this.extended;
            this.cbAndere.Visible = this.extended;
            this.cbTechnologien.Visible = this.extended;

            // This visibility depends only on Protected, not on extended.
            this.cbOffeneBelege.Visible = !this.cbOffeneBelege.Protected;

            this.Refresh();
            this.PerformLayout();
        }
        #endregion

        #region Controls

        private void ucFAuftrag_AuswahlGeändert(object sender, EventArgs e)
        {
            // Returns at once when the change came from code inside a suspended batch.
            if (suspendSearch)
                return;

            suspendSearch = true;
            // Choosing an order clears cbTechnologien and checks the box for that order's status.
            // For example, an Ausgesteuert order picked while only cbEingesteuert is checked also
            // checks cbAusgesteuert, so SuchStatus then holds two IDs and the picker's filter
            // includes the chosen order.
            if (ucFAuftrag.Fertigungsauftrag != null)
            {
                cbTechnologien.Checked = false;
                FertigungsauftragStatus status = ucFAuftrag.Fertigungsauftrag.Status;
                if (status == FertigungsauftragStatus.Eingesteuert)
                {
                    if (!cbEingesteuert.Checked)
                        cbEingesteuert.Checked = true;
                }
                else if (status == FertigungsauftragStatus.Ausgesteuert)
                {
                    if (!cbAusgesteuert.Checked)
                        cbAusgesteuert.Checked = true;
                }
                else if (status == FertigungsauftragStatus.Abgeschlossen)
                {
                    if (!cbAbgeschlossen.Checked)
                        cbAbgeschlossen.Checked = true;
                }
                else
                {
                    if (!cbAndere.Checked)
                        cbAndere.Checked = true;
                }
                ucFAuftrag.SuchStatus = SuchStatus;
            }
            // The flag is cleared before updateData, otherwise updateData would only set
            // mussNeuLaden. updateData runs even when the order was cleared.
            suspendSearch = false;
            updateData(null, null);
        }

        private void cbEingesteuert_CheckedChanged(object sender, EventArgs e)
        {
            if (suspendSearch)
                return;
            suspendSearch = true;
            // If this change unchecked the last of the five boxes, it is checked again, so at
            // least one box stays checked. The same pattern repeats in the four handlers below.
            if (noCheckBoxChecked)
                cbEingesteuert.Checked = true;
            ucFAuftrag.SuchStatus = SuchStatus;
            suspendSearch = false;
            updateData(null, null);
        }

        private void cbAusgesteuert_CheckedChanged(object sender, EventArgs e)
        {
            if (suspendSearch)
                return;
            suspendSearch = true;
            if (noCheckBoxChecked)
                cbAusgesteuert.Checked = true;
            ucFAuftrag.SuchStatus = SuchStatus;
            suspendSearch = false;
            updateData(null, null);
        }

        private void cbAbgeschlossen_CheckedChanged(object sender, EventArgs e)
        {
            if (suspendSearch)
                return;
            suspendSearch = true;
            if (noCheckBoxChecked)
                cbAbgeschlossen.Checked = true;
            ucFAuftrag.SuchStatus = SuchStatus;
            suspendSearch = false;
            updateData(null, null);
        }

        private void cbAndere_CheckedChanged(object sender, EventArgs e)
        {
            if (suspendSearch)
                return;
            suspendSearch = true;
            if (noCheckBoxChecked)
                cbAndere.Checked = true;
            ucFAuftrag.SuchStatus = SuchStatus;
            suspendSearch = false;
            updateData(null, null);
        }

        private void cbTechnologien_CheckedChanged(object sender, EventArgs e)
        {
            if (suspendSearch)
                return;
            suspendSearch = true;
            if (noCheckBoxChecked)
                cbTechnologien.Checked = true;
            ucFAuftrag.SuchStatus = SuchStatus;
            suspendSearch = false;
            updateData(null, null);
        }

        /// <summary>
        /// Covers all five checkboxes, including cbTechnologien, whereas SuchStatus looks only at
        /// the four status boxes.
        /// </summary>
        private bool noCheckBoxChecked
        {
            get
            {
                return !cbEingesteuert.Checked && !cbAusgesteuert.Checked && !cbAbgeschlossen.Checked
                    && !cbAndere.Checked && !cbTechnologien.Checked;
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// When all four status boxes are checked, it returns an empty array. When none of them are
        /// checked (only Technologien), it returns { -1 }. Otherwise it returns the status IDs. For
        /// example, Eingesteuert plus Andere gives Eingesteuert, Erstellt, Terminiert and
        /// Disponiert, four IDs in all.
        /// </summary>
        private int[] SuchStatus
        {
            get
            {
                if (cbEingesteuert.Checked && cbAusgesteuert.Checked && cbAbgeschlossen.Checked && cbAndere.Checked)
                    return new int[0];
                else if (!cbEingesteuert.Checked && !cbAusgesteuert.Checked && !cbAbgeschlossen.Checked && !cbAndere.Checked)
                    return new int[] { -1 };
                else
                {
                    ArrayList koll = new ArrayList();
                    if (cbEingesteuert.Checked)
                        koll.Add(FertigungsauftragStatus.Eingesteuert.ID);
                    if (cbAusgesteuert.Checked)
                        koll.Add(FertigungsauftragStatus.Ausgesteuert.ID);
                    if (cbAbgeschlossen.Checked)
                        koll.Add(FertigungsauftragStatus.Abgeschlossen.ID);
                    if (cbAndere.Checked)
                    {
                        koll.Add(FertigungsauftragStatus.Erstellt.ID);
                        koll.Add(FertigungsauftragStatus.Terminiert.ID);
                        koll.Add(FertigungsauftragStatus.Disponiert.ID);
                    }
                    // ToArray(typeof(int)) needs every boxed element to be an int, or the cast
                    // fails.
                    return (int[])koll.ToArray(typeof(int));
                }
            }
        }

        /// <summary>
        /// Left empty because the constructor removes panelZus.
        /// </summary>
        public override void UpdateZusammenfassung()
        {
            //kein Zusammenfassungsbereich, nichts zu tun.
        }
    }
}
