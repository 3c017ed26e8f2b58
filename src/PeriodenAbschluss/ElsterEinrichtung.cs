/*
 * Loads, edits and saves the single settings row (key 1) of the ElsterEinrichtung table, kept as
 * one cached object per process with public fields for five remote IP/port pairs, a local IP, five
 * local ports, several flags and an e-mail address. Load fills the fields from the row and Save
 * writes them back in one UpdateValues call. A DataRowLocker on the same row controls edit mode.
 * Because QueryEditmode reloads the fields once the lock is granted, values assigned before that
 * call are overwritten. Three static helpers read name, street and PLZ/Ort from Finanzaemter for
 * the current Mandant's BUFA_Nr.
 */
using System;
using System.Text;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using System.Data;

namespace PeriodenAbschluss
{
    /// <summary>
    /// Treats the table as holding exactly one row, key 1, so ID, IsNew and Deleted are constants
    /// rather than state.
    /// </summary>
    public class ElsterEinrichtung : ILockableDatensatz
    {
        #region Variablen
        /// <summary>
        /// Shared instance for the whole process. It is created on the first GetEinrichtung call
        /// and replaced by the instance that last ran Save successfully.
        /// </summary>
        static ElsterEinrichtung einrichtung;
        DB_Connection dbConn;
        Benutzerverwaltung.User user;
        /// <summary>
        /// Set only by SetModified and cleared by Save and Reject. Load does not touch it.
        /// </summary>
        bool modified;
        /// <summary>
        /// Row lock for row 1, rebuilt at the end of every Load.
        /// </summary>
        DataRowLocker rowVersionInfo;

        public string ElsterIP1;
        public string ElsterIP2;
        public string ElsterIP3;
        public string ElsterIP4;
        public string ElsterIP5;
        public string MyIP1;
        public int ElsterPort1;
        public int ElsterPort2;
        public int ElsterPort3;
        public int ElsterPort4;
        public int ElsterPort5;
        public int MyPort1;
        public int MyPort2;
        public int MyPort3;
        public int MyPort4;
        public int MyPort5;
        /// <summary>
        /// Not read from the database. Load sets it to true every time, while Save still writes it
        /// to the bZeitraumMelden column.
        /// </summary>
        public bool ZeitraumMelden;
        public bool IsTestsendung;
        public bool BescheidAbholen;
        public bool SchlüsselErzeugen;
        public string Email;
        #endregion
        #region Konstruktion
        /// <summary>
        /// Lazily creates the cached instance. The user argument only matters on the first call;
        /// later calls return the existing object whatever user is passed.
        /// </summary>
        static ElsterEinrichtung GetEinrichtung(Benutzerverwaltung.User user)
        {
            if (einrichtung == null)
            {
                einrichtung = new ElsterEinrichtung(user);
            }
            return einrichtung;
        }

        /// <summary>
        /// Always passes User.Current, so the cached instance keeps whichever user was current when
        /// it was first created.
        /// </summary>
        public static ElsterEinrichtung GetEinrichtung()
        {
            return GetEinrichtung(Benutzerverwaltung.User.Current);
        }
        /// <summary>
        /// Looks up by the current Mandant's BUFA_Nr and turns a null result from gettext into an
        /// empty string, so callers can format it without a null check.
        /// </summary>
        public static string Finanzamt()
        { 
        string text1=Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("select finanzamtsname\r\n\t\t\t\t\t from Finanzaemter where BUFA_Nr=" + Benutzerverwaltung.User.Current.Mandant.BUFA_Nr);
        if (text1 != null)
            return text1;
        return "";
        }
        public static string FinanzamtAdresse1()
        {
            string text1 = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("select strasse\r\n\t\t\t\t\t from Finanzaemter where BUFA_Nr=" + Benutzerverwaltung.User.Current.Mandant.BUFA_Nr);
            if (text1 != null)
                return text1;
            return "";
        }
        public static string FinanzamtAdresse2()
        {
            // PLZ and Ort are joined in SQL with one space, so PLZ 10115 and Ort Berlin come back
            // as "10115 Berlin".
            string text1 = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("select concat(PLZ ,' ',Ort)\r\n\t\t\t\t\t from Finanzaemter where BUFA_Nr=" + Benutzerverwaltung.User.Current.Mandant.BUFA_Nr);
            if (text1 != null)
                return text1;
            return "";
        }
        /// <summary>
        /// Private, so GetEinrichtung is the only way to obtain an instance. Load runs immediately,
        /// which means construction throws if row 1 is absent.
        /// </summary>
        ElsterEinrichtung(Benutzerverwaltung.User user)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
            this.Load();
        }
        DataRowLocker CreateRowVersionInfo()
        {
            // Locks by table name, key column and ID, which is always 1.
            return new DataRowLocker(user, "ElsterEinrichtung", "ElsterEinrichtungID", this.ID);
        }
        void Load()
        {
            // The key is fixed at 1 and only the first result row is read. Columns prefixed a are
            // read into string fields, b into bool fields, and unprefixed ones into int ports.
            using (IDataReaderEx rd = dbConn.getResultReaderEx("select * from ElsterEinrichtung where ElsterEinrichtungID=" + 1))
            {
                // A missing settings row is fatal and surfaces as a translated
                // ApplicationException.
                if (!rd.Read())
                {
                    throw new ApplicationException(Sprachtools.Translate("Der Datensatz der ElsterEinrichtung konnte nicht gefunden werden"));
                }
                this.ElsterIP1 = rd.GetString("aElsterIP1");
                this.ElsterIP2 = rd.GetString("aElsterIP2");
                this.ElsterIP3 = rd.GetString("aElsterIP3");
                this.ElsterIP4 = rd.GetString("aElsterIP4");
                this.ElsterIP5 = rd.GetString("aElsterIP5");
                this.MyIP1 = rd.GetString("aMyIP1");
                this.ElsterPort1 = rd.GetInt32("ElsterPort1");
                this.ElsterPort2 = rd.GetInt32("ElsterPort2");
                this.ElsterPort3 = rd.GetInt32("ElsterPort3");
                this.ElsterPort4 = rd.GetInt32("ElsterPort4");
                this.ElsterPort5 = rd.GetInt32("ElsterPort5");
                this.MyPort1 = rd.GetInt32("MyPort1");
                this.MyPort2 = rd.GetInt32("MyPort2");
                this.MyPort3 = rd.GetInt32("MyPort3");
                this.MyPort4 = rd.GetInt32("MyPort4");
                this.MyPort5 = rd.GetInt32("MyPort5");
                this.ZeitraumMelden = true;
                this.IsTestsendung = rd.GetBoolean("bIsTestsendung");
                this.BescheidAbholen = rd.GetBoolean("bBescheidAbholen");
                this.SchlüsselErzeugen = rd.GetBoolean("bSchluesselErzeugen");
                this.Email = rd.GetString("aEmail");
            }
            // Created after the reader is disposed, replacing any previous locker object.
            this.rowVersionInfo = CreateRowVersionInfo();
        }

