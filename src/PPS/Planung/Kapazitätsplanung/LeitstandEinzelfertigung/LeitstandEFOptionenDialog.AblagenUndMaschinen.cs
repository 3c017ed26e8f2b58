/*
 * Event handlers for the options dialog's editor tabs. They cover three lists of LEFablage records
 * (Ablagen, Fremdleister, Speditionen), machines with their monthly evaluation, and workers.
 * Selecting a row copies the record into radio buttons and text boxes while those controls are
 * flagged Protected or isLoading is set, so their change handlers do not write half-loaded values
 * back. For the three LEFablage lists, a newly checked radio button or a left text box calls the
 * matching Save method, which copies every control into the record, saves it and redraws its row.
 * Machine and worker handlers only set properties on the selected object.
 */
using System;
using System.Windows.Forms;
using Fenvito.Data;
using PPS.Data;
using WindowsControlLibrary;

using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using Benutzerverwaltung;
using Fenvito.Globalization;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    public partial class LeitstandEFOptionenDialog : FenvitoDialog
    {
        #region buSpedLöschen
        /// <summary>
        /// Deletes the currently selected Spedition after asking the user to confirm. The loop
        /// finds the list row whose Tag is the same object as this.spedition. It only uses that
        /// row's index to remove it, and stops after the first match whether or not the user
        /// agreed.
        /// </summary>
        void buSpedLöschen_Click(object sender, EventArgs e)
        {
            if (this.spedition != null)
            {
                for (int a = 0; a < lvSped.Items.Count; a++)
                {
                    if (lvSped.Items[a].Tag == this.spedition)
                    {
                        // Counts how many Arbeitsgang objects still reference this record, so the
                        // question can warn that these assignments are lost on delete.
                        int zuordnungen = PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung.LEFzuordnung.LEFablageBenutzt(this.spedition.ID);

                        string frage;
                        // With no assignments a plain confirmation is shown. Otherwise the count
                        // is included in the text, for example "is 3 Arbeitsgangobjekt(en)
                        // zugeordnet".
                        if (zuordnungen == 0)
                        {
                            frage = Fenvito.Globalization.Sprachtools.Translate("Soll der Datensatz zu Spedition '{0}' gelöscht werden?", this.spedition.Bezeichnung);
                        }
                        else
                        {
                            frage = Fenvito.Globalization.Sprachtools.Translate("Die Spedition '{0}' ist {1} Arbeitsgangobjekt(en) zugeordnet,\r\ndie beim Löschen des Datensatzes verlorengehen.\r\n.Wirklich löschen?", this.spedition.Bezeichnung, zuordnungen.ToString());
                        }

                        if (MessageBox.Show(frage, Fenvito.Globalization.Sprachtools.Translate("Spedition löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // The row is removed before the record is deleted.
                            lvSped.Items.RemoveAt(a);
                            this.spedition.Delete();
                            // Re-runs the selection handler with null arguments so the delete
                            // button and the editor controls follow the list's new selection
                            // state.
                            lvSped_SelectedIndexChanged(null, null);
                        }
                        // Stops the search after handling the matching row, whether the user
                        // answered Yes or No.
                        break;
                    }
                }
            }
        }
        #endregion

        #region Ablagen
        /// <summary>
        /// Loads the selected Ablage into the editor controls. Everything is first set to
        /// Protected, because assigning Checked or Text below raises the change handlers. While
        /// unprotected, those handlers would call SaveAblage and write the previous record's text
        /// box values into the newly selected object.
        /// </summary>
        private void lvAblagen_SelectedIndexChanged(object sender, EventArgs e)
        {
            rbAblage1.Protected = true;
            rbAblage2.Protected = true;
            rbAblage3.Protected = true;
            rbAblage4.Protected = true;
            tbAblageKommentar.Protected = true;
            tbAblageBez.Protected = true;

            // With nothing selected, the controls stay protected and the delete button is
            // disabled, so no edit can reach a record.
            buAblageLöschen.Enabled = lvAblagen.SelectedItems.Count > 0;
            if (lvAblagen.SelectedItems.Count > 0)
            {
                this.ablage = (PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFablage)lvAblagen.SelectedItems[0].Tag;

                // rbAblage1/rbAblage2 form the admin visibility pair and rbAblage3/rbAblage4 the
                // read-only pair. Any value other than IMMER is shown as the second button, and
                // SaveAblage will store it back as NIE.
                if (this.ablage.SichtbarkeitAdmin == LEFsichtbarkeit.IMMER)
                {
                    rbAblage1.Checked = true;
                }
                else
                {
                    rbAblage2.Checked = true;
                }

                if (this.ablage.SichtbarkeitReadonly == LEFsichtbarkeit.IMMER)
                {
                    rbAblage3.Checked = true;
                }
                else
                {
                    rbAblage4.Checked = true;
                }

                tbAblageBez.Text = this.ablage.Bezeichnung;
                tbAblageKommentar.Text = this.ablage.Kommentar;

                // Unprotecting happens only after every control holds the new record's values.
                // From then on, user edits are saved.
                rbAblage1.Protected = false;
                rbAblage2.Protected = false;
                rbAblage3.Protected = false;
                rbAblage4.Protected = false;
                tbAblageKommentar.Protected = false;
                tbAblageBez.Protected = false;
            }
        }
        #endregion

        #region Fremdleister
        /// <summary>
        /// Same loading sequence as for Ablagen, for the Fremdleister list. Its items are also
        /// LEFablage objects.
        /// </summary>
        private void lvFl_SelectedIndexChanged(object sender, EventArgs e)
        {
            rbFl1.Protected = true;
            rbFl2.Protected = true;
            rbFl3.Protected = true;
            rbFl4.Protected = true;
            tbFlKommentar.Protected = true;
            tbFlBez.Protected = true;

            // An empty selection leaves the controls protected and disables the delete button.
            buFlLöschen.Enabled = lvFl.SelectedItems.Count > 0;
            if (lvFl.SelectedItems.Count > 0)
            {
                this.fremdleister = (PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFablage)lvFl.SelectedItems[0].Tag;

                // rbFl1/rbFl2 hold the admin visibility and rbFl3/rbFl4 the read-only visibility.
                // Only IMMER selects the first button of each pair.
                if (this.fremdleister.SichtbarkeitAdmin == LEFsichtbarkeit.IMMER)
                {
                    rbFl1.Checked = true;
                }
                else
                {
                    rbFl2.Checked = true;
                }

                if (this.fremdleister.SichtbarkeitReadonly == LEFsichtbarkeit.IMMER)
                {
                    rbFl3.Checked = true;
                }
                else
                {
                    rbFl4.Checked = true;
                }

                tbFlBez.Text = this.fremdleister.Bezeichnung;
                tbFlKommentar.Text = this.fremdleister.Kommentar;

                // Editing is enabled only after all values of the selected record have been
                // loaded.
                rbFl1.Protected = false;
                rbFl2.Protected = false;
                rbFl3.Protected = false;
                rbFl4.Protected = false;
                tbFlKommentar.Protected = false;
                tbFlBez.Protected = false;
            }
        }
        #endregion

        #region Spedition
        /// <summary>
        /// Same loading sequence for the Spedition list. buSpedLöschen_Click also calls it directly
        /// after a delete to refresh the controls.
        /// </summary>
        void lvSped_SelectedIndexChanged(object sender, EventArgs e)
        {
            rbSped1.Protected = true;
            rbSped2.Protected = true;
            rbSped3.Protected = true;
            rbSped4.Protected = true;
            tbSpedKommentar.Protected = true;
            tbSpedBez.Protected = true;

            // No selection means protected controls and a disabled delete button.
            buSpedLöschen.Enabled = lvSped.SelectedItems.Count > 0;
            if (lvSped.SelectedItems.Count > 0)
            {
                this.spedition = (PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFablage)lvSped.SelectedItems[0].Tag;

                // rbSped1/rbSped2 map the admin visibility and rbSped3/rbSped4 the read-only
                // visibility. Anything but IMMER shows as the second button.
                if (this.spedition.SichtbarkeitAdmin == LEFsichtbarkeit.IMMER)
                {
                    rbSped1.Checked = true;
                }
                else
                {
                    rbSped2.Checked = true;
                }

                if (this.spedition.SichtbarkeitReadonly == LEFsichtbarkeit.IMMER)
                {
                    rbSped3.Checked = true;
                }
                else
                {
                    rbSped4.Checked = true;
                }

                tbSpedBez.Text = this.spedition.Bezeichnung;
                tbSpedKommentar.Text = this.spedition.Kommentar;

                // The controls become editable only once the whole record has been copied in.
                rbSped1.Protected = false;
                rbSped2.Protected = false;
                rbSped3.Protected = false;
                rbSped4.Protected = false;
                tbSpedKommentar.Protected = false;
                tbSpedBez.Protected = false;
            }
        }
        #endregion

        #region Ablagen
        /// <summary>
        /// Each radio handler saves only when its own button becomes checked. Switching inside a
        /// group raises CheckedChanged twice, once for the button being cleared and once for the
        /// one being set, so this yields one save per switch. The Protected check skips the changes
        /// made while a record is loading.
        /// </summary>
        private void rbAblage1_CheckedChanged(object sender, EventArgs e)
        {
            if (this.ablage != null && rbAblage1.Protected == false && rbAblage1.Checked)
            {
                SaveAblage();
            }
        }
        private void rbAblage2_CheckedChanged(object sender, EventArgs e)
        {
            if (this.ablage != null && rbAblage2.Protected == false && rbAblage2.Checked)
            {
                SaveAblage();
            }
        }
        private void rbAblage3_CheckedChanged(object sender, EventArgs e)
        {
            if (this.ablage != null && rbAblage3.Protected == false && rbAblage3.Checked)
            {
                SaveAblage();
            }
        }
        private void rbAblage4_CheckedChanged(object sender, EventArgs e)
        {
            if (this.ablage != null && rbAblage4.Protected == false && rbAblage4.Checked)
            {
                SaveAblage();
            }
        }

        /// <summary>
        /// Saves the comment when focus leaves the box. Unlike the name box, an empty comment is
        /// accepted and stored as an empty string.
        /// </summary>
        private void tbAblageKommentar_Leave(object sender, EventArgs e)
        {
            if (this.ablage != null && tbAblageKommentar.Protected == false)
            {
                SaveAblage();
            }
        }
        #endregion

        #region Fremdleister
        /// <summary>
        /// Fremdleister counterpart of the Ablage radio handlers: save once, on the newly checked
        /// button, and only while the controls are unprotected.
        /// </summary>
        private void rbFl1_CheckedChanged(object sender, EventArgs e)
        {
            if (this.fremdleister != null && rbFl1.Protected == false && rbFl1.Checked)
            {
                SaveFl();
            }
        }
        private void rbFl2_CheckedChanged(object sender, EventArgs e)
        {
            if (this.fremdleister != null && rbFl2.Protected == false && rbFl2.Checked)
            {
                SaveFl();
            }
        }
        private void rbFl3_CheckedChanged(object sender, EventArgs e)
        {
            if (this.fremdleister != null && rbFl3.Protected == false && rbFl3.Checked)
            {
                SaveFl();
            }
        }
        private void rbFl4_CheckedChanged(object sender, EventArgs e)
        {
            if (this.fremdleister != null && rbFl4.Protected == false && rbFl4.Checked)
            {
                SaveFl();
            }
        }

        /// <summary>
        /// The comment is saved as typed, after trimming, even when it is empty.
        /// </summary>
        private void tbFlKommentar_Leave(object sender, EventArgs e)
        {
            if (this.fremdleister != null && tbFlKommentar.Protected == false)
            {
                SaveFl();
            }
        }
        #endregion

        #region spedition
        /// <summary>
        /// Spedition counterpart of the radio handlers. Protected prevents saves during loading,
        /// and the Checked test prevents a second save from the button being cleared.
        /// </summary>
        void rbSped1_CheckedChanged(object sender, EventArgs e)
        {
            if (this.spedition != null && rbSped1.Protected == false && rbSped1.Checked)
            {
                SaveSped();
            }
        }
        void rbSped2_CheckedChanged(object sender, EventArgs e)
        {
            if (this.spedition != null && rbSped2.Protected == false && rbSped2.Checked)
            {
                SaveSped();
            }
        }
        void rbSped3_CheckedChanged(object sender, EventArgs e)
        {
            if (this.spedition != null && rbSped3.Protected == false && rbSped3.Checked)
            {
                SaveSped();
            }
        }
        void rbSped4_CheckedChanged(object sender, EventArgs e)
        {
            if (this.spedition != null && rbSped4.Protected == false && rbSped4.Checked)
            {
                SaveSped();
            }
        }

        /// <summary>
        /// Saves the Spedition comment on leave. Empty text is allowed.
        /// </summary>
        void tbSpedKommentar_Leave(object sender, EventArgs e)
        {
            if (this.spedition != null && tbSpedKommentar.Protected == false)
            {
                SaveSped();
            }
        }

        #endregion

        #region TextBox-Leave-Events
        /// <summary>
        /// A name is never saved empty. A blank or whitespace-only name is replaced by the
        /// translated prefix plus the row's 1-based position; for example, the third row becomes
        /// "Ablage 3". If no row is selected, the text is saved unchanged.
        /// </summary>
        private void tbAblageBez_Leave(object sender, EventArgs e)
        {
            if (this.ablage == null || tbAblageBez.Protected)
            {
                return;
            }

            if (tbAblageBez.Text.Trim() == "" && lvAblagen.SelectedIndices.Count > 0)
            {
                tbAblageBez.Text = Fenvito.Globalization.Sprachtools.Translate("Ablage ") + (lvAblagen.SelectedIndices[0] + 1).ToString();
            }
            SaveAblage();
        }

        /// <summary>
        /// Blank Fremdleister names get the translated "Fremdleister " prefix plus the selected
        /// row's 1-based index before saving.
        /// </summary>
        private void tbFlBez_Leave(object sender, EventArgs e)
        {
            if (this.fremdleister == null || tbFlBez.Protected)
            {
                return;
            }

            if (tbFlBez.Text.Trim() == "" && lvFl.SelectedIndices.Count > 0)
            {
                tbFlBez.Text = Fenvito.Globalization.Sprachtools.Translate("Fremdleister ") + (lvFl.SelectedIndices[0] + 1).ToString();
            }
            SaveFl();
        }

        /// <summary>
        /// Blank Spedition names get the translated "Spedition " prefix plus the selected row's
        /// 1-based index before saving.
        /// </summary>
        private void tbSpedBez_Leave(object sender, EventArgs e)
        {
            if (this.spedition == null || tbSpedBez.Protected)
            {
                return;
            }

            if (tbSpedBez.Text.Trim() == "" && lvSped.SelectedIndices.Count > 0)
            {
                tbSpedBez.Text = Fenvito.Globalization.Sprachtools.Translate("Spedition ") + (lvSped.SelectedIndices[0] + 1).ToString();
            }
            SaveSped();
        }
        #endregion

        #region Persistenz

        /// <summary>
        /// Writes all Ablage editor controls into this.ablage, persists it with Save and then
        /// refreshes its list row. Text is trimmed. Each visibility pair stores only IMMER or NIE,
        /// depending on whether its first button is checked.
        /// </summary>
        private void SaveAblage()
        {
            if (this.ablage != null)
            {
                this.ablage.Bezeichnung = tbAblageBez.Text.Trim();
                this.ablage.Kommentar = tbAblageKommentar.Text.Trim();

                this.ablage.SichtbarkeitAdmin = rbAblage1.Checked ? LEFsichtbarkeit.IMMER : LEFsichtbarkeit.NIE;
                this.ablage.SichtbarkeitReadonly = rbAblage3.Checked ? LEFsichtbarkeit.IMMER : LEFsichtbarkeit.NIE;

                this.ablage.Save();

                // The row is found by reference equality on its Tag. LefAblage2lvi then redraws it
                // so the list shows the saved name and visibility.
                foreach (ListViewItem lvi in lvAblagen.Items)
                {
                    if (lvi.Tag == this.ablage)
                    {
                        LefAblage2lvi(this.ablage, lvi);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Fremdleister version of the save. It copies trimmed texts and the two IMMER/NIE choices,
        /// calls Save and redraws the matching row through LefFl2lvi.
        /// </summary>
        private void SaveFl()
        {
            if (this.fremdleister != null)
            {
                this.fremdleister.Bezeichnung = tbFlBez.Text.Trim();
                this.fremdleister.Kommentar = tbFlKommentar.Text.Trim();

                this.fremdleister.SichtbarkeitAdmin = rbFl1.Checked ? LEFsichtbarkeit.IMMER : LEFsichtbarkeit.NIE;
                this.fremdleister.SichtbarkeitReadonly = rbFl3.Checked ? LEFsichtbarkeit.IMMER : LEFsichtbarkeit.NIE;

                this.fremdleister.Save();

                // Row lookup is by object identity, and the loop stops at the first match.
                foreach (ListViewItem lvi in lvFl.Items)
                {
                    if (lvi.Tag == this.fremdleister)
                    {
                        LefFl2lvi(this.fremdleister, lvi);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Spedition version of the save. The trimmed texts and the rbSped1/rbSped3 states go into
        /// the record, Save is called, and LefSped2lvi updates the row.
        /// </summary>
        private void SaveSped()
        {
            if (this.spedition != null)
            {
                this.spedition.Bezeichnung = tbSpedBez.Text.Trim();
                this.spedition.Kommentar = tbSpedKommentar.Text.Trim();

                this.spedition.SichtbarkeitAdmin = rbSped1.Checked ? LEFsichtbarkeit.IMMER : LEFsichtbarkeit.NIE;
                this.spedition.SichtbarkeitReadonly = rbSped3.Checked ? LEFsichtbarkeit.IMMER : LEFsichtbarkeit.NIE;

                this.spedition.Save();

                // Only the row whose Tag is the same object as this.spedition is redrawn.
                foreach (ListViewItem lvi in lvSped.Items)
                {
                    if (lvi.Tag == this.spedition)
                    {
                        LefSped2lvi(this.spedition, lvi);
                        break;
                    }
                }
            }
        }

        #endregion

        #region Maschinen
        /// <summary>
        /// Toggles between two alternative sets of eight value displays. The uc controls are
        /// visible while the hour display is checked and the tb controls otherwise, so exactly one
        /// of each pair is shown.
        /// </summary>
        private void cbInStunden_CheckedChanged(object sender, EventArgs e)
        {
            ucSollStunden.Visible = cbInStunden.Checked;
            ucOffeneStunden.Visible = cbInStunden.Checked;
            ucPlanStundenBruttoAngebot.Visible = cbInStunden.Checked;
            ucPlanStundenNettoAngebot.Visible = cbInStunden.Checked;
            ucPlanStundenBrutto.Visible = cbInStunden.Checked;
            ucPlanStundenNetto.Visible = cbInStunden.Checked;
            ucIstStundenBrutto.Visible = cbInStunden.Checked;
            ucIstStundenNetto.Visible = cbInStunden.Checked;

            tbSollStunden.Visible = !cbInStunden.Checked;
            tbOffeneStunden.Visible = !cbInStunden.Checked;
            tbPlanStundenBruttoAngebot.Visible = !cbInStunden.Checked;
            tbPlanStundenNettoAngebot.Visible = !cbInStunden.Checked;
            tbPlanStundenBrutto.Visible = !cbInStunden.Checked;
            tbPlanStundenNetto.Visible = !cbInStunden.Checked;
            tbIstStundenBrutto.Visible = !cbInStunden.Checked;
            tbIstStundenNetto.Visible = !cbInStunden.Checked;
        }

        /// <summary>
        /// Double-clicking the value box checks cbInStunden, then moves focus to tbSollStunden.
        /// </summary>
        private void tbSollStunden_DoubleClick(object sender, EventArgs e)
        {
            cbInStunden.Checked = true;
            tbSollStunden.Focus();
        }

        /// <summary>
        /// Loads the selected machine into the editor controls and, if the evaluation is visible,
        /// reloads its month list. First it records which month is currently chosen, so the same
        /// month can be selected again after the reload. When cbAlleMaschinen is checked, that
        /// month comes from lvMAmonat's DateTime tag, formatted the same way as the month column.
        /// Otherwise it comes from the text of lvMaschMonate.
        /// </summary>
        private void lvMaschinen_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbAlleMaschinen.Checked)
            {
                if (lvMAmonat.SelectedItems.Count > 0)
                {
                    this.datumString = Monat2String((DateTime)lvMAmonat.SelectedItems[0].SubItems[chMAmonat.Index].Tag);
                }
            }
            else
            {
                if (lvMaschMonate.SelectedItems.Count > 0)
                {
                    this.datumString = lvMaschMonate.SelectedItems[0].SubItems[chMSmonat.Index].Text;
                }
            }

            // Keeps the previously selected machine so its row can be redrawn below. The
            // visibility handlers change that object directly, so its row may be out of date.
            LEFmaschine aktuelle_auswahl_evtl = this.lefMaschine;

            // isLoading makes the radio and description handlers return early while the controls
            // below are filled.
            this.isLoading = true;

            bool unselected = lvMaschinen.SelectedItems.Count == 0;

            rbMaschAdauto.Protected = unselected;
            rbMaschAdyes.Protected = unselected;
            rbMaschAdno.Protected = unselected;
            rbMaschROauto.Protected = unselected;
            rbMaschROyes.Protected = unselected;
            rbMaschROno.Protected = unselected;
            tbMaschBeschreibung.Protected = unselected;

            // With no selection, both groups fall back to the auto button, the texts are cleared
            // and no machine is current.
            if (unselected)
            {
                rbMaschAdauto.Checked = true;
                rbMaschROauto.Checked = true;
                tbMaschBez.Text = "";
                tbMaschNr.Text = "";
                tbMaschBeschreibung.Text = "";
                this.lefMaschine = null;
            }
            else
            {
                this.lefMaschine = (LEFmaschine)lvMaschinen.SelectedItems[0].Tag;
                // Machines have three visibility states. IMMER maps to yes, NIE to no, and every
                // other value to auto.
                if (this.lefMaschine.SichtbarkeitAdmin == LEFsichtbarkeit.IMMER)
                {
                    rbMaschAdyes.Checked = true;
                }
                else if (this.lefMaschine.SichtbarkeitAdmin == LEFsichtbarkeit.NIE)
                {
                    rbMaschAdno.Checked = true;
                }
                else
                {
                    rbMaschAdauto.Checked = true;
                }
                if (this.lefMaschine.SichtbarkeitReadonly == LEFsichtbarkeit.IMMER)
                {
                    rbMaschROyes.Checked = true;
                }
                else if (this.lefMaschine.SichtbarkeitReadonly == LEFsichtbarkeit.NIE)
                {
                    rbMaschROno.Checked = true;
                }
                else
                {
                    rbMaschROauto.Checked = true;
                }
                tbMaschBez.Text = this.lefMaschine.MaschBez;
                tbMaschNr.Text = this.lefMaschine.MaschNr;
                // Caps the description input at 200 characters before the stored text is assigned.
                tbMaschBeschreibung.MaxLength = 200;
                tbMaschBeschreibung.Text = this.lefMaschine.Beschreibung;
            }

            // Redraws the row of the machine that was selected before this event, which may be the
            // same machine again.
            if (aktuelle_auswahl_evtl != null)
            {
                foreach (ListViewItem lvi in lvMaschinen.Items)
                {
                    if (lvi.Tag == aktuelle_auswahl_evtl)
                    {
                        SetLEFmaschine2Lvi(aktuelle_auswahl_evtl, lvi);
                        break;
                    }
                }
            }

            if (MaschinenauswertungSichtbar)
            {
                this.lvMaschMonate.Items.Clear();

                // The month list is cleared and the evaluation reset even when no machine is
                // selected, so no stale months remain.
                ResetAuswertung(null);

                if (this.lefMaschine != null)
                {
                    // Puts lvMaschMonate.NeuItem first, then adds one row per stored month entry
                    // of this machine. Each row is created with one empty sub-item per column so
                    // that LEFmaschinenMonat2Lvi can index them.
                    lvMaschMonate.Items.Add(lvMaschMonate.NeuItem);
                    foreach (LEFmaschinenMonat lm in LEFmaschinenMonat.LadeEinträge(this.lefMaschine.ID))
                    {
                        ListViewItem lvi = new ListViewItem(new string[lvMaschMonate.Columns.Count]);
                        LEFmaschinenMonat2Lvi(lm, lvi);
                        lvMaschMonate.Items.AddOptimiert(lvi);
                    }

                    lvMaschMonate.Items.ShowAddedListViewItems();
                    lvMaschMonate.SortBy();

                    // At most two passes. The first looks for the previously chosen month string.
                    // If it is missing, datumString is set to the month of the database server's
                    // current date and the search runs again. If that month is also absent,
                    // nothing is selected.
                    for (int durchgang = 0; durchgang < 2; durchgang++)
                    {
                        bool gefunden = false;
                        foreach (ListViewItem lvi in lvMaschMonate.Items)
                        {
                            if (datumString.Equals(lvi.SubItems[chMSmonat.Index].Text))
                            {
                                lvi.Selected = true;
                                lvi.EnsureVisible();
                                gefunden = true;
                                break;
                            }
                        }
                        if (gefunden)
                            break;
                        else
                            datumString = Monat2String(User.Current.Datenbankverbindung.GetDate());
                    }
                }
            }

            // Handlers may react again from here. Clearing cbAlleMaschinen makes the next
            // selection take its month from lvMaschMonate.
            this.isLoading = false;
            cbAlleMaschinen.Checked = false;
        }

        /// <summary>
        /// Fills one month row. The month column keeps the DateTime in its Tag and the target time
        /// in the hours column's Tag. The last column is cost per unit: SollKostenGesamt divided by
        /// the target time converted to unit 13. For example, 1200 total cost over 40 such units
        /// gives 30.00, formatted with "n2".
        /// </summary>
        private void LEFmaschinenMonat2Lvi(LEFmaschinenMonat lm, ListViewItem lvi)
        {
            lvi.Tag = lm;

            lvi.SubItems[chMSmonat.Index].Text = Monat2String(lm.Monat);
            lvi.SubItems[chMSmonat.Index].Tag = lm.Monat;
            lvi.SubItems[chMSkostenM.Index].Text = lm.SollKostenGesamt.ToString("n2");
            lvi.SubItems[chMShsoll.Index].Text = WertEinheit.Time2String(lm.SollZeit, false, 13);
            lvi.SubItems[chMShsoll.Index].Tag = lm.SollZeit;
            // A target time of zero or less shows the literal "0,00" and avoids dividing by zero.
            lvi.SubItems[chMSksoll.Index].Text = (lm.SollZeit.Wert > 0) ? ("" + (lm.SollKostenGesamt / lm.SollZeit.ConvertTo(Einheiten.GetEinheitByID(13), false).Wert).ToString("n2")) : "0,00";
        }

        /// <summary>
        /// In a .NET format string, "/" is replaced by the culture's date separator. The Replace
        /// turns a "." separator back into "/", so the string matches across cultures with that
        /// separator, e.g. a March date gives "03/" followed by the four-digit year.
        /// </summary>
        private string Monat2String(DateTime monat)
        {
            return monat.ToString("MM/yyyy").Replace('.', '/');
        }

        #endregion

        #region ArbeitskraeftePerDoubleClickBearbeiten
        /// <summary>
        /// Loads the selected worker into the editor controls, following the same pattern as the
        /// machine handler. isLoading is set while filling, the radios are protected when nothing
        /// is selected, and the previously selected worker's row is redrawn.
        /// </summary>
        void lvArbeitskräfte_SelectedIndexChanged(object sender, EventArgs e)
        {
            LEFarbeitskraft akAnzeigen = this.lefArbeitskraft;

            this.isLoading = true;

            bool unselected = lvArbeitskräfte.SelectedItems.Count == 0;

            rbAKauto.Protected = unselected;
            rbAKyes.Protected = unselected;
            rbAKno.Protected = unselected;

            // Without a selection, the auto button is chosen, name and number are cleared and no
            // worker is current.
            if (unselected)
            {
                rbAKauto.Checked = true;
                tbAKName.Text = "";
                tbAKNummer.Text = "";
                this.lefArbeitskraft = null;
            }
            else
            {
                this.lefArbeitskraft = (LEFarbeitskraft)lvArbeitskräfte.SelectedItems[0].Tag;

                // IMMER shows as yes, NIE as no, and any other value as auto.
                if (this.lefArbeitskraft.Sichtbarkeit == LEFsichtbarkeit.IMMER)
                {
                    rbAKyes.Checked = true;
                }
                else if (this.lefArbeitskraft.Sichtbarkeit == LEFsichtbarkeit.NIE)
                {
                    rbAKno.Checked = true;
                }
                else
                {
                    rbAKauto.Checked = true;
                }

                tbAKName.Text = this.lefArbeitskraft.ArbeitskraftBez;
                tbAKNummer.Text = this.lefArbeitskraft.ArbeitskraftNr;
            }

            // Redraws the row of the worker that was current before this selection, so changes
            // made through the radio buttons appear in the list.
            if (akAnzeigen != null)
            {
                foreach (ListViewItem lvi in lvArbeitskräfte.Items)
                {
                    if (lvi.Tag == akAnzeigen)
                    {
                        SetLEFarbeitskraft2Lvi(akAnzeigen, lvi);
                        break;
                    }
                }
            }

            this.isLoading = false;
        }

        /// <summary>
        /// The machine radio handlers set a property on this.lefMaschine and do not call Save. They
        /// do nothing while a machine is loading or when none is selected, and only the button that
        /// became checked writes its value. Auto stands for NICHT_ARCHIVIERT.
        /// </summary>
        private void rbMaschAdauto_CheckedChanged(object sender, EventArgs e)
        {
            if (this.isLoading)
                return;

            if (this.lefMaschine == null)
                return;

            if (rbMaschAdauto.Checked)
            {
                this.lefMaschine.SichtbarkeitAdmin = LEFsichtbarkeit.NICHT_ARCHIVIERT;
            }

        }

        /// <summary>
        /// Sets the admin visibility to IMMER once the yes button becomes checked.
        /// </summary>
        private void rbMaschAdyes_CheckedChanged(object sender, EventArgs e)
        {
            if (this.isLoading)
                return;

            if (this.lefMaschine == null)
                return;

            if (rbMaschAdyes.Checked)
            {
                this.lefMaschine.SichtbarkeitAdmin = LEFsichtbarkeit.IMMER;
            }
        }

        /// <summary>
        /// Sets the admin visibility to NIE once the no button becomes checked.
        /// </summary>
        private void rbMaschAdno_CheckedChanged(object sender, EventArgs e)
        {
            if (this.isLoading)
                return;

            if (this.lefMaschine == null)
                return;

            if (rbMaschAdno.Checked)
            {
                this.lefMaschine.SichtbarkeitAdmin = LEFsichtbarkeit.NIE;
            }
        }

        /// <summary>
        /// Auto in the read-only group stores NICHT_ARCHIVIERT. The isLoading and null checks have
        /// the same purpose as in the admin handlers.
        /// </summary>
        private void rbMaschROauto_CheckedChanged(object sender, EventArgs e)
        {
            if (this.isLoading)
                return;

            if (this.lefMaschine == null)
                return;

            if (rbMaschROauto.Checked)
            {
                this.lefMaschine.SichtbarkeitReadonly = LEFsichtbarkeit.NICHT_ARCHIVIERT;
            }
        }

        /// <summary>
        /// Sets the read-only visibility to IMMER when yes becomes checked.
        /// </summary>
        private void rbMaschROyes_CheckedChanged(object sender, EventArgs e)
        {
            if (this.isLoading)
                return;

            if (this.lefMaschine == null)
                return;

            if (rbMaschROyes.Checked)
            {
                this.lefMaschine.SichtbarkeitReadonly = LEFsichtbarkeit.IMMER;
            }
        }

        /// <summary>
        /// Sets the read-only visibility to NIE when no becomes checked.
        /// </summary>
        private void rbMaschROno_CheckedChanged(object sender, EventArgs e)
        {
            if (this.isLoading)
                return;

            if (this.lefMaschine == null)
                return;

            if (rbMaschROno.Checked)
            {
                this.lefMaschine.SichtbarkeitReadonly = LEFsichtbarkeit.NIE;
            }
        }

        /// <summary>
        /// Copies the description into the machine object as typed, without trimming. Nothing
        /// happens during loading or when no machine is selected.
        /// </summary>
        private void tbMaschBeschreibung_Leave(object sender, EventArgs e)
        {
            if (this.isLoading)
                return;

            if (this.lefMaschine == null)
                return;
            this.lefMaschine.Beschreibung = tbMaschBeschreibung.Text;
        }

        /// <summary>
        /// The worker handlers follow the machine rules for a single visibility property. Auto maps
        /// to NICHT_ARCHIVIERT, and nothing is written while loading or without a selected worker.
        /// </summary>
        private void rbAKauto_CheckedChanged(object sender, EventArgs e)
        {
            if (this.isLoading)
                return;

            if (this.lefArbeitskraft == null)
                return;

            if (rbAKauto.Checked)
            {
                this.lefArbeitskraft.Sichtbarkeit = LEFsichtbarkeit.NICHT_ARCHIVIERT;
            }

        }

        /// <summary>
        /// Sets the worker's visibility to IMMER when yes becomes checked.
        /// </summary>
        private void rbAKyes_CheckedChanged(object sender, EventArgs e)
        {
            if (this.isLoading)
                return;

            if (this.lefArbeitskraft == null)
                return;

            if (rbAKyes.Checked)
            {
                this.lefArbeitskraft.Sichtbarkeit = LEFsichtbarkeit.IMMER;
            }
        }

        /// <summary>
        /// Sets the worker's visibility to NIE when no becomes checked.
        /// </summary>
        private void rbAKno_CheckedChanged(object sender, EventArgs e)
        {
            if (this.isLoading)
                return;

            if (this.lefArbeitskraft == null)
                return;

            if (rbAKno.Checked)
            {
                this.lefArbeitskraft.Sichtbarkeit = LEFsichtbarkeit.NIE;
            }
        }
        #endregion
    }
}
