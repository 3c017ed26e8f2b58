/*
 * Defines a fixed set of numbered kinds of change to an asset's acquisition cost, each pairing an
 * int ID with display text on an EnumWrapper base. The static lookups call the base class with
 * this type and cast the results back. GetValuesNew returns the same values without the ID 0
 * entry, Bestandteil.
 */
namespace AnlagenBuchhaltung.AnlageTeile
{
    #region Imports

    using System.Collections;
    using WindowsControlLibrary;
    
    #endregion //Imports
        

    public class AkVeränderung : EnumWrapper
    {
        public AkVeränderung(int val, string bez) : base(val, bez) { }

        public static readonly AkVeränderung Bestandteil         = new AkVeränderung(0, "Bestandteil");
        public static readonly AkVeränderung NachträglicheAk     = new AkVeränderung(1, "Nachträgliche Anschaffungskosten");
        public static readonly AkVeränderung Zugang              = new AkVeränderung(2, "Zugang / Teilzugang");
        public static readonly AkVeränderung Zuschuss            = new AkVeränderung(3, "Zuschuss");
        public static readonly AkVeränderung AkMinderung         = new AkVeränderung(4, "Minderung der Anschaffungskosten");
        public static readonly AkVeränderung Teilabgang          = new AkVeränderung(5, "Teilabgang");

        public static AkVeränderung[] GetValuesNew()
        {
            EnumWrapper[] ew = GetValues(typeof(AkVeränderung));
            ArrayList ar = new ArrayList();

            foreach (EnumWrapper e in ew)
            {
                // Drops the entry with ID 0 (Bestandteil) from the result.
                if (e.ID == 0) continue;
                ar.Add(e);
            }

            // ToArray with a Type builds a typed array, so the cast returns AkVeränderung[] rather
            // than object[].
            return (AkVeränderung[])ar.ToArray(typeof(AkVeränderung));
        }

        /// <summary>
        /// new hides the base static members so callers get typed results without casting.
        /// </summary>
        new public static AkVeränderung[] GetValues()
        {
            return (AkVeränderung[])EnumWrapper.GetValues(typeof(AkVeränderung));
        }

        new public static AkVeränderung GetByID(int val)
        {
            return (AkVeränderung)EnumWrapper.GetByID(typeof(AkVeränderung), val);
        }
    }
}
