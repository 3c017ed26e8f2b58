/*
 * Represents one row of the Steuerschluessel table and moves it between object and database. A new
 * key is written at once by InsertNew, inside a transaction, as a bare row with ID and number;
 * Save later updates all columns, and Reject deletes such a row again. The key number decides the
 * kind: 1–499 sales tax, 500–999 input tax, anything else the null key. Free numbers are found by
 * scanning that range. Accounts and cost centres are kept as IDs and built as objects on first
 * read. An optional static cache hands out clones of loaded keys.
 */
using System;
using System.Collections;

using Benutzerverwaltung;
using WindowsControlLibrary;
using Fenvito.Globalization;


namespace FiBuModul
{
	public class Steuerschlüssel : IDatensatz, IDatabaseRow
	{
		#region Fields

		#region Konstanten

		/// <summary>
		/// SchlüsselCheck maps numbers in these inclusive ranges to a kind, and FreieNummernSuchen
		/// scans them. NullSchlüssel is compared with the database ID in InsertNew, where ID 0 is
		/// kept for the null key row.
		/// </summary>
		public const int NullSchlüssel = 0;		
		public const int MwStMin = 1;
		public const int MwStMax = 499;
		public const int VStMin = 500;
		public const int VStMax = 999;

		#endregion

		/// <summary>The kind of key of sales tax (for callers that name it here).</summary>
		public static readonly SchlüsselArt Mehrwertsteuer = SchlüsselArt.Mehrwertsteuer;

		#region "static"

		/// <summary>
		/// When non-null, caches loaded keys by database ID; the cached instance is never handed
		/// out directly, only clones of it.
		/// </summary>
		private static Hashtable ht_cacheStSchl;

		#endregion

		#region Datenbankzeug


		/// <summary>
		/// Every query and transaction of this key runs on this connection, taken from the user at
		/// construction. The user is also passed to the lazily built accounts and cost centres.
		/// </summary>
		private DB_Connection dbConn;
		private User user;
		/// <summary>
		/// InsertNew sets both flags and Clone clears them; Reject uses isNew to decide whether the
		/// row must be deleted.
		/// </summary>
		private bool modified;
		private bool isNew;

		#endregion

		#region Primärschlüssel

		/// <summary>
		/// Database primary key; updates and deletes address the row by this value.
		/// </summary>
		private int stSchlID;

		#endregion

		#region Nummer, Bezeichnung, Satz, ...

		/// <summary>
		/// Number reservation made in InsertNew and saved again in Save; the number the key reports
		/// is held in schlNr.
		/// </summary>
		private FreieLaufendeNummer stSchlNr;
		private LaufendeNummer stSchlNrOriginal;	// Nummer des Steuerschlüssels KP, aus der Steuerschlüssel hervorging

		private string bezeichnung;
		private decimal steuersatz;
		/// <summary>
		/// Written to the DATEV column through DB_Connection.NullsafeInt on save.
		/// </summary>
		private int datev;

		private int schlNr;

		private SchlüsselArt schlüsselart;
	
		#endregion

		#region Konten

		private IKontoInterface kostenkonto;
		/// <summary>
		/// Each account is held as an ID plus a lazily built object; 0 is what the setters store
		/// for no account.
		/// </summary>
		private int kostenkontoID= 0;

		private IKontoInterface erlöskonto;
		private int erlöskontoID = 0;

		private IKontoInterface vstKonto;
		private int vstKontoID = 0;

		private IKontoInterface mwStKonto;
		private int mwStKontoID = 0;

		private IKontoInterface skontoKonto;
		private int skontoKontoID = 0;

		private IKontoInterface mwStNFKonto;
		private int mwStNFKontoID = 0;

		#endregion

		#region Kostenstelle, Kostenträger

		/// <summary>
		/// These start at -1, while the setters store 0 for null.
		/// </summary>
		private int kostenstelleID = -1;
		private int kostenträgerID = -1;
		private Kostenstelle kostenstelle;
		private Kostenstelle kostenträger;

