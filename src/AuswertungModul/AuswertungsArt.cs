using WindowsControlLibrary;

namespace AuswertungModul
{
	/// <summary>
	/// How the reports show their figures (column auswertungeinrichtung.eAuswertungsArt): for the
	/// chosen periods only, or accumulated from the start of the fiscal year. The IDs follow the
	/// order of the settings window's list (its index is stored).
	/// </summary>
	public class AuswertungsArt : EnumWrapper
	{
		public static readonly AuswertungsArt Periode = new AuswertungsArt(0, "Periode");
		public static readonly AuswertungsArt Kumuliert = new AuswertungsArt(1, "Kumuliert");

		private AuswertungsArt(int id, string bezeichnung) : base(id, bezeichnung)
		{
		}

		public static AuswertungsArt GetByID(int id)
		{
			return (AuswertungsArt)GetByID(typeof(AuswertungsArt), id);
		}

		public static AuswertungsArt[] GetValues()
		{
			return (AuswertungsArt[])GetValues(typeof(AuswertungsArt));
		}
	}
}
