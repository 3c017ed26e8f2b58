/*
 * Rough-planning record for one order, stored as a Grobplanung row plus an ordered list of
 * GrobplanungPosition entries. The constructor that takes an order ID inserts the row at once, so
 * the ID is valid before any Save; the other constructor loads an existing row. Save writes the
 * header fields, then numbers and saves each position in list order, between BeginTransaction and
 * Commit. Reject either reloads a saved record or deletes a new one. The edit-mode members of
 * ILockableDatensatz report no edit mode and do nothing.
 */
using System;
using System.Collections;
using WindowsControlLibrary;
using Fenvito.Globalization;


namespace PPS.Planung.Kapazitätsplanung
{
	public class Grobplanung : WindowsControlLibrary.ILockableDatensatz
	{
		private Benutzerverwaltung.User user;
		private WindowsControlLibrary.DB_Connection dbConn;

		private int grobplanungID;
		private int auftragID;
		private DateTime dateErstelltAn;
		private DateTime dateGeändertAn;
		private DateTime dateVon;
		private DateTime dateBis;
		private Planungstyp planTyp;

		// positions
		private ArrayList positionen = new ArrayList();

		private bool isnew;
		private bool ismodified;

		#region properties
		

		public ArrayList Positionen
		{
			get
			{
				return this.positionen;
			}
			set
			{
				this.positionen = value;
			}
		}


		public DateTime Start
		{
			get
			{
				return this.dateVon;
			}
			set
			{
				this.dateVon = value;
			}
		}

		public DateTime Ende
		{
			get
			{
				return this.dateBis;
			}
			set
			{
				this.dateBis = value;
			}
		}

		public Planungstyp Typ
		{
			get
			{
				return this.planTyp;
			}
			set
			{
				this.planTyp = value;
			}
		}

		public DateTime ErstelltAn
		{
			get
			{
				return this.dateErstelltAn;
			}
			set
			{
				this.dateErstelltAn = value;
			}
		}

		public DateTime GeändertAn
		{
			get
			{
				return this.dateGeändertAn;
			}
			set
			{
				this.dateGeändertAn = value;
			}
		}

		#endregion

		/// <summary>
		/// The row is written immediately with dateVon and dateBis at DateTime.MinValue; ErstelltAn
		/// and GeändertAn stay at default(DateTime) on this instance, although the row holds the
		/// current time.
		/// </summary>
		public Grobplanung(int auftragID, Planungstyp typ)
		{
			this.user = Benutzerverwaltung.User.Current;
			this.dbConn = this.user.Datenbankverbindung;

			this.isnew = true;
			this.ismodified = true;

			this.auftragID = auftragID;
			this.planTyp = typ;


			this.grobplanungID = this.dbConn.InsertValues_ID("grobplanung",
				new Parameter("AuftragID", this.auftragID),
				new Parameter("dateErstelltAn", DateTime.Now),
				new Parameter("dateGeandertAn", DateTime.Now),
				new Parameter("dateVon", DateTime.MinValue),
				new Parameter("dateBis", DateTime.MinValue),
				new Parameter("eTyp", (int)this.planTyp));
		}

		/// <summary>
		/// isnew and ismodified stay false, so Reject on this instance reloads instead of deleting.
		/// </summary>
		public Grobplanung(int grobplanungID)
		{
			this.user = Benutzerverwaltung.User.Current;
			this.dbConn = this.user.Datenbankverbindung;

			this.grobplanungID = grobplanungID;

			this.Load();
		}

