/*
 * Groups machine time-recording entries and tests whether two such groups collide. Two running
 * groups always collide; otherwise the groups' time windows must overlap, and then each entry is
 * compared with each entry of the other group.
 */
using System;
using System.Collections.Generic;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
    public class LEFmaschZeiterfassungAGzuordnung : List<LEFmaschZeiterfassung>
    {
        #region Variablen
        DateTime startZeitUTC = PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LeitstandEF.MINDATE;
        DateTime endeZeitUTC = PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LeitstandEF.MINDATE;
        bool läuft;
        #endregion

        #region Funktionen
        /// <summary>
        /// Windows are half-open, so [8:00,10:00) and [10:00,12:00) do not overlap and give false.
        /// For [8:00,10:00) and [9:00,11:00) the second clause holds, and the first colliding entry
        /// pair returns true.
        /// </summary>
        public bool KollidiertMit(LEFmaschZeiterfassungAGzuordnung mzeagz)
        {
            // wenn beide aktiv, immer Kollission
            if (läuft && mzeagz.läuft)
                return true;

            // dann Zeitüberschneidung prüfen
            if (
                (mzeagz.endeZeitUTC > this.startZeitUTC && mzeagz.startZeitUTC <= this.startZeitUTC) ||
                (this.startZeitUTC <= mzeagz.startZeitUTC && this.endeZeitUTC > mzeagz.startZeitUTC)
                )
                foreach (var mz1 in this)
                    foreach (var mz2 in mzeagz)
                        if (mz1.KollidiertMit(mz2)) return true; // es langt wenn sich eine Zeit überschneidet
            return false;
        }
        #endregion
    }
}
