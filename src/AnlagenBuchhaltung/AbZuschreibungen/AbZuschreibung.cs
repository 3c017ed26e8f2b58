/*
 * Models one write-down or write-up entry for an asset, stored as a row of the AbZuschreibung
 * table with its type, amount, percentage, date and reason. An instance either starts new for a
 * given asset, dated with the database server's current date, or is loaded by ID, in which case
 * the stored date is passed through DatumsKorrektur. Save inserts or updates inside a transaction
 * depending on IsNew. Delete first calls QueryEditmode, which takes the row lock through the
 * DataRowLocker and reloads the row once the lock is held.
 */
using System;
using WindowsControlLibrary;
using Fenvito.Globalization;
using System.Data.SqlClient;
using System.Data;
using Benutzerverwaltung;
using AnlagenBuchhaltung.AnlagenGüter;

namespace AnlagenBuchhaltung.AbZuschreibungen
{
	public class AbZuschreibung
	{
		private int abZuschreibungID;
		private Anlagengut anlagengut;
		/// <summary>
		/// Starts as an empty string, so a new entry saved without a reason writes "" rather than
		/// null.
		/// </summary>
		private string aAbZuschrGrund = "";
		/// <summary>
		/// Public field with no property; Save writes it to the dateAbZuschreibung column.
		/// </summary>
		public FenvitoDate dateAbZuschr;
		private decimal abZuschrBetrag;
		private decimal abZuschrSatz;
		private AbZuschreibungsArt abZuschrArt;

		private bool deleted;
		private bool isnew;
		private bool modified;
		/// <summary>
		/// Only the ID constructor sets this field.
		/// </summary>
		private User user;
		private DB_Connection dbConn;
		private DataRowLocker rowVersionInfo;

		public static readonly char[] Separators = new char[]{'\\', '/', '.'};

		/// <summary>
		/// Marks the object as new so that Save inserts. The date comes from the database
		/// connection, not from the local clock.
		/// </summary>
		public AbZuschreibung(Anlagengut gut){
			dbConn = User.Current.Datenbankverbindung;
			abZuschreibungID = 0;
			this.anlagengut = gut;
			isnew = true;
			dateAbZuschr = new FenvitoDate(User.Current.Datenbankverbindung.GetDate());
		} 
		 
		/// <summary>
		/// With id 0 nothing is loaded, IsNew stays false and the asset reference stays null.
		/// </summary>
		public AbZuschreibung(int id) 
		  {
				user = User.Current;
				dbConn = User.Current.Datenbankverbindung;
			    if(id != 0) {
					Load(id);
				}			
		  }


		public int ID {
			get { return abZuschreibungID; }
		}

		public DataRowLocker RowVersionInfo  {
			get {
				if (rowVersionInfo == null) {
					rowVersionInfo = CreateDataRowLocker();
				}
				return rowVersionInfo;
			}			
		}


		public AbZuschreibungsArt AbZuschrArt {
			get { return abZuschrArt; }
			set { abZuschrArt = value; }
		}

		public decimal AbZuschrBetrag {
			get { return abZuschrBetrag; }
			set { abZuschrBetrag = value; }
		}

		public decimal AbZuschrSatz {
			get { return abZuschrSatz; }
			set { abZuschrSatz = value; }
		}

		public string AbZuschrGrund {
			get { return aAbZuschrGrund; }
			set { aAbZuschrGrund = value; }
		}

		/// <summary>
		/// Throws ApplicationException when no row matches. If there is no connection, the read is
		/// skipped, but a locker is still created.
		/// </summary>
		private void Load(int id)
		  {
			  if (dbConn != null)
				{
					string sql = "SELECT * FROM AbZuschreibung WHERE AbZuschreibungID =" +id;
				using (IDataReaderEx reader = dbConn.getResultReaderEx(sql, new Parameter[0]))
				  	{		
						if (!reader.Read())
							throw new System.ApplicationException(Sprachtools.Translate("Die Ab- oder Zuschreibung wurde nicht gefunden!"));

						abZuschreibungID = id;
						anlagengut = new Anlagengut(reader.GetNullsafeInt("AnlagegutID"));
						AbZuschrArt = AbZuschreibungsArt.GetByID(reader.GetInt32("AbZuschrArtID"));
						aAbZuschrGrund = reader.GetString("aAbZuschrGrund");
						abZuschrBetrag = reader.GetDecimal("fpBetrag");
						abZuschrSatz = reader.GetDecimal("fpProzentsatz");
						// The date is corrected on read, so a Sonderabschreibung stored mid-year
						// is held as 31 December, and a later Save writes the corrected date back.
						dateAbZuschr = DatumsKorrektur(AbZuschrArt, reader.GetFenvitoDate("dateAbZuschreibung"));
					}			
				}
				rowVersionInfo = CreateRowVersionInfo(); 

			}
		 
		/// <summary>
		/// For a Sonderabschreibung, any date other than 31 December moves to 31 December of the
		/// same year, so 15 March becomes 31 December. Other types and null dates are returned
		/// unchanged.
		/// </summary>
		public static FenvitoDate DatumsKorrektur(AbZuschreibungsArt Art, FenvitoDate ZpDate)
		{
			if (Art == AbZuschreibungsArt.Sonderabschreibung && ZpDate != null)
			{
				if (ZpDate.Date.Month != 12 || ZpDate.Date.Day != 31)

					ZpDate = new FenvitoDate(new DateTime(ZpDate.Date.Year, 12, 31));
			}
			return ZpDate;
		}
 
