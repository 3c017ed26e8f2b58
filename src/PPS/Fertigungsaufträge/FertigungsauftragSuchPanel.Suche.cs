/*
 * Builds the MySQL query for the production-order search panel from the state of its check boxes,
 * radio buttons, pickers and tab selection, and hands the result to the virtual list view.
 * SucheNach assembles the column list, joins, WHERE conditions and GROUP BY in one pass over the
 * controls. When an article filter must also be resolved through assemblies, it runs a second pass
 * and joins the two queries with UNION. AllesAnzeigen is the entry point that runs the search and
 * initialises the list. Each row is keyed by AuftragID, and rows are filled in through
 * ProcessQueryItem.
 */
namespace PPS.Fertigungsaufträge
{
	using System;
    using System.CodeDom;
    using System.Windows.Forms;
	using WindowsControlLibrary;
	using WindowsControlLibrary.Data;

	using WindowsControlLibrary.SpecialControls;

	using Benutzerverwaltung;
	using ArtikelModul;



	using PPS.Fertigungsaufträge.Enum;

    using PPS.Planung; 
    using PPS.Planung.Technologien;
	using GeschäftspartnerModul;
 
	

	public partial class FertigungsauftragSuchPanel : SuchPanel 
	{
		/// <summary>
		/// Returns the SQL text, or String.Empty when a percentage bound fails validation. The text
		/// search is matched against the columns named by felder. An art value of -1 adds no
		/// order-kind filter, and drucken adds the article-number column and its join.
		/// </summary>
		private string SucheNach(string suchString, string felder, int art, bool drucken)
		{
            // 0 when archived orders are excluded, which adds the archive conditions to the WHERE
            // clause. With the archive box checked it is 1 if any status box is also checked and 2
            // otherwise. The value is also passed to GetOberTechnologieIDs.
            int bit_status = 0;
            if(cbArchiviert.Checked)
            {
                if(cbAusgesteuert.Checked || cbTerminiert.Checked || cbDisponiert.Checked || cbErstellt.Checked || cbEingesteuert.Checked || cbAbgeschlossen.Checked)
                    bit_status = 1;
                else
                    bit_status = 2;
            }

            // The settings are saved before validation, so they are stored even when the search
            // then returns empty.
            if(cbEinstellungenSpeichern.Checked)
            {
                speichereSuchEinstellungen();
            }

            if(!tbFertiggestelltZuMin.ValidateAndAcceptChanges())
                return String.Empty;
            if(!tbFertiggestelltZuMax.ValidateAndAcceptChanges())
                return String.Empty;

			string st="";
            // Two passes are needed only when an article is chosen, Baugruppen is checked and
            // either Material or Fremdleistungen is checked. Pass 0 matches the article directly
            // and pass 1 matches it through parent technologies.
            int schleifenTimes = 1;
            if((cbMaterial.Checked || cbFremdleistungen.Checked) && cbBaugruppen.Checked)
                if(ucMaterial.Artikel != null)
                    schleifenTimes = 2;

            for(int schleife = 0; schleife < schleifenTimes; schleife++)
            {
			    // SQL-Anfrage zusammenbauen
			    string suchstring = "SELECT f.bFertigungsauftragTyp, f.eStatus, f.aAuftragnummer, t.aBezeichnung, f.aBez2, t.aTechnologienummer, f.aZeichnungsNummer, "+
					"COUNT(DISTINCT(fap.PositionID)) AS Positionen, f.bArchiv, IF (fapHauptpos.fpSollmenge != 0,COALESCE(((fapHauptpos.fpIstmenge+fapHauptpos.fpMehrarbeit)/fapHauptpos.fpSollmenge), 0)*100,0) AS FertigProzent, f.fpSollmenge, f.fpZusatzmenge, (fapHauptpos.fpIstmenge+fapHauptpos.fpMehrarbeit) AS fpGutmenge, fapHauptpos.fpNacharbeit, fapHauptpos.fpAusschuss, f.dateFruehester, f.dateEingesteuert, f.dateFertiggestellt, f.bMaterialschein, f.bLohnschein, f.bKooperation, f.bDurchlauf, f.dateWunschstart,f.dateWunschFertig, MIN(bap.dateLieferfrist) AS dateLieferfrist, kd.aFirm1, eb.belegnummer, f.fpSollmengeWE, f.fpZusatzmengeWE, uBea.aName AS bName, uErst.aName, uBea.aVName AS bVName, uErst.aVName, fapHauptpos.fpIstmengeWE AS fpGutmengeWE, fapHauptpos.fpNacharbeitWE, fapHauptpos.fpAusschussWE, f.AuftragID, f.eArt, f.dateSpaetester ";
			    if(drucken)
				    suchstring += (", v.aArtikelNummer2 ");
                suchstring += CustomColumns;
			    // The comma join with fapHauptpos is restricted in the WHERE clause to the order's
			    // top-level position, which supplies the quantity columns. Without the archive
			    // box, archived technologies are excluded inside the JOIN condition.
			    suchstring +="FROM (fertigungsauftrag f, fertigungsauftragsposition fapHauptpos) JOIN technologie t ON f.TechnologieID=t.TechnologieID "
                    + ((!cbArchiviert.Checked)? " AND t.bArchiv = 0 ":"")
                    + "LEFT JOIN " + User.table + " uBea ON uBea.UserID=f.Bearbeiter "
                    + "LEFT JOIN " + User.table + " uErst ON uErst.UserID=f.ErstelltVon ";

			    if(drucken)
				    suchstring += "LEFT JOIN varianten v ON v.aartikelnummer=t.atechnologienummer ";
                // An inner join keeps only orders assigned to the chosen customer. Without a
                // customer, a left join keeps every order while still reaching the order lines and
                // documents joined below.
                if(ucKunde.Kunde != null)
                    suchstring += "JOIN feauftragbelegzuordnung fabz ON fabz.FeAuftragID = f.AuftragID AND fabz.kundenID = " + ((Geschäftspartner)ucKunde.Kunde).ID + " ";
                else
                    suchstring += "LEFT JOIN feauftragbelegzuordnung fabz ON fabz.FeAuftragID=f.AuftragID ";
                suchstring += "LEFT JOIN bestellungartikelpositionen bap ON bap.BestellungArtikelPositionenID=fabz.BestellungArtikelPositionenID "+
				    "LEFT JOIN fertigungsauftragsposition fap ON " + ((cbArchiviert.Checked)? "":"fap.barchiv=0 AND ") + "f.AuftragID=fap.AuftragID AND fap.fapgeloeschtid IS NULL "; // WICHTIG
                // Each structure type joins its own resource table and requires, by inner join, at
                // least one non-deleted order position of the matching eTyp whose component is
                // that resource. Other structure types add no join.
                if(ucRessource.Ressource != null)
                {
                    switch(ucRessource.Typ)
                    {
                        case StrukturTyp.Ressource:
                            suchstring += " JOIN PoolRessourcen pr ON pr.ressourcenheaderid = " + ucRessource.Ressource.RessourcenHeaderID
                                + " JOIN fertigungsauftragsposition fapRes ON " + ((cbArchiviert.Checked)? "":"fapRes.barchiv=0 AND ")+"fapRes.auftragid=f.auftragid AND fapRes.eTyp=12 AND fapRes.komponentenid=pr.PoolID AND fapRes.fapgeloeschtid IS NULL ";
                            break;
                        case StrukturTyp.Material:
                            suchstring += " JOIN PoolRessourcen pr ON pr.ressourcenheaderid = " + ucRessource.Ressource.RessourcenHeaderID
                                + " JOIN fertigungsauftragsposition fapRes ON " + ((cbArchiviert.Checked)? "":"fapRes.barchiv=0 AND ")+"fapRes.auftragid=f.auftragid AND fapRes.eTyp=11 AND fapRes.komponentenid=pr.PoolID AND fapRes.fapgeloeschtid IS NULL ";
                            break;
                        case StrukturTyp.Arbeitskraft:
                            suchstring += " JOIN arbeitskraft a ON a.ressourcenheaderid = " + ucRessource.Ressource.RessourcenHeaderID
                                + " JOIN fertigungsauftragsposition fapRes ON " + ((cbArchiviert.Checked)? "":"fapRes.barchiv=0 AND") + " fapRes.auftragid=f.auftragid AND fapRes.eTyp=4 AND fapRes.komponentenid=a.arbeitskraftid AND fapRes.fapgeloeschtid IS NULL ";
                            break;
                        case StrukturTyp.Arbeitsplatz:
                            suchstring += " JOIN arbeitskraftgruppe akg ON akg.ressourcenheaderid=" + ucRessource.Ressource.RessourcenHeaderID
                                + " JOIN fertigungsauftragsposition fapRes ON " + ((cbArchiviert.Checked)? "":"fapRes.barchiv=0 AND") + " fapRes.auftragid=f.auftragid AND fapRes.eTyp=13 AND fapRes.komponentenid=akg.arbeitskraftgruppenid AND fapRes.fapgeloeschtid IS NULL ";
                            break;
                        case StrukturTyp.Maschine:
                            suchstring += " JOIN maschine m ON m.ressourcenheaderid=" + ucRessource.Ressource.RessourcenHeaderID
                                + " JOIN fertigungsauftragsposition fapRes ON " + ((cbArchiviert.Checked)? "":"fapRes.barchiv=0 AND") + " fapRes.auftragid=f.auftragid AND fapRes.eTyp=3 AND fapRes.komponentenid=m.maschinenid AND fapRes.fapgeloeschtid IS NULL ";
                            break;
                        case StrukturTyp.Werkzeug:
                            suchstring += " JOIN werkzeug w ON w.ressourcenheaderid=" + ucRessource.Ressource.RessourcenHeaderID
                                + " JOIN fertigungsauftragsposition fapRes ON " + ((cbArchiviert.Checked)? "":"fapRes.barchiv=0 AND") + " fapRes.auftragid=f.auftragid AND fapRes.eTyp=5 AND fapRes.komponentenid=w.werkzeugid AND fapRes.fapgeloeschtid IS NULL ";
                            break;
                    }
                }
                // These joins feed the direct article conditions below and are added only in pass
                // 0 or when Baugruppen is off; pass 1 filters on technology IDs instead.
                if(ucMaterial.Artikel != null && cbMaterial.Checked)
                    if(!cbBaugruppen.Checked || schleife == 0)
                        suchstring += "LEFT JOIN techposmatzuordnung tpmz ON tpmz.OberTechnologieID=t.TechnologieID ";
                if(ucMaterial.Artikel != null && cbFremdleistungen.Checked)
                    if(!cbBaugruppen.Checked || schleife == 0)
                        suchstring += "JOIN techposition techp ON techp.TechnologieID = t.TechnologieID ";
                // For "not complete", lefzuordnung is joined through each position of etyp 1. The
                // "already" and "not yet" options join it on the order itself. The IS NULL or IS
                // NOT NULL test near the end works on these rows.
                if(rbLEFnichtVollständig.Checked)
                    suchstring += "JOIN fertigungsauftragsposition lefFap ON" + ((cbArchiviert.Checked)? "":" lefFap.barchiv=0 AND") + " f.AuftragID=lefFap.AuftragID AND lefFap.fapgeloeschtid IS NULL AND lefFap.etyp=1 LEFT JOIN lefzuordnung lefz ON lefFap.positionid=lefz.fapagid ";
                else if(rbLEFnochNicht.Checked || rbLEFschon.Checked)
                    suchstring += "LEFT JOIN lefzuordnung lefz ON lefz.faid=f.auftragid ";

			    suchstring +="LEFT JOIN einkaufbeleg eb ON bap.bestellungID = eb.belegID "+
                    "left JOIN kunden kd ON eb.geschaeftspartnerID=kd.kundenID ";
			    // Every condition added after this point ends with "AND ", so the text-search
			    // fragment that always follows completes the chain.
			    suchstring +=  "WHERE f.AuftragID=fapHauptpos.AuftragID AND fapHauptpos.OberpositionID IS NULL AND t.kopienummer > 0 AND " // WICHTIG
			    + ((bit_status == 0)? "f.barchiv = 0 AND fapHauptpos.barchiv = 0 AND ":"");

                if(ucMaterial.Artikel != null)
                {
                    // && binds tighter than ||, so this branch applies when neither Material nor
                    // Fremdleistungen is checked, or in pass 1. It adds a condition only when
                    // Baugruppen is checked.
                    if(!cbMaterial.Checked && !cbFremdleistungen.Checked || schleife == 1)
                    {
                        if(cbBaugruppen.Checked)
                        {
                            // The leading 0 keeps the IN list valid when GetOberTechnologieIDs
                            // returns no IDs. For example, IDs {7, 9} produce "t.TechnologieID IN
                            // (0,7,9) AND ".
                            suchstring += "t.TechnologieID IN (0";
                            int[] ids = BaugruppenPosition.GetOberTechnologieIDs(ucMaterial.Artikel.VariantenID, cbRekursiv.Checked, true, bit_status);
                            for(int i = 0; i < ids.Length; i++)
                                suchstring += "," + ids[i];
                            suchstring += ") AND ";
                        }
                    }
                    else if(cbMaterial.Checked && !cbFremdleistungen.Checked)
                    {
                        if(!cbBaugruppen.Checked || schleife == 0)
                        {
                            suchstring += "tpmz.VariantenID = " + ucMaterial.Artikel.ID + " AND ";
                        }
                    }
                    else if(!cbMaterial.Checked && cbFremdleistungen.Checked)
                    {
                        if(!cbBaugruppen.Checked || schleife == 0)
                        {
                            suchstring += "techp.positionid IN (SELECT techposid FROM fremdleistungtechposzuo WHERE aArtikelNummer = '" + DbTools.Escape(ucMaterial.Artikel.Artikelnummer) + "') AND ";
                        }
                    }
                    else if(cbMaterial.Checked && cbFremdleistungen.Checked)
                    {
                        if(!cbBaugruppen.Checked || schleife == 0)
                        {
                            // With both boxes checked, a technology qualifies through either an
                            // outside-service position or a material assignment for the article.
                            suchstring += "(techp.positionid IN (SELECT techposid FROM fremdleistungtechposzuo WHERE aArtikelNummer = '" + DbTools.Escape(ucMaterial.Artikel.Artikelnummer) + "') OR tpmz.VariantenID = " + ucMaterial.Artikel.ID + ") AND ";
                        }
                    }
                }
                if(ucBearbeiter.DatensatzID > 0)
                    suchstring += " uBea.UserID = " + ucBearbeiter.DatensatzID + " AND ";
                if(ucErsteller.DatensatzID > 0)
                    suchstring += " uErst.UserID = " + ucErsteller.DatensatzID + " AND ";

                // An empty search text becomes "*", so the toolkit never receives an empty
                // pattern.
                if(suchString == "")
                    suchString = "*";
                if(felder == "Techn. Nr.")
                    suchstring += SucheToolkit.GetSuchString(new string[1]{"t.aTechnologienummer"}, suchString);
                else if(felder == "Zeichn. Nr.")
                    suchstring += SucheToolkit.GetSuchString(new string[1]{"f.aZeichnungsNummer"}, suchString);
                else if(felder == "Bezeichnung")
                    suchstring += SucheToolkit.GetSuchString(new string[]{"t.aBezeichnung"}, suchString);
                else if(felder == "WaWi Auftrags-Nr.")
                    suchstring += SucheToolkit.GetSuchString(new string[]{"eb.belegnummer"}, suchString);
                else
                {
                    // Default branch, including "Auftrag Nr." and any other field name such as
                    // "ID". The letters f, l and u in the search text select order kinds 0, 1 and
                    // 2. filterOR is the text with f, l, u and a removed.
                    string searchSS = "";
                    string filter = suchString.ToLower();
                    string filterOR = filter.Replace("f", "").Replace("l", "").Replace("u", "").Replace("a","").Trim();
                    if(filterOR == "")
                        filterOR = "*"; //{"")->Ausnahme startswith auf "" in SelectEx();

                    int auftragstypenCount = 0;
                    string closingBrackets = "))"; //sucht man nur nach einem Typ, muss in den inneren Klammern nach dem Auftragstyp gefiltert werden
                    if(filter.IndexOf("f") > -1)
                    {
                        closingBrackets = ")AND(f.eArt=0))";
                        ++auftragstypenCount;
                    }
                    if(filter.IndexOf("l") > -1)
                    {
                        closingBrackets = ")AND(f.eArt=1))";
                        ++auftragstypenCount;
                    }
                    if(filter.IndexOf("u") > -1)
                    {
                        closingBrackets = ")AND(f.eArt=2))";
                        ++auftragstypenCount;
                    }
                    // The bracketed OR part is added only when fewer than two kind letters occur.
                    // Example: "L" gives filterOR "*" and closingBrackets ")AND(f.eArt=1))",
                    // producing "((<search on L>)OR(<order number matches *>)AND(f.eArt=1))". With
                    // no letter, closingBrackets stays "))".
                    if(auftragstypenCount < 2)
                        searchSS += "((";
                    if(felder == "Auftrag Nr.")
                        searchSS += SucheToolkit.GetSuchString(new string[1]{"f.aAuftragnummer"}, suchString);
                    else
                        searchSS += SucheToolkit.GetSuchString(new string[]{"f.aAuftragnummer", "t.aTechnologienummer", "t.aBezeichnung", "f.aZeichnungsNummer", "eb.belegnummer"}, suchString);
                    if(auftragstypenCount < 2)
                        searchSS += ")OR(" + SucheToolkit.GetSuchString(new string[1]{"f.aAuftragnummer"}, filterOR) + closingBrackets; // MySQL kennt keine intersect-Statements -> unions finden nur Gleichheit zwischen DS aller FA an -> also Filter L: Liste, Filter F: auch Listentyp abfragen
                    suchstring += searchSS;
                }


                // Four combinations apply. With neither box checked, completed orders are
                // excluded. With only Archiviert, completed orders appear only if archived. With
                // only Abgeschlossen, archived orders are excluded. With both, no condition is
                // added.
                if(!cbAbgeschlossen.Checked && !cbArchiviert.Checked)
                    suchstring += " AND f.eStatus != " + FertigungsauftragStatus.Abgeschlossen.ID;
                if(!cbAbgeschlossen.Checked && cbArchiviert.Checked)
                    suchstring += " AND (f.eStatus != " + FertigungsauftragStatus.Abgeschlossen.ID + " OR f.bArchiv=" + DbTools.ValueToDBValue(true) + ")";
                if(cbAbgeschlossen.Checked && !cbArchiviert.Checked)
                    suchstring += " AND f.bArchiv=" + DbTools.ValueToDBValue(false);

                if(art != -1)
                    suchstring += " AND " + SucheToolkit.GetSuchString(new string[]{"f.eArt"}, art.ToString());

                // Each unchecked status box excludes that status, so unchecking all five leaves
                // only orders in other statuses.
                if(!cbErstellt.Checked)
                    suchstring += " AND f.eStatus != " + FertigungsauftragStatus.Erstellt.ID;
                if(!cbDisponiert.Checked)
                    suchstring += " AND f.eStatus != " + FertigungsauftragStatus.Disponiert.ID;
                if(!cbTerminiert.Checked)
                    suchstring += " AND f.eStatus != " + FertigungsauftragStatus.Terminiert.ID;
                if(!cbEingesteuert.Checked)
                    suchstring += " AND f.eStatus != " + FertigungsauftragStatus.Eingesteuert.ID;
                if(!cbAusgesteuert.Checked)
                    suchstring += " AND f.eStatus != " + FertigungsauftragStatus.Ausgesteuert.ID;
                if(ucEinzusteuern.FenvitoValue != null)
                    suchstring += " AND f.dateEinzusteuernBis <= " + WindowsControlLibrary.DbTools.ValueToDBValue(ucEinzusteuern.FenvitoValue.Date);
                if(ucFertig.FenvitoValue != null)
                    suchstring += " AND f.dateSpaetester <= " + WindowsControlLibrary.DbTools.ValueToDBValue(ucFertig.FenvitoValue);
                if(ucLiefernBis.FenvitoValue != null)
                    suchstring += " AND dateLieferfrist <= " + WindowsControlLibrary.DbTools.ValueToDBValue(ucLiefernBis.FenvitoValue.Date);

                // Offers and production orders are separated only on their own tabs; any other tab
                // shows both types.
                if(tabControl1.SelectedTab == tabAngebote)
                    suchstring += " AND f.bFertigungsauftragTyp = " + (int)FertigungsauftragTyp.Angebot;
                else if(tabControl1.SelectedTab == tabStruktur)
                    suchstring += " AND f.bFertigungsauftragTyp = " + (int)FertigungsauftragTyp.Auftrag;

                // The percentage repeats the FertigProzent column: (Ist + Mehrarbeit) / Soll *
                // 100, or 0 when Soll is 0. For example, Soll 200, Ist 150 and Mehrarbeit 10 give
                // 80. The text was validated at the start of the method.
                if(tbFertiggestelltZuMin.Text != "")
                    suchstring += " AND (IF(fapHauptpos.fpSollmenge!=0,COALESCE(((fapHauptpos.fpIstmenge+fapHauptpos.fpMehrarbeit)/fapHauptpos.fpSollmenge)*100,0),0) >=" + tbFertiggestelltZuMin.Text + ")";
                if(tbFertiggestelltZuMax.Text != "")
                    suchstring += " AND (IF(fapHauptpos.fpSollmenge!=0,COALESCE(((fapHauptpos.fpIstmenge+fapHauptpos.fpMehrarbeit)/fapHauptpos.fpSollmenge)*100,0),0) <=" + tbFertiggestelltZuMax.Text + ")"; // <= beinhaltet FAs ohne SOLL-Menge mit in die Prozent-rechnung - die Menschen wollen das so. :)
                // "All" adds nothing. "Already" requires an assignment, and both other options
                // require none.
                if(!rbLEFalle.Checked)
                {
                    if(rbLEFschon.Checked)
                        suchstring += " AND lefz.faid IS NOT NULL";
                    else
                        suchstring += " AND lefz.faid IS NULL";
                }
                // Grouping collapses the rows multiplied by the position, order-line and resource
                // joins to one per order. The COUNT(DISTINCT) and MIN columns then aggregate over
                // them.
                suchstring += " GROUP BY f.AuftragID";

                // In single-pass mode the method returns here, so st is used only in two-pass
                // mode.
                if(schleifenTimes == 1 && schleife == 0)
                    return suchstring;

                // UNION combines the direct matches of pass 0 with the assembly matches of pass 1
                // and removes identical rows.
                if(schleifenTimes == 2 && schleife == 0)
                    st = "SELECT * FROM (" + suchstring + ") AS table1 UNION ";
                if(schleifenTimes == 2 && schleife == 1)
                    st += "SELECT * FROM (" + suchstring + ") AS table2 ";

            }
            return st;
        }

