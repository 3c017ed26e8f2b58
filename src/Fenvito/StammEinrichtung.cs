/*
 * Represents the single settings row with ID 1 of table LagerEinrichtung together with the list of
 * running numbers, supporting editing, saving and discarding through the record interfaces.
 * GetEinrichtung returns a cached instance built for the first user passed, while
 * GetAktuelleEinrichtung always builds and caches a fresh one. Editing follows this order:
 * QueryEditmode locks the row and reloads, the running numbers are changed, Save or Reject is
 * called, and LeaveEditmode releases the lock.
 */
using Benutzerverwaltung;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace Fenvito
{
    public class StammEinrichtung : ILockableDatensatz, IDatensatz, IDatabaseRow
    {
        private static StammEinrichtung einrichtung;

        private DB_Connection dbConn;

        private User user;
        private bool modified;
        private Laufnummer[] laufendeNummern;
        private DataRowLocker rowVersionInfo;

        public Laufnummer[] LaufendeNummern
        {
            get
            {
                return laufendeNummern;
            }
        }

        /// <summary>
        /// Ruft die einzige Instanz der Einkaufeinrichtung auf
        /// </summary>
        /// <returns></returns>
        public static StammEinrichtung GetEinrichtung(User user)
        {
            // Later calls reuse the cached instance even if they pass a different user.
            if (einrichtung == null) einrichtung = new StammEinrichtung(user);
            return einrichtung;
        }
        public static StammEinrichtung GetAktuelleEinrichtung(User user)
        {
            einrichtung = new StammEinrichtung(user);
            return einrichtung;
        }

        private StammEinrichtung(User user)
        {
            this.user = user;
            dbConn = user.Datenbankverbindung;
            // The user must be set first because the locker and the connection come from it; the
            // locker can be created before Load since ID is constant.
            rowVersionInfo = CreateRowVersionInfo();
            Load();
        }

        private DataRowLocker CreateRowVersionInfo()
        {
            return new DataRowLocker(user, "LagerEinrichtung", "LagerEinrichtungID", ID);
        }
        #region Daten laden

        private void Load()
        {
            // The row is read only to confirm it exists; a missing row aborts construction or
            // reload with an exception.
            using (IDataReaderEx reader = dbConn.getResultReaderEx("select * from LagerEinrichtung where LagerEinrichtungID=" + 1.ToString()))
            {
                if (!reader.Read())
                {
                    throw new System.ApplicationException(Sprachtools.Translate("Der Datensatz der Einkaufeinrichtung konnte nicht gefunden werden"));
                }
            }
            // Running numbers are fetched separately and replace any previously loaded array.
            laufendeNummern = Laufnummer.GetAll();
        }
        #endregion

        #region IDatabaseRow Members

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

        public void SetModified()
        {
            modified = true;
        }

        /// <summary>
        /// Alle Veränderungen an den Datenbankfeldern der Einkaufeinrichtung werden gespeichert
        /// </summary>
        public void Save()
        {
            try
            {
                // All running numbers are saved in one transaction: either all changes are
                // committed, or on any exception the rollback undoes them and the error is passed
                // on with modified keeping its value.
                dbConn.BeginTransaction();
                foreach (Laufnummer nr in laufendeNummern)
                {
                    nr.Save();
                }
                dbConn.Commit();
                modified = false;
            }
            catch (System.Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        public void Delete()
        {
            // The settings row cannot be deleted; every call throws.
            throw new FenvitoIllegalOperationException();
        }

        #endregion

        #region IDatensatz Members


        public void Reject()
        {
            // Discards in-memory changes by loading the running numbers afresh from the database.
            laufendeNummern = Laufnummer.GetAll();
            modified = false;
        }

        public bool Deleted
        {
            get { return false; }
        }

        #endregion

        #region ILockableDatensatz Members

        public bool QueryEditmode()
        {
            try
            {
                // jetzt werden die aktuellen Versiondaten gelesen und in dem Objekt eingelockt.
                if (rowVersionInfo.QueryEditmode())
                {
                    // After the lock succeeds, the data is reloaded so edits start from the state
                    // current at lock time.
                    Load();
                    return true;
                }
                else
                    return false;
            }
            catch (EditmodeFailedException ex)
            {
                // A lock held by another user is turned into an application error naming that
                // user.
                throw new System.ApplicationException(Sprachtools.Translate(@"Die Anrede kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", ex.User.VollName));
            }
        }

        public void LeaveEditmode()
        {
            rowVersionInfo.LeaveEditmode();
        }

        public bool Editiermodus
        {
            get { return rowVersionInfo.Editiermodus; }
        }

        #endregion

    }
}
