/*
 * Creates, loads, edits and deletes one row of the leiharbeiter table, together with its address,
 * shift-model history, category assignments, passport photo and an optional linked PPS workforce
 * resource. The parameterless constructor inserts a new row at once inside a transaction, taking
 * defaults, category assignments and shift history from the record with ID 1. The ID constructor
 * reads an existing row through Load and Laden. QueryEditmode takes the row lock and reloads the
 * data; changes to the public fields reach the database only through Save, and Reject removes a
 * record that the constructor inserted but that is still new. The flags isnew, modified and
 * deleted track that life cycle, and a static Hashtable can share loaded instances between
 * callers.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Betriebskalender.Betriebskalender;
using Betriebskalender.SchichtModell;
using WindowsControlLibrary;
using FiBuModul;
using WindowsControlLibrary.Data;
using WindowsControlLibrary.Interface;
using Benutzerverwaltung;
using Unternehmensstruktur;

namespace PersonalModul
{
    using System.Collections.Generic;
    using Fenvito.Globalization;
    using Fenvito.Personen;

    public class Leiharbeiter : ILockableDatensatz, IMitarbeiter, IPerson
    {
        /// <summary>
        /// Row-level edit lock, created in the parameterless constructor and at the end of Laden,
        /// so Editiermodus, QueryEditmode and LeaveEditmode rely on one of those having run.
        /// </summary>
        private DataRowLocker rowLocker;

        #region Felder

        public  readonly DB_Connection dbConn;

        /// <summary>
        /// True only for an instance built by the parameterless constructor until Save succeeds;
        /// Reject uses it to decide whether the already inserted row must be deleted again.
        /// </summary>
        private bool isnew;

        /// <summary>
        /// Set true on creation and by SetModified or SchichtModellLoeschen, and cleared by Save,
        /// Reject and the ID constructor; within this class it is only read by the Modified
        /// property.
        /// </summary>
        private bool modified;

        /// <summary>
        /// Set after a successful Delete, which only deactivates the row, or DeleteFromDB, which
        /// removes it; exposed through Deleted.
        /// </summary>
        private bool deleted;

        public User user;

        private bool nochaktiv;

        /// <summary>
        /// Mirrors the bPPS column: Laden reads it, CreatePPSArbeitskraft replaces it with the
        /// loader's result and Save writes it back.
        /// </summary>
        private bool pps;
        /// <summary>
        /// Primary key of the row; it is readonly, so it is fixed once a constructor has assigned
        /// it.
        /// </summary>
        public readonly int LeihArbID;
        /// <summary>
        /// Running number from FreieLaufendeNummer for new records, or the stored Nummer column for
        /// loaded ones; UpdatePPSArbeitskraft prefixes it with P.
        /// </summary>
        public int Nummer;

        private Anschrift anschrift;

        public Qualifikation qualifikation;
        public Quali Quali;
        private Fenvito.Personen.Kontaktdaten kontaktdaten;
        private KategorienListe kategorienListe;
        public decimal MaxÜberstunden;
        public String Name;
        public String Vorname;
        public String Matchcode;
        public String Anrede;
        public String Briefanrede;
        public String Textanrede;
        public String Titel;
        public String Funktion;
        public String Personengruppe;
        public String Abteilung;
        public String Web;
        public FenvitoDate EintrittsDatum;
        public FenvitoDate AustrittsDatum;
        public String AustrittsGrund;
        /// <summary>
        /// Year of the year-end closing; 0 means none, and Save then writes UJahresabschlussID "0".
        /// </summary>
        public int JabJahr;
        /// <summary>
        /// First day of the month of the period closing; the default DateTime counts as unset, and
        /// Save then writes PMonatsabschlussID "0".
        /// </summary>
        public DateTime dtAbschlussmonat;
        public string Vorw;
        public string Tel;
        public string FaxVorw;
        public string Fax;
        public string HandyVorw;
        public string Handy;
        public string PagerVorw;
        public string Pager;
        public string PrivVorw;
        public string PrivTel;
        public string PrivFaxVorw;
        public string PrivFax;
        public string PrivHandyVorw;
        public string PrivHandy;
        public string PrivPagerVorw;
        public string PrivPager;
        public string Email;
        public string PrivEmail;

        private Bereich bereich;
        private int bereichID;

        public string FiBuKonto;
        public int KostenstelleID;
        public Kostenstelle aktKostenstelle;
        public int KostenträgerID;
        public Kostenstelle aktKostenträger;
        public string SozialversNr;
        public decimal Kostensatz;
        /// <summary>
        /// The cost rate as read by Laden; Save compares Kostensatz against it to tell whether the
        /// rate was edited after loading.
        /// </summary>
        public decimal KostensatzVal;

        private int anredeID;

        public ArrayList QualifikationList = new ArrayList();
        /// <summary>
        /// Holds the BetriebskalenderID column and the calendar name filled by
        /// LoadSchichtBezeichnung; Save writes its ID whenever it is not null.
        /// </summary>
        private Betriebskalendar schicht = new Betriebskalendar(true);
        private SchichtModell aktSchichtmodell;
        private int schichtmodellID;
        /// <summary>
        /// ID of this worker's SchichtModellSet row, which groups its SchichtmodellHistorySet
        /// entries; DeleteFromDB deletes the set row by this ID.
        /// </summary>
        private int schichtmodellsetID;
        public int lieferantPersNr;
        public int LieferantID;
        /// <summary>
        /// Buffer for aText that Save writes; filled by Laden and by the Text setter.
        /// </summary>
        private String text;
        /// <summary>
        /// Only set by the parameterless constructor; Save calls its Save after committing, so
        /// loaded workers never touch the number counter.
        /// </summary>
        private FreieLaufendeNummer laufnummer;
        /// <summary>
        /// Starts as Stunde; Laden replaces it, and Save reads its ID to choose the stored unit and
        /// any conversion of the rate.
        /// </summary>
        private Kostensatzeinheit kostenPro = Kostensatzeinheit.Stunde;
        /// <summary>
        /// Reference to the photo array last read or written; SavePassbild compares it with
        /// imageData to skip an unchanged photo.
        /// </summary>
        private byte[] oldImageData;
        private byte[] imageData;
        
        /// <summary>
        /// HashTable to cache personal if enabled
        /// </summary>
        static Hashtable ht_cache;

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Erzeugt einen vollständigen Leiharbeiter
        /// </summary>
        public Leiharbeiter()
        {

            // The new worker uses the current user's connection; isnew and modified both start
            // true because the row is inserted right here, before any Save.
            user = Benutzerverwaltung.User.Current;
            dbConn = user.Datenbankverbindung;
            isnew = true;
            modified = true;

            try
            {
                // Everything below runs in one transaction, so the number, shift-model set,
                // address and worker row are inserted together or not at all; any failure rolls
                // back and is reported as a generic creation error.
                dbConn.BeginTransaction();

                // Reserves the next free number for the Leiharbeiter.Nummer column; the counter
                // itself is only updated by laufnummer.Save inside Save.
                this.laufnummer = new FreieLaufendeNummer("Fremdpersonalnummer", "Leiharbeiter", "Nummer");
                this.Nummer = (int)this.laufnummer.Nummer;
                // The empty SchichtModellSet row is inserted first because the worker row below
                // references its ID.
                schichtmodellsetID = dbConn.InsertValues_ID("SchichtModellSet");
                
                // The address is created here so that its AnschriftID can go into the worker
                // insert below.
                anschrift = new Anschrift(user);
                // Only the number, the keys and zero cost references are set here; the other
                // columns take their database defaults until Save overwrites them.
                LeihArbID = dbConn.InsertValues_ID("leiharbeiter",
                    new Parameter("Nummer", Nummer),
                    new Parameter("AnschriftID", Anschrift.AnschriftID),
                    new Parameter("SchichtModellSetID", schichtmodellsetID),
                    new Parameter("KostenstelleID", DB_Connection.NullsafeInt(0)),
                    new Parameter("KostentraegerID", DB_Connection.NullsafeInt(0)),
                    new Parameter("UJahresabschlussID", 0)
                    );
                // A new worker starts active with the database's current date as entry date, and
                // SetPeriodenabschluss derives the closing month and year from that date.
                NochAktiv = true;
                EintrittsDatum = new FenvitoDate(dbConn.GetDate());
                SetPeriodenabschluss(EintrittsDatum);

                // Shift model, calendar, cost rate, overtime limit and supplier are read from the
                // record with ID 1, which Delete refuses to remove, so those values become the new
                // worker's defaults.
                using (var r = dbConn.getResultReaderEx("select * from leiharbeiter where LeihArbID=" + 1))
                {
                    // If record 1 is missing, creation aborts; the catch below rolls back and
                    // turns this into the generic creation error.
                    if (!r.Read())
                    {
                        throw new ApplicationException(Sprachtools.Translate("Die Leiharbeiter ID war ungültig."));
                    }

                    schichtmodellID = r.GetNullsafeInt("SchichtModellID");
                    schicht.BetriebskalenderID = r.GetNullsafeInt("BetriebskalenderID");
                    Kostensatz = (decimal)r["fpKostensatz"];
                    MaxÜberstunden = (decimal)r["fpUeberstunden"];
                    LieferantID = r.GetNullsafeInt("LieferantID");
                }

                // The department, function, group, salutation and title texts are also taken from
                // record 1; Save later maps these texts back to IDs.
                Abteilung = dbConn.gettext(@"select a.aAbtName from leiharbeiter l,Abteilung a where a.AbtID=l.AbtID and l.LeihArbID=" + 1);
                Funktion = dbConn.gettext(@"select f.aFunktion from leiharbeiter l,Funktion f where f.FunkID=l.FunkID and l.LeihArbID=" + 1);
                Personengruppe = dbConn.gettext(@"select g.aPersGrup from leiharbeiter l,Personengruppe g where g.PersGrupID=l.PersGrupID and l.LeihArbID=" + 1);
                Anrede = dbConn.gettext(@"select a.aAnrede from leiharbeiter l,Anrede a where a.AnredeID=l.AnredeID and l.LeihArbID=" + 1);
                Briefanrede = dbConn.gettext(@"select a.aBriefAnrede from leiharbeiter l,Anrede a where a.AnredeID=l.AnredeID and l.LeihArbID=" + 1);
                Textanrede = dbConn.gettext(@"select a.aTextAnrede from leiharbeiter l,Anrede a where a.AnredeID=l.AnredeID and l.LeihArbID=" + 1);
                Titel = dbConn.gettext(@"select t.aTitel from leiharbeiter l,Titel t where t.TitelID=l.TitelID and l.LeihArbID=" + 1);
                
                // Rowlocker for this row
                rowLocker = CreateDataRowLocker();
                // Record 1's category assignments and shift-model history are copied to the new
                // worker; both helpers catch and report their own errors without rethrowing, so
                // the constructor goes on to Commit.
                CopyKategorienListe(LeihArbID);
                // The list is built after the copy, so it already holds the copied assignments.
                kategorienListe = new KategorienListe(user,LeihArbID, "PersonalKategorienZuordnung", "LeihArbID", KategorienTyp.PersonalKategorien);
                CopySchichtmodell();
                dbConn.Commit();
            }
            catch (Exception)
            {
                // Any exception triggers the rollback here.
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Anlegen des Datensatzes aufgetreten"));
            }
        }


        /// <summary>
        /// Erzeugt einen Vollständigen Leiharbeiter mit der angegebenen ID
        /// </summary>
        /// <param name="leihArbID">Leiharbeiter ID</param>
        public Leiharbeiter(int leihArbID)
        {
            // A loaded worker starts neither new nor modified; Laden throws an
            // ApplicationException when no matching row is found.
            modified = false;

            user = User.Current;
            dbConn = user.Datenbankverbindung;

            this.LeihArbID = leihArbID;
            Load();
            // Runs after Load because Laden first sets schicht.BetriebskalenderID, whose name is
            // fetched here.
            LoadSchichtBezeichnung(schicht.BetriebskalenderID);
        }

        /// <summary>
        /// The given user is ignored; the chained constructor always uses User.Current.
        /// </summary>
        [Obsolete("bitte Leiharbeiter(int PersID) benutzen")]
        public Leiharbeiter(User user, int leihArbID) : this(leihArbID)
        {
        }
        #endregion

        #region Eigenschaften

        /// <summary>
        /// Setting true creates an empty cache only if none exists, and setting false discards it,
        /// so later LoadCached calls build fresh instances; the cache is static and shared by every
        /// caller.
        /// </summary>
        public static bool CacheDataFromDB
        {
            get { return ht_cache != null; }
            set
            {
                if (!value && ht_cache != null)
                {
                    ht_cache = null;
                    return;
                }

                if (value && ht_cache == null)
                {
                    ht_cache = new Hashtable();
                }
            }
        }
        /// <summary>
        /// Loads new or cached personal dependin on the CacheDataFromDB flag
        /// </summary>
        /// <param name="leihArbID">id of personal</param>
        /// <returns>Personal</returns>
        public static Leiharbeiter LoadCached(int leihArbID)
        {
            // With caching on, a second call for the same ID returns the very same instance,
            // including any unsaved field changes made on it; with caching off, every call loads a
            // new instance.
            if (ht_cache != null && ht_cache.ContainsKey(leihArbID))
            {
                return (Leiharbeiter)ht_cache[leihArbID];
            }

            Leiharbeiter p = new Leiharbeiter(leihArbID);
            // The instance is stored only when a cache exists; a constructor that throws leaves
            // the cache unchanged.
            if (ht_cache != null && !ht_cache.ContainsKey(leihArbID))
            {
                ht_cache.Add(leihArbID, p);
            }

            return p;
        }

        /// <summary>
        /// die Anrede ID
        /// </summary>
        public int AnredeID
        {
            get { return anredeID; }
            set { anredeID = value; }
        }

        public MitarbeiterTyp MitarbeiterTyp
        {
            // Constant, so every instance reports Fremdpersonal.
            get { return MitarbeiterTyp.Fremdpersonal; }
        }
    
        public Kontaktdaten Kontaktdaten
        {
            get
            {
                // Created on first access and reused afterwards for the life of the instance.
                if (this.kontaktdaten == null)
                {
                    this.kontaktdaten = new LeiharbeiterKontaktdaten(this);
                }

                return this.kontaktdaten;
            }
        }

        /// <summary>
        /// Gibt die Leiharbeiter von der Nummer aus
        /// </summary>
        /// <param name="nummer">Leiharbeiter Nummer</param>
        /// <returns>Leiharbeiter mit der gegebenen Personalnummer</returns>
        public static Leiharbeiter LeiharbeiterLaden(int nummer)
        {
            // A null result from gettext means no row has this number.
            string id = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("select LeihArbID from leiharbeiter where Nummer=" + nummer);
            if (id == null)
            {
                // With no matching number, -1 is passed to the loading constructor, so the outcome
                // depends on what Laden finds for that ID.
                return new Leiharbeiter(-1);
            }
            return new Leiharbeiter(int.Parse(id));
        }

        /// <summary>
        /// gibt dem Passbild in Blob an und lässt es speichern
        /// </summary>
        public byte[] ImageData
        {
            // Assign a new array to have Save write the photo; SavePassbild compares references,
            // so bytes changed inside the current array are not detected.
            get { return imageData; }
            set { imageData = value; }
        }

        /// <summary>
        /// Aktuell zugewiesenes Schichtmodell
        /// </summary>
        public SchichtModell AktSchichtModell
        {
            get
            {
                // The SchichtModell is built from schichtmodellID on first access and then cached;
                // an ID of 0 gives null.
                if (aktSchichtmodell != null)
                {
                    return aktSchichtmodell;
                }

                if (schichtmodellID != 0)
                {
                    aktSchichtmodell = new SchichtModell(schichtmodellID);
                    return aktSchichtmodell;
                }

                return null;
            }
            set
            {
                // Assigning null also clears schichtmodellID, so the getter does not rebuild the
                // old model; a non-null value leaves schichtmodellID as it was.
                aktSchichtmodell = value;
                if (aktSchichtmodell == null)
                {
                    schichtmodellID = 0;
                }
            }
        }

        /// <summary>
        /// BetriebskalenderID
        /// </summary>
        public Betriebskalendar Schicht
        {
            get { return schicht; }
            set { schicht = value; }
        }

        public int SchichtmodellsetID
        {
            get { return schichtmodellsetID; }
        }

        public KategorienListe KategorienListe
        {
            get { return kategorienListe; }
        }

        /// <summary>
        /// gibt die aktuelle Kostenstelle zurück oder verändert sie
        /// </summary>
        public Kostenstelle AktKostenstelle
        {
            get
            {
                // The cost centre is built once from KostenstelleID and cached, and an ID of 0
                // gives null; the setter does not change KostenstelleID.
                if (aktKostenstelle != null)
                {
                    return aktKostenstelle;
                }

                if (KostenstelleID != 0)
                {
                    aktKostenstelle = new Kostenstelle(User.Current, KostenstelleID);
                    return aktKostenstelle;
                }

                return null;
            }
            set { aktKostenstelle = value; }
        }

        /// <summary>
        /// gibt die aktuelle Kostenträger zurück oder verändert sie
        /// </summary>
        public Kostenstelle AktKostenträger
        {
            get
            {
                // Same lazy pattern for the cost bearer, based on KostenträgerID.
                if (aktKostenträger != null)
                {
                    return aktKostenträger;
                }

                if (KostenträgerID != 0)
                {
                    aktKostenträger = new Kostenstelle(User.Current, KostenträgerID);
                    return aktKostenträger;
                }

                return null;
            }
            set { aktKostenträger = value; }
        }

        public bool NochAktiv
        {
            // Only the flag: Delete sets it false and writes it, and Save writes whatever value it
            // holds.
            get { return nochaktiv; }
            set { nochaktiv = value; }
        }

        /// <summary>
        /// Gibt ein, ob der Arbeiter nach Eintrittsdatum noch arbeitet
        /// </summary>
        public bool AktivLautDatum
        {
            get
            {
                // Requires an entry date strictly before now and either no exit date or one
                // strictly after now, so an exit date equal to the current database time already
                // counts as inactive; each comparison queries the database time again.
                return EintrittsDatum != null &&
                       EintrittsDatum.Date < User.Current.Datenbankverbindung.GetDateTime() &&
                       (AustrittsDatum == null || AustrittsDatum.Date > User.Current.Datenbankverbindung.GetDateTime());
            }
        }




        public string LieferantName
        {
            get
            {
                // A LieferantID of 0 means no supplier and returns an empty string without a
                // query; otherwise the two firm-name lines from kunden are joined with a space.
                if (LieferantID == 0)
                {
                    return "";
                }
                return dbConn.gettext("select ConCat(aFirm1,' ',aFirm2) from kunden where kundenID=" + LieferantID);
            }
        }

        /// <summary>
        /// gibt eien Voll Formatirten namen aus
        /// </summary>
        public string VollName
        {
            // A null part concatenates as an empty string, so a missing first name gives a name
            // with a leading space.
            get { return Vorname + " " + Name; }
        }

        /// <summary>
        /// Qualifikationen des Leiharbeiters
        /// </summary>
        public Quali QualiLaden
        {
            get
            {
                // Each access builds a new Quali from the current state and also stores it in the
                // public Quali field.
                this.Quali = new Quali(this);
                return Quali;
            }
        }

        /// <summary>
        /// Kategorien des Leiharbeiters
        /// </summary>
        public KategorienListe KategorienListeLaden
        {
            // Each access rebuilds the category list from the database and replaces the cached
            // kategorienListe.
            get { return kategorienListe = new KategorienListe(user,LeihArbID, "PersonalKategorienZuordnung", "LeihArbID", KategorienTyp.PersonalKategorien); }
        }

        /// <summary>
        /// die zum leiharbeiter zusätzlich angegebenen Text
        /// </summary>
        public String Text
        {
            get
            {
                // The getter always reads the stored aText, while the setter only updates the text
                // field that Save writes, so a value set but not yet saved is not returned here.
                return dbConn.gettext("select aText from Leiharbeiter where LeihArbID=" + LeihArbID);
            }
            set
            {
                // Null is stored as an empty string, so Save never writes null for aText from this
                // setter.
                if (value != null)
                {
                    this.text = value;
                }
                else
                {
                    this.text = "";
                }
            }
        }

        /// <summary>
        /// Der Arbeitsbereich
        /// </summary>
        public Bereich Bereich
        {
            get
            {
                // The Bereich is built on first access when bereichID passes
                // DatensatzToolkit.IsValidID, then cached.
                if (this.bereich == null && DatensatzToolkit.IsValidID(this.bereichID))
                {
                    this.bereich = new Bereich(user, this.bereichID);
                }

                return this.bereich;
            }
            set
            {
                this.bereich = value;
                // Keeps bereichID in step with the object so that Save writes the matching
                // BereichID; null maps to 0, which Save passes through NullsafeInt.
                if (value != null)
                {
                    this.bereichID = this.bereich.ID;
                }
                else
                {
                    this.bereichID = 0;
                }
            }
        }

        /// <summary>
        /// Gibt die Anschrift des Personals
        /// </summary>
        public Anschrift Anschrift
        {
            get
            {
                return anschrift;
            }
        }

        /// <summary>
        /// Gibt die  Einheit (stunde, minute) des Kostensatztes an
        /// </summary>
        public Kostensatzeinheit KostenPro
        {
            get
            {
                return kostenPro;
            }

            set
            {
                kostenPro = value;
            }
        }

        #region Interface

        public bool Deleted
        {
            get
            {
                return deleted;
            }
        }

        public int ID
        {
            get
            {
                // The interface ID is the LeihArbID key.
                return LeihArbID;
            }
        }

        public bool IsNew
        {
            get
            {
                return isnew;
            }
        }

        public bool Modified
        {
            get
            {
                return modified;
            }
        }


        /// <summary>
        /// Gibt an ob der user das Personal bearbeiten kann
        /// </summary>
        public bool Editiermodus
        {
            // Delegates to the row lock, which every constructor creates, either directly or
            // through Laden.
            get { return rowLocker.Editiermodus; }
        }
        #endregion

        #endregion

        #region Private Methoden

        /// <summary>
        /// Copies record 1's category assignments to leihArbID, with one BeginTransaction and
        /// Commit pair per insert; on any exception the error is reported through FenvitoEvents,
        /// the connection is rolled back and nothing is rethrown.
        /// </summary>
        private void CopyKategorienListe(int leihArbID) {
            try
            {
                IList ids = dbConn.getSingleColumn("select KategorienID from PersonalKategorienZuordnung where LeihArbID=" + 1);
                foreach (string id in ids)
                {
                    dbConn.BeginTransaction();

                    // Only the category is copied; PersID is written as null, and the row points
                    // at the new worker through LeihArbID.
                    dbConn.InsertValues_ID("PersonalKategorienZuordnung",
                        new Parameter("KategorienID", int.Parse(id)),
                        new Parameter("PersID", null),
                        new Parameter("LeihArbID", leihArbID));

                    dbConn.Commit();
                }
            }
            catch (Exception ex)
            {
                FenvitoEvents.Notification(ex, Sprachtools.Translate("Kategorien kopieren"));
                dbConn.Rollback();
            }
            
        }

        /// <summary>
        /// Copies record 1's shift-model history into the new worker's set; errors are reported and
        /// rolled back without rethrowing.
        /// </summary>
        private void CopySchichtmodell()
        {
            try
            {
                // schichtModellSetID (a string) is record 1's set, while the field
                // schichtmodellsetID is the new worker's own set, which receives the copies.
                string schichtModellSetID = dbConn.gettext("select schichtmodellsetid from leiharbeiter where leiharbID=" + 1);
                ColumnDescriptor[] colDesk = new ColumnDescriptor[5];
                colDesk[0] = new ColumnDescriptor("schichtmodellID", "int");
                colDesk[1] = new ColumnDescriptor("Eintrittsdatum", "date");
                colDesk[2] = new ColumnDescriptor("Austrittsdatum", "date");
                colDesk[3] = new ColumnDescriptor("dateAenderung", "date");
                colDesk[4] = new ColumnDescriptor("AnfangsSchichtID", "int");

                FenvitoDataTable mTr = new FenvitoDataTable(dbConn, "schichtmodellhistoryset",
                    "select * from Schichtmodellhistoryset where schichtmodellsetid=" + schichtModellSetID,
                    colDesk, "SchichtmodellHistorySetID");

                // With no history to copy, a single entry with SchichtmodellID 1 and
                // AnfangsSchichtID 1, dated today, is inserted without starting a transaction
                // here, and the method returns.
                if (mTr.RowCount == 0)
                {
                    dbConn.InsertValues_ID("SchichtmodellHistorySet",
                    new Parameter("SchichtmodellID", 1),
                    new Parameter("SchichtmodellSetID", schichtmodellsetID),
                    new Parameter("Eintrittsdatum", dbConn.GetDate()),
                    new Parameter("AnfangsSchichtID", 1));

                    return;
                }

                dbConn.BeginTransaction();
                // Each copied entry starts today with no exit date but keeps the source's model,
                // change date and start shift; two source rows, for example, give two new rows in
                // the new set, both dated today.
                foreach (FenvitoDataRow drMT in mTr)
                {
                    dbConn.InsertValues_ID("SchichtmodellHistorySet",
                        new Parameter("SchichtmodellID", drMT.GetInt32("SchichtmodellID")),
                        new Parameter("SchichtmodellSetID", schichtmodellsetID),
                        new Parameter("Eintrittsdatum", dbConn.GetDate()),
                        new Parameter("Austrittsdatum", null),
                        new Parameter("dateAenderung", drMT["dateAenderung"]),
                        new Parameter("AnfangsSchichtID", drMT.GetInt32("AnfangsSchichtID")));
                }
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                FenvitoEvents.Notification(ex, Sprachtools.Translate("Schichtmodell kopieren"));
                dbConn.Rollback();
            }
        }

        /// <summary>
        /// läd die Tabelle von der Datenbank
        /// </summary>
        private void Load()
        {
            // Laden runs first because it fills the fields; the address is then loaded from the
            // row's AnschriftID, which int.Parse requires to be present.
            Laden();
            anschrift = new Anschrift(int.Parse(dbConn.gettext("select AnschriftID from leiharbeiter where LeihArbID=" + LeihArbID)));
        }

        /// <summary>
        /// Läd alle gelisteten Informationen vom Leiharbeiter in die jeweiligen Variablen
        /// </summary>
        public void Laden()
        {
            
            // Holds PMonatsabschlussID from the row for the closing-month lookup made after the
            // reader is closed.
            int pabj = 0;
            try
            {
                // Anrede is an inner join, so a worker whose AnredeID has no Anrede row returns no
                // row and is reported as an invalid ID; the other lookups are left joins and may
                // come back null.
                using (var r = dbConn.getResultReaderEx(@"
SELECT l.*,
        a.aAustrittsgrund,
        an.aAnrede AS ANRaAnrede,
        an.aBriefAnrede AS ANRaBriefAnrede,
        u.jahr AS ujahrjahr,
        an.aTextAnrede AS ANRaTextAnrede,
        t.aTitel AS TITaTitel,
        an.AnredeID AS ANRAnredeID,
        ab.aAbtName,
        f.aFunktion,
        g.aPersGrup
  FROM leiharbeiter l
  JOIN anrede an ON an.AnredeID=l.AnredeID
  LEFT JOIN UJahresabschluss u ON l.UJahresabschlussID=u.UJahresabschlussID
  LEFT JOIN Titel t ON t.TitelID=l.TitelID
  LEFT JOIN austrittsgrund a ON a.AusGrundID=l.AusGrundID
  LEFT JOIN Abteilung ab ON ab.AbtID=l.AbtID
  LEFT JOIN Funktion f ON f.FunkID=l.FunkID
  LEFT JOIN Personengruppe g ON g.PersGrupID=l.PersGrupID
  WHERE LeihArbID=" + LeihArbID))
                {
                    if (!r.Read())
                    {
                        throw new ApplicationException(Sprachtools.Translate("Die Leiharbeiter ID war ungültig."));
                    }

                    NochAktiv = r.GetBoolean("bNochaktiv");
                    pps = r.GetBoolean("bPPS");
                    int ujahr = r.GetNullsafeInt("UJahresabschlussID");
                    pabj = r.GetNullsafeInt("PMonatsabschlussID");
                    MaxÜberstunden = (decimal)r["fpUeberstunden"];
                    KostenstelleID = r.GetNullsafeInt("KostenstelleID");
                    KostenträgerID = r.GetNullsafeInt("KostentraegerID");
                    SozialversNr = r["sozialvers_nr"].ToString();
                    kostenPro = Kostensatzeinheit.GetByID(r.GetInt32("KSatzEinheitID"));
                    if (kostenPro == null)
                    {
                        kostenPro = Kostensatzeinheit.Minute;
                    }
                    else
                    {
                        kostenPro = Kostensatzeinheit.Stunde;
                    }

                    // The editable rate and its comparison copy both start from the same column,
                    // which is how Save detects an edited Kostensatz.
                    Kostensatz = r.GetDecimal("fpKostensatz");
                    KostensatzVal = r.GetDecimal("fpKostensatz");
                    EintrittsDatum = DB_Connection.DBStringToFenvitoDate(r["dateEintritt"]);
                    AustrittsDatum = DB_Connection.DBStringToFenvitoDate(r["dateAustritt"]);
                    schichtmodellID = r.GetNullsafeInt("SchichtModellID");
                    // schicht is recreated only if a caller has set Schicht to null, so the
                    // calendar ID always has a place to go.
                    if (schicht == null)
                        schicht = new Betriebskalendar(true);
                    schicht.BetriebskalenderID = r.GetNullsafeInt("BetriebskalenderID");
                    schichtmodellsetID = r.GetNullsafeInt("SchichtModellSetID");
                    Nummer = (int)r["Nummer"];
                    lieferantPersNr = r.GetInt32("aLieferantNummer");
                    LieferantID = r.GetNullsafeInt("LieferantID");
                    PrivVorw = r.GetString("aPrivTelVorw");
                    PrivTel = r.GetString("aPrivTel");
                    PrivFaxVorw = r.GetString("aPrivFaxVorw");
                    PrivFax = r.GetString("aPrivFax");
                    PrivHandyVorw = r.GetString("aPrivHandyVorw");
                    PrivHandy = r.GetString("aPrivHandy");
                    PrivPagerVorw = r.GetString("aPrivPagerVorw");
                    PrivPager = r.GetString("aPrivPager");
                    PrivEmail = r.GetString("aPrivEmail");
                    Web = r.GetString("aWeb");
                    Name = r.GetString("aName");
                    Vorname = r.GetString("aVName");
                    Matchcode = r.GetString("Matchcode");
                    Vorw = r.GetString("aVorw");
                    Tel = r.GetString("aTel");
                    FaxVorw = r.GetString("aFaxVorw");
                    Fax = r.GetString("aFax");
                    HandyVorw = r.GetString("aHandyVorw");
                    Handy = r.GetString("aHandy");
                    PagerVorw = r.GetString("aPagerVorw");
                    Pager = r.GetString("aPager");
                    Email = r.GetString("aEmail");
                    bereichID = r.GetNullsafeInt("BereichID");
                    AustrittsGrund = r.GetNullsafeString("aAustrittsgrund");
                    Anrede = r.GetNullsafeString("ANRaAnrede");
                    Briefanrede = r.GetNullsafeString("ANRaBriefAnrede");
                    Textanrede = r.GetNullsafeString("ANRaTextAnrede");
                    Titel = r.GetNullsafeString("TITaTitel");
                    anredeID = r.GetInt32("ANRAnredeID");
                    Abteilung = r.GetNullsafeString("aAbtName");
                    Funktion = r.GetNullsafeString("aFunktion");
                    Personengruppe = r.GetNullsafeString("aPersGrup");
                    text = r.GetNullsafeString("aText");
                    JabJahr = r.GetNullsafeInt("ujahrjahr");
                }

                // Year and month of the period closing are read separately; IF(...=0,1,...) turns
                // a zero year or month into 1 so the DateTime constructor accepts it, e.g. Jahr 0
                // and Monat 0 become year 1, month 1.
                dtAbschlussmonat = new DateTime(
                    int.Parse(dbConn.gettext("SELECT IF(Jahr=0,1,Jahr) FROM PMonatsabschluss WHERE PMonatsabschlussID=" + pabj)),
                    int.Parse(dbConn.gettext("SELECT IF(Monat=0,1,Monat) FROM PMonatsabschluss WHERE PMonatsabschlussID=" + pabj)), 1);

                // The photo is read after the main row; when a photo exists, both imageData and
                // oldImageData point to the loaded array, so an untouched photo is not rewritten
                // on Save.
                LoadPassBild();

                // Rowlocker for this row
                rowLocker = CreateDataRowLocker();
            }
            catch (ApplicationException e)
            {
                throw e;
            }
        }

        /// <summary>
        /// läd den Namen in die Schichtvariable
        /// </summary>
        private void LoadSchichtBezeichnung(int schichtID)
        {
            // A calendar ID of 0 means none and clears the name without a query.
            if (schichtID == 0)
            {
                schicht.Bezeichnung = "";
                return;
            }

            using (var r = dbConn.getResultReaderEx("SELECT aBezeichnung FROM Betriebskalender WHERE BetriebskalendarID = " + schichtID))
            {
                // If several rows matched, the name of the last row read would remain.
                while (r.Read())
                {
                    schicht.Bezeichnung = r.GetString("aBezeichnung");
                }
            }
        }

        /// <summary>
        /// Gibt die zuodnung von der SchichtModell zu Schichtart
        /// </summary>
        /// <param name="schichtModellID">welches schichtmodell</param>
        /// <param name="datum">am welchen datum</param>
        /// <returns>Zuordnung der Schichtart zum schichtmodell</returns>
        public FenvitoDataTable CobSchichtArtLaden(int schichtModellID, DateTime datum)
        {
            // DayOfWeek numbers Sunday as 0; it is mapped to 7 so the days run from Monday 1 to
            // Sunday 7 as compared with modellaufbau.WochenTag, e.g. a Sunday date queries
            // WochenTag 7.
            int wochentag = (int) datum.Date.DayOfWeek;
            if (wochentag == 0)
            {
                wochentag = 7;
            }

            var sqlquery = "SELECT DISTINCT modellaufbau.SchichtModellID, modellaufbau.SchichtID, modellaufbau.WochenTag, betriebskalender.BetriebskalendarID, betriebskalender.aBezeichnung FROM modellaufbau LEFT JOIN betriebskalender ON modellaufbau.schichtID = betriebskalender.BetriebskalendarID WHERE modellaufbau.SchichtModellID = " + schichtModellID + " AND  modellaufbau.WochenTag = " + wochentag;

            ColumnDescriptor[] table = { 
                                           new ColumnDescriptor("BetriebskalendarID", "int"),
                                           new ColumnDescriptor("aBezeichnung", "string")
                                       };

            // Keyed on BetriebskalendarID, with only the calendar ID and name described as
            // columns.
            var mTr = new FenvitoDataTable(
                dbConn: Benutzerverwaltung.User.Current.Datenbankverbindung,
                table: "Betriebskalender",
                query: sqlquery,
                colDesk: table,
                keyColumns: "BetriebskalendarID");

            return mTr;
        }

        /// <summary>
        /// läd das Passport in der Blob-Variable
        /// </summary>
        private void LoadPassBild()
        {
            // A null result means no stored photo; imageData is then cleared while oldImageData
            // keeps its previous reference.
            byte[] imgBytes = dbConn.ReadBlob("pers_bild", "blobPassbild", "LeihArbID",
                                            LeihArbID);
            if (imgBytes == null)
            {
                imageData = null;
                return;
            }

            imageData = imgBytes;
            oldImageData = imgBytes;
        }

        /// <summary>
        /// führt die SQL-Abfrage aus und gibt das Tablelayout mit dem SchichtModell der Leiharbeiterin
        /// </summary>
        /// <returns>Schichtmodell vom Leiharbeiter</returns>
        public FenvitoDataTable DataTableLvSchichtModell()
        {
            // Model and start shift are joined through the WHERE clause, so history entries
            // without a matching SchichtModell or start-shift calendar are left out; the workplace
            // join is outer and may be null.
            string sqlquery =
                "SELECT Leiharbeiter.LeihArbID, Leiharbeiter.SchichtModellSetID, " +
                "SchichtModell.aBezeichnung, SchichtModell.aModellNummer, " +
                "SchichtModell.SchichtModellID, SchichtModellHistorySet.SchichtModellHistorySetID, " +
                "SchichtModellHistorySet.Eintrittsdatum, SchichtModellHistorySet.Austrittsdatum, " +
                "SchichtModellHistorySet.DateAenderung, Betriebskalender.aBezeichnung as Anfangsschicht, SchichtModellHistorySet.AnfangsschichtID, " +
                "SchichtModellHistorySet.ArbeitsplatzID, Arbeitsplaetze.aBezeichnung AS Arbeitsplatz " +
                "FROM Leiharbeiter " +
                "LEFT JOIN SchichtModellHistorySet ON Leiharbeiter.SchichtModellSetID = SchichtModellHistorySet.SchichtModellSetID " +
                "LEFT JOIN Arbeitsplaetze ON Arbeitsplaetze.ArbeitsplatzID = SchichtModellHistorySet.ArbeitsplatzID, " +
                "SchichtModell, Betriebskalender " +
                "WHERE SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID AND SchichtModellHistorySet.AnfangsschichtID = Betriebskalender.BetriebskalendarID AND Leiharbeiter.LeihArbID = " + LeihArbID;

            ColumnDescriptor[] table = { 
                                           new ColumnDescriptor("aBezeichnung", "string"),
                                           new ColumnDescriptor("Eintrittsdatum", "FenvitoDate"),
                                           new ColumnDescriptor("Austrittsdatum", "FenvitoDate"),
                                           new ColumnDescriptor("Anfangsschicht", "string"),
                                           new ColumnDescriptor("SchichtModellID", "int"),
                                           new ColumnDescriptor("ArbeitsplatzID", "int"),
                                           new ColumnDescriptor("Arbeitsplatz", "string")
                                       };

            // Keyed on LeihArbID, which is the same value in every row of this result.
            var mTr = new FenvitoDataTable(
                dbConn: Benutzerverwaltung.User.Current.Datenbankverbindung,
                table: "Leiharbeiter",
                query: sqlquery,
                colDesk: table,
                keyColumns: "LeihArbID");

            return mTr;
        }
        #endregion

        #region Speichern Löschen

        /// <summary>
        /// Speichern den Leiharbeiter 
        /// </summary>
        public void Save()
        {
            // The address, the worker row and the photo are written in one transaction; the PPS
            // steps run only after Commit.
            try
            {
                dbConn.BeginTransaction();
                Anschrift.Save();
                // When schicht is null the set ID is written instead of the calendar ID; otherwise
                // the model and the calendar ID are written.
                if (schicht == null)
                {
                    dbConn.UpdateValues("leiharbeiter", "LeihArbID=" + LeihArbID,
                        new Parameter("SchichtModellID", aktSchichtmodell),
                        new Parameter("SchichtModellSetID", schichtmodellsetID));
                }
                else
                {
                    dbConn.UpdateValues("leiharbeiter", "LeihArbID=" + LeihArbID,
                        new Parameter("SchichtModellID", AktSchichtModell),
                        new Parameter("BetriebskalenderID", schicht.BetriebskalenderID));
                }

                // This local shadows the kostenPro field and becomes the KSatzEinheitID written
                // below: 0 for unit ID 1 and 1 for unit ID 60.
                int kostenPro = 0;
                if (Kostensatz != KostensatzVal)
                {
                    if (KostenPro.ID == 1)
                        kostenPro = 0;
                    if (KostenPro.ID == 60)
                        kostenPro = 1;
                }
                else
                {
                    // A rate left unchanged since loading is converted before writing: with unit
                    // ID 1 a value of 30 becomes 0.5, and with unit ID 60 a value of 0.5 becomes
                    // 30. An edited rate is written as entered.
                    if (KostenPro.ID == 1 && Kostensatz == KostensatzVal)
                    {
                        kostenPro = 0;
                        Kostensatz = Kostensatz / 60;
                    }
                    else if (KostenPro.ID == 60 && Kostensatz == KostensatzVal)
                    {
                        kostenPro = 1;
                        Kostensatz = Kostensatz * KostenPro.ID;
                    }
                }

                // The lookup tables are matched by their text; GetInt returns -1 when no row
                // matches, and that -1 is written as the ID.
                int austrittsgrundID = GetInt("select AusGrundID from austrittsgrund where aAustrittsgrund=?", new Parameter("aAustrittsgrund", AustrittsGrund ?? ""));
                int personengruppeID = GetInt("select PersGrupID from Personengruppe where aPersGrup=?", new Parameter("aPersGrup", Personengruppe ?? ""));
                int titelID = GetInt("select TitelID from Titel where aTitel=?", new Parameter("aTitel", Titel ?? ""));
                int abteilungID = GetInt("select AbtID from Abteilung where aAbtname=?", new Parameter("aAbtname", Abteilung ?? ""));
                int funktionID = GetInt("select FunkID from Funktion where aFunktion=?", new Parameter("aFunktion", Funktion ?? ""));
                int anredeIDa = GetInt("select AnredeID from Anrede where aAnrede=?", new Parameter("aAnrede", Anrede ?? ""));
                // The closing year and month are turned back into IDs; a JabJahr of 0 and an unset
                // dtAbschlussmonat each write "0".
                string ujahrID = "0";
                if (JabJahr != 0)
                    ujahrID = dbConn.gettext("select UJahresabschlussID from UJahresabschluss where Jahr=" + JabJahr);
                string pabID = "0";
                if (dtAbschlussmonat != new DateTime())
                    pabID = dbConn.gettext("select PMonatsabschlussID from PMonatsabschluss where jahr=" + dtAbschlussmonat.Year + " and monat=" + dtAbschlussmonat.Month);

                dbConn.UpdateValues("leiharbeiter", "LeihArbID=" + LeihArbID,
                    new Parameter("KostenstelleID", aktKostenstelle),
                    new Parameter("KostentraegerID", aktKostenträger),
                    new Parameter("KSatzEinheitID", kostenPro),
                    new Parameter("fpKostensatz", Kostensatz),
                    new Parameter("sozialvers_nr", SozialversNr),
                    new Parameter("dateEintritt", EintrittsDatum),
                    new Parameter("dateAustritt", AustrittsDatum),
                    new Parameter("aLieferantNummer", lieferantPersNr),
                    new Parameter("LieferantID", LieferantID),
                    new Parameter("aVName", this.Vorname),
                    new Parameter("aName", this.Name),
                    new Parameter("Matchcode", this.Matchcode),
                    new Parameter("Nummer", this.Nummer),
                    new Parameter("AusGrundId", austrittsgrundID),
                    new Parameter("AnredeID", anredeIDa),
                    new Parameter("TitelID", titelID),
                    new Parameter("AbtID", abteilungID),
                    new Parameter("FunkID", funktionID),
                    new Parameter("PersGrupID", personengruppeID),
                    new Parameter("aVorw", Vorw),
                    new Parameter("aTel", Tel),
                    new Parameter("aFaxVorw", FaxVorw),
                    new Parameter("aFax", Fax),
                    new Parameter("aHandyVorw", HandyVorw),
                    new Parameter("aHandy", Handy),
                    new Parameter("aPagerVorw", PagerVorw),
                    new Parameter("aPager", Pager),
                    new Parameter("aEmail", Email),
                    new Parameter("aWeb", Web),
                    new Parameter("aPrivTelVorw", PrivVorw),
                    new Parameter("aPrivTel", PrivTel),
                    new Parameter("aPrivFaxVorw", PrivFaxVorw),
                    new Parameter("aPrivFax", PrivFax),
                    new Parameter("aPrivHandyVorw", PrivHandyVorw),
                    new Parameter("aPrivHandy", PrivHandy),
                    new Parameter("aPrivPagerVorw", PrivPagerVorw),
                    new Parameter("aPrivPager", PrivPager),
                    new Parameter("bNochaktiv", NochAktiv),
                    new Parameter("bPPS", pps),
                    new Parameter("BereichID", DB_Connection.NullsafeInt(bereichID)),
                    new Parameter("aText", text),
                    new Parameter("aPrivEmail", PrivEmail),
                    new Parameter("PMonatsabschlussID", pabID),
                    new Parameter("UJahresabschlussID", ujahrID),
                    new Parameter("fpUeberstunden", MaxÜberstunden)
                    );
                SavePassbild();
                dbConn.Commit();
                // ArbeitskraftPPS queries the Arbeitskraft table: a new PPS resource is created
                // only when none exists and PPSArbeitskraftAnlegen is set, and an existing one
                // gets its number and name updated.
                if (!ArbeitskraftPPS && PPSArbeitskraftAnlegen)
                {
                    CreatePPSArbeitskraft();
                }
                else if (ArbeitskraftPPS)
                {
                    UpdatePPSArbeitskraft();
                }
                isnew = false;
                modified = false;
                // Only records from the parameterless constructor have a laufnummer, and it is
                // saved last, after the data has been committed.
                if (laufnummer != null)
                {
                    laufnummer.Save();
                }
            }
            catch (FenvitoDuplicateEntryException)
            {
                // A duplicate key, such as a Nummer already in use, is reported as a number error
                // after the rollback.
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Nummer aufgetreten"));
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                throw e;
            }
        }


        /// <summary>
        /// Passbild aktualisieren
        /// </summary>
        private void SavePassbild()
        {
            // This is a reference comparison, so only assigning a different array, including null,
            // counts as a change.
            if (oldImageData == imageData)
                return;
            oldImageData = imageData;
            dbConn.WriteBlob("pers_bild", "blobPassbild", "LeihArbID", LeihArbID, imageData);
        }

        /// <summary>
        /// Löschen des Schichtmodells
        /// </summary>
        /// <param name="schichtModellHistorySetID">die ID vom Schichtmodell </param>
        public void SchichtModellLoeschen(int schichtModellHistorySetID)
        {
            // Requires the edit lock: QueryEditmode throws when another user holds it and reloads
            // the data when the lock is obtained.
            QueryEditmode();

            try
            {
                dbConn.DeleteRow(
                    "SchichtModellHistorySet",
                    "SchichtModellHistorySetID = " + schichtModellHistorySetID);
                // Removing a single history entry marks the worker object as modified.
                this.isnew = false;
                this.modified = true;
            }
            catch (Exception)
            {
                // Any failure of the delete is reported with the message that the record is still
                // in use.
                throw new ApplicationException(Sprachtools.Translate("Datensatz wird noch verwendet!"));
            }
        }

        /// <summary>
        /// Setzt den Leiharbeiter in der Datenbank auf nicht mehr aktiv
        /// </summary>
        public void Delete()
        {
            // The record with ID 1 supplies the defaults for new workers and cannot be deleted.
            if (LeihArbID == 1)
            {
                throw new ApplicationException(Sprachtools.Translate("Der Standard-Leiharbeiter darf nicht gelöscht werden."));
            }

            try
            {
                // The row stays; only bNochaktiv is cleared and the current AustrittsDatum
                // written. NochAktiv is set before the transaction, so it stays false in memory
                // even if the update fails.
                NochAktiv = false;
                dbConn.BeginTransaction();
                dbConn.UpdateValues("Leiharbeiter", "LeihArbID=" + LeihArbID,
                                    new Parameter("dateAustritt", AustrittsDatum),
                                    new Parameter("bNochaktiv", false));
                dbConn.Commit();
                deleted = true;
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                throw e;
            }
        }

        /// <summary>
        /// Removes the worker row and its SchichtModellSet; linked contacts and appointments are
        /// kept but detached by setting their participant type to Kein and TeilnehmerID to
        /// NullsafeInt(0).
        /// </summary>
        public void DeleteFromDB()
        {
            try
            {
                dbConn.BeginTransaction();

                // Löschen des Leiharbeiters
                dbConn.DeleteRow("leiharbeiter", "LeihArbID=" + LeihArbID);

                // Löschen des Schichtsets
                dbConn.nonquery("DELETE FROM SchichtModellSet WHERE SchichtModellSetID = "
                                                               + schichtmodellsetID);

                // Löschen der Kontakte
                User.Current.Datenbankverbindung.UpdateValues("Kontakte", " eTeilnehmerTyp = " + TeilnehmerTyp.Leiharbeiter.ID + " and TeilnehmerID=" + ID,
                                    new Parameter("eTeilnehmerTyp", TeilnehmerTyp.Kein),
                                    new Parameter("TeilnehmerID", DB_Connection.NullsafeInt(0)));

                // Löschen der Termine
                User.Current.Datenbankverbindung.UpdateValues("Termine", " eTeilnehmerTyp = " + TeilnehmerTyp.Leiharbeiter.ID + " and TeilnehmerID=" + ID,
                                    new Parameter("eTeilnehmerTyp", TeilnehmerTyp.Kein),
                                    new Parameter("eTeilnehmerTyp", TeilnehmerTyp.Kein),
                                    new Parameter("TeilnehmerID", DB_Connection.NullsafeInt(0)));

                dbConn.Commit();
                deleted = true;
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                throw e;
            }
        }

        /// <summary>
        /// Ruft den Editiermodus ab
        /// </summary>
        public bool QueryEditmode()
        {
            try
            {
                // On success the object is reloaded, so edits start from the current database
                // state; a false result leaves the fields untouched.
                if (this.rowLocker.QueryEditmode())
                {
                    Load();
                    return true;
                }

                return false;
            }
            catch (EditmodeFailedException ex)
            {
                // A lock held by someone else becomes a message naming that user.
                throw new ApplicationException(Sprachtools.Translate("Der Leiharbeiter kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird.", ex.User.VollName));
            }
        }

        /// <summary>
        /// Verlässt wieder den Editiermodus
        /// </summary>
        public void LeaveEditmode()
        {
            // Releases the lock taken by QueryEditmode; unsaved field changes stay in the object.
            rowLocker.LeaveEditmode();
        }

        public void Reject()
        {
            // A new worker was already inserted by the constructor, so rejecting it deletes the
            // row; for a loaded worker only the flag is reset, and field changes stay in memory.
            if (isnew)
            {
                DeleteFromDB();
            }
            modified = false;
        }

        #endregion

        /// <summary>
        /// Gibt die Anzahl der Termine ohne von Personal zurück die gelöscht sind
        /// </summary>
        /// <returns>Anzahl der Termien</returns>
        public int GetAnzahlTermine()
        {
            int anzahl = 0;

            if (dbConn != null)
            {
                // Counts appointments of this worker that have a date and are neither done nor
                // deleted.
                anzahl = int.Parse(dbConn.gettext("SELECT count(*) FROM termine WHERE dateDatum!='NULL' and bErledigt =0 and bDeleted =0 and eTeilnehmerTyp = " + TeilnehmerTyp.Leiharbeiter.ID + " and TeilnehmerID=" + ID));
            }

            return anzahl;
        }

        /// <summary>
        /// Gibt die Anzahl der Kontakte des Leiharbeiters zurück
        /// </summary>
        /// <returns>Anzahl der Kontakte</returns>
        public int GetAnzahlKontakte()
        {
            int anzahl = 0;

            if (dbConn != null)
            {
                // Counts every contact where this worker is the participant, whatever its state.
                anzahl = int.Parse(dbConn.gettext("SELECT count(*) FROM kontakte WHERE eTeilnehmerTyp = " + TeilnehmerTyp.Leiharbeiter.ID + " and TeilnehmerID=" + ID));
            }

            return anzahl;
        }

        /// <summary>
        /// Gibt die Anzahl der Geräteausleihen zurück
        /// </summary>
        /// <returns></returns>
        public int GetAnzahlAusleihen()
        {
            int anzahl = 0;
            // Only loans with a remaining quantity above zero count.
            if (dbConn != null)
                anzahl = int.Parse(dbConn.gettext("SELECT count(*) FROM  Ausleihe where LeihArbID=" + ID + " and fpRestmenge>0"));

            return anzahl;
        }

        /// <summary>
        /// gibt die Anzahl der Arbeitsstunden an dem gegebenen Datum
        /// </summary>
        /// <param name="datum">Datum</param>
        /// <returns>time</returns>
        public TimeSpan Arbeitsstunden(DateTime datum)
        {
            // PersonalToSchicht fills von and bis with the shift times for the date; a shift from
            // 06:00 to 14:00 gives eight hours, and no shift gives zero.
            var von = DateTime.MinValue;
            var bis = DateTime.MinValue;
            int monatsID = 0;
            // Methode in Betriebskalender - ist "static"
            if (Betriebskalendar.PersonalToSchicht(datum, ID, ref monatsID, ref von, ref bis, false))
            {
                return bis - von;
            }
            return TimeSpan.Zero;
        }

        /// <summary>
        /// gibt an ob der Leiharbeiter zwischen von und bis den einer Schicht zugeordnet ist
        /// </summary>
        /// <param name="von">datum von</param>
        /// <param name="bis">datum bis</param>
        /// <returns>true wenn zugewiesen</returns>
        public bool SchichtZugeordnet(DateTime von, DateTime bis)
        {
            FenvitoDataTable mTr = DataTableLvSchichtModell();
            bool gefunden = false;

            // Every day from von to bis inclusive must fall inside at least one history entry
            // (entry date on or before the day, exit date missing or on or after it); the first
            // uncovered day returns false. With entries covering days 1 to 10 and from day 15 on,
            // a range from day 9 to 12 fails on day 11.
            for (DateTime datum = von; datum <= bis; datum = datum.AddDays(1))
            {
                foreach (FenvitoDataRow drMT in mTr)
                {
                    if (drMT.GetFenvitoDate("Eintrittsdatum").Date <= datum)
                    {
                        if (drMT.GetFenvitoDate("Austrittsdatum") == null || drMT.GetFenvitoDate("Austrittsdatum").Date >= datum)
                        {
                            gefunden = true;
                            break;
                        }
                    }
                }

                if (gefunden == false)
                {
                    return false;
                }

                // Reset so the next day needs its own matching entry.
                gefunden = false;
            }

            return true;
        }

        /// <summary>
        /// gibt an ob es diesen Namen für eine person schon gibt
        /// </summary>
        /// <param name="name">Name der Person</param>
        /// <param name="vorname">Vorname der Person</param>
        /// <returns>wahr wenn vorhanden</returns>
        public bool CheckLeiharbeiterNamen(string name, string vorname)
        {
            // Returns true when no worker has this name or when this worker is among those found,
            // and false when the name belongs only to other workers.
            bool isthere = false;
            var ids = dbConn.getSingleColumn("select LeihArbID from Leiharbeiter where (aname=? and avname=?)",
                new Parameter("aname", name ?? ""),
                new Parameter("avname", vorname ?? ""));
            if (ids.Count == 0)
            {
                return true;
            }

            foreach (string s in ids)
            {
                if (this.LeihArbID == int.Parse(s))
                    isthere = true;
            }
            return isthere;
        }

        /// <summary>
        /// Gibt eine Liste von Leiharbeitern wieder, die ausgeschieden sind.
        /// </summary>
        /// <param name="dbConn">Datenbankverbindung</param>
        /// <param name="user">Aktueller Benutzer</param>
        /// <returns>Liste mit ausgeschiedenen Leiharbeitern (ArrayList)</returns>
        public static IList AusgeschiedenenListe(DB_Connection dbConn,
                                                  User user)
        {
            // Select 
            IList liste = dbConn.getSingleColumn_Raw(
                "select LeihArbID from leiharbeiter where bNochaktiv=1 and dateAustritt is not NULL and dateAustritt<?",
                new Parameter("dateAustritt", dbConn.GetDate()));

            IList leiharbeiterliste = new ArrayList();
            // Workers still flagged active whose exit date lies before the database's current
            // date; each one is fully loaded through the ID constructor.
            foreach (int id in liste)
            {
                var leiharbeiter = new Leiharbeiter(id);
                leiharbeiterliste.Add(leiharbeiter);
            }

            return leiharbeiterliste;
        }

        /// <summary>
        /// gibt den momentanen Status eines Leiharbeiters zurück
        /// </summary>
        /// <param name="leiharbeiterID">die ID des Leiharbeiters</param>
        /// <returns>der aktuelle Status</returns>
        public static PersonalStatus GetStatus(int leiharbeiterID)
        {
            DateTime dateonly;
            // Overload that discards the end time.
            return GetStatus(leiharbeiterID, out dateonly);
        }

        /// <summary>
        /// gibt den momentanen Status eines Leiharbeiters zurück
        /// und schreibt die Zeit in bis
        /// </summary>
        /// <param name="leiharbeiterID">die ID des Leiharbeiters</param>
        /// <returns>der aktuelle Status</returns>
        public static PersonalStatus GetStatus(int leiharbeiterID, out DateTime bis)
        {
            // Only the first attendance row for today is read. With bAusserHaus set and timeBis
            // not after now the status is AußerHaus; otherwise a timeBis at or after now gives
            // Anwesend, and an earlier one gives Abwesend. With the flag set and now at 11:00, a
            // timeBis of 10:00 gives AußerHaus and one of 12:00 gives Anwesend.
            var jetzt = User.Current.Datenbankverbindung.GetDateTime();
            using (var r = User.Current.Datenbankverbindung.getResultReaderEx("select bAusserHaus,timeBis from anwesenheit where LeihArbID=? and ? = dateDatum limit 1",
                new Parameter("persID", leiharbeiterID),
                new Parameter("datum", jetzt.Date)))
            {

                if (r.Read())
                {
                    bis = r.GetDateTime("timeBis");
                    if (r.GetBoolean("bAusserHaus") && bis <= jetzt)
                    {
                        return PersonalStatus.AußerHaus;
                    }

                    if (bis >= jetzt)
                    {
                        return PersonalStatus.Anwesend;
                    }

                    return PersonalStatus.Abwesend;
                }
            }

            // With no row for today, bis is MinValue and the status is NichtErfaßt.
            bis = DateTime.MinValue;
            return PersonalStatus.NichtErfaßt;
        }

        private int GetInt(string query, params Parameter[] parameters)
        {
            // Returns -1 when the query finds no row; a non-numeric result makes int.Parse throw.
            string s = dbConn.gettext(query, parameters);
            if (s == null)
            {
                return -1;
            }
            return int.Parse(s);
        }

        public void SetModified()
        {
            // Lets outside code mark the object as changed; only Save and Reject clear the flag.
            modified = true;
        }

        public void SetPeriodenabschluss(FenvitoDate date)
        {
            string u, m;
            // Looks for a closing in the month before date, where AddMonths(-1) makes a January
            // date look at December of the previous year; if one exists, that month becomes
            // dtAbschlussmonat, otherwise the latest closing overall is used, with a zero year or
            // month mapped to 1.
            string r = dbConn.gettext("select max(jahr) from PMonatsabschluss where jahr=" + date.Date.AddMonths(-1).Year + " and monat=" + date.Date.AddMonths(-1).Month);
            if ((u = dbConn.gettext("select monat from PMonatsabschluss where jahr=" + date.Date.AddMonths(-1).Year + " and monat=" + date.Date.AddMonths(-1).Month)) != null && r != null)
                dtAbschlussmonat = new DateTime(int.Parse(r), int.Parse(u), 1);
            else
                dtAbschlussmonat = new DateTime(
                    int.Parse(dbConn.gettext("SELECT IF(Jahr=0,1,Jahr) FROM pmonatsabschluss ORDER BY Jahr DESC, Monat DESC LIMIT 1")),
                    int.Parse(dbConn.gettext("SELECT IF(Monat=0,1,Monat) FROM pmonatsabschluss ORDER BY Jahr DESC, Monat DESC LIMIT 1")), 1);

            // For a new worker or an unset JabJahr, the previous calendar year is used when a
            // year-end closing exists for it, and otherwise
            // Jahresabschluss.LetzterJahresabschluss(); a loaded worker with a year always gets
            // the latest closing.
            if (isnew || JabJahr == 0)
            {
                m = dbConn.gettext("select UJahresabschlussID from UJahresabschluss where Jahr=" + date.Date.AddYears(-1).Year);
                JabJahr = m == null ? Jahresabschluss.LetzterJahresabschluss() : date.Date.AddYears(-1).Year;
            }
            else
                JabJahr = Jahresabschluss.LetzterJahresabschluss();
        }

        private DataRowLocker CreateDataRowLocker()
        {
            // Locks by table leiharbeiter and LeihArbID on behalf of the instance's user.
            return new DataRowLocker(user, "leiharbeiter", "LeihArbID", LeihArbID);
        }

        

        /// <summary>
        ///  Prüft, ob der Leiharbeiter auch eine PPS-Arbeitskraft ist
        /// </summary>
        /// <returns></returns>
        private bool CheckPPSZugehörigkeit()
        {
            // Any Arbeitskraft row pointing to this worker counts as membership.
            var liste = User.Current.Datenbankverbindung.getmore("select ArbeitskraftID from Arbeitskraft where LeiharbeiterID=" + ID);
            return liste.Count > 0;
        }

        /// <summary>
        /// Erstellden den Leiharbeiter
        /// </summary>
        private void CreatePPSArbeitskraft()
        {
            try
            {
                // The PPS module is loaded at run time through ObjectSupport, and pps takes the
                // loader's result; any failure is wrapped in an ApplicationException that carries
                // the original message.
                var loader = (IPPSPersonalLoader)ObjectSupport.ObjectLoader(Dlls.PPS, "PPS.Ressourcen.Arbeitskraft");
                pps = loader.CreatePPSArbeitskraft(ID, 2);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(Sprachtools.Translate("Es ist ein Fehler beim Speichern des Leihpersonals in der PPS aufgetreten!\nDetails:{0}", ex.Message));
            }
        }

        /// <summary>
        /// aktualisiert den LeiharbeiterData
        /// </summary>
        private void UpdatePPSArbeitskraft()
        {
            try
            {
                // Updates the linked resource header: its number becomes P plus Nummer, so 42
                // gives P42, and its label becomes "Name, Vorname". Any exception is ignored, so
                // Save never fails at this step.
                var s = "";
                s += "UPDATE ressourcenheader rh, arbeitskraft ak ";
                s += "SET rh.aNummer = 'P" + Nummer + "', ";
                s += "rh.aBezeichnung = ? ";
                s += "WHERE ak.ressourcenHeaderID = rh.ressourcenHeaderID ";
                s += "AND ak.LeiharbeiterID = " + ID + " ";
                s += "AND rh.typID = 4 ";
                User.Current.Datenbankverbindung.nonquery(s, new Parameter("aBezeichnung", Name + ", " + Vorname));
            }
            catch (Exception)
            {}
        }
        #region IMitarbeiter Member

        public bool ArbeitskraftPPS
        {
            get
            {
                // Queries the database on every access; Save reads it up to twice.
                return CheckPPSZugehörigkeit();
            }
        }

        /// <summary>
        /// erstellt die Arbeitskraft bei Speichern des DS oder nicht
        /// == True -> neue wird erstellt
        /// </summary>
        private bool createPPSAK;

        public bool PPSArbeitskraftAnlegen 
        {
            // Read only by Save, and only when no PPS resource exists yet.
            get
            {
                return createPPSAK;
            }
            set
            {
                createPPSAK = value;
            }
        }

        #endregion

    }
}
