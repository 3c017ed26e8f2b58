using Benutzerverwaltung;
using WindowsControlLibrary;

namespace LagerModul
{
	/// <summary>The stock settings (table lagereinrichtung): the standard storage place.</summary>
	public class LagerEinrichtung
	{
		private int standardlagerID;

		private LagerEinrichtung()
		{
		}

		public static LagerEinrichtung GetEinrichtung()
		{
			LagerEinrichtung e = new LagerEinrichtung();
			string id = User.Current.Datenbankverbindung.gettext("SELECT StandardlagerplatzID FROM lagereinrichtung LIMIT 1");
			int.TryParse(id, out e.standardlagerID);
			return e;
		}

		/// <summary>
		/// The standard storage place; where none is set, the default place of the standard storage
		/// area (both created if there are none), as the callers fall back on it.
		/// </summary>
		public LagerPlatz Standardlager
		{
			get { return standardlagerID == 0 ? LagerBereich.GetOderAnlegen(LagerTyp.Normal, true).DefaultLagerPlatz : LagerManager.GetLagerPlatz(User.Current, standardlagerID); }
		}
	}
}
