/*
 * Manages the machine-month part of the dialog: it adds monthly target records for one machine or
 * for all of them, edits the target hours and costs of the selected month, and switches the
 * evaluation tab between one machine's month list and a summed view over all machines. Adding a
 * month proposes a date after the latest listed month. Target hours and costs are either computed
 * from the machine's running days and daily hours or carried over from the previous month's row,
 * then saved and shown. Every edit sets reloadSummierteStunden so the summed month list is rebuilt
 * the next time all machines are shown. Configured shortcut keys are routed to add, delete, copy
 * and edit handlers depending on the active tab.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;
using Benutzerverwaltung;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung;
using PPS.Ressourcen;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    public partial class LeitstandEFOptionenDialog : FenvitoDialog
    {
		/// <summary>
		/// Does nothing unless a machine is selected. The flag is set before the dialog opens, so
		/// even a cancelled dialog marks the summed view as stale.
		/// </summary>
		private void lvMaschMonate_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
            if (lefMaschine == null)
                return; 
            reloadSummierteStunden = true;
            using (LeitstandEFMonatDialog dlg = new LeitstandEFMonatDialog())
            {
                // The proposed month starts one month before the database server's date, and any
                // later month found in the list replaces it. For example, with server date 15
                // March and rows up to June the dialog proposes July. With an empty list it
                // proposes March again.
                DateTime monat = ((User)User.Current).Datenbankverbindung.GetDate().AddMonths(-1);
                foreach (ListViewItem lvi in lvMaschMonate.Items)
                    if (lvi.Tag != null && ((LEFmaschinenMonat)lvi.Tag).Monat > monat)
                    {
                        monat = ((LEFmaschinenMonat)lvi.Tag).Monat;
                        decimal schritt = ((LEFmaschinenMonat)lvi.Tag).SollKostenGesamt;
                    }
                dlg.Datum = monat.AddMonths(1);
                // Moves of the child dialog are forwarded through dlg_Move as this form's Move
                // event. The handler is detached again after the dialog closes.
                dlg.Move += new EventHandler(dlg_Move);
                if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    // A machine is processed if it is the current machine, even an archived one,
                    // or if the dialog's Alle option is set and the machine is not archived.
                    foreach (LEFmaschine li in col)
                    {
                        if (li.ID != lefMaschine.ID && (!dlg.Alle || li.Archiv))
                            continue;

                        // Months that already exist are skipped, so adding never overwrites stored
                        // values.
                        LEFmaschinenMonat neuerMonat = LEFmaschinenMonat.GetBelegung(dlg.Datum, li.ID, true);
                        if (!neuerMonat.IsNew)
                            continue;

                        if (cbMaschMonatZeiten.Checked || cbMaschMonatKosten.Checked)
                        {
                            // Any exception in this block is swallowed and leaves the computed
                            // values unset; the month is still saved below.
                            try
                            {
                                Maschine maschine = new Maschine(li.MaschID);
                                // The running days per year, converted to days, are scaled to this
                                // month by days in month over days in year. For example, 250 days
                                // in a 30-day month of a non-leap year gives 250 * 30 / 365 ≈
                                // 20.55 days.
                                decimal aktiveScheinAnwesenheitsAnteil = maschine.LaufzeitTageProJahr.ConvertTo(Einheiten.GetEinheitByID((int)WindowsControlLibrary.fEinheiten.Tage), false).Wert * System.DateTime.DaysInMonth(neuerMonat.Monat.Year, neuerMonat.Monat.Month) / (System.DateTime.IsLeapYear(neuerMonat.Monat.Year)? 366 : 365);
                                // Hours per day times the month's running days, expressed in
                                // hours. For example, 8 h/day * 20.55 ≈ 164.4 h for processing.
                                // Setup hours are derived the same way.
                                WertEinheit bearbeitenStundenProMonat = new WertEinheit(maschine.BearbeitenStundenProTag);
                                bearbeitenStundenProMonat.Wert *= aktiveScheinAnwesenheitsAnteil;
                                bearbeitenStundenProMonat.ConvertTo(Einheiten.GetEinheitByID((int)WindowsControlLibrary.fEinheiten.Stunden));
                                WertEinheit rüstenStundenProMonat = new WertEinheit(maschine.RüstenStundenProTag);
                                rüstenStundenProMonat.Wert *= aktiveScheinAnwesenheitsAnteil;
                                rüstenStundenProMonat.ConvertTo(Einheiten.GetEinheitByID((int)WindowsControlLibrary.fEinheiten.Stunden));

                                if (cbMaschMonatZeiten.Checked)
                                {
                                    neuerMonat.SollZeit = bearbeitenStundenProMonat + rüstenStundenProMonat;
                                    neuerMonat.SollZeit.ConvertTo(Einheiten.GetEinheitByID((int)WindowsControlLibrary.fEinheiten.Stunden));
                                }
                                // The processing hours and the setup hours are each multiplied by
                                // 60 and by their own rate, KostenTSMasch or KostenTA, and the two
                                // results are summed.
                                if (cbMaschMonatKosten.Checked)
                                    neuerMonat.SollKostenGesamt = (bearbeitenStundenProMonat * maschine.Kostenobjekt.KostenTSMasch * 60 + rüstenStundenProMonat * maschine.Kostenobjekt.KostenTA * 60).Wert;
                            }
                            catch { }
                        }

                        // A single pass finds any existing row for the new month (to reuse) and
                        // the previous month's row. The previous month's costs or hours are copied
                        // only where the matching checkbox is off. The lookup compares formatted
                        // month text and searches only this list.
                        DateTime lastMonth = neuerMonat.Monat.AddMonths(-1);
                        ListViewItem lvMe = null;
                        foreach (ListViewItem lvi in lvMaschMonate.Items)
                        {
                            if (lvi.SubItems[chMSmonat.Index].Text == Monat2String(neuerMonat.Monat))
                                lvMe = lvi;
                            if (lvi.SubItems[chMSmonat.Index].Text == Monat2String(lastMonth))
                            {
                                if (!cbMaschMonatKosten.Checked)
                                    neuerMonat.SollKostenGesamt = ((LEFmaschinenMonat)lvi.Tag).SollKostenGesamt;
                                if (!cbMaschMonatZeiten.Checked)
                                    neuerMonat.SollZeit = new WertEinheit(((LEFmaschinenMonat)lvi.Tag).SollZeit);
                            }
                        }
                        // Every processed machine's month is saved, but only the current machine's
                        // month is shown in the list.
                        neuerMonat.Save();
                        if (neuerMonat.LefMaschineID == lefMaschine.ID)
                        {
                            if (lvMe == null)
                            {
                                // One empty string per column makes every SubItems index exist
                                // before LEFmaschinenMonat2Lvi fills them.
                                lvMe = new ListViewItem(new string[lvMaschMonate.Columns.Count]);
                                lvMaschMonate.Items.Add(lvMe);
                            }
                            LEFmaschinenMonat2Lvi(neuerMonat, lvMe);
                            lvMe.Selected = true;
                            lvMe.EnsureVisible();
                            lvMaschMonate.SortBy();
                        }
                    }
                }
                dlg.Move -= new EventHandler(dlg_Move);
            }
		}

        /// <summary>
        /// Picking a month in the single-machine list unticks the all-machines option. It then
        /// refreshes the evaluation for that month, or clears it with null when nothing is
        /// selected.
        /// </summary>
        private void lvMaschMonate_SelectedIndexChanged(object sender, EventArgs e)
        {
            cbAlleMaschinen.Checked = false;
            if (lvMaschMonate.SelectedItems.Count == 0)
            {
                ResetAuswertung(null);
                return;
            }
            ResetAuswertung((LEFmaschinenMonat)lvMaschMonate.SelectedItems[0].Tag);
        }

        /// <summary>
        /// Toggles the detail tabs. When they are hidden, the machine list widens to 722 and the
        /// all-machines checkbox is hidden. When they are shown again, the checkbox appears only on
        /// the evaluation tab.
        /// </summary>
        private void buErweitern_Click(object sender, EventArgs e)
        {
            
            if (tbMaschine.Visible)
            {
                tbMaschine.Visible = false;
                lvMaschinen.Width = 722;
                this.cbAlleMaschinenVisible = false;
                buErweitern.Text = Sprachtools.Translate("Verringern");
            }
            else
            {
                tbMaschine.Visible = true;
                lvMaschinen.Width = 300;
                buErweitern.Text = Sprachtools.Translate("Erweitern");
                this.cbAlleMaschinenVisible = tbMaschine.SelectedTab == this.tabMaschAuswertung;
            }
        }

        /// <summary>
        /// On leaving the hours field, an empty value becomes 0 hours and a negative one is made
        /// positive. The value is stored only for a month selected in the single-machine view, and
        /// only when the difference still differs from zero after TruncateLastDigits.
        /// </summary>
        private void ucSollStunden_Leave(object sender, EventArgs e)
        {
            if (ucSollStunden.WertEinheit == null)
                ucSollStunden.WertEinheit = new WertEinheit(0, Einheiten.GetEinheitByID((int)WindowsControlLibrary.fEinheiten.Stunden));
            if (ucSollStunden.Wert < 0)
                ucSollStunden.Wert = -ucSollStunden.Wert;
            if (lvMaschMonate.SelectedItems.Count > 0 && !cbAlleMaschinen.Checked)
            {
                WertEinheit vergleichDiff = ((LEFmaschinenMonat)lvMaschMonate.SelectedItems[0].Tag).SollZeit - ucSollStunden.WertEinheit;
                if (FMath.TruncateLastDigits(vergleichDiff.Wert) != 0)
                {
                    ((LEFmaschinenMonat)lvMaschMonate.SelectedItems[0].Tag).SollZeit = new WertEinheit(ucSollStunden.WertEinheit);
                    ((LEFmaschinenMonat)lvMaschMonate.SelectedItems[0].Tag).Save();
                    // After saving, the row is redrawn and the month recalculated if needed, and
                    // the evaluation and summed view are refreshed or marked stale.
                    LEFmaschinenMonat2Lvi(((LEFmaschinenMonat)lvMaschMonate.SelectedItems[0].Tag), lvMaschMonate.SelectedItems[0]);
                    ((LEFmaschinenMonat)lvMaschMonate.SelectedItems[0].Tag).BerechneFallsNotwendig();
                    ResetAuswertung((LEFmaschinenMonat)lvMaschMonate.SelectedItems[0].Tag);

                    reloadSummierteStunden = true;
                }
            }
            // The text display is rewritten whether or not anything was saved.
            tbSollStunden.Text = WertEinheit.Time2String(ucSollStunden.WertEinheit, false, (int)fEinheiten.Tage);
        }

        /// <summary>
        /// Same flow as for the hours field, but the costs are compared exactly, without
        /// truncation.
        /// </summary>
        private void tbSollKosten_Leave(object sender, EventArgs e)
        {      
            if (lvMaschMonate.SelectedItems.Count > 0 && !cbAlleMaschinen.Checked && ((LEFmaschinenMonat)lvMaschMonate.SelectedItems[0].Tag).SollKostenGesamt != tbSollKosten.Value)
            {
                ((LEFmaschinenMonat)lvMaschMonate.SelectedItems[0].Tag).SollKostenGesamt = tbSollKosten.Value;
                ((LEFmaschinenMonat)lvMaschMonate.SelectedItems[0].Tag).Save();
                LEFmaschinenMonat2Lvi(((LEFmaschinenMonat)lvMaschMonate.SelectedItems[0].Tag), lvMaschMonate.SelectedItems[0]);
                ((LEFmaschinenMonat)lvMaschMonate.SelectedItems[0].Tag).BerechneFallsNotwendig();
                ResetAuswertung((LEFmaschinenMonat)lvMaschMonate.SelectedItems[0].Tag);

                reloadSummierteStunden = true;
            }
        }

        private void cbAlleMaschinen_CheckedChanged(object sender, EventArgs e)
        {
            this.tbMaschine_SelectedIndexChanged(sender, e);
        }


        /// <summary>
        /// On any other tab the checkbox is hidden and nothing else happens. Without the
        /// all-machines option the single-machine list is shown and its evaluation refreshed. With
        /// it, the summed lists are shown.
        /// </summary>
        private void tbMaschine_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.tbMaschine.SelectedTab == this.tabMaschAuswertung)
                this.cbAlleMaschinenVisible = true;
            else
            {
                this.cbAlleMaschinenVisible = false;
                return;
            }
            if (!cbAlleMaschinen.Checked)
            {
                lvMAmonat.Visible = false;
                lvMAmaschine.Visible = false;
                lvMaschMonate.Visible = true;
                lvMaschMonate_SelectedIndexChanged(null, null);
                return;
            }

            cbAlleMaschinenVisible = true;            
            lvMAmonat.Visible = true;
            lvMAmaschine.Visible = true;
            lvMaschMonate.Visible = false;
            if (reloadSummierteStunden)
            {
                // The flag is cleared before the rebuild so that later tab switches only reselect
                // rows until the next edit.
                reloadSummierteStunden = false;
                lvMAmonat.Items.Clear();
                foreach (DateTime monat in LEFmaschinenMonat.GetMonate())
                {
                    ListViewItem neu = new ListViewItem(new string[lvMaschMonate.Columns.Count]);
                    neu.SubItems[chMAmonat.Index].Text = Monat2String(monat);
                    // The month's date is kept on the subitem, and the item's own Tag stays null.
                    // lvMAmonat_SelectedIndexChanged then loads the summed entry lazily.
                    neu.SubItems[chMAmonat.Index].Tag = monat;
                    lvMAmonat.Items.AddOptimiert(neu);
                }
                lvMAmonat.Items.ShowAddedListViewItems();
                lvMAmonat.SortBy();
                // The month shown in tbMonat is reselected first. Failing that, the first day of
                // the current month is reselected; for example, today 17 September matches the row
                // dated 1 September.
                bool monatGefunden = false;
                foreach (ListViewItem lvi in lvMAmonat.Items)
                {
                    if (lvi.SubItems[chMAmonat.Index].Text == tbMonat.Text)
                    {
                        monatGefunden = true;
                        lvi.Selected = true;
                        lvi.EnsureVisible();
                        break;
                    }
                }

                if (!monatGefunden)
                {
                    DateTime datum = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                    foreach (ListViewItem lvi in lvMAmonat.Items)
                    {
                        if (datum == (DateTime)lvi.SubItems[chMAmonat.Index].Tag)
                        {
                            lvi.Selected = true;
                            lvi.EnsureVisible();
                            break;
                        }
                    }
                }
            }
            else
            {
                // Without a rebuild only the reselection runs. When no row matches, the handler is
                // called directly so the machine list and evaluation follow the current selection,
                // and nothing changes if no row is selected.
                bool monatGefunden = false;
                foreach (ListViewItem lvi in lvMAmonat.Items)
                {
                    if (lvi.SubItems[chMAmonat.Index].Text == tbMonat.Text)
                    {
                        monatGefunden = true;
                        lvi.Selected = true;
                        lvi.EnsureVisible();
                        break;
                    }
                }

                if (!monatGefunden)
                {
                    lvMAmonat_SelectedIndexChanged(null, null);
                    return;
                }
            }
        }

        private void lvMAmonat_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvMAmonat.SelectedItems.Count > 0)
            {
                LEFmaschinenMonat selMonat;
                if (lvMAmonat.SelectedItems[0].Tag == null)
                {                    
                    // The summed entry for the month is loaded once and cached in the item's Tag.
                    // Later selections reuse it until the list is rebuilt.
                    selMonat = LEFmaschinenMonat.GetSummierterEintrag((DateTime)lvMAmonat.SelectedItems[0].SubItems[chMAmonat.Index].Tag, null);
                    lvMAmonat.SelectedItems[0].Tag = selMonat;
                }
                else
                    selMonat = (LEFmaschinenMonat)lvMAmonat.SelectedItems[0].Tag;

                lvMAmaschine.Items.Clear();
                foreach (LEFmaschine lefm in selMonat.LefMaschinen)
                {
                    ListViewItem lvi = new ListViewItem(new string[lvMAmaschine.Columns.Count]);
                    lvi.SubItems[chMAbezeichnung.Index].Text = lefm.MaschBez;
                    lvi.SubItems[chMAmaschine.Index].Text = lefm.MaschNr;
                    lvi.Tag = lefm;
                    lvMAmaschine.Items.AddOptimiert(lvi);
                }
                lvMAmaschine.Items.ShowAddedListViewItems();
                lvMAmaschine.SortBy();
                ResetAuswertung(selMonat);
                // Remembers the selected month's text in datumString.
                datumString = Monat2String((DateTime)lvMAmonat.SelectedItems[0].SubItems[chMAmonat.Index].Tag);
            }
        }

        /// <summary>
        /// Activating exactly one machine in the summed view jumps to that machine and, if a month
        /// is selected, to that month.
        /// </summary>
        private void lvMAmaschine_ItemActivate(object sender, EventArgs e)
        {
            if (lvMAmaschine.SelectedItems.Count == 1)
            {
                this.SelectMaschineID(((LEFmaschine)lvMAmaschine.SelectedItems[0].Tag).ID);
                if (lvMAmonat.SelectedItems.Count > 0)
                {
                    this.SelectMonat((DateTime)lvMAmonat.SelectedItems[0].SubItems[chMAmonat.Index].Tag);
                }
            }
        }

        /// <summary>
        /// Raises this form's Move event for the child dialog.
        /// </summary>
        void dlg_Move(object sender, EventArgs e)
        {
            OnMove(e);
        }

		/// <summary>
		/// Shortcut keys come from FenvitoTastenBelegung and are matched per active tab. A handled
		/// key returns true and is not processed further. On the first tab, delete, copy and edit
		/// need a selected row, but add does not.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (tabControl.SelectedTab == tabArbeitskräfte)
			{
                // Time-model shortcuts work only while that list has focus and is not protected.
                if (lvZeitmodelle.Focused && !lvZeitmodelle.Protected)
				{
					if(keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Löschen) && lvZeitmodelle.SelectedItems.Count > 0)
					{
						miZeitmodellLöschen_Click(null,null);
						return true;
					}
					else if(keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Kopieren) && lvZeitmodelle.SelectedItems.Count > 0)
					{
						miZeitmodellKopieren_Click(null,null);
						return true;
					}
					else if(keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Hinzufügen))
					{
						lvZeitmodelle_ItemHinzufügen(null,null);
						return true;
					}
				}
				if(lvEinzeltag.Focused && !lvZeitmodelle.Protected)
				{
					if(keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Löschen) && lvEinzeltag.SelectedItems.Count > 0)
					{
						buEinzeltagZeitraumLöschen_Click(null,null);
						return true;
					}
					else if(keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Umbenennen) && lvEinzeltag.SelectedItems.Count > 0)
					{
						lvEinzeltag_ItemBearbeiten(null,null);
						return true;
					}
					else if(keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Hinzufügen))
					{
						lvEinzeltag_ItemHinzufügen(null,null);
						return true;
					}
				}
			}
			else if(tabControl.SelectedTab == tabAblagen)
			{
				// Add works regardless of focus, while delete needs a focused list with a
				// selection. The next two tabs follow the same pattern.
				if(keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Hinzufügen))
				{
					buAblageNeu_Click(null,null);
					return true;
				}
				else if(keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Löschen) && lvAblagen.SelectedItems.Count > 0&&lvAblagen.Focused)
				{
					buAblageLöschen_Click(null,null);
					return true;
				}
			}
			else if(tabControl.SelectedTab == tabFremdleister)
			{
				if(keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Hinzufügen))
				{
					buFlNeu_Click(null,null);
					return true;
				}
				else if(keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Löschen) && lvFl.SelectedItems.Count > 0&&lvFl.Focused)
				{
					buFlLöschen_Click(null,null);
					return true;
				}
			}
			else if(tabControl.SelectedTab == tabSpeditionen)
			{
				if(keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Hinzufügen))
				{
					buSpedNeu_Click(null,null);
					return true;
				}
				else if(keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Löschen) && lvSped.SelectedItems.Count > 0&&lvSped.Focused)
				{                    
					buSpedLöschen_Click(null,null);
					return true;
				}
			}
			// Keys not handled above go to the default processing.
			return base.ProcessCmdKey(ref msg, keyData);
		}
    }
}
