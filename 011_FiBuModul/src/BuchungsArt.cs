namespace FiBuModul
{
    /// <summary>
    /// Die BuchungsArt kennzeichnet, welche Buchungen möglich sind.
    /// </summary>
    public enum BuchungsArt
    {
        /// <summary>
        /// Es ist keinerlei Buchung möglich
        /// </summary>
        keineBuchung,

        /// <summary>
        /// Es sind nur interne Umbuchungen möglich
        /// </summary>
        nurUmbuchung,

        /// <summary>
        /// Es sind alle Buchungen möglich
        /// </summary>
        alleBuchungen,

        /// <summary>
        /// Es ist ein Jahresabschluss erforderlich
        /// </summary>
        JahresabschlussErforderlich
    }
}
