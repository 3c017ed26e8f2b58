using Benutzerverwaltung;
using WindowsControlLibrary;

namespace LagerModul
{
	/// <summary>A storage area of a location (table lagerbereich).</summary>
	public class LagerBereich
	{
		private readonly User user;
		private int id;
		private int lagerOrtID;
		private string bezeichnung = "";
		private LagerTyp lagerTyp = LagerTyp.Normal;
		private Lager lager;

		public LagerBereich(User user, int id)
		{
			this.user = user;
			this.id = id;
			using (DataReaderEx rd = user.Datenbankverbindung.getResultReaderEx("SELECT * FROM lagerbereich WHERE LagerbereichID=@id", new Parameter("id", id)))
			{
				if (!rd.Read())
					throw new FenvitoRecordNotFoundException();
				lagerOrtID = rd.GetNullsafeInt("LagerOrtID");
				bezeichnung = rd.GetString("aBez");
				lagerTyp = LagerTyp.GetByID(rd.GetNullsafeInt("eTyp")) ?? LagerTyp.Normal;
			}
		}

		public int ID { get { return id; } }

		public string Bezeichnung { get { return bezeichnung; } }

		/// <summary>The area's name, as a list shows the area (022's supplied articles).</summary>
		public override string ToString()
		{
			return bezeichnung;
		}

		public LagerTyp LagerTyp { get { return lagerTyp; } }

		/// <summary>Location and area, e.g. "Hauptlager / Halle 1".</summary>
		public string FullName
		{
			get { return Lager == null ? bezeichnung : Lager.Bezeichnung + " / " + bezeichnung; }
		}

		/// <summary>The location the area belongs to.</summary>
		public Lager Lager
		{
			get
			{
				if (lager == null && lagerOrtID != 0)
					lager = new Lager(user, lagerOrtID);
				return lager;
			}
		}
	
		/// <summary>The area's default place (its first place if none is set); a place is created for an area without one.</summary>
		public LagerPlatz DefaultLagerPlatz
		{
			get
			{
				DB_Connection db = user.Datenbankverbindung;
				string platz = db.gettext("SELECT IFNULL(DefaultLagerplatzID, (SELECT MIN(LagerplatzID) FROM lagerplatz WHERE LagerbereichID=@id)) FROM lagerbereich WHERE LagerbereichID=@id", new Parameter("id", id));
				int platzID;
				if (!int.TryParse(platz, out platzID) || platzID == 0)
				{
					platzID = db.InsertValues_ID("lagerplatz", new Parameter("LagerbereichID", id), new Parameter("LagerOrtID", DB_Connection.NullsafeInt(lagerOrtID)));
					db.UpdateValues("lagerbereich", "LagerbereichID=" + id, new Parameter("DefaultLagerplatzID", platzID));
				}
				return new LagerPlatz(user, platzID);
			}
		}

		/// <summary>The area of this kind (the standard one for Normal); it is created if there is none, in a location of its name.</summary>
		internal static LagerBereich GetOderAnlegen(LagerTyp typ, bool standard)
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			string bereich = db.gettext("SELECT MIN(LagerbereichID) FROM lagerbereich WHERE eTyp=@t AND bStandard=@s",
				new Parameter("t", typ.ID), new Parameter("s", standard));
			int bereichID;
			if (!int.TryParse(bereich, out bereichID) || bereichID == 0)
				bereichID = db.InsertValues_ID("lagerbereich", new Parameter("LagerOrtID", db.InsertValues_ID("LagerOrt", new Parameter("aBez", typ.Bezeichnung))), new Parameter("eTyp", typ.ID), new Parameter("bStandard", standard), new Parameter("aBez", typ.Bezeichnung));
			return new LagerBereich(User.Current, bereichID);
		}
}
}
