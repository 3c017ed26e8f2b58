/*
 * Defines a closed set of workplace states on top of EnumWrapper. Four shared instances each pair
 * a number with a display text, and GetValues and GetByID look them up through EnumWrapper by this
 * type.
 */
using WindowsControlLibrary;

using FormularModul;
using Fenvito.Dal;
using Fenvito.Dal.Schema;

namespace Unternehmensstruktur
{
    /// <summary>
    /// Enumeration für die die Arbeitsplatzstatus
    /// </summary>
    public class ArbeitsplatzStatus : EnumWrapper
    {
        /// <summary>
        /// The constructor is private, so the four static fields are the only instances; their
        /// numbers run from 0 to 3.
        /// </summary>
        private ArbeitsplatzStatus(int val, string bez) : base(val, bez) { }

        /// <summary/>
        public static ArbeitsplatzStatus[] GetValues() { return (ArbeitsplatzStatus[])EnumWrapper.GetValues(typeof(ArbeitsplatzStatus)); }
        /// <summary/>
        public static ArbeitsplatzStatus GetByID(int val) { return (ArbeitsplatzStatus)EnumWrapper.GetByID(typeof(ArbeitsplatzStatus), val); }

        /// <summary/>
        public static ArbeitsplatzStatus Frei = new ArbeitsplatzStatus(0, "Frei");
        /// <summary/>
        public static ArbeitsplatzStatus Gesperrt = new ArbeitsplatzStatus(1, "Gesperrt");
        /// <summary/>
        public static ArbeitsplatzStatus teilweise = new ArbeitsplatzStatus(2, "Teilweise verfügbar");
        /// <summary/>
        public static ArbeitsplatzStatus Belegt = new ArbeitsplatzStatus(3, "Belegt");
    }
}
