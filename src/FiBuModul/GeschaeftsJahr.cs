/*
 * Represents one fiscal year, stored as a row of the GeschaeftsJahr table. One constructor inserts
 * a new row, and two others load an existing row by key or by closing status. The count properties
 * each send a single count query through the user's connection and report open sessions, unposted
 * cash sheets, payments and vouchers. JahresAbschluss closes the year for good. It saves this
 * object and then calls the closing routines of SachKonto, PersonKonto and BuchungPeriode, all
 * inside one transaction, and puts the fields back if any step fails. Static helpers look up year
 * and booking keys, and three EnumWrapper subclasses define fixed id and label pairs for settings.
 */
using System;
using System.Data;
using System.Data.OleDb;

using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;


namespace FiBuModul
{
    public class GeschaeftsJahr
    {
        /// <summary>
        /// Every constructor takes this from user.Datenbankverbindung. The count properties return
        /// 0 without querying when it is null, but Save, Delete and JahresAbschluss use it without
        /// a check.
        /// </summary>
        private DB_Connection dbConn;
        private User user;

        /// <summary>
        /// Primary key of the row. It is set only in the constructors and is used in the WHERE
        /// clauses of Save, Delete and the period and count queries.
        /// </summary>
        private int jahrID;
        public int ID
        {
            get { return this.jahrID; }
        }
        public DateTime DateBeginn;
        public DateTime DateEnde;
        public FenvitoDate DateAbschluss;
        public bool RumpfJahr;
        public Jahresabschluss Jahresabschluss;
        public JahrTyp JahrTyp;

        /// <summary>
        /// -1 stands for "not set". Save writes these through DB_Connection.NullsafeInt, and the
        /// loading constructors read them back with GetNullsafeInt.
        /// </summary>
        public int LtzBuchungID = -1;
        public int AbschlussBearbeiterID = -1;