		/// <summary>
		/// Runs the search with empty text, no field, no order-kind filter and no print column.
		/// </summary>
		internal void AllesAnzeigen()
		{
			// The built SQL initialises the list view; an empty result means validation failed.
			string sql = SucheNach("", "", -1, false);
			if(sql != "")
				InitAlleAufträge(sql);
		}

		/// <summary>
		/// "ID" matches none of the named fields, so the id is searched through the default
		/// multi-column branch.
		/// </summary>
		internal void SucheNachID(int id)
		{
			this.SucheNach(id.ToString(), "ID", -1, false);
		}

		/// <summary>
		/// Initialises the list view with the given SQL on the panel's connection, using AuftragID
		/// as the key column.
		/// </summary>
		private void InitVirtualListView(string sql)
		{
			vlvSearchResults.Init(dbConn, sql, "AuftragID", 100);
		}


		private void InitAlleAufträge(string sql)
		{
            vlvSearchResults.Init(this.dbConn, sql, "AuftragID", 100);
		}

        /// <summary>
        /// Forwards each row the virtual list view requests to ProcessQueryItem, which fills the
        /// list item from the data record.
        /// </summary>
        private void vlvSearchResults_QueryItem(System.Windows.Forms.ListViewItem lvi, WindowsControlLibrary.Data.DataRecordEx dr)
        {
            this.ProcessQueryItem(lvi, dr);
        }


    }

}