		/// <summary>
		/// Overwrites all fields from the database and rebuilds the position list. Throws
		/// FenvitoRecordNotFoundException if the ID has no row.
		/// </summary>
		private void Load()
		{
			string sql = "SELECT AuftragID, dateErstelltAn, dateGeandertAn, dateVon, dateBis, eTYp " +
				"FROM Grobplanung "+
				"WHERE GrPlID = " + this.grobplanungID;
			using (WindowsControlLibrary.DataReaderEx dr = this.dbConn.getResultReaderEx(sql))
			{
				// Datensatz lesen
				if (!dr.Read())
				{
					throw new WindowsControlLibrary.FenvitoRecordNotFoundException(Sprachtools.Translate("Die Grobplanung konnte nicht gefunden werden!"));
				}

				this.auftragID = dr.GetInt32("AuftragID");
				this.dateErstelltAn = dr.GetDateTime("dateErstelltAn");
				this.dateGeändertAn = dr.GetDateTime("dateGeandertAn");
				this.dateVon = dr.GetDateTime("dateVon");
				this.dateBis = dr.GetDateTime("dateBis");
				this.planTyp = (Planungstyp)dr.GetInt32("eTyp");
			}

			// positions
			this.positionen.Clear();
			// Positions are rebuilt in stored PosNr order, matching the numbering Save assigns.
			sql = "SELECT PosID "+
				"FROM GrobplanungPositionen "+
				"WHERE GrPlID = " + grobplanungID + " "+
				"ORDER BY PosNr ASC";
			{
				WindowsControlLibrary.Data.FenvitoDataTable dt = new WindowsControlLibrary.Data.FenvitoDataTable(this.dbConn, sql);
				while(!dt.EOF)
				{
					this.positionen.Add(new PPS.Planung.Kapazitätsplanung.GrobplanungPosition(dt.GetInt32("PosID"), true));
				
					dt.Next();
				}
			}
		}

		#region Properties

		public int ID
		{
			get
			{
				return this.grobplanungID;
			}
		}

		public bool IsNew
		{
			get
			{
				return this.isnew;
			}
		}

		public bool Modified
		{
			get
			{
				return this.ismodified;
			}
		}

		#endregion




		public void SetModified()
		{
			this.ismodified = true;
		}

		/// <summary>
		/// A saved record is reloaded, discarding field and position changes; a new record has its
		/// inserted row deleted.
		/// </summary>
		public void Reject()
		{
			this.ismodified = false;

			if (!this.isnew)
			{
				this.Load();
				this.LeaveEditmode();
			}
			else
			{
				this.Delete();
			}
		}

		/// <summary>
		/// Only the Grobplanung row with this ID is deleted; any failure rolls back and is rethrown
		/// as ApplicationException carrying the original message.
		/// </summary>
		public void Delete()
		{
			try
			{
				this.dbConn.BeginTransaction();

				this.dbConn.DeleteRow("Grobplanung", "GrPlID = " + grobplanungID);

				this.dbConn.Commit();
			}
			catch (Exception ex)
			{
				this.dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen der Grobplanung: {0}", new object[]{ex.Message}));
			}
		}

		public void Save()
		{
			try
			{
				this.dbConn.BeginTransaction();

				// AuftragID and dateErstelltAn are not written; the stored change time becomes
				// now, but the dateGeändertAn field keeps its old value.
				this.dbConn.UpdateValues("Grobplanung",
					"GrPlID = " + grobplanungID,
					new Parameter("dateGeandertAn", DateTime.Now),
					new Parameter("dateVon", this.dateVon),
					new Parameter("dateBis", this.dateBis),
					new Parameter("eTyp", (int)this.planTyp));

								
				// Positions are renumbered from zero in list order; three positions get PosNr 0, 1
				// and 2.
				int i = 0;
				foreach (GrobplanungPosition pos in this.positionen)
				{
					pos.PosNr = i;
					pos.Save();
					i++;
				}

				this.dbConn.Commit();

				// The flags are cleared only after Commit; on failure they keep their previous
				// values.
				this.ismodified = false;
				this.isnew = false;
			}
			catch (Exception ex)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Grobplanung: {0}", new object[]{ex.Message}));
			}
		}

		/// <summary>
		/// Always false, matching Editiermodus; LeaveEditmode is empty.
		/// </summary>
		public bool QueryEditmode()
		{
			return false;
		}

		public bool Editiermodus
		{
			get
			{
				return false;
			}
		}

		public void LeaveEditmode()
		{
			
		}
	}
}