        /// <summary>
        /// Counts sessions with bAktiv = 1 whose period belongs to this year. The left join is
        /// filtered on bp.jahrID in the WHERE clause, so sessions without a period are not counted.
        /// </summary>
        public int SitzungenAll
        {
            get
            {
                int erg = 0;
                if (this.dbConn != null)
                {
                    erg = int.Parse(dbConn.gettext("select count(si.sitzungID) from sitzung si left join buchungsperiode bp on si.periodeID = bp.periodeID where "
                                                 + " bAktiv = 1 and bp.jahrID="
                                                 + this.jahrID));
                }

                return erg;
            }
        }
        /// <summary>
        /// Same count as SitzungenAll, leaving out sessions whose AnfangbearbeiterID equals the
        /// current user's ID. It needs user to be set.
        /// </summary>
        public int SitzungenUsr
        {
            get
            {
                int erg = 0;
                if (this.dbConn != null)
                {
                    erg = int.Parse(dbConn.gettext("select count(si.sitzungID) from sitzung si left join buchungsperiode bp on si.periodeID = bp.periodeID "
                                                 + " where "
                                                 + " bAktiv = 1 and bp.jahrID="
                                                 + this.jahrID
                                                 + " and AnfangbearbeiterID<>"
                                                 + this.user.ID));
                }

                return erg;
            }
        }
        /// <summary>
        /// Counts distinct cash books that have at least one unposted sheet (bVerbucht = 0) in a
        /// period of this year. Two such sheets in the same cash book count as 1. A null query
        /// result leaves the count at 0.
        /// </summary>
        public int Kassenblätter
        {
            get
            {
                int erg = 0;
                string Res = null;
                if (this.dbConn != null)
                {
                    Res = dbConn.gettext("select count(distinct(kassenbuchID)) from kassenblatt kb join buchungsperiode bu on kb.periodeID = bu.periodeID where "
                                                 + " bVerbucht = 0 and bu.jahrID="
                                                 + this.jahrID);
                }
                if (Res != null)
                    erg = int.Parse(Res);

                return erg;
            }
        }
        /// <summary>
        /// Same count as Kassenblätter, leaving out sheets opened by the current user
        /// (GeoeffnetBearbeiterID compared with user.ID).
        /// </summary>
        public int KassenblätterUser
        {
            get
            {
                int erg = 0;
                string Res = null;
                if (this.dbConn != null)
                {
                    Res = dbConn.gettext("select count(distinct(kassenbuchID)) from kassenblatt kb join buchungsperiode bu on kb.periodeID = bu.periodeID where "
                                                 + " bVerbucht = 0 and bu.jahrID="
                                                 + this.jahrID
                                                 + " and GeoeffnetBearbeiterID<>"
                                                 + this.user.ID);
                }
                if (Res != null)
                    erg = int.Parse(Res);

                return erg;
            }
        }
        /// <summary>
        /// Counts every payment with bVerbucht = 0 in the table. Unlike the other counts, it is not
        /// limited to this year's periods or dates.
        /// </summary>
        public int ZahlungenAll
        {
            get
            {
                int erg = 0;
                if (this.dbConn != null)
                {
                    erg = int.Parse(dbConn.gettext("select count(zahlungID) from zahlung where "
                                                 + " bVerbucht = 0 "));
                }

                return erg;
            }
        }
        /// <summary>
        /// Counts purchase vouchers that are booked (bGebucht = 1) but not yet posted (bVerbucht =
        /// 0), are of type DTAUS, MahnlaufEingang, Quittung or SachBuchung, and have dateAusgang
        /// between DateBeginn and DateEnde, both ends included.
        /// </summary>
        public int BelegeAll
        {
            get
            {
                int erg = 0;
                string SQLfilter = "select count(*) from einkaufbeleg " +
                                    " where bVerbucht = 0 " +
                                    " and bGebucht = 1 " +
                                    " and ( BelegTyp=" + (int)BelegArt.DTAUS +
                                        " or BelegTyp=" + (int)BelegArt.MahnlaufEingang +
                                        " or BelegTyp=" + (int)BelegArt.Quittung +
                                        " or BelegTyp=" + (int)BelegArt.SachBuchung +
                                        ") and dateAusgang >='" + DB_Connection.DateTimeToDBString(this.DateBeginn) +
                                        "' and dateAusgang <= '" + DB_Connection.DateTimeToDBString(this.DateEnde) + "'";
                // When the NullBelegeVerbuchen parameter is off, vouchers whose fpGesamtwert plus
                // fpSteuerBetrag is zero are left out. A voucher of 100 with tax -100 would
                // therefore not be counted.
                if (!FiBuParameter.GetFibuParameter().NullBelegeVerbuchen)//Parameter umsetzen
                {
                    SQLfilter += " and fpGesamtwert+fpSteuerBetrag <> 0";
                }

                if (dbConn != null)
                {
                    erg = int.Parse(dbConn.gettext(SQLfilter));
                }

                return erg;
            }
        }
        /// <summary>
        /// Same filter as BelegeAll, leaving out the user's own vouchers. Here BearbeiterID is
        /// compared with user.PersID, whereas the session and cash-sheet counts compare with
        /// user.ID.
        /// </summary>
        public int BelegeUsr
        {
            get
            {
                int erg = 0;
                string SQLfilter = "select count(*) from einkaufbeleg " +
                                    " where bVerbucht = 0 " +
                                    " and bGebucht = 1 and BearbeiterID<>" + this.user.PersID +
                                    " and ( BelegTyp=" + (int)BelegArt.DTAUS +
                                        " or BelegTyp=" + (int)BelegArt.MahnlaufEingang +
                                        " or BelegTyp=" + (int)BelegArt.Quittung +
                                        " or BelegTyp=" + (int)BelegArt.SachBuchung +
                                        ") and dateAusgang >='" + DB_Connection.DateTimeToDBString(this.DateBeginn) +
                                        "' and dateAusgang <= '" + DB_Connection.DateTimeToDBString(this.DateEnde) + "'";

                if (!FiBuParameter.GetFibuParameter().NullBelegeVerbuchen)//Parameter umsetzen
                {
                    SQLfilter += " and fpGesamtwert+fpSteuerBetrag <> 0";
                }

                if (dbConn != null)
                {
                    erg = int.Parse(dbConn.gettext(SQLfilter));
                }

                return erg;
            }
        }

