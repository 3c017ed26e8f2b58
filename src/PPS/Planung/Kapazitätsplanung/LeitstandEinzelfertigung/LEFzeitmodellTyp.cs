/*
 * Two enums: the kind of day a time model applies to, and the error level of a time-model check.
 */
namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    public enum LEFzeitmodellTyp
    {
        EINZELTAG,
        WOCHENTAG,
        SAMSTAG,
        SONNTAG,
        FEIERTAG,
        KEIN
    }

    public enum LEFzeitmodellErrorLevel
    {
        /// <summary>
        /// OK is 0, so an unset error level reads as OK.
        /// </summary>
        OK = 0,
        FEHLENDE_ANGABEN = 1,
        DATENSATZ_IM_WEG = 2
    }
}
