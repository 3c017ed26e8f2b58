using System;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen
{
    /// <summary>
    /// Klasse zum Kapseln der Anzeigemodi
    /// </summary>
    public class Anzeigemodus
    {
        /// <summary>
        /// Holt die wählbaren Anzeigemodi
        /// </summary>
        public static Object[] GetAnzeigeModi()
        {
            // Stunde is left out, so it can never be chosen; the array order sets the order the
            // modes are offered in.
            return new Object[] { Art.Tag, Art.Woche, Art.Monat, Art.Jahr };
        }

        /// <summary>
        /// Values run 0 to 4 from finest to coarsest mode.
        /// </summary>
        public enum Art
        {
            Stunde  = 0,
            Tag     = 1,
            Woche   = 2,
            Monat   = 3,
            Jahr    = 4,
        }
    }
}
