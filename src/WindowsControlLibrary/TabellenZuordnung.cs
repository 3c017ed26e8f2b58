using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A value picked from a lookup table (key column and text column): setting the key reads its
	/// text, setting the text looks up its key (0 when the table has no such text).
	/// </summary>
	public class TabellenZuordnung
	{
		private readonly string tabelle;
		private readonly string idSpalte;
		private readonly string nameSpalte;
		private int id;
		private string name = "";

		public TabellenZuordnung(string tabelle, string idSpalte, string nameSpalte)
		{
			this.tabelle = tabelle;
			this.idSpalte = idSpalte;
			this.nameSpalte = nameSpalte;
		}

		public int ID
		{
			get { return id; }
			set
			{
				id = value;
				name = User.Current.Datenbankverbindung.gettext("SELECT " + nameSpalte + " FROM " + tabelle + " WHERE " + idSpalte + "=@id",
					new Parameter("id", value)) ?? "";
			}
		}

		public string Name
		{
			get { return name; }
			set
			{
				name = value ?? "";
				id = DB_Connection.DBToInt(User.Current.Datenbankverbindung.gettext("SELECT " + idSpalte + " FROM " + tabelle + " WHERE " + nameSpalte + "=@name",
					new Parameter("name", name)));
			}
		}
	}
}
