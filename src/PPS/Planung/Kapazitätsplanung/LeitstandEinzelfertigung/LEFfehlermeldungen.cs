/*
 * Two enums for Leitstand error messages, one for the message type and one for its priority.
 */
namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    public enum LEFfehlermeldungenTyp
    {
        PLANUNG_AK = 0,
        PLANUNG_MASCH = 1,
        PLANUNG_ELFL = 2, 
        PLANUNG_REIHENFOLGE = 3,
        TERMINE_VERSPÄTET = 4,
        TERMINE_LIEFERDATUM = 5,
        KOSTEN_ZU_TEUER = 6,
        /// <summary>
        /// Numbering jumps from 6 to 17, and the explicit values fix each number.
        /// </summary>
        KOSTEN_GERINGER = 17,
        KOSTEN_MASCHAUSLASTUNG = 18
    }

    /// <summary>
    /// Priorities rise with their value, so INFO &lt; WARNUNG &lt; KRITISCH holds numerically.
    /// </summary>
    public enum LEFfehlermeldungenPriorität
    {
        INFO = 0,
        WARNUNG = 1,
        KRITISCH = 2
    }
}
