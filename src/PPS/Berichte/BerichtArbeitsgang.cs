/*
 * Saves, reloads and prints a cost report on work steps (Arbeitsgang), which can be narrowed to
 * several work steps, one cost centre and a completion date range. The first constructor only
 * records the selection for a new report. The second reads a saved report from ArbeitsgangBericht
 * and ArbeitsgangBerichtTabelle and rebuilds a flat overview list view and a two-level tree list
 * view from its rows. SaveReport writes the selection and every displayed row back in the row
 * format that constructor parses, and Drucken turns the same two views into three DataTables for
 * the print preview. FertigungsauftragInfoNeuLaden loads the finished production orders that match
 * the selection into a cached array, which LightWeightFertigungsaufträge fills lazily and
 * FertigungsaufrägeBehalten narrows.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using Benutzerverwaltung;
using FormularModul;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Data;

using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien;

namespace PPS.Berichte
{
    /// <summary>
    /// Report type ArbeitsgangBericht; the list views passed to the loading constructor are the
    /// shared state that SaveReport and Drucken read.
    /// </summary>
    class BerichtArbeitsgang : SpezialBericht
    {
        #region Konstanten
        /// <summary>
        /// Values of the Formatierung column; the loading constructor sends TABELLE1_* rows to the
        /// overview list and every other value to the tree.
        /// </summary>
        public const int TABELLE1_NORMAL      = 1;
        public const int TABELLE1_FETT        = 2;
        public const int TABELLE2_NORMAL      = 3;
        public const int TABELLE2_FETT        = 4;
        public const int TABELLE2_HERVORHEBEN = 5;

        /// <summary>
        /// Values for the modus parameter of Drucken.
        /// </summary>
        public const int DRUCKEN_NUR_ÜBERSICHT = 0;
        public const int DRUCKEN_MIT_FA = 1;
        public const int DRUCKEN_FA_DETAILLIERT = 2;

        /// <summary>
        /// Readable texts shown in place of the "------" placeholder; SaveReport turns them back
        /// into "------", so the stored form stays the placeholder.
        /// </summary>
        public static string VORKALKULATION_NICHT_GEFUNDEN = "Vorkalkulation nicht gefunden";
        public static string MATERIAL_NICHT_BERÜCKSICHTIGT = "Material/Baugruppen nicht berücksichtigt";
        #endregion

        #region Variablen
        /// <summary>
        /// Single selected work step, written as ArbeitsgangID when the list holds fewer than two
        /// entries.
        /// </summary>
        public Arbeitsgang      Arbeitsgang    = null;
        /// <summary>
        /// Multiple selection; when it has entries it takes precedence over Arbeitsgang in the
        /// order query.
        /// </summary>
        private ArrayList       arbeitsgänge;
        public FiBuModul.Kostenstelle    Kostenstelle   = null;
        /// <summary>
        /// Lower bound on the completion date; the default value puts no practical lower limit on
        /// the query.
        /// </summary>
        public DateTime         DtVon          = default(DateTime);
        /// <summary>
        /// Upper bound; the default value is replaced by the last day of year 9999 in
        /// FertigungsauftragInfoNeuLaden.
        /// </summary>
        public DateTime         DtBis          = default(DateTime);

        public ArrayList        Arbeitsgänge
        {
            get { return arbeitsgänge; }
        }

        // Wenn true, werden für diese Berichtserstellung bzw. alle Parameterladungen alle in den Zusatzkosten-Kostenbuchungen enthaltenen Fixkosten ignoriert
        public bool             FixeKostenIgnorieren = BerichtArbeitsgang.V2_3_8;

        /// <summary>
        /// Both views stay null after the first constructor until they are assigned, and SaveReport
        /// and Drucken throw while either is null.
        /// </summary>
        public FenvitoListView   LvÜbersicht         = null;
        public PPSComponentTreeView TlvEinzelpositionen = null;
        /// <summary>
        /// Static cache for V2_3_8: -1 means not yet checked, 1 means true, 0 means false.
        /// </summary>
        private static int      v2_3_8 = -1;

        /// <summary>
        /// Cache of matching orders; it stays null until FertigungsauftragInfoNeuLaden runs.
        /// </summary>
        private LightWeightFertigungsauftrag[] faInfos = null;
        #endregion

        #region Constructor
        /// <summary>
        /// Builds a report for a new evaluation from the selection alone, without database access
        /// or list views.
        /// </summary>
        public BerichtArbeitsgang(Arbeitsgang ag, FiBuModul.Kostenstelle kst, ArrayList ags, DateTime von, DateTime bis) : base(SpezialBerichtTyp.ArbeitsgangBericht)
        {
            Arbeitsgang = ag;
            arbeitsgänge = ags;
            Kostenstelle = kst;
            DtVon = von;
            DtBis = bis;
        }

        /// <summary>
        /// Rebuilds a saved report: the selection comes from ArbeitsgangBericht, and the display
        /// rows come from ArbeitsgangBerichtTabelle in LaufendeNummer order.
        /// </summary>
        public BerichtArbeitsgang(int SpezialBerichtID, FenvitoListView lvÜbersicht, PPSComponentTreeView tlvEinzelpositionen, Font fontBold) : base(SpezialBerichtID)
        {
            if (lvÜbersicht == null || tlvEinzelpositionen == null)
            {
                throw new ApplicationException("Listviews nicht initialisiert.");
            }
            // typ is set by the base constructor from the stored report, so this rejects IDs that
            // belong to other report types.
            if (typ != SpezialBerichtTyp.ArbeitsgangBericht)
            {
                throw new ApplicationException("Falscher Berichtstyp.");
            }

            LvÜbersicht = lvÜbersicht;
            TlvEinzelpositionen = tlvEinzelpositionen;

            // Clearing first means that loading into views that already hold rows replaces those
            // rows.
            lvÜbersicht.Items.Clear();
            tlvEinzelpositionen.Items.Clear();


            // Details über Fertigungsauftrag auslesen
            string sql = "SELECT * FROM ArbeitsgangBericht WHERE PPSBerichtID = " + SpezialBerichtID;
            // SaveReport writes one header row per work step, so several rows may come back;
            // dates, cost centre and the fix-cost flag are repeated on each row, and the last row
            // read wins.
            using (IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                ArrayList ags = new ArrayList();
                bool erster = true;
                while (r.Read())
                {
                    DtVon = r.GetDateTime("dateVon");
                    DtBis = r.GetDateTime("dateBis");
                    // The eignorefix column is read only when the version check passes, matching
                    // SaveReport, which writes it only in that case.
                    if (V2_3_8)
                    {
                        FixeKostenIgnorieren = r.GetInt16("eignorefix") == 1;
                    }
                    // An ArbeitsgangID of 0 means that no single work step was stored, for example
                    // in a report by cost centre.
                    if (r.GetInt32("ArbeitsgangID") != 0)
                    {
                        ags.Add(new Arbeitsgang(r.GetInt32("ArbeitsgangID")));
                    }
                    int nummer = r.GetInt32("KostenstelleID");
                    if (nummer != 0)
                    {
                        Kostenstelle = new FiBuModul.Kostenstelle(User.Current, nummer);
                    }
                    erster = false;
                }
                // erster is still true only when the loop read no rows.
                if (erster)
                {
                    throw new ApplicationException("Datensatz nicht gefunden.");
                }
                // Reverses SaveReport: two or more header rows restore the list, and exactly one
                // row restores the single work step.
                if (ags.Count > 1)
                {
                    arbeitsgänge = ags;
                }
                else if (ags.Count == 1)
                {
                    Arbeitsgang = (Arbeitsgang)ags[0];
                }
            }

            // Tabellendaten auslesen
            sql = "SELECT * FROM ArbeitsgangBerichtTabelle WHERE PPSBerichtID = " + SpezialBerichtID + " ORDER BY LaufendeNummer ASC";
            using (IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                while(r.Read())
                {
                    // Formatierung decides the target view: 1 or 2 give an overview row, and any
                    // other value gives a tree row.
                    int format = r.GetInt16("Formatierung");
                    if (format == TABELLE1_FETT || format == TABELLE1_NORMAL)
                    {
                        string[] items = new string[lvÜbersicht.Columns.Count];
                        items[0] = r.GetString("aSpalte1");
                        items[1] = r.GetString("aSpalte2");
                        decimal wert = r.GetDecimal("Wert");
                        decimal min = -1;
                        // aSpalte3 packs the two visible cost columns and the minimum value. For
                        // example, "12,50/10,00\5.5" gives "12,50" and "10,00" as texts and 5.5 as
                        // the minimum.
                        string tolerance = r.GetString("aSpalte3");
                        int sp1 = tolerance.IndexOf('/');
                        // Without a slash the whole text goes into column 2, column 3 stays empty
                        // and no minimum is parsed.
                        if (sp1 == -1)
                        {
                            items[2] = tolerance;
                            items[3] = "";
                        }
                        else
                        {
                            items[2] = tolerance.Substring(0, sp1);
                            
                            // The backslash is searched only from the slash onward; the minimum
                            // after it is parsed with the invariant culture, matching the way
                            // SaveReport writes it.
                            int sp2 = tolerance.IndexOf('\\', sp1);
                            if (sp2 > -1)
                            {
                                items[3] = tolerance.Substring(sp1 + 1, sp2 - 1 - sp1);
                                min = decimal.Parse(tolerance.Substring(sp2 + 1, tolerance.Length - 1 - sp2),
                                    CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                items[3] = tolerance.Substring(sp1 + 1, tolerance.Length - 1 - sp1);
                            }
                        }

                        ListViewItem lvi = new ListViewItem(items);
                        // The numeric value travels in the Tag of column 2, and SaveReport reads
                        // it back from there.
                        lvi.SubItems[2].Tag = r.GetDecimal("Wert");

                        if (format == TABELLE1_FETT)
                        {
                            lvi.SubItems[0].Font = fontBold;
                            lvi.SubItems[1].Font = fontBold;
                            lvi.SubItems[2].Font = fontBold;
                            lvi.SubItems[3].Font = fontBold;
                        }
                        if (wert != -1)
                        {
                            lvi.SubItems[2].Tag = wert;
                        }
                        // -1 is the marker for "no minimum parsed", so only a parsed value is
                        // stored in the Tag of column 3.
                        if (min != -1)
                        {
                            lvi.SubItems[3].Tag = min;
                        }
                        lvÜbersicht.Items.Add(lvi);
                    }
                    else
                    {
                        // The most recent top-level tree item, taken before the new item is added,
                        // becomes the parent of child rows.
                        TreeListViewItem aktPos = null;
                        if (tlvEinzelpositionen.Items.Count > 0)
                        {
                            aktPos = tlvEinzelpositionen.Items[tlvEinzelpositionen.Items.Count - 1];
                        }
                        TreeListViewItem tlvi = new TreeListViewItem(new string[tlvEinzelpositionen.Columns.Count]);

                        tlvi.SubItems[0].Text = r.GetString("aSpalte1");

                        string sp2 = r.GetString("aSpalte2");
                        string sp2t1 = "";
                        string sp2tag = null;
                        // A newline in aSpalte2 separates the visible text from a supplementary
                        // description, which is kept in the Tag of column 1 and printed in
                        // DRUCKEN_MIT_FA.
                        if (sp2.IndexOf("\n") > -1)
                        {
                            sp2t1 = sp2.Substring(0, sp2.IndexOf("\n"));
                            sp2tag = sp2.Substring(sp2.IndexOf("\n") + 1, sp2.Length - (sp2.IndexOf("\n") + 1));
                        }
                        else
                        {
                            sp2t1 = sp2;
                        }
                        tlvi.SubItems[1].Text = sp2t1;
                        if (sp2tag != null)
                        {
                            tlvi.SubItems[1].Tag = sp2tag;
                        }
                        tlvi.SubItems[2].Text = r.GetString("aSpalte3");

                        decimal wert = r.GetDecimal("Wert");
                        decimal min = -1;
                        // Tree rows use aSpalte4 for the same "text/text\minimum" packing that
                        // overview rows use in aSpalte3, one column further right.
                        string tolerance = r.GetString("aSpalte4");
                        int sp1 = tolerance.IndexOf('/');
                        if (sp1 == -1)
                        {
                            tlvi.SubItems[3].Text = tolerance;
                            tlvi.SubItems[4].Text = "";
                        }
                        else
                        {
                            tlvi.SubItems[3].Text = tolerance.Substring(0, sp1);

                            int sp3 = tolerance.IndexOf('\\', sp1);
                            if (sp3 > -1)
                            {
                                tlvi.SubItems[4].Text = tolerance.Substring(sp1 + 1, sp3 - 1 - sp1);
                                min = decimal.Parse(tolerance.Substring(sp3 + 1, tolerance.Length - 1 - sp3),
                                    CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                tlvi.SubItems[4].Text = tolerance.Substring(sp1 + 1, tolerance.Length - 1 - sp1);
                            }
                        }
                        if (wert != -1)
                        {
                            tlvi.SubItems[3].Tag = wert;
                        }
                        if (min != -1)
                        {
                            tlvi.SubItems[4].Tag = min;
                        }

                        if (format == TABELLE2_FETT)
                        {
                            tlvi.SubItems[0].Font = fontBold;
                            tlvi.SubItems[1].Font = fontBold;
                            tlvi.SubItems[2].Font = fontBold;
                            tlvi.SubItems[3].Font = fontBold;
                            tlvi.SubItems[4].Font = fontBold;
                        }
                        else if (format == TABELLE2_HERVORHEBEN)
                        {
                            tlvi.SubItems[3].Font = fontBold;
                        }

                        // A TABELLE2_FETT row always starts a new top-level item, and other rows
                        // attach to the last one; a non-bold row before any top-level item is
                        // added at the top level itself.
                        if (aktPos == null || format == TABELLE2_FETT)
                        {
                            tlvEinzelpositionen.Items.Add(tlvi);
                        }
                        else
                        {
                            aktPos.Items.Add(tlvi);
                        }

                        // Both the text "Fertigungsauftrag wurde nicht kalkuliert" and the
                        // placeholder "------" mark a row without a preliminary costing: the whole
                        // row is relabelled and coloured red, and Drucken skips red child rows.
                        if(tlvi.SubItems[0].Text == "Fertigungsauftrag wurde nicht kalkuliert" || tlvi.SubItems[0].Text == "------")
                        {
                            tlvi.SubItems[0].Text = VORKALKULATION_NICHT_GEFUNDEN;
                            tlvi.SubItems[1].Text = MATERIAL_NICHT_BERÜCKSICHTIGT;
                            for (int i = 0; i < tlvi.SubItems.Count; i++)
                            {
                                tlvi.SubItems[i].ForeColor = Color.Red;
                            }
                        }
                        else if (tlvi.SubItems[4].Text == "------")
                        {
                            tlvi.SubItems[4].Text = VORKALKULATION_NICHT_GEFUNDEN;
                            tlvi.SubItems[4].ForeColor = Color.Red;
                        }
                    }
                }
            }
        }
        #endregion

        #region Methoden
        /// <summary>
        /// Loads the order array on first access and then returns the cached array until
        /// FertigungsauftragInfoNeuLaden is called again.
        /// </summary>
        public LightWeightFertigungsauftrag[] LightWeightFertigungsaufträge
        {
            get
            {
                if (faInfos == null)
                {
                    FertigungsauftragInfoNeuLaden();
                }
                return faInfos;
            }
        }
        /// <summary>
        /// Entfernt alle Aufträge, deren ID nicht enthaltet ist
        /// </summary>
        public void FertigungsaufrägeBehalten(ArrayList ids)
        {
            List<LightWeightFertigungsauftrag> fa2 = new List<LightWeightFertigungsauftrag>();

            foreach (LightWeightFertigungsauftrag fa in faInfos)
            {
                foreach (int id in ids)
                {
                    if (id == fa.ID)
                    {
                        fa2.Add(fa);
                        break;
                    }
                }
            }
            faInfos = fa2.ToArray();
        }

        /// <summary>
        /// Builds one query from the selection and creates a separate order object per result row,
        /// so an order with several matching positions appears several times with the same ID.
        /// </summary>
        public void FertigungsauftragInfoNeuLaden()
        {
            DateTime bis = DtBis;
            // Without an upper bound the end of year 9999 is used, so every completed order
            // qualifies.
            if (DtBis == default(DateTime))
            {
                bis = new DateTime(9999, 12, 31);
            }
            else
            {
                bis = DtBis;
            }
            string sql = "SELECT DISTINCT ag.ArbeitsgangID, fa.aAuftragNummer, fa.AuftragID, fa.TechnologieID, fa.eArt, " +
                "fap.PositionID, fap.fpIstMenge, fap.fpIstMengeWE, fap.fpSollMenge, fap.fpSollMengeWE, fap.fpMehrarbeit, fap.fpMehrarbeitWE, " +
                "fap.fpNacharbeit, fap.fpNacharbeitWE, fap.fpAusschuss, fap.fpAusschussWE, fap.fpMengeAGSoll, fap.aPositionsNummer, f.FLID, " +
                "fa.dateFertiggestellt, fa.dateWunschStart, fa.dateEingesteuert, fa.vorkalkulationID, fap.TechPosID, fap.TechPosMatID " +
                "FROM Arbeitsgang basisAG " +
                "JOIN Arbeitsgang ag ON basisag.aArbeitsgangnummer = ag.aArbeitsgangnummer " +
                "JOIN fertigungsauftragsposition fap ON ag.ArbeitsgangID = fap.KomponentenID AND fap.eTyp = 1 " +
                "JOIN fertigungsauftrag fa ON fa.AuftragID = fap.AuftragID ";

            // The status table is joined only for a cost-centre filter, because the filter
            // condition below is on the worker recorded there; DISTINCT collapses the identical
            // rows that several status entries would produce.
            if (Kostenstelle != null)
            {
                sql += "JOIN Arbeitsgangstatus ast ON ast.PositionID = fap.PositionID ";
            }

            // Date parts are concatenated without zero padding, so single-digit months, days and
            // times appear as one digit in the literal.
            sql += "LEFT JOIN Fremdleistung f ON fap.PositionID = f.FAPID " +
                    "WHERE fa.dateFertiggestellt >= '" + this.DtVon.Year + "-" + this.DtVon.Month + "-" +
                       this.DtVon.Day + " " + this.DtVon.Hour + ":" + this.DtVon.Minute + ":" + this.DtVon.Second + "' " +
                    "AND fa.dateFertiggestellt <= '" + bis.Year + "-" + bis.Month + "-" +
                       bis.Day + " " + bis.Hour + ":" + bis.Minute + ":" + bis.Second + "'";
            // The work steps are combined with OR inside parentheses, so the OR does not escape
            // the preceding AND conditions.
            if (arbeitsgänge != null && arbeitsgänge.Count > 0)
            {
                sql += " AND (basisag.ArbeitsgangID = " + ((Arbeitsgang)arbeitsgänge[0]).ID;
                for (int i = 1; i < arbeitsgänge.Count; i++)
                {
                    sql += " OR basisag.ArbeitsgangID = " + ((Arbeitsgang)arbeitsgänge[i]).ID;
                }
                sql += ")";
            }
            else if (Arbeitsgang != null)
            {
                sql += " AND basisag.ArbeitsgangID = " + Arbeitsgang.ID;
            }
            if (Kostenstelle != null)
            {
                // Keeps positions whose worker belongs to personnel assigned to the chosen cost
                // centre.
                sql += " AND ast.ArbeitskraftID IN (SELECT a.Arbeitskraftid FROM arbeitskraft a JOIN personal p ON p.PersID = a.PersID WHERE p.KostenStelleID = " + Kostenstelle.ID + ")";
            }
            sql += " ORDER BY basisag.ArbeitsgangID, fa.aAuftragNummer";
            ArrayList faInfosTemp = new ArrayList();

            using (IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                while (r.Read())
                {
                    LightWeightFertigungsauftrag fa = new LightWeightFertigungsauftrag(r.GetInt32("AuftragID"));
                    fa.Technologie = new Technologie(r.GetInt32("TechnologieID"));
                    fa.VorkalkulationID = r.GetNullsafeInt("vorkalkulationID");
                    fa.Nummer = r.GetString("aAuftragNummer");

                    LightWeightFertigungsauftragPosition fap = new LightWeightFertigungsauftragPosition(fa);
                    fap.ID = r.GetInt32("PositionID");
                    fap.Typ = PositionsTyp.Arbeitsgang;
                    fap.IstMenge = WE.GetWertEinheit(r, "fpIstMenge");
                    fap.SollMenge = WE.GetWertEinheit(r, "fpSollMenge");
                    fap.Nacharbeit = WE.GetWertEinheit(r, "fpNacharbeit");
                    fap.Mehrarbeit = WE.GetWertEinheit(r, "fpMehrarbeit");
                    fap.Ausschuss = WE.GetWertEinheit(r, "fpAusschuss");
                    fap.KomponentenID = r.GetInt32("ArbeitsgangID");
                    fap.MengeAGSoll = r.GetDecimal("fpMengeAGSoll");
                    fap.PositionsNummer = r.GetString("aPositionsNummer");
                    fap.TechPosMatZuordnungID = r.GetInt32("TechPosMatID");
                    fap.FremdleistungID = r.GetNullsafeInt("FLID");
                    if (!r.IsDBNull("TechPosID"))
                    {
                        fap.TechPosID = r.GetInt32("TechPosID");
                    }
                    fa.AGFap = fap;

                    fa.AG = new Arbeitsgang(r.GetInt32("ArbeitsgangID"));
                    // Order kind: eArt 0 gives "FA", 1 gives "LA", and any other value gives "UA".
                    if (r.GetInt16("eArt") == 0)
                    {
                        fa.Kürzel = "FA";
                    }else if (r.GetInt16("eArt") == 1)
                    {
                        fa.Kürzel = "LA";
                    }else{
                        fa.Kürzel = "UA";
                    }

                    // Berechnung des frühesten Starttermins des Arbeitsgangs
                    if (!r.IsDBNull("dateEingesteuert") && !r.IsDBNull("dateWunschStart"))
                    {
                        DateTime eingesteuert = r.GetDateTime("dateEingesteuert");
                        DateTime wunschStart = r.GetDateTime("dateWunschStart");
                        fa.Von = eingesteuert < wunschStart ? eingesteuert : wunschStart;
                    }
                    else if (r.IsDBNull("dateEingesteuert") && !r.IsDBNull("dateWunschStart"))
                    {
                        fa.Von = r.GetDateTime("dateWunschStart");
                    }
                    else if (!r.IsDBNull("dateEingesteuert") && r.IsDBNull("dateWunschStart"))
                    {
                        fa.Von = r.GetDateTime("dateEingesteuert");
                    }
                    else if (r.IsDBNull("dateEingesteuert") && r.IsDBNull("dateWunschStart"))
                    {
                        fa.Von = r.GetDateTime("dateFertiggestellt");
                    }
                    fa.Bis = r.GetDateTime("dateFertiggestellt");
                    faInfosTemp.Add(fa);
                }
            }

            // Replaces the cache only after the reader has been fully read, so a failing query
            // leaves the previous array in place.
            faInfos = new LightWeightFertigungsauftrag[faInfosTemp.Count];
            for (int i = 0; i < faInfosTemp.Count; i++)
            {
                faInfos[i] = (LightWeightFertigungsauftrag)faInfosTemp[i];
            }
        }

        /// <summary>
        /// Computes a number from the first three dot-separated parts of the current user's Mandant
        /// version string as major*1000000 + minor*10000 + patch*100. For example, "2.3.8" gives
        /// 2030800 and passes, and "2.3.7" gives 2030700 and fails. The result is cached for the
        /// whole process.
        /// </summary>
        public static bool V2_3_8
        {
            get
            {
                if (v2_3_8 == -1)
                {
                    string[] versionsnummer = User.Current.Mandant.FenvitoVersion.Split('.');
                    int fenvitoVersion = Convert.ToInt32(versionsnummer[0]) * 1000000 + Convert.ToInt32(versionsnummer[1]) * 10000 + Convert.ToInt32(versionsnummer[2]) * 100;

                    if (fenvitoVersion >= 2030800)
                    {
                        v2_3_8 = 1;
                    }
                    else
                    {
                        v2_3_8 = 0;
                    }
                }
                return v2_3_8 == 1;
            }
        }

        protected override void SaveReport()
        {
            if (TlvEinzelpositionen == null || LvÜbersicht == null)
            {
                throw new ApplicationException("Listviews nicht an Bericht übergeben.");
            }
            int kstID = Kostenstelle != null ? Kostenstelle.ID : 0;
            int agID = Arbeitsgang != null ? Arbeitsgang.ID : 0;
            string sql;
            // One header row is written for a single work step or none (ArbeitsgangID 0); with two
            // or more entries each work step gets its own row, which the loader recognises by the
            // row count.
            if (arbeitsgänge == null || arbeitsgänge.Count < 2)
            {
                sql = "INSERT INTO ArbeitsgangBericht (PPSBerichtID, ArbeitsgangID, KostenstelleID, dateVon, dateBis" + (V2_3_8 ? ",eignorefix" : "") + ") " +
                                                "VALUES (" + id + ", " + agID + ", " + kstID + "," + DbTools.DateTimeToDBValueApostr(this.DtVon) + "," + DbTools.DateTimeToDBValueApostr(this.DtBis) + (V2_3_8 ? (FixeKostenIgnorieren ? ",1" : ",0") : "") + ")";
                User.Current.Datenbankverbindung.nonquery(sql);
            }
            else
            {
                foreach (Arbeitsgang a in arbeitsgänge)
                {
                    sql = "INSERT INTO ArbeitsgangBericht (PPSBerichtID, ArbeitsgangID, KostenstelleID, dateVon,dateBis" + (V2_3_8 ? ",eignorefix" : "") + ") " +
                                                "VALUES (" + id + ", " + a.ID + ", " + kstID + "," + DbTools.DateTimeToDBValueApostr(this.DtVon) + "," + DbTools.DateTimeToDBValueApostr(this.DtBis) + (V2_3_8 ? (FixeKostenIgnorieren ? ",1" : ",0") : "") + ")";
                    User.Current.Datenbankverbindung.nonquery(sql);
                }
            }



            // The sequence number continues across both tables, so ORDER BY LaufendeNummer on
            // reload restores the overview rows first and then the tree rows in their saved order.
            int lfdNr = 0;
            // Listviews auslesen und in BerichtTabellen speichern

            // LV Übersicht
            bool erster = true;
            foreach (ListViewItem lvi in LvÜbersicht.Items)
            {
                lfdNr++;

                // A missing Tag is stored as 0; on reload that 0 becomes the Tag, because only -1
                // is treated as absent there.
                decimal wert = new decimal(0.00);
                if (lvi.SubItems[2].Tag != null)
                {
                    wert = (decimal)lvi.SubItems[2].Tag;
                }

                decimal min = new decimal(0.00);
                if (lvi.SubItems[3].Tag != null)
                {
                    min = (decimal)lvi.SubItems[3].Tag;
                }
                // The first row and every row directly after a row whose first three columns are
                // empty are saved as bold. For example, heading, value, blank, heading gives FETT,
                // NORMAL, NORMAL, FETT.
                int lvTyp = erster ? BerichtArbeitsgang.TABELLE1_FETT : BerichtArbeitsgang.TABELLE1_NORMAL;
                erster = lvi.SubItems[0].Text == "" && lvi.SubItems[1].Text == "" && lvi.SubItems[2].Text == "";

                // Overview rows pack columns 2 and 3 and the minimum into aSpalte3 with a slash
                // and a backslash separator, and leave aSpalte4 empty.
                sql = "INSERT INTO ArbeitsgangBerichtTabelle (PPSBerichtID, LaufendeNummer, Formatierung, aSpalte1, aSpalte2, " +
                      "aSpalte3, aSpalte4, Wert) VALUES (" + id + ", " +
                      lfdNr + ", " + lvTyp + ", '" + DbTools.EscapeFullText(lvi.SubItems[0].Text) + "', '" +
                      DbTools.EscapeFullText(lvi.SubItems[1].Text) + "', '" + DbTools.EscapeFullText(lvi.SubItems[2].Text) + "/" +
                      DbTools.EscapeFullText(lvi.SubItems[3].Text) + "\\\\" + min.ToString(CultureInfo.InvariantCulture) + "', '', '" +
                      wert.ToString(CultureInfo.InvariantCulture) + "')";
                User.Current.Datenbankverbindung.nonquery(sql);
            }


            // LV Einzelpositionen
            foreach (TreeListViewItem tlvi in TlvEinzelpositionen.Items)
            {
                lfdNr++;

                decimal wert = new decimal(0.00);
                if (tlvi.SubItems[3].Tag != null)
                {
                    wert = (decimal)tlvi.SubItems[3].Tag;
                }

                decimal min = new decimal(0.00);
                if (tlvi.SubItems[4].Tag != null)
                {
                    min = (decimal)tlvi.SubItems[4].Tag;
                }


                string asp1 = tlvi.SubItems[0].Text;
                string asp2 = tlvi.SubItems[1].Text;
                string asp3 = tlvi.SubItems[2].Text;
                string tole = tlvi.SubItems[3].Text;
                string minT = tlvi.SubItems[4].Text;
                // Zurück zu alter Formatierung
                if (asp1 == VORKALKULATION_NICHT_GEFUNDEN)
                {
                    asp1 = "------";
                }
                if (asp2 == MATERIAL_NICHT_BERÜCKSICHTIGT)
                {
                    asp2 = "------";
                }
                if (minT == VORKALKULATION_NICHT_GEFUNDEN)
                {
                    minT = "------";
                }


                // Every top-level item is saved as TABELLE2_FETT regardless of its font, because
                // the loader starts a new parent only for that format.
                sql = "INSERT INTO ArbeitsgangBerichtTabelle (PPSBerichtID, LaufendeNummer, Formatierung, aSpalte1, aSpalte2, " +
                      "aSpalte3, aSpalte4, Wert) VALUES (" + id + ", " +
                      lfdNr + ", " + BerichtArbeitsgang.TABELLE2_FETT + ", '" + DbTools.EscapeFullText(asp1) + "', '" +
                      DbTools.EscapeFullText(asp2) + "', '" + DbTools.EscapeFullText(asp3) + "', '" +
                      DbTools.EscapeFullText(tole) + "/" + DbTools.EscapeFullText(minT) + "\\\\" + min.ToString(CultureInfo.InvariantCulture) + "', '" +
                      wert.ToString(CultureInfo.InvariantCulture) + "')";
                User.Current.Datenbankverbindung.nonquery(sql);

                foreach (TreeListViewItem tlvi2 in tlvi.Items)
                {
                    lfdNr++;

                    // Children are saved as normal rows, or highlighted when their cost centre
                    // column shows the report's cost-centre number; the comparison is on the
                    // displayed text.
                    int format = BerichtArbeitsgang.TABELLE2_NORMAL;
                    if (this.Kostenstelle != null)
                    {
                        if (this.Kostenstelle.Nummer.ToString() == tlvi2.SubItems[2].Text)
                        {
                            format = BerichtArbeitsgang.TABELLE2_HERVORHEBEN;
                        }
                    }

                    string nachtragsbeschreibung = "";
                    // The supplementary description is appended after an escaped newline sequence,
                    // matching the newline split in the loading constructor.
                    if (tlvi2.SubItems[1].Tag != null && tlvi2.SubItems[1].Tag is string)
                    {
                        nachtragsbeschreibung = "\\n" + DbTools.EscapeFullText((string)tlvi2.SubItems[1].Tag);
                    }

                    wert = new decimal(0.00);
                    min = new decimal(0.00);

                    // When a Tag is not a decimal the cast throws and the values stay 0; if the
                    // value cast fails, the minimum is not read either.
                    try
                    {
                        if (tlvi2.SubItems[3].Tag != null)
                        {
                            wert = (decimal)tlvi2.SubItems[3].Tag;
                        }
                        if (tlvi2.SubItems[4].Tag != null)
                        {
                            min = (decimal)tlvi2.SubItems[4].Tag;
                        }
                    }
                    catch { }

                    sql = "INSERT INTO ArbeitsgangBerichtTabelle (PPSBerichtID, LaufendeNummer, Formatierung, aSpalte1, aSpalte2, " +
                          "aSpalte3, aSpalte4, Wert) VALUES (" + id + ", " +
                          lfdNr + ", " + format + ", '" + DbTools.EscapeFullText(tlvi2.SubItems[0].Text) + "', '" +
                          DbTools.EscapeFullText(tlvi2.SubItems[1].Text) + nachtragsbeschreibung + "', '" + DbTools.EscapeFullText(tlvi2.SubItems[2].Text) + "', '" +
                          DbTools.EscapeFullText(tlvi2.SubItems[3].Text) + "/" +
                          DbTools.EscapeFullText(tlvi2.SubItems[4].Text) + "\\\\" + min.ToString(CultureInfo.InvariantCulture) + "', '" +
                          wert.ToString(CultureInfo.InvariantCulture) + "')";
                    User.Current.Datenbankverbindung.nonquery(sql);
                }
            }
        }

        /// <summary>
        /// Removes both the header rows and all table rows stored under this report ID.
        /// </summary>
        protected override void DeleteReport()
        {
            User.Current.Datenbankverbindung.nonquery("DELETE FROM ArbeitsgangBericht WHERE PPSBerichtID = " + id);
            User.Current.Datenbankverbindung.nonquery("DELETE FROM ArbeitsgangBerichtTabelle WHERE PPSBerichtID = " + id);
        }

        /**
         * Kurzbeschreibung: Druckt die ListViews in eine Drucktabelle und übergibt sie
         *                   an den Formulareditor
         * @param modus Beschreibt, welche Positionen/Details mit ausgedruckt werden sollen
         *               DRUCKEN_NUR_ÜBERSICHT - Nur die Übersichtstabelle wird ausgedruckt
         *               DRUCKEN_MIT_FA        - Übersicht und Hauptpositionen mit FA-Nummern
         *               DRUCKEN_FA_DETAILLIERT - Alle Positionen der TreeListView
         * */
        public void Drucken(int modus)
        {
            if (TlvEinzelpositionen == null || LvÜbersicht == null)
            {
                throw new ApplicationException("Listviews nicht an Bericht übergeben.");
            }

            DataTable ArbeitsgangBerichtZusammenfassung = new DataTable("ArbeitsgangBerichtZusammenfassung");
            ArbeitsgangBerichtZusammenfassung.Columns.Add("aZeilentypMetadatum", typeof(string));
            ArbeitsgangBerichtZusammenfassung.Columns.Add("aPosition", typeof(string));
            ArbeitsgangBerichtZusammenfassung.Columns.Add("aBezeichnung", typeof(string));
            ArbeitsgangBerichtZusammenfassung.Columns.Add("aKosten", typeof(string));
            ArbeitsgangBerichtZusammenfassung.Columns.Add("aKostenSoll", typeof(string));


            DataTable ArbeitsgangBerichtDetailsHauptpositionen = new DataTable("ArbeitsgangBerichtDetailsHauptpositionen");
            ArbeitsgangBerichtDetailsHauptpositionen.Columns.Add("aZeilentypMetadatum", typeof(int));
            ArbeitsgangBerichtDetailsHauptpositionen.Columns.Add("aPosition", typeof(string));
            ArbeitsgangBerichtDetailsHauptpositionen.Columns.Add("aBezeichnung", typeof(string));
            ArbeitsgangBerichtDetailsHauptpositionen.Columns.Add("aKostenstelle", typeof(string));
            ArbeitsgangBerichtDetailsHauptpositionen.Columns.Add("aKosten", typeof(string));
            ArbeitsgangBerichtDetailsHauptpositionen.Columns.Add("aKostenSoll", typeof(string));

            DataTable ArbeitsgangBerichtDetailsUnterpositionen = new DataTable("ArbeitsgangBerichtDetailsUnterpositionen");
            ArbeitsgangBerichtDetailsUnterpositionen.Columns.Add("aZeilentypMetadatum", typeof(int));
            ArbeitsgangBerichtDetailsUnterpositionen.Columns.Add("aPosition", typeof(string));
            ArbeitsgangBerichtDetailsUnterpositionen.Columns.Add("aBezeichnung", typeof(string));
            ArbeitsgangBerichtDetailsUnterpositionen.Columns.Add("aKostenstelle", typeof(string));
            ArbeitsgangBerichtDetailsUnterpositionen.Columns.Add("aKosten", typeof(string));
            ArbeitsgangBerichtDetailsUnterpositionen.Columns.Add("aKostenSoll", typeof(string));

            if (TlvEinzelpositionen == null || LvÜbersicht == null)
            {
                throw new ApplicationException("Listviews nicht an Bericht übergeben.");
            }
            int kstID = Kostenstelle != null ? Kostenstelle.ID : 0;
            int agID = Arbeitsgang != null ? Arbeitsgang.ID : 0;

            //Übersicht drucken

            //Kopfzeile
            ArbeitsgangBerichtZusammenfassung.Rows.Add(new object[] { "", agID == 0 ? "[BERICHT_KOSTENSTELLE]" : "[BERICHT_ARBEITSGANG]", "", "", "" });
            bool erster = true;
            bool leerzeilegebeben = false;
            string arbeitsgang = "";
            foreach (ListViewItem lvi in LvÜbersicht.Items)
            {
                // The first row and each row after one with an empty first column are marked for
                // highlighting; rows with empty first and second columns become blank-line
                // markers.
                string tabelle = erster ? "[ZUS_HERVORHEBEN]" : "[ZUS_NORMAL]";
                erster = lvi.SubItems[0].Text == "";
                if (lvi.SubItems[0].Text == "" && lvi.SubItems[1].Text == "")
                {
                    tabelle = "[ZUS_LEERZEILE]";
                }
                object[] zeile = new object[5];
                zeile[0] = tabelle;
                zeile[1] = lvi.SubItems[0].Text;
                zeile[2] = lvi.SubItems[1].Text;
                zeile[3] = lvi.SubItems[2].Text;
                zeile[4] = lvi.SubItems[3].Text;

                // An "Arbeitsgang" row is not printed itself. Its name is remembered and shown in
                // the description of the following "Kosten" rows, and a "Kosten" row before any
                // such row gets an empty text.
                if (tabelle != "[ZUS_LEERZEILE]")
                {
                    // Wertspalte um Arbeitsgangsname ergänzen
                    if (lvi.SubItems[0].Text == "Kosten")
                    {
                        zeile[2] = arbeitsgang;
                    }
                    // Zeile wird nur angehängt, wenn sie nicht nur für die Arbeitsgangsbezeichnung steht
                    if (lvi.SubItems[0].Text != "Arbeitsgang")
                    {
                        ArbeitsgangBerichtZusammenfassung.Rows.Add(zeile);
                    }
                    else
                    {
                        arbeitsgang = "Arbeitsgang: " + lvi.SubItems[1].Text;
                    }
                    leerzeilegebeben = false;
                }
                else
                {
                    // In a run of blank rows the first one is dropped and each following one is
                    // printed with space texts, so two consecutive blanks print as one; any
                    // printed row ends the run.
                    if (leerzeilegebeben == true) //Nur eine Leerzeile wird gegeben
                    {
                        zeile[1] = " ";
                        zeile[2] = " ";
                        ArbeitsgangBerichtZusammenfassung.Rows.Add(zeile);
                    }
                    leerzeilegebeben = true;
                }
            }            

            // Top-level positions and their children are printed only in the two detail modes, so
            // DRUCKEN_NUR_ÜBERSICHT produces only the summary.
            if (modus == BerichtArbeitsgang.DRUCKEN_MIT_FA || modus == BerichtArbeitsgang.DRUCKEN_FA_DETAILLIERT)
            {
                int positionsnummerDtblHaupt = 0;
                foreach (TreeListViewItem tlvi in TlvEinzelpositionen.Items)
                {
                    // Top-level items tagged "noprint" are skipped together with their children
                    // and do not use up a running number.
                    if (tlvi.SubItems[0].Tag != null && (string)tlvi.SubItems[0].Tag == "noprint")
                    {
                        continue;
                    }

                    //Tabelle 2
                    positionsnummerDtblHaupt++;
                    ArbeitsgangBerichtDetailsHauptpositionen.Rows.Add(new object[] { positionsnummerDtblHaupt, tlvi.SubItems[0].Text, tlvi.SubItems[1].Text, tlvi.SubItems[2].Text, tlvi.SubItems[3].Text, tlvi.SubItems[4].Text });

                    foreach (TreeListViewItem tlvi2 in tlvi.Items)
                    {
                        // Red rows are the relabelled "no preliminary costing" rows set by the
                        // loading constructor.
                        if (tlvi2.SubItems[1].ForeColor == Color.Red)
                        {
                            continue;
                        }

                        //Tabelle 3
                        object[] zeile = new object[6];
                        string formatierung = "[DETAILS_UNTERPOS]";
                        if (this.Kostenstelle != null)
                        {
                            if (this.Kostenstelle.Nummer.ToString() == tlvi2.SubItems[2].Text)
                            {
                                formatierung = "[DETAILS_UNTERPOS_HERVORHEBEN]";
                            }
                        }

                        bool hervorheben = formatierung == "[DETAILS_UNTERPOS_HERVORHEBEN]";

                        //Nachtrags der Position
                        zeile[1] = null;
                        // In DRUCKEN_MIT_FA a child with a supplementary description prints that
                        // description instead of its label, with blank cost columns, and is always
                        // output.
                        if (modus == DRUCKEN_MIT_FA && tlvi2.SubItems[1].Tag != null && tlvi2.SubItems[1].Tag is string)
                        {
                            zeile[1] = tlvi2.SubItems[0].Text;
                            zeile[2] = tlvi2.SubItems[1].Tag;
                            zeile[3] = tlvi2.SubItems[2].Text;
                            zeile[4] = "";
                            zeile[5] = "";
                            hervorheben = true;
                        }
                        //Normale Unterposition der Position
                        if (zeile[1] == null)
                        {
                            zeile[1] = tlvi2.SubItems[0].Text;
                            zeile[2] = tlvi2.SubItems[1].Text;
                            zeile[3] = tlvi2.SubItems[2].Text;
                            zeile[4] = tlvi2.SubItems[3].Text;
                            zeile[5] = tlvi2.SubItems[4].Text;
                        }

                        zeile[0] = positionsnummerDtblHaupt;
                        // DRUCKEN_FA_DETAILLIERT prints every remaining child; DRUCKEN_MIT_FA
                        // prints only highlighted children and children with a description.
                        if (hervorheben || modus == DRUCKEN_FA_DETAILLIERT)
                        {
                            ArbeitsgangBerichtDetailsUnterpositionen.Rows.Add(zeile);
                        }
                    }
                }
            }

            PreviewForm frmPreview;

            DataSet ds = new DataSet("ArbeitsgangBericht");
            ds.Tables.Add(ArbeitsgangBerichtDetailsHauptpositionen);
            DataSet ds2 = new DataSet("ArbeitsgangBerichtSub");
            ds2.Tables.Add(ArbeitsgangBerichtZusammenfassung);//Subreport1_Table

            DataSet ds3 = new DataSet("Details");
            ds3.Tables.Add(ArbeitsgangBerichtDetailsUnterpositionen);

            try
            {
                // Any failure while building the preview is passed to the notification handler
                // instead of propagating; unless quick print is active, the preview opens as an
                // MDI child window.
                frmPreview = new PreviewForm(User.Current, 13, 5, 1, 0, (ArrayList)null, ds, (Fenvito.Mailing.MailMessage)null, true,
                    new SubreportDataSource[] { new SubreportDataSource("Zusammenfassung", ds2), new SubreportDataSource("Details", ds3) });
                if (!frmPreview.Schnelldruck)
                {
                    MdiHelper.AddChild(frmPreview);
                }
            }
            catch (Exception e)
            {
                FenvitoEvents.Notification(e);
            }
        }
        #endregion
    }
}
