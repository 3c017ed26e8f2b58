/*
 * Maps one row of the Synapse table to public fields and keeps it in step with the database. The
 * user-only constructor inserts a row at once with the next free SynapseID, the copy constructor
 * does the same and then saves the copied fields, and the ID constructor reads an existing row
 * through Load. Save and Delete each run in their own transaction and roll back on failure. Delete
 * and QueryEditmode go through a DataRowLocker, so the row changes only under the edit lock, and a
 * granted lock reloads the fields first.
 */
using System;
using System.Collections;

using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;
using Fenvito.Globalization;

namespace Fenvito.Customizing
{
	/// <summary>
	/// Ein Datensatz der Tabelle Synapse.
	/// </summary>
	public class Synapse : ILockableDatensatz, IDatensatz, IDatabaseRow
	{
		// *** Private Members ***
		private DB_Connection dbConn;
		private User user;
		private bool isnew;
		private bool deleted;
		private bool modified;
		private DataRowLocker rowVersionInfo;

		public int SynapseID;
		public bool bEnabled;
		public string aModul = "Neu";
		public string aFormular = "";
		public string aMethode = "";
		public string aPfad = "";
		public string aKlasse = "";
		public string aBeschreibung = "";

		private DataRowLocker CreateRowVersionInfo()
		{
			// Uses ID, so it must be called only after SynapseID is set, as both constructors and
			// Load do.
			return new DataRowLocker(user, "synapse", "SynapseID", ID);
		}

		/// <summary>
		/// Legt einen neuen Datensatz an.
		/// </summary>
		public Synapse(User user)
		{
			try
			{
				this.user = user;
				dbConn = user.Datenbankverbindung;
				// The row exists in the table from here on, before any Save; Reject deletes it
				// again while it is still marked new.
				SynapseID = dbConn.NextAvailableID("Synapse", "SynapseID");
				dbConn.nonquery("insert into Synapse (SynapseID) values (" + SynapseID + ")", new Parameter[0]);
				rowVersionInfo = CreateRowVersionInfo();
				isnew = true;
				modified = true;
			}
			catch(Exception)
			{
				dbConn.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Lädt einen vorhandenen Datensatz.
		/// </summary>
		public Synapse(User user, int SynapseID)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
			this.SynapseID = SynapseID;
			Load();
		}

		/// <summary>
		/// Legt eine Kopie der übergebenen Synapse als neuen Datensatz an.
		/// </summary>
		public Synapse(Synapse aktSynapse) : this(aktSynapse.user)
		{
			aModul = aktSynapse.aModul;
			aFormular = aktSynapse.aFormular;
			aMethode = aktSynapse.aMethode;
			aPfad = aktSynapse.aPfad;
			aKlasse = aktSynapse.aKlasse;
			aBeschreibung = aktSynapse.aBeschreibung;
			bEnabled = aktSynapse.bEnabled;
			Save();
		}

		private void Load()
		{
			IList row = dbConn.getSingleRow("select aModul, aFormular, aMethode, aPfad, aKlasse, aBeschreibung, bEnabled from Synapse where SynapseID=" + SynapseID, new Parameter[0]);
			if(row == null)
				throw new ApplicationException(Sprachtools.Translate("Der Datensatz \"{0}\" konnte nicht gefunden werden", SynapseID));

			aModul = row[0].ToString();
			aFormular = row[1].ToString();
			aMethode = row[2].ToString();
			aPfad = row[3].ToString();
			aKlasse = row[4].ToString();
			aBeschreibung = row[5].ToString();
			// Only the stored text "1" counts as enabled; any other value gives false.
			bEnabled = row[6].ToString() == "1";
			rowVersionInfo = CreateRowVersionInfo();
		}

		public int ID
		{
			get { return SynapseID; }
		}

		public bool IsNew
		{
			get { return isnew; }
		}

		public bool Modified
		{
			get { return modified; }
		}

		public void SetModified()
		{
			modified = true;
		}

		public bool Deleted
		{
			get { return deleted; }
		}

		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();
				dbConn.nonquery("update Synapse set  aModul='" + DbTools.Escape(aModul) +
					"',aFormular='" + DbTools.Escape(aFormular) +
					"',aMethode='" + DbTools.Escape(aMethode) +
					"',aPfad='" + DbTools.Escape(aPfad) +
					"',aKlasse='" + DbTools.Escape(aKlasse) +
					"',aBeschreibung='" + DbTools.Escape(aBeschreibung) +
					"', bEnabled=" + bEnabled +
					" where SynapseID=" + SynapseID, new Parameter[0]);
				dbConn.Commit();
				// Clearing isnew means a later Reject no longer deletes the row.
				isnew = false;
				modified = false;
			}
			catch(Exception)
			{
				dbConn.Rollback();
				throw;
			}
		}

		public void Delete()
		{
			// Throws an ApplicationException naming the other user if someone else holds the edit
			// lock, so nothing is deleted then.
			QueryEditmode();
			try
			{
				dbConn.BeginTransaction();
				dbConn.nonquery("delete from Synapse where SynapseID=" + SynapseID, new Parameter[0]);
				dbConn.Commit();
				deleted = true;
			}
			catch(Exception)
			{
				dbConn.Rollback();
				// Any failure, whatever its cause, is reported as the synapse being in use.
				throw new ApplicationException(Sprachtools.Translate("Die Synapse kann nicht gelöscht werden sie wird bereits verwendet!"));
			}
		}

		public void Reject()
		{
			if(isnew)
				Delete();
			modified = false;
		}

		public bool QueryEditmode()
		{
			try
			{
				if(rowVersionInfo.QueryEditmode())
				{
					// Reloads once the lock is granted, so edits start from the stored values
					// rather than from fields read earlier.
					Load();
					return true;
				}
				return false;
			}
			catch(EditmodeFailedException ex)
			{
				throw new ApplicationException(Sprachtools.Translate("Die Synapse kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", ex.User.VollName));
			}
		}

		public void LeaveEditmode()
		{
			rowVersionInfo.LeaveEditmode();
		}

		public bool Editiermodus
		{
			get { return rowVersionInfo.Editiermodus; }
		}
	}
}
