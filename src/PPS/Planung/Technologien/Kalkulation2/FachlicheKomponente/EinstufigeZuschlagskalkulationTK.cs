/*
 * Extends the single-stage surcharge calculation with variable costs, a fixed-cost surcharge rate
 * and fixed costs. All three are plain stored values with no computation.
 */
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;
using PPS;

namespace PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente
{
	public class EinstufigeZuschlagskalkulationTK : EinstufigeZuschlagskalkulationVK
	{
        /// <summary>
        /// The three fields start at 0m and change only through their setters; none is derived from
        /// the others.
        /// </summary>
        private decimal selbstkostenVariabel;
        private decimal fixkostenzuschlagssatz;
        private decimal fixkosten;

        public EinstufigeZuschlagskalkulationTK()
		{
		}

        public decimal SelbstkostenVariabel
        {
            set { selbstkostenVariabel = value; }
            get { return selbstkostenVariabel; }
        }

        public decimal Fixkostenzuschlagssatz
        {
            set { fixkostenzuschlagssatz = value; }
            get { return fixkostenzuschlagssatz; }
        }

        public decimal Fixkosten
        {
            set { fixkosten = value; }
            get { return fixkosten; }
        }
	}
}
