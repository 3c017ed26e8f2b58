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
        KB
    }
}
