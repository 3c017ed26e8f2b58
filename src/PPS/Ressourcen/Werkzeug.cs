using System.Collections;
using Benutzerverwaltung;
using PPS.Kalkulation;
using PPS.Planung.Technologien.Zeitplanung;
using PPS.Stammdaten;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;

namespace PPS.Ressourcen
{
	/// <summary>
	/// A tool as a resource: its row in Werkzeug and its header in RessourcenHeader (TypID
	/// Werkzeug), whose RessourcenID is the tool's WerkzeugID, the ID the order positions of a tool
	/// carry. No part of the first commit holds it; RessourcenFactory creates it for a header of
	/// that type. Like every resource a detail record (number, name, note, costs, kept on its
	/// header); a stored tool is edited under the lock of its header row.
	/// </summary>
	public class Werkzeug : AbstractDetaildatensatz, IRessourcenInterface, ILockableDatensatz
	{
		private int id;
		private int headerID;
		private bool modified;
		private int werkbereichID;
		private Werkbereich werkbereich;

		/// <summary>
		/// The query of the order's tools that are out of service, with the columns of
		/// Maschine.GetSQLarchivierteRessourcen. A tool has no date it is taken out of service, so the
		/// query finds none.
		/// </summary>
		public static string GetSQLarchivierteRessourcen(int fertigungsauftragsID)
		{
			return "SELECT rh.ressourcenheaderid, rh.ressourcenid AS ressourcenid, rh.anummer, rh.abezeichnung, fap.apositionsnummer, rh.typid, '' AS agbez, '' AS aarbeitsgangnummer FROM fertigungsauftragsposition fap JOIN ressourcenheader rh ON rh.ressourcenid = fap.komponentenid AND rh.typid = " + (int)StrukturTyp.Werkzeug + " WHERE 1 = 0 AND fap.auftragid = " + fertigungsauftragsID;
		}

		/// <summary>A new tool with the next tool number (as a new team takes its own); Save gives it its header row.</summary>
		public Werkzeug() : this(false)
		{
			nummer = new LaufnummerAlpha("Werkzeug", "RessourcenHeader", "aNummer", "TypID = " + (int)StrukturTyp.Werkzeug).Nummer;
		}

		/// <summary>The empty fields a new tool starts with and a loaded one reads into (no number is drawn).</summary>
		private Werkzeug(bool geladen)
		{
			nummer = "";
			bezeichnung = "";
			bemerkung = "";
			matchCode = "";
			kostenobjekt = new Kostenobjekt();
		}

		private void Lesen(IDataReaderEx dr)
		{
			bezeichnung = dr.GetNullsafeString("aBezeichnung") ?? "";
			bemerkung = dr.GetNullsafeString("aBemerkung") ?? "";
			werkbereichID = dr.GetInt32("werkbereichID");
			kostenobjekt.KostenTA = dr.GetDecimal("fpKostenTA");
			kostenobjekt.KostenTSMasch = dr.GetDecimal("fpKostenTSMasch");
		}

