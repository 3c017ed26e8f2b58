namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    #region enums

    /// <summary>
    /// Sichtbarkeit von LEFcontrols im Bezug auf die Archivierung
    /// </summary>
    public enum LEFsichtbarkeit
    {
        /// <summary>
        /// IMMER is 0, so an unset value means visible in both cases.
        /// </summary>
        IMMER, // sowohl archiviert, als auch nicht
        NICHT_ARCHIVIERT,
        NIE
    };

    #endregion
}
