/*
 * Holds the inputs and results of a single-stage surcharge calculation: which direct costs form
 * the basis, the total direct costs, the overall surcharge rate, overhead costs and the technology
 * quantities. All five are plain stored values with no computation.
 */
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;
using PPS;

namespace PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente
{
	public class EinstufigeZuschlagskalkulationVK : KalkulationKomplex
	{
        /// <summary>
        /// Names the cost type the surcharge rate refers to.
        /// </summary>
        public enum Einzelkostenbasis {Material, Lohn}; 
		
		/// <summary>
		/// Defaults to Material, the first member with value 0, until set.
		/// </summary>
		private Einzelkostenbasis einzelkostenbasis;
		private decimal gesamteEinzelkosten;
		private decimal gesamtkostenzuschlagssatz;
		private decimal gemeinkosten;
        /// <summary>
        /// Stays null until assigned through the property.
        /// </summary>
        private Technologiegrößen technologiegrößen;
      
        public EinstufigeZuschlagskalkulationVK()
		{
		}


        public Einzelkostenbasis EinzelKostenbasis
        {
            set { einzelkostenbasis = value; }
            get { return einzelkostenbasis; }
        }

        public decimal GesamteEinzelkosten
        {
            set { gesamteEinzelkosten = value; }
            get { return gesamteEinzelkosten; }
        }

        public decimal Gesamtkostenzuschlagssatz
        {
            set { gesamtkostenzuschlagssatz = value; }
            get { return gesamtkostenzuschlagssatz; }
        }

        public decimal Gemeinkosten
        {
            set { gemeinkosten = value; }
            get { return gemeinkosten; }
        }


        public Technologiegrößen Technologiegrößen
        {
            set { technologiegrößen = value; }
            get { return technologiegrößen; }
        }

 
	}
}
