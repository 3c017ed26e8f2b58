using System;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;
using ProjektModul;

namespace ProjektModul
{
	/// <summary>
	/// Klasse für die Planwerte der Projekte
	/// </summary>
	public class ProjektPlanung
	{
		private Projekt projekt;					// aktuelles Projekt
		private int jahr;							// geplantes Jahr
		private int planungsID;						// ID der Planungszeile

		private decimal materialkosten;				// Geplante Materialkosten	
		private decimal personalkosten;				// Geplante Personalkosten

		private User user;							// aktueller Benutzer. Verbindung wird mit User.Current.Datenbankverbindung erfragt.
		private DB_Connection dbConn;				// Datenbankverbindung

		/// <summary>
		/// Setting a cost writes the old and new value to the project history before the field
		/// changes; with no project, only the field is set.
		/// </summary>
		public decimal Materialkosten
		{
			set
			{
				if(projekt != null) projekt.History.OnUpdateValue("Materialkosten", materialkosten, value);
				materialkosten = value;
			}
			get {return materialkosten;}
		}

		public decimal Personalkosten
		{
			set
			{
				if(projekt != null) projekt.History.OnUpdateValue("Personalkosten", personalkosten, value);
				personalkosten = value;
			}
			get {return personalkosten;}
		}

		public int Planungsjahr 
		{
			get {return jahr;}

		}


		/// <summary>
		/// Legt eine neue Planzeile für das aktuelle Jahr an.
		/// </summary>
		/// <param name="projekt">Das Projekt, für das die Planung angelegt werden soll.</param>
		public ProjektPlanung(Projekt projekt)
		{
			// Inserts a row with only ID, year and project; the costs stay unset in the database
			// until Save writes them.
			this.projekt = projekt;
			jahr = DateTime.Now.Year;
			user = User.Current;
			dbConn = User.Current.Datenbankverbindung;
			
			try
			{
				dbConn.BeginTransaction();

				// The next ID is fetched inside the same transaction as the insert, so a failed
				// insert rolls both back.
				planungsID = dbConn.NextAvailableID("projektPlanung", "projektPlanungID");

				dbConn.InsertValues("projektPlanung",
					new Parameter("projektPlanungID", planungsID),
					new Parameter("jahr", jahr),
					new Parameter("projektID", projekt.ID));

				dbConn.Commit();
			}
			catch(Exception)
			{
				dbConn.Rollback();
				throw;
			}			
		}

		/// <summary>
		/// Loads the plan row for this project and year; when none exists, a new row is created and
		/// then saved with the requested year.
		/// </summary>
		public ProjektPlanung(Projekt projekt, int jahr)
		{
			this.projekt = projekt;
			this.jahr = jahr;
			user = User.Current;
			dbConn = User.Current.Datenbankverbindung;
			
			try
			{
				string cmd = "SELECT * FROM projektplanung WHERE projektID = " + projekt.ID + " AND Jahr = " + jahr;

				using(IDataReaderEx reader = dbConn.getResultReaderEx(cmd))
				{
					if(reader.Read() == false)
					{
						// The nested constructor inserts its row with the current year and
						// commits; Save below then overwrites the year with the requested one and
						// stores zero costs.
						planungsID = new ProjektPlanung(projekt).planungsID;
						this.jahr = jahr;
						Save();
					}
					else
					{
						// Only the first matching row is read; further rows for the same project
						// and year are ignored.
						planungsID = reader.GetInt32("projektplanungID");
						materialkosten = reader.GetDecimal("fpMaterialkosten");
						personalkosten = reader.GetDecimal("fpPersonalkosten");
					}
				}			
			}
			catch(Exception)
			{
				dbConn.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Kopier Konstruktor
		/// </summary>
		/// <param name="planung"></param>
		public ProjektPlanung(ProjektPlanung planung)
		{
			user = planung.user;
			dbConn = planung.dbConn;

			try
			{
				dbConn.BeginTransaction();

				planungsID = dbConn.NextAvailableID("projektPlanung", "projektPlanungID");

				dbConn.InsertValues("projektPlanung",
					new Parameter("projektID", planung.projekt.ID),
					new Parameter("jahr", planung.jahr),
					new Parameter("projektPlanungID", planungsID));
					  
				projekt = planung.projekt;
				jahr = planung.jahr;
				materialkosten = planung.materialkosten;
				personalkosten = planung.personalkosten;	

				dbConn.Commit();
			}
			catch(Exception e)
			{
				// Any failure is rethrown as an ApplicationException that carries only the
				// message.
				dbConn.Rollback(); throw new ApplicationException(e.Message);
			}
		}

		/// <summary>
		/// Methode zur Speicherung des aktuell geladenen Eintrages in der Datenbank.
		/// </summary>
		public void Save()
		{
			// Errors are reported to the user and rolled back, not rethrown, so callers cannot
			// tell whether the save succeeded.
			try
			{
				dbConn.BeginTransaction();
				
				dbConn.UpdateValues("projektplanung", "projektplanungID = " + planungsID,
					new Parameter("projektID", projekt.ID),
					new Parameter("jahr", jahr),
					new Parameter("fpMaterialkosten", materialkosten),
					new Parameter("fpPersonalkosten", personalkosten));

				dbConn.Commit();
			}
			catch(Exception e)
			{
				FenvitoEvents.Notification(e, Sprachtools.Translate("Speicherfehler"));
				dbConn.Rollback();
			}
		}

		/// <summary>
		/// Löscht die Planzeile aus der Datenbank.
		/// </summary>
		public void Delete()
		{
			// Constraint errors are rethrown as ApplicationException; other exceptions pass on
			// unchanged. Either way the transaction is rolled back first.
			try
			{
				dbConn.BeginTransaction();
				dbConn.DeleteRow("ProjektPlanung", "ProjektPlanungID=" + planungsID);
				dbConn.Commit();
			}
			catch(FenvitoConstraintException e)
			{
				dbConn.Rollback();
				throw new ApplicationException(e.Message);
			}
			catch(Exception)
			{
				dbConn.Rollback();
				throw;
			}
		}	
	}
}
