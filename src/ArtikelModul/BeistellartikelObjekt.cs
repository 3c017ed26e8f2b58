using System.Collections;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace ArtikelModul
{
	/// <summary>An article supplied to an operation (table beistellartikel): quantity and surcharge (euro or percent).</summary>
	[System.Serializable]
	public class BeistellartikelObjekt
	{
		public int ID { get; set; }
		[field: System.NonSerialized]
		public Artikel Artikel { get; set; }
		public decimal Menge { get; set; }
		public decimal Zuschlag { get; set; }
		/// <summary>0: Zuschlag in euro per piece, 1: in percent.</summary>
		public int ZuschlagEinheit { get; set; }
		/// <summary>The row is not stored yet.</summary>
		public bool IsNew { get; set; }
		/// <summary>The text of the supplied article (the article's description if none is set).</summary>
		public string Bezeichnung
		{
			get { return bezeichnung != "" || Artikel == null ? bezeichnung : Artikel.Bezeichnung; }
			set { bezeichnung = value ?? ""; }
		}
		private string bezeichnung = "";
		/// <summary>The storage place the article is taken from, or null.</summary>
		[field: System.NonSerialized]
		public LagerModul.LagerPlatz Ausgangslagerplatz { get; set; }
		/// <summary>The storage place the article goes to, or null.</summary>
		[field: System.NonSerialized]
		public LagerModul.LagerPlatz Ziellagerplatz { get; set; }
		/// <summary>The supplied article's second number.</summary>
		public string Artikelnummer2 { get; set; } = "";
		/// <summary>The unit the quantity is counted in.</summary>
		public string Einheit { get; set; } = "";

		/// <summary>
		/// Value of the supplied quantity at the article's cost price with the surcharge: euro per
		/// piece (ZuschlagEinheit 0) or percent (1); EP 10, Zuschlag 2 €, Menge 3 give 36.
		/// </summary>
		public decimal Kosten
		{
			get
			{
				switch (ZuschlagEinheit)
				{
					case 0:
						return (Artikel.EP + Zuschlag) * Menge;
					case 1:
						return Artikel.EP * ((Zuschlag / 100) + 1) * Menge;
					default:
						return 0;
				}
			}
		}

		/// <summary>The supplied articles of the operation with this key.</summary>
		public static ArrayList GetBeistellartikelZuArbeitsgang(int arbeitsgangID)
		{
			ArrayList liste = new ArrayList();
			using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM beistellartikel WHERE ArbeitsgangID=@ag ORDER BY BeistellartikelID", new Parameter("ag", arbeitsgangID)))
			{
				while (rd.Read())
				{
					BeistellartikelObjekt b = new BeistellartikelObjekt();
					b.ID = rd.GetInt32("BeistellartikelID");
					b.Artikel = Artikel.Load(rd.GetInt32("VariantenID"));
					b.Menge = rd.GetDecimal("fpMenge");
					b.Zuschlag = rd.GetDecimal("fpZuschlag");
					b.ZuschlagEinheit = rd.GetInt32("eZuschlagEinheit");
					b.bezeichnung = rd.GetString("aBezeichnung");
					int platz = rd.GetNullsafeInt("LagerplatzID");
					b.Ausgangslagerplatz = platz == 0 ? null : LagerModul.LagerManager.GetLagerPlatz(User.Current, platz);
					liste.Add(b);
				}
			}
			return liste;
		}

		/// <summary>Writes the row for the operation; a new operation (or a new row) gets a new row.</summary>
		public void Save(int arbeitsgangID, int kopieNummer, bool isNew)
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			Parameter[] werte = {
				new Parameter("ArbeitsgangID", arbeitsgangID), new Parameter("iKopieNummer", kopieNummer),
				new Parameter("VariantenID", Artikel == null ? 0 : Artikel.ID), new Parameter("fpMenge", Menge),
				new Parameter("fpZuschlag", Zuschlag), new Parameter("eZuschlagEinheit", ZuschlagEinheit),
				new Parameter("aBezeichnung", bezeichnung), new Parameter("LagerplatzID", Ausgangslagerplatz == null ? 0 : Ausgangslagerplatz.ID) };
			if (isNew || ID == 0)
				ID = db.InsertValues_ID("beistellartikel", werte);
			else
				db.nonquery("UPDATE beistellartikel SET ArbeitsgangID=@ArbeitsgangID, iKopieNummer=@iKopieNummer, VariantenID=@VariantenID, fpMenge=@fpMenge, fpZuschlag=@fpZuschlag, eZuschlagEinheit=@eZuschlagEinheit, aBezeichnung=@aBezeichnung, LagerplatzID=@LagerplatzID WHERE BeistellartikelID=@id",
					new Parameter("ArbeitsgangID", arbeitsgangID), new Parameter("iKopieNummer", kopieNummer),
					new Parameter("VariantenID", Artikel == null ? 0 : Artikel.ID), new Parameter("fpMenge", Menge),
					new Parameter("fpZuschlag", Zuschlag), new Parameter("eZuschlagEinheit", ZuschlagEinheit), new Parameter("aBezeichnung", bezeichnung),
					new Parameter("LagerplatzID", Ausgangslagerplatz == null ? 0 : Ausgangslagerplatz.ID), new Parameter("id", ID));
		}

		public void Delete()
		{
			User.Current.Datenbankverbindung.nonquery("DELETE FROM beistellartikel WHERE BeistellartikelID=@id", new Parameter("id", ID));
		}
	}
}
