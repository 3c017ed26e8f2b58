/*
 * Arbeitsplatz holds one row of the table Arbeitsplaetze in memory. A new instance inserts a row
 * with the next free Nummer right away, or loads an existing row by ID. Edits change only the
 * fields until Save writes them back in a transaction. A DataRowLocker per instance guards
 * editing: QueryEditmode takes the lock and reloads the row, and LeaveEditmode, Reject or Delete
 * end the editing session. The static Verfügbar checks whether Personal or Leiharbeiter
 * assignments to a workplace overlap a period, and leaves a text about the conflicting assignment
 * in the static Mitarbeiter.
 */
namespace Unternehmensstruktur 
{
	using System;
	using System.Data;
	using Fenvito.Globalization;
	using Benutzerverwaltung;
	using WindowsControlLibrary;
	using WindowsControlLibrary.Data;
	using Betriebskalender.SchichtModell;
	using System.Windows.Forms;
	
	/// <summary>
	/// Datensatz zum Einlesen und Editieren von Arbeitsplaetzen.
	/// </summary>
	public class Arbeitsplatz : ILockableDatensatz
	{
		/// <summary>
		/// State flags: isnew stays true from the parameterless or copy constructor until Save or
		/// Delete succeeds; modified is cleared by Save, Delete and Reject.
		/// </summary>
		private bool deleted = false;
		private bool isnew = false;
		private bool modified = false;

		private User user;
		private DB_Connection dbConn;
		
		/// <summary>
		/// Set by InsertNew and Load; every edit-mode member goes through this object.
		/// </summary>
		private DataRowLocker rowLocker;

		private int arbeitsplatzID = 0;
		private Bereich bereich;
		/// <summary>
		/// A value of 0 means no Bereich; the Bereich getter resolves it lazily.
		/// </summary>
		private int bereicheID;
		private bool mehrfachBelegbar;

		protected string matchCode = null;
		protected string bezeichnung = null;
		protected int nummer = 0;
		protected string raum = null;
		protected string bemerkung = null;
		protected ArbeitsplatzStatus status = null;

		/// <summary>
		/// Shared by all instances and written only by Verfügbar. It is not reset at the start of a
		/// call, so after a check without conflicts it still holds the text from an earlier call.
		/// </summary>
		public static string Mitarbeiter = null;
		
		public string MatchCode
		{
			get 
			{
				return matchCode;
			}
			set 
			{
				matchCode = value;
			}
		}

		public string Bemerkung
		{
			get
			{
				return bemerkung;
			}
			set
			{
				bemerkung = value;
			} 
		} 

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

		public int Nummer
		{
			get 
			{
				return nummer;
			}
			set 
			{
				nummer = value;
			}
		}

		public string Raum
		{
			get 
			{
				return raum;
			}
			set 
			{
				raum = value;
			}
		}

		public ArbeitsplatzStatus Status
		{
			get 
			{
				return status;
			}
			set 
			{
				status = value;
			}
		}

		/// <summary>
		/// Leert den Datensatz und legt automatisch eine neue ArbeitsplatzID an.
		/// </summary>
		public Arbeitsplatz()
		{
			// The row is written to the database at once, so Reject on this object deletes it
			// again.
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			isnew = true;
			modified = true;
			InsertNew();
		}

