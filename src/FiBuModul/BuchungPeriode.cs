/*
 * Loads, stores and steps forward the monthly posting periods of the bookkeeping module, one
 * database row per month in the Buchungsperiode table. Each constructor either reads an existing
 * row through Load or, in the four-argument form, inserts the first period and its follow-up.
 * Read-only properties count open sessions, cash sheets and purchase documents of the period, and
 * BuchungsArt derives which postings are allowed from the lock flag, the status and the
 * year-closing state. PeriodeAbschliessen and VorlJahresAbschluss move statuses along the chain
 * from previous to current to follow-up period and then add a new follow-up period through
 * SetFolgePeriode. The current and follow-up periods are cached in static fields, which the
 * closing methods clear so the next getter call reloads them.
 */
using System;
using System.Collections;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;
using Fenvito.Globalization;

namespace FiBuModul
{
    public class BuchungPeriode : IDatensatz , IDatabaseRow
    {
        #region Felder
        private DB_Connection dbConn;
        private User user;
        /// <summary>
        /// Process-wide caches filled lazily by GetAktBuchungsPeriode and GetFolgeBuchungsPeriode
        /// and shared by every caller; they are reset to null after periods are created or closed.
        /// </summary>
        private static BuchungPeriode staticAktPeriode;
        private static BuchungPeriode staticFolgePeriode;
        private int periodeID;
        private int periodeNr;
        private int monat;
        private int jahr;
        private int quartal;

        public BuchungPeriode(User user, bool aktuell)
        {
            this.user = user;
            dbConn = user.Datenbankverbindung;
                        string query;
            // The flag only picks between two fixed status codes; Load takes the first matching
            // row.
            if (aktuell)
                query= "select * from Buchungsperiode where eStatus = 1";
            else
                query = "select * from Buchungsperiode where eStatus = 2";
            Load(query);

        }

        public BuchungPeriode(User user, BPStatus status)
        {
            this.user = user;
            dbConn = user.Datenbankverbindung;
            // Status lookups assume a single row per status; if several rows match, Load uses
            // whichever one the reader returns first.
            Load("select * from Buchungsperiode where eStatus = " + status.ID);
        }
        public BuchungPeriode(User user, int periodeID)
        {
            this.user = user;
            dbConn = user.Datenbankverbindung;
            string query = "select * from Buchungsperiode where periodeID=" + periodeID;
            Load(query);
        }

        public BuchungPeriode( User user, int monat, int jahr)
        {
            this.user = user;
            dbConn = user.Datenbankverbindung;
            string query = " select * from Buchungsperiode where monat =" + monat + " and Jahr =" + jahr;
            Load(query);
        }

        /// <summary>
        /// Creates a new period rather than loading one: ErstePeriode inserts the row, then also
        /// inserts the following month.
        /// </summary>
        public BuchungPeriode(User user, int jahr1, int monat1, int jahrID)
        {
            this.user = user;
            dbConn = user.Datenbankverbindung;
            PeriodeNr = 1;
            jahr = jahr1;
            monat = monat1;
            ErstePeriode(jahr1,monat1,jahrID);
        }
        /// <summary>
        /// Fills every field from the first row of the query and ignores any further rows. With no
        /// row it throws a translated ApplicationException, so each loading constructor either
        /// yields a filled object or throws.
        /// </summary>
        public void Load(string query)
        {
            using(IDataReaderEx reader = dbConn.getResultReaderEx(query)) 
            {
                if(!reader.Read())
                    throw new ApplicationException(Sprachtools.Translate("Die Buchungsperiode wurde nicht gefunden!"));
                periodeID  = reader.GetInt32("periodeID");
                periodeNr  = reader.GetInt32("Nummer");
                jahr       = reader.GetInt32("Jahr");
                jahrID     = reader.GetNullsafeInt("JahrID");
                monat      = reader.GetInt32("monat");
                quartal    = reader.GetInt32("quartal"); 
                Bezeichnung       = reader.GetString("aBezeichnung");
                periodeStatus     = BPStatus.GetByID( reader.GetInt32("eStatus") );
                jahresabschluss   = Jahresabschluss.GetByID( reader.GetInt32("eJahresabschluss"));
                gesperrt          = reader.GetBoolean("bGesperrt");
                datumPeriodenAbschluss = reader.GetFenvitoDate("dateAbschluss");
                ltzBuchungID           = reader.GetNullsafeInt("LtzBuchungID");
                endeBearbeiterID       = reader.GetNullsafeInt("EndeBearbeiterID");
            }
        }
        #endregion

