using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Text;

using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using WindowsControlLibrary.Logging;
using WindowsControlLibrary.Interface;
using WindowsControlLibrary.SpecialControls;
using Fenvito.Globalization;

using FiBuModul;
using Benutzerverwaltung;

using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Zeitplanung;
using PPS.Planung.Technologien.Logging;

using GeschäftspartnerModul;
using LieferantenModul;
using FormularModul;
using PersonalModul;
using PPS.Kalkulation;

namespace PPS.Ressourcen
{
    /// <summary>
    /// <para>
    /// 	Die Klasse Arbeitskraft wird verwendet um eine Arbeitskraft darzustellen. Die
    /// 	Arbeitskraft kann sich entweder auf eine Person beziehen oder ein externer
    /// 	Mitarbeiter oder ein Fremdpersonal-Objekt aus dem Personalmodul sein.
    /// </para>
    /// <para>
    /// 	Die Arbeitskraftnummer ergibt sich aus der Nummer des Personaldatensatzes.
    /// </para>
    /// <para>
    /// 	Arbeitskraftdaten, die nicht in der Tabelle "Arbeitskraft" implementiert
    /// 	sind können über das integrierte PersonalObjekt direkt geladen werden.
    /// 	(z.B. Matchcode, Bezeichnung, Name, Vorname etc.)
    /// </para>
    /// <para>
    /// 	Wenn die Daten der Arbeitskraft geändert werden müssen muss zuerst die
    /// 	<see cref="QueryEditmode()">QueryEditmode()</see>
    /// 	Methode aufgerufen werden um den Datensatz in der Datenbank für alle
    /// 	anderen Benutzer zu sperren.
    /// </para>
    /// </summary>
    public class Arbeitskraft : PPS.Stammdaten.AbstractDetaildatensatz, IRessourcenInterface, ILockableDatensatz, ITechnologiePositionInterface, IPPSPersonalLoader
    {
        private bool deleted = false;
        private bool isnew = false;
        private bool modified = false;
        private User user = null;
        private DB_Connection dbConn = null;
        public bool WasNew = false;
        private DataRowLocker rowLocker;
        private int headerID = 0;
        private int arbeitsKraftID = 0;
        private string arbeitskraftNummer;
        private Personal aktPersonal = null;
        private Leiharbeiter aktLeiharbeiter = null;
        private Lieferant aktLieferant = null;
        private int persID = 0;
        private int leiharbeiterID = 0;
        private int lieferantID = 0;
        private int teamID = 0;
        private ArbeitskraftGruppe aktTeam = null;
        private Quali qualifikationen = null;
        private IList qualifikationsListe = null;
        private PPS.Stammdaten.Werkbereich werkbereich;
        private static int[] ausgeschiedeneArbeitskräfteIDs;
        private decimal standardlohnkosten = 0;
        private decimal standardvkfaktor = 0;
        private decimal standardvkPreis = 0;
        private FenvitoDataTable alternativeLohnkostenTabelle = null;
        private Einheit einheitlohn;

        //logging für historie
        private HistoryLogHelper histLogHelper;

        private static Hashtable ht_cacheArbeitskraft;

