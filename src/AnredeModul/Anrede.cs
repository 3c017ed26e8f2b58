using System;
using System.Windows.Forms;

using System.Collections;
using Benutzerverwaltung;
using WindowsControlLibrary;
using Fenvito.Serialize;
using Fenvito.Globalization;
using Fenvito.Interfaces;

namespace AnredeModul 
{
    public class Anrede:ILockableDatensatz,IAnrede,Fenvito.Customizing.ICustomizedRecord
    {
        #region Felder
        private DB_Connection dbConn;
        private User user;
        private bool isnew;
        private bool deleted;
        private bool modified;
        private DataRowLocker rowVersionInfo;

        /// <summary>
        /// Die Geschlechter der Anrede.
        /// </summary>
        public enum Geschlechter { Männlich, Weiblich, Unbekannt, Mehrzahl };
        /// <summary>
        /// Eindeutiger ID-Schlüssel
        /// </summary>
        public readonly int AnredeID;
        public string briefanrede;
        public string textanrede;
        /// <summary>
        /// Bezeichnung
        /// </summary>
        public string Bezeichnung = "Neue Anrede";
        public Geschlechter Geschlecht = Geschlechter.Mehrzahl;
        #endregion
        #region Konstruktoren
        /// <summary>
        /// Legt eine neue Anrede in der Datenbank an
        /// </summary>
        public Anrede(Benutzerverwaltung.User user)
        {
            try
            {
                this.user = user;
                this.dbConn = user.Datenbankverbindung;
                this.AnredeID = this.dbConn.NextAvailableID("Anrede", "AnredeID");
                this.dbConn.nonquery("insert into Anrede (AnredeID) values (" + this.AnredeID + ")");
                this.rowVersionInfo = CreateRowVersionInfo();
                // modified und isnew werden im Fall der Neuanlage auf true gesetzt, 
                // damit kann die Existenz eines Datensatzes in der datenbank in Frage gestellt werden 
                // falls besondere operationen, wie erstellen von objekt A, bearbeiten objekt A, erstellen objekt B, speichertung Objekt B
                // in eine endlosschleife laufen
                this.isnew = true;
                this.modified = true;
            }
            catch(System.Exception ex)
            {
                this.dbConn.Rollback();
                throw ex;
            }
        }
        /// <summary>
        /// Wird eine Anrede aus der Datenbank gelesen
        /// </summary>
        public Anrede(Benutzerverwaltung.User user, int AnredeID)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
            this.AnredeID = AnredeID;
            Load();
        }
        /// <summary>
        /// Kopiert eine Anrede.
        /// </summary>
        /// <param name="aktAnrede">Die zu kopierende Anrede</param>
        public Anrede(Anrede aktAnrede)
            : this(aktAnrede.user)
        {
            this.Bezeichnung = aktAnrede.Bezeichnung;
            this.Geschlecht = aktAnrede.Geschlecht;
            this.Briefanrede = aktAnrede.Briefanrede;
            this.Textanrede = aktAnrede.Textanrede;
            this.Save();
        }
        #endregion
        #region Methoden
        /// <summary>
        /// Lädt die Informationen aus der Datenbank.
        /// </summary>
        public void Load()
        {
            IList al =
                this.dbConn.getSingleRow("select aAnrede, eGeschlecht, aBriefanrede, aTextanrede " +
                                         "from Anrede where AnredeID=" + AnredeID);
            if (al == null)
            {
                throw new ApplicationException(Sprachtools.Translate("Der Datensatz \"{0}\" konnte nicht gefunden werden", AnredeID));
            }
            Bezeichnung = al[0].ToString();
            Geschlecht = (Geschlechter)Int32.Parse(al[1].ToString());
            Briefanrede = al[2].ToString();
            Textanrede = al[3].ToString();
            this.rowVersionInfo = CreateRowVersionInfo();

        }
        private DataRowLocker CreateRowVersionInfo()
        {
            return new DataRowLocker(this.user, "anrede", "anredeID", this.ID);
        }
        /// <summary>
        /// Der eindeutige ID Schlüssel.
        /// </summary>
        public int ID
        {
            get 
            {
                return AnredeID;
            }
        }
        public string Geschl
        {
            get
            {
                return this.Geschlecht.ToString();
            }
        }
        /// <summary>
        /// Noch nicht in der Datenbank ? 
        /// </summary>
        public bool IsNew
        {
            get
            {
                return isnew;
            }
        }
        /// <summary>
        /// Seit der letzten Speicherung inhaltlich verändert ? 
        /// </summary>
        public bool Modified
        {
            get
            {
                return modified;
            }
        }
        public void SetModified()
        {
            modified = true;
        }
        /// <summary>
        /// Gelöscht ? 
        /// </summary>
        public bool Deleted
        {
            get
            {
                return deleted;
            }
        }
        private static string Escape(string value)
        {
            if (value == null)
                return null;
            return value.Replace("\\", "\\\\").Replace("'", "''");
        }
        /// <summary>
        /// Speichert die Veränderungen in die DB.
        /// </summary>
        public void Save()
        {
            try
            {
                dbConn.BeginTransaction();
                dbConn.nonquery("update Anrede set "+
                                "  aAnrede='" + Escape(Bezeichnung) + "'" +
                                ",eGeschlecht='" + (int)Geschlecht + "'" +
                                ",aBriefanrede='" + Escape(Briefanrede) + "'" +
                                ",aTextanrede='" + Escape(Textanrede) + "'" +
                                " where AnredeID=" + AnredeID);

                dbConn.Commit();
                this.isnew = false;
                modified = false;
            }
            catch(System.Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }
        /// <summary>
        /// Löscht den Datensatz aus der Datenbank.
        /// </summary>
        public void Delete()
        {
            this.QueryEditmode(); // eigener Editiermodus oder keiner
            try
            {
                dbConn.BeginTransaction();
                dbConn.nonquery("delete from Anrede where AnredeID=" + AnredeID);
                dbConn.Commit();
                deleted = true;
            }
            catch (System.Exception)
            {
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Die Anrede kann nicht gelöscht werden sie wird bereits verwendet!"));
            }
        }
        /// <summary>
        /// Löscht einen neu angelegten ungespeicherten datensatz und setzt den modified-Status zurück.
        /// </summary>
        public void Reject()
        {
            if (isnew)
            {
                this.Delete();
            }
            modified = false;
        }
        /// <summary>
        /// Wird aufgerufen bevor der das visuelle Objektinterface (Formular) geöffnet wird. 
        /// Betritt das Objekt in den editiermodus und lädt ggfs. die aktuellen Daten aus der 
        /// Datenbank.
        /// </summary>
        /// <returns>Inhalt aktueller als Datenbankinhalt ? </returns>
        public bool QueryEditmode()
        {
            try
            {
                if (rowVersionInfo.QueryEditmode())
                {
                    this.Load();
                    return true;
                }
                return false;
            }
            catch (EditmodeFailedException ex)
            {
                throw new ApplicationException(Sprachtools.Translate("Die Anrede kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", ex.User.VollName));
            }
        }
        /// <summary>
        /// Verlässt den Editiermodus nach dem das visuelle Objektinterface (Formular) geöffnet wurde
        /// und Änderungen gespeichert werden.
        /// </summary>
        public void LeaveEditmode()
        {
            this.rowVersionInfo.LeaveEditmode();
        }
        /// <summary>
        /// Ist der Datensatz im Editiermodus.
        /// </summary>
        public bool Editiermodus
        {
            get { return rowVersionInfo.Editiermodus; }
        }
        /// <summary>
        /// Versetzt den Datensatz in den Editiermodus wenn er nicht bereits im Editiermodus durch denselben Benutzer ist
        /// </summary>
        public void Modify()
        {
            rowVersionInfo.Modify();
        }
        #endregion
        #region Properties
        /// <summary>
        /// Die allgemeine Anrede.
        /// </summary>
        [SerializeDB("aAnrede")]
        public string AllgemeineAnrede
        {
            get { return this.Bezeichnung; }
            set { this.Bezeichnung = value; }
        }
        [SerializeDB("aBriefanrede")]
        public string Briefanrede
        {
            get { return briefanrede; }
            set { briefanrede=value; }
        }
        [SerializeDB("aTextanrede")]
        public string Textanrede
        {
            get { return textanrede; }
            set { textanrede = value; }
        }
        /// <summary>
        /// Geschlecht als Integer-Wert.
        /// </summary>
        [SerializeDB("eGeschlecht")]
        public int IntGeschlecht
        {
            get { return (int) Geschlecht; }
            set { Geschlecht = (Geschlechter)value; }
        }
        /// <summary>
        /// Gibt das Geschlecht als Text zurück.
        /// </summary>
        public string StringGeschlecht
        {
            get{return Geschlecht.ToString();}
        }
        /// <summary>
        /// Listing der Geschlechter.
        /// </summary>
        /// <returns>Listing</returns>
        public string[] GeschlechterListing()
        {
            string[] listing = new string[4];
            listing[0] = "Männlich";
            listing[1] = "Weiblich";
            listing[2] = "Unbekannt";
            listing[3] = "Mehrzahl";
            return listing;
        }
        #endregion

        #region Fenvito.Customizing.ICustomizedRecord Member
        private Fenvito.Customizing.Record _customizing;

        public Fenvito.Customizing.IData Data
        {
            get
            {
                if (_customizing == null)
                    _customizing = new Fenvito.Customizing.Record(this, Fenvito.Dal.Schema.Tables.Anrede);
                return _customizing;
            }
        }
        #endregion
    }
}