        #region Properties
        public int ID
        {
            get {return periodeID; }
        }
        
        /// <summary>
        /// Plain flags set by callers; only Reject reads isNew, and nothing here sets either flag
        /// apart from SetModified and Reject.
        /// </summary>
        private bool isNew;
        private bool modified;
        public bool IsNew
        {
            get { return isNew; }
            set{ isNew=value; }
        }
        public bool Modified
        {
            get { return modified; }
            set { modified = value; }
        }

        /// <summary>
        /// Creates a new User object on every call; -1 in EndeBearbeiterID means no closing user,
        /// giving null.
        /// </summary>
        public User EndeUser
        {
            get
            {
                if( EndeBearbeiterID != -1)
                    return new User(user , EndeBearbeiterID );
                else
                    return null;
            }
        }
        public int Monat
        {
            get {return monat; }
        }
        public int Jahr
        {
            get { return jahr; }
        }
        /// <summary>
        /// Derived from the month each time and written back into the quartal field, so month 8
        /// gives 3; a month outside 1 to 12 leaves the value read by Load.
        /// </summary>
        public int Quartal
        {
            get
            {
                if(monat>=1 && monat<=3)
                    quartal=1;
                if(monat>=4 && monat<=6)                    
                    quartal=2;
                if (monat >= 7 && monat <= 9)
                    quartal = 3;
                if (monat >= 10 && monat <= 12)
                    quartal = 4;
                return quartal;
            }
        }
        public int PeriodeNr
        {
            get { return periodeNr; }
            set { periodeNr = value; }
        }
        private BuchungsArt buchungsArt;
        /// <summary>
        /// Recomputed on every get, so a value given to the setter is overwritten at the next read.
        /// A locked current or follow-up period needs a year-end closing; otherwise a finally
        /// closed year allows no posting, a provisionally closed year only reclassifications, and
        /// anything else all postings. An unlocked current or follow-up period always allows all
        /// postings.
        /// </summary>
        public BuchungsArt BuchungsArt
        {
            get
            {
                if(Gesperrt)
                {
                    if(PeriodeStatus == BPStatus.Aktuell || PeriodeStatus == BPStatus.Folgeperiode)
                        buchungsArt = BuchungsArt.JahresabschlussErforderlich;
                    else if( Jahresabschluss == Jahresabschluss.Endgültig ) 
                        buchungsArt = BuchungsArt.keineBuchung;
                    else if( Jahresabschluss == Jahresabschluss.Vorläufig ) 
                        buchungsArt = BuchungsArt.nurUmbuchung;
                    else
                        buchungsArt = BuchungsArt.alleBuchungen;
                }
                else
                {
                    if( PeriodeStatus == BPStatus.Aktuell || PeriodeStatus == BPStatus.Folgeperiode) 
                        buchungsArt = BuchungsArt.alleBuchungen;
                    else if( Jahresabschluss == Jahresabschluss.Endgültig ) 
                        buchungsArt = BuchungsArt.keineBuchung;
                    else if( Jahresabschluss == Jahresabschluss.Vorläufig ) 
                        buchungsArt = BuchungsArt.nurUmbuchung;
                    else
                        buchungsArt = BuchungsArt.alleBuchungen;
                }
                return buchungsArt;
            }
            set { buchungsArt=value; }
        }
        /// <summary>
        /// Counts active sessions of this period; without a connection it returns 0 instead of
        /// querying.
        /// </summary>
        public int SitzungenAll
        {
            get
            {
                int Result=0;
                if (dbConn != null)
                    Result = int.Parse(dbConn.gettext("select count(sitzungID) from sitzung where  bAktiv = 1 and periodeID="+periodeID));
                return Result;
            }
        }
        /// <summary>
        /// Same count, but only sessions started by someone other than the user held by this
        /// object.
        /// </summary>
        public int SitzungenUsr
        {
            get
            {
                int Result = 0;
                if (dbConn != null)
                    Result = int.Parse(dbConn.gettext("select count(sitzungID) from sitzung where  bAktiv = 1 and periodeID=" + periodeID+" and AnfangbearbeiterID<>"+user.ID));
                return Result;
            }
        }
        public int Kassenblätter
        {
            get
            {
                int Result=0;
                string blaetter=null;
                if(dbConn!=null)
                {
                    // Counts cash sheets in this period that are still open or have unposted cash
                    // receipts. One count covers all such sheets, and no match gives 0.
                    blaetter=dbConn.gettext(
                        "select count(distinct(kb.KassenblattID)) from kassenblatt kb join kassenbeleg e  on kb.KassenblattID = e.KassenblattID  where (e.bVerbucht = 0 or kb.bAbgeschlossen = 0) and periodeID="+periodeID);
                }
                if(blaetter!=null)
                {
                    Result=int.Parse(blaetter);
                }
                return Result;
            }
        }
        /// <summary>
        /// Same as Kassenblätter but leaving out sheets opened by the user held by this object; a
        /// null result from the query gives 0.
        /// </summary>
        public int KassenblätterUser
        {
            get
            {
                int Result=0;
                string blaetter=null;
                if(dbConn!=null)
                {
                    blaetter=dbConn.gettext(
                        "select count(distinct(kb.KassenblattID)) from kassenblatt kb join kassenbeleg e  on kb.KassenblattID = e.KassenblattID  where (e.bVerbucht = 0 or kb.bAbgeschlossen = 0 ) and periodeID="+periodeID+" and GeoeffnetBearbeiterID<>"+user.ID);
                }
                if(blaetter!=null)
                {
                    Result=int.Parse(blaetter);
                }
                return Result;
            }
        }
        /// <summary>
        /// Counts purchase documents that are entered but not yet posted, of four document types,
        /// whose outgoing date falls in this period's calendar month and year. Unless the parameter
        /// NullBelegeVerbuchen is set, documents whose total plus tax is zero are left out. The
        /// parameters come from User.Current, not from the stored user.
        /// </summary>
        public int BelegeAll
        {
            get
            {
                int Result=0;
                string query = "select count(*) from einkaufbeleg  where bVerbucht = 0  and bGebucht = 1  and ( BelegTyp=" + (int)BelegTyps.Eingangsrechnung 
                    + " or BelegTyp=" + (int)BelegTyps.Gutschrift
                    + " or BelegTyp=" + (int)BelegTyps.Bareinkauf
                    + " or BelegTyp=" + (int)BelegTyps.Tagesgeldanlage+") and MONTH(dateAusgang)="+Monat+" and YEAR(dateAusgang)="+Jahr;
                if (!FiBuParameter.GetFibuParameter(User.Current).NullBelegeVerbuchen) query += " and fpGesamtwert+fpSteuerBetrag <> 0";
                if (dbConn != null)
                    Result = int.Parse(dbConn.gettext(query));
                return Result;
            }
        }
        /// <summary>
        /// Same count restricted to documents whose BearbeiterID differs from the stored user's
        /// PersID.
        /// </summary>
        public int BelegeUsr
        {
            get
            {
                int Result=0;
                string query = "select count(*) from einkaufbeleg  where bVerbucht = 0  and bGebucht = 1  and BearbeiterID<>" + user.PersID + " and ( BelegTyp=" + (int)BelegTyps.Eingangsrechnung
                    + " or BelegTyp=" + (int)BelegTyps.Gutschrift
                    + " or BelegTyp=" + (int)BelegTyps.Bareinkauf
                    + " or BelegTyp=" + (int)BelegTyps.Tagesgeldanlage + ") and MONTH(dateAusgang)=" + Monat + " and YEAR(dateAusgang)=" + Jahr;
                if( !FiBuParameter.GetFibuParameter( User.Current ).NullBelegeVerbuchen) query += " and fpGesamtwert+fpSteuerBetrag <> 0";
                if (dbConn != null)
                    Result = int.Parse(dbConn.gettext(query));
                return Result;
            }
        }
        /// <summary>
        /// True as soon as any booking exists in a session of this period; only a null text from
        /// the query counts as unbooked.
        /// </summary>
        public bool PeriodeBebucht
        {
            get 
            {
                string s=dbConn.gettext("select BuchungID from buchung bu, sitzung si where  si.SitzungID = bu.SitzungId and si.periodeID="+periodeID);
                if(s==null)
                    return false;
                else
                    return true;
            }
        }
        /// <summary>
        /// Independent of this instance: returns the IDs of all unlocked periods whose status is
        /// neither code 1 nor 2, parsed from the text column into ints.
        /// </summary>
        public IList EntsperrtePerioden
        {
            get 
            {
                IList res = new ArrayList();
                IList ids = dbConn.getSingleColumn("select periodeID from buchungsperiode where bGesperrt = 0 and eStatus <> 1 and eStatus <> 2");
                foreach(string s in ids)
                    res.Add(int.Parse(s));
                return res;
            }
        }
        private int ltzBuchungID = -1;
        public int LtzBuchungID
        {
            get { return ltzBuchungID; }
        }
        private int jahrID;
        public int JahrID
        {
            get { return jahrID; }
        }
        private int endeBearbeiterID = -1;
        public int EndeBearbeiterID
        {
            get { return endeBearbeiterID; }
        }
        private string bezeichnung;
        public string Bezeichnung
        {
            get{return bezeichnung;}
            set{bezeichnung=value;}
        }
        private BPStatus periodeStatus;
        public BPStatus PeriodeStatus
        {
            get{return periodeStatus;}
        }
        private Jahresabschluss jahresabschluss;
        public Jahresabschluss Jahresabschluss
        {
            get{return jahresabschluss;}
        }
        private bool gesperrt;
        public bool Gesperrt
        {
            get
            {
                return gesperrt;
            }
            set
            {
                gesperrt=value;
            }
        }
        private FenvitoDate datumPeriodenAbschluss;
        public FenvitoDate DatumPeriodenAbschluss
        {
            get {return datumPeriodenAbschluss; }
        }

