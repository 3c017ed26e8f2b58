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
				r.MengePPS = rd.GetDecimal("fpMengePPS");
				return r;
			}
		}

		public int ID { get { return id; } }
		public string Reststücknummer { get; set; } = "";
		public int VariantenID { get; set; }
		public int LagerEinzelobjektID { get; set; }
		public int FertigungsauftragpositionID { get; set; }
		public decimal MengePPS { get; set; }
	}
}
