/*
 * Keeps per-machine, per-month capacity figures for the Leitstand: the target time and target
 * costs are stored in table lefmaschinenmonat, while plan, offer and actual times are computed on
 * demand from the machine's assignments and its time records. All loading goes through
 * LadeEinträgeSortiert, which builds an optionally filtered query; GetBelegung loads a row or
 * creates a new one, and GetSummierterEintrag adds several rows into one read-only entry.
 * BerechneFallsNotwendig fills the plan and actual fields once, guarded by geladen, and then calls
 * BerechneKostenProStunde, which puts every time into minutes and derives hourly rates from the
 * target costs. Setting SollZeit clears geladen so that the next call computes again; summed
 * entries skip both saving and computing.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Data;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;
using PPS.Fertigungsaufträge;
using PPS.Data;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
     public class LEFmaschinenMonat
     {

        /// <summary>
        /// Shared by all instances: every WertEinheit built in this class uses it, and
        /// ConvertTo(minute) brings loaded or assigned values into the same unit before Wert is
        /// used in arithmetic.
        /// </summary>
        private static Einheit minute = Einheiten.GetEinheitByID(12);//da viele Berechnungen in Minuten als double durchgeführt werden

        private int lefMaschineID;
        /// <summary>
        /// Factory methods and Save always cut this to the first day of the month, so it works as
        /// the month key of the row.
        /// </summary>
        private DateTime monat = DateTime.MinValue;

        /// <summary>
        /// Only sollMinuten and sollKostenGesamt are persisted; the plan and actual fields below
        /// stay null on a loaded entry until BerechneFallsNotwendig runs, and every rate is derived
        /// from sollKostenGesamt.
        /// </summary>
        private WertEinheit sollMinuten;
        private decimal sollKostenGesamt;
        private decimal sollKostenProStunde;
        private WertEinheit planMinutenNetto;          //verschiedene Zeit- und Kosteninformationen, die im Monat anfallen
        private WertEinheit planMinutenNettoRest;
        private decimal planKostenNettoProStunde;
        private WertEinheit planMinutenBrutto;
        private decimal planKostenBruttoProStunde;
        private WertEinheit istMinutenNetto;
        private decimal istKostenNettoProStunde;
        private WertEinheit istMinutenBrutto;
        private decimal istKostenBruttoProStunde;
        private WertEinheit planMinutenNettoAngebot;
        private WertEinheit planMinutenBruttoAngebot;


        /// <summary>
        /// Only filled for entries built by GetSummierterEintrag; stays null on single-machine
        /// entries.
        /// </summary>
        private LEFmaschineCollection lefMaschinen;

        /// <summary>
        /// Private so that instances come only from the static factory and loading methods, which
        /// set monat and the flags.
        /// </summary>
        private LEFmaschinenMonat()
        {
            
        }

        /// <summary>
        /// Returns the first stored row for this machine and month, or a new entry if none exists.
        /// An ID of 0 or less removes the machine filter, so the first row of the month by machine
        /// ID is returned.
        /// </summary>
        public static LEFmaschinenMonat GetBelegung(DateTime monat, int lefMaschineID, bool save)
        {
            LEFmaschinenMonat lefmMon = null;
            List<LEFmaschinenMonat> liste = LadeEinträge(monat, lefMaschineID);
            if (liste.Count > 0)
                lefmMon = liste[0];
            else
                return NeuerMaschinenMonat(monat, lefMaschineID,save);
            return lefmMon;
        }

        /// <summary>
        /// Creates an entry with zero target costs and an empty target time in minutes; its plan
        /// and actual fields stay null until computed.
        /// </summary>
        public static LEFmaschinenMonat NeuerMaschinenMonat(DateTime monat, int lefMaschineID,bool save)
        {
            LEFmaschinenMonat lefmMon = new LEFmaschinenMonat();
            lefmMon.geladen = false;
            lefmMon.lefMaschineID = lefMaschineID;
            lefmMon.monat = new DateTime(monat.Year, monat.Month, 1);
            lefmMon.sollMinuten = new WertEinheit(minute);
            lefmMon.sollKostenGesamt = 0;
            if (save)
                lefmMon.Save();
            // Set after Save, which clears isNew, so the returned object reports IsNew true
            // whether or not it was saved.
            lefmMon.isNew = true;

            return lefmMon;
        }

        /// <summary>
        /// Erstellt einen LEFmaschinenMonat der alle Werte der angegebenen LEFmaschinenMonate summiert
        /// </summary>
        /// <param name="monat"></param>
        /// <param name="lefMaschinenIDs">Alle LefMaschinenIDs, die beachtet werden sollen. null = alle</param>
        /// <returns></returns>
        public static LEFmaschinenMonat GetSummierterEintrag(DateTime monat, int[] lefMaschinenIDs)
        {
            LEFmaschinenMonat lefmMonat = new LEFmaschinenMonat();
            // Marks the entry so that Save and BerechneFallsNotwendig do nothing; its values come
            // only from the summing below.
            lefmMonat.summierterEintrag = true;
            lefmMonat.lefMaschinen = new LEFmaschineCollection();

            lefmMonat.monat = new DateTime(monat.Year, monat.Month, 1);
            List<int> lefMaschinenID = new List<int>();
            // A null or empty array leaves the ID list empty, which LadeEinträgeSortiert treats as
            // no machine filter, so all machines with a row for the month are summed.
            bool allMaschinen = lefMaschinenIDs == null || lefMaschinenIDs.Length == 0;
            if (!allMaschinen)
                foreach (int id in lefMaschinenIDs)
                    lefMaschinenID.Add(id);

            // Rows come ordered by machine ID, so in the all-machines case the collected IDs are
            // ascending.
            List<LEFmaschinenMonat> einträge = LadeEinträgeSortiert(lefmMonat.monat, lefMaschinenID);
            // Each total starts as a new WertEinheit in minutes so that the additions below have a
            // defined starting unit.
            lefmMonat.sollMinuten = new WertEinheit(minute);
            lefmMonat.sollKostenGesamt = 0;
            lefmMonat.planMinutenNetto = new WertEinheit(minute);
            lefmMonat.planMinutenBrutto = new WertEinheit(minute);
            lefmMonat.planMinutenNettoAngebot = new WertEinheit(minute);
            lefmMonat.planMinutenBruttoAngebot = new WertEinheit(minute);
            lefmMonat.istMinutenNetto = new WertEinheit(minute);
            lefmMonat.istMinutenBrutto = new WertEinheit(minute);
            lefmMonat.planMinutenNettoRest = new WertEinheit(minute);
            foreach (LEFmaschinenMonat eintrag in einträge)
            {
                // Loaded entries hold null plan and actual fields until computed, so each one is
                // computed before its values are added.
                eintrag.BerechneFallsNotwendig();
                lefmMonat.sollMinuten += eintrag.sollMinuten;
                lefmMonat.sollKostenGesamt += eintrag.sollKostenGesamt;
                lefmMonat.planMinutenNetto += eintrag.planMinutenNetto;
                lefmMonat.planMinutenNettoRest += eintrag.planMinutenNettoRest;
                lefmMonat.planMinutenBrutto += eintrag.planMinutenBrutto;
                lefmMonat.planMinutenNettoAngebot += eintrag.planMinutenNettoAngebot;
                lefmMonat.planMinutenBruttoAngebot += eintrag.planMinutenBruttoAngebot;
                lefmMonat.istMinutenNetto += eintrag.istMinutenNetto;
                lefmMonat.istMinutenBrutto += eintrag.istMinutenBrutto;
                // Only machines that have a row for the month are collected, so machines without a
                // row are missing from LefMaschinen.
                if (allMaschinen)
                    lefMaschinenID.Add(eintrag.lefMaschineID);
            }
            lefmMonat.lefMaschinen.LadeEinträge(lefMaschinenID);
            // The rates of the sum come from summed costs over summed times: target times of 600
            // and 600 minutes with costs of 1000 and 1400 give 2400 over 1200 minutes, that is 120
            // per hour.
            lefmMonat.BerechneKostenProStunde();
            return lefmMonat;
        }

        /// <summary>
        /// Lädt alle LEFmaschinenMonat (der lefMaschineID ohne genaues Datum)
        /// </summary>
        /// <param name="lefMaschineID"></param>
        /// <returns></returns>
        public static List<LEFmaschinenMonat> LadeEinträge(int lefMaschineID)
        {
            // DateTime.MinValue switches off the month filter, so every month of the machine is
            // returned.
            return LadeEinträge(DateTime.MinValue, lefMaschineID);
        }

        /// <summary>
        /// lädt alle LEFmaschinenMonat für die angegebene Maschine und den gewünschten Monat
        /// </summary>
        /// <param name="mon"></param>
        /// <param name="lefMaschineID"></param>
        /// <returns></returns>
        public static List<LEFmaschinenMonat> LadeEinträge(DateTime mon, int lefMaschineID)
        {
            List<int> lefMaschineIDs = new List<int>();
            // An ID of 0 or less leaves the list empty, which removes the machine filter entirely.
            if (lefMaschineID > 0)
                lefMaschineIDs.Add(lefMaschineID);
            return LadeEinträgeSortiert(mon, lefMaschineIDs);
        }

        /// <summary>
        /// Lädt alle LEFmaschinenMonat in der Liste lefMaschineIDs mit Datum mon
        /// </summary>
        /// <param name="mon">Datum, wenn DateTime.MinValue, dann wird auch nicht nach dem Datum gefiltert</param>
        /// <param name="lefMaschineIDs"></param>
        /// <returns>Liste mit allen gefundenen LEFmaschinenMonat, sortiert nach Monat und LefMaschineID</returns>
        public static List<LEFmaschinenMonat> LadeEinträgeSortiert(DateTime mon, List<int> lefMaschineIDs)
        {
            // The month is cut to its first day to match the stored key; DateTime.MinValue adds no
            // date condition.
            string straDat = (mon == DateTime.MinValue) ? "" : " AND dateMonat=" + DbTools.DateToDBValue(new DateTime(mon.Year, mon.Month, 1)) + " ";

            string straLm = "";
            // Builds the IN list from the IDs, so 3 and 7 give " AND lefmaschineid IN(3,7)"; the
            // "WHERE 1=1" lets each optional filter start with AND.
            if (lefMaschineIDs != null && lefMaschineIDs.Count > 0)
            {
                straLm = " AND lefmaschineid IN(" + lefMaschineIDs[0];
                for (int i = 1; i < lefMaschineIDs.Count; i++)
                    straLm += "," + lefMaschineIDs[i];
                straLm += ")";
            }

            List<LEFmaschinenMonat> lefmMonate = new List<LEFmaschinenMonat>();
            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(
                "SELECT * FROM lefmaschinenmonat WHERE 1=1 "
                    + straLm + straDat +
                    " ORDER BY dateMonat, lefmaschineid"))
            {

                while (dr.Read())
                {
                    LEFmaschinenMonat lefmMon = new LEFmaschinenMonat();
                    // Left false so that plan and actual times are computed on first demand.
                    lefmMon.geladen = false;
                    lefmMon.lefMaschineID = dr.GetInt32("lefmaschineid");
                    lefmMon.monat = dr.GetDateTime("dateMonat");
                    lefmMon.sollMinuten = WE.GetWertEinheit(dr, "fpSollzeit");
                    lefmMon.sollKostenGesamt = dr.GetDecimal("fpSollkosten");
                    // Save writes the unit ID into fpSollzeitWE, so the stored time may be in any
                    // unit and is converted before the rate is taken: costs of 3000 over 6000
                    // minutes give 30 per hour. At zero minutes the rate stays 0.
                    lefmMon.sollMinuten.ConvertTo(minute);//Im Leitstand wird in Minuten gerechnet
                    if (lefmMon.sollMinuten.Wert > 0)
                        lefmMon.sollKostenProStunde = 60M * lefmMon.sollKostenGesamt / lefmMon.sollMinuten.Wert;

                    lefmMonate.Add(lefmMon);
                }
            }

            return lefmMonate;
        }

        /// <summary>
        /// Listet alle Monate und Jahre auf, an denen im LEF LeitstandZeiten aufgezeichnet wurden
        /// </summary>
        /// <returns></returns>
        public static List<System.DateTime> GetMonate()
        {
            List<DateTime> monate = new List<DateTime>();
            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT dateMonat FROM lefmaschinenmonat ORDER BY dateMonat"))
            {
                while (dr.Read())
                {
                    DateTime dat = dr.GetDateTime("dateMonat");
                    // Stored values may carry a day or time part; cutting to the month start and
                    // comparing only with the last added entry removes duplicates, because the
                    // query sorts by date and equal months end up next to each other.
                    dat = new DateTime(dat.Year, dat.Month, 1);
                    if (monate.Count == 0 || monate[monate.Count - 1] != dat)
                        monate.Add(dat);
                }
            }
            return monate;
        }

        public void Save()
        {
            // Summed entries are never written to the table.
            if (summierterEintrag)
                return;

            // Cuts the month to its first day so the delete finds the same key that the insert
            // writes.
            monat = new DateTime(monat.Year, monat.Month, 1);

            User.Current.Datenbankverbindung.BeginTransaction();
            try
            {
                // Delete and insert run in one transaction, so there is at most one row per
                // machine and month. On failure the transaction is rolled back, and the exception
                // is passed on.
                User.Current.Datenbankverbindung.nonquery("DELETE FROM lefmaschinenmonat WHERE lefmaschineid=" + lefMaschineID + " AND dateMonat=" + DbTools.DateToDBValue(monat));
                // Numbers are formatted with the invariant culture so the decimal separator is
                // always a point; the time is written in its current unit together with that
                // unit's ID.
                User.Current.Datenbankverbindung.nonquery("INSERT INTO lefmaschinenmonat (lefmaschineid,dateMonat,fpSollkosten,fpSollzeit,fpSollzeitWE) VALUES ("
                    + lefMaschineID + "," + DbTools.DateToDBValue(monat) + ",'"
                    + SollKostenGesamt.ToString(System.Globalization.CultureInfo.InvariantCulture) + "','" + SollZeit.Wert.ToString(System.Globalization.CultureInfo.InvariantCulture) + "',"
                    + SollZeit.AktEinheit.ID + ")");
                User.Current.Datenbankverbindung.Commit();
                // Cleared only after the commit, so a failed save leaves IsNew unchanged.
                isNew = false;
            }
            catch
            {
                User.Current.Datenbankverbindung.Rollback();
                throw;
            }

        }

        public int LefMaschineID
        {
            get { return lefMaschineID; }
        }


        public DateTime Monat
        {
            get { return monat; }
        }


        public WertEinheit SollZeit
        {
            get { return sollMinuten; }
            // Clears geladen so the next BerechneFallsNotwendig computes again; the hourly rates
            // are not updated here.
            set { geladen = false; sollMinuten = value; }
        }

        public decimal SollKostenGesamt
        {
            get { return sollKostenGesamt; }
            // Unlike SollZeit, this setter updates all hourly rates at once.
            set
            {
                sollKostenGesamt = value;
                BerechneKostenProStunde();
            }
        }

        public decimal SollKostenProStunde
        {
            get { return sollKostenProStunde; }
        }



        /// <summary>
        /// Null on a loaded entry until BerechneFallsNotwendig has run.
        /// </summary>
        public WertEinheit PlanZeitNetto
        {
            get { return planMinutenNetto; }
        }

        /// <summary>
        /// Only gets a non-zero value when the computation was given a time; without one it stays
        /// 0.
        /// </summary>
        public WertEinheit PlanZeitNettoRest
        {
            get { return planMinutenNettoRest; }
        }

        public decimal PlanKostenNettoProStunde
        {
            get { return planKostenNettoProStunde; }
        }

        public WertEinheit PlanZeitBrutto
        {
            get { return planMinutenBrutto; }
        }

        public decimal PlanKostenBruttoProStunde
        {
            get { return planKostenBruttoProStunde; }
        }

        public WertEinheit IstZeitNetto
        {
            get { return istMinutenNetto; }
        }

        public decimal IstKostenNettoProStunde
        {
            get { return istKostenNettoProStunde; }
        }

        public WertEinheit IstZeitBrutto
        {
            get { return istMinutenBrutto; }
        }

        public decimal IstKostenBruttoProStunde
        {
            get { return istKostenBruttoProStunde; }
        }

        /// <summary>
        /// Summed from assignments whose FertigungsauftragTyp is not Fertigungsauftrag.
        /// </summary>
        public WertEinheit PlanZeitNettoAngebot
        {
            get { return planMinutenNettoAngebot; }
        }

        public WertEinheit PlanZeitBruttoAngebot
        {
            get { return planMinutenBruttoAngebot; }
        }

        public LEFmaschineCollection LefMaschinen
        {
            get { return lefMaschinen; }
        }

        /// <summary>
        /// Set by BerechneFallsNotwendig, either for the remaining-time check or once any FapAgID
        /// has times; otherwise it stays null.
        /// </summary>
        private List<LEFnettoIstZeit> nettoIstZeitListe;

        public List<LEFnettoIstZeit> NettoIstZeitListe
        {
            get { return nettoIstZeitListe; }
        }        



        /// <summary>
        /// True once plan and actual times are computed; BerechneFallsNotwendig then returns
        /// without work.
        /// </summary>
        bool geladen = false;
        bool summierterEintrag = false;

        bool isNew = false;
        public bool IsNew
        {
            get { return isNew; }
        }

        /// <summary>
        /// Computes without a current time, so no remaining time is derived and PlanZeitNettoRest
        /// stays 0.
        /// </summary>
        public void BerechneFallsNotwendig()
        {
            BerechneFallsNotwendig(DateTime.MinValue);
        }

        /// <summary>
        /// Sums, for the month and this machine, planned brutto and netto minutes of in-house work
        /// per FapAgID and offer minutes of other order types, then adds actual seconds from time
        /// records. Actual netto comes from stored netto entries or is scaled from actual brutto by
        /// the planned netto to brutto ratio. A nowUTC other than DateTime.MinValue also yields the
        /// remaining planned netto time.
        /// </summary>
        public void BerechneFallsNotwendig(DateTime nowUTC)
        {
            if (geladen || summierterEintrag)
                return;
            // Set before the work, so further calls on this entry return at once.
            geladen = true;
            DateTime von = new DateTime(monat.Year, monat.Month, 1);
            // AddMonths handles the year change, so December gives the first day of January of the
            // next year as the exclusive end.
            DateTime bis = new DateTime(monat.AddMonths(1).Year, monat.AddMonths(1).Month, 1);


            // Sorted by FapAgID so the later loop walks the IDs in ascending order, in step with
            // the netto list that is also sorted by FapAgID.
            SortedList<int, AgFAPzeit> agFAPzeitList = new SortedList<int, AgFAPzeit>();

            // Assignments are selected with the local month bounds; the bounds are turned into UTC
            // below for the minute calculations.
            IList<LefZuordnung.LEFzuordnung> lefz = LefZuordnung.LEFzuordnung.LadeEinträgeMaschine(von, bis, lefMaschineID, null, null, LeitstandEFNutzereinstellungen.GetNutzereinstellungen(User.Current.ID));
            // Needed early only for the remaining-time check; otherwise it is loaded after the
            // loop if any FapAgID has times.
            if (nowUTC != DateTime.MinValue)
                nettoIstZeitListe = LEFnettoIstZeit.LadeEinträgeSortiertNachFapID(monat, lefMaschineID);

            int bruttoMinutenPlan = 0;
            int nettoMinutenPlan = 0;
            int nettoMinutenPlanRest = 0;

            int bruttoMinutenAngebot = 0;
            int nettoMinutenAngebot = 0;

            double bruttoMinutenIst = 0;
            double nettoMinutenIst = 0;

            von = von.ToUniversalTime();
            bis = bis.ToUniversalTime();


            foreach (LefZuordnung.LEFzuordnung lz in lefz)
            {
                // Only in-house work counts towards plan and offer times.
                if (!lz.IsEigenleistung)
                    continue;
                if (lz.FertigungsauftragTyp == PPS.Fertigungsaufträge.Enum.FertigungsauftragTyp.Fertigungsauftrag)
                {
                    AgFAPzeit agzeit;
                    if (!agFAPzeitList.TryGetValue(lz.FapAgID, out agzeit))
                    {
                        agzeit = new AgFAPzeit();
                        agFAPzeitList.Add(lz.FapAgID, agzeit);
                    }

                    // Netto minutes inside the month are taken once and reused for the remaining
                    // time.
                    int netto = lz.NettoMinutenVonBis(von, bis);
                    bruttoMinutenPlan += lz.BruttoMinutenVonBis(von, bis);
                    nettoMinutenPlan += netto;

                    if (nowUTC != DateTime.MinValue)
                    {
                        // Remaining time only counts while the month and the assignment have not
                        // yet ended at nowUTC.
                        if (nowUTC < bis && nowUTC < lz.EndeZeitUTC)
                        {
                            // Stays true unless a stored netto entry with the same FapAgID and
                            // Bearbeitungstyp exists; such an assignment counts as recorded and
                            // adds nothing to the remaining time.
                            bool added = true;
                            if (nettoIstZeitListe.Count > 0)
                            {
                                //binäre Suche:
                                int a = 0; int b = nettoIstZeitListe.Count - 1;
                                // Narrows a to an index whose FapAgID is below the searched one,
                                // or to 0. For IDs 2, 5, 5, 9 and searching 5: c=1 holds 5, so
                                // b=1, then c=0 equals a and the loop stops; the scan below starts
                                // at index 0.
                                for (int c = (b >> 1); c != a && c != b; c = ((a + b) >> 1))
                                {
                                    if (nettoIstZeitListe[c].FapAgID < lz.FapAgID)
                                        a = c;
                                    else
                                        b = c;
                                }
                                // Scans forward from a until a match or a larger FapAgID, which
                                // ends the search because the list is sorted.
                                for (int i = a; i < nettoIstZeitListe.Count; i++)
                                {
                                    if (nettoIstZeitListe[i].FapAgID == lz.FapAgID && nettoIstZeitListe[i].Bearbeitungstyp == lz.BearbTyp)
                                    {
                                        added = false;
                                        break;
                                    }
                                    if (nettoIstZeitListe[i].FapAgID > lz.FapAgID)
                                        break;
                                }
                            }
                            if (added)
                            {
                                // Before the month or the assignment has started, all its netto
                                // minutes in the month remain; otherwise only the part from nowUTC
                                // to the month end counts.
                                if (nowUTC <= von || nowUTC <= lz.StartZeitUTC)
                                    nettoMinutenPlanRest += netto;
                                else
                                    nettoMinutenPlanRest += lz.NettoMinutenVonBis(nowUTC, bis);
                            }
                        }
                    }
                    // Setup assignments go to the Rüst totals, all other types to the Bearb totals
                    // of the same FapAgID.
                    if (lz.BearbTyp == Bearbeitungstyp.Rüst)
                    {
                        agzeit.bruttoMinPlanRüst += lz.BruttoMinutenVonBis(von, bis);
                        agzeit.nettoMinPlanRüst += lz.NettoMinutenVonBis(von, bis);
                    }
                    else
                    {
                        agzeit.bruttoMinPlanBearb += lz.BruttoMinutenVonBis(von, bis);
                        agzeit.nettoMinPlanBearb += lz.NettoMinutenVonBis(von, bis);
                    }
                }
                else
                {
                    // Offer minutes are summed only as totals and get no per-FapAgID entry.
                    bruttoMinutenAngebot += lz.BruttoMinutenVonBis(von, bis);
                    nettoMinutenAngebot += lz.NettoMinutenVonBis(von, bis);
                }
            }

            List<LEFmaschZeiterfassung> mzeiten = LEFmaschZeiterfassung.LadeEinträgeLefMaschinenMonat(monat, lefMaschineID);
            foreach (LEFmaschZeiterfassung mz in mzeiten)
            {
                AgFAPzeit agzeit;
                // Time records may create entries for FapAgIDs with no planned assignment; their
                // planned values stay 0.
                if (!agFAPzeitList.TryGetValue(mz.FapAgID, out agzeit))
                {
                    agzeit = new AgFAPzeit();
                    agFAPzeitList.Add(mz.FapAgID, agzeit);
                }

                if (mz.Bearbeitungstyp == Bearbeitungstyp.Rüst)
                    agzeit.bruttoMinIstRüst += System.Math.Max(0, (mz.EndeZeitUTC - mz.StartZeitUTC).TotalSeconds);
                else
                    agzeit.bruttoMinIstBearb += System.Math.Max(0, (mz.EndeZeitUTC - mz.StartZeitUTC).TotalSeconds);
            }
            if(agFAPzeitList.Count>0)
            {
                if (nettoIstZeitListe == null)
                    nettoIstZeitListe = LEFnettoIstZeit.LadeEinträgeSortiertNachFapID(monat, lefMaschineID);

                bool liste0 = nettoIstZeitListe.Count == 0;
                bool istZeitBearbGefunden = false;
                bool istZeitRüstGefunden = false;

                // Kept across the loop because both sequences are sorted by FapAgID, so the index
                // only has to move forward.
                int NettoIstZeitListeIdx = 0;

                foreach (KeyValuePair<int, AgFAPzeit> kv in agFAPzeitList)
                {
                    AgFAPzeit agz = kv.Value;
                    agz.bruttoMinIstBearb /= 60;  //in Minuten umrechnen
                    agz.bruttoMinIstRüst /= 60;

                    istZeitBearbGefunden = false;
                    istZeitRüstGefunden = false;
                    double istBearb = 0;
                    double istRüst = 0;
                    if (!liste0)
                    {
                        // Moves to the first entry whose FapAgID is not below the key, but stops
                        // at the last index, so the equality check below is still needed.
                        for (; NettoIstZeitListeIdx < nettoIstZeitListe.Count - 1 && nettoIstZeitListe[NettoIstZeitListeIdx].FapAgID < kv.Key; NettoIstZeitListeIdx++)
                        {
                        }

                        // At most two neighbouring entries are read per FapAgID: a Durchlauf entry
                        // gives the Bearb netto time, any other type gives the Rüst netto time.
                        if (nettoIstZeitListe[NettoIstZeitListeIdx].FapAgID == kv.Key) //hier sind die FapIDs korrekt aufsteigend sortiert
                        {
                            if (nettoIstZeitListe[NettoIstZeitListeIdx].Bearbeitungstyp == Bearbeitungstyp.Durchlauf)
                            {
                                istZeitBearbGefunden = true;
                                istBearb = nettoIstZeitListe[NettoIstZeitListeIdx].IstNettoZeitSekunden / 60;
                            }
                            else
                            {
                                istZeitRüstGefunden = true;
                                istRüst = nettoIstZeitListe[NettoIstZeitListeIdx].IstNettoZeitSekunden / 60;
                            }
                        }
                        if (NettoIstZeitListeIdx < nettoIstZeitListe.Count - 1 && nettoIstZeitListe[NettoIstZeitListeIdx + 1].FapAgID == kv.Key)
                        {
                            if (nettoIstZeitListe[NettoIstZeitListeIdx + 1].Bearbeitungstyp == Bearbeitungstyp.Durchlauf)
                            {
                                istZeitBearbGefunden = true;
                                istBearb = nettoIstZeitListe[NettoIstZeitListeIdx + 1].IstNettoZeitSekunden / 60;
                            }
                            else
                            {
                                istZeitRüstGefunden = true;
                                istRüst = nettoIstZeitListe[NettoIstZeitListeIdx + 1].IstNettoZeitSekunden / 60;
                            }
                        }
                    }



                    // Without a stored value, actual netto is scaled by the plan ratio: 120 actual
                    // brutto minutes with 90 of 100 planned netto give 108 minutes.
                    if (istZeitBearbGefunden)
                        agz.nettoMinIstBearb = istBearb;
                    else
                    {
                        // With no planned brutto, actual netto equals actual brutto; zeroing
                        // planned netto here does not touch the monthly plan totals, which were
                        // summed earlier.
                        if (agz.bruttoMinPlanBearb == 0)
                        {
                            agz.nettoMinPlanBearb = 0;
                            agz.nettoMinIstBearb = agz.bruttoMinIstBearb;//Wenn die Maschine in dem Bereich keine Belegung hat, dann soll auch nichts berechnet werde, der Bearbeiter kann dann manuell eingeben, wie lange die Arbeit gedauert hat
                        }
                        else
                            agz.nettoMinIstBearb = agz.bruttoMinIstBearb * agz.nettoMinPlanBearb / agz.bruttoMinPlanBearb;
                    }


                    if (istZeitRüstGefunden)
                        agz.nettoMinIstRüst = istRüst;
                    else
                    {
                        // Same rule for setup times: stored value first, else brutto scaled by the
                        // plan ratio, else brutto unchanged.
                        if (agz.bruttoMinPlanRüst == 0)
                        {
                            agz.nettoMinPlanRüst = 0;
                            agz.nettoMinIstRüst = agz.bruttoMinIstRüst;//Wenn die Maschine in dem Bereich keine Belegung hat, dann soll auch nichts berechnet werde, der Bearbeiter kann dann manuell eingeben, wie lange die Arbeit gedauert hat
                        }
                        else
                            agz.nettoMinIstRüst = agz.bruttoMinIstRüst * agz.nettoMinPlanRüst / agz.bruttoMinPlanRüst;
                    }

                    // Accumulated as double and turned into decimal minutes only when the fields
                    // are set below.
                    bruttoMinutenIst += agz.bruttoMinIstBearb + agz.bruttoMinIstRüst;
                    nettoMinutenIst += agz.nettoMinIstBearb + agz.nettoMinIstRüst;

                }
            }

           




            planMinutenNetto = new WertEinheit(nettoMinutenPlan, minute);
            planMinutenNettoRest = new WertEinheit(nettoMinutenPlanRest, minute);
            planMinutenBrutto = new WertEinheit(bruttoMinutenPlan, minute);
            planMinutenNettoAngebot= new WertEinheit(nettoMinutenAngebot, minute);
            planMinutenBruttoAngebot = new WertEinheit(bruttoMinutenAngebot, minute);

            istMinutenNetto = new WertEinheit((decimal)nettoMinutenIst, minute);
            istMinutenBrutto = new WertEinheit((decimal)bruttoMinutenIst, minute);
        

            // The rates depend on the times just set, so they are computed again here.
            BerechneKostenProStunde();
        }


        /// <summary>
        /// Puts all non-null times into minutes and sets each rate to 60 times the target costs
        /// divided by that time, or 0 if the time is null or zero. Every rate uses the target
        /// costs: costs of 1200 give 150 per hour over 480 planned netto minutes and 120 per hour
        /// over 600 actual netto minutes.
        /// </summary>
        public void BerechneKostenProStunde()
        {
            if (planMinutenNettoAngebot != null)
                planMinutenNettoAngebot.ConvertTo(minute);
            if (planMinutenBruttoAngebot != null)
                planMinutenBruttoAngebot.ConvertTo(minute);

            if (planMinutenNetto != null)
                planMinutenNetto.ConvertTo(minute);
            if (planMinutenBrutto != null)
                planMinutenBrutto.ConvertTo(minute);
            if (istMinutenNetto != null)
                istMinutenNetto.ConvertTo(minute);
            if (istMinutenBrutto != null)
                istMinutenBrutto.ConvertTo(minute);
            if (sollMinuten != null)
                sollMinuten.ConvertTo(minute);

            if (sollMinuten == null || sollMinuten.Wert == 0)
                sollKostenProStunde = 0;
            else
                sollKostenProStunde = 60 * sollKostenGesamt / sollMinuten.Wert;

            if (planMinutenNetto == null || planMinutenNetto.Wert == 0)
                planKostenNettoProStunde = 0;
            else
                planKostenNettoProStunde = 60 * sollKostenGesamt / planMinutenNetto.Wert;

            if (istMinutenNetto == null || istMinutenNetto.Wert == 0)
                istKostenNettoProStunde = 0;
            else
                istKostenNettoProStunde = 60 * sollKostenGesamt / istMinutenNetto.Wert;

            if (planMinutenBrutto == null || planMinutenBrutto.Wert == 0)
                planKostenBruttoProStunde = 0;
            else
                planKostenBruttoProStunde = 60 * sollKostenGesamt / planMinutenBrutto.Wert;

            if (istMinutenBrutto == null || istMinutenBrutto.Wert == 0)
                istKostenBruttoProStunde = 0;
            else
                istKostenBruttoProStunde = 60 * sollKostenGesamt / istMinutenBrutto.Wert;

        }

     
        /// <summary>
        /// Per-FapAgID accumulator; planned values are minutes, while actual brutto holds seconds
        /// until it is divided by 60.
        /// </summary>
        private class AgFAPzeit
        {
            public double bruttoMinPlanBearb = 0;
            public double nettoMinPlanBearb = 0;
            public double bruttoMinIstBearb = 0;
            public double nettoMinIstBearb = 0;

            public double bruttoMinPlanRüst = 0;
            public double nettoMinPlanRüst = 0;
            public double bruttoMinIstRüst = 0;
            public double nettoMinIstRüst = 0;
        }

     }

    /// <summary>
    /// Plain data holder with public fields for costs and a duration in minutes; it has no logic of
    /// its own.
    /// </summary>
    public class LEFobjektKosten
    {
        public decimal Kosten;
        public decimal DauerInMin;
    }

    /// <summary>
    /// Plain data holder with public fields for an order price and a plan price.
    /// </summary>
    public class LEFauftragPlanPreis
    {
        public decimal PreisAuftrag;
        public decimal PreisPlan;
    }


}
