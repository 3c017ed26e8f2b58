/*
 * Holds one employee or applicant record from the personal table. The parameterless constructor
 * inserts the row at once and copies defaults, categories, wage cost alternatives and shift
 * history from the record with PersID 1. Loaded objects read the row in Laden and fetch address,
 * bank details, qualifications, picture and absences lazily on first access. Editing goes through
 * a row lock: QueryEditmode locks and reloads, Save writes the fields, the PPS resource and the
 * picture before committing, and LeaveEditmode unlocks. Delete only deactivates, while
 * DeleteFromDB and Reject remove rows. Static helpers answer status, absence and duplicate queries
 * directly.
 */
using System;
using System.Data.Odbc;
using System.Collections;
using System.Windows.Forms;

using Fenvito.Personen;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using BankenModul;
using Unternehmensstruktur;
using FiBuModul;
using Betriebskalender.Betriebskalender;
using Betriebskalender.SchichtModell;
using Betriebskalender.EinsatzPlanung;
using Benutzerverwaltung;
using WindowsControlLibrary.Interface;
using Fenvito.Globalization;

namespace PersonalModul
{
    /// <summary>
    /// Each instance takes its DB_Connection from the current user when it is built and holds a
    /// lock object for its own personal row. Public fields are plain values that Laden fills and
    /// Save writes back. Private ID fields back objects that the matching properties create lazily.
    /// </summary>
    public class Personal : IMitarbeiter, ILockableDatensatz, IPerson
    {
        #region Static

        /// <summary>
        /// Cache of loaded records keyed by PersID. Null means caching is off, and only LoadCached
        /// reads or fills it.
        /// </summary>
        private static Hashtable ht_cache;

        /// <summary>
        /// Aktiviert das Caching der Daten statt das ständige neuladen von der Datenbank.
        /// </summary>
        public static bool CacheDataFromDB
        {
            get { return ht_cache != null; }
            set
            {
                // Switching off drops the table and with it every cached record. Switching on when
                // caching is already on keeps the existing entries, so setting true twice does not
                // clear the cache.
                if (!value && ht_cache != null) // Cachen deaktivieren
                {
                    ht_cache = null;
                    // raus aus static memory für mehr speicherplatz
                }
                else if (value && ht_cache == null) // Caching!
                {
                    ht_cache = new Hashtable();
                }
            }
        }

        /// <summary>
        /// Lädt die Personaldaten von der Datenbank.
        /// Ist das Caching aktiv, wird der Datensatz aus dem Cache geliefert.
        /// </summary>
        /// <param name="persID"></param>
        /// <returns></returns>
        public static Personal LoadCached(int persID)
        {
            // A cache hit returns the same shared instance to every caller. Changes made by one
            // caller are therefore seen by all, and nothing is reloaded from the database until
            // the cache is switched off.
            if (ht_cache != null && ht_cache.ContainsKey(persID))
                return (Personal)ht_cache[persID];

            // Loaded with isPPS true, so Laden skips the lookups for leaving reason, tax class,
            // health insurer, closing year and month, department, function, person group and
            // marital status. Those fields stay null or 0 on cached objects.
            var mit = new Personal(persID, true);
            // The object is stored only when caching is on. With caching off, every call builds
            // and loads a fresh object.
            if (ht_cache != null && !ht_cache.ContainsKey(persID)) ht_cache.Add(persID, mit);
            return mit;
        } // LoadCached(int)

        #endregion

        #region Properties
        /// <summary>
        /// Lock on this record's personal row. It is created in both constructors through
        /// CreateDataRowLocker, recreated at the end of every Laden, and needed by QueryEditmode,
        /// LeaveEditmode and Editiermodus.
        /// </summary>
        private DataRowLocker rowLocker;
        /// <summary>
        /// All instance queries and transactions go through this connection. The static helpers use
        /// User.Current.Datenbankverbindung directly instead.
        /// </summary>
        public readonly DB_Connection dbConn;
        /// <summary>
        /// Der aktuelle Benutzer des Programms
        /// </summary>
        public User user = User.Current;

        #region Bool

        /// <summary>
        /// True only for a record created by the parameterless constructor, until Save succeeds.
        /// Reject uses it to decide whether the rows inserted by the constructor must be removed.
        /// </summary>
        bool isnew;
        /// <summary>
        /// Set by the parameterless constructor, SetModified and SchichtModellLoeschen; cleared by
        /// Save and Reject.
        /// </summary>
        bool modified;
        bool deleted;
        bool mitarbeiternochaktiv;
        bool bewerber;
        /// <summary>
        /// isPPS is fixed at construction and makes Laden skip the secondary lookups. pps receives
        /// bPPS from the row, the ArbeitskraftPPS setter and the result of CreatePPSArbeitskraft.
        /// </summary>
        bool pps;
        bool isPPS;
        /// <summary>
        /// Set through PPSArbeitskraftAnlegen. Save creates a PPS labour resource only when this is
        /// true and no Arbeitskraft row exists yet for this person.
        /// </summary>
        bool createPPSAK;

        #endregion

        #region Int

        /// <summary>
        /// Closing IDs as read from the row, returned by JahresabschlussID and MonatsabschlussID.
        /// Save instead derives the IDs it writes from jabJahr and dtAbschlussmonat.
        /// </summary>
        int intJabID;
        int intMonID;

        /// <summary>
        /// Year of the holiday year-end closing, not an ID. A value of 0 makes Save write
        /// UJahresabschlussID 0, and AktAbschlussJahr then falls back to two years before the
        /// database date.
        /// </summary>
        public int jabJahr;

        /// <summary>
        /// First day of the last closed payroll month. default(DateTime) means none and makes Save
        /// write PMonatsabschlussID 0.
        /// </summary>
        public System.DateTime dtAbschlussmonat;

        #endregion

        #region Collection

        /// <summary>
        /// Filled once by the AbwesenheitListe getter and not refreshed by this class, so absences
        /// added later appear only in a new object.
        /// </summary>
        ArrayList abwesenheitListe;

        #endregion

        #region Object

        Angehörige angehörige;
        Quali quali;
        Bankverbindungen bankverbindungen;
        private KategorienListe kategorienListe;

        /// <summary>
        /// Carries the BetriebskalenderID stored on the row and that calendar's name. It is created
        /// here and again in Laden if the Schicht setter cleared it.
        /// </summary>
        Betriebskalendar schicht = new Betriebskalendar(true);
        SchichtModell aktSchichtmodell;

        /// <summary>
        /// schichtmodellID backs the lazily built AktSchichtModell. schichtmodellsetID links this
        /// person to their SchichtModellHistorySet rows and is written only by the parameterless
        /// constructor and Laden.
        /// </summary>
        int schichtmodellID;
        int schichtmodellsetID;

        /// <summary>
        /// bildGeladen tells whether imageData reflects the database or an assigned value.
        /// oldImageData is the array last read or written, which SavePassbild compares by
        /// reference.
        /// </summary>
        private bool bildGeladen;
        byte[] oldImageData;
        byte[] imageData;

        /// <summary>
        /// Each TabellenZuordnung pairs a lookup ID with its text. The three salutation forms all
        /// use the Anrede table keyed by AnredeID but read different text columns.
        /// </summary>
        private TabellenZuordnung titel;
        private TabellenZuordnung anrede;
        private TabellenZuordnung briefanrede;
        private TabellenZuordnung textanrede;
        #endregion

        #region string

        #region Strukturdaten
        /// <summary>
        /// Primary key, fixed for the object's lifetime. The parameterless constructor gets it from
        /// the insert of the new row.
        /// </summary>
        public readonly int PersID;
        public int Nummer;
        private Anschrift anschrift;
        /// <summary>
        /// Set only by Laden. The Anschrift getter uses it to load the address on first access, and
        /// 0 leaves Anschrift null on a loaded record.
        /// </summary>
        private int anschriftID;

        public string Name;
        public string Vorname;
        public string Matchcode;
        public Anschrift Anschrift
        {
            get
            {
                // lazy loading 
                if (anschrift == null && anschriftID != 0)
                {
                    // Built once and reused. Laden does not reset it, so a reload keeps the
                    // address object from the first access.
                    anschrift = new Anschrift(anschriftID);
                }
                return anschrift;
            }
        }

        /// <summary>
        /// der Name der Titel der Person
        /// <remarks>ä,ö,ü enthalten uU. unerwünschte Leerzeichen an den Enden</remarks>
        /// </summary>
        public string Titel
        {
            get { return titel.Name; }
            set { titel.Name = value; }
        }

        /// <summary>
        /// die ID vom Titel der Person
        /// </summary>
        public int TitelID
        {
            get { return titel.ID; }
            set { titel.ID = value; }
        }

        public string Anrede
        {
            get { return anrede.Name; }
            set { anrede.Name = value; }
        }

        public string Briefanrede
        {
            get { return briefanrede.Name; }
            set { briefanrede.Name = value; }
        }

        public string Textanrede
        {
            get { return textanrede.Name; }
            set { textanrede.Name = value; }
        }

        public int AnredeID
        {
            get { return anrede.ID; }
            set { anrede.ID = value; }
        }

        #endregion

        #region Urlaub

        /// <summary>
        /// Sick-day counters for the current year, the previous year and the carried balance, read
        /// from krankAkt, krankVJ and krankVortrag by direct int casts.
        /// </summary>
        public int KranktageAkt;
        public int KranktageVJ;
        public int KranktageVortrag;
        public decimal MaxÜberstunden;

        /// <summary>
        ///  Der Anspruch im aktuellen Jahr
        /// </summary>
        public decimal AnzUtage;

        /// <summary>
        /// Rest aus dem Vorjahr.
        /// </summary>
        public decimal RestVJ;

        /// <summary>
        /// Extra and forfeited leave days. SaveUrlaub writes only RestVJ and verfallenerUrl, while
        /// Save writes all four leave values.
        /// </summary>
        public decimal Zusatzurlaub;
        public decimal verfallenerUrl;



        #endregion

        #region Allgemeine Daten

        public string Funktion;
        public string Personengruppe;
        public string Abteilung;

        public string Familienstand;


        public string Web;

        /// <summary>
        /// Dates come from the row through DBStringToFenvitoDate and may be null. AktivLautDatum
        /// treats a null EintrittsDatum as inactive and a null AustrittsDatum as still employed.
        /// </summary>
        public FenvitoDate Geburtstag;
        public string Geburtsort;


        public FenvitoDate EintrittsDatum;
        public FenvitoDate AustrittsDatum;
        public string AustrittsGrund;

        #endregion

        #region Telkekommunikation

        /// <summary>
        /// Business and private numbers are kept as separate area-code and number pairs. Laden and
        /// Save map each one directly onto an a-prefixed column of the personal row.
        /// </summary>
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

        #endregion

        #region Qualifikationen und Fähigkeiten




        /// <summary>
        /// Get/Set der zum MA zugeordneten Qualifikationen
        /// <remarks>
        /// Fähigkeiten sind Qualifikationen vom Typ "Fähigkeit"</remarks>
        /// </summary>
        public Quali Qualifikationen
        {
            get
            {
                // Created on first access with this object as owner and kept for the object's
                // lifetime.
                if (quali == null)
                {
                    quali = new Quali(this);
                }
                return quali;
            }
        }

        #endregion

        #region Buchhaltungsinfos
        /// <summary>
        /// The Bereich property builds bereich lazily from bereichID, and its setter keeps both in
        /// step.
        /// </summary>
        Bereich bereich;
        int bereichID;


        /// <summary>
        /// Banken-Objekt ID
        /// </summary>
        int bankverbindungenID;


        public string FiBuKonto;
        public int KostenstelleID;

