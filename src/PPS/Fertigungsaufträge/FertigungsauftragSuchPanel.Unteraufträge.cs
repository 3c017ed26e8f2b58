/*
 * Fills a tree list view with production orders and, recursively, their sub-orders, and supplies
 * tooltip texts for search results based on each item's image index. AppendUnterAufträge runs a
 * query and turns each row into a TreeListViewItem whose column texts come from that row. It adds
 * the item under the given parent, then queries that order's own sub-orders and appends them
 * beneath it. Which item gets the marker image depends on the entry currently selected in
 * vlvSearchResults, so a search result must be selected whenever the query returns rows. The
 * tooltip handler reads image indexes 0 and 1 back as deadline warnings.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Fenvito.Data;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using PPS;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.BaseControls;

namespace PPS.Fertigungsaufträge {
    // *** START LbSearchAuftrag_LbSearchAll ***
    /// <summary>
    /// Zusätzliches Suchpanel für Fertigungsaufträge in LbSearchAll. Dient der Darstellung von Fertigungsaufträgen.
    /// </summary>
    public partial class FertigungsauftragSuchPanel : SuchPanel {
        #region private load methods
        /// <summary>
        /// Adds one child item per row of sql under rootlvi, which must be a TreeListViewItem or a
        /// PPSComponentTreeView. For any other object, including null, nothing is read or added.
        /// The query must return every column read below, including AuftragID, eArt and eStatus.
        /// </summary>
        private void AppendUnterAufträge(string sql, object rootlvi) {
            if (rootlvi is TreeListViewItem || rootlvi is PPSComponentTreeView) {
                string mengenFormatString = "n"+FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS;
                TreeListViewItem lvi;
                // The reader stays open through the whole loop, including the recursive call for
                // each row, so every tree level holds its own open reader until its rows are
                // exhausted.
                using (IDataReaderEx dr = dbConn.getResultReaderEx(sql)) {
                    while (dr.Read()) {
                        // Creates one text per column of lvUnterauftraege; the cells below are
                        // addressed through the Index of each column header.
                        lvi = new TreeListViewItem(new String[lvUnterauftraege.Columns.Count]);
                        WertEinheit soll = null, zusatz = null, gut = null;
                        // The order number is the type abbreviation for eArt followed by
                        // aAuftragNummer; either part is left out when its column is null.
                        lvi.SubItems[chUAuftragsNr.Index].Text = "";
                        if (!dr.IsDBNull("eArt")) {
                            lvi.SubItems[chUAuftragsNr.Index].Text = PPS.Fertigungsaufträge.Enum
                                .FertigungsauftragArt.GetAuftragArtKürzel(dr.GetInt32("eArt"));
                        }
                        if (!dr.IsDBNull("aAuftragNummer")) {
                            lvi.SubItems[chUAuftragsNr.Index].Text += dr.GetString("aAuftragnummer");
                        }
                        if (!dr.IsDBNull("eStatus")) {
                            // The status cell shows the Bezeichnung of the status looked up by its
                            // ID, and stays empty when eStatus is null.
                            PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus fas= PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.GetByID( dr.GetNullsafeInt("eStatus"));
                            lvi.SubItems[chUStatus.Index].Text = fas.Bezeichnung;
                        }
                        if (!dr.IsDBNull("aTechnologieNummer")) {
                            lvi.SubItems[chUTechNr.Index].Text = dr.GetString("aTechnologieNummer");
                        }
                        if (!dr.IsDBNull("aBezeichnung")) {
                            lvi.SubItems[chUTechBezeichnung.Index].Text = dr.GetString("aBezeichnung");
                        }
                        // Quantities show only their value, formatted by NKSMinAnzeige. soll,
                        // zusatz and gut are kept for the completion check further down, while
                        // rework and scrap are only displayed.
                        if (!dr.IsDBNull("fpSollmenge")) {
                            soll = WE.GetWertEinheit(dr, "fpSollmenge");
                            lvi.SubItems[chUSoll.Index].Text = Fenvito.Format.NKSMinAnzeige(soll.Wert);
                        }
                        if (!dr.IsDBNull("fpZusatzmenge")) {
                            zusatz = WE.GetWertEinheit(dr, "fpZusatzmenge");
                            lvi.SubItems[chUZusatz.Index].Text = Fenvito.Format.NKSMinAnzeige(zusatz.Wert); 
                        }
                        if (!dr.IsDBNull("fpGutmenge")) {
                            gut = WE.GetWertEinheit(dr, "fpGutmenge");
                            lvi.SubItems[chUGut.Index].Text = Fenvito.Format.NKSMinAnzeige(gut.Wert);
                        }
                        if (!dr.IsDBNull("fpNacharbeit")) {
                            WertEinheit nacharbeit = WE.GetWertEinheit(dr, "fpNacharbeit");
                            lvi.SubItems[chUNacharbeit.Index].Text = Fenvito.Format.NKSMinAnzeige(nacharbeit.Wert);
                        }
                        if (!dr.IsDBNull("fpAusschuss")) {
                            WertEinheit ausschuss = WE.GetWertEinheit(dr, "fpAusschuss");
                            lvi.SubItems[chUAuschuss.Index].Text = Fenvito.Format.NKSMinAnzeige(ausschuss.Wert);
                        }
                        // Dates show only their date part, in the short date format of the current
                        // culture.
                        if (!dr.IsDBNull("dateWunschfertig")) { 
                            lvi.SubItems[chUFertigZum.Index].Text = dr.GetFenvitoDate("dateWunschfertig").Date.ToShortDateString();
                        }
                        if (!dr.IsDBNull("dateEingesteuert")) {
                            lvi.SubItems[chUEingesteuertAm.Index].Text = dr.GetFenvitoDate("dateEingesteuert").Date.ToShortDateString();
                        }
                        if (!dr.IsDBNull("dateFertiggestellt")) { 
                            lvi.SubItems[chUFertigAm.Index].Text = dr.GetFenvitoDate("dateFertiggestellt").Date.ToShortDateString();
                        }
                        // Each of the four flag columns shows "Ja" or "Nein", and a null flag also
                        // counts as "Nein".
                        if (!dr.IsDBNull("bMaterialschein")) { 
                            lvi.SubItems[chUMaterialliste.Index].Text = dr.GetBoolean("bMaterialschein")?"Ja":"Nein";
                        } else {
                            lvi.SubItems[chUMaterialliste.Index].Text = "Nein";
                        }
                        if (!dr.IsDBNull("bLohnschein")) {
                            lvi.SubItems[chULohnschein.Index].Text = dr.GetBoolean("bLohnschein")?"Ja":"Nein";
                        } else {
                            lvi.SubItems[chULohnschein.Index].Text = "Nein";
                        }
                        if (!dr.IsDBNull("bKooperation")) {
                            lvi.SubItems[chUKooperation.Index].Text = dr.GetBoolean("bKooperation")?"Ja":"Nein";
                        } else {
                            lvi.SubItems[chUKooperation.Index].Text = "Nein";
                        }
                        if (!dr.IsDBNull("bDurchlauf")) {
                            lvi.SubItems[chUDurchlaufschein.Index].Text = dr.GetBoolean("bDurchlauf")?"Ja":"Nein";
                        } else {
                            lvi.SubItems[chUDurchlaufschein.Index].Text = "Nein";
                        }
                        // Adds the additional quantity to the target only when both are present.
                        // If zusatz is null, soll alone is compared against gut below.
                        if (soll != null && zusatz != null) {
                            soll+=zusatz; 
                        }
                        // When the good quantity reaches the target, the row gets the
                        // withdrawn-material colour. For example, soll 100, zusatz 5 and gut 105
                        // give 105 <= 105, so the row is coloured, while gut 104 leaves it
                        // uncoloured. If soll or gut is null, the row is never coloured.
                        if (soll != null && gut != null) {
                            if (soll <= gut) {
                                // nehmen wir lieber das Setting für entnommenes Material!!!
                                PPS.PPSTreeListViewUtils.SetListViewItemColor(lvi, ppsEinrichtung.FarbeEntnommenesMaterial);
                            }
                        }
                        // Marks the row of the order selected in vlvSearchResults with image 0.
                        // This needs a selected search result whose Tag holds an int; otherwise
                        // the index access or the cast throws.
                        if (dr.GetInt32("AuftragID")==(int)vlvSearchResults.SelectedItems[0].Tag) {
                            lvi.ImageIndex = 0;
                        }
                        // Tag holds the order ID, the same value compared against the selected
                        // search result above.
                        lvi.Tag = dr.GetInt32("AuftragID");
                        // Attaches the item to its parent, then replaces sql with a query for
                        // orders whose root is this row's AuftragID, excluding the order itself.
                        // That query joins each order to its technology and its top-level position
                        // (no OberPositionID), with good quantity as Istmenge plus Mehrarbeit. It
                        // then recurses with the new item as parent. Because of the inner joins,
                        // sub-orders lacking either a technology or a top-level position are not
                        // listed.
                        if (rootlvi is TreeListViewItem) {
                            ((TreeListViewItem)rootlvi).Items.Add(lvi);
                        } else {
                            ((PPSComponentTreeView)rootlvi).Items.Add(lvi);
                        }
                        // rekursiver Aufruf
                        // *** START hier Subselect ***
                        sql = @"SELECT fa.AuftragID, fa.eArt, fa.eStatus, fa.aAuftragnummer, fa.fpSollmenge, fa.fpSollmengeWE
                              , fa.fpZusatzmenge, fa.fpZusatzmengeWE, fa.dateWunschfertig, fa.dateEingesteuert, fa.dateFertiggestellt
                              , fa.bMaterialschein, fa.bLohnschein, fa.bKooperation, fa.bDurchlauf, t.aTechnologieNummer, t.aBezeichnung 
                              , (fap.fpIstmenge+fap.fpMehrarbeit) AS fpGutmenge, fap.fpIstmengeWE AS fpGutmengeWE, fap.fpNacharbeit, fap.fpNacharbeitWE
                              , fap.fpAusschuss, fap.fpAusschussWE 
                              FROM fertigungsauftrag fa
                              INNER JOIN Technologie t ON fa.TechnologieID = t.TechnologieID
                              INNER JOIN FertigungsauftragsPosition fap ON fap.AuftragID = fa.AuftragID AND fap.OberPositionID is Null
                              WHERE fa.root = "+dr.GetInt32("AuftragID") + " AND fa.AuftragID <> fa.root";
                        // *** ENDE hier Subselect ***
                        AppendUnterAufträge(sql, lvi);
                    }
                }
            }
        }
        #endregion
        #region private events

        /// <summary>
        /// Chooses the tooltip by the item's ImageIndex: 0 warns that the delivery deadline is
        /// near, 1 that it has passed. Any other index, including the -1 of an item without an
        /// image, yields null.
        /// </summary>
        private void vlvSearchResult_QueryToolTipText(ListViewItem lvi, out string text) {
            int nr = lvi.ImageIndex;
            switch(nr) {
                case 0:
                    text = "Die Lieferfrist ist nahe!";
                    break;
                case 1:
                    text = "Die Lieferfrist ist abgelaufen!";
                    break;
                default:
                    text = null;
                    break;
            }
        }
        #endregion
    }
    // *** ENDE LbSearchAuftrag_LbSearchAll ***
}
