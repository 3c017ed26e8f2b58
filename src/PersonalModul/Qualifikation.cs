/*
 * Represents one row of the Qualifikation table, owned by either a Personal or a Leiharbeiter,
 * whose user supplies the database connection. Constructors either load an existing row by ID or
 * call InsertNew, which reserves a new ID and inserts a stub row holding only that ID and the
 * owner key. Save then writes all fields to that row, including the duration text computed by
 * Dauer. The flags isnew, modified and deleted track this lifecycle: loading and InsertNew set the
 * first two, Save clears them, and Delete marks the object deleted.
 */
using System;
using Fenvito.Globalization;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace PersonalModul
{
    public class Qualifikation
    {
        #region Attribute
        /// <summary>
        /// Taken from the owner's user in every constructor; all queries and writes of this
        /// instance go through it.
        /// </summary>
        public DB_Connection dbConn;
        private Personal personal;
        private Leiharbeiter leiharbeiter;

        private int qualiID;
        public User user;
        public string Qualifikationsart;
        public string Qualifikationstyp;
        public string Bezeichnung;
        public string Abschluss;
        public string Bewertung;
        public string Bemerkung;
        public FenvitoDate DateVon;
        public FenvitoDate DateBis;

        /// <summary>
        /// Loading and InsertNew set isnew and modified, Save clears both, and Delete clears isnew
        /// and sets deleted.
        /// </summary>
        private bool isnew = false;
        private bool modified = false;
        private bool deleted = false;
        #endregion Attribute

        #region Properties
        public int QualiID
        {
            get { return qualiID; }
        }
        public bool IsNew
        {
            get { return isnew; }
        }
        public bool Modified
        {
            get { return modified; }
        }
        public bool Deleted
        {
            get { return deleted; }
        }
        /// <summary>
        /// Builds a readable span from DateVon to DateBis in years, months and days, counting whole
        /// months by day of month rather than by day totals. Example: 2020-01-15 to 2020-03-20
        /// gives 16 remaining January days, then month 3 minus 2 is 1, and since 20 &gt;= 15 the
        /// months become 2 and the days 5, so "2 Monat(e) 5 Tag(e)".
        /// </summary>
        public string Dauer
        {
            get
            {
                // Either date missing yields an empty string, which Save then writes as aDauer.
                if (DateBis == null || DateVon == null)
                    return "";
                string output = "";
                int dauerJahr = 0, dauerMonat = 0, dazuMonat;
                int dauerTag = 0;

                if (DateVon.Date.Year == DateBis.Date.Year)
                {
                    if (DateVon.Date.Month == DateBis.Date.Month)
                    {
                        dauerTag = DateBis.Date.Day - DateVon.Date.Day;
                        // A start and end on the same day counts as one day rather than producing
                        // an empty string.
                        if (dauerTag == 0)
                        {
                            dauerTag = 1;
                        }
                    }
                    else
                    {
                        // Days left in the start month after the start day; kept only when the end
                        // day is earlier than the start day.
                        dauerTag = DateTime.DaysInMonth(DateVon.Date.Year, DateVon.Date.Month) - DateVon.Date.Day;
                        dazuMonat = DateVon.Date.Month + 1;
                        dauerMonat = DateBis.Date.Month - dazuMonat;
                        // When the end day reaches the start day a full month is counted and the
                        // days are the plain difference; otherwise the partial month is expressed
                        // as the days left in the start month plus the end day.
                        if (DateBis.Date.Day >= DateVon.Date.Day)
                        {
                            dauerMonat++;
                            dauerTag = DateBis.Date.Day - DateVon.Date.Day;
                        }
                        else
                        {
                            dauerTag = dauerTag + DateBis.Date.Day;
                        }
                    }
                }
                else
                {
                    dauerTag = DateTime.DaysInMonth(DateVon.Date.Year, DateVon.Date.Month) - DateVon.Date.Day;
                    dazuMonat = DateVon.Date.Month + 1;

                    // Across years: months after the start month up to year end, plus the end
                    // month, with the partial start year left out of dauerJahr. Example:
                    // 2019-11-20 to 2021-02-10 gives 10 days left in November, 0 months and 1
                    // year, then 2 months; since 10 < 20 the days become 10 + 10 = 20, so "1
                    // Jahr(e) 2 Monat(e) 20 Tag(e)".
                    dauerMonat = 12 - dazuMonat;
                    dauerJahr = (DateBis.Date.Year - DateVon.Date.Year - 1);
                    dauerMonat = dauerMonat + DateBis.Date.Month;
                    if (DateBis.Date.Day >= DateVon.Date.Day)
                    {
                        dauerMonat++;
                        dauerTag = DateBis.Date.Day - DateVon.Date.Day;
                    }
                    else
                    {
                        dauerTag = dauerTag + DateBis.Date.Day;
                    }
                }

                // Carries overflow months into years, e.g. 13 months become 1 year and 1 month.
                while (dauerMonat >= 12)
                {
                    dauerMonat = dauerMonat - 12;
                    dauerJahr++;
                }

                // Units equal to zero are left out and larger units are prepended, so the text
                // reads years, months, days.
                if (dauerTag != 0)
                    output = "" + dauerTag + " Tag(e)";
                if (dauerMonat != 0)
                    output = "" + dauerMonat + " Monat(e) " + output;
                if (dauerJahr != 0)
                    output = "" + dauerJahr + " Jahr(e) " + output;
            return output;
            }
        }
        #endregion Properties

        #region Konstruktoren
        /// <summary>
        /// Copies the descriptive fields of another Qualifikation onto a new row owned by the given
        /// Personal; InsertNew gives it a fresh ID, but the copied values reach the database only
        /// once Save runs. Because personal is set, InsertNew and Save use PersID even though
        /// leiharbeiter is copied too.
        /// </summary>
        public Qualifikation(Personal personal, Qualifikation qualifikation)
        {
            this.personal = personal;
            this.user = personal.user;
            dbConn = user.Datenbankverbindung;
            this.leiharbeiter = qualifikation.leiharbeiter;

            Abschluss = qualifikation.Abschluss;
            Bemerkung = qualifikation.Bemerkung;
            Bewertung = qualifikation.Bewertung;
            Bezeichnung = qualifikation.Bezeichnung;
            DateBis = qualifikation.DateBis;
            DateVon = qualifikation.DateVon;
            Qualifikationsart = qualifikation.Qualifikationsart;
            Qualifikationstyp = qualifikation.Qualifikationstyp;

            InsertNew();
        }

        /// <summary>
        /// Loads an existing row by ID for a Personal owner.
        /// </summary>
        public Qualifikation(Personal personal, int ID)
        {
            this.personal = personal;
            user = personal.user;
            dbConn = user.Datenbankverbindung;

            qualiID = ID;

            try
            {
                using (var reader = dbConn.getResultReaderEx("select * from Qualifikation q where q.QualifikationID= " + QualiID))
                {

                    // A missing row throws here, but the catch below replaces it with the general
                    // load error.
                    if (!reader.Read())
                        throw new System.ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));

                    Qualifikationsart       = reader["aQualifikationsart"] as string;
                    Qualifikationstyp       = reader["aQualifikationstyp"] as string;
                    Bezeichnung             = reader["aBezeichnung"] as string;
                    Abschluss               = reader["aAbschluss"] as string;
                    DateVon                 = reader.GetFenvitoDate("dateVon");
                    DateBis                 = reader.GetFenvitoDate("dateBis");
                    Bewertung               = reader["aBewertung"] as string;
                    Bemerkung               = reader["aBemerkung"] as string;
                }
                // After a successful load both flags are set, so IsNew and Modified report true
                // until Save clears them.
                this.isnew = true;
                this.modified = true;
            }
            catch (System.Exception)
            {

                    // Every failure in loading, a missing row included, surfaces as this message
                    // with the ID; the inner exception is not attached.
                    throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Qualifikation #{0}\" aufgetreten.", QualiID));
            }
        }

        /// <summary>
        /// Same loading steps as the Personal variant, with the Leiharbeiter as owner.
        /// </summary>
        public Qualifikation(Leiharbeiter leiharbeiter, int ID)
        {
            this.leiharbeiter = leiharbeiter;
            user = leiharbeiter.user;
            dbConn = user.Datenbankverbindung;

            qualiID = ID;

            try
            {
                using (var reader = dbConn.getResultReaderEx("select * from Qualifikation q where q.QualifikationID= " + QualiID))
                {

                    if (!reader.Read())
                        throw new System.ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));

                    Qualifikationsart       = reader["aQualifikationsart"] as string;
                    Qualifikationstyp       = reader["aQualifikationstyp"] as string;
                    Bezeichnung             = reader["aBezeichnung"] as string;
                    Abschluss               = reader["aAbschluss"] as string;
                    DateVon                 = reader.GetFenvitoDate("dateVon");
                    DateBis                 = reader.GetFenvitoDate("dateBis");
                    Bewertung               = reader["aBewertung"] as string;
                    Bemerkung               = reader["aBemerkung"] as string;
                }
                this.isnew = true;
                this.modified = true;
            }
            catch (System.Exception)
            {

                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Qualifikation #{0}\" aufgetreten.", QualiID));
            }
        }

        /// <summary>
        /// Creates an empty qualification for the Personal and inserts its stub row right away.
        /// </summary>
        public Qualifikation(Personal personal)
        {
            this.personal = personal;
            user = personal.user;
            dbConn = user.Datenbankverbindung;

            InsertNew();
        }

        public Qualifikation(Leiharbeiter leiharbeiter)
        {
            this.leiharbeiter = leiharbeiter;
            user = leiharbeiter.user;
            dbConn = user.Datenbankverbindung;

            InsertNew();
        }

        #endregion Konstruktoren

        #region Methoden

        /// <summary>
        /// Reserves the next QualifikationID and inserts a row holding only that ID and the owner's
        /// key, inside one transaction; on any error it rolls back and rethrows, so no partial row
        /// stays. Commit runs only after the try block has finished.
        /// </summary>
        public void InsertNew()
        {
            dbConn.BeginTransaction();
            try
            {
                qualiID = dbConn.NextAvailableID("Qualifikation", "QualifikationID");
                modified = true;

                // Personal is checked first, so an instance with both owners set is stored under
                // PersID.
                if (personal != null)
                {
                    dbConn.InsertValues("Qualifikation",
                                        new Parameter("QualifikationID", qualiID),
                                        new Parameter("PersID", personal.PersID));
                }
                else
                {
                    dbConn.InsertValues("Qualifikation",
                                        new Parameter("QualifikationID", qualiID),
                                        new Parameter("LeihArbID", leiharbeiter.LeihArbID));
                }
                this.isnew = true;
            }
            catch
            {
                dbConn.Rollback();
                throw;
            }
            dbConn.Commit();
        }

        /// <summary>
        /// Removes the row at once without a transaction; the object stays usable but reports
        /// Deleted.
        /// </summary>
        public void Delete()
        {
            dbConn.nonquery("delete from Qualifikation where QualifikationID=" + qualiID);
            this.isnew = false;
            deleted = true;
        }

        /// <summary>
        /// Writes every field to the existing row keyed by QualiID, so that row must have been
        /// created by InsertNew or loaded before. Dauer is computed at this moment from the current
        /// dates.
        /// </summary>
        public void Save()
        {
            if (personal != null)
            {
                dbConn.UpdateValues("Qualifikation", "QualifikationID=" + QualiID,
                                                    new Parameter("PersID", DB_Connection.IntToDB(personal.PersID)),
                                                    new Parameter("aQualifikationsart", Qualifikationsart),
                                                    new Parameter("aQualifikationstyp", Qualifikationstyp),
                                                    new Parameter("aBezeichnung", Bezeichnung),
                                                    new Parameter("aAbschluss", Abschluss),
                                                    new Parameter("aDauer", Dauer),
                                                    new Parameter("aBewertung", Bewertung),
                                                    new Parameter("aBemerkung", Bemerkung),
                                                    new Parameter("dateVon", DateVon),
                                                    new Parameter("dateBis", DateBis)
                                                    );
            }
            else
            {
                dbConn.UpdateValues("Qualifikation", "QualifikationID=" + QualiID,
                                                    new Parameter("LeihArbID", DB_Connection.IntToDB(leiharbeiter.LeihArbID)),
                                                    new Parameter("aQualifikationsart", Qualifikationsart),
                                                    new Parameter("aQualifikationstyp", Qualifikationstyp),
                                                    new Parameter("aBezeichnung", Bezeichnung),
                                                    new Parameter("aAbschluss", Abschluss),
                                                    new Parameter("aDauer", Dauer),
                                                    new Parameter("aBewertung", Bewertung),
                                                    new Parameter("aBemerkung", Bemerkung),
                                                    new Parameter("dateVon", DateVon),
                                                    new Parameter("dateBis", DateBis)
                                                    );
            }
            // After a successful update the object counts as persisted and unchanged.
            this.isnew = false;
            this.modified = false;
        }

        #endregion Methoden
    }
}