        /// <summary>
        /// Built lazily from KostenstelleID and KostenträgerID by the AktKostenstelle and
        /// AktKostenträger getters. Save passes these objects, not the ID fields, as the
        /// KostenstelleID and KostentraegerID values.
        /// </summary>
        Kostenstelle aktKostenstelle;
        Kostenstelle aktKostenträger;

        public int KostenträgerID;

        public string SteuerKlasse;
        public string GehaltsGruppe;
        public string LohnGruppe;

        public decimal FaktorVKalk;
        public decimal StundenLohn;
        public decimal Vwl_monat;
        public decimal Vwl_monat2;

        public decimal Kinderfreibetrag;

        public bool KinderVorhanden;
        public string Krankenkasse;
        public string RentenversNr;
        public string SozialversNr;
        public decimal Lohnkosten_min;
        public decimal Verrechnung;
        public string Gefahrtarifstelle;
        /// <summary>
        /// For a new record this holds the copy made in the constructor. A loaded record fetches it
        /// on first access to AlternativeLohnkostenTabelle.
        /// </summary>
        private FenvitoDataTable alternativeLohnkostenTabelle;
        #endregion

        /// <summary>
        /// Set only by the parameterless constructor. Save calls its Save after the main
        /// transaction has committed.
        /// </summary>
        private FreieLaufendeNummer laufnummer;

        /// <summary>
        /// Notizen in diesem Datensatz
        /// </summary>
        private string text;

        #endregion
        #endregion

        /// <summary>
        /// Creates and inserts a new person inside one transaction: a new address, the next free
        /// personnel number, a fresh SchichtModellSet and the personal row. It then fills defaults
        /// from the template record with PersID 1. Any exception rolls back and is replaced by a
        /// translated ApplicationException, so callers never get a half-built object. On success
        /// isnew and modified are set, so Reject removes the inserted rows if the user cancels.
        /// </summary>
        public Personal()
        {
            dbConn = user.Datenbankverbindung;

            try
            {
                dbConn.BeginTransaction();

                anschrift = new Anschrift(user);

                laufnummer = new FreieLaufendeNummer("Personalnummer", "Personal", "Nummer");
                // The number is taken from FreieLaufendeNummer here and saved through
                // laufnummer.Save only after a successful Save.
                Nummer = (int)laufnummer.Nummer;

                LaufnummerAlpha pl = new LaufnummerAlpha("Personalnummer", "personal", "Nummer");
                pl.SetAllowAlpha("Personalnummer", false);

                bankverbindungenID = 0;

                // The shift model set row is inserted before the personal row because that insert
                // stores its ID.
                schichtmodellsetID = dbConn.InsertValues_ID("SchichtModellSet");

                // Cost centre and cost unit start as null and the holiday closing as 0. Columns
                // not listed take the table's defaults until Save writes the template values
                // copied into the fields below.
                PersID = dbConn.InsertValues_ID("personal",
                                                new Parameter("Nummer", Nummer),
                                                new Parameter("AnschriftID", Anschrift.AnschriftID),
                                                new Parameter("SchichtModellSetID", schichtmodellsetID),
                                                new Parameter("KostenstelleID", null),
                                                new Parameter("KostentraegerID", null),
                                                new Parameter("UJahresabschlussID", 0),
                                                new Parameter("BankverbindungenID", DB_Connection.NullsafeInt(bankverbindungenID))
                    );

                // A new person starts active, with today's database date as entry date.
                // SetPeriodenabschluss then uses that date to pick the closing month and year.
                NochAktiv = true;
                EintrittsDatum = new FenvitoDate(dbConn.GetDate());
                // Periodenabschluss setzen
                SetPeriodenabschluss(EintrittsDatum);

                string HK_Krankenkasse_id = null;
                string HK_GehaltsGruppe_id = null;
                string HK_LohnGruppe_id = null;
                // Reads default values from the template record PersID 1, which Delete refuses to
                // deactivate. If that row is missing, the thrown ApplicationException is caught
                // below and replaced by the generic creation error.
                using (IDataReaderEx r =
                    dbConn.getResultReaderEx
                        ("select * from personal where personal.PersID=" + 1))
                {
                    if (!r.Read())
                        throw
                            new ApplicationException(Sprachtools.Translate("Die Personal ID war ungültig."));

                    HK_Krankenkasse_id = DB_Connection.DBToInt(r["KrankenkasseID"]).ToString();
                    HK_GehaltsGruppe_id = DB_Connection.DBToInt(r["GehaltsGruppeID"]).ToString();
                    HK_LohnGruppe_id = DB_Connection.DBToInt(r["LohnGruppeID"]).ToString();

                    // Direct decimal casts: a NULL in any of these template columns raises
                    // InvalidCastException, which the handler below rolls back like any other error.
                    AnzUtage = (decimal)r["fpAnzUtage"];


                    // The new person inherits the template's shift model and company calendar.
                    schichtmodellID = r.GetNullsafeInt("SchichtModellID");
                    schicht.BetriebskalenderID = r.GetNullsafeInt("BetriebskalenderID");

                    StundenLohn = (decimal)r["stundenlohn"];

                    Vwl_monat = (decimal)r["Vwl_monat"];
                    Vwl_monat2 = (decimal)r["Vwl_monat2"];

                    Kinderfreibetrag = (decimal)r["fpKinderfreibetrag"];
                    KinderVorhanden = r.GetBoolean("bKinderVorhanden");
                    MaxÜberstunden = (decimal)r["fpUeberstunden"];
                }

                // Department, function and person group names are also taken from the template
                // record, joined through its IDs.
                Funktion =
                    dbConn.gettext
                    ("select f.aFunktion from personal p,Funktion f where f.FunkID=p.FunkID and p.PersID=" +
                    1);
                Abteilung =
                    dbConn.gettext
                    ("select a.aAbtName from personal p,Abteilung a where a.AbtID=p.AbtID and p.PersID=" +
                    1);
                Personengruppe =
                    dbConn.gettext
                    ("select g.aPersGrup from personal p,Personengruppe g where g.PersGrupID=p.PersGrupID and p.PersID=" +
                    1);

                // The lookup IDs come from the template row as strings. A NULL ID there gives -1,
                // which matches no row, so the name stays null.
                GehaltsGruppe =
                    dbConn.gettext(
                        "SELECT " + dbConn.Functions.SQL_Cache.ExpressionString +
                        " aGehaltsgruppe FROM gehaltsgruppe WHERE GehaltsGruppeID=" + HK_GehaltsGruppe_id);
                Krankenkasse =
                    dbConn.gettext(
                        "SELECT " + dbConn.Functions.SQL_Cache.ExpressionString +
                        " aKrankenkasse FROM krankenkasse WHERE KrankenkasseID=" + HK_Krankenkasse_id);
                LohnGruppe =
                    dbConn.gettext(
                        "SELECT " + dbConn.Functions.SQL_Cache.ExpressionString +
                        " aLohngruppe FROM lohngruppe WHERE LohnGruppeID=" + HK_LohnGruppe_id);

                // The lock can only be created once PersID is known, since it targets the new row.
                rowLocker = CreateDataRowLocker();

                // Category assignments, wage cost alternatives and shift history are copied from
                // the template before the commit. The categories come first, so the
                // KategorienListe built next already sees them.
                CopyKategorienListe(PersID);
                kategorienListe = new KategorienListe(user, PersID, "PersonalKategorienZuordnung", "PersID",
                                                      KategorienTyp.PersonalKategorien);
                alternativeLohnkostenTabelle = AlternativeLohnkosten.CopyAlternativeLohnkosten(this);

                // The lookup pairs start empty, so a new person has no title or salutation until
                // one is set.
                titel = new TabellenZuordnung("Titel", "TitelID", "aTitel");
                anrede = new TabellenZuordnung("Anrede", "AnredeID", "aAnrede");
                briefanrede = new TabellenZuordnung("Anrede", "AnredeID", "aBriefAnrede");
                textanrede = new TabellenZuordnung("Anrede", "AnredeID", "aTextAnrede");

                CopySchichtmodell();

                dbConn.Commit();

                // Set only after the commit, so Reject on an unsaved new person deletes the rows
                // just inserted.
                isnew = true;
                modified = true;
            }
            catch (Exception)
            {
                // The original exception is not passed on; callers only see the translated
                // message.
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Anlegen des Datensatzes aufgetreten"));
            }
        } // Personal()

        /// <summary>
        /// Loads an existing record by ID. The lookup pairs must exist before Load because Laden
        /// assigns TitelID and AnredeID through them. isPPS true gives the reduced load used by
        /// LoadCached. Load throws ApplicationException when no personal row has this PersID.
        /// </summary>
        public Personal(int PersID, bool isPPS)
        {
            modified = false;
            dbConn = user.Datenbankverbindung;

            this.isPPS = isPPS;
            this.PersID = PersID;
            titel = new TabellenZuordnung("Titel", "TitelID", "aTitel");
            anrede = new TabellenZuordnung("Anrede", "AnredeID", "aAnrede");
            briefanrede = new TabellenZuordnung("Anrede", "AnredeID", "aBriefAnrede");
            textanrede = new TabellenZuordnung("Anrede", "AnredeID", "aTextAnrede");
            Load();

            // Schichtname laden
            LoadSchichtBezeichnung(schicht.BetriebskalenderID);
        } // Personal(int, bool)

        /// <summary>
        /// Full load, including all secondary lookups.
        /// </summary>
        public Personal(int PersID)
            : this(PersID, false)
        {
        }

        /// <summary>
        /// Behaves exactly like Personal(int). The connection comes from the user field, which is
        /// initialised from User.Current.
        /// </summary>
        [Obsolete("bitte Personal(int PersID) benutzen")]
        public Personal(User user, int PersID)
            : this(PersID, false)
        {
        }

