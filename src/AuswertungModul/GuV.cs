/*
 * Holds one profit-and-loss line (amount and label) and one chart selection (period and date
 * range), and inserts them into the guv and diagrammauswahl tables. The constructor empties both
 * tables before anything else, so every new instance starts from empty tables. After that, each
 * Save or SaveGrafik call adds exactly one row. Delete first deletes every entry in
 * GuVPositionenList (each must be a GuV), then deletes rows matching GuVID.
 */
using System.Collections;
using WindowsControlLibrary;
using Benutzerverwaltung;


namespace AuswertungModul
{
	public class GuV : IDatensatz, IDatabaseRow
	{
		DB_Connection dbConn;
		User user;

		public decimal Betrag;
		public IList GuVPositionenList = new ArrayList();
		public int PeriodeID;
		public string dateBeginn;
		public string dateEnde;
		public int GuVID;
		public int GuVPositionID;
		public string Bezeichnung;
		public int Periode;
		public int Jahr;

		#region IDatensatz-Mitglieder
        

		public int ID
		{
			get { return GuVID; }
		}

		private bool deleted = false;
		private bool isNew = false;
		private bool modified = false;

		public bool IsNew
		{
			get { return isNew; }
			set { isNew = value; }
		}

		public void SetModified()
		{
			modified = true;
		}

		public bool Modified
		{
			get { return modified; }
			set { modified = value; }
		}

		public void Delete()
		{
			// An ApplicationException from a child delete or the SQL delete leaves deleted false
			// instead of propagating.
			try
			{
				foreach(GuV guv in GuVPositionenList)
					guv.Delete();

				dbConn.nonquery("Delete  from guv  where GuVID=" + ID);
				deleted = true;
			}
			catch(System.ApplicationException)
			{
				deleted = false;
			}
		}

		public bool Deleted
		{
			get { return deleted; }
			set { deleted = value; }
		}

		#endregion

		public GuV(User user)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
			isNew = true;
			modified = true;

			dbConn.nonquery("delete from guv");
			dbConn.nonquery("delete from diagrammauswahl");
		}
		#region IDataBaseRow-Mitglieder

		/// <summary>
		/// Only a record still marked new is deleted. Modified is cleared in both cases.
		/// </summary>
		public void Reject()
		{
			if(isNew == true)
			{
				isNew = false;
				Delete();
			}
			modified = false;
		}

		public void Save()
		{
			dbConn.InsertValues("guv", new Parameter("fpBetrag", Betrag), new Parameter("aBezeichnung", Bezeichnung));
		}

		public void SaveGrafik()
		{
			dbConn.InsertValues("diagrammauswahl", new Parameter("PeriodeID", PeriodeID), new Parameter("dateBeginn", dateBeginn), new Parameter("dateEnde", dateEnde));
		}

		#endregion
	}
}
