/*
 * Holds the net-time calculation for a machine assignment and the static loaders for LEFzuordnung
 * entries. BerechneNettoAusBrutto walks a UTC interval one local calendar day at a time and turns
 * each day's gross minutes into net minutes. A day's own entry in einzeltage wins over a holiday,
 * and a holiday wins over the Saturday, Sunday or working-day ratios. SortiereEinzeltageFallsNötig
 * must run first, because the day walk needs einzeltage deduplicated and in ascending date order.
 * The loaders build SQL WHERE or join fragments and pass them to Load or LightWeightLoad, while
 * LadeFaIDs runs its own query and fills a caller-supplied sorted list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Fertigungsaufträge;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung
{
    public partial class LEFzuordnung: IFertigungsauftragGetter, IDatensatz
    {
        /// <summary>
        /// Splits the interval at local midnights and adds up each day's share. Example: a
        /// working-day Friday from 22:00 to Saturday 02:00 local gives 120 gross minutes at the
        /// working-day ratio plus 120 at the Saturday ratio. nettoMax uses the maximum ratios from
        /// GetRaten, while nettoMin only grows through einzeltage entries.
        /// </summary>
        private void BerechneNettoAusBrutto(
            out double netto,
            out double nettoMin,
            out double nettoMax,
            out double maxFaktor,
            DateTime startZeitUTC,
            DateTime endeZeitUTC)
        {
            // All outputs start at zero and the factor at 1, so an assignment that is not a
            // machine assignment returns exactly these values.
            netto = nettoMin = nettoMax = 0;
            maxFaktor = 1;
            if (!IstMaschinenZuordnung)
            {
                return;
            }
            // Both index walks in the loop below assume that einzeltage holds ascending, unique
            // dates.
            SortiereEinzeltageFallsNötig();
            double brutto;
            var feiertage = GetFeiertage(startZeitUTC, endeZeitUTC);
            double samstagNettoMax;
            double sonntagNettoMax;
            double feiertagNettoMax;
            double tsMaschNettoRatioWerktagMaxnetto;
            // The four ratio fields are passed by reference, so the values they hold after this
            // call are the ones used in the loop.
            GetRaten(
                ref tsMaschNettoRatioWerktag, ref tsMaschNettoRatioSamstag, ref tsMaschNettoRatioSonntag, ref tsMaschNettoRatioFeiertag,
                out tsMaschNettoRatioWerktagMaxnetto, out samstagNettoMax, out sonntagNettoMax, out feiertagNettoMax,
                out maxFaktor);
            // The loop runs over local dates and converts each local midnight to UTC, so on a
            // daylight-saving change a full day gives 23 or 25 hours of gross time.
            var tagStartL = startZeitUTC.ToLocalTime().Date;
            var tagEndeL = endeZeitUTC.ToLocalTime().Date;
            // The first day starts at the real start time, not at midnight, so a partial first day
            // only counts its remaining minutes.
            var zeitAnfangAktuellerTagUTC = startZeitUTC;
            var zeitAnfangAbfolgeTagL = tagStartL;
            var feiertagIndex = 0;
            var einzeltagIndex = 0;
            while (zeitAnfangAbfolgeTagL <= tagEndeL)
            {
                var zeitEndeAktuellerTagL = zeitAnfangAbfolgeTagL.AddDays(1);
                var zeitEndeAktuellerTagUTC = zeitEndeAktuellerTagL.ToUniversalTime();
                // Caps the last day at the real end. If the end falls exactly on a local midnight,
                // one more pass runs with zero gross minutes and adds nothing.
                if (zeitEndeAktuellerTagUTC > endeZeitUTC)
                {
                    zeitEndeAktuellerTagUTC = endeZeitUTC;
                }

                brutto = (zeitEndeAktuellerTagUTC - zeitAnfangAktuellerTagUTC).TotalMinutes;

                bool ladeEinzeltag;
                if (einzeltage.Count > 0)
                {
                    // The days only move forward, so this index only advances and never rescans
                    // the list. It stops at the last element so that the equality check below
                    // always has a valid entry.
                    while (einzeltagIndex < einzeltage.Count - 1 && einzeltage[einzeltagIndex].DatumLokal < zeitAnfangAbfolgeTagL)
                    {
                        einzeltagIndex++;
                    }
                    ladeEinzeltag = einzeltage[einzeltagIndex].DatumLokal == zeitAnfangAbfolgeTagL;
                }
                else
                {
                    ladeEinzeltag = false;
                }

                if (ladeEinzeltag)
                {
                    // A day's own entry computes its net minutes from the gross minutes itself and
                    // counts the same amount toward netto, nettoMin and nettoMax.
                    var nettoMinuten = einzeltage[einzeltagIndex].NettoMinuten(brutto);

                    netto += nettoMinuten;
                    nettoMin += nettoMinuten;
                    nettoMax += nettoMinuten;
                }
                else
                {
                    bool ladeFeiertag;
                    if (feiertage.Count > 0)
                    {
                        // Same forward-only walk as for einzeltage. feiertage is an untyped list,
                        // so each element is cast to DateTime and compared with the local date.
                        while (feiertagIndex < feiertage.Count - 1 && (DateTime)feiertage[feiertagIndex] < zeitAnfangAbfolgeTagL)
                        {
                            feiertagIndex++;
                        }
                        ladeFeiertag = (DateTime)feiertage[feiertagIndex] == zeitAnfangAbfolgeTagL;
                    }
                    else
                    {
                        ladeFeiertag = false;
                    }

                    // A holiday is checked before the day of the week, so a holiday on a Saturday
                    // or Sunday uses the holiday ratio.
                    if (ladeFeiertag)
                    {
                        //Feier-Tag
                        netto += brutto * tsMaschNettoRatioFeiertag;
                        nettoMax += brutto * feiertagNettoMax;
                    }
                    else if (zeitAnfangAbfolgeTagL.DayOfWeek == DayOfWeek.Saturday)
                    {
                        //Samstag
                        netto += brutto * tsMaschNettoRatioSamstag;
                        nettoMax += brutto * samstagNettoMax;
                    }
                    else if (zeitAnfangAbfolgeTagL.DayOfWeek == DayOfWeek.Sunday)
                    {
                        //Sonntag
                        netto += brutto * tsMaschNettoRatioSonntag;
                        nettoMax += brutto * sonntagNettoMax;
                    }
                    else
                    {
                        //Werktag
                        netto += brutto * tsMaschNettoRatioWerktag;
                        nettoMax += brutto * tsMaschNettoRatioWerktagMaxnetto;
                    }
                }

                // The next day starts exactly where this one ended, in both local and UTC time, so
                // no minutes are lost or counted twice.
                zeitAnfangAbfolgeTagL = zeitEndeAktuellerTagL;
                zeitAnfangAktuellerTagUTC = zeitEndeAktuellerTagUTC;
            }
        }

        public bool KollidiertMit(LEFzuordnung lefz)
        {
            // Compares with strict inequalities, so two assignments that only touch, with one
            // ending exactly when the other starts, count as not colliding.
            return lefz.endeZeitUTC > startZeitUTC && lefz.startZeitUTC < endeZeitUTC
                || startZeitUTC > lefz.endeZeitUTC && endeZeitUTC < lefz.startZeitUTC;
        }

        public bool IsVisible(int offsetX, int offsetY, int widthDrawPanel, int heightDrawPanel)
        {
            // Tests whether the drawn rectangle overlaps the visible panel area moved by the
            // scroll offset. Edges that only touch still count as visible.
            return DrawCoordRight >= offsetX && DrawCoordLeft <= widthDrawPanel + offsetX && DrawCoordBottom >= offsetY && DrawCoordTop <= heightDrawPanel + offsetY;
        }

        public static int LEFablageBenutzt(int lefAblageID)
        {
            // Counts the assignments that reference this storage ID. The method returns 0 when no
            // row is read.
            using (var dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT COUNT(*) AS CNT FROM lefzuordnung WHERE lefablageid=" + lefAblageID))
            {
                if (dr.Read())
                {
                    return dr.GetInt32("CNT");
                }
            }
            return 0;
        }

        public static int LadeNettoMinutenLautAG(LEFzuordnung lefz, Bearbeitungstyp bearbTyp)
        {
            // Looks up the stored original net duration for the same operation. It matches by
            // fapAgID when that is positive, otherwise by order position plus the escaped position
            // text. Rows are filtered by processing type, and LIMIT 1 takes a single row, or 0 is
            // returned when none matches.
            var sql = "SELECT dauerNettoAGorig FROM lefzuordnung WHERE " + (
                lefz.fapAgID > 0 ? "fapagID=" + lefz.fapAgID : "BestellungArtikelPositionID=" + lefz.WaWiAngebotPositionID + " AND apositionAGinFA='" + WindowsControlLibrary.DbTools.Escape(lefz.PositionAGinFA) + "'"
                ) + " AND bbearbTyp=" + (int)bearbTyp + " LIMIT 1";
            using (var dr = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                if (dr.Read())
                {
                    return dr.GetInt32("dauerNettoAGorig");
                }
            }
            return 0;
        }

        private void SortiereEinzeltageFallsNötig()
        {
            // A null list is replaced by an empty one so that callers can index and count it
            // without checking.
            if (einzeltage == null)
            {
                einzeltage = new List<LEFzuordnungTag>();
            }
            if (einzeltage.Count < 2)
            {
                return;
            }
            //prüfe auf doppelte Einträge und auf Sortierung
            bool sorted = true;
            var lastDate = einzeltage[0].DatumLokal;
            // Each entry is compared with the previous date that was kept. An equal date is
            // deleted through Delete and removed from the list, and a smaller date only marks the
            // list for sorting.
            for (int i = 1; i < einzeltage.Count; i++)
            {
                if (einzeltage[i].DatumLokal == lastDate)
                {
                    einzeltage[i].Delete();
                    einzeltage.RemoveAt(i);
                    // Stepping back after RemoveAt keeps i on the element that moved into the
                    // freed slot.
                    i--;
                    continue;
                }
                if (einzeltage[i].DatumLokal < lastDate)
                {
                    sorted = false;
                }
                lastDate = einzeltage[i].DatumLokal;
            }
            if (!sorted)
            {
                einzeltage = QuickSortEinzeltage(einzeltage);
            }
        }

        /// <summary>
        /// Three-way quicksort by local date, using the middle element as pivot. Equal dates stay
        /// grouped between the lower and upper parts. Example: dates 5,2,5,1 give pivot 5, lower
        /// [2,1], equals [5,5] and upper [], and the result is [1,2,5,5]. Lists with fewer than two
        /// entries come back unchanged, and larger ones come back as a new list.
        /// </summary>
        private List<LEFzuordnungTag> QuickSortEinzeltage(List<LEFzuordnungTag> list)
        {
            if (list.Count < 2)
            {
                return list;
            }
            var lower = new List<LEFzuordnungTag>(list.Count);
            var upper = new List<LEFzuordnungTag>(list.Count);
            var equals = new List<LEFzuordnungTag>(1);
            foreach (var item in list)
            {
                // list.Count >> 1 is the middle index. For example, it is 2 for four entries.
                if (item.DatumLokal < list[list.Count >> 1].DatumLokal)
                {
                    lower.Add(item);
                    continue;
                }
                if (item.DatumLokal > list[list.Count >> 1].DatumLokal)
                {
                    upper.Add(item);
                    continue;
                }
                equals.Add(item);
            }
            if (lower.Count > 1)
            {
                lower = QuickSortEinzeltage(lower);
            }
            lower.AddRange(equals);
            if (upper.Count > 1)
            {
                upper = QuickSortEinzeltage(upper);
            }
            lower.AddRange(upper);
            return lower;
        }

        public static IList<LEFzuordnung> LadeEinträgeVerwandt(int lefzID, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen)
        {
            // Reads the keys of one assignment first, because its related entries are found
            // through those keys and not through the assignment ID.
            var sql = "SELECT fapagid, bestellungartikelpositionid, apositionaginfa FROM lefzuordnung WHERE lefzuordnungid=" + lefzID;
            using (var dr = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                if (dr.Read())
                {
                    if (!dr.IsDBNull("fapagID"))
                    {
                        // Related entries share the operation position. The assignment itself is
                        // excluded by its ID.
                        return Load(null, "lefz.fapagID=" + dr.GetInt32("fapagID") + " AND LEFzuordnungID != " + lefzID, "", 0, faGetter, nutzerEinstellungen, null, LEFsuchtyp.ALLES);
                    }
                    else if (!dr.IsDBNull("BestellungArtikelPositionID"))
                    {
                        // When there is no fapagID, entries are matched by order position plus the
                        // escaped position text instead.
                        return Load(null,
                            "lefz.BestellungArtikelPositionID=" + dr.GetInt32("BestellungArtikelPositionID") + " AND lefz.apositionAGinFA='" + WindowsControlLibrary.DbTools.Escape(dr.GetString("apositionAGinFA")) + "' AND LEFzuordnungID != " + lefzID,
                            "", 0, faGetter, nutzerEinstellungen, null, LEFsuchtyp.ALLES);
                    }
                }
            }
            // Returns an empty list when the ID is unknown or both keys are null.
            return new List<LEFzuordnung>();
        }

        public static IList<LEFzuordnung> LadeEinträgeOhneBezug(SortedList<int, LEFfehlerArbeitsgang> meldungsListe, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen)
        {
            // Selects entries that have neither a machine nor a storage assigned.
            var where = "lefz.lefMaschineID IS NULL AND lefz.LEFablageID IS NULL";
            return Load(null, where, "", 0, faGetter, nutzerEinstellungen, meldungsListe, LEFsuchtyp.ALLES);
        }

        /// <param name="vonLokal">Lokale Zeit</param>
        public static IList<LEFzuordnung> LadeEinträge(DateTime vonLokal, DateTime bisLokal, SortedList<int, LEFfehlerArbeitsgang> meldungsListe, LEFsuchtyp suchTyp, int kundeID, int arbeitsgangID, int variantenID, int fertigungsauftragID, int lefMaschineID, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen)
        {
            // Keeps placed entries whose time span overlaps the window: they start no later than
            // bisLokal and end no earlier than vonLokal, with both bounds converted to UTC first.
            var where = "(lefz.lefMaschineID IS NOT NULL OR lefz.LEFablageID IS NOT NULL) AND " +
                " lefz.dateStartUTC<= '" + DbTools.DateTimeToDBValue(bisLokal.ToUniversalTime()) + "' AND lefz.dateEndeUTC>= '" + DbTools.DateTimeToDBValue(vonLokal.ToUniversalTime()) + "'";
            // The customer filter is passed to Load as a separate join condition, not as part of
            // the WHERE text.
            var sqlJoinKunde = kundeID > 0 ? "b.geschaeftspartnerID=" + kundeID : "";
            if (variantenID > 0)
            {
                where += " AND v.variantenid=" + variantenID;
            }
            if (fertigungsauftragID > 0)
            {
                where += " AND lefz.faid=" + fertigungsauftragID;
            }
            if (lefMaschineID > 0)
            {
                where += " AND lefz.lefmaschineid=" + lefMaschineID;
            }
            return Load(null, where, sqlJoinKunde, arbeitsgangID, faGetter, nutzerEinstellungen, meldungsListe, suchTyp);
        }

        public static IList<LEFzuordnung> LadeEinträge(DateTime vonLokal, DateTime bisLokal, int[] lefMaschinenIDs, int[] lefAblageIDs, bool nurMitArbeitskräften, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen)
        {
            var where = "";
            int i;
            // Joins the machine IDs into an IN list. For example, [3,7] gives "lefz.lefMaschineID
            // IN (3,7)". A null or empty array adds no machine filter.
            if (lefMaschinenIDs != null && lefMaschinenIDs.Length > 0)
            {
                where = "lefz.lefMaschineID IN (" + lefMaschinenIDs[0];
                for (i = 1; i < lefMaschinenIDs.Length; i++)
                {
                    where += "," + lefMaschinenIDs[i];
                }
                where += ")";
            }
            if (lefAblageIDs != null && lefAblageIDs.Length > 0)
            {
                // Adds OR only when a machine filter already exists, so machine and storage IDs
                // widen the match together.
                if (where != "")
                {
                    where += " OR ";
                }
                where += "lefz.lefAblageID IN (" + lefAblageIDs[0];
                for (i = 1; i < lefAblageIDs.Length; i++)
                {
                    where += "," + lefAblageIDs[i];
                }
                where += ")";
            }
            where = "(lefz.lefMaschineID IS NOT NULL OR lefz.LEFablageID IS NOT NULL) AND " +
                " lefz.dateStartUTC<= '" + DbTools.DateTimeToDBValue(bisLokal.ToUniversalTime()) + "' AND lefz.dateEndeUTC>= '" + DbTools.DateTimeToDBValue(vonLokal.ToUniversalTime()) + "'"
                + (nurMitArbeitskräften ? " AND lefz.anzahlMitarbeiter>0" : "") + 
                (where == "" ? "" : " AND (" + where + ")");

            // The ID filters are wrapped in their own parentheses before they are joined with AND,
            // so their OR does not escape the time filter. When neither array has values, only the
            // time window and the optional worker check apply.
            return Load(null, where, "", 0, faGetter, nutzerEinstellungen, null, LEFsuchtyp.ALLES);
        }

        public static IList<LEFzuordnung> LadeEinträgeMaschine(DateTime vonLokal, DateTime bisLokal, int lefMaschID, SortedList<int, LEFfehlerArbeitsgang> meldungsListe, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen)
        {
            // The machine ID fixes the placement, so the check for a machine or storage that the
            // other loaders use is not needed here.
            var where = " lefz.lefMaschineID=" + lefMaschID + " AND " +
                " lefz.dateStartUTC<= '" + DbTools.DateTimeToDBValue(bisLokal.ToUniversalTime()) + "' AND lefz.dateEndeUTC>= '" + DbTools.DateTimeToDBValue(vonLokal.ToUniversalTime()) + "'";
            return Load(null, where, "", 0, faGetter, nutzerEinstellungen, meldungsListe, LEFsuchtyp.ALLES);
        }

        /// <summary>
        /// Liste enthält auch Einzeltage!
        /// </summary>
        /// <param name="arbeitsgangDaten">Lädt einige Felder aus FA und FAPos</param>
        public static IList<LEFzuordnung> LadeEinträgeMaschineLightWeight(DateTime vonLokal, DateTime bisLokal, int lefMaschID, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen, bool arbeitsgangDaten)
        {
            // LightWeightLoad fills both the ID-sorted list and the plain list. AddEinzeltage uses
            // the sorted list to attach per-day entries, and the plain list is returned.
            var allListSort = new SortedList<int, LEFzuordnung>();
            var allList = new List<LEFzuordnung>();
            LightWeightLoad(new List<int>(), allListSort, allList, faGetter, nutzerEinstellungen, lefMaschID, vonLokal, bisLokal, arbeitsgangDaten);
            AddEinzeltage(allListSort, allList);
            return allList;
        }

        /// <param name="nurInÜbersicht">Nur die Aufträge die bereits eingeplant sind</param>
        public static IList<LEFzuordnung> LadeEinträgeFA(int faID, SortedList<int, LEFfehlerArbeitsgang> meldungsListe, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen, bool nurInÜbersicht)
        {
            // With nurInÜbersicht, only entries placed on a storage or a machine with an ID above
            // zero are loaded.
            return Load(null, "lefz.faid=" + faID + (nurInÜbersicht ? " AND (lefz.lefAblageID>0 OR lefz.lefMaschineID>0)" : ""), "", 0, faGetter, nutzerEinstellungen, meldungsListe, LEFsuchtyp.AUFTRÄGE);
        }

        public static IList<LEFzuordnung> LadeEinträgeFapMasch(int fapID, int lefMaschID, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen)
        {
            return Load(null, "lefz.fapagid=" + fapID + " AND lefz.lefMaschineID=" + lefMaschID, "", 0, faGetter, nutzerEinstellungen, null, LEFsuchtyp.AUFTRÄGE);
        }

        /// <param name="nurInÜbersicht">Nur die Arbeitsgänge die bereits eingeplant sind</param>
        public static IList<LEFzuordnung> LadeEinträgeBeleg(int belegID, SortedList<int, LEFfehlerArbeitsgang> meldungsListe, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen, bool nurInÜbersicht)
        {
            // The WHERE argument stays empty. The Beleg condition, together with the optional
            // placement check, goes into the third argument, the same slot the other LadeEinträge
            // passes its customer condition in.
            return Load(null, "", "b.belegid="+belegID + (nurInÜbersicht ? " AND (lefz.lefAblageID>0 OR lefz.lefMaschineID>0)" : ""), 0, faGetter, nutzerEinstellungen, meldungsListe, LEFsuchtyp.ALLES);
        }

        public static void LadeFaIDs(SortedList<int, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung.LEFlightWeightFertigungsauftrag> ids, DateTime vonLokal, DateTime bisLokal, int kundeID, int arbeitsgangID, int variantenID, int fertigungsauftragID, int lefMaschineID, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen)
        {
            // Collects the distinct orders with placed assignments in the time window as
            // lightweight objects keyed by order ID. Existing keys are left as they are.
            var sql = "SELECT DISTINCT lefz.faid, lefa.eTyp AS ablagetyp,fa.estatus AS fastat,fa.eArt,fa.aAuftragNummer,fa.fpSollmenge,fa.fpSollmengeWE,fa.fpZusatzmenge,fa.fpZusatzmengeWE,fa.azeichnungsnummer FROM lefzuordnung lefz " +
                "LEFT JOIN lefablage lefa ON lefa.lefAblageID=lefz.lefAblageID " +
                "JOIN fertigungsauftrag fa ON fa.auftragid=lefz.faid ";

            // The operation filter matches by operation number through a second join on the master
            // operation. Every assignment whose operation has the same number as the given ID
            // therefore qualifies.
            if (arbeitsgangID != 0)
            {
                sql +=
                "JOIN arbeitsgang ag ON ag.arbeitsgangid=lefz.arbeitsgangid " +
                "JOIN arbeitsgang agStamm ON ag.aarbeitsgangnummer=agStamm.aarbeitsgangnummer AND " +
                    "agStamm.arbeitsgangid=" + arbeitsgangID + " ";
            }
            if (kundeID != 0)
            {
                // The customer filter follows the chain from order to order-document link, order
                // item (with the same article as the variant), and document, and keeps only
                // documents of that business partner.
                sql += "JOIN fertigungsauftragsposition fap ON fap.positionid=lefz.fapagid " +
                "JOIN feauftragbelegzuordnung fz ON fz.feauftragid=lefz.faid " +
                    "JOIN bestellungartikelpositionen p ON fz.bestellungartikelpositionenid=p.bestellungartikelpositionenid AND p.artikelid=lefz.variantenid " +
                    "JOIN einkaufbeleg b ON p.bestellungid=b.belegid AND b.geschaeftspartnerid=" + kundeID + " ";
            }


            sql += "WHERE (lefz.lefMaschineID IS NOT NULL OR lefz.LEFablageID IS NOT NULL) AND " +
                " lefz.dateStartUTC<= '" + DbTools.DateTimeToDBValue(bisLokal.ToUniversalTime()) + "' AND lefz.dateEndeUTC>= '" + DbTools.DateTimeToDBValue(vonLokal.ToUniversalTime()) + "' " +
                "AND fa.bFertigungsauftragTyp=1 " +
                "AND lefz.faid" + (fertigungsauftragID == 0 ? " IS NOT NULL" : "=" + fertigungsauftragID + " ");

            if (lefMaschineID != 0)
            {
                sql += " AND lefz.lefMaschineID=" + lefMaschineID;
            }
            if (variantenID != 0)
            {
                sql += " AND lefz.variantenid=" + variantenID;
            }
            // DISTINCT can still give several rows per order, for example with different storage
            // types, which is why the key check below is needed.
            sql += " ORDER BY lefz.faid";
            using (var dr = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                while (dr.Read())
                {
                    // Rows without a storage, or with storage type 1, are taken. Other storage
                    // types are skipped.
                    if (dr.IsDBNull("ablagetyp") || dr.GetInt16("ablagetyp") == 1)
                    {
                            if (!ids.Keys.Contains(dr.GetInt32("faid")))
                            {
                                try
                                {
                                    var fa = new LEFlightWeightFertigungsauftrag();
                                    fa.ID = dr.GetInt32("faid");
                                    // The target quantity is the planned quantity plus the
                                    // additional quantity, each read with its unit.
                                    fa.SollmengePlusMehrarbeit = WE.GetWertEinheit(dr, "fpSollmenge") + WE.GetWertEinheit(dr, "fpZusatzmenge");
                                    // The full number is the order type's abbreviation followed by
                                    // the order number.
                                    fa.VolleNummer = Fertigungsaufträge.Enum.FertigungsauftragArt.GetByID(dr.GetInt32("eArt")).Kürzel + dr.GetInt32("aAuftragNummer");
                                    fa.Status = PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.GetByID(dr.GetInt32("fastat"));
                                    fa.Zeichnungsnummer = dr.GetNullsafeString("azeichnungsnummer");
                                    // If building the object throws, the row is skipped and the
                                    // order is not added.
                                    ids.Add(fa.ID, fa);
                                }
                                catch { }
                            }
                    }
                }
            }
        }
    }
}
