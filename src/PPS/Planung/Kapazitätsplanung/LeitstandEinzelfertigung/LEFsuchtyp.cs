using PPS.Fertigungsaufträge;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    /// <summary>
    /// Diese Struktur beschreibt Suchtypen genauer, trotzdem aber kurz und lesbar.
    /// Steht sowohl für Aufträge als auch für Angebote zur Verfügung.
    /// </summary>
    public enum LEFsuchtyp
    {
        /// <summary>
        /// Keine Suchbedingungen, alles Beschriebene wird angezeigt.
        /// </summary>
        ALLES = 0,
        /// <summary>
        /// Nur Angebote sollen angezeigt werden.
        /// </summary>
        ANGEBOTE = 1,
        /// <summary>
        /// Nur Aufträge sollen angezeigt werden.
        /// </summary>
        AUFTRÄGE = 2,
        /// <summary>
        /// Alles soll auf abgeschlossen geprüft werden.
        /// </summary>
        ALLES_ABGESCHLOSSEN = 3,
        /// <summary>
        /// Alles soll auf NICHT abgeschlossen geprüft werden.
        /// </summary>
        ALLES_NICHT_ABGESCHLOSSEN = 4,
        /// <summary>
        /// Nur Aufträge sollen angezeigt werden, die abgeschlossen sind.
        /// </summary>
        AUFTRÄGE_ABGESCHLOSSEN = 5,
        /// <summary>
        /// Nur Aufträge sollen angezeigt werden, die NICHT abgeschlossen sind.
        /// </summary>
        AUFTRÄGE_NICHT_ABGESCHLOSSEN = 6,
        // Names the assignment class uses.
        ALLE = ALLES,
        NURFA = AUFTRÄGE
    }
}
