namespace LagerModul
{
	/// <summary>Stock bookings' warning state: a booking that would leave too little stock leaves a
	/// WarnCode in LetzteWarnung; callers that accept the warning set LagerbestandsWarnungIgnorieren, and
	/// TrotzdemAusnahmeWerfen makes it an error all the same.</summary>
	public static class Lagerverwaltung
	{
		/// <summary>The warnings a booking can leave in LetzteWarnung.</summary>
		public enum WarnCode
		{
			Keine = 0,
			LagerBestandNull = 1,
			LagerBestandNullKorrigiert = 2,
			NachMindestbestand = 3,
			NachNullStellen = 4
		}

		public static bool LagerbestandsWarnungIgnorieren;
		public static bool TrotzdemAusnahmeWerfen;
		public static int LetzteWarnung;
		public static string LetzterArtikel = "";

		/// <summary>Stock of a variant (in one location, or all with null).</summary>
		public static decimal Bestand(ArtikelModul.Artikel artikel, Lager lager)
		{
			return GetLagerInfo(artikel, lager).Bestand;
		}

		/// <summary>Stock, ordered and committed quantity of a variant (in one location, or all with null).</summary>
		public static LagerInfo GetLagerInfo(ArtikelModul.Artikel artikel, Lager lager)
		{
			LagerInfo info = new LagerInfo();
			string sql = "SELECT IFNULL(SUM(lp.fpMenge),0) FROM lagerplatz lp WHERE lp.ArtikelID=" + artikel.VariantenID;
			if (lager != null)
				sql += " AND lp.LagerOrtID=" + lager.ID;
			info.Bestand = System.Convert.ToDecimal(Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(sql), System.Globalization.CultureInfo.InvariantCulture);
			info.Verfügt = System.Convert.ToDecimal(Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
				"SELECT IFNULL(SUM(fpMenge),0) FROM lagerplanung WHERE ePlanungstyp=" + (int)LagerplanungsTyp.Reserviert + " AND VariantenID=" + artikel.VariantenID), System.Globalization.CultureInfo.InvariantCulture);
			return info;
		}
	}
}
