using System;
using System.Data;
using WindowsControlLibrary;

namespace Betriebskalender.SchichtModell
{
	/// <summary>
	/// Beinhaltet alle Tupel der des Kindes SchichtModellHistorySet im jew. Schichtmodell
	/// </summary>
	public class SchichtModellHistorySet
	{
		/// <summary>
        /// Globale Variablen
		/// </summary>
        public int SchichtModellHistorySetID;
        public int SchichtModellSetID;
		public FenvitoDate Eintrittsdatum;
		public FenvitoDate Austrittsdatum;
		public string Anfangsschicht;
		public int AnfangsschichtID;
		public SchichtModell AktSchichtModell;

		int arbeitsplatzID;


		/// <summary>
		/// Die Objektvariable von Typ User "user" enthält die Informationen des jeweils aufgerufenen Nutzers
		/// </summary>
		private Benutzerverwaltung.User user;

		/// <summary>
		/// Die Objektvariable "dbConn", vom Typ "WindowsControlLibrary.DB_Connection" enthält 
		/// die Datenbankverbindung des aktuellen Nutzers.
		/// </summary>
		private DB_Connection dbConn;

		/// <summary>
		/// Constructor of SchichtModellHistorySet
		/// </summary>
		public SchichtModellHistorySet()
		{
			
		}


		/// <summary>
		/// Methode zum INSERT eines neuen Datensatzes in die DB
		/// Sonderegel:Find previous record, update it.
		/// </summary>
		public void SchichtModellHistorySetSave(int schichtmodellsetID)
		{
			// Connection is taken from the current user on every call, so the current user must be
			// set before saving.
			user = Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;
			// Find previous record and update it with date
			int previousRecord = 0;
			string query = "";
			// Picks the latest entry of this set that starts strictly before the new start date;
			// an entry on the same day is not treated as previous.
			query = "SELECT SchichtmodellhistorysetID FROM SchichtModellHistorySet WHERE SchichtmodellSetID = " + schichtmodellsetID + " AND Eintrittsdatum < '" + Eintrittsdatum.ToString() + "' ORDER BY Eintrittsdatum DESC LIMIT 1";

			using (IDataReaderEx reader = dbConn.getResultReaderEx(query) )
				while (reader.Read())
				{
					// Stays 0 when no earlier entry exists, so the following update then targets
					// SchichtModellHistorySetID = 0.
					previousRecord = reader.GetInt32("SchichtModellHistorySetID");
				}
			
			// Nächste freie ID des neuen Eintrags
			// next available hsID
			int hsID = dbConn.NextAvailableID("SchichtModellHistorySet","SchichtModellHistorySetID"); 

			// Update and prolong the previous record Datum bis
			dbConn.UpdateValues ("SchichtModellHistorySet","SchichtModellHistorySetID = " + previousRecord,
				new Parameter("Austrittsdatum", Eintrittsdatum.Date.AddDays(-1))
				);

			// Insert new record
			dbConn.InsertValues("SchichtModellHistorySet",
				new Parameter("SchichtModellHistorySetID",hsID),
				new Parameter("SchichtmodellsetID", schichtmodellsetID),
				new Parameter("SchichtModellID", AktSchichtModell.ID),
				new Parameter("Eintrittsdatum",Eintrittsdatum),
				new Parameter("Austrittsdatum",Austrittsdatum), 
				new Parameter("ArbeitsplatzID", DB_Connection.NullsafeInt(arbeitsplatzID)),
				new Parameter("AnfangsschichtID", AnfangsschichtID)
				);
		}
		/// <summary>
		/// UPDATE-Methode
		/// </summary>
		public void SchichtModellHistorySetUpdate()
		{
			user = Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;
			try
			{
				// Only this single update runs inside the transaction; an exception is rethrown as
				// ApplicationException carrying just the message.
				dbConn.BeginTransaction(); // in Transaktion packen, wegen SQL-Fehlersuche
				// SchichtModell UPDATE
				dbConn.UpdateValues
					(
					"SchichtModellHistorySet","SchichtModellHistorySetID =" + SchichtModellHistorySetID,
					new Parameter("SchichtModellID", AktSchichtModell.ID), 
					new Parameter("Eintrittsdatum", Eintrittsdatum), 
					new Parameter("Austrittsdatum", Austrittsdatum),
					new Parameter("ArbeitsplatzID", DB_Connection.NullsafeInt(arbeitsplatzID)),
					new Parameter("AnfangsschichtID", AnfangsschichtID)
					);
				dbConn.Commit();
			}
			catch(Exception e)
			{
				try { dbConn.Rollback(); } catch { }
				throw new ApplicationException(e.Message);
			}
		}
		/// <summary>
		/// Stored through DB_Connection.NullsafeInt on save and update, so the int value passes
		/// through that conversion before reaching the column.
		/// </summary>
		public int ArbeitsplatzID
		{
			get { return arbeitsplatzID; }
			set { arbeitsplatzID = value; }
		} 





    }
}