        /// <summary>
        /// Queries through User.Current's connection, not through this object's dbConn. Returns the
        /// lowest periodeID of this year, or -1 when the query yields null.
        /// </summary>
        public int ErstePeriodeID
        {
            get
            {
                string erg = User.Current.Datenbankverbindung.gettext("select min(periodeID) from buchungsperiode where JahrID = " + this.ID);

                if (erg == null)
                    return -1;
                else
                    return int.Parse(erg);
            }
        }
        /// <summary>
        /// Highest periodeID of this year, taken through User.Current's connection, or -1 when the
        /// query yields null.
        /// </summary>
        public int LetztePeriodeID
        {
            get
            {
                string erg = User.Current.Datenbankverbindung.gettext("select max(periodeID) from buchungsperiode where JahrID = " + this.ID);

                if (erg == null)
                    return -1;
                else
                    return int.Parse(erg);
            }
        }

        /// <summary>
        /// Diesen Konstruktor verwendet man im zeitlichen Ablauf des Programms zum neu Anlegen eines GeschäftsJahres
        /// </summary>
        /// <param name="user">Benutzer</param>
        /// <param name="dateBeginn">Geschäftsjahr(TT.MM) Beginn</param>
        public GeschaeftsJahr(User user, DateTime dateBeginn)
        {
            // This constructor writes a database row at once, so creating the object is enough to
            // persist a new year. The user must not be null.
            this.user = user;
            this.dbConn = user.Datenbankverbindung;

            this.RumpfJahr = false;
            this.Jahresabschluss = Jahresabschluss.Kein;
            this.JahrTyp = JahrTyp.Aktuell;

            this.DateBeginn = dateBeginn;
            // The end is one day before the same calendar day a year later. A year beginning on
            // the first of a month therefore ends on the last day of the preceding month one year
            // on.
            this.DateEnde = dateBeginn.AddYears(1).AddDays(-1); ;


            // InsertValues_ID returns the new key. DateAbschluss, LtzBuchungID and
            // AbschlussBearbeiterID are not inserted and keep their field defaults in this object
            // until Save is called.
            this.jahrID = this.dbConn.InsertValues_ID("GeschaeftsJahr",
                                                         new Parameter("bRumpfJahr", this.RumpfJahr),
                                                         new Parameter("dateBeginn", this.DateBeginn),
                                                         new Parameter("eJahrTyp", this.JahrTyp),
                                                         new Parameter("eJahresabschluss", this.Jahresabschluss),
                                                         new Parameter("dateEnde", this.DateEnde)
                                                         );
        }

        /// <summary>
        /// Diesen Konstruktor verwendet man um GeschäftsJahr-Daten aus der Datenbank zu lesen
        /// </summary>
        /// <param name="user">Benutzer</param>
        /// <param name="ID">JahrID</param>
        public GeschaeftsJahr(User user, int ID)
        {
            // Loads the year with the given key. If no row matches, an ApplicationException is
            // thrown that asks the user to set up the financial accounting.
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
            this.jahrID = ID;

            string selString = " select * from GeschaeftsJahr where JahrID = " + ID;

            using (IDataReaderEx dr = this.dbConn.getResultReaderEx(selString))
            {
                if (dr.Read() == false)
                    throw new System.ApplicationException(Sprachtools.Translate("Richten Sie bitte die Finanzbuchhaltung ein!"));
                this.RumpfJahr = dr.GetBoolean("bRumpfJahr");
                this.DateBeginn = dr.GetDateTime("dateBeginn");
                this.DateEnde = dr.GetDateTime("dateEnde");
                // The stored integers are turned back into wrapper instances through GetByID, the
                // counterpart of passing the wrapper objects as Parameter values in the insert and
                // Save.
                this.Jahresabschluss = Jahresabschluss.GetByID(dr.GetInt32("eJahresabschluss"));
                this.DateAbschluss = dr.GetFenvitoDate("dateAbschluss");
                this.LtzBuchungID = dr.GetNullsafeInt("LtzBuchungID");
                this.AbschlussBearbeiterID = dr.GetNullsafeInt("AbschlussBearbeiterID");
                this.JahrTyp = JahrTyp.GetByID(dr.GetInt32("eJahrTyp"));
            }
        }

