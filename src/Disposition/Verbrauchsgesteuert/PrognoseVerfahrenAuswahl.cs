/*
 * Fixed set of four forecast-method instances, each an id with a display label, with typed lookups
 * that pass this type to the EnumWrapper base and cast its results.
 */
using WindowsControlLibrary;

namespace Disposition.Verbrauchsgesteuert
{
    public class PrognoseVerfahrenAuswahl : EnumWrapper
    {
        #region Instances

        public static readonly PrognoseVerfahrenAuswahl
            GleitMittelwert = new PrognoseVerfahrenAuswahl(0, "gleitender Mittelwert"),
            GewogGleitMittelwert = new PrognoseVerfahrenAuswahl(1, "gewogener gleitender Mittelwert"),
            ExpGlaetErstOrdnung = new PrognoseVerfahrenAuswahl(2, "exponentielle Glättung erster Ordnung"),
            ExpGlaetZweitOrdnung = new PrognoseVerfahrenAuswahl(3, "exponentielle Glättung zweiter Ordnung");

        #endregion

        /// <summary>
        /// Private, so the four static fields are the only instances of this class; their ids run 0
        /// to 3.
        /// </summary>
        private PrognoseVerfahrenAuswahl(int id, string bez)
            : base(id, bez)
        {
        }

        public static PrognoseVerfahrenAuswahl GetByID(int val)
        {
            // The base lookup gets this type, so only these four instances are candidates for the
            // id.
            return (PrognoseVerfahrenAuswahl)EnumWrapper.GetByID(typeof(PrognoseVerfahrenAuswahl), val);
        }

        public static PrognoseVerfahrenAuswahl[] GetValues()
        {
            return (PrognoseVerfahrenAuswahl[])EnumWrapper.GetValues(typeof(PrognoseVerfahrenAuswahl));
        }
    }
}
