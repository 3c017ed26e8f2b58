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
        DTAZahlung = ZV
    }
}
