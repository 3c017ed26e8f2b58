/*
 * Defines a closed set of two values, Einnahme (id 0) and Ausgabe (id 1), built on EnumWrapper,
 * whose lookups are cast back to this type.
 */
using WindowsControlLibrary;

namespace BuchungModul
{
    public class EinnahmeAusgabeTyp : EnumWrapper
    {
        /// <summary>
        /// Private, so the two static fields are the only instances.
        /// </summary>
        private EinnahmeAusgabeTyp(int id, string bez)
            : base(id, bez)
        {
        }


        /// <summary>
        /// Hides the base lookup and passes this type to it, so callers get a typed result without
        /// casting.
        /// </summary>
        public static new EinnahmeAusgabeTyp GetByID(int val)
        {
            return (EinnahmeAusgabeTyp)EnumWrapper.GetByID(typeof(EinnahmeAusgabeTyp), val);
        }

        public static new EinnahmeAusgabeTyp[] GetValues()
        {
            return (EinnahmeAusgabeTyp[])EnumWrapper.GetValues(typeof(EinnahmeAusgabeTyp));
        }

        public static readonly EinnahmeAusgabeTyp Einnahme = new EinnahmeAusgabeTyp(0, "Einnahme");
        public static readonly EinnahmeAusgabeTyp Ausgabe = new EinnahmeAusgabeTyp(1, "Ausgabe"); 
    }
}
