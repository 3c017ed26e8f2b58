using Benutzerverwaltung;

namespace LagerModul
{
	/// <summary>Entry point to the stock structure.</summary>
	public static class LagerManager
	{
		/// <summary>The storage place with this ID.</summary>
		public static LagerPlatz GetLagerPlatz(User user, int lagerPlatzID)
		{
			return new LagerPlatz(user, lagerPlatzID);
		}
	
		/// <summary>The area of the place; null if the place has none.</summary>
		public static LagerBereich GetLagerBereichByLagerplatzID(User user, int lagerplatzID)
		{
			return GetLagerPlatz(user, lagerplatzID).LagerBereich;
		}
}
}
