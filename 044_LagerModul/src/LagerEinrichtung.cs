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

		/// <summary>The standard storage place (null if none is set).</summary>
		public LagerPlatz Standardlager
		{
			get { return standardlagerID == 0 ? null : LagerManager.GetLagerPlatz(User.Current, standardlagerID); }
		}
	}
}
