/*
 * A work area record (Werkbereich) with loading, creation, saving, deletion and row locking. The
 * parameterless constructor inserts a minimal row at once inside a transaction. The other two
 * constructors read an existing row by number or by ID, together with its version hash. Changes go
 * through property setters that log to a lazily created HistoryLogHelper, and Save or Reject then
 * finishes or discards the edit. An optional static cache hands out shared instances by ID.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Fenvito.Data;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;
using PPS.Planung.Technologien.Logging;
using WindowsControlLibrary.Logging;

namespace PPS.Stammdaten
{
	/// <summary>
	/// Zusammenfassung für Werkbereich.
	/// </summary>
	public class Werkbereich : AbstractDetaildatensatz, IOrganisationseinheitInterface,ILockableDatensatz
	{
		#region Privates

		private User user ;
		private DB_Connection dbConn = null ;
		
		private bool isnew ;				// Flag obs ein neuer Datensatz ist
		private bool modified ;				// Flag obs geändert wurden
		private bool deleted ;				// Flag obs gelöscht wurde
		private DataRowLocker rowLocker;	// Zugriff auf die Datenbank steuern

		#endregion
		private int werkbereichID ;					// Werkbereich-ID
		
		#region Pickerbindungsproperties

		/// <summary>
		/// Produces the next Werkbereich number when a new record is created.
		/// </summary>
		private LaufnummerAlpha lfdnr ;			// Werkbereich-Nummer

		/// <summary>
		/// Maps to fpFlaechenKostenProQm. The property setter rejects negative values.
		/// </summary>
		private decimal flächenKostenProQm;

		#endregion Pickerbindungsproperties 

		#region Konstruktoren

		/// <summary>
		/// Erzeugt einen neue Werkbereich
		/// </summary>
		public Werkbereich()
		{
			// The row is inserted right away, so ID, number and creation date exist before the
			// first Save. isnew and modified start as true, so Reject on a new record deletes that
			// row again.
			this.user = User.Current ;
            this.dbConn = user.Datenbankverbindung;

			isnew = true ;
			modified = true ;

			try
			{

				dbConn.BeginTransaction() ;

				this.angelegtAm = dbConn.GetDateTime() ;
				
				this.werkbereichID = dbConn.NextAvailableID("Werkbereich", "WerkbereichID");

				this.lfdnr = new LaufnummerAlpha(WindowsControlLibrary.NummerTyp.Werkbereich,"Werkbereich","aWerkbereichNummer") ;		// neue Werkbereichnummer

				this.nummer = lfdnr.Nummer ;

				dbConn.InsertValues
					("Werkbereich", 
					 new Parameter("WerkbereichID"		, this.werkbereichID),
 					 new Parameter("aWerkBereichNummer"	, this.nummer),
					 new Parameter("dateErstelltAm"		, this.angelegtAm)) ;
     
				this.rowLocker = CreateDataRowLocker();
				// Locks the new row for editing before the commit. A lock held by another user
				// throws here, and the transaction is rolled back.
				this.QueryEditmode();

				dbConn.Commit() ;
			}
			catch(Exception e)
			{
				dbConn.Rollback() ;
   				// Only the message of the original exception is carried over.
   				throw new ApplicationException(e.Message);			
			}

		}

		/// <summary>
		/// Lädt einen bestehenden Werkbereich
		/// </summary>
		/// <param name="OrganisationseinheitNummer">Organisationseinheitnummer des zu ladenden Werkbereiches</param>
		public Werkbereich(string OrganisationseinheitNummer)
		{
			this.user = User.Current ;
			this.dbConn = user.Datenbankverbindung;

			ulong versionHash = 0;

			// The number is escaped and placed inside a SQL string literal. If no row is found,
			// FenvitoRecordNotFoundException is thrown.
			using(var myReader = dbConn.getResultReaderEx("SELECT * FROM WerkBereich WHERE aWerkBereichNummer = '" + DbTools.Escape(OrganisationseinheitNummer)
				+ "'"))
			{
				if(!myReader.Read())
				{
					throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Der Werkbereich wurde nicht gefunden!"));
				}

				#region Suche nach Datensatz erfolgreich

				// History is switched off while the row is copied in. The Nummer property setter,
				// which calls History.AendereNummer, therefore runs with history disabled.
				History.Enabled = false;

				this.werkbereichID			= myReader.GetInt32("werkbereichID");
				this.bezeichnung			= myReader.GetString("aBezeichnung");
				this.matchCode				= myReader.GetString("aMatchCode");
				this.Nummer					= myReader.GetString("aWerkBereichNummer");
				this.angelegtAm				= myReader.GetDateTime("dateErstelltAm");
				this.letzteÄnderung			= myReader.GetFenvitoDate("dateLetzteAenderung");
				this.beschreibung			= myReader.GetString("aBeschreibung");
				this.werkbereichID			= myReader.GetNullsafeInt("WerkBereichID");

				kstID						= myReader.GetNullsafeInt("KostenstelleID");
				ktrID						= myReader.GetNullsafeInt("KostentraegerID");

				this.flächenKostenProQm		= myReader.GetDecimal("fpFlaechenKostenProQm");

				History.Enabled = true;

				// The version hash is stored as a signed 64-bit value, cast to ulong, and handed
				// to the DataRowLocker.
				versionHash = (ulong)myReader.GetInt64("versionHash");
				#endregion
			}

			rowLocker = CreateRowVersionInfo (versionHash);
		}

		#endregion
		#region Cache

		/// <summary>
		/// A null table means caching is off. Entries are keyed by Werkbereich ID.
		/// </summary>
		private static Hashtable ht_cacheWerkbereich;

		/// <summary>
		/// Setzt/liest den CachingModus
		/// </summary>
		public static bool CacheDataFromDB
		{
			get
			{
				return ht_cacheWerkbereich != null;
			}
			// Setting false drops all cached entries. Setting true creates an empty table only if
			// none exists, so setting true twice keeps the entries already cached.
			set
			{
				if(value == false && ht_cacheWerkbereich != null)
				{
					ht_cacheWerkbereich = null;
				}
				else
				{
					if(value == true && ht_cacheWerkbereich == null)
					{
						ht_cacheWerkbereich = new Hashtable();
					}
				}
			}
		}

		/// <summary>
		/// Without the cache, every call loads a new instance. With the cache, repeated calls for
		/// the same ID return the same object, so all callers share its changes.
		/// </summary>
		public static Werkbereich GetWerkbereich(int id)
		{
			if(ht_cacheWerkbereich == null)
			{
				return new Werkbereich(id);
			}
			else
			{
				if(ht_cacheWerkbereich.ContainsKey(id))
				{
					return (Werkbereich)ht_cacheWerkbereich[id];
				}
				Werkbereich wbereich = new Werkbereich(id);
				if(ht_cacheWerkbereich != null && !ht_cacheWerkbereich.ContainsKey(id))
				{
					ht_cacheWerkbereich.Add(id,wbereich);
				}
				return wbereich;
			}
		}

		/// <summary>
		/// Lädt einen bestehenden Werkbereich
		/// </summary>
		/// <param name="id">ID des zu ladenden Werkbereiches</param>
		public Werkbereich( int id )
		{
			this.user = User.Current ;
			this.dbConn = user.Datenbankverbindung;
			// The row is then read by this ID. A missing row throws FenvitoRecordNotFoundException
			// before the locker is created.
			this.werkbereichID = id;

			ulong versionHash = 0;

			using(var myReader = dbConn.getResultReaderEx("SELECT * FROM WerkBereich WHERE WerkBereichID = " + id
				))
			{
				if(!myReader.Read())
				{
					throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Der Werkbereich wurde nicht gefunden!"));
				}

				History.Enabled = false;

				this.bezeichnung			= myReader.GetString("aBezeichnung");
				this.matchCode				= myReader.GetString("aMatchCode");
				this.Nummer					= myReader.GetString("aWerkBereichNummer");
				this.angelegtAm				= myReader.GetDateTime("dateErstelltAm");
				this.letzteÄnderung			= myReader.GetFenvitoDate("dateLetzteAenderung");
				this.beschreibung			= myReader.GetString("aBeschreibung");
				this.werkbereichID			= myReader.GetNullsafeInt("WerkBereichID");

				kstID						= myReader.GetNullsafeInt("KostenstelleID");
				ktrID						= myReader.GetNullsafeInt("KostentraegerID");

				this.flächenKostenProQm		= myReader.GetDecimal("fpFlaechenKostenProQm");

				History.Enabled = true;

                versionHash = (ulong)myReader.GetInt64("versionHash");
			}

			this.rowLocker = CreateRowVersionInfo (versionHash);
		}

		#endregion

		#region Methoden

		/// <summary>
		/// Speichert die gemachten Änderung in die Datenbank zurück 
		/// </summary>
		public void Save() 
		{			
			try
			{
				// All fields are written in one transaction. rowLocker.Modify runs before the
				// commit, and History.Save runs only after a successful commit.
				dbConn.BeginTransaction() ;
				
				dbConn.UpdateValues
					("WerkBereich",
					 "WerkBereichID = " + this.werkbereichID,
					 new Parameter("aBezeichnung"		, this.bezeichnung),
					 new Parameter("aBeschreibung"		, this.beschreibung),
					 new Parameter("aWerkBereichNummer"	, this.nummer),
					 new Parameter("aMatchCode"			, this.matchCode),
					 new Parameter("dateErstelltAm"		, this.angelegtAm),
					 new Parameter("dateLetzteAenderung", this.letzteÄnderung),
					 new Parameter("KostenstelleID"		, this.kst),
					 new Parameter("KostentraegerID"	, this.ktr),
					 new Parameter("fpFlaechenKostenProQm", this.flächenKostenProQm)
					 ) ;
				rowLocker.Modify();

				dbConn.Commit() ;
				History.Save();

				this.isnew = false ;
				this.modified = false ;
			}
			catch(FenvitoDuplicateEntryException)
			{
				dbConn.Rollback() ;
				throw new ApplicationException(Sprachtools.Translate("Der Werkbereich ist bereits vergeben!\nBitte wählen Sie eine andere Nummer aus!"));	// Exception weiterreichen
			}
			catch(Exception)
			{
				dbConn.Rollback() ;
				throw;
			}
		}
		
		/// <summary>
		/// Löscht den Datensatz
		/// </summary>
		public void Delete() 
		{
			// Runs before the try block, so a lock held by another user surfaces with its own
			// message. Failures inside the try are all reported as "still in use".
			QueryEditmode();

			try
			{
				dbConn.BeginTransaction() ;
				dbConn.DeleteRow("WerkBereich","WerkBereichID = " + this.ID) ;
				dbConn.Commit() ;

				// History is written only after the delete has been committed.
				History.Delete();
				this.deleted = true ;
				this.isnew = false ;
				this.modified = false ;
			}
			catch(Exception)
			{		
				dbConn.Rollback() ;
	            
				throw new ApplicationException(Sprachtools.Translate("Datensatz wird noch verwendet!"));	// Exception weiterreichen
			}
		
		}

		public void SetModified()
		{
			modified = true;
		}

		public void SetModifiedFalse()
		{
			modified = false;
		}

		private DataRowLocker CreateDataRowLocker()
		{			
			// A locker without a version hash, used for newly created rows.
			return new DataRowLocker(Benutzerverwaltung.User.Current,"Werkbereich","WerkbereichID",this.ID) ;
		}

		private DataRowLocker CreateRowVersionInfo()
		{			
			return new DataRowLocker(Benutzerverwaltung.User.Current,"Werkbereich","WerkbereichID",this.werkbereichID) ;
		}
		private DataRowLocker CreateRowVersionInfo(ulong versionHash)
		{			
			// A locker that carries the version hash read with the row.
			return new DataRowLocker(Benutzerverwaltung.User.Current, "Werkbereich", "WerkbereichID", this.werkbereichID, versionHash);
		}

		/// <summary>
		/// Ausgewählten Datensatz editierbar setzen...
		/// </summary>
		/// <returns></returns>
		public bool QueryEditmode()
		{
			try
			{
				// Returns the locker's answer. EditmodeFailedException is turned into an
				// ApplicationException that names the user holding the lock.
				if(this.rowLocker.QueryEditmode())
				{
					return true;
				}
				return false;
			}
			catch(EditmodeFailedException e)
			{
				throw new ApplicationException(Sprachtools.Translate("Der Werkbereich kann nicht bearbeitet (gelöscht) werden da er bereits von {0} bearbeitet wird",e.User.VollName));
			}
		}

		/// <summary>
		/// Ausgewählten Datensatz wieder schreibgeschützt verfügbar machen
		/// </summary>
		public void LeaveEditmode()
		{
			this.rowLocker.LeaveEditmode();
		}

		/// <summary>
		/// Änderungen verwerfen
		/// </summary>
		public void Reject()
		{
			// A new record is removed again through Delete. An existing one leaves edit mode and
			// clears modified. The history is discarded in both cases.
			if(this.isnew)
				this.Delete();
			else
			{
				this.LeaveEditmode();
				this.modified = false;
			}
			History.Reject();
		}


		#endregion

		#region Properties

		/// <summary>
		///  Wert gibt den Bezeichnung des Datensatzes wieder
		/// </summary>
		public override string ToString()
		{
			return bezeichnung; 
		}
		
		#endregion
		#region Statisches

		public static Werkbereich GetStandardwerkbereich()
		{
			try
			{
				// Loads the row with ID 1. A missing row yields null instead of an exception.
				return new Werkbereich(1);
			}
			catch(WindowsControlLibrary.FenvitoRecordNotFoundException)
			{
				return null;
			}
		}

		public static ArrayList GetAlleWerkbereiche(int aktWerkID)
		{
			ArrayList werkBereiche = new ArrayList();
			DB_Connection dbConn = User.Current.Datenbankverbindung;				

			// Returns every Werkbereich except aktWerkID. Each one is loaded by its own ID query
			// and does not go through the cache.
			using(var myReader = dbConn.getResultReaderEx("SELECT werkBereichID FROM WerkBereich WHERE WerkBereichID != " + aktWerkID
						))
			{
				while(myReader.Read())
				{
					Werkbereich werkbereich = new Werkbereich(myReader.GetInt32("werkBereichID"));
					werkBereiche.Add(werkbereich);
				}
			}

			return werkBereiche;
		}

		#endregion

		#region Properties

		/// <summary>
		/// ID des Werkbereiches (nur Lesend)
		/// </summary>
		public int ID 
		{
			get
			{
				return this.werkbereichID;
			}
		}

		/// <summary>
		///  Get-Wert gibt Auskunft ob es sich um einen neuen Datensatz handelt
		/// </summary>
		public bool IsNew
		{
			get
			{
				return this.isnew ;
			}
		}

		/// <summary>
		///  Get-Wert gibt Auskunft darüber ob der Datensatz gelöscht wurde
		/// </summary>
		public bool Deleted
		{
			get
			{
				return this.deleted ;
			}
		}

		/// <summary>
		/// zeigt an ob der Datensatz verändert wurde
		/// </summary>
		public bool Modified
		{
			get
			{
				return this.modified ;
			}
		}

		/// <summary>
		///  zeigt an ob der Datensatz im Editiermodus gesetzt ist
		/// </summary>
		public bool Editiermodus
		{
			get
			{
				return this.rowLocker.Editiermodus;
			}
		}

		#endregion
	
		#region Eigene Properties

		public decimal FlächenKostenProQm
		{
			get { return flächenKostenProQm; }
			set 
			{
				// Zero is allowed. A negative value, for example -0.01, throws before anything is
				// logged or assigned.
				if(value < 0.0M)
				{
					throw new ApplicationException(Sprachtools.Translate("Die Kosten pro m² Fläche dürfen nicht unter 0 liegen!"));
				}
				// Logs the old and the new value before the field changes.
				History.AddEntry(new HistoryCheckEntry(this.flächenKostenProQm, value, "Flächenkosten"));
				flächenKostenProQm = value; 
			}
		}

		#endregion
		#region Histlog Properties
		
		public override string Bezeichnung
		{
			get { return base.Bezeichnung; }
			set 
			{
				History.AddEntry(new HistoryCheckEntry(this.Bezeichnung, value, "Bezeichnung"));
				base.Bezeichnung = value; 
			}
		}

		public override string Bemerkung
		{
			get { return base.Bemerkung; }
			set 
			{ 
				History.AddEntry(new HistoryCheckEntry(this.Bemerkung, value, "Bemerkungen"));
				base.Bemerkung = value;
			}
		}

		public override string MatchCode
		{
			get { return base.MatchCode; }
			set 
			{ 
				History.AddEntry(new HistoryCheckEntry(this.MatchCode, value, "Matchcode"));
				base.MatchCode = value;		
			}
		}

		public override string Beschreibung
		{
			get { return base.Beschreibung; }
			set 
			{
				History.AddEntry(new HistoryCheckEntry(this.Beschreibung, value, "Beschreibung"));
				base.Beschreibung = value; 
			}
		}

		public override string Nummer
		{
			get 
			{ 
				return base.Nummer; 
			}
			set
			{ 
				// A number change is logged through AendereNummer and not as a plain entry.
				History.AendereNummer(this.Nummer, value);
				base.Nummer = value; 
			}
		}

		private HistoryLogHelper histLogHelper = null;
		public HistoryLogHelper History
		{
			get 
			{
				// Created on first access, so the loading constructors also work with this helper.
				if(histLogHelper == null)
				{
					histLogHelper = new HistoryLogHelper(this, HistoryTables.Werkbereich);
				}
				return histLogHelper;		
			}
		}

		#endregion

	}
}
