/*
 * Holds one row of the DatevEinrichtung table as an editable record and writes it back through the
 * current user's database connection. A new instance starts as new and modified, while the id
 * constructor loads the stored row and creates a row locker for it. Save inserts or updates the
 * row inside a transaction and then makes the saved instance the shared one that GetEinrichtung
 * returns. Editing goes through QueryEditmode, which takes the lock and reloads the row; Reject or
 * LeaveEditmode releases it. KontonummernPrüfen reads the shared instance, so GetEinrichtung or
 * Save must have run before it.
 */
using System;
using System.Linq;
using System.Text;
using Benutzerverwaltung;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace DatevModul
{
    public class DatevEinrichtung : ILockableDatensatz
    {
        // Properties

        public int ID
        {
            get
            {
                return this.id;
            }
        }

        public WindowsControlLibrary.Kontonummern Kontonummern
        {
            get { return this.kontoNr; }
            set { this.kontoNr = value; }
        }

        public int Beraternummer
        {
            get { return this.beraterNr; }
            set { this.beraterNr = value; }
        }

        public string Beratername
        { 
            get { return this.beraterName; }
   			set { this.beraterName = value; }
        }

        public string DFVKennzeichen
        { 
            get { return this.dfvKennzeichen; }
   			set { this.dfvKennzeichen = value; }
        }
        public int Primanota
        {
            get
            {
                return this.primanota;
            }

            set
            {
                this.primanota = value;
            }
        }
        public string Passwort
        { 
            get { return this.passwort; }
   			set { this.passwort = value; }
        }

        public int Mandantennummer
        {
            get
            {
                return this.mandantenNr;
            }
            set
            {
                this.mandantenNr = value;
            }
        }

        public FenvitoDate DatumVon
        {
            get
            {
                return this.datumVon;
            }
            set
            {
                this.datumVon = value;
            }
        }

        public FenvitoDate DatumBis
        {
            get
            {
                return this.datumBis;
            }
            set
            {
                this.datumBis = value;
            }
        }

        public int Jahr
        {
            get
            {
                return this.jahr;
            }
            set
            {
                this.jahr = value;
            }
        }

        public string DokumentenPfad
        {
            get
            {
                return this.docPfad;
            }
            set
            {
                this.docPfad = value;
            }
        }

        public bool IsNew
        {
            get { return this.isNew; }
        }

        public bool IsDeleted
        {
            get { return this.isDeleted; }
        }

        public bool Modified
        {
            get { return this.isModified; }
        }


        // Konstruktoren

        public DatevEinrichtung()
        {
            // Both the user and the connection come from User.Current at construction, so later
            // calls use them even if the current user changes.
            this.user = User.Current;
            this.dbConn = this.user.Datenbankverbindung;
            this.isNew = true;
            // A fresh record counts as unsaved until the first successful Save.
            this.isModified = true;
        }

        public DatevEinrichtung(int id)
        {
            this.user = User.Current;
            this.dbConn = this.user.Datenbankverbindung;
            this.id = id;
            // Only this constructor creates the locker, so Editiermodus and QueryEditmode need an
            // instance loaded by id, while LeaveEditmode checks for null.
            this.rowVersionInfo = this.CreateDataRowLocker();
            // Load throws ApplicationException when no row has this id, so construction fails for
            // an unknown id.
            this.Load();
        }


        // Methoden

        public void Save()
        {
            try
            {
                dbConn.BeginTransaction();
                // The parameter names are the same column names that Load reads back, so the two
                // lists must change together.
                Parameter[] parameters = { 
					new Parameter("eKontonummern", this.kontoNr),
					new Parameter("BeraterNr", this.beraterNr),
					new Parameter("aBeraterName", this.beraterName),
					new Parameter("aDFVKennzeichen", this.dfvKennzeichen),
					new Parameter("Primanota", this.primanota),
					new Parameter("aPasswort", this.passwort), 
					new Parameter("MandantenNr", this.mandantenNr), 
					new Parameter("dateDatumVon", this.datumVon), 
					new Parameter("dateDatumBis", this.datumBis), 
					new Parameter("Jahr", this.jahr), 
					new Parameter("aDokumentenPfad", this.docPfad), 
				};
                if (this.isNew)
                {
                    // The generated key is stored so that the next Save takes the update branch
                    // for the same row.
                    this.id = dbConn.InsertValues_ID("DatevEinrichtung", parameters);
                }
                else
                {
                    dbConn.UpdateValues("DatevEinrichtung", "DatevEinrichtungID=" + this.id, parameters);
                }
                // The flags are cleared only after the commit. If anything throws, the catch rolls
                // back and isNew stays true, so calling Save again repeats the insert.
                dbConn.Commit();
                this.isNew = false;
                this.isModified = false;
                // From here on, GetEinrichtung and KontonummernPrüfen use this instance instead of
                // loading row 1.
                einrichtung = this;
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                // Only the message is passed on; the original exception type and stack are not
                // kept.
                throw new ApplicationException(e.Message);
            }
        }

        private void Load()
        {
            string sql = "SELECT * FROM DatevEinrichtung WHERE DatevEinrichtungID=" + this.id;
            using (IDataReaderEx dr = this.dbConn.getResultReaderEx(sql))
            {
                if (!dr.Read())
                {
                    throw new ApplicationException(Sprachtools.Translate("Die gewünschte Dateveinrichtung konnte nicht gefunden werden."));
                }
                // The column holds an int key that Kontonummern.GetByID turns into the object the
                // record keeps.
                this.kontoNr = Kontonummern.GetByID(dr.GetInt32("eKontonummern"));
                this.beraterNr = dr.GetInt32("BeraterNr");
                this.beraterName = dr.GetString("aBeraterName");
                this.dfvKennzeichen = dr.GetString("aDFVKennzeichen");
                this.primanota = dr.GetInt32("Primanota");
                this.passwort = dr.GetString("aPasswort");
                this.mandantenNr = dr.GetInt32("MandantenNr");
                this.datumVon = dr.GetFenvitoDate("dateDatumVon");
                this.datumBis = dr.GetFenvitoDate("dateDatumBis");
                this.jahr = dr.GetInt32("Jahr");
                this.docPfad = dr.GetString("aDokumentenPfad");
            }
        }


        public void Delete()
        {
            try
            {
                // This runs without a transaction, and any exception, whatever its cause, is
                // reported with the same still-in-use message.
                this.dbConn.DeleteRow("DatevEinrichtung", "DatevEinrichtungID=" + this.id);
                this.isDeleted = true;
                this.isModified = false;
            }
            catch (Exception )
            {
                throw new ApplicationException(Sprachtools.Translate("Diese Dateveinrichtung konnte nicht gelöscht werden da sie noch verwendet wird."));
            }
        }

        public void Reject()
        {
            // Field values are not restored here; they are read again from the database on the
            // next QueryEditmode.
            this.isModified = false;
            this.LeaveEditmode();
        }

        public void SetModified()
        {
            this.isModified = true;
        }

        // static

        private static DatevEinrichtung GetEinrichtung(User user)
        {
            // On first use, the record with id 1 is loaded and then cached for every later call.
            if (einrichtung == null)
                einrichtung = new DatevEinrichtung(1);

            return einrichtung;
        }
        public static DatevEinrichtung GetEinrichtung() { return GetEinrichtung(User.Current); }

        public static bool KontonummernPrüfen(DatevSchema typ)
        {
            string str;

            // For movement data, both konto and gegenkonto are checked; other types check
            // kennzeichen in Datevstammdaten. The check compares the length of the maximum value
            // as text with kontoNr.ID + 1. For example, with ID 4 a maximum of "12345" (length 5)
            // passes and "123456" (length 6) returns false. When the table has no rows and gettext
            // returns null, the check passes.
            if (typ == DatevSchema.Bewegungsdaten)
            {
                str = User.Current.Datenbankverbindung.gettext("select max(konto) from Datevbewegungsdaten where eDatenTyp = "+(int)typ);
                if (str != null && str.Length > einrichtung.kontoNr.ID + 1)
                    return false;

                str = User.Current.Datenbankverbindung.gettext("select max(gegenkonto) from Datevbewegungsdaten where eDatenTyp = "+(int)typ);
                if (str != null && str.Length > einrichtung.kontoNr.ID + 1)
                    return false;
            }
            else
            {
                str = User.Current.Datenbankverbindung.gettext("select max(kennzeichen) from Datevstammdaten where eDatenTyp = "+(int)typ);
                if (str != null && str.Length > einrichtung.kontoNr.ID + 1)
                    return false;
            }

            return true;
        }

        public bool QueryEditmode()
        {
            try
            {
                // The row is reloaded after the lock is granted, so edits start from the values
                // currently stored rather than from what was read earlier.
                if (this.rowVersionInfo.QueryEditmode())
                {
                    this.Load();
                    return true;
                }
                else
                    return false;
            }
            catch (EditmodeFailedException e)
            {
                // A lock held by someone else surfaces as a translated message naming that user's
                // full name.
                throw new ApplicationException(Sprachtools.Translate("Diese Einrichtung kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird.", e.User.VollName));
            }
        }

        public bool Editiermodus
        {
            get { return this.rowVersionInfo.Editiermodus; }
        }

        public void LeaveEditmode()
        {
            if (this.rowVersionInfo != null)
                this.rowVersionInfo.LeaveEditmode();
        }

        private DataRowLocker CreateDataRowLocker()
        {
            // The lock is keyed by table name, key column and id, and is held on behalf of the
            // user captured at construction.
            return new DataRowLocker(this.user, "DatevEinrichtung", "DatevEinrichtungID", this.id);
        }


        /// <summary>
        /// A single instance is shared by the whole process; it is filled lazily by GetEinrichtung
        /// or replaced by Save.
        /// </summary>
        private static DatevEinrichtung einrichtung;
        private int id;
        private int beraterNr;
        private string beraterName;
        private string dfvKennzeichen;
        private int primanota;
        private string passwort;
        private int mandantenNr;
        private FenvitoDate datumVon;
        private FenvitoDate datumBis;
        private int jahr;
        private string docPfad;
        private WindowsControlLibrary.Kontonummern kontoNr;
        private User user;
        private DB_Connection dbConn;
        /// <summary>
        /// isNew selects insert or update in Save, and it is never set back to true once a save has
        /// succeeded.
        /// </summary>
        private bool isNew;
        private bool isModified;
        private bool isDeleted;
        private WindowsControlLibrary.DataRowLocker rowVersionInfo;
    }
}