        /// <summary>
        /// Highest booking ID across this period's sessions, or -1 when the query gives null; the
        /// closing methods store it as LtzBuchungID.
        /// </summary>
        private int MaxBuchungID
        {
            get
            {
                string tmp = dbConn.gettext("SELECT MAX(BuchungID) FROM buchung bu, sitzung si WHERE si.SitzungID=bu.SitzungID " +
                                            "AND si.PeriodeID="+periodeID);
                if (tmp == null)
                    return -1;
                return int.Parse(tmp);
            }
        }
        #endregion

        #region public Methoden

        public void SetModified()
        {
            modified = true;
        }

        /// <summary>
        /// A new record is deleted from the database; in both cases the modified flag ends up
        /// false. Delete can throw if the row is already referenced.
        /// </summary>
        public void Reject()
        {
            if(isNew)
            {
                modified=false;
                Delete();
            }
            modified=false;
        }

        /// <summary>
        /// Rewrites every column of the row keyed by periodeID, with Quartal recalculated from the
        /// month. eJahresabschluss is not among the written columns, so values set by the bulk year
        /// updates remain after a Save.
        /// </summary>
        public void Save()
        {
            dbConn.UpdateValues("Buchungsperiode","periodeID=" + periodeID,
                new Parameter("aBezeichnung", Bezeichnung),
                new Parameter("Nummer", periodeNr),
                new Parameter("Jahr", jahr),
                new Parameter("JahrID", JahrID),
                new Parameter("Monat", monat),
                new Parameter("Quartal", Quartal),
                new Parameter("eStatus",PeriodeStatus),
                new Parameter("bGesperrt", Gesperrt),
                new Parameter("EndeBearbeiterID", DB_Connection.NullsafeInt(EndeBearbeiterID)),
                new Parameter("LtzBuchungID", DB_Connection.NullsafeInt(LtzBuchungID)),
                new Parameter("dateAbschluss", DatumPeriodenAbschluss));
        }
        /// <summary>
        /// A constraint violation, meaning the period is still referenced, becomes a translated
        /// ApplicationException carrying the original as inner exception.
        /// </summary>
        public void Delete()
        {
            try
            {
                dbConn.nonquery("Delete from buchungsperiode where periodeID=" + periodeID);
            }
            catch(FenvitoConstraintException tException)
            {
                throw new ApplicationException(Sprachtools.Translate("Die Buchungsperiode kann nicht gelöscht werden da sie bereits verwendet wird."),tException);
            }
        }

