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
        JahresabschlussErforderlich,

        // Further names the callers use:
        /// <summary>Finally closed: no booking (keineBuchung)</summary>
        Abgeschlossen = keineBuchung,
        /// <summary>A provisional year change is due first (JahresabschlussErforderlich)</summary>
        Vorlaufig = JahresabschlussErforderlich,
        /// <summary>Every booking possible (alleBuchungen)</summary>
        Buchbar = alleBuchungen,
        /// <summary>Finally closed (keineBuchung)</summary>
        Offiziell = keineBuchung,
        /// <summary>Closed, but may be posted to once unlocked (alleBuchungen)</summary>
        OffiziellDarfBebucht = alleBuchungen,
        /// <summary>A provisional year change is due first (JahresabschlussErforderlich)</summary>
        Vorläufig = JahresabschlussErforderlich,
        /// <summary>Provisionally closed, corrections only (nurUmbuchung)</summary>
        Berichtigt = nurUmbuchung
    }
}
