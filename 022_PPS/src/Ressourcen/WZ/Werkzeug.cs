using System.Collections;
using Benutzerverwaltung;
using PPS.Kalkulation;
using PPS.Planung.Technologien.Zeitplanung;
using PPS.Stammdaten;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;

namespace PPS.Ressourcen
{
	/// <summary>
	/// A tool as a resource: its row in RessourcenHeader (TypID Werkzeug). No part of the first
	/// commit holds it; RessourcenFactory creates it for a header of that type.
	/// </summary>
	public class Werkzeug : IRessourcenInterface
	{
		private int id;
		private int headerID;
		private string nummer = "";
		private string bezeichnung = "";
		private bool modified;
		private Kostenobjekt kostenobjekt = new Kostenobjekt();

		/// <summary>
		/// The query of the order's tools that are out of service, with the columns of
		/// Maschine.GetSQLarchivierteRessourcen. A tool here has only its RessourcenHeader row and no
		/// date it is taken out of service, so the query finds none.
		/// </summary>
		public static string GetSQLarchivierteRessourcen(int fertigungsauftragsID)
		{
			return "SELECT rh.ressourcenheaderid, rh.ressourcenid AS ressourcenid, rh.anummer, rh.abezeichnung, fap.apositionsnummer, rh.typid, '' AS agbez, '' AS aarbeitsgangnummer FROM fertigungsauftragsposition fap JOIN ressourcenheader rh ON rh.ressourcenid = fap.komponentenid AND rh.typid = " + (int)StrukturTyp.Werkzeug + " WHERE 1 = 0 AND fap.auftragid = " + fertigungsauftragsID;
		}

		/// <summary>A new tool; Save gives it its header row.</summary>
		public Werkzeug()
		{
		}

		/// <summary>A note on the tool.</summary>
		public string Bemerkung { get; set; } = "";

		private void Lesen(IDataReaderEx dr)
		{
			bezeichnung = dr.GetNullsafeString("aBezeichnung") ?? "";
			Bemerkung = dr.GetNullsafeString("aBemerkung") ?? "";
			kostenobjekt.KostenTA = dr.GetDecimal("fpKostenTA");
			kostenobjekt.KostenTSMasch = dr.GetDecimal("fpKostenTSMasch");
		}

		public Werkzeug(int id)
		{
			this.id = id;
			using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM RessourcenHeader WHERE RessourcenID = @id AND TypID = @typ",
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
		public Werkzeug(string nummer)
		{
			using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM RessourcenHeader WHERE aNummer = @nr AND TypID = @typ",
				new Parameter("nr", nummer), new Parameter("typ", (int)StrukturTyp.Werkzeug)))
			{
				if (!dr.Read())
					throw new FenvitoRecordNotFoundException();
				id = dr.GetInt32("RessourcenID");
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
		public Werkbereich Werkbereich { get; set; }
		public StrukturTyp StrukturTyp { get { return StrukturTyp.Werkzeug; } }
		public int RessourcenHeaderID { get { return headerID; } }
		public Kostenobjekt Kostenobjekt { get { return kostenobjekt; } set { kostenobjekt = value; } }
		public ZeitPlanungObjekt ZeitPlanungObjekt { get { return null; } }
		public ArrayList AbwesenheitListe { get { return new ArrayList(); } }
		public int SchichtModellSetID { get { return 0; } }
		public string Nummer { get { return nummer; } set { nummer = value; } }
		public string Bezeichnung { get { return bezeichnung; } set { bezeichnung = value; } }
		public string MatchCode { get { return ""; } }
		public PPS.Enumerations.Status Status { get { return null; } }

		/// <summary>Editing a tool's header row needs no lock beyond the header's own.</summary>
		public bool QueryEditmode()
		{
			return true;
		}

		public void LeaveEditmode()
		{
		}

		/// <summary>Writes the tool (a new one gets its header row, its key the header's) with its work area, number, name, note and costs.</summary>
		public void Save()
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			if (headerID == 0)
			{
				headerID = db.InsertValues_ID("RessourcenHeader", new Parameter("TypID", (int)StrukturTyp.Werkzeug));
				id = headerID;
				db.UpdateValues("RessourcenHeader", "RessourcenHeaderID = " + headerID, new Parameter("RessourcenID", id));
			}
			db.UpdateValues("RessourcenHeader", "RessourcenHeaderID = " + headerID,
				new Parameter("werkbereichID", Werkbereich == null ? (object)null : Werkbereich.ID),
				new Parameter("aNummer", nummer), new Parameter("aBezeichnung", bezeichnung), new Parameter("aBemerkung", Bemerkung),
				new Parameter("fpKostenTA", kostenobjekt.KostenTA), new Parameter("fpKostenTSMasch", kostenobjekt.KostenTSMasch));
			modified = false;
		}

		public Kostenobjekt GetNeueKostenAusStamm()
		{
			return kostenobjekt;
		}
	}
}
