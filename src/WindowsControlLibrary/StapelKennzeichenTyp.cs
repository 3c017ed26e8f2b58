namespace WindowsControlLibrary
{
    /// <summary>
    /// Der StapelKennzeichenTyp gibt an, ob der Stapel bereits verbucht ist oder ob er aktiv zum Bearbeiten ist
    /// </summary>
    public enum StapelKennzeichenTyp
    {
        /// <summary>
        /// Aktiv
        /// </summary>
        Stapel,
        /// <summary>
        /// Verbucht
        /// </summary>
        Verbucht,
        // Further names the callers use: not closed (0), closed (1)
        KeinStapelkennzeichen = Stapel,
        None = Stapel,
        Keiner = Stapel,
        ungebucht = Stapel,
        StapelKennzeichenGedruckt = Verbucht
    }
}
