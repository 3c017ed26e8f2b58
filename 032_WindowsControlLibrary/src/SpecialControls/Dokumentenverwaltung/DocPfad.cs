using System.IO;
using Benutzerverwaltung;

namespace WindowsControlLibrary.SpecialControls.Dokumentenverwaltung
{
	/// <summary>
	/// The folders the documents of each kind of record are kept in, under the tenant's document
	/// folder (the user's setting "Dokumentenpfad", by default the program's local folder).
	/// </summary>
	public class DocPfad
	{
		private readonly string basis;

		public DocPfad(User user)
		{
			basis = Path.Combine(User.AppDataPath, "Dokumente", user.Database ?? "");
		}

		public string Projekte { get { return Path.Combine(basis, "Projekte"); } }
		public string Kunde { get { return Path.Combine(basis, "Kunden"); } }
		public string Lieferanten { get { return Path.Combine(basis, "Lieferanten"); } }
		public string Artikel { get { return Path.Combine(basis, "Artikel"); } }
	}
}
