using System.Collections;
using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>Look-up of the units of measure stored in table einheit; as a list, all of them.</summary>
	public class Einheiten : ArrayList
	{
		/// <summary>All units of table einheit, in the order of their keys.</summary>
		public static Einheiten GetEinheiten()
		{
			Einheiten alle = new Einheiten();
			using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM einheit ORDER BY EinheitID"))
			{
				while (rd.Read())
					alle.Add(new Einheit(rd.GetInt32("EinheitID"), rd.GetString("aKurzzeichen"), rd.GetString("aBezeichnung")));
			}
			return alle;
		}

		/// <summary>The unit with this key, or null.</summary>
		public static Einheit GetEinheitByID(int id)
		{
			return Lade("SELECT * FROM einheit WHERE EinheitID=@w", id);
		}

		/// <summary>The unit with this short sign, or null.</summary>
		public static Einheit GetEinheitByKurzzeichen(string kurzzeichen)
		{
			return Lade("SELECT * FROM einheit WHERE aKurzzeichen=@w", kurzzeichen);
		}

		private static Einheit Lade(string sql, object wert)
		{
			using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(sql, new Parameter("w", wert)))
			{
				if (!rd.Read())
					return null;
				return new Einheit(rd.GetInt32("EinheitID"), rd.GetString("aKurzzeichen"), rd.GetString("aBezeichnung"));
			}
		}
	}
}
