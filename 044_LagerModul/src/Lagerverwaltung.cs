using System;
using System.Collections;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace LagerModul
{
	/// <summary>
	/// Stock and open orders of an article, as production planning reads them; and the stock
	/// bookings' warning state: a booking that would leave too little stock leaves a WarnCode in
	/// LetzteWarnung; callers that accept the warning set LagerbestandsWarnungIgnorieren, and
	/// TrotzdemAusnahmeWerfen makes it an error all the same.
	/// </summary>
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

		/// <summary>Stock and committed quantity of a variant (in one location, or all with null).</summary>
		public static LagerInfo GetLagerInfo(ArtikelModul.Artikel artikel, Lager lager)
		{
			LagerInfo info = GetLagerInfo(artikel.VariantenID, lager);
			info.Verfügt = Convert.ToDecimal(User.Current.Datenbankverbindung.gettext(
				"SELECT IFNULL(SUM(fpMenge),0) FROM lagerplanung WHERE ePlanungstyp=@t AND VariantenID=@v",
				new Parameter("t", (int)LagerplanungsTyp.Reserviert), new Parameter("v", artikel.VariantenID)), System.Globalization.CultureInfo.InvariantCulture);
			return info;
		}

		/// <summary>Stock of a variant (in one location, or in all with null).</summary>
		public static LagerInfo GetLagerInfo(int artikelID, Lager lager)
		{
			LagerInfo info = new LagerInfo();
			string sql = "SELECT IFNULL(SUM(fpMenge),0) FROM lagerplatz WHERE ArtikelID=@a";
			if (lager != null)
				sql += " AND LagerOrtID=@l";
			info.Bestand = Convert.ToDecimal(User.Current.Datenbankverbindung.gettext(sql, new Parameter("a", artikelID), new Parameter("l", lager == null ? 0 : lager.ID)), System.Globalization.CultureInfo.InvariantCulture);
			return info;
		}

		/// <summary>The article's open purchase-order positions (remaining quantity above 0), latest delivery first is left to the caller.</summary>
		public static ArrayList GetBestellungenInfos(int artikelID, string bezeichnung, int lagerID, DateTime ab)
		{
			ArrayList ret = new ArrayList();
			using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT aBelegnummer, dateLieferdatum, dateBestaetigt, fpWarenrest FROM bestellungartikelpositionen WHERE ArtikelID=@a AND fpWarenrest>0 AND (dateLieferdatum IS NULL OR dateLieferdatum>=@ab) ORDER BY dateLieferdatum",
				new Parameter("a", artikelID), new Parameter("ab", ab)))
			{
				while (rd.Read())
				{
					BestellungenInfo bi = new BestellungenInfo();
					bi.Belegnummer = rd.GetString("aBelegnummer");
					bi.DateLieferdatum = rd.GetDateTime("dateLieferdatum");
					bi.DateBestätigt = rd.GetDateTime("dateBestaetigt");
					bi.WarenrestVKE = rd.GetDecimal("fpWarenrest");
					ret.Add(bi);
				}
			}
			return ret;
		}
	}
}