		public Werkzeug(int id) : this(true)
		{
			this.id = id;
			using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT h.* FROM Werkzeug w JOIN RessourcenHeader h ON h.RessourcenHeaderID = w.RessourcenHeaderID WHERE w.WerkzeugID = @id AND h.TypID = @typ",
				new Parameter("id", id), new Parameter("typ", (int)StrukturTyp.Werkzeug)))
			{
				if (dr.Read())
				{
					headerID = dr.GetInt32("RessourcenHeaderID");
					nummer = dr.GetString("aNummer");
					Lesen(dr);
				}
			}
		}

		/// <summary>The tool with this number (its header's aNummer).</summary>
		public Werkzeug(string nummer) : this(true)
		{
			using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT h.*, w.WerkzeugID FROM Werkzeug w JOIN RessourcenHeader h ON h.RessourcenHeaderID = w.RessourcenHeaderID WHERE h.aNummer = @nr AND h.TypID = @typ",
				new Parameter("nr", nummer), new Parameter("typ", (int)StrukturTyp.Werkzeug)))
			{
				if (!dr.Read())
					throw new FenvitoRecordNotFoundException();
				id = dr.GetInt32("WerkzeugID");
				headerID = dr.GetInt32("RessourcenHeaderID");
				this.nummer = dr.GetString("aNummer");
				Lesen(dr);
			}
		}

		public int ID { get { return id; } }
		public bool IsNew { get { return id == 0; } }
		public bool Modified { get { return modified; } }
		public void SetModified() { modified = true; }

		public bool IsHumanRessource { get { return false; } }

		/// <summary>The work area the tool is in (read from its header when first asked), or null.</summary>
		public Werkbereich Werkbereich
		{
			get
			{
				if (werkbereich == null && werkbereichID != 0)
					werkbereich = new Werkbereich(werkbereichID);
				return werkbereich;
			}
			set
			{
				werkbereich = value;
				werkbereichID = value == null ? 0 : value.ID;
			}
		}

		public StrukturTyp StrukturTyp { get { return StrukturTyp.Werkzeug; } }
		public int RessourcenHeaderID { get { return headerID; } }
		public override ZeitPlanungObjekt ZeitPlanungObjekt { get { return null; } }
		public override ArrayList AbwesenheitListe { get { return new ArrayList(); } }
		public int SchichtModellSetID { get { return 0; } }

		private DataRowLocker Sperre
		{
			get { return new DataRowLocker(User.Current, "RessourcenHeader", "RessourcenHeaderID", headerID); }
		}

		/// <summary>
		/// Locks a stored tool's header for this user (a new one has nothing to lock yet); another
		/// user's lock refuses with ApplicationException.
		/// </summary>
		public bool QueryEditmode()
		{
			if (headerID == 0)
				return true;
			try
			{
				return Sperre.QueryEditmode();
			}
			catch (EditmodeFailedException ex)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Das Werkzeug kann nicht bearbeitet werden da es bereits von {0} bearbeitet wird", ex.User.VollName));
			}
		}

		public void LeaveEditmode()
		{
			if (headerID != 0)
				Sperre.LeaveEditmode();
		}

		/// <summary>
		/// Writes the tool (a new one gets its header row and its Werkzeug row, whose WerkzeugID its
		/// header takes as RessourcenID) with its work area,
		/// number, name, note and costs, in one transaction; a number another tool has is refused
		/// with ApplicationException and a new tool stays new.
		/// </summary>
		public void Save()
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			bool neu = headerID == 0;
			try
			{
				db.BeginTransaction();
				if (neu)
				{
					headerID = db.InsertValues_ID("RessourcenHeader", new Parameter("TypID", (int)StrukturTyp.Werkzeug));
					id = db.InsertValues_ID("Werkzeug", new Parameter("RessourcenHeaderID", headerID));
					db.UpdateValues("RessourcenHeader", "RessourcenHeaderID = " + headerID, new Parameter("RessourcenID", id));
				}
				db.UpdateValues("RessourcenHeader", "RessourcenHeaderID = " + headerID,
					new Parameter("werkbereichID", Werkbereich == null ? (object)null : Werkbereich.ID),
					new Parameter("aNummer", nummer), new Parameter("aBezeichnung", bezeichnung), new Parameter("aBemerkung", Bemerkung),
					new Parameter("fpKostenTA", kostenobjekt.KostenTA), new Parameter("fpKostenTSMasch", kostenobjekt.KostenTSMasch));
				db.Commit();
			}
			catch (System.Exception ex)
			{
				db.Rollback();
				if (neu)
					headerID = id = 0;
				if (ex is FenvitoDuplicateEntryException)
					throw new System.ApplicationException(Sprachtools.Translate("Die Werkzeugnummer ist bereits vergeben!\nBitte wählen Sie eine andere aus!"));
				throw;
			}
			modified = false;
		}

		/// <summary>Deletes the stored tool (its Werkzeug and header rows) under its lock.</summary>
		public void Delete()
		{
			QueryEditmode();
			User.Current.Datenbankverbindung.DeleteRow("Werkzeug", "WerkzeugID = " + id);
			User.Current.Datenbankverbindung.DeleteRow("RessourcenHeader", "RessourcenHeaderID = " + headerID);
			LeaveEditmode();
		}

		public Kostenobjekt GetNeueKostenAusStamm()
		{
			return kostenobjekt;
		}
	}
}
