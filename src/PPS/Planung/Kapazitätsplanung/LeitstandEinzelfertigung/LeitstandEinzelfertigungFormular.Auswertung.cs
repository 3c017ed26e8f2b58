/*
 * Builds a plan-versus-actual evaluation of times and costs for production orders and shows it in
 * list views. buAuswerten_Click turns the filter controls into IDs and merges order IDs from
 * assignments and machine time records into one sorted list. It then loads the details per order
 * and passes everything to AuswertungFA.Init, keeping the result in the shared field auswertungen.
 * AuswertungAnzeigen rebuilds lvFA from that field, adds a sum row and tries to restore the
 * earlier selections. The ...2Lvi methods write one evaluation object into a row, picking values
 * by the period and filter checkboxes and by the ratio-or-difference option.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using GeschäftspartnerModul;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using Fenvito.Globalization;



namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    public partial class LeitstandEinzelfertigungFormular : FenvitoBaseForm, IFertigungsauftragGetter
    {
        /// <summary>
        /// Runs the whole evaluation, from reading the filters to showing the result, while the
        /// button is disabled.
        /// </summary>
        private void buAuswerten_Click(object sender, EventArgs e)
        {
            // Guards against a second run while one is in progress, because the button is only
            // disabled for the duration of a run.
            if (!this.buAuswerten.Enabled)
            {
                return;
            }
            // Disabled before the work starts and re-enabled at the end of the method, after both
            // the success path and the error path.
            this.buAuswerten.Enabled = false;
            // Each filter ID below is 0 when the matching control has no selection. The loaders
            // receive these zeros unchanged.
            int agID = (this.uc_Arbeitsgang.Arbeitsgang == null) ? 0 : this.uc_Arbeitsgang.Arbeitsgang.ID;
            int faID = (this.uc_FA.Fertigungsauftrag == null) ? 0 : this.uc_FA.Fertigungsauftrag.ID;
            if (!((object)this.uc_Auftrag.Beleg == null))
            {
                ((IDatabaseRow)this.uc_Auftrag.Beleg).ID.GetType();
            }
            int gpID = ((object)this.uc_Kunde.Kunde == null) ? 0 : ((Geschäftspartner)this.uc_Kunde.Kunde).ID;
            // The machine control holds a resource, but the loaders want the LEF machine ID, so
            // the resource ID is mapped through LoadLEFmaschineID. It stays 0 when no machine is
            // chosen.
            int lefMaschID = (this.uc_Maschine.Ressource == null) ? 0 : PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschine.LoadLEFmaschineID(((IDatabaseRow)this.uc_Maschine.Ressource).ID);
            // The article variant filter comes from the technology's base article default variant.
            // It is forced to 0 whenever a production order is chosen or any link in that chain is
            // null, so an explicit order takes over this filter.
            int artvID = (this.uc_Technologie.Technologie == null || this.uc_FA.Fertigungsauftrag != null || (object)this.uc_Technologie.Technologie.BasisArtikel == null || (object)this.uc_Technologie.Technologie.BasisArtikel.DefaultVariante == null) ? 0 : this.uc_Technologie.Technologie.BasisArtikel.DefaultVariante.ID;
            try
            {
                // The progress bar is disposed in both the try path and the catch path, so it does
                // not remain open after a failure.
                ProgressDialogAsync.StartProgressbar(base.ParentForm, Sprachtools.Translate("Auswertung gestartet..."));
                // Sorted by production order ID. Both loaders below write into this same list, so
                // the orders found through assignments and those found through machine time
                // records are merged before anything else is loaded.
                SortedList<int, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung.LEFlightWeightFertigungsauftrag> faObjects = new SortedList<int, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung.LEFlightWeightFertigungsauftrag>();
                // The end date is pushed to one minute before the next day. When dt_Bis holds
                // midnight, the range therefore covers that whole day up to 23:59. The same end
                // value is used in the next two calls, so all three steps share one period.
                Datenklassen.LefZuordnung.LEFzuordnung.LadeFaIDs(faObjects, this.dt_Von.Value, this.dt_Bis.Value.AddDays(1.0).AddMinutes(-1.0), gpID, agID, artvID, faID, lefMaschID, this, this.userSettings);
                Datenklassen.LEFmaschZeiterfassung.LadeFaIDs(faObjects, this.dt_Von.Value, this.dt_Bis.Value.AddDays(1.0).AddMinutes(-1.0), gpID, agID, artvID, faID, lefMaschID);                
                // Loads the assignments for exactly the collected order IDs and groups them into
                // one list per order, keyed like faObjects.
                SortedList<int, List<Datenklassen.LefZuordnung.LEFzuordnung>> LEFzuordnungen = PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung.LEFzuordnung.AufFertigungsaufträgeAufteilen(
                    PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung.LEFzuordnung.ZurAuswertungLaden(faObjects.Keys, this, this.userSettings, true, true));
                // Machine time records for the same order IDs, also grouped per order, so Init can
                // match them to the assignments by key.
                SortedList<int, List<Datenklassen.ExtendedLEFmaschZeiterfassung>> LEFmaschZeiterfassung = Datenklassen.LEFmaschZeiterfassung.NachFertigungsaaufträgenSortiertLaden(faObjects.Keys);
                // Combines orders, assignments and time records with the same period and the
                // operation and machine filters. The result replaces the shared field that
                // AuswertungAnzeigen reads.
                this.auswertungen = Auswertung.AuswertungFA.Init(faObjects, LEFzuordnungen, LEFmaschZeiterfassung, this.dt_Von.Value, this.dt_Bis.Value.AddDays(1.0).AddMinutes(-1.0), agID, lefMaschID, null);
                this.AuswertungAnzeigen();
                ProgressDialogAsync.DisposeProgressbar();
            }
            catch (Exception exe)
            {
                // On any failure, the stored result and all four list views are emptied, so no
                // figures from an earlier run remain next to the error.
                ProgressDialogAsync.DisposeProgressbar();
                this.auswertungen = null;
                this.lvAG.Items.Clear();
                this.lvFA.Items.Clear();
                this.lvMO.Items.Clear();
                this.lvBelege.Items.Clear();
                ErrorDialog ed = new ErrorDialog
                (
                    exe, 
                    Sprachtools.Translate("Fehler"), 
                    Sprachtools.Translate("Bei der Auswertung ist ein Fehler aufgetreten.")
                );
                ed.ExitOnButtonClick=false;
                ed.ShowDialog();
            }
            // Reached after both the try path and the catch path, so the button becomes usable
            // again after a failed run too.
            this.buAuswerten.Enabled = true;
        }

        /// <summary>
        /// Rebuilds the order list from auswertungen and then tries to select again the order,
        /// operation, month and document row that were selected before. Each is remembered by a key
        /// (order ID, index, month, document position ID) and not by the item itself, because all
        /// items are recreated.
        /// </summary>
        private void AuswertungAnzeigen()
        {
            // These defaults stand for no selection: 0, 0UL and DateTime.MinValue.
            int selFaID = 0;
            ulong selAGindex = 0UL;
            DateTime selMonat = DateTime.MinValue;
            int selBelegPosID = 0;
            if (this.lvFA.SelectedItems.Count > 0)
            {
                selFaID = ((Auswertung.AuswertungFA)this.lvFA.SelectedItems[0].Tag).FaID;
            }
            if (this.lvAG.SelectedItems.Count > 0)
            {
                selAGindex = ((Auswertung.AuswertungAG)this.lvAG.SelectedItems[0].Tag).Index;
            }
            if (this.lvMO.SelectedItems.Count > 0)
            {
                selMonat = ((Auswertung.AuswertungMO)this.lvMO.SelectedItems[0].Tag).Monat;
            }
            if (this.lvBelege.SelectedItems.Count > 0)
            {
                selBelegPosID = ((Auswertung.AuswertungBeleg)this.lvBelege.SelectedItems[0].Tag).BelegPosID;
            }
            // All four lists are cleared before the early return, so an empty or missing result
            // leaves blank lists instead of stale rows.
            this.lvAG.Items.Clear();
            this.lvFA.Items.Clear();
            this.lvMO.Items.Clear();
            this.lvBelege.Items.Clear();
            if (this.auswertungen == null || this.auswertungen.Count == 0)
            {
                return;
            }
            ListViewItem lv;
            foreach (PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung.AuswertungFA auswertung in this.auswertungen.Values)
            {
                // The string array has one entry per column, so every SubItems[column.Index]
                // access in the ...2Lvi methods finds a sub-item.
                lv = new ListViewItem(new string[this.lvFA.Columns.Count]);
                // Without this, WinForms would ignore the per-cell ForeColor, Font and BackColor
                // set in AuswertungFA2Lvi and apply the item's own style to every cell.
                lv.UseItemStyleForSubItems = false;
                this.AuswertungFA2Lvi(auswertung, lv, false);
                this.lvFA.Items.AddOptimiert(lv);
            }
            lv = new ListViewItem(new string[this.lvFA.Columns.Count]);
            lv.UseItemStyleForSubItems = false;
            // The sum row is built and added only when there is more than one order. With a single
            // order it would repeat that order's row, and the item created above is then not used.
            if (this.auswertungen.Count > 1)
            {
                this.AuswertungFA2Lvi(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung.AuswertungFA.BerechnneSummeneintrag(this.auswertungen.Values), lv, false);
                this.lvFA.Items.AddOptimiert(lv);
            }
            // Added items are shown first and then sorted, so the selection search below runs over
            // the final order of the items.
            this.lvFA.Items.ShowAddedListViewItems();
            this.lvFA.SortBy();
            // The first row whose order ID equals the saved one is selected and scrolled into
            // view. If no row matches, nothing is selected.
            foreach (ListViewItem lvi2 in this.lvFA.Items)
            {
                if (((Auswertung.AuswertungFA)lvi2.Tag).FaID == selFaID)
                {
                    lvi2.Selected = true;
                    lvi2.EnsureVisible();
                    break;
                }
            }
            // Matches the saved operation index against the items that lvAG holds at this point,
            // using the same first-match rule as the order list.
            foreach (ListViewItem lvi in this.lvAG.Items)
            {
                if (((Auswertung.AuswertungAG)lvi.Tag).Index == selAGindex)
                {
                    lvi.Selected = true;
                    lvi.EnsureVisible();
                    break;
                }
            }
            // Months are compared by exact DateTime equality against the saved month.
            foreach (ListViewItem lvi3 in this.lvMO.Items)
            {
                if (((Auswertung.AuswertungMO)lvi3.Tag).Monat == selMonat)
                {
                    lvi3.Selected = true;
                    lvi3.EnsureVisible();
                    break;
                }
            }
            foreach (ListViewItem lvi3 in this.lvBelege.Items)
            {
                if (((Auswertung.AuswertungBeleg)lvi3.Tag).BelegPosID == selBelegPosID)
                {
                    lvi3.Selected = true;
                    lvi3.EnsureVisible();
                    break;
                }
            }
        }

        /// <summary>
        /// Shows a UTC time in local time. Any value outside the LeitstandEF MINDATE..MAXDATE
        /// range, bounds included, becomes an empty string, so placeholder dates show as blank
        /// cells.
        /// </summary>
        private string ToLocalString(DateTime utc)
        {
            if (utc >= LeitstandEF.MINDATE && utc <= LeitstandEF.MAXDATE)
            {
                return utc.ToLocalTime().ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Writes one order evaluation into a row. The two checkboxes choose which of four value
        /// sets is compared: cbNurZeitraum selects the in-period values and cbNurFilter selects the
        /// filtered values. With nurSollIst true, only the two comparison columns and their colors
        /// are rewritten and the rest of the row stays as it is.
        /// </summary>
        private void AuswertungFA2Lvi(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung.AuswertungFA auswertungFA, ListViewItem lvi, bool nurSollIst)
        {
            decimal SollZeit;
            decimal IstZeit;
            decimal SollKosten;
            decimal IstKosten;
            if (this.cbNurZeitraum.Checked)
            {
                if (this.cbNurFilter.Checked)
                {
                    SollZeit = auswertungFA.PlanNettoSekunden_Zeitraum_Filter;
                    IstZeit = auswertungFA.IstNettoSekunden_Zeitraum_Filter;
                    SollKosten = auswertungFA.Plankosten_Zeitraum_Filter;
                    IstKosten = auswertungFA.Istkosten_Zeitraum_Filter;
                }
                else
                {
                    SollZeit = auswertungFA.PlanNettoSekunden_Zeitraum;
                    IstZeit = auswertungFA.IstNettoSekunden_Zeitraum;
                    SollKosten = auswertungFA.Plankosten_Zeitraum;
                    IstKosten = auswertungFA.Istkosten_Zeitraum;
                }
            }
            else if (this.cbNurFilter.Checked)
            {
                SollZeit = auswertungFA.PlanNettoSekunden_Filter;
                IstZeit = auswertungFA.IstNettoSekunden_Filter;
                SollKosten = auswertungFA.Plankosten_Filter;
                IstKosten = auswertungFA.Istkosten_Filter;
            }
            else
            {
                SollZeit = auswertungFA.PlanNettoSekunden;
                IstZeit = auswertungFA.IstNettoSekunden;
                SollKosten = auswertungFA.Plankosten;
                IstKosten = auswertungFA.Istkosten;
            }
            // Ratio mode shows actual as a percentage of plan. For example, 5400 actual seconds
            // against 3600 planned seconds gives 150.00 %. A plan of zero or less shows " -- " and
            // stores 0 in the Tag.
            if (this.rbSollIstVerhältnis.Checked)
            {
                decimal ZeitRate;
                if (SollZeit > 0M)
                {
                    ZeitRate = 100M * IstZeit / SollZeit;
                    lvi.SubItems[this.chFAzeitRate.Index].Text = ZeitRate.ToString("n2") + " %";
                }
                else
                {
                    ZeitRate = 0M;
                    lvi.SubItems[this.chFAzeitRate.Index].Text = " -- ";
                }
                // The Tags hold the raw decimal next to the formatted text, so code that reads the
                // cell gets a number and not the string with " %".
                lvi.SubItems[this.chFAzeitRate.Index].Tag = ZeitRate;
                decimal KostenRate;
                if (SollKosten > 0M)
                {
                    KostenRate = 100M * IstKosten / SollKosten;
                    lvi.SubItems[this.chFAkostenRate.Index].Text = KostenRate.ToString("n2") + " %";
                }
                else
                {
                    KostenRate = 0M;
                    lvi.SubItems[this.chFAkostenRate.Index].Text = " -- ";
                }
                lvi.SubItems[this.chFAkostenRate.Index].Tag = KostenRate;
            }
            else
            {
                // Difference mode shows plan minus actual. A negative value means the order took
                // more time or cost than planned. For example, 3600 planned seconds against 5400
                // actual seconds gives -1800 seconds.
                lvi.SubItems[this.chFAzeitRate.Index].Text = WertEinheit.Time2String(SollZeit - IstZeit, 14);
                lvi.SubItems[this.chFAzeitRate.Index].Tag = (SollZeit - IstZeit);
                lvi.SubItems[this.chFAkostenRate.Index].Text = (SollKosten - IstKosten).ToString(this.NKSpreis);
                lvi.SubItems[this.chFAkostenRate.Index].Tag = (SollKosten - IstKosten);
            }
            // Red marks an overrun in either mode, because the colour is decided from the raw
            // values and not from the displayed text.
            lvi.SubItems[this.chFAzeitRate.Index].ForeColor = ((SollZeit < IstZeit) ? Color.Red : Color.Black);
            lvi.SubItems[this.chFAkostenRate.Index].ForeColor = ((SollKosten < IstKosten) ? Color.Red : Color.Black);
            if (!nurSollIst)
            {
                lvi.Tag = auswertungFA;
                lvi.SubItems[this.chFA.Index].Text = auswertungFA.FAnummer;
                lvi.SubItems[this.chFA.Index].Tag = auswertungFA.FAnummerInt;
                lvi.SubItems[this.chFAartikel.Index].Text = auswertungFA.Artikel;
                lvi.SubItems[this.chFAwert.Index].Text = auswertungFA.Auftragswert.ToString(this.NKSpreis);
                // The cost columns follow only the filter checkbox. Both the total costs and the
                // in-period costs are shown. The period checkbox decides only which date set fills
                // the begin and end columns.
                if (this.cbNurFilter.Checked)
                {
                    lvi.SubItems[this.chFAkostenPlan.Index].Text = auswertungFA.Plankosten_Filter.ToString(this.NKSpreis);
                    lvi.SubItems[this.chFAkostenIst.Index].Text = auswertungFA.Istkosten_Filter.ToString(this.NKSpreis);
                    lvi.SubItems[this.chFAkostenPlanAnt.Index].Text = auswertungFA.Plankosten_Zeitraum_Filter.ToString(this.NKSpreis);
                    lvi.SubItems[this.chFAkostenIstAnt.Index].Text = auswertungFA.Istkosten_Zeitraum_Filter.ToString(this.NKSpreis);
                    if (this.cbNurZeitraum.Checked)
                    {
                        lvi.SubItems[this.chFAbeginn.Index].Text = this.ToLocalString(auswertungFA.BeginnUTC_Zeitraum_Filter);
                        lvi.SubItems[this.chFAende.Index].Text = this.ToLocalString(auswertungFA.EndeUTC_Zeitraum_Filter);
                        lvi.SubItems[this.chFAbeginnIst.Index].Text = this.ToLocalString(auswertungFA.BeginnIstUTC_Zeitraum_Filter);
                        lvi.SubItems[this.chFAendeIst.Index].Text = this.ToLocalString(auswertungFA.EndeIstUTC_Zeitraum_Filter);
                    }
                    else
                    {
                        lvi.SubItems[this.chFAbeginn.Index].Text = this.ToLocalString(auswertungFA.BeginnUTC_Filter);
                        lvi.SubItems[this.chFAende.Index].Text = this.ToLocalString(auswertungFA.EndeUTC_Filter);
                        lvi.SubItems[this.chFAbeginnIst.Index].Text = this.ToLocalString(auswertungFA.BeginnIstUTC_Filter);
                        lvi.SubItems[this.chFAendeIst.Index].Text = this.ToLocalString(auswertungFA.EndeIstUTC_Filter);
                    }
                }
                else
                {
                    lvi.SubItems[this.chFAkostenPlan.Index].Text = auswertungFA.Plankosten.ToString(this.NKSpreis);
                    lvi.SubItems[this.chFAkostenIst.Index].Text = auswertungFA.Istkosten.ToString(this.NKSpreis);
                    lvi.SubItems[this.chFAkostenPlanAnt.Index].Text = auswertungFA.Plankosten_Zeitraum.ToString(this.NKSpreis);
                    lvi.SubItems[this.chFAkostenIstAnt.Index].Text = auswertungFA.Istkosten_Zeitraum.ToString(this.NKSpreis);
                    if (this.cbNurZeitraum.Checked)
                    {
                        lvi.SubItems[this.chFAbeginn.Index].Text = this.ToLocalString(auswertungFA.BeginnUTC_Zeitraum);
                        lvi.SubItems[this.chFAende.Index].Text = this.ToLocalString(auswertungFA.EndeUTC_Zeitraum);
                        lvi.SubItems[this.chFAbeginnIst.Index].Text = this.ToLocalString(auswertungFA.BeginnIstUTC_Zeitraum);
                        lvi.SubItems[this.chFAendeIst.Index].Text = this.ToLocalString(auswertungFA.EndeIstUTC_Zeitraum);
                    }
                    else
                    {
                        lvi.SubItems[this.chFAbeginn.Index].Text = this.ToLocalString(auswertungFA.BeginnUTC);
                        lvi.SubItems[this.chFAende.Index].Text = this.ToLocalString(auswertungFA.EndeUTC);
                        lvi.SubItems[this.chFAbeginnIst.Index].Text = this.ToLocalString(auswertungFA.BeginnIstUTC);
                        lvi.SubItems[this.chFAendeIst.Index].Text = this.ToLocalString(auswertungFA.EndeIstUTC);
                    }
                }
                // Bold marks the pair of cost columns that matches the period checkbox, which is
                // also the pair the comparison columns above were computed from.
                if (this.cbNurZeitraum.Checked)
                {
                    lvi.SubItems[this.chFAkostenPlan.Index].Font = this.regularFont;
                    lvi.SubItems[this.chFAkostenIst.Index].Font = this.regularFont;
                    lvi.SubItems[this.chFAkostenPlanAnt.Index].Font = this.boldFont;
                    lvi.SubItems[this.chFAkostenIstAnt.Index].Font = this.boldFont;
                }
                else
                {
                    lvi.SubItems[this.chFAkostenPlan.Index].Font = this.boldFont;
                    lvi.SubItems[this.chFAkostenIst.Index].Font = this.boldFont;
                    lvi.SubItems[this.chFAkostenPlanAnt.Index].Font = this.regularFont;
                    lvi.SubItems[this.chFAkostenIstAnt.Index].Font = this.regularFont;
                }
                // The order value minus actual cost always uses the unfiltered totals, whatever
                // the checkboxes say. It turns red when the actual costs exceed the order value.
                lvi.SubItems[this.chFAwertIst.Index].Text = (auswertungFA.Auftragswert - auswertungFA.Istkosten).ToString(this.NKSpreis);
                lvi.SubItems[this.chFAwertIst.Index].ForeColor = ((auswertungFA.Auftragswert < auswertungFA.Istkosten) ? Color.Red : Color.Black);
                lvi.SubItems[this.chFAzeitPlan.Index].Text = WertEinheit.Time2String(SollZeit, 14);
                lvi.SubItems[this.chFAzeitPlan.Index].Tag = SollZeit;
                lvi.SubItems[this.chFAzeitIst.Index].Text = WertEinheit.Time2String(IstZeit, 14);
                lvi.SubItems[this.chFAzeitIst.Index].Tag = IstZeit;
                lvi.SubItems[this.chFAzn.Index].Text = auswertungFA.FAzn;
                // Cost per hour is cost divided by seconds, times 3600. For example, plan costs of
                // 90 over 5400 seconds give 60. A time of zero shows 0 instead of dividing.
                if (SollZeit > 0M)
                {
                    lvi.SubItems[this.chFAkhSoll.Index].Text = (3600M * SollKosten / SollZeit).ToString(this.NKSpreis);
                }
                else
                {
                    lvi.SubItems[this.chFAkhSoll.Index].Text = 0M.ToString(this.NKSpreis);
                }
                if (IstZeit > 0M)
                {
                    lvi.SubItems[this.chFAkhIst.Index].Text = (3600M * IstKosten / IstZeit).ToString(this.NKSpreis);
                }
                else
                {
                    lvi.SubItems[this.chFAkhIst.Index].Text = 0M.ToString(this.NKSpreis);
                }
                if (auswertungFA.ZeiterfassungLäuft)
                {
                    lvi.SubItems[this.chFAzeLäuft.Index].Text = Sprachtools.Translate("läuft");
                }
                // The sum row gets a light blue background in every cell. Its order number cell is
                // overwritten with the translated "Summe".
                if (auswertungFA.Summeneintrag)
                {
                    foreach (ListViewItem.ListViewSubItem lvsi in lvi.SubItems)
                    {
                        lvsi.BackColor = Color.LightBlue;
                    }
                    lvi.SubItems[this.chFA.Index].Text = Sprachtools.Translate("Summe");
                }
            }
        }

        /// <summary>
        /// Writes one operation evaluation into a row in the same way as the order rows. Here only
        /// the period checkbox chooses the values, because operations have no filtered value set.
        /// Fonts are set here and again below, so with nurSollIst true the bold marking still
        /// follows the checkbox.
        /// </summary>
        private void AuswertungAG2Lvi(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung.AuswertungAG auswertungAG, ListViewItem lvi, bool nurSollIst)
        {
            decimal SollZeit;
            decimal IstZeit;
            decimal SollKosten;
            decimal IstKosten;
            if (this.cbNurZeitraum.Checked)
            {
                SollZeit = auswertungAG.PlanNettoSekunden_Zeitraum;
                IstZeit = auswertungAG.IstNettoSekunden_Zeitraum;
                SollKosten = auswertungAG.Plankosten_Zeitraum;
                IstKosten = auswertungAG.Istkosten_Zeitraum;
                lvi.SubItems[this.chAGkostenPlan.Index].Font = this.regularFont;
                lvi.SubItems[this.chAGkostenIst.Index].Font = this.regularFont;
                lvi.SubItems[this.chAGkostenPlanAnt.Index].Font = this.boldFont;
                lvi.SubItems[this.chAGkostenIstAnt.Index].Font = this.boldFont;
            }
            else
            {
                SollZeit = auswertungAG.PlanNettoSekunden;
                IstZeit = auswertungAG.IstNettoSekunden;
                SollKosten = auswertungAG.Plankosten;
                IstKosten = auswertungAG.Istkosten;
                lvi.SubItems[this.chAGkostenPlan.Index].Font = this.boldFont;
                lvi.SubItems[this.chAGkostenIst.Index].Font = this.boldFont;
                lvi.SubItems[this.chAGkostenPlanAnt.Index].Font = this.regularFont;
                lvi.SubItems[this.chAGkostenIstAnt.Index].Font = this.regularFont;
            }
            // Same ratio or difference logic as for orders, with " -- " and a Tag of 0 when the
            // plan value is not positive.
            if (this.rbSollIstVerhältnis.Checked)
            {
                decimal ZeitRate;
                if (SollZeit > 0M)
                {
                    ZeitRate = 100M * IstZeit / SollZeit;
                    lvi.SubItems[this.chAGzeitRate.Index].Text = ZeitRate.ToString("n2") + " %";
                }
                else
                {
                    ZeitRate = 0M;
                    lvi.SubItems[this.chAGzeitRate.Index].Text = " -- ";
                }
                lvi.SubItems[this.chAGzeitRate.Index].Tag = ZeitRate;
                decimal KostenRate;
                if (SollKosten > 0M)
                {
                    KostenRate = 100M * IstKosten / SollKosten;
                    lvi.SubItems[this.chAGkostenRate.Index].Text = KostenRate.ToString("n2") + " %";
                }
                else
                {
                    KostenRate = 0M;
                    lvi.SubItems[this.chAGkostenRate.Index].Text = " -- ";
                }
                lvi.SubItems[this.chAGkostenRate.Index].Tag = KostenRate;
            }
            else
            {
                lvi.SubItems[this.chAGzeitRate.Index].Text = WertEinheit.Time2String(SollZeit - IstZeit, 14);
                lvi.SubItems[this.chAGzeitRate.Index].Tag = (SollZeit - IstZeit);
                lvi.SubItems[this.chAGkostenRate.Index].Text = (SollKosten - IstKosten).ToString(this.NKSpreis);
                lvi.SubItems[this.chAGkostenRate.Index].Tag = (SollKosten - IstKosten);
            }
            lvi.SubItems[this.chAGzeitRate.Index].ForeColor = ((SollZeit < IstZeit) ? Color.Red : Color.Black);
            lvi.SubItems[this.chAGkostenRate.Index].ForeColor = ((SollKosten < IstKosten) ? Color.Red : Color.Black);
            if (!nurSollIst)
            {
                lvi.Tag = auswertungAG;
                lvi.SubItems[this.chAGpos.Index].Text = auswertungAG.PosNummer;
                lvi.SubItems[this.chAG.Index].Text = auswertungAG.AGbezeichnung;
                lvi.SubItems[this.chAGzuordnung.Index].Text = auswertungAG.ZuoBezeichnung;
                // Setup operations are labelled "Rüsten". Every other processing type is labelled
                // "Bearbeiten".
                lvi.SubItems[this.chAGbearbTyp.Index].Text = Sprachtools.Translate((auswertungAG.BearbTyp == Einplanung.Datenklassen.Bearbeitungstyp.Rüst) ? "Rüsten" : "Bearbeiten");
                // Both the total and the in-period cost pairs are always filled. Only the bold
                // font, set from the checkbox, shows which pair is being compared.
                lvi.SubItems[this.chAGkostenPlan.Index].Text = auswertungAG.Plankosten.ToString(this.NKSpreis);
                lvi.SubItems[this.chAGkostenIst.Index].Text = auswertungAG.Istkosten.ToString(this.NKSpreis);
                lvi.SubItems[this.chAGkostenPlanAnt.Index].Text = auswertungAG.Plankosten_Zeitraum.ToString(this.NKSpreis);
                lvi.SubItems[this.chAGkostenIstAnt.Index].Text = auswertungAG.Istkosten_Zeitraum.ToString(this.NKSpreis);
                if (this.cbNurZeitraum.Checked)
                {

                    lvi.SubItems[this.chAGbeginn.Index].Text = this.ToLocalString(auswertungAG.BeginnUTC_Zeitraum);
                    lvi.SubItems[this.chAGende.Index].Text = this.ToLocalString(auswertungAG.EndeUTC_Zeitraum);
                    lvi.SubItems[this.chAGbeginnIst.Index].Text = this.ToLocalString(auswertungAG.BeginnIstUTC_Zeitraum);
                    lvi.SubItems[this.chAGendeIst.Index].Text = this.ToLocalString(auswertungAG.EndeIstUTC_Zeitraum);
                    lvi.SubItems[this.chAGkostenPlan.Index].Font = this.regularFont;
                    lvi.SubItems[this.chAGkostenIst.Index].Font = this.regularFont;
                    lvi.SubItems[this.chAGkostenPlanAnt.Index].Font = this.boldFont;
                    lvi.SubItems[this.chAGkostenIstAnt.Index].Font = this.boldFont;
                }
                else
                {
                    lvi.SubItems[this.chAGbeginn.Index].Text = this.ToLocalString(auswertungAG.BeginnUTC);
                    lvi.SubItems[this.chAGende.Index].Text = this.ToLocalString(auswertungAG.EndeUTC);
                    lvi.SubItems[this.chAGbeginnIst.Index].Text = this.ToLocalString(auswertungAG.BeginnIstUTC);
                    lvi.SubItems[this.chAGendeIst.Index].Text = this.ToLocalString(auswertungAG.EndeIstUTC);
                    lvi.SubItems[this.chAGkostenPlan.Index].Font = this.boldFont;
                    lvi.SubItems[this.chAGkostenIst.Index].Font = this.boldFont;
                    lvi.SubItems[this.chAGkostenPlanAnt.Index].Font = this.regularFont;
                    lvi.SubItems[this.chAGkostenIstAnt.Index].Font = this.regularFont;
                }
                // Hourly rate: 3600 × cost / seconds, or 0 when there is no time.
                if (SollZeit > 0M)
                {
                    lvi.SubItems[this.chAGkhSoll.Index].Text = (3600M * SollKosten / SollZeit).ToString(this.NKSpreis);
                }
                else
                {
                    lvi.SubItems[this.chAGkhSoll.Index].Text = 0M.ToString(this.NKSpreis);
                }
                if (IstZeit > 0M)
                {
                    lvi.SubItems[this.chAGkhIst.Index].Text = (3600M * IstKosten / IstZeit).ToString(this.NKSpreis);
                }
                else
                {
                    lvi.SubItems[this.chAGkhIst.Index].Text = 0M.ToString(this.NKSpreis);
                }
                lvi.SubItems[this.chAGzeitSoll.Index].Text = WertEinheit.Time2String(SollZeit, 14);
                lvi.SubItems[this.chAGzeitSoll.Index].Tag = SollZeit;
                lvi.SubItems[this.chAGzeitIst.Index].Text = WertEinheit.Time2String(IstZeit, 14);
                lvi.SubItems[this.chAGzeitIst.Index].Tag = IstZeit;
                // These two cells are written only when the flag is set and otherwise keep the
                // text the row already had.
                if (auswertungAG.Abgeschlossen)
                {
                    lvi.SubItems[this.chAGabgeschlossen.Index].Text = Sprachtools.Translate("abgeschl.");
                }
                if (auswertungAG.ZeiterfassungLäuft)
                {
                    lvi.SubItems[this.chAGzeLäuft.Index].Text = Sprachtools.Translate("läuft");
                }
            }
        }

        /// <summary>
        /// Writes one monthly evaluation into a row. Months have a single value set, so the
        /// checkboxes have no effect here and no overrun colouring is applied.
        /// </summary>
        private void AuswertungMO2Lvi(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung.AuswertungMO auswertungMO, ListViewItem lvi, bool nurSollIst)
        {
            decimal SollZeit = auswertungMO.PlanNettoSekunden;
            decimal IstZeit = auswertungMO.IstNettoSekunden;
            decimal SollKosten = auswertungMO.Plankosten;
            decimal IstKosten = auswertungMO.Istkosten;
            // Percentage of plan or plan-minus-actual difference, computed the same way as in the
            // order and operation rows.
            if (this.rbSollIstVerhältnis.Checked)
            {
                decimal ZeitRate;
                if (SollZeit > 0M)
                {
                    ZeitRate = 100M * IstZeit / SollZeit;
                    lvi.SubItems[this.chMOzeitRate.Index].Text = ZeitRate.ToString("n2") + " %";
                }
                else
                {
                    ZeitRate = 0M;
                    lvi.SubItems[this.chMOzeitRate.Index].Text = " -- ";
                }
                lvi.SubItems[this.chMOzeitRate.Index].Tag = ZeitRate;
                decimal KostenRate;
                if (SollKosten > 0M)
                {
                    KostenRate = 100M * IstKosten / SollKosten;
                    lvi.SubItems[this.chMOkostenRate.Index].Text = KostenRate.ToString("n2") + " %";
                }
                else
                {
                    KostenRate = 0M;
                    lvi.SubItems[this.chMOkostenRate.Index].Text = " -- ";
                }
                lvi.SubItems[this.chMOkostenRate.Index].Tag = KostenRate;
            }
            else
            {
                lvi.SubItems[this.chMOzeitRate.Index].Text = WertEinheit.Time2String(SollZeit - IstZeit, 14);
                lvi.SubItems[this.chMOzeitRate.Index].Tag = (SollZeit - IstZeit);
                lvi.SubItems[this.chMOkostenRate.Index].Text = (SollKosten - IstKosten).ToString(this.NKSpreis);
                lvi.SubItems[this.chMOkostenRate.Index].Tag = (SollKosten - IstKosten);
            }
            if (!nurSollIst)
            {
                lvi.Tag = auswertungMO;
                // In a .NET custom format, "/" is the culture's date separator. Under a culture
                // that uses a dot, "MM/yyyy" gives month.year, and the Replace turns that back
                // into month/year.
                lvi.SubItems[this.chMO.Index].Text = auswertungMO.Monat.ToString("MM/yyyy").Replace('.', '/');
                // The month is kept as a DateTime in the Tag, next to the display text.
                lvi.SubItems[this.chMO.Index].Tag = auswertungMO.Monat;
                lvi.SubItems[this.chMObeginn.Index].Text = this.ToLocalString(auswertungMO.BeginnUTC);
                lvi.SubItems[this.chMOende.Index].Text = this.ToLocalString(auswertungMO.EndeUTC);
                lvi.SubItems[this.chMObeginnIst.Index].Text = this.ToLocalString(auswertungMO.BeginnIstUTC);
                lvi.SubItems[this.chMOendeIst.Index].Text = this.ToLocalString(auswertungMO.EndeIstUTC);
                lvi.SubItems[this.chMOkostenPlan.Index].Text = auswertungMO.Plankosten.ToString(this.NKSpreis);
                lvi.SubItems[this.chMOkostenIst.Index].Text = auswertungMO.Istkosten.ToString(this.NKSpreis);
                lvi.SubItems[this.chMOzeitSoll.Index].Text = WertEinheit.Time2String(SollZeit, 14);
                lvi.SubItems[this.chMOzeitSoll.Index].Tag = SollZeit;
                lvi.SubItems[this.chMOzeitIst.Index].Text = WertEinheit.Time2String(IstZeit, 14);
                lvi.SubItems[this.chMOzeitIst.Index].Tag = IstZeit;
                // Hourly rates for plan and actual: 3600 × cost / seconds, falling back to 0 when
                // the time is not positive.
                if (SollZeit > 0M)
                {
                    lvi.SubItems[this.chMOkhSoll.Index].Text = (3600M * SollKosten / SollZeit).ToString(this.NKSpreis);
                }
                else
                {
                    lvi.SubItems[this.chMOkhSoll.Index].Text = 0M.ToString(this.NKSpreis);
                }
                if (IstZeit > 0M)
                {
                    lvi.SubItems[this.chMOkhIst.Index].Text = (3600M * IstKosten / IstZeit).ToString(this.NKSpreis);
                    // Leaves early once the actual hourly rate is set, so the 0 fallback after it
                    // runs only when there is no actual time.
                    return;
                }
                lvi.SubItems[this.chMOkhIst.Index].Text = 0M.ToString(this.NKSpreis);
            }

        }

        /// <summary>
        /// Fills a document position row from one document evaluation. The quantity cell shows the
        /// number formatted with NKSmenge followed by the unit, while its Tag keeps the bare
        /// number.
        /// </summary>
        private void AuswertungBeleg2Lvi(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung.AuswertungBeleg auswertungBeleg, ListViewItem lvi)
        {
            lvi.Tag = auswertungBeleg;
            lvi.SubItems[this.cbBelege.Index].Text = auswertungBeleg.BelegName;
            lvi.SubItems[this.chBelegePos.Index].Text = auswertungBeleg.PosNummer;
            lvi.SubItems[this.chBelegeKndNr.Index].Text = auswertungBeleg.KundeNummer;
            lvi.SubItems[this.chBelegeKunde.Index].Text = auswertungBeleg.KundeBezeichnung;
            lvi.SubItems[this.chBelegeMenge.Index].Text = auswertungBeleg.Menge.ToString(this.NKSmenge) + " " + auswertungBeleg.Einheit;
            lvi.SubItems[this.chBelegeMenge.Index].Tag = auswertungBeleg.Menge;
            lvi.SubItems[this.chBelegeEP.Index].Text = auswertungBeleg.Einzelpreis.ToString(this.NKSpreis);
            lvi.SubItems[this.chBelegeGP.Index].Text = auswertungBeleg.Gesamtpreis.ToString(this.NKSpreis);
            // The comparisons are strict, so a delivery date equal to either LeitstandEF bound
            // shows as blank, as does any date outside them. Dates are shown in short date format
            // without conversion to local time.
            if (auswertungBeleg.Lieferdatum > LeitstandEF.MINDATE && auswertungBeleg.Lieferdatum < LeitstandEF.MAXDATE)
            {
                lvi.SubItems[this.chBelegeLiefer.Index].Text = auswertungBeleg.Lieferdatum.ToShortDateString();
            }
            else
            {
                lvi.SubItems[this.chBelegeLiefer.Index].Text = "";
            }
        }
    }
}
