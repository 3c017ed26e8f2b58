/*
 * Holds the data of one Arbeitsgang for the differentiated calculation: its
 * MaterialCollectionProAG, FertigungsCollectionDifferenziertProAG and
 * LohnPoolCollectionDifferenziertProAG collections, its quantities, whether it is made in-house or
 * outsourced, and the outsourced quantity and prices. Every property is a plain get and set over a
 * private field, with no checks and no derived values. Callers can fill and read it in any order
 * and must keep related values consistent themselves.
 */
using PPS.Planung.Technologien.Kalkulation2.Collections;
using PPS.Planung.Technologien.Kalkulation;

namespace PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente
{
    public class AG_mit_TechnologiedatenDifferenziert
    {
        /// <summary>
        /// The three collections stay null until a caller assigns them; the parameterless
        /// constructor creates none.
        /// </summary>
        private MaterialCollectionProAG materialCollectionProAG;
        private FertigungsCollectionDifferenziertProAG fertigungsCollectionDifferenziertProAG;
        private LohnPoolCollectionDifferenziertProAG lohnPoolCollectionDifferenziertProAG;
        private int arbeitsgangID;
        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        private string strArbeitsgangBezeichnung = "";
        private decimal mengeVarBenötigteStück;
        private decimal mengeAuftragDurchLosgröße;
        private decimal mengeFixGesamt;
        /// <summary>
        /// Eigengefertigt and Fremdgefertigt are separate flags; nothing here keeps them mutually
        /// exclusive, so both or neither may be set.
        /// </summary>
        private bool eigengefertigt;
        private decimal anzahlDurchläufe;

        private bool fremdgefertigt;
        /// <summary>
        /// Both WertEinheit values stay null until assigned.
        /// </summary>
        private WindowsControlLibrary.WertEinheit ausbringmengeProAG;
        private WindowsControlLibrary.WertEinheit mengeFremdfertigungGesamt;
        /// <summary>
        /// PreisFremdleistungGesamt is stored independently of PreisFremdleistung and
        /// MengeFremdfertigungGesamt; it is not computed from them here.
        /// </summary>
        private decimal preisFremdleistung;
        private decimal preisFremdleistungGesamt;


        /// <summary>
        /// Creates an empty instance; all numeric fields start at zero and both flags at false.
        /// </summary>
        public AG_mit_TechnologiedatenDifferenziert()
        { }
        
        public MaterialCollectionProAG MaterialCollectionProAG
        {
            get { return materialCollectionProAG; }
            set { materialCollectionProAG = value; }
        }
       
        public FertigungsCollectionDifferenziertProAG FertigungsCollectionDifferenziertProAG
        {
            get { return fertigungsCollectionDifferenziertProAG; }
            set { fertigungsCollectionDifferenziertProAG = value; }
        }

        public LohnPoolCollectionDifferenziertProAG LohnPoolCollectionDifferenziertProAG
        {
            get { return lohnPoolCollectionDifferenziertProAG; }
            set { lohnPoolCollectionDifferenziertProAG = value; }
        }


        public int ArbeitsgangID
        {
            get { return arbeitsgangID; }
            set { arbeitsgangID = value; }
        }

        public string StrArbeitsgangBezeichnung
        {
            get { return strArbeitsgangBezeichnung; }
            set { strArbeitsgangBezeichnung = value; }
        }
     
        public decimal MengeVarBenötigteStück
        {
            get { return mengeVarBenötigteStück; }
            set { mengeVarBenötigteStück = value; }
        }

        public decimal MengeAuftragDurchLosgröße
        {
            get { return mengeAuftragDurchLosgröße; }
            set { mengeAuftragDurchLosgröße = value; }
        }

        public decimal MengeFixGesamt
        {
            get { return mengeFixGesamt; }
            set { mengeFixGesamt = value; }
        }

        public decimal AnzahlDurchläufe
        {
            get { return anzahlDurchläufe; }
            set { anzahlDurchläufe = value; }
        }
        
        public bool Fremdgefertigt
        {
            get { return fremdgefertigt; }
            set { fremdgefertigt = value; }
        }

        public bool Eigengefertigt
        {
            get { return eigengefertigt; }
            set { eigengefertigt = value; }
        }

        public WindowsControlLibrary.WertEinheit AusbringmengeProAG
        {
            get { return ausbringmengeProAG; }
            set { ausbringmengeProAG = value; }
        }

        public WindowsControlLibrary.WertEinheit MengeFremdfertigungGesamt
        {
            get { return mengeFremdfertigungGesamt; }
            set { mengeFremdfertigungGesamt = value; }
        }

        public decimal PreisFremdleistung
        {
            get { return preisFremdleistung; }
            set { preisFremdleistung = value; }
        }

        public decimal PreisFremdleistungGesamt
        {
            get { return preisFremdleistungGesamt; }
            set { preisFremdleistungGesamt = value; }
        }


    }
}
