using WindowsControlLibrary;
using Benutzerverwaltung;

namespace ProjektModul.Ressourcen
{
	/// <summary>
	/// Die Ressourcen (Mitarbeiter oder Leiharbeiter mit Sollstunden) eines Projekts, einer
	/// Aufgabe oder einer Person, aus der Tabelle projektressourcen.
	/// </summary>
	public class RessourcenListen
	{
		public static RessourcenCollection GetProjektRessourcenListe(int projektID)
		{
			return Laden("projektID = @id", new Parameter("id", projektID));
		}

		public static RessourcenCollection GetAufgabenRessourcenListe(int aufgabenID)
		{
			return Laden("aufgabenID = @id", new Parameter("id", aufgabenID));
		}

		/// <summary>Die Ressourcen eines Mitarbeiters (persID) oder eines Leiharbeiters (leihArbID).</summary>
		public static RessourcenCollection GetPersonalRessourcenListe(int persID, int leihArbID)
		{
			if (persID != 0)
				return Laden("persID = @id", new Parameter("id", persID));
			return Laden("leihArbID = @id", new Parameter("id", leihArbID));
		}

		private static RessourcenCollection Laden(string bedingung, Parameter parameter)
		{
			RessourcenCollection liste = new RessourcenCollection();
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM projektressourcen WHERE " + bedingung, parameter))
			{
				while (rd.Read())
					liste.Add(new Ressource(rd));
			}
			return liste;
		}
	}
}
