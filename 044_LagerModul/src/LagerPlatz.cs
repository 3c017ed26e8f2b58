using Benutzerverwaltung;
using WindowsControlLibrary;

namespace LagerModul
{
	/// <summary>A storage place (table lagerplatz) of a storage area (LagerBereich).</summary>
	public class LagerPlatz
	{
		private readonly int id;
		private readonly int lagerBereichID;

		public LagerPlatz(int id)
		{
			this.id = id;
			string bereich = User.Current.Datenbankverbindung.gettext("SELECT LagerbereichID FROM lagerplatz WHERE LagerplatzID=@id", new Parameter("id", id));
			int.TryParse(bereich, out lagerBereichID);
		}

		public int ID
		{
			get { return id; }
		}

		/// <summary>The area the place belongs to; null without one.</summary>
		public LagerBereich LagerBereich
		{
			get { return lagerBereichID == 0 ? null : new LagerBereich(User.Current, lagerBereichID); }
		}
	}
}