        /// <summary>
        /// Inserts period number 1 with current status and unlocked, labelled month/year with a
        /// leading zero below 10, so month 3 gets the prefix 03. The new ID is kept before
        /// SetFolgePeriode, which reads the status and the month of this instance. Clearing the
        /// caches afterwards makes the static getters reload the new rows.
        /// </summary>
        private void ErstePeriode(int jahr1, int monat1, int jahrID)
        {
            monat=monat1;
            jahr=jahr1;
            periodeStatus=BPStatus.Aktuell;
            if (monat<10)
                Bezeichnung="0"+monat+"/"+jahr;
            else
                Bezeichnung=monat+"/"+jahr;
            periodeStatus = BPStatus.Aktuell;
            PeriodeNr = 1;
            periodeID = dbConn.InsertValues_ID("Buchungsperiode",     
                new Parameter("JahrID", jahrID),
                new Parameter("Nummer", PeriodeNr),
                new Parameter("Jahr", jahr),
                new Parameter("Monat", monat),
                new Parameter("Quartal", Quartal),
                new Parameter("aBezeichnung", Bezeichnung),
                new Parameter("eStatus", PeriodeStatus),
                new Parameter("bGesperrt", false));
            SetFolgePeriode();

            staticAktPeriode = null;
            staticFolgePeriode = null;
        }
        /// <summary>
        /// Only a current period gets a follow-up; for any other status nothing happens. The next
        /// month rolls over at December, so month 12 of year Y gives month 1 of year Y+1. If the
        /// fiscal year ends before the first day of that month, the new period is inserted locked,
        /// and its number restarts at 1 unless this period is locked, in which case it is this
        /// number plus one.
        /// </summary>
        public void SetFolgePeriode()
        {
            if (PeriodeStatus == BPStatus.Aktuell)
            {
                FiBuParameter fiBuParameter = FiBuParameter.GetFibuParameter(user);
                int monat1;
                monat1 = (monat == 12) ? 1 : monat + 1;
                int jahr1;
                jahr1 = (monat == 12) ? jahr + 1 : jahr;
                int periodeNr1 = (fiBuParameter.DateEndeJahr < new DateTime(jahr1, monat1, 1)) && !Gesperrt ? 1 : periodeNr+1;
                bool gesperrt1 = (fiBuParameter.DateEndeJahr < new DateTime(jahr1, monat1, 1));
                int quartal1;
                if (monat1 >= 1 && monat1 <= 3) quartal1 = 1;
                else if (monat1 >= 4 && monat1 <= 6) quartal1 = 2;
                else if (monat1 >= 7 && monat1 <= 9) quartal1 = 3;
                else quartal1 = 4;
                if (monat1 < 10)
                    Bezeichnung = "0" + monat1 + "/" + jahr1;
                else
                    Bezeichnung = monat1 + "/" + jahr1;
                int periodeID1 = dbConn.InsertValues_ID("Buchungsperiode",
                    new Parameter("JahrID", fiBuParameter.JahrID),
                    new Parameter("Nummer", periodeNr1),
                    new Parameter("Jahr", jahr1),
                    new Parameter("Monat", monat1),
                    new Parameter("Quartal", quartal1),
                    new Parameter("aBezeichnung", Bezeichnung),
                    new Parameter("eStatus", BPStatus.Folgeperiode.ID),
                    new Parameter("bGesperrt", gesperrt1));
                // Seeds the month-end table for the new period with the yearly debit and credit
                // turnover of each ledger account of the configured chart that appears in a
                // booking process; GROUP BY keeps it to one row per account even with several
                // matching processes.
                dbConn.nonquery("INSERT INTO monatsabschluss (SachKontoID, PeriodeID, fpUmsatzSollJahr, fpUmsatzHabenJahr)\r\n\t\t\t\t\t" +
                                "SELECT s.SachKontoID, " + periodeID1 + ", s.fpUmsatzSollJahr, s.fpUmsatzHabenJahr " +
                                "FROM Sachkonto s, Buchungsvorgang bv WHERE s.SKRNummer=" + fiBuParameter.SKR.ID +
                                " AND bv.Konto=s.Nummer GROUP BY s.SachKontoID");
            }
        }

