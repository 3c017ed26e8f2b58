/*
 * Represents one Intrastat commodity-number row in IntrastatWarenNummern and loads, saves, deletes
 * and locks it through the current user's database connection. A new instance starts out new and
 * modified; the id constructor loads the row and creates a row locker, while the number
 * constructor looks the row up by its number text. Save inserts or updates inside a transaction
 * and, for a new row, creates a locker and enters edit mode. QueryEditmode reloads the row when
 * the lock is granted, and Editiermodus reports true whenever no locker exists.
 */
using System;
using Fenvito.Globalization;
using PersonalModul;
using WindowsControlLibrary;

namespace Logistik.Intrastat
{
	public class IntraWarenNr : ILockableDatensatz, IDatensatz, IDatabaseRow
	{
		private Benutzerverwaltung.User user;
		private DB_Connection dbConn;
		private DataRowLocker rowLocker = null;

		private int IntraWarenNrID;
		private string	intraWarenNummer;		
		private string	intraWarenNrBeschreibung;
		private string besondereMaßeinheit = null;
		private bool gewichtAngeben = false;
		private bool isnew = false;
        private bool modified = false;
        private bool deleted = false;

		public IntraWarenNr()
		{
			this.user = Benutzerverwaltung.User.Current ; 
			this.dbConn = this.user.Datenbankverbindung ;			
			this.isnew = true;
			this.modified = true;
		}

		public IntraWarenNr(int id)
		{
			this.user = Benutzerverwaltung.User.Current ; 
			this.dbConn = this.user.Datenbankverbindung ;						
			this.IntraWarenNrID = id;
			this.Load(this.IntraWarenNrID);
			this.rowLocker = this.CreateDataRowLocker();
		}

		public IntraWarenNr(string warennummer)
		{
			this.user = Benutzerverwaltung.User.Current ; 
			this.dbConn = this.user.Datenbankverbindung ;
			try
			{
				// Null becomes an empty string, and each single quote is doubled so the number
				// stays within the quoted SQL literal.
				string sicheredWarennummer = (warennummer ?? "").Replace("'", "''");
				using (IDataReaderEx rd = dbConn.getResultReaderEx("SELECT * FROM IntrastatWarenNummern WHERE aWarennummer ='"+sicheredWarennummer+"'", new Parameter[0]))
				{
					// A missing row raises FenvitoRecordNotFoundException, which the catch below
					// rethrows as ApplicationException with the same translated message.
					if (!rd.Read())
						throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Warennummer wurde nicht gefunden!"));

					// Only ID, number and description are filled here, and no row locker is
					// created, so Editiermodus reports true for such an instance.
					this.IntraWarenNrID						= rd.GetInt32 ("WarennummernID");
					intraWarenNummer						= rd.GetString ("aWarenNummer");
					intraWarenNrBeschreibung				= rd.GetString ("aBeschreibung");
				}

			}
			catch (FenvitoRecordNotFoundException zex)
			{
				throw new ApplicationException(zex.Message);
			}
		}

		#region Eigenschaften
		public string IntraWarenNummer
		{
			get {return this.intraWarenNummer;}
			set {this.intraWarenNummer = value;}
		}

		public string IntraWarenNrBeschreibung
		{
			get {return this.intraWarenNrBeschreibung;}
			set {this.intraWarenNrBeschreibung = value;}
		}

		public int ID
		{
			get {return this.IntraWarenNrID;}
		}

		#endregion Eigenschaften

		#region Eigenschaften die auf die neuen Anforderungen geändert wurden 27.06.2011
		public string BesondereMaßeinheit
		{
			get {return this.besondereMaßeinheit;}
			set {this.besondereMaßeinheit = value;}
		}

		public bool GewichtAngeben
		{
			get {return this.gewichtAngeben;}
			set {this.gewichtAngeben = value;}
		}

		#endregion Eigenschaften die auf die neuen Anforderungen geändert wurden 27.06.2011

		#region IDatensatz-Memberfunktionen
		public bool IsNew
		{
			get {return this.isnew;}
		}

		public bool Modified

		{
			get {return this.modified;}
			set {this.modified = value;}
		}

        public void SetModified()
        {
            modified = true;
        }

		public bool Deleted
		{
			get {return this.deleted;}
		}
		#endregion IDatensatz-Memberfunktionen

