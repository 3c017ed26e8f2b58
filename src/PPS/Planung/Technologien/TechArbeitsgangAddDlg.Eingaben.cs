/*
 * Handles input for the TechArbeitsgangAddDlg dialog: keyboard shortcuts, the close-and-save
 * sequence, the material assignment list, the quantity fields and the BedingungPosition list that
 * links this position to other positions of aktTechnologie. Shared form state ties these together.
 * The modified flag is set by edit handlers and read when Escape or Cancel closes the dialog. The
 * dictionaries zuLöschendeMatPositionen, zuLöschendeTPMZ and zuLöschendeTechPositionen are filled
 * by LöschVorbereitung and only applied in OnClosing. Values in rbGleich, rbProz, tbProz,
 * ucÜbergabemenge and ucMaxTransport are written into the selected BedingungPosition by
 * UpdateBedingungDaten before the selection changes, when focus leaves, and before saving.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Windows.Forms;
using Fenvito.Globalization;
using ArtikelModul;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien;
using WindowsControlLibrary;


namespace PPS.Planung.Technologien
{
    public partial class TechArbeitsgangAddDlg : FenvitoBaseDialog
    {
        /// <summary>
        /// Runs before the focused control sees the key. Each handled shortcut returns true so the
        /// key goes no further, and every other key falls through to the base class.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Selecting the first tab and focusing tbFixeKosten moves focus off the control being
            // edited, so its Leave handlers run before buOK_Click reads the dialog.
            if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.F5)) // Speichern
            {
                tabControl1.SelectedTab = tabControl1.TabPages[0];
                tbFixeKosten.Focus();
                buOK_Click(null, new EventArgs());
                return true;
            }

            // Applies only while lvPreisanfragen has focus and a selection. Only the first
            // selected item is removed, and its record is deleted at once through
            // FremdleistungPreisanfrage.Delete rather than when the dialog is saved.
            if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Löschen) && lvPreisanfragen.Focused && lvPreisanfragen.SelectedItems.Count > 0) // Löschen
            {
                ListViewItem item = lvPreisanfragen.SelectedItems[0];
                lvPreisanfragen.Items.Remove(item);
                FremdleistungPreisanfrage.Delete(((FremdleistungPreisanfrage)item.Tag).ID);
                return true;
            }

            // Clearing PreisanfragenGeladen before calling the tab handler directly makes it
            // reload the request list, even though the selected tab has not changed.
            if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Override) &&
                tabControl1.SelectedTab == tabFremdleistung &&
                tabFL.SelectedTab == tabAnfragen)  // Aktualisieren
            {
                PreisanfragenGeladen = false;
                tabFL_SelectedIndexChanged(null, null);
                return true;
            }

            // A new position, or one with modified still false, closes at once with no prompt.
            // Otherwise execution falls through to the next Escape block, which asks the user.
            if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Escape))
            {
                if (techPos.IsNew || modified == false)
                {
                    this.Close();
                    return true;
                }
            }

            // Yes saves through buOK_Click. No sets Cancel and closedByKey, so OnClosing skips its
            // own confirmation. Cancel does nothing and the dialog stays open. The key is consumed
            // in all three cases.
            if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Escape)) // Abbruch
            {
                DialogResult result = MessageBox.Show(Sprachtools.Translate("Die Technologieposition wurde verändert.\nAktuelle Änderungen speichern?"), "Beenden", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    buOK_Click(null, null);
                }
                if (result == DialogResult.No)
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    closedByKey = true;
                    this.Close();
                }
                return true;
            }

            // Wechsel zum nächsten Arbeitsgang
            if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.NextArbeitsgang) ||
                keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.NextWindow))
            {
                // The key is consumed even when the button is disabled, so it never reaches the
                // base handler.
                if (buZurück.Enabled)
                {
                    buZurück.PerformClick();
                }
                return true;
            }

            // Wechsel zum vorhergehenden Arbeitsgang
            if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.PreviousArbeitsgang) ||
                keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.PreviousWindow))
            {
                if (buVor.Enabled)
                {
                    buVor.PerformClick();
                }
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Closing with OK, Yes or No validates and saves. Any failed check sets e.Cancel and
        /// returns early, which also skips base.OnClosing and the cache flag reset at the end.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // The non-short-circuit | is used on plain bool comparisons here, so it gives the same
            // result as ||.
            if (this.DialogResult == DialogResult.OK | this.DialogResult == DialogResult.Yes | this.DialogResult == DialogResult.No) // Wird geschlossen, wenn OK gedrückt wird.
            {
                if (EingabeFehlerBedingungAbfangen() == false)
                {
                    e.Cancel = true;
                    return;
                }
                // Both quantity values are forced to 1 before InitializeSynapse("Speichern") and
                // Customizing.SaveRecord run.
                tbMengeFixValue = 1;
                tbMengeVarValue = 1;
                if (InitializeSynapse("Speichern") == false || Customizing.SaveRecord() == false)
                {
                    e.Cancel = true;
                    return;
                }

                if (EingabeFehlerAbfangen(Aktion.None) == false)
                {
                    e.Cancel = true;
                    return;
                }
                // Writes the control values into the currently selected BedingungPosition, so the
                // last edits are kept even when no selection change or Leave event happened first.
                if (lvBedingungen.SelectedIndices.Count > 0)
                {
                    BedingungPosition aktBedPos = lvBedingungen.SelectedItems[0].Tag as BedingungPosition;
                    if (aktBedPos != null)
                    {
                        UpdateBedingungDaten(aktBedPos);
                        techPos.BedingungCollection.UpdateVirtual(aktBedPos);
                    }
                }
                DatenAusDialog();

                // The loop runs backwards because Remove shrinks MaterialCollection. Variants
                // queued by LöschVorbereitung in zuLöschendeMatPositionen are only removed here,
                // at save time.
                for (int i = techPos.MaterialCollection.Count - 1; i >= 0; i--)
                {
                    MaterialPosition mp = techPos.MaterialCollection[i];
                    if (zuLöschendeMatPositionen.ContainsKey(mp.VariantenID))
                    {
                        techPos.MaterialCollection.Remove(mp, false);
                    }
                }

                // A BaugruppenPosition is removed when its StammtechnologieID was queued in
                // zuLöschendeTechPositionen. Its TechnologieID is then mapped to that
                // StammtechnologieID in gelöschteTechIDs, and an existing entry is removed first
                // so the newest mapping replaces it.
                for (int i = techPos.BaugruppenCollection.Count - 1; i >= 0; i--)
                {
                    BaugruppenPosition bp = techPos.BaugruppenCollection[i];
                    int techID = bp.StammtechnologieID;
                    if (zuLöschendeTechPositionen.ContainsKey(techID))
                    {
                        if (gelöschteTechIDs.ContainsKey(bp.TechnologieID))
                        {
                            gelöschteTechIDs.Remove(bp.TechnologieID);
                        }
                        gelöschteTechIDs.Add(bp.TechnologieID, techID);

                        techPos.BaugruppenCollection.Remove(bp, false);
                    }
                }

                // Prepares the next position number. For example, "30" becomes 40. Int32.Parse
                // throws if tbPosition.Text is not an integer.
                aktPosNummer = (Int32.Parse(tbPosition.Text) + 10);
                tbPosition.Text = aktPosNummer.ToString();
                eAktion = Aktion.Insert;
                techPos.Arbeitsgang = null;
                // eAktion was set to Insert just above, so the second operand is always true here
                // and the reload depends only on isPositionEdit.
                if (isPositionEdit && eAktion != Aktion.Edit)
                {
                    techPos.BedingungCollection.ReLoad();
                }
            }
            else if (this.DialogResult == DialogResult.Cancel && !closedByKey)
            {
                // Asks only when something was changed. An unchanged dialog always closes on
                // Cancel.
                if (modified)
                {
                    if (MessageBox.Show(Sprachtools.Translate("Die Technologieposition wurde verändert.\r\nWollen Sie wirklich abbrechen?"), this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        e.Cancel = false;
                    }
                }
                else
                {
                    e.Cancel = false;
                }
            }
            base.OnClosing(e);
            // This static flag is reset on every pass that reaches this line, including closes
            // that were cancelled through the Cancel branch.
            Technologie.CacheDataFromDB_StammtechnologieID = false;
        }

        #region Materialien

        /// <summary>
        /// A left click within 20 pixels of the row's left edge toggles the optional state between
        /// ImageIndex 0 and 1. The check needs a selected item that is not row 0, but the toggled
        /// item is the one under the cursor. Any other ImageIndex is left unchanged.
        /// </summary>
        private void lvMaterialZuordnung_MouseUp(object sender, MouseEventArgs mev)
        {
            if (lvMaterialZuordnung.SelectedItems.Count > 0 &&
                lvMaterialZuordnung.SelectedItems[0].Index != 0 &&
                mev.Button == MouseButtons.Left &&
                mev.X <= 20)
            {
                ListViewItem item = lvMaterialZuordnung.GetItemAt(mev.X, mev.Y);
                if (item == null)
                {
                    return;
                }
                if (item.ImageIndex == 0)
                {
                    item.ImageIndex = 1;
                    ((MaterialPosition)item.Tag).OptionalSelected = OptionalSelected.OptionalAndSelected;
                }
                else if (item.ImageIndex == 1)
                {
                    item.ImageIndex = 0;
                    ((MaterialPosition)item.Tag).OptionalSelected = OptionalSelected.OptionalAndNonSelected;
                }
            }
        }

        #endregion

        private void DatensatzWurdeVerändert(object sender, EventArgs e)
        {
            // This is a shared change handler. The flag it sets decides whether Escape and Cancel
            // ask for confirmation.
            modified = true;
        }

        #region EventHandler

        private void ucBenötigteMenge_ContentChanged(object sender, System.EventArgs e)
        {
            if (textChanged)
            {
                return;
            }

            textChanged = true;
            try
            {
            }
            finally
            {
                textChanged = false;
            }
        }

        /// <summary>
        /// textChanged is shared with tbMengeFix_TextChanged, so TextChanged events raised while
        /// either handler runs are ignored. The finally block always clears it again.
        /// </summary>
        private void tbMengeVar_TextChanged(object sender, EventArgs e)
        {
            if (textChanged)
            {
                return;
            }

            textChanged = true;

            try
            {
                // Convert.ToDecimal uses the current culture. Text that cannot be parsed jumps to
                // the catch block and leaves any earlier error marks as they were.
                decimal tbVal = Convert.ToDecimal(tbMengeVar.Text);

                // Both fields are marked only when neither is positive. For example, var 0 with
                // fix 0 marks both, while var 0 with fix 2 clears both.
                if (tbVal <= 0 && tbMengeFix.Value <= 0)
                {
                    errorProvider.SetError(tbMengeVar, Sprachtools.Translate("Die Gesamtanzahl der Arbeitsgänge muss größer als Null sein!"));
                    errorProvider.SetError(tbMengeFix, Sprachtools.Translate("Die Gesamtanzahl der Arbeitsgänge muss größer als Null sein!"));
                }
                else
                {
                    errorProvider.SetError(tbMengeVar, null);
                    errorProvider.SetError(tbMengeFix, null);
                }
            }
            catch (Exception ex) // Falls Convert fehlschlägt.
            {
                // Fehler wird erst beim speichern festgestellt.
                return;
            }
            finally
            {
                textChanged = false;
            }
        }

        private void tbMengeFix_TextChanged(object sender, EventArgs e)
        {
            if (textChanged)
            {
                return;
            }

            textChanged = true;

            try
            {
                // This mirrors tbMengeVar_TextChanged: the field being edited is parsed from text,
                // and the other field is read through Value.
                decimal tbVal = Convert.ToDecimal(tbMengeFix.Text);

                if (tbVal <= 0 && tbMengeVar.Value <= 0)
                {
                    errorProvider.SetError(tbMengeVar, Sprachtools.Translate("Die Gesamtanzahl der Arbeitsgänge muss größer als Null sein!"));
                    errorProvider.SetError(tbMengeFix, Sprachtools.Translate("Die Gesamtanzahl der Arbeitsgänge muss größer als Null sein!"));
                }
                else
                {
                    errorProvider.SetError(tbMengeVar, null);
                    errorProvider.SetError(tbMengeFix, null);
                }
            }
            catch (Exception ex) // Falls Convert fehlschlägt.
            {
                // Fehler wird erst beim speichern festgestellt.
                return;
            }
            finally
            {
                textChanged = false;
            }
        }

        #endregion
        /// <summary>
        /// Rebuilds lvBedingungen from techPos.BedingungCollection, but only when isPositionEdit is
        /// true. Each row is created with one empty string per column, so any column index can be
        /// written.
        /// </summary>
        private void BedingungenShow()
        {
            if (!isPositionEdit)
            {
                return;
            }
            lvBedingungen.Items.Clear();
            ListViewItem lvi;
            foreach (BedingungPosition bp in techPos.BedingungCollection)
            {
                lvi = new ListViewItem(new string[lvBedingungen.Columns.Count]);
                lvi.SubItems[chPosNrB.Index].Text = bp.PosNummer.ToString();
                lvi.SubItems[chBezeichnungB.Index].Text = bp.Bezeichnung;
                // Gleichzeitig shows only the type label. ProzentFertig shows the percent followed
                // by its label, for example 50 followed by the label, plus the two quantities. Any
                // other BedTyp leaves these columns empty.
                if (bp.BedTyp == BedingungsTyp.Gleichzeitig)
                {
                    lvi.SubItems[chBedingungB.Index].Text = BedingungsTyp.Gleichzeitig.Bezeichnung;
                }
                if (bp.BedTyp == BedingungsTyp.ProzentFertig)
                {
                    lvi.SubItems[chBedingungB.Index].Text = bp.BedWertProzent.ToString() + BedingungsTyp.ProzentFertig.Bezeichnung;
                    lvi.SubItems[chÜbergabemenge.Index].Text = bp.Übergabemenge.ToString();
                    lvi.SubItems[chMaxTransport.Index].Text = bp.MaxTransport.ToString();
                }
                lvi.Tag = bp;
                lvBedingungen.Items.Add(lvi);
            }
        }

        /// <summary>
        /// buAdd needs a selected candidate in lvPosition, and buRemove needs a selected row in
        /// lvBedingungen. The editing controls are locked because they edit only a selected
        /// lvBedingungen row.
        /// </summary>
        private void OnPositionSelChanged(object sender, EventArgs e)
        {
            buAdd.Protected = (lvPosition.SelectedIndices.Count == 0);
            buRemove.Protected = (lvBedingungen.SelectedIndices.Count == 0);
            rbGleich.Protected = true;
            rbProz.Protected = true;
            tbProz.Protected = true;
            ucÜbergabemenge.Protected = true;
            ucMaxTransport.Protected = true;
        }
        /// <summary>
        /// Does nothing for null, which happens when OnBedingungenSelChanged has no previous
        /// selection. Setting isPositionEdit to true also changes what BedingungenShow and
        /// PositionenShow display.
        /// </summary>
        private void UpdateBedingungDaten(BedingungPosition bp)
        {
            if (bp != null)
            {
                isPositionEdit = true;
                // Gleichzeitig resets the percent and both quantities to 0.1 in the current unit
                // of the work step's Bearbeitungsmenge.
                if (rbGleich.Checked)
                {
                    bp.BedTyp = BedingungsTyp.Gleichzeitig;
                    bp.BedWertProzent = 0.1M;
                    bp.Übergabemenge = new WertEinheit(0.1M, techPos.Arbeitsgang.Bearbeitungsmenge.AktEinheit);
                    bp.MaxTransport = new WertEinheit(0.1M, techPos.Arbeitsgang.Bearbeitungsmenge.AktEinheit);
                }
                if (rbProz.Checked)
                {
                    bp.BedTyp = BedingungsTyp.ProzentFertig;
                    // decimal.Parse throws on empty or non-numeric text in tbProz.
                    bp.BedWertProzent = decimal.Parse(tbProz.Text);
                    bp.Übergabemenge = ucÜbergabemenge.WertEinheit;
                    bp.MaxTransport = ucMaxTransport.WertEinheit;
                }
                techPos.BedingungCollection.UpdateVirtual(bp);
                BedingungUpdateInListView(bp);
            }
        }
        #region Tab: Technologien-BG

        /// <summary>
        /// Requires a selected item in lvPosition, because SelectedItems[0] throws otherwise. For
        /// Gleichzeitig, the percent and quantity fields keep the defaults of a new
        /// BedingungPosition.
        /// </summary>
        private BedingungPosition BedingungAusDialog()
        {
            BedingungPosition bp = new BedingungPosition();
            bp.PositionID = ((TechnologiePosition)lvPosition.SelectedItems[0].Tag).PosID;
            bp.PosNummer = ((TechnologiePosition)lvPosition.SelectedItems[0].Tag).PositionsNummer;
            bp.Bezeichnung = ((TechnologiePosition)lvPosition.SelectedItems[0].Tag).Arbeitsgang.Bezeichnung;
            if (rbGleich.Checked)
            {
                bp.BedTyp = BedingungsTyp.Gleichzeitig;
            }
            if (rbProz.Checked)
            {
                bp.BedTyp = BedingungsTyp.ProzentFertig;
                bp.BedWertProzent = decimal.Parse(tbProz.Text);
                bp.Übergabemenge = ucÜbergabemenge.WertEinheit;
                bp.MaxTransport = ucMaxTransport.WertEinheit;
            }
            return bp;
        }

        /// <summary>
        /// The quantity columns are filled from the controls, not from bp. Removing the selected
        /// lvPosition item stops the same position from being added twice, and the new row is
        /// selected.
        /// </summary>
        private void NeuBedingungToListView(BedingungPosition bp)
        {
            ListViewItem lvi = new ListViewItem(new string[lvBedingungen.Columns.Count]);
            lvi.SubItems[chPosNrB.Index].Text = bp.PosNummer.ToString();
            lvi.SubItems[chBezeichnungB.Index].Text = bp.Bezeichnung;
            lvi.SubItems[chBedingungB.Index].Text = bp.BedTyp.Bezeichnung;
            if (bp.BedTyp == BedingungsTyp.ProzentFertig)
            {
                lvi.SubItems[chBedingungB.Index].Text = bp.BedWertProzent.ToString() + BedingungsTyp.ProzentFertig.Bezeichnung;
            }
            if (bp.BedTyp == BedingungsTyp.ProzentFertig)
            {
                if (ucÜbergabemenge.WertEinheit != null)
                {
                    lvi.SubItems[chÜbergabemenge.Index].Text = ucÜbergabemenge.WertEinheit.ToString();
                }
                if (ucMaxTransport.WertEinheit != null)
                {
                    lvi.SubItems[chMaxTransport.Index].Text = ucMaxTransport.WertEinheit.ToString();
                }
            }
            lvi.Tag = bp;
            lvPosition.SelectedItems[0].Remove();
            lvBedingungen.Items.Add(lvi).Selected = true;
        }
        /// <summary>
        /// Removes only the first selected row from the list view. PositionenShow then rebuilds the
        /// candidate list from aktTechnologie.
        /// </summary>
        private void BedingungAusListView(BedingungPosition bp)
        {
            lvBedingungen.SelectedItems[0].Remove();
            PositionenShow();
        }
        /// <summary>
        /// Searches every row for one whose Tag matches bp under ==. If several rows match, the
        /// last one is used. The quantity columns are again read from the controls.
        /// </summary>
        private void BedingungUpdateInListView(BedingungPosition bp)
        {
            ListViewItem lvi = null;
            for (int i = 0; i < lvBedingungen.Items.Count; i++)
            {
                if (bp == lvBedingungen.Items[i].Tag as BedingungPosition)
                {
                    lvi = lvBedingungen.Items[i];
                }
            }
            if (lvi != null)
            {
                lvi.SubItems[chPosNrB.Index].Text = bp.PosNummer.ToString();
                lvi.SubItems[chBezeichnungB.Index].Text = bp.Bezeichnung;
                lvi.SubItems[chBedingungB.Index].Text = bp.BedTyp.Bezeichnung;
                if (bp.BedTyp == BedingungsTyp.ProzentFertig)
                {
                    lvi.SubItems[chBedingungB.Index].Text = bp.BedWertProzent.ToString() + BedingungsTyp.ProzentFertig.Bezeichnung;
                }
                if (bp.BedTyp == BedingungsTyp.ProzentFertig)
                {
                    if (ucÜbergabemenge.WertEinheit != null)
                    {
                        lvi.SubItems[chÜbergabemenge.Index].Text = ucÜbergabemenge.WertEinheit.ToString();
                    }
                    if (ucMaxTransport.WertEinheit != null)
                    {
                        lvi.SubItems[chMaxTransport.Index].Text = ucMaxTransport.WertEinheit.ToString();
                    }
                }
            }
        }
        /// <summary>
        /// Lists the positions that can be chosen as a BedingungPosition.
        /// </summary>
        private void PositionenShow()
        {
            if (aktTechnologie == null)
            {
                return;
            }
            lvPosition.Items.Clear();
            ListViewItem lvi;
            foreach (TechnologiePosition tp in aktTechnologie.Positioncollection)
            {
                lvi = new ListViewItem(new string[lvPosition.Columns.Count]);
                // When editing, only positions with a lower PositionsNummer are listed. For
                // example, editing position 30 offers 10 and 20 but not 40. This position itself,
                // positions with PosID 0 and those for which IsPositionInBedingung returns true
                // are always left out.
                if (
                    (isPositionEdit && tp.PositionsNummer < techPos.PositionsNummer && techPos.PosID != tp.PosID)
                    || !isPositionEdit)
                    if (techPos.PosID != tp.PosID && tp.PosID != 0
                        && !IsPositionInBedingung(tp))
                    {
                        lvi.SubItems[chPosNr.Index].Text = tp.PositionsNummer.ToString();
                        lvi.SubItems[chBezeichnung.Index].Text = tp.Arbeitsgang.Bezeichnung;
                        lvi.Tag = tp;
                        lvPosition.Items.Add(lvi);
                    }
            }
        }

        /// <summary>
        /// The previous selection must be written back before the new one is loaded into the
        /// controls. In the other order, its edits would be overwritten by the new row's values.
        /// </summary>
        private void OnBedingungenSelChanged(object sender, EventArgs e)
        {
            buAdd.Protected = (lvPosition.SelectedIndices.Count == 0);
            buRemove.Protected = (lvBedingungen.SelectedIndices.Count == 0);

            UpdateBedingungDaten(currentBedingungPos);
            currentBedingungPos = null;
            if (lvBedingungen.SelectedIndices.Count > 0)
            {
                currentBedingungPos = lvBedingungen.SelectedItems[0].Tag as BedingungPosition;
                if (currentBedingungPos != null)
                {
                    rbGleich.Protected = false;
                    rbGleich.Checked = (currentBedingungPos.BedTyp == BedingungsTyp.Gleichzeitig);
                    rbProz.Protected = false;
                    rbProz.Checked = (currentBedingungPos.BedTyp == BedingungsTyp.ProzentFertig);
                    tbProz.Protected = (!rbProz.Checked);
                    tbProz.Value = currentBedingungPos.BedWertProzent;
                    ucÜbergabemenge.WertEinheit = currentBedingungPos.Übergabemenge;
                    ucMaxTransport.WertEinheit = currentBedingungPos.MaxTransport;
                }
            }
            else
            {
                rbGleich.Protected = true;
                rbGleich.Checked = true;
                rbProz.Protected = true;
                tbProz.Protected = true;
                tbProz.Text = Sprachtools.Translate(""); ;
                ucÜbergabemenge.Protected = true;
                ucÜbergabemenge.WertEinheit = new WertEinheit(0.1M, techPos.Arbeitsgang.Bearbeitungsmenge.AktEinheit);
                ucMaxTransport.Protected = true;
                ucMaxTransport.WertEinheit = new WertEinheit(0.1M, techPos.Arbeitsgang.Bearbeitungsmenge.AktEinheit);
            }
        }
        /// <summary>
        /// The percent and quantity controls are editable only for ProzentFertig. Switching to
        /// Gleichzeitig resets both quantities to 0.1.
        /// </summary>
        private void OnProzentCheckedChanged(object sender, EventArgs e)
        {
            tbProz.Protected = !rbProz.Checked;
            if (rbGleich.Checked)
            {
                ucÜbergabemenge.Wert = 0.1M;
                ucMaxTransport.Wert = 0.1M;
            }
            ucÜbergabemenge.Protected = !rbProz.Checked;
            ucMaxTransport.Protected = !rbProz.Checked;
        }
        #endregion
        /// <summary>
        /// Writes pending control values into the selected BedingungPosition when focus leaves, the
        /// same way OnClosing does before saving.
        /// </summary>
        private void OnLeave(object sender, EventArgs e)
        {
            if (lvBedingungen.SelectedIndices.Count > 0)
            {
                BedingungPosition aktBedPos = lvBedingungen.SelectedItems[0].Tag as BedingungPosition;
                if (aktBedPos != null)
                {
                    UpdateBedingungDaten(aktBedPos);
                    techPos.BedingungCollection.UpdateVirtual(aktBedPos);
                }
            }
        }
        #region lvMaterialZuordnung

        /// <summary>
        /// Opens AGMaterialDialog for the first selected position. The position's data object and
        /// VariantenID are kept beforehand, so a change of variant can be detected afterwards.
        /// </summary>
        private void lvMaterialZuordnung_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            if (lvMaterialZuordnung.SelectedItems.Count > 0)
            {
                MaterialPosition mp = (MaterialPosition)lvMaterialZuordnung.SelectedItems[0].Tag;

                using (AGMaterialDialog dlg = new AGMaterialDialog(techPos.Arbeitsgang, mp, zuLöschendeMatPositionen))
                {
                    dlg.TechPos = techPos;
                    MaterialPositionDatenobjekt vormp = mp.DatenObjekt;
                    int oldID = mp.VariantenID;

                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        // When the variant changed, for example from 3 to 5, a position for 5
                        // takes over the edited data. It is either taken back from the deletion
                        // queue or newly created. The position for 3 gets its old data back and is
                        // queued through LöschVorbereitung.
                        if (oldID != mp.VariantenID)
                        {
                            MaterialPosition newMp = null;
                            if (zuLöschendeMatPositionen.ContainsKey(mp.VariantenID))
                            {
                                newMp = (MaterialPosition)zuLöschendeMatPositionen[mp.VariantenID];
                                LöschVorbereitungRückgängig(newMp);
                            }
                            else
                            {
                                newMp = new MaterialPosition(TechPos, mp.VariantenID);
                            }
                            newMp.DatenObjekt = mp.DatenObjekt;
                            mp.DatenObjekt = vormp;
                            LöschVorbereitung(mp);
                            mp = newMp;
                        }

                        mp.Update();
                        modified = true;
                    }
                    // The list is refilled whatever the dialog returned.
                    FillMaterialListView();
                }
            }
        }

        /// <summary>
        /// The handler is attached only while the dialog is shown. modified is set even if the user
        /// cancelled the dialog.
        /// </summary>
        private void lvMaterialZuordnung_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            using (AGMaterialDialog dlg = new AGMaterialDialog(TechPos.Arbeitsgang))
            {
                dlg.TechPos = techPos;
                dlg.AddEigenleistungHandler += new AGMaterialDialog.AddEigenleistungEventHandler(agbs_AddEigenleistungHandler);
                dlg.ShowDialog(this);
                dlg.AddEigenleistungHandler -= new AGMaterialDialog.AddEigenleistungEventHandler(agbs_AddEigenleistungHandler);

                modified = true;
            }
            FillMaterialListView();
        }
        private void agbs_AddEigenleistungHandler(object sender, EventArgs e)
        {
            AGMaterialDialog agbs = sender as AGMaterialDialog;
            if (agbs != null)
            {
                try
                {
                    EigenleistungMaterial eigenMaterial = agbs.EigenMaterial;
                    if (eigenMaterial != null)
                    {
                        // For a non-direct article, an existing position with the same Artikel.ID
                        // blocks the add. If that position is queued for deletion, it is restored
                        // and updated instead. Direct articles are always added as new positions.
                        if (!eigenMaterial.IsDirektArtikel)
                        {
                            foreach (MaterialPosition mp in techPos.MaterialCollection)
                            {
                                if (mp.Artikel != null && eigenMaterial.Artikel != null && mp.Artikel.ID == eigenMaterial.Artikel.ID)
                                {
                                    if (zuLöschendeMatPositionen.ContainsKey(mp.VariantenID))
                                    {
                                        LöschVorbereitungRückgängig(mp);
                                        mp.UpdateMaterialPosition(eigenMaterial);
                                        return;
                                    }
                                    else
                                    {
                                        MessageBox.Show(Sprachtools.Translate("Das Material {0} ist bereits in der Materialliste vorhanden.",
                                            eigenMaterial.DirektArtikelBezeichnung),
                                            Sprachtools.Translate("Hinweis"));
                                        return;
                                    }
                                }
                            }
                        }

                        MaterialPosition newMP = new MaterialPosition(TechPos, eigenMaterial);
                        newMP.Update();
                        FillMaterialListView();
                    }
                }
                catch (ApplicationException ex)
                {
                    FenvitoEvents.Notification(ex.Message);
                    return;
                }
            }
        }

        private void lvMaterialZuordnung_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            if (lvMaterialZuordnung.SelectedItems.Count > 0)
            {
                if (MessageBox.Show(Sprachtools.Translate(lvMaterialZuordnung.SelectedItems.Count > 1 ? "Wollen Sie diese Materialpositionen wirklich löschen?" : "Wollen Sie diese Materialposition wirklich löschen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }

                // The selected positions are collected first, and the loop below then works on
                // this fixed list. Tags that are not a MaterialPosition fail the cast and are
                // skipped without any message.
                List<MaterialPosition> removeList = new List<MaterialPosition>();

                foreach (ListViewItem item in lvMaterialZuordnung.SelectedItems)
                {
                    try
                    {
                        removeList.Add((MaterialPosition)item.Tag);
                    }
                    catch (Exception ex)
                    {
                    }
                }

                int artikelID;

                foreach (MaterialPosition mp in removeList)
                {
                    LöschVorbereitung(mp);

                    if (mp.Artikel == null)
                    {
                        continue;
                    }
                    artikelID = mp.Artikel.ID;

                    // Only the first EigenleistungMaterial with the same Artikel.ID is removed,
                    // and it is deleted at once through Delete rather than at save time.
                    foreach (EigenleistungMaterial remMat in techPos.Arbeitsgang.Eigenleistung.Materialien)
                    {
                        if (artikelID == remMat.Artikel.ID)
                        {
                            techPos.Arbeitsgang.Eigenleistung.RemoveEigenleistungMaterial(remMat);
                            remMat.Delete();
                            break;
                        }
                    }
                }
                // Set after every confirmed delete, even when no EigenleistungMaterial matched.
                techPos.Arbeitsgang.Eigenleistung.Modified = true;

            }
            FillMaterialListView();
        }
        /// <summary>
        /// Records the data of each MatZuOrdnungID in zuLöschendeTPMZ once, then queues or removes
        /// the position. OnClosing later applies the queued removals.
        /// </summary>
        private void LöschVorbereitung(MatZuordnungBase mp)
        {
            if (mp is MaterialPosition)
            {
                MaterialPosition m = mp as MaterialPosition;
                if (!zuLöschendeTPMZ.ContainsKey(m.MatZuOrdnungID))
                {
                    Artikel a = m.Artikel;
                    // VariantenID 1 stores the data unchanged. Other variants store it only when
                    // Artikel and BasisArtikel exist, with EKP recalculated as article EKP times
                    // FaktorVkZuPPS. For example, 2.50 times 4 gives 10.00.
                    if (m.VariantenID == 1)
                    {
                        zuLöschendeTPMZ.Add(m.MatZuOrdnungID, m.GetMatZuordnungBaseDaten());
                    }
                    else
                    {
                        if (a != null && a.BasisArtikel != null)
                        {
                            MatZuordnungBaseDaten datenObjekt = m.GetMatZuordnungBaseDaten();
                            datenObjekt.EKP = a.EKP * a.BasisArtikel.FaktorVkZuPPS;
                            zuLöschendeTPMZ.Add(m.MatZuOrdnungID, datenObjekt);
                        }
                    }
                }
                // VariantenID 1 is removed from MaterialCollection at once. Other variants stay in
                // the collection until OnClosing removes them through zuLöschendeMatPositionen.
                if (m.VariantenID == 1)
                {
                    techPos.MaterialCollection.Remove(m, false);
                }
                else
                {
                    if (!zuLöschendeMatPositionen.ContainsKey(m.VariantenID))
                    {
                        zuLöschendeMatPositionen.Add(m.VariantenID, m);
                    }
                }
            }
            else
            {
                // Any other input is treated as a BaugruppenPosition. Its EKP is the base
                // article's default variant EKP times FaktorVkZuPPS, and it is queued by
                // StammtechnologieID for OnClosing.
                BaugruppenPosition bgp = mp as BaugruppenPosition;
                Technologie t = bgp.Technologie;
                if (t != null && t.BasisArtikel != null && !zuLöschendeTPMZ.ContainsKey(bgp.MatZuOrdnungID))
                {
                    MatZuordnungBaseDaten dobj = bgp.GetMatZuordnungBaseDaten();
                    dobj.EKP = t.BasisArtikel.DefaultVariante.EKP * t.BasisArtikel.FaktorVkZuPPS;
                    zuLöschendeTPMZ.Add(bgp.MatZuOrdnungID, dobj);
                }
                if (!zuLöschendeTechPositionen.ContainsKey(bgp.StammtechnologieID))
                {
                    zuLöschendeTechPositionen.Add(bgp.StammtechnologieID, bgp);
                }
            }
        }
        #endregion
    }
}
