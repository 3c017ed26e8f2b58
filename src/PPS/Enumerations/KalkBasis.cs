/*
 * Defines two fixed instances, Vollkosten with ID 0 and Teilkosten with ID 1, as an enum-like
 * class; GetValues and GetByID pass typeof(KalkBasis) to EnumWrapper and cast its result back.
 */
using WindowsControlLibrary;

namespace PPS.Enumerations
{
    public class KalkBasis : EnumWrapper
    {
        public static readonly KalkBasis Vollkosten = new KalkBasis(0, "Vollkosten");
        public static readonly KalkBasis Teilkosten = new KalkBasis(1, "Teilkosten");
        public KalkBasis(int val, string bez): base(val, bez){}

        public static new KalkBasis[] GetValues()
        { return (KalkBasis[])EnumWrapper.GetValues(typeof(KalkBasis)); }

        public static KalkBasis GetByID(int val)
        { return (KalkBasis)EnumWrapper.GetByID(typeof(KalkBasis), val); }
    }
}
