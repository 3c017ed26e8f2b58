/*
 * Drives the status evaluation view of the form. Selecting a row in lvFA fills lvAG and lvBelege,
 * and selecting an lvAG row fills lvMO; the two checkboxes filter those lists, and the two radio
 * buttons change the rate column headings and redraw rows already shown. StatusAuswerten reloads
 * the chosen month from the database, works out a month share of each order's value, rebuilds
 * tlvFA and the machine list, and then restores the expansion and selection they had before. The
 * Leave handlers save edited target costs and hours to the machine-month objects and run
 * StatusAuswerten again. State is passed through Tags: list rows carry their evaluation objects,
 * edit controls hold the last saved value, and lvMaschinen.Tag holds the machine row that the edit
 * fields belong to.
 */
using System;
using System.Data;
using System.Collections.Generic;
using WindowsControlLibrary;
using System.Windows.Forms;
using Benutzerverwaltung;
using Fenvito;
using Fenvito.Globalization;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	public partial class LeitstandEinzelfertigungFormular : FenvitoBaseForm, IFertigungsauftragGetter
	{
        /// <summary>
        /// Rebuilds the detail lists from the AuswertungFA stored in the Tag of the first selected
        /// lvFA row. All three lists are cleared first, so deselecting or picking a summary row
        /// leaves them empty rather than showing another order's data.
        /// </summary>
        private void lvFA_SelectedIndexChanged(object sender, EventArgs e)
        {
            lvAG.Items.Clear();
            lvMO.Items.Clear();
            lvBelege.Items.Clear();
            // Summary rows (Summeneintrag) stop here. lvMO stays empty and is only filled again
            // when an lvAG row is selected.
            if(lvFA.SelectedItems.Count == 0 || ((Auswertung.AuswertungFA)lvFA.SelectedItems[0].Tag).Summeneintrag)
            {
                return;
            }
            foreach(Auswertung.AuswertungAG auswAG in ((Auswertung.AuswertungFA)lvFA.SelectedItems[0].Tag).Values)
            {
                // When cbNurFilter is ticked, only entries whose Filter flag is set are listed;
                // otherwise every entry is listed.
                if(!cbNurFilter.Checked || auswAG.Filter)
                {
                    // The row starts with one empty string per column, so the conversion helper
                    // can set any sub-item by index. UseItemStyleForSubItems is false so that each
                    // sub-item keeps its own style.
                    ListViewItem lviAG = new ListViewItem(new string[lvAG.Columns.Count]);
                    lviAG.UseItemStyleForSubItems = false;
                    AuswertungAG2Lvi(auswAG, lviAG, false);
                    lvAG.Items.AddOptimiert(lviAG);
                }
            }
            // Sorting and selecting the first row come after ShowAddedListViewItems, so they act
            // on the complete row set.
            lvAG.Items.ShowAddedListViewItems();
            lvAG.SortBy();
            if(lvAG.Items.Count > 0)
            {
                // Selecting the first row raises lvAG's SelectedIndexChanged, which fills lvMO in
                // lvAG_SelectedIndexChanged without a user click.
                lvAG.Items[0].Selected = true;
            }

            // Neither checkbox filters documents; every entry in the order's ListAuswertungBeleg
            // is listed.
            foreach(Auswertung.AuswertungBeleg auswBeleg in ((Auswertung.AuswertungFA)lvFA.SelectedItems[0].Tag).ListAuswertungBeleg.Values)
            {
                ListViewItem lviBeleg = new ListViewItem(new string[lvBelege.Columns.Count]);
                lviBeleg.UseItemStyleForSubItems = false;
                AuswertungBeleg2Lvi(auswBeleg, lviBeleg);
                lvBelege.Items.AddOptimiert(lviBeleg);
            }
            lvBelege.Items.ShowAddedListViewItems();
            lvBelege.SortBy();
            if(lvBelege.Items.Count > 0)
            {
                lvBelege.Items[0].Selected = true;
            }
        }

        /// <summary>
        /// Third level of the cascade. It lists the entries of the selected lvAG row's AuswertungAG
        /// and uses the same build, sort and select-first steps as lvFA_SelectedIndexChanged.
        /// </summary>
        private void lvAG_SelectedIndexChanged(object sender, EventArgs e)
        {
            lvMO.Items.Clear();
            if(lvAG.SelectedItems.Count == 0)
            {
                return;
            }
            foreach(Auswertung.AuswertungMO auswMO in ((Auswertung.AuswertungAG)lvAG.SelectedItems[0].Tag).Values)
            {
                // When cbNurZeitraum is ticked, only entries whose Zeitraum flag is set are
                // listed.
                if(!cbNurZeitraum.Checked || auswMO.Zeitraum)
                {
                    ListViewItem lviMO = new ListViewItem(new string[lvMO.Columns.Count]);
                    lviMO.UseItemStyleForSubItems = false;
                    AuswertungMO2Lvi(auswMO, lviMO, false);
                    lvMO.Items.AddOptimiert(lviMO);
                }
            }
            lvMO.Items.ShowAddedListViewItems();
            lvMO.SortBy();
            if(lvMO.Items.Count > 0)
            {
                lvMO.Items[0].Selected = true;
            }
        }

        private void cbNurZeitraum_CheckedChanged(object sender, EventArgs e)
        {
            // Both filter checkboxes rebuild the whole display through AuswertungAnzeigen, so a
            // change reaches every level of the cascade.
            AuswertungAnzeigen();
        }

        private void cbNurFilter_CheckedChanged(object sender, EventArgs e)
        {
            AuswertungAnzeigen();
        }

        private void rbSollIstVerhältnis_CheckedChanged(object sender, EventArgs e)
        {
            // The button being unchecked also raises CheckedChanged. Only the newly checked button
            // does any work, so headings and rows are drawn once per switch.
            if(rbSollIstVerhältnis.Checked)
            {
                // The headings are translated once and used for all six rate columns across the
                // three lists.
                string kostente = Sprachtools.Translate("Kosten Ist/Soll");
                string zeitte = Sprachtools.Translate("Zeit Ist/Soll");

                chMOkostenRate.Text = kostente;
                chMOzeitRate.Text = zeitte;
                chAGkostenRate.Text = kostente;
                chAGzeitRate.Text = zeitte;
                chFAkostenRate.Text = kostente;
                chFAzeitRate.Text = zeitte;

                // Rows already shown are updated in place by passing true, unlike the first fill,
                // which passes false. Row order and selection are kept.
                foreach(ListViewItem lviFA in lvFA.Items)
                {
                    AuswertungFA2Lvi((Auswertung.AuswertungFA)lviFA.Tag, lviFA, true);
                }

                foreach(ListViewItem lviAG in lvAG.Items)
                {
                    AuswertungAG2Lvi((Auswertung.AuswertungAG)lviAG.Tag, lviAG, true);
                }

                foreach(ListViewItem lviMO in lvMO.Items)
                {
                    AuswertungMO2Lvi((Auswertung.AuswertungMO)lviMO.Tag, lviMO, true);
                }
            }
        }

        private void rbSollIstDifferenz_CheckedChanged(object sender, EventArgs e)
        {
            // Counterpart of the ratio handler: it sets the difference headings and redraws the
            // same three lists.
            if(rbSollIstDifferenz.Checked)
            {
                string kostente = Sprachtools.Translate("Kosten Soll-Ist");
                string zeitte = Sprachtools.Translate("Zeit Soll-Ist");

                chMOkostenRate.Text = kostente;
                chMOzeitRate.Text = zeitte;
                chAGkostenRate.Text = kostente;
                chAGzeitRate.Text = zeitte;
                chFAkostenRate.Text = kostente;
                chFAzeitRate.Text = zeitte;

                foreach(ListViewItem lviFA in lvFA.Items)
                {
                    AuswertungFA2Lvi((Auswertung.AuswertungFA)lviFA.Tag, lviFA, true);
                }

                foreach(ListViewItem lviAG in lvAG.Items)
                {
                    AuswertungAG2Lvi((Auswertung.AuswertungAG)lviAG.Tag, lviAG, true);
                }

                foreach(ListViewItem lviMO in lvMO.Items)
                {
                    AuswertungMO2Lvi((Auswertung.AuswertungMO)lviMO.Tag, lviMO, true);
                }
            }
        }

		/// <summary>
		/// Reloads the evaluation for the month given by jahr and monat. Machine selection, tree
		/// expansion and tree selection are saved beforehand and restored afterwards, because the
		/// lists are rebuilt from scratch.
		/// </summary>
		private void StatusAuswerten()
        {
            // Does nothing while the form is loading or when the year or month is out of range.
            // Without this check, the DateTime constructor below would throw on an invalid month.
            if(this.isLoading || jahr < LeitstandEF.MINDATE.Year || jahr > LeitstandEF.MAXDATE.Year || monat < 1 || monat > 12)
            {
                return;
            }

            DateTime dtMonat = new DateTime(jahr, monat, 1); //0:00 Uhr
            // Going forward one month and back one minute gives the last minute of the month. This
            // also works across the year boundary when monat is 12.
            DateTime dtMonatLetzterTag = dtMonat.AddMonths(1).AddMinutes(-1d); //23:59 Uhr

			// A machine ID of 0 means no machine was selected, and the selection is then not
			// restored later.
			int maschineID = lvMaschinen.SelectedItems.Count > 0 ? ((Datenklassen.LEFmaschine)lvMaschinen.SelectedItems[0].Tag).ID : 0;

            //TreeListView sichern, geöffnete Knoten merken
            SortedList<ulong, short> faGeoeffnet = new SortedList<ulong,short>();
            // Packs each node's expansion into a bit mask: 1 for the node, 2 for its first child,
            // 4 for its second. For example, node and second child expanded gives 1 + 4 = 5. Only
            // nodes with at least two children are recorded, and the first node with a given Tag
            // wins.
            foreach(TreeListViewItem faTvi in tlvFA.Items)
            {
                if(!faGeoeffnet.Keys.Contains((ulong)faTvi.Tag) && faTvi.Items.Count > 1)
                {
                    short open = 0;
                    if(faTvi.IsExpanded)
                    {
                        open++;
                    }
                    if(faTvi.Items[0].IsExpanded)
                    {
                        open += 2;
                    }
                    if(faTvi.Items[1].IsExpanded)
                    {
                        open += 4;
                    }
                    faGeoeffnet.Add((ulong)faTvi.Tag, open);
                }
            }

            //ausgewählte Items sichern
            List<ulong> faAusgewählt = new List<ulong>();
            if(tlvFA.SelectedItems.Count > 0)
            {
                // Walks from the selected item up through its parents. The list therefore holds
                // the path with the leaf first and the root last.
                for(TreeListViewItem tli = tlvFA.SelectedItems[0]; tli != null; tli = tli.Parent)
                {
                    faAusgewählt.Add((ulong)tli.Tag);
                }
            }

            // The tree is cleared before the try block, so a failed load leaves it empty instead
            // of showing old data.
            tlvFA.Items.Clear();

            try
            {
                DateTime dtServerNow = User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime();

                SortedList<int, Auswertung.LEFlightWeightFertigungsauftrag> liste = new SortedList<int,Auswertung.LEFlightWeightFertigungsauftrag>();

                // Both loaders add to the same liste. Its keys then select which assignments and
                // time entries are loaded.
                Datenklassen.LefZuordnung.LEFzuordnung.LadeFaIDs(liste, dtMonat, dtMonatLetzterTag, 0, 0, 0, 0, 0, this, this.userSettings);
                Datenklassen.LEFmaschZeiterfassung.LadeFaIDs(liste, dtMonat, dtMonatLetzterTag, 0, 0, 0, 0, 0);

                // The progress dialog is closed on both the success path and the catch path.
                ProgressDialogAsync.StartProgressbar(
                    this.ParentForm,
                    Sprachtools.Translate("Auswertung gestartet..."));

                SortedList<int, List<Datenklassen.LefZuordnung.LEFzuordnung>> zuoListe =
                    Datenklassen.LefZuordnung.LEFzuordnung.AufFertigungsaufträgeAufteilen(
                        Datenklassen.LefZuordnung.LEFzuordnung.ZurAuswertungLaden(liste.Keys, this, this.userSettings, true, true));

                SortedList<int, List<Datenklassen.ExtendedLEFmaschZeiterfassung>> zeiListe = Datenklassen.LEFmaschZeiterfassung.NachFertigungsaaufträgenSortiertLaden(liste.Keys);

                List<Datenklassen.LEFmaschinenMonat> monatMaschListe = Datenklassen.LEFmaschinenMonat.LadeEinträgeSortiert(dtMonat, null);
                Datenklassen.LEFmaschineCollection leCol = new Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschineCollection();
                leCol.LadeEinträge();
                SortedList<int, Datenklassen.LEFmaschine> maschListe = Datenklassen.LEFmaschine.SortierteListe(leCol);

                FillMaschinenLV(monatMaschListe, maschListe, dtMonat, dtServerNow);
                // A null sender bypasses the lvMaschinen_SelectedIndexChanged_Enabled check, so
                // the machine detail fields are refreshed even while control events are
                // suppressed.
                lvMaschinen_SelectedIndexChanged(null, null);

                SortedList<int, Auswertung.AuswertungFA> faAuswertung = Auswertung.AuswertungFA.Init(liste, zuoListe, zeiListe, dtMonat, dtMonatLetzterTag, 0, 0, monatMaschListe);

                // Resets both totals before adding up all orders of the month.
                this.dbKostenFL.Value = 0;
                this.dbAuftragswert.Value = 0;

                //Auftragswert berechnen:
                foreach(Auswertung.AuswertungFA ausschnittAuswFA in faAuswertung.Values)
                {
                    decimal auftragswertKommPlan = 0;//Plankosten gesamt
                    decimal auftragswertKommIst = 0;//Plankosten im Monat
                    decimal auftragswertKommPlanFL = 0;
                    decimal auftragswertZeitPlan = 0;//Plansekunden gesamt
                    decimal auftragswertZeitIst = 0;//Plansekunden im Monat

                    foreach(Auswertung.AuswertungAG auswAG in ausschnittAuswFA.Values)
                    {
                        // Entries with Eigenleistung add their total and in-month plan costs and
                        // plan seconds. All other entries only add their in-month plan costs to
                        // the FL total.
                        if(auswAG.Eigenleistung)
                        {
                            auftragswertKommPlan += auswAG.Plankosten;
                            auftragswertKommIst += auswAG.Plankosten_Zeitraum;
                            auftragswertZeitPlan += auswAG.PlanNettoSekunden;
                            auftragswertZeitIst += auswAG.PlanNettoSekunden_Zeitraum;
                        }
                        else
                        {
                            auftragswertKommPlanFL += auswAG.Plankosten_Zeitraum;
                        }
                    }
                    decimal auftragswert;
                    // Takes the month's share of the order value. It uses plan costs if there are
                    // any, otherwise plan time, otherwise actual time, otherwise the full value.
                    // Example: Auftragswert 10000 and plan costs 4000, of which 1000 fall in the
                    // month, gives 10000 * 1000 / 4000 = 2500.
                    if(auftragswertKommPlan > 0)
                    {
                        auftragswert = ausschnittAuswFA.Auftragswert * auftragswertKommIst / auftragswertKommPlan;
                    }
                    else if(auftragswertZeitPlan > 0)
                    {
                        auftragswert = ausschnittAuswFA.Auftragswert * auftragswertZeitIst / auftragswertZeitPlan;
                    }
                    else if(ausschnittAuswFA.IstNettoSekunden > 0)
                    {
                        auftragswert = ausschnittAuswFA.Auftragswert * ausschnittAuswFA.IstNettoSekunden_Zeitraum / ausschnittAuswFA.IstNettoSekunden;
                    }
                    else
                    {
                        auftragswert = ausschnittAuswFA.Auftragswert;
                    }
                    this.dbKostenFL.Value += auftragswertKommPlanFL;
                    this.dbAuftragswert.Value += auftragswert;
                }
                AuswertungSummenBerechnen();
                FillFertigungsauftragTreeListView(faAuswertung);

                ProgressDialogAsync.DisposeProgressbar();
            }
            catch(Exception ex)
            {
                // On any failure, the progress dialog is closed and the tree emptied before the
                // error dialog is shown. The restore steps below still run.
                ProgressDialogAsync.DisposeProgressbar();
                tlvFA.Items.Clear();
                ErrorDialog eD = new ErrorDialog(ex, Sprachtools.Translate("Fehler"), Sprachtools.Translate("Bei der Auswertung ist ein Fehler aufgetreten."));
                eD.ExitOnButtonClick = false;
                eD.ShowDialog();
            }
            
            //Ausgewählt wieder erstellen
            if(maschineID > 0)
            {
                // The list rows were rebuilt, so the earlier machine is found again by its ID
                // rather than by its row.
                foreach(ListViewItem lviMs in lvMaschinen.Items)
                {
                    if(((Datenklassen.LEFmaschine)lviMs.Tag).ID == maschineID)
                    {
                        lviMs.Selected = true;
                        lviMs.EnsureVisible();
                        break;
                    }
                }
            }

            //Bereits geöffnete Knoten wieder öffnen
            foreach(TreeListViewItem faTvi in tlvFA.Items)
            {
                // Applies the saved mask again. Only nodes with at least two children are
                // expanded, as when saving, so Items[0] and Items[1] exist.
                if(faGeoeffnet.Keys.Contains((ulong)faTvi.Tag))
                {
                    if(faTvi.Items.Count > 1)
                    {
                        short open = faGeoeffnet[(ulong)faTvi.Tag];
                        if((open & 1) == 1)
                        {
                            faTvi.Expand();
                        }
                        if((open & 2) == 2)
                        {
                            faTvi.Items[0].Expand();
                        }
                        if((open & 4) == 4)
                        {
                            faTvi.Items[1].Expand();
                        }
                    }
                }
            }

            //Ausgewähltes wieder auswählen
            TreeListViewItemCollection searchIn = tlvFA.Items;
            TreeListViewItem last = null;
            if(faAusgewählt.Count > 0)
            {
                // Goes through the saved path from root to leaf and moves into the children of
                // each match. last ends at the deepest node still found, so if the old leaf is
                // gone, a surviving ancestor is selected.
                for(int i = faAusgewählt.Count - 1; i >= 0; i--)
                {
                    for(int j = 0; j < searchIn.Count; j++)
                    {
                        if((ulong)searchIn[j].Tag == faAusgewählt[i])
                        {
                            last = searchIn[j];
                            searchIn = searchIn[j].Items;
                            break;
                        }
                    }
                }
            }
            if(last != null)
            {
                last.Selected = true;
                last.EnsureVisible();
            }
        }

        private void lvMaschinen_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A call from the control while lvMaschinen_SelectedIndexChanged_Enabled is false is
            // ignored. Direct calls with a null sender always run.
            if(!lvMaschinen_SelectedIndexChanged_Enabled && sender != null)
            {
                return;
            }
            if(lvMaschinen.SelectedItems.Count > 0)
            {
                // The machine-month object is stored in the Tag of the chSTmaschNr sub-item, while
                // the row's own Tag holds the LEFmaschine.
                Datenklassen.LEFmaschinenMonat maschinenMonat = (Datenklassen.LEFmaschinenMonat)lvMaschinen.SelectedItems[0].SubItems[chSTmaschNr.Index].Tag;
                tbSollKosten.Value = maschinenMonat.SollKostenGesamt;
                // The Tag keeps the value as loaded, so tbSollKosten_Leave can tell whether the
                // user changed it.
                tbSollKosten.Tag = tbSollKosten.Value;
                ucSollStunden.WertEinheit = new WertEinheit(maschinenMonat.SollZeit);
                // Stores the target time converted to unit 11 and truncated to int.
                // ucSollStunden_Leave compares against this value.
                ucSollStunden.Tag = (int)ucSollStunden.WertEinheit.ConvertTo(Einheiten.GetEinheitByID(11), true).Wert;
                ucPlanStundenNettoAngebot.WertEinheit = maschinenMonat.PlanZeitNettoAngebot.ConvertTo(Einheiten.GetEinheitByID(13), true);
                ucPlanStundenNetto.WertEinheit = maschinenMonat.PlanZeitNetto;
                ucIstStundenNetto.WertEinheit = maschinenMonat.IstZeitNetto;
                
                tbSollKosten.Protected = false;
                ucSollStunden.Protected = false;
                // Remembers which row the edit fields belong to. The Leave handlers write back
                // through it, and null blocks them.
                lvMaschinen.Tag = lvMaschinen.SelectedItems[0];
            }
            else
            {
				// With no machine selected, the fields show zero values and are protected from
				// editing.
				tbSollKosten.Value = 0;
                tbSollKosten.Tag = (decimal)0;
                ucSollStunden.WertEinheit = new WertEinheit(Einheiten.GetEinheitByID(13));
                ucSollStunden.Tag = 0;
                ucPlanStundenNettoAngebot.WertEinheit = new WertEinheit(Einheiten.GetEinheitByID(13));
                ucPlanStundenNetto.WertEinheit = new WertEinheit(Einheiten.GetEinheitByID(13));
                ucIstStundenNetto.WertEinheit = new WertEinheit(Einheiten.GetEinheitByID(13));

                tbSollKosten.Protected = true;
                ucSollStunden.Protected = true;
                lvMaschinen.Tag = null;
            }
        }

        /// <summary>
        /// Spreads an edited total target cost over all machines listed for the month and saves
        /// each machine-month.
        /// </summary>
        private void dbSollkosten_Leave(object sender, EventArgs e)
        {
            if(dbSollkosten.Protected)
            {
                return;
            }
            // && binds tighter than ||, so this reads as Tag == null || (value changed && value >=
            // 0).
            if(dbSollkosten.Tag == null || (decimal)dbSollkosten.Tag != dbSollkosten.Value && dbSollkosten.Value >= 0)
            {
                decimal alt = dbSollkosten.Tag == null ? 0 : (decimal)dbSollkosten.Tag;
                decimal neu = dbSollkosten.Value;

                if(alt > 0)
                {
                    // If there was a previous total, every machine is scaled by the same factor.
                    // Example: alt 1000 and neu 1500 give 1.5, so a machine at 200 becomes 300.
                    decimal faktor = neu / alt;
                    foreach(ListViewItem lviMa in lvMaschinen.Items)
                    {
                        Datenklassen.LEFmaschine maschine = (Datenklassen.LEFmaschine)lviMa.Tag;
                        Datenklassen.LEFmaschinenMonat monatMaschine = (Datenklassen.LEFmaschinenMonat)lviMa.SubItems[chSTmaschNr.Index].Tag;

                        monatMaschine.SollKostenGesamt *= faktor;
                        monatMaschine.Save();
                    }
                }
                else
                {
                    // Without a previous total, the new value is split evenly over the machines
                    // not in Archiv, and archived ones are set to 0. Example: 900 over 3 active
                    // machines gives 300 each. If every machine is archived, the archived ones
                    // share it instead.
                    List<Datenklassen.LEFmaschinenMonat> listeArchiv = new List<Datenklassen.LEFmaschinenMonat>();
                    List<Datenklassen.LEFmaschinenMonat> listeNichtArchiv = new List<Datenklassen.LEFmaschinenMonat>();
                    foreach(ListViewItem lviMa in lvMaschinen.Items)
                    {
                        Datenklassen.LEFmaschine maschine = (Datenklassen.LEFmaschine)lviMa.Tag;
                        Datenklassen.LEFmaschinenMonat monatMaschine = (Datenklassen.LEFmaschinenMonat)lviMa.SubItems[chSTmaschNr.Index].Tag;

                        if(maschine.Archiv)
                        {
                            listeArchiv.Add(monatMaschine);
                        }
                        else
                        {
                            listeNichtArchiv.Add(monatMaschine);
                        }
                    }
                    if(listeNichtArchiv.Count > 0)
                    {
                        decimal wert = neu / listeNichtArchiv.Count;
                        foreach(Datenklassen.LEFmaschinenMonat monat in listeNichtArchiv)
                        {
                            monat.SollKostenGesamt = wert;
                            monat.Save();
                        }
                        foreach(Datenklassen.LEFmaschinenMonat monat in listeArchiv)
                        {
                            monat.SollKostenGesamt = 0;
                            monat.Save();
                        }
                    }
                    else if(listeArchiv.Count > 0)
                    {
                        decimal wert = neu / listeArchiv.Count;
                        foreach(Datenklassen.LEFmaschinenMonat monat in listeArchiv)
                        {
                            monat.SollKostenGesamt = wert;
                            monat.Save();
                        }
                    }
                }

                // Reloads so the machine list and totals show the saved values.
                StatusAuswerten();
            }
        }

        private void tbSollKosten_Leave(object sender, EventArgs e)
        {
            if(tbSollKosten.Protected)
            {
                return;
            }
            // Reads as Tag == null || (value changed && a machine row is remembered).
            if(tbSollKosten.Tag == null || (decimal)tbSollKosten.Tag != tbSollKosten.Value && lvMaschinen.Tag != null)
            {
                // The Tag is updated before saving, so leaving again with the same value saves
                // nothing.
                tbSollKosten.Tag = tbSollKosten.Value;
                Datenklassen.LEFmaschinenMonat mm = (Datenklassen.LEFmaschinenMonat)((ListViewItem)lvMaschinen.Tag).SubItems[chSTmaschNr.Index].Tag;
                mm.SollKostenGesamt = tbSollKosten.Value;
                mm.Save();
                StatusAuswerten();
            }
        }

        /// <summary>
        /// Saves an edited target time to the remembered machine-month and reloads the evaluation.
        /// Nothing happens if the field is protected or no machine row is remembered.
        /// </summary>
        private void ucSollStunden_Leave(object sender, EventArgs e)
        {
            if(ucSollStunden.Protected || lvMaschinen.Tag == null)
            {
                return;
            }
            // If there is no comparison value yet, the current one is stored and saved without
            // comparing.
            if(ucSollStunden.Tag == null)
            {
                ucSollStunden.Tag = (int)ucSollStunden.WertEinheit.ConvertTo(Einheiten.GetEinheitByID(11), true).Wert;
                Datenklassen.LEFmaschinenMonat mm = (Datenklassen.LEFmaschinenMonat)((ListViewItem)lvMaschinen.Tag).SubItems[chSTmaschNr.Index].Tag;
                mm.SollZeit = ucSollStunden.WertEinheit;
                mm.Save();
                StatusAuswerten();
                return;
            }
            // Compares whole numbers in unit 11, so a change smaller than one unit is not saved.
            int sollzeit = (int)ucSollStunden.WertEinheit.ConvertTo(Einheiten.GetEinheitByID(11), true).Wert;
            if(sollzeit != (int)ucSollStunden.Tag)
            {
                ucSollStunden.Tag = sollzeit;
                Datenklassen.LEFmaschinenMonat mm = (Datenklassen.LEFmaschinenMonat)((ListViewItem)lvMaschinen.Tag).SubItems[chSTmaschNr.Index].Tag;
                mm.SollZeit = ucSollStunden.WertEinheit;
                mm.Save();
                StatusAuswerten();
            }
        }
	}
}
