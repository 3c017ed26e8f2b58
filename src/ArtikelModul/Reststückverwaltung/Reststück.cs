using Benutzerverwaltung;
using WindowsControlLibrary;

namespace ArtikelModul.Reststückverwaltung
{
	/// <summary>A remnant of an article left from production (table reststuecke).</summary>
	public class Reststück
	{
		private int id;

		private Reststück()
		{
		}

		/// <summary>
		/// A new remnant of the article (stored by Save), without a quantity yet; with
		/// nummerVergeben it gets the next free remnant number, otherwise none (a placeholder).
		/// </summary>
		public Reststück(Artikel artikel, bool nummerVergeben)
		{
			VariantenID = artikel.VariantenID;
			MengePPS = new WertEinheit(0m, artikel.BasisArtikel == null ? null : artikel.BasisArtikel.PPSEinheit);
			if (nummerVergeben)
				Reststücknummer = (System.Convert.ToInt32(User.Current.Datenbankverbindung.gettext(
					"SELECT COUNT(*) FROM reststuecke WHERE aReststuecknummer<>''")) + 1).ToString();
		}

		/// <summary>The stored remnant with this ID.</summary>
		public static Reststück Load(int id)
		{
			using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM reststuecke WHERE ReststueckID=@id", new Parameter("id", id)))
			{
				if (!rd.Read())
					throw new FenvitoRecordNotFoundException();
				Reststück r = new Reststück();
				r.id = id;
				r.Reststücknummer = rd.GetString("aReststuecknummer");
				r.VariantenID = rd.GetNullsafeInt("VariantenID");
				r.LagerEinzelobjektID = rd.GetNullsafeInt("LagerEinzelobjektID");
				r.FertigungsauftragpositionID = rd.GetNullsafeInt("FapID");
				r.lagerPlatzID = rd.GetNullsafeInt("LagerplatzID");
				r.MengePPS = new WertEinheit(rd.GetDecimal("fpMengePPS"), Einheiten.GetEinheitByID(rd.GetNullsafeInt("fpMengePPSWE")));
				return r;
			}
		}

		private int lagerPlatzID;

		public int ID { get { return id; } }
		public string Reststücknummer { get; set; } = "";
		public int VariantenID { get; set; }
		public int LagerEinzelobjektID { get; set; }
		public int FertigungsauftragpositionID { get; set; }
		/// <summary>The remnant's quantity in the article's production unit.</summary>
		public WertEinheit MengePPS { get; set; }

		/// <summary>The place the remnant lies on (null: none).</summary>
		public LagerModul.LagerPlatz LagerPlatz
		{
			get { return lagerPlatzID == 0 ? null : LagerModul.LagerManager.GetLagerPlatz(User.Current, lagerPlatzID); }
			set { lagerPlatzID = value == null ? 0 : value.ID; }
		}

		/// <summary>Stores the remnant (a new one is inserted).</summary>
		public void Save()
		{
			Parameter[] ps = new Parameter[]
			{
				new Parameter("aReststuecknummer", Reststücknummer ?? ""),
				new Parameter("VariantenID", VariantenID),
				new Parameter("LagerEinzelobjektID", LagerEinzelobjektID),
				new Parameter("FapID", FertigungsauftragpositionID),
				new Parameter("LagerplatzID", lagerPlatzID),
				new Parameter("fpMengePPS", MengePPS == null ? 0m : MengePPS.Wert),
				new Parameter("fpMengePPSWE", MengePPS == null || MengePPS.AktEinheit == null ? 0 : MengePPS.AktEinheit.ID)
			};
			DB_Connection db = User.Current.Datenbankverbindung;
			if (id == 0)
				id = db.InsertValues_ID("reststuecke", ps);
			else
				db.UpdateValues("reststuecke", "ReststueckID=" + id, ps);
		}
	}
}
