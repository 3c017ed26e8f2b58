/*
 * Record that links a schedule assignment (faZuordnungID) to a document position, holding the
 * document name, customer, unit price, quantity, variant and delivery date; apart from MengeVKE,
 * every value is set once through the constructor.
 */
using System;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung
{
    public class LEFbelegZuordnung 
    {
        private int faZuordnungID;
        private int belegPosID;
        private string belegName;
        private string kunde;
        private string kundenNr;
        private decimal preisProVKE;
        private DateTime lieferTermin;
        private int variantenid;
        private string belegPositionsNummer;

        /// <summary>
        /// This is the only member that can change after construction; callers may adjust the
        /// quantity directly.
        /// </summary>
        public decimal MengeVKE;

        public int FaZuordnungID { get { return faZuordnungID; } }
        public int BelegPosID { get { return belegPosID; } }
        public string BelegName { get { return belegName; } }
        public string Kunde { get { return kunde; } }
        public string KundenNr { get { return kundenNr; } }
        public decimal PreisProVKE { get { return preisProVKE; } }
        public DateTime LieferTermin { get { return lieferTermin; } }
        public int VariantenID { get { return variantenid; } }
        public string BelegPositionsNummer { get { return belegPositionsNummer; } }


        /// <summary>
        /// Parameter order differs from field order: kundenNr comes before kunde, and mengeVKE sits
        /// between the price and the variant, so positional callers must follow this signature.
        /// </summary>
        public LEFbelegZuordnung(int faZuordnungID, int belegPosID, string belegPositionsNummer, string belegName, string kundenNr,
            string kunde, decimal preisProVKE,decimal mengeVKE, int variantenid, DateTime lieferTermin)
        {
            this.faZuordnungID = faZuordnungID;
            this.belegPosID = belegPosID;
            this.belegPositionsNummer = belegPositionsNummer;
            this.belegName = belegName;
            this.kunde = kunde;
            this.kundenNr = kundenNr;
            this.preisProVKE = preisProVKE;
            this.MengeVKE = mengeVKE;
            this.variantenid = variantenid;
            this.lieferTermin = lieferTermin;
        }
    }

}
