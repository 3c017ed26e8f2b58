using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Look-up of the units of measure stored in table einheit; an instance is the list a record
	/// offers (AbstractDetaildatensatz.Einheiten).
	/// </summary>
	public class Einheiten : System.Collections.ArrayList
	{
		private static readonly Einheiten alle = new Einheiten();

		public static Einheiten GetEinheiten()
		{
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

		/// <summary>The unit with this short sign or name (as an import names it), or null.</summary>
		public static Einheit GetEinheitByMatchCode(string matchCode)
		{
			return Lade("SELECT * FROM einheit WHERE aKurzzeichen=@w OR aBez=@w ORDER BY aKurzzeichen<>@w LIMIT 1", matchCode);
		}

		/// <summary>The standard unit of this kind (einheit.eKategorie, the one marked bStandard first), or null.</summary>
		public static Einheit GetStandardEinheit(EinheitKategorie kategorie)
		{
			return Lade("SELECT * FROM einheit WHERE eKategorie=@w ORDER BY bStandard DESC, EinheitID LIMIT 1", kategorie.ID);
		}

		private static Einheit Lade(string sql, object wert)
		{
			using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(sql, new Parameter("w", wert)))
			{
				if (!rd.Read())
					return null;
				return new Einheit(rd.GetInt32("EinheitID"), rd.GetString("aKurzzeichen"), rd.GetString("aBez"),
					EinheitKategorie.GetByID(rd.GetNullsafeInt("eKategorie")), rd.GetDecimal("fpFaktor"));
			}
		}
	}
}
