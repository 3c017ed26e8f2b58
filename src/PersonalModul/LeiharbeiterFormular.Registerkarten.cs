/*
 * Loads each tab of the form from the shared leiharbeiter record on demand, keeps the shift-model
 * history list in step with that record, and locks tab controls when the current user lacks write
 * permission. Each InitTab method copies record values into the controls once and then sets its
 * loaded flag, so later calls do nothing until ResetTabPageFlags clears the flags. Each tab's
 * Enter handler first stores a role code in aktRolle and then applies protection, which checks
 * that code against User.Current. Shift-model list events lead to SchichtmodellNeu,
 * SchichtmodellBearbeiten or SchichtmodellLöschen, and a deletion reloads the list through
 * LadenSchichtModell. The date and supplier handlers either check the input or mark the record
 * modified and refresh the buttons.
 */
#region

using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Benutzerverwaltung;
using Betriebskalender;
using Betriebskalender.SchichtModell;
using FiBuModul;
using Unternehmensstruktur;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Interface;
using CallaTia;

#endregion

namespace PersonalModul
{
    public partial class LeiharbeiterFormular : FenvitoBaseForm
    {
        /// <summary>
        /// Deletes the selected shift-model history entry after the user confirms, then rebuilds
        /// the list. Nothing happens unless an item is selected and its Tag holds the
        /// SchichtModellHistorySet that LadenSchichtModell attaches to every item it creates.
        /// </summary>
        private void SchichtmodellLöschen()
        {
            if (lvSchichtModell.SelectedItems.Count == 0 || lvSchichtModell.SelectedItems[0].Tag == null)
                return;
            // When the list holds exactly two items, deletion is refused with a warning and no
            // confirmation prompt is shown.
            if (lvSchichtModell.Items.Count == 2)
            {
                MessageBox.Show(this, Fenvito.Globalization.Sprachtools.Translate("Die Schichtmodellvoreinstellung darf nicht gelöscht werden."), Fenvito.Globalization.Sprachtools.Translate("Achtung"), MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                return;
            }
            int nr = 0;

            // The prompt appears only in edit mode, with the delete button enabled and the list
            // focused; in any other case the method returns without doing anything.
            if (editiermodus && buLöschen.Enabled && lvSchichtModell.Focused)
            {
                DialogResult result = MessageBox.Show(this, Fenvito.Globalization.Sprachtools.Translate("Dieses Schichtmodell wirklich löschen?"), Fenvito.Globalization.Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo,
                                                      MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.Yes)
                {
                    // The record removes the entry by the history-set ID read from the item's Tag.
                    // The list is then reloaded, so the remaining positions are numbered again
                    // from 1.
                    nr = ((SchichtModellHistorySet)lvSchichtModell.SelectedItems[0].Tag).SchichtModellHistorySetID;
                    leiharbeiter.SchichtModellLoeschen(nr);
                    LadenSchichtModell();
                }
            }
        }

        /// <summary>
        /// In edit mode, refills the shift-type combo box when the shift model changes, using the
        /// record's entry date as the reference date.
        /// </summary>
        private void ucSM_ContentChanged(object sender, EventArgs e)
        {
            if (editiermodus)
            {
                try
                {
                    // The "no structure" hint is hidden first, so it also stays hidden when the
                    // entry-date check below fails.
                    laKeinAufbau.Visible = false;
                    // The shift type list depends on the entry date; without one the error is
                    // reported through FenvitoEvents.Notification instead of propagating, and the
                    // hint label stays hidden.
                    if (leiharbeiter.EintrittsDatum == null)
                    {
                        throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Bitte geben Sie ein Eintrittsdatum ein!"));
                    }
                    // When no model is selected, the combo box keeps its current items.
                    if (ucSM.SchichtModell != null)
                    {
                        cobSchichtArtAusfuellung(ucSM.SchichtModell.ID, leiharbeiter.EintrittsDatum.Date);
                    }
                }
                catch (ApplicationException exc)
                {
                    FenvitoEvents.Notification(exc, Fenvito.Globalization.Sprachtools.Translate("Eingabefehler"));
                }
            }
        }

        /// <summary>
        /// Does the same refill as ucSM_ContentChanged, but it runs on the entry-date picker and
        /// uses the picker's own value rather than the record's, so the list follows a new date
        /// before it is saved. It is skipped while the picker is protected.
        /// </summary>
        private void dateEintritt_ContentChanged(object sender, EventArgs e)
        {
            if (!dateEintritt.Protected)
            {
                laKeinAufbau.Visible = false;

                // Both a model and a date are needed; if either is missing, the method only hides
                // the hint.
                if (ucSM.SchichtModell != null && dateEintritt.FenvitoValue != null)
                {
                    cobSchichtArtAusfuellung(ucSM.SchichtModell.ID, dateEintritt.FenvitoValue.Date);
                }
            }
        }

        /// <summary>
        /// Rebuilds the shift-model history list from the record's table, with one item per row,
        /// numbered from 1 in table order.
        /// </summary>
        protected void LadenSchichtModell()
        {
            lvSchichtModell.Empty();
            FenvitoDataTable dtLvSchicht = leiharbeiter.DataTableLvSchichtModell();
            int pos = 1;
            foreach (FenvitoDataRow r0 in dtLvSchicht)
            {
                // Each item starts with one empty string per column, so every SubItems index below
                // can be reached through its column header's Index, whatever order the columns are
                // in.
                System.Windows.Forms.ListViewItem lvi0 = new System.Windows.Forms.ListViewItem(new string[lvSchichtModell.Columns.Count]);
                SchichtModellHistorySet si0 = new SchichtModellHistorySet();
                SchichtModell smi0 = new SchichtModell(true);
                smi0.Nummer = r0.GetString("aModellNummer");
                smi0.Bezeichnung = r0.GetString("aBezeichnung");
                smi0.ID = r0.GetInt32("SchichtModellID");
                si0.SchichtModellHistorySetID = r0.GetInt32("SchichtModellHistorySetID");
                // The set ID is taken from the record, not from the row, so every entry in the
                // list shares the same master-data set.
                si0.SchichtModellSetID = leiharbeiter.SchichtmodellsetID; //ID der Stammdaten
                si0.Eintrittsdatum = r0.GetFenvitoDate("Eintrittsdatum");
                si0.Austrittsdatum = r0.GetFenvitoDate("Austrittsdatum");
                si0.Anfangsschicht = r0.GetString("Anfangsschicht");
                si0.ArbeitsplatzID = r0.GetNullsafeInt("ArbeitsplatzID");
                si0.AktSchichtModell = smi0;
                // The Tag carries the history set, so handlers such as SchichtmodellLöschen can
                // read IDs from the selected item without reading the table again.
                lvi0.Tag = si0;
                lvi0.SubItems[chPos.Index].Text = pos.ToString();
                lvi0.SubItems[chName.Index].Text = r0.GetString("aBezeichnung");
                lvi0.SubItems[chDVon.Index].Text = r0.GetFenvitoDate("Eintrittsdatum").Date.ToShortDateString();
                // The exit date is optional; when it is missing, its column stays empty.
                if (r0.GetFenvitoDate("Austrittsdatum") != null)
                {
                    lvi0.SubItems[chDBis.Index].Text = Fenvito.Globalization.Sprachtools.Translate("{0}", r0.GetFenvitoDate("Austrittsdatum").Date.ToShortDateString());
                }
                lvi0.SubItems[chSchichtmodellNr.Index].Text = r0.GetString("aModellNummer");
                lvi0.SubItems[chAnfangsschicht.Index].Text = r0.GetString("Anfangsschicht");
                lvi0.SubItems[chArbeitsplatz.Index].Text = r0.GetString("Arbeitsplatz");
                lvSchichtModell.Items.Add(lvi0);
                pos += 1;
            }
        }

        #region SchichtMOdell

        //Groupbox
        private void PlanungGroupBox_GotFocus(object sender, EventArgs e)
        {
            // The focus handlers do nothing until a record is loaded.
            if (leiharbeiter == null)
                return;
            // Only one group box is shown as active at a time. When the planning box gains focus,
            // the others are deactivated before the buttons are refreshed for the new context.
            ucSuchPanel.PersonalGroupBox.Activated = false;
            AusleiheGroupBox.Activated = false;
            QualiGroupBox.Activated = false;
            PlanungGroupBox.Activated = true;
            UpdateButtons();
        }

        private void PlanungGroupBox_LostFocus(object sender, EventArgs e)
        {
            if (leiharbeiter == null)
                return;
            // When the planning box loses focus, the active state goes back to the personnel group
            // box of the search panel.
            ucSuchPanel.PersonalGroupBox.Activated = true;
            AusleiheGroupBox.Activated = false;
            QualiGroupBox.Activated = false;
            PlanungGroupBox.Activated = false;
            UpdateButtons();
        }

        //ListView
        private void lvSchichtModell_SelectedIndexChanged(object sender, EventArgs e) 
        {
            // The buttons are refreshed on every selection change.
            UpdateButtons();
        }

        private void lvSchichtModell_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            SchichtmodellNeu();
        }

