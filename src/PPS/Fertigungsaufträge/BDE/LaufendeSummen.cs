/*
 * Keeps running totals across a series of production-order history entries and writes the totals
 * reached so far back into each entry. The constructor starts the quantity sums at zero in the
 * given unit and the time sums in the unit looked up by ID 12. UpdateFertigungsauftragHistory must
 * be called once per entry, in chronological order, because the sums carry over between calls.
 */
using System;
using WindowsControlLibrary;

namespace PPS.Fertigungsaufträge.BDE
{
    internal class LaufendeSummen
    {
        public WertEinheit SummeIstmenge;
        public WertEinheit SummeMehrmenge;
        public WertEinheit SummeAusschuss;
        public WertEinheit SummeNacharbeit;
        public WertEinheit SummeZeit;
        public WertEinheit SummeZeitMaschine;
        public WertEinheit SummeRüstzeit;

        public LaufendeSummen(Einheit MengenEinheit)
        {
            SummeIstmenge = new WertEinheit(0, MengenEinheit);
            SummeMehrmenge = new WertEinheit(0, MengenEinheit);
            SummeAusschuss = new WertEinheit(0, MengenEinheit);
            SummeNacharbeit = new WertEinheit(0, MengenEinheit);
            // Time sums use the unit from Einheiten rather than the quantity unit passed in.
            SummeZeit = new WertEinheit(Einheiten.GetEinheitByID(12));
            SummeZeitMaschine = new WertEinheit(Einheiten.GetEinheitByID(12));
            SummeRüstzeit = new WertEinheit(Einheiten.GetEinheitByID(12));
        }

        /// <summary>
        /// Adds fah.Wert to the sum that matches its status, then sets Istmenge to that running
        /// sum. For example, two Zurückgemeldet entries with Wert 5 and 3 get Istmenge 5, then 8.
        /// </summary>
        public void UpdateFertigungsauftragHistory(FertigungsauftragHistory fah)
        {
            if (fah.Status == PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Rüstzeit)
            {
                SummeRüstzeit += fah.Wert;
                fah.Istmenge = SummeRüstzeit;
            }
            else if (fah.Status == PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Zeiterfassung)
            {
                // A Zeiterfassung entry that is neither a personnel nor a machine entry adds to no
                // sum and keeps its own Istmenge.
                if (fah.IstPersonaleintrag)
                {
                    SummeZeit += fah.Wert;
                    fah.Istmenge = SummeZeit;
                }
                else if (fah.IstMaschineneintrag)
                {
                    SummeZeitMaschine += fah.Wert;
                    fah.Istmenge = SummeZeitMaschine;
                }
            }
            else
            {
                if (fah.Status == PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Zurückgemeldet)
                {
                    SummeIstmenge += fah.Wert;
                }
                else if (fah.Status == PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Ausschuss)
                {
                    SummeAusschuss += fah.Wert;
                }
                else if (fah.Status == PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Nacharbeit)
                {
                    SummeNacharbeit += fah.Wert;
                }
                else if (fah.Status == PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Mehrarbeit)
                {
                    SummeMehrmenge += fah.Wert;
                }

                // Every non-time status, including unmatched ones, gets the good-quantity total,
                // not the sum of its own status.
                fah.Istmenge = SummeIstmenge;
            }

            // These totals are copied onto every entry, time entries included.
            fah.Mehrarbeit = SummeMehrmenge;
            fah.Ausschuss = SummeAusschuss;
            fah.Nacharbeit = SummeNacharbeit;
        }
    }
}
