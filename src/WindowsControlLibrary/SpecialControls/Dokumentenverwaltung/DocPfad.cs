using Benutzerverwaltung;

namespace WindowsControlLibrary.SpecialControls.Dokumentenverwaltung
{
	/// <summary>
	/// The tenant's document folders (the first row of table Dokumentenpfade): a record's documents
	/// lie in a subfolder named by its ID.
	/// </summary>
	public class DocPfad
	{
		private readonly User user;

		public DocPfad(User user)
		{
			this.user = user;
		}

		private string Pfad(string spalte)
		{
			return user.Datenbankverbindung.gettext("SELECT " + spalte + " FROM Dokumentenpfade ORDER BY ID LIMIT 1") ?? "";
		}

		/// <summary>The folder of the documents that belong to no module of their own.</summary>
		public string Allgemein { get { return Pfad("Allgemein"); } }

		public string Kunde { get { return Pfad("Kunden"); } }

		public string Lieferanten { get { return Pfad("Lieferanten"); } }

		public string Artikel { get { return Pfad("Artikel"); } }

		/// <summary>The folder of the operations' documents.</summary>
		public string PPS_AG { get { return Pfad("PPS_AG"); } }

		/// <summary>The folder of the production orders' documents.</summary>
		public string PPS_Fertigung { get { return Pfad("PPS_Fertigung"); } }

		public string Projekte { get { return Pfad("Projekte"); } }

		public string Leihpersonal { get { return Pfad("Leiharbeiter"); } }

		public string Personal { get { return Pfad("Personal"); } }

		/// <summary>The folder of the production resources' documents.</summary>
		public string PPS_Ressourcen { get { return Pfad("PPS_Ressourcen"); } }
	}
}
