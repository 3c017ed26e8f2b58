using Benutzerverwaltung;

namespace LagerModul
{
	/// <summary>The stores of the tenant.</summary>
	public static class Lager
	{
		/// <summary>The store of customer-supplied material (created if there is none).</summary>
		public static LagerBereich GetKundenbeistellLager(User user)
		{
			return LagerBereich.GetOderAnlegen(LagerTyp.Kundenbeistelllager, false);
		}
	}
}
