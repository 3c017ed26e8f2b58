using System;

using WindowsControlLibrary;

namespace Betriebskalender.EinsatzPlanung
{
    /// <summary>
    /// Ties a shift model from the shift model history to a period of validity, given by its entry
    /// and exit dates, together with its week count and starting week number. These values are used
    /// to work out which week of the rotation a date falls in.
    /// </summary>
    public class SchichtModellHistorySet
    {
        /// <summary>
        /// enthält die Anzahl der Wochen aus der SchichtmodellHistory
        /// </summary>
        public int WoAnzahl;
        /// <summary>
        /// enthält die Wocheangabe vom verlaufenden Start der Wochenbeginn
        /// </summary>
        public int BeginWithWoNummer;
        /// <summary>
        /// enthält die ID des Schichtmodells welches in der SchichtModellHistory angegeben ist
        /// </summary>
        public int SchichtModellHistoryID;
        /// <summary>
        /// entshält das Eintrittsdatum aus der SchichtHistory
        /// </summary>
        public DateTime Eintrittsdatum;
        /// <summary>
        /// enthält das Austrittsdatum aus der SchichtHistory
        /// </summary>
        public FenvitoDate Austrittsdatum;
        /// <summary>
        /// enthält den Eintrag, wann der erste Record in der SchichtHistory auftaucht
        /// </summary>
        public int FirstRecordsNr;
        /// <summary>
        /// Anzahl Arbeitswochen
        /// </summary>
        public int anzArbWochen;
    }
}
