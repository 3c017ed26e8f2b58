/*
 * Writes parsed technologies and their positions into the database, one transaction per
 * technology. ImportTech consumes techDS.Technologie row by row and creates and saves a
 * Technologie. ImportTechPos then picks the position rows with that number, and AppendTechPos
 * builds each position from a copy of the master operation found by FindOriginalAG. An exception
 * for a technology deletes it, rolls back its transaction and moves on, so one bad position
 * discards its whole technology.
 */
using System;
using Import.DataSetKlassen.PPS;
using PPS.Planung.Technologien;
using WindowsControlLibrary;
using Fenvito.Globalization;
using PPS.Planung.Arbeitsgänge;
using Import.DataSetKlassen.Personal;

namespace Import.ImportFactorys
{
    public class TechnologieImport
    {
        public static void ImportTech(TechnologieDataSet techDS)
        {
            ProgressDialog3 pd = new ProgressDialog3();
            int gesamt = techDS.Technologie.Rows.Count;
            pd.SetMaximum(gesamt);
            pd.Show();
            FenvitoEvents.BeginCacheEvents();
            for (int i = 0; i < techDS.Technologie.Rows.Count; i++)
            {
                TechnologieDataSet.TechnologieRow row = (TechnologieDataSet.TechnologieRow)techDS.Technologie.Rows[i];

                // gesamt minus the rows left gives the number already handled, e.g. with gesamt 10
                // and 7 rows left the text reads "3 von 10".
                pd.Text = Sprachtools.Translate("Technologien erstellen: {0} von {1}", gesamt - techDS.Technologie.Rows.Count, gesamt);
                pd.Increment(1);

                // t stays null if BeginTransaction or the constructor throws, which is why the
                // finally block checks it before LeaveEditmode.
                Technologie t = null;
                try
                {
                    Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
                    t = new Technologie(true);
                    t.QueryEditmode();
                    t.Nummer = row.Nummer;
                    t.Bezeichnung = row.Bezeichnung;
                    // The lot-size unit is looked up by match code. The fallbacks below apply only
                    // when that lookup returns null.
                    Einheit einh = Einheiten.GetEinheitByMatchCode(row.LosgroesseEinheit);
                    decimal menge = 1.0m;
                    if (einh == null)
                    {
                        // Fallbacks: "X" means piece, and "PAAR" means piece with a lot size of 2.
                        // The exact string "m²" maps to unit ID 23, "SATZ" aborts this technology,
                        // and any other unknown unit becomes piece.
                        if (row.LosgroesseEinheit.ToUpper() == "X")
                        {
                            einh = Einheiten.GetEinheitByID((int)WindowsControlLibrary.DatenbankInformationen.Einheit.Stück);
                        }
                        else if (row.LosgroesseEinheit.ToUpper() == "PAAR")
                        {
                            einh = Einheiten.GetEinheitByID((int)WindowsControlLibrary.DatenbankInformationen.Einheit.Stück);
                            menge = 2.0m;
                        }
                        else if (row.LosgroesseEinheit == "m²")
                        {
                            einh = Einheiten.GetEinheitByID(23);
                        }
                        else if (row.LosgroesseEinheit.ToUpper() == "SATZ")
                        {
                            throw new ApplicationException(Sprachtools.Translate("Unbekannte Einheit! {0} --> {1}", row.Nummer, row.LosgroesseEinheit));
                        }
                        else 
                        { einh = Einheiten.GetEinheitByID((int)WindowsControlLibrary.DatenbankInformationen.Einheit.Stück); }
                    }
                    t.Losgröße = new WertEinheit(menge, einh);
                    t.Bearbeiter = Benutzerverwaltung.User.Current;
                    t.Status = global::PPS.Enumerations.TechnologieStatus.Zertifiziert;
                    t.Beschreibung = row.Bemerkung;
                    t.Save();


                    // Positions are added inside the same transaction, so one failing position
                    // rolls back the technology as well.
                    ImportTechPos(t, techDS);
                    Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception ex)
                {
                    FenvitoEvents.Notification(ex);
                    // If t is still null, Delete throws and only the notification appears; the
                    // rollback below still runs.
                    try
                    {
                        t.Delete();
                    }
                    catch (Exception)
                    {
                        FenvitoEvents.Notification(Sprachtools.Translate(
                            "Fehler beím Löschen einer TEchnologie: {0}", ex.Message));
                    }
                    Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                    continue;
                }
                finally
                {
                    if (t != null)
                        t.LeaveEditmode();
                    // Removing row i and decrementing i keeps the index at 0, so the loop always
                    // takes the first remaining row until the table is empty. This also runs after
                    // the continue in the catch block.
                    techDS.Technologie.Rows.RemoveAt(i);
                    i--;
                }
            }
            if (pd != null)
                pd.CloseDialog(false);
            FenvitoEvents.EndCacheEvents(null);
        }

        private static void ImportTechPos(Technologie tech, TechnologieDataSet techDS)
        {
            // Every position row is scanned for every technology, and a row matches when its
            // TechnologieNummer equals the technology's number.
            foreach (TechnologieDataSet.TechnologiePositionRow posRow in techDS.TechnologiePosition.Rows)
            {
                if (posRow.TechnologieNummer == tech.Nummer)
                {
                    AppendTechPos(tech, posRow);
                }
            }
        }

        private static void AppendTechPos(Technologie tech, TechnologieDataSet.TechnologiePositionRow techPosRow)
        {
            TechnologiePosition tp = new TechnologiePosition(tech.Positioncollection, tech);
            // A missing master operation throws, which aborts and rolls back the whole technology
            // in ImportTech.
            Arbeitsgang ag = FindOriginalAG(techPosRow.Nummer);
            if (ag == null)
                throw new ApplicationException(Sprachtools.Translate("Gibt keinen AG mit der Nummer: {0}", techPosRow.Nummer));
            tp.Arbeitsgang = ag.CopyForAuftrag();
            tp.Arbeitsgang.QueryEditmode();
            tp.Arbeitsgang.Nummer = techPosRow.Nummer;
            tp.Arbeitsgang.Bezeichnung = techPosRow.Bezeichnung;
            tp.Arbeitsgang.Save();
            tp.Arbeitsgang.LeaveEditmode();
            // Numbering uses the collection's count at this point times ten, e.g. 20 when it holds
            // two positions.
            tp.PositionsNummer = tech.Positioncollection.Count * 10;
            tp.KomponentID = tp.Arbeitsgang.ID;
            tp.MengeVar = techPosRow.Menge;
            // The required quantity is the position quantity times the operation's
            // Bearbeitungsmenge, e.g. 3 × 5 = 15.
            tp.BenötigteMenge = tp.MengeVar * tp.Arbeitsgang.Bearbeitungsmenge;
            tp.CanEigenleistung = true;

            tech.Positioncollection.UpdateSinglePosition(tp, true);
        }

        private static Arbeitsgang FindOriginalAG(string nummer)
        {
            string sql = "";
            sql += "SELECT arbeitsGangID ";
            sql += "FROM arbeitsgang ";
            // Backslashes and single quotes are doubled so that the number stays a valid SQL literal. kopieNummer
            // 0 selects the master operation and not its copies.
            sql += "WHERE aArbeitsGangNummer = '" + (nummer ?? "").Replace("\\", "\\\\").Replace("'", "''") + "' ";
            sql += "AND kopieNummer = 0";
            string result = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(sql);
            // gettext returns null when no master operation matches; otherwise its text is parsed
            // as the operation ID.
            if (result == null)
                return null;
            return new Arbeitsgang(Convert.ToInt32(result));
        }
    }
}
