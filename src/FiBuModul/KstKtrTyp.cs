/*
 * Typed enumeration of the two record kinds, Kostenstelle with ID 0 and Kostenträger with ID 1.
 * Their IDs are stored in the eTyp column and turned back into instances through GetByID.
 */
using WindowsControlLibrary;

namespace FiBuModul
{
    public class KstKtrTyp : EnumWrapper
    {
        private KstKtrTyp(int id, string bez) : base(id, bez) { }

        public static KstKtrTyp GetByID(int val)
        {
            return GetByID(typeof(KstKtrTyp), val) as KstKtrTyp;
        }

        public static KstKtrTyp[] GetValues()
        {
            return GetValues(typeof(KstKtrTyp)) as KstKtrTyp[];
        }

        public static readonly KstKtrTyp Kostenstelle
                                 = new KstKtrTyp(0, "Kostenstelle");

        public static readonly KstKtrTyp Kostenträger
                                = new KstKtrTyp(1, "Kostenträger");
    }
}
