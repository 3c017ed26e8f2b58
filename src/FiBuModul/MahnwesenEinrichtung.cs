/*
 * Holds the single row of dunning settings: the archiving threshold and the automatic-archiving
 * flag. Load reads the row or inserts defaults, creates a row locker on EinrichtungID 1 and
 * replaces the static aktEinrichtung, which Save replaces too. QueryEditmode takes the lock and
 * reloads; LeaveEditmode releases it. ArchiviereMahnungen sets or clears the archive flag on
 * printed dunnings in a date range.
 */
using System;


using Benutzerverwaltung;
using System.Data;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace FiBuModul
{
	#region MahnwesenEinrichtung
	public class MahnwesenEinrichtung: ILockableDatensatz
	{
		#region Properties
		private Benutzerverwaltung.User user;
		private DB_Connection dbConn;
		private DataRowLocker rowVersionInfo;

		public int ArchivierenAb;
		public bool AutomatischArchivieren;

		public MahnwesenEinrichtung(Benutzerverwaltung.User user)
		{
			this.user=user;
			dbConn=user.Datenbankverbindung;
			Load();
		}
		#endregion

		#region IDatensatz-Properties
		public int ID
		{
			get {return 1;}
		}
		public bool IsNew
		{
			get {return false;}
		}

		private bool modified;
		public bool Modified
		{
			get {return modified;}
		}
		public void SetModified()
		{
			modified=true;
		}
		#endregion 

		#region Löschen/Verwerfen
		public bool Deleted
		{
			get {return false;}
		}
		public void Delete()
		{
			throw new FenvitoIllegalOperationException();
		}
		/// <summary>
		/// Only clears the flag; the public fields keep their edited values until Load runs again.
		/// </summary>
		public void Reject()
		{
			modified=false;
		}
		#endregion

		#region Speichern
		public void Save()
		{
			try 
			{
				// The 1=1 condition updates every row; Load inserts a row only when the table is
				// empty.
				dbConn.UpdateValues("MahnwesenEinrichtung", "1=1",
					new Parameter("ArchivierenAb", this.ArchivierenAb),
					new Parameter("bAutomatischArchivieren", this.AutomatischArchivieren));

				//Singleton aktualisieren
				aktEinrichtung = this;
			}
			catch(Exception ex)
			{
				// Only the message is kept; the original exception is not attached as inner
				// exception.
				throw new System.ApplicationException(ex.Message);
			}
		}
		#endregion
		private void Load()
		{
			using (IDataReaderEx reader = dbConn.getResultReaderEx("select * from MahnwesenEinrichtung"))
			{
				// An empty table gets the defaults 10 and false inserted, so a later Save's UPDATE
				// has a row to change.
				if (!reader.Read())
				{
					//Defaultwerte
					ArchivierenAb = 10;
					AutomatischArchivieren = false;
					dbConn.InsertValues("MahnwesenEinrichtung", 
						new Parameter("ArchivierenAb", this.ArchivierenAb),
						new Parameter("bAutomatischArchivieren", this.AutomatischArchivieren));
				}
				else
				{
					ArchivierenAb = reader.GetInt32("ArchivierenAb");
					AutomatischArchivieren = reader.GetBoolean("bAutomatischArchivieren");
				}
			}
			rowVersionInfo = CreateRowVersionInfo();
			//Singleton aktualisieren
			aktEinrichtung = this;
		}


		#region Singleton
		private static MahnwesenEinrichtung aktEinrichtung;
		/// <summary>
		/// Lädt die Einrichtung neu und liefert sie als aktuelles Singleton.
		/// </summary>
		public static MahnwesenEinrichtung GetMahnwesenEinrichtung()
		{
			// Always constructs a new instance for User.Current, so each call rereads the
			// database; Load inside the constructor already sets aktEinrichtung.
			aktEinrichtung = new MahnwesenEinrichtung(Benutzerverwaltung.User.Current);
			return aktEinrichtung;
		}
		#endregion
		#region ArchiviereMahnungen
		/// <summary>
		/// Archiviert Mahnungen
		/// </summary>
		/// <param name="archiv">True archiviert, False stellt wieder aktiv her</param>
		/// <param name="von">Archivierung ab diesem Datum (gleich)</param>
		/// <param name="bis">Archivierung bis zu diesem Datum (gleich)</param>
		/// <returns>anzahl der beeinflußten zeilen</returns>
		public int ArchiviereMahnungen(bool archiv, FenvitoDate von, FenvitoDate bis)
		{
			if (dbConn == null)
			{
				dbConn = User.Current.Datenbankverbindung;
			}
			int count = 0;
			string and;
			// Starting with 1=1 lets each filter be appended with "and". Example: with both dates
			// given this yields where 1=1 and dateMahnung >= von and dateMahnung <= bis, both
			// bounds inclusive.
			string where = " where 1=1 ";

			string sArchivBool = archiv ? "1" : "0";
			string updateStatement = "update GedruckteMahn gm set bArchiv = " + sArchivBool; 

			if (von != null)
			{
				and = " and dateMahnung >= '" + DB_Connection.DateTimeToDBString(von.Date) + "'"; 
				where += and;  
			}

			if (bis != null)
			{
				and = " and dateMahnung <= '" + DB_Connection.DateTimeToDBString(bis.Date) + "'"; 
				where += and;
			}
			// Only archiving is restricted: a dunning qualifies when none of its linked open items
			// has eStatus 1. Restoring affects every dunning in the range.
			if (archiv)
			{
				and ="and (select count(op.OPID) " +
					"from opmahnungzuordnung om " +
					"left join offene_posten op on op.opid=om.opid " +
					"where om.MahnungID = gm.MahnungID and op.eStatus = 1) = 0";
				where += and;
			}

			// Ausführen!
			try 
			{
				// On any failure the update is rolled back and rethrown with a translated message,
				// with the original as inner exception.
				this.dbConn.BeginTransaction();
				count += dbConn.nonquery(updateStatement + where);
				dbConn.Commit();
				return count;
			}
			catch (System.Exception ex)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Archivieren der Mahnungen aufgetreten!"),ex);
			}
		}
		#endregion
		#region Datensatzlockierung
		public bool QueryEditmode()
		{
			try
			{
				// A successful lock reloads the values so editing starts from the stored state. A
				// lock held by someone else surfaces as FormFailedException carrying that user.
				if (rowVersionInfo.QueryEditmode())
				{
					Load();
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (EditmodeFailedException ex)
			{
				throw new FormFailedException(ex.User);
			}
		}
		public void LeaveEditmode()
		{
			rowVersionInfo.LeaveEditmode();
		}
		public bool Editiermodus
		{
			get {return rowVersionInfo.Editiermodus;}
		}
		private DataRowLocker CreateRowVersionInfo()
		{
			// ID is fixed at 1, so this always locks the same MahnwesenEinrichtung row.
			return new DataRowLocker(user,"MahnwesenEinrichtung", "EinrichtungID", this.ID);
		}
		#endregion
	}
	#endregion
}
