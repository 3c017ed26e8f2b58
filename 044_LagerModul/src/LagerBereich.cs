using Benutzerverwaltung;
using WindowsControlLibrary;

namespace LagerModul
{
	/// <summary>A store (table LagerOrt) with its kind and the place goods go to by default.</summary>
	public class LagerBereich
	{
		private readonly int id;

		public LagerBereich(int id)
		{
			this.id = id;
		}

		public int ID
		{
			get { return id; }
		}

		/// <summary>The store's default place (its first place if none is set); a place is created for a store without one.</summary>
		public LagerPlatz DefaultLagerPlatz
		{
			get
			{
				DB_Connection db = User.Current.Datenbankverbindung;
				string platz = db.gettext("SELECT IFNULL(DefaultLagerplatzID, (SELECT MIN(LagerplatzID) FROM lagerplatz WHERE LagerOrtID=@id)) FROM LagerOrt WHERE LagerOrtID=@id", new Parameter("id", id));
				int platzID;
				if (!int.TryParse(platz, out platzID) || platzID == 0)
				{
					platzID = db.InsertValues_ID("lagerplatz", new Parameter("LagerOrtID", id));
					db.UpdateValues("LagerOrt", "LagerOrtID=" + id, new Parameter("DefaultLagerplatzID", platzID));
				}
				return new LagerPlatz(platzID);
			}
		}

		/// <summary>The store of this kind (the standard one for Normal); it is created if there is none.</summary>
		internal static LagerBereich GetOderAnlegen(LagerTyp typ, bool standard)
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			string ort = db.gettext("SELECT MIN(LagerOrtID) FROM LagerOrt WHERE eLagerTyp=@t AND bStandard=@s",
				new Parameter("t", (int)typ), new Parameter("s", standard));
			int ortID;
			if (!int.TryParse(ort, out ortID) || ortID == 0)
				ortID = db.InsertValues_ID("LagerOrt", new Parameter("eLagerTyp", (int)typ), new Parameter("bStandard", standard));
			return new LagerBereich(ortID);
		}
	}
}