		/// <summary>
		/// Öffnet einen bestehenden Arbeitsplatz
		/// </summary>
		public Arbeitsplatz(int id)
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			
			this.arbeitsplatzID = id;
			// Throws FenvitoRecordNotFoundException if no row has this ID.
			Load(id);
		}

		
		/// <summary>
		/// Legt einen neuen Arbeitsplatz mit den Daten eines Anderen an.
		/// </summary>
		public Arbeitsplatz(Arbeitsplatz ap)
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			// InsertNew gives the copy its own ID and Nummer. MehrfachBelegbar is not copied and
			// keeps false; only the area ID is copied, so Bereich loads a fresh object.
			InsertNew();
			bezeichnung = ap.bezeichnung;
			matchCode = ap.matchCode;
			raum = ap.raum;
			bereicheID = ap.bereicheID;
			bemerkung = ap.bemerkung;
			status = ap.status;
			isnew = true;
			modified = true;
		}

		/// <summary>
		/// Legt einen neuen Datensatz für einen Arbeitsplatz an..
		/// </summary>
		private void InsertNew()
		{
			try
			{
				// The MAX read, the insert and the lock request are committed or rolled back
				// together.
				dbConn.BeginTransaction();
				// nächste freie Nummer holen
				string sNextNummer = dbConn.gettext("select MAX(cast(Nummer as unsigned)) from Arbeitsplaetze");
				// Example: if the highest Nummer is 41, the new row gets 42; on an empty table the
				// query yields null and the number is 1. The cast to unsigned makes MAX compare
				// numbers, not text.
				nummer = sNextNummer != null ? int.Parse(sNextNummer) + 1 : 1;
				arbeitsplatzID = dbConn.InsertValues_ID( "Arbeitsplaetze" , new Parameter( "Nummer", nummer ));
				// QueryEditmode takes the lock for the new row and, on success, calls Load, so the
				// fields hold the column values the insert produced.
				rowLocker = CreateRowVersionInfo();
				QueryEditmode();
				dbConn.Commit();
			}
			catch(Exception e)
			{
				dbConn.Rollback();
				// The original exception is replaced; only its message is kept.
				throw new ApplicationException(e.Message);
			}
		}

		/// <summary>
		/// Liest die Daten des Arbeitplatzes in den Datensatz ein.
		/// </summary>
		private void Load(int id)
        {
			// Only the first row is read; the ID is an int, so the concatenated SQL contains only
			// digits.
			using ( IDataReaderEx dr = dbConn.getResultReaderEx( "Select a.*  from Arbeitsplaetze a  where ArbeitsplatzID=" + id ) )
			{
				if (!dr.Read()) 
					throw new FenvitoRecordNotFoundException( Sprachtools.Translate("Der Arbeitsplatz wurde nicht gefunden!") );
				bezeichnung = dr.GetString("aBezeichnung");
				matchCode = dr.GetString("aMatchCode");
				nummer = dr.GetInt32("Nummer");
				raum = dr.GetString("aRaum");
				// A cached Bereich object is not cleared here, so after a reload the Bereich
				// getter still returns the earlier object if one was cached.
				bereicheID = dr.GetNullsafeInt("BereicheID");
				Bemerkung = dr.GetString("aBemerkung");
				status = ArbeitsplatzStatus.GetByID(dr.GetInt32("eStatus"));
				mehrfachBelegbar = dr.GetBoolean("bMehrfachBelegbar");
			}
			rowLocker = CreateRowVersionInfo();
		}


		/// <summary>
		/// Speichert den Datensatz des Arbeitsplaetze.
		/// </summary>
		public void Save()
		{
			try 
			{
				dbConn.BeginTransaction();
				ArbeitsplatzStatus gespeicherterStatus;
				// Belegt is never stored: it is written as Frei, while the in-memory status stays
				// Belegt.
				if (status == ArbeitsplatzStatus.Belegt)
				{ gespeicherterStatus = ArbeitsplatzStatus.Frei; }
				else { gespeicherterStatus = status; }
				// BereicheID is taken from the Bereich property, which may first build the Bereich
				// object from bereicheID.
				dbConn.UpdateValues( "Arbeitsplaetze",    "ArbeitsplatzID = " + arbeitsplatzID, 
					new Parameter("aBezeichnung", bezeichnung),
					new Parameter("amatchCode", matchCode),
					new Parameter("Nummer", Nummer),
					new Parameter("aRaum", Raum),
					new Parameter( "eStatus", gespeicherterStatus ),
                    new Parameter( "aBemerkung", Bemerkung ),
					new Parameter( "BereicheID" , Bereich ),
					new Parameter( "bMehrfachBelegbar" , MehrfachBelegbar )
					);
				// The row version is updated inside the same transaction. The flags are cleared
				// only after Commit succeeds.
				rowLocker.Modify();
				dbConn.Commit();
				isnew = false;
				modified = false;
			}
			catch (FenvitoDuplicateEntryException)
			{ 
				dbConn.Rollback(); 
				throw new ApplicationException(Sprachtools.Translate("Die Arbeitsplatznummer ist bereits vergeben!\nBitte wählen Sie eine andere aus!"));
			}
			catch (FenvitoIllegalOperationException ex)
			{
				dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// Löscht den den Datensatz des Arbeitsplaetze.
		/// </summary>
		public void Delete()
		{
			// Throws ApplicationException when another user holds the lock. On success it reloads
			// the row, which discards unsaved field values. Its bool result is not checked.
			QueryEditmode();
			try
			{
				dbConn.BeginTransaction();
				dbConn.DeleteRow("Arbeitsplaetze" , "ArbeitsplatzID=" + ID );
				dbConn.Commit();
				// The lock is not released here.
				deleted = true;
				isnew = false;
				modified = false;
			}
			catch(FenvitoDuplicateEntryException ex)
			{
				dbConn.Rollback(); 
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// Lists the Personal rows whose shift-model history points to this workplace, sorted by
		/// surname.
		/// </summary>
		public FenvitoDataTable GetPersonalZuordnung()
		{
			return new FenvitoDataTable( User.Current.Datenbankverbindung , "SELECT Personal.aName, Personal.aVName, Personal.Nummer, SchichtModellHistorySet.SchichtModellHistorySetID, SchichtModellHistorySet.Eintrittsdatum, SchichtModellHistorySet.Austrittsdatum, SchichtModellHistorySet.DateAenderung, SchichtModellHistorySet.AnfangsschichtID, SchichtModellHistorySet.ArbeitsplatzID FROM SchichtModellHistorySet JOIN Personal ON Personal.SchichtModellSetID = SchichtModellHistorySet.SchichtModellSetID JOIN SchichtModellSet ON SchichtModellHistorySet.SchichtModellSetID = SchichtModellSet.SchichtModellSetID WHERE  ArbeitsplatzID=" + ID + " order by Personal.aName" );
		}

		/// <summary>
		/// Same as GetPersonalZuordnung, but for Leiharbeiter.
		/// </summary>
		public FenvitoDataTable GetLeiharbeiterZuordnung()
		{
			return new FenvitoDataTable( User.Current.Datenbankverbindung , "SELECT Leiharbeiter.aName, Leiharbeiter.aVName, Leiharbeiter.Nummer, SchichtModellHistorySet.SchichtModellHistorySetID, SchichtModellHistorySet.Eintrittsdatum, SchichtModellHistorySet.Austrittsdatum, SchichtModellHistorySet.DateAenderung, SchichtModellHistorySet.AnfangsschichtID, SchichtModellHistorySet.ArbeitsplatzID FROM SchichtModellHistorySet JOIN Leiharbeiter ON Leiharbeiter.SchichtModellSetID = SchichtModellHistorySet.SchichtModellSetID JOIN SchichtModellSet ON SchichtModellHistorySet.SchichtModellSetID = SchichtModellSet.SchichtModellSetID WHERE  ArbeitsplatzID=" + ID + " order by Leiharbeiter.aName" );
		}

		/// <summary>
		/// Returns SQL text without running it. The left joins keep assets without a supplier or
		/// category, but the WHERE on ap limits the result to this workplace.
		/// </summary>
		public string GetAnlagegüterZuordnung()
		{		
			string query =	"  select aInventarNr, a.aBezeichnung, aKategorieName, l.aFirm1 as aHersteller, ap.aBezeichnung as aBez,   aNutzer, Nutzungsdauer, dateKaufdatum, fpEinkaufspreis, fpAnschaffungskosten, a.AnlagegutID";
			query += " from Anlagegut a  left join kunden l on l.kundenID=a.lieferantID  left join AnlagenKategorien k on  a.KategorieID = k.KategorieID  left join Arbeitsplaetze ap on a.ArbeitsplatzID = ap.ArbeitsplatzID  where ap.ArbeitsplatzID =" + ID;
			return query;					
		}

		public int ID
		{
			get { return arbeitsplatzID; }
		}

		public bool IsNew
		{
			get { return isnew ; }
		}

		public bool Deleted
		{
			get { return deleted ; }
		}
	
		public bool Modified
		{
			get { return modified; }
		}

		/// <summary>
		/// The property setters do not set modified; callers must call this after changing a field.
		/// </summary>
		public void SetModified()
		{
			modified = true;
		}

		private DataRowLocker CreateRowVersionInfo()
		{
			return new DataRowLocker( User.Current , "Arbeitsplaetze" , "ArbeitsplatzID" , arbeitsplatzID );
		}


		/// <summary>
		/// A true result means the lock was gained and the row reloaded, which overwrites pending
		/// edits. A false result from the locker is passed on without a reload.
		/// </summary>
		public bool QueryEditmode()
		{
			try
			{
				if (rowLocker.QueryEditmode())
				{
					Load(ID);
					return true;
				}
				return false;
			}
			catch ( EditmodeFailedException ex )
			{
				throw new ApplicationException( Sprachtools.Translate( "Der Arbeitsplatz kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird" , ex.User.VollName ));
			}
		}

		public void LeaveEditmode()
		{
			rowLocker.LeaveEditmode();
		}

		public bool Editiermodus
		{
			get 
			{
				return rowLocker.Editiermodus;
			}
		}
		
		/// <summary>
		/// A new record is deleted, which needs the lock again. Otherwise the lock is released and
		/// modified cleared, but the fields keep their unsaved values until the next Load.
		/// </summary>
		public void Reject()
		{		
			if (isnew)
				Delete();
			else 
			{
				LeaveEditmode();
				modified = false;
			}
		}

		/// <summary>
		/// Liefert den Bereich des Arbeitsplatzes.
		/// </summary>
		public Bereich Bereich
		{
			get
			{
				// Built once from bereicheID and then cached. An ID of 0 returns null without a
				// database access.
				if (bereich!=null) return bereich;
				if (bereicheID!=0) return bereich = new Bereich(this.user , bereicheID);
				return null;
			}
			// Keeps the object and the ID in step; null stores ID 0.
			set { bereich = value; bereicheID = value == null ? 0 : value.ID; }
		}

		public bool MehrfachBelegbar
		{
			get { return mehrfachBelegbar; }
			set {mehrfachBelegbar=value;}
		}

		public static Arbeitsplatz Load( string nummer )
		{
			// A number that is not found gives ID 0, so the constructor call below throws
			// FenvitoRecordNotFoundException.
			string sID = User.Current.Datenbankverbindung.gettext( "select ArbeitsplatzID from Arbeitsplaetze where Nummer=?" , new Parameter("Nummer" , nummer ) );
			// A number that is not found gives ID 0.
			int id = sID != null ? int.Parse( sID ) : 0;
			return new Arbeitsplatz(id);
		}

		/// <summary>
		/// Returns false if any assignment of Personal or Leiharbeiter to apl overlaps von..bis,
		/// where a null bis means open-ended. SMHS, when given, is the history entry left out of
		/// the check.
		/// </summary>
		public static bool Verfügbar(FenvitoDate von, FenvitoDate bis, Arbeitsplatz apl, SchichtModellHistorySet SMHS)
		{
			bool VerfügbarAlt=true;
				string query="SELECT  Concat(Personal.avname ,' ',Personal.aname) AS Mitarbeiter, SchichtModellHistorySet.*  FROM Arbeitsplaetze  LEFT JOIN SchichtModellHistorySet ON Arbeitsplaetze.ArbeitsplatzID =  SchichtModellHistorySet.ArbeitsplatzID  JOIN Personal ON Personal.SchichtModellSetID =  SchichtModellHistorySet.SchichtModellSetID ";
				string where = " WHERE Arbeitsplaetze.ArbeitsplatzID =" + apl.ID;
				// The excluded entry is filtered here and again in the loop below.
				if (SMHS!=null)
				{
					where += " and SchichtModellHistorySet.SchichtModellHistorySetID <> " + SMHS.SchichtModellHistorySetID;
				}
				FenvitoDataTable ztable= new FenvitoDataTable( User.Current.Datenbankverbindung,query+where);
				if (ztable.RowCount>0)
				{
					ztable.First();
					
					FenvitoDate eintrittsDatumAlt = null;
					while (!ztable.EOF)
					{
						if ((SMHS==null)||(SMHS!=null && ztable.GetInt32("SchichtModellHistorySetID")!=SMHS.SchichtModellHistorySetID))
						{
							FenvitoDate eintrittsDatum = ztable.GetFenvitoDate("Eintrittsdatum");
							FenvitoDate austrittsDatum = ztable.GetFenvitoDate("Austrittsdatum");
					
							// Example: an entry from 1 Mar to 31 Mar and a request from 15 Mar to
							// 10 Apr meet the fourth clause, because von falls inside the entry.
							// An entry without Austrittsdatum conflicts whenever bis is null or
							// not earlier than its start.
							if ((austrittsDatum == null && (bis >= eintrittsDatum || bis == (FenvitoDate)null))
								|| (von <= eintrittsDatum && bis == (FenvitoDate)null)
								|| (von <= eintrittsDatum && bis >= austrittsDatum)
								|| (von >= eintrittsDatum && von <= austrittsDatum)
								|| (bis >= eintrittsDatum && bis <= austrittsDatum))
							{
								VerfügbarAlt=false;
								// The text is replaced only when this conflict starts no earlier
								// than the previous conflict in row order. The first conflict
								// always sets it.
								if (eintrittsDatumAlt!=null && eintrittsDatum >= eintrittsDatumAlt)
								{
									Mitarbeiter=ztable.GetString("Mitarbeiter") + " vom " + ( ztable.GetFenvitoDate("Eintrittsdatum").Date).ToShortDateString();
									if (ztable.GetFenvitoDate("Austrittsdatum") != null)
									{
										Mitarbeiter=Mitarbeiter + " bis zum " + ( ztable.GetFenvitoDate("Austrittsdatum").Date).ToShortDateString();
									}
									else
									{
										Mitarbeiter = Mitarbeiter + " unbefristet";
									}
								}
								else if (eintrittsDatumAlt==null)
								{
									Mitarbeiter=ztable.GetString("Mitarbeiter") + " vom " + (  ztable.GetFenvitoDate("Eintrittsdatum").Date).ToShortDateString();
									if (ztable.GetFenvitoDate("Austrittsdatum") != null)
									{
										Mitarbeiter=Mitarbeiter + " bis zum " + ( ztable.GetFenvitoDate("Austrittsdatum").Date).ToShortDateString();
									}
									else
									{
										Mitarbeiter = Mitarbeiter + " unbefristet";
									}
								}
								// This tracks the last conflict seen, not the latest date, so a
								// later row with an earlier start lowers the bound.
								eintrittsDatumAlt = eintrittsDatum;
							}
						}
					ztable.Next();
					}
				}
			
				// The second pass for Leiharbeiter reuses the same WHERE. VerfügbarAlt carries
				// over from the first pass, and eintrittsDatumAlt starts at null again, so the
				// first Leiharbeiter conflict always overwrites Mitarbeiter.
				query = "SELECT  Concat(Leiharbeiter.avname ,' ',Leiharbeiter.aname) AS Mitarbeiter, SchichtModellHistorySet.*  FROM Arbeitsplaetze  LEFT JOIN SchichtModellHistorySet ON Arbeitsplaetze.ArbeitsplatzID =  SchichtModellHistorySet.ArbeitsplatzID  JOIN Leiharbeiter ON Leiharbeiter.SchichtModellSetID =  SchichtModellHistorySet.SchichtModellSetID ";
			
				ztable= new FenvitoDataTable( User.Current.Datenbankverbindung, query + where);
				if (ztable.RowCount>0)
				{
					ztable.First();
					
					FenvitoDate eintrittsDatumAlt = null;
					while (!ztable.EOF)
					{
						if ((SMHS==null)||(SMHS!=null && ztable.GetInt32("SchichtModellHistorySetID")!=SMHS.SchichtModellHistorySetID))
						{
							FenvitoDate eintrittsDatum = ztable.GetFenvitoDate("Eintrittsdatum");
							FenvitoDate austrittsDatum = ztable.GetFenvitoDate("Austrittsdatum");
					
							if ((austrittsDatum == null && (bis >= eintrittsDatum || bis == (FenvitoDate)null))
								|| (von <= eintrittsDatum && bis == (FenvitoDate)null)
								|| (von <= eintrittsDatum && bis >= austrittsDatum)
								|| (von >= eintrittsDatum && von <= austrittsDatum)
								|| (bis >= eintrittsDatum && bis <= austrittsDatum))
							{
								VerfügbarAlt=false;
								if (eintrittsDatumAlt!=null && eintrittsDatum >= eintrittsDatumAlt)
								{
									Mitarbeiter=ztable.GetString("Mitarbeiter") + " vom " + ( ztable.GetFenvitoDate("Eintrittsdatum").Date).ToShortDateString();
									if (ztable.GetFenvitoDate("Austrittsdatum") != null)
									{
										Mitarbeiter=Mitarbeiter + " bis zum " + ( ztable.GetFenvitoDate("Austrittsdatum").Date).ToShortDateString();
									}
									else
									{
										Mitarbeiter = Mitarbeiter + " unbefristet";
									}
								}
								else if (eintrittsDatumAlt==null)
								{
									Mitarbeiter=ztable.GetString("Mitarbeiter") + " vom " + (  ztable.GetFenvitoDate("Eintrittsdatum").Date).ToShortDateString();
									if (ztable.GetFenvitoDate("Austrittsdatum") != null)
									{
										Mitarbeiter=Mitarbeiter + " bis zum " + ( ztable.GetFenvitoDate("Austrittsdatum").Date).ToShortDateString();
									}
									else
									{
										Mitarbeiter = Mitarbeiter + " unbefristet";
									}
								}
								eintrittsDatumAlt = eintrittsDatum;
							}
						}
					ztable.Next();
					}
				}

				// The result is true only if neither pass found an overlap.
				return VerfügbarAlt;
		}
	}
}
