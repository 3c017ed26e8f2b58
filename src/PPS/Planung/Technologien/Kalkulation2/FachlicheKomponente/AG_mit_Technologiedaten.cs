/*
 * Holds the calculation data of one Arbeitsgang: its MaterialCollectionProAG,
 * FertigungsCollectionProAG and LohnPoolCollectionProAG, several quantities, a run count, the
 * Fremdgefertigt and Eigengefertigt flags and two Fremdleistung prices. No property computes or
 * checks anything. Each getter returns its field, and each setter overwrites it. The constructor
 * only creates empty WertEinheit objects for the two unit-bearing quantities, so the three
 * collections stay null until a caller assigns them.
 */
using PPS.Planung.Technologien.Kalkulation2.Collections;
using WindowsControlLibrary;

namespace PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente
{
    public class AG_mit_Technologiedaten
    {
        #region Felder
        /// <summary>
        /// All three collections stay null until they are assigned through their properties;
        /// nothing in this class creates them.
        /// </summary>
        private MaterialCollectionProAG        materialCollectionProAG;
        private FertigungsCollectionProAG  fertigungsCollectionProAG;
        private LohnPoolCollectionProAG    lohnPoolCollectionProAG;

        private int             arbeitsgangID;
        /// <summary>
        /// Starts as an empty string rather than null, so reading the name before it is set gives
        /// "".
        /// </summary>
        private string          strArbeitsgangBezeichnung = "";

        /// <summary>
        /// All six decimals start at 0; the explicit 0 on anzahlDurchläufe gives the same value the
        /// default would.
        /// </summary>
        private decimal         mengeVarBenötigteStück,
                                mengeAuftragDurchLosgröße, 
                                mengeFixGesamt, 
                                anzahlDurchläufe = 0,
                                preisFremdleistung,
                                preisFremdleistungGesamt;

        /// <summary>
        /// These are independent flags. Nothing here stops both from being true, or both from being
        /// false.
        /// </summary>
        private bool            fremdgefertigt,
                                eigengefertigt;

        /// <summary>
        /// Both are created in the constructor, so they are non-null unless a caller assigns null
        /// through the setter.
        /// </summary>
        private WertEinheit   ausbringmengeProAG,
                                mengeFremdfertigungGesamt;
        #endregion

        #region Konstruktor: AG_mit_Technologiedaten()
        public AG_mit_Technologiedaten()
        {
            // Assigned through the properties, which store these new objects in the fields.
            AusbringmengeProAG          = new WertEinheit();
            MengeFremdfertigungGesamt   = new WertEinheit();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns null until a collection has been assigned.
        /// </summary>
        public Collections.MaterialCollectionProAG MaterialCollectionProAG
        {
            get
            {
                return materialCollectionProAG;
            }
            set
            {
                materialCollectionProAG = value;
            }
        }

        public Collections.FertigungsCollectionProAG FertigungsCollectionProAG
        {
            get
            {
                return fertigungsCollectionProAG;
            }
            set
            {
                fertigungsCollectionProAG = value;
            }
        }

        public PPS.Planung.Technologien.Kalkulation2.Collections.LohnPoolCollectionProAG LohnPoolCollectionProAG
        {
            get
            {
                return lohnPoolCollectionProAG;
            }
            set
            {
                lohnPoolCollectionProAG = value;
            }
        }

        public int ArbeitsgangID
        {
            get
            {
                return arbeitsgangID;
            }
            set
            {
                arbeitsgangID = value;
            }
        }

        public string StrArbeitsgangBezeichnung
        {
            get
            {
                return strArbeitsgangBezeichnung;
            }
           set
           {
               strArbeitsgangBezeichnung = value;
           }
        }

        public decimal MengeVarBenötigteStück
        {
            get
            {
			    return mengeVarBenötigteStück;
            }
            set
            {
                mengeVarBenötigteStück = value;
            }
        }

        public decimal MengeAuftragDurchLosgröße
        {
            get
            {
                return mengeAuftragDurchLosgröße;
            }
            set
            {
                mengeAuftragDurchLosgröße = value;
            }
        }

        public decimal MengeFixGesamt
        {
            get
            {
                return mengeFixGesamt;
            }
            set
            {
                mengeFixGesamt = value;
            }
        }

        public decimal AnzahlDurchläufe
        {
            get
            {
                return anzahlDurchläufe;
            }
            set
            {
                anzahlDurchläufe = value;
            }
        }

        public bool Fremdgefertigt
        {
            get
            {
                return fremdgefertigt;
            }
            set
            {
                fremdgefertigt = value;
            }
        }

        public bool Eigengefertigt
        {
            get
            {
                return eigengefertigt;
            }
            set
            {
                eigengefertigt = value;
            }
        }

        /// <summary>
        /// The setter replaces the object created by the constructor rather than copying values
        /// into it.
        /// </summary>
        public WindowsControlLibrary.WertEinheit AusbringmengeProAG
        {
            get
            {
                return ausbringmengeProAG;
            }
            set
            {
                ausbringmengeProAG = value;
            }
        }


        public WindowsControlLibrary.WertEinheit MengeFremdfertigungGesamt
        {
            get
            {
                return mengeFremdfertigungGesamt;
            }

            set
            {
                mengeFremdfertigungGesamt = value;
            }
        }

        public decimal PreisFremdleistung
        {
            get
            {
                return preisFremdleistung;
            }

            set
            {
                preisFremdleistung = value;
            }
        }

        /// <summary>
        /// Stored as given; nothing here derives it from PreisFremdleistung or from any quantity.
        /// </summary>
        public decimal PreisFremdleistungGesamt
        {
            get
            {
                return preisFremdleistungGesamt;
            }

            set
            {
                preisFremdleistungGesamt = value;
            }
        }
        #endregion
    }
}
