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

		/// <summary>
		/// Refreshes the documents' delivery availability after stock changed. The documents of
		/// this schema keep no availability of their own (it is read from the stock when shown),
		/// so there is nothing to write.
		/// </summary>
		public static void UpdateBelegeLieferbarkeit()
		{
		}

		/// <summary>When false, bookings may also go into a locked location.</summary>
		public static bool LagersperreAktiv = true;

		/// <summary>
		/// Books a quantity of the article into the place: the variant's stock entry on the place
		/// (table lagervariante) grows by it, and the movement is written to lagerbewegung.
		/// </summary>
		public static void Einlagern(ArtikelModul.Artikel artikel, LagerPlatz lagerPlatz, decimal menge, decimal ekp, int ekFaktorID, Bewegungsobjekt bewegungsobjekt, object beleg)
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			if (LagersperreAktiv && lagerPlatz.LagerBereich != null && lagerPlatz.LagerBereich.Lager != null && lagerPlatz.LagerBereich.Lager.Lagersperre)
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Lager {0} ist gesperrt", lagerPlatz.LagerBereich.Lager.Bezeichnung));
			string lv = db.gettext("SELECT LagervarianteID FROM lagervariante WHERE VariantenID=@v AND LagerplatzID=@p", new Parameter("v", artikel.VariantenID), new Parameter("p", lagerPlatz.ID));
			if (lv == null)
				db.InsertValues_ID("lagervariante", new Parameter("VariantenID", artikel.VariantenID), new Parameter("LagerplatzID", lagerPlatz.ID), new Parameter("fpBestand", menge));
			else
				db.nonquery("UPDATE lagervariante SET fpBestand=fpBestand+@m WHERE LagervarianteID=@id", new Parameter("m", menge), new Parameter("id", Convert.ToInt32(lv)));
			db.InsertValues_ID("Lagerbewegung", new Parameter("VariantenID", artikel.VariantenID), new Parameter("LagerplatzID", lagerPlatz.ID), new Parameter("fpMenge", menge), new Parameter("fpEKP", ekp), new Parameter("EKFaktorID", DB_Connection.NullsafeInt(ekFaktorID)), new Parameter("aBewegung", bewegungsobjekt.Bezeichnung), new Parameter("eBereich", (int)bewegungsobjekt.Bereich), new Parameter("dateBuchung", DateTime.Now));
		}

		/// <summary>Books a serial- or batch-tracked stock object: the quantity as above, the object itself into lagereinzelobjekte.</summary>
		public static void Einlagern(ArtikelObjekt artikelObjekt, Bewegungsobjekt bewegungsobjekt, object beleg)
		{
			Einlagern(artikelObjekt.Artikel, artikelObjekt.LagerPlatz, artikelObjekt.LagerObjekt.Menge, artikelObjekt.LagerObjekt.EKP, artikelObjekt.EKFaktorID, bewegungsobjekt, beleg);
			User.Current.Datenbankverbindung.InsertValues_ID("lagereinzelobjekte", new Parameter("VariantenID", artikelObjekt.Artikel.VariantenID), new Parameter("LagerplatzID", artikelObjekt.LagerPlatz.ID),
				new Parameter("aSerial", artikelObjekt.LagerObjekt.Serial), new Parameter("aCharge", artikelObjekt.LagerObjekt.Charge), new Parameter("fpMenge", artikelObjekt.LagerObjekt.Menge));
		}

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
				new Parameter("t", (int)LagerplanungsTyp.Reserviert), new Parameter("v", artikel.VariantenID)));
			return info;
		}

		/// <summary>Stock of a variant (in one location, or in all with null).</summary>
		public static LagerInfo GetLagerInfo(int artikelID, Lager lager)
		{
			LagerInfo info = new LagerInfo();
			string sql = "SELECT IFNULL(SUM(fpMenge),0) FROM lagerplatz WHERE ArtikelID=@a";
			if (lager != null)
				sql += " AND LagerOrtID=@l";
			info.Bestand = Convert.ToDecimal(User.Current.Datenbankverbindung.gettext(sql, new Parameter("a", artikelID), new Parameter("l", lager == null ? 0 : lager.ID)));
			return info;
		}

		/// <summary>
		/// Stock figures of the variants given (comma-separated IDs), keyed by variant ID: stock on
		/// the places, committed (varianten.fpVerfuegt), ordered (open purchase-order rest),
		/// reserved for production (lagerplanung) and the minimum, maximum and normal stock.
		/// </summary>
		public static Hashtable GetLagerInfo(string variantenIDs)
		{
			Hashtable ret = new Hashtable();
			DB_Connection db = User.Current.Datenbankverbindung;
			string[] teile = variantenIDs.Split(',');
			foreach (string teil in teile)
			{
				int id;
				if (!int.TryParse(teil.Trim(), out id) || ret.ContainsKey(id))
					continue;
				LagerInfo info = GetLagerInfo(id, null);
				Parameter v = new Parameter("v", id);
				info.Verfügt = Summe(db, "SELECT IFNULL(SUM(fpVerfuegt),0) FROM varianten WHERE VariantenID=@v", v);
				info.Bestellt = Summe(db, "SELECT IFNULL(SUM(fpWarenrest),0) FROM bestellungartikelpositionen WHERE ArtikelID=@v", v);
				info.Reserviert = Summe(db, "SELECT IFNULL(SUM(fpMenge),0) FROM lagerplanung WHERE VariantenID=@v AND ePlanungstyp=" + (int)LagerplanungsTyp.Reserviert, v);
				info.Min = Summe(db, "SELECT IFNULL(SUM(fpMinbestand),0) FROM lagervariante WHERE VariantenID=@v", v);
				info.Max = Summe(db, "SELECT IFNULL(SUM(fpMaxbestand),0) FROM lagervariante WHERE VariantenID=@v", v);
				info.Norm = Summe(db, "SELECT IFNULL(SUM(fpNormbestand),0) FROM lagervariante WHERE VariantenID=@v", v);
				ret[id] = info;
			}
			return ret;
		}

		private static decimal Summe(DB_Connection db, string sql, Parameter p)
		{
			return Convert.ToDecimal(db.gettext(sql, p));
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
