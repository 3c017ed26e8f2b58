using System.Collections;

using WindowsControlLibrary;

namespace Betriebskalender.EinsatzPlanung
{
    /// <summary>
    /// Groups the data for one scheduling ID. Both lists are created empty, so callers can add to
    /// them or enumerate them without a null check.
    /// </summary>
    public class EinsatzHilfsObj
    {
        /// <summary>
        /// hält die Einsatzplanungs-ID
        /// </summary>
        public int ID;
        /// <summary>
        /// hält Arrays-Objekte
        /// </summary>
        public ArrayList ArrAbwesenheit = new ArrayList();
        /// <summary>
        /// hält die Historysets
        /// </summary>
        public ArrayList ArrHistorySet = new ArrayList();
        /// <summary>
        /// hält das Ressourceneintrittsdatum
        /// </summary>
        public FenvitoDate RessEintrittsdatum;
        /// <summary>
        /// hält das Ressourcenaustrittsdatum
        /// </summary>
        public FenvitoDate RessAustrittsdatum;
    }
}
