/*
 * Manages the work-step positions of a production order. It can restore a hidden work step inside
 * one database transaction, append new work steps through a repeating add dialog whose closing is
 * checked, ask whether the scheduling of scheduled sub-orders should also be removed, and step
 * through the main position's sub-positions in an edit dialog. Restoring and appending follow the
 * same sequence: build a TechnologiePosition on the order's technology with the next position
 * number, register it in the position collection, save the order position, take over resources,
 * material and assemblies in that order, then run the quantity calculation again.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using WindowsControlLibrary;
using WindowsControlLibrary.Logging;

using Benutzerverwaltung;
using PPS.Planung.Technologien;
using Fenvito.Customizing;
using PPS.Ressourcen;
using Fenvito.Globalization;
using ArtikelModul;
using LieferantenModul;
using ArtikelModul.Rabatte;
using PPS.Planung.Arbeitsgänge;


namespace PPS.Fertigungsaufträge
{
    /// <summary>
    /// Fertigungsauftrag
    /// </summary>
    public partial class Fertigungsauftrag : ILockableDatensatz, ICustomizedRecord
    {
        #region Arbeistgang Wiederherstellen

        //*******************************************************************************************
        //
        //	ArbeitsgangWiederherstellen
        //
        //	Überschrift: Arbeitsgang Stammdaten wiederherstellen
        //
        //	Beschreibung: Versteckte Arbeitsgangsposition füllt die Technologiepositionsdaten und auch die Stammdaten wieder
        //
        //*******************************************************************************************
        /// <param name="fap">versteckte Fertigungsauftragsposition</param>

        public string ArbeitsgangWiederherstellen(FertigungsauftragPosition fap)
        {
            // Only the catch block sets this flag, and the finally block uses it to choose between
            // Rollback and Commit.
            bool error = false;
            // These cache flags stay on for the whole restore and are set back to false in the
            // finally block on every exit, including early returns and exceptions.
            RessourcenFactory.CacheDataFromDB = true;
            Maschine.CacheDataFromDB = true;
            Arbeitskraft.CacheDataFromDB = true;
            Artikel.CacheDataFromDB = true;
            Arbeitsgang.CacheDataFromDB_Arbeitsgänge = true;
            Lieferant.CacheDataFromDB_Lieferanten = true;

            // The transaction starts before the checks below, so their early returns also pass
            // through the finally block, where error is still false and the transaction is
            // committed.
            User.Current.Datenbankverbindung.BeginTransaction();
            try
            {
                // A position that is not hidden gives the same empty string as a successful
                // restore, so the caller cannot tell the two cases apart.
                if (!fap.IsHidden) return "";
                if (fap.Typ != PositionsTyp.Arbeitsgang) return Sprachtools.Translate("Die Ausgewählte Position ist kein Arbeitsgang.");
                Arbeitsgang ag = null;
                try
                {
                    // Any exception while loading the master work step by its stored ID is
                    // reported as the master no longer existing.
                    ag = new Arbeitsgang(fap.GelöschteFAPDaten.StammArbeitsgangID);
                }
                catch
                {
                    return Sprachtools.Translate("Der Stammarbeitsgang existiert nicht mehr.");
                }
                try
                {
                    // Only an ApplicationException is turned into a returned message; any other
                    // exception reaches the outer catch and rolls the transaction back.
                    ag = ag.CopyForAuftrag(false/*schon bei aktueller Pos berücksichtigt*/);
                }
                catch (ApplicationException ex)
                {
                    return ex.Message;
                }

                TechnologiePosition tp = new TechnologiePosition(this.Technologie.Positioncollection, this.Technologie);
                // The new position is numbered after the existing positions of the main position.
                tp.PositionsNummer = this.GetNextPosNummerInt(this.HauptPosition);
                tp.Überführungsflag = 0;

                tp.IsNew = true;
                // The saved data of the deleted position is copied into both the copied work step
                // and the new technology position.
                fap.GelöschteFAPDaten.CopyTo(ag, tp);



                // Returns the discount cache entries stored for the deleted position's ID,
                // restored onto the new position; they are applied below once the staggered prices
                // for the new ID have been loaded.
                ArrayList wigeraete = FLRabattCache.FremdleistungTechPosWiederherstellen(fap.ID, tp);
                this.Technologie.Positioncollection.UpdateSinglePosition(tp, true); // neue Pos in den Cache updaten

                RabattCollection rc_fremdleistung = RabattCollection.TechnologiePositionStaffelpreise(tp.ID);
                foreach (FLRabattCache wiedergrät in wigeraete)
                {
                    wiedergrät.RabattWiederherstellen(rc_fremdleistung);
                }

                // Saving the work step is wrapped in entering and leaving edit mode.
                ag.QueryEditmode();
                ag.Save();
                ag.LeaveEditmode();

                // The order position is linked to the new technology position first, then saved as
                // visible again.
                fap.LöschenRückgängigAG(tp);
                fap.Save(this.ID, true);//Position als un-hidden speichern
                // A running counter starting at 0; each takeover returns the value from which the
                // next one continues.
                int position = 0;
                position = this.UebernahmeRessourcen(position, fap);
                position = this.UebernahmeMaterial(position, fap);
                position = this.UebernahmeBaugruppe(position, fap);

                // Quantities are recalculated from the current target, extra and
                // scrap-after-production amounts with the NICHT_SPEICHERN mode.
                this.MengenVerrechnen(Fertigungsauftrag.NICHT_SPEICHERN, this.Sollmenge, this.Zusatzmenge, this.AusschussNachProduktionsmenge);

                return "";

            }
            catch (Exception ex)
            {
                error = true;
                // The exception is rethrown after error is set, so the finally block rolls back
                // instead of committing.
                throw ex;
            }
            finally
            {
                if (error)
                    User.Current.Datenbankverbindung.Rollback();
                else
                    User.Current.Datenbankverbindung.Commit();
                RessourcenFactory.CacheDataFromDB = false;
                Maschine.CacheDataFromDB = false;
                Arbeitskraft.CacheDataFromDB = false;
                Artikel.CacheDataFromDB = false;
                Arbeitsgang.CacheDataFromDB_Arbeitsgänge = false;
                Lieferant.CacheDataFromDB_Lieferanten = false;
            }
        }
        #endregion

        #region Neue Position anfügen
        
        //*******************************************************************************************
        //
        //	Überschrift: Element hinzufügen
        //
        //	Beschreibung: Position Anfügen (Arbeitsgang)
        //
        //*******************************************************************************************
        public void NeuePositionAnfügen(FertigungsauftragPosition fapParent)
        {
            // Unsaved orders, and orders in any status other than Erstellt or Ausgesteuert, return
            // without a message.
            if (this.IsNew)
                return;

            if (this.Status != PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.Erstellt && this.Status != PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.Ausgesteuert)
                return;

            // Work steps can only be appended under the technology position; any other parent type
            // only gets a notification.
            if (fapParent.Typ != PositionsTyp.Technologie)
            {
                FenvitoEvents.Notification(Sprachtools.Translate("Das Anfügen eines Arbeitsgangs ist nur an die zu produzierende Technologie möglich"));
                return;
            }

            try
            {
                DialogResult result = DialogResult.OK;
                // The dialog opens again after each OK, so several work steps can be added one
                // after another; any other result ends the loop.
                while (result == DialogResult.OK)
                {
                    TechnologiePosition tp = new TechnologiePosition(this.Technologie.Positioncollection, this.Technologie);
                    // The position is registered in the cache before the dialog with flag false,
                    // and again with true once the user confirms with OK.
                    this.Technologie.Positioncollection.UpdateSinglePosition(tp, false); // neue Pos in den Cache updaten
                    tp.IsNew = true;
                    TechArbeitsgangAddDlg tpd = new TechArbeitsgangAddDlg(tp, this.Technologie, 0);
                    tpd.StartPosition = FormStartPosition.Manual;
                    tpd.Location = new System.Drawing.Point(200, 10);
                    tpd.PosNummer = this.GetNextPosNummerInt(this.HauptPosition);
                    // tpd_Closing checks the Eigenfertigung/Fremdfertigung choice and can keep the
                    // dialog open.
                    tpd.Closing += new CancelEventHandler(tpd_Closing);
                    result = tpd.ShowDialog(FenvitoBaseForm.MainWindow as IWin32Window);
                    // IsNew is cleared once the dialog has closed.
                    tp.IsNew = false;
                    if (result == DialogResult.OK)
                    {
                        this.Technologie.Positioncollection.UpdateSinglePosition(tp, true);//neue Pos in den Cache updaten
                        if (tp.CheckTechPosaufKBS())
                        {
                            // The customer-supply question only appears when CheckTechPosaufKBS
                            // finds such a supply in the position.
                            if (System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Diese Technologieposition enthält eine Kundenbeistellung.\r\nEs können nur Kundenbeistellungen von Kunden des entsprechenden Auftrags verwendet werden.\r\nWollen Sie diesen Arbeitsgang wirklich hinzufügen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                // Declining removes the position and leaves the method, which also
                                // ends the add loop.
                                this.Technologie.Positioncollection.Remove(tp);
                                return;
                            }
                        }
                        // The warning can only be true while a pre-calculation exists; once set,
                        // it stays set as long as that holds.
                        this.TechnologieGeändertWarnung = this.vorkalkulation != null && (this.TechnologieGeändertWarnung || tpd.IsModified);
                        tpd.Customizing.UpdateRecord();
                        FertigungsauftragPosition fap = new FertigungsauftragPosition(this, tp, fapParent);
                        fap.Save(this.ID, true);
                        int position = 0;
                        position = this.UebernahmeRessourcen(position, fap);
                        position = this.UebernahmeMaterial(position, fap);
                        position = this.UebernahmeBaugruppe(position, fap);
                        try
                        {
                            // If this calculation throws, only the main position is saved instead.
                            this.MengenVerrechnen(NUR_POSITIONEN_SPEICHERN, this.Sollmenge, this.Zusatzmenge, this.AusschussNachProduktionsmenge);
                        }
                        catch
                        {
                            this.HauptPosition.Save(this.ID, true);
                        }
                    }
                    else //Falls der Arbeitsgang nicht hinzugefügt wird, dann die Technologie-Position auch wieder loeschen.
                        this.Technologie.Positioncollection.Remove(tp);
                    // A history entry is written whenever the position carries a work step and a
                    // nonzero position number.
                    if (tp != null && tp.Arbeitsgang != null && tp.PositionsNummer != 0)
                    {
                        string logsatz = this.VolleNummer + ": " + Sprachtools.Translate("Arbeitsgang hinzugefügt") + " " + Sprachtools.Translate("AG-Nr.") + ":" + tp.Arbeitsgang.ArbeitsgangNummer + " " + Sprachtools.Translate("Pos.Nr.") + ":" + tp.PositionsNummer.ToString() + " \"" + tp.Arbeitsgang.Bezeichnung + "\"";
                        WindowsControlLibrary.Logging.History.SaveLogInfo(logsatz, this, HistoryTables.Fertigungsauftrag);

                    }
                }
            }
            catch (Exception)
            {
                // Any exception ends the loop with a single notification and is not passed on to
                // the caller.
                FenvitoEvents.Notification(Sprachtools.Translate("Es ist ein Fehler beim Anlegen der Fertigungsauftragposition aufgetreten!"));
            }
        }

        //*******************************************************************************************
        //
        //	Überschrift: terminerungLöschenUnteraufträgeMsgBox
        //
        //	Beschreibung: Rekursive Meldeung einiger zu löschender Unteraufträge zum Löschen der Terminerung bzw. Disponierung
        //
        //*******************************************************************************************

        internal bool TerminerungLöschenUnteraufträgeMsgBox(out ArrayList uaList)
        {
            // Returns false only on Cancel. On No it returns true with an empty list, and on Yes
            // it returns true with the listed sub-orders. If no sub-order is Terminiert or
            // Disponiert, it returns true with an empty list and shows no dialog.
            uaList = new ArrayList();
            string terminierteUntere = "";
            int zw = 0;
            foreach (Fertigungsauftrag unterFert in this.UnteraufträgeRekursiv)
            {
                if (unterFert.Status == PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.Terminiert || unterFert.Status == PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.Disponiert)
                {
                    terminierteUntere = terminierteUntere + unterFert.VolleNummer + ", ";
                    // A line break is appended after every 15th name. With exactly 15 names the
                    // text ends with ", \r\n", so four characters are cut off; with 16 names it
                    // ends with ", ", so two characters are cut off.
                    if ((++zw % 15) == 0) terminierteUntere += "\r\n";
                    uaList.Add(unterFert);
                }
            }
            if (terminierteUntere.EndsWith(", \r\n")) terminierteUntere = terminierteUntere.Substring(0, terminierteUntere.Length - 4);
            else if (terminierteUntere.EndsWith(", ")) terminierteUntere = terminierteUntere.Substring(0, terminierteUntere.Length - 2);
            // The question is only asked when at least one scheduled or dispatched sub-order was
            // found.
            if (uaList.Count > 0)
            {
                DialogResult result = System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Soll auch die Terminierung für folgende Unteraufträge gelöscht werden?\r\n") + terminierteUntere, Sprachtools.Translate("{0} - Terminierung löschen", this.VolleNummer), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Cancel)
                {
                    return false;
                }
                else if (result == DialogResult.No)
                {
                    uaList.Clear();
                }//bei Ja die aufgefüllte Liste uaList zurückgeben
            }
            return true;
        }

        private void tpd_Closing(object sender, CancelEventArgs e)
        {
            TechArbeitsgangAddDlg tpd = (TechArbeitsgangAddDlg)sender;
            // Closing with any result other than OK, Yes or No, such as Cancel, skips every check
            // below.
            if (tpd.DialogResult != DialogResult.OK && tpd.DialogResult != DialogResult.Yes && tpd.DialogResult != DialogResult.No)
                return;

            // Uses the same warning rule as the add loop, so edits are counted even if validation
            // then cancels the close.
            this.TechnologieGeändertWarnung = this.vorkalkulation != null && (this.TechnologieGeändertWarnung || tpd.IsModified);

            // Exactly one of Eigenleistung and Fremdleistung must be chosen; both or neither
            // cancels the close.
            if ((tpd.TechPos.CanEigenleistung && tpd.TechPos.CanFremdleistung) || (!tpd.TechPos.CanEigenleistung && !tpd.TechPos.CanFremdleistung))
            {
                MessageBox.Show(Sprachtools.Translate("Bitte zwischen 'Eigenfertigung' und 'Fremdfertigung' wählen!"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                e.Cancel = true;
                return;
            }
            // For external work the assembly checks are skipped.
            if (tpd.TechPos.CanFremdleistung)
                return;
            // Each assembly with both or neither of Einkauf and Eigenleistung shows its own
            // message and cancels the close, so several messages can appear in a row.
            foreach (BaugruppenPosition bgp in tpd.TechPos.BaugruppenCollection)
                if ((bgp.CanEinkauf && bgp.CanEigenleistung) || (!bgp.CanEinkauf && !bgp.CanEigenleistung))
                {
                    MessageBox.Show(Sprachtools.Translate("Bei der Baugruppe '{0}' zwischen 'Eigenfertigung' und 'Lagerentnahme' wählen!", bgp.Bezeichnung), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    e.Cancel = true;
                }
        }
        #endregion
        // ******************************************************************************
        //
        //	public void PositionBearbeiten ()
        //
        //	Überschrift: Fertigungsauftragsposition bearbeiten
        //
        //	Beschreibung: öffnet FertigungsauftragPositionDlg zur Bearbeitung von Fertigungsauftragspositionen
        //
        // ******************************************************************************	
        public void PositionBearbeiten(FertigungsauftragPosition fap)
        {
            FertigungsauftragPosition tmp_fap = fap;

            // Both levels start at 0 and are passed by ref, so values set by one dialog call carry
            // over to the next.
            int totalEbene = new int();
            int hierarchieEbene = new int();

            DialogResult back = this.PositionBearbeitenDlgResult(tmp_fap, ref totalEbene, ref hierarchieEbene);
            bool back_helper = true;
            // Yes means the previous position and No means the next one among the main position's
            // direct sub-positions, matched by ID. The loop ends when no neighbour is found or the
            // dialog returns any other result.
            while ((back == DialogResult.Yes || back == DialogResult.No) && back_helper != false)
            {
                back_helper = false;

                if (back == DialogResult.Yes)
                {
                    // Starts at index 1, because the first sub-position has no predecessor; Yes on
                    // the first position therefore ends navigation.
                    for (int i = 1; i < hauptPosition.UnterPositionen.Count; ++i)
                    {
                        if (((FertigungsauftragPosition)hauptPosition.UnterPositionen[i]).ID == tmp_fap.ID)
                        {
                            tmp_fap = ((FertigungsauftragPosition)hauptPosition.UnterPositionen[i - 1]);
                            back = this.PositionBearbeitenDlgResult(tmp_fap, ref totalEbene, ref hierarchieEbene);
                            back_helper = true;
                            break;
                        }
                    }
                }
                else if (back == DialogResult.No)
                {
                    // Stops before the last index, because the last sub-position has no successor;
                    // No on it ends navigation.
                    for (int i = 0; i < hauptPosition.UnterPositionen.Count - 1; ++i)
                    {
                        if (((FertigungsauftragPosition)hauptPosition.UnterPositionen[i]).ID == tmp_fap.ID)
                        {
                            tmp_fap = ((FertigungsauftragPosition)hauptPosition.UnterPositionen[i + 1]);
                            back = this.PositionBearbeitenDlgResult(tmp_fap, ref totalEbene, ref hierarchieEbene);
                            back_helper = true;
                            break;
                        }
                    }
                }
            }
        }
    }
}
