/*
 * Represents one row of the kostenstelle table, either a cost centre or a cost carrier as chosen
 * by KstKtrTyp, and books turnover onto it. The public type constructor and the copy constructor
 * insert a row at once through InsertNew and mark it new. The ID constructor loads a row, which
 * GetKostenstelle can serve from a static cache. Save runs in a transaction and writes names and
 * flags as absolute values but numeric totals as increments from the KontoBase2 base/difference
 * scheme. UmsatzBuchen and UmsatzLöschen adjust period buckets, update the matching
 * KstKontoZuordnung and save, while the static closing methods shift period columns for all rows
 * in SQL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;

namespace FiBuModul
{

    public class Kostenstelle : KontoBase2, IDatensatz, IDatabaseRow
    {
        private WindowsControlLibrary.DB_Connection dbConn;
        private Benutzerverwaltung.User user;
        /// <summary>
        /// InsertNew sets both flags; Reject reads isnew to decide whether to delete the row.
        /// </summary>
        private bool modified = false;
        private bool isnew = false;
        private int nummer;
        private int kostenstelleID;
        private int kostenBereichID;

        //if the Number is already in use the next free is generated.
        private FreieLaufendeNummer kstnummer;

        string bezeichnung = "";
        string beschreibung = "";
        KstKtrTyp typ;
        bool aktiv;

        /// <summary>
        /// This base/difference pair for the surcharge rate is handled by Save itself, because
        /// KontoBase2 does not cover this column.
        /// </summary>
        decimal lohnkostenZuschlagsSatzBase;
        decimal lohnkostenZuschlagsSatzDiff;
        /// <summary>
        /// Holds the row version read at load time; Save raises VersionHash in the database but
        /// does not update this field.
        /// </summary>
        int version = 0;

        /// <summary>
        /// Null means caching is off; otherwise it maps KostenstelleID to the shared instance that
        /// GetKostenstelle hands out.
        /// </summary>
        private static Dictionary<int, Kostenstelle> ht_cacheKostenstelle;

        #region Constructors
        /// <summary>
        /// Inserts a new record during construction, with an empty name and description, so an
        /// abandoned object still leaves a row behind unless Reject is called.
        /// </summary>
        public Kostenstelle(Benutzerverwaltung.User user, KstKtrTyp typ)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
            this.typ = typ;
            this.aktiv = true;
            kostenBereichID = 0;// momentan noch nicht benutzt
            InsertNew();
        }

        // Kostenstelle laden, erstellen wenn nicht vorhanden und Id zurückgeben
        static public int LadenOderErstellen(Benutzerverwaltung.User user, string name)
        {
            // The private constructor only supplies the connection for the lookup. The first row
            // with a matching aName wins, and any error during the lookup is ignored so that
            // control falls through to creating a new record.
            Kostenstelle kst = new Kostenstelle(user, name);
            try
            {
                using (IDataReaderEx reader = kst.dbConn.getResultReaderEx("SELECT KostenstelleID FROM kostenstelle WHERE aName=" + (name ?? "").ValueToDBValue() + " LIMIT 1"))
                {
                    if (reader.Read())
                    {
                        kst.kostenstelleID = reader.GetInt32(0);
                        return kst.ID;
                    }
                }
            }
            catch
            {
            }
            // Creation inserts a row of type Kostenstelle with the next free number, and Save then
            // writes the name onto it; the returned ID is that of the inserted row.
            kst = new Kostenstelle(user, KstKtrTyp.Kostenstelle);
            kst.Bezeichnung = name;
            kst.Save();
            return kst.ID;
        }

        // Constructor für die Abfrage nach schon existierenden Kstst.
        private Kostenstelle(Benutzerverwaltung.User user, string name)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
        }

        /// <summary>
        /// Schaltet den Cache für Kostenstellen ein oder aus. <br></br>
        /// Die Eigenschaft kann zur Laufzeit umgeschaltet werden. Bei einer Deaktivierung wird der Cache geleert
        /// </summary>
        public static bool CacheDataFromDB_Kostenstelle
        {
            get { return (ht_cacheKostenstelle != null); }
            set
            {
                // Turning the cache on keeps an existing dictionary, so repeated true assignments
                // keep their entries; turning it off discards every cached instance.
                if (value == true)
                {
                    //Start reloading all data, wird nicht gemacht
                    if (ht_cacheKostenstelle == null)
                    {
                        ht_cacheKostenstelle = new Dictionary<int, Kostenstelle>();
                    } 
                }
                else                            // false
                {
                    //Cache wird gelöscht.
                    if (ht_cacheKostenstelle != null)
                    {
                        ht_cacheKostenstelle.Clear();
                        ht_cacheKostenstelle = null;
                    }
                }
            }
        }

        // Returns a Kostenstelle by ID.
        public static Kostenstelle GetKostenstelle(Benutzerverwaltung.User user, int kostenstelleID)
        {
            if (ht_cacheKostenstelle == null)
            {
                // Caching is turned off.
                return new Kostenstelle(user, kostenstelleID);
            }
            // Cached instances are shared by every caller and keep the user of the first request.
            // They are not reloaded, so changes the database gets through other objects are not
            // seen.
            if (ht_cacheKostenstelle.ContainsKey(kostenstelleID))
            {
                // The Kostenstelle is in the cache.
                return ht_cacheKostenstelle[kostenstelleID];
            }
            else
            {
                // Kostenstelle is not in the cache - instantiate it and
                // place into the cache.
                Kostenstelle kostenstelleNew = new Kostenstelle(user, kostenstelleID);
                ht_cacheKostenstelle.Add(kostenstelleID, kostenstelleNew);
                return kostenstelleNew;
            }
        }

        /// <summary>
        /// Kostenstelle per ID aus der DB laden
        /// </summary>
        public Kostenstelle(Benutzerverwaltung.User user, int id)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
            kostenstelleID = id;
            try
            {
                using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT * FROM kostenstelle WHERE KostenstelleID=" + this.ID))
                {
                    // A missing row throws here, but the catch below turns this and any other
                    // failure into the generic load error, so callers get the same message in both
                    // cases.
                    if (!reader.Read())
                    {
                        throw new ApplicationException(
                            "{0} wurde nicht gefunden".Translate(typ));
                    }
                    // Runs the inherited load path for totals and plans on the same row; the
                    // reader is already positioned by Read above.
                    base.Load(reader);
                    nummer = reader.GetInt32("Nummer");
                    bezeichnung = reader.GetString("aName");
                    beschreibung = reader.GetString("aBeschreibung");
                    aktiv = reader.GetBoolean("bAktiv");
                    kostenBereichID = reader.GetNullsafeInt("KostenbereichID");
                    version = reader.GetInt32("VersionHash");
                    typ = KstKtrTyp.GetByID(reader.GetInt32("eTyp"));
                    lohnkostenZuschlagsSatzBase = reader.GetDecimal("fpLohnkostenZuschlagsSatz");
                    // The surcharge rate has no pending change after loading.
                    lohnkostenZuschlagsSatzDiff = 0;
                }

            }
            catch (Exception e)
            {
                throw new ApplicationException(
                    "Fehler beim Laden aufgetreten".Translate());
            }

        }

        /// <summary>
        /// Kostenstelle kann als Kopie einer bestehenden Kst erstellt werden
        /// </summary>
        public Kostenstelle(Kostenstelle aktKostenstelle)
        {
            // Plan values go through the property setters. Because the new object's bases are
            // still 0, each difference equals the source total, so these values are not in the row
            // InsertNew writes but are added on the first Save. Turnover totals, opening value and
            // surcharge rate are not copied and start at 0, and the copy gets a new number.
            user = aktKostenstelle.user;
            dbConn = aktKostenstelle.dbConn;
            Bezeichnung = aktKostenstelle.Bezeichnung;
            Beschreibung = aktKostenstelle.Beschreibung;
            PlanVorjahr = aktKostenstelle.PlanVorjahr;
            PlanAktJahr = aktKostenstelle.PlanAktJahr;
            PlanGesamt = aktKostenstelle.PlanGesamt;
            kostenBereichID = aktKostenstelle.KostenbereichID;
            aktiv = aktKostenstelle.Aktiv;
            typ = aktKostenstelle.typ;

            InsertNew();
        }
        #endregion

        #region Properties
        public int ID
        {
            get { return kostenstelleID; }
        }

        public bool Modified
        {
            set { modified = value; }
            get { return modified; }
        }

        public bool IsNew
        {
            set { isnew = value; }
            get { return isnew; }
        }

        public int Nummer
        {
            set { nummer = value; }
            get { return nummer; }
        }

        public int KostenbereichID
        {
            set { kostenBereichID = value; }
            get { return kostenBereichID; }
        }

        public string Bezeichnung
        {
            set { bezeichnung = value; }
            get { return bezeichnung; }
        }

        public string Beschreibung
        {
            set { beschreibung = value; }
            get { return beschreibung; }
        }

        public bool Aktiv
        {
            set { aktiv = value; }
            get { return aktiv; }
        }

        public decimal LohnkostenZuschlagsSatz
        {
            get { return lohnkostenZuschlagsSatzBase + lohnkostenZuschlagsSatzDiff;}
            set { lohnkostenZuschlagsSatzDiff = value - lohnkostenZuschlagsSatzBase;}
        }

        public KstKtrTyp Typ
        {
            get { return typ; }
        }

        #endregion
        #region Methods

        public void SetModified()
        {
            modified = true;
        }

        /// <summary>
        /// Gils fuer neue Kostenstellen.
        /// </summary>
        public void InsertNew()
        {
            // Reserves a number within the current type's numbering (condition eTyp = type ID), so
            // cost centres and cost carriers count independently. typ and dbConn must be set
            // before this call.
            kstnummer = new FreieLaufendeNummer(Typ.ToString(), "kostenstelle", "Nummer", "eTyp =" + typ.ID);
            nummer = (int)kstnummer.Nummer;

            // The row is inserted right away so kostenstelleID is valid before any Save; numeric
            // totals are not written here.
            kostenstelleID = dbConn.InsertValues_ID("kostenstelle",
                    new Parameter("aName", bezeichnung),
                    new Parameter("aBeschreibung", beschreibung),
                    new Parameter("eTyp", typ),
                    new Parameter("bAktiv", aktiv),
                    new Parameter("Nummer", nummer),
                    new Parameter("KostenbereichID", DB_Connection.NullsafeInt(kostenBereichID)));
            // Marks the object so that Reject will delete the row just inserted.
            modified = true;
            isnew = true;
        }

        public void Save()
        {
            try
            {
                // The whole update runs in one transaction. On any error it is rolled back and the
                // pending differences remain, so a repeated Save sends them again.
                dbConn.BeginTransaction();
                StringBuilder sb = new StringBuilder("UPDATE kostenstelle SET");
                // These are absolute assignments, unlike the col=col+diff clauses the base class
                // appends.
                string f = "\r\n {0}={1},";
                sb.AppendFormat(f, "Nummer", nummer);
                sb.AppendFormat(f, "aName", bezeichnung.ValueToDBValue());
                sb.AppendFormat(f, "aBeschreibung", beschreibung.ValueToDBValue());
                sb.AppendFormat(f, "bAktiv", aktiv.ValueToDBValue());
                sb.AppendFormat(f, "KostenbereichID", DB_Connection.NullsafeInt(kostenBereichID).ValueToDBValue());

                // Appends the increment clauses for the plans, opening value, Saldo2Vorjahr and
                // Soll/Haben totals, plus whatever KontoBase1 adds.
                base.PreSave(ref sb);
                if (lohnkostenZuschlagsSatzDiff!= 0)
                {
                    sb.AppendFormat(f, "fpLohnkostenZuschlagsSatz", lohnkostenZuschlagsSatzDiff.ValueToDBValue());
                }
                // VersionHash is always the last clause, so there is always a trailing comma for
                // the next line to remove: "VersionHash=VersionHash+1," becomes
                // "VersionHash=VersionHash+1".
                sb.AppendFormat(f, "VersionHash", "VersionHash+1");
                sb.Length -= 1; //letztes Komma entfernen

                dbConn.nonquery(sb.Append("\r\n WHERE KostenstelleID=" + kostenstelleID).ToString());
                dbConn.Commit();

                // Differences are folded into the bases only after Commit has succeeded.
                base.PostSave();
                lohnkostenZuschlagsSatzBase += lohnkostenZuschlagsSatzDiff;
                lohnkostenZuschlagsSatzDiff = 0;

                // The reserved number is stored only once the row update is committed. Only
                // InsertNew sets kstnummer, so it is null for records that were loaded.
                if (kstnummer!= null)
                {
                    kstnummer.Save();
                }
            }
            catch (FenvitoDuplicateEntryException e)
            {
                dbConn.Rollback();
                throw new ApplicationException("Fehler beim Speichern der Nummer aufgetreten".Translate());
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                throw e;
            }

        }

        /// <summary>
        /// die Kostenstelle aus der db löschen
        /// </summary>
        public void Delete()
        {
            try
            {
                // Only a constraint error gets a type-specific message saying the record is in
                // use; any other failure propagates unchanged.
                dbConn.nonquery("DELETE FROM kostenstelle " +
                           "WHERE KostenstelleID=" + this.ID);
            }
            catch (FenvitoConstraintException e)
            {
                if (this.Typ == KstKtrTyp.Kostenstelle)
                {
                    throw new ApplicationException(
                        ("Die Kostenstelle kann nicht gelöscht werden, da sie " +
                        "bereits verwendet wird.").Translate(), e);
                }
                else
                {
                    throw new ApplicationException(
                        ("Der Kostenträger kann nicht gelöscht werden, da er " +
                        "bereits verwendet wird.").Translate(), e);
                }
            }
        }

        /// <summary>
        /// prüfen ob die nummer bereits verwendet wird
        /// </summary>
        public bool NummerExist(int nr)
        {
            // Searches only within the object's own type, so the same number may exist once as a
            // cost centre and once as a cost carrier; a null result means no match.
            string id = dbConn.gettext("SELECT KostenstelleID FROM kostenstelle " +
                                            "WHERE Nummer=" + nr + " AND eTyp =" + this.Typ.ID);
            return (id != null);
        }


        public void Reject()
        {
            // Only the IsNew setter clears the flag, so a record created by InsertNew and then
            // saved is still deleted here unless a caller has reset IsNew.
            if (isnew)
            {
                this.Delete();
            }
            this.Modified = false;
        }
        #endregion

        #region Umsatz und Verteilung

        /// <param name="konto">zugrunde liegender Konto</param>
        /// <param name="UmsatzSoll">Umsatz im Soll</param>
        /// <param name="UmsatzHaben">Umsatz im Haben</param>
        /// <param name="buchPeriode">Buchungsperiode in der der Umsatz erfolgte </param>
        public void UmsatzBuchen(SachKonto konto, decimal UmsatzSoll, decimal UmsatzHaben, BuchungPeriode buchPeriode)
        {

            try
            {
                // Nothing is booked for a locked period, neither on this record nor on the account
                // assignment.
                if (!buchPeriode.Gesperrt)
                {
                    //wenn es die aktuelle Periode ist
                    if (buchPeriode.PeriodeStatus == BPStatus.Aktuell)
                    {
                        // Current, following and previous periods also count toward the current
                        // year. Example: status Aktuell with Soll 50 and Haben 0 adds 50 to
                        // UmsatzSollAktPeriode and UmsatzSollJahr.
                        UmsatzHabenAktPeriode += UmsatzHaben;
                        UmsatzSollAktPeriode += UmsatzSoll;
                        UmsatzHabenJahr += UmsatzHaben;
                        UmsatzSollJahr += UmsatzSoll;
                    }
                    else if (buchPeriode.PeriodeStatus == BPStatus.Folgeperiode)//wenn es eine Folgepriode ist dann muß der Wert in die Folgeperiode eingetragen werden, 
                    {
                        UmsatzHabenFolgePeriode += UmsatzHaben;
                        UmsatzSollFolgePeriode += UmsatzSoll;
                        UmsatzHabenJahr += UmsatzHaben;
                        UmsatzSollJahr += UmsatzSoll;
                    }
                    else if (buchPeriode.PeriodeStatus == BPStatus.Vorperiode)//wenn es eine Vorperiode ist dann muß der Wert auch in die Vorperiode eingetragen werden,
                    {
                        UmsatzHabenVorPeriode += UmsatzHaben;
                        UmsatzSollVorPeriode += UmsatzSoll;
                        UmsatzHabenJahr += UmsatzHaben;
                        UmsatzSollJahr += UmsatzSoll;
                    }
                    else if (buchPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr) //wenn  es letzter Monat des Vorjahres dann muß der Wert erst in die Vorjahr eingetragen werden,
                    {
                        // The last month of the previous year counts toward the previous year, not
                        // the current one.
                        UmsatzHabenLMVorJahr += UmsatzHaben;
                        UmsatzSollLMVorJahr += UmsatzSoll;
                        UmsatzHabenVorJahr += UmsatzHaben;
                        UmsatzSollVorJahr += UmsatzSoll;
                    }
                    else if (buchPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                    {
                        UmsatzHabenVorJahr += UmsatzHaben;
                        UmsatzSollVorJahr += UmsatzSoll;
                    }

                    // The overall totals change for every unlocked period, and their setters turn
                    // += into a growing difference. Example: base 1000 plus 50 gives difference 50
                    // and the clause fpUmsatzSollGesamt=fpUmsatzSollGesamt+50.
                    UmsatzHabenGesamt += UmsatzHaben;
                    UmsatzSollGesamt += UmsatzSoll;

                    //die Zuordnung ändern
                    KstKontoZuordnung zuordnung = new KstKontoZuordnung(user, this, konto);
                    zuordnung.UmsatzBuchen(UmsatzSoll, UmsatzHaben, buchPeriode);
                    // Each booking calls Save, so each booking runs in its own transaction.
                    Save();
                }
            }
            catch (ApplicationException e)
            {
                throw (e);
            }
        }

        /// <summary>
        /// funktioniert wie UmsatzBuchen, nur entgegengesetzt. Soll wird im Haben und Haben wird im Soll gebucht.
        /// </summary>
        public void UmsatzLöschen(SachKonto konto, decimal UmsatzSoll, decimal UmsatzHaben, BuchungPeriode buchPeriode)
        {
            // The assignment is reversed before the lock check, so it changes even for a locked
            // period, while the buckets and the Save below run only for an unlocked one.
            KstKontoZuordnung zuordnung = new KstKontoZuordnung(user, this, konto);
            zuordnung.UmsatzLöschen(UmsatzSoll, UmsatzHaben, buchPeriode);
            if (!buchPeriode.Gesperrt)
            {
                // Mirrors the branches of UmsatzBuchen, subtracting on the same Soll and Haben
                // sides, so the same arguments undo a booking.
                if (buchPeriode.PeriodeStatus == BPStatus.Aktuell)
                {
                    UmsatzHabenAktPeriode -= UmsatzHaben;
                    UmsatzSollAktPeriode -= UmsatzSoll;
                    UmsatzHabenJahr -= UmsatzHaben;
                    UmsatzSollJahr -= UmsatzSoll;
                }
                else if (buchPeriode.PeriodeStatus == BPStatus.Folgeperiode)
                {
                    UmsatzHabenFolgePeriode -= UmsatzHaben;
                    UmsatzSollFolgePeriode -= UmsatzSoll;
                    UmsatzHabenJahr -= UmsatzHaben;
                    UmsatzSollJahr -= UmsatzSoll;
                }
                else if (buchPeriode.PeriodeStatus == BPStatus.Vorperiode)
                {
                    UmsatzHabenVorPeriode -= UmsatzHaben;
                    UmsatzSollVorPeriode -= UmsatzSoll;
                    UmsatzHabenJahr -= UmsatzHaben;
                    UmsatzSollJahr -= UmsatzSoll;
                }

                else if (buchPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr)
                {
                    UmsatzHabenLMVorJahr -= UmsatzHaben;
                    UmsatzSollLMVorJahr -= UmsatzSoll;
                    UmsatzHabenVorJahr -= UmsatzHaben;
                    UmsatzSollVorJahr -= UmsatzSoll;
                }
                else if (buchPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                {
                    UmsatzHabenVorJahr -= UmsatzHaben;
                    UmsatzSollVorJahr -= UmsatzSoll;
                }

                UmsatzHabenGesamt -= UmsatzHaben;
                UmsatzSollGesamt -= UmsatzSoll;

                Save();
            }
        }
        #endregion

        #region Periodenaktualisierung
        /// <summary>
        /// Kostenstelle bei Periodenwechsel upzudaten / Kst hat keine Jahresart
        /// </summary>
        public static void PeriodenAbschluss(DB_Connection dbConn)
        {
            // Without a WHERE clause this updates every row. The assignments are ordered so that
            // each column is copied before it is itself overwritten. Example: Akt 300 and Folge 40
            // become Vor 300, Akt 40 and Folge 0.
            dbConn.nonquery("UPDATE kostenstelle SET " +
                    //VorPeriode = AktPeriode
                    "fpUmsatzHabenVorPeriode=fpUmsatzHabenAktPeriode, " +
                    "fpUmsatzSollVorPeriode=fpUmsatzSollAktPeriode, " +
                    //AktPeriode = FolgePeriode
                    "fpUmsatzHabenAktPeriode=fpUmsatzHabenFolgePeriode, " +
                    "fpUmsatzSollAktPeriode=fpUmsatzSollFolgePeriode, " +
                    //FolgePeriode = neu
                    "fpUmsatzHabenFolgePeriode=0, " +
                    "fpUmsatzSollFolgePeriode=0, "+
                    //VersionHash
                    "VersionHash=VersionHash+1");

            // The same period shift is then applied to the assignments.
            KstKontoZuordnung.PeriodenAbschluss(dbConn);
        }

        public static void VorlJahresAbschluss(DB_Connection dbConn)
        {
            // Closes the year for every row in one statement, reading each column before it is
            // overwritten. Saldo2 takes Haben minus Soll of the old previous year, the previous
            // year becomes the year minus the following period, the last month takes the current
            // period, and year and current period take the following period. Example: SollJahr
            // 1000 and SollFolgePeriode 200 give SollVorJahr 800 and SollJahr 200.
            dbConn.nonquery("UPDATE kostenstelle SET fpSaldo2VorJahr=fpUmsatzHabenVorJahr-fpUmsatzSollVorJahr," +
               " fpUmsatzSollVorJahr=fpUmsatzSollJahr-fpUmsatzSollFolgePeriode," +
               " fpUmsatzHabenVorJahr=fpUmsatzHabenJahr-fpUmsatzHabenFolgePeriode," +
               " fpUmsatzSollJahr=fpUmsatzSollFolgePeriode, fpUmsatzHabenJahr=fpUmsatzHabenFolgePeriode," +
               " fpUmsatzSollVorPeriode=0, fpUmsatzHabenVorPeriode=0," +
               " fpUmsatzSollLMVorjahr=fpUmsatzSollAktPeriode, fpUmsatzHabenLMVorjahr=fpUmsatzHabenAktPeriode," +
               " fpUmsatzSollAktPeriode=fpUmsatzSollFolgePeriode, fpUmsatzHabenAktPeriode=fpUmsatzHabenFolgePeriode," +
               " fpUmsatzSollFolgePeriode=0, fpUmsatzHabenFolgePeriode=0," +
               " VersionHash=VersionHash+1");

            KstKontoZuordnung.VorlJahresAbschluss(dbConn);
        }
        #endregion
        /// <summary>
        /// Kostenstelle per Nummer laden
        /// </summary>
        /// <param name="user"></param>
        /// <param name="nummer">Kostenstellennummer</param>
        /// <param name="typ">Kostenstelle/Kostenträger</param>
        /// <returns>neues Kostenstelle Object</returns>
        public static Kostenstelle KostenstelleLaden(Benutzerverwaltung.User user, int nummer, KstKtrTyp typ)
        {
            // The lookup is by number within the given type.
            string id = user.Datenbankverbindung.gettext("SELECT KostenstelleID FROM kostenstelle WHERE Nummer=" + nummer + " and eTyp=" + typ.ID);
            if(id == null)
            {
                // No match still goes through the loading constructor with ID -1, which throws the
                // load error unless such a row exists.
                return new Kostenstelle(user, -1);
            }
            else
            {
                return new Kostenstelle(user, int.Parse(id));
            }
        }

        public static int ErsteNummer(KstKtrTyp typ)
        {
            // Uses the current user's connection rather than one passed in, and returns 0 when the
            // query yields null.
            string sqlstring = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("SELECT MIN(Nummer) FROM kostenstelle WHERE eTyp=" + typ.ID);
          if (sqlstring == null)
            {
                return 0;
            }
            return int.Parse(sqlstring);
        }
        /// <summary>
        /// gibt die letzte Nummer zurück
        /// </summary>
        public static int LetzteNummer(KstKtrTyp typ)
        {
            // Works like ErsteNummer but with MAX.
            string sqlstring = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("SELECT MAX(Nummer) FROM kostenstelle WHERE eTyp=" + typ.ID);
            if (sqlstring == null)
            {
                return 0;
            }
            return int.Parse(sqlstring);
        }

        #region überschriebene Methoden
        public override string ToString()
        {
            // Shows the number only, not the name.
            return nummer.ToString();
        }
        #endregion
        #region IDatensatz-Member

        public int Version
        {
            get
            {
                return version;
            }
        }
        #endregion
    }
}