        /// <summary>
        /// Aktiv nach gegebenem Datum?
        /// </summary>
        /// <param name="nach">Datum dessen Aktivität getestet werden soll</param>
        /// <returns>Arbeitskraft nach dem angegebenen Datum aktiv?</returns>
        public bool NochAktivNach(DateTime nach)
        {
            FenvitoDate a;
            FenvitoDate b;

            // Temporary staff is checked first. If the record has neither temporary staff nor own
            // staff, for example only a supplier, the result is false.
            if (this.Fremdpersonal != null)
            {
                a = this.aktLeiharbeiter.AustrittsDatum;
                // A year of 1 stands for an unset exit date, that is DateTime.MinValue, which
                // means the worker is treated as still active. An exit date on or after the given
                // date counts as active; only an exit date before it returns false.
                if (a != null && a.Date.Year > 1)
                    return !(a < nach);
                return true;
            }
            else if (this.Personal != null)
            {
                b = this.aktPersonal.AustrittsDatum;
                if (b != null && b.Date.Year > 1)
                    return !(b < nach);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Erstellt eine neue Arbeitskraft.
        /// </summary>
        /// <remarks>
        /// 	Die neu angelegte Arbeitskraft muss anschliessend erst
        /// 	einem Personaldatensatz zugeordnet werden bevor sie
        /// 	in die Datenbank gespeichert werden kann.
        /// </remarks>
        public Arbeitskraft()
        {
            user = User.Current;
            dbConn = user.Datenbankverbindung;
            isnew = true;
            modified = true;

            // Reading the server time and the standard plant area happens inside one transaction.
            // On any failure the transaction is rolled back and an ApplicationException is thrown
            // that carries only the message.
            try
            {
                dbConn.BeginTransaction();
                angelegtAm = dbConn.GetDateTime();
                werkbereich = PPS.Stammdaten.Werkbereich.GetStandardwerkbereich();
                kostenobjekt = new Kostenobjekt();
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// L a d e t   d i e   A r b e i t s k r a f t   m i t   d i e   a n g e g e b e n e .
        /// </summary>
        /// <param name="id">Die ID der zu ladenden Arbeitskraft</param>
        public Arbeitskraft(int id)
        {
            user = User.Current;
            dbConn = user.Datenbankverbindung;
            arbeitsKraftID = id;
            this.Load(arbeitsKraftID);
        }

        /// <summary>
        /// L a d e t   d i e   A r b e i t s k r a f t   m i t   d i e   a n g e g e b e n e r   A r b e i t k r a f t n u m m e r.
        /// </summary>
        /// <param name="nummer">Die Nummer der zu ladenden Arbeitskraft</param>
        public Arbeitskraft(string nummer)
        {
            user = User.Current;
            dbConn = user.Datenbankverbindung;

            // A null number is searched for as an empty string. If no header matches, a
            // FenvitoRecordNotFoundException is thrown before any field is loaded.
            using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT ArbeitskraftID from Arbeitskraft a left join Ressourcenheader h on h.RessourcenHeaderID = a.ressourcenheaderId where h.aNummer=@aNummer", new Parameter("aNummer", nummer ?? "")))
            {
                if (dr.Read())
                    arbeitsKraftID = dr.GetInt32("ArbeitskraftID");
                else
                    throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Die Arbeitskraft wurde nicht gefunden!"));
            }

            Load(this.arbeitsKraftID);
        }

        /// <summary>
        /// Gibt bzw. setzt den Cache Modus für aus der Datenbank abgerufene Daten.
        /// </summary>
        public static bool CacheDataFromDB
        {
            // The cache exists exactly when the hashtable is non-null. Switching it off throws
            // away every cached instance.
            get { return ht_cacheArbeitskraft != null; }
            set
            {
                if (!value && ht_cacheArbeitskraft != null)
                    ht_cacheArbeitskraft = null;
                else if (value && ht_cacheArbeitskraft == null)
                    ht_cacheArbeitskraft = new Hashtable();
            }
        }

        /// <summary>
        /// Lädt eine Arbeitskraft und verwendet nach Möglichkeit bereits zwischengespeicherte Daten statt
        /// sie von der Datenbank abzurufen.
        /// </summary>
        /// <param name="id">ID der Arbeitskraft</param>
        /// <returns>neue Arbeitskraft</returns>
        public static Arbeitskraft GetArbeitskraft(int id)
        {
            // When caching is off, every call builds a new instance from the database. When it is
            // on, all callers share one instance per ID, so changes made by one caller are seen by
            // every other caller until the cache is switched off.
            if (ht_cacheArbeitskraft == null)
                return new Arbeitskraft(id);

            if (ht_cacheArbeitskraft.ContainsKey(id))
                return (Arbeitskraft)ht_cacheArbeitskraft[id];

            Arbeitskraft ak = new Arbeitskraft(id);
            if (ht_cacheArbeitskraft != null && !ht_cacheArbeitskraft.ContainsKey(id))
            {
                ht_cacheArbeitskraft.Add(id, ak);
            }
            return ak;
        }

        /// <summary>
        /// D a t e n   d e r   A r b e i t s k r a f t  laden.
        /// </summary>
		/// <param name="id">Die ID des zu ladenden Datensatzes.</param>
		private void Load(int id)
        {
            ulong vh;
            if (kostenobjekt == null)
                kostenobjekt = new Kostenobjekt();

            // The detail record is joined through the WHERE clause, not an ON clause, and only
            // headers with TypID 4 are accepted. If no row is returned, a
            // FenvitoRecordNotFoundException is thrown.
            string sql = "SELECT a.*, d.*, d.fpStueckkosten as Kosten,p.*,h.*,h.RessourcenHeaderID as HeaderID,h.VersionHash as vh,h.estatus as resstatus, h.werkbereichID as werkbereichID" +
                         " FROM Arbeitskraft a" +
                         " left join StrukturTyp ts on a.UnterTypID = ts.StrukturTypID" +
                         " left join Personal p on a.PersID = p.PersID" +
                         " left join Kunden k on a.LieferantID = k.KundenID" +
                         " left join Leiharbeiter l on a.LeiharbeiterID = l.LeiharbID" +
                         " LEFT JOIN RessourcenHeader h ON h.RessourcenHeaderID = a.RessourcenHeaderID," +
                         "RessourcenDetailDatensatz d" +
                         " where a.DetailID=d.RessourcenDetailID and ArbeitskraftID= " + id + " and h.ressourcenHeaderID = a.RessourcenHeaderID and h.TypID = " + 4;
            vh = 0;
            using (IDataReaderEx dr = dbConn.getResultReaderEx(sql))
            {
                if (!dr.Read())
                    throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Die Arbeitskraft wurde nicht gefunden!"));

                // History is switched off while the fields are filled from the database, so
                // setters such as Bemerkung record no change entries during a load. It is switched
                // back on once every field has been read.
                History.Enabled = false;
                headerID = dr.GetInt32("HeaderID");
                matchCode = dr.GetString("aMatchCode");
                angelegtAm = dr.GetDateTime("dateAngelegtAm");
                letzteÄnderung = dr.GetFenvitoDate("dateletzteAenderung");
                detailDatensatzID = dr.GetInt32("DetailID");
                typID = dr.GetNullsafeInt("TypID");
                untertypID = dr.GetNullsafeInt("UntertypID");
                kstID = dr.GetNullsafeInt("KostenstelleID");
                ktrID = dr.GetNullsafeInt("KostentraegerID");
                Bemerkung = dr.GetString("aBemerkung");
                bemerkungHistory = dr.GetString("aBemerkungHistory");
                persID = dr.GetNullsafeInt("PersID");
                lieferantID = dr.GetNullsafeInt("LieferantID");
                leiharbeiterID = dr.GetNullsafeInt("LeiharbeiterID");
                kostenobjekt.KostenTA = dr.GetDecimal("Kosten");
                kostenobjekt.KostenTSLohn = dr.GetDecimal("Kosten");
                this.EinheitLohn = Einheiten.GetEinheitByID(dr.GetNullsafeInt("EinheitLohnID"));
                teamID = dr.GetNullsafeInt("TeamID");
                ressourcenStatus = PPS.Enumerations.RessourcenStatus.GetByID(dr.GetInt32("resstatus"));
                werkbereich = PPS.Stammdaten.Werkbereich.GetWerkbereich(dr.GetInt32("werkbereichID"));
                vh = (ulong)dr.GetInt64("vh");
                History.Enabled = true;

                // Cost precedence while loading: first the detail record's fpStueckkosten, then
                // Lohnkosten_min from the joined Personal row if it is not NULL, and finally the
                // temporary-staff rate applied below. Each later step overwrites the earlier ones,
                // so the order of these blocks decides which cost wins.
                if (!dr.IsDBNull("Lohnkosten_min"))
                {
                    //zuerst sollten die Kosten aus der Ressource geladen und dann bei Bedarf von der ressource durch
                    //die aus Stammdaten ersetzt werden. Wenn genommen wird was grade verfügbar ist gibts Total-Chaos!
                    this.kostenobjekt.KostenTSLohn = dr.GetDecimal("Lohnkosten_min");
                    this.kostenobjekt.KostenTA = dr.GetDecimal("Lohnkosten_min");
                }
            }

            if (this.Fremdpersonal != null)
            {
                //Lohnkosten gehen auf eine Minute bezogen
                if (this.Fremdpersonal.KostenPro.Bezeichnung == "Minute")
                {
                    this.kostenobjekt.KostenTSLohn = this.Fremdpersonal.Kostensatz;
                    this.kostenobjekt.KostenTA = this.Fremdpersonal.Kostensatz;
                }
                else
                {
                    // The rate is stored per hour and converted to per minute. For example, a
                    // Kostensatz of 30 per hour gives 0.5 per minute.
                    this.kostenobjekt.KostenTSLohn = this.Fremdpersonal.Kostensatz / 60;
                    this.kostenobjekt.KostenTA = this.Fremdpersonal.Kostensatz / 60;
                }
            }
            // The version hash read from the header row is given to the locker, so a later
            // QueryEditmode can tell whether someone else changed the row since this load.
            rowLocker = this.CreateRowVersionInfo(vh);
        }

        public bool IsHumanRessource
        {
            get
            {
                return true;
            }
        }

        public Einheit EinheitLohn
        {
            get
            {
                if (this.einheitlohn != null)
                    return einheitlohn;
                return Einheiten.GetEinheitByID(12); //Stunden
            }
            set { this.einheitlohn = value; }
        }

        /// <summary>
        /// <para>Gibt die aktuelle Teamzugehörigkeit zurück oder setzt sie.</para>
        /// </summary>
        public int TeamID
        {
            get { return teamID; }
            set { teamID = value; }
        }

        /// <summary>
        /// Das Werkbereich in die die Arbeitskraft gehört.
        /// </summary>
        public PPS.Stammdaten.Werkbereich Werkbereich
        {
            get { return werkbereich; }
            set
            {
                // Both the current and the new plant area must be non-null, because both
                // descriptions are logged.
                History.AddEntry(new HistoryCheckEntry(werkbereich.Bezeichnung, value.Bezeichnung, "Werkbereich"));
                werkbereich = value;
            }
        }

        public StrukturTyp StrukturTyp
        {
            get
            {
                return StrukturTyp.Arbeitskraft;
            }
        }

        public int RessourcenHeaderID
        {
            get { return headerID; }
        }

        public int SchichtModellSetID
        {
            get
            {
                if (Personal != null)
                    return this.Personal.SchichtmodellsetID;
                // If there is no own-staff record, temporary staff is assumed, so one of the two
                // must be set.
                return this.Fremdpersonal.SchichtmodellsetID;
            }
        }

        /// <summary>
        /// Counts both own staff and temporary staff as having left when their exit date has passed
        /// or their entry date is still in the future. The result is sorted by ID so that
        /// ArbeitskraftAusgeschieden can binary-search it.
        /// </summary>
        public static int[] GetAusgeschiedeneArbeitskräfteIDsSortiert()
        {
            ArrayList result = new ArrayList();
            using (IDataReaderEx r = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT a.arbeitskraftid FROM arbeitskraft a JOIN personal p ON p.persid = a.persid AND (p.dateaustritt < NOW() OR p.dateeintritt > NOW()) UNION SELECT a.arbeitskraftid FROM arbeitskraft a JOIN leiharbeiter l ON a.LeiharbeiterID = l.LeiharbID AND (l.dateaustritt < NOW() OR l.dateeintritt > NOW()) ORDER BY arbeitskraftid"))
            {
                while (r.Read())
                    result.Add(r.GetInt32("arbeitskraftid"));
            }
            return (int[])result.ToArray(typeof(int));
        }

        public static bool CacheDataFromDB_Ausgeschieden
        {
            get { return ausgeschiedeneArbeitskräfteIDs != null; }
            set
            {
                // Setting the same value again returns early, so turning the cache on while it is
                // already on does not refresh the list. To reload it, set it to false and then
                // back to true.
                if (CacheDataFromDB_Ausgeschieden == value) return;
                ausgeschiedeneArbeitskräfteIDs = value ? GetAusgeschiedeneArbeitskräfteIDsSortiert() : null;
            }
        }

        /// <summary>
        /// Works like the parameterless variant, but tests the given point in time instead of
        /// NOW(), and always queries the database without using the cache. It returns true if any
        /// row matches, meaning the worker is outside the entry/exit window at that time.
        /// </summary>
        public static bool ArbeitskraftAusgeschieden(int akID, DateTime zeit)
        {
            DB_Connection c = Benutzerverwaltung.User.Current.Datenbankverbindung;
            using (IDataReaderEx r = c.getResultReaderEx("SELECT a.arbeitskraftid FROM arbeitskraft a JOIN personal p ON p.persid = a.persid AND (p.dateaustritt < " + DbTools.DateToDBValue(zeit) + " OR p.dateeintritt > " + DbTools.DateToDBValue(zeit) + ") AND a.arbeitskraftid = " + akID + " UNION SELECT a.arbeitskraftid FROM arbeitskraft a JOIN leiharbeiter l ON a.LeiharbeiterID = l.LeiharbID AND (l.dateaustritt < " + DbTools.DateToDBValue(zeit) + " OR l.dateeintritt > " + DbTools.DateToDBValue(zeit) + ") AND a.arbeitskraftid = " + akID))
                return r.Read();
        }

        public static bool ArbeitskraftAusgeschieden(int akID)
        {
            if (!CacheDataFromDB_Ausgeschieden)
            {
                using (IDataReaderEx r = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT a.arbeitskraftid FROM arbeitskraft a JOIN personal p ON p.persid = a.persid AND (p.dateaustritt < NOW() OR p.dateeintritt > NOW()) AND a.arbeitskraftid = " + akID + " UNION SELECT a.arbeitskraftid FROM arbeitskraft a JOIN leiharbeiter l ON a.LeiharbeiterID = l.LeiharbID AND (l.dateaustritt < NOW() OR l.dateeintritt > NOW()) AND a.arbeitskraftid = @akID", new Parameter("akID", akID)))
                    return r.Read();
            }
            // The binary search is only valid because the cached array is sorted: the query behind
            // it ends with ORDER BY arbeitskraftid. The array is a snapshot taken when the cache
            // was switched on, with NOW() evaluated at that moment, so people who leave later are
            // not reflected until the cache is rebuilt.
            return Array.BinarySearch(ausgeschiedeneArbeitskräfteIDs, akID) >= 0;
        }

        private ZeitPlanungObjekt zpObjekt;

        /// <summary>
        /// Liefert das Zeit-Planungsobjekt für die Arbeitskraft.
        /// </summary>
        public override ZeitPlanungObjekt ZeitPlanungObjekt
        {
            get
            {
                if (this.zpObjekt == null)
                    this.zpObjekt = new ZeitPlanungObjekt(this);
                return zpObjekt;
            }
        }

        private System.Collections.ArrayList abwesenheitListe;

        /// <summary>
        /// Liefert die mit der Arbeitskraft verknüpfte Abwesenheitsliste.
        /// </summary>
        public override System.Collections.ArrayList AbwesenheitListe
        {
            get
            {
                // The absence list is loaded once and then reused. A later change to the linked
                // staff does not refresh it.
                if (this.abwesenheitListe != null)
                    return this.abwesenheitListe;
                return this.abwesenheitListe = this.AbwesenheitLoad();
            }
        }

        /// <summary>
        /// Gibt die Kostenstelle der Arbeitskraft zurück.
        /// </summary>
        public Kostenstelle Kostenstelle
        {
            get
            {
                // The cost centre is resolved once and then kept in kst. The sources are tried in
                // order own staff, temporary staff, supplier, and an ID of 0 counts as not set.
                if (kst != null)
                    return kst;
                if (Personal != null && Personal.KostenstelleID != 0)
                    return kst = new Kostenstelle(Benutzerverwaltung.User.Current, Personal.KostenstelleID);
                if (Fremdpersonal != null && Fremdpersonal.KostenstelleID != 0)
                    return kst = new Kostenstelle(Benutzerverwaltung.User.Current, Fremdpersonal.KostenstelleID);
                if (this.aktLieferant != null && this.aktLieferant.KostenStelleID != 0)
                    return kst = new Kostenstelle(Benutzerverwaltung.User.Current, this.aktLieferant.KostenStelleID);
                return null;
            }
        }

        /// <summary>
        /// Gibt den Kostenträger der Person zurück
        /// </summary>
        public Kostenstelle Kostenträger
        {
            get
            {
                // The same resolution as for the cost centre, but using the cost-object IDs, with
                // the result cached in ktr.
                if (ktr != null)
                    return ktr;
                if (Personal != null && Personal.KostenträgerID != 0)
                    return ktr = new Kostenstelle(Benutzerverwaltung.User.Current, Personal.KostenträgerID);
                if (Fremdpersonal != null && Fremdpersonal.KostenträgerID != 0)
                    return ktr = new Kostenstelle(Benutzerverwaltung.User.Current, Fremdpersonal.KostenträgerID);
                if (this.aktLieferant != null && this.aktLieferant.KostenTraegerID != 0)
                    return ktr = new Kostenstelle(Benutzerverwaltung.User.Current, this.aktLieferant.KostenTraegerID);
                return null;
            }
        }

        /// <summary>
        /// Gibt die Minutenlohnkosten der Person zurück.
        /// </summary>
        public decimal Lohnkosten_min
        {
            get
            {
                // Returns cost per minute. Own staff supply the value directly; temporary staff
                // with an hourly rate are divided by 60. Suppliers and records with no link return
                // 0.
                if (this.Personal != null)
                    return this.Personal.Lohnkosten_min;
                else if (this.Fremdpersonal != null)
                {
                    if (this.Fremdpersonal.KostenPro == Kostensatzeinheit.Minute)
                        return this.Fremdpersonal.Kostensatz;
                    else
                        return this.Fremdpersonal.Kostensatz / 60;
                }
                else if (this.aktLieferant != null)
                {
                    return 0;
                }
                return 0;
            }
        }

        /// <summary>
        /// Gibt den Verkaufskalkulationsaufschlagsfaktor für Geleistete Ressourcenmehrkosten zurück.
        /// </summary>
        public decimal FaktorVKalk
        {
            get
            {
                // The factor is 1 for temporary staff and suppliers and 0 when nothing is linked.
                // Only own staff carry their own factor.
                if (this.Personal != null)
                    return this.Personal.FaktorVKalk;
                else if (this.Fremdpersonal != null)
                    return 1;
                else if (this.aktLieferant != null)
                    return 1;
                return 0;
            }
        }

        /// <summary>
        /// L a d e   d i e   g e s a m t e   A r b e i t s k r a f t g r u p p e.
        /// </summary>
		public ArbeitskraftGruppe Team
        {
            get
            {
                if (aktTeam != null)
                    return aktTeam;
                else if (teamID != 0)
                {
                    return aktTeam = new ArbeitskraftGruppe(teamID);
                }
                else
                    return null;
            }
            set
            {
                //von wert auf null
                if (aktTeam != null && value == null)
                    History.AddEntry(new HistoryCheckEntry("", "", "Gruppe"), false);
                //von null auf wert
                else if (aktTeam == null && value != null)
                    History.AddEntry(new HistoryCheckEntry("", value.Bezeichnung, "Gruppe"), false);
                //von wert auf wert
                else if (aktTeam != null && value != null)
                    History.AddEntry(new HistoryCheckEntry(aktTeam.Bezeichnung, value.Bezeichnung, "Gruppe"));
                aktTeam = value;
                // teamID is kept in step with aktTeam because Save and the team getter use the ID.
                // A null group is stored as 0.
                if (value == null)
                    teamID = 0;
                else
                    teamID = value.ID;
            }
        }

        /// <summary>
        /// Bemerkung
        /// </summary>
        public override string Bemerkung
        {
            get { return base.Bemerkung; }
            set
            {
                History.AddEntry(new HistoryCheckEntry(base.Bemerkung, value, "Bemerkungen"));
                base.Bemerkung = value;
            }
        }

        /// <summary>
        /// Historie
        /// </summary>
        public override string BemerkungHistory
        {
            get { return base.BemerkungHistory; }
            set
            {
                History.AddEntry(new HistoryCheckEntry(base.BemerkungHistory, value, "Historie-Bemerkungen"));
                base.BemerkungHistory = value;
            }
        }

        /// <summary>
        /// Status
        /// </summary>
        public override PPS.Enumerations.RessourcenStatus StatusRessource
        {
            get { return base.StatusRessource; }
            set
            {
                // A status that was previously null is logged as a change from an empty value. The
                // new value must not be null.
                if (base.StatusRessource == null)
                    History.AddEntry(new HistoryCheckEntry("", value.Bezeichnung, "Status"), false);
                else
                    History.AddEntry(new HistoryCheckEntry(base.StatusRessource.Bezeichnung, value.Bezeichnung, "Status"));

                base.StatusRessource = value;
            }
        }

        /// <summary>
        /// Matchcode
        /// </summary>
        public override string MatchCode
        {
            get { return base.MatchCode; }
            set
            {
                History.AddEntry(new HistoryCheckEntry(base.MatchCode, value, "Matchcode"));
                base.MatchCode = value;
            }
        }

        /// <summary>
        /// Untertyp
        /// </summary>
        public override Struktur UnterTyp
        {
            get { return base.UnterTyp; }
            set
            {
                // The comparison uses the current base value before it is replaced, so the three
                // branches cover adding, removing and changing the subtype.
                if (UnterTyp == null && value != null)
                    History.AddEntry(new HistoryCheckEntry("", value.Bezeichnung, "Untertyp"), false);
                else if (UnterTyp != null && value == null)
                    History.AddEntry(new HistoryCheckEntry("", "", "Untertyp"), false);
                else if (UnterTyp != null && value != null)
                    History.AddEntry(new HistoryCheckEntry(base.UnterTyp.Bezeichnung, value.Bezeichnung, "Untertyp"));

                base.UnterTyp = value;
            }
        }

        /// <summary>
        /// Historien-Helfer
        /// </summary>
        public HistoryLogHelper History
        {
            get
            {
                if (histLogHelper == null)
                    histLogHelper = new HistoryLogHelper(this, HistoryTables.Arbeitskraft);

                return histLogHelper;
            }
        }

        /// <summary>
        /// F ü l l t   d i e   A b w e s e n h e i t s l i s t e   m i t   d e m   S c h i c h t m o d e l ls o w i e   d i e   B u c h u n g e n   d e r  Arbeitskraft.
        /// </summary>
        public ArrayList AbwesenheitLoad()
        {
            // Without an own-staff record the result is an empty list, never null.
            ArrayList abw = new ArrayList();

            //aus dem Schichtmodell
            if (Personal != null)
                abw = this.Personal.AbwesenheitListe;

            return abw;
        }

        /// <summary>
        /// 		Erzeugt aus einem Personaldatensatz eine Arbeitskraft.
        /// </summary>
        /// <param name="personalID"></param>
        /// <returns></returns>
        public static Arbeitskraft GetArbeitskraftNachPersonal(int personalID)
        {
            // The object is built with the parameterless constructor and then filled directly from
            // the row. It therefore keeps the flags of a new record and gets no row locker.
            DB_Connection dbconn = Benutzerverwaltung.User.Current.Datenbankverbindung;
            Arbeitskraft ak = new Arbeitskraft();

            //String abfolge ist wichtig!
            string sqlak = "SELECT Distinct a.*, d.*,d.fpStueckkosten as Kosten,p.*,h.*,h.RessourcenHeaderID as HeaderID,h.estatus as resstatus, h.werkbereichID as werkbereichID" +
                         " FROM arbeitskraft a" +
                         " left join StrukturTyp ts on a.UnterTypID = ts.StrukturTypID" +
                         " left join Personal p on a.PersID = p.PersID" +
                         " left join Kunden k on a.LieferantID = k.KundenID" +
                         " left join Leiharbeiter l on a.LeiharbeiterID = l.LeiharbID" +
                         " LEFT JOIN RessourcenHeader h ON h.RessourcenHeaderID = a.RessourcenHeaderID," +
                         "RessourcenDetailDatensatz d" +
                         " Where a.DetailID=d.RessourcenDetailID and a.PersID = " + personalID + " and h.ressourcenHeaderID = a.RessourcenHeaderID and h.TypID = " + 4;
            using (IDataReaderEx dr = dbconn.getResultReaderEx(sqlak))
            {
                if (!dr.Read())
                    throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Der Mitarbeiter ist keine Arbeitskraft der PPS!"));

                ak.arbeitsKraftID = dr.GetInt32("ArbeitskraftID");
                // Here the header ID is read from the RessourcenHeaderID column; Load uses the
                // HeaderID alias for the same value.
                ak.headerID = dr.GetInt32("RessourcenHeaderID");
                ak.matchCode = dr.GetString("aMatchCode");
                ak.angelegtAm = dr.GetDateTime("dateAngelegtAm");
                ak.letzteÄnderung = dr.GetFenvitoDate("dateletzteAenderung");
                ak.detailDatensatzID = dr.GetInt32("DetailID");
                ak.typID = dr.GetNullsafeInt("TypID");
                ak.untertypID = dr.GetNullsafeInt("UntertypID");
                ak.kstID = dr.GetNullsafeInt("KostenstelleID");
                ak.ktrID = dr.GetNullsafeInt("KostentraegerID");
                ak.Bemerkung = dr.GetString("aBemerkung");
                ak.bemerkungHistory = dr.GetString("aBemerkungHistory");
                ak.persID = dr.GetNullsafeInt("PersID");
                ak.lieferantID = dr.GetNullsafeInt("LieferantID");
                ak.leiharbeiterID = dr.GetNullsafeInt("LeiharbeiterID");
                ak.kostenobjekt.KostenTSLohn = dr.GetDecimal("Kosten");
                ak.EinheitLohn = Einheiten.GetEinheitByID(dr.GetNullsafeInt("EinheitLohnID"));
                ak.teamID = dr.GetNullsafeInt("TeamID");
                ak.ressourcenStatus = PPS.Enumerations.RessourcenStatus.GetByID(dr.GetInt32("resstatus"));
                ak.werkbereich = PPS.Stammdaten.Werkbereich.GetWerkbereich(dr.GetInt32("werkbereichID"));
            }

            return ak;
        }

        /// <summary>
        /// Ermittelt die archivierten Arbeitskräfte zu einem Auftrag.
        /// </summary>
        /// <param name="fertigungsauftragsID">ID des Auftrags</param>
        /// <returns>Datenbankabfrage die die Arbeitskräfte zurückgibt</returns>
        public static string GetSQLarchivierteRessourcen(int fertigungsauftragsID)
        {
            // Returns the workers on the positions of an order whose exit date has passed: first
            // temporary staff, then own staff, combined with UNION ALL. Positions marked as
            // deleted are left out, and each row carries the superior work step taken from the
            // parent position.
            return ("SELECT rh.ressourcenheaderid, " +
                "a.arbeitskraftid" + " AS ressourcenid, " +
                "rh.anummer, " +
                "rh.abezeichnung, " +
                "fap.apositionsnummer, " +
                "rh.typid, " +
                "ag.abezeichnung AS agbez, " +
                "ag.aarbeitsgangnummer " +
                "FROM fertigungsauftragsposition fap JOIN arbeitskraft a ON fap.etyp=" + PositionsTyp.Mitarbeiter.ID + " AND a.arbeitskraftid = fap.komponentenid " +
                "JOIN ressourcenheader rh on rh.ressourcenheaderid=a.ressourcenheaderid " +
                "JOIN leiharbeiter alh ON alh.leiharbid=a.leiharbeiterid AND alh.dateaustritt < NOW() " +
                "JOIN fertigungsauftragsposition o ON o.positionid=fap.oberpositionid AND o.etyp=" + PositionsTyp.Arbeitsgang.ID + " " +
                "JOIN arbeitsgang ag ON ag.arbeitsgangid=o.komponentenid " +
                "WHERE fap.fapgeloeschtid IS NULL AND " + "fap.auftragid=" + fertigungsauftragsID + " " +
                "UNION ALL " +
                "SELECT rh.ressourcenheaderid, " +
                "a.arbeitskraftid" + " AS ressourcenid, " +
                "rh.anummer, " +
                "rh.abezeichnung, " +
                "fap.apositionsnummer, " +
                "rh.typid, " +
                "ag.abezeichnung AS agbez, " +
                "ag.aarbeitsgangnummer " +
                "FROM fertigungsauftragsposition fap JOIN arbeitskraft a ON fap.etyp=" + PositionsTyp.Mitarbeiter.ID + " " +
                " AND a.arbeitskraftid = fap.komponentenid " +
                "JOIN ressourcenheader rh on rh.ressourcenheaderid=a.ressourcenheaderid " +
                "JOIN personal ap ON a.persid=ap.persid AND ap.dateaustritt < NOW() " +
                "JOIN fertigungsauftragsposition o ON o.positionid=fap.oberpositionid AND o.etyp=" + PositionsTyp.Arbeitsgang.ID + " " +
                "JOIN arbeitsgang ag ON ag.arbeitsgangid=o.komponentenid " +
                "WHERE fap.fapgeloeschtid IS NULL AND fap.auftragid=" + fertigungsauftragsID);
        }

        /// <summary>
        /// L e g t   e i n e   A r b e i t s k r a f t   a n.
        /// </summary>
		/// <param name="persID">ID der Person.</param>
		/// <param name="artID">Die Arbeitskraftart.</param>
		public static void PPSArbeitskraftAnlegen(int persID, int artID)
        {
            try
            {
                // 1 means own staff and 2 means temporary staff. Every other value, including 3,
                // creates nothing and raises no error.
                switch (artID)
                {
                    case 1:
                        {
                            Personal execPers = new Personal(persID, true);

                            Arbeitskraft akNeu = new Arbeitskraft();
                            akNeu.Personal = execPers;

                            akNeu.arbeitskraftNummer = execPers.Nummer.ToString();
                            akNeu.matchCode = execPers.Matchcode;
                            akNeu.StatusRessource = PPS.Enumerations.RessourcenStatus.Frei;
                            akNeu.untertypID = (int)Struktur.StrukturenIDs.RessourcenMitarbeiter;
                            akNeu.typID = (int)Struktur.StrukturenIDs.RessourcenMitarbeiter;
                            akNeu.werkbereich = PPS.Stammdaten.Werkbereich.GetWerkbereich(1);
                            // Saving a new record takes the edit lock, so the lock is released
                            // right after the save.
                            akNeu.Save();
                            akNeu.LeaveEditmode();
                        }
                        break;
                    case 2:
                        {
                            Leiharbeiter execPers = new Leiharbeiter(persID);

                            Arbeitskraft akNeu = new Arbeitskraft();
                            akNeu.Fremdpersonal = execPers;

                            akNeu.arbeitskraftNummer = execPers.Nummer.ToString();
                            akNeu.matchCode = execPers.Matchcode;
                            akNeu.StatusRessource = PPS.Enumerations.RessourcenStatus.Frei;
                            akNeu.untertypID = (int)Struktur.StrukturenIDs.RessourcenMitarbeiter;
                            akNeu.typID = (int)Struktur.StrukturenIDs.RessourcenMitarbeiter;
                            akNeu.werkbereich = PPS.Stammdaten.Werkbereich.GetWerkbereich(1);
                            akNeu.Save();
                            akNeu.LeaveEditmode();
                        }
                        break;
                    case 3:
                        break;

                    default: break;
                }
            }
            catch (ApplicationException ex)
            {
                // Only ApplicationException is wrapped here; other exception types pass through
                // unchanged.
                throw new ApplicationException(Sprachtools.Translate("Arbeitskraft konnte nicht angelegt werden! {0}", ex.Message));
            }
        }

        /// <summary>
        /// Eine Eigenleistung Speichern.
        /// </summary>
        public void Save()
        {
            // At least one of own staff, supplier or temporary staff must be linked, otherwise
            // nothing is written.
            if (aktPersonal == null && aktLieferant == null && aktLeiharbeiter == null)
                throw new ApplicationException(Sprachtools.Translate("Es wurde kein Personal ausgewählt!\nArbeitskräfte können nur einem Personaldatensatz zugeordnet werden!"));

            try
            {
                dbConn.BeginTransaction();
                if (isnew)
                {
                    // For a new record the header, detail and Arbeitskraft rows are inserted
                    // first, in that order, because each later row refers to the ID of an earlier
                    // one. The updates that follow then write the actual field values.
                    this.typ = new Struktur(Benutzerverwaltung.User.Current, (int)Struktur.StrukturenIDs.RessourcenMitarbeiter);
                    headerID = dbConn.InsertValues_ID("RessourcenHeader",
                        new Parameter("dateAngelegtAm", AngelegtAm),
                        new Parameter("aNummer", Nummer),
                        new Parameter("TypID", typ.StrukturID),
                        new Parameter("WerkbereichID", werkbereich.ID));

                    detailDatensatzID = dbConn.InsertValues_ID("RessourcenDetailDatensatz",
                        new Parameter("KostenstelleID", kst),
                        new Parameter("KostentraegerID", ktr));

                    arbeitsKraftID = dbConn.InsertValues_ID("Arbeitskraft",
                       new Parameter("DetailID", detailDatensatzID),
                       new Parameter("RessourcenHeaderID", headerID));
                    // The locker is keyed on headerID, so it can only be created after the header
                    // row has been inserted. Only the lock is taken: a reload here would replace
                    // the fields set before Save with the empty new rows.
                    rowLocker = CreateDataRowLocker();
                    rowLocker.QueryEditmode();
                    WasNew = true;
                }
                dbConn.UpdateValues("Arbeitskraft",
                "ArbeitskraftID = " + arbeitsKraftID,
                new Parameter("UntertypID", UnterTyp != null ? UnterTyp.StrukturID : 0),
                new Parameter("aBemerkungHistory", BemerkungHistory),
                new Parameter("aBemerkung", Bemerkung),
                new Parameter("PersID", Personal),
                new Parameter("LeiharbeiterID", Fremdpersonal),
                new Parameter("TeamID", Team),
                new Parameter("LieferantID", ExternerMA), new Parameter("EinheitLohnID", this.EinheitLohn));
                dbConn.UpdateValues("RessourcenDetailDatensatz", "RessourcenDetailID = " + detailDatensatzID,
                new Parameter("KostenstelleID", kst),
                new Parameter("KostentraegerID", ktr),
                new Parameter("fpStueckkosten", kostenobjekt.KostenTSLohn));

                dbConn.UpdateValues("RessourcenHeader", "RessourcenHeaderID = " + headerID,
                    new Parameter("RessourcenID", ID),
                    new Parameter("aBezeichnung", Bezeichnung),
                    new Parameter("amatchCode", matchCode),
                    new Parameter("aNummer", Nummer),
                    new Parameter("eStatus", ressourcenStatus.ID),
                    new Parameter("TypID", this.Typ.StrukturID),
                    new Parameter("WerkbereichID", werkbereich.ID));
                // Only an existing record was loaded with a version hash, so only then is the row
                // locker told about the modification.
                if (!isnew)
                    rowLocker.Modify();

                dbConn.Commit();

                // History is written only after the commit, so a save that is rolled back leaves
                // no history entries.
                History.Save();

                // The new and modified flags are cleared only when the whole save succeeded.
                isnew = false;
                modified = false;
            }
            catch (FenvitoDuplicateEntryException)
            {
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Die Arbeitskraftnummer ist bereits vergeben!" + '\n' + "Bitte wählen Sie eine andere aus!"));
            }
            catch (FenvitoIllegalOperationException eio)
            {
                dbConn.Rollback();
                throw new ApplicationException(eio.Message);
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// Speichert die Teamzuordnung der Arbeitskraft.
        /// </summary>
        /// <param name="id">von außen gereichte Team-ID.</param>
		public void SaveTeamZuordnung(int id)
        {
            try
            {
                string sql = "update Arbeitskraft set TeamID = " + id + " where ArbeitskraftID = " + this.ID;
                dbConn.nonquery(sql);
            }
            catch (FenvitoIllegalOperationException ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// Setzt das TeamID-Feld nach einer Löschung wieder auf NULL    
        /// </summary>
        public void LöscheTeamZuordnung()
        {
            try
            {
                string sql = "update Arbeitskraft set TeamID = null where ArbeitskraftID = " + this.ID;
                dbConn.nonquery(sql);
            }
            catch (FenvitoIllegalOperationException ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// L ö s c h t   d i e   A r b e i t s k r a f t.
        /// </summary>
        public void Delete()
        {
            // Deleting requires the edit lock. If the lock is held by someone else, an
            // ApplicationException is thrown before anything is deleted.
            QueryEditmode();
            // delType tells the constraint errors raised below apart from those raised by the
            // database. Our own errors are passed on unchanged, while database constraint errors
            // become the generic "still in use" message.
            int delType = 0;
            try
            {
                dbConn.BeginTransaction();

                //prüfen ob Arbeitskraft in einem Team verwendet wird!
                if (Convert.ToInt32(dbConn.gettext("SELECT COUNT(*) FROM Arbeitskraft WHERE ArbeitskraftID = " + this.ID + " AND TeamID is not null")) > 0)
                {
                    delType = 1;
                    throw new FenvitoConstraintException(Sprachtools.Translate("Die Arbeitskraft wird noch in einer Arbeitskraftgruppe verwendet!"));
                }

                if (Convert.ToInt32(dbConn.gettext("SELECT COUNT(*) FROM poolZuo WHERE ressourcenHeaderID = " + this.RessourcenHeaderID)) > 0)
                {
                    delType = 2;
                    throw new FenvitoConstraintException(Sprachtools.Translate("Die Arbeitskraft wird noch in einem Lohnpool verwendet!"));
                }
                //alternative Lohnsätze löschen!
                dbConn.nonquery("delete from AlternativeLohnKosten where ArbeitskraftID =" + this.ID);

                //löschen
                dbConn.DeleteRow("Arbeitskraft", "ArbeitskraftID=" + ID);
                dbConn.DeleteRow("RessourcenDetailDatensatz", "RessourcenDetailID=" + detailDatensatzID);
                dbConn.DeleteRow("RessourcenHeader", "RessourcenHeaderID=" + headerID);

                dbConn.Commit();

                // History records the deletion only after the commit has succeeded.
                History.Delete();
                deleted = true;
                isnew = false;
                modified = false;
            }
            catch (FenvitoConstraintException zce)
            {
                dbConn.Rollback();
                if (delType == 1 || delType == 2)
                    throw zce;
                throw new ApplicationException(Sprachtools.Translate("Der Mitarbeiter kann nicht gelöscht werden da er noch verwendet wird!"));
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw new ApplicationException(ex.Message);
            }
        }

        public AKArt ArbeitskraftArt
        {
            get
            {
                if (Personal != null)
                    return AKArt.Arbeitskraft;
                if (Fremdpersonal != null)
                    return AKArt.Fremdpersonal;
                return null;
            }
        }

        /// <summary>
        /// G i b t   d i e   N u m m e r   d e r   A r b e i t s k r a f t  zurück.
        /// </summary>
        public override string Nummer
        {
            get
            {
                //hängt ab ob es sich um eine Arbeitskraft, Fremdpersonal, oder externen MA handelt!
                switch ((int)ArbeitskraftArt)
                {
                    case 0:
                        // The number is built from a prefix plus the number of the linked record:
                        // P for own staff, L for temporary staff, E for an external supplier. For
                        // example, own-staff number 4711 gives "P4711". If no case matches, the
                        // value computed by the previous call is returned.
                        hilfsnummer = "P" + Personal.Nummer;
                        break;
                    case 1:
                        hilfsnummer = "L" + Fremdpersonal.Nummer;
                        break;
                    case 2:
                        hilfsnummer = "E" + ExternerMA.Nummer;
                        break;
                }
                return hilfsnummer;
            }
        }

        public Personal Personal
        {
            get
            {
                if (aktPersonal != null)
                    return aktPersonal;
                if (persID != 0)
                    return aktPersonal = Personal.LoadCached(persID);
                return null;
            }
            set { aktPersonal = value; }
        }

        public int PersonalID
        {
            get { return this.persID; }
        }

        internal Leiharbeiter Fremdpersonal
        {
            get
            {
                if (aktLeiharbeiter != null)
                    return aktLeiharbeiter;
                if (leiharbeiterID != 0)
                    return aktLeiharbeiter = Leiharbeiter.LoadCached(leiharbeiterID);
                return null;
            }
            set { aktLeiharbeiter = value; }
        }

        internal Lieferant ExternerMA
        {
            get
            {
                if (aktLieferant != null)
                    return aktLieferant;
                if (lieferantID != 0)
                    return aktLieferant = new Lieferant(lieferantID);
                return null;
            }
            set { aktLieferant = value; }
        }

        /// <summary>
        /// Aktiv oder Status Aktiv schon vorbei!(zukünftige werden nicht berücksichtigt... bis zum Tag des Ausscheidens ist noch alles ok!)
        /// </summary>
        public bool NochAktiv
        {
            get
            {
                // The answer depends on the kind of worker. Suppliers and records with no link
                // always count as not active.
                if (ArbeitskraftArt == AKArt.Arbeitskraft)
                    return Personal != null && Personal.NochAktiv;
                if (ArbeitskraftArt == AKArt.Fremdpersonal)
                    return Fremdpersonal != null && Fremdpersonal.NochAktiv;
                return false;
            }
        }

        /// <summary>
        /// Aktiv laut Eintritts- und Austrittsdatum.
        /// </summary>
        public bool AktivLautDatum
        {
            get
            {
                if (ArbeitskraftArt == AKArt.Arbeitskraft)
                    return Personal != null && Personal.AktivLautDatum;
                if (ArbeitskraftArt == AKArt.Fremdpersonal)
                    return Fremdpersonal != null && Fremdpersonal.AktivLautDatum;
                return false;
            }
        }
        public DateTime DateEintritt
        {
            get
            {
                if (ArbeitskraftArt == AKArt.Arbeitskraft)
                {
                    // DateTime.MinValue is returned whenever no date is known, including for
                    // suppliers.
                    if (Personal != null && Personal.EintrittsDatum != null)
                        return Personal.EintrittsDatum.Date;
                    return DateTime.MinValue;
                }
                else if (ArbeitskraftArt == AKArt.Fremdpersonal)
                {
                    if (Fremdpersonal != null && Fremdpersonal.EintrittsDatum != null)
                        return Fremdpersonal.EintrittsDatum.Date;
                    return DateTime.MinValue;
                }
                return DateTime.MinValue;
            }
        }
        public DateTime DateAustritt
        {
            get
            {
                if (ArbeitskraftArt == AKArt.Arbeitskraft)
                {
                    if (Personal != null && Personal.AustrittsDatum != null)
                        return Personal.AustrittsDatum.Date;
                    return DateTime.MinValue;
                }
                else if (ArbeitskraftArt == AKArt.Fremdpersonal)
                {
                    if (Fremdpersonal != null && Fremdpersonal.AustrittsDatum != null)
                        return Fremdpersonal.AustrittsDatum.Date;
                    return DateTime.MinValue;
                }
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// G i b t   d i e   B e z e i c h n u n g   d e r   A r b e i t s k r a f t  zurück.
        /// </summary>
        public override string Bezeichnung
        {
            get
            {
                //hängt ab ob es sich um eine Arbeitskraft, Fremdpersonal, oder externen MA handelt!
                if (Personal != null)
                    bez = aktPersonal.Name + ", " + aktPersonal.Vorname;
                else if (ExternerMA != null)
                    bez = aktLieferant.FirmBez1;
                else
                    bez = Fremdpersonal.Name + ", " + Fremdpersonal.Vorname;

                return bez;
            }
        }

        /// <summary>
        /// Gibt die Arbeitskraftqualifikationen zurück, sofern es eine normale Arbeitskraft ist.
        /// </summary>
        public IList QualifikationsListe
        {
            get
            {
                // Once loaded, the qualification list is reused. Without an own-staff record the
                // result is null.
                if (qualifikationen != null)
                    return qualifikationsListe;
                else if (aktPersonal != null)
                {
                    qualifikationen = new PersonalModul.Quali(aktPersonal);
                    return qualifikationsListe = qualifikationen.QualiListe;
                }
                return null;
            }
        }

        /// <summary>
        /// holt neue Daten-Lohnkosten - aus Stammdaten.
        /// </summary>
        /// <returns>Kostenobjekt</returns>
        public Kostenobjekt GetNeueKostenAusStamm()
        {
            // The connection is filled in lazily, in case it is not set when this method is
            // called.
            if (dbConn == null)
                dbConn = User.Current.Datenbankverbindung;

            // Only own staff are re-read. For other kinds the current cost object is returned
            // unchanged. If the staff row is missing, an ApplicationException is thrown.
            if (DatensatzToolkit.IsValidID(persID))
            {
                string sql = "select lohnkosten_min from Personal where PersID = " + persID;
                using (IDataReaderEx dr = dbConn.getResultReaderEx(sql))
                {
                    if (!dr.Read())
                        throw new ApplicationException(Sprachtools.Translate("Daten konnten nicht erneut abgerufen werden!"));
                    kostenobjekt.KostenTSLohn = dr.GetDecimal("lohnkosten_min");
                    kostenobjekt.KostenTA = dr.GetDecimal("lohnkosten_min");
                }
            }
            return kostenobjekt;
        }

        /// <summary>
        /// Methode speziel dazu da um Buchungen und Feiertage abzufangen.
        /// </summary>
        /// <param name="von"></param>
        /// <param name="bis"></param>
        /// <returns></returns>
        public ArrayList AbwesenheitOhneFehlzeitenSortiert_AusDB(DateTime von, DateTime bis)
        {
            //Aufruf der Methode im Personal damit auch Werte korrekt zurückgelierfert werden können,
            //wenn Hashtable verwendet wird!(wegen CacheDataFromDB)
            return (Personal.AbwesenheitOhneFehlzeitenSortiert_AusDB(this.persID, von, bis));
        }

        /// <summary>
        /// Für Kapazitaetsplanungsinformationssystem benötigt.
        /// Für jede Arbeitskraft wird jeweils ihre Abwesenheitsliste in eine Hashtable zurückgegeben.
        /// Durch das Überschreiben des Hashcodes für Abwesenheit in der Klasse Abwesenheit konnten die Anfragen
        /// für eine bestimmte Arbeitskraft sehr verkürzt werden.
        /// </summary>
        /// <param name="personalIDs"></param>
        /// <param name="von"></param>
        /// <param name="bis"></param>
        /// <returns></returns>
        public static Hashtable AbwesenheitOhneFehlzeitenSortiert_AusDB(System.Collections.ArrayList personalIDs, DateTime von, DateTime bis)
        {
            return Personal.AbwesenheitOhneFehlzeitenSortiert_AusDB(personalIDs, von, bis);
        }


        /// <summary>
        /// S t a n d a r d l o h n k o s t e n  der Arbeitskraft holen/setzen.
        /// </summary>
		public decimal StandardLohnkosten
        {
            get { return standardlohnkosten; }
            set { standardlohnkosten = value; }
        }

        /// <summary>
        /// S t a n d a r d v e r k a u f s k a l k u l a t i o n s a u f s c h l a g s f a k t o r  der Arbeitskraft holen/setzen.
        /// </summary>
		public decimal StandardVKFaktor
        {
            get { return standardvkfaktor; }
            set { standardvkfaktor = value; }
        }

        /// <summary>
        /// S t a n d a r d v e r k a u f s P r e i s  der Arbeitskraft holen/setzen.
        /// </summary>
		public decimal StandardVKPreis
        {
            get { return standardvkPreis; }
            set { standardvkPreis = value; }
        }

        /// <summary>
        /// A l t e r n a t i v l o h n k o s t e n t a b e l l e der Arbeitskraft holen/setzen.
        /// </summary>
		public FenvitoDataTable AlternativeLohnkostenTabelle
        {
            get
            {
                //wenn schon geladen, dann nur zurückgeben!
                if (alternativeLohnkostenTabelle != null)
                    return alternativeLohnkostenTabelle;
                else if (this.Personal != null)
                    //Tabelle aus dem Personal übernehmen
                    return alternativeLohnkostenTabelle = Personal.AlternativeLohnkostenTabelle;
                else if (this.Fremdpersonal != null)
                    //Fremdpersonal hat keine alternativen Lohnkosten
                    return alternativeLohnkostenTabelle = null;
                return null;
            }

            set { alternativeLohnkostenTabelle = value; }
        }

        #region ITechnologiePositionsInterface Member          

        /// <summary>
        /// A u f t r a g   q u e r y
        /// </summary> 
        public string AuftragQuery
        {
            get
            {
                string query = "SELECT DISTINCT fa.* FROM fertigungsauftrag as fa " +
                    "LEFT JOIN Techposition as tp ON fa.TechnologieID = tp.TechnologieID " +
                    "LEFT JOIN Arbeitsgang as ag ON tp.KomponentID = ag.ArbeitsgangID " +
                    "LEFT JOIN Eigenleistung as el ON ag.ArbeitsgangID = el.ArbeitsgangID " +
                    "LEFT JOIN EigenleistungRessZuo as elz ON el.EigenleistungID = elz.EigenleistungID " +
                    "LEFT JOIN RessourcenHeader as rh ON elz.RessourcenHeaderID = rh.RessourcenHeaderID " +
                    "WHERE rh.RessourcenHeaderID = " + RessourcenHeaderID;

                return query;
            }
        }
        #endregion

        /// <summary>
        /// Ist isnew
        /// </summary>
        public bool IsNew
        {
            get { return this.isnew; }
        }

        /// <summary>
        /// Checks changed
        /// </summary>
        public bool Modified
        {
            get { return this.modified; }
        }

        /// <summary>
        /// Changed state on
        /// </summary>
        public void SetModified()
        {
            modified = true;
        }

        /// <summary>
        /// Verwirft die Änderungen an der Arbeitskraft.
        /// </summary>
        public void Reject()
        {
            // A new record holds no lock, so only an existing one leaves edit mode. In both cases
            // pending history entries are discarded.
            if (isnew)
                modified = false;
            else
            {
                LeaveEditmode();
                modified = false;
            }
            History.Reject();
        }

        /// <summary>
        /// Gibt an ob der Datensatz gelöscht wurde.
        /// </summary>
        public bool Deleted
        {
            get { return this.deleted; }
        }

        /// <summary>
        /// Arbeitskraft-ID
        /// </summary>
        public int ID
        {
            get { return arbeitsKraftID; }
        }

        /// <summary>
        /// Q u e r y   i n   d e n   E d i t i e r - M o d u s
        /// </summary>
        public bool QueryEditmode()
        {
            try
            {
                // Returns false when the lock could not be taken without an exception. If another
                // user holds the record, an ApplicationException naming that user is thrown
                // instead.
                if (rowLocker.QueryEditmode())
                {
                    // After the lock is obtained the record is reloaded, so editing starts from
                    // the current database state and not from the copy read earlier.
                    Load(arbeitsKraftID);
                    return true;
                }
                else
                    return false;
            }
            catch (EditmodeFailedException elb)
            {
                throw new ApplicationException(Sprachtools.Translate("Das Personal kann nicht bearbeitet werden da es bereits von {0} bearbeitet wird", elb.User.VollName));
            }

        }

        /// <summary>
        /// Im Editiermodus - true, wenn nicht rowLocker = null
        /// </summary>
        public bool Editiermodus
        {
            get
            {
                // With no locker, as for a record that was never saved, the record is never in
                // edit mode.
                if (rowLocker == null)
                    return false;
                return rowLocker.Editiermodus;
            }
        }

        /// <summary>
        /// Leave editmode
        /// </summary>
        public void LeaveEditmode()
        {
            if (rowLocker != null)
                this.rowLocker.LeaveEditmode();
        }

        /// <summary>
        /// C r e a t e   R o w   V e r s i o n   I n f o
        /// </summary>
        private DataRowLocker CreateRowVersionInfo()
        {
            return new DataRowLocker(User.Current, "RessourcenHeader", "RessourcenHeaderID", headerID);
        }

        /// <summary>
        /// C r e a t e   D a t a   R o w   L o c k e r
        /// </summary>
        private DataRowLocker CreateDataRowLocker()
        {
            return new DataRowLocker(User.Current, "RessourcenHeader", "RessourcenHeaderID", headerID);
        }

        /// <summary>
        /// C r e a t e   R o w   V e r s i o n   I n f o
        /// </summary>
        private DataRowLocker CreateRowVersionInfo(ulong versionHash)
        {
            return new DataRowLocker(User.Current, "RessourcenHeader", "RessourcenHeaderID", headerID, versionHash);
        }

        /// <summary>
        /// Ist die Methode für das Hinzufüpfen der PPS-Arbeitskraft zu den Ressourcen zuständig und führt die Überprüfung
        /// der Sinnhaftigkeit aus.
        /// </summary>
        /// <param name="persID"></param>
        /// <param name="art"></param>
        /// <returns>Erfolgsmitteiung</returns>
        public bool CreatePPSArbeitskraft(int persID, int art)
        {
            try
            {
                // Any failure is reported only as false; the exception is not passed on.
                PPSArbeitskraftAnlegen(persID, art);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Bezeichnung oder Hilfsbezeichnung
        /// </summary>
        private string hilfsnummer, bez;

        /// <summary>
        /// T o S t r i n g   m e t h o d e 
        /// </summary>
        public override string ToString()
        {
            string arbeitskraftAlsString = "";
            // If both own staff and temporary staff are set, the temporary staff's name wins,
            // because it is assigned last.
            if (Personal != null)
                arbeitskraftAlsString = Personal.Name + ", " + Personal.Vorname;
            if (Fremdpersonal != null)
                arbeitskraftAlsString = Fremdpersonal.Name + ", " + Fremdpersonal.Vorname;

            return arbeitskraftAlsString;
        }
    }
}
