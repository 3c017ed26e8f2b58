/*
 * Numbered message types for a Leitstand operation, covering lateness, planning state, resources,
 * sequence, collisions and costs.
 */
namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    public enum LEFagMeldungTyp
    {
        NOCH_NICHT_BEGONNEN = 0,
        VERSPÄTET_BEGONNEN = 1,
        VERSPÄTET_BEENDET = 2,

        /// <summary>
        /// Numbering skips 3 to 5, and the explicit values keep each member's number fixed despite
        /// the gap.
        /// </summary>
        NETTOZEIT_MIT_RATE = 6,
        NETTOZEIT = 7,
        NICHT_EINGEPLANT = 8,
        ERFASSUNG_LÄUFT = 9,
        VERSPÄTET_NOCH_NICHT_BEENDET = 10,
        FL_MASCHINE = 11,
        EL_FREMDLEISTER = 12,
        RÜSTZEIT = 13,
        SPEDITION = 14,
        REIHENFOLGE = 15,
        KOLLISION = 16,
        KOSTEN_ZU_TEUER = 17,
        KOSTEN_GERINGER = 18,
        SPEDITION2 = 19
    }
}
