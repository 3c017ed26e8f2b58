/*
 * Drags rows within the assignment list view, inserts assignments dropped onto it from elsewhere,
 * reloads the planning board and rebuilds the message list. MouseDown arms DragDropMode and
 * records the start point. MouseMove creates the drag item once the pointer has moved far enough.
 * MouseUp consumes the drag item only when dragCount equals LeitstandEF.DRAGPIXEL, then calls
 * ResetDragDrop on every path. DropOnListView sends drops from outside through the same MouseUp
 * path. Neuladen recomputes the time window, rebuilds the drawing panel rows and then calls
 * UpdateMeldungen and UpdateButtons, and UpdateMeldungen returns early until geladen has been set.
 */
namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Benutzerverwaltung;
    using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
    using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;
    using WindowsControlLibrary;
    using Fenvito.Globalization;

    /// <summary>
    /// Ein Leitstand für die Einzelfertigung zur Maschienenkapazatätsplanung 
    /// </summary>
    // ReSharper disable once RedundantExtendsListEntry
    public partial class LeitstandEinzelfertigungFormular : FenvitoBaseForm, IFertigungsauftragGetter
    {
        protected override void UpdateButtons()
        {
            buAngebotEinplanen.Enabled = editiermodus;
            buAuftragEinplanen.Enabled = editiermodus;
            buBearbeiten.Enabled = editiermodus;
            // The zoom buttons are limited to the valid index range of the display modes. For
            // example, with four modes, index 0 disables buGrößerZeit and index 3 disables
            // buKleinerZeit.
            buGrößerZeit.Enabled = geladen && zeitskalenAuflösungIndex > 0;
            buKleinerZeit.Enabled = geladen && zeitskalenAuflösungIndex < Anzeigemodus.GetAnzeigeModi().Length - 1;
            buGrößerRes.Enabled = geladen;
            buKleinerRes.Enabled = geladen;
            dtGoto.Enabled = geladen;

            // Exactly one of the two resolution buttons is visible at a time, chosen by whether
            // the panel currently draws wide bars.
            buGrößerRes.Visible = !panelZeichenbereich.BreiteBalken;
            buKleinerRes.Visible = panelZeichenbereich.BreiteBalken;

            buAnfang.Enabled = geladen;
            buEnde.Enabled = geladen;
            buVor.Enabled = geladen;
            buZurück.Enabled = geladen;

            // Deleting needs edit mode, the assignment tab selected, the assignment list focused
            // and at least one selected row.
            buLöschen.Enabled = editiermodus && tabControl.SelectedTab == tabZuordnungen && lvZuordnungen.Focused && lvZuordnungen.SelectedItems.Count > 0;
            // Because && binds tighter than ||, editing is enabled either when deleting is enabled
            // with exactly one row selected, or in edit mode on the search tab with a focused
            // search list that has a selection. This final assignment determines the button state.
            buBearbeiten.Enabled = buLöschen.Enabled && lvZuordnungen.SelectedItems.Count == 1 || editiermodus && tabControl.SelectedTab == tabSuche && lvLefZuordnungen.Focused && lvLefZuordnungen.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Any previous drag state is cleared first, and a new drag is armed only when the press
        /// hits a row in edit mode. The drag item itself is created later, in MouseMove.
        /// </summary>
        private void lvZuordnungen_MouseDown(object sender, MouseEventArgs e)
        {
            ResetDragDrop();
            var lvi = lvZuordnungen.GetItemAt(e.X, e.Y);
            if (lvi == null || !editiermodus)
                return;
            Cursor = Cursors.Default;
            dragStartPoint = e.Location;
            DragDropMode = true;
        }


        /// <summary>
        /// This handler also runs with a null sender when DropOnListView simulates a drop coming
        /// from the drawing panel.
        /// </summary>
        private void lvZuordnungen_MouseUp(object sender, MouseEventArgs e)
        {

            // Wenn ich in der Listview etwas ausgewählt habe
            // und ich im Vorbereitungsmodus bin (dragCount) voll ist
            if (DragDropMode && editiermodus && LEFdragDropItem != null && dragCount == LeitstandEF.DRAGPIXEL)
            {
                // Wenn es nicht von der ListView kommt, dann ist es noch nicht gesetzt
                var dragItem = LEFdragDropItem;
                // Only plain move drags (NORESIZE) are accepted here; any other drag mode is
                // discarded.
                if (dragItem.Mode != LEFdragMode.NORESIZE)
                {
                    ResetDragDrop();
                    return;
                }

                var pos = new Point(e.X, e.Y);

                // Ermittle in welche Zeile es gezogen wurde
                // ListView Zeile ermitteln
                var lvi = lvZuordnungen.GetItemAt(pos.X, pos.Y);
                // A drop below the last row yields the item count, which means append. For
                // example, with 5 rows, dropping on empty space gives idx 5.
                var idx = lvi?.Index ?? lvZuordnungen.Items.Count;

                ListViewItem lvItem;
                LEFzuordnung zuordnung;

                // ReSharper disable once PossibleNullReferenceException
                if (dragItem.Source == lvZuordnungen && dragItem.ListViewItems != null && dragItem.ListViewItems.Count > 0)
                {
                    // Verschieben der Zeilen
                    lvZuordnungen.MoveFromTo(dragItem.ListViewItems[0].Index, idx);
                    foreach (ListViewItem item in lvZuordnungen.Items)
                        item.Selected = item.Index == idx;
                }
                else if (dragItem.LEFzuordnungen != null && dragItem.LEFzuordnungen.Count > 0)
                {
                    // The item gets one empty subitem per column, because AddLEFzuordnung2lvi
                    // writes its subitems by column index.
                    lvItem = new ListViewItem(new string[lvZuordnungen.Columns.Count]);
                    zuordnung = dragItem.LEFzuordnungen[0];
                    // Das Zeichnenobjekt wird gelöscht, zwecks Neuzeichnung
                    zuordnung.SetZeichenObjekt(null);
                    AddLEFzuordnung2lvi(zuordnung, lvItem);
                    lvZuordnungen.Items.Insert(idx, lvItem);
                    // The source removes the dragged element; the null-conditional covers drag
                    // items that have no source.
                    dragItem.Source?.Remove(dragItem, null); // Löschen in Source
                    // By the time of saving, the list has already been changed. If the save
                    // throws, the drag state is reset and the whole board is reloaded, so the
                    // display matches the stored data again.
                    try
                    {
                        zuordnung.Save();
                    }
                    catch
                    {
                        ResetDragDrop();
                        Neuladen();
                        return;
                    }
                    // The panel's sorting is only updated once the board has been loaded.
                    if (geladen)
                        panelZeichenbereich.AktualisiereSortierung(zuordnung);
                    UpdateMeldungen();
                    AktuelleZuordnung = zuordnung;
                }

                // Zeile auswählen.
                if (lvZuordnungen.Items.Count > idx)
                    lvZuordnungen.Items[idx].Selected = true;

                // The panel is recalculated in this order: work overview, then row heights, then a
                // repaint.
                panelZeichenbereich.AktualisiereArbeitsübersicht();
                panelZeichenbereich.ZeilenHöheBerechnen();
                panelZeichenbereich.Refresh();
            }
            // Reached on every path that does not return early, including drops that were ignored,
            // so no drag state survives a mouse-up.
            ResetDragDrop();
        }

        /// <summary>
        /// Writes an assignment's fields into the subitems of a list row by column index. The row
        /// must already have a subitem for every column, and the assignment is stored in the row's
        /// Tag.
        /// </summary>
        private void AddLEFzuordnung2lvi(LEFzuordnung lefz, ListViewItem lvi)
        {
            lvi.SubItems[chZRAGBez.Index].Text = lefz.Bezeichnung;
            lvi.SubItems[chZRAGNr.Index].Text = lefz.ArbeitsgangNummer;
            lvi.SubItems[chZRArtBez.Index].Text = lefz.ArtikelBezeichnung;
            lvi.SubItems[chZRArtNr.Index].Text = lefz.ArtikelNummer;
            lvi.SubItems[chZRFA.Index].Text = lefz.FertigungsauftragVolleNummer;
            lvi.SubItems[chZRAuftrag.Index].Text = lefz.BelegeString;
            lvi.SubItems[chZRKommentar.Index].Text = lefz.Kommentar;
            // When IsEigenleistung is false, the position gets a translated "FL" suffix.
            lvi.SubItems[chZRPos.Index].Text = lefz.PositionAGinFA + (lefz.IsEigenleistung ? "" : " " + "FL".Translate());
            lvi.SubItems[chZRRüst.Index].Text = lefz.BearbTypToString;
            if (lefz.BruttoMinutenBestimmbar)
            {
                try
                {
                    // The minutes are multiplied by 60 before the uint cast; for example, 1.5
                    // minutes becomes 90. The Tag keeps the raw minutes. If formatting throws, the
                    // error is swallowed and the text stays empty.
                    lvi.SubItems[chZRZeitBrutto.Index].Text = WertEinheit.Time2String((uint)(lefz.BruttoMinuten * 60), PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
                    lvi.SubItems[chZRZeitBrutto.Index].Tag = lefz.BruttoMinuten;
                }
                catch
                {
                    // ignorieren
                }

            }
            else
            {
                try
                {
                    // When gross minutes cannot be determined, only the Tag is set, to 0, and the
                    // text remains empty.
                    lvi.SubItems[chZRZeitBrutto.Index].Tag = 0;
                }
                catch
                {
                    // ignorieren
                }
            }
            try
            {
                lvi.SubItems[chZRZeitNetto.Index].Text = WertEinheit.Time2String((uint)(lefz.NettoMinuten * 60), PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
            }
            catch
            {
                // ignorieren
            }
            // The net Tag is set outside the try block, so it is filled even when formatting the
            // text failed.
            lvi.SubItems[chZRZeitNetto.Index].Tag = lefz.NettoMinuten;
            lvi.SubItems[chZRKunden.Index].Text = lefz.KundenString;
            // MouseMove casts this Tag back to LEFzuordnung when it builds the drag item.
            lvi.Tag = lefz;
        }

        /// <summary>
        /// Phase one creates the drag item once the pointer has moved more than DRAGPIXEL pixels
        /// from the start point on either axis. For example, with DRAGPIXEL 4, a move 5 pixels to
        /// the right starts the drag. The drag item captures all selected rows and their
        /// assignments and records whether the right button was held.
        /// </summary>
        private void lvZuordnungen_MouseMove(object sender, MouseEventArgs e)
        {
            if (DragDropMode && editiermodus && LEFdragDropItem == null && lvZuordnungen.SelectedItems.Count > 0)
            {
                // Ziehen überhaupt angefangen?
                if (Math.Abs(e.X - dragStartPoint.X) > LeitstandEF.DRAGPIXEL || Math.Abs(e.Y - dragStartPoint.Y) > LeitstandEF.DRAGPIXEL)
                {
                    var items = new List<ListViewItem>();
                    var zus = new List<LEFzuordnung>();
                    foreach (ListViewItem lvi in lvZuordnungen.SelectedItems)
                    {
                        items.Add(lvi);
                        zus.Add((LEFzuordnung)lvi.Tag);
                    }
                    // dragCount is set to DRAGPIXEL at once, so MouseUp's equality check accepts
                    // drags that start in this list without further movement.
                    dragCount = LeitstandEF.DRAGPIXEL;
                    Cursor = Cursors.SizeAll;
                    LEFdragDropItem = new LeitstandEFdragDropItem(lvZuordnungen, items, zus, this, e.Button == MouseButtons.Right, LEFdragMode.NORESIZE, 0, 0);
                }
            }
            // Noch in der Vorbereitung und kann der Modus schon gesetzt werden
            if (DragDropMode && editiermodus && LEFdragDropItem != null && dragCount < LeitstandEF.DRAGPIXEL)
            {
                dragCount++;
                if (dragCount == LeitstandEF.DRAGPIXEL)
                    Cursor = Cursors.SizeAll;
            }
        }

        /// <summary>
        /// Resetting dragCount to 0 means an existing drag item needs DRAGPIXEL further MouseMove
        /// events over the list before MouseUp accepts it.
        /// </summary>
        private void lvZuordnungen_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
            dragCount = 0;
        }

        /// <summary>
        /// Marks the search results as stale, and runs the search immediately only when the search
        /// tab is visible.
        /// </summary>
        internal void SucheAktualisieren()
        {
            sucheAktualisieren = true;
            if (tabControl.SelectedTab == tabSuche)
                NeuSuchen();
        }

        /// <summary>
        /// Die Auswahl wurde geändert
        /// </summary>
        private void NeuSuchen()
        {
            // Picks the first input that is not protected: orders, then offers, then the
            // production order entry. The offers branch also calls the orders' selection handler.
            if (!ucAufträge.Protected)
                ucAufträge_AuswahlGeändert(null, null);
            else
                if (!ucAngebote.Protected)
                    ucAufträge_AuswahlGeändert(null, null);
                else
                    if (!tbFaEingabe.Protected)
                        tbFaEingabe_Leave(null, null);
        }

        /// <summary>
        /// Converts the screen point into the list's client coordinates. The result is true only
        /// when the assignment tab is selected and the point lies inside the list's bounds.
        /// </summary>
        internal bool CursorOverListView(Point bildschrimKoordinaten)
        {
            var point = lvZuordnungen.PointToClient(bildschrimKoordinaten);
            return tabControl.SelectedTab == tabZuordnungen &&
                point.X >= 0 && point.Y >= 0 && point.X < lvZuordnungen.Width && point.Y < lvZuordnungen.Height;
        }

        /// <summary>
        /// Wenn man auf das Formular ein DragDrop fallen lässt, dass nicht zugeordnet werden kann
        /// </summary>
        internal void DropOnListView(Point bildschrimKoordinaten)
        {
            // Forcing dragCount to DRAGPIXEL satisfies MouseUp's check. MouseUp still requires
            // DragDropMode, edit mode and an existing drag item.
            dragCount = LeitstandEF.DRAGPIXEL;
            var point = lvZuordnungen.PointToClient(bildschrimKoordinaten);
            // ** Fortsetzung der Simulation
            lvZuordnungen_MouseUp(null, new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0));
        }


        /// <summary>
        /// In month mode, an unselected month defaults to the first entry and the year is run
        /// through its leave handler. bis is the exclusive start of the next month; for example,
        /// index 1 gives von as the first day of month 2 and bis as the first day of month 3.
        /// </summary>
        private void ErmittleAnzeigeZeitfenster()
        {
            DateTime von, bis;
            if (rbMonat.Checked)
            {
                if (cobMonat.SelectedIndex == -1)
                    cobMonat.SelectedIndex = 0;
                tbJahr_Leave(null, null);
                var monat = cobMonat.SelectedIndex + 1;
                von = new DateTime(tbJahr.Value, monat, 1);
                bis = von.AddMonths(1);
            }
            else
            {
                // In range mode, if both dates are empty, they are set to the current month using
                // the database's date. If only one date is empty, it is filled from the month of
                // the other date.
                if (dtZeitVon.FenvitoValue == null && dtZeitBis.FenvitoValue == null)
                {
                    var heute = User.Current.Datenbankverbindung.GetDate();
                    dtZeitVon.FenvitoValue = new FenvitoDate(new DateTime(heute.Year, heute.Month, 1));
                    dtZeitBis.FenvitoValue = new FenvitoDate(new DateTime(heute.Year, heute.Month, DateTime.DaysInMonth(heute.Year, heute.Month)));
                }
                else
                    if (dtZeitVon.FenvitoValue == null)
                        dtZeitVon.FenvitoValue = new FenvitoDate(new DateTime(dtZeitBis.FenvitoValue.Date.Year, dtZeitBis.FenvitoValue.Date.Month, 1));
                    else
                        if (dtZeitBis.FenvitoValue == null)
                            dtZeitBis.FenvitoValue = new FenvitoDate(new DateTime(dtZeitVon.FenvitoValue.Date.Year, dtZeitVon.FenvitoValue.Date.Month, DateTime.DaysInMonth(dtZeitVon.FenvitoValue.Date.Year, dtZeitVon.FenvitoValue.Date.Month)));

                // The leave handlers run before the values are read, so the range reflects any
                // corrections they apply.
                dtZeitVon_Leave(null, null);
                dtZeitBis_Leave(null, null);
                von = dtZeitVon.FenvitoValue.Date;
                // One day is added so the end date is fully included while bis remains an
                // exclusive bound.
                bis = dtZeitBis.FenvitoValue.Date.AddDays(1);
            }
            panelZeichenbereich.InitStartUndEndeZeit(von, bis, lefac);
        }

        public void ZeichenbereichNeuladen()
        {
            Neuladen();
        }

        /// <summary>
        /// Reloads all rows and entries for the current time window and restores the time position
        /// previously shown.
        /// </summary>
        protected override void Neuladen()
        {
            // Wenn die Änderung schon gezeichnet wurde, dann muss ich gleich nach der neuen Änderung schauen
            try
            {
                aktuelleZuordnung?.Reload();
            }
            catch
            {
                // Wenn die Zuordnung nicht gefunden wurde, dann muss ich die aktuelle auch löschen damit dann von neu gesucht wird
                // Das kann passieren, wenn mehrere Leute im System sind und man z.B. ein Los einem anderen Lager zuordnet
                aktuelleZuordnung = null;
            }
            // Finding the selection requires a current assignment whose gross minutes can be
            // determined.
            buAuswahlFinden.Enabled = aktuelleZuordnung != null && aktuelleZuordnung.BruttoMinutenBestimmbar;
            buAuftragJetzt.Enabled = geladen;

            // isLoading is held true while the checkboxes are set from the user settings, then
            // restored to its prior value rather than cleared, so an outer load stays flagged.
            bool load = isLoading;
            isLoading = true;
            cbKollisionAufträge.Checked = userSettings.KollisionInFertigungsauftrag;
            cbKollisionAG.Checked = userSettings.KollisionInArbeitsgang;
            isLoading = load;

            // The global setting is in minutes and is multiplied by 60000 for milliseconds; for
            // example, 5 becomes 300000.
            timerAutoLoad.Interval = LeitstandEFGlobaleEinstellungen.GetGlobaleEinstellungen().TimerInterval * 60000; // In Minuten
            // On a reload the currently shown time is kept; on the first load the database's
            // current time is used.
            DateTime displayTime = geladen ? panelZeichenbereich.GetGezeigteZeit() : User.Current.Datenbankverbindung.GetDateTime();

            // Starten und Ende des Zeitbereichs ermitteln
            ErmittleAnzeigeZeitfenster();
            // geladen is set before loading, so the UpdateMeldungen call inside the try block is
            // not skipped.
            geladen = true;
            try
            {
                // The progress bar is disposed in the finally block even if loading throws.
                ProgressDialogAsync.StartProgressbar(ParentForm, "Lade Leitstand...".Translate());
                // Die Zeilen erzeugen lassen
                panelZeichenbereich.ZeilenErzeugen(
                    AnzeigeModus,
                    LEFzuordnung.LadeEinträge((panelZeichenbereich.AnzeigeVonLokal), (panelZeichenbereich.AnzeigeBisLokal),
                    meldungenListe,
                    Suchtyp, SuchKundeID, SuchArbeitsgangID, SuchVarianteID, 0, 0, this, userSettings),
                    LEFmaschZeiterfassung.LadeEinträgeSortiert(panelZeichenbereich.AnzeigeVonLokal, panelZeichenbereich.AnzeigeBisLokal));
                // The shown time is restored after the rows are rebuilt and before the timeline is
                // drawn.
                panelZeichenbereich.SetGezeigteZeit(displayTime, false);
                // Jetzt wird die Zeitleiste gezeichnet und der Rest berechnet                    
                panelZeichenbereich.ZeitleisteZeichnen(AnzeigeModus);
                // LeitstandGlobal is created on the first load and afterwards only receives the
                // new display range.
                if (LeitstandGlobal == null)
                    LeitstandGlobal = new LeitstandEF(panelZeichenbereich.AnzeigeVonLokal, panelZeichenbereich.AnzeigeBisLokal);
                else
                    LeitstandGlobal.SetAnzeigeStartUndEnde(panelZeichenbereich.AnzeigeVonLokal, panelZeichenbereich.AnzeigeBisLokal);
                UpdateMeldungen();
            }
            finally
            {
                ProgressDialogAsync.DisposeProgressbar();
            }
            panelZeichenbereich.Refresh();
            UpdateButtons();
        }

        /// <summary>
        /// Ladet den Meldungen überprüfen die Fehlermeldungen
        /// </summary>
        public void UpdateMeldungen()
        {
            // Laden ist noch nicht abgeschlossen
            if (!geladen)
                return;
            // Nur dann Prüfungen durchführen, wenn 2 initialisiert wurde
            if (LeitstandGlobal == null)
                LeitstandGlobal = new LeitstandEF(panelZeichenbereich.AnzeigeVonLokal, panelZeichenbereich.AnzeigeBisLokal);
            // The list of days with too few workers stays empty unless both cbMPlanungAK1 and
            // cbMWarnung are checked. cbMPlanungAK2 then chooses between all overrun days and only
            // those passed by LEFfehlerZuWenigAK.Anzuzeigen.
            IList<DateTime> ueberhangAK;
            if (!cbMPlanungAK1.Checked || !cbMWarnung.Checked)
                ueberhangAK = new List<DateTime>();
            else
                ueberhangAK = cbMPlanungAK2.Checked ?
                    panelZeichenbereich.ÜberschreitungenTage() :
                    LEFfehlerZuWenigAK.Anzuzeigen(panelZeichenbereich.ÜberschreitungenTage(), LeitstandGlobal);

            // Layout is suspended while the list is refilled. Rows are added with AddOptimiert and
            // made visible together by ShowAddedListViewItems.
            lvMeldungen.SuspendLayout();
            lvMeldungen.Items.Clear();
            // AK Verfügbarkeit darstellen?
            if (editiermodus)
            {
                // Worker shortage rows appear only in edit mode, each with image index 1.
                foreach (var tag in ueberhangAK)
                {
                    var lvi = new ListViewItem(new string[lvMeldungen.Columns.Count])
                                  {
                                      ImageIndex = 1
                                  };
                    lvi.SubItems[chFSymbol.Index].Tag = 1;
                    lvi.SubItems[chFArt.Index].Text = "Planung".Translate() + " • " + "Arbeitskräfte".Translate();
                    lvi.SubItems[chFText.Index].Text = "{0}: zu wenig Arbeitskräfte anwesend.".Translate(tag.ToShortDateString());
                    lvi.Tag = new LEFfehlerZuWenigAK(tag);
                    lvMeldungen.Items.AddOptimiert(lvi);
                }
            }
            // normale Meldungen, Fehler usw.
            foreach (var meldung in panelZeichenbereich.Meldungen())
            {
                // anzeigen becomes false when a matching entry in meldungenListe hides this
                // message type.
                var anzeigen = true; // extra, damit man nachher on demand laden kann.
                LEFfehlerArbeitsgang meld = null;
                // Jetzt muss ich überprüfen, ob bei dem Arbeitsgang ein Fehler ausgeblendet wurde
                if (meldung.FapAgID > 0)
                {
                    // Work step entries are keyed by a positive FapAgID and document positions by
                    // the negated BelegPosID, so both share meldungenListe; for example,
                    // BelegPosID 17 is looked up as -17.
                    if (meldungenListe.TryGetValue(meldung.FapAgID, out meld))
                        anzeigen = meld.MeldungAnzeigen(meldung.Typ);
                }
                else
                    if (meldung.BelegPosID > 0)
                        if (meldungenListe.TryGetValue(-meldung.BelegPosID, out meld))
                        anzeigen = meld.MeldungAnzeigen(meldung.Typ);

                // Each message type has a "1" checkbox that enables the type and, for most types,
                // a "2" checkbox that also shows hidden messages. Both schedule types pass outside
                // edit mode, and every other type is skipped unless edit mode is on. The cost
                // types always drop hidden messages.
                if (meldung.Fehlertyp == LEFfehlermeldungenTyp.TERMINE_LIEFERDATUM)
                {
                    if (!cbMTermineLieferdatum1.Checked || (!anzeigen && !cbMTermineLieferdatum2.Checked))
                        continue;
                }
                else if (meldung.Fehlertyp == LEFfehlermeldungenTyp.TERMINE_VERSPÄTET)
                {
                    if (!cbMTermineVerspätet1.Checked || (!anzeigen && !cbMTermineVerspätet2.Checked))
                        continue;
                }
                else if (!editiermodus)
                    continue;
                else if (meldung.Fehlertyp == LEFfehlermeldungenTyp.PLANUNG_ELFL)
                {
                    if (!cbMPlanungELFL1.Checked || (!anzeigen && !cbMPlanungELFL2.Checked))
                        continue;
                }
                else if (meldung.Fehlertyp == LEFfehlermeldungenTyp.PLANUNG_MASCH)
                {
                    if (!cbMPlanungMasch1.Checked || (!anzeigen && !cbMPlanungMasch2.Checked))
                        continue;
                }
                else if (meldung.Fehlertyp == LEFfehlermeldungenTyp.PLANUNG_REIHENFOLGE)
                {
                    if (!cbMPlanungReihenfolge1.Checked || (!anzeigen && !cbMPlanungReihenfolge2.Checked))
                        continue;
                }
                else if (meldung.Fehlertyp == LEFfehlermeldungenTyp.KOSTEN_MASCHAUSLASTUNG)
                {
                    if (!cbMKostenAuslastung1.Checked || !anzeigen)
                        continue;
                }
                else if (meldung.Fehlertyp == LEFfehlermeldungenTyp.KOSTEN_ZU_TEUER)
                {
                    if (!cbMKostenAuftrag1.Checked || !anzeigen)
                        continue;
                }


                // After the type filter, each priority can be switched off by its own checkbox.
                if (meldung.Priorität == LEFfehlermeldungenPriorität.INFO && !cbMInfo.Checked) continue;
                if (meldung.Priorität == LEFfehlermeldungenPriorität.WARNUNG && !cbMWarnung.Checked) continue;
                if (meldung.Priorität == LEFfehlermeldungenPriorität.KRITISCH && !cbMKritisch.Checked) continue;

                // Image index 0 is the default and is kept for any priority other than INFO (2)
                // and WARNUNG (1).
                var lvi = new ListViewItem(new string[lvMeldungen.Columns.Count])
                {
                    ImageIndex = 0
                };
                lvi.SubItems[chFSymbol.Index].Tag = 0;
                if (meldung.Priorität == LEFfehlermeldungenPriorität.INFO)
                {
                    lvi.ImageIndex = 2;
                    lvi.SubItems[chFSymbol.Index].Tag = 2;
                }
                if (meldung.Priorität == LEFfehlermeldungenPriorität.WARNUNG)
                {
                    lvi.ImageIndex = 1;
                    lvi.SubItems[chFSymbol.Index].Tag = 1;
                }
                // The category text is set per message type; a type not listed here leaves the
                // column empty.
                if (meldung.Fehlertyp == LEFfehlermeldungenTyp.PLANUNG_ELFL)
                    lvi.SubItems[chFArt.Index].Text = "Planung".Translate() + " • " + "EL/FL-Konflikt".Translate();
                if (meldung.Fehlertyp == LEFfehlermeldungenTyp.PLANUNG_MASCH)
                    lvi.SubItems[chFArt.Index].Text = "Planung".Translate() + " • " + "Maschine".Translate();
                if (meldung.Fehlertyp == LEFfehlermeldungenTyp.PLANUNG_REIHENFOLGE)
                    lvi.SubItems[chFArt.Index].Text = "Planung".Translate() + " • " + "Reihenfolge".Translate();
                if (meldung.Fehlertyp == LEFfehlermeldungenTyp.KOSTEN_MASCHAUSLASTUNG)
                    lvi.SubItems[chFArt.Index].Text = "Kosten".Translate() + " • " + "Maschinenauslastung".Translate();
                if (meldung.Fehlertyp == LEFfehlermeldungenTyp.KOSTEN_ZU_TEUER)
                    lvi.SubItems[chFArt.Index].Text = "Kosten".Translate() + " • " + "Auftrag zu teuer".Translate();
                if (meldung.Fehlertyp == LEFfehlermeldungenTyp.KOSTEN_GERINGER)
                    lvi.SubItems[chFArt.Index].Text = "Kosten".Translate() + " • " + "Auftrag günstig".Translate();
                if (meldung.Fehlertyp == LEFfehlermeldungenTyp.TERMINE_LIEFERDATUM)
                    lvi.SubItems[chFArt.Index].Text = "Termine".Translate() + " • " + "Lieferdatum in Gefahr".Translate();
                if (meldung.Fehlertyp == LEFfehlermeldungenTyp.TERMINE_VERSPÄTET)
                    lvi.SubItems[chFArt.Index].Text = "Termine".Translate() + " • " + "AG verspätet".Translate();
                lvi.SubItems[chFText.Index].Text = meldung.Text;
                lvi.SubItems[chFBetroffen.Index].Text = meldung.Betroffen;
                lvi.Tag = meldung;
                lvMeldungen.Items.AddOptimiert(lvi);
            }
            // Sorting and repainting happen once, after all rows have been added.
            lvMeldungen.Items.ShowAddedListViewItems();
            lvMeldungen.SortBy();
            panelZeichenbereich.Refresh();
            lvMeldungen.ResumeLayout();
        }


        /// <summary>
        /// Redraws the timeline and refreshes the panel and buttons without reloading any data.
        /// </summary>
        private void NeuZeichnen()
        {
            panelZeichenbereich.ZeitleisteZeichnen(AnzeigeModus);
            panelZeichenbereich.Refresh();
            UpdateButtons();
        }
    }
}