		#endregion


		#endregion

		#region Properties

		#region Konten


		public IKontoInterface Kostenkonto
		{
			get
			{
				// Builds the account from the stored ID on first read, and only when IsValidID
				// accepts it; later reads return the same object. The setter keeps ID and object
				// in step. The other account properties below work the same way.
				if ( kostenkonto == null && DatensatzToolkit.IsValidID(kostenkontoID) )
				{
					kostenkonto = new SachKonto(user, kostenkontoID);
				}
				return kostenkonto;
			}
			set
			{
				kostenkontoID = value == null ? 0 : value.ID;
				kostenkonto = value;
			}
		}


		public IKontoInterface Erlöskonto
		{
			get
			{
				if ( erlöskonto == null && DatensatzToolkit.IsValidID( erlöskontoID ) )
				{
					erlöskonto = new SachKonto( user, erlöskontoID );
				}
				return erlöskonto;
			}
			set
			{
				erlöskontoID = value == null ? 0 : value.ID;
				erlöskonto = value;
			}
		}

		public IKontoInterface VstKonto
		{
			get
			{
				if ( vstKonto == null && DatensatzToolkit.IsValidID(vstKontoID) )
				{
					vstKonto = new SachKonto(user, vstKontoID);
				}
				return vstKonto;
			}
			set
			{
				vstKontoID = value == null ? 0 : value.ID;
				vstKonto = value;
			}
		}


		public IKontoInterface MwStKonto
		{
			get
			{
				if ( mwStKonto == null && DatensatzToolkit.IsValidID( mwStKontoID ) )
				{
					mwStKonto = new SachKonto( user, mwStKontoID );
				}
				return mwStKonto;
			}
			set
			{
				mwStKontoID = value == null ? 0 : value.ID;
				mwStKonto = value;
			}
		}


		public IKontoInterface SkontoKonto
		{
			get
			{
				if ( skontoKonto == null && DatensatzToolkit.IsValidID( skontoKontoID ) )
				{
					skontoKonto = new SachKonto( user, skontoKontoID );
				}
				return skontoKonto;
			}
			set
			{
				skontoKontoID = value == null ? 0 : value.ID;
				skontoKonto = value;
			}
		}


		public IKontoInterface MwStNFKonto
		{
			get
			{
				if ( mwStNFKonto == null && DatensatzToolkit.IsValidID( mwStNFKontoID ) )
				{
					mwStNFKonto = new SachKonto( user, mwStNFKontoID );
				}
				return mwStNFKonto;
			}
			set
			{
				mwStNFKontoID = value == null ? 0 : value.ID;
				mwStNFKonto = value;
			}
		}


		#endregion

		#region Kostenstelle, Kostenträger

		public Kostenstelle Kostenstelle
		{
			get 
			{
				// Built lazily like the accounts, from the stored cost centre ID.
				if ( kostenstelle == null && DatensatzToolkit.IsValidID(kostenstelleID) )
				{
					kostenstelle = new Kostenstelle(user, kostenstelleID);
				}
				return kostenstelle;
			}
			set
			{
				kostenstelleID = value == null ? 0 : value.ID;
				kostenstelle = value;
			}
		}
		
		public Kostenstelle Kostenträger
		{
			get
			{
				if ( kostenträger == null && DatensatzToolkit.IsValidID(kostenträgerID) )
				{
					kostenträger = new Kostenstelle(user, kostenträgerID);
				}
				return kostenträger;
			}
			set
			{
				kostenträgerID = value == null ? 0 : value.ID;
				kostenträger = value;
			}
		}

		#endregion


		public string Bezeichnung
		{
			get
			{
				return bezeichnung;
			}
			set
			{
                bezeichnung = value;
			}
		}


