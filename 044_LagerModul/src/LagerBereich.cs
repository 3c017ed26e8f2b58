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

		public LagerTyp LagerTyp { get { return lagerTyp; } }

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
	}
}
