using System;
using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A record's running number. Built with a table and column it draws the next free number
	/// (the highest stored number plus one); built with a number it just holds that number.
	/// </summary>
	public class LaufnummerAlpha
	{
		private readonly string nummer;

		/// <param name="name">The name of the number range.</param>
		/// <param name="tabelle">The table that stores the numbers.</param>
		/// <param name="spalte">The column that stores the numbers.</param>
		public LaufnummerAlpha(string name, string tabelle, string spalte)
		{
			nummer = User.Current.Datenbankverbindung.gettext(
				"SELECT IFNULL(MAX(CAST(" + spalte + " AS SIGNED)),0)+1 FROM " + tabelle);
		}

		public LaufnummerAlpha(string nummer)
		{
			this.nummer = nummer;
		}

		public string Nummer
		{
			get { return nummer; }
		}

		public override string ToString()
		{
			return nummer;
		}
	}
}
