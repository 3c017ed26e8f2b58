using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace AnlagenBuchhaltung.AbuEinrichtung
{
	/// <summary>
	/// One stage of a special building depreciation (percentage and duration) in table
	/// GebaeudeAfaStufe, with an edit lock held through a DataRowLocker.
	/// </summary>
	public class GebäudeAfaStufe
	{
		#region Einstellungen
		private SonderGebäudeAfa	sonderGebäudeAfa;
		private int					gebäudeAfaStufeID; 
		private int					gebäudeAfaStufeNr;
		private decimal				afaProzent;
		private int					dauer;
		private bool				deleted;
		#endregion

		public static readonly char[] Separators = new char[] {'\\','/','.'};
		private bool				isnew;
		private bool				modified;
		private Benutzerverwaltung.User			user;
		private WindowsControlLibrary.DB_Connection dbConn;
		private WindowsControlLibrary.DataRowLocker rowVersionInfo;
		
		/// <summary>
		/// An id of 0 loads nothing and leaves the instance not marked as new. Any other id is
		/// loaded at once and throws ApplicationException if the row does not exist.
		/// </summary>
		public GebäudeAfaStufe(int id)
		{
			user = Benutzerverwaltung.User.Current;
			dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			if(id != 0) Load(id);
		}
		/// <summary>
		/// Loads the row at once, so a missing row throws. The locker created afterwards replaces
		/// the one that Load already set.
		/// </summary>
		public GebäudeAfaStufe(Benutzerverwaltung.User user, int gebäudeAfaStufeID)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			this.gebäudeAfaStufeID = gebäudeAfaStufeID;
			Load(this.gebäudeAfaStufeID);
			rowVersionInfo  = CreateDataRowLocker();
		}

		/// <summary>
		/// New stage belonging to sga. ID stays 0 until Save inserts the row. No locker is created
		/// here, so QueryEditmode returns false for this instance and Delete runs without taking an
		/// edit lock.
		/// </summary>
		public GebäudeAfaStufe(AnlagenBuchhaltung.AbuEinrichtung.SonderGebäudeAfa sga)
		{
			dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			gebäudeAfaStufeID = 0;
			sonderGebäudeAfa = sga;
			isnew = true;
		}

		/// <summary>
		/// Liefert die eindeutige Id dieser Stufe
		/// </summary>
		public int ID
		{ 
			get { return gebäudeAfaStufeID; }
		}

		/// <summary>
		/// Gibt die Sonder AFA wieder in der sich die Stufe der Gebäudeabschreibung befindet
		/// </summary>
		public SonderGebäudeAfa SonderGebäudeAfa
		{
			get { return sonderGebäudeAfa; }
		}

		/// <summary>
		/// Liefert die Nummer der Stufe der Gebäudeabschreibungs Tabelle an sich
		/// </summary>
		public int Nr
		{
			get { return gebäudeAfaStufeNr; }
			set { gebäudeAfaStufeNr = value; }
		}

		/// <summary>
		/// Liefert die afa in Prozent von der Stufe der Gebäudeabschreibungs Tabelle
		/// </summary>
		public decimal AfaProzent
		{
			get { return afaProzent; }
			set { afaProzent = value; }
		}

		/// <summary>
		/// Liefert die Dauer der Stufe der Gebäudeabschreibungs Tabelle an sich
		/// </summary>
		public int Dauer
		{
			get { return dauer; }
			set { dauer = value; }
		}

		private void Load(int id)
		{
			// If there is no connection, nothing is read, but a locker is still created for the
			// current ID.
			if(dbConn != null)
			{
				string s;

				s = "Select * from GebaeudeAfaStufe where GebaeudeAfaStufeID ="+id;

				using(IDataReaderEx dr = dbConn.getResultReaderEx(s))
				{
					if (!dr.Read())
					{
						throw new ApplicationException(Sprachtools.Translate("Die Stufe der Gebäudeabschreibung konnte nicht gefunden werden"));
					}
					this.gebäudeAfaStufeID		= id;
					this.sonderGebäudeAfa		= new SonderGebäudeAfa(User.Current, dr.GetNullsafeInt("SonderGebaeudeAfaID"));
					this.afaProzent				= dr.GetDecimal("fpAfaProzent");
					this.dauer					= dr.GetInt32("dauer");
					this.gebäudeAfaStufeNr		= dr.GetInt32("GebaeudeAfaStufeNr");
				}		//DataReader wird hier geschlossen				
			}		//if(dbConn != null)
			rowVersionInfo = CreateRowVersionInfo();
		}

		/// <summary>
		/// Reloads by the current ID after an edit lock was granted, so editing starts from the
		/// stored values. Any failure, including a missing row, is rethrown as one
		/// ApplicationException that names the ID.
		/// </summary>
		private void Load()
		{
			try
			{
				using(DataReaderEx dr = dbConn.getResultReaderEx("Select * from GebaeudeAfaStufe where GebaeudeAfaStufeID =" + ID))
				{
					if(!dr.Read())
					{
						throw new ApplicationException(Sprachtools.Translate("Die Stufe der Gebäudeabschreibung konnte nicht gefunden werden"));
					}
					sonderGebäudeAfa = new SonderGebäudeAfa(User.Current, dr.GetNullsafeInt("SonderGebaeudeAfaID"));
					afaProzent = dr.GetDecimal("fpAfaProzent");
					dauer = dr.GetInt32("dauer");
					gebäudeAfaStufeNr = dr.GetInt32("GebaeudeAfaStufeNr");
				}		//DataReader wird hier geschlossen				
				rowVersionInfo = CreateRowVersionInfo();
			}			//try
			catch(Exception)
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Stufe der Gebäudeabschreibung #{0}\" aufgetreten", ID));
			}			//catch(Exception e)
		}		//Load()

		/// <summary>
		/// Liefert true wenn der Datensatz neu ist und noch nicht gespeichert wurde
		/// </summary>
		public bool IsNew{
			get{return isnew;}
		}
		public bool Modified{
			get{return modified;}
		}

		/// <summary>
		/// Erzwingt das Speichern beim nächsten Save
		/// </summary>
		public void SetModified()
		{
			modified = true;
		}

		/// <summary>
		/// Änderungen verwerfen
		/// </summary>
		public void Reject()
		{
			modified = false;
			isnew = false;
		}

		public bool Deleted
		{
			get{ return deleted; }
		}


		/// <summary>
		/// A new record is inserted and takes its ID from the insert; otherwise the row is updated
		/// by ID. Both happen in one transaction. The edit lock is not checked here.
		/// </summary>
		public void  Save()
		{
			if (dbConn == null)
			{
				dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			}			//if (dbConn == null)
			try
			{

				dbConn.BeginTransaction(); 

				if (IsNew)
				{
						this.gebäudeAfaStufeID = dbConn.InsertValues_ID(
						"GebaeudeAfaStufe",
						new Parameter("SonderGebaeudeAfaID", DB_Connection.NullsafeInt(sonderGebäudeAfa.ID)),
						new Parameter("GebaeudeAfaStufeNr",	gebäudeAfaStufeNr),
						new Parameter("fpAfaProzent",		afaProzent),
						new Parameter("Dauer",				dauer)
						);
				}			//if (IsNew)
				else
				{
					dbConn.UpdateValues
						(	
						"GebaeudeAfaStufe",
						"GebaeudeAfaStufeID =" + ID,
						new Parameter("SonderGebaeudeAfaID", DB_Connection.NullsafeInt(sonderGebäudeAfa.ID)),
						new Parameter("GebaeudeAfaStufeNr",	gebäudeAfaStufeNr),
						new Parameter("fpAfaProzent",		afaProzent),
						new Parameter("Dauer",				dauer)
						);
				}
				dbConn.Commit();
				// The flags are cleared only after Commit, so a failed save leaves IsNew and
				// Modified as they were.
				this.isnew = false;
				this.modified = false;
			}
			catch(Exception e)
			{
				// Rolls back, then rethrows carrying only the original message.
				dbConn.Rollback(); 
				throw new System.ApplicationException(e.Message);
			}
		}

		/// <summary>
		/// Stufe löschen
		/// </summary>
		public void  Delete()
		{
			// Takes the edit lock first. If another user holds it, this throws and nothing is
			// deleted. Granting the lock also reloads the row.
			QueryEditmode();
			try
			{
				dbConn.nonquery("delete from GebaeudeAfaStufe where GebaeudeAfaStufeID = " + ID);
				deleted = true;
			}
			catch (ApplicationException)
			{
				deleted = false;
				throw new System.ApplicationException(Sprachtools.Translate("Die Stufe der Gebäudeabschreibung kann nicht gelöscht werden"));
			}
		}

		#region Editsperre
		/// <summary>
		/// Liefert die aktuelle Version unserer Datenzeile
		/// </summary>
		/// <returns>Die Version unserer Datenzeile</returns>
		public DataRowLocker CreateRowVersionInfo()
		{
			// Returns null only when there is no current user and the ID is 0.
			if (User.Current == null && gebäudeAfaStufeID == 0) return null;
			return new DataRowLocker(User.Current, "GebaeudeAfaStufe", "GebaeudeAfaStufeID", gebäudeAfaStufeID);
		}

		// Liefert die erstelle Editsperren Klasse zurück
		public DataRowLocker CreateDataRowLocker()
		{
			if (User.Current == null && gebäudeAfaStufeID == 0) return null;
			return new DataRowLocker(User.Current, "GebaeudeAfaStufe", "GebaeudeAfaStufeID", gebäudeAfaStufeID);
		}

		/// <summary>
		/// Fragt den Editiermodus ab.
		/// </summary>
		/// <returns>True, wenn der Editiermodus aktiviert wurde, False, wenn der schon aktiv ist.</returns>
		public bool QueryEditmode()
		{
			// Returns true only when the lock was newly acquired. In that case the row is
			// reloaded, which discards unsaved changes to the fields. A lock held by another user
			// becomes an ApplicationException naming that user.
			try
			{
				if (rowVersionInfo == null) return false;

				if (rowVersionInfo.QueryEditmode()) 
				{
					//Neue Daten laden
					Load();
					return true;
				}	//if (rowVersionInfo.QueryEditmode()) 
				return false;
			}		//try
			catch(WindowsControlLibrary.EditmodeFailedException ex)
			{
				throw new ApplicationException(
					Sprachtools.Translate("Die Stufe der Gebäudeabschreibung kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird",ex.User.VollName));
			}		//catch(WindowsControlLibrary.EditmodeFailedException ex)
		}		//QueryEditmode

		/// <summary>
		/// Liefert true wenn für diesen Datensatz gerade der Editier modus aktiviert ist.
		/// </summary>
		public bool Editiermodus
		{
			get {return rowVersionInfo != null && rowVersionInfo.Editiermodus;}
		}

		/// <summary>
		/// Editierrechte abgeben.
		/// </summary>
		public void LeaveEditmode()
		{
			if (rowVersionInfo != null) 
				rowVersionInfo.LeaveEditmode();
		}

		#endregion

		/// <summary>
		/// Liefert eine Liste mit allen Stufen der Gebäudeabschreibung in Reihenfolge zurück 
		/// </summary>
		/// <param name="user">Der User</param>
		/// <param name="gebäudeAfaID">Das Gebäude in dem die Stufe der Gebäudeabschreibung vorhanden ist </param>
		/// <returns>Eine Liste mit allen Stufen der Gebäudeabschreibung </returns>
		public static IList GetGebäudeAfaStufeListe(User user, int gebäudeAfaID)
		{
			// One query fetches the IDs, then each stage runs its own load query and creates its
			// own locker. No matching rows gives an empty list.
			IList	list	= new ArrayList();
			string	s		=   @"SELECT GebaeudeAfaStufeID FROM GebaeudeAfaStufe 
							where SonderGebaeudeAfaID = "+ gebäudeAfaID + " ORDER BY GebaeudeAfaStufeNr";
			if(list.Count >= 0)
			{
				using (IDataReaderEx dataReader =  user.Datenbankverbindung.getResultReaderEx(s))
				{
					while (dataReader.Read()) 
					{
						GebäudeAfaStufe gebäudeAfaStufe = new GebäudeAfaStufe(user, dataReader.GetInt32("GebaeudeAfaStufeID")); 
						list.Add(gebäudeAfaStufe); 
					}			//while
				}		//DataReader wird hier geschlossen				
			}		//if
			return list;
		}		//GetGebäudeAfaStufeListe


	}		//public class GebäudeAfaStufe
}		//namespace AnlagenBuchhaltung
