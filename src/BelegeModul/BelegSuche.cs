using WindowsControlLibrary;

namespace BelegeModul
{
	/// <summary>Searches for documents, given as SQL text for the caller to run.</summary>
	public class BelegSuche
	{
		/// <summary>
		/// The lines of follow-up documents (goods receipts, invoices: einkaufartikelpositionen)
		/// made from the order line with this key, with their document, quantity and unit price; the type is
		/// the kind of the source document.
		/// </summary>
		public static System.Collections.ArrayList FolgeBelegPositionenFinden(int bestellungArtikelPositionID, BelegTyp quellTyp)
		{
			System.Collections.ArrayList ret = new System.Collections.ArrayList();
			using (DataReaderEx rd = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT BelegID, EinkaufArtikelPositionenID, fpMenge, fpEinzelPreis, fpAbgerufeneMenge, aEinheit FROM einkaufartikelpositionen WHERE BestellungArtikelPositionenID=@id ORDER BY EinkaufArtikelPositionenID",
				new Parameter("id", bestellungArtikelPositionID)))
			{
				while (rd.Read())
				{
					FolgeArtikelPosition f = new FolgeArtikelPosition();
					f.BelegID = rd.GetInt32("BelegID");
					f.PositionID = rd.GetInt32("EinkaufArtikelPositionenID");
					f.Menge = rd.GetDecimal("fpMenge");
					f.EinzelPreis = rd.GetDecimal("fpEinzelPreis");
					f.AbgerufeneMenge = rd.GetDecimal("fpAbgerufeneMenge");
					f.Einheit = rd.GetString("aEinheit");
					ret.Add(f);
				}
			}
			return ret;
		}

		/// <summary>
		/// The documents of the kinds in <paramref name="typen"/> (flags Bestellungen, Aufträge, Lieferungen,
		/// Lieferanten_Rechnungen, Preisanfragen) of the trade area, with the partner (null: any), whose number
		/// or partner name matches the search text ("*": all), as a query over einkaufbeleg ending in its
		/// WHERE clause, so the caller can add conditions (its columns: BelegID, aBelegNummer, dateAusgang,
		/// aLieferantenBez, BelegTyp, druckstatus = printed, bAbgeschlossen, bArchiviert).
		/// </summary>
		public static string BelegeLaden(string suchtext, object von, GeschäftspartnerModul.Geschäftspartner geschäftspartner, object bis,
			int bearbeiterID, object kostenstelle, object projekt, WaWiBereich bereich, bool ohneAbgeschlossene, bool ohneArchivierte,
			bool unbenutzt, Suchart suchart, BelegTyp typen, object artikel, int limit)
		{
			return BelegeLaden(suchtext, von, geschäftspartner, bis, bearbeiterID, kostenstelle, projekt, bereich, ohneAbgeschlossene,
				ohneArchivierte, unbenutzt, suchart, typen, artikel, 0, false, limit);
		}

		/// <summary>As above; with a variant (valid ID) only documents that have a line of it.</summary>
		public static string BelegeLaden(string suchtext, object von, GeschäftspartnerModul.Geschäftspartner geschäftspartner, object bis,
			int bearbeiterID, object kostenstelle, object projekt, WaWiBereich bereich, bool ohneAbgeschlossene, bool ohneArchivierte,
			bool unbenutzt, Suchart suchart, BelegTyp typen, object artikel, int variantenID, bool nachVariante, int limit)
		{
			System.Collections.Generic.List<string> kinds = new System.Collections.Generic.List<string>();
			bool einkauf = bereich == WaWiBereich.Einkauf;
			if ((typen & BelegTyp.Bestellungen) != 0) kinds.Add(((int)BelegTyp.Bestellung).ToString());
			if ((typen & BelegTyp.Aufträge) != 0) kinds.Add(((int)BelegTyp.Auftrag).ToString());
			if ((typen & BelegTyp.Lieferungen) != 0) kinds.Add(((int)(einkauf ? BelegTyp.InLieferung : BelegTyp.Lieferung)).ToString());
			if ((typen & BelegTyp.Lieferanten_Rechnungen) != 0) kinds.Add(((int)BelegTyp.Eingangsrechnung).ToString());
			if ((typen & BelegTyp.Preisanfragen) != 0) kinds.Add(((int)BelegTyp.Lieferantenanfrage).ToString());
			string query = "SELECT * FROM (SELECT e.BelegID, e.aBelegNummer, e.dateAusgang, e.aLieferantenBez, e.BelegTyp, " +
				"e.bAusgedruckt AS druckstatus, e.bAbgeschlossen, e.bArchiviert, e.GeschaeftspartnerID, e.BearbeiterID FROM einkaufbeleg e) b " +
				"WHERE b.BelegTyp IN (" + (kinds.Count == 0 ? "-1" : string.Join(",", kinds)) + ")";
			if (geschäftspartner != null)
				query += " AND b.GeschaeftspartnerID=" + geschäftspartner.ID;
			if (DatensatzToolkit.IsValidID(bearbeiterID))
				query += " AND b.BearbeiterID=" + bearbeiterID;
			if (ohneAbgeschlossene)
				query += " AND b.bAbgeschlossen=0";
			if (ohneArchivierte)
				query += " AND b.bArchiviert=0";
			if (!string.IsNullOrEmpty(suchtext) && suchtext != "*")
			{
				string muster = (string)DbTools.ValueToDBValue("%" + suchtext.Replace("*", "%") + "%");
				query += " AND (b.aBelegNummer LIKE " + muster + " OR b.aLieferantenBez LIKE " + muster + ")";
			}
			if (nachVariante && DatensatzToolkit.IsValidID(variantenID))
				query += " AND (b.BelegID IN (SELECT BelegID FROM einkaufartikelpositionen WHERE VariantenID=" + variantenID + ")"
					+ " OR b.BelegID IN (SELECT BestellungID FROM bestellungartikelpositionen WHERE ArtikelID=" + variantenID + "))";
			return query;
		}

		/// <summary>
		/// The documents of a project: those with lines that come from order lines booked on the
		/// project (bestellungartikelpositionen.ProjektID, the link ProjektBudgets.Materialkosten
		/// reads), dated within von..bis (either may be null). One row per document with its kind,
		/// number, partner, number of the project's lines, dates and amounts.
		/// </summary>
		public static string ProjektBelegeLaden(int projektID, FenvitoDate von, FenvitoDate bis)
		{
			string query = "SELECT e.BelegID, e.BelegTyp, e.aBelegNummer AS belegnummer, e.aLieferantenBez AS aObjektBez, " +
				"COUNT(ep.EinkaufArtikelPositionenID) AS positionen, e.dateAusgang, e.dateFaellig, e.fpGesamtwert, e.fpSteuerBetrag, e.eBruttoNetto " +
				"FROM einkaufbeleg e JOIN einkaufartikelpositionen ep ON ep.BelegID=e.BelegID " +
				"JOIN bestellungartikelpositionen bp ON bp.BestellungArtikelPositionenID=ep.BestellungArtikelPositionenID " +
				"WHERE bp.ProjektID=" + projektID;
			if (von != null)
				query += " AND e.dateAusgang>=" + DbTools.ValueToDBValue(von.Date);
			if (bis != null)
				query += " AND e.dateAusgang<=" + DbTools.ValueToDBValue(bis.Date);
			return query + " GROUP BY e.BelegID ORDER BY e.dateAusgang, e.BelegID";
		}
	}
}