        #endregion
        #region Statische Funktionen

        /// <summary>
        /// Does nothing for an unlocked period or when BuchungsArt is JahresabschlussErforderlich
        /// or keineBuchung; given the lock, that leaves periods of a provisionally closed year or
        /// without a year closing.
        /// </summary>
        public void PeriodeEntsperren()
        {
            if (!gesperrt) return;
            if(BuchungsArt == BuchungsArt.JahresabschlussErforderlich || BuchungsArt == BuchungsArt.keineBuchung) return;
            gesperrt = false;
            Save();
        }

        /// <summary>
        /// Runs in one transaction and rolls back on any exception before rethrowing it. Sums and
        /// balances are loaded first, before the account closings that follow.
        /// </summary>
        public void PeriodeAbschliessen()
        {
            try
            {
	            dbConn.BeginTransaction();
	            SachKonto.SummenSaldenLaden();
	            // For the current period the statuses shift in a fixed order: the old previous
	            // period is demoted first, so that at most one row holds the previous status. The
	            // current period then becomes the previous one, and the follow-up becomes current
	            // and is saved before SetFolgePeriode inserts a new follow-up, so the follow-up
	            // status is not left on two rows.
	            if(PeriodeStatus==BPStatus.Aktuell)
	            {
					SachKonto.PeriodenAbschluss(user, this);
					PersonKonto.PeriodenAbschluss(user.Datenbankverbindung);
					Kostenstelle.PeriodenAbschluss(user.Datenbankverbindung);;

					try
					{
						// When no previous period exists, the constructor throws and the empty
						// catch lets the closing continue.
						BuchungPeriode prev = new BuchungPeriode(User.Current, BPStatus.Vorperiode);
						prev.periodeStatus = BPStatus.Kein;
						prev.Save();
					}
					catch {}
			
					BuchungPeriode act = new BuchungPeriode(User.Current, BPStatus.Aktuell);
					act.gesperrt = true;
					act.periodeStatus = BPStatus.Vorperiode;
					// The closing date comes from the database server, and MaxBuchungID reads this
					// instance's period, which is the current one in this branch.
					act.datumPeriodenAbschluss = new FenvitoDate(user.Datenbankverbindung.GetDate());
					act.endeBearbeiterID = user.UserID;
					act.ltzBuchungID = MaxBuchungID;
					act.Save();
					
					BuchungPeriode fol = new BuchungPeriode(User.Current, BPStatus.Folgeperiode);
					fol.periodeStatus = BPStatus.Aktuell;
					fol.Save();
					fol.SetFolgePeriode();
	            }
	            else
	            {
	                // A period that is not current is closed in place: account figures are
	                // updated, then it is locked and stamped with date, user and last booking ID.
	                SachKonto.PeriodenUpdate(user, this);
	                gesperrt = true;
	                datumPeriodenAbschluss = new FenvitoDate(user.Datenbankverbindung.GetDate());
	                endeBearbeiterID = user.UserID;
	                ltzBuchungID = MaxBuchungID;
	                Save();
	            }
            	// Cleared before Commit so that later getter calls load the new current and
            	// follow-up periods.
            	staticAktPeriode = null; staticFolgePeriode = null;
            	dbConn.Commit();
            }
            catch(ApplicationException e)
            {
               dbConn.Rollback();
               throw e;
            }
            catch(Exception e)
            {
                dbConn.Rollback();
                throw e;
            }
        }

