using System;
using System.Collections;
using System.Collections.Generic;
using Betriebskalender;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace PersonalModul
{
	/// <summary>
	/// Zusammenfassung für Krankmeldung.
	/// </summary>
	public class Krankmeldung
	{
		public DB_Connection dbConn = null;

		private Personal mitarbeiter;
		/// <summary>
		/// Liefert einen mit dieser Krankmeldung verbundenen Mitarbeiter.
		/// </summary>
		public Personal Personal
		{
			get {return mitarbeiter;}
		}
		private int krankmeldID;

		public Benutzerverwaltung.User user = null;
		public int PersID = 0;
		public FenvitoDate KrankVon;
		public FenvitoDate KrankBis;
		public int KrankJahr = 0;
		public int KrankmeldungsartID = 0;
		public string ArztName;
		public Anschrift AnschriftArzt = null;
		public string ArztVorw;
		public string ArztTel;
		public string ArztVorwFax;
		public string ArztFax;
		public string Bemerkungen;
		public bool Gebucht = false;

		private bool isnew = false;
		private bool modified = false;
		private bool deleted = false;

		/// <summary>
		/// Konstruktor.
		/// Lädt die die bereits vorhandene Krankmeldung mit der ID ID des Mitarbeiters pers.
		/// </summary>
		/// <param name="pers"></param>
		/// <param name="ID"></param>
		public Krankmeldung(Personal pers, int ID)
		{
			krankmeldID = ID;
			KrankmeldungenLaden(pers,this, null, "");
		}

		/// <summary>
		/// Privater Konstruktor da von außen eine neue Krankmeldung nur speziell in Verbindung mit einem 
		/// Mitarbeiter angelegt werden soll.
		/// </summary>
		private Krankmeldung()
		{

		}

		/// <summary>
		/// Lädt alle Daten aus der Datenbank und erzeugt zugehörige Daten-Objekte (teilweise rekursiv!)
		/// Ist referenz != null, so werden die Daten in diese Instanz geladen.
		/// </summary>
		/// <param name="pers"></param>
		/// <param name="referenz"></param>
		/// <param name="IDs"></param>
		/// <param name="orderBy"></param>
		public static ArrayList KrankmeldungenLaden(Personal pers, Krankmeldung referenz, System.Collections.IList IDs, string orderBy)
		{
			ArrayList kalist = new ArrayList();
				if (referenz==null)
				{
					if (IDs==null ||IDs.Count==0)
					return kalist;
				}
			//  Hole die IDs aus der Datenbank	
				// maximal 200 auf einmal holen, sonst könnte die Query
				// zu lang werden (es gibt ein MaxSize für Queries: 64K)
				int start = 0;
				// IDs are queried in batches of 200 so that the IN list stays within the query
				// size limit. The loop runs until every batch has been read.
				int step = 200;
				do 
				{
					// The list starts with "0" so the IN clause is never empty, even when a batch
					// adds no IDs.
					string query = "0";
					if (referenz==null)
					{
						for (int i=start;i<start+step && i<IDs.Count;i++)
						{
							query += ","+IDs[i].ToString();
						}
					}
					else
					{
						// When loading into an existing instance, only that instance's own ID is
						// queried, whatever IDs contains.
						query = referenz.krankmeldID.ToString();
					}
					start += step;
					try 
					{
						using (IDataReaderEx reader = pers.user.Datenbankverbindung.getResultReaderEx("select * from Krankmeldungen where KrankmeldID IN ("+query+") "+orderBy))
						{
							//Daten holen
							while (reader.Read())
							{
								// With a reference the row is loaded into that instance; otherwise
								// each row gets a new object.
								Krankmeldung kranklist = referenz==null ? new Krankmeldung() : referenz;
								kranklist.mitarbeiter=pers;
								kranklist.user = pers.user;
								kranklist.dbConn = pers.user.Datenbankverbindung;
								kranklist.krankmeldID = DB_Connection.DBToInt(reader["KrankmeldID"]);
								kranklist.PersID = DB_Connection.DBToInt(reader["PersID"]);
								kranklist.KrankVon = reader.GetFenvitoDate("dateKrankVon");
								kranklist.KrankBis = reader.GetFenvitoDate("dateKrankBis");
								// This direct cast requires jahr to be non-null in the row, or
								// the cast throws.
								kranklist.KrankJahr = (int) reader["jahr"];
								kranklist.KrankmeldungsartID = reader.GetNullsafeInt("KrankmeldungsartID");
								kranklist.ArztName = reader.GetNullsafeString("aArztName");
								kranklist.ArztVorw = reader.GetNullsafeString("aArztVorw");
								kranklist.ArztTel = reader.GetNullsafeString("aArztTel");
								kranklist.ArztVorwFax = reader.GetNullsafeString("aArztVorwFax");
								kranklist.ArztFax = reader.GetNullsafeString("aArztFax");
								kranklist.Bemerkungen = reader.GetNullsafeString("aBemerkungen");
								kranklist.Gebucht = reader.GetBoolean("bGebucht");
								kranklist.AnschriftArzt  = new Anschrift(DB_Connection.DBToInt(reader["AnschriftArztID"]));
								// Freshly loaded notes are flagged as new and modified until Save
								// clears both flags.
								kranklist.isnew = true;
								kranklist.modified = true;
								// Loading into a reference stops at the first row and returns null
								// instead of the list.
								if (referenz!= null)
								{return null;}
								kalist.Add(kranklist);
							}
							// Falls referenz!=null wurde eine ID übergeben und das Laden darf nur für eine
							// Transaktion erfolgen
							if (referenz!= null)
							{				
								// Reaching this point with a reference means the query returned no
								// row for its ID.
								throw (new System.ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator.")));
							}
						}
					}
					catch (Exception) 
					{
						// Every failure inside the block, including the message above, surfaces as
						// this single loading error.
						throw (new System.ApplicationException(Sprachtools.Translate("Fehler beim Laden der Krankmeldung aufgetreten.")));
					}
				}
				while (IDs.Count>start) ;
				return kalist;
			
		}
		/// <summary>
		/// Konstruktor zum Anlegen einer neuen Krankmeldung für einen Mitarbeiter
		/// </summary>
		/// <param name="pers"></param>
		public Krankmeldung(Personal pers)
		{
			//Zuordnungen
			this.mitarbeiter = pers;
			// The user and connection of the employee are reused, so the note writes through the
			// same connection.
			this.user = mitarbeiter.user;
			this.dbConn = this.user.Datenbankverbindung;

			this.AnschriftArzt = new Anschrift(this.user);

			//KrankJahr initialisieren
			if (Jahresabschluss.LetzterJahresabschluss()==0)
				this.KrankJahr=this.mitarbeiter.AktAbschlussJahr+2;
			else
				this.KrankJahr=this.mitarbeiter.AktAbschlussJahr+1;
			//und Art der Krankmeldung initialisieren
			this.KrankmeldungsartID = 0;
			// The row is written at construction, so every note built this way already has a
			// database ID and row.
			InsertNew();
		}
		#region getter & setter
		public int KrankmeldID
		{
			get { return krankmeldID;}
		}
		public bool IsNew
		{
			get {return isnew;}
		}
		public bool Modified
		{
			get {return modified; }
		}
		public bool Deleted
		{
			get {return deleted; }
		}

		public int KrankenTage (DateTime von, DateTime bis)
		{
			// An unset date on either side counts as zero days rather than being passed to the
			// calendar.
			if(von==DateTime.MinValue || bis == DateTime.MinValue)
				return 0;
			
			// Counts working days from the company calendar for this employee, not calendar days.
			return Betriebskalender.Betriebskalender.Betriebskalendar.AnzahlArbeitstageImZeitraum ( 
				von, 
				bis , 
				this.mitarbeiter.ID
				);
		}
		#endregion
		/// <summary>
		/// Erzeugt einen neuen Datensatz und setzt die Attribute auf Vorgabewerte.
		/// Aufgrund der Vorgabewerte wird sofort in die Datenbank geschrieben.
		/// </summary>
		public void InsertNew()
		{
			// Fetching the next ID and inserting inside one transaction keeps the ID and its row
			// together.
			dbConn.BeginTransaction();
			try
			{
				krankmeldID = dbConn.NextAvailableID("Krankmeldungen","KrankmeldID");
				this.dbConn.InsertValues("Krankmeldungen",
					new Parameter("KrankmeldID", this.krankmeldID),
					new Parameter("PersID", mitarbeiter.PersID),
					new Parameter("AnschriftArztID", this.AnschriftArzt.AnschriftID),
					new Parameter("KrankmeldungsartID", this.KrankmeldungsartID));
			}
			catch
			{
				// Ends the transaction so the shared connection is not left inside it.
				dbConn.Commit();
				throw;
			}

			this.modified = true;
			this.isnew = true;
			dbConn.Commit();
		}
	
		public void Delete()
		{
			// Only the database row is removed; the object stays usable and is flagged deleted.
			dbConn.nonquery("delete from Krankmeldungen where KrankmeldID="+this.KrankmeldID);
			this.isnew = true;
			this.deleted = true;
		}

		/// <summary>
		/// Schreibt die aktuellen Attributswerte in die zugehörige Datenbankzeile.
		/// </summary>
		public void Save()
		{
			// The doctor's address is saved before the note row.
			AnschriftArzt.Save();
		
			this.dbConn.UpdateValues("Krankmeldungen","KrankmeldID="+this.krankmeldID,
				new Parameter("PersID", DB_Connection.IntToDB(this.mitarbeiter.PersID)),
				new Parameter("KrankmeldungsartID", this.KrankmeldungsartID),
				new Parameter("dateKrankVon", this.KrankVon),
				new Parameter("dateKrankBis", this.KrankBis),
				new Parameter("jahr", this.KrankJahr),
				new Parameter("aArztName", this.ArztName),
				new Parameter("aArztVorw", this.ArztVorw),
				new Parameter("aArztTel", this.ArztTel),
				new Parameter("aArztVorwFax", this.ArztVorwFax),
				new Parameter("aArztFax", this.ArztFax),
				new Parameter("aBemerkungen", this.Bemerkungen),
				new Parameter("bGebucht", this.Gebucht));
			this.isnew = false;
			this.modified=false;
		}

		public void SplitKrankmeldung(FenvitoDate von, FenvitoDate bis)
		{
			//Wenn bis innerhalb des gegebenen Krankmeldungszeitraum liegt, (und nach dem Anfang der Krankmeldung)
			//und von vor dem Beginn, wird die Krankmeldung verschoben
			if (bis>=this.KrankVon && bis < this.KrankBis && von<=this.KrankVon)
			{
				// A range that covers the start of the note moves the start to the day after bis.
				// Example: note 1–10, range 0–4 gives note 5–10.
				this.KrankVon = new FenvitoDate(bis.Date.AddDays(1));
			}

			//Wenn die von kleiner gleich dem Beginn der Krankmeldung und 
			//die bis größer gleich dem Ende der Krankemldung ist, wird die Krankmeldung 
			//gelöscht
			if (von <=this.KrankVon && bis >= this.KrankBis)
			{
				Delete();
				return;
			}
			//Wenn die von vor dem Beginn und das bis innerhalb der Krankmeldung liegt
			if (von <= this.KrankBis && von > this.KrankVon && bis >= this.KrankBis)
			{
				// A range that covers the end of the note cuts the end to the day before von.
				// Example: note 1–10, range 6–12 gives note 1–5.
				this.KrankBis = new FenvitoDate(von.Date.AddDays(-1));
			}

			//Wenn die gegebene Krankmeldung komplett innerhalb der bestehenden liegt,
			//muss diese gesplitet werden
			if (von >this.KrankVon && bis < this.KrankBis)
			{
				// A range strictly inside the note splits it. Example: note 1–10, range 4–6 keeps
				// 1–3 here and creates 7–10. The new note is inserted by its constructor and takes
				// its own KrankJahr; Gebucht is not copied.
				Krankmeldung kMeldungNachher = new Krankmeldung (this.mitarbeiter);
				kMeldungNachher.KrankVon = this.KrankVon;
				kMeldungNachher.KrankBis = this.KrankBis;
				kMeldungNachher.KrankmeldungsartID = this.KrankmeldungsartID;
				kMeldungNachher.AnschriftArzt.Übernehmen(this.AnschriftArzt);
				kMeldungNachher.ArztFax = this.ArztFax;
				kMeldungNachher.ArztName = this.ArztName;
				kMeldungNachher.ArztTel = this.ArztTel;
				kMeldungNachher.ArztVorw = this.ArztVorw;
				kMeldungNachher.ArztVorwFax = this.ArztVorwFax;
				kMeldungNachher.Bemerkungen = this.Bemerkungen;

				this.KrankBis = new FenvitoDate(von.Date.AddDays(-1));
				kMeldungNachher.KrankVon = new FenvitoDate(bis.Date.AddDays(1));
				kMeldungNachher.Save();
			}
			// Every path except deletion ends with this note being saved.
			Save();
		}

		public string Krankmeldungsart
		{
			get 
			{
				if (this.KrankmeldungsartID==0)
					return "";
				else
					return GetKrankmeldungs(this.KrankmeldungsartID);	
			}
		}
		/// <summary>
		/// Static cache of type names by ID, shared by all instances.
		/// </summary>
		public static Hashtable HTKrankmeldungsart = new Hashtable();

		public static string GetKrankmeldungs(int id)
		{
			if (HTKrankmeldungsart==null)
			{
				HTKrankmeldungsart = new Hashtable();
			}
			if (HTKrankmeldungsart.Contains(id))
			{
				return (string)HTKrankmeldungsart[id];
			}
			else
			{
				// An ID with no matching type is cached as an empty string, so it is not queried
				// again.
				string rts = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("select Krankmeldungsart from Krankmeldungsart where KrankmeldungsartID="+id);
				if (rts == null)
				{
					rts = "";
				}
				if (!(HTKrankmeldungsart.Contains(id)))
				{
					HTKrankmeldungsart.Add(id,rts);
				}
                return rts;
            }
		}
	}
}
