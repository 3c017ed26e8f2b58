using Benutzerverwaltung;

namespace LagerModul
{
	/// <summary>Looks up stores and places.</summary>
	public static class LagerManager
	{
		/// <summary>The store of the place; null if the place has none.</summary>
		public static LagerBereich GetLagerBereichByLagerplatzID(User user, int lagerplatzID)
		{
			return new LagerPlatz(lagerplatzID).LagerBereich;
		}
	}
}