		public decimal Steuersatz
		{
			get
			{
				return steuersatz;
			}
			set
			{
				steuersatz = value;
			}
		}

		
		public int Datev
		{
			get
			{
				return datev;
			}
			set
			{
				datev = value;
			}
		}


		public int StSchlNr
		{
			get
			{
				// Returns the plain number, not the reservation held in stSchlNr; SchlüsselCheck
				// and FreieNummernSuchen work with this value.
				return schlNr;
			}
			set
			{
				schlNr = value;
			}
		}


		#region "static"

		public static bool CacheDataFromDB
		{
			get
			{
				return !(ht_cacheStSchl == null);
			}
			set
			{
				// Switching off drops every cached key, and switching on starts with an empty
				// table; setting the current state again changes nothing.
				if ( !value && ht_cacheStSchl != null )
				{
					ht_cacheStSchl = null;
				}
				else if ( value && ht_cacheStSchl == null )
				{
					ht_cacheStSchl = new Hashtable();
				}
			}
		}

		/// <summary>
		/// The first load of an ID stores the loaded instance; every load returns a clone of it.
		/// </summary>
		public static Steuerschlüssel LoadSpeicherobjekt(int id)
		{
			if ( ! CacheDataFromDB )
			{
				// Without a cache, each call reads the row afresh.
				return new Steuerschlüssel( User.Current, id );
			}

			// A missing key and a key stored with a null value both give null here, so ContainsKey
			// guards the Add, which would throw on an existing key.
			Steuerschlüssel ret_val = (Steuerschlüssel) ht_cacheStSchl[ id ];
			if ( ret_val == null )
			{
				ret_val = new Steuerschlüssel( User.Current, id );
				if ( ! ht_cacheStSchl.ContainsKey(id) )
				{
					ht_cacheStSchl.Add( id, ret_val );
				}
				return Clone( ret_val );
			}
			else
			{
				return Clone( ret_val );
			}
		}

		#endregion

		#endregion

		#region Konstruktoren

		private Steuerschlüssel()
		{

		}

		/// <summary>
		/// Steuerschlüssel muss danach noch gespeichert werden, da bei Schlüsselnummer die nächste freie Schlüsselnr.
		/// gezogen werden wird.
		/// </summary>
		public Steuerschlüssel(User user)
		{
			// InsertNew reserves the ID and number in the database at once, so the object already
			// has a row when the constructor returns.
			this.user = user;
			dbConn = user.Datenbankverbindung;
			InsertNew();
		}


		public Steuerschlüssel( User user, int StSchlID )
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;

			this.stSchlID = StSchlID;

			string sql_string = "select * from Steuerschluessel where SteuerschluesselID="
				+ stSchlID;

			using ( IDataReaderEx dre = dbConn.getResultReaderEx(sql_string) )
			{
				// An unknown ID, such as the -1 used by SteuerschlüsselLaden, ends here with an
				// exception.
				if (!dre.Read())
				{
					throw new ApplicationException(Sprachtools.Translate("Steuerschlüssel existiert nicht!"));
				}
			
				StSchlNr = dre.GetInt32("Nummer");
				Bezeichnung = dre.GetString("aBezeichnung");
				Steuersatz = dre.GetDecimal("fpSteuersatz");
				Schlüsselart = SchlüsselArt.GetByID( dre.GetInt32("eSchluesselart") );
				// Account and cost columns may be empty and are read null-safely; the objects
				// themselves are loaded only when a property is read.
				erlöskontoID = dre.GetNullsafeInt("Erloeskonto");
				mwStKontoID = dre.GetNullsafeInt("MwStKonto");
				mwStNFKontoID = dre.GetNullsafeInt("MwStNFKonto");
				kostenkontoID = dre.GetNullsafeInt("KostenKonto");
				vstKontoID = dre.GetNullsafeInt("VStKonto");
				skontoKontoID = dre.GetNullsafeInt("SkontoKonto");
				Datev = dre.GetNullsafeInt("Datev");
				// Built from the column's text; StSchlNrOriginal gives -1 when that text is not a
				// number.
				stSchlNrOriginal = new LaufendeNummer( dre["NummerOriginal"].ToString() );
				kostenstelleID = dre.GetNullsafeInt("KostenstelleID");
				kostenträgerID = dre.GetNullsafeInt("KostentraegerID");
			}
		}

