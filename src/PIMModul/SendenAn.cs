/*
 * Wraps one row of the termineversendung table, which records that one user passed an appointment
 * to another. The three-argument constructor inserts the row at once and keeps the generated key,
 * while the one-argument constructor loads an existing row; Save and Delete act on that key.
 * GetTerminzusendungen collects the rows relevant to the current user and pairs each with its
 * appointment. Each instance uses the connection of User.Current taken at construction.
 */
using System.Collections;
using WindowsControlLibrary;

namespace PIMModul
{
    /// <summary>
    /// Klasse, die Benutzerzwischen verteilte Termine verwaltet
    /// Termindraten werden gespeichert wenn ein Benutzer einem in der firma
    /// angelegten Termin einem anderen Benutzer zuweist
    /// </summary>
    public class SendenAn
    {
        private DB_Connection dbConn; //Datenbank Verbindung

        //Properties
        public int sendenanID;
        /// <summary>
        /// Read on load but not written by Save, so changing it afterwards is not persisted.
        /// </summary>
        public int TerminID;
        public int neueTerimnID;
        public int VonUserID;
        public int AnUserID;
        public bool bestätigt;
        /// <summary>
        /// The viewed flag decides which user lists the row in GetTerminzusendungen and whose name
        /// AbsenderName returns.
        /// </summary>
        public bool angeschaut;
        public string vonUserName;

        /// <summary>
        /// Konstructor für neue Benutzer zustellung
        /// </summary>
        /// <param name="TerminID">Termin ID</param>
        /// <param name="vonUserID">Absender ID</param>
        /// <param name="anuserID">Empfänger ID</param>
        public SendenAn(int TerminID, int vonUserID, int anuserID)
        {
            this.dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung; 
            this.VonUserID = vonUserID;
            this.AnUserID = anuserID;
            this.TerminID = TerminID;            

            // Constructing an instance this way writes a database row and sets sendenanID.
            InsertNew();
        }

        
        /// <summary>
        /// Konstructor zum bearbeiten einer Userzustellung
        /// </summary>
        /// <param name="ID">Zustellung ID</param>
        public SendenAn(int ID)
        {
            this.dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung; 
            this.sendenanID = ID;

            using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT * from termineversendung where sendeid=" + sendenanID)){
                // A missing row raises FenvitoRecordNotFoundException instead of leaving a
                // half-filled instance.
                if (!reader.Read())
                {
                    throw new FenvitoRecordNotFoundException(Fenvito.Globalization.Sprachtools.Translate("Der Termin konnte nicht gefunden werden!"));
                }

                this.VonUserID = reader.GetNullsafeInt("UserID");
                this.TerminID = reader.GetNullsafeInt("TerminID");
                this.AnUserID = reader.GetNullsafeInt("AnUserID");
                this.bestätigt = reader.GetBoolean("bbestatigt");
                this.angeschaut = reader.GetBoolean("bangeschaut");
                this.neueTerimnID = reader.GetNullsafeInt("neueterminID");
            }

        }
        /// <summary>
        /// Gibt Namen des absenders zurück
        /// </summary>
        /// <returns></returns>
        public string AbsenderName()
        {
            // Returns the other party of the delivery. While the row is unviewed, the recipient
            // lists it and sees the sender's name. Once it is viewed, the sender lists it and sees
            // the recipient's name. The name is first and last name joined by a space.
            if (!angeschaut)
            {
                return dbConn.gettext("select ConCat(aVName,' ',aName) from user where userid = " + VonUserID);
            }
            else
            {
                return dbConn.gettext("select COnCat(aVName,' ',aName) from user where userid = " + AnUserID);
            }
        }

        /// <summary>
        /// Insert eines neuen Eintrags
        /// </summary>
        private void InsertNew()
        {
            // The insert runs in its own transaction: a failure rolls back and rethrows, and
            // success commits after the new key is stored.
            dbConn.BeginTransaction();
            try
            {
                this.sendenanID = dbConn.InsertValues_ID("termineversendung",
                                            new Parameter("UserID", VonUserID),
                                            new Parameter("AnUserID", AnUserID), 
                                            new Parameter("TerminID", TerminID)

                    );
            }
            catch
            {
                dbConn.Rollback();
                throw;
            }

            dbConn.Commit();
        }

        /// <summary>
        /// Speichert den Eintrag
        /// </summary>
        public void Save()
        {
            // Updates the row keyed by sendenanID, which either constructor sets.
            dbConn.UpdateValues("termineversendung", "SendeID=" + sendenanID,
                    new Parameter("UserID", DB_Connection.IntToDB(VonUserID)),
                    new Parameter("AnUserID", DB_Connection.IntToDB(AnUserID)),
                    new Parameter("bbestatigt", bestätigt),
                    new Parameter("bangeschaut", angeschaut),
                    new Parameter("neueTerminID",DB_Connection.NullsafeInt(neueTerimnID))
                );
        }

        public void Delete()
        {

            dbConn.nonquery("delete from termineversendung where sendeID=" + sendenanID);
        }

        public static ZusendungsTermin[] GetTerminzusendungen()
        {
            DB_Connection dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;

            // Example for a current user with ID 7: rows with AnUserID 7 not yet viewed are
            // incoming deliveries, and rows with UserID 7 already viewed are the user's own sent
            // ones.
            IList ids = dbConn.getSingleColumn_Raw(
                "select sendeid from termineversendung where (AnUserID="
                + Benutzerverwaltung.User.Current.ID + " and bAngeschaut=0)or(UserID=" + Benutzerverwaltung.User.Current.ID + " and bAngeschaut=1)");

            ArrayList zterm = new ArrayList();
            foreach (int id in ids)
            {
                // Each id is loaded by its own query, and the appointment is then loaded by
                // sa.TerminID, not by the delivery id.
                SendenAn sa = new SendenAn(id);
                zterm.Add(new ZusendungsTermin(sa.TerminID, sa));                
            }

            return (ZusendungsTermin[])zterm.ToArray(typeof(ZusendungsTermin));
        }

        /// <summary>
        /// An appointment loaded for User.Current that keeps a reference to the delivery record it
        /// was listed for.
        /// </summary>
        public class ZusendungsTermin : Termin
        {
            private SendenAn sendenAn;

            public ZusendungsTermin(int id, SendenAn sendenAn)
                : base(Benutzerverwaltung.User.Current, id)
            {
                this.sendenAn = sendenAn;
            }

            public SendenAn SendenAn
            {
                get { return sendenAn; }
            }
        }


    }
}
