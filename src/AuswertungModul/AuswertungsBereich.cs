using WindowsControlLibrary;

namespace AuswertungModul
{
	/// <summary>
	/// Which bookings the reports evaluate (column auswertungeinrichtung.eAuswertungsBereich):
	/// those of closed sessions (Journal, eStapelKennzeichen 1), of open sessions (Stapel, 0), or
	/// all.
	/// </summary>
	public class AuswertungsBereich : EnumWrapper
	{
		public static readonly AuswertungsBereich Journal = new AuswertungsBereich(0, "Journal");
		public static readonly AuswertungsBereich Stapel = new AuswertungsBereich(1, "Stapel");
		public static readonly AuswertungsBereich Alle = new AuswertungsBereich(2, "Journal und Stapel");

		private AuswertungsBereich(int id, string bezeichnung) : base(id, bezeichnung)
		{
		}

		public static AuswertungsBereich GetByID(int id)
		{
			return (AuswertungsBereich)GetByID(typeof(AuswertungsBereich), id);
		}

		public static AuswertungsBereich[] GetValues()
		{
			return (AuswertungsBereich[])GetValues(typeof(AuswertungsBereich));
		}
	}
}