        /// <summary>
        /// Copies every category assignment of the template record PersID 1 to persID, with one
        /// insert per category, each wrapped in its own BeginTransaction and Commit. Errors are
        /// reported through FenvitoEvents.Notification and rolled back rather than rethrown, so the
        /// constructor continues even if copying fails. With no template assignments nothing is
        /// inserted.
        /// </summary>
        private void CopyKategorienListe(int persID)
        {
            try
            {
                IList zuordnungen =
                    dbConn.getSingleColumn(
                        "select KategorienID from PersonalKategorienZuordnung where PersID=" + 1);

                // getSingleColumn returns the IDs as strings here, hence int.Parse before the
                // insert. LeihArbID stays null for personnel assignments.
                foreach (string kategorienID in zuordnungen)
                {
                    dbConn.BeginTransaction();
                    dbConn.InsertValues_ID("PersonalKategorienZuordnung",
                                                new Parameter("KategorienID", int.Parse(kategorienID)),
                                                new Parameter("PersID", persID),
                                                new Parameter("LeihArbID", null)
                                                );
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
        /// Gives the new person a shift history by copying the template record's
        /// SchichtModellHistorySet rows into this person's set. Each copy starts today with no end
        /// date and keeps the template's model, change date and first shift. If the template has no
        /// history, one row with SchichtmodellID 1 and AnfangsSchichtID 1 is inserted instead.
        /// Failures are reported and rolled back, not rethrown.
        /// </summary>
        private void CopySchichtmodell()
        {
            try
            {
                // This is the template's set ID as text. schichtmodellsetID, the new set, must
                // already be assigned because every insert below targets it.
                string schichtmodellsetid = dbConn.gettext("select schichtmodellsetid from personal where persID=" + 1);



                ColumnDescriptor[] colDesc =
                    {
                       new ColumnDescriptor("schichtmodellID", "int"),
                       new ColumnDescriptor("Eintrittsdatum", "date"),
                       new ColumnDescriptor("Austrittsdatum", "date"),
                       new ColumnDescriptor("dateAenderung", "date"),
                       new ColumnDescriptor("AnfangsSchichtID","int")
                   };

                string sql = "select * from Schichtmodellhistoryset where schichtmodellsetid=" + schichtmodellsetid;
                FenvitoDataTable dt = new FenvitoDataTable(dbConn, "schichtmodellhistoryset", sql,
                                                            colDesc, new[] { "SchichtmodellHistorySetID" });
                // This branch opens no transaction of its own, so its insert runs under whatever
                // transaction is open on dbConn.
                if (dt.RowCount == 0)
                {
                    dbConn.InsertValues_ID
                         ("SchichtmodellHistorySet",
                         new Parameter("SchichtmodellID", 1),
                          new Parameter("SchichtmodellSetID", schichtmodellsetID),
                          new Parameter("Eintrittsdatum", dbConn.GetDate()),
                          new Parameter("AnfangsSchichtID", 1)
                         );
                }
                else
                {
                    dbConn.BeginTransaction();


                    foreach (FenvitoDataRow row in dt)
                    {
                        {
                            dbConn.InsertValues_ID("SchichtmodellHistorySet",
                                                        new Parameter("SchichtmodellID", row.GetInt32("SchichtmodellID")),
                                                        new Parameter("SchichtmodellSetID", schichtmodellsetID),
                                                        new Parameter("Eintrittsdatum", dbConn.GetDate()),
                                                        new Parameter("Austrittsdatum", null),
                                                        new Parameter("dateAenderung", row["dateAenderung"]),
                                                        new Parameter("AnfangsSchichtID", row.GetInt32("AnfangsSchichtID"))
                                                        );                           
                        }
                    }

                    dbConn.Commit();
                }
            }
            catch (Exception ex)
            {
                FenvitoEvents.Notification(ex, Sprachtools.Translate("Schichtmodell kopieren"));
                dbConn.Rollback();
            }
        } // CopySchichtmodell()

        #region Laden und Nachladen

        /// <summary>
        /// Private entry point used by the loading constructor and by QueryEditmode; it forwards to
        /// Laden.
        /// </summary>
        private void Load()
        {
            Laden();
        }

        ///<summary>
        ///<para>
        ///Das ist die Standard-Ladeprozedur, die beim ersten selektieren
        ///eines Datensatzes ausgeführt wird.
        ///</para>
        ///<para>
        ///Alle anderen Datenbnak-Felder, die in den Anzeigemasken des Personalmoduls
        ///gebraucht werden, werden hier ausgelesen. 
        ///</para>
        ///<para>
        ///Alle Datenbank-Zugriffe sind möglichst auf das für die jeweilige Ressource nötige
        ///notwendige Minimum reduziert worden, um unnötige Datenbank-Lasten zu vermeiden.
        ///Deshalb sind die Datenbank-Daten verteilt auf die verschiedenen Ressourcen-Reitern,
        ///und werden 'auf Anforderung' nachgeladen.
        ///</para>
        /// </summary>
        public void Laden()
        {
            #region Laden der DB-Tabelleneinträge
            // Reads the personal row into the fields, then resolves the lookup names with one
            // query each; with isPPS set, everything after the salary and wage group is skipped.
            // Laden overwrites the public fields but not lazily built objects such as address,
            // bank details, cost centres or qualifications, so these keep their state across a
            // reload. It throws ApplicationException when the row is missing and recreates the row
            // locker at the end.
            string krankenkasseid = null;
            string gehaltsgruppeid = null;
            string lohnGruppeID = null;
            string steuerklID = null;

            using (
                IDataReaderEx r =
                    dbConn.getResultReaderEx("select * from personal where personal.PersID=" + PersID))
            {
                if (!r.Read())
                    throw
                        new ApplicationException(Sprachtools.Translate("Die Personal ID war ungültig."));

                NochAktiv = r.GetBoolean("bMitarbeiternochaktiv");
                bewerber = r.GetBoolean("bBewerber");
                pps = r.GetBoolean("bPPS");

                // The lookup IDs are kept as strings and put straight into the follow-up queries.
                // A NULL column gives -1, which matches no row, so the name stays null.
                steuerklID = DB_Connection.DBToInt(r["SteuerklasseID"]).ToString();
                gehaltsgruppeid = DB_Connection.DBToInt(r["GehaltsGruppeID"]).ToString();
                lohnGruppeID = DB_Connection.DBToInt(r["LohnGruppeID"]).ToString();
                krankenkasseid = DB_Connection.DBToInt(r["KrankenkasseID"]).ToString();
                bankverbindungenID = r.GetNullsafeInt("BankverbindungenID");
                KostenstelleID = r.GetNullsafeInt("KostenstelleID");
                KostenträgerID = r.GetNullsafeInt("KostentraegerID");
                intJabID = r.GetNullsafeInt("UJahresabschlussID");
                intMonID = r.GetNullsafeInt("PMonatsabschlussID");


                // These direct casts need non-NULL values. A NULL in any of these decimal or int
                // columns makes the cast throw and aborts the load.
                FaktorVKalk = (decimal)r["faktor_vk_kalk"];

                StundenLohn = (decimal)r["stundenlohn"];

                Vwl_monat = (decimal)r["Vwl_monat"];
                Vwl_monat2 = (decimal)r["Vwl_monat2"];

                Kinderfreibetrag = (decimal)r["fpKinderfreibetrag"];
                KinderVorhanden = r.GetBoolean("bKinderVorhanden");

                RentenversNr = r["rentenvers_nr"].ToString();
                SozialversNr = r["sozialvers_nr"].ToString();

                Lohnkosten_min = (decimal)r["Lohnkosten_min"];
                Verrechnung = (decimal)r["Verrechnung"];
                Gefahrtarifstelle = r["aGefahrtarifstelle"].ToString();
                AnzUtage = (decimal)r["fpAnzUtage"];
                RestVJ = (decimal)r["fpRestVJ"];
                Zusatzurlaub = (decimal)r["fpZusatzurl"];
                verfallenerUrl = (decimal)r["fpVerfallenerUrl"];
                KranktageAkt = (int)r["krankAkt"];
                KranktageVJ = (int)r["krankVJ"];
                KranktageVortrag = (int)r["krankVortrag"];
                Geburtstag = DB_Connection.DBStringToFenvitoDate(r["dateGeburtstag"]);
                Geburtsort = r.GetString("aGeburtsort");
                EintrittsDatum = DB_Connection.DBStringToFenvitoDate(r["dateEintritt"]);
                AustrittsDatum = DB_Connection.DBStringToFenvitoDate(r["dateAustritt"]);

                schichtmodellID = r.GetNullsafeInt("SchichtModellID");
                // The Schicht setter can leave schicht null, so it is rebuilt before the calendar
                // ID is stored.
                if (schicht == null)
                    schicht = new Betriebskalendar(true);
                schicht.BetriebskalenderID = r.GetNullsafeInt("BetriebskalenderID");

                schichtmodellsetID = r.GetNullsafeInt("SchichtModellSetID");

                anschriftID = r.GetNullsafeInt("anschriftID");

                MaxÜberstunden = (decimal)r["fpUeberstunden"];
                Nummer = (int)r["Nummer"];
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
                text = r.GetNullsafeString("aText");
                bereichID = r.GetNullsafeInt("BereichID");

                // These assignments go through the TabellenZuordnung objects, which is why both
                // constructors create them before loading.
                TitelID = r.GetNullsafeInt("TitelID");

                AnredeID = r.GetNullsafeInt("AnredeID");
            }


            GehaltsGruppe =
                dbConn.gettext(
                    "SELECT " + dbConn.Functions.SQL_Cache.ExpressionString + "" +
                    " aGehaltsgruppe FROM gehaltsgruppe WHERE GehaltsGruppeID=" + gehaltsgruppeid);

            LohnGruppe =
                dbConn.gettext(
                    "SELECT " + dbConn.Functions.SQL_Cache.ExpressionString + "" +
                    " aLohngruppe FROM lohngruppe WHERE LohnGruppeID=" + lohnGruppeID);

            // isPPS loads skip everything below. Leaving reason, tax class, health insurer,
            // closing year and month and the organisational names keep whatever they held before,
            // which is null or 0 on a fresh object.
            if (!isPPS)
            {
                AustrittsGrund = dbConn.gettext(
                    "select aAustrittsgrund from austrittsgrund a, personal p where a.AusGrundID=p.AusGrundID and PersID=" +
                    PersID);

                SteuerKlasse =
                    dbConn.gettext("SELECT " + dbConn.Functions.SQL_Cache.ExpressionString + "" +
                    " aSteuerklasse FROM steuerklasse WHERE SteuerklasseID=" + steuerklID);

                Krankenkasse =
                    dbConn.gettext(
                       "SELECT " + dbConn.Functions.SQL_Cache.ExpressionString + "" +
                        " aKrankenkasse FROM krankenkasse WHERE KrankenkasseID=" + krankenkasseid);

                // jabJahr comes from the closing row referenced by intJabID. If that lookup yields
                // no text, int.Parse throws, so a full load needs a matching UJahresabschluss row.
                string uJahr =
                    dbConn.gettext
                        (
                            "SELECT " + dbConn.Functions.SQL_Cache.ExpressionString + " Jahr FROM UJahresabschluss WHERE UJahresabschlussID=" +
                             intJabID);
                jabJahr = int.Parse(uJahr);
                /**
                PMonatsabschluss
                ---
                PMonatsabschlussID 	int(10) unsigned 	  	No 	auto_increment
                Jahr 	int(10) unsigned 	  	Yes 	NULL
                Monat 	int(10) unsigned 	  	Yes 	NULL
                aBezeichnung 	char(50)
                 */
                string query = "SELECT " + dbConn.Functions.SQL_Cache.ExpressionString + " Jahr, Monat FROM PMonatsabschluss WHERE PMonatsabschlussID=" + intMonID;
                // Stays at default(DateTime), meaning no closing month, when no PMonatsabschluss
                // row matches.
                dtAbschlussmonat = new DateTime();
                using (IDataReaderEx r = dbConn.getResultReaderEx(query))
                {
                    if (r.Read())
                    {
                        // Clamping keeps the DateTime constructor valid. A stored year 0 and month
                        // 0 become 1 January of year 1, which equals default(DateTime), so Save
                        // then writes PMonatsabschlussID 0. A month of 14 would become 12.
                        int jahr = Math.Min(DateTime.MaxValue.Year, Math.Max(1, r.GetInt32("Jahr")));
                        int monat = Math.Min(12, Math.Max(1, r.GetInt32("Monat")));
                        dtAbschlussmonat = new DateTime(jahr, monat, 1);
                    }
                }

                Abteilung =
                    dbConn.gettext
                        ("select a.aAbtName from personal p,Abteilung a where a.AbtID=p.AbtID and p.PersID=" +
                         PersID);
                Funktion =
                    dbConn.gettext
                        ("select f.aFunktion from personal p,Funktion f where f.FunkID=p.FunkID and p.PersID=" +
                         PersID);
                Personengruppe =
                    dbConn.gettext
                        ("select g.aPersGrup from personal p,Personengruppe g where g.PersGrupID=p.PersGrupID and p.PersID=" +
                         PersID);
                Familienstand =
                    dbConn.gettext
                        ("select f.aFamilienstand from personal p,Familienstand f where f.FamID=p.FamID and p.PersID=" +
                         PersID);
            }

            #endregion

            // Rebuilt at the end of each load for this PersID.
            rowLocker = CreateDataRowLocker();
        } // Laden()

        /// <summary>
        /// Lädt das aktuelle Passbild nach.
        /// </summary>
        private void LoadPassBild()
        {
            // The picture is marked as loaded even when none exists, so the getter queries only
            // once. With no stored picture, oldImageData keeps its previous value, which is null
            // on a fresh object.
            byte[] image = dbConn.ReadBlob("pers_bild", "blobPassbild", "PersID", PersID);
            bildGeladen = true;
            if (image == null)
            {
                imageData = null;
            }
            else
            {
                imageData = image;
                oldImageData = image;
            }
        } // LoadPassBild()

        /// <summary>
        /// Schichtname von der DB holen
        /// </summary>
        /// <param name="schichtID">SchichtID, die von Personal übergeben wird</param>
        private void LoadSchichtBezeichnung(int schichtID)
        {
            // ID 0 means no calendar and gives an empty name. Otherwise the name from the last row
            // read is kept, and with no matching row the name stays unchanged.
            if (schichtID == 0)
            {
                schicht.Bezeichnung = "";
            }
            else
            {
                using (
                    IDataReaderEx r =
                        dbConn.getResultReaderEx("SELECT aBezeichnung FROM Betriebskalender WHERE BetriebskalendarID = " + schichtID)
                    )
                {
                    while (r.Read())
                    {
                        schicht.Bezeichnung = r.GetString("aBezeichnung");
                    }
                } // using
            } // if schichID != 0
        }

        #endregion
        /// <summary>
        /// Lädt die Schichten des Schichtmodells für den Wochentag des angegebenen Datums
        /// </summary>
        /// <param name="schichtModellID"></param>
        /// <param name="datum"></param>
        public FenvitoDataTable CobSchichtArtLaden(int schichtModellID, DateTime datum)
        {
            // Maps DayOfWeek onto the 1 to 7 numbering compared with modellaufbau.WochenTag:
            // Monday 1 through Saturday 6, and Sunday, which .NET numbers 0, becomes 7. For
            // example, a date falling on a Sunday selects WochenTag 7. The time of day is dropped
            // first and does not affect the result.
            DateTime cleanDatum = datum.Date;
            int iWochentag = (int)cleanDatum.DayOfWeek;
            if (iWochentag == 0)
                iWochentag = 7;

            string strSql =
                "SELECT DISTINCT " +
                "modellaufbau.SchichtModellID, " +
                "modellaufbau.SchichtID, " +
                "modellaufbau.WochenTag, " +
                "betriebskalender.BetriebskalendarID, " +
                "betriebskalender.aBezeichnung " +
                "FROM modellaufbau " +
                "LEFT JOIN betriebskalender " +
                "ON modellaufbau.schichtID = betriebskalender.BetriebskalendarID " +
                "WHERE modellaufbau.SchichtModellID = " + schichtModellID +
                " AND  modellaufbau.WochenTag = " + iWochentag;

            // Shifts whose ID has no calendar row still appear because of the LEFT JOIN, but with
            // a null calendar ID and name.
            ColumnDescriptor[] colDesc = new ColumnDescriptor[2];

            colDesc[0] = new ColumnDescriptor("BetriebskalendarID", "int");
            colDesc[1] = new ColumnDescriptor("aBezeichnung", "string");

            FenvitoDataTable dbTable =
                new FenvitoDataTable(User.Current.Datenbankverbindung, "Betriebskalender", strSql,
                                         colDesc, new[] { "BetriebskalendarID" });

            return dbTable;
        } // CobSchichtArtLaden()

        /// <summary>
        /// lädt die PersID aus der Personal Nummer
        /// </summary>
        /// <param name="nummer">Die Personalnummer</param>
        /// <returns></returns>
        static public Personal PersonalLaden(int nummer)
        {
            // Resolves a personnel number to its PersID. With no match it builds Personal(-1),
            // which goes through Laden and throws ApplicationException unless a row with PersID -1
            // exists. Callers therefore get an exception, not null, for an unknown number.
            string strPersID = User.Current.Datenbankverbindung.gettext
                    ("select PersID from personal where Nummer=" + nummer);
            if (strPersID == null) return new Personal(-1);
            return new Personal(int.Parse(strPersID));
        } // PersonalLaden()

        #region SchichtHistoryset

        /// <summary>
        /// Gibt die Schichtmodell in einem Datentable
        /// </summary>
        /// <returns></returns>
        public FenvitoDataTable DataTableLvSchichtModell()
        {
            // Lists this person's shift history with model name and number, first shift and
            // workplace. Although the history is LEFT JOINed, the WHERE conditions on
            // SchichtModell and Betriebskalender act as inner joins, so history rows without a
            // matching model or first shift are left out. SchichtZugeordnet builds its date checks
            // on this table.
            string strSql =
                "SELECT " +
                    "Personal.persID, " +
                    "Personal.SchichtModellSetID, " +
                    "SchichtModell.aBezeichnung, " +
                    "SchichtModell.aModellNummer, " +
                    "SchichtModell.SchichtModellID, " +
                    "SchichtModellHistorySet.SchichtModellHistorySetID, " +
                    "SchichtModellHistorySet.Eintrittsdatum, " +
                    "SchichtModellHistorySet.Austrittsdatum, " +
                    "SchichtModellHistorySet.DateAenderung, " +
                    "Betriebskalender.aBezeichnung as Anfangsschicht, " +
                    "SchichtModellHistorySet.AnfangsschichtID, " +
                    "SchichtModellHistorySet.ArbeitsplatzID, " +
                    "Arbeitsplaetze.aBezeichnung AS Arbeitsplatz " +
                "FROM " +
                    "Personal " +
                    "LEFT JOIN " +
                    "SchichtModellHistorySet " +
                    "ON Personal.SchichtModellSetID = SchichtModellHistorySet.SchichtModellSetID " +
                    "LEFT JOIN Arbeitsplaetze ON Arbeitsplaetze.ArbeitsplatzID = SchichtModellHistorySet.ArbeitsplatzID, "
                    + "SchichtModell, " +
                    "Betriebskalender " +
                "WHERE SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID " +
                "AND SchichtModellHistorySet.AnfangsschichtID = Betriebskalender.BetriebskalendarID " +
                "AND Personal.persID = " + PersID + "";

            ColumnDescriptor[] colDesc = new
                ColumnDescriptor[]{
                new ColumnDescriptor("aBezeichnung", "string"),
                new ColumnDescriptor("Eintrittsdatum", "FenvitoDate"),
                new ColumnDescriptor("Austrittsdatum", "FenvitoDate"),
                new ColumnDescriptor("Anfangsschicht", "string"),
                new ColumnDescriptor("SchichtModellID", "int"),
                new ColumnDescriptor("aModellNummer", "string"),
                new ColumnDescriptor("DateAenderung", "FenvitoDate"),
                new ColumnDescriptor("ArbeitsplatzID", "int"),
                new ColumnDescriptor("Arbeitsplatz", "string")};

            FenvitoDataTable dbTable =
                new FenvitoDataTable(User.Current.Datenbankverbindung, "Personal", strSql,
                                         colDesc, new[] { "PersID" });

            return dbTable;
        } // DataTableLvSchichtModell()

        #endregion

        #region Speichern und laden

        /// <summary>
        ///  sichert die Personaldaten
        /// </summary>
        public void Save()
        {
            // Writes the whole record in one transaction. Address and bank details are saved first
            // so the bank ID written below is current. The names shown in the screens are mapped
            // back to lookup IDs, and the closing year and month are turned back into IDs. The PPS
            // resource and the picture follow, then the commit, and the personnel number is saved
            // last. A duplicate entry becomes a translated ApplicationException; any other error
            // is rethrown after rollback.
            try
            {
                dbConn.BeginTransaction();

                Anschrift.Save();
                Bankverbindungen.Save();

                // hole die Tabellen ids
                int krid = new DataTableMap("Krankenkasse", "KrankenkasseID", "aKrankenkasse").GetID(Krankenkasse);
                int lohnid = new DataTableMap("lohngruppe", "lohngruppeID", "aLohngruppe").GetID(LohnGruppe);
                int steuerklasseid = new DataTableMap("steuerklasse", "steuerklasseID", "aSteuerklasse").GetID(SteuerKlasse);
                int gehaltsid = new DataTableMap("gehaltsgruppe", "gehaltsgruppeID", "aGehaltsgruppe").GetID(GehaltsGruppe);
                int austrittsid = new DataTableMap("austrittsgrund", "AusGrundID", "aAustrittsgrund").GetID(AustrittsGrund);
                // jabJahr holds a year, so the matching ID is looked up by Jahr. With 0, the text
                // 0 is written.
                string jahrabschlussID = "0";
                if (jabJahr != 0)
                {
                    jahrabschlussID = dbConn.gettext
                        (
                            "SELECT " + dbConn.Functions.SQL_Cache.ExpressionString + " UJahresabschlussID FROM ujahresabschluss WHERE Jahr=" +
                            jabJahr);
                }

                string monatsabschlussID = "0";
                // default(DateTime) means no closing month. This also covers the year-1 January
                // value that Laden produces from a row with year and month 0.
                if (dtAbschlussmonat != default(DateTime))
                {
                    monatsabschlussID = dbConn.gettext
                        (
                            "SELECT " + dbConn.Functions.SQL_Cache.ExpressionString + " PMonatsabschlussID FROM pmonatsabschluss WHERE Jahr=" +
                            dtAbschlussmonat.Year + " and monat=" + dtAbschlussmonat.Month);
                }

                int abtid = new DataTableMap("Abteilung", "AbtID", "aAbtname").GetID(Abteilung);
                int funcid = new DataTableMap("Funktion", "FunkID", "aFunktion").GetID(Funktion);
                int persgruppeid = new DataTableMap("Personengruppe", "PersGrupID", "aPersGrup").GetID(Personengruppe);
                int famstandid = new DataTableMap("Familienstand", "FamID", "aFamilienstand").GetID(Familienstand);


                dbConn.UpdateValues("personal", "PersID=" + PersID,
                                        new Parameter("BankVerbindungenID", DB_Connection.NullsafeInt(Bankverbindungen.ID)),
                                        new Parameter("KostenstelleID", aktKostenstelle),
                                        new Parameter("KostentraegerID", aktKostenträger),
                                        new Parameter("faktor_vk_kalk", FaktorVKalk),
                                        new Parameter("Stundenlohn", StundenLohn),
                                        new Parameter("Vwl_monat", Vwl_monat),
                                        new Parameter("Vwl_monat2", Vwl_monat2),
                                        new Parameter("fpKinderfreibetrag", Kinderfreibetrag),
                                        new Parameter("bKinderVorhanden", KinderVorhanden),
                                        new Parameter("Lohnkosten_min", Lohnkosten_min),
                                        new Parameter("Verrechnung", Verrechnung),
                                        new Parameter("rentenvers_nr", RentenversNr),
                                        new Parameter("sozialvers_nr", SozialversNr),
                                        new Parameter("dateEintritt", EintrittsDatum),
                                        new Parameter("dateAustritt", AustrittsDatum),
                                        new Parameter("dateGeburtstag", Geburtstag),
                                        new Parameter("aGeburtsort", Geburtsort),
                                        new Parameter("SchichtModellID", AktSchichtModell),
                                        new Parameter("BetriebskalenderID", schicht != null ? (object)schicht.BetriebskalenderID : DB_Connection.NullsafeInt(0)),
                                        new Parameter("fpUeberstunden", MaxÜberstunden),
                                        new Parameter("aVName", Vorname),
                                        new Parameter("aName", Name),
                                        new Parameter("Matchcode", Matchcode),
                                        new Parameter("Nummer", Nummer),
                                        new Parameter("KrankenkasseID", DB_Connection.NullsafeInt(krid)),
                                        new Parameter("lohngruppeID", DB_Connection.NullsafeInt(lohnid)),
                                        new Parameter("SteuerklasseID", DB_Connection.NullsafeInt(steuerklasseid)),
                                        new Parameter("GehaltsgruppeID", DB_Connection.NullsafeInt(gehaltsid)),
                                        new Parameter("AusGrundId", DB_Connection.NullsafeInt(austrittsid)),
                                        new Parameter("AnredeID", DB_Connection.NullsafeInt(AnredeID)),
                                        new Parameter("TitelID", DB_Connection.NullsafeInt(TitelID)),
                                        new Parameter("AbtID", DB_Connection.NullsafeInt(abtid)),
                                        new Parameter("FunkID", DB_Connection.NullsafeInt(funcid)),
                                        new Parameter("PersGrupID", DB_Connection.NullsafeInt(persgruppeid)),
                                        new Parameter("FamID", DB_Connection.NullsafeInt(famstandid)),
                                        new Parameter("UJahresabschlussID", jahrabschlussID),
                                        new Parameter("PMonatsabschlussID", monatsabschlussID),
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
                                        new Parameter("bMitarbeiternochaktiv", NochAktiv),
                                        new Parameter("aPrivEmail", PrivEmail),
                                        new Parameter("aGefahrtarifstelle", Gefahrtarifstelle),
                                        new Parameter("bPPS", ArbeitskraftPPS),
                                        new Parameter("bBewerber", Bewerber),
                                        new Parameter("BereichID", DB_Connection.NullsafeInt(bereichID)),
                                        new Parameter("fpAnzUtage", AnzUtage),
                                        new Parameter("fpRestVJ", RestVJ),
                                        new Parameter("fpZusatzurl", Zusatzurlaub),
                                        new Parameter("fpVerfallenerUrl", verfallenerUrl),
                                        new Parameter("krankAkt", KranktageAkt),
                                        new Parameter("krankVJ", KranktageVJ),
                                        new Parameter("krankVortrag", KranktageVortrag),
                                        new Parameter("aText", text)
                    );



                // A PPS labour resource is created only on request and only when none exists. For
                // an existing one, its number and name are brought in line with the current Nummer
                // and name. ArbeitskraftPPS queries the Arbeitskraft table on each read, so this
                // check reflects the database rather than the stored bPPS flag.
                if (!ArbeitskraftPPS && createPPSAK)
                {
                    CreatePPSArbeitskraft();
                }
                else if (ArbeitskraftPPS)
                {
                    UpdatePPSArbeitskraft();
                }

                // Runs inside the transaction. It touches the blob only when the picture was
                // loaded or assigned and the array reference has changed.
                SavePassbild();

                dbConn.Commit();
                isnew = false;
                modified = false;
                
                // Only a record created by the parameterless constructor has a laufnummer; loaded
                // records skip this.
                if(laufnummer != null)
                    laufnummer.Save();


            }
            catch (FenvitoDuplicateEntryException)
            {
                // Any FenvitoDuplicateEntryException raised inside the transaction is reported as
                // a duplicate personnel number.
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Ein Mitarbeiter/Bewerber mit dieser Nummer existiert bereits."));
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        } // Save()

        /// <summary>
        /// Speichert Urlaub in der DB ab
        /// </summary>
        public void SaveUrlaub()
        {
            // Writes only the previous-year remainder and the forfeited leave, without a
            // transaction or lock. A PersID of 0 or less is ignored.
            if (PersID > 0)
                dbConn.UpdateValues("personal", "PersID=" + PersID,
                    new Parameter("fpRestVJ", RestVJ),
                    new Parameter("fpVerfallenerUrl", verfallenerUrl));
        } // SaveUrlaub()

        private void SavePassbild()
        {
            if (bildGeladen)
            {
                // This is a reference comparison. Assigning a new array triggers a write even if
                // its contents are equal, while changing bytes inside the current array does not.
                if (oldImageData != imageData)
                {
                    oldImageData = imageData;
                    dbConn.WriteBlob("pers_bild", "blobPassbild", "PersID", PersID, imageData);
                }
            }
        } // SavePassbild()

        ///<summary>
        ///Löscht den Schichtmodellhistory
        ///</summary>
        public void SchichtModellLoeschen(int schichtModellHistorySetID)
        {
            // Takes the edit lock and reloads the record before deleting the history row.
            QueryEditmode();
            try
            {
                dbConn.DeleteRow("SchichtModellHistorySet", "SchichtModellHistorySetID = " + schichtModellHistorySetID);

                isnew = false;
                // Removing a single history entry marks the record as modified.
                modified = true;
            }
            catch (Exception)
            {
                // Every failure of the delete is reported with the same translated message that
                // the record is still in use.
                throw new ApplicationException(Sprachtools.Translate("Datensatz wird noch verwendet!"));
            }
        } // SchichtModellLoeschen()

        /// <summary>
        /// <para>
        /// Markiert den Person Datensatz als gelöscht.
        /// 
        /// Der Datensatz wird nicht in der Datenbank gelöscht!
        /// </para>
        /// <para>
        /// Dies wird gemacht da sonst Datensätze die stark abhängig vom Personaldaten-
        /// satz sind gelöscht werden müssen.
        /// Dies ist aber nicht im Sinne des Anwenders da diese Daten normalerweise
        /// stark wichtig für den Nutzer sind.
        /// </para>
        /// </summary>
        public void Delete()
        {
            // PersID 1 is the template the parameterless constructor copies defaults from, so it
            // is protected here.
            if (PersID == 1)
                throw new ApplicationException(Sprachtools.Translate("Der Standard-Mitarbeiter darf nicht gelöscht werden."));

            try
            {
                // The in-memory flag is cleared before the transaction starts and stays cleared
                // even if the update below fails.
                this.NochAktiv = false;

                dbConn.BeginTransaction();

                // Frees the workplaces in every history row of this person's set. It then stores
                // the current AustrittsDatum, which may be null, and the inactive flag; the
                // personal row itself remains.
                dbConn.UpdateValues("SchichtModellHistorySet", "SchichtModellSetID = " + SchichtmodellsetID,
                    new Parameter("ArbeitsplatzID", null));
                dbConn.UpdateValues("Personal", "PersID=" + PersID,
                    new Parameter("dateAustritt", AustrittsDatum),
                    new Parameter("bmitarbeiternochaktiv", false));

                dbConn.Commit();
                deleted = true;
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        } // Delete()

        public void DeleteFromDB()
        {
            // Removes the person physically in two transactions. The first deletes the PPS labour
            // resource and its resource header, and refuses with a translated message when
            // EigenLeistungRessZuO still uses the resource. The second deletes the personal row,
            // bank details and shift model set, and detaches contacts and appointments. Because
            // the first transaction commits on its own, a failure in the second phase rolls back
            // only that phase.
            try
            {
                try 
                {
                    dbConn.BeginTransaction();

                    // Any EigenLeistungRessZuO row tied to this person's labour resource blocks
                    // deletion. The resulting FenvitoConstraintException is turned into the
                    // translated message below.
                    string subQueryEigenLeist = "select EigenLeistZuOID from EigenLeistungRessZuO elz left join RessourcenHeader rh on rh.RessourcenHeaderID = elz.RessourcenHeaderID left join Arbeitskraft a on rh.RessourcenheaderId = a.RessourcenheaderId where a.persID = " + ID;
                    IList subCountEigenLeist = dbConn.getmore(subQueryEigenLeist);
                    if (subCountEigenLeist.Count > 0)
                    {
                        throw new FenvitoConstraintException();
                    }

                    // Header IDs are read before the Arbeitskraft rows are deleted, because the
                    // join needs them. Only the first ID found is removed afterwards.
                    IList ids = dbConn.getSingleColumn("SELECT rh.RessourcenheaderID FROM Ressourcenheader rh, arbeitskraft a WHERE a.PersID = " + ID + " AND a.RessourcenheaderID = rh.RessourcenheaderID");

                    dbConn.nonquery("delete from Arbeitskraft where PersID =" + ID);
                    if (ids.Count > 0)
                    {
                        dbConn.nonquery("DELETE FROM ressourcenheader WHERE ressourcenheaderID = " + ids[0].ToString());
                    }
                    dbConn.Commit();
                }
                catch (FenvitoConstraintException)
                {
                    dbConn.Rollback();
                    throw new ApplicationException(Sprachtools.Translate("Der Mitarbeiter kann nicht gelöscht werden\nda er noch in der Produktion verwendet wird!"));
                }

                // The second transaction is opened only after the PPS part has committed.
                dbConn.BeginTransaction();
                
                dbConn.nonquery("delete from personal where PersID=" + PersID);
                
                // Bank details are deleted through the lazily built Bankverbindungen object.
                Bankverbindungen.Delete();
                
                dbConn.nonquery(
                    "DELETE FROM SchichtModellSet WHERE SchichtModellSetID = " + schichtmodellsetID);

                // Contacts and appointments are kept but unlinked. Their participant type becomes
                // Kein, and TeilnehmerID is written through NullsafeInt(0).
                User.Current.Datenbankverbindung.UpdateValues
                    ("Kontakte", 
                    " eTeilnehmerTyp = " + TeilnehmerTyp.PersonalBewerber.ID + " and TeilnehmerID=" + ID,
                    new Parameter("eTeilnehmerTyp", TeilnehmerTyp.Kein),
                    new Parameter("TeilnehmerID", DB_Connection.NullsafeInt(0)));

                User.Current.Datenbankverbindung.UpdateValues
                    ("Termine", 
                    " eTeilnehmerTyp = " + TeilnehmerTyp.PersonalBewerber.ID + " and TeilnehmerID=" + ID,
                    new Parameter("eTeilnehmerTyp", TeilnehmerTyp.Kein),
                    new Parameter("eTeilnehmerTyp", TeilnehmerTyp.Kein),
                    new Parameter("TeilnehmerID", DB_Connection.NullsafeInt(0)));

                dbConn.Commit();
                deleted = true;
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }

        } // DeleteFromDB()

        /// <summary>
        /// verwirft alle Änderungen im Datensatz. 
        /// <para>Ist aktuell nur möglich vom Neu angelegtem Mitarbeiter, sonst wird nichts gemacht.</para>
        /// </summary>
        public void Reject()
        {
            // A new record already exists in the database from its constructor, so rejecting it
            // deletes it. For a loaded record only the modified flag is cleared, and the fields
            // keep their edited values until the next load.
            if (isnew)
            {
                DeleteFromDB();
            }
            modified = false;
        } // Reject()

        #endregion

        #region Modul Infos

        public static void AusgeschiedeneMitarbeiterAlsEntlassenKennzeichnen()
        {
            // Runs only when the personnel setup enables automatic dismissal. Every person whose
            // exit date lies before today's database date is set inactive, applicants included,
            // since the statement has no bBewerber filter.
            if (PersonalEinrichtung.GetPersonalEinrichtung().automatischentlassen)
            {
                Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery
                    ("UPDATE personal SET bMitarbeiternochaktiv=0 WHERE dateaustritt IS NOT NULL AND dateaustritt<" +
                     DbTools.DateToDBValue(Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate()));
            }
        } // AusgeschiedeneMitarbeiterAlsEntlassenKennzeichnen()

        /// <summary>
        /// Counts this person's appointments that are neither done nor deleted, matched through the
        /// PersonalBewerber participant type and this ID. Returns 0 without a connection.
        /// </summary>
        public int GetAnzahlTermine()
        {
            int i = 0;
            if (dbConn != null)
                i = Int32.Parse(dbConn.gettext
                                    ("SELECT count(*) FROM termine WHERE dateDatum!='NULL' and bErledigt =0 and bDeleted =0 and eTeilnehmerTyp = " +
                                     TeilnehmerTyp.PersonalBewerber.ID + " and TeilnehmerID=" + ID));
            return i; // count()
        } // GetAnzahlTermine()

        /// <summary>
        /// Counts contacts linked through the same participant type and ID that DeleteFromDB
        /// resets.
        /// </summary>
        public int GetAnzahlKontakte()
        {
            int i = 0;
            if (dbConn != null)
                i = Int32.Parse(dbConn.gettext
                                    ("SELECT count(*) FROM kontakte WHERE eTeilnehmerTyp = " +
                                     TeilnehmerTyp.PersonalBewerber.ID + " and TeilnehmerID=" + ID));
            return i; // count()
        } // GetAnzahlKontakte()

        /// <summary>
        /// Counts Ausleihe rows for this person whose fpRestmenge is still above zero.
        /// </summary>
        public int GetAnzahlAusleihen()
        {
            int i = 0;
            if (dbConn != null)
                i = Int32.Parse(dbConn.gettext
                                    ("SELECT count(*) FROM Ausleihe where PersID=" + ID + " and fpRestmenge>0"));
            return i; // count()
        } // GetAnzahlAusleihen()

        /// <summary>
        /// Bestimmt, ob die Person im angegebenen Zeitraum einem Schichtmodell zugeordnet ist.
        /// 
        /// Liegt die Angabe der Arbeitszeiten innerhalb des angegebenen Zeitraumes, ist die return True
        /// andernfalls False
        /// </summary>
        /// <param name="von"></param>
        /// <param name="bis"></param>
        /// <returns></returns>
        public bool SchichtZugeordnet(DateTime von, DateTime bis)
        {
            // Checks day by day from von to bis that at least one history row covers each day:
            // Eintrittsdatum on or before it, and Austrittsdatum missing or on or after it. Any
            // uncovered day returns false at once. For example, rows covering days 1 to 10 and 12
            // onward give false for the range 9 to 12, because day 11 is uncovered. If von is
            // after bis, the loop never runs and the result is true.
            FenvitoDataTable dt = DataTableLvSchichtModell();

            bool retval = false; // default

            for (DateTime cur = von; cur <= bis; cur = cur.AddDays(1))
            {
                foreach (FenvitoDataRow row in dt)
                {
                    // von should carry no time of day. With a time, cur lies after midnight, so
                    // the exit day itself fails the Austrittsdatum.Date >= cur test.
                    if (row.GetFenvitoDate("Eintrittsdatum").Date <= cur)
                    {
                        if (row.GetFenvitoDate("Austrittsdatum") == null ||
                            row.GetFenvitoDate("Austrittsdatum").Date >= cur)
                        {
                            retval = true;
                            break;
                        }
                    }

                }
                if (!retval) return false;
                retval = false;
            }

            return true;
        } // SchichtZugeordnet()

        public TimeSpan Arbeitsstunden(DateTime datum)
        {
            DateTime von = DateTime.MinValue;
            DateTime bis = DateTime.MinValue;
            int arbeitszeitID = 0;

            // Asks Betriebskalendar.PersonalToSchicht for this person's shift start and end on the
            // date. The result is end minus start, or zero when no shift is found.
            if (Betriebskalendar.PersonalToSchicht(datum, ID, ref arbeitszeitID, ref von, ref bis, true))
            {
                return bis - von;
            }
            return TimeSpan.Zero;
        }

        #endregion

        #region Abwesenheiten

        public ArrayList AbwesenheitListe
        {
            get
            {
                // Holidays and sick notes come first from the static loader, followed by this
                // person's Fehlzeit rows, so the combined list is not sorted by start.
                if (abwesenheitListe == null)
                {
                    abwesenheitListe = AbwesenheitLoad();
                }
                return abwesenheitListe;
            }
        }

        private ArrayList AbwesenheitLoad()
        {
            // Two default dates select the unfiltered form, so all of the person's holidays and
            // sick notes are loaded.
            ArrayList data = AbwesenheitOhneFehlzeitenSortiert_AusDB(PersID, new DateTime(), new DateTime());

            string q_fehlzeiten = "SELECT datevon, datebis, timevon, timebis FROM fehlzeit WHERE persid = " + PersID;


            using (IDataReaderEx dr_fehlz = dbConn.getResultReaderEx(q_fehlzeiten))
            {
                while (dr_fehlz.Read())
                {
                    AbwesenheitObj abwobj = new AbwesenheitObj();
                    abwobj.ID = PersID;
                    // Fehlzeit entries keep date and time in separate columns. The time parts are
                    // added to the dates to give exact start and end moments.
                    abwobj.AbwZeitVon = dr_fehlz.GetDateTime("dateVon");

                    if (!dr_fehlz.IsDBNull("timeVon"))
                    {
                        DateTime t = dr_fehlz.GetDateTime("timevon");
                        abwobj.AbwZeitVon = abwobj.AbwZeitVon.AddHours(t.Hour).AddMinutes(t.Minute).AddSeconds(t.Second);
                    }

                    if (!dr_fehlz.IsDBNull("datebis"))
                    {
                        abwobj.AbwZeitBis = dr_fehlz.GetDateTime("datebis");
                    }
                    else
                    {
                        // Without an end date, the absence ends on its start day.
                        abwobj.AbwZeitBis = abwobj.AbwZeitVon;
                    }

                    if (!dr_fehlz.IsDBNull("timebis"))
                    {
                        DateTime t = dr_fehlz.GetDateTime("timebis");
                        abwobj.AbwZeitBis = abwobj.AbwZeitBis.AddHours(t.Hour).AddMinutes(t.Minute).AddSeconds(t.Second);
                    }
                    else
                    {
                        // Without an end time, the end moves to midnight after the end day, so the
                        // whole last day counts. For example, a Fehlzeit on day D with no times
                        // runs from D 00:00 to D+1 00:00.
                        abwobj.AbwZeitBis = abwobj.AbwZeitBis.AddDays(1);
                    }

                    abwobj.AbwesenheitArt = AbwesenheitsTyp.Fehlzeit;
                    abwobj.AbwesenheitVon = new FenvitoDate(abwobj.AbwZeitVon);
                    abwobj.AbwesenheitBis = new FenvitoDate(abwobj.AbwZeitBis);

                    data.Add(abwobj);
                }
            }


            return data;
        }

        /// <summary>
        /// Lädt Urlaube und Krankmeldungen eines Mitarbeiters, ohne Fehlzeiten.
        /// Sind von und bis beide leer, wird nicht nach Zeitraum gefiltert.
        /// </summary>
        public static ArrayList AbwesenheitOhneFehlzeitenSortiert_AusDB(int PersonalID, DateTime von, DateTime bis)
        {
            ArrayList liste = new ArrayList();

            // Both dates at default(DateTime) mean no period filter. Any other pair keeps entries
            // that overlap von to bis: those ending on or after von and starting on or before bis.
            bool ohneZeitraum = von == bis && von == default(DateTime);

            string urlaubFilter = ohneZeitraum
                ? " "
                : " AND datebis >=" + DbTools.DateTimeToDBValueApostr(von) +
                  " AND datevon <=" + DbTools.DateTimeToDBValueApostr(bis) + " ";

            string krankFilter = ohneZeitraum
                ? " "
                : " AND datekrankbis >=" + DbTools.DateTimeToDBValueApostr(von) +
                  " AND datekrankvon <=" + DbTools.DateTimeToDBValueApostr(bis) + " ";

            // Holidays and sick notes are combined with UNION, and the typ column carries the
            // AbwesenheitsTyp value so each row can be mapped back. UNION also drops rows that are
            // identical across both parts.
            string query =
                "SELECT datevon AS von, datebis AS bis, " + (int)AbwesenheitsTyp.Urlaub +
                " AS typ FROM urlaub WHERE persid = " + PersonalID + urlaubFilter +
                "UNION SELECT datekrankvon AS von, datekrankbis AS bis, " + (int)AbwesenheitsTyp.Krank +
                " AS typ FROM krankmeldungen WHERE persid = " + PersonalID + krankFilter;

            using (IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx(query))
            {
                while (r.Read())
                {
                    AbwesenheitObj abwobj = new AbwesenheitObj();
                    abwobj.ID = 0;
                    abwobj.AbwesenheitVon = new FenvitoDate(r.GetDateTime("von"));
                    // An entry without an end date counts as a single day.
                    abwobj.AbwesenheitBis = r.IsDBNull("bis")
                                                ? new FenvitoDate(r.GetDateTime("von"))
                                                : new FenvitoDate(r.GetDateTime("bis"));
                    abwobj.AbwesenheitArt = AbwesenheitsTyp.GetByID(r.GetInt32("typ"));
                    // AbwZeitVon and AbwZeitBis hold midnight of the start and end day, unlike the
                    // exact times built for Fehlzeiten.
                    abwobj.AbwZeitBis = abwobj.AbwesenheitBis.Date;
                    abwobj.AbwZeitVon = abwobj.AbwesenheitVon.Date;

                    liste.Add(abwobj);
                }
            }

            return liste;
        }

        /// <summary>
        /// Lädt Urlaube und Krankmeldungen mehrerer Mitarbeiter, ohne Fehlzeiten,
        /// sortiert nach Beginn. Ergebnis: PersID -> Liste der Abwesenheiten.
        /// </summary>
        public static Hashtable AbwesenheitOhneFehlzeitenSortiert_AusDB(ArrayList personalIDs, DateTime von, DateTime bis)
        {
            // Empty input returns an empty table before any SQL is built, since the IN list needs
            // at least one ID.
            if (personalIDs.Count == 0)
                return new Hashtable();

            bool ohneZeitraum = von == bis && von == default(DateTime);

            string urlaubFilter = ohneZeitraum
                ? " "
                : " AND datebis >=" + DbTools.DateTimeToDBValueApostr(von) +
                  " AND datevon <=" + DbTools.DateTimeToDBValueApostr(bis) + " ";

            string krankFilter = ohneZeitraum
                ? " "
                : " AND datekrankbis >=" + DbTools.DateTimeToDBValueApostr(von) +
                  " AND datekrankvon <=" + DbTools.DateTimeToDBValueApostr(bis) + " ";

            Hashtable ergebnis = new Hashtable();
            // Builds the IN list and an empty list per ID, so every requested ID has an entry even
            // without absences. For example, IDs 5, 7, 5 give (5,7,5) and the keys 5 and 7. The
            // ContainsKey check in the loop handles duplicates; the first ID is added without one.
            // The closing parenthesis is appended in the query.
            string idListe = "(" + (int)personalIDs[0];
            ergebnis.Add(personalIDs[0], new ArrayList());
            for (int i = 1; i < personalIDs.Count; i++)
            {
                int id = (int)personalIDs[i];
                idListe += "," + id;
                if (!ergebnis.ContainsKey(id))
                    ergebnis.Add(id, new ArrayList());
            }

            string query =
                "SELECT persid, datevon AS von, datebis AS bis, " + (int)AbwesenheitsTyp.Urlaub +
                " AS typ FROM urlaub WHERE persid IN " + idListe + ") " + urlaubFilter +
                "UNION SELECT persid, datekrankvon AS von, datekrankbis AS bis, " + (int)AbwesenheitsTyp.Krank +
                " AS typ FROM krankmeldungen WHERE persid IN " + idListe + ") " + krankFilter +
                " ORDER BY von";

            using (IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx(query))
            {
                while (r.Read())
                {
                    // ORDER BY von makes each person's list grow in start order. The IN filter
                    // ensures every persid read has a list in the table.
                    AbwesenheitObj abwobj = new AbwesenheitObj();
                    abwobj.ID = 0;
                    abwobj.AbwesenheitVon = new FenvitoDate(r.GetDateTime("von"));
                    abwobj.AbwesenheitBis = r.IsDBNull("bis")
                                                ? new FenvitoDate(r.GetDateTime("von"))
                                                : new FenvitoDate(r.GetDateTime("bis"));
                    abwobj.AbwesenheitArt = AbwesenheitsTyp.GetByID(r.GetInt32("typ"));
                    abwobj.AbwZeitBis = abwobj.AbwesenheitBis.Date;
                    abwobj.AbwZeitVon = abwobj.AbwesenheitVon.Date;

                    ((ArrayList)ergebnis[r.GetInt32("persid")]).Add(abwobj);
                }
            }

            return ergebnis;
        }

        /// <summary>
        /// Halben Arbeitstag bestimmen und ausgeben
        /// dafür wird die normale Arbeitszeit durch 2 geteilt
        /// </summary>
        public TimeSpan HalberArbeitstag(DateTime datum)
        {
            TimeSpan ts = Arbeitsstunden(datum);
            if (ts == TimeSpan.Zero) return TimeSpan.Zero;

            int hours = ts.Hours / 2;
            int minutes = ts.Minutes / 2;
            int seconds = ts.Seconds / 2;

            if (ts.Hours % 2 != 0)
                minutes += 30;
            if (ts.Minutes % 2 != 0)
                seconds += 30;

            return new TimeSpan(hours, minutes, seconds);
        } // HalberArbeitstag()

        #endregion

        #region Abfragen

        public bool CheckPersonalNummer(string aktNummer)
        {
            // Checks employees only, not applicants.
            return CheckPersonalNummer(aktNummer, false);
        }

        public bool CheckPersonalNummer(string aktNummer, bool bewerber)
        {
            // Returns true when the number is free for this record: either no person of the same
            // kind uses it, or one of the rows using it is this record. Applicants and employees
            // are checked separately, so an applicant and an employee may share a number.
            bool retval = false;

            IList ids;

            if (bewerber)
                ids =
                    dbConn.getSingleColumn("select PersID from Personal where bBewerber = 1 and Nummer=?",
                                                new Parameter("Nummer", aktNummer));
            else
                ids =
                    dbConn.getSingleColumn("select PersID from Personal where bBewerber = 0 and Nummer=?",
                                                new Parameter("Nummer", aktNummer));

            if (ids.Count == 0)
            {
                return true;
            }
            // getSingleColumn yields the IDs as strings, hence Int32.Parse.
            foreach (string id in ids)
            {
                if (PersID == Int32.Parse(id))
                {
                    retval = true;
                }
            }

            return retval;
        }

        /// <summary>
        /// Applies the same rule to the surname and first name combination, across employees and
        /// applicants alike: true if the name is unused or used by this record.
        /// </summary>
        public bool CheckPersonalNamen(string name, string vorname)
        {
            bool retval = false;

            IList ids =
                 dbConn.getSingleColumn("select persid from personal where aname= ? and avname=?",
                                                new Parameter("aname", name), new Parameter("avname", vorname));


            if (ids.Count == 0)
            {
                return true;
            }
            foreach (string id in ids)
            {
                if (PersID == Int32.Parse(id))
                {
                    retval = true;
                }
            }

            return retval;
        }

        public static IList AusgeschiedenenListe(DB_Connection dbConn, User user)
        {
            // getSingleColumn_Raw yields the IDs as ints here, as the foreach below requires. The
            // query selects non-applicants still marked active whose exit date has passed, and
            // each one is then fully loaded as its own Personal object.
            IList ids = dbConn.getSingleColumn_Raw
                ("select PersID from personal where bBewerber = 0 and bMitarbeiternochaktiv=1 and dateAustritt is not NULL and  dateAustritt<?"
                 , new Parameter("dateAustritt", dbConn.GetDate()));
            IList al = new ArrayList();

            Personal p;
            foreach (int id in ids)
            {
                p = new Personal(id);
                al.Add(p);
            }
            return al;
        }

        /// <summary>
        /// Liefert Vor- und Nachname des Mitarbeiters oder einen leeren Text bei einem Fehler.
        /// </summary>
        public static string GetVollname(int PersID)
        {
            try
            {
                // Joins first name, a space and surname in SQL and trims the result, so an empty
                // first name gives just the surname. Any error returns an empty string.
                return User.Current.Datenbankverbindung.gettext
                    ("SELECT TRIM(CONCAT(aVName,' ',aName)) FROM personal WHERE PersID=" + PersID);
            }
            catch
            {
                return "";
            }
        }

        #region Personalstatus

        /// <summary>
        /// Ist die Person da ?
        /// Gibt den Personalstatus zurück.
        /// </summary>
        /// <param name="persID"></param>
        /// <returns>
        /// Status der Person
        /// </returns>
        public static PersonalStatus GetStatus(int persID)
        {
            // The end date of the absence is discarded.
            DateTime bis;
            return GetStatus(persID, out bis);
        } // GetStatus()

        /// <summary>
        /// Ist die Person da ?
        /// Gibt den Personalstatus zurück.
        /// Wenn die Person nicht anwesend ist, wird die Angabe, bis zu dem die Abwesenheit geht,
        /// in 'bis' gegeben.
        /// </summary>
        /// <param name="persID"></param>
        /// <param name="bis">Wenn Person nicht anwesend ist, das Datum, bis wann
        /// die Abwesenheit geht, sonst DateTime.MinValue</param>
        /// <returns>
        /// Status der Person
        /// </returns>
        public static PersonalStatus GetStatus(int persID, out DateTime bis)
        {
            // Checks the sources in a fixed order against today's database date: sick note, then
            // Fehlzeit, then holiday, then the attendance record. The first match wins, so a
            // person with both a sick note and a holiday today is reported as Krank. bis receives
            // the end date of the matching absence.
            DateTime Jetzt = User.Current.Datenbankverbindung.GetDateTime();

            // 1. Krank
            using (
                IDataReaderEx dr =
                    User.Current.Datenbankverbindung.getResultReaderEx
                    (
                         "select dateKrankBis from krankmeldungen where PersID=? and ? between dateKrankVon and dateKrankBis limit 1",
                        new Parameter("persID", persID),
                        new Parameter("datum", Jetzt.Date, OdbcType.Date)
                    )
                    )
            {
                if (dr.Read())
                {
                    bis = dr.GetDateTime("dateKrankBis");
                    return PersonalStatus.Krank;
                }
            }
            // 2. Fehlzeit
            using (
                IDataReaderEx dr =
                    User.Current.Datenbankverbindung.getResultReaderEx
                    (
                        "select dateBis from fehlzeit where PersID=? and ? between dateVon and dateBis limit 1",
                        new Parameter("persID", persID),
                        new Parameter("datum", Jetzt.Date, OdbcType.Date)
                    )
                    )
            {
                if (dr.Read())
                {
                    bis = dr.GetDateTime("dateBis");
                    return PersonalStatus.Fehlzeit;
                }
            }
            // 3. Urlaub
            using (
                IDataReaderEx dr =
                    User.Current.Datenbankverbindung.getResultReaderEx
                    (
                        "select dateBis from urlaub where PersID=? and ? between dateVon and dateBis limit 1",
                        new Parameter("persID", persID),
                        new Parameter("datum", Jetzt.Date, OdbcType.Date)
                    )
                    )
            {
                if (dr.Read())
                {
                    bis = dr.GetDateTime("dateBis");
                    return PersonalStatus.Urlaub;
                }
            }
            // 4. Außer Haus
            using (
                IDataReaderEx dr =
                    User.Current.Datenbankverbindung.getResultReaderEx
                    (
                        "select bAusserHaus,timeBis,timeVon from anwesenheit where PersID=? and ? = dateDatum limit 1",
                        new Parameter("persID", persID),
                        new Parameter("datum", Jetzt.Date, OdbcType.Date)
                    )
                    )
            {
                if (dr.Read())
                {
                    // Außer Haus applies only when the entry is flagged and the current time lies
                    // between arrival and departure. Otherwise the person counts as present until
                    // the departure time and absent after it. For example, arrival 8:00, departure
                    // 16:00 and a current time of 17:00 give Abwesend.
                    DateTime ankunft = dr.GetDateTime("timeVon");
                    bis = dr.GetDateTime("timeBis");

                    if (dr.GetBoolean("bAusserHaus") && ankunft.TimeOfDay <= Jetzt.TimeOfDay
                        && bis.TimeOfDay >= Jetzt.TimeOfDay)
                    {
                        return PersonalStatus.AußerHaus;
                    }

                    return (bis.TimeOfDay >= Jetzt.TimeOfDay)
                               ? PersonalStatus.Anwesend
                               : PersonalStatus.Abwesend;
                } // if read
            } // using
            // 5. Nicht erfasst

            bis = DateTime.MinValue;
            // Nothing was found for today, so the status is not recorded and bis is MinValue.
            return PersonalStatus.NichtErfaßt;
        } // GetStatus()

        #endregion
        #endregion

        #region private Helfer

        private int GetInt(string query)
        {
            // Returns -1 when the query yields no text; otherwise the text must parse as an int.
            string g = dbConn.gettext(query);
            if (g == null)
                return -1;
            return Int32.Parse(g);
        } // GetInt()

        /// <summary>
        /// markiert das Datenobjekt als geändert.
        /// </summary>
        public void SetModified()
        {
            modified = true;
        }

        private DataRowLocker CreateDataRowLocker()
        {
            return new DataRowLocker(user, "personal", "PersID", PersID);
        }

        #region ILockableDatensatz Member


        /// <summary>
        /// Acquires the row lock and, on success, reloads the record so editing starts from the
        /// current database state. Unsaved in-memory field changes are overwritten by that reload.
        /// A lock held by another user becomes a translated ApplicationException naming that user.
        /// </summary>
        public bool QueryEditmode()
        {
            try
            {
                if (rowLocker.QueryEditmode())
                {
                    Load();
                    return true;
                }
                return false;
            }
            catch (EditmodeFailedException ex)
            {
                throw
                    new ApplicationException(Sprachtools.Translate("Der Mitarbeiter kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird.", ex.User.VollName));
            }
        }

        public void LeaveEditmode()
        {
            // Releases the row lock; nothing unsaved is written.
            rowLocker.LeaveEditmode();
        }

        #endregion

        // Setzen von dtAbschlussmonat und jabJahr anhand der Periodenabschlüsse
        public void SetPeriodenabschluss(FenvitoDate date)
        {
            //Monatsabschluss
            string sMon = dbConn.gettext(String.Format("select max(jahr) from PMonatsabschluss where jahr={0} and monat={1}", date.Date.AddMonths(-1).Year, date.Date.AddMonths(-1).Month));
            // Both queries look for a payroll closing of the month before date. For a date in
            // March of year Y they look for year Y, month 2; for January, year Y-1, month 12. The
            // first query returns the year through max and the second returns the month.
            string sMon2 = dbConn.gettext(String.Format("select monat from PMonatsabschluss where jahr={0} and monat={1}", date.Date.AddMonths(-1).Year, date.Date.AddMonths(-1).Month));

            // Abschlussmonat
            if (sMon != null && sMon2 != null)
            {
                // A closing exists for the previous month, so that month becomes the closing
                // month.
                dtAbschlussmonat = new DateTime(int.Parse(sMon), int.Parse(sMon2), 1);
            }
            else
            {
                // Otherwise the latest closing of all is used, with year or month 0 replaced by 1
                // so the DateTime stays valid.
                dtAbschlussmonat = new DateTime(int.Parse(dbConn.gettext("SELECT IF(Jahr=0,1,Jahr) FROM pmonatsabschluss ORDER BY Jahr DESC, Monat DESC LIMIT 1")), int.Parse(dbConn.gettext("SELECT IF(Monat=0,1,Monat) FROM pmonatsabschluss ORDER BY Jahr DESC, Monat DESC LIMIT 1")), 1);

            }

            //Urlaubsabschluss
            if (isnew || jabJahr == 0)
            {
                // When called from the parameterless constructor, isnew is still false but jabJahr
                // is 0, so this branch runs. It picks the year before date when that year has a
                // UJahresabschluss row, and otherwise the year from
                // Jahresabschluss.LetzterJahresabschluss.
                string jahr = dbConn.gettext(String.Format("select UJahresabschlussID from UJahresabschluss where Jahr={0}", date.Date.AddYears(-1).Year));
                jabJahr = jahr == null ? Jahresabschluss.LetzterJahresabschluss() : date.Date.AddYears(-1).Year;
            }
            else
            {
                // For an existing record with a year already set, the last closing year replaces
                // it.
                jabJahr = Jahresabschluss.LetzterJahresabschluss();
            }

            return;
        }


        #region Metods

        private bool CheckPPSZugehörigkeit()
        {
            // True when at least one Arbeitskraft row references this PersID. The table is queried
            // afresh on every call.
            string queryPPSMitarbeiter = "select ArbeitskraftID from Arbeitskraft where PersID =" + ID;
            IList ppsMitarbeiter = User.Current.Datenbankverbindung.getmore(queryPPSMitarbeiter);

            if (ppsMitarbeiter.Count > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Bindet das Interface für den Leihpersonal Kontakt zur PPS ein.
        /// </summary>
        private void CreatePPSArbeitskraft()
        {
            try
            {
                // The PPS type is resolved at run time through ObjectSupport.ObjectLoader, and the
                // result of creating the resource is stored in pps. Any exception, including a
                // failed load, is wrapped with its message, and the surrounding Save then rolls
                // back.
                IPPSPersonalLoader ppsPersonal = (IPPSPersonalLoader)ObjectSupport.ObjectLoader(Dlls.PPS, "PPS.Ressourcen.Arbeitskraft");
                pps = ppsPersonal.CreatePPSArbeitskraft(ID, 1);
            }
            catch (Exception ex)
            {
                throw new ApplicationException
                    (Sprachtools.Translate("Es ist ein Fehler beim Speichern des Leihpersonals in der PPS aufgetreten!\nDetails:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Metode zum Aktualisieren des Personalstamms
        /// Bei änderung Nummer und Name muss die PPS-/Ressourcendatei geändert werden
        /// da die PPS Tabellen nicht auf die Eigenschaften des Personals verbindet
        /// Feld Pps wird leer sein wenn der Mitarbeiter nicht PPS-behaftet ist.
        /// </summary>
        private void UpdatePPSArbeitskraft()
        {
            try
            {
                // Brings the PPS resource header in line with the personnel data. For example,
                // Nummer 42, Name N and Vorname V give aNummer P42 and aBezeichnung "N, V". Only
                // headers with typID 4 that belong to this person's Arbeitskraft rows are changed.
                // Exceptions are caught and discarded, so Save continues either way.
                string qPPSArbeitskraftUpdate = "";
                qPPSArbeitskraftUpdate += "UPDATE ressourcenheader rh, arbeitskraft ak, personal pers ";
                qPPSArbeitskraftUpdate += "SET rh.aNummer = ?, ";
                qPPSArbeitskraftUpdate += "rh.aBezeichnung = ? ";
                qPPSArbeitskraftUpdate += "WHERE ak.ressourcenHeaderID = rh.ressourcenHeaderID ";
                qPPSArbeitskraftUpdate += "AND pers.persID = ak.persID ";
                qPPSArbeitskraftUpdate += "AND pers.persID = " + ID + " ";
                qPPSArbeitskraftUpdate += "AND rh.typID = 4 ";

                User.Current.Datenbankverbindung.nonquery(qPPSArbeitskraftUpdate,
                    new Parameter("aNummer", "P" + Nummer),
                    new Parameter("aBezeichnung", Name + ", " + Vorname));
            }
            catch (Exception)
            {

            }
        }


        #endregion

        #region Override-Methoden
        public override string ToString()
        {
            // Returns VollName, so the object displays as first name and surname.
            return VollName;
        }

        #endregion

        public MitarbeiterTyp MitarbeiterTyp
        {
            get { return PersonalModul.MitarbeiterTyp.Personal; }
        }

        /// <summary>
        /// Aktuelle Schichtmodell wird abgefragt und übergeben
        /// </summary>
        public SchichtModell AktSchichtModell
        {
            get
            {
                // Built lazily when DatensatzToolkit.IsValidID accepts schichtmodellID. Setting
                // null resets the ID to 0. Save writes this object as the SchichtModellID value.
                if ((aktSchichtmodell == null) && DatensatzToolkit.IsValidID(schichtmodellID))
                {
                    aktSchichtmodell = new SchichtModell(schichtmodellID);
                }
                return aktSchichtmodell;
            }
            set
            {
                aktSchichtmodell = value;
                if (aktSchichtmodell == null)
                {
                    schichtmodellID = 0;
                }
                else
                {
                    schichtmodellID = aktSchichtmodell.ID;
                }

            }
        }

        public Betriebskalendar Schicht
        {
            get
            {
                return schicht;
            }
            set
            {
                // Accepts null. Save then writes NullsafeInt(0) as BetriebskalenderID, and Laden
                // recreates the object.
                schicht = value;
            }
        }

        public Bereich Bereich
        {
            get
            {
                // Built lazily like AktSchichtModell. The setter keeps bereichID in step, using 0
                // for null, and Save writes that ID.
                if ((bereich == null) && DatensatzToolkit.IsValidID(bereichID))
                {
                    bereich = new Bereich(user, bereichID);
                }

                return bereich;
            }

            set
            {
                bereich = value;
                if (value != null)
                {
                    bereichID = bereich.ID;
                }
                else
                {
                    bereichID = 0;
                }
            }
        }

        public int SchichtmodellsetID
        {
            get
            {
                // Delete uses this set ID to clear the workplaces in the set's history rows.
                return schichtmodellsetID;
            }
        }


        private Fenvito.Personen.Kontaktdaten kontaktdaten;
        public Fenvito.Personen.Kontaktdaten Kontaktdaten
        {
            get
            {
                // Created once as PersonalKontaktdaten bound to this object.
                if (kontaktdaten == null)
                    kontaktdaten = new Fenvito.Personen.PersonalKontaktdaten(this);
                return kontaktdaten;
            }
        }

        public KategorienListe KategorienListe
        {
            get 
            {
                // For a new record the constructor has already built this list after copying the
                // template categories. Loaded records build it here on first access.
                if (kategorienListe == null)
                {
                    kategorienListe = new KategorienListe(user, PersID, "PersonalKategorienZuordnung", "PersID",
                                                            KategorienTyp.PersonalKategorien);
                }
                return kategorienListe;
            }
        }

        public int JahresabschlussID
        {
            get { return intJabID; }
        }

        public int MonatsabschlussID
        {
            get { return intMonID; }
        }

        public Bankverbindungen Bankverbindungen
        {
            get
            {
                // Built on first access from the ID read by Laden, which is 0 for a new record.
                // Save and DeleteFromDB go through this property, so they create the object if
                // nothing accessed it before.
                if (bankverbindungen == null)
                {
                    bankverbindungen = new Bankverbindungen(user, bankverbindungenID);
                }
                return bankverbindungen;
            }
        }

        public Kostenstelle AktKostenstelle
        {
            get
            {
                // An assigned object takes precedence over KostenstelleID, and ID 0 gives null.
                // Changing KostenstelleID after the first access does not change the returned
                // object.
                if (aktKostenstelle != null)
                {
                    return aktKostenstelle;
                }
                else
                {
                    if (KostenstelleID != 0)
                    {
                        aktKostenstelle = new Kostenstelle(User.Current, KostenstelleID);
                        return aktKostenstelle;
                    }
                    else
                    {
                        return null;
                    }
                }
            }

            set { aktKostenstelle = value; }
        }

        public Kostenstelle AktKostenträger
        {
            get
            {
                if (aktKostenträger != null)
                {
                    return aktKostenträger;
                }
                else
                {
                    if (KostenträgerID != 0)
                    {
                        aktKostenträger = new Kostenstelle(User.Current, KostenträgerID);
                        return aktKostenträger;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            set { aktKostenträger = value; }
        }

        public FenvitoDataTable AlternativeLohnkostenTabelle
        {
            get
            {
                if (alternativeLohnkostenTabelle != null)
                    // Die Einträge wurden nachträglich ausgetauscht, dann nicht überschreiben
                    return alternativeLohnkostenTabelle;
                else
                    // Es wurde noch nicht auf die Alternativen zugegriffen, also holen
                    return alternativeLohnkostenTabelle = AlternativeLohnkosten.GetAlternativeLohnkosten(this);
            }
        }

        /// <summary>
        /// Gibt das aktuelle Abschlussjahr zurück. 
        /// Sollte derzeit kein Abschlussjahr gesetzt sein, wird das momentane Jahr - 2 als Abschlussjahr vorgegeben.
        /// </summary>
        public int AktAbschlussJahr
        {
            get
            {
                if (jabJahr != 0)
                    return jabJahr; // aktuell als 'soll' gesetztes Jahr
                return dbConn.GetDate().Year - 2; // letztes abgeschlossenes Jahr
            }
        }


        /// <summary>
        /// Gibt an, ob der Mitarbeiter noch aktiv ist.
        /// </summary>
        public bool NochAktiv
        {
            get { return mitarbeiternochaktiv; }
            set { mitarbeiternochaktiv = value; }
        }

        /// <summary>
        /// Gibt an ob der Mitarbeiter laut Ein- und Austrittsdatum zum aktuellen Datenbankzeitpunkt aktiv ist
        /// </summary>
        public bool AktivLautDatum
        {
            get
            {
                // Both bounds are strict comparisons against the current database date and time.
                // An entry date of today counts as active once midnight has passed. An exit date
                // of today already counts as left, because its midnight is not after now.
                return (EintrittsDatum != null &&
                        EintrittsDatum.Date < User.Current.Datenbankverbindung.GetDateTime() &&
                        (AustrittsDatum == null ||
                         AustrittsDatum.Date > User.Current.Datenbankverbindung.GetDateTime()));
            }
        }

        public bool Bewerber
        {
            get { return bewerber; }
            set { bewerber = value; }
        }

        public bool ArbeitskraftPPS
        {
            // Reads the Arbeitskraft table on every access. The setter only stores the local pps
            // flag and does not change what the getter returns.
            get { return CheckPPSZugehörigkeit(); }
            set { pps = value; }
        }

        public bool PPSArbeitskraftAnlegen
        {
            get
            {
                return createPPSAK;
            }
            set
            {
                createPPSAK = value;
            }
        }

        public string VollName
        {
            get { return Vorname + " " + Name; }
        }

        public bool Deleted
        {
            get { return deleted; }
        }

        public bool IsNew
        {
            get { return isnew; }
        }

        public bool Modified
        {
            get { return modified; }
        }

        public bool Editiermodus
        {
            get { return rowLocker.Editiermodus; }
        }

        public byte[] ImageData
        {
            get
            {
                // The picture is read from pers_bild only on first access. Assigning a value marks
                // it as loaded without reading, so Save writes the new array.
                if (bildGeladen == false)
                {
                    LoadPassBild();

                }
                return imageData;

            }
            set
            {
                imageData = value;
                bildGeladen = true;
            }
        }

        public int ID
        {
            // Same value as PersID. The PPS, contact and appointment queries in this class use it.
            get { return PersID; }
        }

        /// <summary>
        /// Über diese Liste erhalten wir Zugriff auf die Urlaubsansprüche
        /// </summary>
        public ArrayList UrlaubsList = new ArrayList();

        /// <summary>
        /// Das Objekt für die Verarbeitung von Angehörigen
        /// </summary>
        public Angehörige Angehörige
        {
            get
            {
                if (angehörige == null)
                {
                    // Created once with this object as owner.
                    angehörige = new Angehörige(this);
                }
                return angehörige;
            }
        }
        #endregion


        /// <summary>
        /// Notizen in diesem Datensatz
        /// </summary>
        public string Text
        {
            get
            {
                // The getter queries aText for this PersID each time. The setter stores into the
                // text field that Save writes, and turns null into an empty string.
                return dbConn.gettext("select aText from Personal where PersID=" + PersID);
            }
            set
            {
                if (value == null)
                    text = "";
                else
                    text = value;
            }
        }
    }
}
