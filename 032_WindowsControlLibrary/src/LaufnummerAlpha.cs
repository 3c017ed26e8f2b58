using System.Collections;
using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>
	/// The running number of a new record: one above the highest numeric number in the table's
	/// number column ("1" in an empty table). Non-numeric numbers that users typed are passed over.
	/// </summary>
	public class LaufnummerAlpha
	{
		private readonly string nummer;

		public LaufnummerAlpha(NummerTyp typ, string tabelle, string spalte)
		{
			long max = 0;
			IList werte = User.Current.Datenbankverbindung.getSingleColumn("SELECT " + spalte + " FROM " + tabelle);
			foreach (object wert in werte)
			{
				long n;
				if (wert != null && long.TryParse(wert.ToString().Trim(), out n) && n > max)
					max = n;
			}
			nummer = (max + 1).ToString();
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
