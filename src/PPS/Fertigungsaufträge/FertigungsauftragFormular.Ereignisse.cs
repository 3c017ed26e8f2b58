/*
 * Handles the menu commands, tab changes, filters and dialogs of the production order form, always
 * working on the order it currently shows. The close-out and completion commands first reload that
 * order, put it into edit mode, call the matching FertigungsauftragAktionen method and then
 * refresh the masks, the buttons and the search panel. The lower tabs fill their views only when
 * selected, and the positions and LEF tabs remove three stock and quantity tabs that the structure
 * tab puts back. The history filters mark the loaded history as stale and rerun the tab handler so
 * it can reload.
 */
namespace PPS.Fertigungsaufträge
{
    using FiBuModul;
    using FormularModul;
    using LagerModul;
    using LicenseLibrary;
    using Microsoft.Win32;
    using PPS;
    using PPS.Enumerations;
    using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung;
    using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;
    using PPS.Planung.Technologien;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using WindowsControlLibrary;
    using WindowsControlLibrary.BaseControls.ListViewControl;
    using WindowsControlLibrary.Logging;
    using Fenvito.Data;
    using Fenvito.Globalization;

    public partial class FertigungsauftragFormular : FenvitoBaseForm, IFertigungsauftragGetter
    {
        /// <summary>
        /// Reloads the order before entering edit mode, and refreshes the masks, buttons and search
        /// only if Aussteuern returns true. An ApplicationException is shown as a notification, and
        /// the finally block leaves edit mode on the current order in every case.
        /// </summary>
        private void miAussteuern(object sender, EventArgs e)
        {
            this.AktAuftragZumBearbeitenNeuLaden();
            Fertigungsauftrag datensatz = (Fertigungsauftrag) this.Datensatz;
            if (datensatz != null)
            {
                try
                {
                    datensatz.QueryEditmode();
                    if (FertigungsauftragAktionen.Aussteuern(datensatz))
                    {
                        base.MaskenLaden();
                        base.UpdateButtons();
                        base.SuchPanel.SucheBeginnen();
                    }
                }
                catch (ApplicationException exception)
                {
                    FenvitoEvents.Notification(exception);
                }
                finally
                {
                    // Runs after both success and failure, so the edit mode taken above is given
                    // up even after a notification.
                    this.aktAuftrag.LeaveEditmode();
                }
            }
        }

        /// <summary>
        /// Follows the same reload, edit mode and release steps as miAussteuern, but Abschliessen
        /// returns no result, so the form refreshes after every call that does not throw.
        /// </summary>
        private void miAbschliessen(object sender, EventArgs e)
        {
            this.AktAuftragZumBearbeitenNeuLaden();
            Fertigungsauftrag datensatz = (Fertigungsauftrag) this.Datensatz;
            if (datensatz != null)
            {
                try
                {
                    datensatz.QueryEditmode();
                    FertigungsauftragAktionen.Abschliessen(datensatz, this);
                    base.MaskenLaden();
                    base.UpdateButtons();
                    base.SuchPanel.SucheBeginnen();
                }
                catch (ApplicationException exception)
                {
                    FenvitoEvents.Notification(exception);
                }
                finally
                {
                    this.aktAuftrag.LeaveEditmode();
                }
            }
        }

        /// <summary>
        /// Opens the time overview without reloading the order or taking edit mode, and catches no
        /// exceptions. The masks, buttons and search are refreshed afterwards because the overview
        /// can change what the form shows.
        /// </summary>
        protected void miZeitübersicht(object sender, EventArgs e)
        {
            Fertigungsauftrag datensatz = (Fertigungsauftrag) this.Datensatz;
            if (datensatz != null)
            {
                FertigungsauftragAktionen.Zeitübersicht(datensatz);
                base.MaskenLaden();
                base.UpdateButtons();
                base.SuchPanel.SucheBeginnen();
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Detaches EditForm_Closed from each open edit form before the form closes, so those
            // forms no longer call back into it, then drops the list.
            if (this.formList != null)
            {
                foreach (FertigungsauftragEditForm form in this.formList)
                {
                    form.Closed -= new EventHandler(base.EditForm_Closed);
                }
                this.formList = null;
            }
            base.OnClosing(e);
        }

        private void ucFilterPersonal_AuswahlGeändert(object sender, EventArgs e)
        {
            // Clearing the flag marks the loaded history as stale. The tab handler, called here
            // with null sender and arguments, then sees that it has to load again.
            this.lvHistoryGeladen = false;
            this.tcFormular_SelectedIndexChanged(null, null);
        }

        private void ucHistoryMaschine_AuswahlGeändert(object sender, EventArgs e)
        {
            this.lvHistoryGeladen = false;
            this.tcFormular_SelectedIndexChanged(null, null);
        }

        private void cobFilterArbeitsgang_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.lvHistoryGeladen = false;
            this.tcFormular_SelectedIndexChanged(null, null);
        }

