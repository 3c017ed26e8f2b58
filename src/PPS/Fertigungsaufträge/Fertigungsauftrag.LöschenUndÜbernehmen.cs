/*
 * Deletes single positions of a manufacturing order after status checks and user prompts, can
 * remove the dependent sub-order tree, and logs each deletion to the order history. Rebuilding the
 * positions from the order's technology runs from TechnologieÜbernehmen through
 * PositionenÜbernehmen and PositionÜbernehmen into the resource, material and assembly passes.
 * Those passes mark every child for deletion, reuse visible matches or restore hidden ones,
 * renumber them in steps of 10, and sweep away whatever stayed marked. Sub-order deletion shares
 * the instance fields message and history across its recursion and clears both after showing them.
 * A further method turns archived workers, machines and tools into a text for scheduling or
 * release prompts.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using WindowsControlLibrary.Logging;
using WindowsControlLibrary.SpecialControls;
using CallaTia;
using Fenvito.Customizing;
using Fenvito.Data;
using PPS.Planung.Technologien;
using PPS.Kalkulation;
using static Fenvito.Globalization.Sprachtools;

namespace PPS.Fertigungsaufträge
{
    public partial class Fertigungsauftrag : ILockableDatensatz
    {
        /// <summary>
        /// Deletes one position of this order and returns true only when the deletion was saved.
        /// With message true the user is warned and asked before anything happens, and quantities
        /// are recalculated afterwards. With message false every dialog, the external-service
        /// check, the sub-order deletion and the recalculation are skipped, so only the status
        /// checks and the save remain. A new order returns false; the main position or a wrong
        /// order status throws ApplicationException.
        /// </summary>
        public bool PositionLöschen(FertigungsauftragPosition fap, bool message)
        {
            // The sub-order prompts only apply while this order is not Ausgesteuert; in that
            // status the later branch offers to delete the sub-orders instead.
            Fertigungsauftrag unterauftrag = GetUnterAuftrag(fap);
            if (unterauftrag != null && Status != Enum.FertigungsauftragStatus.Ausgesteuert)
            {
                if (message)
                {
                    // A released (Eingesteuert) sub-order blocks the deletion outright, while a
                    // withdrawn one or one in any other status only needs a Yes from the user.
                    if (unterauftrag.Status == Enum.FertigungsauftragStatus.Eingesteuert)
                    {
                        MessageBox.Show(Translate("Der zugehörige Fertigungsunterauftrag ist bereits eingesteuert!. "
                            + "Diese Position kann nicht gelöscht werden."),
                            Translate("Auftragsposition löschen"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                    else if (unterauftrag.Status == Enum.FertigungsauftragStatus.Ausgesteuert)
                    {
                        if (MessageBox.Show(Translate("Der zugehörige Fertigungsunterauftrag ist momentan ausgesteuert."
                            + " Soll trotzdem gelöscht werden?"), Translate("Auftragsposition löschen"),
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            return false;
                        }
                    }
                    else if (MessageBox.Show(Translate("Zu dieser Auftragsposition existiert bereits ein Fertigungsunterauftrag."
                            + " Soll trotzdem gelöscht werden?"), Translate("Auftragsposition löschen"),
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return false;
                    }
                }
            }

            // The status and main-position checks come after the sub-order prompts, so the user
            // may answer dialogs before an exception for a wrong status is thrown.
            if (IsNew)
            {
                return false;
            }
            // Only Erstellt and Ausgesteuert orders allow deletion. Every other status raises
            // ApplicationException, which callers must catch, unlike later save failures, which
            // return false.
            if (Status != Enum.FertigungsauftragStatus.Erstellt && Status != Enum.FertigungsauftragStatus.Ausgesteuert)
            {
                throw new ApplicationException(Translate("Es können nur Positionen von einem Auftrag mit "
                    + "dem Status 'Erstellt' oder 'Ausgesteuert' gelöscht werden!"));
            }
            // The check comes after IsNew, so on a new order even the main position just yields
            // false instead of an exception.
            if (fap.IstHauptPosition)
            {
                throw new ApplicationException(Translate("Die Hauptposition kann nicht gelöscht werden!"));
            }

            TechnologiePosition techPos = fap.TechPosition;
            if (message)
            {
                // External service lines that already have a receipted quantity (IstMenge greater
                // than zero) are kept. IstMenge and techPos are both null-checked here.
                if (fap.IstMenge != null && fap.IstMenge.Wert > 0 && techPos != null && techPos.CanFremdleistung && techPos.FLTechPos != null)
                {
                    MessageBox.Show(Translate("Die Fremdleistung kann nicht gelöscht werden da für Sie bereits ein"
                        + " Wareneingang vorhanden ist!"), Translate("Auftragsposition löschen"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                if (MessageBox.Show(Translate("Position {0} wirklich löschen?", fap.Bezeichnung),
                    Translate("Auftragsposition löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }

                // Sub-orders are only offered for deletion for a work-step line whose technology
                // step has assemblies, and only while this order is Ausgesteuert. Answering No
                // keeps the sub-orders and still deletes the position.
                if (unterauftrag != null && fap.Typ == PositionsTyp.Arbeitsgang && fap.TechPosition.BaugruppenCollection.Count > 0
                    && Status == Enum.FertigungsauftragStatus.Ausgesteuert)
                {
                    if (
                        System.Windows.Forms.MessageBox.Show(
                            "Es existieren Unteraufträge zu dieser Fertigungsauftragposition.\r\nSollen diese gelöscht "
                            + "werden?", "Unteraufträge löschen?",
                            System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question)
                        == System.Windows.Forms.DialogResult.Yes)
                    {
                        if(unterauftrag != null)
                        {
                            // Removes the sub-order tree and shows the collected result in a modal
                            // log window before the position itself is deleted.
                            DeleteUnteraufträge(unterauftrag, fap);
                        }
                        else
                        {
                            foreach (FertigungsauftragPosition gibtsnet in fap.UnterPositionen)
                            {
                                if (gibtsnet.Typ == PositionsTyp.Technologie)
                                {
                                    unterauftrag = GetUnterAuftrag(gibtsnet);
                                    if (unterauftrag != null)
                                    {
                                        DeleteUnteraufträge(unterauftrag, gibtsnet);
                                    }

                                }
                            }
                        }
                    }
                }
            }

            try
            {
                // A history entry is written per position type before deletion: work steps with
                // their step number, material lines only when the component ID is 1, and assembly
                // lines only while their technology step still exists. Any remaining type is
                // logged as a resource, and external services, milestones and text lines are
                // deleted without an entry.
                if (fap.Typ == PositionsTyp.Arbeitsgang)
                {
                    WindowsControlLibrary.Logging.History.SaveLogInfo(VolleNummer + "   Arbeitsgang gelöscht AG: "
                        + fap.TechPosition.Arbeitsgang.ArbeitsgangNummer + " Pos.Nr.: " + fap.PositionsNummer + " \""
                        + fap.Bezeichnung + "\"", this, WindowsControlLibrary.Logging.HistoryTables.Fertigungsauftrag);
                }
                else if (fap.Typ == PositionsTyp.Material)
                {
                    if (fap.KomponentenID == 1)
                    {
                        WindowsControlLibrary.Logging.History.SaveLogInfo(VolleNummer
                            + "   Eigenleistung Material wurde gelöscht. Mat.Nr.: " + fap.KomponentenNummer + " Pos.Nr.: "
                            + fap.PositionsNummer + " \"" + fap.Bezeichnung + "\"", this,
                            WindowsControlLibrary.Logging.HistoryTables.Fertigungsauftrag);
                    }
                }
                else if (fap.Typ == PositionsTyp.Technologie)
                {
                    if (fap.TechPosition != null) //Baugruppe aus Technologie darf nicht gelöscht sein
                    {
                        WindowsControlLibrary.Logging.History.SaveLogInfo(VolleNummer
                            + "   Eigenleistung Material wurde gelöscht. Mat.Nr.: " + fap.KomponentenNummer + " Pos.Nr.: "
                            + fap.PositionsNummer + " \"" + fap.Bezeichnung + "\"", this,
                            WindowsControlLibrary.Logging.HistoryTables.Fertigungsauftrag);
                    }
                }
                else if (fap.Typ != PositionsTyp.Fremdleistung && fap.Typ != PositionsTyp.Meilenstein
                    && fap.Typ != PositionsTyp.Textzeile)
                {
                    WindowsControlLibrary.Logging.History.SaveLogInfo(VolleNummer
                        + "   Eigenleistung Ressource wurde gelöscht. Res.Nr.: " + fap.KomponentenNummer + " Pos.Nr.: "
                        + fap.PositionsNummer + " \"" + fap.Bezeichnung + "\"", this,
                        WindowsControlLibrary.Logging.HistoryTables.Fertigungsauftrag);
                }

                // Prepares, marks and persists the deletion in that order, saving against this
                // order's ID. An exception from logging or saving is reported through
                // FenvitoEvents and turns into a false result.
                fap.LöschenVorbereiten();
                fap.Delete();
                fap.Save(ID, true);
                // A deletion only raises the technology-changed warning when a preliminary costing
                // (vorkalkulation) exists for this order.
                TechnologieGeändertWarnung = vorkalkulation != null;
            }
            catch (Exception e)
            {
                FenvitoEvents.Notification(e);
                return false;
            }
            if (message)
            {
                // Recalculates with the NUR_POSITIONEN_SPEICHERN mode from the current target,
                // extra and scrap quantities; with message false the quantities stay as they were.
                MengenVerrechnen(NUR_POSITIONEN_SPEICHERN, Sollmenge, Zusatzmenge, AusschussNachProduktionsmenge);
            }
            return true;
        }

        /// <summary>
        /// Deletes a sub-order and all orders below it, collecting deleted numbers in the shared
        /// history list and refusals in the shared message text. It then writes the history and
        /// shows the message in a modal log window. Orders that are Abgeschlossen, Eingesteuert or
        /// Ausgesteuert are never deleted: they are listed in the message, and the top sub-order in
        /// such a status is detached from its root instead.
        /// </summary>
        private void DeleteUnteraufträge(Fertigungsauftrag unterauftrag,
            FertigungsauftragPosition fap)
        {
            // The header is the first history entry, which is why the log is only written when
            // history holds more than one line, i.e. at least one order was deleted.
            history.Add("Folgende Unteraufträge für die Position \"" + fap.ToString() + "\" wurden gelöscht:");
            foreach (Fertigungsauftrag ufauftrag in unterauftrag.UnterAufträge)
            {
                // Recursion runs before the status check, so grandchildren of a blocked child are
                // still deleted when their own status allows it.
                DeleteUnteraufträge(ufauftrag);
                if (ufauftrag.Status == Enum.FertigungsauftragStatus.Abgeschlossen ||
                    ufauftrag.Status == Enum.FertigungsauftragStatus.Eingesteuert ||
                    ufauftrag.Status == Enum.FertigungsauftragStatus.Ausgesteuert)
                {
                    // Each refusal ends with a line break, so several blocked children are listed
                    // one per line.
                    message = message
                        + "Unterauftrag \"" + ufauftrag.VolleNummer + "\" konnte wegen Status \""
                        + ufauftrag.Status.ToString() + "\" nicht gelöscht werden." + Environment.NewLine;
                }
                else
                {
                    ufauftrag.Delete(false);
                    history.Add("Unterauftrag \"" + ufauftrag.VolleNummer + "\" gelöscht.");
                }
            }


            if (unterauftrag.Status == Enum.FertigungsauftragStatus.Abgeschlossen ||
                unterauftrag.Status == Enum.FertigungsauftragStatus.Eingesteuert ||
                unterauftrag.Status == Enum.FertigungsauftragStatus.Ausgesteuert)
            {
                message = message + "Unterauftrag \"" + unterauftrag.VolleNummer
                    + "\" konnte wegen Status \"" + unterauftrag.Status + "\" nicht gelöscht werden.";
                // The blocked sub-order stays but is saved with auftragRootID 0 by CutFromRoot, so
                // it no longer points to a root order.
                unterauftrag.CutFromRoot();
            }
            else
            {
                unterauftrag.Delete(false);
                history.Add("Unterauftrag \"" + unterauftrag.VolleNummer + "\" gelöscht");
            }
            if (history.Count > 1)
            {
                foreach (string text in history)
                {
                    WindowsControlLibrary.Logging.History.SaveLogInfo(VolleNummer + ": " + text, this,
                        WindowsControlLibrary.Logging.HistoryTables.Fertigungsauftrag);
                }
            }
            // The window opens even when nothing was refused and message is empty. Afterwards
            // message and history are reset, so the next call starts without leftovers.
            EventLogWindow logWindow = new EventLogWindow(message.ToString());
            logWindow.ShowDialog(FenvitoBaseForm.MainWindow);
            message = "";
            history.Clear();
        }

        /// <summary>
        /// Recursive helper that only handles the children of the given order, depth first,
        /// appending to the same shared message and history fields. The given order itself is left
        /// to the caller.
        /// </summary>
        private void DeleteUnteraufträge(Fertigungsauftrag unterauftrag)
        {
            foreach (Fertigungsauftrag ufauftrag in unterauftrag.UnterAufträge)
            {
                DeleteUnteraufträge(ufauftrag);
                if (ufauftrag.Status == Enum.FertigungsauftragStatus.Abgeschlossen ||
                    ufauftrag.Status == Enum.FertigungsauftragStatus.Eingesteuert ||
                    ufauftrag.Status == Enum.FertigungsauftragStatus.Ausgesteuert)
                {
                    message = message + "Unterauftrag \"" + ufauftrag.VolleNummer
                        + "\" konnte wegen Status \"" + ufauftrag.Status + "\" nicht gelöscht werden." + Environment.NewLine;
                }
                else
                {
                    ufauftrag.Delete(false);
                    history.Add("Unterauftrag \"" + ufauftrag.VolleNummer + "\" gelöscht.");
                }
            }
        }

        /// <summary>
        /// Sets the root order ID to 0 and saves at once, so the change is stored immediately
        /// rather than waiting for a later save.
        /// </summary>
        private void CutFromRoot()
        {
            auftragRootID = 0;
            Save();
        }

        /// <summary>
        /// Liefert die nicht mehr verfügbaren Ressourcen (z.B. ausgeschiedene Mitarbeiter) der Arbeitsgänge.
        /// Ist ein Header angegeben, wird eine Rückfrage zum Terminieren bzw. Einsteuern vorangestellt.
        /// </summary>
        /// <param name="header"></param>
        /// <returns></returns>
        public string RessourcenArchiviert(int header)
        {
            string ret = "";
            bool archivierteArbeitskraft = false;
            bool archivierteMaschine = false;
            // One UNION ALL query over the archived workers, machines and tools of this order.
            // Each part must return the columns read below with matching count and types.
            string sqlStatement = PPS.Ressourcen.Arbeitskraft.GetSQLarchivierteRessourcen(ID) +
                " UNION ALL " + PPS.Ressourcen.Maschine.GetSQLarchivierteRessourcen(ID) +
                " UNION ALL " + PPS.Ressourcen.Werkzeug.GetSQLarchivierteRessourcen(ID);

            using (IDataReaderEx reader = dbConn.getResultReaderEx(sqlStatement))
            {
                while (reader.Read())
                {
                    // Each row becomes one line such as "10: AG 20 - Fräsen;  Maschine: M1"; rows
                    // whose typid is not worker, machine or tool add nothing.
                    WindowsControlLibrary.SpecialControls.StrukturTyp typ
                        = (WindowsControlLibrary.SpecialControls.StrukturTyp)reader.GetInt32("typid");
                    if (typ == WindowsControlLibrary.SpecialControls.StrukturTyp.Arbeitskraft)
                    {
                        ret += Translate("{0}: AG {1};  Arbeitskraft: {2}",
                            reader.GetString("apositionsnummer"),
                            reader.GetString("aarbeitsgangnummer") + " - " + reader.GetString("agbez"),
                            reader.GetString("abezeichnung")) + "\r\n";
                        archivierteArbeitskraft = true;
                    }
                    else if (typ == WindowsControlLibrary.SpecialControls.StrukturTyp.Maschine)
                    {
                        ret += Translate("{0}: AG {1};  Maschine: {2}",
                          reader.GetString("apositionsnummer"),
                          reader.GetString("aarbeitsgangnummer") + " - " + reader.GetString("agbez"),
                          reader.GetString("abezeichnung")) + "\r\n";
                        archivierteMaschine = true;
                    }
                    else if (typ == WindowsControlLibrary.SpecialControls.StrukturTyp.Werkzeug)
                    {
                        ret += Translate("{0}: AG {1};  Werkzeug: {2}",
                          reader.GetString("apositionsnummer"),
                          reader.GetString("aarbeitsgangnummer") + " - " + reader.GetString("agbez"),
                          reader.GetString("abezeichnung")) + "\r\n";
                        // Tools set the machine flag, so machines and tools together count as no
                        // longer available resources in the summary.
                        archivierteMaschine = true;
                    }
                }
            }
            // With KEIN_HEADER the plain list is returned. For any other header the list only gets
            // a prefix when something was found, so an empty result stays empty in both modes.
            if (header == KEIN_HEADER)
            {
                return ret;
            }
            else
            {
                if (archivierteArbeitskraft || archivierteMaschine)
                {
                    // The question goes in front of the list first and the summary line in front
                    // of that, giving summary, question, blank line, list. Any header other than
                    // TERMINIEREN gets the release question.
                    ret = header == TERMINIEREN ? Translate("Soll dennoch terminiert werden?") + "\r\n\r\n" + ret : Translate("Soll dennoch eingesteuert werden?") + "\r\n\r\n" + ret;
                    // Example: one worker row and one tool row select the first summary text, only
                    // machine or tool rows select the second, and only worker rows select the
                    // third.
                    if (archivierteArbeitskraft && archivierteMaschine != false)
                    {
                        ret = Translate("In {0} sind ausgeschiedene Mitarbeiter und nicht mehr verfügbare "
                            + "Ressourcen enthalten.", VolleNummer) + "\r\n" + ret;
                    }
                    else if (!archivierteArbeitskraft)
                    {
                        ret = Translate("In {0} sind nicht mehr verfügbare Ressourcen enthalten.", VolleNummer)
                            + "\r\n" + ret;
                    }
                    else
                    {
                        ret = Translate("In {0} sind ausgeschiedene Mitarbeiter enthalten.", VolleNummer)
                            + "\r\n" + ret;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Copies the order's current technology into its positions. When a main position already
        /// points to a different technology, the new technology ID is written straight to the
        /// Fertigungsauftrag row, and the old technology's order data is removed before the main
        /// position is rebound. Header fields come from the technology's base article. The main
        /// position is created if missing, reset to a top-level technology line with the total
        /// quantity, and its subtree is then synchronised.
        /// </summary>
        internal void TechnologieÜbernehmen()
        {
            if (HauptPosition != null && technologie.ID != HauptPosition.KomponentenID)
            {
                Parameter p = new Parameter("TechnologieID", Technologie.ID);
                dbConn.UpdateValues("Fertigungsauftrag", "AuftragID = " + ID, p);

                new Planung.Technologien.Technologie(HauptPosition.KomponentenID).DeleteFromFertigungsauftrag();
            }

            zeichnungsNummer = Technologie.BasisArtikel.Zeichnungsnummer;
            version = Technologie.BasisArtikel.Version;
            dateVersionVon = Technologie.BasisArtikel.VersionVon;
            bez2 = Technologie.BasisArtikel.DefaultVariante.Beschreibung;
            if (HauptPosition == null)
            {
                HauptPosition = new FertigungsauftragPosition(this);
            }
            HauptPosition.Bezeichnung = Technologie.Bezeichnung;
            HauptPosition.KomponentenID = Technologie.ID;
            HauptPosition.MengeEF = MengeGesamt;
            HauptPosition.SollMenge = MengeGesamt;
            HauptPosition.OberPosition = null;
            HauptPosition.PositionsNummer = "";
            HauptPosition.Typ = PositionsTyp.Technologie;
            HauptPosition.DefaultLagerbereichÜbernehmen();
            // The serial-number quantity is one piece in the unit currently set on the
            // technology's lot size.
            HauptPosition.SeriennrMenge = new WertEinheit(1, Technologie.Losgröße.AktEinheit);
            TechnologieÜbernehmen(HauptPosition);
        }

        private void TechnologieÜbernehmen(FertigungsauftragPosition oberPosition)
        {
            PositionenÜbernehmen(oberPosition);
            // Quantities are recalculated with NICHT_SPEICHERN, so nothing is written to the
            // database here.
            MengenVerrechnen(NICHT_SPEICHERN, Sollmenge, Zusatzmenge, AusschussNachProduktionsmenge);
        }

        /// <summary>
        /// Builds or reuses one position per technology step under fapParent and synchronises each
        /// one's children. Under the main position, an existing work-step line whose
        /// SynchronisierenMitTechPos equals the step's position number is reused and rebound, and
        /// its marker is set to 0 so it cannot match a second step. Every other step gets a new
        /// position.
        /// </summary>
        private void PositionenÜbernehmen(FertigungsauftragPosition fapParent)
        {
            if (fapParent == null)
            {
                throw new ArgumentNullException(Translate("oberPosition"));
            }
            foreach (TechnologiePosition techPos in Technologie.Positioncollection)
            {
                FertigungsauftragPosition fap = null;
                if (fapParent.ID == hauptPosition.ID)
                {
                    foreach (FertigungsauftragPosition fapSync in fapParent.UnterPositionen)
                    {
                        if (fapSync.Typ == PositionsTyp.Arbeitsgang &&
                            fapSync.SynchronisierenMitTechPos == techPos.PositionsNummer)
                        {
                            fap = fapSync;
                            fap.TechnologiePositionZuweisen(techPos);
                            fap.SynchronisierenMitTechPos = 0;
                            break;
                        }
                    }
                }
                if (fap == null)
                {
                    fap = new FertigungsauftragPosition(this, techPos, fapParent);
                }
                // Each step gets a new, empty table of removed material assignments, so the
                // restore branches in PositionÜbernehmen find no keys on this path.
                PositionÜbernehmen(fap, new Hashtable());
            }
            SetModified();
        }

        /// <summary>
        /// Syncs one position's children with its technology step by mark and sweep: every child is
        /// first marked for deletion, the three Uebernahme passes unmark the ones still matched,
        /// and the sweep deletes and saves the rest. For a step without a technology position, or
        /// one done as an external service, nothing is unmarked, so all existing children are
        /// deleted.
        /// </summary>
        private void PositionÜbernehmen(FertigungsauftragPosition fapParent, Hashtable gelöschteMatZuo)
        {
            // Mark all for deletion
            for (int i = fapParent.UnterPositionen.Count - 1; i >= 0; i--)
            {
                FertigungsauftragPosition unterPosition = (FertigungsauftragPosition)fapParent.UnterPositionen[i];
                unterPosition.ZumLöschenVormerken = true;
            }

            // Handle Material, Resources and Base-assemblies of Arbeitsgang
            if (fapParent.TechPosition != null && !fapParent.TechPosition.CanFremdleistung)
            {
                // Numbers continue across the three passes in steps of 10. With parent "30", two
                // resources, one material and one assembly get 30-10, 30-20, 30-30 and 30-40.
                int letzteNummer = 0;
                letzteNummer = UebernahmeRessourcen(letzteNummer, fapParent);
                letzteNummer = UebernahmeMaterial(letzteNummer, fapParent);
                letzteNummer = UebernahmeBaugruppe(letzteNummer, fapParent);
            }

            // Delete Positions that are not needed
            for (int i = fapParent.UnterPositionen.Count - 1; i >= 0; i--)
            {
                // Iterating from the end keeps the indices valid if Delete takes an entry out of
                // UnterPositionen.
                FertigungsauftragPosition unterPosition = (FertigungsauftragPosition)fapParent.UnterPositionen[i];
                if (unterPosition.ZumLöschenVormerken)
                {
                    // A removed position whose assignment ID is in the table gets the cached
                    // purchase price and assignment data before Delete, while a kept one with such
                    // an entry restores its stock withdrawal.
                    if (gelöschteMatZuo.ContainsKey(unterPosition.TechPosMatZuordnungID))
                    {
                        MatZuordnungBaseDaten gelöschtesMatZueo
                            = (MatZuordnungBaseDaten)gelöschteMatZuo[unterPosition.TechPosMatZuordnungID];
                        unterPosition.KostenCacheEKP = gelöschtesMatZueo.EKP;
                        unterPosition.TechPosMatZuoCache = gelöschtesMatZueo;
                    }
                    unterPosition.Delete();
                    unterPosition.Save(ID, false);
                }
                else if (gelöschteMatZuo.ContainsKey(unterPosition.TechPosMatZuordnungID))
                {
                    unterPosition.LagerentnahmeWiederherstellen();
                }
            }
        }

        /// <summary>
        /// Matches each resource of the work step's own-performance list against the children:
        /// first a visible child of the same position type and component ID, then a hidden child
        /// whose deletion can be undone, otherwise a new position. The position is numbered as
        /// parent number plus running counter and flagged modified. The last number used is
        /// returned for the next pass.
        /// </summary>
        private int UebernahmeRessourcen(int letzteNummer, FertigungsauftragPosition fapParent)
        {
            int nummer = letzteNummer;
            PPS.Planung.Arbeitsgänge.EigenleistungRessourcen res;
            FertigungsauftragPosition fap;
            PositionsTyp typ;
            int id;
            foreach (object eintrag in fapParent.TechPosition.Arbeitsgang.Eigenleistung.Ressourcen)
            {
                res = (PPS.Planung.Arbeitsgänge.EigenleistungRessourcen)eintrag;
                nummer += 10;
                fap = null;
                // The position type comes from the resource's structure type, so resources of
                // different kinds with the same ID do not match each other.
                typ = FertigungsauftragPosition.RessourcenStrukturTyp2PositionsTyp(res.Ressource.StrukturTyp);
                id = ((IDatabaseRow)res.Ressource).ID;
                foreach (FertigungsauftragPosition fapSync in fapParent.UnterPositionen)
                {
                    if (fapSync.Typ == typ && fapSync.KomponentenID == id)
                    {
                        fapSync.ZumLöschenVormerken = false;
                        fap = fapSync;
                        break;
                    }
                }

                if (fap == null)
                {
                    foreach (FertigungsauftragPosition fapSync in fapParent.VerdeckteUnterPositionen)
                    {
                        // LöschenRückgängigRess is only called once type and ID already agree; a
                        // false result keeps the search going.
                        if (fapSync.Typ == typ && fapSync.KomponentenID == id && fapSync.LöschenRückgängigRess())
                        {
                            fapSync.ZumLöschenVormerken = false;
                            fap = fapSync;
                            break;
                        }
                    }
                }

                if (fap == null)
                {
                    fap = new FertigungsauftragPosition(this, res, fapParent);
                }
                // The number is rewritten on every sync, so reused lines are renumbered when
                // resources are added or removed.
                fap.PositionsNummer = fapParent.PositionsNummer + "-" + nummer;
                fap.SetModified();
            }

            return nummer;

        }

        /// <summary>
        /// Uses the same three-step matching for the step's materials, but a match also needs the
        /// same unit category, and article ID 1 needs extra checks. The new or reused position
        /// always takes over the material's assignment ID.
        /// </summary>
        private int UebernahmeMaterial(int letzteNummer, FertigungsauftragPosition fapParent)
        {
            int nummer = letzteNummer;
            PPS.Planung.Technologien.MaterialPosition mat;
            FertigungsauftragPosition fap;
            PositionsTyp typ;
            int id;
            foreach (object eintrag in fapParent.TechPosition.MaterialCollection)
            {
                mat = (PPS.Planung.Technologien.MaterialPosition)eintrag;
                nummer += 10;
                fap = null;
                typ = PositionsTyp.Material;
                id = mat.Artikel.ID;
                foreach (FertigungsauftragPosition fapSync in fapParent.UnterPositionen)
                {
                    if (fapSync.Typ == typ && fapSync.KomponentenID == id
                        && fapSync.SollMenge.AktEinheit.Kategorie == mat.MengeVar.AktEinheit.Kategorie)
                    {
                        // Any article ID above 1 matches on the ID alone. ID 1 only matches a
                        // direct article whose assignment ID equals the child's, and IDs of 0 or
                        // below never match a visible child.
                        if (id > 1 || (id == 1 && mat.IsDirektArtikel && fapSync.TechPosMatZuordnungID == mat.MatZuOrdnungID))
                        {
                            // Within one unit category the existing quantities are converted to
                            // the technology's unit, e.g. a line kept in kg is switched to g when
                            // the material now uses g.
                            if (fapSync.SollMenge.AktEinheit != mat.MengeVar.AktEinheit)
                            {
                                fapSync.SollMenge.ConvertTo(mat.MengeVar.AktEinheit);
                            }
                            fapSync.ZumLöschenVormerken = false;
                            if (fapSync.IstMenge.AktEinheit != mat.MengeVar.AktEinheit)
                            {
                                fapSync.IstMenge.ConvertTo(mat.MengeVar.AktEinheit);
                            }
                            fap = fapSync;
                            break;
                        }
                    }
                }

                if (fap == null)
                {
                    foreach (FertigungsauftragPosition fapSync in fapParent.VerdeckteUnterPositionen)
                    {
                        if (fapSync.Typ == typ && fapSync.KomponentenID == id &&
                            fapSync.SollMenge.AktEinheit.Kategorie == mat.MengeVar.AktEinheit.Kategorie)
                        {
                            // Hidden children with ID 1 are told apart by the direct article's
                            // name instead of the assignment ID.
                            if (id > 1 || (id == 1 && mat.IsDirektArtikel && fapSync.Bezeichnung == mat.DirektArtikelBezeichnung))
                            {
                                // SollMenge is converted before the restore attempt, so it keeps
                                // the new unit even when LöschenRückgängigTechMat returns false.
                                if (fapSync.SollMenge.AktEinheit != mat.MengeVar.AktEinheit)
                                {
                                    fapSync.SollMenge.ConvertTo(mat.MengeVar.AktEinheit);
                                }
                                if (fapSync.LöschenRückgängigTechMat(mat))
                                {
                                    fapSync.ZumLöschenVormerken = false;
                                    if (fapSync.IstMenge.AktEinheit != mat.MengeVar.AktEinheit)
                                    {
                                        fapSync.IstMenge.ConvertTo(mat.MengeVar.AktEinheit);
                                    }
                                    fap = fapSync;
                                    break;
                                }
                            }
                        }
                    }
                }

                if (fap == null)
                {
                    fap = new FertigungsauftragPosition(this, mat, fapParent);
                }
                fap.TechPosMatZuordnungID = mat.MatZuOrdnungID;
                fap.PositionsNummer = fapParent.PositionsNummer + "-" + nummer;
                fap.SetModified();
            }
            return nummer;
        }

        /// <summary>
        /// Matches the step's assemblies against children of type Technologie. A visible child
        /// matches by its technology ID or its master technology ID, plus the same unit category,
        /// and is then rebound to the current IDs, so a line made for another technology of the
        /// same master is reused. Hidden children only match by the master technology ID stored in
        /// their deletion data.
        /// </summary>
        private int UebernahmeBaugruppe(int letzteNummer, FertigungsauftragPosition fapParent)
        {
            int nummer = letzteNummer;
            PPS.Planung.Technologien.BaugruppenPosition bg;
            FertigungsauftragPosition fap;
            PositionsTyp typ;
            int id;
            int subTechId;
            foreach (object eintrag in fapParent.TechPosition.BaugruppenCollection)
            {
                bg = (PPS.Planung.Technologien.BaugruppenPosition)eintrag;
                nummer += 10;
                fap = null;
                typ = PositionsTyp.Technologie;
                id = bg.TechnologieID;
                subTechId = bg.StammtechnologieID;
                foreach (FertigungsauftragPosition fapSync in fapParent.UnterPositionen)
                {
                    if (fapSync.Typ == typ)
                    {
                        if (fapSync.KomponentenID == id || fapSync.StammtechnologieID == subTechId)
                        {
                            // Only IstMenge is converted on this visible path; SollMenge keeps its
                            // unit.
                            if (fapSync.SollMenge.AktEinheit.Kategorie == bg.MengeVar.AktEinheit.Kategorie)
                            {
                                fapSync.ZumLöschenVormerken = false;
                                if (fapSync.IstMenge.AktEinheit != bg.MengeVar.AktEinheit)
                                {
                                    fapSync.IstMenge.ConvertTo(bg.MengeVar.AktEinheit);
                                }
                                fap = fapSync;
                                fap.KomponentenID = id;
                                fap.StammtechnologieID = subTechId;
                                break;
                            }
                        }
                    }
                }

                if (fap == null)
                {

                    foreach (FertigungsauftragPosition fapGelöscht in fapParent.VerdeckteUnterPositionen)
                    {
                        if (fapGelöscht.Typ == typ && fapGelöscht.GelöschteFAPDaten.TechnologieID == subTechId
                            && fapGelöscht.SollMenge.AktEinheit.Kategorie == bg.MengeVar.AktEinheit.Kategorie)
                        {
                            if (fapGelöscht.SollMenge.AktEinheit != bg.MengeVar.AktEinheit)
                            {
                                fapGelöscht.SollMenge.ConvertTo(bg.MengeVar.AktEinheit);
                            }
                            if (fapGelöscht.LöschenRückgängigTechMat(bg))
                            {
                                fapGelöscht.ZumLöschenVormerken = false;
                                if (fapGelöscht.IstMenge.AktEinheit != bg.MengeVar.AktEinheit)
                                {
                                    fapGelöscht.IstMenge.ConvertTo(bg.MengeVar.AktEinheit);
                                }
                                fap = fapGelöscht;
                                fap.StammtechnologieID = subTechId;
                                break;
                            }
                        }
                    }
                }

                if (fap == null)
                {
                    fap = new FertigungsauftragPosition(this, bg, fapParent);
                }
                // Assemblies store their assignment ID like materials do and are numbered after
                // the materials.
                fap.TechPosMatZuordnungID = bg.MatZuOrdnungID;
                fap.PositionsNummer = fapParent.PositionsNummer + "-" + nummer;
                fap.SetModified();
            }
            return nummer;
        }

        /// <summary>
        /// Deletes only the main position and saves nothing here; a missing main position throws
        /// NullReferenceException.
        /// </summary>
        public void AllePositionenLöschen()
        {
            HauptPosition.Delete();
        }

        /// <summary>
        /// Runs automatic dispatching without dialogs. The attribute only raises a compiler
        /// warning, so existing calls still build.
        /// </summary>
        [ObsoleteAttribute("Das Neue Entfällt Objekt wird aktuell verwendet", false)]
        public bool AutoDisponierenOhneMeldung()
        {
            bool dispMengReset = true;
            // Sub-orders are reset before the Disponiert check, so this also happens when the
            // method returns false right away.
            ResetUnteraufträge();
            if (Disponiert)
            {
                return false;
            }
            // The dispatch-quantity reset is skipped only for a non-simulated order with at least
            // one DispoEx license.
            if (!Simuliert && Lizenzen.GetLicenseCount(LizenzTyp.DispoEx) > 0)
            {
                dispMengReset = false;
            }
            bool ret = false;
            MaterialEntnahmeKorrektrur = true;
            // MaterialEntnahmeKorrektrur is set just for the AutoDispo call. Any exception is
            // swallowed and yields false, and the flag is cleared afterwards in both cases.
            try
            {
                ret = AutoDispo(dispMengReset);
            }
            catch
            {
            }
            MaterialEntnahmeKorrektrur = false;
            return ret;
        }
    }
}