        #endregion
        #region IDatensatz Elemente

        public int ID
        {
            get { return 1; }
        }

        public bool IsNew
        {
            get { return false; }
        }

        public bool Modified
        {
            get { return modified; }
        }

        public bool Deleted
        {
            get { return false; }
        }

        public void SetModified()
        {
            this.modified = true;
        }

        /// <summary>
        /// The column names here must match those read in Load, plus bZeitraumMelden, or the two
        /// sides drift apart.
        /// </summary>
        public void Save()
        {
            try
            {
                dbConn.UpdateValues("ElsterEinrichtung", "ElsterEinrichtungID=" + 1,
                    new Parameter("aElsterIP1", ElsterIP1),
                                new Parameter("aElsterIP2", ElsterIP2),
                                new Parameter("aElsterIP3", ElsterIP3),
                                new Parameter("aElsterIP4", ElsterIP4),
                                new Parameter("aElsterIP5", ElsterIP5),
                                new Parameter("aMyIP1", MyIP1),

                                new Parameter("ElsterPort1", ElsterPort1),
                                new Parameter("ElsterPort2", ElsterPort2),
                                new Parameter("ElsterPort3", ElsterPort3),
                                new Parameter("ElsterPort4", ElsterPort4),
                                new Parameter("ElsterPort5", ElsterPort5),

                                new Parameter("MyPort1", MyPort1),
                                new Parameter("MyPort2", MyPort2),
                                new Parameter("MyPort3", MyPort3),
                                new Parameter("MyPort4", MyPort4),
                                new Parameter("MyPort5", MyPort5),

                                new Parameter("bZeitraumMelden", ZeitraumMelden),

                                new Parameter("bIsTestsendung", IsTestsendung),
                                new Parameter("bBescheidAbholen", BescheidAbholen),

                                new Parameter("bSchluesselErzeugen", SchlüsselErzeugen),

                                new Parameter("aEmail", Email));
                // Cleared only after the update returns. If it throws, modified keeps its previous
                // value.
                this.modified = false;
                // Makes this object the one later GetEinrichtung calls return.
                einrichtung = this;
            }
            catch (Exception ex)
            {
                // Rolls back the shared connection before the exception is passed on to the
                // caller.
                dbConn.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// The single settings row cannot be removed, so every call throws.
        /// </summary>
        public void Delete()
        {
            throw new FenvitoIllegalOperationException();
            
        }

        /// <summary>
        /// Only clears the flag. Field values stay as edited until the next Load, which
        /// QueryEditmode triggers.
        /// </summary>
        public void Reject()
        {
            this.modified = false;
        }

        #endregion
        #region ILockableDatensatz Member

        /// <summary>
        /// When the locker grants edit mode, all fields are reloaded so editing starts from the
        /// stored values, and true is returned. Otherwise it returns false without reloading.
        /// </summary>
        public bool QueryEditmode()
        {
            try
            {
                //Zeitstempelprüfung
                if (rowVersionInfo.QueryEditmode())
                {
                    Load();
                    return true;
                }
                return false;
            }
            catch (EditmodeFailedException ex)
            {
                // A lock held by another user becomes a translated ApplicationException naming
                // that user's full name.
                throw new ApplicationException(Sprachtools.Translate("Die ElsterEinrichtung kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", ex.User.VollName));
            }

         }

        public void LeaveEditmode()
        {
            this.rowVersionInfo.LeaveEditmode();
        }

        /// <summary>
        /// Reports the locker's state, which is independent of the modified flag.
        /// </summary>
        public bool Editiermodus
        {
            get { return this.rowVersionInfo.Editiermodus; }
        }

        #endregion
    }
}
