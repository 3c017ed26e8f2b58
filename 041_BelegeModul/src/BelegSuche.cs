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
				"SELECT BelegID, EinkaufArtikelPositionenID, fpMenge, fpEinzelPreis FROM einkaufartikelpositionen WHERE BestellungArtikelPositionenID=@id ORDER BY EinkaufArtikelPositionenID",
				new Parameter("id", bestellungArtikelPositionID)))
			{
				while (rd.Read())
				{
					FolgeArtikelPosition f = new FolgeArtikelPosition();
					f.BelegID = rd.GetInt32("BelegID");
					f.PositionID = rd.GetInt32("EinkaufArtikelPositionenID");
					f.Menge = rd.GetDecimal("fpMenge");
					f.EinzelPreis = rd.GetDecimal("fpEinzelPreis");
					ret.Add(f);
				}
			}
			return ret;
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
