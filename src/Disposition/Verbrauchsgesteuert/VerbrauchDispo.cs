/*
 * Builds the SQL text that returns past consumption per article and period for the
 * consumption-based forecast. The first SELECT sums goods-receipt quantities from purchase
 * documents, and the second sums withdrawals for material positions of production orders. UNION
 * ALL joins the two, and each is grouped by article and period. Each SELECT filters by the same
 * date window, article number range, category subtree and single article. The window's length
 * depends on the chosen procedure. Berechnungsgrundlage sets ArtikelIdent, then calls
 * GetQueryString and reads the Periode and MengePeriode columns of the result.
 */
using PPS.Planung.Technologien;
using System;
using System.Data;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace Disposition.Verbrauchsgesteuert
{
    /// <summary>
    /// Summary description for VerbauchDispo.
    /// </summary>
    public class VerbrauchDispo
    {
        private Benutzerverwaltung.User user;
        /// <summary>
        /// Used both for the server time that fixes the date window and by Berechnungsgrundlage's
        /// own connection to run the query.
        /// </summary>
        private DB_Connection dbConn;

        /// <summary>
        /// query keeps the last built text for the Query property; artikelvon and artikelbis start
        /// empty, which leaves out the article-number range filter.
        /// </summary>
        private string query, artikelvon = "", artikelbis = "";
        /// <summary>
        /// Months back for the window, used only when progVerf is none of the four forecast
        /// procedures.
        /// </summary>
        private int anzPeriode;
        private Kategorie artikelGruppe;
        private DateTime aktDatum;
        /// <summary>
        /// Added as a filter only when DatensatzToolkit.IsValidID accepts it; Berechnung sets it to
        /// the selected article before each run.
        /// </summary>
        private int artikelIdent;
        private PrognoseVerfahrenAuswahl progVerf;
        /// <summary>
        /// Months of history per procedure; only the count matching progVerf is used in
        /// GetQueryString.
        /// </summary>
        private int anzPGleit, anzPGewog, anzPExp;


        /// <summary>
        /// Im Konstruktor werden die Defaultwerte initialisiert
        /// </summary>
        public VerbrauchDispo()
        {
            // The parameterless constructor leaves the procedure and the period counts at their
            // default values.
            user = Benutzerverwaltung.User.Current;
            dbConn = user.Datenbankverbindung;
            aktDatum = dbConn.GetDateTime();
        }
        /// <summary>
        /// Konstruktor mit Überladung
        /// </summary>
        /// <param name="progVerf">Verfahrenauswahl</param>
        /// <param name="anzPGleit">Anzahl GleitMittelwertperioden</param>
        /// <param name="anzPGewog">Anzahl GewogGleitMittelwertperioden</param>
        /// <param name="anzPExp">Anzahl ExpGlätt2Ord bzw. 1Ord</param>
        public VerbrauchDispo(PrognoseVerfahrenAuswahl progVerf, int anzPGleit, int anzPGewog, int anzPExp)
        {
            this.progVerf = progVerf;
            this.anzPGleit = anzPGleit;
            this.anzPGewog = anzPGewog;
            this.anzPExp = anzPExp;
            user = Benutzerverwaltung.User.Current;
            dbConn = user.Datenbankverbindung;
            aktDatum = dbConn.GetDateTime();
        }

        #region Properties
        public string Query
        {
            get { return query; }
        }
        public int AnzPeriode
        {
            get { return anzPeriode; }
            set { anzPeriode = value; }
        }
        public string Artikelvon
        {
            get { return artikelvon; }
            set { artikelvon = value; }
        }
        public string Artikelbis
        {
            get { return artikelbis; }
            set { artikelbis = value; }
        }
        public Kategorie ArtikelGruppe
        {
            get { return artikelGruppe; }
            set { artikelGruppe = value; }
        }
        public int ArtikelIdent
        {
            get { return artikelIdent; }
            set { artikelIdent = value; }
        }
        #endregion

        /// <summary>
        /// Methode wird der Query String für den Vergangenheitsbedarf
        /// über die einzelnen Perioden zurückgegeben
        /// </summary>
        /// <returns></returns>
        public string GetQueryString()
        {
            string startDatum = "";
            string endDatum = "";
            // The window always ends at the server's current time, and it starts at the chosen
            // number of months back plus one day, so that exactly that many months are covered.
            DateTime tempDatum = dbConn.GetDateTime();
            DateTime tempPeriodeDatum;

            //Zeitraum auswählen von/bis
            tempPeriodeDatum = tempDatum.AddMonths(-anzPeriode);
            startDatum = DB_Connection.DateToDBString(tempPeriodeDatum.AddDays(1));
            endDatum = DB_Connection.DateToDBString(dbConn.GetDateTime());

            // With anzPGleit = 3, the start moves to three months before the server time plus one
            // day, replacing the default based on anzPeriode.
            if (progVerf == PrognoseVerfahrenAuswahl.GleitMittelwert)
            {
                DateTime tempDatum1 = dbConn.GetDateTime();
                DateTime tempPeriodeDatum1 = tempDatum1.AddMonths(-anzPGleit);
                startDatum = DB_Connection.DateToDBString(tempPeriodeDatum1.AddDays(1));
            }			
			else if (progVerf == PrognoseVerfahrenAuswahl.GewogGleitMittelwert)
			{
				DateTime tempDatum2 = dbConn.GetDateTime();
				DateTime tempPeriodeDatum2 = tempDatum2.AddMonths(-anzPGewog);
				startDatum = DB_Connection.DateToDBString(tempPeriodeDatum2.AddDays(1));
			}
            else if (progVerf == PrognoseVerfahrenAuswahl.ExpGlaetErstOrdnung ||
				progVerf == PrognoseVerfahrenAuswahl.ExpGlaetZweitOrdnung)
            {
                DateTime tempDatum3 = dbConn.GetDateTime();
                // Exponential smoothing goes back one month further than its count, to match the
                // array of anzPExp + 1 periods in Berechnungsgrundlage, whose index 0 seeds the
                // smoothing.
                DateTime tempPeriodeDatum3 = tempDatum3.AddMonths(-(anzPExp+1));
                startDatum = DB_Connection.DateToDBString(tempPeriodeDatum3.AddDays(1));
            }
            // Periode buckets the days since the start into 31-day steps: days 0 to 30 give 0 and
            // days 31 to 61 give 1, so index 0 is the oldest period; Berechnung drops rows whose
            // index falls outside its array.
            query = @"SELECT var.VariantenID, var.aArtikelNummer, var.aBez, ba.aVKEinheit, SUM(bap.fpMenge) AS MengePeriode, DATEDIFF(b.dateAusgang, " + "\"" + startDatum + "\"" + ") DIV 31 AS Periode " + @"FROM 
										EinkaufBeleg b 
											JOIN EinkaufArtikelPositionen eap ON b.BelegID = eap.BelegID 
											JOIN BestellungArtikelPositionen bap ON bap.BestellungArtikelPositionenID = eap.BestellungArtikelPositionenID 
											JOIN Varianten var ON var.VariantenID = bap.ArtikelID
											left JOIN Stuecklisten stl ON bap.StuecklisteID = stl.StuecklistenID
											left JOIN Stklst_Positionen spos ON stl.StuecklistenID = spos.StuecklistenID
											JOIN Basisartikel ba ON var.BasisArtikelID = ba.BasisArtikelID";
            // The category tables are joined only when a group is set, because only then does the
            // WHERE clause refer to k.
            if (artikelGruppe != null)
            {
                query += " left JOIN ArtikelKategorienZuordnung akz ON ba.BasisArtikelID = akz.BasisArtikelID left JOIN Kategorien k ON akz.KategorienID = k.KategorienID";
            }
			// Counts only documents of type InLieferung, positions that are not alternatives, and
			// articles under Bestelldisposition, with the outgoing date inside the window, bounds
			// included.
			query += " WHERE b.BelegTyp = " + (int)BelegeModul.BelegTyp.InLieferung + " " + @"AND bap.eAlternativPosition = 0 AND var.eDispositionsTyp = " + (int)DispositionsTyp.Bestelldisposition +  @" AND b.dateAusgang BETWEEN  " + "\"" + startDatum + "\"" + " AND " + "\"" + endDatum + "\"";

			//Sortierung von-bis
			if (artikelvon != "" || artikelbis != "")
			{
				// Both bounds go through DbTools.Escape because they are placed as quoted text in
				// the SQL.
				query += @" AND var.aArtikelNummer BETWEEN  " + "\"" + DbTools.Escape(artikelvon) + "\"" + " AND " + "\"" + DbTools.Escape(artikelbis) + "\"";
			}

			//Sortierung Artikelkategorie
			if (artikelGruppe != null)
			{
				// Nested-set check: a category qualifies if its lft/rgt interval lies within the
				// selected group's interval in the same tree root.
				query += @" AND k.lft >= '" + artikelGruppe.Left + "' AND k.rgt <= '" + artikelGruppe.Right + "' AND k.root ='" +  artikelGruppe.Root + "'";
			}

			//Artikelnummer
			if (DatensatzToolkit.IsValidID(artikelIdent))
			{
				// Limits the receipt part to one variant; the same limit is applied to the
				// withdrawal part further down.
				query += " AND var.VariantenID = " + artikelIdent;
			}
		
            // UNION ALL merges purchase receipts with production withdrawals, so both SELECTs must
            // keep the same column order; ALL keeps a receipt and a withdrawal of equal quantity.
            query += @" GROUP BY bap.ArtikelID, Periode " +
										"UNION ALL " + 
										"SELECT fap.KomponentenID, var.aArtikelNummer, var.aBez, ba.aVKEinheit, SUM(eez.fpMenge) AS MengePeriode, " + 
										"DATEDIFF(eez.dateEintrag, " + "\"" + startDatum + "\"" + ") DIV 31 AS Periode" +
										" FROM Fertigungsauftragsposition fap" +
										" JOIN EntnahmeEinlagerungZuo eez ON fap.PositionID = eez.PositionID" +
										" AND fap.fapgeloeschtid IS NULL " +

                        //Verknüpfung zwischen Fapos und Variante
										" left JOIN Varianten var ON fap.KomponentenID = var.VariantenID" +
										" JOIN Basisartikel ba ON var.BasisArtikelID = ba.BasisArtikelID";
			// Reads the same field through the ArtikelGruppe property, so this join matches the
			// filter on k below.
			if (ArtikelGruppe != null)
			{
				query += @" left JOIN ArtikelKategorienZuordnung akz ON ba.BasisArtikelID = akz.BasisArtikelID left JOIN Kategorien k ON akz.KategorienID = k.KategorienID";
			}
			// Withdrawals are dated by their entry date; the join condition on fapgeloeschtid
			// already leaves out deleted order positions.
			query += " WHERE eez.dateEintrag BETWEEN " + "\"" + startDatum + "\"" + " AND " + "\"" + endDatum + "\"" +
										 " AND var.eDispositionsTyp = " + (int)DispositionsTyp.Bestelldisposition + " AND (fap.eTyp = "+ (int)PositionsTyp.Material +")";
			//Sortierung von-bis
			if (artikelvon != "" || artikelbis != "")
			{
				query += @" AND var.aArtikelNummer BETWEEN  " + "\"" + DbTools.Escape(artikelvon) + "\"" + " AND " + "\"" + DbTools.Escape(artikelbis) + "\"";
			}

			//Sortierung Artikelkategorie
			if (artikelGruppe != null)
			{
				query += @" AND k.lft >= '" + artikelGruppe.Left + "' AND k.rgt <= '" + artikelGruppe.Right + "' AND k.root ='" + artikelGruppe.Root + "'";
			}

			//Artikelnummer
			if (DatensatzToolkit.IsValidID(artikelIdent))
			{
				// The component ID is the withdrawal part's article column, so both parts are
				// restricted to the same article.
				query += " AND fap.KomponentenID = " + artikelIdent;
			}
				
			// The same article and period can appear once from each part; Berechnung adds both
			// amounts into the same array slot.
			query += " GROUP BY fap.KomponentenID, Periode";

            // The result is also kept in the query field.
            return query;
        }

    }
}
