using System.Collections;
using Benutzerverwaltung;
using Fenvito.Dal.Schema;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Running numbers of records: the next number is one above the highest number already in the
	/// table's number column ("1" in an empty table). Since the numbers are counted from the rows
	/// themselves, setting or releasing a number needs nothing stored besides the record.
	/// </summary>
	public class Laufnummer
	{
		public static string GetLaufendeNummer(string name, Table tabelle, Column spalte)
		{
			long max = 0;
			IList werte = User.Current.Datenbankverbindung.getSingleColumn("SELECT " + spalte.ColumnName + " FROM " + tabelle.TableName);
			foreach (object wert in werte)
			{
				long n;
				if (wert != null && long.TryParse(wert.ToString().Trim(), out n) && n > max)
					max = n;
			}
			return (max + 1).ToString();
		}

		/// <summary>The number is taken by the record saved with it.</summary>
		public static void SetNummer(string nummer, string name)
		{
		}

		/// <summary>The number is free again once its record's row is gone.</summary>
		public static void LöscheNummer(string name, int nummer)
		{
		}
	}
}
