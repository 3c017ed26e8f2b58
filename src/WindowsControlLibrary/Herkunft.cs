namespace WindowsControlLibrary
{
    /// <summary>
    /// Die Herkunft gibt den Bereich an, aus dem ein Datensatz stammt
    /// </summary>
    public enum Herkunft
    {
        /// <summary>
        /// SB = Sachbearbeiterkonto
        /// </summary>
        SB,
        /// <summary>
        /// OP = Offener Posten
        /// </summary>
        OP,
        /// <summary>
        /// EK = Einkauf
        /// </summary>
        EK,
        /// <summary>
        /// VK = Verkauf
        /// </summary>
        VK,
        /// <summary>
        /// SV = Saldenvortrag
        /// </summary>
        SV,
        /// <summary>
        /// ZV = Zinsverrechnung
        /// </summary>
        ZV,
        /// <summary>
        /// KB = Kassenbuch
        /// </summary>
        KB,
        /// <summary>
        /// Verbuchte Ausgangsbelege (004)
        /// </summary>
        Verkauf,
        /// <summary>
        /// Verbuchte Eingangsbelege (004)
        /// </summary>
        Einkauf,
        /// <summary>
        /// DTAZV payments: the payment list (ZahlungSuchPanel) shows zahlung.eHerkunft 5.
        /// </summary>
        DTAZahlung = ZV,
        // Further names the callers use for the same origins:
        /// <summary>Cash book (KB).</summary>
        Kasse = KB,
        /// <summary>Opening balances carried forward (SV; the reports leave out eHerkunft 4).</summary>
        Saldenvortrag = SV,
        SaldenvortragBestandKons = SV,
        /// <summary>Manual entries of the posting dialog (SB).</summary>
        StandardBuchung = SB,
        Manuell = SB,
        /// <summary>Payments of open items made in the posting dialog (OP).</summary>
        Zahlung = OP,
        /// <summary>Payment runs of the payment module (ZV).</summary>
        Zahlungsmodul = ZV,
        Bank = ZV,
        /// <summary>Posted sales documents (Verkauf).</summary>
        Debitoren = Verkauf,
        Warenausgang = Verkauf,
        /// <summary>Posted purchase documents (Einkauf).</summary>
        Kreditoren = Einkauf,
        ER = Einkauf,
        /// <summary>Bookings from goods movements (the posting dialog keeps them on their tab).</summary>
        Waren = 9,
        /// <summary>Postings made in a general-ledger account itself (changed only there).</summary>
        IstHauptbuch = 10
    }
}