		/// <summary>
		/// Steuerschlüssel wird sofort gespeichert, da Schlüsselnummer die höchste freie Schlüsselnr werden wird. Das muss
		/// mit den anderen Schlüsseln synchronisiert werden, sonst gibt es Chaos.
		/// </summary>
		public Steuerschlüssel(Steuerschlüssel aktSteuerschlüssel)
		{
			user = aktSteuerschlüssel.user;
			dbConn = aktSteuerschlüssel.dbConn;          
		
			// Copying goes through the properties, so the source's accounts and cost centres are
			// loaded and shared as objects, not just as IDs.
			this.Bezeichnung = aktSteuerschlüssel.Bezeichnung;
			this.Steuersatz =  aktSteuerschlüssel.Steuersatz;     
			this.Schlüsselart = aktSteuerschlüssel.Schlüsselart; 
			this.Datev =  aktSteuerschlüssel.Datev;         
			this.Erlöskonto = aktSteuerschlüssel.Erlöskonto;
			this.MwStKonto = aktSteuerschlüssel.MwStKonto;
			this.MwStNFKonto = aktSteuerschlüssel.MwStNFKonto;
			this.SkontoKonto = aktSteuerschlüssel.SkontoKonto;
			this.Kostenkonto =  aktSteuerschlüssel.Kostenkonto;
			this.VstKonto = aktSteuerschlüssel.VstKonto;
			this.Kostenstelle = aktSteuerschlüssel.Kostenstelle;
			this.Kostenträger = aktSteuerschlüssel.Kostenträger;
			// InsertNew writes a new row under a new ID. Its reserved number is then replaced by
			// the lowest free number of the source's kind; for example, with sales-tax numbers 1–3
			// in use this gives 4. If that range is full, the list is empty and indexing it
			// throws.
			InsertNew();
			IList freieNummern = aktSteuerschlüssel.FreieNummernSuchen();
			StSchlNr = Int32.Parse(freieNummern[0].ToString());
		}
		
		public static Steuerschlüssel Clone( Steuerschlüssel aktSteuerschlüssel )
		{
			// Uses the empty private constructor, so no database row is read or written.
			Steuerschlüssel ret_val = new Steuerschlüssel();

			ret_val.user = aktSteuerschlüssel.user;
			ret_val.dbConn = aktSteuerschlüssel.dbConn;          
		
			ret_val.Bezeichnung = aktSteuerschlüssel.Bezeichnung;
			ret_val.Steuersatz =  aktSteuerschlüssel.Steuersatz;     
			ret_val.Schlüsselart = aktSteuerschlüssel.Schlüsselart; 
			ret_val.Datev =  aktSteuerschlüssel.Datev;         
			// Copies IDs rather than objects, so the clone builds its own accounts on first read.
			ret_val.erlöskontoID = aktSteuerschlüssel.erlöskontoID;
			ret_val.mwStKontoID = aktSteuerschlüssel.mwStKontoID;
			ret_val.mwStNFKontoID = aktSteuerschlüssel.mwStNFKontoID;
			ret_val.skontoKontoID = aktSteuerschlüssel.skontoKontoID;
			ret_val.kostenkontoID =  aktSteuerschlüssel.kostenkontoID;
			ret_val.vstKontoID = aktSteuerschlüssel.vstKontoID;
			ret_val.kostenstelleID = aktSteuerschlüssel.kostenstelleID;
			ret_val.kostenträgerID = aktSteuerschlüssel.kostenträgerID;

			ret_val.stSchlNr = aktSteuerschlüssel.stSchlNr;
			ret_val.stSchlID = aktSteuerschlüssel.stSchlID;
			ret_val.stSchlNrOriginal = aktSteuerschlüssel.stSchlNrOriginal;
			// A clone is never treated as new, so Reject on it does not delete the row.
			ret_val.isNew = false;
			ret_val.modified = false;

			return ret_val;
		}

