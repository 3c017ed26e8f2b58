using System;
using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A running number of a kind of record (name), kept in table laufnummer: the next number is
	/// the last saved one counted up (its trailing digits, keeping their width), skipping numbers
	/// already in the record table's number column; the first is "1".
	/// </summary>
	public class LaufnummerAlpha
	{
		private readonly string name;
		private readonly string tabelle;
		private readonly string spalte;
		private string nummer;

		public LaufnummerAlpha(string name, string tabelle, string spalte)
		{
			this.name = name;
			this.tabelle = tabelle;
			this.spalte = spalte;
			DB_Connection db = User.Current.Datenbankverbindung;
			string letzte = db.gettext("SELECT aLetzteNummer FROM laufnummer WHERE aName=@n", new Parameter("n", name));
			nummer = letzte == null ? "1" : Hochzählen(letzte);
			while (db.gettext("SELECT COUNT(*) FROM " + tabelle + " WHERE " + spalte + "=@nr", new Parameter("nr", nummer)) != "0")
				nummer = Hochzählen(nummer);
		}

		/// <summary>Counts the trailing digits up by one, e.g. "PP0009" gives "PP0010", "A" gives "A1".</summary>
		private static string Hochzählen(string nr)
		{
			int i = nr.Length;
			while (i > 0 && char.IsDigit(nr[i - 1]))
				i--;
			string ziffern = nr.Substring(i);
			if (ziffern == "")
				return nr + "1";
			string neu = (decimal.Parse(ziffern) + 1).ToString();
			return nr.Substring(0, i) + neu.PadLeft(ziffern.Length, '0');
		}

		/// <summary>Whether numbers of this kind may hold letters.</summary>
		public void SetAllowAlpha(string name, bool allow)
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			if (db.gettext("SELECT COUNT(*) FROM laufnummer WHERE aName=@n", new Parameter("n", name)) == "0")
				db.InsertValues("laufnummer", new Parameter("aName", name), new Parameter("bAlpha", allow));
			else
				db.nonquery("UPDATE laufnummer SET bAlpha=@a WHERE aName=@n", new Parameter("a", allow), new Parameter("n", name));
		}

		/// <summary>The number proposed for the next record.</summary>
		public string Nummer
		{
			get { return nummer; }
		}

		/// <summary>Saves the number as the last one used.</summary>
		public void Save(string nummer)
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			if (db.gettext("SELECT COUNT(*) FROM laufnummer WHERE aName=@n", new Parameter("n", name)) == "0")
				db.InsertValues("laufnummer", new Parameter("aName", name), new Parameter("aLetzteNummer", nummer));
			else
				db.nonquery("UPDATE laufnummer SET aLetzteNummer=@nr WHERE aName=@n", new Parameter("nr", nummer), new Parameter("n", name));
		}
	}
}