		private void Load(int id)
		{
			using (IDataReaderEx rd = dbConn.getResultReaderEx("SELECT * FROM IntrastatWarenNummern WHERE WarenNummernID=" + id + " ;", new Parameter[0]))
			{
				if (!rd.Read())
					throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Die Meldung wurde nicht gefunden"));

				this.intraWarenNummer			= rd.GetString		("aWarenNummer");
				this.intraWarenNrBeschreibung	= rd.GetString		("aBeschreibung");
				// A stored 1 means true and any other value reads as false; Save writes 1 or 0
				// back.
				this.gewichtAngeben				= rd.GetInt16 ("bEigenmasse") == 1 ? true: false;
				this.besondereMaßeinheit = rd.GetNullsafeString("aBesMasseinheit");
			}
		}

		public void Save()
		{
			try 
			{
				this.dbConn.BeginTransaction();
				Parameter[] values = new Parameter[]
				{
					new Parameter("WarenNummernID", this.IntraWarenNrID),		
					new Parameter("aWarenNummer", this.intraWarenNummer),		
					new Parameter("aBeschreibung", this.intraWarenNrBeschreibung),		
					new Parameter("aBesMasseinheit", this.besondereMaßeinheit),		
					new Parameter("bEigenmasse", this.gewichtAngeben ? 1 : 0)
				};

				if (this.isnew)
				{
					// The insert returns the generated key, which the locker needs, so the locker
					// is created only afterwards; QueryEditmode then reloads the saved row and
					// tries to lock it.
					this.IntraWarenNrID = this.dbConn.InsertValues_ID("IntrastatWarenNummern", values);
					this.rowLocker = CreateDataRowLocker();
					this.QueryEditmode();
				}
				else
					this.dbConn.UpdateValues("IntrastatWarenNummern", ("WarenNummernID= "+IntraWarenNrID), values);

				// Modify runs inside the same transaction before Commit; isnew and modified are
				// cleared only once the commit succeeds.
				if (this.rowLocker != null)
					this.rowLocker.Modify();
				this.dbConn.Commit();
				this.isnew = false;
				this.modified = false;
			}
			catch (Exception ex)
			{
				// On any failure the transaction is rolled back and a new Exception carrying only
				// the original message is thrown.
				this.dbConn.Rollback();
				throw new Exception(ex.Message);
			}
		}

		public void Delete()
		{
			try 
			{
				this.dbConn.BeginTransaction();
				
				this.dbConn.DeleteRow("IntrastatWarenNummern", ("WarenNummernID= "+this.ID));	
				
				this.dbConn.Commit();

				this.deleted = true;
			}
			catch (FenvitoDuplicateEntryException ex)
			{
				// A duplicate-entry error from DeleteRow is rolled back and raised as
				// ApplicationException; any other error is rolled back and rethrown unchanged.
				this.dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}
			catch (Exception)
			{
				this.dbConn.Rollback();
				throw;
			}
		}

		public void Reject()
		{
			// An unsaved record goes through Delete and then no longer counts as new; in every
			// case the modified flag is cleared.
			if (isnew)
			{
				Delete(); 
				this.isnew = false;
			}

			this.modified = false;
		}

		private DataRowLocker CreateDataRowLocker()
		{
			return new DataRowLocker(Benutzerverwaltung.User.Current, "IntrastatWarenNummern", "WarenNummernID", this.ID);
		}


		#region IDatensatz-Memberfunktionen, die das Sperren von Datensaetzen betreffen

		public bool QueryEditmode()
		{
			if (this.rowLocker == null)
				return false;
			try
			{
				// When the locker grants edit mode, the row is reloaded and a fresh locker for the
				// same ID replaces the current one.
				if (this.rowLocker.QueryEditmode())
				{
					// Wenn der Editiermodus gesetzt wird, den aktuellsten Wert verwenden.
					this.Load(this.IntraWarenNrID);
					this.rowLocker = this.CreateDataRowLocker();
					return true;
				}
				else
					return false;
			}
			catch (EditmodeFailedException ex)
			{
				// D. h. wenn der Datensatz von einem Anderen gesperrt wurde....
				throw new ApplicationException(Sprachtools.Translate("Die Intrastatwarennummer kann nicht bearbeitet werden, da sie bereits von {0} bearbeitet wird.", ex.User.VollName));
			} 
		}

		/// <summary>
		/// Does nothing when no locker exists, as for an unsaved record or one found by its number.
		/// </summary>
		public void LeaveEditmode()
		{
			if (this.rowLocker != null)
				this.rowLocker.LeaveEditmode();
		}

		[FenvitoNonSerialisable]
		public bool Editiermodus
		{
			get {return this.rowLocker == null || this.rowLocker.Editiermodus;}
		}

		#endregion IDatensatz-Memberfunktionen, die das Sperren von Datensaetzen betreffen
	}
}
