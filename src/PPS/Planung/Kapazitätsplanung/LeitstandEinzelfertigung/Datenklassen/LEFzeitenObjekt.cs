/*
 * Builds local calendar-month totals of target and actual seconds for setup and processing, keyed
 * by the first day of each month. The constructor works in a fixed order. Fixed net actual times
 * are entered first. Planned own-production assignments then add gross and net target seconds, in
 * total and up to now. Machine time records add gross actual seconds up to now. A final pass
 * derives net/gross ratios and, where no fixed value exists, the net actual seconds. The instance
 * also keeps the plan and recording time spans and the first net target per operation for setup
 * and processing.
 */
using System;
using System.Collections.Generic;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
    /// <summary>
    /// Totals of one month in seconds. BisJetzt fields count only up to the current time. The
    /// ratios default to 1, so without planned time the gross actual time counts fully as net.
    /// </summary>
    public class LEFzeitenObjekt
    {
        #region NETTO
        public uint SollBruttoSekRüstBisJetzt = 0;
        public uint SollBruttoSekRüst = 0;
        public uint SollNettoSekRüstBisJetzt = 0;
        public uint SollNettoSekRüst = 0;
        public uint IstBruttoSekRüst = 0;
        public uint IstNettoSekRüst = 0;

        public uint SollBruttoSekBearbBisJetzt = 0;
        public uint SollBruttoSekBearb = 0;
        public uint SollNettoSekBearbBisJetzt = 0;
        public uint SollNettoSekBearb = 0;
        public uint IstBruttoSekBearb = 0;
        public uint IstNettoSekBearb = 0;

        /// <summary>
        /// When set, the final pass keeps the fixed net actual value instead of deriving it from
        /// gross.
        /// </summary>
        public bool FesteIstNettoZeitRüst = false;
        public bool FesteIstNettoZeitBearb = false;

        public double VerhältnisBearbSoll = 1;
        public double VerhältnisBearbSollBisJetzt = 1;

        public double VerhältnisRüstSoll = 1;
        public double VerhältnisRüstSollBisJetzt = 1;
        #endregion
    }

    /// <summary>
    /// Keys are first-of-month dates. DateTime comparison ignores Kind, so keys from fixed times
    /// and from the month loops land on the same entry.
    /// </summary>
    public class LEFzeitenObjektSortedList : System.Collections.Generic.SortedList<DateTime, LEFzeitenObjekt>
    {
        #region Variablen
        /// <summary>
        /// Extremes start inverted so the first entry sets both ends. Without entries they stay
        /// MinValue/MaxValue.
        /// </summary>
        DateTime planBisUTC = DateTime.MinValue;
        DateTime planVonUTC = DateTime.MaxValue;
        DateTime erfassungBisUTC = DateTime.MinValue;
        DateTime erfassungVonUTC = DateTime.MaxValue;
        DateTime letzterMonat = DateTime.MinValue;
        DateTime ersterMonat = DateTime.MaxValue;
        uint sollNettoSekLautAGrüst;
        uint sollNettoSekLautAGbearb;
        bool läuft;
        #endregion

        #region Eigenschaften
        public DateTime PlanBisUTC { get { return planBisUTC; } }
        public DateTime PlanVonUTC { get { return planVonUTC; } }
        public DateTime ErfassungBisUTC { get { return erfassungBisUTC; } }
        public DateTime ErfassungVonUTC { get { return erfassungVonUTC; } }
        public DateTime LetzterMonat { get { return letzterMonat; } }
        public DateTime ErsterMonat { get { return ersterMonat; } }
        public uint SollNettoSekLautAGrüst { get { return sollNettoSekLautAGrüst; } }
        public uint SollNettoSekLautAGbearb { get { return sollNettoSekLautAGbearb; } }
        public bool Läuft { get { return läuft; } }
        #endregion

        #region Funktionen
        public LEFzeitenObjektSortedList(IList<LEFmaschZeiterfassung> maschZeiterfassungen, IList<LEFnettoIstZeit> festNettoIst, IList<LEFzuordnung> zuordnungen)
        {

            DateTime jetzt = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();
            // Converted to UTC so it can be compared with the UTC month limits and entry times.
            DateTime jetztUTC = jetzt.ToUniversalTime();

            foreach (var mzEintr in festNettoIst)
            {
                if (!mzEintr.Gelöscht)
                {
                    LEFzeitenObjekt lefZTobj;
                    if (!this.TryGetValue(mzEintr.Monat, out lefZTobj))
                    {
                        lefZTobj = new LEFzeitenObjekt();
                        this.Add(mzEintr.Monat, lefZTobj);
                    }
                    // Only Durchlauf counts as processing, and every other type counts as setup. A
                    // later entry for the same month and type overwrites an earlier one.
                    if (mzEintr.Bearbeitungstyp == Bearbeitungstyp.Durchlauf)
                    {
                        lefZTobj.IstNettoSekBearb = mzEintr.IstNettoZeitSekunden;
                        lefZTobj.FesteIstNettoZeitBearb = true;
                    }
                    else
                    {
                        lefZTobj.IstNettoSekRüst = mzEintr.IstNettoZeitSekunden;
                        lefZTobj.FesteIstNettoZeitRüst = true;
                    }

                }
            }

            foreach (LEFzuordnung lefz in zuordnungen)
            {
                // Planzeitraum ermitteln
                if (lefz.IsEigenleistung)
                {
                    // Only own-production assignments extend the plan span and add target times.
                    if (planBisUTC < lefz.EndeZeitUTC)
                        planBisUTC = lefz.EndeZeitUTC;
                    if (planVonUTC > lefz.StartZeitUTC)
                        planVonUTC = lefz.StartZeitUTC;
                    // ersten und letzten Monat feststellen
                    ersterMonat = lefz.StartZeitUTC.ToLocalTime().Date;
                    // 17 May becomes 1 May by AddDays(-16). The loop below then visits every month
                    // from start to end inclusive.
                    ersterMonat = ersterMonat.AddDays(1 - ersterMonat.Day);
                    letzterMonat = lefz.EndeZeitUTC.ToLocalTime().Date;
                    letzterMonat = letzterMonat.AddDays(1 - letzterMonat.Day);
                    DateTime month;
                    DateTime monthUTC;
                    DateTime nextMonthUTC;
                    for (month = ersterMonat; month <= letzterMonat; month = month.AddMonths(1))
                    {
                        // Local month limits become UTC. At UTC+1, local 1 March 00:00 is 28
                        // February 23:00 UTC.
                        monthUTC = month.ToUniversalTime();
                        nextMonthUTC = month.AddMonths(1).ToUniversalTime();
                        LEFzeitenObjekt lefZTobj;
                        if (!this.TryGetValue(month, out lefZTobj))
                        {
                            lefZTobj = new LEFzeitenObjekt();
                            this.Add(month, lefZTobj);
                        }
                        // Minutes are clamped at 0 before the uint cast, so a negative result adds
                        // nothing. 90 minutes give 5400 seconds.
                        uint bruttoSekunden = (uint)(60 * Math.Max(0, lefz.BruttoMinutenVonBis(monthUTC, nextMonthUTC))); ;
                        uint nettoSekunden = (uint)(60 * Math.Max(0, lefz.NettoMinutenVonBis(monthUTC, nextMonthUTC))); ;
                        if (lefz.BearbTyp == Bearbeitungstyp.Durchlauf)
                        {
                            // If the month ends after now and the assignment is still running,
                            // only month start to now is counted. For months starting after now
                            // that interval is reversed and Math.Max yields 0. Otherwise the
                            // month's full share already lies in the past.
                            if (nextMonthUTC >= jetztUTC && lefz.EndeZeitUTC > jetztUTC)
                            {
                                lefZTobj.SollBruttoSekBearbBisJetzt += (uint)(60 * Math.Max(0, lefz.BruttoMinutenVonBis(monthUTC, jetztUTC))); ;
                                lefZTobj.SollNettoSekBearbBisJetzt += (uint)(60 * Math.Max(0, lefz.NettoMinutenVonBis(monthUTC, jetztUTC))); ;
                            }
                            else
                            {
                                lefZTobj.SollBruttoSekBearbBisJetzt += bruttoSekunden;
                                lefZTobj.SollNettoSekBearbBisJetzt += nettoSekunden;
                            }

                            // Full-month totals, independent of the current time.
                            lefZTobj.SollBruttoSekBearb += bruttoSekunden;
                            lefZTobj.SollNettoSekBearb += nettoSekunden;
                            // nur den ersten Wert nehmen
                            if (sollNettoSekLautAGbearb == 0)
                                sollNettoSekLautAGbearb += (uint)(60 * Math.Max(0, lefz.NettoMinutenLautAG));
                        }
                        else
                        {
                            // Same up-to-now cut as for processing, applied to setup.
                            if (nextMonthUTC >= jetztUTC && lefz.EndeZeitUTC > jetztUTC)
                            {
                                lefZTobj.SollBruttoSekRüstBisJetzt += (uint)(60 * Math.Max(0, lefz.BruttoMinutenVonBis(monthUTC, jetztUTC))); ;
                                lefZTobj.SollNettoSekRüstBisJetzt += (uint)(60 * Math.Max(0, lefz.NettoMinutenVonBis(monthUTC, jetztUTC))); ;
                            }
                            else
                            {
                                lefZTobj.SollBruttoSekRüstBisJetzt += bruttoSekunden;
                                lefZTobj.SollNettoSekRüstBisJetzt += nettoSekunden;
                            }
                            lefZTobj.SollBruttoSekRüst += bruttoSekunden;
                            lefZTobj.SollNettoSekRüst += nettoSekunden;
                            // nur den ersten Wert nehmen
                            if (sollNettoSekLautAGrüst == 0)
                                sollNettoSekLautAGrüst += (uint)(60 * Math.Max(0, lefz.NettoMinutenLautAG));
                        }
                    }
                }
            }

            foreach (LEFmaschZeiterfassung maschEintrg in maschZeiterfassungen)
            {
                // zeiterfassung Anfang ermitteln
                {
                    // The recording span widens over all records, whatever their processing type.
                    if (erfassungBisUTC < maschEintrg.EndeZeitUTC)
                        erfassungBisUTC = maschEintrg.EndeZeitUTC;
                    if (erfassungVonUTC > maschEintrg.StartZeitUTC)
                        erfassungVonUTC = maschEintrg.StartZeitUTC;
                    // ersten und letzten Monat feststellen
                    ersterMonat = maschEintrg.StartZeitUTC.ToLocalTime().Date;
                    ersterMonat = ersterMonat.AddDays(1 - ersterMonat.Day);
                    letzterMonat = maschEintrg.EndeZeitUTC.ToLocalTime().Date;
                    letzterMonat = letzterMonat.AddDays(1 - letzterMonat.Day);
                    DateTime month;
                    DateTime monthUTC,monthUTC2;
                    for (month = ersterMonat; month <= letzterMonat; month = month.AddMonths(1))
                    {
                        monthUTC = month.ToUniversalTime();
                        monthUTC2 = month.AddMonths(1).ToUniversalTime();
                        LEFzeitenObjekt lefZTobj;
                        if (!this.TryGetValue(month, out lefZTobj))
                        {
                            lefZTobj = new LEFzeitenObjekt();
                            this.Add(month, lefZTobj);
                        }
                        // Actual gross seconds end at the month end, or at now if the month end is
                        // at or after now. Months after now therefore get an interval that ends
                        // before it starts.
                        if (maschEintrg.Bearbeitungstyp == Bearbeitungstyp.Durchlauf)
                            lefZTobj.IstBruttoSekBearb += maschEintrg.SekundenVonBis(monthUTC, monthUTC2 >= jetztUTC ?  jetztUTC : monthUTC2, false);
                        else
                            lefZTobj.IstBruttoSekRüst += maschEintrg.SekundenVonBis(monthUTC, monthUTC2 >= jetztUTC ? jetztUTC : monthUTC2, false);
                    }
                }
            }

            // Nachbereitung Monatszusammenrechnung, liefert unter Netto den Anteil der Kernzeit bis Jetzt
            // damit besonders eine Verfälschung durch die Planung der Vorbereitungszeit bzw. der Arbeitsgänge
            // ausgeglichen wird, auf Monatsebene ist hier dann die Verteilung reell vorhanden anders als wenn das
            // auf Fertigungsauftragsebene über die gesamte Zeit ausgeglichen wird
            foreach (LEFzeitenObjekt lefZTobj in this.Values)
            {
                // Net share of planned time, e.g. 28800 net of 36000 gross gives 0.8. Without
                // gross target the default 1 stays.
                if (lefZTobj.SollBruttoSekBearb > 0)
                    lefZTobj.VerhältnisBearbSoll = (((double)lefZTobj.SollNettoSekBearb) / lefZTobj.SollBruttoSekBearb);
                if (lefZTobj.SollBruttoSekBearbBisJetzt > 0)
                    lefZTobj.VerhältnisBearbSollBisJetzt = (((double)lefZTobj.SollNettoSekBearbBisJetzt) / lefZTobj.SollBruttoSekBearbBisJetzt);
                // Derived net is actual gross times the up-to-now ratio, truncated. 10000 s × 0.8
                // gives 8000 s.
                if (lefZTobj.FesteIstNettoZeitBearb!=true)
                   lefZTobj.IstNettoSekBearb = (uint)(lefZTobj.IstBruttoSekBearb * lefZTobj.VerhältnisBearbSollBisJetzt);

                // Same derivation for setup, using the setup ratios.
                if (lefZTobj.SollBruttoSekRüst > 0)
                    lefZTobj.VerhältnisRüstSoll = (((double)lefZTobj.SollNettoSekRüst) / lefZTobj.SollBruttoSekRüst);
                if (lefZTobj.SollBruttoSekRüstBisJetzt > 0)
                    lefZTobj.VerhältnisRüstSollBisJetzt = (((double)lefZTobj.SollNettoSekRüstBisJetzt) / lefZTobj.SollBruttoSekRüstBisJetzt);
                if (lefZTobj.FesteIstNettoZeitRüst != true)
                    lefZTobj.IstNettoSekRüst = (uint)(lefZTobj.IstBruttoSekRüst * lefZTobj.VerhältnisRüstSollBisJetzt);
            }
        }
        #endregion
    }
}
