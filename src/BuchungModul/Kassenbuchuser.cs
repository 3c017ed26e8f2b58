/*
 * Represents one row of the Kassenbuchuser table, which links a user to a cash book, and handles
 * loading, saving, deleting and edit locking of that row. The id-based constructor creates a row
 * locker and loads the user and the cash book immediately. The other constructor builds an unsaved
 * record whose locker is created only when Save inserts the row. Save and Delete write through the
 * shared DB_Connection, while QueryEditmode and LeaveEditmode work through the DataRowLocker.
 */
using System;
using System.Data;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace BuchungModul
{
	/// <summary>
	/// Kassenbuchuser.
	/// </summary>
	public class Kassenbuchuser : ILockableDatensatz
	{
		public Benutzerverwaltung.User		user;
		public DB_Connection				dbConn;

		private User						kbUser;
		private Kassenbuch					kassenbuch;
		private	int							id;
		private	bool						isNew,
											isModified,
											isDeleted;
		/// <summary>
		/// Lock and version handle for the row; it stays null for a new record until its first
		/// successful insert.
		/// </summary>
		DataRowLocker						rowVersionInfo;

		#region Properties
		public int ID { get { return id; } }
		public Kassenbuch Kassenbuch { get { return kassenbuch; } set { kassenbuch = value; } }
		public User KBUser { get { return kbUser; } set { kbUser = value; } }
		public bool IsNew { get { return isNew; } }
		public bool IsDeleted { get { return isDeleted; } }
		public bool Modified { get { return isModified; } }
		public bool Editiermodus { get { return rowVersionInfo.Editiermodus; } }
		#endregion

		#region Konstruktoren
		// Neuen Kassenbuchuser anlegen
		public Kassenbuchuser(Benutzerverwaltung.User user, Kassenbuch kassenbuch, User kbUser)
		{
			this.user				= user;
			this.dbConn				= user.Datenbankverbindung;
			this.kassenbuch			= kassenbuch;
			this.kbUser				= kbUser;

			// New records start as modified, so callers see unsaved changes before the first Save.
			isNew					= true;
			isModified				= true;
		}

		// Bestehenden Kassenbuchuser editieren
		public Kassenbuchuser(Benutzerverwaltung.User user, int id)
		{
			this.user				= user;
			this.dbConn				= user.Datenbankverbindung;
			this.id					= id;

			rowVersionInfo			= CreateDataRowLocker();
			Load();
		}
		#endregion

		private void Load()
		{
			string sql				= "SELECT * FROM Kassenbuchuser WHERE KassenbuchuserID = " + id;

			using(IDataReaderEx reader =dbConn.getResultReaderEx(sql)) 
			{
				// A missing ID throws instead of leaving kbUser and kassenbuch null.
				if(!reader.Read())
					throw new System.ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Der gesuchte Eintrag konnte nicht gefunden werden."));


				kbUser				= new User(user, reader.GetInt32("userID"));
				kassenbuch			= new Kassenbuch(user, reader.GetInt32("KassenbuchID")); ;
			}
		}

		public void Save()
		{
			try
			{
				// The duplicate check runs inside the transaction, so its exception is caught
				// below, rolled back and rewrapped like any other failure.
				dbConn.BeginTransaction();

				Parameter[] parameter =
					new Parameter[] 
					{
						new Parameter("userID", kbUser.ID),
						new Parameter("KassenbuchID", kassenbuch.ID)
					};

				// Validieren, ob es diesen User schon in der Tabelle existiert
				if(UserExists())
					throw new System.ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Dieser User existiert schon als Nutzer des Kassenbuchs {0}.", kassenbuch.Bezeichnung));

				// Und jetzt Speichern.
				if (isNew == true)
				{
					// The generated key must be stored before the locker is created, because the
					// locker is keyed by id. The new row is then locked for this session.
					id					= dbConn.InsertValues_ID("Kassenbuchuser", parameter);

					rowVersionInfo		= CreateDataRowLocker();
					rowVersionInfo.QueryEditmode();	// Datensatz sperren
				}
				else
				{
					dbConn.UpdateValues("Kassenbuchuser", "KassenbuchuserID = " + id, parameter);
				}

				// Runs for both inserts and updates, inside the transaction and before Commit.
				rowVersionInfo.Modify();
				dbConn.Commit();

				// Flags are reset only after a successful commit. After a failure they keep their
				// values, so a failed new record is saved as an insert again.
				isNew					= false;
				isModified				= false;
			}
			catch (System.Exception ex)
			{
				dbConn.Rollback();
				// The rethrown exception keeps only the message of the original, not its type or
				// stack trace.
				throw new System.ApplicationException(ex.Message);
			}
		}

		private bool UserExists()
		{
			// Counts other rows with the same user and cash book pair. Any count above zero is treated
			// as already existing.
			int			existing	= int.Parse(dbConn.gettext("SELECT COUNT(DISTINCT UserID) FROM Kassenbuchuser "
				 						+ " WHERE userID = " +  kbUser.ID
										+ " AND KassenbuchID = " + kassenbuch.ID
										+ (isNew ? "" : " AND KassenbuchuserID <> @id"), new Parameter("id", id)));

			if(existing != 0)	
				return true;
			else				
				return false;
		}

		public void Delete()
		{
			try
			{
				dbConn.DeleteRow("Kassenbuchuser", "KassenbuchuserID = " + id);
				isDeleted				= true;
				isModified				= false;
			}
			catch(System.Exception)
			{
				// Every exception from the delete is replaced by this same message saying the
				// record is in use.
				throw new System.ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Dieser Kassenbuchuser kann nicht gelöscht werden da er bereits verwendet wird."));
			}
		}

		/// <summary>
		/// Bearbeitet werden der eingelesenen Daten wird ohne das Speicher beendet
		/// </summary>
		public void Reject()
		{
			// Only clears the modified flag and releases the lock; values already changed on this
			// object are not reloaded.
			isModified = false;
			LeaveEditmode();
		}

		public void SetModified()
		{
			isModified				= true;
		}

		/// <summary>
		/// Editiermodus wird beendet
		/// </summary>
		public void LeaveEditmode()
		{
			// New, unsaved records have no locker, so leaving edit mode does nothing for them.
			if(rowVersionInfo != null)
				rowVersionInfo.LeaveEditmode();
		}

		/// <summary>
		/// Der Datensatz wird auf Bearbeitung überprüft. Falls er frei ist wird die Bearbeitung gestartet
		/// </summary>
		/// <returns></returns>
		public bool QueryEditmode()
		{
			try
			{
				// Once the lock is granted, the row is reloaded so that editing starts from the
				// stored values. A false result means no lock was granted, and nothing is
				// reloaded.
				if (rowVersionInfo.QueryEditmode())
				{
					Load();
					return true;
				}
				return false;
			}
			catch(EditmodeFailedException exc)
			{
				// A lock conflict is rethrown naming the user who currently holds the row.
				throw new System.ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Dieser Kassenbuchuser kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird", exc.User.VollName));
			}
		}

		private DataRowLocker CreateRowVersionInfo()
		{
			return new DataRowLocker(user, "Kassenbuchuser", "KassenbuchuserID", id);
		}

		
		private				DataRowLocker	CreateDataRowLocker()
		{
			return new DataRowLocker(user, "Kassenbuchuser", "KassenbuchuserID", id);
		}
	}
}
