/*
 * Handles the time-model tab of the scheduling options dialog and writes all of the dialog's
 * settings back when it is closed with OK. Each row of lvZeitmodelle carries in its Tag either a
 * validity assignment (LEFzeitmodellGueltigkeit) or a single-day entry (LEFzeitmodellTag). The
 * entry being edited is held in lefZeitmodellGueltigkeit or lefZeitmodellTag, and the handlers
 * shown set only one of them at a time. lvZeitmodelle_ChangeIndex saves and clears that held
 * entry, so each handler that switches to, creates or copies an entry calls it first. Periods are
 * edited through LeitstandEFZeitraumDialog and time models through LeitstandEFZeitmodellDialog,
 * and both are followed by a refresh of the affected list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    public partial class LeitstandEFOptionenDialog : FenvitoDialog
    {

        /// <summary>
        /// Saving happens only for DialogResult.OK, so with any other result the held time-model
        /// entry, the machines, the workers and all settings stay unsaved. e.Cancel is never set,
        /// so the dialog closes even when a save shows an error.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                #region Zeitmodell löschen
                // Falls der Dialog verlassen wurde, bevor das Zeitmodell von der ListBox
                // gelöst wurde, muss es hier noch aktualisiert / gesichert / gelöscht werden
                this.lvZeitmodelle_SelectedIndexChanged(null, null);
                #endregion

                #region Maschinen verarbeiten
                // Alle Maschinen in der Liste vearbeiten ...
                foreach (ListViewItem item in lvMaschinen.Items)
                {
                    // Each machine is saved inside its own try block, so one failure shows a
                    // message box and the loop still continues with the remaining rows.
                    try
                    {
                        // This assumes every row's Tag holds an LEFmaschine. A different object
                        // raises an InvalidCastException, and a null Tag fails on Save; both are
                        // caught and shown like a save error.
                        LEFmaschine m = (LEFmaschine)item.Tag;
                        m.Save();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, Fenvito.Globalization.Sprachtools.Translate("Maschinen verarbeiten"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                #endregion

                #region Mitarbeiter verarbeiten
                // Alle Mitarbeiter in der Liste vearbeiten ...
                foreach (ListViewItem item in lvArbeitskräfte.Items)
                {
                    // Same pattern as the machine loop: a failing worker reports its error and the
                    // loop goes on with the next row.
                    try
                    {
                        // Each row's Tag must be an LEFarbeitskraft. Cast or save errors end up in
                        // the catch block below.
                        LEFarbeitskraft a = (LEFarbeitskraft)item.Tag;
                        a.Save();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, Fenvito.Globalization.Sprachtools.Translate("Mitarbeiter verarbeiten"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                #endregion

                #region Globale Einstellungen verarbeiten
                // Globale Einstellungen setzen und speichern
                LeitstandEFGlobaleEinstellungen.GetGlobaleEinstellungen().SchichtmodelleLaden = cbSchichtmodelle.Checked;
                // Both global values are assigned before Save is called on the following line, so
                // Save has to stay last in this block.
                LeitstandEFGlobaleEinstellungen.GetGlobaleEinstellungen().TimerInterval = tbTimer.Value;
                LeitstandEFGlobaleEinstellungen.GetGlobaleEinstellungen().Save();
                #endregion

                #region Nutzereinstellungen verarbeiten
                // Operationen
                userSettings.KostenAusRessourcen = cbMaschMonatKosten.Checked;
                userSettings.ZeitenAusRessourcen = cbMaschMonatZeiten.Checked;
                userSettings.KollisionInFertigungsauftrag = cbKollisionAufträge.Checked;
                userSettings.KollisionInArbeitsgang = cbKollisionAG.Checked;
                userSettings.PositionAnzeigen = cbAllPosNum1.Checked;
                userSettings.BearbeitungstypAnzeigen = cbAllBearbTyp1.Checked;
                userSettings.ArtikelBezeichnungAnzeigen = cbAllArtikel1.Checked;
                userSettings.KommentarInRessourcenÜbersicht = cbAllKommentar1.Checked;
                userSettings.PfeileAnzeigen = cbAllPfeil1.Checked;
                userSettings.FarbeNachFA = rbAllFarbeFA1.Checked;
                // When no speed is selected (SelectedIndex -1), the stored ScrollSpeed keeps its
                // previous value. Otherwise the list position itself is stored, so picking the
                // third entry stores 2.
                if (cobScrollSpeed.SelectedIndex > -1)
                {
                    userSettings.ScrollSpeed = cobScrollSpeed.SelectedIndex;
                }
                // userSettings is saved only after all of its fields above have been taken from
                // the checkboxes.
                userSettings.Save();

                // Faktenblatt
                readonlySettings.PositionAnzeigen = cbAllPosNum2.Checked;
                readonlySettings.BearbeitungstypAnzeigen = cbAllBearbTyp2.Checked;
                readonlySettings.ArtikelBezeichnungAnzeigen = cbAllArtikel2.Checked;
                readonlySettings.KommentarInRessourcenÜbersicht = cbAllKommentar2.Checked;
                readonlySettings.PfeileAnzeigen = cbAllPfeil2.Checked;
                readonlySettings.AngeboteAnzeigen = cbAllAngebote.Checked;
                readonlySettings.FarbeNachFA = rbAllFarbeFA2.Checked;
                readonlySettings.MeldungTerminDeadline = cbMTermineLieferdatum1.Checked;
                readonlySettings.MeldungTerminVerspätet = cbMTermineVerspätet1.Checked;
                readonlySettings.MeldungInformation = cbMInfo.Checked;
                readonlySettings.MeldungWarnung = cbMWarnung.Checked;
                readonlySettings.MeldungKritisch = cbMKritisch.Checked;
                readonlySettings.Save();
                #endregion
            }
        }

        #region Zeitmodelle setzen
        /// <summary>
        /// Adding a row does not insert anything directly. It opens a two-item context menu at a
        /// fixed offset of (20, 30) from the list's top-left corner, and the chosen item's handler
        /// does the work.
        /// </summary>
        private void lvZeitmodelle_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            ContextMenu m = new ContextMenu();

            // Zeitmodell zuordnen ...
            MenuItem mi = new MenuItem(Fenvito.Globalization.Sprachtools.Translate("Zeitmodell zuordnen"), new EventHandler(miZeitmodellZuordnen_Click));
            m.MenuItems.Add(mi);

            // Einzeltag anlegen ...
            mi = new MenuItem(Fenvito.Globalization.Sprachtools.Translate("Einzeltag anlegen"), new EventHandler(miEinzeltagAnlegen_Click));
            m.MenuItems.Add(mi);

            // Menü anzeigen!
            m.Show(lvZeitmodelle, new System.Drawing.Point(20, 30));
        }

        /// <summary>
        /// Starts a new validity assignment that is prefilled with the current calendar month.
        /// </summary>
        private void miZeitmodellZuordnen_Click(object sender, EventArgs e)
        {
            // Falls keine Zeitmodelle verfügbar sind, auf die Sonderbehandlung im Schichtmodell-Hinzufügen zurückgreifen
            if (cobZeitschemaAuswahl.Items.Count == 0)
            {
                // Auf Hinzufügen-Behandlung des ZeitschemaAuswahl-Buttons regeln, der merkt, dass man ein vollkommen neues anlegen möchte.
                buZeitschemaAuswahl_Click(null, null);
                // Without any time models, the time-model dialog is opened first so one can be
                // created. The held entry is then flushed and the method returns without preparing
                // a new assignment.
                lvZeitmodelle_ChangeIndex();
                return;
            }

            lvZeitmodelle_ChangeIndex();

            // A fresh assignment becomes the held entry only after ChangeIndex has saved and
            // cleared the previous one.
            lefZeitmodellGueltigkeit = new LEFzeitmodellGueltigkeit();

            // The cached start value is reset to DateTime.MinValue before the control is set. This
            // way it cannot match the new first-of-month date when dtZeitschemaVon_Leave runs.
            dtZeitschemaVonValue = DateTime.MinValue;
            this.dtZeitschemaVon.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            this.dtZeitschemaVon_Leave(null, null);

            dtZeitschemaBisValue = DateTime.MinValue;
            // The last day comes from DateTime.DaysInMonth. In a 30-day month the range is the 1st
            // to the 30th, and in a 31-day month the 1st to the 31st.
            this.dtZeitschemaBis.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month));
            this.dtZeitschemaBis_Leave(null, null);

            // Clearing the day field leaves only the new validity assignment held.
            lefZeitmodellTag = null;

            SetAnzeigeZeitmodellGültigkeit();
            return;
        }

        /// <summary>
        /// Starts a new single-day entry.
        /// </summary>
        private void miEinzeltagAnlegen_Click(object sender, EventArgs e)
        {
            lvZeitmodelle_ChangeIndex();
            // SetAnzeigeZeitmodellTag runs while both held fields are still null after
            // ChangeIndex. The new empty day object is assigned only afterwards.
            SetAnzeigeZeitmodellTag();

            lefZeitmodellTag = new LEFzeitmodellTag();
            lefZeitmodellGueltigkeit = null;

            // The date picker gets focus, so leaving it runs dtEinzeltag_Leave, which writes the
            // chosen date into the new day object.
            dtEinzeltag.Focus();
        }

        /// <summary>
        /// Copies the periods of the selected single day into a new, not yet saved day entry. The
        /// user then gives that entry its own date.
        /// </summary>
        private void miZeitmodellKopieren_Click(object sender, EventArgs e)
        {
            if (lvZeitmodelle.SelectedItems.Count <= 0)
            {
                return; 
            }

            // Only single-day rows can be copied. Validity rows and rows without a Tag are
            // ignored.
            if (lvZeitmodelle.SelectedItems[0].Tag is LEFzeitmodellTag)
            {
                // The source is kept in a local variable before ChangeIndex runs, because
                // ChangeIndex clears lefZeitmodellTag and may reload the list.
                LEFzeitmodellTag tag = lvZeitmodelle.SelectedItems[0].Tag as LEFzeitmodellTag;

                lvZeitmodelle_ChangeIndex();
                SetAnzeigeZeitmodellTag();

                // Einzeltage löschen
                lvEinzeltag.Items.Clear();

                lefZeitmodellTag = new LEFzeitmodellTag();
                dtEinzeltag.Focus();

                // Each period of the source is shown as a row with its times formatted HH:mm (for
                // example 07:30) and is added to the new day. The row's Tag keeps the period
                // object, so the delete and edit handlers can find it again.
                foreach (ArbeitskraftVerfügbarkeit obj in tag)
                {
                    // Zeilenobjekt anlegen
                    ListViewItem row = new ListViewItem(new string[lvEinzeltag.Columns.Count]);

                    // Inhalte setzen
                    row.SubItems[chEinzeltagVon.Index].Text = obj.von.ToString("HH:mm");
                    row.SubItems[chEinzeltagBis.Index].Text = obj.bis.ToString("HH:mm");
                    row.SubItems[chEinzeltagAnzahl.Index].Text = obj.Anzahl.ToString();

                    row.Tag = obj;

                    // An die ListView anhängen
                    lvEinzeltag.Items.Add(row);

                    lefZeitmodellTag.Add(obj);
                }
            }
        }

        /// <summary>
        /// Deletes the held entry after a Yes/No confirmation. A held single day takes precedence
        /// over a held validity assignment. The list is reloaded at the end whatever the user
        /// answers.
        /// </summary>
        private void miZeitmodellLöschen_Click(object sender, EventArgs e)
        {
            if (lefZeitmodellTag != null)
            {
                if (MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Soll dieses Zeitmodellzuordnung wirklich gelöscht werden?"), Fenvito.Globalization.Sprachtools.Translate("Einzeltag löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    lefZeitmodellTag.Delete();
                    LadelvZeitmodelle();
                }
            }
            else if (lefZeitmodellGueltigkeit != null)
            {
                if (MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Soll dieses Zeitmodellzuordnung wirklich gelöscht werden?"), Fenvito.Globalization.Sprachtools.Translate("Zeitmodell löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    lefZeitmodellGueltigkeit.Delete();
                    LadelvZeitmodelle();
                }
            }

            // Zeitmodelle neu laden
            LadelvZeitmodelle();
        }

        /// <summary>
        /// Writes the picker's date into the held single day. An empty picker stores one day after
        /// DateTime.MinValue rather than a real date.
        /// </summary>
        private void dtEinzeltag_Leave(object sender, EventArgs e)
        {
            if (lefZeitmodellTag != null)
            {
                if (dtEinzeltag.FenvitoValue == null)
                {
                    lefZeitmodellTag.Datum = (new DateTime()).AddDays(1);
                }
                else
                {
                    lefZeitmodellTag.Datum = dtEinzeltag.Value;
                }
            }
        }

        /// <summary>
        /// Routes the button to the shared delete handler; the sender and args are not used there.
        /// </summary>
        private void buEinzeltagLöschen_Click(object sender, EventArgs e)
        {
            this.miZeitmodellLöschen_Click(null, null);
        }

        /// <summary>
        /// Same shared delete path as the single-day button; which entry is deleted depends only on
        /// the held fields.
        /// </summary>
        private void buZeitschemaLöschen_Click(object sender, EventArgs e)
        {
            this.miZeitmodellLöschen_Click(null, null);
        }

        /// <summary>
        /// Removes the selected period from the held day.
        /// </summary>
        private void lvEinzeltag_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            if ((lvEinzeltag.SelectedItems.Count == 0) || (lefZeitmodellTag == null))
            {
                return;
            }

            // The list's placeholder row for new items, and rows without a Tag, have no period
            // object behind them, so they are skipped.
            if (lvEinzeltag.NeuItem.Selected || lvEinzeltag.SelectedItems[0].Tag == null)
            {
                return;
            }

            // Only the model object changes here. SetAnzeigeZeitmodellTag is called afterwards, as
            // in the add and edit handlers.
            lefZeitmodellTag.Remove((ArbeitskraftVerfügbarkeit)lvEinzeltag.SelectedItems[0].Tag);
            SetAnzeigeZeitmodellTag();
        }

        /// <summary>
        /// Reuses the list's delete handler; it reads only the current selection, so the null
        /// arguments do no harm.
        /// </summary>
        private void buEinzeltagZeitraumLöschen_Click(object sender, EventArgs e)
        {
            this.lvEinzeltag_ItemLöschen(null, null);
        }

        /// <summary>
        /// Adds a period to the held day through the period dialog. Nothing happens while no day is
        /// held.
        /// </summary>
        private void lvEinzeltag_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            if (lefZeitmodellTag == null)
            {
                return;
            }

            // The Move handler is attached only while the dialog is shown and is detached before
            // the dialog is disposed. Its owner is this dialog's Parent.
            using (LeitstandEFZeitraumDialog dlg = new LeitstandEFZeitraumDialog())
            {
                // Dafür sorgen, dass der Dialog mit dem Hauptfenster "mit-wandert"
                dlg.Move += new System.EventHandler(this.dlg_Move);

                if (dlg.ShowDialog(this.Parent) == DialogResult.OK)
                {
                    // The dialog's Von, Bis and Anzahl are passed on unchanged; Cancel adds
                    // nothing.
                    lefZeitmodellTag.Add(dlg.Von, dlg.Bis, dlg.Anzahl);  
                    SetAnzeigeZeitmodellTag();
                }

                // Eventhandler wieder freigeben
                dlg.Move -= new System.EventHandler(this.dlg_Move);
            }
        }

        /// <summary>
        /// Edits a period by replacing it. The old object is removed and a new one built from the
        /// dialog values is added, so Cancel leaves the original untouched.
        /// </summary>
        private void lvEinzeltag_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            if ((lvEinzeltag.SelectedItems.Count == 0) || (lefZeitmodellTag == null))
            {
                return;
            }

            if (lvEinzeltag.NeuItem.Selected || lvEinzeltag.SelectedItems[0].Tag == null)
            {
                return;
            }

            ArbeitskraftVerfügbarkeit obj = (ArbeitskraftVerfügbarkeit)lvEinzeltag.SelectedItems[0].Tag;

            using (LeitstandEFZeitraumDialog dlg = new LeitstandEFZeitraumDialog())
            {
                // Dafür sorgen, dass der Dialog mit dem Hauptfenster "mit-wandert"
                dlg.Move += new System.EventHandler(this.dlg_Move);

                // Zeit- und Anzahlinformation
                dlg.Von = obj.von.Hour * 60 + obj.von.Minute;
                dlg.Bis = obj.bis.Hour * 60 + obj.bis.Minute;
                dlg.Anzahl = obj.Anzahl;
                // Aktualisiere runs after Von, Bis and Anzahl are set and before the dialog is
                // shown.
                dlg.Aktualisiere();

                if (dlg.ShowDialog(this.Parent) == DialogResult.OK)
                {
                    // Alten Zeitraum löschen
                    lefZeitmodellTag.Remove(obj);

                    // Neuen Zeitrab anlegen
                    lefZeitmodellTag.Add(dlg.Von, dlg.Bis, dlg.Anzahl);

                    SetAnzeigeZeitmodellTag();
                }

                // Eventhandler wieder freigeben
                dlg.Move -= new System.EventHandler(this.dlg_Move);
            }
        }

        /// <summary>
        /// Called by the list and also by OnClosing with null arguments to flush a pending entry.
        /// Copying is enabled only for single-day rows.
        /// </summary>
        private void lvZeitmodelle_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListViewItem selItem = (lvZeitmodelle.SelectedItems.Count > 0) ? lvZeitmodelle.SelectedItems[0] : null;

            miZeitmodellLöschen.Enabled = (selItem != null);
            miZeitmodellKopieren.Enabled = ((selItem != null) && (selItem.Tag is LEFzeitmodellTag));

            // Ereignis-Handler vorübergehend unterdrücken
            lvZeitmodelle.SelectedIndexChanged -= this.lvZeitmodelle_SelectedIndexChanged;

            // The handler is detached while it works, because ChangeIndex may reload the list or
            // set Selected, which would raise this event again. The finally block re-attaches it
            // on every exit, including the early return.
            try
            {
                // Prüfen, ob ein weiterwählen möglich ist ...
                if (!lvZeitmodelle_ChangeIndex())
                {
                    // ChangeIndex returns false only after the user declines to overwrite a
                    // colliding day. In that case lefZeitmodellTag is still held, and its panel is
                    // shown again.
                    if (lefZeitmodellTag != null)
                    {
                        SetAnzeigeZeitmodellTag();
                    }
                    else
                    {
                        SetAnzeigeZeitmodellGültigkeit();
                    }
                    return;
                }

                // The selection is read again because ChangeIndex may have reloaded the list.
                selItem = (lvZeitmodelle.SelectedItems.Count > 0) ? lvZeitmodelle.SelectedItems[0] : null;

                if ((selItem != null) && (!selItem.Selected))
                {
                    // Deselektierter und nicht angezeigter Eintrag. Daher erneut suchen.
                    // (Ist wohl eine Macke in der ListView ...)
                    foreach (ListViewItem item in lvZeitmodelle.Items)
                    {
                        // The row is searched among the current items and selected, scrolled into
                        // view and focused when it is found.
                        if (item == selItem)
                        {
                            selItem.Selected = true;
                            selItem.EnsureVisible();
                            selItem.Focused = true;
                            break;
                        }
                    }
                }

                // The row's Tag decides which panel is shown and which held field is set. A row
                // without a Tag leaves both fields null.
                if (selItem != null)
                {
                    if (selItem.Tag is LEFzeitmodellGueltigkeit)
                    {
                        lefZeitmodellGueltigkeit = (LEFzeitmodellGueltigkeit)selItem.Tag;
                        SetAnzeigeZeitmodellGültigkeit();
                    }
                    else if (selItem.Tag is LEFzeitmodellTag)
                    {
                        lefZeitmodellTag = (LEFzeitmodellTag)selItem.Tag;
                        SetAnzeigeZeitmodellTag();
                    }
                    else
                    {
                        // Eintrag ohne "Tag" Object. Darauf reagieren wir mit einem
                        // leeren Schichtmodell, ohne Bezeichnung, ohne Datum, ohne ...
                        SetAnzeigeZeitmodellGültigkeit();
                        // For a row without a Tag, the controls stay locked except for the
                        // time-model selection, and both validity dates are cleared.
                        lvZeitmodelle_Protected();

                        dtZeitschemaVon.FenvitoValue = null;
                        dtZeitschemaBis.FenvitoValue = null;
                    }
                }
            }
            finally
            {
                // Ereignis-Handler wieder zurück kopieren
                lvZeitmodelle.SelectedIndexChanged += this.lvZeitmodelle_SelectedIndexChanged;
            }
        }

        /// <summary>
        /// Locks the single-day and validity controls and leaves only the time-model combo box and
        /// its button editable. ChangeIndex calls this first, so nothing stays editable until the
        /// next entry is chosen.
        /// </summary>
        private void lvZeitmodelle_Protected()
        {
            dtEinzeltag.Protected = true;
            lvEinzeltag.Protected = true;
            buEinzeltagLöschen.Protected = true;
            buEinzeltagZeitraumLöschen.Protected = true;

            cobZeitschemaAuswahl.Protected = false;
            buZeitschemaAuswahl.Protected = false;
            dtZeitschemaVon.Protected = true;
            dtZeitschemaBis.Protected = true;
            buZeitschemaLöschen.Protected = true;
        }

        /// <summary>
        /// Saves the held entry and clears it. Returns false only when a day collides with an
        /// existing date and the user declines to overwrite it; in every other case it returns true
        /// with both held fields null.
        /// </summary>
        private bool lvZeitmodelle_ChangeIndex()
        {
            lvZeitmodelle_Protected();

            // Snapshot der gerade aktiven Reihe nehmen ...
            ListViewItem item = null;

            // A validity assignment is saved only when IsModified is set. The list is reloaded
            // only when Save reports success, because the date and name columns may have changed.
            if (lefZeitmodellGueltigkeit != null)
            {
                // Speichern ...
                if (lefZeitmodellGueltigkeit.IsModified)
                {
                    // Datum, Bezeichnung, ... wurden verändert. Daher muss die ListBox aktualisiert
                    // werden ...
                    if (lefZeitmodellGueltigkeit.Save())
                    {
                        LadelvZeitmodelle();
                    }
                }

                // Zwischenspeicher entleeren
                lefZeitmodellGueltigkeit = null;
            }
            else if (lefZeitmodellTag != null)
            {
                // Die Reihe ermitteln ...
                foreach (ListViewItem testItem in lvZeitmodelle.Items)
                {
                    // The row is located before saving, so that after the save its text can be
                    // updated in place or, on error, the row can be removed.
                    if (testItem.Tag is LEFzeitmodellTag)
                    {
                        if (((LEFzeitmodellTag)testItem.Tag) == lefZeitmodellTag)
                        {
                            item = testItem;
                            break;
                        }
                    }
                }

                // Zwischenspeicher sichern
                LEFzeitmodellErrorLevel errLevel = lefZeitmodellTag.Save(false);

                // Evtl. muss die ListView jetzt aktualisiert werden
                if (errLevel == LEFzeitmodellErrorLevel.DATENSATZ_IM_WEG)
                {
                    // Der Datensatz ist bereits vorhanden. Soll ein Update gemacht werden?
                    if (MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Es besteht bereits ein Eintrag zu diesem Datum. Soll dieser überschrieben werden?"), Fenvito.Globalization.Sprachtools.Translate("Einzeltag überschreiben"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Save(true) overwrites the existing record, and the list is reloaded so
                        // that only one row shows that date.
                        errLevel = lefZeitmodellTag.Save(true);     // Update!!!
                        LadelvZeitmodelle();
                    }
                    else
                    {
                        // Selektierung des bisher aktiven Datensatzes wiederholen ...
                        foreach (ListViewItem i in lvZeitmodelle.Items)
                        {
                            // The held day's row is reselected and the method returns false with
                            // lefZeitmodellTag still held, so the user stays on the unsaved day.
                            if (i.Tag == lefZeitmodellTag)
                            {
                                i.Selected = true;
                            }
                        }
                        return false;
                    }
                }

                // On success, an existing row gets the day's date in both the from and until
                // columns, an empty model column and the type text. A new day has no row yet, so
                // the list is reloaded.
                if ((errLevel      == LEFzeitmodellErrorLevel.OK) &&
                    (lefZeitmodellTag != null))
                {
                    if (item != null)
                    {
                        // Datensatz ändern
                        item.SubItems[chSchemaVon.Index].Text = lefZeitmodellTag.Datum.ToShortDateString();
                        item.SubItems[chSchemaBis.Index].Text = lefZeitmodellTag.Datum.ToShortDateString();
                        item.SubItems[chSchemaZeitmodell.Index].Text = "";
                        item.SubItems[chSchemaArt.Index].Text = Fenvito.Globalization.Sprachtools.Translate("Einzeltag");
                    }
                    else
                    {
                        // Datensatz hinzufügen
                        LadelvZeitmodelle();
                    }
                }
                else if (item != null)
                {
                    // Fehlerhaften Datensatz löschen
                    lvZeitmodelle.Items.Remove(item);
                }

                // Zwischenspeicher entleeren
                lefZeitmodellTag = null;
            }

            return true;
        }

        /// <summary>
        /// Keeps the filter range valid. Empty dates are filled with the current month based on the
        /// database connection's date.
        /// </summary>
        private void dtZeitmodellVon_Leave(object sender, EventArgs e)
        {
            if (dtZeitmodellVon.FenvitoValue == null)
            {
                DateTime dt = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate();
                dtZeitmodellVon.Value = new DateTime(dt.Year, dt.Month, 1);
            }
            if (dtZeitmodellBis.FenvitoValue == null)
            {
                DateTime dt = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate();
                dtZeitmodellBis.Value = new DateTime(dt.Year, dt.Month, DateTime.DaysInMonth(dt.Year, dt.Month));
            }
            // The end moves up to meet the start. For example, choosing the 15th as start with the
            // 10th as end sets the end to the 15th.
            if (dtZeitmodellVon.Value > dtZeitmodellBis.Value)
            {
                dtZeitmodellBis.Value = dtZeitmodellVon.Value;
            }

            // Anzeige neu starten ...
            if ((!isLoading) && (dtZeitmodellVonValue != dtZeitmodellVon.Value))
            {
                this.LadelvZeitmodelle();
            }

            // Wert zwischenspeichern zum vergleich vor dem Refresh!
            dtZeitmodellVonValue = dtZeitmodellVon.Value;
        }

        /// <summary>
        /// Mirror of the start handler: empty dates get the current month, and a conflict moves the
        /// start back to the end.
        /// </summary>
        private void dtZeitmodellBis_Leave(object sender, EventArgs e)
        {
            if (dtZeitmodellVon.FenvitoValue == null)
            {
                DateTime dt = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate();
                dtZeitmodellVon.Value = new DateTime(dt.Year, dt.Month, 1);
            }
            if (dtZeitmodellBis.FenvitoValue == null)
            {
                DateTime dt = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate();
                dtZeitmodellBis.Value = new DateTime(dt.Year, dt.Month, DateTime.DaysInMonth(dt.Year, dt.Month));
            }
            // Here the start gives way. An end set to the 5th with the start on the 12th moves the
            // start to the 5th.
            if (dtZeitmodellVon.Value > dtZeitmodellBis.Value)
            {
                dtZeitmodellVon.Value = dtZeitmodellBis.Value;
            }

            // Anzeige neu starten ...
            if ((!isLoading) && (dtZeitmodellBisValue != dtZeitmodellBis.Value))
            {
                this.LadelvZeitmodelle();
            }

            // Wert zwischenspeichern zum vergleich vor dem Refresh!
            dtZeitmodellBisValue = dtZeitmodellBis.Value;
        }
        #endregion

        #region LEFzeitmodell
        /// <summary>
        /// Opens the time-model dialog, either for the selected model reloaded by name or for a new
        /// model when nothing is selected. It then restores the combo box selection by name.
        /// </summary>
        private void buZeitschemaAuswahl_Click(object sender, EventArgs e)
        {
            LEFzeitmodell auswahl = null;
            string bezeichnung = "";

            if (cobZeitschemaAuswahl.SelectedItem != null)
            {
                auswahl = (LEFzeitmodell)cobZeitschemaAuswahl.SelectedItem;
            }

            if (auswahl != null)
            {
                bezeichnung = auswahl.Bezeichnung;

                // Versuchen, das Schichtmodell zu laden
                if (!LEFzeitmodell.GetLEFzeitmodell(auswahl.Bezeichnung, out auswahl))
                {
                    MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Das Zeitmodell \"{0}\" wurde ncht gefunden.", new object[] { bezeichnung }), Fenvito.Globalization.Sprachtools.Translate("Zeitmodell bearbeiten"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // When the model is missing, the combo box is refilled and the dialog is not
                    // opened.
                    LadeZeitmodellSchemata();
                    return;
                }
            }

            // Schichtmodell bearbeiten bzw. neu anlegen
            using (LeitstandEFZeitmodellDialog dlg = new LeitstandEFZeitmodellDialog())
            {
                // Dafür sorgen, dass der Dialog mit dem Hauptfenster "mit-wandert"
                dlg.Move += new System.EventHandler(this.dlg_Move);

                // Dem Dialog "Leben einhauchen"
                dlg.LefZeitmodell = auswahl;
                dlg.Init();
                dlg.ShowDialog(this.Parent);

                // Infos über das neue / geänderte Schichtmodell holen
                if (dlg.LefZeitmodell != null)
                {
                    // The name is taken from the model the dialog returns, so a renamed or newly
                    // created model is the one reselected after the refill below.
                    bezeichnung = dlg.LefZeitmodell.Bezeichnung;
                    LadelvZeitmodelle();
                }

                // Eventhandler wieder freigeben
                dlg.Move -= new System.EventHandler(this.dlg_Move);
            }

            // Schichtmodelledatenbank neu laden
            LadeZeitmodellSchemata();

            // Alte Auswahl wiederherstellen ...
            if (bezeichnung != "")
            {
                foreach (LEFzeitmodell schicht in cobZeitschemaAuswahl.Items)
                {
                    if (schicht.Bezeichnung == bezeichnung)
                    {
                        cobZeitschemaAuswahl.SelectedItem = schicht;
                        break;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// The expand button is shown only on the machine tab. Entering the storage, external
        /// supplier or shipping tab clears that tab's held selection and runs its selection handler
        /// with null arguments, as OnClosing does for lvZeitmodelle.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Neuen Gantt-Chart-Button einblenden (nur in der Maschinen-Übersicht).
            buErweitern.Visible = tabControl.SelectedTab == tabMaschinen;

            // Die Auswahl loslösen
            if (tabControl.SelectedTab == tabAblagen)
            {
                ablage = null;
                lvAblagen_SelectedIndexChanged(null, null);
            }
            else if (tabControl.SelectedTab == tabFremdleister)
            {
                fremdleister = null;
                lvFl_SelectedIndexChanged(null, null);
            }
            else if (tabControl.SelectedTab == tabSpeditionen)
            {
                spedition = null;
                lvSped_SelectedIndexChanged(null, null);
            }
        }
    }
}