        /// <summary>
        /// Diesen Konstruktor verwendet man um GeschäftsJahr-Daten aus der Datenbank zu lesen
        /// </summary>
        /// <param name="user">Benutzer</param>
        /// <param name="endgültig">Status des Jahresabschlusses</param>
        public GeschaeftsJahr(User user, Jahresabschluss endgültig)
        {
            // Loads the year with the given closing status. Only the first row returned is read,
            // and nothing in the query decides which row that is when several years share the
            // status.
            this.user = user;
            this.dbConn = user.Datenbankverbindung;

            string selString = " select * from GeschaeftsJahr where eJahresabschluss = " + endgültig.ID;

            using (IDataReaderEx dr = this.dbConn.getResultReaderEx(selString))
            {
                if (dr.Read() == false)
                    throw new System.ApplicationException(Sprachtools.Translate(""));
                // Unlike the key-based constructor, the key is not known in advance here and is
                // read from the row.
                this.jahrID = int.Parse(dr["jahrID"].ToString());
                this.RumpfJahr = dr.GetBoolean("bRumpfJahr");
                this.DateBeginn = dr.GetDateTime("dateBeginn");
                this.DateEnde = dr.GetDateTime("dateEnde");
                this.Jahresabschluss = Jahresabschluss.GetByID(dr.GetInt32("eJahresabschluss"));
                this.JahrTyp = JahrTyp.GetByID(dr.GetInt32("eJahrTyp"));
                this.DateAbschluss = dr.GetFenvitoDate("dateAbschluss");
                this.LtzBuchungID = dr.GetNullsafeInt("LtzBuchungID");
                this.AbschlussBearbeiterID = dr.GetNullsafeInt("AbschlussBearbeiterID");
            }
        }

        /// <summary>
        /// Overwrites every editable column of this year's row with the current field values. Save
        /// opens no transaction of its own; JahresAbschluss calls it inside one.
        /// </summary>
        public void Save()
        {
            dbConn.UpdateValues("GeschaeftsJahr",
                                    "JahrID = " + this.jahrID,
                                    new Parameter("bRumpfJahr", this.RumpfJahr),
                                    new Parameter("dateBeginn", this.DateBeginn),
                                    new Parameter("dateEnde", this.DateEnde),
                                    new Parameter("AbschlussBearbeiterID", DB_Connection.NullsafeInt(this.AbschlussBearbeiterID)),
                                    new Parameter("LtzBuchungID", DB_Connection.NullsafeInt(this.LtzBuchungID)),
                                    new Parameter("eJahresabschluss", this.Jahresabschluss),
                                    new Parameter("eJahrTyp", this.JahrTyp),
                                    new Parameter("dateAbschluss", this.DateAbschluss)
                                   );
        }

        public void Delete()
        {
            try
            {
                // A FenvitoConstraintException, raised when the year is still referenced, is
                // rethrown as an ApplicationException.
                dbConn.nonquery("Delete from GeschaeftsJahr where JahrID = " + this.jahrID);
            }
            catch (FenvitoConstraintException e)
            {
                throw new ApplicationException(Sprachtools.Translate("Der Steuerschlüssel kann nicht gelöscht werden da er bereits verwendet wird."), e);
            }
        }

