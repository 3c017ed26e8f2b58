using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>The tenant's general settings (table FenvitoEinrichtung, one row).</summary>
	public class FenvitoEinrichtung
	{
		/// <summary>Decimal places shown for quantities.</summary>
		public int MengenangabenNKS = 2;

		/// <summary>Decimal places at least shown for quantities in lists (no column holds it).</summary>
		public int MengenAnzeigeMinNKS = 2;

		/// <summary>Decimal places of unit prices.</summary>
		public int EinzelpreiseNKS = 2;

		/// <summary>Decimal places of currency amounts.</summary>
		public int WährungsangabenNKS = 2;

		/// <summary>The remote-support program started from the help menu.</summary>
		public string FernsteuerungsExecutable = "";
		/// <summary>Decimal places of quantities in production planning's displays.</summary>
		public int MengenAngabenNKS_PPS = 2;
		/// <summary>Decimal places of unit prices in production planning.</summary>
		public int EinzelpreiseNKS_PPS = 2;
		/// <summary>Decimal places of times (hours, minutes) in production planning.</summary>
		public int ZeitangabenNKS = 2;

		/// <summary>The larger of the decimal places of quantities (general, production planning).</summary>
		public int MengenAngabenMaxNKS
		{
			get { return System.Math.Max(MengenangabenNKS, MengenAngabenNKS_PPS); }
		}

		/// <summary>The settings of the logged-in user's tenant; the defaults while the table has no row.</summary>
		public static FenvitoEinrichtung GetEinrichtung()
		{
			FenvitoEinrichtung e = new FenvitoEinrichtung();
			using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT MengenangabenNKS, MengenAngabenNKS_PPS, EinzelpreiseNKS_PPS, ZeitangabenNKS, WaehrungsangabenNKS FROM FenvitoEinrichtung LIMIT 1"))
			{
				if (rd.Read())
				{
					e.MengenangabenNKS = rd.GetInt32("MengenangabenNKS");
					e.MengenAngabenNKS_PPS = rd.GetInt32("MengenAngabenNKS_PPS");
					e.EinzelpreiseNKS_PPS = rd.GetInt32("EinzelpreiseNKS_PPS");
					e.ZeitangabenNKS = rd.GetInt32("ZeitangabenNKS");
					e.WährungsangabenNKS = rd.GetInt32("WaehrungsangabenNKS");
				}
			}
			return e;
		}
	}
}
