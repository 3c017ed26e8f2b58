using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>The units of measure of the table einheit.</summary>
	public static class Einheiten
	{
		/// <summary>The unit with the id, or null.</summary>
		public static Einheit GetEinheitByID(int id)
		{
			return Laden("EinheitID=@w", id);
		}

		/// <summary>The unit with the short sign (e.g. "ST", "KG"), or null.</summary>
		public static Einheit GetEinheitByKurzzeichen(string kurzzeichen)
		{
			return Laden("aKurzzeichen=@w", kurzzeichen);
		}

		private static Einheit Laden(string bedingung, object wert)
		{
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT EinheitID,aBezeichnung,aKurzzeichen,fpFaktor FROM einheit WHERE " + bedingung, new Parameter("w", wert)))
			{
				if (!rd.Read())
					return null;
				return new Einheit(rd.GetInt32("EinheitID"), rd.GetString("aBezeichnung"), rd.GetString("aKurzzeichen"), null, rd.GetDecimal("fpFaktor"));
			}
		}
	}
}
