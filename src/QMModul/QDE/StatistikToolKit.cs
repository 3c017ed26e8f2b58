using System;


namespace QMModul.QDE
{
    /// <summary>
    /// Statistical helpers for normal distributions and for basic statistics on decimal arrays.
    /// </summary>
    public static class StatistikToolKit
    {
        /// <summary>
        /// Liefert zu einem x-Wert des Erwartungswerts (erwartungswert)
        /// und der Standardabweichung (stdabweichung) des angegebenen
        /// Normalverteilung eine normale Verteilung
        /// 
        /// Der Parameter x ist obligatorisch. Dabei handelt es sich um den Wert,
        /// für den Sie die Verteilung berechnen möchten.
        /// 
        /// Des Parameter Erwartungswert ist obligatorisch.Dabei handelt es
        /// sich um den arithmetischen Mittelwert der Verteilung.
        /// 
        /// Der Parameter Standardabweichung ist obligatorisch. Dabei handelt
        /// es sich um die Standardabweichung der Verteilung.Dieser Wert muss
        /// größer als 0.
        /// 
        /// Im Parameter Verteilungsfunktion ist obligatorisch. Hierbei handelt
        /// es sich um den logischen Wert, der bestimmt, welchen Typ der Funktion
        /// Sie zurückgeben möchten.Wenn boolVerteilungsfunktion den Wert WAHR
        /// aufweist, gibt die Funktion 'Norm.Vert' die Verteilungsfunktion
        /// zurück, bei FALSCH wird die Wahrscheinlichkeitsdichtefunktion
        /// zurückgegeben.
        /// </summary>
        /// <param name="kumuliert">Bei True = Verteilungsfunktion, sonst Dichtefunktion</param>
        public static double NormDist( double x, double erwartungswert, double stdabweichung, bool kumuliert )
        {
            if( stdabweichung != 0 )
            {
                if( kumuliert )
                {
                    // Integrates the density with the trapezoidal rule from the mean to x (backwards
                    // for x below it) and adds the half of the area that lies below the mean.
                    double a =  erwartungswert;
                    int steps = 10000;
                    double deltaH = (x - a) / steps;
                    // Each endpoint enters the sum at half weight.
                    double sum=(NormDist( a, erwartungswert, stdabweichung, false ) + NormDist( x, erwartungswert, stdabweichung, false )) * 0.5;
                    for( int i = 1; i < steps; i++ )
                    {
                        // The density without its constant factor; that factor is applied once to
                        // the whole sum on the return line.
                        sum += Math.Pow( Math.E, -0.5 * Math.Pow( (a + i * deltaH - erwartungswert) / stdabweichung, 2 ) );
                    }
                    return 0.5 + 1 / (stdabweichung * Math.Sqrt( Math.PI * 2 )) * sum * deltaH;

                }
                else
                {
                    return 1 / (stdabweichung * Math.Sqrt( Math.PI * 2 )) * Math.Pow( Math.E, -0.5 * Math.Pow( ((x - erwartungswert) / stdabweichung), 2 ) );
                }
            }
            else
            {
                return double.NaN;
            }
        }

        /// <summary>
        /// Liefert zur Verteilungsfunktion FX(x) der angegebenen Normalverteilung den x-Wert.
        /// Inverse Funktion zu NormDist kumuliert=true!!!!
        /// </summary>
        /// <param name="probability">Wahrscheinlichkeit, zu der der Quantilsbestimmt werden soll</param>
        /// <param name="erwartungswert">Arithmetische Mittelwert der Verteilung</param>
        /// <param name="sdtabweichung">Standardabweichung der Verteilung</param>
        /// <returns>x</returns>
        public static double NormInv( double probability, double erwartungswert, double sdtabweichung )
        {
            throw new NotImplementedException( "Noch nicht implementiert!" );
        }
        
        /// <summary>
        /// Arithmetisches Mittel
        /// </summary>
        public static decimal Mean(decimal[] values)
        {
            int i = 0;
            decimal sum = 0;
            foreach( decimal d in values )
            {
                sum += d;
                i++;
            }
            
            return sum / i;
        }

        /// <summary>
        /// Standardabweichung
        /// </summary>
        /// <param name="mean">Arithmetisches Mittel aller werte</param>
        public static decimal Deviation(decimal mean, decimal[] values)
        {
            decimal radicand = 0;
            decimal n = values.Length;
            if (n != 1)
            {
                for (int i = 0; i < n; i++)
                {
                    radicand += (decimal)Math.Pow((double)values[i] - (double)mean, 2);
                }
                return (decimal)Math.Sqrt(1.0 / ((double)n - 1.0) * (double)radicand);
            }
            return 0;            
        }

        /// <summary>
        /// Sucht den kleinsten Wert der übergebenen Werte.
        /// </summary>
        public static decimal Min( decimal[] values )
        {
            decimal ret = values[0];
            foreach( decimal d in values )
                if( d < ret ) ret = d;
            return ret;
        }

        public static decimal Max( decimal[] values )
        {
            decimal ret = values[0];
            foreach( decimal d in values )
                if( d > ret ) ret = d;

            return ret;
        }

    } //class
}
