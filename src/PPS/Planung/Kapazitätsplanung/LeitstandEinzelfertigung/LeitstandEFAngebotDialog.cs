/*
 * Implements a Windows Forms dialog for setting the ordered list of work steps
 * (LEFangebotAGzuordnung objects) for one document position. Prepare fills the list from the
 * position's existing assignments, or from its technology if there are none. The selected row's
 * object is held in the shared anzu field and copied into the edit controls by Anzu2Gui. Leave,
 * change and selection handlers write edits back into anzu and redraw its row.
 * lvÜbersicht.Protected marks new-record mode: Neu sets it, Speichern or Verwerfen clears it, and
 * isLoading mutes the write-back handlers while controls are filled in code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;


namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    /// <summary>
    /// Zusammenfassende Beschreibung für LeitstandEFAngebotDialog.
    /// </summary>
    public class LeitstandEFAngebotDialog : FenvitoBaseDialog
    {
        #region Konstruktor
        /// <summary>
        /// Both time controls are limited to the time unit category. Calling the selection handler
        /// with null arguments while nothing is selected leaves anzu null, so every edit field
        /// starts protected and empty.
        /// </summary>
        public LeitstandEFAngebotDialog()
        {
            InitializeComponent();
            ucTA.EinheitKategorie = EinheitKategorie.Zeit;
            ucTS.EinheitKategorie = EinheitKategorie.Zeit;
            this.InitListViewSort();
            lvÜbersicht_SelectedIndexChanged(null, null);
            if (HandBuchTyp != HandBuchTyp.InfoBriefEinzelfertigung)
                HandBuchTyp = HandBuchTyp.InfoBriefEinzelfertigung;

        }
        #endregion


        /// <summary>
        /// Gives the list view one sort type per column so sorting orders numbers, text and times
        /// correctly. The array is sized by the column count and indexed by each header's Index, so
        /// it still works after columns are reordered in the designer.
        /// </summary>
        private void InitListViewSort()
        {
            FenvitoColumnTypes[] types = new FenvitoColumnTypes[lvÜbersicht.Columns.Count];
            types[chPos.Index] = FenvitoColumnTypes.Decimal;
            types[chAGNr.Index] = FenvitoColumnTypes.String;
            types[chBez.Index] = FenvitoColumnTypes.String;
            types[chELFL.Index] = FenvitoColumnTypes.String;
            types[chTA.Index] = FenvitoColumnTypes.TimeSpan;
            types[chTS.Index] = FenvitoColumnTypes.TimeSpan;
            lvÜbersicht.SetColumnTypes(types);
        }

        /// <summary>
        /// enthaltene Arbeitsgänge in Listenform
        /// </summary>
        public List<LEFangebotAGzuordnung> AGzuordnungen
        {
            // Builds a new list from the Tag of every row in the list's current display order. Up
            // and Down move rows, so this order matches the position numbers they swap. A new
            // record that has not been saved has no row, so it is not included.
            get
            {
                List<LEFangebotAGzuordnung> result = new List<LEFangebotAGzuordnung>();
                foreach (ListViewItem lvi in lvÜbersicht.Items)
                {
                    result.Add((LEFangebotAGzuordnung)lvi.Tag);
                }
                return result;
            }
        }

        /// <summary>
        /// Fills the dialog for one document position. Saved assignments come first, and the item's
        /// technology is used only when no saved assignment exists. isLoading is set for the whole
        /// fill so no Leave or change handler writes into a record while the controls are being
        /// populated.
        /// </summary>
        public void Prepare(BelegeModul.BasisArtikelPosition BelegPosition, LeitstandEFNutzereinstellungen userSettings)
        {
            isLoading = true;
            lvÜbersicht.Items.Clear();
            // Positions are numbered in steps of ten from 10. The second loop reuses the same
            // counter, so the numbering stays continuous.
            int posNr = 10;
            ListViewItem lvi;
            foreach (LEFangebotAGzuordnung anzu in LEFangebotAGzuordnung.LadeBestehendeZuordnungen(
                                                    BelegPosition.ID, null, userSettings))
            {
                lvi = new ListViewItem(new string[lvÜbersicht.Columns.Count]);
                // Rows that were already saved are drawn in grey so they stand out from rows added
                // in this dialog.
                lvi.ForeColor = Color.FromArgb(144, 144, 144);
                anzu.PositionNr = posNr.ToString();
                posNr += 10;
                ToListViewItem(anzu, lvi);
                lvÜbersicht.Items.AddOptimiert(lvi);
            }
            lvÜbersicht.Items.ShowAddedListViewItems();

            // Technology rows are loaded only when no saved assignment was found. With two saved
            // rows at 10 and 20, this branch is skipped entirely.
            if (lvÜbersicht.Items.Count == 0)
            {
                foreach (LEFangebotAGzuordnung anzu in LEFangebotAGzuordnung.LadeTechnologie(BelegPosition.ID))
                {
                    lvi = new ListViewItem(new string[lvÜbersicht.Columns.Count]);
                    anzu.PositionNr = posNr.ToString();
                    posNr += 10;
                    ToListViewItem(anzu, lvi);
                    lvÜbersicht.Items.AddOptimiert(lvi);
                }
            }
            lvÜbersicht.Items.ShowAddedListViewItems();

            UpdateButtons();
            // The title gets the document type code, the document number and the position number
            // appended to the designer's caption.
            this.Text += " - " + BelegeModul.BelegeToolkit.BelegTypKurzzeichen(BelegPosition.Beleg.BelegTyp) + BelegPosition.Beleg.BelegNummer + 
                        " " + Sprachtools.Translate("Pos.") + " " + BelegPosition.BelegPositionsNummer;
            tbArtNum.Text = BelegPosition.ArtikelNummer;
            tbArtBez.Text = BelegPosition.Bezeichnung1;
            // The quantity is shown with the configured number of decimals. For example, a setting
            // of 2 produces the format "n2".
            tbMenge.Text = BelegPosition.Menge.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenangabenNKS);
            laEinheit.Text = BelegPosition.Einheit;

            isLoading = false;
        }


        #region Aktionsmethoden

        /// <summary>
        /// setzt die Steuerelementbelegung der aktuellen Auswahl/Operation
        /// </summary>
        public void UpdateButtons()
        {
            // In new-record mode only Save and Discard are available, so the list cannot be
            // changed while a new step is being entered.
            if (lvÜbersicht.Protected)
            {
                buNeu.Enabled = false;
                buSpeichern.Enabled = true;
                buVerwerfen.Enabled = true;
                buLöschen.Enabled = false;
                buUp.Enabled = false;
                buDown.Enabled = false;
            }
            else
            {
                buNeu.Enabled = true;
                buSpeichern.Enabled = false;
                buVerwerfen.Enabled = false;
                // A row can be deleted only if it is selected and its object is not read-only. Up
                // is enabled only when the selection is not the first row, and Down only when it
                // is not the last.
                buLöschen.Enabled = lvÜbersicht.SelectedItems.Count > 0 && !(((LEFangebotAGzuordnung)lvÜbersicht.SelectedItems[0].Tag).ReadOnly);
                buUp.Enabled = lvÜbersicht.SelectedIndices.Count > 0 && lvÜbersicht.SelectedIndices[0] > 0;
                buDown.Enabled = lvÜbersicht.SelectedIndices.Count > 0 && lvÜbersicht.SelectedIndices[0] < lvÜbersicht.Items.Count - 1;

            }
            // OK needs at least one row and no open new record. The loop below can still disable
            // it.
            buOK.Enabled = lvÜbersicht.Items.Count > 0 && !lvÜbersicht.Protected;
            foreach (ListViewItem lvi in lvÜbersicht.Items)
            {
                // Any row whose object has no work step (ID 0) gets the warning text in its number
                // column and blocks OK until a step is chosen for it.
                if (((LEFangebotAGzuordnung)lvi.Tag).ArbeitsgangID == 0)
                {
                    lvi.SubItems[this.chAGNr.Index].Text = Sprachtools.Translate("KEIN ARBEITSGANG AUSGEWÄHLT");
                    buOK.Enabled = false;
                }
            }
        }


        /// <summary>
        /// neuen Arbeitsgang vorbereiten
        /// </summary>
        private void Neu()
        {
            // The Leave handlers are called directly so that edits still sitting in the controls
            // are written into the currently selected object before anzu is replaced. Focus may
            // not have left those controls yet.
            if (lvÜbersicht.Protected) return;
            ucTA_Leave(null, null);
            ucTS_Leave(null, null);
            tbBezeichnung_Leave(null, null);
            tbKommentar_Leave(null, null);
            tbAnzTA_Leave(null, null);
            tbAnzTS_Leave(null, null);

            // The new object is held only in anzu and gets no list row until Speichern. Until
            // then, AktualisiereListView finds no matching row and changes nothing.
            anzu = new LEFangebotAGzuordnung();
            ucArbeitsgang.Protected = anzu.ReadOnly;
            rbEigenleistung.Protected = anzu.ReadOnly;
            rbFremdleistung.Protected = anzu.ReadOnly;
            ucTA.Protected = anzu.ReadOnly;
            tbBezeichnung.Protected = anzu.ReadOnly;
            tbKommentar.Protected = anzu.ReadOnly;
            if (anzu.Eigenleistung)
                SetEL(anzu.ReadOnly);
            else
                SetFL();
            // Protecting the list makes the selection handler ignore clicks, so the unsaved object
            // in anzu is not swapped for a selected row.
            lvÜbersicht.Protected = true;
            ucArbeitsgang.Focus();
            // The new position number follows the current row count. For example, with three rows
            // the new step gets 40.
            int posNr = (1 + lvÜbersicht.Items.Count) * 10;
            anzu.PositionNr = posNr.ToString();
            Anzu2Gui();
        }

        /// <summary>
        /// Speichert eine erstellten neuen Arbeitsgang in der Liste
        /// </summary>
        private void Speichern()
        {
            // The pending edits are copied into anzu first so the new row shows the values last
            // typed in.
            if (!lvÜbersicht.Protected) return;
            ucTA_Leave(null, null);
            ucTS_Leave(null, null);
            tbBezeichnung_Leave(null, null);
            tbKommentar_Leave(null, null);
            tbAnzTA_Leave(null, null);
            tbAnzTS_Leave(null, null);

            ListViewItem lvi = new ListViewItem(new string[lvÜbersicht.Columns.Count]);
            ToListViewItem(anzu, lvi);
            lvÜbersicht.Items.Add(lvi);
            lvÜbersicht.Protected = false;
            // Selecting the new last row fires the selection handler after Protected has been
            // cleared. That reloads the controls from the saved object.
            lvÜbersicht.Items[lvÜbersicht.Items.Count - 1].Selected = true;
            UpdateButtons();
        }

        /// <summary>
        /// verwirft einen neuen Arbeitsgang
        /// </summary>
        private void Verwerfen()
        {
            // Clearing Protected before calling the selection handler lets it replace the unsaved
            // anzu with the selected row's object, or with null. This drops the new record without
            // ever adding it to the list.
            if (!lvÜbersicht.Protected) return;
            lvÜbersicht.Protected = false;
            lvÜbersicht_SelectedIndexChanged(null, null);
            UpdateButtons();
        }

        /// <summary>
        /// Arbeitsgang in der Liste löschen;
        /// </summary>
        private void Löschen()
        {
            if (lvÜbersicht.Protected) return;
            // Read-only rows are never removed, even through the Delete key, which bypasses the
            // toolbar button state.
            if (lvÜbersicht.SelectedItems.Count > 0 && !(((LEFangebotAGzuordnung)lvÜbersicht.SelectedItems[0].Tag).ReadOnly))
            {
                if (MessageBox.Show(Sprachtools.Translate("Möchten Sie die Position {0} wirklich löschen",
                                            ((LEFangebotAGzuordnung)lvÜbersicht.SelectedItems[0].Tag).PositionNr),
                                    Sprachtools.Translate("Arbeitsgang löschen"),
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The remaining rows keep their position numbers. Deleting a row does not
                    // renumber the others.
                    lvÜbersicht.Items.RemoveAt(lvÜbersicht.SelectedIndices[0]);
                    this.lvÜbersicht_SelectedIndexChanged(null, null);
                    UpdateButtons();
                }
            }
        }

        /// <summary>
        /// Arbeitsgang in der Liste eins nach oben
        /// </summary>
        private void Up()
        {
            // Position numbers are swapped between the two objects, not recomputed. For example,
            // moving the row at 30 above the row at 20 gives it 20 and the other row 30. The cells
            // are updated before MoveFromTo so both rows show their new numbers after the move.
            if (lvÜbersicht.Protected || lvÜbersicht.SelectedIndices.Count == 0 || lvÜbersicht.SelectedIndices[0] < 1) return;
            int selectedIndex = lvÜbersicht.SelectedIndices[0];
            LEFangebotAGzuordnung anzu = (LEFangebotAGzuordnung)lvÜbersicht.Items[selectedIndex].Tag;
            LEFangebotAGzuordnung anzuVorher = (LEFangebotAGzuordnung)lvÜbersicht.Items[selectedIndex - 1].Tag;
            string s = anzu.PositionNr;
            anzu.PositionNr = anzuVorher.PositionNr;
            anzuVorher.PositionNr = s;
            lvÜbersicht.Items[selectedIndex].SubItems[chPos.Index].Text = anzu.PositionNr;
            lvÜbersicht.Items[selectedIndex - 1].SubItems[chPos.Index].Text = anzuVorher.PositionNr;
            lvÜbersicht.MoveFromTo(selectedIndex, selectedIndex - 1);
            // The moved row is selected again at its new index so that repeated clicks keep moving
            // the same step.
            lvÜbersicht.Items[selectedIndex - 1].Selected = true;
        }

        /// <summary>
        /// Arbeitsgang in der Liste eins nach unten
        /// </summary>
        private void Down()
        {
            // The guard rejects the last row: index greater than count minus 2. Then, as in Up,
            // the numbers are swapped with the following row before the rows trade places.
            if (lvÜbersicht.Protected || lvÜbersicht.SelectedIndices.Count == 0 || lvÜbersicht.SelectedIndices[0] > lvÜbersicht.Items.Count - 2) return;
            int selectedIndex = lvÜbersicht.SelectedIndices[0];
            LEFangebotAGzuordnung anzu = (LEFangebotAGzuordnung)lvÜbersicht.Items[selectedIndex].Tag;
            LEFangebotAGzuordnung anzuNachher = (LEFangebotAGzuordnung)lvÜbersicht.Items[selectedIndex + 1].Tag;
            string s = anzu.PositionNr;
            anzu.PositionNr = anzuNachher.PositionNr;
            anzuNachher.PositionNr = s;
            lvÜbersicht.Items[selectedIndex].SubItems[chPos.Index].Text = anzu.PositionNr;
            lvÜbersicht.Items[selectedIndex + 1].SubItems[chPos.Index].Text = anzuNachher.PositionNr;
            lvÜbersicht.MoveFromTo(selectedIndex, selectedIndex + 1);
            lvÜbersicht.Items[selectedIndex + 1].Selected = true;
        }

        /// <summary>
        /// übergibt die Informationen des Arbeitsgangs in das Listviewitem
        /// </summary>
        /// <param name="anzu">Datenobjekt Verbindung Leistungsdelta-AG</param>
        private void ToListViewItem(LEFangebotAGzuordnung anzu, ListViewItem lvi)
        {
            // Only the list columns are filled here. The comment, worker counts and net/gross
            // ratios live only on the object stored in Tag.
            lvi.SubItems[chPos.Index].Text = anzu.PositionNr;
            lvi.SubItems[chAGNr.Index].Text = anzu.ArbeitsgangNr;
            lvi.SubItems[chBez.Index].Text = anzu.Bezeichnung;
            // The service type is shown as a translated short code, chosen from the Eigenleistung
            // flag.
            lvi.SubItems[chELFL.Index].Text = Sprachtools.Translate(anzu.Eigenleistung ? "EL" : "FL");
            // Setup time and processing time are shown with four decimals.
            lvi.SubItems[chTA.Index].Text = anzu.RüstZeit.ToString("n4");
            lvi.SubItems[chTS.Index].Text = anzu.BearbeitungsZeit.ToString("n4");
            // The Tag holds the object itself. AktualisiereListView finds a row by reference
            // equality with this Tag.
            lvi.Tag = anzu;
        }

        #endregion


        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Delete is captured only while the list has focus, so Delete keeps working normally
            // inside the text boxes.
            if (keyData == Keys.Delete && lvÜbersicht.Focused)
            {
                this.Löschen();
                return true;
            }
            else if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.NeuenDatensatzErstellen))
            {
                Neu();
                return true;
            }
            else if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.AktuellenDatensatzVerwerfen))
            {
                Verwerfen();
                return true;
            }
            else if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.AktuellenDatensatzSpeichern))
            {
                Speichern();
                return true;
            }
            // Every other key goes to the base dialog handler.
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #region Events

        /// <summary>
        /// delegiert die Aktionen der Toolbar an die jeweilige Methode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // Each toolbar button maps to one action method. Those methods check Protected and the
            // selection again, so they do not rely on the button state alone.
            if (e.Button == buNeu)
            {
                this.Neu();

            }
            else if (e.Button == buLöschen)
            {
                this.Löschen();

            }
            else if (e.Button == buSpeichern)
            {
                this.Speichern();

            }
            else if (e.Button == buVerwerfen)
            {
                this.Verwerfen();

            }
            else if (e.Button == buUp)
            {
                this.Up();

            }
            else if (e.Button == buDown)
            {
                this.Down();

            }
        }

        /// <summary>
        /// eine andere Operation wird in der ListView angewählt 
        /// überträgt die Informationen in die Ansicht
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvÜbersicht_SelectedIndexChanged(object sender, EventArgs e)
        {
            // In new-record mode selection changes are ignored, so the unsaved object in anzu
            // stays in place.
            if (lvÜbersicht.Protected) return;
            anzu = null;
            if (lvÜbersicht.SelectedItems.Count > 0)
                anzu = (LEFangebotAGzuordnung)lvÜbersicht.SelectedItems[0].Tag;
            // With no selection every input is locked. Anzu2Gui then resets the controls to empty
            // defaults.
            if (anzu == null)
            {
                ucArbeitsgang.Protected = true;
                rbEigenleistung.Protected = true;
                rbFremdleistung.Protected = true;
                ucTA.Protected = true;
                ucTS.Protected = true;
                tbBezeichnung.Protected = true;
                tbKommentar.Protected = true;
                tbAnzTA.Protected = true;
                tbAnzTS.Protected = true;
                dtWerktag.Protected = true;
                dtSamstag.Protected = true;
                dtSonntag.Protected = true;
                dtFeiertag.Protected = true;
            }
            else
            {
                // Editability follows the object's ReadOnly flag. ucTS, the worker counts and the
                // ratio fields are decided again by SetEL or SetFL, which lock them for external
                // services whatever the flag says.
                dtWerktag.Protected = anzu.ReadOnly;
                dtSamstag.Protected = anzu.ReadOnly;
                dtSonntag.Protected = anzu.ReadOnly;
                dtFeiertag.Protected = anzu.ReadOnly;
                ucArbeitsgang.Protected = anzu.ReadOnly;
                rbEigenleistung.Protected = anzu.ReadOnly;
                rbFremdleistung.Protected = anzu.ReadOnly;
                ucTA.Protected = anzu.ReadOnly;
                tbBezeichnung.Protected = anzu.ReadOnly;
                tbKommentar.Protected = anzu.ReadOnly;
                if (anzu.Eigenleistung)
                    SetEL(anzu.ReadOnly);
                else
                    SetFL();
            }
            Anzu2Gui();
        }

        /// <summary>
        /// überträgt den bearbeiteten Arbeitsgang in die Masken
        /// </summary>
        private void Anzu2Gui()
        {
            // isLoading keeps the radio buttons' CheckedChanged and the picker's selection event
            // from writing the values being loaded back into anzu.
            isLoading = true;
            if (anzu == null)
            {
                ucArbeitsgang.Arbeitsgang = null;
                rbEigenleistung.Checked = true;
                // Without a selection both time controls are reset to a zero value in the unit
                // with ID 14.
                ucTA.WertEinheit = new WertEinheit(Einheiten.GetEinheitByID(14));
                ucTS.WertEinheit = new WertEinheit(Einheiten.GetEinheitByID(14));
                tbBezeichnung.Text = "";
                tbKommentar.Text = "";
                tbAnzTA.Value = 0;
                tbAnzTS.Value = 0;
            }
            else
            {
                try
                {
                    // ArbeitsgangID 0 means none has been chosen. The constructor call is in a try
                    // block so a step that can no longer be loaded clears the picker
                    // instead of aborting the load.
                    ucArbeitsgang.Arbeitsgang = (anzu.ArbeitsgangID == 0) ? null : new PPS.Planung.Arbeitsgänge.Arbeitsgang(anzu.ArbeitsgangID);
                }
                catch { ucArbeitsgang.Arbeitsgang = null; }
                // Only one radio button is set. The other one clears through the radio group.
                if (anzu.Eigenleistung)
                    rbEigenleistung.Checked = true;
                else
                    rbFremdleistung.Checked = true;

                ucTA.WertEinheit = anzu.RüstZeit;
                ucTS.WertEinheit = anzu.BearbeitungsZeit;
                // Ratios are stored as fractions and shown as percentages. A stored 0.75 appears
                // as 75.
                dtWerktag.Value = anzu.TSmaschNettoRatioWerktag * 100;
                dtSamstag.Value = anzu.TSmaschNettoRatioSamstag * 100;
                dtSonntag.Value = anzu.TSmaschNettoRatioSonntag * 100;
                dtFeiertag.Value = anzu.TSmaschNettoRatioFeiertag * 100;
                tbBezeichnung.Text = anzu.Bezeichnung;
                tbKommentar.Text = anzu.Kommentar;
                tbAnzTA.Value = anzu.AnzahlAKTA;
                tbAnzTS.Value = anzu.AnzahlAKTS;
            }
            isLoading = false;
            // The buttons are recalculated at the end, after the controls hold their final values.
            UpdateButtons();
        }


        /// <summary>
        /// Steuerung der Beschriftung und Eingabefelder für eine Eigenleistung
        /// </summary>
        /// <param name="readOnly"></param>
        private void SetEL(bool readOnly)
        {
            // For own work the first time field is labelled as setup time. Processing time, worker
            // counts and day ratios become editable unless the object is read-only.
            labelRüstzeit.Text = Sprachtools.Translate("TA");
            ucTS.Protected = readOnly;
            tbAnzTA.Protected = readOnly;
            tbAnzTS.Protected = readOnly;
            dtWerktag.Protected = readOnly;
            dtSamstag.Protected = readOnly;
            dtSonntag.Protected = readOnly;
            dtFeiertag.Protected = readOnly;
        }

        /// <summary>
        /// siehe SetEL()
        /// </summary>
        private void SetFL()
        {
            // For an external service the first time field is relabelled as delivery time. All
            // fields that only apply to own work are locked, even for editable objects.
            labelRüstzeit.Text = Sprachtools.Translate("Lieferzeit");
            ucTS.Protected = true;
            tbAnzTA.Protected = true;
            tbAnzTS.Protected = true;
            dtWerktag.Protected = true;
            dtSamstag.Protected = true;
            dtSonntag.Protected = true;
            dtFeiertag.Protected = true;
        }

        /// <summary>
        /// der Arbeitsgang ist eine Eigenleistung
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbEigenleistung_CheckedChanged(object sender, EventArgs e)
        {
            // Ignored while loading, while the button is protected, and on the event fired when
            // the button loses its check. When anzu is null the own-work fields stay locked.
            if (rbEigenleistung.Protected || !rbEigenleistung.Checked || isLoading) return;
            SetEL(anzu == null || anzu.ReadOnly);
            if (anzu != null)
            {
                anzu.Eigenleistung = true;
                AktualisiereListView();
            }
        }



        /// <summary>
        /// der Arbeitsgang ist eine Fremdleistung
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbFremdleistung_CheckedChanged(object sender, EventArgs e)
        {
            // Same guards as the own-work button. Switching to an external service always locks
            // the own-work fields and updates the EL/FL column.
            if (rbFremdleistung.Protected || !rbFremdleistung.Checked || isLoading) return;
            SetFL();
            if (anzu != null)
            {
                anzu.Eigenleistung = false;
                AktualisiereListView(); 
            }
        }

        /// <summary>
        /// bei der Auswahl eines Arbeitsgangs werden Anleitung und Bezeichnung entsprechend gesetzt
        /// die Zeiten werden an die enthaltenen Personalanforderungen angeglichen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucArbeitsgang_AuswahlGeändert(object sender, EventArgs e)
        {
            // Runs only for a user choice on an editable current object, never during Anzu2Gui.
            if (ucArbeitsgang.Protected || anzu == null || isLoading) return;
            if (ucArbeitsgang.Arbeitsgang != null)
            {
                // Choosing a step overwrites the description with the step's own description, and
                // the text box is updated to match.
                anzu.ArbeitsgangID = ucArbeitsgang.Arbeitsgang.ID;
                anzu.Bezeichnung = ucArbeitsgang.Arbeitsgang.Bezeichnung;
                anzu.ArbeitsgangNr = ucArbeitsgang.Arbeitsgang.Nummer;
                tbBezeichnung.Text = anzu.Bezeichnung;
                // Own work is chosen when the step allows it, or when it allows neither own nor
                // external work. Otherwise external service is chosen. isLoading is false here, so
                // setting the radio button also runs its CheckedChanged handler, which updates
                // Eigenleistung and the field locks.
                if (ucArbeitsgang.Arbeitsgang.CanEigen || !ucArbeitsgang.Arbeitsgang.CanFremd)
                    rbEigenleistung.Checked = true;
                else
                    rbFremdleistung.Checked = true;
                // Times, ratios and worker counts are taken from the step only for own work with
                // own-work data. For an external service the previous values stay.
                if (rbEigenleistung.Checked && ucArbeitsgang.Arbeitsgang.Eigenleistung != null)
                {
                    anzu.RüstZeit = ucArbeitsgang.Arbeitsgang.Eigenleistung.Zeitobjekt.NullsafeTA;
                    anzu.BearbeitungsZeit = ucArbeitsgang.Arbeitsgang.Eigenleistung.Zeitobjekt.NullsafeTSMasch;
                    // A zero time keeps the unit the control currently shows, so the user's chosen
                    // unit is not replaced by the step's unit when there is no value.
                    if (anzu.RüstZeit.Wert == 0)
                        anzu.RüstZeit.AktEinheit = ucTA.WertEinheit.AktEinheit;
                    if (anzu.BearbeitungsZeit.Wert == 0)
                        anzu.BearbeitungsZeit.AktEinheit = ucTS.WertEinheit.AktEinheit;
                    anzu.TSmaschNettoRatioWerktag = ucArbeitsgang.Arbeitsgang.Eigenleistung.Zeitobjekt.TSmaschNettoRatioWerktag;
                    anzu.TSmaschNettoRatioSamstag = ucArbeitsgang.Arbeitsgang.Eigenleistung.Zeitobjekt.TSmaschNettoRatioSamstag;
                    anzu.TSmaschNettoRatioSonntag = ucArbeitsgang.Arbeitsgang.Eigenleistung.Zeitobjekt.TSmaschNettoRatioSonntag;
                    anzu.TSmaschNettoRatioFeiertag = ucArbeitsgang.Arbeitsgang.Eigenleistung.Zeitobjekt.TSmaschNettoRatioFeiertag;

                    ucTA.WertEinheit = anzu.RüstZeit;
                    ucTS.WertEinheit = anzu.BearbeitungsZeit;
                    dtWerktag.Value = anzu.TSmaschNettoRatioWerktag * 100;
                    dtSamstag.Value = anzu.TSmaschNettoRatioSamstag * 100;
                    dtSonntag.Value = anzu.TSmaschNettoRatioSonntag * 100;
                    dtFeiertag.Value = anzu.TSmaschNettoRatioFeiertag * 100;

                    // The counts are rebuilt from the step's resources. Each resource contributes
                    // a number of workers by type: 1 for a single worker, AnzahlRessourcen for a
                    // wage pool, and the number of sub-resources for a worker group. Any other
                    // type contributes 0.
                    anzu.AnzahlAKTA = 0;
                    anzu.AnzahlAKTS = 0;
                    int anzAK;
                    foreach (EigenleistungRessourcen elr in ucArbeitsgang.Arbeitsgang.Eigenleistung.Ressourcen)
                    {
                        anzAK = 0;
                        if (elr.Ressource is PPS.Ressourcen.Arbeitskraft)
                            anzAK = 1;
                        else if (elr.Ressource is PPS.Ressourcen.Pool.Lohnpool)
                            anzAK = elr.AnzahlRessourcen;
                        else if (elr.Ressource is PPS.Ressourcen.ArbeitskraftGruppe)
                            anzAK = PPS.Ressourcen.ArbeitskraftGruppe.GetAnzahlSubRessourcen(elr.Ressource.ID);
                        // A resource flagged as both setter and operator counts toward both
                        // totals. For example, one worker flagged as both plus a pool of 3 flagged
                        // only as operator gives 1 setup worker and 4 processing workers.
                        if (elr.Einrichter)
                            anzu.AnzahlAKTA += anzAK;
                        if (elr.Bearbeiter)
                            anzu.AnzahlAKTS += anzAK;
                    }
                    tbAnzTA.Value = anzu.AnzahlAKTA;
                    tbAnzTS.Value = anzu.AnzahlAKTS;
                }
            }
            else
            {
                // Clearing the picker sets the ID back to 0 and puts the warning text in the
                // number. UpdateButtons then shows that warning in the row and disables OK.
                anzu.ArbeitsgangID = 0;
                anzu.ArbeitsgangNr = Sprachtools.Translate("KEIN ARBEITSGANG AUSGEWÄHLT");
            }
            AktualisiereListView();

            UpdateButtons();
        }

        /// <summary>
        /// bestehenden Listviewicontext mit dem Inhalt von anzu ersetzen
        /// </summary>
        private void AktualisiereListView()
        {
            // The search compares by reference and stops at the first match. For a new object that
            // has no row yet, nothing is redrawn.
            if (anzu == null) return;
            foreach (ListViewItem lvi in lvÜbersicht.Items)
            {
                if (anzu == (LEFangebotAGzuordnung)lvi.Tag)
                {
                    ToListViewItem(anzu, lvi);
                    break;
                }
            }
        }

        /// <summary>
        /// Rüstzeit wurde geändert -> _anzu wird gesetzt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucTA_Leave(object sender, EventArgs e)
        {
            // A value that has not changed is skipped, so the row is not redrawn on every focus
            // change. The same pattern is used in every Leave handler below.
            if (isLoading || anzu == null || anzu.RüstZeit.IsIdentical(ucTA.WertEinheit)) return;
            anzu.RüstZeit = ucTA.WertEinheit;
            AktualisiereListView();
        }

        /// <summary>
        /// Bearbeitungszeit wurde geändert -> _anzu wird gesetzt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucTS_Leave(object sender, EventArgs e)
        {
            if (isLoading || anzu == null || anzu.BearbeitungsZeit.IsIdentical(ucTS.WertEinheit)) return;
            anzu.BearbeitungsZeit = ucTS.WertEinheit;
            AktualisiereListView();
        }

        /// <summary>
        /// Bezeichnung wurde geändert -> _anzu wird gesetzt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbBezeichnung_Leave(object sender, EventArgs e)
        {
            if (isLoading || anzu == null || anzu.Bezeichnung == tbBezeichnung.Text) return;
            anzu.Bezeichnung = tbBezeichnung.Text;
            AktualisiereListView();
        }

        /// <summary>
        /// Kommentar wurde geändert -> _anzu wird gesetzt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbKommentar_Leave(object sender, EventArgs e)
        {
            if (isLoading || anzu == null || anzu.Kommentar == tbKommentar.Text) return;
            anzu.Kommentar = tbKommentar.Text;
            AktualisiereListView();
        }

        /// <summary>
        /// AnzahlAKTA wurde geändert -> _anzu wird gesetzt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbAnzTA_Leave(object sender, EventArgs e)
        {
            if (isLoading || anzu == null || anzu.AnzahlAKTA == tbAnzTA.Value) return;
            anzu.AnzahlAKTA = tbAnzTA.Value;
            AktualisiereListView();
        }

        /// <summary>
        /// AnzahlAKTS wurde geändert -> _anzu wird gesetzt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbAnzTS_Leave(object sender, EventArgs e)
        {
            if (isLoading || anzu == null || anzu.AnzahlAKTS == tbAnzTS.Value) return;
            anzu.AnzahlAKTS = tbAnzTS.Value;
            AktualisiereListView();
        }

        /// <summary>
        /// TSmaschNettoRatioWerktag wurde geändert -> _anzu wird gesetzt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dtWerktag_Leave(object sender, EventArgs e)
        {
            // The weekday percentage is clamped to 1 through 100 before it is compared. An entry
            // of 0 becomes 1 and 150 becomes 100.
            dtWerktag.Value = Math.Min(100, Math.Max(1, dtWerktag.Value));
            // The check compares in percent. A stored 0.8 and an entry of 80 count as equal.
            if (isLoading || anzu == null || anzu.TSmaschNettoRatioWerktag * 100 == dtWerktag.Value) return;
            // The percentage is stored as a fraction: 80 becomes 0.8. Ratios have no list column,
            // so no row is redrawn.
            anzu.TSmaschNettoRatioWerktag = dtWerktag.Value * 0.01m;
        }

        /// <summary>
        /// TSmaschNettoRatioSamstag wurde geändert -> _anzu wird gesetzt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dtSamstag_Leave(object sender, EventArgs e)
        {
            // Unlike the weekday field, the Saturday field may be 0. It is clamped to 0 through
            // 100 and stored as a fraction.
            dtSamstag.Value = Math.Min(100, Math.Max(0, dtSamstag.Value));
            if (isLoading || anzu == null || anzu.TSmaschNettoRatioSamstag * 100 == dtSamstag.Value) return;
            anzu.TSmaschNettoRatioSamstag = dtSamstag.Value * 0.01m;
        }

        /// <summary>
        /// TSmaschNettoRatioSonntag wurde geändert -> _anzu wird gesetzt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dtSonntag_Leave(object sender, EventArgs e)
        {
            // The Sunday percentage is clamped to 0 through 100 and stored as a fraction, using
            // the same rule as Saturday.
            dtSonntag.Value = Math.Min(100, Math.Max(0, dtSonntag.Value));
            if (isLoading || anzu == null || anzu.TSmaschNettoRatioSonntag * 100 == dtSonntag.Value) return;
            anzu.TSmaschNettoRatioSonntag = dtSonntag.Value * 0.01m;
        }

        /// <summary>
        /// TSmaschNettoRatioFeiertag wurde geändert -> _anzu wird gesetzt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dtFeiertag_Leave(object sender, EventArgs e)
        {
            // The holiday percentage is clamped to 0 through 100 and stored as a fraction, using
            // the same rule as Saturday.
            dtFeiertag.Value = Math.Min(100, Math.Max(0, dtFeiertag.Value));
            if (isLoading || anzu == null || anzu.TSmaschNettoRatioFeiertag * 100 == dtFeiertag.Value) return;
            anzu.TSmaschNettoRatioFeiertag = dtFeiertag.Value * 0.01m;
        }

        #endregion

        #region Felder
        private GroupBox groupBox;
        private FenvitoRadioButton rbEigenleistung;
        private PPS.Planung.Arbeitsgänge.ArbeitsgangPicker ucArbeitsgang;
        private System.Windows.Forms.Label labelArbeitsgang;
        private FenvitoRadioButton rbFremdleistung;
        private FenvitoLabel labelTSbrutto;
        private EinheitenControl ucTS;
        private EinheitenControl ucTA;
        private FenvitoLabel labelRüstzeit;
        private FenvitoTextBox tbKommentar;
        private FenvitoTextBox tbBezeichnung;
        private FenvitoLabel fenvitoLabel1;
        private FenvitoLabel labelBezeichnung;
        private IntegerTextBox tbAnzTS;
        private IntegerTextBox tbAnzTA;
        /// <summary>
        /// Besides showing the steps, its Protected property works as the new-record mode flag that
        /// the action methods, the selection handler and UpdateButtons all check.
        /// </summary>
        private FenvitoListView lvÜbersicht;
        private ColumnHeader chPos;
        private ColumnHeader chAGNr;
        private ColumnHeader chBez;
        private ColumnHeader chELFL;
        private ColumnHeader chTA;
        //
        // CommandBar
        //
        protected ToolBar toolBar;
        /// <summary>
        /// The toolbar buttons are told apart by reference in toolBar_ButtonClick, and their
        /// Enabled state is set only in UpdateButtons.
        /// </summary>
        protected ToolBarButton buNeu;
        protected ToolBarButton buSpeichern;
        protected ToolBarButton buVerwerfen;
        protected ToolBarButton buLöschen;
        private IContainer components;
        private ColumnHeader chTS;
        private ImageList imageList;
        private Label labelText;
        private FenvitoButton buOK;
        private FenvitoButton buAbbrechen;
        private ToolBarButton buUp;
        private ToolBarButton buDown;
        /// <summary>
        /// This is the object shown in the edit controls: the selected row's object, a new unsaved
        /// object, or null. Every Leave and change handler writes into it.
        /// </summary>
        private LEFangebotAGzuordnung anzu;


        #endregion

        #region Felder

        private FenvitoLabel fenvitoLabel9;
        private FenvitoLabel fenvitoLabel10;
        private FenvitoLabel fenvitoLabel8;
        private FenvitoLabel fenvitoLabel7;
        private DecimalTextBox dtSonntag;
        private DecimalTextBox dtFeiertag;
        private DecimalTextBox dtWerktag;
        private DecimalTextBox dtSamstag;
        private FenvitoLabel fenvitoLabel6;
        private FenvitoLabel fenvitoLabel5;
        private FenvitoLabel fenvitoLabel11;
        private FenvitoLabel fenvitoLabel12;
        private GroupBox groupBox1;
        // Vorgang zum Laden
        private bool isLoading;
        private Label label1;
        private FenvitoTextBox tbArtNum;
        private FenvitoTextBox tbArtBez;
        private Label laEinheit;
        private Label label2;
        private FenvitoTextBox tbMenge;
        private FenvitoLabel fenvitoLabel3;
        private FenvitoLabel fenvitoLabel2;
        #endregion

        #region Windows Form-Designer-generierter Code

        /// <summary>
        /// Bereinigen der verwendeten Ressourcen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here. The list rows and their Tag objects
            // are not disposed here.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates the controls, the designer layout and the event wiring. The Leave handlers
        /// hooked up here are the only path from the edit controls back into anzu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LeitstandEFAngebotDialog));
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.tbAnzTS = new WindowsControlLibrary.IntegerTextBox();
            this.tbAnzTA = new WindowsControlLibrary.IntegerTextBox();
            this.fenvitoLabel3 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel2 = new WindowsControlLibrary.FenvitoLabel();
            this.laEinheit = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbMenge = new WindowsControlLibrary.FenvitoTextBox();
            this.tbArtBez = new WindowsControlLibrary.FenvitoTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbArtNum = new WindowsControlLibrary.FenvitoTextBox();
            this.ucTS = new WindowsControlLibrary.EinheitenControl();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dtWerktag = new WindowsControlLibrary.DecimalTextBox();
            this.fenvitoLabel9 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel12 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel10 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel11 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel8 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel5 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel7 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel6 = new WindowsControlLibrary.FenvitoLabel();
            this.dtSonntag = new WindowsControlLibrary.DecimalTextBox();
            this.dtSamstag = new WindowsControlLibrary.DecimalTextBox();
            this.dtFeiertag = new WindowsControlLibrary.DecimalTextBox();
            this.lvÜbersicht = new WindowsControlLibrary.FenvitoListView();
            this.chPos = new System.Windows.Forms.ColumnHeader();
            this.chAGNr = new System.Windows.Forms.ColumnHeader();
            this.chBez = new System.Windows.Forms.ColumnHeader();
            this.chELFL = new System.Windows.Forms.ColumnHeader();
            this.chTA = new System.Windows.Forms.ColumnHeader();
            this.chTS = new System.Windows.Forms.ColumnHeader();
            this.tbKommentar = new WindowsControlLibrary.FenvitoTextBox();
            this.tbBezeichnung = new WindowsControlLibrary.FenvitoTextBox();
            this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
            this.labelBezeichnung = new WindowsControlLibrary.FenvitoLabel();
            this.labelTSbrutto = new WindowsControlLibrary.FenvitoLabel();
            this.ucTA = new WindowsControlLibrary.EinheitenControl();
            this.labelRüstzeit = new WindowsControlLibrary.FenvitoLabel();
            this.rbFremdleistung = new WindowsControlLibrary.FenvitoRadioButton();
            this.rbEigenleistung = new WindowsControlLibrary.FenvitoRadioButton();
            this.ucArbeitsgang = new PPS.Planung.Arbeitsgänge.ArbeitsgangPicker();
            this.labelArbeitsgang = new System.Windows.Forms.Label();
            this.labelText = new System.Windows.Forms.Label();
            this.toolBar = new System.Windows.Forms.ToolBar();
            this.buNeu = new System.Windows.Forms.ToolBarButton();
            this.buSpeichern = new System.Windows.Forms.ToolBarButton();
            this.buVerwerfen = new System.Windows.Forms.ToolBarButton();
            this.buLöschen = new System.Windows.Forms.ToolBarButton();
            this.buUp = new System.Windows.Forms.ToolBarButton();
            this.buDown = new System.Windows.Forms.ToolBarButton();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.buOK = new WindowsControlLibrary.FenvitoButton();
            this.buAbbrechen = new WindowsControlLibrary.FenvitoButton();
            this.groupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox
            // 
            this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox.Controls.Add(this.tbAnzTS);
            this.groupBox.Controls.Add(this.tbAnzTA);
            this.groupBox.Controls.Add(this.fenvitoLabel3);
            this.groupBox.Controls.Add(this.fenvitoLabel2);
            this.groupBox.Controls.Add(this.laEinheit);
            this.groupBox.Controls.Add(this.label2);
            this.groupBox.Controls.Add(this.tbMenge);
            this.groupBox.Controls.Add(this.tbArtBez);
            this.groupBox.Controls.Add(this.label1);
            this.groupBox.Controls.Add(this.tbArtNum);
            this.groupBox.Controls.Add(this.ucTS);
            this.groupBox.Controls.Add(this.groupBox1);
            this.groupBox.Controls.Add(this.lvÜbersicht);
            this.groupBox.Controls.Add(this.tbKommentar);
            this.groupBox.Controls.Add(this.tbBezeichnung);
            this.groupBox.Controls.Add(this.fenvitoLabel1);
            this.groupBox.Controls.Add(this.labelBezeichnung);
            this.groupBox.Controls.Add(this.labelTSbrutto);
            this.groupBox.Controls.Add(this.ucTA);
            this.groupBox.Controls.Add(this.labelRüstzeit);
            this.groupBox.Controls.Add(this.rbFremdleistung);
            this.groupBox.Controls.Add(this.rbEigenleistung);
            this.groupBox.Controls.Add(this.ucArbeitsgang);
            this.groupBox.Controls.Add(this.labelArbeitsgang);
            this.groupBox.Location = new System.Drawing.Point(0, 40);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(771, 332);
            this.groupBox.TabIndex = 1001;
            this.groupBox.TabStop = false;
            // 
            // tbAnzTS
            // 
            this.tbAnzTS.Location = new System.Drawing.Point(336, 136);
            this.tbAnzTS.MaxLength = 3;
            this.tbAnzTS.MaxValue = 100;
            this.tbAnzTS.MinValue = 0;
            this.tbAnzTS.Name = "tbAnzTS";
            this.tbAnzTS.Size = new System.Drawing.Size(36, 21);
            this.tbAnzTS.TabIndex = 8;
            this.tbAnzTS.Leave += new System.EventHandler(this.tbAnzTS_Leave);
            // 
            // tbAnzTA
            // 
            this.tbAnzTA.Location = new System.Drawing.Point(336, 109);
            this.tbAnzTA.MaxLength = 3;
            this.tbAnzTA.MaxValue = 100;
            this.tbAnzTA.MinValue = 0;
            this.tbAnzTA.Name = "tbAnzTA";
            this.tbAnzTA.Size = new System.Drawing.Size(36, 21);
            this.tbAnzTA.TabIndex = 6;
            this.tbAnzTA.Leave += new System.EventHandler(this.tbAnzTA_Leave);
            // 
            // fenvitoLabel3
            // 
            this.fenvitoLabel3.AutoSize = true;
            this.fenvitoLabel3.Location = new System.Drawing.Point(393, 41);
            this.fenvitoLabel3.Name = "fenvitoLabel3";
            this.fenvitoLabel3.Size = new System.Drawing.Size(72, 15);
            this.fenvitoLabel3.TabIndex = 67;
            this.fenvitoLabel3.Text = "Kommentar";
            this.fenvitoLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel2
            // 
            this.fenvitoLabel2.AutoSize = true;
            this.fenvitoLabel2.Location = new System.Drawing.Point(260, 137);
            this.fenvitoLabel2.Name = "fenvitoLabel2";
            this.fenvitoLabel2.Size = new System.Drawing.Size(75, 15);
            this.fenvitoLabel2.TabIndex = 66;
            this.fenvitoLabel2.Text = "Arbeitskräfte";
            this.fenvitoLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laEinheit
            // 
            this.laEinheit.AutoSize = true;
            this.laEinheit.Location = new System.Drawing.Point(192, 43);
            this.laEinheit.Name = "laEinheit";
            this.laEinheit.Size = new System.Drawing.Size(21, 15);
            this.laEinheit.TabIndex = 65;
            this.laEinheit.Text = "<>";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 43);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 15);
            this.label2.TabIndex = 64;
            this.label2.Text = "Menge";
            // 
            // tbMenge
            // 
            this.tbMenge.BackColor = System.Drawing.Color.Beige;
            this.tbMenge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMenge.Location = new System.Drawing.Point(116, 40);
            this.tbMenge.Name = "tbMenge";
            this.tbMenge.Protected = true;
            this.tbMenge.ReadOnly = true;
            this.tbMenge.Size = new System.Drawing.Size(68, 21);
            this.tbMenge.TabIndex = 63;
            this.tbMenge.TabStop = false;
            // 
            // tbArtBez
            // 
            this.tbArtBez.BackColor = System.Drawing.Color.Beige;
            this.tbArtBez.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbArtBez.Location = new System.Drawing.Point(180, 16);
            this.tbArtBez.Name = "tbArtBez";
            this.tbArtBez.Protected = true;
            this.tbArtBez.ReadOnly = true;
            this.tbArtBez.Size = new System.Drawing.Size(192, 21);
            this.tbArtBez.TabIndex = 62;
            this.tbArtBez.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 15);
            this.label1.TabIndex = 61;
            this.label1.Text = "Artikel";
            // 
            // tbArtNum
            // 
            this.tbArtNum.BackColor = System.Drawing.Color.Beige;
            this.tbArtNum.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbArtNum.Location = new System.Drawing.Point(116, 16);
            this.tbArtNum.Name = "tbArtNum";
            this.tbArtNum.Protected = true;
            this.tbArtNum.ReadOnly = true;
            this.tbArtNum.Size = new System.Drawing.Size(68, 21);
            this.tbArtNum.TabIndex = 60;
            this.tbArtNum.TabStop = false;
            // 
            // ucTS
            // 
            this.ucTS.ComboboxProtected = false;
            this.ucTS.EinheitenListe = null;
            this.ucTS.Location = new System.Drawing.Point(116, 135);
            this.ucTS.Name = "ucTS";
            this.ucTS.Protected = false;
            this.ucTS.Size = new System.Drawing.Size(136, 24);
            this.ucTS.TabIndex = 7;
            this.ucTS.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucTS.TextboxProtected = false;
            this.ucTS.TextboxProtectedSperre = false;
            this.ucTS.Leave += new System.EventHandler(this.ucTS_Leave);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dtWerktag);
            this.groupBox1.Controls.Add(this.fenvitoLabel9);
            this.groupBox1.Controls.Add(this.fenvitoLabel12);
            this.groupBox1.Controls.Add(this.fenvitoLabel10);
            this.groupBox1.Controls.Add(this.fenvitoLabel11);
            this.groupBox1.Controls.Add(this.fenvitoLabel8);
            this.groupBox1.Controls.Add(this.fenvitoLabel5);
            this.groupBox1.Controls.Add(this.fenvitoLabel7);
            this.groupBox1.Controls.Add(this.fenvitoLabel6);
            this.groupBox1.Controls.Add(this.dtSonntag);
            this.groupBox1.Controls.Add(this.dtSamstag);
            this.groupBox1.Controls.Add(this.dtFeiertag);
            this.groupBox1.Location = new System.Drawing.Point(396, 82);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(368, 81);
            this.groupBox1.TabIndex = 59;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Netto / Brutto-Verhältnis der Bearbeitungszeit";
            // 
            // dtWerktag
            // 
            this.dtWerktag.BackColor = System.Drawing.SystemColors.Window;
            this.dtWerktag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtWerktag.Format = "n4";
            this.dtWerktag.Location = new System.Drawing.Point(64, 24);
            this.dtWerktag.MaxValue = new decimal(new int[] {
            10000,
            0,
            0,
            131072});
            this.dtWerktag.MinValue = new decimal(new int[] {
            100,
            0,
            0,
            131072});
            this.dtWerktag.Name = "dtWerktag";
            this.dtWerktag.Size = new System.Drawing.Size(88, 21);
            this.dtWerktag.TabIndex = 46;
            this.dtWerktag.Value = new decimal(new int[] {
            666667,
            0,
            0,
            262144});
            this.dtWerktag.Leave += new System.EventHandler(this.dtWerktag_Leave);
            // 
            // fenvitoLabel9
            // 
            this.fenvitoLabel9.AutoSize = true;
            this.fenvitoLabel9.Location = new System.Drawing.Point(344, 53);
            this.fenvitoLabel9.Name = "fenvitoLabel9";
            this.fenvitoLabel9.Size = new System.Drawing.Size(18, 15);
            this.fenvitoLabel9.TabIndex = 58;
            this.fenvitoLabel9.Text = "%";
            this.fenvitoLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel12
            // 
            this.fenvitoLabel12.AutoSize = true;
            this.fenvitoLabel12.Location = new System.Drawing.Point(8, 25);
            this.fenvitoLabel12.Name = "fenvitoLabel12";
            this.fenvitoLabel12.Size = new System.Drawing.Size(52, 15);
            this.fenvitoLabel12.TabIndex = 50;
            this.fenvitoLabel12.Text = "Werktag";
            this.fenvitoLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel10
            // 
            this.fenvitoLabel10.AutoSize = true;
            this.fenvitoLabel10.Location = new System.Drawing.Point(156, 53);
            this.fenvitoLabel10.Name = "fenvitoLabel10";
            this.fenvitoLabel10.Size = new System.Drawing.Size(18, 15);
            this.fenvitoLabel10.TabIndex = 57;
            this.fenvitoLabel10.Text = "%";
            this.fenvitoLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel11
            // 
            this.fenvitoLabel11.AutoSize = true;
            this.fenvitoLabel11.Location = new System.Drawing.Point(188, 25);
            this.fenvitoLabel11.Name = "fenvitoLabel11";
            this.fenvitoLabel11.Size = new System.Drawing.Size(57, 15);
            this.fenvitoLabel11.TabIndex = 51;
            this.fenvitoLabel11.Text = "Samstag";
            this.fenvitoLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel8
            // 
            this.fenvitoLabel8.AutoSize = true;
            this.fenvitoLabel8.Location = new System.Drawing.Point(344, 25);
            this.fenvitoLabel8.Name = "fenvitoLabel8";
            this.fenvitoLabel8.Size = new System.Drawing.Size(18, 15);
            this.fenvitoLabel8.TabIndex = 56;
            this.fenvitoLabel8.Text = "%";
            this.fenvitoLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel5
            // 
            this.fenvitoLabel5.AutoSize = true;
            this.fenvitoLabel5.Location = new System.Drawing.Point(8, 53);
            this.fenvitoLabel5.Name = "fenvitoLabel5";
            this.fenvitoLabel5.Size = new System.Drawing.Size(53, 15);
            this.fenvitoLabel5.TabIndex = 52;
            this.fenvitoLabel5.Text = "Sonntag";
            this.fenvitoLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel7
            // 
            this.fenvitoLabel7.AutoSize = true;
            this.fenvitoLabel7.Location = new System.Drawing.Point(156, 25);
            this.fenvitoLabel7.Name = "fenvitoLabel7";
            this.fenvitoLabel7.Size = new System.Drawing.Size(18, 15);
            this.fenvitoLabel7.TabIndex = 55;
            this.fenvitoLabel7.Text = "%";
            this.fenvitoLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel6
            // 
            this.fenvitoLabel6.AutoSize = true;
            this.fenvitoLabel6.Location = new System.Drawing.Point(188, 53);
            this.fenvitoLabel6.Name = "fenvitoLabel6";
            this.fenvitoLabel6.Size = new System.Drawing.Size(52, 15);
            this.fenvitoLabel6.TabIndex = 53;
            this.fenvitoLabel6.Text = "Feiertag";
            this.fenvitoLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtSonntag
            // 
            this.dtSonntag.BackColor = System.Drawing.SystemColors.Window;
            this.dtSonntag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtSonntag.Format = "n4";
            this.dtSonntag.Location = new System.Drawing.Point(64, 52);
            this.dtSonntag.MaxValue = new decimal(new int[] {
            10000,
            0,
            0,
            131072});
            this.dtSonntag.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dtSonntag.Name = "dtSonntag";
            this.dtSonntag.Size = new System.Drawing.Size(88, 21);
            this.dtSonntag.TabIndex = 48;
            this.dtSonntag.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            this.dtSonntag.Leave += new System.EventHandler(this.dtSonntag_Leave);
            // 
            // dtSamstag
            // 
            this.dtSamstag.BackColor = System.Drawing.SystemColors.Window;
            this.dtSamstag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtSamstag.Format = "n4";
            this.dtSamstag.Location = new System.Drawing.Point(252, 24);
            this.dtSamstag.MaxValue = new decimal(new int[] {
            10000,
            0,
            0,
            131072});
            this.dtSamstag.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dtSamstag.Name = "dtSamstag";
            this.dtSamstag.Size = new System.Drawing.Size(88, 21);
            this.dtSamstag.TabIndex = 47;
            this.dtSamstag.Value = new decimal(new int[] {
            333333,
            0,
            0,
            262144});
            this.dtSamstag.Leave += new System.EventHandler(this.dtSamstag_Leave);
            // 
            // dtFeiertag
            // 
            this.dtFeiertag.BackColor = System.Drawing.SystemColors.Window;
            this.dtFeiertag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtFeiertag.Format = "n4";
            this.dtFeiertag.Location = new System.Drawing.Point(252, 52);
            this.dtFeiertag.MaxValue = new decimal(new int[] {
            10000,
            0,
            0,
            131072});
            this.dtFeiertag.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dtFeiertag.Name = "dtFeiertag";
            this.dtFeiertag.Size = new System.Drawing.Size(88, 21);
            this.dtFeiertag.TabIndex = 49;
            this.dtFeiertag.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            this.dtFeiertag.Leave += new System.EventHandler(this.dtFeiertag_Leave);
            // 
            // lvÜbersicht
            // 
            this.lvÜbersicht.AllowColumnReorder = true;
            this.lvÜbersicht.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvÜbersicht.BackColor = System.Drawing.SystemColors.Window;
            this.lvÜbersicht.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPos,
            this.chAGNr,
            this.chBez,
            this.chELFL,
            this.chTA,
            this.chTS});
            this.lvÜbersicht.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvÜbersicht.FullRowSelect = true;
            this.lvÜbersicht.GridLines = true;
            this.lvÜbersicht.HideSelection = false;
            this.lvÜbersicht.Location = new System.Drawing.Point(4, 168);
            this.lvÜbersicht.Name = "lvÜbersicht";
            this.lvÜbersicht.Protected = false;
            this.lvÜbersicht.Size = new System.Drawing.Size(762, 159);
            this.lvÜbersicht.TabIndex = 36;
            this.lvÜbersicht.UseCompatibleStateImageBehavior = false;
            this.lvÜbersicht.View = System.Windows.Forms.View.Details;
            this.lvÜbersicht.SelectedIndexChanged += new System.EventHandler(this.lvÜbersicht_SelectedIndexChanged);
            // 
            // chPos
            // 
            this.chPos.Text = "Pos.";
            // 
            // chAGNr
            // 
            this.chAGNr.Text = "Arbeitsgang-Nr.";
            this.chAGNr.Width = 100;
            // 
            // chBez
            // 
            this.chBez.Text = "Bezeichnung";
            this.chBez.Width = 170;
            // 
            // chELFL
            // 
            this.chELFL.Text = "EL/FL";
            // 
            // chTA
            // 
            this.chTA.Text = "Rüstzeit / Lieferzeit";
            this.chTA.Width = 120;
            // 
            // chTS
            // 
            this.chTS.Text = "Bearbeitungszeit (netto)";
            this.chTS.Width = 182;
            // 
            // tbKommentar
            // 
            this.tbKommentar.Location = new System.Drawing.Point(480, 40);
            this.tbKommentar.Name = "tbKommentar";
            this.tbKommentar.Size = new System.Drawing.Size(284, 21);
            this.tbKommentar.TabIndex = 33;
            this.tbKommentar.Leave += new System.EventHandler(this.tbKommentar_Leave);
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.Location = new System.Drawing.Point(480, 16);
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Size = new System.Drawing.Size(284, 21);
            this.tbBezeichnung.TabIndex = 32;
            this.tbBezeichnung.Leave += new System.EventHandler(this.tbBezeichnung_Leave);
            // 
            // fenvitoLabel1
            // 
            this.fenvitoLabel1.AutoSize = true;
            this.fenvitoLabel1.Location = new System.Drawing.Point(260, 110);
            this.fenvitoLabel1.Name = "fenvitoLabel1";
            this.fenvitoLabel1.Size = new System.Drawing.Size(75, 15);
            this.fenvitoLabel1.TabIndex = 30;
            this.fenvitoLabel1.Text = "Arbeitskräfte";
            this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelBezeichnung
            // 
            this.labelBezeichnung.AutoSize = true;
            this.labelBezeichnung.Location = new System.Drawing.Point(393, 17);
            this.labelBezeichnung.Name = "labelBezeichnung";
            this.labelBezeichnung.Size = new System.Drawing.Size(78, 15);
            this.labelBezeichnung.TabIndex = 28;
            this.labelBezeichnung.Text = "Bezeichnung";
            this.labelBezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelTSbrutto
            // 
            this.labelTSbrutto.AutoSize = true;
            this.labelTSbrutto.Location = new System.Drawing.Point(8, 137);
            this.labelTSbrutto.Name = "labelTSbrutto";
            this.labelTSbrutto.Size = new System.Drawing.Size(92, 15);
            this.labelTSbrutto.TabIndex = 26;
            this.labelTSbrutto.Text = "TS-Masch netto";
            this.labelTSbrutto.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucTA
            // 
            this.ucTA.ComboboxProtected = false;
            this.ucTA.EinheitenListe = null;
            this.ucTA.Location = new System.Drawing.Point(116, 108);
            this.ucTA.Name = "ucTA";
            this.ucTA.Protected = false;
            this.ucTA.Size = new System.Drawing.Size(136, 24);
            this.ucTA.TabIndex = 5;
            this.ucTA.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucTA.TextboxProtected = false;
            this.ucTA.TextboxProtectedSperre = false;
            this.ucTA.Leave += new System.EventHandler(this.ucTA_Leave);
            // 
            // labelRüstzeit
            // 
            this.labelRüstzeit.AutoSize = true;
            this.labelRüstzeit.Location = new System.Drawing.Point(8, 110);
            this.labelRüstzeit.Name = "labelRüstzeit";
            this.labelRüstzeit.Size = new System.Drawing.Size(21, 15);
            this.labelRüstzeit.TabIndex = 25;
            this.labelRüstzeit.Text = "TA";
            this.labelRüstzeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rbFremdleistung
            // 
            this.rbFremdleistung.AutoSize = true;
            this.rbFremdleistung.Location = new System.Drawing.Point(232, 88);
            this.rbFremdleistung.Name = "rbFremdleistung";
            this.rbFremdleistung.Size = new System.Drawing.Size(105, 19);
            this.rbFremdleistung.TabIndex = 4;
            this.rbFremdleistung.Text = "Fremdleistung";
            this.rbFremdleistung.UseVisualStyleBackColor = true;
            this.rbFremdleistung.CheckedChanged += new System.EventHandler(this.rbFremdleistung_CheckedChanged);
            // 
            // rbEigenleistung
            // 
            this.rbEigenleistung.AutoSize = true;
            this.rbEigenleistung.Checked = true;
            this.rbEigenleistung.Location = new System.Drawing.Point(116, 88);
            this.rbEigenleistung.Name = "rbEigenleistung";
            this.rbEigenleistung.Size = new System.Drawing.Size(101, 19);
            this.rbEigenleistung.TabIndex = 3;
            this.rbEigenleistung.TabStop = true;
            this.rbEigenleistung.Text = "Eigenleistung";
            this.rbEigenleistung.UseVisualStyleBackColor = true;
            this.rbEigenleistung.CheckedChanged += new System.EventHandler(this.rbEigenleistung_CheckedChanged);
            // 
            // ucArbeitsgang
            // 
            this.ucArbeitsgang.Arbeitsgang = null;
            this.ucArbeitsgang.ArbeitsgangNummer = "";
            this.ucArbeitsgang.Location = new System.Drawing.Point(116, 64);
            this.ucArbeitsgang.Name = "ucArbeitsgang";
            this.ucArbeitsgang.Size = new System.Drawing.Size(256, 21);
            this.ucArbeitsgang.TabIndex = 2;
            this.ucArbeitsgang.AuswahlGeändert += new System.EventHandler(this.ucArbeitsgang_AuswahlGeändert);
            // 
            // labelArbeitsgang
            // 
            this.labelArbeitsgang.AutoSize = true;
            this.labelArbeitsgang.Location = new System.Drawing.Point(8, 67);
            this.labelArbeitsgang.Name = "labelArbeitsgang";
            this.labelArbeitsgang.Size = new System.Drawing.Size(73, 15);
            this.labelArbeitsgang.TabIndex = 1;
            this.labelArbeitsgang.Text = "Arbeitsgang";
            // 
            // labelText
            // 
            this.labelText.AutoSize = true;
            this.labelText.Location = new System.Drawing.Point(8, 384);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(274, 15);
            this.labelText.TabIndex = 37;
            this.labelText.Text = "Legen Sie die Arbeitsgänge für das Angebot fest.";
            // 
            // toolBar
            // 
            this.toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.buNeu,
            this.buSpeichern,
            this.buVerwerfen,
            this.buLöschen,
            this.buUp,
            this.buDown});
            this.toolBar.ButtonSize = new System.Drawing.Size(80, 40);
            this.toolBar.Divider = false;
            this.toolBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolBar.DropDownArrows = true;
            this.toolBar.ImageList = this.imageList;
            this.toolBar.Location = new System.Drawing.Point(0, 0);
            this.toolBar.Name = "toolBar";
            this.toolBar.ShowToolTips = true;
            this.toolBar.Size = new System.Drawing.Size(772, 42);
            this.toolBar.TabIndex = 1002;
            this.toolBar.Wrappable = false;
            this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
            // 
            // buNeu
            // 
            this.buNeu.ImageIndex = 0;
            this.buNeu.Name = "buNeu";
            this.buNeu.Text = "Neu";
            this.buNeu.ToolTipText = "erstellt einen neuen Datensatz";
            // 
            // buSpeichern
            // 
            this.buSpeichern.ImageIndex = 1;
            this.buSpeichern.Name = "buSpeichern";
            this.buSpeichern.Text = "Speichern";
            this.buSpeichern.ToolTipText = "speichert den Arbeitsgang in der Liste des Angebots";
            // 
            // buVerwerfen
            // 
            this.buVerwerfen.ImageIndex = 2;
            this.buVerwerfen.Name = "buVerwerfen";
            this.buVerwerfen.Text = "Verwerfen";
            this.buVerwerfen.ToolTipText = "verwirft den neuen Datensatz";
            // 
            // buLöschen
            // 
            this.buLöschen.ImageIndex = 3;
            this.buLöschen.Name = "buLöschen";
            this.buLöschen.Text = "Löschen";
            this.buLöschen.ToolTipText = "löscht den ausgewählten Datensatz";
            // 
            // buUp
            // 
            this.buUp.ImageIndex = 4;
            this.buUp.Name = "buUp";
            this.buUp.Text = "Nach oben";
            this.buUp.ToolTipText = "verschiebt den angewählten Arbeitsgang nach oben";
            // 
            // buDown
            // 
            this.buDown.ImageIndex = 5;
            this.buDown.Name = "buDown";
            this.buDown.Text = "Nach unten";
            this.buDown.ToolTipText = "verschiebt den angewählten Arbeitsgang nach unten";
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            // 
            // buOK
            // 
            this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOK.Location = new System.Drawing.Point(590, 380);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(83, 23);
            this.buOK.TabIndex = 1003;
            this.buOK.Text = "OK";
            this.buOK.UseVisualStyleBackColor = true;
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(682, 380);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(87, 23);
            this.buAbbrechen.TabIndex = 1004;
            this.buAbbrechen.Text = "Abbrechen";
            this.buAbbrechen.UseVisualStyleBackColor = true;
            // 
            // LeitstandEFAngebotDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(772, 410);
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.toolBar);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.buOK);
            this.Controls.Add(this.labelText);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LeitstandEFAngebotDialog";
            this.Text = "Arbeitsgänge festlegen";
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
