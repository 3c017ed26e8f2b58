namespace WindowsControlLibrary
{
    /// <summary>
    /// Result of the remainder dialog; tells whether and how a remaining amount is booked,
    /// including the combined variant.
    /// </summary>
    public enum RestbetragDialogResult
    {
        OhneRestbetrag,
        MitRestbetrag,
        /// <summary>
        /// Nur wenn Buchung nicht verteilt, muss alles über das Formular gemacht werden (Betrag, Konto, Con-OP, Clearing-OP)
        /// Beim ersten Restbetrag (wenn's mehrere gibt), wird das hier gesetzt und kann somit für die folgenden
        /// Restbeträge verwendet werden.
        /// </summary>
        OhneOP,
        ZusammengefasstMitRestbetrag
    }
}