        /// <summary>
        /// Final closing of the year. It is allowed only after a provisional closing
        /// (Jahresabschluss.Vorläufig) and otherwise throws FenvitoIllegalOperationException. It
        /// returns true on success and throws instead of returning false.
        /// </summary>
        public bool JahresAbschluss()
        {
            if (this.Jahresabschluss != Jahresabschluss.Vorläufig)
            {
                throw new FenvitoIllegalOperationException(Sprachtools.Translate("Sie haben noch keinen vorläufigen Jahreswechsel durchgeführt!"));
            }

            // The current values are kept so the catch block can restore them if the transaction
            // fails.
            JahrTyp altJahrTyp = this.JahrTyp;
            Jahresabschluss altJahresabschluss = this.Jahresabschluss;
            FenvitoDate altDateAbschluss = this.DateAbschluss;
            int altAbschlussBearbeiterID = this.AbschlussBearbeiterID;
            int altLtzBuchungID = this.LtzBuchungID;

            // The year becomes the previous year with final status. The closing date comes from
            // the database connection's GetDate, and the closing user from user.UserID.
            this.JahrTyp = JahrTyp.Vorjahr;
            this.Jahresabschluss = Jahresabschluss.Endgültig;
            this.DateAbschluss = new FenvitoDate(this.user.Datenbankverbindung.GetDate());
            this.AbschlussBearbeiterID = this.user.UserID;
            // Records the highest booking ID that exists at this moment, as the last booking of
            // the closed year. The query runs before the transaction begins.
            this.LtzBuchungID = GeschaeftsJahr.MaxBuchungID(this.user);

            try
            {
                // The row update and the three closing routines share dbConn, so they commit or
                // roll back together. BuchungPeriode receives this object, which already carries
                // the new values.
                this.dbConn.BeginTransaction();

                this.Save();
                //Sachkonten abschließen
                SachKonto.JahresAbschluss(dbConn);
                //Personenkonten abschließen
                PersonKonto.JahresAbschluss(dbConn);
                //Periodendaten anpassen
                BuchungPeriode.JahresAbschluss(dbConn, this);

                this.dbConn.Commit();
                return true;
            }
            catch (Exception e)
            {
                // The fields set above are reset, so after a rollback this object again holds
                // the values that are in the database.
                this.dbConn.Rollback();
                this.JahrTyp = altJahrTyp;
                this.Jahresabschluss = altJahresabschluss;
                this.DateAbschluss = altDateAbschluss;
                this.AbschlussBearbeiterID = altAbschlussBearbeiterID;
                this.LtzBuchungID = altLtzBuchungID;
                throw (e);
            }
        }

        /// <summary>
        /// Highest BuchungID over all bookings in the table, or -1 when the query yields null.
        /// </summary>
        public static int MaxBuchungID(User user)
        {
            string erg = user.Datenbankverbindung.gettext("select max(BuchungID) from buchung ");
            if (erg == null)
                return -1;
            else
                return int.Parse(erg); ;
        }

        /// <summary>
        /// Key of the year whose eJahrTyp is Aktuell, or -1 when the query yields null. A new year
        /// created by the first constructor gets this type.
        /// </summary>
        public static int AktGeschaeftsJahrID(User user)
        {
            string erg = user.Datenbankverbindung.gettext("select jahrID from GeschaeftsJahr where eJahrTyp = " + JahrTyp.Aktuell.ID);

            if (erg == null)
                return -1;
            else
                return int.Parse(erg);
        }

        /// <summary>
        /// Key of the year whose eJahrTyp is Vorjahr, the type JahresAbschluss gives a closed year.
        /// Returns -1 when the query yields null.
        /// </summary>
        public static int VorGeschaeftsJahrID(User user)
        {
            string erg = user.Datenbankverbindung.gettext("select jahrID from GeschaeftsJahr where eJahrTyp = " + JahrTyp.Vorjahr.ID);

            if (erg == null)
                return -1;
            else
                return int.Parse(erg);
        }

        /// <summary>
        /// Reads the closing status of the given year through User.Current's connection and maps
        /// the stored id to its wrapper with GetByID.
        /// </summary>
        public static Jahresabschluss GetJahrStatus(int ID)
        {
            string Stat = User.Current.Datenbankverbindung.gettext("select eJahresabschluss from GeschaeftsJahr where jahrID = " + ID);

            return Jahresabschluss.GetByID(int.Parse(Stat));
        }
    }

