/*
 * Keeps working-time accounts in the Arbeitszeitkonto table: one row per person and month, plus
 * year-end rows flagged bJahresabschluss. Instances either insert a new bare row, load one row, or
 * are built row by row by ReadFromDB. Arbeitszeitkontoberechnen fills an instance from calendar
 * capacity, attendances, absences, holidays and sick notes, and Save writes the figures back.
 * AktualisiereAbschlüsse runs this over a date range: it recomputes the first stored account of
 * each month, deletes further ones, then rebuilds year-end accounts from the monthly figures. All
 * hour values are decimals whose fraction holds minutes (hh,mm), so arithmetic on them goes
 * through Summe and Differenz, which carry at 60.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;

using Betriebskalender;
using WindowsControlLibrary;
using Fenvito.Globalization;
using Kapazitäten = Betriebskalender.Betriebskalender;

namespace PersonalModul.Arbeitszeiterfassung
{
    /// <summary>
    /// Arbeitszeitkonto eines Mitarbeiters oder Leiharbeiters für einen Monat bzw. ein Jahr.
    /// </summary>
    public class Zeitkonto
    {
        /// <summary>
        /// The constructors and ReadFromDB set exactly one of personal and leiharbeiter, matching
        /// whichever of PersID or LeiharbID they fill; the other ID stays 0.
        /// </summary>
        Personal personal;
        Leiharbeiter leiharbeiter;
        Benutzerverwaltung.User user;
        /// <summary>
        /// Connection of the owning user for the public constructors, or of the current user when
        /// the instance comes from ReadFromDB; Save and Delete run on it.
        /// </summary>
        DB_Connection dbConn;
        /// <summary>
        /// Key of the row in Arbeitszeitkonto, exposed read-only through ArbeitsKontoID and used as
        /// the WHERE key by Save and Delete.
        /// </summary>
        private int ArbeitszeitkontoID;
        public int PersID;
        public int LeiharbID;
        /// <summary>
        /// The inserting constructors set isnew and modified, and a committed Save clears both;
        /// Delete sets isnew and deleted.
        /// </summary>
        bool isnew = false;
        bool modified = false;
        bool deleted = false;

        /// <summary>
        /// Overtime balance at the end of the month. Arbeitszeitkontoberechnen builds it from the
        /// previous month's stored balance.
        /// </summary>
        public decimal überstundenvortrag;

        /// <summary>
        /// Each hour field holds hours in the integer part and minutes as two decimal places, so
        /// 7,45 means 7 hours 45 minutes, not 7.45 hours; combine them only with Summe and
        /// Differenz.
        /// </summary>
        public decimal sollstundenmonat;
        public decimal iststundenmonat;
        public decimal fehlstundenmonat;
        public decimal stundendiffernzmonat;
        /// <summary>
        /// Month 1 to 12 and year of the account; the inserting constructors leave both at 0 until
        /// Arbeitszeitkontoberechnen sets them.
        /// </summary>
        int Monat;
        int Jahr;
        /// <summary>
        /// True for a year-end account, whose fields hold sums over the year's monthly accounts
        /// instead of one month's figures.
        /// </summary>
        bool Jahresabschluß = false;

        /// <summary>
        /// Creates an account for a staff member: inside one transaction it draws the next free ID
        /// and inserts a row holding only that ID and PersID, with LeihArbID null. Month, year and
        /// hours stay at their defaults until Arbeitszeitkontoberechnen and Save fill them. If the
        /// insert fails, the error is reported and rolled back, and the instance is still returned
        /// with the ID it drew.
        /// </summary>
        public Zeitkonto(Personal personal)
        {
            this.personal = personal; 
            user = personal.user;
            PersID = personal.ID;
            dbConn = user.Datenbankverbindung;
            try
            {
                dbConn.BeginTransaction();
                ArbeitszeitkontoID = dbConn.NextAvailableID(
                    "Arbeitszeitkonto",
                    "ArbeitszeitkontoID");

                dbConn.InsertValues(
                    "Arbeitszeitkonto",
                    new Parameter("ArbeitszeitkontoID", ArbeitszeitkontoID),
                    new Parameter("PersID", PersID),
                    new Parameter("LeihArbID", null));

                modified = true;
                isnew = true;
                dbConn.Commit();
            }
            catch (Exception e)
            {
                FenvitoEvents.Notification(e, Sprachtools.Translate("Fehler beim Erstellen"));
                dbConn.Rollback();
            }
        }
        /// <summary>
        /// Öffnet ein bestehendes Zeitkonto.
        /// </summary>
        /// <param name="personal">Der Mitarbeiter des Zeitkontos</param>
        /// <param name="ArbeitszeitkontoID">Die ID des zu öffnenden Zeitkontos</param>
        public Zeitkonto(Personal personal, int ArbeitszeitkontoID)
        {
            this.personal = personal;
            this.PersID = personal.ID;
            this.ArbeitszeitkontoID = ArbeitszeitkontoID;
            user = personal.user;
            dbConn = user.Datenbankverbindung;
            try
            {
                // Every figure comes from this single row; the PersID column is not read, because
                // the owner is taken from the argument.
                using (IDataReaderEx r = dbConn.getResultReaderEx("select * from Arbeitszeitkonto where ArbeitszeitkontoID=" + ArbeitszeitkontoID))
                {

                    // A missing row throws here, but the catch below replaces this message with
                    // the general loading error that names the ID.
                    if (!r.Read())
                        throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));

                    sollstundenmonat = (decimal)r["fpsollstundenmonat"];
                    Jahresabschluß = r.GetBoolean("bJahresabschluss");
                    iststundenmonat = (decimal)r["fpiststundenmonat"];
                    fehlstundenmonat = (decimal)r["fpfehlstundenmonat"];
                    stundendiffernzmonat = (decimal)r["fpstundendifferenz"];
                    überstundenvortrag = (decimal)r["fpueberstundenvortrag"];
                    Monat = (int)r["Monat"];
                    Jahr = (int)r["Jahr"];
                }
            }
            catch (Exception)
            {
                // Any failure while reading, including a column whose type does not match the
                // casts above, surfaces as this one ApplicationException without the original
                // exception attached.
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden des Arbeitszeitkonto #{0} aufgetreten.", ArbeitsKontoID));
            }
        }       
        /// <summary>
        /// Same as the staff constructor, but it fills LeihArbID and leaves PersID null, so the row
        /// belongs to a temporary worker.
        /// </summary>
        public Zeitkonto(Leiharbeiter leiharbeiter)
        {
            this.leiharbeiter = leiharbeiter;
            user = leiharbeiter.user; 
            LeiharbID = leiharbeiter.ID;
            dbConn = user.Datenbankverbindung;
            try
            {
                dbConn.BeginTransaction();
                ArbeitszeitkontoID = dbConn.NextAvailableID(
                    "Arbeitszeitkonto",
                    "ArbeitszeitkontoID");

                dbConn.InsertValues(
                    "Arbeitszeitkonto",
                    new Parameter("ArbeitszeitkontoID", ArbeitszeitkontoID),
                    new Parameter("PersID", null),
                    new Parameter("LeihArbID", LeiharbID));

                modified = true;
                isnew = true;
                dbConn.Commit();
            }
            catch (Exception e)
            {
                FenvitoEvents.Notification(e, Sprachtools.Translate("Fehler beim Erstellen"));
                dbConn.Rollback();
            }
        }
        /// <summary>
        /// Shared loader for GetZeitkonten and AktualisiereAbschlüsse. It runs the query on the
        /// current user's connection and appends one account per row to al, in the order the
        /// database returns the rows. The owner comes from mitarbeiter, not from the row: a
        /// Personal sets personal and PersID, and anything else is treated as a temporary worker.
        /// Unlike the loading constructors, it reads the ID from the row.
        /// </summary>
        private static void ReadFromDB(string query, ArrayList al, IMitarbeiter mitarbeiter)
        {
            using (IDataReaderEx r = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(query))
            {

                while (r.Read())
                {
                    // The private constructor sets only user and connection; every data field is
                    // filled from the current row below.
                    Zeitkonto zeitkonto = new Zeitkonto();
                    if (mitarbeiter is Personal)
                    {
                        zeitkonto.personal = mitarbeiter as Personal;
                        zeitkonto.PersID = mitarbeiter.ID;
                    }
                    else
                    {
                        zeitkonto.leiharbeiter = mitarbeiter as Leiharbeiter;
                        zeitkonto.LeiharbID = mitarbeiter.ID;
                    }
                    zeitkonto.sollstundenmonat = (decimal)r["fpsollstundenmonat"];
                    zeitkonto.Jahresabschluß = r.GetBoolean("bJahresabschluss");
                    zeitkonto.iststundenmonat = (decimal)r["fpiststundenmonat"];
                    zeitkonto.fehlstundenmonat = (decimal)r["fpfehlstundenmonat"];
                    zeitkonto.stundendiffernzmonat = (decimal)r["fpstundendifferenz"];
                    zeitkonto.überstundenvortrag = (decimal)r["fpueberstundenvortrag"];
                    zeitkonto.Monat = (int)r["Monat"];
                    zeitkonto.Jahr = (int)r["Jahr"];
                    zeitkonto.ArbeitszeitkontoID = (int)r["arbeitszeitkontoid"];

                    al.Add(zeitkonto);
                }
            }
        }
        /// <summary>
        /// Öffnet ein bestehendes Zeitkonto.
        /// </summary>
        /// <param name="leiharbeiter">Der Leiharbeiter des Zeitkontos</param>
        /// <param name="ArbeitszeitkontoID">Die ID des zu öffnenden Zeitkontos</param>
        public Zeitkonto(Leiharbeiter leiharbeiter, int ArbeitszeitkontoID)
        {
            // Mirrors the staff loading constructor; the owner comes from leiharbeiter and is not
            // checked against the LeihArbID column of the row.
            this.leiharbeiter = leiharbeiter;
            this.LeiharbID = leiharbeiter.ID;
            this.ArbeitszeitkontoID = ArbeitszeitkontoID;
            user = leiharbeiter.user;
            dbConn = user.Datenbankverbindung;
            try
            {
                using (IDataReaderEx r = dbConn.getResultReaderEx("select * from Arbeitszeitkonto where ArbeitszeitkontoID=" + ArbeitszeitkontoID))
                {

                    if (!r.Read())
                        throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));

                    sollstundenmonat = (decimal)r["fpsollstundenmonat"];
                    Jahresabschluß = r.GetBoolean("bJahresabschluss");
                    iststundenmonat = (decimal)r["fpiststundenmonat"];
                    fehlstundenmonat = (decimal)r["fpfehlstundenmonat"];
                    stundendiffernzmonat = (decimal)r["fpstundendifferenz"];
                    überstundenvortrag = (decimal)r["fpueberstundenvortrag"];
                    Monat = (int)r["Monat"];
                    Jahr = (int)r["Jahr"];
                }
            }
            catch (Exception)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden des Arbeitszeitkonto #{0} aufgetreten.", ArbeitsKontoID));
            }
        }
        /// <summary>
        /// Called from ReadFromDB, which fills all data fields itself; here the instance is only
        /// bound to the current user's connection.
        /// </summary>
        private Zeitkonto()
        {
            user = Benutzerverwaltung.User.Current;
            this.dbConn = user.Datenbankverbindung;
        }
        /// <summary>
        /// Lädt alle Zeitkonten eines Mitarbeiters laut Jahr und optional Monat
        /// </summary>
        /// <param name="mitarbeiter">Der Mitarbeiter oder Leiharbeiter</param>
        /// <param name="jahr">Das Jahr</param>
        /// <param name="monat">Der Monat (1 bis 12), sonst alle Monate</param>
        /// <returns>Eine Liste der gefundenen Zeitkonten</returns>
        static internal ArrayList GetZeitkonten(IMitarbeiter mitarbeiter, int jahr, int monat)
        {
            // Temporary workers are filtered by leiharbid and staff by persid. Any other
            // IMitarbeiter returns null rather than an empty list.
            ArrayList arrl = new ArrayList();
            string query = "select * from Arbeitszeitkonto where ";
            if (mitarbeiter is Leiharbeiter)
                query += "leiharbid=" + mitarbeiter.ID + " and Jahr=" + jahr;
            else if (mitarbeiter is Personal)
                query += "persid=" + mitarbeiter.ID + " and Jahr=" + jahr;
            else
                return null;
            // A month outside 1 to 12, for example 0, leaves the month filter off, so every
            // account of the year is returned, including year-end accounts.
            if (monat > 0 && monat < 13)
                query += " and Monat=" + monat;
            ReadFromDB(query, arrl, mitarbeiter);            

            return arrl;

        }
        /// <summary>
        /// Liefert die ID des Arbeitszeitkontos zurück.
        /// </summary>
        public int ArbeitsKontoID
        {
            get { return ArbeitszeitkontoID; }
        }

        /// <summary>
        /// Gibt zurück, ob das Zeitkonto neu ist.
        /// </summary>
        public bool IsNew
        {
            get { return isnew; }
        }

        /// <summary>
        /// Gibt zurück, ob die Daten des Zeitkontos geändert wurden.
        /// </summary>
        public bool Modified
        {
            get { return modified; }
        }

        /// <summary>
        /// Gibt true zurück, wenn das Zeitkonto gelöscht wurde.
        /// </summary>
        public bool Deleted
        {
            get { return deleted; }
        }

        /// <summary>
        /// Speichert den Arbeitszeitkonto
        /// </summary>
        public void Save()
        {
            // Updates the row with this ID and never inserts, so it relies on a row created by an
            // inserting constructor or loaded from the table. Only figures, month, year and the
            // year-end flag are written, not the owner columns. The flags are cleared only after
            // the commit; on failure the error is reported, the transaction is rolled back and the
            // flags keep their values.
            try
            {
                dbConn.BeginTransaction();

                dbConn.UpdateValues("Arbeitszeitkonto", "ArbeitszeitkontoID=" + ArbeitsKontoID,
                    new Parameter("fpueberstundenvortrag", überstundenvortrag),
                    new Parameter("fpsollstundenmonat", sollstundenmonat),
                    new Parameter("fpiststundenmonat", iststundenmonat),
                    new Parameter("fpfehlstundenmonat", fehlstundenmonat),
                    new Parameter("fpstundendifferenz", stundendiffernzmonat),
                    new Parameter("Monat", Monat),
                    new Parameter("Jahr", Jahr),
                    new Parameter("bJahresabschluss", Jahresabschluß));

                dbConn.Commit();
                isnew = false;
                modified = false;
            }
            catch (Exception e)
            {
                FenvitoEvents.Notification(e, Sprachtools.Translate("Fehler beim Speichern"));
                dbConn.Rollback();
            }
        }
        /// <summary>
        /// Löscht das Zeitkonto aus der Datenbank.
        /// </summary>
        public void Delete()
        {
            // Runs outside a transaction and without a catch, so a database error reaches the
            // caller. AktualisiereAbschlüsse calls it for surplus accounts of a month or year.
            dbConn.nonquery("delete from Arbeitszeitkonto where ArbeitszeitkontoID=" + ArbeitsKontoID);

            isnew = true;
            deleted = true;
        }
        /// <summary>
        /// Computes one month's figures for a staff member into this instance without saving. The
        /// difference is (Fehlzeiten + Iststunden) minus Sollstunden. The new balance starts from
        /// the previous month's stored balance minus the overtime taken off this month, and only a
        /// positive difference is added. Example: previous 10,00, taken 2,30 and difference 3,15
        /// give 7,30 + 3,15 = 10,45; with a difference of -1,00 the balance stays 7,30. Any
        /// exception, such as a month outside 1 to 12 in the DateTime constructor, is reported and
        /// returns false, and fields assigned before the failure keep their new values.
        /// </summary>
        public bool Arbeitszeitkontoberechnen(Personal personal, int Monat, int Jahr)
        {
            try
            {
                // The range runs from the first to the last calendar day of the month, e.g. 1 to
                // 29 February in a leap year.
                DateTime datumVon = new DateTime(Jahr, Monat, 1);
                DateTime datumBis = new DateTime(Jahr, Monat, DateTime.DaysInMonth(Jahr, Monat));
                // The fields take the month and year before the parameters are shifted back below,
                // so the account keeps the month it was computed for.
                this.Monat = Monat;
                this.Jahr = Jahr;

                sollstundenmonat = Sollstunden(personal, datumVon, datumBis);
                iststundenmonat = (decimal)Iststunden(personal, datumVon, datumBis, false);
                fehlstundenmonat = (decimal)Fehlzeiten(personal, datumVon, datumBis, false);
                // Absence hours count like worked hours: Ist 150,00 plus Fehl 8,00 against Soll
                // 160,00 gives 158,00 - 160,00 = -2,00.
                stundendiffernzmonat = Differenz(Summe(
                    fehlstundenmonat,
                    iststundenmonat
                ), sollstundenmonat);

                // Monat für Übertrag minus 1, also erster wird zu letzter
                if (Monat == 1)
                {
                    Monat = 12;
                    Jahr -= 1;
                }
                else
                    Monat -= 1;

                decimal überstundenVortrag = ÜberstundenVortrag(personal, Monat, Jahr);
                // Passing true counts only Stundenabbau absences. datumVon and datumBis were fixed
                // before the shift, so this covers the current month, not the previous one.
                decimal genommeneÜberstunden = (decimal)Fehlzeiten(personal, datumVon, datumBis, true);
                if (stundendiffernzmonat > 0)
                    überstundenvortrag = Summe(Differenz(überstundenVortrag, genommeneÜberstunden), stundendiffernzmonat);
                else
                    überstundenvortrag = Differenz(überstundenVortrag, genommeneÜberstunden);
            }
            catch (Exception e)
            {
                FenvitoEvents.Notification(e, Sprachtools.Translate("Fehler beim berechnen aufgetreten"));
                return false;
            }
            return true;
        }
        /// <summary>
        /// Counterpart for temporary workers. No absences, holidays or sick notes are counted, so
        /// Fehlstunden and taken overtime are 0 and the balance is the previous balance plus any
        /// positive difference. Example: previous 4,00, Soll 160,00 and Ist 162,30 give a
        /// difference of 2,30 and a balance of 6,30.
        /// </summary>
        public bool Arbeitszeitkontoberechnen(Leiharbeiter leiharbeiter, int Monat, int Jahr)
        {
            try
            {
                DateTime datumVon = new DateTime(Jahr, Monat, 1);
                DateTime datumBis = new DateTime(Jahr, Monat, DateTime.DaysInMonth(Jahr, Monat));
                this.Monat = Monat;
                this.Jahr = Jahr;

                sollstundenmonat = Sollstunden(leiharbeiter, datumVon, datumBis);
                iststundenmonat = (decimal)Iststunden(leiharbeiter, datumVon, datumBis, false);
                fehlstundenmonat = 0;
                stundendiffernzmonat = Differenz(Summe(
                    fehlstundenmonat,
                    iststundenmonat
                ), sollstundenmonat);

                // Monat für Übertrag minus 1, also erster wird zu letzter
                if (Monat == 1)
                {
                    Monat = 12;
                    Jahr -= 1;
                }
                else
                    Monat -= 1;

                decimal überstundenVortrag = ÜberstundenVortrag(leiharbeiter, Monat, Jahr);
                decimal genommeneÜberstunden = 0;
                if (stundendiffernzmonat > 0)
                    überstundenvortrag = Summe(Differenz(überstundenVortrag, genommeneÜberstunden), stundendiffernzmonat);
                else
                    überstundenvortrag = Differenz(überstundenVortrag, genommeneÜberstunden);
            }
            catch (Exception e)
            {
                FenvitoEvents.Notification(e, Sprachtools.Translate("Fehler beim berechnen aufgetreten"));
                return false;
            }
            return true;
        }
        /// <summary>
        /// Recomputes and saves one person's stored accounts for every month from von's month up to
        /// the earlier of bis's month and the person's closing month. It then rebuilds year-end
        /// accounts for the years from von's year up to the earlier of bis's year and the closing
        /// year. It only updates existing rows; a month or year without a row is skipped, not
        /// created. Any other IMitarbeiter type returns at once.
        /// </summary>
        static public void AktualisiereAbschlüsse(DateTime von, DateTime bis, IMitarbeiter mitarbeiter)
        {
            // "1=0" matches no rows; both handled types replace it before the year loop uses it.
            string where = "1=0";
            DateTime abschlußmonat = new DateTime();
            int abschlußjahr = 2000;

            if (mitarbeiter is Personal)
            {
                where = "persid=" + mitarbeiter.ID;
                abschlußmonat = ((Personal)mitarbeiter).dtAbschlussmonat;
                abschlußjahr = ((Personal)mitarbeiter).AktAbschlussJahr;
            }
            else if (mitarbeiter is Leiharbeiter)
            {
                where = "leiharbid=" + mitarbeiter.ID;
                abschlußmonat = ((Leiharbeiter)mitarbeiter).dtAbschlussmonat;
                abschlußjahr = ((Leiharbeiter)mitarbeiter).JabJahr;
                // A temporary worker with no closing year gets the database server's current year
                // minus 2, so for a current year J year-end accounts are rebuilt only up to J-2.
                if (abschlußjahr == 0)
                {
                    DateTime now = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate();
                    abschlußjahr = now.Year - 2;
                }
            }
            else return;
            // Zeitkonten neu berechnen, doppelte löschen
            for (DateTime d = new DateTime(von.Year, von.Month, 1); d <= abschlußmonat && d <= new DateTime(bis.Year, bis.Month, 1); d=d.AddMonths(1))
            {
                ArrayList zeitkonten = GetZeitkonten(mitarbeiter, d.Year, d.Month);
                bool gefunden = false;
                // The first account returned for a month is kept and recomputed, and later ones
                // are deleted. The query has no ORDER BY, so the database's row order decides
                // which account is kept.
                foreach (Zeitkonto zk in zeitkonten)
                {
                    if (gefunden)
                        zk.Delete();
                    else
                    {
                        bool berechnet;
                        if (mitarbeiter is Personal)
                            berechnet = zk.Arbeitszeitkontoberechnen(((Personal)mitarbeiter), d.Month, d.Year);
                        else
                            berechnet = zk.Arbeitszeitkontoberechnen(((Leiharbeiter)mitarbeiter), d.Month, d.Year);
                        // A failed calculation skips Save and leaves the stored row unchanged, but
                        // that account still counts as the kept one, so later duplicates are still
                        // deleted.
                        if (berechnet)
                            zk.Save();
                        gefunden = true;
                    }
                }
            }

            // Jahresabschlusszeitkonten neu berechnen
            for (int i = von.Date.Year; i <= bis.Date.Year && i <= abschlußjahr; i++ )
            {
                // vorhandene Jahresabschlusszeitkonten laden
                ArrayList zeitkonten = new ArrayList();
                // Only rows flagged bJahresabschluss for year i match, and the where filter built
                // above limits them to this person.
                ReadFromDB("SELECT * from Arbeitszeitkonto WHERE bJahresabschluss=1 AND Jahr=" + i + " AND " + where, zeitkonten, mitarbeiter);

                // Jahresabschlusszeitkonten berechnen, doppelte löschen
                bool gefunden = false;
                foreach (Zeitkonto zk in zeitkonten)
                {
                    if (gefunden)
                        zk.Delete();
                    else
                    {
                        if (mitarbeiter is Personal)
                            zk.Jahresabschlussberechnen(((Personal)mitarbeiter), i);
                        else
                            zk.Jahresabschlussberechnen(((Leiharbeiter)mitarbeiter), i);
                        // Unlike the month loop, this loop does not check the result of
                        // Jahresabschlussberechnen, so Save runs even after a failed calculation.
                        zk.Save();
                        gefunden = true;
                    }
                }
            }
        }
        /// <summary>
        /// Builds a year-end account from the monthly accounts that ZeitkontoListe lists for the
        /// year, skipping those already flagged as year-end. Soll, Ist, Fehlstunden and the monthly
        /// balances are summed with Summe. Of the monthly differences only negative ones are
        /// summed, so the stored difference is the year's total shortfall: 2,00, -1,30 and -0,45
        /// give -2,15. Month is left as it was; year and flag are set.
        /// </summary>
        public bool Jahresabschlussberechnen(Personal personal, int Jahr)
        {
            try
            {
                decimal pos_sollstundenmonat = 0;
                decimal neg_stundendifferenzmonat = 0;
                // This local hides the field of the same name, which is written only at the end
                // through this.
                decimal überstundenvortrag = 0;
                decimal pos_iststundenmonat = 0;
                decimal pos_fehlstundenmonat = 0;


                ZeitkontoListe listZeitkonten = new ZeitkontoListe(personal, Jahr);

                foreach (Zeitkonto zeitkonto in listZeitkonten.ZeitKontoListe)
                {
                    if (!zeitkonto.Jahresabschluß)
                    {
                        pos_sollstundenmonat = Summe(zeitkonto.sollstundenmonat, pos_sollstundenmonat);
                        if (zeitkonto.stundendiffernzmonat < 0)
                            neg_stundendifferenzmonat = Summe(zeitkonto.stundendiffernzmonat, neg_stundendifferenzmonat);
                        überstundenvortrag = Summe(zeitkonto.überstundenvortrag, überstundenvortrag);
                        pos_iststundenmonat = Summe(zeitkonto.iststundenmonat, pos_iststundenmonat);
                        pos_fehlstundenmonat = Summe(zeitkonto.fehlstundenmonat, pos_fehlstundenmonat);
                    }
                }
                sollstundenmonat = pos_sollstundenmonat;
                stundendiffernzmonat = neg_stundendifferenzmonat;
                this.überstundenvortrag = überstundenvortrag;
                iststundenmonat = pos_iststundenmonat;
                fehlstundenmonat = pos_fehlstundenmonat;
                this.Jahr = Jahr;
                Jahresabschluß = true;
            }
            catch (Exception e)
            {
                FenvitoEvents.Notification(e, Sprachtools.Translate("Fehler beim berechnen aufgetreten"));
                return false;
            }
            return true;
        }
        /// <summary>
        /// Year-end counterpart for temporary workers: the same sums without Fehlstunden, so
        /// fehlstundenmonat is not touched.
        /// </summary>
        public bool Jahresabschlussberechnen(Leiharbeiter leiharbeiter, int Jahr)
        {
            try
            {
                decimal pos_sollstundenmonat = 0;
                decimal neg_stundendifferenzmonat = 0;
                decimal überstundenvortrag = 0;
                decimal pos_iststundenmonat = 0;

                ZeitkontoListe listZeitkonten = new ZeitkontoListe(leiharbeiter, Jahr);

                // As in the Personal overload, existing year-end accounts in the list are skipped
                // so they are not counted into their own total.
                foreach (Zeitkonto zeitkonto in listZeitkonten.ZeitKontoListe)
                {
                    if (zeitkonto.Jahresabschluß)
                        continue;
                    pos_sollstundenmonat = Summe(zeitkonto.sollstundenmonat, pos_sollstundenmonat);
                    if (zeitkonto.stundendiffernzmonat < 0)
                        neg_stundendifferenzmonat = Summe(zeitkonto.stundendiffernzmonat, neg_stundendifferenzmonat);
                    überstundenvortrag = Summe(zeitkonto.überstundenvortrag, überstundenvortrag);
                    pos_iststundenmonat = Summe(zeitkonto.iststundenmonat, pos_iststundenmonat);
                }
                sollstundenmonat = pos_sollstundenmonat;
                stundendiffernzmonat = neg_stundendifferenzmonat;
                this.überstundenvortrag = überstundenvortrag;
                iststundenmonat = pos_iststundenmonat;
                this.Jahr = Jahr;
                Jahresabschluß = true;
            }
            catch (Exception e)
            {
                FenvitoEvents.Notification(e, Sprachtools.Translate("Fehler beim berechnen aufgetreten"));
                return false;
            }
            return true;
        }
        /// <summary>
        /// Takes element 0 of the calendar capacity for the range, treated as minutes, and turns it
        /// into hh,mm: 9630 minutes give 160 hours 30 minutes, i.e. 160,30. The last argument is
        /// true here and false in the temporary-worker overload.
        /// </summary>
        public static decimal Sollstunden(Personal pers, DateTime datumVon, DateTime datumBis)
        {
            int ergebnis = Kapazitäten.Betriebskalendar.KapazitaetZeitraum(datumVon, datumBis, pers.ID, true)[0];
            int minuten = ergebnis % 60;
            int stunden = System.Math.Abs(ergebnis / 60);
            return Convert.ToDecimal(minuten) * 0.01M + stunden;

        }
        public static decimal Sollstunden(Leiharbeiter leih, DateTime datumVon, DateTime datumBis)
        {
            int ergebnis = Kapazitäten.Betriebskalendar.KapazitaetZeitraum(datumVon, datumBis, leih.ID, false)[0];
            int minuten = ergebnis % 60;
            int stunden = System.Math.Abs(ergebnis / 60);
            return Convert.ToDecimal(minuten) * 0.01M + stunden;

        }
        /// <summary>
        /// Sums the clock span of each attendance in the range, carrying minutes at 60 into whole
        /// hours. From that it subtracts, via Differenz, element 1 of the calendar capacity of each
        /// attendance day, also read as minutes. With year set, the range widens to the whole
        /// calendar year of datumVon. The result is a float in hh,mm form.
        /// </summary>
        public static float Iststunden(Personal pers, DateTime datumVon, DateTime datumBis, bool year)
        {

            if (year)
            {
                int year1 = datumVon.Year;

                datumVon = new DateTime(year1, 1, 1);
                datumBis = new DateTime(year1, 12, 31);
            }

            float iststunden = 0;
            float isrestminuten = 0;
            int ergebnisminuten = 0;

            TimeSpan tspan;

            // Capacity element 1 is added once per attendance record, so two records on the same
            // day add that day's value twice.
            foreach (Anwesenheit ank in Anwesenheit.GetAnwesenheiten(pers, datumVon, datumBis))
            {
                ergebnisminuten += Kapazitäten.Betriebskalendar.KapazitaetZeitraum(ank.Datum.Date, ank.Datum.Date, pers.ID, true)[1];
                // An end time earlier than the start time is read as a shift past midnight: the
                // time after midnight plus the time from the start to midnight. For 22:00 to 06:00
                // that is 6 + (24 - 22) = 8 hours.
                if (ank.UhrzeitVon > ank.UhrzeitBis)
                {

                    tspan = ank.UhrzeitBis.TimeOfDay;
                    iststunden += tspan.Hours;
                    // Minutes carry through isrestminuten: 8:45 gives 8 hours and 45 minutes. Then
                    // 3:30 adds 3 hours plus one carried hour, with the minutes at 45 - 60 + 30 =
                    // 15, i.e. 12 hours 15 minutes.
                    if (isrestminuten + tspan.Minutes >= 60)
                    {
                        iststunden += 1;
                        isrestminuten -= 60;
                    }
                    isrestminuten += tspan.Minutes;

                    tspan = TimeSpan.FromDays(1) - ank.UhrzeitVon.TimeOfDay;
                    // The time from the start to midnight is counted, so a 22:30 start counts 1
                    // hour plus 30 minutes.
                    iststunden += tspan.Hours;
                    if (isrestminuten + tspan.Minutes >= 60)
                    {
                        iststunden += 1;
                        isrestminuten -= 60;
                    }
                    isrestminuten += tspan.Minutes;

                }
                else
                {
                    tspan = ank.UhrzeitBis - ank.UhrzeitVon;
                    iststunden += tspan.Hours;

                    if (isrestminuten + tspan.Minutes >= 60)
                    {
                        iststunden += 1;
                        isrestminuten -= 60;
                    }
                    isrestminuten += tspan.Minutes;

                }
            }


            int minuten = ergebnisminuten % 60;
            int stunden = System.Math.Abs(ergebnisminuten / 60);
            decimal kapa = Decimal.Round(Convert.ToDecimal(minuten) * 0.01M + stunden, 2);

            // The leftover minutes become the two decimal places, so 12 hours and 15 minutes
            // become 12,15 before the capacity is subtracted.
            iststunden = iststunden + isrestminuten / 100;
            return (float)Differenz((decimal)iststunden, kapa);
        }
        public static float Iststunden(Leiharbeiter leih, DateTime datumVon, DateTime datumBis, bool year)
        {
            if (year)
            {
                int year1 = datumVon.Year;

                datumVon = new DateTime(year1, 1, 1);
                datumBis = new DateTime(year1, 12, 31);
            }

            float iststunden = 0;
            float isrestminuten = 0;
            int ergebnisminuten = 0;

            // Attendances of a temporary worker are found by LeihArbID with both range bounds
            // inclusive. The IDs come back as a list read as strings, and each record is loaded on
            // its own.
            IList listAnwID = leih.dbConn.getSingleColumn("select AnwesenheitID from Anwesenheit where LeihArbID=" + leih.ID + " and datedatum >='" + DB_Connection.DateTimeToDBString(datumVon) + "' and datedatum <='" + DB_Connection.DateTimeToDBString(datumBis) + "'");
            // With no attendance the method returns 0 at once, without any capacity lookup.
            if (listAnwID.Count == 0)
                return (float)0;

            foreach (string anwID in listAnwID)
            {
                Anwesenheit anw = new Anwesenheit(leih, int.Parse(anwID));

                ergebnisminuten += Kapazitäten.Betriebskalendar.KapazitaetZeitraum(anw.Datum.Date, anw.Datum.Date, leih.ID, false)[1];

                TimeSpan tspan;
                if (anw.UhrzeitVon > anw.UhrzeitBis)
                {
                    tspan = anw.UhrzeitBis.TimeOfDay;
                    iststunden += tspan.Hours;

                    if (isrestminuten + tspan.Minutes >= 60)
                    {
                        iststunden += 1;
                        isrestminuten -= 60;
                    }
                    isrestminuten += tspan.Minutes;

                    tspan = TimeSpan.FromDays(1) - anw.UhrzeitVon.TimeOfDay;
                    iststunden += tspan.Hours;
                    if (isrestminuten + tspan.Minutes >= 60)
                    {
                        iststunden += 1;
                        isrestminuten -= 60;
                    }
                    isrestminuten += tspan.Minutes;

                }
                else
                {
                    tspan = anw.UhrzeitBis - anw.UhrzeitVon;
                    iststunden += tspan.Hours;

                    if (isrestminuten + tspan.Minutes >= 60)
                    {
                        iststunden += 1;
                        isrestminuten -= 60;
                    }
                    isrestminuten += tspan.Minutes;
                }
            }

            int minuten = ergebnisminuten % 60;
            int stunden = System.Math.Abs(ergebnisminuten / 60);
            decimal kapa = Decimal.Round(Convert.ToDecimal(minuten) * 0.01M + stunden, 2);

            iststunden = iststunden + isrestminuten / 100;
            return (float)Differenz((decimal)iststunden, kapa);
        }
        /// <summary>
        /// Totals a staff member's absence hours in hh,mm. With überstunden true only Stundenabbau
        /// absences count; otherwise excused absences, holidays and sick notes count. Clock-time
        /// absences without an end date add their clock span. All others add the calendar capacity,
        /// in minutes, of the part of their span inside the range. Both parts are combined at the
        /// end.
        /// </summary>
        public static float Fehlzeiten(Personal pers, DateTime datumVon, DateTime datumBis, bool überstunden)
        {
            // An absence matches when it has no end date and starts inside the range, or when its
            // span overlaps the range: it neither ends before datumVon nor starts after datumBis.
            IList fzeitlist = pers.dbConn.getSingleColumn("select FehlzeitID from Fehlzeit where PersID=" + pers.ID + " and ((dateBis is null and dateVon >= '" + DB_Connection.DateTimeToDBString(datumVon) + "' and  dateVon <= '" + DB_Connection.DateTimeToDBString(datumBis) + "') OR (not(dateBis<'" + DB_Connection.DateTimeToDBString(datumVon) + "' or dateVon>'" + DB_Connection.DateTimeToDBString(datumBis) + "'))) order by dateVon,timeVon");

            IList urllist = null;
            IList krklist = null;

            // Holiday and sick-note lists are loaded only for the full absence count; with
            // überstunden true they stay null and are never read.
            if (!überstunden)
            {
                urllist = pers.dbConn.getSingleColumn("select UrlaubID from Urlaub where PersID=" + pers.ID + " and not (dateBis<'" + DB_Connection.DateTimeToDBString(datumVon) + "'  or dateVon>'" + DB_Connection.DateTimeToDBString(datumBis) + "') order by dateVon");
                krklist = pers.dbConn.getSingleColumn("select KrankmeldID from Krankmeldungen where PersID=" + pers.ID + " and not(dateKrankBis<'" + DB_Connection.DateTimeToDBString(datumVon) + "' or dateKrankVon>'" + DB_Connection.DateTimeToDBString(datumBis) + "') order by dateKrankVon");
            }

            float pos_stunden = 0;
            float rest_minuten = 0;
            float uhrzeitStunden = 0;
            int summe = 0;

            foreach (Fehlzeit fehlz in Fehlzeit.FehlzeitenLaden(pers, null, fzeitlist, "order by dateVon,timeVon"))
            {
                if (überstunden)
                {
                    // Absences within a day add the clock span between their times; absences over
                    // several days add the calendar capacity of the part of the span that lies in
                    // the range, as for excused absences below.
                    if (fehlz.DateBis == null && fehlz.Fehlzeitart == "Stundenabbau")
                    {
                        TimeSpan tspan;
                        if (fehlz.UhrzeitVon > fehlz.UhrzeitBis)
                        {
                            tspan = fehlz.UhrzeitBis.Date.TimeOfDay;
                            pos_stunden += tspan.Hours;
                            if (rest_minuten + tspan.Minutes >= 60)
                            {
                                pos_stunden += 1;
                                rest_minuten -= 60;
                            }
                            rest_minuten += tspan.Minutes;

                            tspan = TimeSpan.FromDays(1) - fehlz.UhrzeitVon.Date.TimeOfDay;
                            pos_stunden += tspan.Hours;
                            if (rest_minuten + tspan.Minutes >= 60)
                            {
                                pos_stunden += 1;
                                rest_minuten -= 60;
                            }
                            rest_minuten += tspan.Minutes;
                        }
                        else
                        {
                            tspan = fehlz.UhrzeitBis.Date - fehlz.UhrzeitVon.Date;
                            pos_stunden += tspan.Hours;
                            if (rest_minuten + tspan.Minutes >= 60)
                            {
                                pos_stunden += 1;
                                rest_minuten -= 60;
                            }
                            rest_minuten += tspan.Minutes;
                        }
                    }
                    if (fehlz.DateBis != null && fehlz.Fehlzeitart == "Stundenabbau")
                        summe += Kapazitäten.Betriebskalendar.KapazitaetZeitraum(datumVon >= fehlz.DateVon.Date ? datumVon : fehlz.DateVon.Date, datumBis <= fehlz.DateBis.Date ? datumBis : fehlz.DateBis.Date, pers.ID, true)[0];
                }
                else
                {
                    if (fehlz.DateBis == null && fehlz.FArt.Entschuldigt)
                    {
                        TimeSpan tspan;
                        if (fehlz.UhrzeitVon > fehlz.UhrzeitBis)
                        {
                            tspan = fehlz.UhrzeitBis.Date.TimeOfDay;
                            pos_stunden += tspan.Hours;
                            if (rest_minuten + tspan.Minutes >= 60)
                            {
                                pos_stunden += 1;
                                rest_minuten -= 60;
                            }
                            rest_minuten += tspan.Minutes;

                            tspan = TimeSpan.FromDays(1) - fehlz.UhrzeitVon.Date.TimeOfDay;
                            pos_stunden += tspan.Hours;
                            if (rest_minuten + tspan.Minutes >= 60)
                            {
                                pos_stunden += 1;
                                rest_minuten -= 60;
                            }
                            rest_minuten += tspan.Minutes;
                        }
                        else
                        {
                            tspan = fehlz.UhrzeitBis.Date - fehlz.UhrzeitVon.Date;
                            pos_stunden += tspan.Hours;
                            if (rest_minuten + tspan.Minutes >= 60)
                            {
                                pos_stunden += 1;
                                rest_minuten -= 60;
                            }
                            rest_minuten += tspan.Minutes;
                        }
                    }
                    if (fehlz.DateBis != null && fehlz.FArt.Entschuldigt)
                        summe += Kapazitäten.Betriebskalendar.KapazitaetZeitraum(datumVon >= fehlz.DateVon.Date ? datumVon : fehlz.DateVon.Date, datumBis <= fehlz.DateBis.Date ? datumBis : fehlz.DateBis.Date, pers.ID, true)[0];
                }
            }

            if (!überstunden)
            {
                foreach (string urlID in urllist)
                {
                    if (!überstunden)
                    {
                        Urlaub urlaub = new Urlaub(pers, int.Parse(urlID));
                        DateTime abVon;
                        DateTime abBis;

                        abVon = datumVon >= urlaub.DateVon.Date ? datumVon : urlaub.DateVon.Date;
                        abBis = datumBis <= urlaub.DateBis.Date ? datumBis : urlaub.DateBis.Date;
                        summe += Kapazitäten.Betriebskalendar.KapazitaetZeitraum(abVon, abBis, pers.ID, true)[0];

                        // A half day at the start or end removes half of that day's capacity, but
                        // only when that day lies in the range: 480 minutes on the first day
                        // remove 240. Integer division drops an odd minute, so 475 removes 237.
                        if(urlaub.HalbVon && urlaub.DateVon.Date >= datumVon && urlaub.DateVon.Date <= datumBis)
                            summe -= Kapazitäten.Betriebskalendar.KapazitaetZeitraum(urlaub.DateVon.Date, urlaub.DateVon.Date, pers.ID, true)[0]/2;

                        if(urlaub.HalbBis && urlaub.DateBis.Date >= datumVon && urlaub.DateBis.Date <= datumBis)
                            summe -= Kapazitäten.Betriebskalendar.KapazitaetZeitraum(urlaub.DateBis.Date, urlaub.DateBis.Date, pers.ID, true)[0]/2;
                    }
                }

                foreach (Krankmeldung krk in Krankmeldung.KrankmeldungenLaden(pers, null, krklist, "order by dateKrankVon"))
                {
                    DateTime abVon;
                    DateTime abBis;

                    abVon = datumVon >= krk.KrankVon.Date ? datumVon : krk.KrankVon.Date;
                    abBis = datumBis <= krk.KrankBis.Date ? datumBis : krk.KrankBis.Date;
                    // Sick notes add the capacity of their clipped span in full, with no half-day
                    // handling as for holidays.
                    summe += Kapazitäten.Betriebskalendar.KapazitaetZeitraum(abVon, abBis, pers.ID, true)[0];
                }
            }

            // Calendar minutes are turned into hh,mm and added to the clock-based hours with
            // Summe, which carries minutes at 60, so 0,45 + 0,30 gives 1,15.
            float minuten = (float)summe;

            // The calendar minutes become hh,mm: 1230 minutes give 20 hours 30 minutes, i.e.
            // 20,30.
            int mins = (int)minuten % 60;
            int stdn = System.Math.Abs((int)minuten / 60);
            float kapa = (float)mins * 0.01f + stdn;
            uhrzeitStunden = pos_stunden + rest_minuten / 100;
            return (float)Summe((decimal)uhrzeitStunden, (decimal)kapa);
        }
        public static decimal ÜberstundenVortrag(Personal pers, int Monat, int Jahr)
        {
            // An empty result, i.e. no account for that month, counts as 0 and the value from
            // Vortragsdaten is added for staff, but not for temporary workers; a saved balance
            // already carries that value.
            string uebstd = pers.dbConn.gettext("Select sum(fpueberstundenvortrag) from Arbeitszeitkonto where persid=" + pers.PersID + " and Monat=" + Monat + " and Jahr=" + Jahr);
            // The query sums every row of that month, so several accounts for one month add their
            // balances together.
            if (uebstd == null)
                return (decimal)0 + Vortragsdaten.VortragStunden(pers);
            else
                return decimal.Parse(uebstd);

        }
        public static decimal ÜberstundenVortrag(Leiharbeiter leih, int Monat, int Jahr)
        {
            // Same lookup keyed by leiharbid. With no account for that month the balance starts
            // from 0 and no carried value is added.
            string uebstd = leih.dbConn.gettext("Select sum(fpueberstundenvortrag) from Arbeitszeitkonto where leiharbid=" + leih.LeihArbID + " and Monat=" + Monat + " and Jahr=" + Jahr);
            if (uebstd == null)
                return (decimal)0;
            else
                return decimal.Parse(uebstd);

        }

        // hh:mm für alle Ausgaben der Arbeitszeiterfassung und Verarbeitung von Dezimalzeichen
        #region hh:mm 

        /// <summary>
        /// Subtrahiert Stunden in der Form HH:MM.
        /// </summary>
        /// <param name="minuend">Der Startstundenwert</param>
        /// <param name="sub">Der Zeitwert der abgezogen wird</param>
        /// <returns>Das Ergebnis der Subtraktion</returns>        
        public static decimal Differenz(decimal minuend, decimal sub)
        {

            decimal ergebnis = minuend - sub; // für Vergleich

            string minText = minuend.ToString();
            string subText = sub.ToString();
            string ergebnisText = ergebnis.ToString();

            string[] teile1 = minText.Split(',');
            string[] teile2 = subText.Split(',');
            string[] ergebnisTeile = ergebnisText.Split(',');

            int stunden1 = int.Parse(teile1[0]);      // positiv oder negativ
            int minuten1 = 0;

            // A single fraction digit stands for tens of minutes, so 8,5 is read as 8 hours 50
            // minutes.
            if (teile1.Length > 1)
                if (teile1[1].Length == 1)
                    minuten1 = int.Parse(teile1[1]) * 10;
                else
                    minuten1 = int.Parse(teile1[1]);

            int stunden2 = int.Parse(teile2[0]);      // negativ od. positiv
            int minuten2 = 0;
            if (teile2.Length > 1)
                if (teile2[1].Length == 1)
                    minuten2 = int.Parse(teile2[1]) * 10;
                else
                    minuten2 = int.Parse(teile2[1]);

            int summeerg = 0;

            if (ergebnisTeile.Length > 1)
                summeerg = int.Parse(ergebnisTeile[1]);  // negativ oder positiv

            int ms1 = stunden1 * 60;

            int st1 = 0;
            // For values between -1 and 0 the hour part parses as 0 and the sign sits only in the
            // text, so the sign is taken from the decimal itself: -0,30 becomes -30 minutes.
            if (stunden1 < 0 || (stunden1 == 0 && minuend < 0))
                st1 = ms1 - minuten1;
            else
                st1 = ms1 + minuten1;

            int ms2 = stunden2 * 60;

            int st2 = 0;
            if (stunden2 < 0 || (stunden2 == 0 && sub < 0))
                st2 = ms2 - minuten2;
            else
                st2 = ms2 + minuten2;

            int erg = 0;
            erg = st1 - st2;

            // The remainder keeps the sign of erg, so the hour part is made negative whenever the
            // result is negative: -75 minutes give -15 and 1, which turns into -1, so the result
            // is -1,15.
            int mins2 = erg % 60;
            int stdn2 = 0;
            stdn2 = System.Math.Abs(erg / 60);

            if (mins2 < 0 || erg < 0)
                stdn2 *= -1;

            return Convert.ToDecimal(mins2) * 0.01M + stdn2;
        }
        /// <summary>
        /// Addiert Stunden in der Form HH:MM.
        /// </summary>
        /// <param name="summand1">Erster Summand</param>
        /// <param name="summand2">Zweiter Summand</param>
        /// <returns>Ergebnis der Addition</returns>
        public static decimal Summe(decimal summand1, decimal summand2)
        {
            decimal ergebnis = summand1 + summand2; // für Vergleich

            string minText = summand1.ToString();
            string subText = summand2.ToString();
            string ergebnisText = ergebnis.ToString();

            string[] teile1 = minText.Split(',');
            string[] teile2 = subText.Split(',');
            string[] ergebnisTeile = ergebnisText.Split(',');

            int stunden1 = int.Parse(teile1[0]);      // positiv oder negativ
            int minuten1 = 0;

            if (teile1.Length > 1)
                if (teile1[1].Length == 1)
                    minuten1 = int.Parse(teile1[1]) * 10;
                else
                    minuten1 = int.Parse(teile1[1]);

            int stunden2 = int.Parse(teile2[0]);      // negativ od. positiv
            int minuten2 = 0;
            if (teile2.Length > 1)
                if (teile2[1].Length == 1)
                    minuten2 = int.Parse(teile2[1]) * 10;
                else
                    minuten2 = int.Parse(teile2[1]);

            int summeerg = 0;

            if (ergebnisTeile.Length > 1)
                summeerg = int.Parse(ergebnisTeile[1]);  // negativ oder positiv

            int ms1 = stunden1 * 60;

            int st1 = 0;
            if (stunden1 < 0 || (stunden1 == 0 && summand1 < 0))
                st1 = ms1 - minuten1;
            else
                st1 = ms1 + minuten1;

            int ms2 = stunden2 * 60;

            int st2 = 0;
            if (stunden2 < 0 || (stunden2 == 0 && summand2 < 0))
                st2 = ms2 - minuten2;
            else
                st2 = ms2 + minuten2;

            int erg = 0;
            erg = st1 + st2;

            int mins2 = erg % 60;
            int stdn2 = 0;
            stdn2 = System.Math.Abs(erg / 60);

            if (mins2 < 0 || erg < 0)
                stdn2 *= -1;

            return Convert.ToDecimal(mins2) * 0.01M + stdn2;
        }
        /// <summary>
        /// Wandelt einen Wert für eine Zeit im Dezimalformat in die Form HH:MM um.
        /// </summary>
        /// <param name="stunden">Der Zeitwert</param>
        /// <returns>Der Zeitwert als HH:MM formatierter String</returns>
        public static string StundenToString(decimal stunden)
        {
            // Formats with two decimals and replaces the decimal comma with a colon, so 8,5
            // becomes "8:50". Under a culture with a dot as thousands separator that dot stays,
            // e.g. "1.234:50".
            return stunden.ToString("n2").Replace(",", ":");
        }
        /// <summary>
        /// Wandelt einen Wert für eine Zeit im Format HH:MM in das Dezimalformat um.
        /// </summary>
        /// <param name="stunden">Der Zeitwert</param>
        /// <returns>Der Zeitwert als Dezimalzahl</returns>
        public static decimal StringToStunden(string stunden)
        {
            // Reverses StundenToString: "7:45" becomes 7,45, i.e. 7 hours 45 minutes, parsed with
            // the current culture.
            return decimal.Parse(stunden.Replace(":", ","));
        }

        #endregion 
    }
}