		public bool IsNew {
			get { return isnew; }
			set { isnew = value; }
		}

		public bool Modified {
			get { return modified; }
			set { modified = value; }
		}

		/// <summary>
		/// The property setters do not set this flag, so callers must call SetModified after
		/// editing.
		/// </summary>
		public void  SetModified()
		  {
				modified = true;
		  }

		/// <summary>
		/// Clears both flags without reloading, so edited field values stay in memory.
		/// </summary>
		public void  Reject()
		  {
			modified = false;
			isnew = false;
		  }

		public bool  Deleted
		  {
			get
				{
				return deleted;
			}
		  }

		 
		/// <summary>
		/// Chooses insert or update from IsNew. On insert the new key returned by the database
		/// becomes the ID. The flags are reset only after Commit succeeds.
		/// </summary>
		public void  Save()
		  {
			if(dbConn == null) 
				dbConn = User.Current.Datenbankverbindung;

			  try
				{
					dbConn.BeginTransaction();
					if (IsNew)
					{
						abZuschreibungID = dbConn.InsertValues_ID("AbZuschreibung", new Parameter("AnlagegutID", DB_Connection.NullsafeInt(anlagengut.ID)), new Parameter("AbZuschrArtID", AbZuschrArt), new Parameter("fpBetrag", abZuschrBetrag), new Parameter("fpProzentsatz", abZuschrSatz), new Parameter("dateAbZuschreibung", dateAbZuschr), new Parameter("aAbZuschrGrund", aAbZuschrGrund));
					}
					else
					{
						dbConn.UpdateValues("AbZuschreibung", "AbZuschreibungID =" + ID, new Parameter("AnlagegutID", DB_Connection.NullsafeInt(anlagengut.ID)), new Parameter("AbZuschrArtID", AbZuschrArt), new Parameter("fpBetrag", abZuschrBetrag), new Parameter("fpProzentsatz", abZuschrSatz), new Parameter("dateAbZuschreibung", dateAbZuschr), new Parameter("aAbZuschrGrund", aAbZuschrGrund));
					}
					dbConn.Commit(); 

					isnew = false;
					modified = false;
			}
			catch (Exception e)
			{
				dbConn.Rollback();
				// Any failure is rolled back and rethrown as an ApplicationException that carries
				// only the original message.
				throw new ApplicationException(e.Message);
			}
		  }

		/// <summary>
		/// QueryEditmode runs first, so a row locked by another user raises its
		/// ApplicationException and nothing is deleted. Only an ApplicationException from the
		/// delete itself is replaced by the generic message.
		/// </summary>
		public void  Delete()
		  {
		 	QueryEditmode();

		 try	
		 {
			 dbConn.nonquery("DELETE FROM AbZuschreibung WHERE AbZuschreibungID = " + ID);
			 deleted = true;
		 }
		 catch(ApplicationException) {
			 deleted = false;
			 throw new ApplicationException(Sprachtools.Translate("Die Ab- oder Zuschreibung kann nicht gelöscht werden"));
		 }
		  }

		/// <summary>
		/// Returns a locker when there is a current user or a non-zero ID, and null otherwise.
		/// </summary>
		public DataRowLocker CreateRowVersionInfo()
		  {	
			  if(User.Current != null  || abZuschreibungID != 0)
			  {
				  return  new DataRowLocker(User.Current, "AbZuschreibung", "AbZuschreibungID", abZuschreibungID );
			  }
			  else 
				  return null;
		  }


		public DataRowLocker CreateDataRowLocker()
		  {
			  if(User.Current != null || abZuschreibungID != 0)
				{
				  return  new DataRowLocker(User.Current, "AbZuschreibung", "AbZuschreibungID", abZuschreibungID);
			  } else return null;
		  }

		/// <summary>
		/// Returns false for new objects, since they have no row to lock. When the lock is
		/// obtained, the row is reloaded because it may have changed in the database since it was
		/// read. The locker comes through RowVersionInfo, which creates it when none exists yet.
		/// </summary>
		public bool  QueryEditmode()
		  {
				try 
				  {
						if (IsNew)
							return false;  //Object ist nicht in datenbank vorhanden daher muss man auch nicht im Datenbank laden)
						if (RowVersionInfo.QueryEditmode())
						  {   //Object aus datenbank laden, weil es sich bss verändert haben kann 
							  Load(ID);
							  return true;
						  }
						else return false;

				} catch (EditmodeFailedException e)
				    {
						// The exception names the user who holds the lock, and that user's full
						// name fills the {0} placeholder.
						throw new ApplicationException(Sprachtools.Translate("Die Ab- oder Zuschreibung kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", e.User.VollName));
				    }
		  }

		


		/// <summary>
		/// Reads the lock through RowVersionInfo, which creates the locker when none exists yet.
		/// </summary>
		public bool Editiermodus { get {return RowVersionInfo.Editiermodus; } }


		/// <summary>
		/// Goes through RowVersionInfo, so a locker is created first if none exists yet.
		/// </summary>
		public void LeaveEditmode ()
		{
			RowVersionInfo.LeaveEditmode ();
		}
	}
}