		#endregion

		#region Öffentliche Schnittstelle


		public int ID
		{
			get
			{
				return stSchlID;
			}
		}


		public int StSchlNrOriginal
		{
			get
			{
				// Returns -1 both when no original number is set and when its text is not an
				// integer.
				if ( stSchlNrOriginal != null )
				{
					try
					{
						return int.Parse(stSchlNrOriginal.Nummer);
					}
					catch (System.FormatException)
					{
						return -1;
					}
				}
				else
				{
					return -1;
				}
			}
			set
			{
				stSchlNrOriginal = new LaufendeNummer( value.ToString() );
			}
		}


		public void InsertNew()
		{
			try
			{
				dbConn.BeginTransaction();
				// Set before any write; a failed insert leaves it set while isNew stays false.
				modified = true;
				stSchlID = dbConn.NextAvailableID("Steuerschluessel", "SteuerschluesselID");
			
			
				#region Nullschlüssel einfügen
			
				// When the next available ID is 0, the null key row is written first with ID 0 and
				// number 0, and this key takes ID 1.
				if (stSchlID == NullSchlüssel)
				{
					dbConn.InsertValues("Steuerschluessel", 
						new Parameter("SteuerschluesselID", 0),
						new Parameter("Nummer", 0),
						new Parameter("NummerOriginal", null),
						new Parameter("eSchluesselart", SchlüsselArt.NullSchlüssel),
						new Parameter("aBezeichnung", "Nullschlüssel"),
						new Parameter("fpSteuersatz", 0),
						new Parameter("Kostenkonto", null),
						new Parameter("Erloeskonto", null),
						new Parameter("MwStkonto", null),
						new Parameter("Vstkonto", null),
						new Parameter("Skontokonto", null),
						new Parameter("MwStNFkonto", null),
						new Parameter("KostenstelleID", null),
						new Parameter("KostentraegerID", null),
						new Parameter("DATEV", null)
						);
					stSchlID = 1;
				}

				#endregion
			

				// Draws the next number from the Mehrwertsteuer sequence, whatever the kind, and
				// writes a bare row with only ID and number; Save fills the other columns.
				stSchlNr = new FreieLaufendeNummer("Mehrwertsteuer", "Steuerschluessel", "Nummer");
				StSchlNr = (int)stSchlNr.Nummer;

				dbConn.InsertValues("Steuerschluessel", 
					new Parameter("SteuerschluesselID", stSchlID), new Parameter("Nummer", StSchlNr));
			
				dbConn.Commit();
				isNew = true;
			}
			catch (FenvitoDuplicateEntryException)
			{
				// A clash with an existing number becomes a readable ApplicationException; any
				// other error is rethrown. Both cases roll back first.
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Achtung die Steuerschlüsselnummer ist bereits vergeben bitte wählen Sie eine andere Nummer."));
			}
			catch (Exception e)
			{
				dbConn.Rollback();				
				throw e;
			}
		}


