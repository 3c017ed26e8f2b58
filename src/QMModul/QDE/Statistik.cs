namespace QMModul.QDE
{
    using System.Collections.Generic;

    /// <summary>
    /// Statistik einer Prüfung von einem Produkt.
    /// </summary>
    public class Statistik
    {
        private int werte;
        private int messwerteGesamt;
        private int fehler;
        private decimal mittelwert;
        private decimal stdAbweichung;
        private decimal spannweite;
        private decimal minimum;
        private decimal maximum;

        /// <summary>
        /// Liefert eine leere Statistik
        /// </summary>
        public Statistik()
        {
        }

        /// <summary>
        /// Erstellt eine Instanz dieser Klasse.
        /// </summary>
        /// <param name="stichprobe">Die Stichprobe, auf der die Statistik basieren soll.</param>
        public Statistik(Stichprobe stichprobe)
        {
            // Only variable actual values feed minimum, maximum, mean and deviation, while the
            // error count comes from the whole sample.
            decimal[] myWerte = stichprobe.GetVariableIstwerte();

            this.werte = myWerte.Length;
            this.fehler = stichprobe.GetFehlerAnzahl();

            // With no variable values, every statistic stays 0 instead of being computed on an
            // empty array.
            if (werte != 0)
            {
                minimum = StatistikToolKit.Min(myWerte);
                maximum = StatistikToolKit.Max(myWerte);
                mittelwert = StatistikToolKit.Mean(myWerte);
                spannweite = maximum - minimum;
                stdAbweichung = StatistikToolKit.Deviation(mittelwert, myWerte);
            }
        }
        /// <summary>
        /// Erstellt eine Statistik anhand von Stichproben.
        /// </summary>
        /// <param name="stichproben"></param>
        public Statistik(List<Stichprobe> stichproben)
        {
            // Here werte counts samples, not measured values; the total number of values is kept
            // in messwerteGesamt.
            this.werte = stichproben.Count;
            this.fehler = 0;
            if (werte != 0)
            {
                decimal[] Messwerte = new decimal[werte];
                int i = 0;
                foreach (Stichprobe stp in stichproben)
                {
                    Statistik stat = stp.Statistik;
                    messwerteGesamt += stat.AnzahlWerte;
                    fehler += stat.Fehler;
                    // The combined figures are statistics of the sample means. Example: means 10,
                    // 12 and 14 give a minimum of 10, a maximum of 14, a range of 4 and a mean of
                    // 12.
                    Messwerte[i] = stat.Mittelwert;
                    i++;
                }
                minimum = StatistikToolKit.Min(Messwerte);
                maximum = StatistikToolKit.Max(Messwerte);
                mittelwert = StatistikToolKit.Mean(Messwerte);
                spannweite = maximum - minimum;
                stdAbweichung = StatistikToolKit.Deviation(mittelwert, Messwerte);
            }
        }

        /// <summary>
        /// Liefert die Statistik für Ausdruck.
        /// </summary>
        public int AnzahlWerte { get { return werte; } }
        /// <summary>
        /// Liefert die Anzahl der gesamten Messwerte.
        /// </summary>
        public int MesswerteGesamt { get { return messwerteGesamt; } }
        /// <summary>
        /// Liflert die Statistik für Ausdruck.
        /// </summary>
        public int Fehler { get { return fehler; } }
        /// <summary>
        /// Liflert die Statistik für Ausdruck.
        /// </summary>
        public decimal Minimum { get { return minimum; } }
        /// <summary>
        /// Liflert die Statistik für Ausdruck.
        /// </summary>
        public decimal Maximum { get { return maximum; } }
        /// <summary>
        /// Liflert die Statistik für Ausdruck.
        /// </summary>
        public decimal Spannweite { get { return spannweite; } }
        /// <summary>
        /// Liflert die Statistik für Ausdruck.
        /// </summary>
        public decimal Mittelwert { get { return mittelwert; } }
        /// <summary>
        /// Liflert die Statistik für Ausdruck.
        /// </summary>
        public decimal StdAbweichung { get { return stdAbweichung; } }
    }
}