    /// <summary>
    /// Wrapperklasse zur Darstellung der verfügbaren SK-Rahmen
    /// </summary>
    public class SachKontoRahmen : EnumWrapper
    {
        /// <summary>
        /// The constructor is private, so these three instances with ids 3, 4 and 99 are the only
        /// chart-of-accounts values. GetByID and GetValues look them up through EnumWrapper by
        /// type.
        /// </summary>
        public static readonly SachKontoRahmen SKR03 = new SachKontoRahmen(3, "SKR 03");
        public static readonly SachKontoRahmen SKR04 = new SachKontoRahmen(4, "SKR 04");
        public static readonly SachKontoRahmen Anderer = new SachKontoRahmen(99, "Anderer");
        private SachKontoRahmen(int id, string bez)
            : base(id, bez) { }
        public static SachKontoRahmen GetByID(int val)
        {
            return (SachKontoRahmen)EnumWrapper.GetByID(typeof(SachKontoRahmen), val);
        }
        public static SachKontoRahmen[] GetValues()
        {
            return (SachKontoRahmen[])EnumWrapper.GetValues(typeof(SachKontoRahmen));
        }
    }
    /// <summary>
    /// Wrapperklasse zur Darstellung der Aufteilungsmöglichkeiten
    /// </summary>
    public class AufteilungsTyp : EnumWrapper
    {
        /// <summary>
        /// Fixed splitting options with ids 0 to 2: no splitting, splitting for revenue bookings
        /// only, and splitting for all bookings.
        /// </summary>
        public static readonly AufteilungsTyp KeineAufteilung = new AufteilungsTyp(0, "keine Splitting / Aufteilung");
        public static readonly AufteilungsTyp UmsatzAufteilen = new AufteilungsTyp(1, "Splitting / Aufteilung nur für Umsatzbuchungen");
        public static readonly AufteilungsTyp allesAufteilen = new AufteilungsTyp(2, "Splitting / Aufteilung für alle Buchungen");
        private AufteilungsTyp(int id, string bez)
            : base(id, bez) { }
        public static AufteilungsTyp GetByID(int val)
        {
            return (AufteilungsTyp)EnumWrapper.GetByID(typeof(AufteilungsTyp), val);
        }
        public static AufteilungsTyp[] GetValues()
        {
            return (AufteilungsTyp[])EnumWrapper.GetValues(typeof(AufteilungsTyp));
        }
    }
    /// <summary>
    /// Wrapperklasse zur Darstellung der Datev-Schnittstellenoptionen
    /// </summary>
    public class DatevSchnittstelle : EnumWrapper
    {
        /// <summary>
        /// Fixed DATEV export options with ids 0 to 4. As the labels state, id 3 covers both
        /// incoming and outgoing vouchers, and id 4 covers all bookings.
        /// </summary>
        public static readonly DatevSchnittstelle keineAuslagerung = new DatevSchnittstelle(0, "keine Auslagerung");
        public static readonly DatevSchnittstelle Ausgangsbelege = new DatevSchnittstelle(1, "Ausgangsbelege auslagern");
        public static readonly DatevSchnittstelle Eingangsbelege = new DatevSchnittstelle(2, "Eingangsbelege auslagern");
        public static readonly DatevSchnittstelle EinUndAusgangsbelege = new DatevSchnittstelle(3, "Ein- und Ausgangsbelege auslagern");
        public static readonly DatevSchnittstelle alleBuchungen = new DatevSchnittstelle(4, "alle Buchungen auslagern");
        private DatevSchnittstelle(int id, string bez)
            : base(id, bez) { }
        public static DatevSchnittstelle GetByID(int val)
        {
            return (DatevSchnittstelle)EnumWrapper.GetByID(typeof(DatevSchnittstelle), val);
        }
        public static DatevSchnittstelle[] GetValues()
        {
            return (DatevSchnittstelle[])EnumWrapper.GetValues(typeof(DatevSchnittstelle));
        }
    }
}
