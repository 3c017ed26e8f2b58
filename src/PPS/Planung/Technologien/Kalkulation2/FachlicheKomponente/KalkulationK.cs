/*
 * Abstract base for calculation classes behind IKalkulationDurchführen. It holds the shared inputs
 * and the result as plain settable properties: cost price, selection data, starting quantity,
 * product id and product unit. None of them is validated or derived here. The actual calculation
 * lives only in subclasses that override Kalkulieren. Each field keeps its default (0 or null)
 * until a caller or subclass sets it.
 */
using ArtikelModul;
using Benutzerverwaltung;
using Einheiten = WindowsControlLibrary.Einheiten;
using WertEinheit = WindowsControlLibrary.WertEinheit;

namespace PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente
{
    /// <summary>
    /// Basisklasse von der alle Kalkulationsklassen ableiten.
    /// </summary>
    public abstract class KalkulationK : IKalkulationDurchführen
    {
        #region Zu implementieren
        /// <summary>
        /// Does nothing in this class; subclasses override it. Speichern and Laden are not virtual
        /// and do nothing at all.
        /// </summary>
        public virtual void Kalkulieren()
        {

        }

        public void Speichern(int erzeugnisID)
        {
            
        }

        public void Laden(int erzeugnisID)
        {
           
        }
        #endregion

        /// <summary>
        /// Result field for the cost price; nothing in this class computes it, and it stays 0 until
        /// it is set.
        /// </summary>
        private decimal selbstkosten;

        private Auswahldaten auswahldaten;
        
        /// <summary>
        /// Starting quantity with its unit; null until set, so readers must expect null.
        /// </summary>
        private WertEinheit mengeAb;

        /// <summary>
        /// Stays 0 until set; 0 is a plain default, not a checked id.
        /// </summary>
        private int erzeugnisID;

        private WertEinheit erzeugnisEinheit;


        #region Constructor
        public KalkulationK()
        {
            
        }
        #endregion

        #region Properties
        public decimal Selbstkosten
        {
            get { return selbstkosten; }
            set { selbstkosten = value; }
        }

        public Auswahldaten Auswahldaten
        {
            get { return auswahldaten; }
            set { auswahldaten = value; }
        }

        public WertEinheit MengeAb
        {
            get { return mengeAb; }
            set { mengeAb = value; }
        }

        public int ErzeugnisID
        {
            get { return erzeugnisID; }
            set { erzeugnisID = value; }
        }

        public WertEinheit  ErzeugnisEinheit
        {
            get { return erzeugnisEinheit; }
            set { erzeugnisEinheit = value; }
        }
        #endregion

     

    }
}
