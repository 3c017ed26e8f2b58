using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>Maps the names of a lookup table to their keys.</summary>
	public class DataTableMap
	{
		private readonly string tabelle;
		private readonly string idSpalte;
		private readonly string nameSpalte;

		public DataTableMap(string tabelle, string idSpalte, string nameSpalte)
		{
			this.tabelle = tabelle;
			this.idSpalte = idSpalte;
			this.nameSpalte = nameSpalte;
		}

		/// <summary>The key of the row with the name; 0 when there is none.</summary>
		public int GetID(string name)
		{
			return DB_Connection.DBToInt(User.Current.Datenbankverbindung.gettext(
				"SELECT " + idSpalte + " FROM " + tabelle + " WHERE " + nameSpalte + "=@name", new Parameter("name", name)));
		}
	}
}
