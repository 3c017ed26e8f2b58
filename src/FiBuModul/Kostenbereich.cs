using System;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>
	/// A cost area (table kostenbereich): its number, name and overhead factor (fpGKF, which the
	/// PPS costing reads). Cost centres name their area (Kostenstelle.KostenbereichID). A new area
	/// gets its row when it is first saved.
	/// </summary>
	public class Kostenbereich : IDatensatz
	{
		private readonly DB_Connection dbConn;
		private int id;
		private bool modified;

		public int Nummer;
		public string Bezeichnung;
		/// <summary>Gemeinkostenfaktor, the overhead factor of the area.</summary>
		public decimal GKF;

		/// <summary>A new cost area.</summary>
		public Kostenbereich(User user)
		{
			dbConn = user.Datenbankverbindung;
			modified = true;
		}

		public Kostenbereich(User user, int id)
		{
			dbConn = user.Datenbankverbindung;
			using (IDataReaderEx rd = dbConn.getResultReaderEx("SELECT Nummer, aBezeichnung, fpGKF FROM kostenbereich WHERE KostenbereichID=@id",
				new Parameter("id", id)))
			{
				if (!rd.Read())
					throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Der Kostenbereich wurde nicht gefunden."));
				this.id = id;
				Nummer = rd.GetNullsafeInt("Nummer");
				Bezeichnung = rd.GetString("aBezeichnung");
				GKF = rd.GetDecimal("fpGKF");
			}
		}

		public int ID { get { return id; } }

		public bool IsNew { get { return id == 0; } }

		public bool Modified { get { return modified; } }

		public void SetModified()
		{
			modified = true;
		}

		public void Save()
		{
			Parameter[] werte = { new Parameter("Nummer", Nummer), new Parameter("aBezeichnung", Bezeichnung), new Parameter("fpGKF", GKF) };
			if (IsNew)
				id = dbConn.InsertValues_ID("kostenbereich", werte);
			else
				dbConn.nonquery("UPDATE kostenbereich SET Nummer=@Nummer, aBezeichnung=@aBezeichnung, fpGKF=@fpGKF WHERE KostenbereichID=@id",
					werte[0], werte[1], werte[2], new Parameter("id", id));
			modified = false;
		}

		public void Delete()
		{
			dbConn.nonquery("DELETE FROM kostenbereich WHERE KostenbereichID=@id", new Parameter("id", id));
		}
	}
}
