using System;
using System.Collections;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace LagerModul
{
	/// <summary>Stock and open orders of an article, as production planning reads them.</summary>
	public static class Lagerverwaltung
	{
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
