/*
 * Keeps the asset-accounting settings as one row of the AbuParameter table and hands out a single
 * cached instance through GetAbuParameter. The first call either loads the existing row, throwing
 * if there is none, or with ersteEinrichtung empties the table inside a transaction and inserts a
 * fresh row. Edits go through the row lock: QueryEditmode takes the lock and reloads the values,
 * Save writes all four columns and makes this object the cached instance, and LeaveEditmode
 * releases the lock.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Benutzerverwaltung;
using PersonalModul;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace AnlagenBuchhaltung.AbuEinrichtung
{
	public class AbuParameter: ILockableDatensatz
	{
		#region Konstruktoren
	
		/// <summary>
		/// The defaults 20, 410 and false last only on the first-setup path, where the inserted row
		/// stays empty until Save writes them; Load replaces them with the table's values.
		/// </summary>
		private AbuParameter(User user, bool ersteEinrichtung)
		{
			this.user = user ; 
			this.dbConn = user.Datenbankverbindung ; 

			afaDegressiv = 20 ;
			betragGwG = 410 ; 
			erinnerungswert = false; 
			
			if(ersteEinrichtung) 
			{
				ErsteAbuEinrichtung() ; 
			}
			else
			{
				Load() ; 
			}

		}

		/// <summary>
		/// Builds an unsaved instance with ID 0, so its first Save inserts a row; it loads nothing
		/// and only becomes the cached instance once saved.
		/// </summary>
		public AbuParameter()
		{
			this.dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			abuParameterID = 0 ;
			isNew = true; 
		}
		#endregion
		
		#region Felder
		public int ID
		{
			get{return abuParameterID ;}
		}

		public decimal AfaDegressiv
		{
			set{afaDegressiv = value ;}
			get{return afaDegressiv;}
		}

		public decimal BetragGwG
		{
			set{betragGwG = value;}
			get{return betragGwG;}
		}
		
		public bool Erinnerungswert
		{
			set{erinnerungswert = value ;}
			get{return erinnerungswert ;}
		}

		public decimal KalkulatorischerZinssatz
		{
			set{kalkZinssatz = value ;}
			get{return kalkZinssatz ;}
		}

		#endregion

		#region Methoden
		public void Save()
		{
			// An ID of 0 means no row exists yet, so a row is inserted to get its key and the same
			// UPDATE below then fills every column.
			if(abuParameterID == 0)
			{
				abuParameterID = dbConn.InsertValues_ID("AbuParameter") ; 
			}
			dbConn.UpdateValues("AbuParameter","AbuParameterID = " + abuParameterID,
				new Parameter[]{
								   new Parameter("fpAfaDegressiv", afaDegressiv),
								   new Parameter("bErinnerungswert", erinnerungswert),
								   new Parameter("fpBetragGwg", betragGwG ), 
								   new Parameter("fpKalkulatorischerZinssatz", kalkZinssatz)
							   }
				); 	
			modified = false;
			isNew = false ; 
			// Replacing the cache makes later GetAbuParameter calls return this object, including
			// one built with the public constructor.
			staticParameter = this ; 
		}

		public void Delete(){}

		private void Load()
		{
			// Only the first row is read; ErsteAbuEinrichtung deletes all rows before inserting,
			// which keeps the table at one row.
			using(IDataReaderEx rd = dbConn.getResultReaderEx(@" select * from AbuParameter "))
			{
				if(!rd.Read())
				{
					throw new System.ApplicationException(Sprachtools.Translate("Richten Sie bitte die Anlagenbuchhaltung ein!"));
				}
				isNew = false;
				abuParameterID = rd.GetInt32("AbuParameterID"); 
				afaDegressiv = rd.GetDecimal("fpAfaDegressiv") ; 
				erinnerungswert = rd.GetBoolean("bErinnerungswert") ; 
				betragGwG = rd.GetDecimal("fpBetragGwg") ; 
				kalkZinssatz = rd.GetDecimal("fpKalkulatorischerZinssatz") ; 
			}
			// The lock helper is created only after the ID is read, because it is keyed on
			// AbuParameterID.
			rowVersionInfo = CreateRowVersionInfo(); 
		}

		private void ErsteAbuEinrichtung()
		{
			try
			{
				isNew = true ; 
				Delete(); 

				dbConn.BeginTransaction();
            
				dbConn.nonquery(@" DELETE FROM abuparameter ");  

				this.abuParameterID = dbConn.InsertValues_ID("AbuParameter") ; 
				rowVersionInfo = CreateRowVersionInfo(); 
				isNew = true;
				modified = true ; 
				dbConn.Commit();

			}
			catch(Exception)
			{
				// Any failure, including in the insert, rolls back the delete so the earlier
				// settings remain; the original exception is replaced by a translated message.
				dbConn.Rollback();
				throw new Exception(Sprachtools.Translate("Das Rücksetzen der Anlagenbuchhaltung ist fehlgeschlagen"));
			}
		}

		public static AbuParameter GetAbuParameter(User user)
		{
			return AbuParameter.GetAbuParameter(user, false); 
		}

		public static AbuParameter GetAbuParameter()
		{
			return AbuParameter.GetAbuParameter(User.Current, false); 
		}

		public static AbuParameter GetAbuParameter(User user, bool ersteEinrichtung)
		{
			// The user and ersteEinrichtung arguments matter only on the first call; after that
			// the cached object is returned whatever is passed, so a later reset request does not
			// reach ErsteAbuEinrichtung.
			if(staticParameter == null)
			{
				staticParameter = new AbuParameter(user, ersteEinrichtung);
			}
			return staticParameter; 
		}
		#endregion
		
		#region Felder
		private int abuParameterID ; 
		private decimal afaDegressiv ;
		private decimal betragGwG ; 
		private bool erinnerungswert ; 
		private decimal kalkZinssatz ; 
		private static AbuParameter staticParameter ; 

		private WindowsControlLibrary.DB_Connection dbConn ; 
		private Benutzerverwaltung.User user ; 

		private DataRowLocker rowVersionInfo ;
		private bool isNew ; 
		private bool modified ; 
		#endregion

		#region  ILockableDatensatz Member

		public void SetModified()
		{
			modified = true ; 
		}

		public bool Modified
		{
			get{return modified;}
			set{modified = value ;}
		}

		public bool IsNew
		{
			get{return isNew;}
		}

		public void Reject()
		{
		}

		public bool QueryEditmode()
		{
			
			try
			{
				// Reloading once the lock is granted makes the edit start from the row's current
				// values, not the cached ones, which another user may have saved since.
				if(rowVersionInfo.QueryEditmode())
				{
					Load() ;
					return true;
				}
				else
				{
					return false ; 
				}
			}
			catch (EditmodeFailedException exp)
			{
				string text = "Die Abu - Einrichtung kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird" ;
				throw new System.ApplicationException(Sprachtools.Translate(text, exp.User.VollName)); 
			}			
		}

		public void LeaveEditmode()
		{
			rowVersionInfo.LeaveEditmode();
		}

		public bool Editiermodus
		{
			get{return rowVersionInfo.Editiermodus;}
		}

		private DataRowLocker CreateRowVersionInfo()
		{
			return new DataRowLocker(user, "AbuParameter", "AbuParameterID", this.ID ); 
		}
		#endregion
	}
}