        private void lvSchichtModell_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            // Editing is offered only in edit mode. Adding and deleting rely on their own checks.
            if (!editiermodus)
                return;
            SchichtmodellBearbeiten();
        }

        private void lvSchichtModell_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            SchichtmodellLöschen();
        }
        #endregion

        private void cbPPS_CheckedChanged(object sender, EventArgs e)
        {
        }
        
        private void ucLieferantenPicker_ContentChanged(object sender, EventArgs e)
        {
            // The record is marked modified only when the picker's supplier ID differs from the
            // stored one, so picking the same supplier again leaves the record unchanged.
            // ContentChanged and Validated run the same test, so whichever fires first records the
            // change.
            if (leiharbeiter != null &&
                ((ILieferantenPicker)ucLieferantenPicker).LieferantID != leiharbeiter.LieferantID)
            {
                leiharbeiter.SetModified();
                UpdateButtons();
            }
        }

        private void ucLieferantenPicker_Validated(object sender, EventArgs e)
        {
            if (leiharbeiter != null &&
                ((ILieferantenPicker)ucLieferantenPicker).LieferantID != leiharbeiter.LieferantID)
            {
                leiharbeiter.SetModified();
                UpdateButtons();
            }
        }

        /// <summary>
        /// Rejects an entry date that is later than the exit date: the entry field is cleared and
        /// the message goes out through FenvitoEvents.Notification. For example, an entry on the
        /// 10th and an exit on the 1st of the same month clears the entry. e.Cancel is not set, so
        /// focus may still leave the field.
        /// </summary>
        private void dateEintritt_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                // The check runs only when both pickers hold a value, so an empty field is
                // accepted.
                if (dateEintritt.FenvitoValue != null &&
                    dateAustritt.FenvitoValue != null &&
                    dateEintritt.FenvitoValue.Date > dateAustritt.FenvitoValue.Date
                    )
                {
                    dateEintritt.FenvitoValue = null;
                    throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDas Austrittsdatum liegt vor dem Eintrittsdatum."));
                }
            }
            catch (ApplicationException exc)
            {
                FenvitoEvents.Notification(exc, Fenvito.Globalization.Sprachtools.Translate("Eingabefehler"));
            }
        }

        /// <summary>
        /// Works like dateEintritt_Validating, but clears the exit date, which is the field the
        /// user just changed.
        /// </summary>
        private void dateAustritt_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                if (dateEintritt.FenvitoValue != null &&
                    dateAustritt.FenvitoValue != null &&
                    dateEintritt.FenvitoValue.Date > dateAustritt.FenvitoValue.Date
                    )
                {
                    dateAustritt.FenvitoValue = null;
                    throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDas Austrittsdatum liegt vor dem Eintrittsdatum."));
                }
            }
            catch (ApplicationException exc)
            {
                FenvitoEvents.Notification(exc, Fenvito.Globalization.Sprachtools.Translate("Eingabefehler"));
            }
        }

        /// <summary>
        /// Copies the area code from the address pop-up into the private phone and fax area-code
        /// fields. It fills only fields that are still empty, so values the user typed are kept.
        /// </summary>
        private void PopUp_ModifiedChanged(object sender, EventArgs e)
        {
            if (cobPrivVorw.Text == "")
            {
                cobPrivVorw.Text = ucAnschrift.PopUp.Vorwahl.Text;
            }
            if (cobPrivFaxVorw.Text == "")
            {
                cobPrivFaxVorw.Text = ucAnschrift.PopUp.Vorwahl.Text;
            }
        }

        /// <summary>
        /// Fills the time-tracking tab once: the shift model, shift type, history list, overtime
        /// limit and qualifications.
        /// </summary>
        private void InitTabZeiterfassung()
        {
            if (tabZeiterfassungLoaded)
                return;
            // The model is assigned to ucSM before the combo box is filled, because the fill reads
            // the ID from ucSM.SchichtModell.
            ucSM.SchichtModell = leiharbeiter.AktSchichtModell;
            laKeinAufbau.Visible = false;
            if (leiharbeiter.AktSchichtModell != null)
            {
                cobSchichtArtAusfuellung(ucSM.SchichtModell.ID, leiharbeiter.EintrittsDatum.Date);
                // The shift type is preselected only after the combo box has been filled for the
                // current model.
                if (leiharbeiter.Schicht != null)
                {
                    cobSchichtArt.Text = leiharbeiter.Schicht.Bezeichnung;
                }
            }
            // In edit mode with no current model, leftover shift types are removed so that none
            // can be chosen.
            if (leiharbeiter.AktSchichtModell == null && editiermodus)
            {
                cobSchichtArt.Items.Clear();
            }
            LadenSchichtModell();
            tbÜberstunden.Value = leiharbeiter.MaxÜberstunden;
            QualifikationLaden();
            tabZeiterfassungLoaded = true;
        }

        private void InitTabPersonal()
        {
            if (tabPersonalLoaded)
                return;
            tbNachname.Text = leiharbeiter.Name;
            tbVorname.Text = leiharbeiter.Vorname;
            tbMatchcode.Text = leiharbeiter.Matchcode;
            tbLeiharbeiterNummer.Text = leiharbeiter.Nummer.ToString();
            cobAnrede.Text = leiharbeiter.Anrede;
            cobTitel.Text = leiharbeiter.Titel;
            cobFunktion.Text = leiharbeiter.Funktion;
            cobPersonenGruppe.Text = leiharbeiter.Personengruppe;
            cbPPS.Checked = leiharbeiter.ArbeitskraftPPS;
            cobVorw.Text = leiharbeiter.Vorw;
            tbTel.Text = leiharbeiter.Tel;
            cobFaxVorw.Text = leiharbeiter.FaxVorw;
            tbFax.Text = leiharbeiter.Fax;
            cobPagerVorw.Text = leiharbeiter.PagerVorw;
            tbPager.Text = leiharbeiter.Pager;
            cobHandyVorw.Text = leiharbeiter.HandyVorw;
            tbHandy.Text = leiharbeiter.Handy;
            tbEmail.Text = leiharbeiter.Email;
            linkEmail.Datensatz = leiharbeiter;
            linkEmailPriv.Datensatz = leiharbeiter;
            // A supplier ID that DatensatzToolkit.IsValidID rejects is passed to the picker as -1.
            if (DatensatzToolkit.IsValidID(leiharbeiter.LieferantID))
            {
                ((ILieferantenPicker)ucLieferantenPicker).LieferantID = leiharbeiter.LieferantID;
            }
            else
            {
                ((ILieferantenPicker)ucLieferantenPicker).LieferantID = -1;
            }
            tbLieferantPersNr.Text = leiharbeiter.lieferantPersNr.ToString();
            // When the record holds no category list in memory, the list is taken from
            // KategorienListeLaden instead.
            if (leiharbeiter.KategorienListe == null)
            {
                ucKategorienListe.KategorienListe = leiharbeiter.KategorienListeLaden;
            }
            else
            {
                ucKategorienListe.KategorienListe = leiharbeiter.KategorienListe;
            }
            passbild.ImageData = leiharbeiter.ImageData;
            ucBereich.Bereich = leiharbeiter.Bereich;
            tabPersonalLoaded = true;
        }

        private void InitTabVertrauliches()
        {
            if (tabVertraulichesLoaded)
                return;
            cobPrivVorw.Text = leiharbeiter.PrivVorw;
            tbPrivTel.Text = leiharbeiter.PrivTel;
            cobPrivFaxVorw.Text = leiharbeiter.PrivFaxVorw;
            tbPrivFax.Text = leiharbeiter.PrivFax;
            cobPrivPagerVorw.Text = leiharbeiter.PrivPagerVorw;
            tbPrivPager.Text = leiharbeiter.PrivPager;
            tbPrivHandy.Text = leiharbeiter.PrivHandy;
            tbPrivEmail.Text = leiharbeiter.PrivEmail;
            tbWeb.Text = leiharbeiter.Web;
            cobPrivHandyVorw.Text = leiharbeiter.PrivHandyVorw;
            // Dates that are null or DateTime.MinValue are not written, so the pickers keep
            // whatever value they held before.
            if (leiharbeiter.EintrittsDatum != null &&
                leiharbeiter.EintrittsDatum != DateTime.MinValue)
            {
                dateEintritt.FenvitoValue = leiharbeiter.EintrittsDatum;
            }
            if (leiharbeiter.AustrittsDatum != null &&
                leiharbeiter.AustrittsDatum != DateTime.MinValue)
            {
                dateAustritt.FenvitoValue = leiharbeiter.AustrittsDatum;
            }
            cobAustrittsGrund.Text = leiharbeiter.AustrittsGrund;
            ucAnschrift.Anschrift = leiharbeiter.Anschrift;
            tabVertraulichesLoaded = true;
        }

        private void InitTabKontakte()
        {
            if (tabKontakteLoaded)
                return;
            termine.TeilnehmerID = leiharbeiter.ID;
            kontakte.TeilnehmerID = leiharbeiter.ID;
            tabKontakteLoaded = true;
        }

        /// <summary>
        /// Fills the billing tab once. The cost rate is shown both per hour and per minute,
        /// converted by a factor of 60 from the unit stored in KostenPro.
        /// </summary>
        private void InitTabFakturadaten()
        {
            if (tabFakturadatenLoaded)
                return;
            ucKstPicker.Kostenstelle = leiharbeiter.AktKostenstelle;
            ucKtrPicker.Kostenstelle = leiharbeiter.AktKostenträger;
            tbSozialversicherungsnummer.Text = leiharbeiter.SozialversNr;
            // A stored hourly rate of 120 shows as 2 per minute, and a stored minute rate of 2
            // shows as 120 per hour. For any other unit, neither field is set.
            if (leiharbeiter.KostenPro == Kostensatzeinheit.Stunde)
            {
                tbKostensatz.Value = leiharbeiter.Kostensatz;
                tbLohnkosten_min.Value = leiharbeiter.Kostensatz / 60;
            }
            if (leiharbeiter.KostenPro == Kostensatzeinheit.Minute)
            {
                tbLohnkosten_min.Value = leiharbeiter.Kostensatz;
                tbKostensatz.Value = leiharbeiter.Kostensatz * 60;
            }
            cobKostenPro.SelectedItem = leiharbeiter.KostenPro;
            AusstattungsListeFüllen();
            tabFakturadatenLoaded = true;
        }

        private void InitTabDokumente()
        {
            if (tabDokumenteLoaded)
                return;
            // The document control is bound to the record's ID and its displayed number.
            docControl1.Activate(leiharbeiter.LeihArbID, leiharbeiter.Nummer.ToString());
            tbText.Text = leiharbeiter.Text;
            tabDokumenteLoaded = true;
        }

        /// <summary>
        /// Clearing all six flags makes every InitTab method reload its tab from the record the
        /// next time it is called.
        /// </summary>
        private void ResetTabPageFlags()
        {
            tabDokumenteLoaded = false;
            tabFakturadatenLoaded = false;
            tabKontakteLoaded = false;
            tabVertraulichesLoaded = false;
            tabPersonalLoaded = false;
            tabZeiterfassungLoaded = false;
        }

        private void tabPagePersonal_Enter(object sender, EventArgs e)
        {
            // Each tab has its own role code. It must be stored in aktRolle before the protection
            // method runs, because that method checks write permission for aktRolle.
            aktRolle = "A9";
            tabPagePersonalSchreibgeschützt();
        }

        private void tabPageZeiterfassung_Enter(object sender, EventArgs e)
        {
            aktRolle = "AA";
            tabPageZeiterfassungSchreibgeschützt();
        }

        private void tabPageKontakte_Enter(object sender, EventArgs e)
        {
            aktRolle = "AC";
            tabPageKontakteSchreibgeschützt();
        }

        /// <summary>
        /// The billing tab applies its protection directly here instead of through a separate
        /// method, locking the lending list, the cost pickers and the rate fields.
        /// </summary>
        private void tabPageFakturadaten_Enter(object sender, EventArgs e)
        {
            aktRolle = "AB";
            ButtonsAnpassen(ucSuchPanel.ActiveListView, buBearbeiten);
            if (!User.Current.RolePermission(aktRolle, RoleAccess.Write))
            {
                lvAusleihe.Protected = true;
                ucKtrPicker.Protected = true;
                ucKstPicker.Protected = true;
                tbLohnkosten_min.Protected = true;
                tbSozialversicherungsnummer.Protected = true;
                tbKostensatz.Protected = true;
            }
        }

        private void tabPageDokumente_Enter(object sender, EventArgs e)
        {
            aktRolle = "AF";
            tabPageDokumenteSchreibgeschützt();
        }

        private void tabPageVertrauliches_Enter(object sender, EventArgs e)
        {
            aktRolle = "AD";
            tabPageVertraulichesSchreibgeschützt();
        }

        /// <summary>
        /// Adjusts the buttons for the active list first. Then, if the user has no write permission
        /// for aktRolle, it locks all private contact, address and entry/exit fields. These
        /// protection methods only switch Protected on; none of them switches it back off.
        /// </summary>
        protected void tabPageVertraulichesSchreibgeschützt()
        {
            ButtonsAnpassen(ucSuchPanel.ActiveListView, buBearbeiten);
            if (!User.Current.RolePermission(aktRolle, RoleAccess.Write))
            {
                tbPrivHandy.Protected = true;
                cobPrivVorw.Protected = true;
                tbPrivFax.Protected = true;
                tbWeb.Protected = true;
                tbPrivEmail.Protected = true;
                tbPrivTel.Protected = true;
                cobPrivPagerVorw.Protected = true;
                linkEmailPriv.Protected = true;
                linkWeb.Protected = true;
                tbPrivPager.Protected = true;
                cobPrivFaxVorw.Protected = true;
                cobPrivHandyVorw.Protected = true;
                ucAnschrift.Protected = true;
                dateAustritt.Protected = true;
                dateEintritt.Protected = true;
                cobAustrittsGrund.Protected = true;
            }
        }

        /// <summary>
        /// Without write permission, the document control and the free text are locked.
        /// </summary>
        protected void tabPageDokumenteSchreibgeschützt()
        {
            ButtonsAnpassen(ucSuchPanel.ActiveListView, buBearbeiten);
            if (!User.Current.RolePermission(aktRolle, RoleAccess.Write))
            {
                docControl1.Protected = true;
                tbText.Protected = true;
            }
        }

        protected void tabPageKontakteSchreibgeschützt()
        {
            ButtonsAnpassen(ucSuchPanel.ActiveListView, buBearbeiten);
            // The appointment and contact controls are locked through IProtectableControl.
            if (!User.Current.RolePermission(aktRolle, RoleAccess.Write))
            {
                ((IProtectableControl)ucTermine).Protected = true;
                ((IProtectableControl)objKontakte).Protected = true;
            }
        }

        /// <summary>
        /// Without write permission, locks the qualification and shift-model lists, the overtime
        /// limit, the shift type and the model picker.
        /// </summary>
        protected void tabPageZeiterfassungSchreibgeschützt()
        {
            ButtonsAnpassen(ucSuchPanel.ActiveListView, buBearbeiten);
            if (!User.Current.RolePermission(aktRolle, RoleAccess.Write))
            {
                lvQualifikation.Protected = true;
                lvSchichtModell.Protected = true;
                tbÜberstunden.Protected = true;
                cobSchichtArt.Protected = true;
                ucSM.Protected = true;
            }
        }

        /// <summary>
        /// If the user may not write under aktRolle, locks every personnel-data field, including
        /// the supplier picker and the supplier personnel number.
        /// </summary>
        protected void tabPagePersonalSchreibgeschützt()
        {
            ButtonsAnpassen(ucSuchPanel.ActiveListView, buBearbeiten);
            if (!User.Current.RolePermission(aktRolle, RoleAccess.Write))
            {
                ucKategorienListe.Protected = true;
                tbEmail.Protected = true;
                cobPagerVorw.Protected = true;
                cobFaxVorw.Protected = true;
                cobHandyVorw.Protected = true;
                cobVorw.Protected = true;
                tbPager.Protected = true;
                tbHandy.Protected = true;
                tbFax.Protected = true;
                tbTel.Protected = true;
                linkEmail.Protected = true;
                ucBereich.Protected = true;
                cbPPS.Protected = true;
                tbLeiharbeiterNummer.Protected = true;
                tbMatchcode.Protected = true;
                passbild.Protected = true;
                cobPersonenGruppe.Protected = true;
                cobFunktion.Protected = true;
                cobTitel.Protected = true;
                cobAnrede.Protected = true;
                tbVorname.Protected = true;
                tbNachname.Protected = true;
                linkEmailPriv.Protected = true;
                ucLieferantenPicker.Protected = true;
                tbLieferantPersNr.Protected = true;
                ucKategorienListe.Protected = true;
                ucBereich.Protected = true;
            }
        }
    }
}
