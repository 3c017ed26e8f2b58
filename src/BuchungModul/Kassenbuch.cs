/*
 * Represents one cash book, a row of table Kassenbuch. The first constructor inserts a new row at
 * once, with the opening user, the server date, the current period's year and the next running
 * number. The second constructor reads an existing row through Load. Properties hold the values in
 * memory until Save writes them back. Ausrechnen_Kassenbuch, the balance checks and the status
 * properties query the Kassenblatt and Kassenbeleg rows of this book directly. Both constructors
 * create a DataRowLocker after the ID is known, and Delete needs QueryEditmode to succeed before
 * it removes anything.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using WindowsControlLibrary;

using static Fenvito.Globalization.Sprachtools;

using Benutzerverwaltung;
using FiBuModul;
using BelegeModul;
using BuchungModul;
using Fenvito.Dal;
using Fenvito.Dal.Schema;

namespace BuchungModul
{
	/// <summary>
	/// Zusammenfassung für Kassenbuch.
	/// </summary>
	public class Kassenbuch :
		 ILockableDatensatz
	{
		/// <summary>
		/// Taken from the user in both constructors and used by most instance queries; the static
		/// helpers, Kassenblätter and the Vorlage and sheet lookups use user.Datenbankverbindung or
		/// User.Current instead.
		/// </summary>
		DB_Connection dbConn;

		User user;
        /// <summary>
        /// Edit lock for this row, keyed by KassenbuchID, so it can only be built once kassenbuchID
        /// holds the row's ID.
        /// </summary>
        DataRowLocker rowVersionInfo;
		/// <summary>
		/// isNew is true only for a book created by the first constructor until Save succeeds;
		/// deleted is set by Delete once the row is gone.
		/// </summary>
		bool isNew, modified, deleted;

		private int kassenbuchID;
		private int jahrID;
		private decimal anfangsbestand;
		private decimal einnahmenBetrag;
		private decimal ausgabenBetrag;
		/// <summary>
		/// Kept in step with the other amounts by Ausrechnen_Kassenbuch as anfangsbestand +
		/// einnahmenBetrag - ausgabenBetrag; the public setter can set it independently.
		/// </summary>
		private decimal endbestand;
		private decimal minbestand;
		private decimal maxbestand;
		/// <summary>
		/// User IDs read with GetNullsafeInt; abgeschlossenUserID is 0 on a new book until
		/// Abschließen sets it.
		/// </summary>
		private int geoeffnetUserID;
		private int abgeschlossenUserID;

		private string bezeichnung;
		private LaufendeNummer nummer;
		private FenvitoDate dateEroeffnet;
		private FenvitoDate dateAbgeschlossen;
		private int kontoID;
        /// <summary>
        /// Display text "S " plus the account number, filled whenever Sachkonto is resolved or
        /// assigned; it is not read from or written to the table.
        /// </summary>
        private string kontoNr;
        /// <summary>
        /// Account objects cached lazily from kontoID and gegenkontoID/gegenkontoArt by the
        /// Sachkonto and GegenKonto getters.
        /// </summary>
        IKontoInterface sachkonto;
        IKontoInterface gegenkonto;
        private int gegenkontoID;
        private KontoArt gegenkontoArt;

        private EinnahmeAusgabeTyp einnahmeAusgabeTyp;

        private bool abgeschlossen;
		/// <summary>
		/// Replaced by a fresh list on each call of Kassenblätter, so it holds the sheets of the
		/// most recent call.
		/// </summary>
		IList einträge = new ArrayList();

        /// <summary>
        /// Zero or invalid until a template document is loaded or created through VorlageBeleg;
        /// Save then writes it as VorlageBelegID.
        /// </summary>
        private int vorlageBelegID;
        IBeleg vorlageBeleg;

        #region constructors

        /// <summary>
        /// Kassenbuch erstellen
        /// </summary>
        public Kassenbuch(User user)
		{
			this.user = user;
			isNew = true;
			dbConn = user.Datenbankverbindung;

			geoeffnetUserID = user.UserID;            
            abgeschlossenUserID = 0;
            // The active booking period supplies the year the new book belongs to.
            BuchungPeriode aktbp = BuchungPeriode.GetAktBuchungsPeriode();
			// The opening date comes from the database server's clock, not the local machine.
			dateEroeffnet = new FenvitoDate(dbConn.GetDateTime());			
            einnahmeAusgabeTyp = EinnahmeAusgabeTyp.Einnahme;
            abgeschlossen = false;            
            jahrID = aktbp.JahrID;
			// Running number over column Nummer of table Kassenbuch; the filter " 1=1" puts no
			// restriction on the rows taken into account.
			nummer = new LaufendeNummer(dbConn, false, "Kassenbuch", "Nummer", " 1=1");
			// The row is inserted right away so the book has an ID before anything is edited;
			// Reject on a new book removes this row again through Delete.
			kassenbuchID = dbConn.InsertValues_ID (
				"Kassenbuch", 
                new Parameter("GeoeffnetUserID", user),
                new Parameter("dateEroeffnet", dateEroeffnet),
                new Parameter("babgeschlossen", abgeschlossen),
                new Parameter("jahrID", jahrID),
                new Parameter("Nummer", nummer));
            // Must follow the insert, because the locker identifies the row by the ID returned
            // there.
            rowVersionInfo = CreateDataRowLocker();
        }

		/// <summary>
		/// Kassenbuch laden
		/// </summary>
		public Kassenbuch(User user, int KassenbuchID)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
			// The ID has to be set before Load, whose query selects by it.
			kassenbuchID = KassenbuchID;

			// Throws FenvitoRecordNotFoundException when the ID does not exist; KassenbuchLaden
			// passes -1 and therefore reaches this path when no open book has that number.
			Load ();
            // Created only after Load succeeded, so no locker exists for an ID that was not found.
            rowVersionInfo = CreateDataRowLocker();
        }
		#endregion

		#region Felder
	
		public int ID
		{
			get {return kassenbuchID;}	
		}

		public int JahrID
		{
			get { return this.jahrID; }
			set { this.jahrID = value; }
		}

		public int Nummer
		{
			// Parses the running number's text; a non-numeric value makes int.Parse throw.
			get { return int.Parse(nummer.Nummer); }
			set { nummer.Nummer = value.ToString(); }
		}

		public User GeoeffnetBearbeiter
		{
            get
            {
                // Builds a new User object on every read; callers that need it repeatedly should
                // keep the result.
                if (geoeffnetUserID.IsValidID())
                {
                    return new User(user, geoeffnetUserID);
                }
                else
                {
                    return null;
                }
            }            
		}

		public IKontoInterface Sachkonto
		{
			get { 
                // Loaded on first access only when no object is cached and kontoID is valid;
                // loading also refreshes kontoNr.
                if(sachkonto == null && kontoID.IsValidID())
                {
                    sachkonto = new SachKonto(user, kontoID);
                    kontoNr = "S " + sachkonto.KontoNr;
                }
				return this.sachkonto;
			}
			set { 
                // Assigning null clears the ID to 0 and the display number to an empty string, so
                // Save then writes a null-safe empty KontoID.
                sachkonto = value;
                if (sachkonto != null)
                {
                    kontoID = sachkonto.ID;
                    kontoNr = "S " + sachkonto.KontoNr;
                }
                else
                {
                    kontoID = 0;
                    kontoNr = "";
                }
			}
		}
        
		public User AbgeschlossenBearbeiter
		{
			get 
            {
                if (abgeschlossenUserID.IsValidID())
                {
                    return new User(user, abgeschlossenUserID);
                }
                else
                {
                    return null;
                }
            }            
		}

        public bool Abgeschlossen
		{
			get  {return this.abgeschlossen;}
			set { this.abgeschlossen = value;}
		}

		public string Bezeichnung
		{
			get { return this.bezeichnung; }
			set { this.bezeichnung = value; }
		}

		public FenvitoDate DateAbgeschlossen
		{
			get { return this.dateAbgeschlossen ; }
		}

		public FenvitoDate DateEroeffnet
		{
			get { return dateEroeffnet ; }
		}

		public decimal Anfangsbestand
		{
			get { return this.anfangsbestand; }
			set { this.anfangsbestand = value; }
		}

		public decimal EinnahmenBetrag
		{
			get { return this.einnahmenBetrag; }
        }
        
		public decimal AusgabenBetrag
		{
			get { return this.ausgabenBetrag; }
        }
        
		public decimal Endbestand
		{
			get { return this.endbestand; }
			set { this.endbestand = value; }
        }
        
		/// <summary>
		/// True when at least one receipt on a sheet of this book has babgeschlossen = 1; Delete
		/// refuses to remove such a book.
		/// </summary>
		public bool AbgeschlosseneBelege
		{
            get
            {
                return (int.Parse(this.dbConn.gettext(
                    "select count(*) " +
                    "from Kassenbeleg k " +
                    "left join kassenblatt kb " +
                    "   on kb.KassenblattID=k.KassenblattID " +
                    "where babgeschlossen=1 and " +
                    "      KassenbuchID =" + ID)) > 0);
            }
        }
        
		public EinnahmeAusgabeTyp EinnahmeAusgabeTyp
		{
			get {return this.einnahmeAusgabeTyp;}
			set {this.einnahmeAusgabeTyp = value;}
		}

		public decimal MinBestand
		{
			get {return this.minbestand;}
			set {this.minbestand = value;}
        }
        
		public decimal MaxBestand
		{
			get {return this.maxbestand;}
			set {this.maxbestand = value;}
		}

		public IKontoInterface GegenKonto
		{
			get 
            {
                // Created through KontoFactory only when an ID and an account type are both known;
                // the setter keeps those two fields in step with the assigned object.
                if(gegenkonto == null && gegenkontoID.IsValidID() && gegenkontoArt != null)
                {
                    gegenkonto = KontoFactory.CreateKonto(gegenkontoID, gegenkontoArt);
                }
				return this.gegenkonto;
			}
			set 
            {
				gegenkonto = value; 
                if(gegenkonto != null)
                {
                    gegenkontoID = gegenkonto.ID;
                    gegenkontoArt = gegenkonto.KontoArt;
                }
                else
                {
                    gegenkontoID = 0;
                    gegenkontoArt = null;
                }
			}
        }

        #endregion

        /// <summary>
        /// Laden
        /// </summary>
        void Load()
		{
			// Reads every column of the row into the fields; when no row matches, a
			// FenvitoRecordNotFoundException with a translated message is thrown.
			using(var record = dbConn.getResultReaderEx ("select * from Kassenbuch where KassenbuchID=" + this.kassenbuchID))
            {
                if (!record.Read())
                {
                    throw new FenvitoRecordNotFoundException(Translate("Kein Kassenbuch gefunden!"));
                }
                else
                {
                    // The running number is rebuilt from the stored text, which the Nummer
                    // property parses back to an int.
                    nummer = new LaufendeNummer(record["Nummer"].ToString());
                    bezeichnung = record.GetString("aBezeichnung");
                    anfangsbestand = record.GetDecimal("fpAnfangsbestand");
                    einnahmenBetrag = record.GetDecimal("fpEinnahme_Betrag");
                    ausgabenBetrag = record.GetDecimal("fpAusgabe_Betrag");
                    endbestand = record.GetDecimal("fpEndbestand");
                    minbestand = record.GetDecimal("fpMinbestand");
                    maxbestand = record.GetDecimal("fpMaxbestand");
                    geoeffnetUserID = record.GetNullsafeInt("GeoeffnetUserID");
                    abgeschlossenUserID = record.GetNullsafeInt("abgeschlossenUserID");
                    abgeschlossen = record.GetBoolean("babgeschlossen");
                    dateEroeffnet = record.GetFenvitoDate("dateEroeffnet");
                    dateAbgeschlossen = record.GetFenvitoDate("dateAbgeschlossen");
                    kontoID = record.GetNullsafeInt("kontoID");
                    gegenkontoID = record.GetNullsafeInt("gegenkontoID");
                    // The counter account type and the income/expense type are stored as integer
                    // IDs and mapped back to their objects here.
                    gegenkontoArt = KontoArt.GetByID(record.GetInt32("eGegenkontoTyp"));
                    einnahmeAusgabeTyp = EinnahmeAusgabeTyp.GetByID(record.GetInt32("eEinnahmeAusgabeTyp"));
                    jahrID = record.GetNullsafeInt("jahrID");
                    vorlageBelegID = record.GetNullsafeInt("vorlageBelegID");
                }
            }
        }

        /// <summary>
        /// Speichern
        /// </summary>
		public void Save()
		{
			try
			{
				// Writes all editable fields in one update. Reading VorlageBeleg here creates and
				// commits a template document when none exists yet. Abgeschlossen and the closing
				// data are not part of this update; closing goes through Abschließen.
				dbConn.UpdateValues(
					"Kassenbuch",
					"KassenbuchID = " + ID,
                    new Parameter("aBezeichnung", bezeichnung),
                    new Parameter("Nummer", Nummer),
                    new Parameter("fpAnfangsbestand", anfangsbestand),
                    new Parameter("fpEinnahme_Betrag", einnahmenBetrag),
                    new Parameter("fpAusgabe_Betrag", ausgabenBetrag),
                    new Parameter("fpEndbestand", endbestand),
                    new Parameter("fpMinbestand", minbestand),
                    new Parameter("fpMaxbestand", maxbestand),
                    new Parameter("jahrID", DB_Connection.NullsafeInt(jahrID)),
                    new Parameter("KontoID", DB_Connection.NullsafeInt(kontoID)),
                    new Parameter("GegenkontoID", gegenkontoID),
                    new Parameter("eGegenkontoTyp", gegenkontoArt),
                    new Parameter("eEinnahmeAusgabeTyp", einnahmeAusgabeTyp),
                    new Parameter("GeoeffnetUserID", GeoeffnetBearbeiter),
                    new Parameter("VorlageBelegID", VorlageBeleg));
                // Records the change on the lock after the update, then clears the new and
                // modified flags.
                rowVersionInfo.Modify();
                isNew = false;
                modified = false;
            }
            catch (FenvitoDuplicateEntryException)
            {
				// A duplicate key, here the book number, is reported as a translated
				// ApplicationException.
				throw (new System.ApplicationException(Translate("Fehler beim Speichern der Nummer aufgetreten")));
			}
            catch (Exception exception)
            {
                throw exception;
			} 
        }

        /// <summary>
        /// Einträge Count
        /// </summary>
        /// <returns>Anzahl der Einträge</returns>
        int EinträgeCount()
        {
            // count(KassenbelegID) skips the nulls produced by the left joins, so empty sheets add
            // nothing; for example, two sheets with 3 and 0 receipts give 3.
            return int.Parse(this.dbConn.gettext(
                    @"SELECT  count(KassenbelegID) 
						 from Kassenbuch k 
						 left join Kassenblatt kb on k.KassenbuchID = kb.KassenbuchID 
						 left join Kassenbeleg e on kb.KassenblattID = e.KassenblattID 
						 where kb.KassenbuchID = " + ID)
                    );
        }

        /// <summary>
        /// Kassenbuch Ausrechnen 
        /// </summary>
        /// <returns>fp Endbestand des Kassenbuches</returns>
        public decimal Ausrechnen_Kassenbuch()
		{
			try
			{
				// With no receipts both sums are set to zero without running the grouped query.
				if(this.EinträgeCount() == 0)
				{
					this.einnahmenBetrag = 0.00m;
					this.ausgabenBetrag = 0.00m;
				}
				else
				{
					// Sums income and expenses over all receipts on all sheets of this book,
					// grouped to a single row per book.
					string sql =
						@"SELECT  sum(fpEinnahmen) Einnahmen, sum(fpAusgaben) Ausgaben 
						from Kassenbuch k 
						left join Kassenblatt kb on k.KassenbuchID = kb.KassenbuchID 
						left join Kassenbeleg e on kb.KassenblattID = e.KassenblattID 
						where kb.KassenbuchID = " + this.ID + " group by kb.KassenbuchID";

                    using(var record = dbConn.getResultReaderEx(sql))
                    {
                        if(!record.Read())
                        {
                            einnahmenBetrag = 0.00m;
                            ausgabenBetrag = 0.00m;
                        }
                        else
                        {
                            this.einnahmenBetrag = record.GetDecimal("Einnahmen");
                            this.ausgabenBetrag = record.GetDecimal("Ausgaben");
                        }
                    }
                }
                
                // Example: Anfangsbestand 100, Einnahmen 50 and Ausgaben 30 give an Endbestand of
                // 120.
                this.endbestand = this.anfangsbestand + this.einnahmenBetrag - this.ausgabenBetrag;

				// Only the three computed columns are written; other unsaved field changes stay in
				// memory until Save.
				dbConn.UpdateValues("Kassenbuch", "KassenbuchID = " + this.kassenbuchID ,
									new Parameter("fpEndbestand", this.endbestand),
                                    new Parameter("fpEinnahme_Betrag", this.einnahmenBetrag),
                                    new Parameter("fpAusgabe_Betrag", this.ausgabenBetrag));
			}
			catch (System.ApplicationException e)
			{
				throw e;
			}

			return this.endbestand;
		}

        /// <summary>
        /// BeständePrüfen
        /// </summary>
        /// <returns>Bestände ok?</returns>
		public bool BeständePrüfen()
		{
			// Checks that the running balance never goes below zero. Each step i takes the opening
			// balance plus income minus expenses of all receipts with Nummer up to i, for i from 1
			// to the receipt count, which makes two queries per step. Example: opening balance 10
			// and receipt 1 with an expense of 20 gives -10, so the method returns false at once.
			decimal bbetrag = new decimal(0);
			decimal ebetrag = new decimal(0);
			decimal abetrag = new decimal(0);
            int nummer =
                    int.Parse(this.dbConn.gettext(
                    @"select count(*) from Kassenbeleg k
                        left join Kassenblatt kb on kb.KassenblattID=k.KassenblattID
                    where KassenbuchID = " + this.kassenbuchID));

			// The prefix check walks receipt numbers 1 to the count, which relies on the numbers
			// running consecutively from 1.
			for (int i = 1; i <=  nummer; i++)
			{
				ebetrag =  decimal.Parse(this.dbConn.gettext(
										  "SELECT sum(fpEinnahmen) from Kassenbeleg k " +
                                        "left join Kassenblatt kb on kb.KassenblattID=k.KassenblattID " +
										"where KassenbuchID = " + this.kassenbuchID + " and k.Nummer <= " + i));
				abetrag = decimal.Parse(this.dbConn.gettext(
                                          "SELECT sum(fpAusgaben) from Kassenbeleg k " +
                                          "left join Kassenblatt kb on kb.KassenblattID=k.KassenblattID " +
                                          "where KassenbuchID = " + this.kassenbuchID + " and k.Nummer <= " + i));

				bbetrag = this.anfangsbestand + ebetrag - abetrag;

				if (bbetrag < new decimal(0))
				{
					return false;
				}
			} //for

		return true;
		}

        #region ILockableDatensatz Member

        public bool IsNew
        {
            get
            {
                return isNew;
            }
        }

        public void SetModified()
        {
            modified = true;
        }

        public bool Modified
        {
            get
            {
                return modified;
            }
        }

        public bool Deleted
        {
            get
            {
                return deleted;
            }
        }

        /// <summary>
        /// Compares this book's opening balance with the end balance of the book that has the next
        /// lower KassenbuchID. It returns an empty string when no such book exists or the amounts
        /// match, and a warning otherwise. For example, a previous end balance of 250 and an
        /// opening balance of 200 produce the message.
        /// </summary>
        public string AnfangsbestandSoll
        {
            get
            {
                string last_endbestand = dbConn.gettext("select fpEndbestand " +
                    "from Kassenbuch " +
                    "where KassenbuchID < " + this.kassenbuchID + " " +
                    "order by KassenbuchID desc " +
                    "limit 1");

                if (last_endbestand == null ||
                    decimal.Parse(last_endbestand) == this.Anfangsbestand)
                {
                    return "";
                }
                return "Der Anfangsbestand (" + this.Anfangsbestand + ") simmt nicht mit dem Endbestand des vorherigen Kassenbuches (" +
                    decimal.Parse(last_endbestand) + ") überein!\n";
            }
        }

        public bool EinträgeVerbucht
        {
            get
            {
                // True when no receipt on any sheet of this book still has bVerbucht = 0.
                return int.Parse(dbConn.gettext("select count(*) " +
                    "from Kassenbeleg k " +
                    "join Kassenblatt kb " +
                    "on kb.KassenblattID = k.KassenblattID " +
                    "where k.bVerbucht = 0 and " +
                    "KassenbuchID = " + kassenbuchID)) == 0;
            }
        }

        public bool KassenblätterAbgeschlossen
        {
            get
            {
                // True only when every sheet of this book is both booked and closed; a single
                // sheet missing either flag makes it false.
                return int.Parse(dbConn.gettext("select count(*) " + 
                    "from Kassenblatt k " +
                    "where (k.bVerbucht = 0 " + 
                    "or k.bAbgeschlossen = 0) and " +
                    "KassenbuchID = " + kassenbuchID)) == 0;
            }
        }

        public bool SitzungenAbgeschlossen
        {
            get
            {
                // Counts sessions that reach a receipt on this book's sheets through their
                // postings and still have eStapelKennzeichen = 0; the inner join on Kassenblatt
                // drops sessions without such a receipt.
                return int.Parse(dbConn.gettext(
                           "select count(*) from sitzung s " +
						            	"left join buchung b on s.sitzungid=b.sitzungid " + 
						            	"left join Kassenbeleg k on b.buchungid = k.buchungid " +
						            	"join Kassenblatt kb on kb.KassenblattID = k.KassenblattID " +
						            	"where eStapelKennzeichen=0 and kb.KassenbuchID = " + kassenbuchID)) == 0;
            }
        }

        public void Reject()
        {
            // A book that was never saved is removed from the database, because the constructor
            // already inserted it. Delete can throw here, for example when the edit lock is not
            // obtained.
            if (isNew)
            {
                modified = false;
                Delete();
            }
            // The modified flag is cleared in both cases; fields are not reloaded.
            modified = false;
        }

        #endregion


        /// <summary>
        /// Kassenbuch löschen
        /// </summary>
        public void Delete()
		{
			try
			{
				// The checks run in this order: already deleted, book closed, closed receipts
				// present, then the edit lock, so a closed book is refused before any lock is
				// requested.
				if(this.Deleted)
				{
					throw (new System.ApplicationException(Translate("Das Kassenbuch ist bereits gelöscht!")));
				}
				else if(this.abgeschlossen == true)
				{
					throw (new System.ApplicationException(Translate("Das Kassenbuch ist bereits geschlossen. Buchungen sind bereits abgeschlossen\nund können nicht mehr gelöscht werden!")));
				}
				else if(this.AbgeschlosseneBelege == true)
				{
					throw (new System.ApplicationException(Translate("Das Kassenbuch enthält bereits abgeschlossene Kassenbelege\nund kann nicht mehr gelöscht werden!")));
				}
 
                if (!this.QueryEditmode())
                {
                    throw (new System.ApplicationException(Translate("Das Kassenbuch kann nicht bearbeitet werden.")));
                }

                // Access entries for this book are deleted before the book row itself.
                IList gelöschteKBUser = GetKBUser();
                foreach(Kassenbuchuser kbu in gelöschteKBUser)
                {
                    kbu.Delete();
                }

				int aktuelleNummer = Nummer;
				// The count is taken before the delete and spans all books, not only open ones.
				int anzahlKassenbücher = int.Parse(dbConn.gettext("select count(*) from Kassenbuch "));

				// When the deleted book is not the last number, every higher number moves down by
				// one. Example: with 5 books, deleting number 2 renumbers books 3, 4 and 5 to 2, 3
				// and 4. The ascending loop frees number i-1 before book i takes it.
				if ( aktuelleNummer != anzahlKassenbücher && anzahlKassenbücher > 1)
				{
					dbConn.nonquery("delete from Kassenbuch where KassenbuchID = " + kassenbuchID);

					for (int i = (aktuelleNummer+1) ; i <= anzahlKassenbücher; i++)
					{
                        int neueNummer = i - 1;
                        this.dbConn.UpdateValues(
							"Kassenbuch", 
							"Nummer = " + i, 
                            new Parameter("Nummer", neueNummer));
                    }
				}
				else
				{
					dbConn.nonquery("delete from Kassenbuch where KassenbuchID= " + kassenbuchID);
				}

				// Set only after the row was removed, so a failed delete can be tried again.
				this.deleted = true;

            }
			catch (System.ApplicationException appexception)
			{
				// A constraint violation, from receipts still referring to the book, is turned
				// into a translated message; other application errors pass through unchanged.
				if (appexception is FenvitoConstraintException)
				{	
					throw new System.ApplicationException(Translate("Das Kassenbuch kann nicht gelöscht werden da Kassenbelege vorhanden sind."));
				}
				else
				{
					throw appexception;
				}
			}
		}

        /// <summary>
        /// Kassenblätter
        /// </summary>
        public IList Kassenblätter()
		{
			// Loads each sheet of this book as a Kassenblatt ordered by sheet number, one load per
			// sheet; the IDs come back from the query as strings.
			einträge = new ArrayList();

			IList liste = user.Datenbankverbindung.getSingleColumn("select KassenblattID from Kassenblatt where KassenbuchID ="+this.ID+" order by Nummer");

			foreach(string nummer in liste)
			{
				Kassenblatt kbl = new Kassenblatt(user, int.Parse(nummer));
				einträge.Add(kbl);
			}

			return einträge;
        }

        /// <summary>
        /// AlleOffenenKassenbuchenIDs 
        /// </summary>
        /// <returns>IlistData</returns>
        public static IList AlleOffenenKassenbuchenIDs(User user)
		{
			// Selects books with babgeschlossen = 0 that were opened by this user.
			return user.Datenbankverbindung.getSingleColumn("select KassenbuchID from Kassenbuch where babgeschlossen = 0 and GeoeffnetUserID = "+user.UserID);
        }

        /// <summary>
        /// Abschließen
        /// </summary>
        public static void Abschließen(User user, Kassenbuch aktKassenbuch)
		{
			try
			{
				// The in-memory fields are set first and then written as the three closing
				// columns; on any failure the connection is rolled back and the error rethrown,
				// with ApplicationException replaced by a translated message.
				aktKassenbuch.abgeschlossen = true;
				aktKassenbuch.abgeschlossenUserID = user.UserID;
				aktKassenbuch.dateAbgeschlossen = new FenvitoDate (user.Datenbankverbindung.GetDateTime ());

				user.Datenbankverbindung.UpdateValues(	"Kassenbuch", 
									"KassenbuchID=" + aktKassenbuch.ID, 
                                    new Parameter("babgeschlossen", aktKassenbuch.abgeschlossen), 
                                    new Parameter("abgeschlossenUserID", user.UserID),
                                    new Parameter("dateAbgeschlossen", aktKassenbuch.dateAbgeschlossen));
			}
			catch (System.ApplicationException)
			{
				user.Datenbankverbindung.Rollback();
				throw (new System.ApplicationException(Translate("Fehler beim Schließen aufgetreten")));
			}
            catch (Exception error)
            {
                user.Datenbankverbindung.Rollback();
                throw error;
			} 
        }

        /// <summary>
        /// KassenbuchLaden 
        /// </summary>
        /// <returns>Ladet NIcht Abgeschlossenes Kassenbuch</returns>
        public static Kassenbuch KassenbuchLaden(User user, int nummer)
		{
			// Only open books are searched, so a closed book with the same number is not found.
			string kassenbuchID = 
                user.Datenbankverbindung.gettext("select KassenbuchID " +
                "from Kassenbuch " +
                "where bAbgeschlossen = 0 and Nummer =" + nummer);
			if (kassenbuchID == null)
            {
                return new Kassenbuch(user, -1);
            }
            return new Kassenbuch(user, int.Parse(kassenbuchID));
        }

        /// <summary>
        /// GetKBUser - Alle Zugriffsrechte für Kassenbuch
        /// </summary>
        public IList GetKBUser()
        {
            // Loads one Kassenbuchuser object per access entry of this book.
            IList kbUser = new ArrayList();

            string sql = "SELECT KassenbuchuserID FROM Kassenbuchuser WHERE KassenbuchID = " + ID;

            IList result = dbConn.getSingleColumn(sql);
            foreach (string id in result)
            {
                kbUser.Add(new Kassenbuchuser(user, int.Parse(id)));
            }
            return kbUser;
        }

        /// <summary>
        /// IsKBUser - Ist der übergebene Benutzer ein Mitglied des akt. Kassenbuches?
        /// </summary>
        public bool IsKBUser(User user)
        {
            // A null user has no access. Any permission on role "49", or RolePermission("49",
            // None) returning true, grants access before the member list is checked. Otherwise the
            // user must appear among this book's entries, compared by ID.
            if (user == null)
            {
                return false;
            }
            if (Rechte2String("49", user) != "" || 
                user.RolePermission("49", CallaTia.RoleAccess.None))
            {
                return true;
            }
            IList kbUser = GetKBUser();
            foreach (Kassenbuchuser kb in kbUser)
            {
                if (kb.KBUser.ID == user.ID)
                {
                    return true;
                }
            }
            return false;
        }

        // hilfsmethode für die Funkion IsKBUser - konvertiert die 
        // Zugriffsrechte in einen string
        public static string Rechte2String(string rolle, User user)
        {
            // Builds one letter per granted right in the order Read L, Write S, New N, Delete X,
            // so full rights give "LSNX"; an empty role or a null user gives "".
            string rechte = "";
            if (rolle != "" && user != null)
            {
                rechte += user.RolePermission(rolle, CallaTia.RoleAccess.Read) ? "L" : "";
                rechte += user.RolePermission(rolle, CallaTia.RoleAccess.Write) ? "S" : "";
                rechte += user.RolePermission(rolle, CallaTia.RoleAccess.New) ? "N" : "";
                rechte += user.RolePermission(rolle, CallaTia.RoleAccess.Delete) ? "X" : "";
            }
            return rechte;
        }

        #region Editmode Logic

        // Obtain exclusive write-lock for this object in the database, 
        // such that no other user can modify this object while it is being edited.
        public bool QueryEditmode()
        {
            try
            {
                if (rowVersionInfo.QueryEditmode())
                {
                    // maybe some other guy managed to save changes between the last load of this object
                    // and our query for editmode => reload data to make sure the displayed data is up to date!
                    this.Load();
                    return true;
                }

                return false;
            }
            catch (EditmodeFailedException efe)
            {
                // When another user holds the lock, the error names that user in a translated
                // message.
                throw new ApplicationException(Translate("Dieses Kassenbuch kann nicht bearbeitet werden da es bereits von {0} bearbeitet wird.", efe.User.VollName));
            }
        }

        public bool Editiermodus
        {
            get { return rowVersionInfo.Editiermodus; }
        }

        // Release exclusive editmode write-lock on this record.
        public void LeaveEditmode()
        {
            if (this.rowVersionInfo != null)
            {
                this.rowVersionInfo.LeaveEditmode();
            }
        }

        // create DataRowLocker object containing all info needed to identify this record in the database's editmode table
        DataRowLocker CreateDataRowLocker()
        {
            // The locker is identified by table, key column and this book's ID.
            return new DataRowLocker(user, "Kassenbuch", "KassenbuchID", ID);
        }

        #endregion

        #region Vorlagebeleg-Logic

        /// <summary>
        /// Runs in its own transaction. The success flag makes the finally block roll back on any
        /// exception while still letting the exception propagate. The new ID is only kept in the
        /// field here and reaches the table with the next Save.
        /// </summary>
        void VorlageWaWiBelegErstellen ()
        {
            bool success = false;
            try
            {
                User.Current.Datenbankverbindung.BeginTransaction();

                vorlageBeleg = BelegeModul.Belege.BelegErzeugen(User.Current, BelegTyp.WaWiVorlage);
                vorlageBeleg.Save();
                vorlageBeleg.LeaveEditmode();

                vorlageBelegID = DatensatzToolkit.GetNullSafeID(vorlageBeleg);

                User.Current.Datenbankverbindung.Commit();
                success = true;
            }
            finally
            {
                if (!success)
                {
                    User.Current.Datenbankverbindung.Rollback();
                }
            }
        }

        void VorlageWaWiBelegLaden()
        {
            vorlageBeleg = BelegeModul.Belege.BelegLaden(User.Current, vorlageBelegID);
        }

        public bool VorlageBelegErzeugt
        {
            // Only checks the stored ID; unlike VorlageBeleg, it never loads or creates a
            // document.
            get { return DatensatzToolkit.IsValidID(vorlageBelegID); }
        }

        /// <summary>
        /// Reading this property loads the template when an ID is known and otherwise creates and
        /// commits a new one, so a plain read can add a database row.
        /// </summary>
        public BelegeModul.IBeleg VorlageBeleg                 
        {
            get
            {
                if (vorlageBeleg == null)
                {
                    if (vorlageBelegID.IsValidID())
                    {
                        VorlageWaWiBelegLaden();
                    }
                    else
                    {
                        VorlageWaWiBelegErstellen();
                    }
                }
                return vorlageBeleg;
            }
        }
        #endregion

        #region GetAktuelleSitzung
        /// <summary>
        /// GetAktuelleSitzung - hole die Sitzung mit noch buchbaren Inhalten
        /// </summary>
        public Kassenblatt GetAktuelleSitzung()
        {
           // Looks for a sheet of this book opened by the current user whose dateVerbucht is still
           // null; it returns null when there is none.
           var table = Tables.Kassenblatt;

            var sql =
                new SelectQuery()
                    .Select(table.KassenblattID)
                    .From(table)
                    .Where(
                        User.Current.Datenbankverbindung.Functions.IsNull(table.dateVerbucht) &
                        table.GeoeffnetBearbeiterID == User.Current.ID &
                        table.KassenbuchID == ID);

            string nummer = User.Current.Datenbankverbindung.gettext(sql.QueryString);
            if (nummer != null)
            {
                return new Kassenblatt(User.Current, int.Parse(nummer));
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region GetKassenblatt
        /// <summary>
        /// GetKassenblatt - hole die Sitzung für die übergebene Periode
        /// </summary>
        public Kassenblatt GetKassenblatt(int PeriodenID)
        {
            // hole die Sitzung mit noch buchbaren Inhalten
            var table = Tables.Kassenblatt;

            // Same lookup as GetAktuelleSitzung, further limited to the given period ID; it
            // returns null when no matching sheet exists.
            var sql =
                new SelectQuery()
                    .Select(table.KassenblattID)
                    .From(table)
                    .Where(
                        User.Current.Datenbankverbindung.Functions.IsNull(table.dateVerbucht) &
                        table.GeoeffnetBearbeiterID == User.Current.ID &
                        table.KassenbuchID == ID &
                        table.PeriodeID == PeriodenID);


            string nummer = User.Current.Datenbankverbindung.gettext(sql.QueryString);
            if (nummer != null)
            {
                return new Kassenblatt(User.Current, int.Parse(nummer));
            }
            else
            {
                return null;
            }
        }
        #endregion
    }
}
