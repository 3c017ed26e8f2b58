/*
 * Extends the differentiated work-step technology data with three collections: machines, machine
 * pools and tools. Each one is kept in a private field and read and replaced through a plain
 * get/set property, with no checks on the value.
 */
using PPS.Planung.Technologien.Kalkulation2.Collections;

namespace PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente
{
    public class AG_mit_TechnologiedatenMSSR : AG_mit_TechnologiedatenDifferenziert
    {
        private MaschinenCollectionProAG maschinenCollectionProAG;
        private MaschinenPoolCollectionProAG maschinenPoolCollectionProAG;
        private WerkzeugCollectionProAG werkzeugCollectionProAG;

        /// <summary>
        /// Creates none of the three collections, so each property returns null until its setter
        /// has been called.
        /// </summary>
        public AG_mit_TechnologiedatenMSSR()
        {
        }

        public MaschinenCollectionProAG MaschinenCollectionProAG
        {
            get
            {
                return maschinenCollectionProAG;
            }
            set
            {
                maschinenCollectionProAG = value;
            }
        }

        public MaschinenPoolCollectionProAG MaschinenPoolCollectionProAG
        {
            get
            {
                return maschinenPoolCollectionProAG;
            }
            set
            {
                maschinenPoolCollectionProAG = value;
            }
        }

        public WerkzeugCollectionProAG WerkzeugCollectionProAG
        {
            get
            {
                return werkzeugCollectionProAG;
            }
            set
            {
                werkzeugCollectionProAG = value;
            }
        }
    }
}