        /// <summary>
        /// Acts only on the current period, which becomes the last month of the previous year,
        /// while the follow-up becomes current and unlocked. No transaction is opened here.
        /// </summary>
        public void VorlJahresAbschluss(FiBuParameter fibuParameter)
        {
            try
            {
	            if(PeriodeStatus==BPStatus.Aktuell)
	            {
					SachKonto.VorlJahresAbschluss(user);
					SachKonto.PeriodenUpdate(user, this);
					PersonKonto.VorlJahresAbschluss(user.Datenbankverbindung);
					Kostenstelle.VorlJahresAbschluss(user.Datenbankverbindung);
					try
					{
						BuchungPeriode prev = new BuchungPeriode(User.Current, BPStatus.Vorperiode);
						prev.periodeStatus = BPStatus.Kein;
						prev.Save();
					}
					catch (ApplicationException) {}
			
					BuchungPeriode act = new BuchungPeriode(User.Current, BPStatus.Aktuell);
					act.gesperrt = true;
					act.periodeStatus = BPStatus.LtzMonVorjahr;
					act.datumPeriodenAbschluss = new FenvitoDate(user.Datenbankverbindung.GetDate());
					act.endeBearbeiterID = user.UserID;
					act.ltzBuchungID = MaxBuchungID;
					act.Save();
					
					BuchungPeriode fol = new BuchungPeriode(User.Current, BPStatus.Folgeperiode);
					fol.gesperrt = false;
					fol.periodeStatus = BPStatus.Aktuell;
					fol.Save();
					// Locks the whole fiscal year and marks it provisionally closed: every month
					// from its first to its last, also for a year that does not start in January.
					dbConn.UpdateValues("Buchungsperiode"," Jahr*100+Monat BETWEEN " + (fibuParameter.DateBeginnJahr.Year*100 + fibuParameter.DateBeginnJahr.Month) +
						" AND " + (fibuParameter.DateEndeJahr.Year*100 + fibuParameter.DateEndeJahr.Month), 
						new Parameter("eStatus", BPStatus.Kein.ID), 
						new Parameter("bGesperrt", true),
						new Parameter("eJahresabschluss", Jahresabschluss.Vorläufig));
					// Writes the closed month's status again after the bulk update.
					act.Save();
				// The parameters move to the day after the old fiscal year end. The follow-up
				// period then takes the JahrID of the reloaded parameters, and its new follow-up
				// is inserted under the new year and its end date.
				FiBuParameter.VorlJahresAbschluss(user, fibuParameter.DateEndeJahr.AddDays(1));
				fol.jahrID = FiBuParameter.GetFibuParameter(user).JahrID;
				fol.Save();
				fol.SetFolgePeriode();
					staticAktPeriode = null; staticFolgePeriode = null;
				}
            }
            catch(ApplicationException e)
            {
                throw e;
            }
        }

