namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    /// <summary>
    /// Odd values mean yes and even values mean no; values below 2 are the automatic pair. For
    /// example, 3 is JA and 0 is AUTOMATISCH_NEIN.
    /// </summary>
    public enum LEFabgeschlossen
    {
        AUTOMATISCH_NEIN = 0,
        AUTOMATISCH_JA = 1,
        NEIN = 2,
        JA = 3,
        // The name the assignment's loading uses for the automatic "no".
        AUT = AUTOMATISCH_NEIN
    }
}