        private void lvBGLager_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clears the stock and serial-number fields when no row is selected or the list is
            // protected.
            if ((this.lvBGLager.SelectedItems.Count == 0) || this.lvBGLager.Protected)
            {
                this.ucBGLager.LagerBereich = null;
                this.ucBGSeriennr.WertEinheit = null;
            }
            FertigungsauftragPosition tag = null;
            if (this.lvBGLager.SelectedItems.Count != 0)
            {
                // The row's Tag holds the FertigungsauftragPosition, whose storage place and
                // serial quantity fill the two fields.
                tag = (FertigungsauftragPosition) this.lvBGLager.SelectedItems[0].Tag;
                this.ucBGLager.Lagerplatz = tag.Lagerplatz;
                this.ucBGSeriennr.WertEinheit = tag.SeriennrMenge;
            }
        }

        /// <summary>
        /// Only the visible text tab is filled. With no current order, or no technology for the
        /// short and long text, its text is cleared.
        /// </summary>
        private void tcMehrsprachentexte_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.tcMehrsprachentexte.SelectedTab == this.tabKurztext)
            {
                if ((this.aktAuftrag != null) && (this.aktAuftrag.Technologie != null))
                {
                    this.tabmsKurztext.MehrsprachenText = this.aktAuftrag.Technologie.KurzBeschreibung;
                }
                else
                {
                    this.tabmsKurztext.MehrsprachenText = null;
                }
            }
            if (this.tcMehrsprachentexte.SelectedTab == this.tabLangtext)
            {
                if ((this.aktAuftrag != null) && (this.aktAuftrag.Technologie != null))
                {
                    this.tabmsLangtext.MehrsprachenText = this.aktAuftrag.Technologie.LangBeschreibung;
                }
                else
                {
                    this.tabmsLangtext.MehrsprachenText = null;
                }
            }
            if (this.tcMehrsprachentexte.SelectedTab == this.tabBemerkungen)
            {
                // Remarks come from the order's own LangText and not from the technology, so they
                // need only a current order.
                if (this.aktAuftrag != null)
                {
                    this.tabmsBemerkungen.MehrsprachenText = this.aktAuftrag.LangText;
                }
                else
                {
                    this.tabmsBemerkungen.MehrsprachenText = null;
                }
            }
        }

        /// <summary>
        /// Shows the change history of the current order, keyed by its ID and labelled with its
        /// full number, as a modal dialog owned by the main window. Nothing happens if no order is
        /// loaded.
        /// </summary>
        protected override void ÄnderungsHistorie()
        {
            if (this.aktAuftrag != null)
            {
                using (PPSHistoryAnzeigeDialog dialog = new PPSHistoryAnzeigeDialog(HistoryTables.Fertigungsauftrag, this.aktAuftrag.ID, this.aktAuftrag.VolleNummer))
                {
                    dialog.ShowDialog(FenvitoBaseForm.MainWindow);
                }
            }
        }

        protected override void ÄnderungsÜbersicht()
        {
            // Shows the change overview for all production orders, so it does not need a current
            // order.
            using (PPSÄnderungsübersichtFormular formular = new PPSÄnderungsübersichtFormular(HistoryTables.Fertigungsauftrag))
            {
                formular.ShowDialog(FenvitoBaseForm.MainWindow);
            }
        }

        /// <summary>
        /// Rebuilds the LEF assignment list of the current order from scratch, with one row per
        /// info record, and clears the list when no order is loaded. Each row starts with one empty
        /// text per column, and each cell is found through its column header's Index, so the column
        /// order can change without breaking the mapping.
        /// </summary>
        private void LefZuordnungenAnzeigen()
        {
            this.lvLefZuordnungen.Items.Clear();
            if (this.aktAuftrag != null)
            {
                LEFfertigungsauftragInfo[] lefzInfos = LEFfertigungsauftragInfo.GetInfo(this.aktAuftrag.ID, this, false, LeitstandEFNutzereinstellungen.GetNutzereinstellungen(0)).ToArray();
                foreach (LEFfertigungsauftragInfo info in lefzInfos)
                {
                    ListViewItem item = new ListViewItem(new string[this.lvLefZuordnungen.Columns.Count]);
                    item.SubItems[this.chLEFpos.Index].Text = info.FapNummer;
                    item.SubItems[this.chLEFarbeitsgang.Index].Text = info.AgBezeichnung;
                    item.SubItems[this.chLEFagTyp.Index].Text = info.AgTyp;
                    item.SubItems[this.chLEFzuordnung.Index].Text = info.ZuordnungBezeichnung;
                    item.SubItems[this.chLEFzuordnungTyp.Index].Text = info.ZuordnungsTyp;
                    item.SubItems[this.chLEFbezeichnung.Index].Text = info.LefzBezeichnung;
                    // DateTime.MinValue and negative counts mean no value, and those cells stay
                    // empty.
                    if (info.Start > DateTime.MinValue)
                    {
                        item.SubItems[this.chLEFstart.Index].Text = info.Start.ToString();
                    }
                    if (info.Ende > DateTime.MinValue)
                    {
                        item.SubItems[this.chLEFende.Index].Text = info.Ende.ToString();
                    }
                    if (info.BruttoMinuten >= 0)
                    {
                        // The minutes are multiplied by 60 before formatting, so 90 minutes are
                        // passed on as 5400, and checked arithmetic throws on overflow.
                        item.SubItems[this.chLEFbrutto.Index].Text = WertEinheit.Time2String(checked(info.BruttoMinuten * new decimal(60)), PPS.PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
                    }
                    if (info.NettoMinuten >= 0)
                    {
                        item.SubItems[this.chLEFnetto.Index].Text = WertEinheit.Time2String(checked(info.NettoMinuten * new decimal(60)), PPS.PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
                    }
                    if (info.AnzahlAK >= 0)
                    {
                        item.SubItems[this.chLEFak.Index].Text = info.AnzahlAK.ToString();
                    }
                    this.lvLefZuordnungen.Items.AddOptimiert(item);
                }
                // Rows are added with AddOptimiert, and this call after the loop makes them
                // visible.
                this.lvLefZuordnungen.Items.ShowAddedListViewItems();
            }
        }

        /// <summary>
        /// Does nothing unless the order, its technology, its main position and that position's
        /// target quantity all exist. Each other tab loads its view only when it is selected.
        /// </summary>
        private void OnTabPageSelchanged(object sender, EventArgs e)
        {
            if (((this.aktAuftrag != null) && (this.aktAuftrag.Technologie != null)) && ((this.aktAuftrag.HauptPosition != null) && (this.aktAuftrag.HauptPosition.SollMenge != null)))
            {
                if ((this.tcUnten.SelectedTab == this.tabPositionen) || (this.tcUnten.SelectedTab == this.tabLEF))
                {
                    this.lvPositionen.FertigungsauftragAnzeigen(this.aktAuftrag);
                    // The positions and LEF tabs hide the stock overview, stock structure and
                    // quantity tabs, and the structure tab is renamed accordingly.
                    this.tcUnten.TabPages.Remove(this.tabMenge);
                    this.tcUnten.TabPages.Remove(this.tabLagerÜ);
                    this.tcUnten.TabPages.Remove(this.tabLagerStruktur);
                    this.tabStruktur.Text = "Mengenübersicht";
                    if (this.tcUnten.SelectedTab == this.tabLEF)
                    {
                        this.LefZuordnungenAnzeigen();
                    }
                }
                else if (this.tcUnten.SelectedTab == this.tabStruktur)
                {
                    // The presence of the quantity tab shows whether the three tabs are in the
                    // control. They are put back at indexes 1 to 3 so they keep their order behind
                    // the structure tab.
                    if (!this.tcUnten.TabPages.Contains(this.tabMenge))
                    {
                        this.tcUnten.TabPages.Insert(1, this.tabLagerÜ);
                        this.tcUnten.TabPages.Insert(2, this.tabLagerStruktur);
                        this.tcUnten.TabPages.Insert(3, this.tabMenge);
                    }
                    this.tabStruktur.Text = "Strukturstückliste";
                    this.ucStruktur.FertigungsauftragAnzeigen(this.aktAuftrag, MengenAuswertArt.StrukturStückliste);
                }
                else if (this.tcUnten.SelectedTab == this.tabMenge)
                {
                    this.ucMengen.FertigungsauftragAnzeigen(this.aktAuftrag, MengenAuswertArt.MengenStückliste);
                }
                else if (this.tcUnten.SelectedTab == this.tabLagerÜ)
                {
                    this.ucLager.FertigungsauftragAnzeigen(this.aktAuftrag, MengenAuswertArt.LagerÜbersicht);
                }
                else if (this.tcUnten.SelectedTab == this.tabLagerStruktur)
                {
                    this.ucLagerStruktur.FertigungsauftragAnzeigen(this.aktAuftrag, MengenAuswertArt.LagerStrukturÜbersicht);
                }
            }
        }

        private void buBDEKorrektur_Click(object sender, EventArgs e)
        {
            if (this.aktAuftrag != null)
            {
                using (PPS.Fertigungsaufträge.BDE.BDEKorrekturDialog dialog = new PPS.Fertigungsaufträge.BDE.BDEKorrekturDialog(this.aktAuftrag, true))
                {
                    // The dialog's result is checked before it is shown, and a result of Abort
                    // here means the dialog is never displayed.
                    if (dialog.DialogResult != DialogResult.Abort)
                    {
                        dialog.ShowDialog(this);
                        if (dialog.DialogResult == DialogResult.OK)
                        {
                            base.MaskenLaden();
                            base.UpdateButtons();
                            // After a confirmed correction, the first entry of the changes
                            // drop-down is enabled.
                            this.buÄnderungen.DropDownMenu.MenuItems[0].Enabled = true;
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show(Sprachtools.Translate("Kein Auftrag ausgewählt."), Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Time values are formatted up to the largest time unit set in the PPS setup. All other
        /// values are shown as plain numbers.
        /// </summary>
        private string WertString(WertEinheit we)
        {
            if (we.AktEinheit.Kategorie == EinheitKategorie.Zeit)
            {
                return WertEinheit.Time2String(we, PPS.PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
            }
            return Fenvito.Format.NKSMinAnzeige(we.Wert);
        }

        /// <summary>
        /// Shrinks the two group boxes so they end above their splitters, with a minimum height of
        /// 70. For example, a height of 400 gives 140 for gbMenge if splitFaktura starts below 140,
        /// while a height of 300 gives 40, which is raised to 70.
        /// </summary>
        private void tcFormular_Resize(object sender, EventArgs e)
        {
            if ((this.tcFormular.Height - 260) < this.splitFaktura.Location.Y)
            {
                this.gbMenge.Size = new Size(this.gbMenge.Size.Width, Math.Max(70, checked(this.tcFormular.Height - 260)));
            }
            if ((this.tcFormular.Height - 200) < this.spZeiterfassung.Location.Y)
            {
                // The width is taken from groupBox4, and the height is what remains after 216
                // pixels and groupBox4's own height are taken off.
                this.gbZeitenKosten.Size = new Size(this.groupBox4.Size.Width, Math.Max(70, checked((this.tcFormular.Height - 216) - this.groupBox4.Size.Height)));
            }
        }

        /// <summary>
        /// Returns the loaded order if its ID matches, so no second copy is built. Otherwise it
        /// loads the order by ID, and any exception while loading gives null, which callers must
        /// handle.
        /// </summary>
        public Fertigungsauftrag GetFertigungsauftrag(int faid)
        {
            if ((this.aktAuftrag != null) && (this.aktAuftrag.ID == faid))
            {
                return this.aktAuftrag;
            }
            try
            {
                return new Fertigungsauftrag(faid);
            }
            catch
            {
                return null;
            }
        }
    }
}
