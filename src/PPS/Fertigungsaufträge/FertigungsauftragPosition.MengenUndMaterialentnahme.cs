/*
 * Saves and reloads the quantity, time and cost figures of a production order position, and books
 * the stock movements tied to shop-floor data capture. These movements are storing produced
 * quantity into the order's main position and withdrawing material for work-step positions. Writes
 * go through dbConn.UpdateValues, addressed by the position ID. Reads go through a static
 * LoadMengen that returns a Hashtable of MengenObjekt keyed by PositionID, which the instance
 * LoadMengen unpacks into this object. Material withdrawal runs from MaterialentnahmeNachholen
 * into AutoAuslagernBeiBDE, which calls DispositionSicherstellen, loads and narrows the withdrawal
 * proposals, and books them on the order's withdrawal slip inside one transaction. The second
 * MaterialentnahmeNachholen overload sets static flags on LagerModul.Lagerverwaltung, which are
 * process-wide state, and resets them afterwards.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

using Fenvito.Globalization;


using ArtikelModul;

using WindowsControlLibrary;
using System.Media;

namespace PPS.Fertigungsaufträge
{
    public partial class FertigungsauftragPosition : ILockableDatensatz, IFertigungsauftragPosition, IFertigungsauftragPositionLight
    {
        /// <summary>
        /// Writes only the stock-related figures of this position's row: actual cost, actual
        /// quantity, stored quantity and withdrawn quantity. Each WertEinheit is split into a value
        /// column and a unit column with the WE suffix. Any database error is rethrown as
        /// ApplicationException carrying the original message.
        /// </summary>
        public void SichereLagerstand()
        {
            Parameter[] para = {
                                   new Parameter("fpIstkosten", IstKosten),
                                   new Parameter("fpIstmenge", IstMenge.Wert),
                                   new Parameter("fpIstmengeWE", IstMenge.AktEinheit),
                                   new Parameter("fpEingelagert", Eingelagert.Wert),
                                   new Parameter("fpEingelagertWE", Eingelagert.AktEinheit),
                                   new Parameter("fpEntnahme", Entnahme.Wert),
                                   new Parameter("fpEntnahmeWE", Entnahme.AktEinheit)
                               };

            try
            {
                // The row is addressed by a condition built from this instance's ID.
                dbConn.UpdateValues("FertigungsauftragsPosition", "PositionID=" + ID, para);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Sichern des Lagerstandes:\n{0}", ex.Message));
            }
        }

        /// <summary>
        /// Saves status, actual quantity, rework, scrap, extra work, working time, machine time,
        /// setup time and cost. Unlike SichereLagerstand, it leaves the stored and withdrawn
        /// quantities untouched. On failure only the position number is reported; the original
        /// exception's message is not passed on.
        /// </summary>
        public void SaveMengen()
        {

            Parameter[] para = {
                                   new Parameter("eStatus",  Status),
                                   new Parameter("fpIstMenge",  IstMenge.Wert),
                                   new Parameter("fpIstMengeWE",  IstMenge.AktEinheit),
                                   new Parameter("fpNacharbeit",  Nacharbeit.Wert),
                                   new Parameter("fpNacharbeitWE",  Nacharbeit.AktEinheit),
                                   new Parameter("fpAusschuss",  Ausschuss.Wert),
                                   new Parameter("fpAusschussWE", Ausschuss.AktEinheit),
                                   new Parameter("fpMehrarbeit",  Mehrarbeit.Wert),
                                   new Parameter("fpMehrarbeitWE", Mehrarbeit.AktEinheit),
                                   new Parameter("fpIstZeit",     IstZeit.Wert),
                                   new Parameter("fpIstZeitWE",   IstZeit.AktEinheit),
                                   new Parameter("fpIstzeitMaschine", IstZeitMaschine.Wert),
                                   new Parameter("fpIstzeitMaschineWE", IstZeitMaschine.AktEinheit),
                                   new Parameter("fpRuestzeitIst",   RüstzeitIst.Wert),
                                   new Parameter("fpRuestzeitIstWE", RüstzeitIst.AktEinheit),
                                   new Parameter("fpIstKosten",      IstKosten),
                                   new Parameter("aPositionsNummer", aPositionsNummer)
                               };

            try
            {
                dbConn.UpdateValues("FertigungsauftragsPosition", "PositionID = " + ID, para);
            }
            catch (Exception)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Sichern der Mengen der FertigungsauftragsPosition: '{0}'!", PositionsNummer));
            }
        }

        /// <summary>
        /// Static so that several positions can be read with one query. The caller supplies the
        /// condition text, which is appended after "WHERE ", and gets back a Hashtable mapping each
        /// PositionID to its MengenObjekt. No matching rows give an empty table, and a repeated
        /// PositionID would make Hashtable.Add throw.
        /// </summary>
        private static Hashtable LoadMengen(string whereCondition)
        {
            Hashtable ret = new Hashtable();

            // Each quantity column is selected together with its WE unit column, matching what
            // SaveMengen writes.
            const string selectMengenString =
            "SELECT PositionID, eStatus, fpIstKosten, fpIstMenge, fpIstMengeWE, fpNacharbeit, fpNacharbeitWE, fpAusschuss, fpAusschussWE, fpMehrarbeit, fpMehrarbeitWE, fpIstZeit, fpIstZeitWE, fpIstzeitMaschine, fpIstzeitMaschineWE, fpRuestzeitIst, fpRuestzeitIstWE FROM fertigungsauftragsposition WHERE ";


            // Uses the current user's connection rather than dbConn. The using block disposes the
            // reader even if a read throws.
            using (IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(selectMengenString + whereCondition))
            {
                while (dr.Read())
                {
                    MengenObjekt mo = new MengenObjekt();
                    mo.PositionID = dr.GetInt32("PositionID");
                    mo.Status = dr.GetInt16("eStatus");
                    mo.IstMenge = WE.GetWertEinheit(dr, "fpIstmenge");
                    mo.Nacharbeit = WE.GetWertEinheit(dr, "fpNacharbeit");
                    mo.Mehrarbeit = WE.GetWertEinheit(dr, "fpMehrarbeit");
                    mo.Ausschuss = WE.GetWertEinheit(dr, "fpAusschuss");
                    mo.IstZeit = WE.GetWertEinheit(dr, "fpIstZeit");
                    mo.IstZeitMaschine = WE.GetWertEinheit(dr, "fpIstzeitMaschine");
                    mo.RüstzeitIst = WE.GetWertEinheit(dr, "fpRuestzeitIst");
                    mo.IstKosten = dr.GetDecimal("fpIstKosten");
                    // Keyed by PositionID, so a caller fetches an entry by indexing with the
                    // position's ID, as the instance LoadMengen does.
                    ret.Add(mo.PositionID, mo);
                }
            }

            return ret;
        }

        /// <summary>
        /// Reloads this position's figures from its own row. Any exception from the query or the
        /// cast is swallowed and leaves mo null, just as a missing row does. Both cases are then
        /// reported as a load error naming the position number.
        /// </summary>
        public void LoadMengen()
        {
            MengenObjekt mo = null;
            try
            {
                mo = (MengenObjekt)LoadMengen("PositionID = " + ID)[ID];
            }
            catch
            { }

            if (mo == null)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Mengen der FertigungsauftragsPosition: '{0}'!", PositionsNummer));
            }

            // Eingelagert and Entnahme are not part of this load, so the values SichereLagerstand
            // writes stay as they are in memory.
            IstKosten = mo.IstKosten;
            eStatus = mo.Status;
            fpIstMenge = mo.IstMenge;
            fpNacharbeit = mo.Nacharbeit;
            fpMehrarbeit = mo.Mehrarbeit;
            fpAusschuss = mo.Ausschuss;
            IstZeit = mo.IstZeit;
            IstZeitMaschine = mo.IstZeitMaschine;
            RüstzeitIst = mo.RüstzeitIst;
        }


        /// <summary>
        /// Static pass-through to FAStatiChanger.ReservierungRücksetzen for the given order.
        /// </summary>
        public static void ReservierungRücksetzen(Fertigungsauftrag fa)
        {
            FAStatiChanger.ReservierungRücksetzen(fa);
        }
        /// <summary>
        /// Books the quantity reported for this position into the order's main position. It
        /// snapshots the main position's quantities and takes over this position's scrap and
        /// rework. It then computes how much more has been produced than the main position records
        /// and, when AutomatischEinlagernBDE is set, stores that difference and saves the order,
        /// all inside one transaction. On any exception the snapshots are put back, the transaction
        /// is rolled back and a new exception wraps the message.
        /// </summary>
        private void HauptposMengenSetzen()
        {
            FertigungsauftragPosition hauptpos = this.FEAuftrag.HauptPosition;

            // Snapshots taken before any change; the catch block assigns them back if booking
            // fails.
            WertEinheit old = new WertEinheit(hauptpos.Eingelagert);
            WertEinheit oldAusschuss = new WertEinheit(hauptpos.Ausschuss);
            WertEinheit oldNacharbeit = new WertEinheit(hauptpos.Nacharbeit);
            WertEinheit oldIstMenge = new WertEinheit(hauptpos.IstMenge);
            WertEinheit oldMehrarbeit = new WertEinheit(hauptpos.Mehrarbeit);

            try
            {
                Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();

                // Aktuelle Bereitstellungsmenge aus BDE wird dem Artikel eingelagert
                WertEinheit neueIstMenge = this.IstMenge + this.Mehrarbeit;

                WertEinheit eins = new WertEinheit(1.0M, hauptpos.SollMenge.AktEinheit);
                WertEinheit hauptposSollEineHP = new WertEinheit(1.0M, FEAuftrag.LetztePosition.SollMenge.AktEinheit);

                decimal stueck = (hauptposSollEineHP / eins).Wert;

                // The main position takes over this position's scrap and rework before the
                // difference is computed.
                hauptpos.Ausschuss = this.Ausschuss;
                hauptpos.Nacharbeit = this.Nacharbeit;

                neueIstMenge.ConvertTo(hauptpos.IstMenge.AktEinheit);
                hauptpos.Ausschuss.ConvertTo(hauptpos.Ausschuss.AktEinheit);
                hauptpos.Nacharbeit.ConvertTo(hauptpos.Nacharbeit.AktEinheit);

                // All three values are rounded to 8 decimals through double before the difference
                // is formed.
                neueIstMenge.Wert = (decimal)Math.Round((double)neueIstMenge.Wert, 8);
                hauptpos.Ausschuss.Wert = (decimal)Math.Round((double)hauptpos.Ausschuss.Wert, 8);
                hauptpos.Nacharbeit.Wert = (decimal)Math.Round((double)hauptpos.Nacharbeit.Wert, 8);

                // Difference = (this.IstMenge + this.Mehrarbeit) - main IstMenge - main
                // Mehrarbeit. Example: this position reports 10 plus 2 extra and the main position
                // holds 8 plus 1, giving 3, which is stored and added to the main IstMenge. A
                // negative result is clamped to 0, and zero books nothing.
                neueIstMenge = neueIstMenge - hauptpos.IstMenge - hauptpos.Mehrarbeit;

                if (neueIstMenge.Wert < 0)
                {
                    neueIstMenge.Wert = 0;
                }
                else if (neueIstMenge.Wert != 0.0M)
                {
                    // Without this setup flag a positive difference is not booked, yet the scrap
                    // and rework already assigned stay in memory and the transaction still
                    // commits.
                    if (PPS.PPSEinrichtung.GetEinrichtung().AutomatischEinlagernBDE)
                    {
                        hauptpos.EinlagerVorschlag = neueIstMenge;
                        // By operator precedence the serial-number clause, which needs a
                        // SeriennrMenge above zero, is evaluated as one group and then or-ed with
                        // batch obligation. Batch obligation alone is therefore enough to open the
                        // dialog.
                        if (hauptpos.IstSeriennummerpflichtig && hauptpos.SeriennrMenge != null && hauptpos.SeriennrMenge.Wert > 0
                            || hauptpos.IstChargennummerpflichtig)
                        {
                            // The user assigns serial or batch numbers here, with the progress bar
                            // suspended before the modal dialog is shown. If the dialog is not
                            // confirmed with OK, nothing is stored, but the transaction below
                            // still commits.
                            using (Lagerverwaltung.NummernvergabeDialog dialog = new Lagerverwaltung.NummernvergabeDialog(hauptpos))
                            {
                            ProgressDialogAsync.SuspendProgressbar();
                            if (dialog.ShowDialog() == DialogResult.OK)
                            {
                                foreach (Lagerverwaltung.NummernvergabeMenge nm in dialog.Nummernliste)
                                {
                                    // One storage booking is made per number entry from the
                                    // dialog, each with its own quantity.
                                    hauptpos.ProduktEinlagern(nm.Menge, nm.SerienNr, nm.ChargenNr);
                                }
                                // After storing, IstMenge grows by the difference and
                                // KorrigiereIstUndMehrMenge adjusts actual and extra quantity.
                                // Both the position and the order are flagged modified so that
                                // Save writes them.
                                hauptpos.IstMenge += neueIstMenge;
                                hauptpos.KorrigiereIstUndMehrMenge();
                                hauptpos.SetModified();
                                FEAuftrag.SetModified();
                                FEAuftrag.Save();
                            }
                            }
                        }
                        else
                        {
                            // Without number obligation the whole suggestion is stored in one
                            // booking.
                            hauptpos.Einlagern(hauptpos.EinlagerVorschlag);
                            hauptpos.IstMenge += neueIstMenge;
                            hauptpos.KorrigiereIstUndMehrMenge();
                            hauptpos.SetModified();
                            FEAuftrag.SetModified();
                            FEAuftrag.Save();
                        }
                    }
                }

                Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
            }
            catch (Exception ex)
            {
                // Restores the in-memory values; Rollback below undoes the database side.
                hauptpos.Eingelagert = old;
                hauptpos.Ausschuss = oldAusschuss;
                hauptpos.Nacharbeit = oldNacharbeit;
                hauptpos.IstMenge = oldIstMenge;
                hauptpos.Mehrarbeit = oldMehrarbeit;

                Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                throw new Exception(Sprachtools.Translate("Fehler beim automatischen Einlagern: {0}", ex.Message));
            }
        }


        /// <summary>
        /// Catches up the material withdrawal for a work-step position. It returns at once unless
        /// the position is of type Arbeitsgang and its order exists, is dispatched, and has status
        /// Abgeschlossen, Eingesteuert or Ausgesteuert. Withdrawal is forced only for Abgeschlossen
        /// orders; for the others, AutoAuslagernBeiBDE books only if AutomatischAuslagernBeiBDE is
        /// set.
        /// </summary>
        public void MaterialentnahmeNachholen()
        {
            if (this.Typ != Planung.Technologien.PositionsTyp.Arbeitsgang
                || this.feAuftrag == null
                || !this.feAuftrag.Disponiert
                || (this.feAuftrag.Status != Enum.FertigungsauftragStatus.Abgeschlossen
                && this.feAuftrag.Status != Enum.FertigungsauftragStatus.Eingesteuert
                && this.feAuftrag.Status != Enum.FertigungsauftragStatus.Ausgesteuert))
                return;
            // Jetzt wird auch BDE gebucht, wenn ein FA Ausgesteuert ist, weil die Einsteuerung vorher angefordert wurde
            this.AutoAuslagernBeiBDE(new WertEinheit(this.SollMenge.AktEinheit), this.feAuftrag.Status == Enum.FertigungsauftragStatus.Abgeschlossen, false, 0, null);

            // Material Bereitstellen muss erhalten bleiben, wenn FA nur ausgesteuert wird, für Rücksetzen bei späterer Zurücksetzung
            if (this.feAuftrag.Status == Enum.FertigungsauftragStatus.Abgeschlossen)
            {
                FAStatiChanger.ReservierungRücksetzen(this.feAuftrag);
            }
        }

        /// <summary>
        /// Overload for a single material position: matposid selects which proposals are booked,
        /// and entnahmeMenge is passed as their quantity. Withdrawal is always forced, and unlike
        /// the other overload the order need not be dispatched. The method returns null when no
        /// listed warning occurred, otherwise a message prefixed with the order number; errors are
        /// returned as text, never rethrown.
        /// </summary>
        public string MaterialentnahmeNachholen(int matposid, WertEinheit entnahmeMenge)
        {
            // The same message is returned for every failed precondition, including a wrong order
            // status.
            if (this.Typ != Planung.Technologien.PositionsTyp.Arbeitsgang
                || this.feAuftrag == null
                || (this.feAuftrag.Status != Enum.FertigungsauftragStatus.Abgeschlossen
                && this.feAuftrag.Status != Enum.FertigungsauftragStatus.Eingesteuert
                && this.feAuftrag.Status != Enum.FertigungsauftragStatus.Ausgesteuert))
                return this.FEAuftrag.VolleNummer + ": " + Sprachtools.Translate("interner Fehler: falscher Positionstyp");

            // These static flags affect every caller of the stock module until they are reset.
            // Both the success path and the catch block below set them back to false.
            LagerModul.Lagerverwaltung.LagerbestandsWarnungIgnorieren = true;
            LagerModul.Lagerverwaltung.TrotzdemAusnahmeWerfen = true;
            try
            {
                // Jetzt wird auch BDE gebucht, wenn ein FA Ausgesteuert ist, weil die Einsteuerung vorher angefordert wurde
                this.AutoAuslagernBeiBDE(new WertEinheit(this.SollMenge.AktEinheit), true, false, matposid, entnahmeMenge);

                // LetzterArtikel is read straight after the booking, before the flags are reset.
                string msg = this.feAuftrag.VolleNummer + ", Artikel " + LagerModul.Lagerverwaltung.LetzterArtikel + ": ";
                LagerModul.Lagerverwaltung.LagerbestandsWarnungIgnorieren = false;
                LagerModul.Lagerverwaltung.TrotzdemAusnahmeWerfen = false;
                // Material Bereitstellen muss erhalten bleiben, wenn FA nur ausgesteuert wird, für Rücksetzen bei späterer Zurücksetzung
                if (this.feAuftrag.Status == Enum.FertigungsauftragStatus.Abgeschlossen)
                {
                    FAStatiChanger.ReservierungRücksetzen(this.feAuftrag);
                }

                // LetzteWarnung holds the last warning code from the stock module. The four listed
                // codes become user messages; any other code falls through to return null.
                switch (LagerModul.Lagerverwaltung.LetzteWarnung)
                {
                    case (int)LagerModul.Lagerverwaltung.WarnCode.LagerBestandNull:
                        return msg + "Lagerbestand 0, Material nicht entnommen.";
                    case (int)LagerModul.Lagerverwaltung.WarnCode.LagerBestandNullKorrigiert:
                        return msg + "Lagerbestand 0, Material unvollständig entnommen.";
                    case (int)LagerModul.Lagerverwaltung.WarnCode.NachMindestbestand:
                        return msg + "Mindestbestand unterschritten";
                    case (int)LagerModul.Lagerverwaltung.WarnCode.NachNullStellen:
                        return msg + "Negativer Lagerbestand";
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                LagerModul.Lagerverwaltung.LagerbestandsWarnungIgnorieren = false;
                LagerModul.Lagerverwaltung.TrotzdemAusnahmeWerfen = false;
                // Errors are returned as a message prefixed with the order number instead of being
                // rethrown.
                return this.feAuftrag.VolleNummer + ": " + ex.Message;
            }

            return null;
        }

        /// <summary>
        /// Collects the proposals' variant IDs. Each ID other than 1 is added once, while ID 1 is
        /// added every time it occurs. Example: VarIDs 5, 5, 1, 1, 7 give [5, 1, 1, 7], four
        /// entries for five proposals.
        /// </summary>
        private ArrayList GetAllVariantenIDsFromEntnahmeVorschlag(Disposition.Programmgesteuert.EntnahmevorschlagCollection ent)
        {
            ArrayList VarID = new ArrayList();
            foreach (Disposition.Programmgesteuert.Entnahmevorschlag e in ent)
            {
                if ((e.VarID == 1) || (!VarID.Contains(e.VarID)))
                {
                    VarID.Add(e.VarID);
                }
            }
            return VarID;
        }

        /// <summary>
        /// Returns the first proposal for the material position whose quantity equals we under
        /// WertEinheit's == operator, or null.
        /// </summary>
        private Disposition.Programmgesteuert.Entnahmevorschlag GetArtikelAtMatPos(Disposition.Programmgesteuert.EntnahmevorschlagCollection ent, WertEinheit we, int matpo)
        {
            foreach (Disposition.Programmgesteuert.Entnahmevorschlag e in ent)
            {
                if ((e.Menge == we) && (e.MatPosID == matpo))
                {
                    return e;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first proposal for the material position regardless of quantity, or null.
        /// </summary>
        private Disposition.Programmgesteuert.Entnahmevorschlag GetFirstArtikelAtMatPos(Disposition.Programmgesteuert.EntnahmevorschlagCollection ent, int matposID)
        {
            foreach (Disposition.Programmgesteuert.Entnahmevorschlag e in ent)
            {
                if (e.MatPosID == matposID)
                {
                    return e;
                }
            }

            return null;
        }

        /// <summary>
        /// Narrows the proposals to one per material position. If the proposal count equals the
        /// variant list count, the list is returned unchanged. Otherwise it collects the remaining
        /// quantity (SollMenge - IstMenge) of each material or technology sub-position whose
        /// variant appears among the proposals. For each such material position it then picks the
        /// proposal with exactly that remaining quantity, falling back to the first proposal of
        /// that position.
        /// </summary>
        private Disposition.Programmgesteuert.EntnahmevorschlagCollection GetRightEntnahmevorschlagCollection(Disposition.Programmgesteuert.EntnahmevorschlagCollection ent)
        {
            ArrayList VarIDs = GetAllVariantenIDsFromEntnahmeVorschlag(ent);
            ArrayList SonderEnt = new ArrayList();
            ArrayList MatPos = new ArrayList();
            ArrayList mengenListe = new ArrayList();
            // Starts as zero pieces and is overwritten below.
            WertEinheit restmenge = WertEinheit.GetWertEinheit(0m, (int)ArtikelPPSMengentyp.eStk);

            if (ent.Count == VarIDs.Count)
            {
                return ent;
            }
            if (ent.Count > 0)
            {
                foreach (FertigungsauftragPosition pos in this.unterPositionen)
                {
                    if ((pos.typ == Planung.Technologien.PositionsTyp.Material) || (pos.typ == Planung.Technologien.PositionsTyp.Technologie))
                    {
                        if (pos.WaWiArtikel != null)
                        {
                            // Sub-positions with variant 1 are taken even if their material
                            // position was already collected, so MatPos can hold repeats for them.
                            if ((VarIDs.Contains(pos.wawiArtikel.VariantenID) && !MatPos.Contains(pos.techposmatID)) || (pos.wawiArtikel.VariantenID == 1))
                            {
                                restmenge = pos.SollMenge - pos.IstMenge;
                                mengenListe.Add(restmenge);
                                MatPos.Add(pos.techposmatID);
                            }
                        }
                    }
                }
            }
            else
            {
                // With no proposals, restmenge is this position's own remaining quantity. MatPos
                // stays empty, so the empty collection is returned as it is.
                restmenge = (this.SollMenge - this.IstMenge);
            }


            // With one material position, a proposal whose quantity equals the remaining quantity
            // wins regardless of its material position. Example: remaining 4 Stk with proposals of
            // 6 and 4 Stk yields the 4 Stk proposal. Otherwise the first proposal of that position
            // is taken.
            if (MatPos.Count == 1)
            {
                ArrayList mengeArtikel = new ArrayList();
                foreach (Disposition.Programmgesteuert.Entnahmevorschlag eMenge in ent)
                {
                    if (eMenge.Menge == restmenge)
                    {
                        mengeArtikel.Add(eMenge);
                    }
                }
                if (mengeArtikel.Count > 0)
                {
                    ent = new Disposition.Programmgesteuert.EntnahmevorschlagCollection();
                    ent.Add((Disposition.Programmgesteuert.Entnahmevorschlag)mengeArtikel[0]);
                }
                else if (ent.Count > 0)
                {
                    Disposition.Programmgesteuert.Entnahmevorschlag es = GetFirstArtikelAtMatPos(ent, (int)MatPos[0]);
                    ent = new Disposition.Programmgesteuert.EntnahmevorschlagCollection();
                    ent.Add(es);
                }
            }
            else if (MatPos.Count > 1)
            {
                // MatPos and mengenListe were filled in step, so index i pairs a material position
                // with its remaining quantity.
                for (int i = 0; i < MatPos.Count; i++)
                {
                    Disposition.Programmgesteuert.Entnahmevorschlag es = GetArtikelAtMatPos(ent, (WertEinheit)mengenListe[i], (int)MatPos[i]);
                    if (es == null)
                    {
                        // When no proposal has the exact remaining quantity, the first one for
                        // that position is used. If none exists at all, nothing is added.
                        Disposition.Programmgesteuert.Entnahmevorschlag es2 = GetFirstArtikelAtMatPos(ent, (int)MatPos[i]);
                        if (es2 != null)
                            SonderEnt.Add(es2);
                    }
                    else
                    {
                        SonderEnt.Add(es);
                    }
                }
                // The result holds only the chosen proposals, in sub-position order; proposals of
                // material positions not found among the sub-positions are dropped.
                ent = new Disposition.Programmgesteuert.EntnahmevorschlagCollection();
                foreach (Disposition.Programmgesteuert.Entnahmevorschlag es in SonderEnt)
                {
                    ent.Add(es);
                }
            }

            return ent;
        }

        /// <summary>
        /// Books material withdrawal for this work-step position onto the order's withdrawal slip.
        /// It runs only if AutomatischAuslagernBeiBDE is set or entnahmeErzwingen is true. Inside
        /// one transaction it makes sure a slip and a disposition exist, loads and narrows the
        /// proposals, has EntnahmeMengeBerechnen compute each allocation, records the results and
        /// books the slip. For Abgeschlossen orders it then deletes the proposals. On failure it
        /// rolls back, reloads the sub-positions' quantities and rethrows with a prefixed message;
        /// the slip leaves edit mode in every case.
        /// </summary>
        private void AutoAuslagernBeiBDE(WertEinheit mengeBDE, bool entnahmeErzwingen, bool verbose, int matposID, WertEinheit entnahmeMenge)
        {

            if (!PPSEinrichtung.GetEinrichtung().AutomatischAuslagernBeiBDE && !entnahmeErzwingen && !entnahmeErzwingen)
            {
                return;
            }


            Fertigungsaufträge.Lagerverwaltung.Materialentnahmeschein escheinEntnahme = null;
            try
            {
                Disposition.Programmgesteuert.EntnahmevorschlagCollection list;


                string info;
                bool artikelWurdeBewegt = false;
                bool eventsGecached = false;

                try
                {
                    Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
                    if (this.Typ != Planung.Technologien.PositionsTyp.Arbeitsgang)
                    {
                        throw new ApplicationException(Sprachtools.Translate("Die Fertigungsauftragposition muss für eine automatische Materialentnahme vom Typ 'Arbeitsgang' sein!"));
                    }
                    // Für diesen FA das Entnahmescheinobjekt holen
                    escheinEntnahme = FEAuftrag.MaterialEntnahmeSchein;
                    // A new slip is created and saved when the order has none yet.
                    if (escheinEntnahme == null)
                    {
                        escheinEntnahme = new Fertigungsaufträge.Lagerverwaltung.Materialentnahmeschein();
                        escheinEntnahme.Fertigungsauftrag = FEAuftrag;
                        escheinEntnahme.Save();
                    }

                    // Notifications are cached from here on. eventsGecached records this so that
                    // the catch block ends caching only if it was started.
                    FenvitoEvents.BeginCacheEvents();
                    eventsGecached = true;

                    FenvitoEvents.Notification(Sprachtools.Translate("Es wird versucht folgende Materialien bzw. Baugruppen automatisch aus dem Lager zu entnehmen: "));
                    FenvitoEvents.Notification(Sprachtools.Translate(""));

                    //Sicherstellen das zu jeder Arbeitsgangs-Position auch eine Disposition und
                    //Bereitstellung vorhanden ist.
                    DispositionSicherstellen();

                    // Es kann mehr als eine Dispo geben, die bezogen auf die VarID eindeutig ist.
                    // Daher wird die passende Auswahl der Entnahmevorschläge ermittelt.

                    list = Disposition.Programmgesteuert.EntnahmevorschlagCollection.Load(this.TechPosition);

                    info = null;
                    artikelWurdeBewegt = false;
                    // Exactly one proposal is used as loaded; any other count goes through the
                    // narrowing step.
                    if ((list != null) && (list.Count != 1))
                    {
                        list = GetRightEntnahmevorschlagCollection(list);
                    }

                    int i = 0;

                    WertEinheit.Dividieren(mengeBDE, this.SollMenge, false, false);

                    ArrayList BerechneteMenge = new ArrayList();
                    ArrayList EntnZuo = new ArrayList();
                    // Before each call dlgResult is reset; afterwards it and the currentZuo field
                    // are read for that proposal's outcome. matposID 0 means every proposal is
                    // handled, otherwise only those of that material position, with entnahmeMenge
                    // as quantity. Results already stored at index i are passed back in.
                    for (i = 0; i < list.Count; i++)
                    {
                        Disposition.Programmgesteuert.Entnahmevorschlag entnahme = null;

                        entnahme = list[i];
                        dlgResult = DialogResult.None;
                        if (matposID == 0 || entnahme.MatPosID == matposID)
                        {
                            Planung.Technologien.MatZuordnungBase mZuoBase = (EntnahmeMengeBerechnen(entnahme, ref escheinEntnahme, mengeBDE, entnahmeErzwingen,
                                matposID == 0 ? null : entnahmeMenge, list.Count - 1, i, BerechneteMenge.Count <= i ? null : (Planung.Technologien.MatZuordnungBase)BerechneteMenge[i],
                                false, EntnZuo.Count <= i ? null : (Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo)EntnZuo[i], EntnZuo));

                            // OK with no allocation adds nothing. Abort discards all collected
                            // results and leaves the loop, so nothing is added to the slip. Every
                            // other result appends the allocation and currentZuo at the same
                            // index, then clears currentZuo for the next pass.
                            if (mZuoBase == null && this.dlgResult == DialogResult.OK)
                            {
                                // EntnahmeMengeBerechnen hat ohne Fehler geliefert, keine Zuordnung gefunden
                                // Nichts machen
                            }
                            else if (this.dlgResult == DialogResult.Cancel)
                            {
                                BerechneteMenge.Add(mZuoBase);
                                EntnZuo.Add(currentZuo);
                                currentZuo = null;
                            }
                            else if (this.dlgResult == DialogResult.Abort)
                            {
                                BerechneteMenge.Clear();
                                EntnZuo.Clear();
                                break;
                            }
                            else if (this.dlgResult == DialogResult.Ignore)
                            {
                                BerechneteMenge.Add(mZuoBase);
                                EntnZuo.Add(currentZuo);
                                currentZuo = null;
                            }
                            else
                            {
                                BerechneteMenge.Add(mZuoBase);
                                EntnZuo.Add(currentZuo);
                                currentZuo = null;
                            }
                        }
                    }

                    // BerechneteMenge and EntnZuo share indices. The info text shows the quantity
                    // with MengenAngabenNKS_PPS decimals, followed by the variant's number and
                    // name when VariantenID is above 1, otherwise by the order position's name.
                    for (i = 0; i < BerechneteMenge.Count; i++)
                    {
                        if (BerechneteMenge[i] != null && BerechneteMenge[i] is Planung.Technologien.MatZuordnungBase)
                        {
                            if (((Planung.Technologien.MatZuordnungBase)BerechneteMenge[i]).VariantenID > 1)
                                info = ((Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo)EntnZuo[i]).Menge.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + "\t" + ((Planung.Technologien.MatZuordnungBase)BerechneteMenge[i]).Nummer + " \t" + ((Planung.Technologien.MatZuordnungBase)BerechneteMenge[i]).Bezeichnung;
                            else
                                info = ((Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo)EntnZuo[i]).Menge.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + "\t" + ((Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo)EntnZuo[i]).Auftragsposition.Bezeichnung;
                            artikelWurdeBewegt = true;
                            if (verbose)
                            {
                                if (info != null && info != "")
                                {
                                    FenvitoEvents.Notification(info, true);
                                }
                            }
                        }
                    }

                    // Each non-null allocation is added both to this position's Nummern and to the
                    // slip's positions.
                    for (i = 0; i < EntnZuo.Count; i++)
                    {
                        if (EntnZuo[i] != null && EntnZuo[i] is Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo)
                        {
                            this.Nummern.Add((Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo)EntnZuo[i]);
                            escheinEntnahme.Positionen.Add((Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo)EntnZuo[i]);
                        }
                    }

                    // With verbose output, the cached notifications are ended under the caption
                    // Materialentnahme while article data caching is switched off. The finally
                    // block restores the previous caching setting.
                    if (artikelWurdeBewegt && verbose)
                    {
                        bool cache = Artikel.CacheDataFromDB;
                        try
                        {
                            Artikel.CacheDataFromDB = false;
                            FenvitoEvents.EndCacheEvents(null, true, Sprachtools.Translate("Materialentnahme"));
                        }
                        finally
                        {
                            Artikel.CacheDataFromDB = cache;
                        }
                    }
                    else
                        FenvitoEvents.EndCacheEvents();
                    eventsGecached = false;
                    // The slip is booked only after all its positions were added, then marked
                    // modified and saved.
                    escheinEntnahme.Entnahme(true);
                    escheinEntnahme.SetModified();
                    escheinEntnahme.Save();

                    // Proposals are deleted only for Abgeschlossen orders, so they remain while
                    // the order is still open or only Ausgesteuert.
                    if (this.feAuftrag != null && feAuftrag.Status == Enum.FertigungsauftragStatus.Abgeschlossen)
                    {
                        foreach (Disposition.Programmgesteuert.Entnahmevorschlag e in list)
                        {
                            e.Delete();
                        }
                    }

                    Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception ex)
                {
                    Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                    if (eventsGecached)
                        FenvitoEvents.EndCacheEvents();
                    // Lagerstandswerte müssen im SpeicherObjekt aktualisiert werden
                    // sonst ist das Ergebnis des letzten Aufrufs in der 'Lagerbestandswarnung' mit der
                    // Statusanzeige nicht identisch
                    foreach (FertigungsauftragPosition fep in UnterPositionen)
                    {
                        // The rollback undoes database changes but not in-memory figures, so
                        // material and technology sub-positions reload their quantities.
                        if (fep.Typ == Planung.Technologien.PositionsTyp.Material || fep.Typ == Planung.Technologien.PositionsTyp.Technologie)
                        {
                            fep.LadeMengen();
                        }
                    }

                    throw new Exception(Sprachtools.Translate("Materialauslagerung: {0}", ex.Message));
                }
            }
            finally
            {
                // Runs after both success and failure, as soon as a slip was obtained.
                if (escheinEntnahme != null)
                {
                    escheinEntnahme.LeaveEditmode();
                }
            }

        }

        /// <summary>
        /// Goes through every position of the order that has a non-zero target quantity and matches
        /// a material or assembly of this step's technology position. If no withdrawal proposal
        /// exists yet for the matching material assignment, it calls AutoDispo.Disponieren for that
        /// position.
        /// </summary>
        private void DispositionSicherstellen()
        {
            IList list = null;
            Planung.Technologien.MatZuordnungBase tmpPos = null;
            Planung.Technologien.TechPosMaterialCollection matpColl = TechPosition.MaterialCollection;
            Planung.Technologien.TechPosBaugruppenCollection bgpColl = TechPosition.BaugruppenCollection;

            foreach (FertigungsauftragPosition pos in this.FEAuftrag.GetAllePositionen())
            {
                tmpPos = null;

                if (pos.SollMenge == null || pos.SollMenge.Wert == 0M)
                {
                    continue;
                }

                if (pos.Typ == Planung.Technologien.PositionsTyp.Material && matpColl.Count > 0)
                {
                    foreach (Planung.Technologien.MaterialPosition mpos in matpColl)
                    {
                        // Matches by assignment ID. When the position's assignment ID is 0, it
                        // matches instead by technology position plus article ID equal to the
                        // variant ID.
                        if (pos.TechPosMatZuordnungID == mpos.MatZuOrdnungID || (pos.TechPosMatZuordnungID == 0 && pos.TechPosID == mpos.TechPosID && pos.WaWiArtikel.ID == mpos.VariantenID))
                        {
                            tmpPos = mpos;
                            break;
                        }
                    }
                }
                else if (pos.Typ == Planung.Technologien.PositionsTyp.Technologie && bgpColl.Count > 0)
                {
                    foreach (Planung.Technologien.BaugruppenPosition gpos in bgpColl)
                    {
                        // Assemblies match by variant ID alone; the first match wins.
                        if (gpos.VariantenID == pos.WaWiArtikel.VariantenID)
                        {
                            tmpPos = gpos;
                            break;
                        }
                    }
                }

                if (tmpPos != null)
                {
                    // The COUNT arrives as a single column, and its first value is parsed as an
                    // int string; zero means no proposal exists for that material assignment.
                    list = Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleColumn("SELECT COUNT(fapid) FROM entnahmevorschlag WHERE matposid=" + tmpPos.MatZuOrdnungID);
                    // Beim zweiten Durchgang wird eine Disponieren eines Artikels niemals gefunden, wenn hier ein break. Daher Schleife ganz durchlaufen
                    if (int.Parse((string)list[0]) == 0)
                    {
                        Disposition.Programmgesteuert.AutoDispo.Disponieren(this.FEAuftrag, pos, null, false);
                    }
                }

            }
        }
    }
}
