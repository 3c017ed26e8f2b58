/*
 * Handles the events of the dialog that adds or edits one work step position (techPos) of the
 * technology aktTechnologie. Validating the work step selector decides which Arbeitsgang the
 * position uses. For a new position, it replaces techPos with a fresh position when needed, copies
 * the work step and initializes every tab from it, so the other handlers assume this ran first.
 * Other handlers import bill-of-material lines into material positions inside one database
 * transaction, lazily load the outside-service price requests, total the supplied articles, and
 * add or remove condition links to other positions. State shared between handlers includes
 * techPos, letzterArbeitsgang (the last accepted work step), zeitenLaden and PreisanfragenGeladen.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using Benutzerverwaltung;
using BelegeModul;
using WindowsControlLibrary;
using StücklistenModul;
using ArtikelModul;
using EinkaufsModul;
using PPS.Fertigungsaufträge.Fremdleistung;
using PPS.Planung.Arbeitsgänge;
using PPS.Fertigungsaufträge;
using Fenvito.Globalization;

namespace PPS.Planung.Technologien
{
    public partial class TechArbeitsgangAddDlg : FenvitoBaseDialog
    {
        /// <summary>
        /// Repeats the bill-of-material dialog until it returns something other than Yes, so Yes
        /// imports a list and then offers another, OK imports once, and any other result imports
        /// nothing. It does nothing for positions without an own-production part.
        /// </summary>
        private void miStückliste_Click(object sender, EventArgs e)
        {
            if (techPos.Arbeitsgang == null ||
                techPos.Arbeitsgang.Eigenleistung == null)
                return;

            // One connection is used for every pass, and each import opens and closes its own
            // transaction on it.
            DB_Connection User_DB = User.Current.Datenbankverbindung;

            DialogResult what;
            do {
                AGStücklistenDialog frm =
                    new AGStücklistenDialog(techPos.Arbeitsgang);

                what = frm.ShowDialog(this);

                if (DialogResult.OK == what || DialogResult.Yes == what)
                {
                    // Flattens the chosen bill into article quantities using the dialog's variable
                    // and fixed quantity factors and its sub-list setting.
                    List<StücklistenModul.ArtikelMenge> matList =
                        frm.Stückliste.ZuStammartikelliste(frm.MengeVarPPSundVKE, frm.MengeFixPPSundVKE,
                                                           false, frm.Unterstücklisten);

                    // An empty result only starts the log with a warning; the loop then runs zero
                    // times, the transaction is committed, and the summary reports 0 and 0.
                    string vMsg = matList.Count == 0 ? Sprachtools.Translate("Aus der Stückliste konnten keine Artikel übertragen werden. \r\nStellen Sie sicher, dass die Stückliste keine Lieferantenbeistellungen enthält und nicht leer ist.") + "\r\n" : "";

                    try
                    {
                        ProgressDialogAsync.StartProgressbar(base.Owner, Fenvito.Globalization.Sprachtools.Translate("Importierte Stückliste") + " " + frm.Stückliste.SL_Nummer + "...");

                        // Every mp.Update of this import runs in this transaction, so an exception
                        // on any line rolls back the writes of all lines of this import.
                        User_DB.BeginTransaction();
                        // ok counts positions reported as inserted and gä counts positions whose
                        // quantity was raised; both appear in the summary.
                        int ok = 0;
                        int gä = 0;

                        MaterialPosition mp;
                        string errMsg;
                        foreach (StücklistenModul.ArtikelMenge matZ in matList)
                        {
                            mp = null;

                            // A line whose variable plus fixed quantity is 0 is only logged, and
                            // neither counter changes.
                            if (0 == matZ.MengeVarVKE + matZ.MengeFixVKE)
                            {
                                vMsg += matZ.Meldungspräfix + Sprachtools.Translate("Menge ist 0") + "\r\n";
                                continue;
                            }

                            bool isNew = false;
                            // Takes the first existing material position with the same article ID.
                            // For IDs of 1 or below, the article description must also equal the
                            // position's direct article description, so different free-text
                            // articles stay separate positions.
                            foreach (MaterialPosition posMat in techPos.MaterialCollection)
                            {
                                if (null != posMat.Artikel
                                    && posMat.Artikel.ID == matZ.Artikel.ID
                                    && (matZ.Artikel.ID > 1 || matZ.Artikel.Bezeichnung == posMat.DirektArtikelBezeichnung))
                                {
                                    mp = posMat;

                                    // A match that is queued in zuLöschendeMatPositionen is
                                    // revived and reinitialized like a new one, and isNew stays
                                    // false, so it is logged as inserted and counted in ok. A live
                                    // match sets isNew, meaning its quantity is raised and counted
                                    // in gä.
                                    if ((matZ.Artikel.ID > 1) && zuLöschendeMatPositionen.ContainsKey(posMat.VariantenID))
                                    {
                                        LöschVorbereitungRückgängig(mp);

                                        mp.InitArtikel(matZ.Artikel, frm.Bezug, frm.IstOptional);
                                        mp.IsKundenbeistellung = matZ.IstKundenbeistellung;
                                        mp.LagerplatzID = mp.LagerplatzIDVerifizieren();
                                    }
                                    else
                                        isNew = true;

                                    break;
                                }
                            }

                            // Reset for each line, so each line appends only its own error text at
                            // the end of the loop body.
                            errMsg = "";
                            // Without a match, a new position is created for this techPos. It is
                            // saved and counted only if AddiereArtikelMenge accepts the quantity;
                            // otherwise only errMsg is logged.
                            if (mp == null)
                            {
                                mp = new MaterialPosition(this.TechPos, matZ.Artikel.ID);
                                mp.InitArtikel(matZ.Artikel, frm.Bezug, frm.IstOptional);
                                mp.IsKundenbeistellung = matZ.IstKundenbeistellung;
                                mp.LagerplatzID = mp.LagerplatzIDVerifizieren();
                                mp.Bemerkung = matZ.Bemerkung;

                                if (mp.AddiereArtikelMenge(matZ, frm.Bezug, frm.AusbringmengeAG, frm.IstOptional,
                                                           out errMsg))
                                {
                                    mp.Update();
                                    ok++;
                                    if (matZ.MengeVarVKE > 0)
                                        vMsg += matZ.Meldungspräfix +
                                                Sprachtools.Translate("Var. Menge {0} eingefügt", matZ.MengeVarPPS.ToString(anzahlNachkomma))
                                            + "\r\n";
                                    if (matZ.MengeFixVKE > 0)
                                        vMsg += matZ.Meldungspräfix +
                                                Sprachtools.Translate("Fixe Menge {0} eingefügt", matZ.MengeFixPPS.ToString(anzahlNachkomma))
                                            + "\r\n";
                                }
                            }
                            else if (mp.AddiereArtikelMenge(matZ, frm.Bezug, frm.AusbringmengeAG, frm.IstOptional, out errMsg))
                            {
                                // Merges remarks: a blank existing remark is replaced, a non-empty
                                // new remark is appended on its own line, and an empty new remark
                                // leaves the old one unchanged.
                                if (mp.Bemerkung.Trim() == "")
                                    mp.Bemerkung = matZ.Bemerkung;
                                else if (matZ.Bemerkung != "")
                                    mp.Bemerkung = mp.Bemerkung + "\r\n" + matZ.Bemerkung;
                                mp.Update();

                                // The raise messages show the amount added from the bill and the
                                // position's resulting quantity after AddiereArtikelMenge.
                                if (isNew)
                                {
                                    gä++;
                                    if (matZ.MengeVarVKE > 0)
                                        vMsg += matZ.Meldungspräfix +
                                                Sprachtools.Translate("Var. Menge um {0} auf {1} erhöht",
                                                                      matZ.MengeVarPPS.ToString(anzahlNachkomma),
                                                                      mp.MengeVar.ToString(anzahlNachkomma)) + "\r\n";
                                    if (matZ.MengeFixVKE > 0)
                                        vMsg += matZ.Meldungspräfix +
                                                Sprachtools.Translate("Fixe Menge um {0} auf {1} erhöht",
                                                                      matZ.MengeFixPPS.ToString(anzahlNachkomma),
                                                                      mp.MengeFix.ToString(anzahlNachkomma)) + "\r\n";
                                }
                                else
                                {
                                    ok++;
                                    if (matZ.MengeVarVKE > 0)
                                        vMsg += matZ.Meldungspräfix +
                                                Sprachtools.Translate("Var. Menge {0} eingefügt", matZ.MengeVarPPS.ToString(anzahlNachkomma))
                                            + "\r\n";
                                    if (matZ.MengeFixVKE > 0)
                                        vMsg += matZ.Meldungspräfix +
                                                Sprachtools.Translate("Fixe Menge {0} eingefügt", matZ.MengeFixPPS.ToString(anzahlNachkomma))
                                            + "\r\n";
                                }
                            }

                            vMsg += errMsg;
                        }
                        // Commits only after every line was processed, then reloads the material
                        // list so it shows the saved positions.
                        User_DB.Commit();
                        FillMaterialListView();
                        vMsg += "\r\n" +
                            Sprachtools.Translate("{0} Materialpositionen neu angelegt", ok.ToString())
                            + "\r\n" +
                            Sprachtools.Translate("{0} Materialpositionen verändert", gä.ToString());

                        // The log window shows all collected messages plus the two counters. The
                        // progress bar is closed just before the window opens modally.
                        EventLogWindow word =
                            new EventLogWindow(vMsg,
                                               Sprachtools.Translate("Import von Stückliste {0}", frm.Stückliste.SL_Nummer));
                        using (word)
                        {
                        ProgressDialogAsync.DisposeProgressbar();
                        word.ShowDialog(this);
                        }
                    }
                    catch (Exception exc)
                    {
                        // Rolls back all writes of this import and shows the translated exception
                        // text with the bill number in the title.
                        User_DB.Rollback();
                        ProgressDialogAsync.DisposeProgressbar();
                        MessageBox.Show(Sprachtools.Translate(exc.Message), Sprachtools.Translate("Fehler beim Import von Stückliste {0}", frm.Stückliste.SL_Nummer), MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation);
                    }
                    finally
                    {
                        ProgressDialogAsync.DisposeProgressbar();
                    }
                }
                // A new bill dialog is built for each pass, so each pass disposes its own.
                frm.Dispose();
            } while (what == DialogResult.Yes);
        }

        private void lvMaterialZuordnung_Popup(object sender, EventArgs e)
        {
            // The import entry is offered only while the material list is enabled, not protected
            // and allows new entries.
            miStückliste.Visible = lvMaterialZuordnung.Enabled && !lvMaterialZuordnung.Protected && lvMaterialZuordnung.AllowNew;
        }

        private void buPreisanfrage_Click(object sender, EventArgs e)
        {
            try
            {
                // Sends the outside-service article number, both descriptions and the remark as
                // plain text and RTF. A failure becomes a notification. The price request list is
                // reloaded only when its tab is currently shown.
                FremdleistungController.PreisAnfrageAuslösen(techPos, ucArtikel.Text, tbArtikelBezeichnung.Text,
                                                              tbArtikelBezeichnung2.Text, rtbArtikelBemerkung.Text, rtbArtikelBemerkung.Rtf);
            }
            catch (Exception exc)
            {
                FenvitoEvents.Notification(exc.Message,
                    Sprachtools.Translate("Achtung!"));
            }

            if (tabFL.SelectedTab == tabAnfragen)
                FillPreisanfragenTab();
        }

        private void cbFremd_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps each tab's enabled state equal to its checkbox. The outside-service article
            // fields are protected whenever that tab is disabled.
            tabEigenleistung.Enabled = cbEigen.Checked;
            tabFremdleistung.Enabled = cbFremd.Checked;
            tbArtikelBezeichnung.Protected = !tabFremdleistung.Enabled;
            tbArtikelBezeichnung2.Protected = !tabFremdleistung.Enabled;
            ucArtikel.Protected = !tabFremdleistung.Enabled;
        }

        private void tabFL_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Without a position or outside-service capability, the list is emptied and the loaded
            // flag reset, so the next valid selection loads it again.
            if (techPos == null || !techPos.CanFremdleistung)
            {
                lvPreisanfragen.Items.Clear();
                PreisanfragenGeladen = false;
                return;
            }

            // Loads only once per loaded flag. Column types are assigned by column index before
            // filling, and columns not listed keep the enum's default value.
            if (PreisanfragenGeladen == false && tabFL.SelectedTab == tabAnfragen)
            {
                lvPreisanfragen.Items.Clear();
                FenvitoColumnTypes[] colTypes = new FenvitoColumnTypes[lvPreisanfragen.Columns.Count];
                colTypes[chBelegnummer.Index] = FenvitoColumnTypes.Int;
                colTypes[chLieferant.Index] = FenvitoColumnTypes.String;
                colTypes[chMenge.Index] = FenvitoColumnTypes.Durationformat;
                colTypes[chEinzelpreis.Index] = FenvitoColumnTypes.DoubleEP;
                colTypes[chRabatt.Index] = FenvitoColumnTypes.DoubleEP;
                colTypes[chGesamtpreis.Index] = FenvitoColumnTypes.DoubleEP;
                colTypes[chLiefertermin.Index] = FenvitoColumnTypes.Date;
                colTypes[chZahlungsbedingungen.Index] = FenvitoColumnTypes.String;
                colTypes[chBez.Index] = FenvitoColumnTypes.String;

                lvPreisanfragen.SetColumnTypes(colTypes);

                FillPreisanfragenTab();
                PreisanfragenGeladen = true;
            }
        }

        private void lvPreisanfragen_ItemActivate(object sender, EventArgs e)
        {
            if (lvPreisanfragen.SelectedItems.Count == 0)
                return;

            // The Tag holds the request object stored by FillPreisanfragenTab. Only the first
            // selected row is opened, and only when its document is a purchase document.
            FremdleistungPreisanfrage pAnfrage = (FremdleistungPreisanfrage)lvPreisanfragen.SelectedItems[0].Tag;
            IBeleg beleg = Belege.BelegLaden(User.Current, pAnfrage.BelegID);
            if (BelegTypen.IsEinkaufbeleg(beleg.BelegTyp))
            {
                using (EinkaufsBelegEditFormular frm = new EinkaufsBelegEditFormular(beleg))
                    frm.ShowDialog();
            }

        }

        private void FillPreisanfragenTab()
        {
            // Requests are read by the position's ID. Rows are appended without clearing the list
            // first, and the callers that need an empty list clear it themselves.
            ArrayList result = FremdleistungPreisanfrage.GetFremdleistungPreisanfragen(techPos.ID);
            // Stays -1 when no article is selected, which sends every row to the description
            // comparison below.
            int ArtikelID = -1;
            if (ucArtikel.Artikel != null)
                ArtikelID = ucArtikel.Artikel.ID;

            foreach (FremdleistungPreisanfrage preisanf in result)
            {
                ListViewItem item = new ListViewItem(new string[lvPreisanfragen.Columns.Count]);
                item.SubItems[chBelegnummer.Index].Text = preisanf.BelegNummer.ToString();
                item.SubItems[chLieferant.Index].Text = preisanf.LieferantBezeichnung;
                item.SubItems[chMenge.Index].Text = preisanf.Menge.ToString(this.anzahlNachkomma) + " " + preisanf.Einheit;
                item.SubItems[chEinzelpreis.Index].Text = preisanf.Einzelpreis.ToString(this.anzahlNachkommaEinzelpreis);
                item.SubItems[chRabatt.Index].Text = preisanf.Rabatt.ToString(this.anzahlNachkomma);
                item.SubItems[chGesamtpreis.Index].Text = preisanf.Gesamtpreis.ToString(this.anzahlNachkommaEinzelpreis);
                item.SubItems[chLiefertermin.Index].Text = preisanf.Liefertermin.ToShortDateString();
                item.SubItems[chZahlungsbedingungen.Index].Text = preisanf.Zahlungsbedingungen;
                item.SubItems[chBez.Index].Text = preisanf.Bezeichnung.Trim();
                item.Tag = preisanf;

                // Greys rows that do not belong to the current article. Article IDs above 1 are
                // compared by ID; otherwise the trimmed description field is compared with the
                // trimmed request description, so "Lackieren " and "Lackieren" still match.
                if (ArtikelID > 1)
                {
                    if (preisanf.ArtikelID != ArtikelID)
                        item.ForeColor = Color.Gray;
                }
                else
                {
                    if (tbArtikelBezeichnung.Text.Trim() != item.SubItems[chBez.Index].Text)
                        item.ForeColor = Color.Gray;
                }

                // Rows are collected with AddOptimiert and only displayed by the
                // ShowAddedListViewItems call after the loop.
                lvPreisanfragen.Items.AddOptimiert(item);
            }
            lvPreisanfragen.Items.ShowAddedListViewItems();
        }

        /// <summary>
        /// Initialisiert die angegebenen Beistellungen in der Anzeige
        /// </summary>
        private void InitBeistellungen()
        {
            // Without a work step, the tab keeps whatever it showed before.
            if (techPos.Arbeitsgang == null)
                return;
            
            // The total label is set only for a non-zero value rounded to two decimals. A zero
            // value leaves the label text as it was.
            if (techPos.Arbeitsgang.Beistellwert != 0)
            {
                laWert.Text = "Gesamtwert: " + Math.Round(techPos.Arbeitsgang.Beistellwert, 2).ToString() + "€";
            }
            lvBeistellungen.Laden(techPos.Arbeitsgang.Beistellungen);
            cbBerücksichtigen.Checked = techPos.Arbeitsgang.LBSBerechnen;
        }

        private void lvBeistellungen_ItemChanged(object sender, ListViewEditEventArgs e)
        {
            // Recomputes Beistellwert first because the label reads it, then marks the work step
            // modified so the edit is saved with it.
            WertBeistellungenInitialize();
            laWert.Text = "Gesamtwert:  " + Math.Round(techPos.Arbeitsgang.Beistellwert, 2).ToString() + "€";
            techPos.Arbeitsgang.SetModified();
        }

        public void WertBeistellungenInitialize()
        {
            // With no list loaded, the stored Beistellwert is left unchanged.
            if (lvBeistellungen.Beistellungen == null)
                return;

            decimal gesamtwert = 0;
            foreach (BeistellartikelObjekt bsO in lvBeistellungen.Beistellungen)
            {
                // Example for the absolute case: EP 10, Zuschlag 5 and Menge 3 add (10 + 5) × 3 =
                // 45. The percent case adds EP × (Zuschlag / 100 + 1) × Menge. Any other unit
                // value adds nothing.
                switch (bsO.ZuschlagEinheit)
                {
                    case 0://  Absolut
                        gesamtwert += (bsO.Artikel.EP + bsO.Zuschlag) * bsO.Menge;
                        break;
                    case 1://  Prozentual
                        gesamtwert += bsO.Artikel.EP * (bsO.Zuschlag / 100 + 1) * bsO.Menge;
                        break;
                }
            }
            // Overwrites the stored total with the sum over all rows in the list.
            techPos.Arbeitsgang.Beistellwert = gesamtwert;
        }

        private void buOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void ShowTabPages(bool bShow)
        {
            // Relies on the first tab never being removed: it hides the three tabs only when more
            // than one is present and restores them only when exactly one is left, so repeated
            // calls with the same flag do nothing.
            if (!bShow && tabControl1.TabPages.Count > 1)
            {
                tabControl1.TabPages.Remove(tabEigenleistung);
                tabControl1.TabPages.Remove(tabFremdleistung);
                tabControl1.TabPages.Remove(tabBedingung);
            }
            else if (bShow && tabControl1.TabPages.Count == 1)
            {
                tabControl1.TabPages.Add(tabEigenleistung);
                tabControl1.TabPages.Add(tabFremdleistung);
                tabControl1.TabPages.Add(tabBedingung);
            }
        }

        /// <summary>
        /// Accepts, replaces or rejects the selected work step. When letzterArbeitsgang is set, a
        /// change of selection is checked against it first. Afterwards the dialog is initialized
        /// from the accepted step.
        /// </summary>
        private void ucTechnologiePosition_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                if (letzterArbeitsgang != null)
                {
                    // Unreleased work steps (Status false) are rejected. A different step reverts
                    // the selector to the previous one. Reselecting the same step drops it
                    // entirely: the controls are disabled, the tabs hidden and techPos replaced by
                    // an empty position with the same number. Cancelling the validation keeps the
                    // user in the dialog.
                    if (ucTechnologiePosition.TechnologiePosition
                        != null && !(ucTechnologiePosition.TechnologiePosition as Arbeitsgang).Status)
                    {
                        FenvitoEvents.Notification(Sprachtools.Translate("Nur freigegebene Arbeitsgänge können als Position hinzugefügt werden!"));
                        if (letzterArbeitsgang.ID != ucTechnologiePosition.TechnologiePosition.ID)
                            ucTechnologiePosition.TechnologiePosition = letzterArbeitsgang;
                        else
                        {
                            letzterArbeitsgang = null;
                            ActivateMainControls(false);
                            ShowTabPages(false);

                            // Replaces the position in place: the old one leaves the collection,
                            // and the fresh one keeps its position number and is marked new with
                            // transfer flag 0.
                            int posNr = techPos.PositionsNummer;
                            aktTechnologie.Positioncollection.Remove(techPos);
                            techPos = new TechnologiePosition(aktTechnologie.Positioncollection, aktTechnologie);
                            techPos.PositionsNummer = posNr;
                            techPos.Überführungsflag = 0;
                            techPos.IsNew = true;
                        }
                        e.Cancel = true;
                        ucArtikel.setFocus();
                        return;
                    }

                    // An empty selection restores the previous step without cancelling the
                    // validation.
                    if (ucTechnologiePosition.TechnologiePosition == null ||
                        ucTechnologiePosition.Nummer == "")
                    {
                        ucTechnologiePosition.ResetErrorProvider();
                        MessageBox.Show(Sprachtools.Translate("Ungültiger Eintrag"), Sprachtools.Translate("Warnung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        ucTechnologiePosition.TechnologiePosition = letzterArbeitsgang;
                        return;
                    }

                    // The same number as before means nothing changed, so nothing is
                    // reinitialized.
                    if (ucTechnologiePosition.TechnologiePosition.Nummer == letzterArbeitsgang.Nummer)
                        return;

                    // After confirmation, the current position is swapped for an empty new one
                    // with the same number, and initialization below runs as for a new position.
                    // Declining restores the previous step.
                    if (MessageBox.Show(Sprachtools.Translate("Möchten Sie den Arbeitsgang \"{0} - {1}\"\n" +
                            "durch den Arbeitsgang \"{2} - {3}\" ersetzen?",
                            letzterArbeitsgang.Nummer, letzterArbeitsgang.Bezeichnung,
                            ucTechnologiePosition.TechnologiePosition.Nummer,
                            ucTechnologiePosition.TechnologiePosition.Bezeichnung),
                        Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        int posNr = techPos.PositionsNummer;
                        aktTechnologie.Positioncollection.Remove(techPos);
                        techPos = new TechnologiePosition(aktTechnologie.Positioncollection, aktTechnologie);
                        techPos.PositionsNummer = posNr;
                        techPos.Überführungsflag = 0;
                        techPos.IsNew = true;
                    }
                    else
                    {
                        ucTechnologiePosition.TechnologiePosition = letzterArbeitsgang;
                        return;
                    }
                }

                // With nothing selected, the tabs stay hidden and the validation is cancelled.
                if (ucTechnologiePosition.TechnologiePosition == null)
                {
                    ShowTabPages(false);
                    ucArtikel.setFocus();
                    e.Cancel = true;
                }
                else
                {
                    // Initializes when a number is entered for a new position, or in edit mode
                    // while zeitenLaden is false. zeitenLaden is set below and reset at the end of
                    // this handler, so it is true only if the handler is entered again before that
                    // reset.
                    if ((ucTechnologiePosition.Nummer != "" && !isPositionEdit) || (isPositionEdit && !zeitenLaden && ucTechnologiePosition.Nummer != ""))
                    {
                        Arbeitsgang ag = ucTechnologiePosition.TechnologiePosition as Arbeitsgang;
                        letzterArbeitsgang = ag;
                        // The release check blocks only new positions; an existing position keeps
                        // its unreleased step.
                        if (!ag.Status && techPos.IsNew)
                        {
                            FenvitoEvents.Notification(Sprachtools.Translate("Nur freigegebene Arbeitsgänge können als Position hinzugefügt werden!"));
                            e.Cancel = true;
                            ucArtikel.setFocus();
                            letzterArbeitsgang = null;
                            return;
                        }

                        cobDurchführungenSetzen(ag.DurchführungenArt);

                        ActivateMainControls(true);
                        ShowTabPages(true);

                        // Cycle time, scrap and own-production costs are initialized only when the
                        // step has an own-production part.
                        if (ag.Eigenleistung != null)
                        {
                            ucDurchlaufZyklus.Init(ag.Eigenleistung.Zeitobjekt);
                            ag.UpdateKostenEigenleistungRessourcen();
                            ucAusschuss.Init(ag.Eigenleistung.AusschussObjekt);
                        }
                        ucRessourcen.Init(ag);

                        ucBearbeitungsmenge.WertEinheit = ag.Bearbeitungsmenge;
                        // The required quantity defaults to 1 in the step's processing unit, and
                        // the transport and handover fields use that same unit.
                        ucBenötigteMenge.WertEinheit = new WertEinheit(1, ag.Bearbeitungsmenge.AktEinheit);
                        ucMaxTransport.Einheit = ag.Bearbeitungsmenge.AktEinheit;
                        ucÜbergabemenge.Einheit = ag.Bearbeitungsmenge.AktEinheit;

                        tbFixeKosten.Value = ag.FixeKosten;

                        cbEigen.Enabled = true;
                        // Both parts are pre-checked only for new positions and only where the
                        // step supports them.
                        cbEigen.Checked = ag.CanEigen && techPos.IsNew;
                        cbFremd.Enabled = true;
                        cbFremd.Checked = ag.CanFremd && techPos.IsNew;

                        tabEigenleistung.Enabled = cbEigen.Checked;
                        tabFremdleistung.Enabled = cbFremd.Checked;

                        // The position is pointed at the copy through KomponentID and written
                        // before PosID is handed to the supplier list. Resources are then reloaded
                        // from techPos.Arbeitsgang, followed by material, assemblies and supplied
                        // articles from the step.
                        if (techPos.IsNew)
                        {
                            //Hier wird eine Kopie des Arbeitsganges für einen Auftrag erstellt
                            Arbeitsgang AuftragsAG = (ucTechnologiePosition.TechnologiePosition as Arbeitsgang).CopyForAuftrag();
                            techPos.KomponentID = AuftragsAG.ID;
                            aktTechnologie.Positioncollection.UpdateSinglePosition(techPos, false);
                            ucFremdleistungArtikelAnbieterliste.TechnologiePositionsID = techPos.PosID;
                            ucRessourcen.Init(techPos.Arbeitsgang);

                            if (ag.CanEigen && ag.Eigenleistung != null)
                            {
                                EigenleistungMaterialÜbernehmen();
                                EigenleistungBaugruppenÜbernehmen();
                            }

                            if (ag.CanFremd)
                            {
                                InitBeistellungen();

                                if (ag.FremdleistungArtikel != null)
                                    ucArtikel.Artikel = ag.FremdleistungArtikel;
                            }
                        }

                        zeitenLaden = true;

                        // The step description is shown as RTF, converted when it is not already
                        // RTF.
                        rtbBemerkung.Rtf = WindowsControlLibrary.Converter.ConvertToRtfIfNot(ucTechnologiePosition.TechnologiePosition.Beschreibung);

                        tbMengeVar.Value = 1;
                        ucTechnologiePosition.Focus();
                    }
                }
            }
            catch(Exception exc)
            {
                // Errors are only shown; the resets after this catch still run.
                MessageBox.Show(Sprachtools.Translate("TectArbeitsgangAddDlg:{0}",exc.Message));
            }
            // Always reset, so a normal later validation in edit mode is not blocked.
            zeitenLaden = false;

            // Locks the selector after validation when it may be chosen only once.
            ucTechnologiePosition.Protected = ucTechnologiePosition.NurEinmalAuswählen;
            ucTechnologiePosition.UpdateControls();
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dialog height is 450 on other tabs and 704 on the own-production and
            // outside-service tabs.
            if (tabControl1.SelectedTab != tabEigenleistung && tabControl1.SelectedTab != tabFremdleistung)
            {
                this.Height = 450;
            }
            else
            {
                this.Height = 704;
                tabControl1.Focus();
            }

            // Condition and position lists are rebuilt each time their tab is opened.
            if (tabControl1.SelectedTab == tabBedingung)
            {
                BedingungenShow();
                PositionenShow();
            }

            // Calls the handler directly so the lazy price request load also runs when the outer
            // tab changes; the handler does not use its arguments.
            if (tabControl1.SelectedTab == tabFremdleistung)
                tabFL_SelectedIndexChanged(null, null);
        }

        private void buLangtext_Click(object sender, EventArgs e)
        {
            if (techPos != null)
            {
                using (TechPosTextAddDlg bem = new TechPosTextAddDlg(techPos))
                {
                    // Passes read-only mode to the text dialog.
                    if (readOnly) bem.SetReadOnly();
                    bem.ShowDialog(this);
                }
            }
        }

        private void buAdd_Click(object sender, EventArgs e)
        {
            if (lvPosition.SelectedItems.Count == 0)
            {
                FenvitoEvents.Notification(Sprachtools.Translate("Bitte wählen Sie eine Position zum Verknüpfen aus!"));
            }
            else
            {
                // A link type must be chosen and the input check must pass. The new condition
                // starts as Gleichzeitig with 0 percent and zero quantities in the current
                // processing unit.
                if (rbGleich.Checked || rbProz.Checked)
                {
                    if (!EingabeFehlerBedingungAbfangen())
                        return;

                    BedingungPosition bPos = new BedingungPosition();
                    bPos.PositionID = ((lvPosition.SelectedItems[0].Tag as TechnologiePosition).PosID);
                    bPos.PosNummer = ((lvPosition.SelectedItems[0].Tag as TechnologiePosition).PositionsNummer);
                    bPos.Bezeichnung = ((lvPosition.SelectedItems[0].Tag as TechnologiePosition).Arbeitsgang.Bezeichnung);
                    bPos.BedTyp = BedingungsTyp.Gleichzeitig;
                    bPos.BedWertProzent = 0;
                    bPos.Übergabemenge = new WertEinheit(0.0M, techPos.Arbeitsgang.Bearbeitungsmenge.AktEinheit);
                    bPos.MaxTransport = new WertEinheit(0.0M, techPos.Arbeitsgang.Bearbeitungsmenge.AktEinheit);
                    // The condition is only added virtually to the collection, then shown in the
                    // list view.
                    techPos.BedingungCollection.AddVirtual(bPos);
                    NeuBedingungToListView(bPos);
                }
                else
                    FenvitoEvents.Notification(Sprachtools.Translate("Bitte wählen Sie eine Verknüpfungsart aus!"));
            }
        }

        private void buRemove_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the first selected condition is removed, both from the collection and from
                // the list view.
                if (lvBedingungen.SelectedItems.Count > 0)
                {
                    BedingungPosition b = lvBedingungen.SelectedItems[0].Tag as BedingungPosition;
                    techPos.BedingungCollection.RemoveVirtual(b);
                    BedingungAusListView(b);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