        /// <summary>
        /// eStatus is left unchanged, so BuchungsArt for these months then gives keineBuchung
        /// unless a period is current or follow-up.
        /// </summary>
        public static void JahresAbschluss(WindowsControlLibrary.DB_Connection dbConn, GeschaeftsJahr jahr)
        {
            // Marks the business year's periods as finally closed and locked, the same months as
            // the provisional closing.
            dbConn.UpdateValues("buchungsperiode"," Jahr*100+Monat BETWEEN " + (jahr.DateBeginn.Year*100 + jahr.DateBeginn.Month) +
                " AND " + (jahr.DateEnde.Year*100 + jahr.DateEnde.Month), 
                new Parameter("eJahresabschluss", Jahresabschluss.Endgültig),
                new Parameter("bGesperrt", true));
        }
        /// <summary>
        /// Loaded once with User.Current and reused until a closing or ErstePeriode clears the
        /// cache; if no row has the status, the constructor throws and the cache stays null.
        /// </summary>
        public static BuchungPeriode GetAktBuchungsPeriode()
        {
            if (staticAktPeriode == null)
                staticAktPeriode = new BuchungPeriode(User.Current, BPStatus.Aktuell);
            return staticAktPeriode;
        }
        public static BuchungPeriode GetFolgeBuchungsPeriode()
        {
            if (staticFolgePeriode == null)
                staticFolgePeriode = new BuchungPeriode(User.Current, BPStatus.Folgeperiode);
            return staticFolgePeriode;
        }

        #endregion
    }
}
