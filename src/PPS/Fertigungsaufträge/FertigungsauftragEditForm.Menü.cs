/*
 * Runs the menu and list actions of the production order edit form on its current order
 * aktAuftrag: pre- and post-calculation, steering in, completion, reload, turning an offer into an
 * order, material dispatch, scheduling and unscheduling, and printing. Most handlers end by
 * calling MaskenLaden and/or UpdateButtons to bring the form in line with the changed order. Each
 * print type has a single handler and a collective "SD" handler; the collective ones recurse
 * through UnterAufträge and print sub-orders before their parent. Every print call passes the same
 * three filters: the operation from cobFilterArbeitsgang and the personnel and machine resources,
 * with 0 when nothing is chosen. Edit locks are taken with QueryEditmode and released with
 * LeaveEditmode on reload, offer conversion, unscheduling of sub-orders and when the form closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;
using Benutzerverwaltung;
using PPS.Planung.Technologien.Kalkulation;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Disposition.Programmgesteuert;
using PPS.Fertigungsaufträge.Enum;
using PPS.Fertigungsaufträge.Kalkulation;

namespace PPS.Fertigungsaufträge
{
    public partial class FertigungsauftragEditForm : FenvitoBaseForm
    {
        /// <summary>
        /// Runs the full refresh sequence after the position list reports a change, then tries to
        /// reselect the position that the sending list holds as current.
        /// </summary>
        void lvPositionen_OnUpdate(object sender, System.EventArgs e)
        {
            // The radio button is set from the order before DatenUebernehmen runs, so the control
            // shows the order's value at that point.
            rbAusBezProdmenge.Checked = aktAuftrag.AusschussNachProduktionsmenge;
            DatenUebernehmen();
            UpdatePositionen();
            UpdateUnteraufträgeListView();
            UpdateButtons();
            EintragHistory();
            AktuellenFASichernInDummy();
            // Reselection happens only when the list has items and the sender is a
            // FertigungsauftragListView with a current position; the "is" test on its own already
            // excludes a null sender.
            if (lvPositionen.Items.Count > 0 && sender != null && sender is FertigungsauftragListView && ((FertigungsauftragListView)sender).AktuellePosition != null)
            {
                TreeListViewItem item = lvPositionen.Items[0];
                // Walks the visible items from the first via NextVisibleItem, so items under
                // collapsed nodes are never reached. Matching is by ID, not by reference, so a
                // refreshed position object with the same ID still matches. The loop stops at the
                // first match; if none matches, nothing is selected.
                do
                {
                    if (item.Tag is FertigungsauftragPosition && ((FertigungsauftragListView)sender).AktuellePosition.ID == ((FertigungsauftragPosition)item.Tag).ID)
                    {
                        item.Selected = true;
                        break;
                    }
                    item = item.NextVisibleItem;
                }
                while (item != null);
            }
        }

        void lvPositionen_Click(object sender, System.EventArgs e)
        {
            UpdateButtons();
        }

        /// <summary>
        /// Builds a pre-calculation for the order's total quantity and technology inside one
        /// database transaction. CreateKalkulation writes any messages into sb, and a non-empty sb
        /// counts as an abort even though a calculation was returned. If kalk is null, the order is
        /// left untouched and the empty transaction is still committed. The order itself is not
        /// saved here.
        /// </summary>
        private void CreateVorkalkulation(Fertigungsauftrag auftrag)
        {
            try
            {
                User.Current.Datenbankverbindung.BeginTransaction();
                StringBuilder sb = new StringBuilder();
                PPS.Planung.Technologien.Kalkulation.Kalkulation kalk = KalkulationForm.CreateKalkulation(auftrag.MengeGesamt, auftrag.Technologie, auftrag.AusschussNachProduktionsmenge, sb, false);
                if (kalk != null)
                {
                    if (sb.Length > 0)
                    {
                        // The two notifications are wrapped in BeginCacheEvents and
                        // EndCacheEvents(this), so they are emitted together as one batch.
                        FenvitoEvents.BeginCacheEvents();
                        FenvitoEvents.Notification("Abbruch der Vorkalkulation\r\n");
                        FenvitoEvents.Notification( sb.ToString() );
                        FenvitoEvents.EndCacheEvents(this);
                        // On abort the order's link is cleared and the calculation row is deleted
                        // in the same transaction, so the commit below leaves no calculation
                        // behind for the failed run.
                        auftrag.VorkalkulationID = 0;
                        User.Current.Datenbankverbindung.DeleteRow("Kalkulation", "KalkulationsID = " + kalk.ID);
                    }
                    else
                    {
                        // On success the new calculation is marked as current for its technology
                        // before the order is linked to it, and the technology-changed warning is
                        // cleared.
                        PPS.Planung.Technologien.Kalkulation.Kalkulation.SetKalkActual(kalk.ID, kalk.AktuelleTechnologie.ID);
                        auftrag.VorkalkulationID = kalk.ID;
                        auftrag.TechnologieGeändertWarnung = false;
                    }
                }
                // The commit is reached on every path without an exception, including the abort
                // path with its deletion. Any exception rolls back everything since
                // BeginTransaction, including a half-created calculation, and is then reported.
                User.Current.Datenbankverbindung.Commit();
            }
            catch (Exception e)
            {
                User.Current.Datenbankverbindung.Rollback();
                FenvitoEvents.Notification(e);
            }
        }

        /// <summary>
        /// Opens the calculation dialog in a mode chosen by order status. An order in status
        /// Erstellt may calculate, with new calculations created when needed; any other status
        /// reuses existing calculations only (KalkFormAutoNeu.Nie). A chosen calculation is linked
        /// and the order is saved. The technology-changed warning is cleared only when the dialog
        /// actually calculated anew.
        /// </summary>
        private void miVorkalkulation_Click(object sender, EventArgs e)
        {
            if (aktAuftrag != null && aktAuftrag.Technologie != null)
            {
                if (aktAuftrag.Status != Enum.FertigungsauftragStatus.Erstellt)
                {
                    // Example: status Ausgesteuert gives KalkulierenErlauben, Abgeschlossen gives
                    // WarnenBeiNeuerKalkulation, and every other status besides Erstellt stays
                    // NurAnzeigen.
                    KalkFormModus Modus = KalkFormModus.NurAnzeigen;
                    if (aktAuftrag.Status == Enum.FertigungsauftragStatus.Ausgesteuert)
                    {
                        Modus = KalkFormModus.KalkulierenErlauben;
                    }
                    else if (aktAuftrag.Status == Enum.FertigungsauftragStatus.Abgeschlossen)
                    {
                        Modus = KalkFormModus.WarnenBeiNeuerKalkulation;
                    }
                    using (KalkulationForm VKForm = new KalkulationForm(this, aktAuftrag.Technologie, aktAuftrag.MengeGesamt, Modus, KalkFormAutoNeu.Nie))
                    {
                        // The constructor can already set AbbruchDurchBenutzer; in that case the
                        // dialog is never shown and the order stays unchanged.
                        if (!VKForm.AbbruchDurchBenutzer)
                        {
                            VKForm.ShowDialog();
                            if (VKForm.GewählteKalkulation != null)
                            {
                                aktAuftrag.VorkalkulationID = VKForm.GewählteKalkulation.ID;
                                // SetModified is called before Save so the order counts as changed
                                // when it is written.
                                aktAuftrag.SetModified();
                                if (VKForm.NeuKalkuliert == true)
                                {
                                    aktAuftrag.TechnologieGeändertWarnung = false;
                                }
                                aktAuftrag.Save();
                            }
                        }
                    }
                }
                else
                {
                    using (KalkulationForm VKForm = new KalkulationForm(this, aktAuftrag.Technologie, aktAuftrag.MengeGesamt, KalkFormModus.KalkulierenErlauben, KalkFormAutoNeu.BeiBedarf))
                    {
                        VKForm.ShowDialog();
                        // The technology's current calculation is overwritten with the dialog's
                        // choice even when it is null, that is, when the dialog closed without a
                        // selection.
                        aktAuftrag.Technologie.AktKalkulation = VKForm.GewählteKalkulation;
                        if (VKForm.GewählteKalkulation != null)
                        {
                            aktAuftrag.VorkalkulationID = VKForm.GewählteKalkulation.ID;
                            aktAuftrag.SetModified();
                            if (VKForm.NeuKalkuliert == true)
                            {
                                aktAuftrag.TechnologieGeändertWarnung = false;
                            }
                            aktAuftrag.Save();
                            // Only this Erstellt branch reloads the form's masks after saving; the
                            // other branch leaves the displayed data as it was.
                            MaskenLaden();
                        }
                    }
                }
                // Focus goes back to the main window in both branches once the dialog is closed.
                MainWindow.Select();
            }
            else
            {
                MessageBox.Show(Sprachtools.Translate("Der Fertigungsauftrag ist noch nicht bereit zur Vorkalkulation, da noch keine Technologie zugewiesen ist."), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Shows the post-calculation dialog. When additional quantities were reported, it first
        /// offers to redo the pre-calculation with the raised target quantity.
        /// </summary>
        private void miNachkalkulation_Click(object sender, System.EventArgs e)
        {
            if (aktAuftrag != null && aktAuftrag.Technologie != null)
            {
                // Wenn Mehrmengen vorhanden sind sollen die Vorkalkulationen mit der Sollmenge inkl. Mehrmengen gerechnet werden.
                if (aktAuftrag.Mehrmenge.Wert != 0)
                {
                    // Example: Sollmenge 100, Mehrmenge 5 and Zusatzmenge 2 give 107 as the
                    // quantity for the new pre-calculation. The sum is built before asking, but it
                    // is only used on Yes.
                    WertEinheit management = aktAuftrag.Sollmenge + aktAuftrag.Mehrmenge + aktAuftrag.Zusatzmenge;
                    if (MessageBox.Show(Sprachtools.Translate("Es wurden Mehrmengen zurückgemeldet. Sollmenge in der Vorkalkulation anheben?"), Sprachtools.Translate("Erneute Vorkalkulation"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        FertigungsauftragAktionen.VorKalkulieren(aktAuftrag, management);
                    }
                }
                // The post-calculation dialog opens whatever the answer above was. Only
                // ApplicationException is turned into a warning; any other exception propagates.
                try
                {
                    NachKalkulationDialog dialog = new NachKalkulationDialog(aktAuftrag);
                    dialog.ShowDialog();
                }
                catch (System.ApplicationException ex)
                {
                    MessageBox.Show(ex.Message, "Achtung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                MessageBox.Show(Sprachtools.Translate("Der Fertigungsauftrag ist noch nicht bereit zur Nachkalkulation."), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void miEinsteuern_Click(object sender, EventArgs e)
        {
            // Returns unless both the functions button and this menu item are enabled, so a
            // disabled action cannot run through this handler.
            if ((!buFunktionen.Enabled) || (!miEinsteuern.Enabled)) return;

            Einsteuern();
            // The status text box is refreshed from the order status after Einsteuern, since that
            // call can change it.
            tbStatus.Text = aktAuftrag.Status.Bezeichnung;
            UpdateButtons();
        }

        private void miFertigstellen_Click(object sender, EventArgs e)
        {
            if ((!buFunktionen.Enabled) || (!miFertigstellen.Enabled)) return;

            // aktAuftrag is passed by ref, so Fertigstellen may replace the form's current order
            // object; UpdateButtons then works on whatever object it left there.
            Fertigstellen(ref aktAuftrag);
            UpdateButtons();
        }

        /// <summary>
        /// Discards the loaded order and reloads it from the database by ID. The old instance gives
        /// up its edit mode first, then a fresh instance tries to take it. If the lock cannot be
        /// taken, the form closes without loading.
        /// </summary>
        private void miNeuLaden_Click(object sender, System.EventArgs e)
        {
            rootAuftrag = null;
            aktAuftrag.InEditFormGeladen = false;
            aktAuftrag.LeaveEditmode();
            // aktAuftrag.ID is read from the old object before the field is reassigned, so the new
            // instance gets the same ID.
            aktAuftrag = new Fertigungsauftrag(aktAuftrag.ID);
            try
            {
                aktAuftrag.QueryEditmode();
                aktAuftrag.InEditFormGeladen = true;
            }
            catch (ApplicationException ex)
            {
                aktAuftrag.InEditFormGeladen = false;
                aktAuftrag.LeaveEditmode();
                FenvitoEvents.Notification(ex.Message);
                this.Close();
                return;
            }
            // The form is filled only once the new instance holds edit mode.
            FertigungsauftragLaden(true);
        }

        /// <summary>
        /// Turns an offer and its direct sub-orders into production orders after the user confirms.
        /// Every sub-order must be locked first; if any lock fails, the conversion is abandoned
        /// before anything is changed.
        /// </summary>
        private void miÜberführen_Click(object sender, System.EventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Möchten Sie dieses Angebot in einen Fertigungsauftrag überführen?"), aktAuftrag.VolleNummer, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;
            System.Collections.ArrayList AngebotsListe = new System.Collections.ArrayList();
            string Unterauftragsnummer = "";
            try
            {
                foreach (Fertigungsauftrag Unterauftrag in aktAuftrag.UnterAufträge)
                {
                    // The number is stored before QueryEditmode, so when the lock fails, the
                    // message names the sub-order that failed. That sub-order is not in the list,
                    // because Add only runs after a successful lock.
                    Unterauftragsnummer = Unterauftrag.VolleNummer;
                    Unterauftrag.QueryEditmode();
                    AngebotsListe.Add(Unterauftrag);
                }
            }
            catch (ApplicationException ex)
            {
                // Releases only the sub-orders locked before the failure, then reports and stops
                // without changing the offer.
                foreach (Fertigungsauftrag LöscheAuftrag in AngebotsListe)
                {
                    LöscheAuftrag.LeaveEditmode();
                }
                System.Windows.Forms.MessageBox.Show(ex.Message, Sprachtools.Translate("Überführen wegen gesperrtem Unterauftrag {0} abgebrochen", Unterauftragsnummer), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The menu item is removed and rootAuftrag reset before the type change, since the
            // order will no longer be an offer.
            funktionenMenu.MenuItems.Remove(miÜberführen);
            rootAuftrag = null;
            aktAuftrag.Fertigungsauftragtyp = FertigungsauftragTyp.Fertigungsauftrag;
            aktAuftrag.Save();
            // The main order's type is set and saved directly; the collected sub-orders are handed
            // over for conversion and only then released from edit mode.
            Fertigungsauftrag.AngeboteInAufträgeÜberführen(AngebotsListe);
            foreach (Fertigungsauftrag LöscheAuftrag in AngebotsListe)
            {
                LöscheAuftrag.LeaveEditmode();
            }
            // Reloading through miNeuLaden_Click gives the form a fresh instance of the converted
            // order and a new lock.
            this.miNeuLaden_Click(sender, e);
        }

        private void miTerminübersicht_Click(object sender, System.EventArgs e)
        {
            // The item is remembered as the last function before the enabled check, so it is
            // recorded even when the action then does nothing.
            miLetztesFunktionen = miTerminübersicht;
            if (!buFunktionen.Enabled) return;

            // The time overview opens only for an order that has been simulated; otherwise the
            // user is told it is not scheduled.
            if (!aktAuftrag.Simuliert)
            {
                FenvitoEvents.Notification(Sprachtools.Translate("Der Auftrag wurde nicht terminiert oder den Arbeitsgängen wurden keine Zeiten zugeordnet."));
                return;
            }
            ZeitübersichtDialog dlg = new ZeitübersichtDialog(aktAuftrag);
            dlg.ShowDialog();
            this.UpdateButtons();
        }

        private void miDispositionsübersicht_Click(object sender, System.EventArgs e)
        {
            miLetztesFunktionen = miDispoübersicht;
            if (!buFunktionen.Enabled)
                return;

            // Any exception while building or showing the withdrawal overview is reported as the
            // order not having been dispatched.
            try
            {
                EntnahmeübersichtDialog entUebersicht = new EntnahmeübersichtDialog(aktAuftrag);
                entUebersicht.ShowDialog();
            }
            catch (Exception)
            {
                FenvitoEvents.Notification(Sprachtools.Translate("Der Auftrag wurde nicht disponiert!"));
            }

            UpdateButtons();
        }

        private void miDisponierung_Click(object sender, System.EventArgs e)
        {
            // AbbruchBeiArtikelSperre throws an ApplicationException when an article is locked by
            // another order; its message is shown and dispatch is not attempted.
            try
            {   // Falls die Disponierung eine zur Zeit von andere Aufträgen
                // verwendete Artikel berührt wird ein Abbruch ausgelöst
                aktAuftrag.AbbruchBeiArtikelSperre();
            }
            catch (ApplicationException ex)
            {
                MessageBox.Show(ex.Message + "\r\n" + Sprachtools.Translate("Die Materialdisposition kann nicht durchgeführt werden!"), Sprachtools.Translate("Warnung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // A missing or zero total quantity stops dispatch with a notice before Disponieren is
            // called.
            if (aktAuftrag.MengeGesamt == null || aktAuftrag.MengeGesamt.Wert == 0)
            {
                FenvitoEvents.Notification(Sprachtools.Translate("Es gibt nichts zu disponieren!"));
                return;
            }
            // Manual dispatch passes false to Disponieren; the form is refreshed only when it
            // returns true.
            if (aktAuftrag.Disponieren(false))
            {
                MaskenLaden();
                UpdateButtons();
            }
        }

        /// <summary>
        /// Deletes the dispatch without status or lock checks and refreshes the form.
        /// </summary>
        private void miDispLöschen_Click(object sender, System.EventArgs e)
        {
            aktAuftrag.DispoLöschen();
            MaskenLaden();
            UpdateButtons();
        }

        /// <summary>
        /// Same sequence as miDisponierung_Click; the only difference is that Disponieren is called
        /// with true.
        /// </summary>
        private void miAutoDispo_Click(object sender, System.EventArgs e)
        {
            try
            {   // Falls die Disponierung eine zur Zeit von andere Aufträgen
                // verwendete Artikel berührt wird ein Abbruch ausgelöst
                aktAuftrag.AbbruchBeiArtikelSperre();
            }
            catch (ApplicationException ex)
            {
                MessageBox.Show(ex.Message + "\r\n" + Sprachtools.Translate("Die Materialdisposition kann nicht durchgeführt werden!"), Sprachtools.Translate("Warnung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (aktAuftrag.MengeGesamt == null || aktAuftrag.MengeGesamt.Wert == 0)
            {
                FenvitoEvents.Notification(Sprachtools.Translate("Es gibt nichts zu disponieren!"));
                return;
            }

            if (aktAuftrag.Disponieren(true))
            {
                MaskenLaden();
                UpdateButtons();
            }
        }

        /// <summary>
        /// The plan board and plain scheduling share Planen and differ only in its flag: true here,
        /// false in miTerminierung_Click.
        /// </summary>
        private void miPlantafelÖffnen_Click(object sender, System.EventArgs e)
        {
            Planen(true);
        }

        private void miTerminierung_Click(object sender, EventArgs e)
        {
            Planen(false);
        }

        /// <summary>
        /// Removes the scheduling of a scheduled order and, after confirmation, of the sub-orders
        /// that TerminerungLöschenUnteraufträgeMsgBox returns. The main order is unplanned first,
        /// outside the loop and without its own error handling.
        /// </summary>
        private void miTermLöschen_Click(object sender, System.EventArgs e)
        {
            if (aktAuftrag.Status != Enum.FertigungsauftragStatus.Terminiert)
            {
                FenvitoEvents.Notification(Sprachtools.Translate("Der Auftrag muss den Status 'terminiert' besitzen damit die Terminierung gelöscht werden kann!"));
                return;
            }
            ArrayList UnterAufträge;
            if (!aktAuftrag.TerminerungLöschenUnteraufträgeMsgBox(out UnterAufträge))
                return;
            PPS.Planung.Kapazitätsplanung.Einplanung.Ausplaner.Ausplanen(false, aktAuftrag);
            string ausgabeExceptions = "";
            // Each sub-order is locked and unplanned on its own, so one failure does not stop the
            // rest. Errors are collected as "number: message" lines, for example two failures give
            // two lines.
            foreach (Fertigungsauftrag unterauftrag in UnterAufträge)
            {
                try
                {
                    unterauftrag.QueryEditmode();
                    PPS.Planung.Kapazitätsplanung.Einplanung.Ausplaner.Ausplanen(false, unterauftrag);
                }
                catch (Exception exc)
                {
                    ausgabeExceptions += unterauftrag.VolleNummer+": "+exc.Message+"\r\n";
                }
                finally
                {
                    // LeaveEditmode runs in finally, so it is called for every sub-order,
                    // including one whose QueryEditmode threw.
                    unterauftrag.LeaveEditmode();
                }
            }
            // The log window opens only if at least one sub-order failed, modal to the main
            // window.
            if (ausgabeExceptions != "")
            {
                EventLogWindow evtlWin = new EventLogWindow(ausgabeExceptions, Sprachtools.Translate("Terminierung löschen - Meldungen"));
                evtlWin.ShowDialog(MainWindow);
            }
            aktAuftrag.ResetUnteraufträge();
            MaskenLaden();
            UpdateButtons();
            // The scheduling menu item gets its plain "Terminieren" caption back once the order is
            // no longer scheduled.
            if (!aktAuftrag.Terminiert)
            {
                miTerminieren.Text = Sprachtools.Translate("Terminieren");
            }
        }

        /// <summary>
        /// Prints the current order's material list. The language text tabs are saved first, and
        /// UpdateButtons runs before the enabled check, so the check uses fresh button states.
        /// </summary>
        private void miMaterialliste_Click(object sender, System.EventArgs e)
        {
            tabSprachenKurztextSpeichern();
            tabSprachenLangtextSpeichern();
            miLetztesDruck = miMaterialliste;
            UpdateButtons();
            if (!buDrucken.Enabled)
                return;

            // An order already marked as printed needs confirmation before a reprint; answering No
            // leaves every flag untouched.
            if (aktAuftrag.MaterialGedruckt)
            {
                if (MessageBox.Show(Sprachtools.Translate("Die Materialliste wurden bereits gedruckt! Sollen sie erneut gedruckt werden?"), Sprachtools.Translate("Frage"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
            }
            // Filter example: with the first combo entry selected, the operation filter is 0;
            // otherwise it is the selected position's ID. A missing personnel or machine resource
            // also becomes 0.
            FertigungsauftragDruck.MAListeDrucken(aktAuftrag, this, Schnelldruck, cobFilterArbeitsgang.SelectedIndex == 0 ? 0 : ((FertigungsauftragPosition)cobFilterArbeitsgang.SelectedItem).ID
                , ucFilterPersonal.Ressource == null ? 0 : ucFilterPersonal.Ressource.ID, ucHistoryMaschine.Ressource == null ? 0 : ucHistoryMaschine.Ressource.ID);

            // After printing, the checkbox, the order flag and the saved print status are all set,
            // so a later print asks before reprinting.
            cbMaterial.Checked = true;
            aktAuftrag.MaterialGedruckt = true;
            this.DruckstatusSichern();
        }

        /// <summary>
        /// Unlike the single print, this handler sets no miLetztesDruck and does not refresh the
        /// buttons before the check. The checkbox is ticked only if the root order ends up marked
        /// as printed.
        /// </summary>
        private void miMateriallisteSD_Click(object sender, EventArgs e)
        {
            tabSprachenKurztextSpeichern();
            tabSprachenLangtextSpeichern();
            if (!buDrucken.Enabled)
                return;

            this.MAListeSammeldruck(aktAuftrag);
            if (aktAuftrag.MaterialGedruckt)
            {
                cbMaterial.Checked = true;
            }
        }

        /// <summary>
        /// Prints the material list for an order and its whole sub-order tree, with no owner form
        /// and in quick-print mode. Example: for order A with sub-order B, B is printed before A.
        /// Each already printed order is asked about separately, with its Art and AuftragNummer as
        /// the title.
        /// </summary>
        private void MAListeSammeldruck(Fertigungsauftrag auftrag)
        {
            if (auftrag.MaterialGedruckt)
            {
                // Declining a reprint skips only this order; its sub-orders are still visited and
                // may each be printed or asked about.
                if (MessageBox.Show(Sprachtools.Translate("Die Materialliste wurden bereits gedruckt! Sollen sie erneut gedruckt werden?"), Sprachtools.Translate(auftrag.Art + " " + auftrag.AuftragNummer), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    foreach (Fertigungsauftrag unter in auftrag.UnterAufträge)
                    {
                        this.MAListeSammeldruck(unter);
                    }
                    return;
                }
            }
            foreach (Fertigungsauftrag unter in auftrag.UnterAufträge)
            {
                this.MAListeSammeldruck(unter);
            }
            FertigungsauftragDruck.MAListeDrucken(auftrag, null, true, cobFilterArbeitsgang.SelectedIndex == 0 ? 0 : ((FertigungsauftragPosition)cobFilterArbeitsgang.SelectedItem).ID
                , ucFilterPersonal.Ressource == null ? 0 : ucFilterPersonal.Ressource.ID, ucHistoryMaschine.Ressource == null ? 0 : ucHistoryMaschine.Ressource.ID);
            // The flag is set and its print status saved for each order printed here, not only for
            // the root.
            auftrag.MaterialGedruckt = true;
            auftrag.DruckstatusSichern();
        }


        /// <summary>
        /// Prints the production run card for the current order, following the same check, confirm,
        /// print and mark steps as the material list, with DurchlaufGedruckt as the flag.
        /// </summary>
        private void miProdDLSchein_Click(object sender, System.EventArgs e)
        {
            tabSprachenKurztextSpeichern();
            tabSprachenLangtextSpeichern();
            miLetztesDruck = miProdDLSchein;
            UpdateButtons();
            if (!buDrucken.Enabled) return;

            if (aktAuftrag.DurchlaufGedruckt)
            {
                if (MessageBox.Show(Sprachtools.Translate("Der Produktionsdurchlaufschein wurde bereits gedruckt! Soll er erneut gedruckt werden?"), Sprachtools.Translate("Frage"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
            }
            FertigungsauftragDruck.ProdDLScheinDrucken(aktAuftrag, this, Schnelldruck, cobFilterArbeitsgang.SelectedIndex == 0 ? 0 : ((FertigungsauftragPosition)cobFilterArbeitsgang.SelectedItem).ID
                , ucFilterPersonal.Ressource == null ? 0 : ucFilterPersonal.Ressource.ID, ucHistoryMaschine.Ressource == null ? 0 : ucHistoryMaschine.Ressource.ID);
            cbDurchlauf.Checked = true;
            aktAuftrag.DurchlaufGedruckt = true;
            this.DruckstatusSichern();
        }

        /// <summary>
        /// Collective run-card print over the order tree; the checkbox follows the root order's
        /// flag after the recursion.
        /// </summary>
        private void miProdDLScheinSD_Click(object sender, System.EventArgs e)
        {
            this.tabSprachenKurztextSpeichern();
            this.tabSprachenLangtextSpeichern();
            if (!buDrucken.Enabled)
                return;

            this.ProdDLScheinSammeldruck(aktAuftrag);
            if (aktAuftrag.DurchlaufGedruckt)
            {
                cbDurchlauf.Checked = true;
            }
        }

        /// <summary>
        /// Same recursion as MAListeSammeldruck, with DurchlaufGedruckt and the run-card print.
        /// Sub-orders come first, and declining skips only the current order.
        /// </summary>
        private void ProdDLScheinSammeldruck(Fertigungsauftrag auftrag)
        {
            if (auftrag.DurchlaufGedruckt)
            {
                if (MessageBox.Show(Sprachtools.Translate("Der Produktionsdurchlaufschein wurde bereits gedruckt! Soll er erneut gedruckt werden?"), Sprachtools.Translate(auftrag.Art + " " + auftrag.AuftragNummer), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    foreach (Fertigungsauftrag unter in auftrag.UnterAufträge)
                    {
                        this.ProdDLScheinSammeldruck(unter);
                    }
                    return;
                }
            }
            foreach (Fertigungsauftrag unter in auftrag.UnterAufträge)
            {
                this.ProdDLScheinSammeldruck(unter);
            }
            FertigungsauftragDruck.ProdDLScheinDrucken(auftrag, null, true, cobFilterArbeitsgang.SelectedIndex == 0 ? 0 : ((FertigungsauftragPosition)cobFilterArbeitsgang.SelectedItem).ID
                , ucFilterPersonal.Ressource == null ? 0 : ucFilterPersonal.Ressource.ID, ucHistoryMaschine.Ressource == null ? 0 : ucHistoryMaschine.Ressource.ID);
            auftrag.DurchlaufGedruckt = true;
            auftrag.DruckstatusSichern();
        }

        /// <summary>
        /// Prints the wage slips for the current order, with the same steps as the other single
        /// prints and LohnscheinGedruckt as the flag.
        /// </summary>
        private void miLohnschein_Click(object sender, System.EventArgs e)
        {
            this.tabSprachenKurztextSpeichern();
            this.tabSprachenLangtextSpeichern();
            this.miLetztesDruck = this.miLohnschein;
            this.UpdateButtons();
            if (!buDrucken.Enabled)
                return;

            if (aktAuftrag.LohnscheinGedruckt)
            {
                if (MessageBox.Show(Sprachtools.Translate("Die Lohnscheine wurden bereits gedruckt! Sollen sie erneut gedruckt werden?"), Sprachtools.Translate("Frage"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
            }
            FertigungsauftragDruck.DruckLohn(aktAuftrag, this, Schnelldruck, cobFilterArbeitsgang.SelectedIndex == 0 ? 0 : ((FertigungsauftragPosition)cobFilterArbeitsgang.SelectedItem).ID
                , ucFilterPersonal.Ressource == null ? 0 : ucFilterPersonal.Ressource.ID, ucHistoryMaschine.Ressource == null ? 0 : ucHistoryMaschine.Ressource.ID);
            cbLohnschein.Checked = true;
            aktAuftrag.LohnscheinGedruckt = true;
            this.DruckstatusSichern();
        }

        /// <summary>
        /// Collective wage slip print; the checkbox is ticked only when the root order is marked as
        /// printed afterwards.
        /// </summary>
        private void miLohnscheinSD_Click(object sender, System.EventArgs e)
        {
            this.tabSprachenKurztextSpeichern();
            this.tabSprachenLangtextSpeichern();
            if (!buDrucken.Enabled)
                return;

            this.LohnscheinSammeldruck(aktAuftrag);
            if (aktAuftrag.LohnscheinGedruckt)
            {
                cbLohnschein.Checked = true;
            }
        }

        /// <summary>
        /// Same recursion as the other collective prints, with LohnscheinGedruckt as the flag and
        /// DruckLohn as the print call.
        /// </summary>
        private void LohnscheinSammeldruck(Fertigungsauftrag auftrag)
        {
            if (auftrag.LohnscheinGedruckt)
            {
                if (MessageBox.Show(Sprachtools.Translate("Die Lohnscheine wurden bereits gedruckt! Sollen sie erneut gedruckt werden?"), Sprachtools.Translate(auftrag.Art + " " + auftrag.AuftragNummer), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    foreach (Fertigungsauftrag unter in auftrag.UnterAufträge)
                    {
                        this.LohnscheinSammeldruck(unter);
                    }
                    return;
                }
            }
            foreach (Fertigungsauftrag unter in auftrag.UnterAufträge)
            {
                this.LohnscheinSammeldruck(unter);
            }
            FertigungsauftragDruck.DruckLohn(auftrag, null, true, cobFilterArbeitsgang.SelectedIndex == 0 ? 0 : ((FertigungsauftragPosition)cobFilterArbeitsgang.SelectedItem).ID
                , ucFilterPersonal.Ressource == null ? 0 : ucFilterPersonal.Ressource.ID, ucHistoryMaschine.Ressource == null ? 0 : ucHistoryMaschine.Ressource.ID);
            auftrag.LohnscheinGedruckt = true;
            auftrag.DruckstatusSichern();
        }

        /// <summary>
        /// On closing, the order is unmarked as loaded in the form and its edit mode released
        /// before the language texts are saved and the base close logic runs. A null order skips
        /// only the release.
        /// </summary>
        protected override void OnClosed(System.EventArgs e)
        {
            if( aktAuftrag != null )
            {
                aktAuftrag.InEditFormGeladen = false;
                aktAuftrag.LeaveEditmode();
            }
            tabSprachenKurztextSpeichern();
            tabSprachenLangtextSpeichern();
            base.OnClosed (e);
        }

        /// <summary>
        /// The BDE list has no printed flag: it prints without asking and marks nothing.
        /// </summary>
        private void miBDEListe_Click(object sender, System.EventArgs e)
        {
            if (!buDrucken.Enabled)
                return;

            FertigungsauftragDruck.BDEListenDrucken(aktAuftrag, this, Schnelldruck, cobFilterArbeitsgang.SelectedIndex == 0 ? 0 : ((FertigungsauftragPosition)cobFilterArbeitsgang.SelectedItem).ID
                , ucFilterPersonal.Ressource == null ? 0 : ucFilterPersonal.Ressource.ID, ucHistoryMaschine.Ressource == null ? 0 : ucHistoryMaschine.Ressource.ID);
        }

        private void miBDEListeSD_Click(object sender, System.EventArgs e)
        {
            if (!buDrucken.Enabled)
                return;

            this.BDEListeSammeldruck(aktAuftrag);
        }

        /// <summary>
        /// Prints the BDE list for every order in the tree, sub-orders before their parent, without
        /// any prompt.
        /// </summary>
        private void BDEListeSammeldruck(Fertigungsauftrag auftrag)
        {
            foreach (Fertigungsauftrag unter in auftrag.UnterAufträge)
            {
                this.BDEListeSammeldruck(unter);
            }
            FertigungsauftragDruck.BDEListenDrucken(auftrag, null, true, cobFilterArbeitsgang.SelectedIndex == 0 ? 0 : ((FertigungsauftragPosition)cobFilterArbeitsgang.SelectedItem).ID
                , ucFilterPersonal.Ressource == null ? 0 : ucFilterPersonal.Ressource.ID, ucHistoryMaschine.Ressource == null ? 0 : ucHistoryMaschine.Ressource.ID);
        }

        /// <summary>
        /// Converts the column under the mouse in the quantity list when it has focus, otherwise in
        /// the times and costs list. Every item whose Tag holds a position gets its text in that
        /// column updated. A point outside every column header does nothing.
        /// </summary>
        private void miUmrechnen_Click(object sender, EventArgs e)
        {
            ColumnHeader columnForUmrechnung = null;
            FenvitoListView listview = null;
            if (lvMengen.Focused)
            {
                listview = lvMengen;
            }
            else
            {
                listview = lvZeitenKosten;
            }
            // When the menu was opened by keyboard, no mouse position is stored, so the current
            // cursor position is used, converted to coordinates of that list.
            if (currentMousePosition.IsEmpty) currentMousePosition = listview.PointToClient(Control.MousePosition);
            // The stored point stays in currentMousePosition after this handler, so it is reused
            // on the next call unless it is replaced elsewhere.
            int columnIndex = listview.GetColumnHeaderIndexAt(currentMousePosition);
            if (columnIndex >= 0 && columnIndex < listview.Columns.Count)
            {
                columnForUmrechnung = listview.Columns[columnIndex];
            }
            if (columnForUmrechnung == null) return;
            foreach (ListViewItem item in listview.Items)
            {
                FertigungsauftragPosition pos = ((FertigungsauftragPosition)item.Tag);
                if (pos != null)
                {
                    // Focus is checked again for each item to pick the update routine, together
                    // with the column count of the list that applies.
                    if (lvMengen.Focused)
                    {
                        this.UpdateColumnListviewMengeText(item, pos, columnForUmrechnung.Index, lvMengen.Columns.Count);
                    }
                    else
                    {
                        this.UpdateColumnListviewZeitenText(item, pos, columnForUmrechnung.Index, lvZeitenKosten.Columns.Count);
                    }
                }
            }
        }
    }
}
