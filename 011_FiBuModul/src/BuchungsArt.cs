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
        /// <summary>Finally closed period: no booking (keineBuchung)</summary>
        Offiziell = keineBuchung,
        /// <summary>Closed, yet every booking possible once unlocked (alleBuchungen)</summary>
        OffiziellDarfBebucht = alleBuchungen,
        /// <summary>Provisionally closed year: the provisional year change is due (JahresabschlussErforderlich)</summary>
        Vorläufig = JahresabschlussErforderlich,
        /// <summary>Corrections only, once unlocked (nurUmbuchung)</summary>
        Berichtigt = nurUmbuchung
    }
}
