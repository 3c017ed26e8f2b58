/*
 * Handles the planning board's editing commands: editing a single assignment, planning in a quote
 * or a production order, and deleting one assignment, several, or all of an order's. It also looks
 * up production orders for the IFertigungsauftragGetter interface, and overrides the base form's
 * save, print and archive hooks with empty bodies. Each editing command returns at once unless
 * editiermodus is true. lvZuordnungen carries an LEFzuordnung in each row's Tag. Dialogs opened
 * here hook RefreshPanel to their Move event so the drawing panel behind them is repainted.
 * Changes are persisted as they are made and then followed by Neuladen,
 * LadeLEFmaschZuordnungenListView or a panel refresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Betriebskalender;
using WindowsControlLibrary;
using System.Drawing.Printing;
using Fenvito.Globalization;
using Fenvito.Base;

using AnrPPS = PPS;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using System.Linq;


namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	using Fertigungsauftrag = PPS.Fertigungsaufträge.Fertigungsauftrag; // PPS.Fertigungsauftrag is also a namespace (its print options)
    public partial class LeitstandEinzelfertigungFormular : FenvitoBaseForm, IFertigungsauftragGetter
    {
        /// <summary>
        /// Acts on whichever tab is selected. In both branches the assignment is reloaded from the
        /// database by the row's ID instead of using the Tag object, so the dialog edits the stored
        /// state.
        /// </summary>
        protected override void Bearbeiten()
        {
            if (editiermodus == false) return;
            if (tabControl.SelectedTab == tabSuche && lvLefZuordnungen.SelectedItems.Count > 0 && lvLefZuordnungen.SelectedItems[0].Tag != null)
            {
                var lvi = lvLefZuordnungen.SelectedItems[0];
                var lefzOri = (LEFzuordnung)lvi.Tag;
                LEFzuordnung lefz;

                try
                {
                    // If the record no longer exists, the current assignment is dropped and the
                    // search inputs' change handlers are rerun with null arguments so the search
                    // list is rebuilt without it.
                    lefz = new LEFzuordnung(lefzOri.ID, null, this, userSettings);
                }
                catch (FenvitoRecordNotFoundException)
                {
                    this.AktuelleZuordnung = null;
                    tbFaEingabe_Leave(null, null);
                    ucAngebote_AuswahlGeändert(null, null);
                    ucAufträge_AuswahlGeändert(null, null);
                    return;
                }
                
                DialogResult dialogErgebnis = DialogResult.Cancel;
                using (var lefzb = new LeitstandEFZuordnungBearbeitenDialog(lefz, true))
                {
                    // Repaints the drawing panel while the modal dialog is dragged across it. The
                    // handler is detached before the using block disposes the dialog.
                    lefzb.Move += RefreshPanel;
                    dialogErgebnis = lefzb.ShowDialog(ParentForm);
                    lefzb.Move -= RefreshPanel;
                }
                // The row is rewritten from the reloaded object whatever the dialog returned, so
                // it matches the stored record even after Cancel.
                lvi.SubItems[chLEFpos.Index].Text = lefz.PositionAGinFA;
                lvi.SubItems[chLEFagTyp.Index].Text = lefz.BearbTypToString;
                // The column is blanked first. It stays empty when neither a machine nor a storage
                // ID is positive, or when the name lookup below throws.
                lvi.SubItems[chLEFzuordnung.Index].Text = "";
                if (lefz.LefMaschineID > 0)
                {
                    try
                    {
                        // A failed machine lookup is swallowed, leaving the column blank instead
                        // of aborting the row update.
                        lvi.SubItems[chLEFzuordnung.Index].Text = (new LEFmaschine(lefz.LefMaschineID)).MaschBez;
                    }
                    catch { } 
                }
                else if (lefz.LefAblageID > 0)
                {
                    try
                    {
                        lvi.SubItems[chLEFzuordnung.Index].Text = (new LEFablage(lefz.LefAblageID)).Bezeichnung;
                    }
                    catch { }
                }
                // DateTime.MinValue marks an unset time. Start and end columns then keep their
                // previous text instead of being cleared.
                if (lefz.StartZeitUTC > DateTime.MinValue)
                    lvi.SubItems[chLEFstart.Index].Text = lefz.StartZeitUTC.ToLocalTime().ToString();
                if (lefz.EndeZeitUTC > DateTime.MinValue)
                    lvi.SubItems[chLEFende.Index].Text = lefz.EndeZeitUTC.ToLocalTime().ToString();
                if (lefz.BruttoMinutenBestimmbar && lefz.BruttoMinuten >= 0)
                {
                    // Minutes are converted to seconds for Time2String, so 90 gross minutes are
                    // passed as 5400 and formatted up to the configured largest time unit.
                    lvi.SubItems[chLEFbrutto.Index].Text = WertEinheit.Time2String((decimal)lefz.BruttoMinuten * 60, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
                }
                // Negative net minutes, staff counts and gross minutes leave their columns
                // unchanged.
                if (lefz.NettoMinuten >= 0)
                {
                    lvi.SubItems[chLEFnetto.Index].Text = WertEinheit.Time2String((decimal)lefz.NettoMinuten * 60, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
                }
                if (lefz.AnzahlMitarbeiter >= 0)
                {
                    lvi.SubItems[chLEFak.Index].Text = lefz.AnzahlMitarbeiter.ToString();
                }
                lvi.Selected = true;
                
                // Only a confirmed dialog triggers a full reload; the row itself was already
                // updated above.
                if (dialogErgebnis != DialogResult.Cancel)
                    Neuladen();
            }
            else if (tabControl.SelectedTab == tabZuordnungen && lvZuordnungen.SelectedItems.Count == 1 && lvZuordnungen.SelectedItems[0].Tag != null)
            {
                // Unlike the search tab, which uses the first of any selection, this branch runs
                // only when exactly one row is selected.
                var lvi = lvZuordnungen.SelectedItems[0];
                var lefzOri = (LEFzuordnung)lvi.Tag;
                LEFzuordnung lefz;

                try
                {
                    lefz = new LEFzuordnung(lefzOri.ID, null, this, userSettings);
                }
                catch (FenvitoRecordNotFoundException)
                {
                    // A vanished record makes the whole assignment list reload from the database
                    // instead of leaving a stale row.
                    this.AktuelleZuordnung = null;
                    LadeLEFmaschZuordnungenListView();
                    return;
                }
                var lefzb = new LeitstandEFZuordnungBearbeitenDialog(lefz, true); 
                using(lefzb){
                    lefzb.Move += RefreshPanel;
                    if (lefzb.ShowDialog(ParentForm) != DialogResult.Cancel)
                    {
                        // Here the row is rewritten only after a confirmed dialog. Cancel leaves
                        // it as it was.
                        AddLEFzuordnung2lvi(lefz, lvi);
                        lvi.Selected = true;
                        Neuladen();
                    }
                    lefzb.Move -= RefreshPanel;
                }
            }
            // Runs after either branch, or when neither applies. It is skipped by the early
            // returns on a missing record.
            UpdateButtons();
        }

        /// <summary>
        /// Lets the user pick a quote in the sales documents form, then one of its article
        /// positions and its work step assignments. The resulting assignments are saved and
        /// appended to the assignment list.
        /// </summary>
        private void AngebotEinplanen()
        {
            if (editiermodus == false) return;
            using (VerkaufsModul.VerkaufsBelegeFormular Dlg = new VerkaufsModul.VerkaufsBelegeFormular(Benutzerverwaltung.User.Current,
              true, "", BelegeModul.BelegTyp.Angebot, false))
            {
                Dlg.BelegEditFormMDI = false;
                Dlg.Move += RefreshPanel;
                if (Dlg.ShowDialog() == DialogResult.OK)
                {

                    BelegeModul.IBeleg beleg = Dlg.Beleg;
                    if (beleg == null) return;

                    // The selection form can return other document types, so anything but a quote
                    // is rejected with a warning.
                    if (beleg.BelegTyp != BelegeModul.BelegTyp.Angebot)
                    {
                        MessageBox.Show(Sprachtools.Translate("Falscher Belegtyp.\r\nEs können nur Angebote ausgewählt werden."),
                          Sprachtools.Translate("Angebot einplanen"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    List<BelegeModul.BasisArtikelPosition> positionen = new List<BelegeModul.BasisArtikelPosition>();
                    foreach (BelegeModul.IPosition position in beleg.Positionen)
                    {
                        // Only article positions whose ArtikelID is greater than 1 can be planned.
                        // Other position kinds are dropped.
                        if ((position is BelegeModul.BasisArtikelPosition) &&
                            ((BelegeModul.BasisArtikelPosition)position).ArtikelID > 1)
                            positionen.Add((BelegeModul.BasisArtikelPosition)position);
                    }



                    if (positionen.Count == 0)
                    {
                        MessageBox.Show(Sprachtools.Translate("Der Beleg enthät keine Positionen, die in den 'Leitstand manuell' übernommen werden können."),
                          Sprachtools.Translate("Angebot einplanen"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // With several candidates the user chooses one. If that dialog is cancelled or
                    // returns no position, the list keeps all of them and positionen[0] is used
                    // below. For example, with three positions and Cancel, the first one is
                    // planned.
                    if (positionen.Count > 1)
                    {
                        using (LeitstandEFAngebotPositionDialog Dlg2 = new LeitstandEFAngebotPositionDialog(
                            BelegeModul.BelegeToolkit.BelegTypKurzzeichen(BelegeModul.BelegTyp.Angebot) + beleg.BelegNummer, positionen))
                        {
                            Dlg2.Move += RefreshPanel;
                            if (Dlg2.ShowDialog(this) == DialogResult.OK)
                            {
                                if (Dlg2.BelegPosition != null)
                                {
                                    positionen.Clear();
                                    positionen.Add(Dlg2.BelegPosition);
                                }
                            }
                            Dlg2.Move -= RefreshPanel;
                        }
                    }

                    using (LeitstandEFAngebotDialog Dlg2 = new LeitstandEFAngebotDialog())
                    {
                        Dlg2.Move += RefreshPanel;
                        Dlg2.Prepare(positionen[0], userSettings);
                        if (Dlg2.ShowDialog(this) == DialogResult.OK)
                        {
                            // Loads the board first if it has not been loaded yet, before the new
                            // assignments are created.
                            if (!geladen) Neuladen();
                            string error = "";
                            // Creation problems come back as text instead of an exception. A
                            // non-empty text is shown in a log window, but the returned list is
                            // still processed.
                            List<LEFzuordnung> list = LEFzuordnung.ErzeugeAusAngebot(Dlg2.AGzuordnungen, positionen[0], out error, this, userSettings);                            
                            if (error != "")
                            {
                                EventLogWindow throwError = new EventLogWindow(error, Sprachtools.Translate("{0} einplanen", BelegeModul.BelegeToolkit.BelegTypKurzzeichen(beleg.BelegTyp) + beleg.BelegNummer));
                                throwError.ShowDialog(this);
                                throwError.Dispose();
                            }
                            // Sorting with LEFzuordnungComparer before the rows are built fixes
                            // the order in which they are appended.
                            list.Sort(new LEFzuordnungComparer());
                            List<ListViewItem> liv = new List<ListViewItem>();
                            // Earlier rows are reset to regular weight so only this batch can
                            // appear bold.
                            foreach (ListViewItem lvi in lvZuordnungen.Items)
                                lvi.Font = new Font(lvi.Font, FontStyle.Regular);                            
                            foreach (LEFzuordnung lefz in list)
                            {
                                // The string array gives the row one subitem per column, so
                                // AddLEFzuordnung2lvi can write cells by column index.
                                ListViewItem nLvi = new ListViewItem(new string[lvZuordnungen.Columns.Count]);
                                try
                                {
                                    lefz.SetZeichenObjekt(null);
                                    lefz.Save();
                                    AddLEFzuordnung2lvi(lefz, nLvi);
                                    liv.Add(nLvi);
                                    // Items.Count still counts only the earlier rows, because the
                                    // new rows are added after the loop. Into an empty list the
                                    // new rows are not bolded; otherwise they stand out in bold.
                                    if (lvZuordnungen.Items.Count > 0)
                                        nLvi.Font = boldFont;
                                }                                
                                catch (Exception ex)
                                {
                                    // A failed save is reported and that assignment gets no row.
                                    // The remaining assignments are still saved.
                                    MessageBox.Show(ex.Message, Sprachtools.Translate("Angebot einplanen"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                                // All rows of the batch are added at once, then the assignment tab
                                // is shown with focus on the list.
                                lvZuordnungen.Items.AddRange(liv.ToArray());
                                tabControl.SelectedTab = tabZuordnungen;
                                lvZuordnungen.Focus();
                        }
                        Dlg2.Move -= RefreshPanel;
                    }
                }
                Dlg.Move -= RefreshPanel;
            }
            UpdateButtons();
        }

        /// <summary>
        /// Works only while the assignment list has focus. If the tooltip textbox has focus
        /// instead, its text is cleared.
        /// </summary>
        protected override void Löschen()
        {
            if (editiermodus == false) return;
            if (lvZuordnungen.Focused)
            {
                if (lvZuordnungen.SelectedItems.Count == 1)
                {
                    int position = lvZuordnungen.SelectedIndices[0];
                    var lefz = lvZuordnungen.SelectedItems[0].Tag as LEFzuordnung;

                    // Redundant assignments are deleted without asking. All others need a Yes
                    // answer.
                    if (lefz.IsRedundant || MessageBox.Show(Sprachtools.Translate("Möchten Sie den ausgewählten Eintrag wirklich entfernen?"),
                        Sprachtools.Translate("Zuordnung löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        lefz.Delete();
                        lvZuordnungen.Items.RemoveAt(position);
                        // Keeps a selection at the same index. If the deleted row was last, the
                        // previous row is selected instead. For example, with five rows and index
                        // 4 deleted, the count becomes 4 and index 3 is selected. Deleting the
                        // only row gives -1, so nothing is selected.
                        if (lvZuordnungen.Items.Count == position)
                            position--;
                        if (position >= 0)
                            lvZuordnungen.Items[position].Selected = true;
                    }                    
                    // Repaints the drawing panel even if the user answered No.
                    panelZeichenbereich.Refresh();
                }
                else if (lvZuordnungen.SelectedItems.Count > 1)
                {
                    // Keyed by row index so the delete loop can walk from the highest index down.
                    // Removing index 5 before index 2 keeps index 2 valid.
                    var lvisAllLEFS = new SortedList<int, LEFzuordnung>();
                    // Confirmation is skipped only if every selected assignment is redundant; a
                    // single non-redundant one forces the question.
                    bool isRedundant = true;

                    foreach (ListViewItem lvi in lvZuordnungen.SelectedItems)                    
                    {
                        lvisAllLEFS.Add(lvi.Index, lvi.Tag as LEFzuordnung);
                        if ((((LEFzuordnung)lvi.Tag).IsRedundant) == false)
                            isRedundant = false;
                    }
                            
                    if (isRedundant ||
                            MessageBox.Show(Sprachtools.Translate("Möchten Sie die ausgewählten Eintrage wirklich entfernen?"), Sprachtools.Translate("Mehrere Zuordnungen löschen"),
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        for (int i = lvisAllLEFS.Count - 1; i >= 0; i--)
                        {
                            lvisAllLEFS.Values[i].Delete();
                            lvZuordnungen.Items.RemoveAt(lvisAllLEFS.Keys[i]);
                        }
                    }

                    panelZeichenbereich.Refresh();
                }
            }
            else if (tbLetzterToolTip.Focused) tbLetzterToolTip.Text = "";
        }

        protected void AuftragLöschen()
        {
            if (editiermodus == false) return;
            if (lvZuordnungen.Focused)
            {
                // Uses the first selected row only. Its whole order is deleted, not just the
                // selected assignments.
                if (lvZuordnungen.SelectedItems.Count > 0)
                {
                    int position = lvZuordnungen.SelectedIndices[0];
                    var lefz = lvZuordnungen.SelectedItems[0].Tag as LEFzuordnung;
                    string lefzFA="";
                    // Label for the message: the full order number if an order ID is set,
                    // otherwise the first document assignment's name and position, otherwise
                    // empty.
                    if (lefz.FertigungsauftragID != 0) lefzFA= lefz.FertigungsauftragVolleNummer + " ";
                    else if (lefz.BelegZuordnungen.Count > 0) lefzFA=lefz.BelegZuordnungen[0].BelegName + " Pos. " + lefz.BelegZuordnungen[0].BelegPositionsNummer + " ";
                    // The word inserted into the message depends on whether the assignment belongs
                    // to a quote.
                    string auftrag = lefz.FertigungsauftragTyp == FertigungsauftragTyp.Angebot ? "Angebot" : "Auftrag";
                    if (MessageBox.Show(Sprachtools.Translate("Alle Zuordnungen zu "+auftrag+" {0}werden gelöscht.\r\n", lefzFA),
                        Sprachtools.Translate("Mehrere Zuordnungen löschen"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                    {
                        lefz.AuftragKomplettLöschen();      //Alle Zuordnungen des Auftrags aus der DB löschen
                        // After the database deletion the list is rebuilt and the board reloaded,
                        // so no rows of the deleted order remain.
                        LadeLEFmaschZuordnungenListView();
                        this.Neuladen();
                        
                    }
                }
            }
            else if (tbLetzterToolTip.Focused)
                tbLetzterToolTip.Text = "";
        }

        /// <summary>
        /// Fertigungsauftrag im Leitstand Einzelfertigung einplanen.
        /// </summary>
        private void AuftragEinplanen()
        {
            if (editiermodus == false) return;
            // The status IDs passed to the order selection form.
            int[] stati =
                {
                        FertigungsauftragStatus.Terminiert.ID
                    ,   FertigungsauftragStatus.Ausgesteuert.ID
                    ,   FertigungsauftragStatus.Eingesteuert.ID
                    ,   FertigungsauftragStatus.Erstellt.ID
                    ,   FertigungsauftragStatus.Disponiert.ID
                };
            try
            {
                // The progress bar covers the selection form's construction. It is closed before
                // ShowDialog, and again in finally in case construction throws.
                ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Öffne Fertigungsaufträge..."));
                using (FertigungsauftragFormular itemForm = new FertigungsauftragFormular(stati))
                {
                    itemForm.Resize += RefreshPanel;
                    itemForm.Move += RefreshPanel;
                    ProgressDialogAsync.DisposeProgressbar();
                    if (itemForm.ShowDialog(this) == DialogResult.OK)
                    {
                        if (!geladen) Neuladen();
                        string error = "";
                        // Works like quote planning: errors come back as text, and the returned
                        // assignments are sorted, saved and appended as a bold batch.
                        var list = LEFzuordnung.ErzeugeAusFA(itemForm.GewählterAuftrag, out error, this, userSettings);
                        if (error != "")
                        {
                            EventLogWindow throwError = new EventLogWindow(error, Sprachtools.Translate("{0} einplanen", itemForm.GewählterAuftrag.VolleNummer));
                            throwError.Resize += RefreshPanel;
                            throwError.Move += RefreshPanel;
                            throwError.ShowDialog(this);
                            throwError.Move -= RefreshPanel;
                            throwError.Resize -= RefreshPanel;
                            throwError.Dispose();
                        }
                        list.Sort(new LEFzuordnungComparer());
                        List<ListViewItem> liv = new List<ListViewItem>();
                        foreach (ListViewItem lvi in lvZuordnungen.Items)
                            lvi.Font = new Font(lvi.Font, FontStyle.Regular);
                        foreach (LEFzuordnung lefz in list)
                        {
                            ListViewItem nLvi = new ListViewItem(new string[lvZuordnungen.Columns.Count]);
                            try
                            {
                                lefz.SetZeichenObjekt(null);
                                lefz.Save();
                                AddLEFzuordnung2lvi(lefz, nLvi);
                                // Redundant assignments are shown in dark grey, as when the list
                                // is loaded.
                                if (lefz.IsRedundant)
                                    nLvi.ForeColor = Color.DarkGray;                
                                liv.Add(nLvi);
                                if (lvZuordnungen.Items.Count > 0)
                                    nLvi.Font = boldFont;
                            }                                
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, Sprachtools.Translate("{0} einplanen", itemForm.GewählterAuftrag.VolleNummer), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                            lvZuordnungen.Items.AddRange(liv.ToArray());
                            tabControl.SelectedTab = tabZuordnungen;
                            lvZuordnungen.Focus();
                    }
                    itemForm.Move -= RefreshPanel;
                    itemForm.Resize -= RefreshPanel;
                }
            }
            finally
            {
                ProgressDialogAsync.DisposeProgressbar();
            }
            // The panel is repainted only once the board has been loaded.
            if (geladen)
                this.panelZeichenbereich.Refresh();
            UpdateButtons();
        }

        #region IFertigungsauftragGetter Members

        /// <summary>
        /// Gibt einen bereits geladenen Fertigungsauftrag zurück. Dabei wird
        /// zuerst geschaut, ob einer der derzeit im Leitstand aktiven Aufträge
        /// die richtige ID hat. Wenn dem so ist, wird dieser genommen. Andernfalls
        /// wird der Auftrag aus der Datenbank geholt.
        /// </summary>
        /// <param name="faid"></param>
        /// <returns></returns>
        public Fertigungsauftrag GetFertigungsauftrag(int faid)
        {
            // The active order wins, then orders already loaded on list rows. Rows whose order is
            // not loaded are skipped.
            if (aktAuftrag != null)
                if (aktAuftrag.ID == faid)
                    return aktAuftrag;

            foreach (ListViewItem lvi in lvZuordnungen.Items)
            {
                LEFzuordnung lefz = (LEFzuordnung)lvi.Tag;
                if (lefz.FertigungsauftragID == faid && lefz.FertigungsauftragWennGeladen != null)
                {
                    return lefz.FertigungsauftragWennGeladen;
                }
            }

            // Next the drawing panel is asked. Only if it returns null is the order read from the
            // database.
            Fertigungsauftrag fa = panelZeichenbereich.GetFertigungsauftrag(faid);
            if (fa == null)
            {
                try
                {
                    // A failed database load is swallowed, so the method returns null for an
                    // unknown ID.
                    fa = new Fertigungsauftrag(faid);
                }
                catch { }
            }
            return fa;
        }

        #endregion

        private void LadeLEFmaschZuordnungenListView()
        {

            // Rebuilds the assignment list from scratch with the entries from
            // LadeEinträgeOhneBezug, passing meldungenListe along.
            lvZuordnungen.Items.Clear();
            IList<LEFzuordnung> aktiveFaLefZuordnungen = PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung.LEFzuordnung.LadeEinträgeOhneBezug(meldungenListe, this, userSettings);
            foreach (LEFzuordnung lefz in aktiveFaLefZuordnungen)
            {
                ListViewItem lvi = new ListViewItem(new string[lvZuordnungen.Columns.Count]);
                // Each entry gets SetZeichenObjekt(null) before its row is filled, as with freshly
                // created assignments.
                lefz.SetZeichenObjekt(null);
                AddLEFzuordnung2lvi(lefz, lvi);
                if (lefz.IsRedundant)
                    lvi.ForeColor = Color.DarkGray;
                // Rows go in through AddOptimiert inside the loop, followed by one
                // ShowAddedListViewItems call after it.
                lvZuordnungen.Items.AddOptimiert(lvi);
            }
            lvZuordnungen.Items.ShowAddedListViewItems();
        }


        protected override void Editiermodus(bool editable)
        {
            // Stores the flag that every editing command in this form checks before doing
            // anything.
            editiermodus = editable;
        }

        public bool EditMode
        {
            get
            {
                return editiermodus;
            }
        }

        /// <summary>
        /// Exposes the tooltip textbox's text; the delete commands clear it when that box has
        /// focus.
        /// </summary>
        public string LastToolTip { get { return tbLetzterToolTip.Text; } set { tbLetzterToolTip.Text = value; } }

        #region Ausgemostete Methoden ...

        protected override void Drucken()
        {

        }

        protected override void Schnelldrucken()
        {
            //ist nicht notwendig
        }

        /// <summary>
        /// Reports success without saving, because assignments are saved or deleted immediately by
        /// the commands above.
        /// </summary>
        protected override bool Speichern()
        {
            return true;
        }

        protected override void BearbeitenVerlassen(bool setprotected)
        {
        }

        protected override void Neu()
        {
        }

        public override void Archivieren()
        {
            //Archivieren ist nicht notwendig
        }

        protected override void Verwerfen()
        {
        }

        /// <summary>
        /// Returns true without showing a save prompt.
        /// </summary>
        protected override bool Speicherabfrage()
        {
            return true;
        }

        #endregion

        #region UserControl overrides

        protected override void Dispose(bool disposing)
        {
            // The two fonts are disposed together with the components, and only when components is
            // non-null.
            if (disposing && (components != null))
            {
                components.Dispose();
                this.regularFont.Dispose();
                this.boldFont.Dispose();
            }
            base.Dispose(disposing);          
        }
        #endregion
    }

    


}
