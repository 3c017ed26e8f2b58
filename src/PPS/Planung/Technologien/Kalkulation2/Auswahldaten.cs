/*
 * Holds the three choices that steer a calculation: the basis, the procedure and the time
 * reference. It has no logic, and each value is stored and returned unchanged.
 */
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;
using PPS;
using PPS.Enumerations;

namespace PPS.Planung.Technologien.Kalkulation2
{
	/// <summary>
	/// Daten, welche Bedingungen für die Kalkulation bestimmen (z.B. Art der Kalkulationsgrundlagen - SEPK, SEK; 
	/// </summary>
	public class Auswahldaten
	{
        private KalkBasis kalkulationsbasis;
        public KalkBasis Kalkulationsbasis
        {
            get
            {
                return kalkulationsbasis;
            }

            set
            {
                kalkulationsbasis = value;
            }
        }

        private Kalkulationsverfahren kalkulationsverfahren;
        public Kalkulationsverfahren Kalkulationsverfahren
        {
            set { kalkulationsverfahren = value; }
            get { return kalkulationsverfahren; }
        }

        private Kalkulationszeitbezug kalkulationszeitbezug;
        public Kalkulationszeitbezug Kalkulationszeitbezug
        {
            set { kalkulationszeitbezug = value; }
            get { return kalkulationszeitbezug; }
        }        
        
        /// <summary>
        /// Leaves all three fields at their enum default, the member with value 0, until a setter
        /// is called.
        /// </summary>
        public Auswahldaten(){}
    }
}
