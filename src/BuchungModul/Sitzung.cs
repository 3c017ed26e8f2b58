namespace BuchungModul
{
    using System;
    using System.Collections;
    using System.Data;
    using FiBuModul;
    using System.Windows.Forms;
    using Benutzerverwaltung;
    using Fenvito;
    using Fenvito.Globalization;
    using WindowsControlLibrary;

    /// <summary>This gets or sets the Sitzung; Sessions display data for specified point of time to work with towards a  business entity. </summary>
    public class Sitzung : ILockableDatensatz
    {
        /// <summary>The database connection.</summary>
        private DB_Connection dbConn;
        
        /// <summary>The user.</summary>
        private User user;

        /// <summary>The row locker object.</summary>
        private DataRowLocker rowVersionInfo;

        /// <summary>The session id.</summary>
        public int SitzungID;

        /// <summary>The beginning employee id.</summary>
        public int AnfangBearbeiterID;

        /// <summary>The processing employee.</summary>
        public int EndeBearbeiterID;

        /// <summary>The Global use Buchungsperiode.</summary>
        private int buchungsPeriodeID;
        
        /// <summary>The bezeichnung.</summary>
        public string Bezeichnung;

        /// <summary>The number.</summary>
        private LaufendeNummer nummer;

        /// <summary>The beginning session date.</summary>
        public DateTime SitzungsDatumAnfang;

        /// <summary>The session date end.</summary>
        public DateTime SitzungsDatumEnde;

        private BuchungPeriode aktPeriode;

        /// <summary>The is new.</summary>
        private bool isNew;

        /// <summary>The modified.</summary>
        private bool modified;
        
        /// <summary>The deleted.</summary>
        private bool deleted;

        /// <summary>The is active.</summary>
        public bool Aktiv;

        #region Konstructoren

        /// <summary>Creates a new Session in database for the specific user.</summary>
        /// <param name="user">The user.</param>
        public Sitzung(User user)
        {
            this.user = user;
            this.isNew = true;
            this.dbConn = user.Datenbankverbindung;
            // The ID is taken before the insert and is not reserved by it; the insert below is
            // what claims it.
            this.SitzungID = this.dbConn.NextAvailableID("Sitzung", "SitzungID");
            AnfangBearbeiterID = user.UserID;
            EndeBearbeiterID = -1;
            SitzungsDatumAnfang = dbConn.GetDateTime();
            this.Aktiv = true;
            aktPeriode = BuchungPeriode.GetAktBuchungsPeriode();
            // The running number is scoped per user by the filter on AnfangBearbeiterID, so two
            // users can each hold a session with the same Nummer.
            nummer = new LaufendeNummer(dbConn, false, "Sitzung", "Nummer", "AnfangBearbeiterID=" + user.UserID);
            // The session row is inserted here, in the constructor, so a new Sitzung exists in the
            // database before any Save; Reject on a new instance deletes it again. Bezeichnung is
            // not written here and only reaches the row through Save.
            dbConn.InsertValues("Sitzung",
                new Parameter("SitzungID", this.SitzungID),
                new Parameter("AnfangBearbeiterID", this.AnfangBearbeiterID), 
                new Parameter("dateAnfang", this.SitzungsDatumAnfang),
                new Parameter("bAktiv", this.Aktiv),
                new Parameter("Nummer", nummer),
                new Parameter("PeriodeID", aktPeriode.ID));
            // The locker needs SitzungID, so it is created only after the ID is known.
            rowVersionInfo = CreateDataRowLocker();
        }

        #endregion

        #region Konstructoren

        /// <summary>Initializes a new instance of the <see cref="Sitzung"/> class.</summary>
        /// <param name="user">The user.</param>
        /// <param name="sitzungID">The session id.</param>
        public Sitzung(User user, int sitzungID)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
            this.SitzungID = sitzungID;
            // Load throws FenvitoRecordNotFoundException when no row matches, so the locker is
            // never created for a missing session.
            Load();
            rowVersionInfo = CreateDataRowLocker();
        }

        #endregion

        #region Public

        /// <summary>Gets the identifier.</summary>
        /// <value>The identifier.</value>
        public int ID
        {
            get { return SitzungID; }
        }

        /// <summary>Gets or sets the number.</summary>
        /// <value>The number.</value>
        public LaufendeNummer Nummer
        {
            get { return this.nummer; }
            set { this.nummer = value; }
        }

        /// <summary>Gets the anfang user.</summary>
        /// <value>The anfang user.</value>
        public User AnfangUser
        {
            get
            {
                // -1 marks an unset employee, so the property returns null instead of loading a
                // user.
                if (this.AnfangBearbeiterID != -1)
                    return new User(user, this.AnfangBearbeiterID);
                else
                    return null;
            }
        }

        /// <summary>Gets the end user.</summary>
        /// <value>The end user.</value>
        public User EndeUser
        {
            get
            {
                // EndeBearbeiterID stays -1 until SitzungBeenden closes the session, so this is
                // null for open sessions.
                if (this.EndeBearbeiterID != -1)
                    return new User(user, this.EndeBearbeiterID);
                else
                    return null;
            }
        }

        /// <summary>
        /// Gets or sets AktPeriode.
        /// </summary>
        public BuchungPeriode AktPeriode
        {
            get 
            { 
                // Lazily resolves the period from the stored ID when only the ID is known; an
                // invalid ID leaves the property null.
                if (aktPeriode == null && DatensatzToolkit.IsValidID(this.buchungsPeriodeID))
                    this.aktPeriode = new BuchungPeriode(User.Current, this.buchungsPeriodeID);
                return aktPeriode; 
            }
            set 
            { 
                aktPeriode = value;
                // Keeps buchungsPeriodeID in step with the object; null resets the ID to 0.
                if (aktPeriode != null)
                    this.buchungsPeriodeID = aktPeriode.ID;
                else
                    this.buchungsPeriodeID = 0;
            }
        }        

        #endregion

        #region Private

        /// <summary>Loads this instance.</summary>
        /// <exception cref="FenvitoRecordNotFoundException">Keine Sitzung gefunden!</exception> 
        private void Load()
        {
            using (IDataReaderEx reader = dbConn.getResultReaderEx("select * from Sitzung where SitzungID=" + this.SitzungID))
            {
                if (!reader.Read())
                    throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Keine Sitzung gefunden!"));
                nummer = new LaufendeNummer(reader["Nummer"].ToString());
                // A database null in aBezeichnung, as on a session never saved, loads as null.
                Bezeichnung = reader["aBezeichnung"] as string;
                AnfangBearbeiterID = int.Parse(reader["AnfangBearbeiterID"].ToString());
                // Goes through DBToInt, unlike AnfangBearbeiterID, because the end employee is
                // empty while the session is open.
                EndeBearbeiterID = DB_Connection.DBToInt(reader["EndeBearbeiterID"]);
                buchungsPeriodeID = int.Parse(reader["PeriodeID"].ToString());
                Aktiv = reader.GetBoolean("bAktiv");
                SitzungsDatumAnfang = DB_Connection.DBStringToDateTime(reader["dateAnfang"].ToString());
                SitzungsDatumEnde = DB_Connection.DBStringToDateTime(reader["dateEnde"].ToString());
                reader.Close();
            }
            // Loads the period eagerly, so AktPeriode does not need its lazy path after Load.
            this.aktPeriode = new BuchungPeriode(user, this.buchungsPeriodeID);
        }
        #endregion

        #region ILockableDatensatz Members

        /// <summary>Saves this instance.</summary>
        /// <exception cref="ApplicationException">Fehler beim Speichern der Nummer aufgetreten</exception>
        public void Save()
        {
            try
            {
                dbConn.UpdateValues("Sitzung", "SitzungID = " + this.SitzungID,
                    new Parameter("aBezeichnung", this.Bezeichnung),
                    new Parameter("Nummer", this.Nummer),
                    new Parameter("AnfangBearbeiterID", this.AnfangUser.UserID),
                    new Parameter("PeriodeID", this.aktPeriode.ID));
                // Updating the row version after the write lets other lockers detect that this row
                // changed.
                rowVersionInfo.Modify();
                this.isNew = false;
                this.modified = false;
            }
            catch (FenvitoDuplicateEntryException)
            {
                // A duplicate entry on this update is reported as a number conflict.
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Nummer aufgetreten"));
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }

        /// <summary>Gets a value indicating whether this instance is new.</summary>
        /// <value><c>true</c> if this instance is new; otherwise, <c>false</c>.</value>
        public bool IsNew { get { return isNew; } }

        /// <summary>Sets the modified.</summary>
        public void SetModified() { modified = true; }

        /// <summary>Gets a value indicating whether this <see cref="Sitzung"/> is modified.</summary>
        /// <value><c>true</c> if modified; otherwise, <c>false</c>.</value>
        public bool Modified { get { return this.modified; } }

        /// <summary>Gets a value indicating whether this <see cref="Sitzung"/> is deleted.</summary>
        /// <value><c>true</c> if deleted; otherwise, <c>false</c>.</value>
        public bool Deleted { get { return this.deleted; } }

        /// <summary>Rejects this instance.</summary>
        public void Reject()
        {
            // Only a new session is deleted on reject; an existing one just drops its modified
            // flag, with no reload.
            if (isNew)
            {
                this.modified = false;
                this.Delete();
            }
            this.modified = false;
        }

        /// <summary>Deletes this instance.</summary>
        /// <exception cref="ApplicationException">Die Sitzung ist bereits gelöscht!</exception> 
        public void Delete()
        {
            try
            {
                // The transaction is opened before the checks so that their exceptions go through
                // the same rollback below.
                dbConn.BeginTransaction();
                if (Deleted)
                    throw new ApplicationException(Sprachtools.Translate("Die Sitzung ist bereits gelöscht!"));
                // A closed session has its bookings posted, so they can no longer be deleted with
                // it.
                if (this.Aktiv == false)
                    throw new ApplicationException(Sprachtools.Translate("Die Sitzung ist bereits geschlossen. Buchungen sind bereits gebucht\nund können nicht mehr gelöscht werden!"));
                // Takes the row lock and reloads the row; the return value is not checked, and a
                // lock held by another user surfaces as an exception.
                QueryEditmode();
                // Bookings are deleted in descending ID order, newest first, before the session
                // row they refer to.
                IList buchungIDs = this.dbConn.getSingleColumn(" select BuchungID from buchung b  where b.sitzungID =" + this.ID + " order by buchungid desc");
                
                foreach (string buchungID in buchungIDs)
                {
                    Standardbuchung Buchung = new Standardbuchung(this.user, int.Parse(buchungID));
                    Buchung.Delete();
                }

                dbConn.nonquery("delete from Sitzung where SitzungID=" + this.SitzungID);
                
                this.deleted = true;
                
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                // Every failure, including the checks above, comes out as an ApplicationException
                // carrying only the message.
                throw new ApplicationException(ex.Message);
            }
        }

        #endregion

        #region Allgemein

        /// <summary>Alle the offenen sitzungen ID's.</summary>
        /// <param name="user">The user.</param>
        /// <returns>Liste der IDs.</returns>
        public static IList AlleOffenenSitzungenIDs(User user)
        {
            string sql = null;
            // Role "47" sees all open sessions; everyone else sees only sessions they started.
            if (user.IsInRole("47"))
                sql = "select SitzungID from Sitzung where bAktiv = 1";
            else
                sql = "select SitzungID from Sitzung where bAktiv = 1 and AnfangBearbeiterID = " + user.UserID;
            return user.Datenbankverbindung.getSingleColumn(sql);     
        }

        /// <summary>Gets the count of Sitzungen mit offenen Status and angegebener nummer.</summary>
        /// <param name="nummer">The nummer.</param>
        /// <returns>Count of Sitzungen mit offenen Status and angegebener nummer.</returns>
        public static int Sitzungen(string nummer)
        {
            long nummerWert;
            // A non-numeric number counts as zero matches instead of reaching the SQL text.
            if (!long.TryParse(nummer, out nummerWert))
                return 0;
            return int.Parse(User.Current.Datenbankverbindung.gettext("select count(SitzungID) from Sitzung where bAktiv = 1 and Nummer =" + nummerWert + " and AnfangBearbeiterID = " + User.Current.UserID));
        }

        /// <summary>Sitzungen the aktuelle periode.</summary>
        /// <returns>Die Sitzung der aktuellen Periode oder null.</returns>
        public static Sitzung SitzungAktPeriode()
        {
            // Finds the current user's open session in a period with estatus 1; gettext returns a
            // single value, so with several matches only one is used.
            string sql = User.Current.Datenbankverbindung.gettext("SELECT sitzungid " +
            " FROM sitzung s " +
            "left join buchungsperiode bp " +
            " on bp.periodeid = s.periodeID " +
            " where baktiv= 1 and estatus=1 and AnfangBearbeiterId =" + User.Current.UserID);

            if (sql != null)
            {
                return new Sitzung(User.Current, (int.Parse(sql)));
            }
            return null; 
        }

        /// <summary>Sitzungens the beenden.</summary>
        /// <param name="user">The user.</param>
        /// <param name="aktSitzung">The akt sitzung.</param>
        public static void SitzungBeenden(User user, Sitzung aktSitzung)
        {
            try
            {
                user.Datenbankverbindung.BeginTransaction();
                string sql;

                // Marking the bookings with eStapelkennzeichen 1 is what posts them; it runs in
                // the same transaction as closing the session.
                sql = "update Buchung set eStapelkennzeichen ='" + (int)StapelKennzeichenTyp.Verbucht + "' where sitzungID=" + aktSitzung.SitzungID;

                user.Datenbankverbindung.nonquery(sql);

                aktSitzung.Aktiv = false;
                aktSitzung.EndeBearbeiterID = user.UserID;
                aktSitzung.SitzungsDatumEnde = user.Datenbankverbindung.GetDateTime();

                user.Datenbankverbindung.UpdateValues("Sitzung", "sitzungID=" + aktSitzung.SitzungID,
                    new Parameter("baktiv", aktSitzung.Aktiv),
                    new Parameter("EndeBearbeiterID", user.UserID),
                    new Parameter("dateende", aktSitzung.SitzungsDatumEnde));
                user.Datenbankverbindung.Commit();
            }
            catch (ApplicationException)
            {
                user.Datenbankverbindung.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Schließen aufgetreten"));
            }
            catch (Exception ex)
            {
                user.Datenbankverbindung.Rollback();
                throw (ex);
            }
        }

        /// <summary>Sitzungens the laden.</summary>
        /// <param name="user">The user.</param>
        /// <param name="nummer">The nummer.</param>
        /// <returns>Neue Sitzung.</returns>
        public static Sitzung SitzungLaden(User user, int nummer)
        {
            string sitzungID;
            if (user.IsInRole("47"))
                sitzungID = user.Datenbankverbindung.gettext("select SitzungID from Sitzung where bAktiv = 1 and Nummer =" + nummer);
            else
                sitzungID = user.Datenbankverbindung.gettext("select SitzungID from Sitzung where  bAktiv = 1 and Nummer =" + nummer + " and AnfangBearbeiterId =" + user.UserID);
            // When nothing matches, loading ID -1 makes Load throw FenvitoRecordNotFoundException,
            // so this never returns an empty session.
            if (sitzungID == null)
                return new Sitzung(user, -1);
            else
                return new Sitzung(user, (int.Parse(sitzungID)));
        }

        #endregion

        #region Editmodus

        public bool QueryEditmode()
        {
            try
            {
                // A successful lock reloads the row so edits start from the stored state.
                if (rowVersionInfo.QueryEditmode())
                {
                    this.Load();
                    return true;
                }
                return false;
            }
            catch (EditmodeFailedException ex)
            {
                // Lock conflicts come out as an ApplicationException naming the user who holds the
                // lock.
                throw new ApplicationException(Sprachtools.Translate("Diese Sitzung kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird.", ex.User.VollName) );
            }
        }

        public bool Editiermodus
        {
            get { return rowVersionInfo.Editiermodus; }
        }

        private DataRowLocker CreateDataRowLocker()
        {
            return new DataRowLocker(user, "Sitzung", "SitzungID", this.ID);
        }

        public void LeaveEditmode()
        {
            // The locker can be null when Load threw in the constructor.
            if (rowVersionInfo != null)
                rowVersionInfo.LeaveEditmode();
        }
        #endregion
    }
}