		public void Save()
		{
			try
			{
                // The left side is read before SchlüsselCheck rewrites Schlüsselart from the
                // number, so the save is refused when the number and the previous kind disagree.
                // For example, kind Vorsteuer with number 120 throws, and the object is left with
                // kind Mehrwertsteuer.
                if (Schlüsselart != SchlüsselCheck())
                {
                    throw new FenvitoIllegalOperationException(Sprachtools.Translate("Die Schlüsselnummer passt nicht zur Schlüsselart"));
                }
				dbConn.BeginTransaction();
		
				// One update writes every column. The account and cost properties are read here,
				// so they are loaded if only their IDs were known.
				dbConn.UpdateValues("Steuerschluessel","SteuerschluesselID = " + stSchlID,
					new Parameter("Nummer",StSchlNr),
					new Parameter("NummerOriginal", stSchlNrOriginal),
					new Parameter("eSchluesselart", Schlüsselart),
					new Parameter("aBezeichnung",Bezeichnung),         
					new Parameter("fpSteuersatz",Steuersatz),
					new Parameter("Kostenkonto", Kostenkonto),
					new Parameter("Erloeskonto", Erlöskonto),
					new Parameter("MwStkonto",  MwStKonto),
					new Parameter("Vstkonto",VstKonto),
					new Parameter("Skontokonto", SkontoKonto),
					new Parameter("MwStNFkonto", MwStNFKonto),
					new Parameter("KostenstelleID", Kostenstelle),
					new Parameter("KostentraegerID", Kostenträger),
					new Parameter("DATEV", DB_Connection.NullsafeInt(Datev))
					);

				// The number reservation is saved in the same transaction as the row.
				if ( stSchlNr != null )
				{
					stSchlNr.Save();
				}

				
				dbConn.Commit();
			}
			catch (FenvitoDuplicateEntryException)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Achtung die Steuerschlüsselnummer ist bereits vergeben bitte wählen Sie eine andere Nummer."));
			}
			catch (Exception e)
			{
				dbConn.Rollback();				
				throw e;
			}
		}


		public void Delete()
		{
			try
			{
				// Deletes by ID without a transaction; a constraint violation becomes an
				// ApplicationException with the original as inner exception.
				dbConn.nonquery("delete from Steuerschluessel where SteuerschluesselID = " + stSchlID);
			}
			catch(FenvitoConstraintException ce)
			{
				throw new ApplicationException(Sprachtools.Translate("Der Steuerschlüssel kann nicht gelöscht werden da er bereits verwendet wird."),ce);
			}
		}


		#region Nummerbereich-Stuff


		public SchlüsselArt SchlüsselCheck()
		{			
			// The ranges are inclusive: 499 gives Mehrwertsteuer and 500 gives Vorsteuer, while 0,
			// negatives or anything above 999 give the null key. Besides returning the kind, the
			// method overwrites Schlüsselart.
			if (StSchlNr >= MwStMin && StSchlNr <= MwStMax)
			{
				Schlüsselart = SchlüsselArt.Mehrwertsteuer;
			}
			else if (StSchlNr >= VStMin && StSchlNr <= VStMax)
			{
				Schlüsselart = SchlüsselArt.Vorsteuer;
			}
			else
			{
				Schlüsselart = SchlüsselArt.NullSchlüssel;
			}
			return Schlüsselart;
		}


		/// <summary>
		/// Compares the account IDs, so two separately loaded objects for the same account count
		/// as the same.
		/// </summary>
		public bool KontoNummerCheck()
		{
			// Only the stored IDs are compared, so two unset accounts (both 0) also count as
			// equal; the null key always gives false.
			if (Schlüsselart == SchlüsselArt.Mehrwertsteuer)
			{
				if (mwStKontoID == erlöskontoID)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else if (Schlüsselart == SchlüsselArt.Vorsteuer)
			{
				if (kostenkontoID == vstKontoID)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Findet die noch freien Steuerschlüsselnummern (intervall) zur aktuellen Schlüsselart.
		/// </summary>
		public IList FreieNummernSuchen()
		{
			IList freieNrn = new ArrayList();
			int anfang;
			int ende;

			// Only the two taxable kinds have a range. The null key gets an empty list, which
			// makes callers that index element 0 throw.
			if (Schlüsselart == SchlüsselArt.Mehrwertsteuer)
			{
				anfang = MwStMin;
				ende = MwStMax;
			}
			else if (Schlüsselart == SchlüsselArt.Vorsteuer)
			{
				anfang = VStMin;
				ende = VStMax;
			}
			else
			{
				// Null Schlüssel

				return freieNrn;
			}

			// Liste ist geordnet nach Nummer, das intervall wird nun nach freien Steuerschlüsselnummern durchsucht.

			IList alleNummern = dbConn.getSingleColumn(
				"select Nummer "
				+ " from Steuerschluessel "
				+ "where Nummer>=" + anfang
				+ " and Nummer<=" + ende
				+ " order by Nummer");

			// i walks the range and j walks the used numbers, which must be in ascending order as
			// the query returns them. Every gap below the next used number is collected and the
			// used number itself is skipped. For example, in range 1–499 with 1, 2 and 5 used, 3
			// and 4 are added, 5 is skipped, then the tail loop adds 6 to 499.
			int j = 0;
			int i = anfang;
			
			// Stops once the used list is exhausted; the tail loop then adds the rest of the
			// range.
			for ( ; i <= ende && j < alleNummern.Count; i++)
			{
				while (i < int.Parse(alleNummern[j].ToString()))
				{
					freieNrn.Add(i);
					i++;
				}
				j++;
			}

			// einige müssen noch hinterher geholt werden:
			
			for ( ; i <= ende; i++)
			{
				freieNrn.Add(i);
			}			
			
			return freieNrn;
		}


		#endregion


		public void Reject()
		{
			// Only a key created by InsertNew has its row removed; a loaded or cloned key is just
			// marked unmodified.
			if (isNew)
			{
				Delete();
			}
			modified = false;
		}

		#endregion

		#region IDatensatz Schnittstelle


		public bool Vorhanden
		{
			get
			{
				// Looks for any row with this number, including this key's own row once its number
				// is stored; a null result means no row.
				string temp = dbConn.gettext(
					"select Nummer " +
					" from steuerschluessel " +
					"where Nummer=" + this.StSchlNr );

				if ( temp != null )
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}


		public bool IsNew
		{
			get
			{
				return isNew;
			}
			set
			{
				isNew = value;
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
			set
			{
				modified = value;
			}
		}

		#endregion


		public SchlüsselArt Schlüsselart
		{
			get
			{
				return schlüsselart;
			}
			set
			{
				schlüsselart = value;
			}
		}

		public void KontoÜberschreiben(IKontoInterface konto)
		{
			// Validation throws before anything changes. Sales-tax keys replace the revenue
			// account, and all others replace the cost account.
			AbweichendesKontoValidieren( konto );

			if ( Schlüsselart == SchlüsselArt.Mehrwertsteuer )
			{
				Erlöskonto = konto;
			}
			else
			{
				Kostenkonto = konto;
			}
		}

		public void AbweichendesKontoValidieren( IKontoInterface konto )
		{
			// The checks run in order: the account must carry a tax key, then its function must
			// match a sales-tax or input-tax key. The null key only gets the first check.
			if ( konto.Steuerschlüssel == null )
			{
				throw new FenvitoIllegalOperationException(Sprachtools.Translate("Konten mit Nullschlüssel sind für diesen Steuerschlüssel nicht zulässig."));
			}

			if ( Schlüsselart == SchlüsselArt.Mehrwertsteuer && konto.Funktion != KontoFunktion.Mehrwertst )
			{
				throw new FenvitoIllegalOperationException(Sprachtools.Translate("Für diesen Schlüssel sind nur Mehrwertsteuerkonten zulässig."));
			}

			if ( Schlüsselart == SchlüsselArt.Vorsteuer && konto.Funktion != KontoFunktion.Vorst )
			{
				throw new FenvitoIllegalOperationException(Sprachtools.Translate("Für diesen Schlüssel sind nur Vorsteuerkonten zulässig."));
			}
		}


		public static Steuerschlüssel GetStandardSchlüsselVK (User user)
		{
			try
			{
				// Both standard keys come from the user's FiBu parameters; ApplicationExceptions
				// pass on unchanged.
				return FiBuParameter.GetFibuParameter( user ).SteuerschlüsselVerkauf;
			}
			catch ( ApplicationException e )
			{			
				throw e;
			}
		}


		public static Steuerschlüssel GetStandardSchlüsselEK ( User user )
		{
			try
			{
				return FiBuParameter.GetFibuParameter( user ).SteuerschlüsselEinkauf;
			}
			catch ( ApplicationException e )
			{
				throw e;
			}
		}



		public override string ToString()
		{
			return StSchlNr.ToString();
		}


		public static Steuerschlüssel SteuerschlüsselLaden(User user, int nummer)
		{
			// Looks up the ID by number. When none exists, -1 goes through the loading
			// constructor, which throws for an unknown ID.
			string id = user.Datenbankverbindung.gettext("select SteuerschluesselID from Steuerschluessel where Nummer=" + nummer);
			if(id == null)
			{
				return new Steuerschlüssel(user, -1);
			}
			else
			{
				return new Steuerschlüssel(user, int.Parse(id));
			}
		}



		/// <summary>
		/// Finds the highest number of the given type above the range start whose predecessor is
		/// unused and returns that predecessor, e.g. used 490..499 gives 489; falls back to the
		/// lowest free number of this key's range when no row matches.
		/// </summary>
		public int GetFreiNummerBackwards(int typ)
		{
			// Uses the current user's connection, not this key's.
			DB_Connection dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			int startwert = 1;
			if (typ == SchlüsselArt.Mehrwertsteuer.ID)
			{
				startwert = 1;
			}
			else
			{
				// Vorsteuerschlüssel (auch Import)
				startwert = 500;
			}
	
			// t2 is not filtered by type, so a used number of any kind counts as a predecessor.
			// Because t1.Nummer must exceed the start value, the result is at least 1 for sales
			// tax and at least 500 for other types.
			string sSQL = "select t1.Nummer from Steuerschluessel as t1 " +
				" left join Steuerschluessel t2 on t2.Nummer=t1.Nummer-1 where t1.Nummer>" + startwert + 
				"  and  t1.eSchluesselart = " + typ +
				"  and t2.Nummer is null order by t1.nummer desc limit 1";
			string sFehlende = dbConn.gettext( sSQL );
			if ( sFehlende == null )
			{
				// The fallback uses this key's Schlüsselart, not typ, and throws when that list is
				// empty.
				IList freieNummern = FreieNummernSuchen();
				return Int32.Parse(freieNummern[0].ToString());
			}
			int dasFehlende = int.Parse( sFehlende );
			return dasFehlende - 1;
		}


		/// <summary>
		/// Copies the key under a new number below the source's block, keeps the source number as
		/// original and sets the given rate; any ApplicationException removes the new row and is
		/// wrapped in a generic one.
		/// </summary>
		public static Steuerschlüssel CreateImportSchlüssel( int schlüsselID, decimal stSatz )
		{
			Steuerschlüssel newsts = null;
			try
			{
				Steuerschlüssel orgsts = new Steuerschlüssel(User.Current, schlüsselID);
				// The copy constructor already writes the new row; the number it assigns there is
				// replaced below.
				newsts = new Steuerschlüssel(orgsts);

				newsts.Bezeichnung = "Importschlüssel " + orgsts.Steuersatz + "% aus Originalschlüssel " + orgsts.StSchlNr;
				
				// The number is derived from the source's kind, and Save then checks that it still
				// lies in that kind's range.
				newsts.StSchlNr = orgsts.GetFreiNummerBackwards( (int)orgsts.Schlüsselart );
				newsts.StSchlNrOriginal = orgsts.StSchlNr;
				newsts.Steuersatz = stSatz;
				newsts.Save();
				return	newsts;
			}
			catch ( ApplicationException e )
			{
				if ( newsts != null )
				{
					newsts.Delete();
				}
				throw new ApplicationException(Sprachtools.Translate("Importschlüssel konnte nicht erzeugt werden!"), e);
			}
		}

	}
}
