/*
 * Loads the current user's due reminder appointments, split into missed and still-running ones,
 * and counts upcoming birthdays across customer and supplier contact persons, staff and contacts.
 * Both methods build SQL text from the connection's date and time expressions and query through
 * the user's database connection. The birthday count reads its settings from the current user's
 * stored values for the appointment search dialog and narrows every count query with one shared
 * date window.
 */
using System;
using System.Collections;
using System.Data;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace PIMModul.Erinnerung
{
    public class Erinnerung
    {
        private User user;
        private DB_Connection dbConn;
        /// <summary>
        /// ErinnerungsTermineLaden fills this list and the next one but never clears them, so a
        /// second call appends the same appointments again.
        /// </summary>
        public IList Erinnerungsliste = new ArrayList();
        public IList VerpassteErinnerungsliste = new ArrayList();
        public IList ZugesendetTerminliste = new ArrayList();
        public IList BestätigungsTerminliste = new ArrayList();
        public ArrayList iZugesendetGeöffnet = new ArrayList();
        public ArrayList iBestätigungGeöffnet = new ArrayList();

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="user">Benutzer</param>
        public Erinnerung(User user)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
        }

        public void VerpassteErinnerungLaden()
        {
        }

        /// <summary>
        /// Liste der fälligen Ereinnerungstermine laden
        /// </summary>
        public void ErinnerungsTermineLaden()
        {
            string md = dbConn.Functions.Date.ExpressionString;
            string mt = dbConn.Functions.Time.ExpressionString;
            string mdt = dbConn.Functions.DateAndTime.ExpressionString;
            try
            {
                // A FenvitoTableNotLockedException raised while loading is caught below and ends
                // loading quietly, keeping the appointments added so far.
                dbConn.EnableExceptions();
                // The database's clock, not the local one, decides whether an appointment counts
                // as missed.
                DateTime jetzt = dbConn.GetDateTime();
                string sql;
                // SQL AND binds tighter than OR. Without a reminder, an appointment is due when it
                // has a time today that is already past, has no time and falls on or before today,
                // or lies on an earlier day. With a reminder, the reminder date must be before
                // today, or today with an earlier reminder time.
                sql = "SELECT * FROM termine WHERE bDeleted=0 AND UserID=" + user.UserID + " AND bErledigt=0 AND ((bErinnerung=0 AND (dateUhrzeit< " + mt + " AND bOhneUhrzeit=0 AND dateDatum= " + md + " OR bOhneUhrzeit=1 AND dateDatum<= " + md + " OR dateDatum< " + md + ")) OR (bErinnerung=1 AND (dateErinnerungDatum< " + md + " OR dateErinnerungDatum= " + md + " AND dateErinnerungUhrzeit< " + mt + "))) ORDER BY dateErinnerungDatum, dateErinnerungUhrzeit";
                using (IDataReaderEx dr = dbConn.getResultReaderEx(sql))
                {
                    while (dr.Read())
                    {
                        Termin termin = new Termin(dr);
                        // An appointment whose end is already past goes to the missed list; all
                        // others stay in the reminder list.
                        if (termin.TerminEnde < jetzt)
                            this.VerpassteErinnerungsliste.Add(termin);
                        else
                            this.Erinnerungsliste.Add(termin);
                    }
                }
            }
            catch (FenvitoTableNotLockedException)
            {
            }
        }

        private string zeitBedingung(string von, string bis, string now)
        {
            // Builds a birthday window from now+von to now+bis by day of year. If the start day is
            // not before the end day (the window wraps past year end), a birthday matches when it
            // is on or after the start or on or before the end; otherwise it must lie between
            // both. Example: start day 360, end day 4 matches days 360 to 366 and 1 to 4. The
            // birthday's day is taken in now's year, so a leap year of birth does not shift it.
            return " AND dateGeburtstag > " + WindowsControlLibrary.DbTools.DateToDBValue(new DateTime(1, 1, 1))
                + @" AND ((DAYOFYEAR(DATE_ADD(" + now + ",INTERVAL " + von + @")) >= DAYOFYEAR(DATE_ADD(" + now + ",INTERVAL " + bis + @")) AND (" + GeburtstageSuchPanel.GeburtstagImJahr(now) + @" <= DAYOFYEAR(DATE_ADD(" + now + ",INTERVAL " + bis + @")) OR " + GeburtstageSuchPanel.GeburtstagImJahr(now) + @" >= DAYOFYEAR(DATE_ADD(" + now + ",INTERVAL " + von + @")))) OR (DAYOFYEAR(DATE_ADD(" + now + ",INTERVAL " + von + @")) < DAYOFYEAR(DATE_ADD(" + now + ",INTERVAL " + bis + @")) AND " + GeburtstageSuchPanel.GeburtstagImJahr(now) + @" <= DAYOFYEAR(DATE_ADD(" + now + ",INTERVAL " + bis + @")) AND " + GeburtstageSuchPanel.GeburtstagImJahr(now) + @" >= DAYOFYEAR(DATE_ADD(" + now + ",INTERVAL " + von + @"))))";
        }

        /// <summary>
        /// Anzahl der fälligen Geburtstage ermitteln
        /// </summary>
        public int GeburtstagslisteLaden()
        {
            int iCountAll = 0;
            // The setting defaults to 1 when unset; a stored value of 0 or less skips every query
            // and returns 0.
            if (User.Current.GetIntValue(typeof(TermineSuchDialog), "GeburtstageCbErinnern", 1) <= 0)
                return iCountAll;

            // Default 3 selects the seven-day window in the switch below.
            int iBisAuswahl = User.Current.GetIntValue(typeof(TermineSuchDialog), "GeburtstageCobErinnern", 3);
            bool bFaelligKunden = User.Current.GetBoolValue(typeof(TermineSuchDialog), "KundenTermine", true);
            bool bFaelligLieferanten = User.Current.GetBoolValue(typeof(TermineSuchDialog), "LieferantenTermine", true);
            bool bFaelligKontakte = User.Current.GetBoolValue(typeof(TermineSuchDialog), "KontakteTermine", true);
            bool bFaelligMitarbeiter = User.Current.GetBoolValue(typeof(TermineSuchDialog), "MitarbeiterTermine", true);
            bool bFaelligMitarbeiterAusgeschieden = User.Current.GetBoolValue(typeof(TermineSuchDialog), "AusgeschiedeneMitarbeiterTermine", true);
            string mdt = dbConn.Functions.DateAndTime.ExpressionString;
            // The window starts 7 days back when the "afterwards" setting is on. Otherwise it
            // starts 2 days back on a Monday, so the Saturday and Sunday before are included, and
            // today on other days.
            string vor = User.Current.GetIntValue(typeof(TermineSuchDialog), "GeburtstageCbErinnernDanach", 1) > 0 ? "-7 DAY" : dbConn.GetDate().DayOfWeek == System.DayOfWeek.Monday ? "-2 DAY" : "0 DAY";
            string zeitBedingung;
            switch (iBisAuswahl)
            {
                case 0: // Heute
                    // Today needs no window, only an equal day of year.
                    zeitBedingung = " AND " + GeburtstageSuchPanel.GeburtstagImJahr(mdt) + " = DAYOFYEAR(" + mdt + ")";
                    break;
                case 1: // Morgen
                    zeitBedingung = this.zeitBedingung(vor, "1 DAY", mdt);
                    break;
                case 2: // 3 Tage
                    zeitBedingung = this.zeitBedingung(vor, "3 DAY", mdt);
                    break;
                case 3: // 7 Tage
                    zeitBedingung = this.zeitBedingung(vor, "7 DAY", mdt);
                    break;
                case 4: // 14 Tage
                    zeitBedingung = this.zeitBedingung(vor, "14 DAY", mdt);
                    break;
                case 5: // 1 Monat
                    zeitBedingung = this.zeitBedingung(vor, "1 MONTH", mdt);
                    break;
                case 6: // 3 Monate
                    zeitBedingung = this.zeitBedingung(vor, "3 MONTH", mdt);
                    break;
                // Unknown choices add no date condition, so every row passing the other filters is
                // counted.
                default:
                    zeitBedingung = "";
                    break;
            }
            string sql;

            // Kunden und Lieferanten
            sql = "SELECT COUNT(AnspID) FROM Ansprechpartner a JOIN kunden kk ON kk.KundenID=a.KundenID WHERE kk.KundenID>2 " + zeitBedingung;
            if (!bFaelligKunden)
                sql += " AND kk.eTyp<>" + GeschäftspartnerTyp.Kunde.ID;
            if (!bFaelligLieferanten)
                sql += " AND kk.eTyp<>" + GeschäftspartnerTyp.Lieferant.ID;
            // Archived contact persons are excluded here, after the type conditions.
            iCountAll += Convert.ToInt32(dbConn.getScalar(sql + " AND a.bArchiviert=0"));

            // Personal
            if (bFaelligMitarbeiter)
            {
                sql = "SELECT COUNT(*) FROM personal WHERE PersID>1 " + zeitBedingung;
                // Staff who are no longer active are counted only when that setting is on.
                if (!bFaelligMitarbeiterAusgeschieden)
                    sql += " AND bMitarbeiterNochAktiv=1 ";
                iCountAll += Convert.ToInt32(dbConn.getScalar(sql));
            }

            // Kontakte
            if (bFaelligKontakte)
            {
                sql = "SELECT COUNT(*) FROM kontaktadressen WHERE KontakteID>0 " + zeitBedingung;
                iCountAll += Convert.ToInt32(dbConn.getScalar(sql));
            }
            // The result is the sum of up to three counts. For example, 4 contact persons, 2 staff
            // and 1 contact give 7.
            return iCountAll;
        }
    }
}
