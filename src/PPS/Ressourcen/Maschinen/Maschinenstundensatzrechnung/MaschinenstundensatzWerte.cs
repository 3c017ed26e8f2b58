/*
 * Plain data holder for the inputs of a machine hourly rate calculation: cost, time, useful-life
 * and consumption figures, each a private field behind a get/set property. Nothing here computes,
 * validates or converts. Values are read back exactly as set, and an instance made with the
 * parameterless constructor starts with every figure at zero.
 */
namespace PPS.Ressourcen.Maschinen.Maschinenstundensatzrechnung {
    public class MaschinenstundensatzWerte {
        /// <summary>
        /// Leaves every field at its default, which is 0 for each decimal and int.
        /// </summary>
        public MaschinenstundensatzWerte() {

        }

        public MaschinenstundensatzWerte(Maschine m) {
            MaschinenstundensatzrechnungDaten mdaten = new MaschinenstundensatzrechnungDaten(m);
        }

        #region props

        /// <summary>
        /// Ts and Ta hold no logic of their own; like every other figure here they are only stored
        /// and returned.
        /// </summary>
        private decimal ts;
        public decimal Ts {
            get { return ts; }
            set { ts = value; }
        }

        private decimal ta;
        public decimal Ta {
            get { return ta; }
            set { ta = value; }
        }

        /// <summary>
        /// No setter checks its input, so negative or zero values such as a useful life of 0 are
        /// accepted as given. Any code that divides by these figures has to guard against zero
        /// itself.
        /// </summary>
        private int nutzungsdauerKalkulatorisch;

        public int NutzungsdauerKalkulatorisch {
            get { return nutzungsdauerKalkulatorisch; }
            set { nutzungsdauerKalkulatorisch = value; }
        }

        /// <summary>
        /// Both useful-life figures and Anschaffungsjahr are int and cannot hold fractions, unlike
        /// the decimal cost and time figures.
        /// </summary>
        private int nutzungsdauerBilanziell;

        public int NutzungsdauerBilanziell {
            get { return nutzungsdauerBilanziell; }
            set { nutzungsdauerBilanziell = value; }
        }

        private int anschaffungsjahr;

        public int Anschaffungsjahr {
            get { return anschaffungsjahr; }
            set { anschaffungsjahr = value; }
        }

        /// <summary>
        /// Money amounts use decimal, which stores base-10 fractions such as 0.10 exactly, so sums
        /// of costs do not gather binary rounding errors.
        /// </summary>
        private decimal anschaffungskosten;

        public decimal Anschaffungskosten {
            get { return anschaffungskosten; }
            set { anschaffungskosten = value; }
        }

        private decimal wiederbeschaffungskosten;

        public decimal Wiederbeschaffungskosten {
            get { return wiederbeschaffungskosten; }
            set { wiederbeschaffungskosten = value; }
        }

        private decimal schrottwert;

        public decimal Schrottwert {
            get { return schrottwert; }
            set { schrottwert = value; }
        }

        private decimal zinssatz;

        public decimal Zinssatz {
            get { return zinssatz; }
            set { zinssatz = value; }
        }

        private decimal laufzeit;

        public decimal Laufzeit {
            get { return laufzeit; }
            set { laufzeit = value; }
        }

        /// <summary>
        /// Setup and processing each have their own time, power-use and other-hourly-cost property.
        /// The class does not link them, so each pair is set separately.
        /// </summary>
        private decimal rüstzeit;

        public decimal Rüstzeit {
            get { return rüstzeit; }
            set { rüstzeit = value; }
        }

        private decimal bearbeitungszeit;

        public decimal Bearbeitungszeit {
            get { return bearbeitungszeit; }
            set { bearbeitungszeit = value; }
        }

        private decimal instandhaltungskostenProJahr;

        public decimal InstandhaltungskostenProJahr {
            get { return instandhaltungskostenProJahr; }
            set { instandhaltungskostenProJahr = value; }
        }

        private decimal flächenbedarf;

        public decimal Flächenbedarf {
            get { return flächenbedarf; }
            set { flächenbedarf = value; }
        }

        private decimal sonstigeKostenProJahr;

        public decimal SonstigeKostenProJahr {
            get { return sonstigeKostenProJahr; }
            set { sonstigeKostenProJahr = value; }
        }

        private decimal stromverbrauchRüsten;

        public decimal StromverbrauchRüsten {
            get { return stromverbrauchRüsten; }
            set { stromverbrauchRüsten = value; }
        }

        private decimal stromverbrauchBearbeiten;

        public decimal StromverbrauchBearbeiten {
            get { return stromverbrauchBearbeiten; }
            set { stromverbrauchBearbeiten = value; }
        }

        private decimal sonstigeKostenProStundeRüsten;

        public decimal SonstigeKostenProStundeRüsten {
            get { return sonstigeKostenProStundeRüsten; }
            set { sonstigeKostenProStundeRüsten = value; }
        }

        private decimal sonstigeKostenProStundeBearbeiten;

        public decimal SonstigeKostenProStundeBearbeiten {
            get { return sonstigeKostenProStundeBearbeiten; }
            set { sonstigeKostenProStundeBearbeiten = value; }
        }

        #endregion
    }
}
