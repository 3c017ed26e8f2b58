using Benutzerverwaltung;
using WindowsControlLibrary;

namespace LagerModul
{
	/// <summary>A storage location (table LagerOrt).</summary>
	public class Lager
	{
		private int id;
		private string bezeichnung = "";

		public Lager(User user, int id)
		{
			this.id = id;
			using (DataReaderEx rd = user.Datenbankverbindung.getResultReaderEx("SELECT * FROM LagerOrt WHERE LagerOrtID=@id", new Parameter("id", id)))
			{
				if (!rd.Read())
					throw new FenvitoRecordNotFoundException();
				bezeichnung = rd.GetString("aBez");
			}
		}

		public int ID { get { return id; } }

		public string Bezeichnung { get { return bezeichnung; } }
	
		/// <summary>The area of customer-supplied material (created if there is none).</summary>
		public static LagerBereich GetKundenbeistellLager(User user)
		{
			return LagerBereich.GetOderAnlegen(LagerTyp.Kundenbeistelllager, false);
		}
}
}
