/*
 * Defines four fixed time-type values, each pairing an integer with a display label, on top of
 * EnumWrapper, and offers typed lookups of all values or one by its integer.
 */
using System.Windows.Forms;
using WindowsControlLibrary;

namespace Terminal.Steuerelemente
{
    public class Zeitart : EnumWrapper
    {

        public static Zeitart TA = new Zeitart(0, "TA");
        public static Zeitart TSLohn = new Zeitart(1, "TS (Lohn)");
        public static Zeitart TSMaschine = new Zeitart(2, "TS (Maschine)");
        /// <summary>
        /// Windows Forms controls that treat &amp; as a mnemonic marker show the doubled ampersand
        /// as a single &amp;.
        /// </summary>
        public static Zeitart TSLohnMaschine = new Zeitart(3, "TS (Lohn && Maschine)");

       
        public Zeitart(int val, string bez) : base(val, bez) { }

        public static Zeitart[] GetValues()
        {
            return (Zeitart[])EnumWrapper.GetValues(typeof(Zeitart));
        }
        public static Zeitart GetByID(int val)
        {
            return (Zeitart)EnumWrapper.GetByID(typeof(Zeitart), val);
        }

    }
}
