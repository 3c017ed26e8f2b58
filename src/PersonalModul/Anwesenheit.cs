/*
 * Loads, creates, updates and deletes rows of the Anwesenheit table for either a Personal or a
 * Leiharbeiter. The creating constructors insert a skeleton row with only the key and owner
 * columns in a transaction and flag the object as new and modified. Save then writes the remaining
 * columns by ID. The loading constructors and GetAnwesenheiten fill the public fields from a data
 * reader. Delete removes the row at once. Every instance works on the connection of its owner's
 * user, except that GetAnwesenheiten queries through User.Current.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;
using PersonalModul;
using Fenvito.Globalization;

namespace PersonalModul
{
	/// <summary>
	/// Business-Logik zum Speichern, Laden und Bearbeiten von Anwesenheitsdaten
	/// </summary>
	public class Anwesenheit
	{
		#region private Variablen
		/// <summary>
		/// Owner of the record: the Personal constructors set personal and the Leiharbeiter
		/// constructors set leiharbeiter, so one of the two is never set by a public constructor.
		/// </summary>
		private Personal personal;
		private Leiharbeiter leiharbeiter;
		private User user;
		/// <summary>
		/// Connection taken from the owner's user; Save and Delete run their statements on it.
		/// </summary>
		private DB_Connection dbConn;
		/// <summary>
		/// Primary key of the row, taken from the constructor argument, from NextAvailableID on
		/// creation, or from the reader in GetAnwesenheiten.
		/// </summary>
		private int anwesenheitsID;
		#endregion
		//----------------------------------------------------------------------
		#region Public Mitglieder

		public int PersID;
		/// <summary>
		/// Filled only on the Leiharbeiter paths; the Personal paths leave it at 0.
		/// </summary>
		public int LeihArbID;
		public FenvitoDate Datum;
		public DateTime UhrzeitVon;
		public DateTime UhrzeitBis;	
		public bool	AußerHaus;
		public string Bemerkungen;
		public bool Gebucht;
		public bool Feiertag;
		/// <summary>
		/// Read from and written to the Pause column; Dauer does not subtract it.
		/// </summary>
		public int Pausenzeit;

		/// <summary>
		/// isnew and modified are true right after a successful insert, and false after loading or
		/// a successful Save; Delete sets isnew and deleted to true.
		/// </summary>
		private bool isnew;
		private bool modified;
		private bool deleted;
		#endregion
		//----------------------------------------------------------------------
		#region Konstruktor - Destruktor
		/// <summary>
		/// Lädt einen Anwesenheitsdatensatz
		/// </summary>
		/// <param name="pers">Personaldatensatz</param>
		/// <param name="id">ID des Anwesenheitsdatensatzes</param>
		public Anwesenheit(Personal pers, int id)
		{
			this.personal		= pers;
			this.user			= this.personal.user;
			this.dbConn			= this.user.Datenbankverbindung;
			this.anwesenheitsID = id;
			this.PersID			= personal.PersID;
			
			//
			// Laden des Anwesenheitsdatensatzes
			//
			try
			{
				// Only the first row returned is read.
				using(IDataReaderEx rd = this.dbConn.getResultReaderEx("select * from Anwesenheit where AnwesenheitID="+this.anwesenheitsID))
				{
					//
					// Der Datensatz muss natürlich vorhanden sein
					//
					if(!rd.Read())
					{
						// This is thrown inside the try, so the catch below replaces this message
						// with the generic loading error.
						throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));
					}

					///////////////////////////////////////////////////////////////////
					//
					// DesignFehler! PersID NUll bei Leiharbeiter
					//
					///////////////////////////////////////////////////////////////////
					
					this.PersID = DB_Connection.DBToInt(rd["PersID"]);
					this.Pausenzeit = DB_Connection.DBToInt(rd["Pause"]);
					this.Datum			= rd.GetFenvitoDate("dateDatum");
					// These are direct casts: a NULL in timeVon, timeBis or aBemerkungen throws
					// here and ends in the loading error below.
					this.UhrzeitVon		= (DateTime) rd["timeVon"];
					this.UhrzeitBis		= (DateTime) rd["timeBis"];
					this.AußerHaus		= rd.GetBoolean("bAusserHaus");
					this.Bemerkungen	= (string) rd["aBemerkungen"];
					this.Gebucht		= rd.GetBoolean("bGebucht");
					this.Feiertag		= rd.GetBoolean("bFeiertag");
				}
				
				// Reached only when every column was read without error.
				this.isnew		= false;
				this.modified	= false;
			}
			catch (Exception)
			{
				// Every failure in the block, including a missing row, surfaces as this message
				// with the ID; the original exception is not passed on.
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Anwesenheit #{0} aufgetreten.", new object[] { this.anwesenheitsID }));
			}
		}
		
		/// <summary>
		/// Lädt einen Anwesenheitsdatensatz
		/// </summary>
		/// <param name="leih">Leiharbeiter</param>
		/// <param name="id">ID des Anwesenheitsdatensatzes</param>
		public Anwesenheit(Leiharbeiter leih, int id)
		{
			this.leiharbeiter	= leih;
			this.user			= this.leiharbeiter.user;
			this.dbConn			= this.user.Datenbankverbindung;
			this.anwesenheitsID = id;
			// Preset from the Leiharbeiter, then overwritten by the row's LeihArbID column; PersID
			// is not read on this path.
			this.LeihArbID		= leiharbeiter.ID;
			//
			// Laden des Anwesenheitsdatensatzes
			//
			try
			{
				using(IDataReaderEx rd = this.dbConn.getResultReaderEx("select * from Anwesenheit a where a.AnwesenheitID="+this.anwesenheitsID))
				{
					//
					// Der Datensatz muss natürlich vorhanden sein
					//
					if(!rd.Read())
					{
						throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));
					}
					this.LeihArbID		= DB_Connection.DBToInt(rd["LeihArbID"]);
					this.Pausenzeit		= DB_Connection.DBToInt(rd["Pause"]);
					this.Datum			= rd.GetFenvitoDate("dateDatum");
					this.UhrzeitVon		= (DateTime) rd["timeVon"];
					this.UhrzeitBis		= (DateTime) rd["timeBis"];
					this.AußerHaus		= rd.GetBoolean("bAusserHaus");
					this.Bemerkungen	= (string) rd["aBemerkungen"];
					this.Gebucht		= rd.GetBoolean("bGebucht");
					this.Feiertag		= rd.GetBoolean("bFeiertag");
				}
				
				this.isnew		= false;
				this.modified	= false;
			}
			catch (Exception)
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Anwesenheit #{0} aufgetreten.", new object[] { this.anwesenheitsID }));
			}
		}
		
		/// <summary>
		/// Legt einen neuen Anwesenheitsdatensatz an
		/// </summary>
		/// <param name="leih">Leiharbeiter</param>
		public Anwesenheit(Leiharbeiter leih)
		{
			leiharbeiter	= leih;
			user			= this.leiharbeiter.user;
			dbConn			= this.user.Datenbankverbindung;
			
			//
			// Erstellen des Datensatzes
			//
			try
			{
				// The ID lookup and the insert share one transaction, so the computed ID is
				// committed together with the row.
				this.dbConn.BeginTransaction();
				//
				// ID ermitteln - Schlüsselfeld ist kein autoincrement Feld!
				//
				this.anwesenheitsID = dbConn.NextAvailableID("Anwesenheit", "AnwesenheitID");

				// Only the key and owner columns are written here; Save fills the remaining
				// columns later.
				this.dbConn.InsertValues("Anwesenheit", new Parameter("AnwesenheitID",this.anwesenheitsID),
														new Parameter("PersID",null),
														new Parameter("LeihArbID",leiharbeiter.ID));

				this.dbConn.Commit();
				// The flags are set only after Commit succeeds; on failure they stay false, which
				// callers can see through IsNew.
				this.modified	= true;
				this.isnew		= true;
			}
			catch (Exception ie_Err)
			{
				WindowsControlLibrary.FenvitoEvents.Notification(ie_Err,Sprachtools.Translate("Fehler beim Erstellen"));
				// Rollback follows the notification; the constructor still returns an object, and
				// anwesenheitsID may already hold a computed value for which no row exists.
				this.dbConn.Rollback();
			}
		}
		
		/// <summary>
		/// Legt einen neuen Anwesenheitsdatensatz an
		/// </summary>
		/// <param name="pers">Personaldatensatz</param>
		public Anwesenheit(Personal pers)
		{
			this.personal	= pers;
			this.user		= this.personal.user;
			this.dbConn		= this.user.Datenbankverbindung;
			
			//
			// Erstellen des Datensatzes
			//
			try
			{
				this.dbConn.BeginTransaction();
				//
				// ID ermitteln - Schlüsselfeld ist kein autoincrement Feld!
				//
				this.anwesenheitsID = dbConn.NextAvailableID("Anwesenheit", "AnwesenheitID");

				// Same as the Leiharbeiter variant with the owner columns swapped; the public
				// PersID field is not assigned on this path.
				this.dbConn.InsertValues("Anwesenheit", new Parameter("AnwesenheitID",this.anwesenheitsID),
														new Parameter("PersID",this.personal.ID),
														new Parameter("LeihArbID",null));
				this.dbConn.Commit();
				this.modified	= true;
				this.isnew		= true;
			}
			catch (Exception ie_Err)
			{
				WindowsControlLibrary.FenvitoEvents.Notification(ie_Err,Sprachtools.Translate("Fehler beim Erstellen"));
				this.dbConn.Rollback();
			}
		}
		
		/// <summary>
		/// Privater Konstruktor zum statischen Aufruf aus GetAnwesenheiten
		/// </summary>
		private Anwesenheit()
		{
		}
		#endregion
		//----------------------------------------------------------------------
		#region Statische Methoden

		/// <summary>
		/// Gibt alle Anwesenheitsdatensätze einer Person zurück
		/// </summary>
		/// <param name="pers">Personaldatensatz</param>
		/// <param name="von">Startdatum</param>
		/// <param name="bis">Enddatum</param>
		/// <returns>ArrayList mit Anwesenheitsobjekten</returns>
		public static ArrayList GetAnwesenheiten(Personal pers, DateTime von, DateTime bis)
		{
			ArrayList ein = new ArrayList();
			
			// A null person yields an empty list rather than an exception.
			if (pers == null)
				return ein;
			
			string sql = "SELECT * FROM anwesenheit WHERE PersID="+pers.ID;

			// DateTime.MinValue means no bound on that side, and both bounds are inclusive. For
			// example, von = MinValue with bis set returns all rows up to and including bis.
			if(!von.Equals(System.DateTime.MinValue)) sql+=" AND datedatum >='"	+DB_Connection.DateTimeToDBString(von)+"'";
			if(!bis.Equals(System.DateTime.MinValue)) sql+=" AND datedatum <='"	+DB_Connection.DateTimeToDBString(bis)+"'";

			// Uses the connection of User.Current rather than that of pers.user, although a.user
			// is taken from pers below.
			using(IDataReaderEx rd	= Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{

			while (rd.Read())
			{
				// The private constructor avoids a second query per row; the fields are set
				// directly from this reader.
				Anwesenheit a	= new Anwesenheit();
				
				a.personal			= pers;
				a.user				= pers.user;
				a.dbConn			= Benutzerverwaltung.User.Current.Datenbankverbindung;
				a.anwesenheitsID	= rd.GetInt32("AnwesenheitID");
				
				a.PersID			= pers.PersID;
				// Overrides the value set just above with the row's PersID column.
				a.PersID			= DB_Connection.DBToInt(rd["PersID"]);
				a.Pausenzeit		= DB_Connection.DBToInt(rd["Pause"]);
				a.Datum				= rd.GetFenvitoDate("dateDatum");
				// There is no try here: a NULL time or remark throws out of the method, and the
				// partly filled list is not returned.
				a.UhrzeitVon		= (DateTime) rd["timeVon"];
				a.UhrzeitBis		= (DateTime) rd["timeBis"];
				a.AußerHaus			= rd.GetBoolean("bAusserHaus");
				a.Bemerkungen		= (string) rd["aBemerkungen"];
				a.Gebucht			= rd.GetBoolean("bGebucht");
				a.Feiertag			= rd.GetBoolean("bFeiertag");
					
				a.isnew		= false;
				a.modified	= false;
		
				ein.Add(a);
			}
			}

			return ein;
		}
		#endregion
		//----------------------------------------------------------------------
		#region Properties
	
		/// <summary>
		/// Gibt den Primärschlüssel des Datensatzes zurück.
		/// </summary>
		public int AnwesenheitsID
		{
			get 
			{
				return this.anwesenheitsID;
			}
		}
		/// <summary>
		/// Gibt zurück, ob der Datensatz neu angelegt wurde.
		/// </summary>
		public bool IsNew
		{
			get
			{
				return this.isnew;
			}
		}

		/// <summary>
		/// Gibt zurück, ob der Datensatz bearbeitet wurde.
		/// </summary>
		public bool Modified
		{
			get
			{
				return this.modified;
			}
		}
		
		/// <summary>
		/// Gibt zurück, ob der Datensatz gelöscht werden soll.
		/// </summary>
		public bool Deleted
		{
			get
			{
				return this.deleted;
			}
		}
		
		/// <summary>
		/// Gibt die Dauer der Anwesenheitszeit von-bis zurück.
		/// </summary>
		public TimeSpan Dauer
		{
			get
			{
				// A midnight time of day on either end gives zero. Example: 08:00 to 16:30 gives
				// 8:30, while 00:00 to 16:30 gives zero. An end before the start gives a negative
				// span.
				if ((UhrzeitVon.TimeOfDay==TimeSpan.Zero) || (UhrzeitBis.TimeOfDay==TimeSpan.Zero)) return TimeSpan.Zero;
				return UhrzeitBis - UhrzeitVon;
			}
		}
		#endregion
		//----------------------------------------------------------------------
		#region Methoden

		/// <summary>
		/// Speichert die Anwesenheitsdaten
		/// </summary>
		public void Save()
		{
			try
			{
				// Writes every editable column in one transaction keyed by anwesenheitsID; PersID
				// and LeihArbID are not written, so the owner stays as inserted.
				this.dbConn.BeginTransaction();
			
				this.dbConn.UpdateValues(	"Anwesenheit",
					"AnwesenheitID="+this.anwesenheitsID,
					new Parameter("dateDatum",this.Datum),
					new Parameter("timeVon",this.UhrzeitVon),
					new Parameter("timeBis",this.UhrzeitBis),
					new Parameter("bAusserHaus",this.AußerHaus),
					new Parameter("aBemerkungen",this.Bemerkungen),
					new Parameter("bGebucht",this.Gebucht),
					new Parameter("bFeiertag",this.Feiertag),
					new Parameter("Pause",this.Pausenzeit));

				this.dbConn.Commit();
				
				// The flags are cleared only after Commit; on failure they keep their old values.
				this.isnew		= false;
				this.modified	= false;
			}
			catch (Exception ie_Err)
			{
				WindowsControlLibrary.FenvitoEvents.Notification(ie_Err,Sprachtools.Translate("Fehler beim Speichern"));
				this.dbConn.Rollback();
			}
		}
		
		/// <summary>
		/// Löscht den Anwesenheitsdatensatz.
		/// </summary>
		public void Delete()
		{
			// Runs without a transaction or try; if DeleteRow throws, the flags below are not set.
			this.dbConn.DeleteRow("Anwesenheit", "AnwesenheitID="+this.anwesenheitsID);
			// isnew is set back to true together with deleted; callers read both through IsNew and
			// Deleted.
			this.isnew		= true;
			this.deleted	= true;
		}				
		#endregion
		//----------------------------------------------------------------------
	}
}
