/*
 * Represents one leave type row in Urlaubsarten, with its name, description and the two flags
 * abgezogen and bezahlt. Instances are filled by ID through the shared static loader, by name, or
 * from a reader the caller supplies, or they are created as a new stub row. Save, Delete and
 * InsertNew each run in their own transaction and roll back and rethrow on error.
 */
using System;
using System.Collections;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;
using Fenvito.Globalization;

namespace PersonalModul
{
    public class Urlaubsart
    {
        #region Attributen
        private int uArtID;
        public string uArt;
        public string uArtBeschreibung;
        public bool abgezogen;
        public bool bezahlt;

        private User user;
        private DB_Connection dbConn;
        #endregion Attributen

        #region Konstruktoren

        /// <summary>
        /// Fills this instance through GetUrlaubsarten, which reads with User.Current's connection
        /// rather than usr's; no matching row throws.
        /// </summary>
        public Urlaubsart(User usr, int id)
        {
            this.user = usr;
            this.dbConn = user.Datenbankverbindung;
            GetUrlaubsarten("SELECT * FROM urlaubsarten WHERE uartid=" + id, this);
        }

        /// <summary>
        /// Reads the current row of a reader the caller has already advanced; the ID is passed in
        /// rather than read.
        /// </summary>
        public Urlaubsart(User usr, int id, IDataReaderEx reader)
        {
            this.user = usr;
            this.dbConn = user.Datenbankverbindung;

            uArtID = id;
            uArt = (string)reader["aArt"];
            uArtBeschreibung = (string)reader["aBeschreibung"];
            abgezogen = reader.GetBoolean("bAbgezogen");
            bezahlt = reader.GetBoolean("bBezahlt");
        }

        /// <summary>
        /// Used only by GetUrlaubsarten to build list entries.
        /// </summary>
        private Urlaubsart()
        {
        }

        /// <summary>
        /// Works in two modes: with uart null it creates one object per row and returns them all;
        /// with uart given it fills uart from the first row and returns an empty list, throwing if
        /// the query found no row.
        /// </summary>
        private static System.Collections.ArrayList GetUrlaubsarten(string query, Urlaubsart uart)
        {
            System.Collections.ArrayList l = new System.Collections.ArrayList();
            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(query))
            {
                while (reader.Read())
                {
                    Urlaubsart urlaubsart = (uart == null) ? new Urlaubsart() : uart;

                    urlaubsart.uArtID = (int)reader["UArtID"];
                    urlaubsart.uArt = (string)reader["aArt"];
                    urlaubsart.uArtBeschreibung = (string)reader["aBeschreibung"];
                    urlaubsart.abgezogen = reader.GetBoolean("bAbgezogen");
                    urlaubsart.bezahlt = reader.GetBoolean("bBezahlt");

                    // Single-object mode stops after the first row.
                    if (uart != null) return l;
                    l.Add(urlaubsart);
                }
                if (uart != null)
                    throw new System.ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\r\nBitte informieren Sie Ihren Systemadministrator."));
            }
            return l;
        }

        public static IList AlleLaden()
        {
            return GetUrlaubsarten("SELECT * FROM urlaubsarten", null);
        }

        /// <summary>
        /// Looks up a leave type by its name, escaped into the query; any failure, a missing row
        /// included, becomes a load error whose number is uArtID at that point, 0 if nothing was
        /// read.
        /// </summary>
        public Urlaubsart(DB_Connection dbconn, string name)
        {
            this.dbConn = dbconn;
            uArt = name;

            try
            {
                using (IDataReaderEx reader = dbConn.getResultReaderEx("select * from Urlaubsarten u where u.aArt='" + DbTools.Escape(uArt) + "'"))
                {
                    if (!reader.Read())
                        throw new System.ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));

                    uArtID = reader.GetNullsafeInt("UArtID");
                    uArtBeschreibung = (string)reader["aBeschreibung"];
                    abgezogen = reader.GetBoolean("bAbgezogen");
                    bezahlt = reader.GetBoolean("bBezahlt");
                }
            }
            catch (System.Exception)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Urlaubsart #{0} aufgetreten.", uArtID));
            }
        }

        /// <summary>
        /// Creates a new leave type whose row holds only the fresh ID until Save writes the other
        /// fields.
        /// </summary>
        public Urlaubsart(User usr)
        {
            this.user = usr;
            this.dbConn = user.Datenbankverbindung;
            InsertNew();
        }

        #endregion Konstruktoren

        #region Properties

        public int UArtID
        {
            get { return this.uArtID; }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Failures are rolled back and rethrown to the caller.
        /// </summary>
        private void InsertNew()
        {
            try
            {
                dbConn.BeginTransaction();
                uArtID = dbConn.NextAvailableID("Urlaubsarten", "UArtID");

                dbConn.InsertValues("Urlaubsarten",
                    new Parameter("UArtID", uArtID) 
                );

                dbConn.Commit();
            }
            catch (System.Exception)
            {
                dbConn.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Errors are rolled back and rethrown, as in InsertNew.
        /// </summary>
        public void Save()
        {
            try
            {
                dbConn.BeginTransaction();
                dbConn.UpdateValues("Urlaubsarten", "UArtID=" + uArtID,
                    new Parameter("aArt", uArt),
                    new Parameter("aBeschreibung", uArtBeschreibung),
                    new Parameter("bAbgezogen", abgezogen),
                    new Parameter("bBezahlt", bezahlt)
                );

                dbConn.Commit();
            }
            catch (System.Exception)
            {
                dbConn.Rollback();
                throw;
            }
        }

        public void Delete()
        {
            try
            {
                dbConn.BeginTransaction();
                dbConn.nonquery("delete from Urlaubsarten where UArtID=" + uArtID);
                dbConn.Commit();
            }
            catch (System.Exception)
            {
                dbConn.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Returns true when no leave type uses the name or when one of the rows using it is this
        /// instance. Example: the name is held by ID 3; for this instance with ID 3 the result is
        /// true, with ID 5 it is false.
        /// </summary>
        public bool CheckUArtName(string name)
        {
            bool back = false;
            IList liste = null;
            liste = (dbConn.getSingleColumn("select UArtID from Urlaubsarten where aArt='" + DbTools.Escape(name) + "'"));

            if (liste.Count == 0)
                return true;
            else
                foreach (string s in liste)
                {
                    if (this.uArtID == int.Parse(s))
                        back = true;
                }

            return back;
        }

        #endregion Methoden
    }
}
