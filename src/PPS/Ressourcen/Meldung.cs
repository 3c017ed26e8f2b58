/*
 * Represents one machine message row of MaschinenMeldung for a resource, together with its
 * persistence and queries. Each instance takes the current user's database connection in its
 * constructor, so a logged-in user is required. Meldung(int) loads a row. SaveNewMeldung and
 * UpdateMeldung check for conflicting messages before inserting or updating, and
 * AktuelleMeldungAbschließen ends a running message. Every list query starts from the private
 * GetAlleMeldungen(int), which reads all messages of a resource joined with Personal; the public
 * queries then filter that list in memory by type or date. Each write runs in its own transaction;
 * a failure is rolled back and rethrown as ApplicationException.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using WindowsControlLibrary;
using Fenvito.Globalization;

namespace PPS.Ressourcen
{

	/// <summary>
	/// Zusammenfassung für Meldung.
	/// </summary>
	public class Meldung
	{
		Benutzerverwaltung.User user = null;
		/// <summary>
		/// Connection of the user who was current at construction; used by all instance reads and
		/// writes.
		/// </summary>
		DB_Connection dbConn = null;

		/// <summary>
		/// Stays 0 for a new message until Save stores the ID of the inserted row.
		/// </summary>
		int meldungID;
		int bearbeiterID;
		int ressourcenheaderID;
		/// <summary>
		/// Cached full name of the editor; Load fills it from the join, otherwise Bearbeiter
		/// fetches it on first access.
		/// </summary>
		string bearbeiter = null;
		PPS.Enumerations.MeldungsTyp meldTyp;
		FenvitoDate datetimeVon = null;
		FenvitoDate datetimeBis = null;
		string bemerkung;

		public int MeldungID { get { return this.meldungID; } }
		/// <summary>
		/// When no name is cached, queries Personal for first and last name of bearbeiterID and
		/// caches the result; setting BearbeiterID afterwards does not clear the cache.
		/// </summary>
		public string Bearbeiter { get { return this.bearbeiter ?? (this.bearbeiter = this.dbConn.gettext("SELECT CONCAT(aVName,' ',aName) FROM Personal WHERE PersID=" + this.bearbeiterID)); } }
		public int BearbeiterID { get { return this.bearbeiterID; } set { this.bearbeiterID = value; } }
		public int RessourcenHeaderID { get { return this.ressourcenheaderID; } set { this.ressourcenheaderID = value; } }
		public PPS.Enumerations.MeldungsTyp MeldungsTyp { get { return this.meldTyp; } set { this.meldTyp = value; } }
		public string Bemerkung { get { return this.bemerkung; } set { this.bemerkung = value; } }
		public FenvitoDate DatetimeVon { get { return this.datetimeVon; } set { this.datetimeVon = value; } }
		public FenvitoDate DatetimeBis { get { return this.datetimeBis; } set { this.datetimeBis = value; } }

		public Meldung()
		{
			this.user = Benutzerverwaltung.User.Current;
			this.dbConn = user.Datenbankverbindung;

			// New messages default to the current user as editor.
			this.bearbeiterID = user.ID;
		}

		/// <summary>
		/// The chained constructor already sets the connection and editor; Load then overwrites all
		/// fields from the row except meldungID.
		/// </summary>
		public Meldung(int id) : this()
		{

			this.meldungID = id;
			this.bearbeiterID = user.ID;

			this.Load(id);
		}

		void Load(int id)
		{
			// The inner join with Personal means a message whose PersID has no Personal row is
			// reported as not found.
			string sql = @"SELECT mm.*,p.aName,p.aVName FROM MaschinenMeldung mm,Personal p WHERE mm.MeldungsID = " + id + " AND p.PersID = mm.PersID";

			using(IDataReaderEx rd = this.dbConn.getResultReaderEx(sql))
			{
				if(!rd.Read())
					throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Daten wurden nicht gefunden"));

				Load(rd, this);
			}
		}

		/// <summary>
		/// Shared by the instance loader and GetAlleMeldungen: it copies one reader row into the
		/// given object and returns that object. MeldungsID is not read here, so callers set
		/// meldungID themselves.
		/// </summary>
		static Meldung Load(IDataReaderEx rd, Meldung meldung)
		{
			meldung.RessourcenHeaderID = rd.GetNullsafeInt("RessourcenHeaderID");
			meldung.bearbeiterID = rd.GetNullsafeInt("PersID");
			meldung.datetimeVon = rd.GetFenvitoDate("datetimeVon");

			if(rd.GetFenvitoDate("datetimeBis") == null)
			{	
				meldung.datetimeBis = null;
			}
			else
			{
				meldung.datetimeBis = rd.GetFenvitoDate("datetimeBis");
			}

			meldung.bemerkung = rd.GetString("aBeschreibung");
			// eTyp is read as an integer and mapped to the type object through
			// MeldungsTyp.GetByID.
			meldung.meldTyp = PPS.Enumerations.MeldungsTyp.GetByID(rd.GetInt32("eTyp"));
			// Fills the name cache from the joined columns, so Bearbeiter needs no extra query.
			meldung.bearbeiter = rd.GetString("aVName") + " " + rd.GetString("aName");

			return meldung;
		}

		/// <summary>
		/// Inserts a new row and stores the generated key in meldungID; within this class only
		/// SaveNewMeldung calls it.
		/// </summary>
		void Save()
		{
			try
			{
				this.dbConn.BeginTransaction();

				this.meldungID = this.dbConn.InsertValues_ID("MaschinenMeldung",
					new Parameter("RessourcenHeaderID", this.RessourcenHeaderID),
					new Parameter("PersID", this.bearbeiterID),
					new Parameter("datetimeVon", this.datetimeVon),
					new Parameter("datetimeBis", this.datetimeBis),
					new Parameter("aBeschreibung", this.bemerkung),
					new Parameter("eTyp", this.meldTyp));

				this.dbConn.Commit();
			}
			catch(Exception e)
			{
				this.dbConn.Rollback();
				// Callers receive only the message text of the original exception, wrapped in an
				// ApplicationException.
				throw new ApplicationException(e.Message);
			}
		}

		public void Delete()
		{
			try
			{
				this.dbConn.BeginTransaction();

				// Deletes by MeldungID, so on an object that was never saved the condition is
				// MeldungsID = 0.
				this.dbConn.DeleteRow("MaschinenMeldung", "MeldungsID = " + this.MeldungID);

				this.dbConn.Commit();
			}
			catch(Exception ex)
			{
				this.dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// Writes all fields back to the row identified by meldungID; used by UpdateMeldung and
		/// AktuelleMeldungAbschließen.
		/// </summary>
		void Update()
		{
			try
			{
				this.dbConn.BeginTransaction();

				this.dbConn.UpdateValues("MaschinenMeldung", "MeldungsID = " + this.meldungID,
					new Parameter("ressourcenheaderID", this.RessourcenHeaderID),
					new Parameter("PersID", this.bearbeiterID),
					new Parameter("datetimeVon", this.datetimeVon),
					new Parameter("datetimeBis", this.datetimeBis),
					new Parameter("aBeschreibung", this.bemerkung),
					new Parameter("eTyp", this.meldTyp));

				this.dbConn.Commit();
			}
			catch(Exception e)
			{
				this.dbConn.Rollback();
				throw new ApplicationException(e.Message);
			}
		}

		public void AktuelleMeldungAbschließen()
		{
			// Loads all messages of this object's resource, not just this object, and looks for
			// one that has started and is still running.
			ArrayList meldungen = GetAlleMeldungen(this.RessourcenHeaderID);
			if(meldungen.Count == 0) 
				return;

			foreach(Meldung meldung in meldungen)
			{
				if(meldung.DatetimeVon < Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime())
				{
					// A message counts as running if it has no end or ends in the future; its end
					// is then set to the database's current time. Example: started yesterday,
					// ending tomorrow, so its end becomes now.
					if(meldung.DatetimeBis == null || meldung.DatetimeBis > Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime())
					{
						meldung.DatetimeBis = new FenvitoDate(Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime());
						meldung.Update();

						GetAlleMeldungen(this.RessourcenHeaderID);

						// Only the first running message, in the order the query returns them, is
						// ended.
						return;
					}
				}
			}
		}

		/// <summary>
		/// Updates and persists the passed message, not this instance.
		/// </summary>
		public void UpdateMeldung(Meldung meld, int persID, FenvitoDate bis, FenvitoDate von, string bemerkung, PPS.Enumerations.MeldungsTyp meldungsTyp)
		{
			meld.BearbeiterID = persID;
			meld.DatetimeVon = von;
			meld.DatetimeBis = bis;
			meld.Bemerkung = bemerkung;
			meld.MeldungsTyp = meldungsTyp;

			// For Wartung and Reparatur, any other Wartung or Reparatur message that overlaps von
			// to bis on the same resource blocks the update; the message itself is excluded by
			// comparing IDs.
			if(meld.MeldungsTyp == PPS.Enumerations.MeldungsTyp.Wartung || meld.MeldungsTyp == PPS.Enumerations.MeldungsTyp.Reparatur)
			{
				string err = "Meldung konnte nicht angelegt werden, da in diesem Zeitraum bereits eine andere Aktion liegt.";
				ArrayList tmpMeldungen = new ArrayList();
				tmpMeldungen = GetMeldungen(PPS.Enumerations.MeldungsTyp.Wartung, von, bis, meld.RessourcenHeaderID);
				if(tmpMeldungen.Count > 0)
				{
					foreach(Meldung tmpMeld in tmpMeldungen)
					{
						if(tmpMeld.MeldungID != meld.MeldungID)
							throw new ArgumentException(err);
					}
				}
				tmpMeldungen = GetMeldungen(PPS.Enumerations.MeldungsTyp.Reparatur, von, bis, meld.RessourcenHeaderID);
				if(tmpMeldungen.Count > 0)
				{
					foreach(Meldung tmpMeld in tmpMeldungen)
					{
						if(tmpMeld.MeldungID != meld.MeldungID)
							throw new ArgumentException(err);
					}
				}
			}
			meld.Update();
		}


		/// <summary>
		/// Builds a message with the current user's connection, validates it against the existing
		/// messages of ressID and inserts it.
		/// </summary>
		public static void SaveNewMeldung(int ressID, int PersID, FenvitoDate von, FenvitoDate bis, string bemerkung, PPS.Enumerations.MeldungsTyp meldTyp)
		{
			Meldung meldung = new Meldung();
			meldung.RessourcenHeaderID = ressID;
			meldung.BearbeiterID = PersID;
			meldung.DatetimeVon = von;
			meldung.DatetimeBis = bis;
			meldung.Bemerkung = bemerkung;
			meldung.MeldungsTyp = meldTyp;

			// A new Wartung or Reparatur must not overlap any existing Wartung or Reparatur in von
			// to bis; no message is excluded, since the new one has no ID yet.
			if(meldung.MeldungsTyp == PPS.Enumerations.MeldungsTyp.Wartung || meldung.MeldungsTyp == PPS.Enumerations.MeldungsTyp.Reparatur)
			{
				string err = "Meldung konnte nicht angelegt werden, da in diesem Zeitraum bereits eine andere Aktion liegt.";
				if(GetMeldungen(PPS.Enumerations.MeldungsTyp.Wartung, von, bis, ressID).Count > 0)
					throw new ArgumentException(err);
				if(GetMeldungen(PPS.Enumerations.MeldungsTyp.Reparatur, von, bis, ressID).Count > 0)
					throw new ArgumentException(err);
			}
			else
			{
				//Es wird verifiert, dass keine offene Aktion vorliegt
				foreach(Meldung meld in GetAlleMeldungen(ressID))
				{
					// An open message of any type, one without an end, blocks creating a message
					// of any other type.
					if(meld.DatetimeBis == null)
						throw new Exception(Sprachtools.Translate("Meldung konnte nicht angelegt werden da eine andere Meldung noch nicht abgeschlossen wurde."));
				}
			}

			meldung.Save();
		}

		/// <summary>
		/// Reads all messages of the resource through the current user's connection, in database
		/// order; MeldungsID is set here because the shared loader skips it.
		/// </summary>
		static ArrayList GetAlleMeldungen(int ressID)
		{
			ArrayList tmpAl = new ArrayList();

			string sql = @"SELECT mm.*,p.aName,p.aVName FROM MaschinenMeldung mm JOIN Personal p ON p.PersID = mm.PersID WHERE mm.RessourcenHeaderID =" + ressID;
			using(IDataReaderEx iRd = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				while(iRd.Read())
				{
					Meldung meldung = new Meldung();
					meldung.meldungID = iRd.GetInt32("MeldungsID");
					tmpAl.Add(Load(iRd, meldung));
				}
			}
			return tmpAl;
		}

		public static ArrayList GetMeldungen(PPS.Enumerations.MeldungsTyp meldTyp, int ressID)
		{
			ArrayList tmpAl = new ArrayList();

			// A null type returns every message unfiltered.
			if(meldTyp == null)
			{
				return GetAlleMeldungen(ressID);				
			}
			else
			{
				foreach(Meldung meldung in GetAlleMeldungen(ressID))
				{
					if(meldung.MeldungsTyp == meldTyp)
					{
						tmpAl.Add(meldung);
					}
				}
			}
			return tmpAl;
		}

		/// <summary>
		/// Keeps messages that start at or after von; a null von returns all messages.
		/// </summary>
		public static ArrayList GetAlleMeldungen(FenvitoDate von, int ressID)
		{
			ArrayList tmpAl = new ArrayList();

			foreach(Meldung m in GetAlleMeldungen(ressID))
			{
				FenvitoDate tmpvon = m.DatetimeVon;
				FenvitoDate tmpbis = m.DatetimeBis;

				if(von != null)
				{
					if(von <= m.DatetimeVon)
					{
						tmpAl.Add(m);
					}	
				}
				else
				{
					tmpAl.Add(m);
				}			
			}
			return tmpAl;
		}

		/// <summary>
		/// Overlap filter. With both bounds, a message matches if bis falls within it, von falls
		/// within it, or it lies entirely inside the range. Example: a range of 5 to 10 matches a
		/// message from 8 to 12 (von lies inside it) and one from 6 to 7 (it lies inside the
		/// range). With only one bound, a message matches if it ends at or after von, or starts at
		/// or before bis.
		/// </summary>
		public static ArrayList GetMeldungen(PPS.Enumerations.MeldungsTyp MeldTyp, FenvitoDate pVon, FenvitoDate pBis, int ressID)
		{
			// Without any bound, the query falls back to the type-only filter.
			if(pVon == null && pBis == null)
				return GetMeldungen(MeldTyp, ressID);

			ArrayList tmpAl = new ArrayList();
			FenvitoDate datumVon;
			FenvitoDate datumBis;

			// A null type tests every message; otherwise the same tests run only on messages of
			// the given type.
			if(MeldTyp == null)
			{
				foreach(Meldung meldung in GetAlleMeldungen(ressID))
				{
					datumVon = meldung.DatetimeVon;
					datumBis = meldung.DatetimeBis;

					if(pVon != null && pBis != null)
					{
						if((pBis >= datumVon && pBis <= datumBis) ||
							(pVon >= datumVon && pVon <= datumBis) ||
							(pVon <= datumVon && pBis >= datumBis))
						{
							tmpAl.Add(meldung);
							continue;
						}
					}

					if(pBis == null && datumBis >= pVon)
					{
						tmpAl.Add(meldung);
					}
					else if(pVon == null && datumVon <= pBis)
					{
						tmpAl.Add(meldung);
					}

				}
			}
			else
			{
				foreach(Meldung meldung in GetAlleMeldungen(ressID))
				{
					if(meldung.MeldungsTyp == MeldTyp)
					{
						datumVon = meldung.DatetimeVon;
						datumBis = meldung.DatetimeBis;

						if(pVon != null && pBis != null)
						{
							if((pBis >= datumVon && pBis <= datumBis) ||
								(pVon >= datumVon && pVon <= datumBis) ||
								(pVon <= datumVon && pBis >= datumBis))
							{
								tmpAl.Add(meldung);
								continue;
							}
						}

						if(pBis == null && datumBis >= pVon)
						{
							tmpAl.Add(meldung);
						}
						else if(pVon == null && datumVon <= pBis)
						{
							tmpAl.Add(meldung);
						}

					}
				}
			}
			return tmpAl;
		}

		/// <summary>
		/// Returns an open message of the type at once. Otherwise it returns the one with the
		/// latest end. The first closed message found becomes the candidate without any date check;
		/// later ones replace it only if they end later and their end date is not after the
		/// database's current date.
		/// </summary>
		public static Meldung GetLastMeldung(PPS.Enumerations.MeldungsTyp meldTyp, int ressID)
		{
			Meldung lastMeldung = null;

			foreach(Meldung meldung in GetAlleMeldungen(ressID))
			{
				if(meldung.MeldungsTyp == meldTyp)
				{
					if(meldung.DatetimeBis == null)
						return meldung;

					if(lastMeldung == null)
						lastMeldung = meldung;
					else
					{
						if(meldung.DatetimeBis > lastMeldung.DatetimeBis)
						{
							DateTime tmpbis = meldung.DatetimeBis.Date;
							if(tmpbis.Date <= Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate())
								lastMeldung = meldung;
						}
					}
					
				}

			}
			return lastMeldung;
		}
	}
}
