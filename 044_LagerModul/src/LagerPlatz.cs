using Benutzerverwaltung;
using WindowsControlLibrary;

namespace LagerModul
{
	/// <summary>A storage place (table lagerplatz) of a store (LagerBereich).</summary>
	public class LagerPlatz
	{
		private readonly int id;
		private readonly int lagerOrtID;

		public LagerPlatz(int id)
		{
			this.id = id;
			string ort = User.Current.Datenbankverbindung.gettext("SELECT LagerOrtID FROM lagerplatz WHERE LagerplatzID=@id", new Parameter("id", id));
			int.TryParse(ort, out lagerOrtID);
		}

		public int ID
		{
			get { return id; }
		}

		/// <summary>The store the place belongs to; null without one.</summary>
		public LagerBereich LagerBereich
		{
			get { return lagerOrtID == 0 ? null : new LagerBereich(lagerOrtID); }
		}
	}
}
