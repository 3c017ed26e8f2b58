/*
 * Event handlers for the scheduling chart form: they move the time shown in panelZeichenbereich,
 * keep the date fields inside LeitstandEF.MINDATE/MAXDATE and consistent with each other, switch
 * the time-scale index and bar width, and write message and collision options into userSettings,
 * saving them at once. Several flags are shared across handlers. geladen gates chart navigation
 * and is cleared before a reload. isLoading keeps settings from being saved while controls are
 * filled. The paired *_CheckedChanged_Enabled flags let one handler set another checkbox without
 * that checkbox's handler acting on the change. Keyboard shortcuts are routed by focus in
 * ProcessCmdKey, and the resize handlers keep minimum panel sizes and split the available height
 * by fixed ratios.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Benutzerverwaltung;
using WindowsControlLibrary;
using PPS.Fertigungsauftrag;


namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	public partial class LeitstandEinzelfertigungFormular : FenvitoBaseForm, IFertigungsauftragGetter
    {

        #region Global

        private void miZuklappen_Click(object sender, EventArgs e)
        {
            // The null check lets the menu item be used before the tree view has been assigned.
            if (tlvFA != null)
                tlvFA.CollapseAll();
        }

        private void buAnfang_Click(object sender, System.EventArgs e)
        {
            // Navigation buttons do nothing until geladen is set, so the panel is never moved over
            // a range that has not been loaded.
            if (!geladen) return;
            // Jumps to the start of the loaded range. Refresh then redraws the panel at the new
            // position.
            panelZeichenbereich.SetGezeigteZeit(panelZeichenbereich.AnzeigeVonLokal, false);
            panelZeichenbereich.Refresh();
        }
        private void buEnde_Click(object sender, System.EventArgs e)
        {
            if (!geladen) return;
            // Jumps to the end of the loaded range; same pattern as buAnfang_Click.
            panelZeichenbereich.SetGezeigteZeit(panelZeichenbereich.AnzeigeBisLokal, false);
            panelZeichenbereich.Refresh();
        }
        private void buZurück_Click(object sender, System.EventArgs e)
        {
            if (!geladen) return;
            // Steps back by SprungIntervalInMin minutes from the current position. With an
            // interval of 60, a shown time of 10:00 becomes 09:00.
            panelZeichenbereich.SetGezeigteZeit(panelZeichenbereich.GetGezeigteZeit().AddMinutes(-SprungIntervalInMin), false);
            panelZeichenbereich.Refresh();
        }
        private void buVor_Click(object sender, System.EventArgs e)
        {
            if (!geladen) return;
            // Steps forward by the same interval. No bound is checked here; the range is left to
            // SetGezeigteZeit.
            panelZeichenbereich.SetGezeigteZeit(panelZeichenbereich.GetGezeigteZeit().AddMinutes(+SprungIntervalInMin), false);
            panelZeichenbereich.Refresh();
        }
        private void buGoto_Click(object sender, System.EventArgs e)
        {
            // The button passes true; that flag is handed through unchanged to SetGezeigteZeit at
            // the end of GotoTime.
            GotoTime(true);
        }
        private void GotoTime(bool anzeigen)
        {
            // Clamps the target into the allowed range first, so the comparisons below never see a
            // value outside MINDATE..MAXDATE.
            dtGoto_Leave(null, null);
            if (dtGoto.FenvitoValue != null)
            {
                // A target before the loaded start widens the range to the left: dtZeitVon becomes
                // the target's day at midnight, is clamped and kept consistent with dtZeitBis, and
                // the chart reloads. For example, with 1–31 of a month loaded and a target of 15th
                // of the next month at 10:00, the second branch sets dtZeitBis to that 15th at
                // 00:00.
                if (panelZeichenbereich.AnzeigeVonLokal > dtGoto.FenvitoValue.Date)
                {
                    // geladen is cleared before the reload. The navigation buttons therefore stay
                    // inert until it is set again.
                    geladen = false;
                    dtZeitVon.Value = dtGoto.FenvitoValue.Date.Date; dtZeitVon_Leave(null, null); Neuladen();
                }
                else if (panelZeichenbereich.AnzeigeBisLokal < dtGoto.FenvitoValue.Date)
                {
                    geladen = false;
                    dtZeitBis.Value = dtGoto.FenvitoValue.Date.Date; dtZeitBis_Leave(null, null); Neuladen();
                }

                // If geladen is false at this point, either on entry or because it was cleared
                // above and not set again, the chart is redrawn before the target time is shown.
                if (!geladen) NeuZeichnen();

                panelZeichenbereich.SetGezeigteZeit(dtGoto.FenvitoValue.Date, anzeigen);
            }
        }

        private void tbJahr_Leave(object sender, System.EventArgs e)
        {
            // Zero means no year was entered and is replaced by the year of the database server's
            // current date. Other values are clamped to the years of MINDATE and MAXDATE.
            if (tbJahr.Value == 0)
                tbJahr.Value = User.Current.Datenbankverbindung.GetDate().Year;
            else if (tbJahr.Value < LeitstandEF.MINDATE.Year)
                tbJahr.Value = LeitstandEF.MINDATE.Year;
            else if (tbJahr.Value > LeitstandEF.MAXDATE.Year)
                tbJahr.Value = LeitstandEF.MAXDATE.Year;
        }
        private void dtZeitVon_Leave(object sender, System.EventArgs e)
        {
            // An empty field is left empty; only entered dates are normalised.
            if (dtZeitVon.FenvitoValue == null) return;

            // Clamps the start into MINDATE..MAXDATE before it is compared with the end date.
            if (dtZeitVon.FenvitoValue.Date < LeitstandEF.MINDATE)
                dtZeitVon.FenvitoValue = LeitstandEF.MINDATE;
            else if (dtZeitVon.FenvitoValue.Date > LeitstandEF.MAXDATE)
                dtZeitVon.FenvitoValue = LeitstandEF.MAXDATE;

            // The end date follows the start: it is pulled up to the start if it lies earlier. It
            // is also pulled back to at most MAXYEARS after the start. If MAXYEARS were 2 and the
            // end lay two years and three months after the start, it would become exactly two
            // years after it.
            if (dtZeitBis.FenvitoValue != null && dtZeitBis.FenvitoValue.Date < dtZeitVon.FenvitoValue.Date)
                dtZeitBis.FenvitoValue = new FenvitoDate(dtZeitVon.FenvitoValue.Date);

            if (dtZeitBis.FenvitoValue != null && dtZeitBis.FenvitoValue.Date > dtZeitVon.FenvitoValue.Date.AddYears(LeitstandEF.MAXYEARS))
                dtZeitBis.FenvitoValue = new FenvitoDate(dtZeitVon.FenvitoValue.Date.AddYears(LeitstandEF.MAXYEARS));
        }
        private void dtZeitBis_Leave(object sender, System.EventArgs e)
        {
            // Mirror of dtZeitVon_Leave: here the end date is the one edited, so it is kept and
            // the start date is moved to fit it.
            if (dtZeitBis.FenvitoValue == null) return;

            if (dtZeitBis.FenvitoValue.Date < LeitstandEF.MINDATE)
                dtZeitBis.FenvitoValue = LeitstandEF.MINDATE;
            else if (dtZeitBis.FenvitoValue.Date > LeitstandEF.MAXDATE)
                dtZeitBis.FenvitoValue = LeitstandEF.MAXDATE;

            if (dtZeitVon.FenvitoValue != null && dtZeitBis.FenvitoValue.Date < dtZeitVon.FenvitoValue.Date)
                dtZeitVon.FenvitoValue = new FenvitoDate(dtZeitBis.FenvitoValue.Date);

            // A start more than MAXYEARS before the end is moved up to the end minus MAXYEARS.
            if (dtZeitVon.FenvitoValue != null && dtZeitBis.FenvitoValue.Date > dtZeitVon.FenvitoValue.Date.AddYears(LeitstandEF.MAXYEARS))
                dtZeitVon.FenvitoValue = new FenvitoDate(dtZeitBis.FenvitoValue.Date.AddYears(-LeitstandEF.MAXYEARS));
        }

        /// <summary>
        /// Lets other code set the range under the same rules as the user leaving the field. When
        /// SetZeitVon and SetZeitBis are both called, the second call may shift the value set by
        /// the first.
        /// </summary>
        public void SetZeitVon(DateTime von)
        {
            dtZeitVon.Value = von;
            dtZeitVon_Leave(null, null);
        }

        public void SetZeitBis(DateTime bis)
        {
            dtZeitBis.Value = bis;
            dtZeitBis_Leave(null, null);
        }

        private void dtGoto_Leave(object sender, System.EventArgs e)
        {
            // An empty goto field is left alone, and UpdateButtons is not called in that case.
            if (dtGoto.FenvitoValue == null) return;

            // The upper bound is MAXDATE plus 1439 minutes, the last minute of MAXDATE's day. Any
            // time on that final day can therefore be a target.
            if (dtGoto.FenvitoValue.Date < LeitstandEF.MINDATE)
                dtGoto.Value = LeitstandEF.MINDATE;
            else if (dtGoto.FenvitoValue.Date > LeitstandEF.MAXDATE.AddMinutes(1440-1))
                dtGoto.Value = LeitstandEF.MAXDATE.AddMinutes(1440-1);
            UpdateButtons();
        }
        #region Ansicht
        /// <summary>
        /// From-to mode locks year and month, and month mode locks the two date fields. If neither
        /// radio button is checked, all four fields stay editable. cobMonat_SelectedIndexChanged
        /// repeats the same four assignments.
        /// </summary>
        private void rbVonBis_CheckedChanged(object sender, System.EventArgs e)
        {
            tbJahr.Protected = rbVonBis.Checked;
            cobMonat.Protected = rbVonBis.Checked;
            dtZeitVon.Protected = rbMonat.Checked;
            dtZeitBis.Protected = rbMonat.Checked;
        }
        private void cobMonat_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            tbJahr.Protected = rbVonBis.Checked;
            cobMonat.Protected = rbVonBis.Checked;
            dtZeitVon.Protected = rbMonat.Checked;
            dtZeitBis.Protected = rbMonat.Checked;
        }
        private void miStundenansicht_Click(object sender, EventArgs e)
        {
            // The menu entries set fixed positions in the same index that the zoom toolbar buttons
            // step through: 1, 3 and 5. Each then reloads the chart.
            zeitskalenAuflösungIndex = 1;
            Neuladen();
        }
        private void miTagesansicht_Click(object sender, EventArgs e)
        {
            zeitskalenAuflösungIndex = 3;
            Neuladen();
        }
        private void miWochenansicht_Click(object sender, EventArgs e)
        {
            zeitskalenAuflösungIndex = 5;
            Neuladen();
        }
        #endregion
        #region Auftragsverwaltung
        private void miBearbeiten_Click(object sender, EventArgs e)
        {
            Bearbeiten();
        }
        private void miLöschen_Click(object sender, EventArgs e)
        {
            Löschen();
        }
        private void miAuftragLöschen_Click(object sender, EventArgs e)
        {
            AuftragLöschen();
        }
        #endregion
        #region Auftragszuordnungen
        /// <summary>
        /// Leaving either assignment list disables edit and delete. Gaining focus recomputes them
        /// through UpdateButtons in the GotFocus handlers below.
        /// </summary>
        private void lvZuordnungen_Leave(object sender, System.EventArgs e) { buBearbeiten.Enabled = false; buLöschen.Enabled = false; }
        private void lvLefZuordnungen_Leave(object sender, System.EventArgs e) { buBearbeiten.Enabled = false; buLöschen.Enabled = false; }
        #endregion

        #endregion

        #region KeyDown
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (geladen)
            {
                // While a navigation button has focus, arrow, page and Home/End keys go to the
                // drawing panel, so they scroll the chart instead of moving focus. This only
                // happens once the chart is loaded.
                if (buAnfang.Focused || buZurück.Focused || buVor.Focused || buEnde.Focused)
                {
                    if (keyData == Keys.Left || keyData == Keys.Right ||
                        keyData == Keys.Up || keyData == Keys.Down ||
                        keyData == Keys.PageUp || keyData == Keys.PageDown ||
                        keyData == Keys.End || keyData == Keys.Home)
                        return panelZeichenbereich.PublicProcessCmdKey(ref msg, keyData);
                }
            }

            if (keyData == Keys.Delete)
            {
                // Delete only acts in the assignment list or the tooltip text box; elsewhere the
                // key goes on to the base class.
                if (lvZuordnungen.Focused || tbLetzterToolTip.Focused)
                {
                    Löschen();
                    return true;
                }
            }
            if (keyData == Keys.F5)
            {
                // && binds tighter than ||, so each test reads "(lvLefZuordnungen focused and the
                // input not protected) or the input itself focused". The first matching branch
                // wins. If none matches, F5 reloads the chart, and the key is always consumed,
                // even when buAuswerten is disabled.
                if (lvLefZuordnungen.Focused && !ucAufträge.Protected || ucAufträge.Focused)
                    ucAufträge_AuswahlGeändert(null, null);
                else if (lvLefZuordnungen.Focused && !ucAngebote.Protected || ucAngebote.Focused)
                    ucAufträge_AuswahlGeändert(null, null);
                else if (lvLefZuordnungen.Focused && !tbFaEingabe.Protected || tbFaEingabe.Focused)
                    tbFaEingabe_Leave(null, null);
                else if (tabControl.SelectedTab == tabAuswertung)
                {
                    if (buAuswerten.Enabled)
                        buAuswerten.PerformClick();
                }
                else if (tabControl.SelectedTab == tabStatus)
                {
                    StatusAuswerten();
                }
                else Neuladen();
                return true;
            }

            // The edit key comes from the configurable key map and opens editing regardless of
            // which control has focus.
            if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.EditKey))
            {
                Bearbeiten();
                return true;
            }
            if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.SearchKey))
            {
                // The search key is only consumed when one of the three order input controls has
                // focus; otherwise it falls through to the base class.
                if (tbFaEingabe.Focused || ucAngebote.Focused || ucAufträge.Focused)
                {
                    NeuSuchen();
                    return true;
                }
            }
            
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region Resize

        /// <summary>
        /// Moving the form redraws the drawing panel.
        /// </summary>
        private void LeitstandEinzelfertigungFormular_Move(object sender, EventArgs e) { panelZeichenbereich.Refresh(); }
        private void LeitstandEinzelfertigungFormular_Resize(object sender, EventArgs e)
        {
            // With the evaluation or status tab active, the footer is collapsed completely. If the
            // chart has shrunk below 100 px, the footer gives that room back: with panelMain at
            // 500 and a splitter of 4, the footer becomes 396. The minimum of 5 only applies once
            // the form is taller than 200.
            if (tabAuswertungOderStatusAktiv) { panelFooter.Height = 0; return; }
            if (panelZeichenbereich.Height < 100) { panelFooter.Height = panelMain.Height - 100 - splitterBottom.Height; return; }
            if (panelFooter.Height < 5 && this.Height > 200) panelFooter.Height = 5; //Mindestens 5

        }
        private void panelAll_Resize(object sender, EventArgs e)
        {
            // Same approach for the top group box. The tab case lets it fill panelAll. Otherwise
            // panelMain keeps at least 55 px plus the bottom splitter, and gbTop at least 45 px on
            // forms taller than 200.
            if (tabAuswertungOderStatusAktiv) { gbTop.Height = panelAll.Height - splitterTop.Height; return; }
            if (panelMain.Height < 55 + splitterBottom.Height) { gbTop.Height = panelAll.Height - 55 - splitterTop.Height; return; }
            if (gbTop.Height < 45 && this.Height > 200) gbTop.Height = 45; //Mindestens 45
        }
        private void gbStatus_Resize(object sender, System.EventArgs e)
        {
            if (this.gbStatus.Visible)
            {
                // The fixed layout needs 160 px. Below that nothing is changed.
                if (gbStatus.ClientSize.Height > 159)
                {
                    // Height above 160 is split into fifths, with two fifths going to gbMaschinen
                    // and the rest to gbFA. For a client height of 660 the share is 100,
                    // gbMaschinen gets 200, and gbFA gets 302 at y = 354. The integer-division
                    // remainder ends up in gbFA.
                    int anteil = (gbStatus.ClientSize.Height - 160) / 5;
                    gbMaschinen.Height = anteil * 2;
                    gbFA.Height = gbStatus.ClientSize.Height - 158 - anteil * 2;
                    gbFA.Location = new Point(gbFA.Location.X, 154 + anteil * 2);
                }
            }
        }
        private void tabAuswertung_Resize(object sender, System.EventArgs e)
        {
            // The layout is only recomputed for the visible tab, when it is taller than 100 px.
            if (tabAuswertung == tabControl.SelectedTab)
            {
                if (tabAuswertung.ClientSize.Height > 100)
                {
                    // 92 px are reserved above pnAuswertung. The check skips the work when the
                    // panel already has the matching height.
                    if (pnAuswertung.Height + 92 != tabAuswertung.ClientSize.Height)
                    {
                        pnAuswertung.Height = tabAuswertung.ClientSize.Height - 92;
                        // FA and AG each get a quarter plus 10, Beleg a quarter minus 20, and MO
                        // whatever remains after the three splitters. For a 400 px panel: 110, 80,
                        // 110, and 100 minus the splitters for MO. The list inside MO is 21 px
                        // shorter than its panel.
                        panelFA.Height = pnAuswertung.Height / 4 + 10;
                        panelBeleg.Height = pnAuswertung.Height / 4 - 20;
                        panelAG.Height = pnAuswertung.Height / 4 + 10;
                        panelMO.Height = pnAuswertung.Height - panelFA.Height - panelBeleg.Height - panelAG.Height - spAusw1.Height - spAusw2.Height - spAusw3.Height;
                        lvMO.Height = panelMO.Height - 21;
                    }
                }
            }
        }
        #endregion

        
        /// <summary>
        /// Button und Toolbartaste eine Aktion
        /// </summary>
        protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
        {
            // Buttons are matched by reference. Each handled button returns, so only the ones not
            // listed reach the base implementation.
            if (e.Button == buLaden) { Neuladen(); return; }
            if (e.Button == buAngebotEinplanen) { AngebotEinplanen(); return; }
            if (e.Button == buAuftragEinplanen) { AuftragEinplanen(); return; }
            if (e.Button == buLöschen) { Löschen(); return; }
            if (e.Button == buKleinerZeit)
            {
                // Zooming is bounded by the number of display modes from
                // Anzeigemodus.GetAnzeigeModi(): presses past either end do nothing. The arrows
                // are cleared before the redraw and recomputed for the new scale afterwards.
                if (zeitskalenAuflösungIndex < Anzeigemodus.GetAnzeigeModi().Length - 1)
                {
                    zeitskalenAuflösungIndex++;
                    panelZeichenbereich.ClearPfeile();
                    NeuZeichnen();
                    panelZeichenbereich.VonBisPfeileBerechnen();
                    panelZeichenbereich.Refresh();
                }
                return;
            }
            if (e.Button == buGrößerZeit)
            {
                if (zeitskalenAuflösungIndex > 0)
                {
                    zeitskalenAuflösungIndex--;
                    panelZeichenbereich.ClearPfeile();
                    NeuZeichnen();
                    panelZeichenbereich.VonBisPfeileBerechnen();
                    panelZeichenbereich.Refresh();
                }
                return;
            }
            if (e.Button == buKleinerRes || e.Button == buGrößerRes)
            {
                // The clicked button decides the bar width. Row heights are recomputed before the
                // arrows, and then only the opposite button is shown, so the pair acts as a
                // toggle.
                panelZeichenbereich.BreiteBalken = e.Button == buGrößerRes;
                panelZeichenbereich.ZeilenHöheBerechnen();
                panelZeichenbereich.VonBisPfeileBerechnen();
                panelZeichenbereich.Refresh();
                buKleinerRes.Visible = panelZeichenbereich.BreiteBalken;
                buGrößerRes.Visible = !panelZeichenbereich.BreiteBalken;
                return;
            }
            if (e.Button == buEinstellungen)
            {
                // The options dialog is only available in edit mode.
                if (!editiermodus) return;
                using (LeitstandEFOptionenDialog frmDialog = new LeitstandEFOptionenDialog())
                {
                    // While the modal dialog is open, moving it redraws the panel behind it. The
                    // handler is removed afterwards; removing a new delegate instance works
                    // because delegates with the same target and method compare equal.
                    frmDialog.Move += new EventHandler(RefreshPanel);
                    if (frmDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        // Only an OK result reloads the entries, and the chart is rebuilt only if
                        // it was already loaded.
                        lefac.LadeEinträge(false);
                        if (geladen)
                        {
                            Neuladen();
                        }
                    }
                    frmDialog.Move -= new EventHandler(RefreshPanel);
                }
                return;
            }
            base.OnToolbarButtonClick(e);
        }

        #region Meldungen

        private void cbMeldungsart_CheckedChanged(object sender, System.EventArgs e)
        {
            // While the form is loading, nothing is written back or refreshed.
            if (isLoading) return;
            // All three kind flags are copied on every change, whichever box raised the event. The
            // message list is refreshed before the settings are saved.
            userSettings.MeldungKritisch = cbMKritisch.Checked;
            userSettings.MeldungWarnung = cbMWarnung.Checked;
            userSettings.MeldungInformation = cbMInfo.Checked;
            UpdateMeldungen();
            userSettings.Save();
        }
        #region Planung
        private void cbMPlanungAK1_CheckedChanged(object sender, EventArgs e)
        {
            // In each 1/2 pair only box 1 is saved to the settings. Saving happens before the
            // Enabled check, so the value is also stored when box 2's handler checks box 1.
            if (!isLoading)
            {
                userSettings.MeldungPlanungAK = cbMPlanungAK1.Checked;
                userSettings.Save();
            }
            if (!cbMPlanungAK1_CheckedChanged_Enabled) return;
            // The pairs keep the rule that box 2 may only be checked together with box 1.
            // Unchecking 1 clears 2, and checking 2 sets 1. The partner's Enabled flag is cleared
            // around that assignment, so the partner's handler returns at once and UpdateMeldungen
            // runs only once.
            if (!cbMPlanungAK1.Checked && cbMPlanungAK2.Checked)
            {
                cbMPlanungAK2_CheckedChanged_Enabled = false;
                cbMPlanungAK2.Checked = false;
                cbMPlanungAK2_CheckedChanged_Enabled = true;
            }
            UpdateMeldungen();
        }
        private void cbMPlanungAK2_CheckedChanged(object sender, EventArgs e)
        {
            if (!cbMPlanungAK2_CheckedChanged_Enabled) return;
            // Checking box 2 while box 1 is off turns box 1 on. Without the flag, box 1's handler
            // would run its own consistency step and refresh a second time.
            if (!cbMPlanungAK1.Checked && cbMPlanungAK2.Checked)
            {
                cbMPlanungAK1_CheckedChanged_Enabled = false;
                cbMPlanungAK1.Checked = true;
                cbMPlanungAK1_CheckedChanged_Enabled = true;
            }
            UpdateMeldungen();
        }

        /// <summary>
        /// Machine planning pair, same pattern as the workload pair above.
        /// </summary>
        private void cbMPlanungMasch1_CheckedChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                userSettings.MeldungPlanungMasch = cbMPlanungMasch1.Checked;
                userSettings.Save();
            }
            if (!cbMPlanungMasch1_CheckedChanged_Enabled) return;
            if (!cbMPlanungMasch1.Checked && cbMPlanungMasch2.Checked)
            {
                cbMPlanungMasch2_CheckedChanged_Enabled = false;
                cbMPlanungMasch2.Checked = false;
                cbMPlanungMasch2_CheckedChanged_Enabled = true;
            }
            UpdateMeldungen();
        }
        private void cbMPlanungMasch2_CheckedChanged(object sender, EventArgs e)
        {
            if (!cbMPlanungMasch2_CheckedChanged_Enabled) return;
            if (!cbMPlanungMasch1.Checked && cbMPlanungMasch2.Checked)
            {
                cbMPlanungMasch1_CheckedChanged_Enabled = false;
                cbMPlanungMasch1.Checked = true;
                cbMPlanungMasch1_CheckedChanged_Enabled = true;
            }
            UpdateMeldungen();
        }

        /// <summary>
        /// Same pattern for the ELFL planning pair.
        /// </summary>
        private void cbMPlanungELFL1_CheckedChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                userSettings.MeldungPlanungELFL = cbMPlanungELFL1.Checked;
                userSettings.Save();
            }
            if (!cbMPlanungELFL1_CheckedChanged_Enabled) return;
            if (!cbMPlanungELFL1.Checked && cbMPlanungELFL2.Checked)
            {
                cbMPlanungELFL2_CheckedChanged_Enabled = false;
                cbMPlanungELFL2.Checked = false;
                cbMPlanungELFL2_CheckedChanged_Enabled = true;
            }
            UpdateMeldungen();
        }
        private void cbMPlanungELFL2_CheckedChanged(object sender, EventArgs e)
        {
            if (!cbMPlanungELFL2_CheckedChanged_Enabled) return;
            if (!cbMPlanungELFL1.Checked && cbMPlanungELFL2.Checked)
            {
                cbMPlanungELFL1_CheckedChanged_Enabled = false;
                cbMPlanungELFL1.Checked = true;
                cbMPlanungELFL1_CheckedChanged_Enabled = true;
            }
            UpdateMeldungen();
        }

        /// <summary>
        /// Same pattern for the sequence planning pair.
        /// </summary>
        private void cbMPlanungReihenfolge1_CheckedChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                userSettings.MeldungPlanungReihenfolge = cbMPlanungReihenfolge1.Checked;
                userSettings.Save();
            }
            if (!cbMPlanungReihenfolge1_CheckedChanged_Enabled) return;
            if (!cbMPlanungReihenfolge1.Checked && cbMPlanungReihenfolge2.Checked)
            {
                cbMPlanungReihenfolge2_CheckedChanged_Enabled = false;
                cbMPlanungReihenfolge2.Checked = false;
                cbMPlanungReihenfolge2_CheckedChanged_Enabled = true;
            }
            UpdateMeldungen();
        }
        private void cbMPlanungReihenfolge2_CheckedChanged(object sender, EventArgs e)
        {
            if (!cbMPlanungReihenfolge2_CheckedChanged_Enabled) return;
            if (!cbMPlanungReihenfolge1.Checked && cbMPlanungReihenfolge2.Checked)
            {
                cbMPlanungReihenfolge1_CheckedChanged_Enabled = false;
                cbMPlanungReihenfolge1.Checked = true;
                cbMPlanungReihenfolge1_CheckedChanged_Enabled = true;
            }
            UpdateMeldungen();
        }

        #endregion
        #region Termine
        /// <summary>
        /// Late-date pair, same pattern; box 1 is stored in MeldungTerminVerspätet.
        /// </summary>
        private void cbMTermineVerspätet1_CheckedChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                userSettings.MeldungTerminVerspätet = cbMTermineVerspätet1.Checked;
                userSettings.Save();
            }
            if (!cbMTermineVerspätet1_CheckedChanged_Enabled) return;
            if (!cbMTermineVerspätet1.Checked && cbMTermineVerspätet2.Checked)
            {
                cbMTermineVerspätet2_CheckedChanged_Enabled = false;
                cbMTermineVerspätet2.Checked = false;
                cbMTermineVerspätet2_CheckedChanged_Enabled = true;
            }
            UpdateMeldungen();
        }
        private void cbMTermineVerspätet2_CheckedChanged(object sender, EventArgs e)
        {
            if (!cbMTermineVerspätet2_CheckedChanged_Enabled) return;
            if (!cbMTermineVerspätet1.Checked && cbMTermineVerspätet2.Checked)
            {
                cbMTermineVerspätet1_CheckedChanged_Enabled = false;
                cbMTermineVerspätet1.Checked = true;
                cbMTermineVerspätet1_CheckedChanged_Enabled = true;
            }
            UpdateMeldungen();
        }

        /// <summary>
        /// Delivery-date pair, same pattern; box 1 is stored in MeldungTerminDeadline.
        /// </summary>
        private void cbMTermineLieferdatum1_CheckedChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                userSettings.MeldungTerminDeadline = cbMTermineLieferdatum1.Checked;
                userSettings.Save();
            }
            if (!cbMTermineLieferdatum1_CheckedChanged_Enabled) return;
            if (!cbMTermineLieferdatum1.Checked && cbMTermineLieferdatum2.Checked)
            {
                cbMTermineLieferdatum2_CheckedChanged_Enabled = false;
                cbMTermineLieferdatum2.Checked = false;
                cbMTermineLieferdatum2_CheckedChanged_Enabled = true;
            }
            UpdateMeldungen();
        }
        private void cbMTermineLieferdatum2_CheckedChanged(object sender, EventArgs e)
        {
            if (!cbMTermineLieferdatum2_CheckedChanged_Enabled) return;
            if (!cbMTermineLieferdatum1.Checked && cbMTermineLieferdatum2.Checked)
            {
                cbMTermineLieferdatum1_CheckedChanged_Enabled = false;
                cbMTermineLieferdatum1.Checked = true;
                cbMTermineLieferdatum1_CheckedChanged_Enabled = true;
            }
            UpdateMeldungen();
        }
        #endregion
        #region Kostenkontrolle
        /// <summary>
        /// The cost boxes have no partner box. They save and refresh, and their Enabled flags only
        /// gate the refresh.
        /// </summary>
        private void cbMKostenAuftrag1_CheckedChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                userSettings.MeldungKostenZuTeuer = cbMKostenAuftrag1.Checked;
                userSettings.Save();
            }
            if (!cbMKostenAuftrag1_CheckedChanged_Enabled) return;
            UpdateMeldungen();
        }
        private void cbMKostenAuslastung1_CheckedChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                userSettings.MeldungKostenMaschinenauslastung = cbMKostenAuslastung1.Checked;
                userSettings.Save();
            }
            if (!cbMKostenAuslastung1_CheckedChanged_Enabled) return;
            UpdateMeldungen();
        }
        #endregion
        #endregion

        #region Optionen
        private void cbKollisionAufträge_CheckedChanged(object sender, EventArgs e)
        {
            // Changes are ignored while loading, outside edit mode, or when the box already
            // matches the stored value. Setting the box to its saved state therefore triggers
            // neither a save nor a reload.
            if (IsLoading) return;
            if (!editiermodus) return;
            if (cbKollisionAufträge.Checked == userSettings.KollisionInFertigungsauftrag) return;

            userSettings.KollisionInFertigungsauftrag = cbKollisionAufträge.Checked; 
            userSettings.Save();
            // The chart is rebuilt only if it was already loaded.
            if (geladen)
            {
                Neuladen();
            }
        }
        /// <summary>
        /// Same rules as cbKollisionAufträge_CheckedChanged, for the per-operation setting.
        /// </summary>
        private void cbKollisionAG_CheckedChanged(object sender, EventArgs e)
        {
            if (IsLoading) return; 
            if (!editiermodus) return;
            if (cbKollisionAG.Checked == userSettings.KollisionInArbeitsgang) return;
            
            userSettings.KollisionInArbeitsgang = cbKollisionAG.Checked;
            userSettings.Save();
            if (geladen)
            {
                Neuladen();
            }
        }
        #endregion

        #region Auftragszuordnungen
        /// <summary>
        /// Recomputes edit and delete availability when either assignment list gains focus.
        /// </summary>
        private void lvZuordnungen_GotFocus(object sender, System.EventArgs e)
        {
            UpdateButtons();
        }

        private void lvLefZuordnungen_GotFocus(object sender, System.EventArgs e)
        {
            UpdateButtons();
        }

        #endregion

        private void uc_FA_AuswahlGeändert(object sender, System.EventArgs e)
        {
            // The technology control's handler is disabled while it is synchronised from the
            // order. Otherwise its handler would see a different technology and clear the order
            // again.
            uc_Technologie_AuswahlGeändert_Enabled = false;
            if (uc_FA.Fertigungsauftrag != null)
            {
                // The technology control follows the selected order's master technology, and a new
                // Technologie is only built when the ID differs. With no order selected, the
                // technology is left as it is.
                int TRiD = uc_FA.Fertigungsauftrag.Technologie.GetStammtechnologieID();
                if (uc_Technologie.Technologie == null || uc_Technologie.Technologie.ID != TRiD)
                    uc_Technologie.Technologie = new Planung.Technologien.Technologie(uc_FA.Fertigungsauftrag.Technologie.GetStammtechnologieID());
            }
            uc_Technologie_AuswahlGeändert_Enabled = true;
        }

        private void uc_Technologie_AuswahlGeändert(object sender, System.EventArgs e)
        {
            // Skipped while uc_FA_AuswahlGeändert is setting the technology itself.
            if (!uc_Technologie_AuswahlGeändert_Enabled) return;
            if (uc_FA.Fertigungsauftrag != null)
            {
                // Clearing the technology while an order is selected restores the order's master
                // technology. Choosing a different technology clears the order instead, so the two
                // controls never show a mismatched pair.
                if (uc_Technologie.Technologie == null)
                { uc_FA_AuswahlGeändert(null, null); return; }
                else
                {
                    int TRiD = uc_FA.Fertigungsauftrag.Technologie.GetStammtechnologieID();
                    if (TRiD != uc_Technologie.Technologie.ID)
                        uc_FA.Fertigungsauftrag = null;
                }
            }
        }
    }
}
