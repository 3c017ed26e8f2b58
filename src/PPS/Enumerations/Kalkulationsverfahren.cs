/*
 * Defines four fixed Kalkulationsverfahren instances with IDs 0 to 3 as an enum-like class built
 * on EnumWrapper, each pairing a number with a display text.
 */
using WindowsControlLibrary;

namespace PPS.Enumerations
{
    public class Kalkulationsverfahren : EnumWrapper
    {
        public static readonly Kalkulationsverfahren Einstufig = new Kalkulationsverfahren(0, "einstufige Zuschlagskalkulation");
        public static readonly Kalkulationsverfahren Mehrstufig = new Kalkulationsverfahren(1, "mehrstufige Zuschlagskalkulation");
        public static readonly Kalkulationsverfahren Differenziert = new Kalkulationsverfahren(2, "differenzierte Zuschlagskalkulation");
        public static readonly Kalkulationsverfahren Maschine = new Kalkulationsverfahren(3, "Maschinenstundensatzrechnung");

        public Kalkulationsverfahren(int val, string bez)
            : base(val, bez) { }

        /// <summary>
        /// Hides the base GetValues with a typed version: it asks EnumWrapper for the values of
        /// this type and casts the returned array. GetByID does the same for a single ID.
        /// </summary>
        public static new Kalkulationsverfahren[] GetValues()
        { return (Kalkulationsverfahren[])EnumWrapper.GetValues(typeof(Kalkulationsverfahren)); }

        public static Kalkulationsverfahren GetByID(int val)
        { return (Kalkulationsverfahren)EnumWrapper.GetByID(typeof(Kalkulationsverfahren), val); }
    }
}
