/*
 * Holds the carried-over hours and vacation values for one employee or one temporary worker in the
 * PVortragsdaten table. The single-argument constructors create a new row inside a transaction,
 * and the two-argument constructors load the existing row. Both kinds of constructor take the
 * database connection from the owner's user and keep it in dbConn for Save. The static helpers
 * ignore that state and query the current user's connection. They return 0 instead of a stored
 * value once a close ID is set or no row is found.
 */
namespace PersonalModul.Arbeitszeiterfassung
{
	using System;
	using System.Collections;
	using Benutzerverwaltung;
	using WindowsControlLibrary;
	using WindowsControlLibrary.Data;
	using Fenvito.Globalization;
    using System.Diagnostics.CodeAnalysis;
	/// <summary>
	/// Zusammenfassung für Vortragsdaten.
	/// </summary>
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "Implementation aktuell not finished")]
    public class Vortragsdaten
    {
        /// <summary>
        /// Only one of personal and leiharbeiter is set, depending on which constructor ran; the
        /// other stays null.
        /// </summary>
        private Personal personal;
        private Leiharbeiter leiharbeiter;
        private User user;
        /// <summary>
        /// Shared by the constructors and Save, so Save needs an instance built by one of the
        /// constructors.
        /// </summary>
        private DB_Connection dbConn;

        /// <summary>
        /// PersID and LeihArbID are exclusive: the constructor for the other owner kind leaves this
        /// one at 0.
        /// </summary>
        public int PersID;
        public int LeihArbID;
        private int VortragsdatenID;
        public decimal urlausbvortrag;
        public decimal stundenvortrag;

        public int ID
        {
            get
            {
                return VortragsdatenID;
            }
        }

        /// <summary>
        /// Failures are reported through a notification and rolled back instead of thrown, so the
        /// object still exists even when no row was written.
        /// </summary>
        public Vortragsdaten(Personal pers)
        {
            personal = pers;
            PersID = personal.ID;
            user = personal.user;
            dbConn = user.Datenbankverbindung;

            try
            {
                dbConn.BeginTransaction();
                // The new key is taken and the row inserted in the same transaction, so both are
                // committed together or rolled back together.
                VortragsdatenID = dbConn.NextAvailableID("PVortragsdaten", "PVortragsdatenID");
                // Persid is set and LeihArbID is null, so the row belongs to one owner kind; the
                // two carry-over columns are not written here.
                dbConn.InsertValues("PVortragsdaten", new Parameter("PVortragsdatenID", VortragsdatenID), new Parameter("Persid", PersID), new Parameter("LeihArbID", null));
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                FenvitoEvents.Notification(ex, Sprachtools.Translate("Fehler beim Erstellen"));
                dbConn.Rollback();
            }
        }
        /// <summary>
        /// Mirrors the employee constructor, except that LeihArbID is filled and Persid is null.
        /// </summary>
        public Vortragsdaten(Leiharbeiter leih)
        {
            leiharbeiter = leih;
            LeihArbID = leiharbeiter.ID;
            user = leiharbeiter.user;
            dbConn = user.Datenbankverbindung;

            try
            {
                dbConn.BeginTransaction();
                VortragsdatenID = dbConn.NextAvailableID("PVortragsdaten", "PVortragsdatenID");
                dbConn.InsertValues("PVortragsdaten", new Parameter("PVortragsdatenID", VortragsdatenID), new Parameter("Persid", null), new Parameter("LeihArbID", LeihArbID));
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                FenvitoEvents.Notification(ex, Sprachtools.Translate("Fehler beim Erstellen"));
                dbConn.Rollback();
            }
        }

        /// <summary>
        /// The ID argument, not pers.ID, selects the row; only the first matching row is read.
        /// </summary>
        public Vortragsdaten(Personal pers, int ID)
        {
            personal = pers;
            PersID = ID;
            user = personal.user;
            dbConn = user.Datenbankverbindung;

            try
            {
                using (IDataReaderEx reader = dbConn.getResultReaderEx("select * from PVortragsdaten where persid=" + PersID))
                {
                    // This exception is caught below and replaced by the generic load error, so
                    // callers never see this message.
                    if (!reader.Read())
                        throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));
                    VortragsdatenID = DB_Connection.DBToInt(reader["PVortragsdatenID"]);
                    PersID = DB_Connection.DBToInt(reader["PersID"]);
                    // The direct casts require the columns to arrive as decimal; a DBNull or other
                    // type throws and ends in the load error.
                    stundenvortrag = (decimal)reader["fpstundenvortrag"];
                    urlausbvortrag = (decimal)reader["fpurlaubsvortrag"];
                }
            }
            catch (Exception)
            {
                // If loading fails before VortragsdatenID is read, the message shows #0, the
                // field's default.
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Vortragsdaten #{0} aufgetreten.", VortragsdatenID));
            }
        }

        public Vortragsdaten(Leiharbeiter leih, int ID)
        {
            leiharbeiter = leih;
            LeihArbID = ID;
            user = leiharbeiter.user;
            dbConn = user.Datenbankverbindung;

            try
            {
                using (IDataReaderEx reader = dbConn.getResultReaderEx("select * from PVortragsdaten where leiharbID=" + LeihArbID))
                {
                    if (!reader.Read())
                        throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));
                    VortragsdatenID = DB_Connection.DBToInt(reader["PVortragsdatenID"]);
                    LeihArbID = DB_Connection.DBToInt(reader["LeihArbID"]);

                    // Only the hours value is loaded for temporary workers; urlausbvortrag keeps
                    // its default of 0, which Save writes back.
                    stundenvortrag = (decimal)reader["fpstundenvortrag"];
                }
            }
            catch (Exception)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Vortragsdaten #{0} aufgetreten.", VortragsdatenID));
            }
        }

        /// <summary>
        /// Returns one persid entry for each matching row, so the count of the list is the number
        /// of rows for this employee.
        /// </summary>
        public static IList Vortrag(Personal pers)
        {
            return Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleColumn("select persid from PVortragsdaten where PersID=" + pers.ID);
        }
        public static decimal VortragUrlaub(Personal pers)
        {
            // Once JahresabschlussID is nonzero (for example 3), 0 is returned without querying
            // the table.
            if (pers.JahresabschlussID == 0)
            {
                string sql="select fpurlaubsvortrag from pvortragsdaten where persid="+pers.ID;
                string text = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(sql);
                // A null text is treated as having no stored row and gives 0; otherwise the text
                // must parse as a decimal.
                if (text != null)
                {
                    return decimal.Parse(text);
                }
                else
                {
                    return new decimal(0);
                }
            }
            else
                return new decimal(0);
        }
        public static decimal VortragStunden(Personal pers)
        {
            // Same pattern as VortragUrlaub, but gated by MonatsabschlussID.
            if (pers.MonatsabschlussID == 0)
            {
                string text = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("select fpstundenvortrag from pvortragsdaten where persid=" + pers.ID);
                if (text != null)
                {
                    return decimal.Parse(text);
                }
                else
                {
                    return new decimal(0);
                }
            }
            else
                return new decimal(0);
        }
        public static IList Vortrag(Leiharbeiter leih)
        {
            return Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleColumn("select leiharbID from PVortragsdaten where LeihArbID=" + leih.ID);
        }
        public static decimal VortragStunden(Leiharbeiter leih)
        {
            // For temporary workers, the close ID comes from a separate query rather than from a
            // property.
            if (MonatsabschlußVorhanden(leih) == 0)
            {
                string text = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("select fpstundenvortrag from pvortragsdaten where leiharbID=" + leih.ID);
                if (text != null)
                {
                    return decimal.Parse(text);
                }
                else
                {
                    return new decimal(0);
                }
            }
            else
                return new decimal(0);
        }
        public static int MonatsabschlußVorhanden(Leiharbeiter leih)
        {
            // If the query yields no text, int.Parse throws instead of returning 0.
            return int.Parse(Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("select pmonatsabschlussid from leiharbeiter where leiharbid=" + leih.ID));
        }
        /// <summary>
        /// Writes both carry-over values to the row identified by VortragsdatenID; on failure it
        /// rolls back and rethrows to the caller.
        /// </summary>
        public void Save()
        {

            try
            {
                dbConn.BeginTransaction();
                dbConn.UpdateValues("PVortragsdaten", "PVortragsdatenID=" + VortragsdatenID,
                    new Parameter("fpurlaubsvortrag", urlausbvortrag),
                    new Parameter("fpstundenvortrag", stundenvortrag));
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }
    }
}
