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
        ZusammengefasstMitRestbetrag,
        /// <summary>Unpaid gross: a new open item, tied at once to a payment of type Kein.</summary>
        UnbezahltBrutto,
        // Further names the callers use:
        /// <summary>Each chosen item settled in full (nothing remains).</summary>
        OKStandard = OhneRestbetrag,
        Closed = OhneRestbetrag,
        /// <summary>Partial payment: the remainder stays open.</summary>
        UnbezahltNetto = MitRestbetrag,
        /// <summary>The chosen items settled, the remainder kept as one new open item (the offsetting dialog's Yes).</summary>
        Bezahlt = ZusammengefasstMitRestbetrag,
        /// <summary>All chosen items settled together.</summary>
        OKAlle = ZusammengefasstMitRestbetrag,
        /// <summary>No choice made (yet) for a remaining amount.</summary>
        Keine = 5,
        NichtBestätigt = Keine
    }
}
