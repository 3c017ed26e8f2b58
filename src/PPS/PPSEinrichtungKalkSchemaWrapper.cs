/*
 * Pairs each calculation scheme value with its display text, taken from
 * PPSEinrichtung.KalkulationsSchemaBezeichnung when the wrapper is created. The constructor is
 * private, so instances come only from GetValues, which builds the full list of eight schemes.
 * ToString returns the stored text, so anything that renders a wrapper as a string shows the
 * label, while Schema gives back the underlying value.
 */
using System.Collections.Generic;

namespace PPS
{
    public class PPSEinrichtungKalkSchemaWrapper
    {
        /// <summary>
        /// The label is fetched once in the constructor and never refreshed.
        /// </summary>
        private string text;
        private PPSEinrichtungKalkSchema schema;

        // getter
        public PPSEinrichtungKalkSchema Schema{get{return schema;}}

        // construction
        private PPSEinrichtungKalkSchemaWrapper(PPSEinrichtungKalkSchema schema, string text)
        {
            this.text = text;
            this.schema = schema;
        }

        // methods

        public override string ToString()
        {
            // Returns the stored label rather than the name of the scheme value.
            return text;
        }

        /// <summary>
        /// Builds a new list on every call, in a fixed order. Equals is not overridden, so wrappers
        /// for the same scheme from two different calls are not equal to each other.
        /// </summary>
        public static List<PPSEinrichtungKalkSchemaWrapper> GetValues()
        {
            // A capacity of 8 matches the eight entries added below.
            List<PPSEinrichtungKalkSchemaWrapper> values = new List<PPSEinrichtungKalkSchemaWrapper>(8);
            
            values.Add(new PPSEinrichtungKalkSchemaWrapper(PPSEinrichtungKalkSchema.EKP, 
                PPSEinrichtung.KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema.EKP)));
            values.Add(new PPSEinrichtungKalkSchemaWrapper(PPSEinrichtungKalkSchema.EKPManuell,
                PPSEinrichtung.KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema.EKPManuell)));
            values.Add(new PPSEinrichtungKalkSchemaWrapper(PPSEinrichtungKalkSchema.EKPDurchschnitt, 
                PPSEinrichtung.KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema.EKPDurchschnitt)));
            values.Add(new PPSEinrichtungKalkSchemaWrapper(PPSEinrichtungKalkSchema.FesterAnbieter, 
                PPSEinrichtung.KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema.FesterAnbieter)));
            values.Add(new PPSEinrichtungKalkSchemaWrapper(PPSEinrichtungKalkSchema.BilligsterAnbieter, 
                PPSEinrichtung.KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema.BilligsterAnbieter)));
            values.Add(new PPSEinrichtungKalkSchemaWrapper(PPSEinrichtungKalkSchema.Hauptlieferant, 
                PPSEinrichtung.KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema.Hauptlieferant)));
            values.Add(new PPSEinrichtungKalkSchemaWrapper(PPSEinrichtungKalkSchema.Lagerdurchschnitt, 
                PPSEinrichtung.KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema.Lagerdurchschnitt)));
            values.Add(new PPSEinrichtungKalkSchemaWrapper(PPSEinrichtungKalkSchema.MinimaleLieferzeit, 
                PPSEinrichtung.KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema.MinimaleLieferzeit)));

            return values;
        }
    }
}
