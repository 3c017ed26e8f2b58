/*
 * Holds the single stored logistics setup, read from and written to the LogistikEinrichtung table:
 * the default transport service, transport method, return method, packer, a database path and the
 * direct-shipping flag. The constructor loads the table row; when there is none, the fields stay
 * empty and ID stays 0. The row is keyed by TransportdienstID, which serves as ID and as the key
 * of the DataRowLocker that guards editing. QueryEditmode locks and reloads, Save replaces the
 * table content and moves the lock when the service changes, and LeaveEditmode releases the lock.
 * Static methods query the table anew on each call to return single defaults without an instance.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;
using Fenvito.Globalization;

namespace Logistik
{
    public class LogistikEinrichtung : ILockableDatensatz
    {
        #region Attribute

        private Transportdienste.Transportart transportart;
        private Transportdienste.Transportart rückgabeart;
        private Transportdienste.Transportdienst transportdienst;
        private PersonalModul.Personal packer;
        private string datenbankPfad;
        private int id;
        /// <summary>
        /// Set by SetModified and cleared by Save, Reject and LeaveEditmode. The property setters
        /// leave it unchanged.
        /// </summary>
        private bool modified;
        private bool direktversand;
        /// <summary>
        /// Created once a row has been loaded or saved. While it is null, QueryEditmode returns
        /// false, LeaveEditmode does nothing and Editiermodus reports false.
        /// </summary>
        private DataRowLocker rowVersionInfo;

        #endregion Attribute

        #region Eigenschaften

        public Transportdienste.Transportart TransportArt
        {
            get { return transportart; }
            set { transportart = value; }
        }

        public bool Direktversand
        {
            get { return direktversand; }
            set { direktversand = value; }
        }

        public Transportdienste.Transportart RückgabeArt
        {
            get { return rückgabeart; }
            set { rückgabeart = value; }
        }

        public Transportdienste.Transportdienst TransportDienst
        {
            get { return transportdienst; }
            set { transportdienst = value; }
        }

        public PersonalModul.Personal Packer
        {
            get { return packer; }
            set { packer = value; }
        }

        public string DatenbankPfad
        {
            get { return datenbankPfad; }
            set { datenbankPfad = value; }
        }

        /// <summary>
        /// The setup counts as configured only once a row has been loaded or saved, because id
        /// stays 0 otherwise.
        /// </summary>
        public bool Eingerichtet
        {
            get { return (id != 0); }
        }

        #endregion Eigenschaften

        #region Konstruktoren

        public LogistikEinrichtung()
        {
            id = 0;
            Load();
        }

        private void Load()
        {
            // With no row, Load returns and leaves every field, id included, as it was.
            FenvitoDataTable tabelle = new FenvitoDataTable(User.Current.Datenbankverbindung,
                "LogistikEinrichtung", "SELECT * FROM LogistikEinrichtung", null, "TransportdienstID");
            if (tabelle.RowCount == 0)
            {
                return;
            }

            transportdienst = new Transportdienste.Transportdienst(tabelle.GetInt32("TransportdienstID"));
            transportart = Transportdienste.Transportart.GetByID(tabelle.GetInt32("TransportartID"));
            // GetNullsafeInt yields 0 for a missing packer, which becomes null here.
            // WrTransportArtID below is handled the same way.
            int packerID = tabelle.GetNullsafeInt("PackerID");
            if (packerID != 0)
            {
                packer = new PersonalModul.Personal(packerID);
            }
            else
            {
                packer = null;
            }
            int retourdienst = tabelle.GetNullsafeInt("WrTransportArtID");
            if (retourdienst != 0)
            {
                RückgabeArt = Transportdienste.Transportart.GetByID(retourdienst);
            } else {
                RückgabeArt = null;
            }

            // The ID is the transport service's ID, because the table is keyed by
            // TransportdienstID.
            id = transportdienst.ID;
            datenbankPfad = tabelle.GetString("aDatenbank");
            direktversand = tabelle.GetBoolean("Direktversand");
            rowVersionInfo = ErzeugeDataRowLocker();
        }

        private DataRowLocker ErzeugeDataRowLocker()
        {
            // Locks the LogistikEinrichtung row whose TransportdienstID equals the current ID, on
            // behalf of User.Current.
            return new DataRowLocker(User.Current, "LogistikEinrichtung", "TransportdienstID", ID);
        }

        #endregion Konstruktoren

        #region Methoden

        public void Save()
        {
            // Without a packer, or with packer ID 0, Save returns silently: nothing is written and
            // modified stays set.
            if (packer == null || packer.ID == 0)
            {
                return;
            }

            try
            {
                // A missing return method is passed as 0 through DB_Connection.NullsafeInt, and
                // Load reads it back as no return method.
                int ruecktransportartID = (RückgabeArt == null) ? 0 : RückgabeArt.ID;
                // Deleting every row before the insert keeps the table at exactly one row; both run
                // in one transaction, so a failed insert keeps the stored setup.
                User.Current.Datenbankverbindung.BeginTransaction();
                User.Current.Datenbankverbindung.nonquery("DELETE FROM LogistikEinrichtung");
                User.Current.Datenbankverbindung.InsertValues("LogistikEinrichtung",
                    new Parameter("TransportdienstID", transportdienst.ID),
                    new Parameter("TransportArtID", transportart.ID),
                    new Parameter("PackerID", packer.ID),
                    new Parameter("aDatenbank", datenbankPfad),
                    new Parameter("Direktversand", direktversand == true ? 1: 0),
                    new Parameter("WrTransportArtID", DB_Connection.NullsafeInt(ruecktransportartID)));
                User.Current.Datenbankverbindung.Commit();
                modified = false;
                // A new transport service changes the row key, so the locker is rebuilt. Example:
                // with id 3 and service 5, edit mode on 3 is left, id becomes 5 and edit mode is
                // requested on 5. On a first save the locker is null, so only a new one is
                // created.
                if (id != transportdienst.ID)
                {
                    bool imEditmodus = Editiermodus;
                    if (imEditmodus)
                    {
                        rowVersionInfo.LeaveEditmode();
                    }
                    id = transportdienst.ID;
                    rowVersionInfo = ErzeugeDataRowLocker();
                    if (imEditmodus)
                    {
                        rowVersionInfo.QueryEditmode();
                    }
                }
            }
            catch (FenvitoIllegalOperationException ex)
            {
                User.Current.Datenbankverbindung.Rollback();
                throw new ApplicationException(ex.Message);
            }
            catch
            {
                User.Current.Datenbankverbindung.Rollback();
                throw;
            }
        }

        /// <summary>
        /// The setup can never be deleted; Save replaces it instead.
        /// </summary>
        public void Delete()
        {
            throw new FenvitoIllegalOperationException();
        }

        /// <summary>
        /// Only clears the flag; changed property values are not reloaded.
        /// </summary>
        public void Reject()
        {
            modified = false;
        }

        public void SetModified()
        {
            modified = true;
        }

        #endregion Methoden

        #region Eigenschaften

        public int ID
        {
            get { return id; }
        }

        public bool Modified
        {
            get { return modified; }
        }

        public bool IsNew
        {
            // Always false; an unconfigured setup shows through Eingerichtet instead.
            get { return false; }
        }

        #endregion Eigenschaften

        #region ILockableDatensatz Member

        /// <summary>
        /// Returns false when nothing has been loaded. After a granted lock, Load rereads the row
        /// so editing starts from the stored values. A lock held by someone else surfaces as a
        /// translated message naming that user.
        /// </summary>
        public bool QueryEditmode()
        {
            try
            {
                if (rowVersionInfo == null)
                {
                    return false;
                }
                if (rowVersionInfo.QueryEditmode())
                {
                    Load();
                    return true;
                }
                return false;
            }
            catch (EditmodeFailedException ex)
            {
                throw new ApplicationException(Sprachtools.Translate(
                    "Die Einstellungen können nicht bearbeitet werden da sie bereits von {0} bearbeitet wird",
                    ex.User.VollName));
            }
        }

        /// <summary>
        /// Releases the lock and clears modified without reloading, so unsaved values remain in the
        /// object.
        /// </summary>
        public void LeaveEditmode()
        {
            if (rowVersionInfo == null)
            {
                return;
            }
            rowVersionInfo.LeaveEditmode();
            modified = false;
        }

        public bool Editiermodus
        {
            get {
                if (rowVersionInfo == null)
                {
                    return false;
                }
                return rowVersionInfo.Editiermodus;
            }
        }
        #endregion

        #region Klassenmethoden

        /// <summary>
        /// Like the other static methods, it queries the table on each call and returns null when
        /// no setup row exists.
        /// </summary>
        public static Transportdienste.Transportdienst StandardTransportDienst()
        {
            FenvitoDataTable tabelle = new FenvitoDataTable(User.Current.Datenbankverbindung,
                "LogistikEinrichtung", "SELECT * FROM LogistikEinrichtung", null, "TransportdienstID");
            if (tabelle.RowCount == 0)
            {
                return null;
            }

            return new Transportdienste.Transportdienst(tabelle.GetInt32("TransportdienstID"));
        }

        public static Transportdienste.Transportart StandardTransportArt()
        {
            FenvitoDataTable tabelle = new FenvitoDataTable(User.Current.Datenbankverbindung,
                "LogistikEinrichtung", "SELECT * FROM LogistikEinrichtung", null, "TransportdienstID");
            if (tabelle.RowCount == 0)
            {
                return null;
            }

            // StandardTransportDienst runs a second query to pair the method with the default
            // service.
            return new Transportdienste.Transportart(StandardTransportDienst(), tabelle.GetInt32("TransportartID"));
        }

        /// <summary>
        /// This reads WrTransportArtID directly. A stored null or 0 is turned into "no return
        /// method" here as it is in Load.
        /// </summary>
        public static Transportdienste.Transportart StandardRückgabeArt()
        {
            FenvitoDataTable tabelle = new FenvitoDataTable(User.Current.Datenbankverbindung,
                "SELECT WrTransportArtID FROM LogistikEinrichtung");
            if (tabelle.RowCount == 0)
            {
                return null;
            }

            int rückgabeartID = tabelle.GetNullsafeInt("WrTransportArtID");
            if (rückgabeartID == 0)
            {
                return null;
            }
            // Also pairs the ID with the service from a separate StandardTransportDienst query.
            return new Transportdienste.Transportart(StandardTransportDienst(), rückgabeartID);
        }

        public static PersonalModul.Personal StandardPacker()
        {
            FenvitoDataTable tabelle = new FenvitoDataTable(User.Current.Datenbankverbindung,
                "LogistikEinrichtung", "SELECT * FROM LogistikEinrichtung", null, "TransportdienstID");
            if (tabelle.RowCount == 0)
            {
                return null;
            }

            // The Personal is built straight from PackerID; Save only ever writes a row when a
            // packer is set.
            return new PersonalModul.Personal(tabelle.GetInt32("PackerID"));
        }

        public static string DatenPfad()
        {
            FenvitoDataTable tabelle = new FenvitoDataTable(User.Current.Datenbankverbindung,
                "LogistikEinrichtung", "SELECT * FROM LogistikEinrichtung", null, "TransportdienstID");
            if (tabelle.RowCount == 0)
            {
                return null;
            }

            // The stored aDatenbank value is returned as it stands.
            return tabelle.GetString("aDatenbank");
        }

        /// <summary>
        /// Liefert zurück, ob eine neue Lieferung direkt versendet wird
        /// </summary>
        public static bool GetDirektversand()
        {
            FenvitoDataTable tabelle = new FenvitoDataTable(User.Current.Datenbankverbindung,
                "LogistikEinrichtung", "select * from LogistikEinrichtung", null, "TransportdienstID");
            if (tabelle.RowCount == 0)
            {
                // With no setup row, new deliveries default to direct shipping.
                return true;
            }

            return tabelle.GetBoolean("Direktversand");
        }

        #endregion Klassenmethoden
    }
}
