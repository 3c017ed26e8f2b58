namespace FiBuModul
{
    /// <summary>
    /// Gibt an, welche Felder der Maske gemeint sind.
    /// </summary>
    public enum Maske
    {
        /// <summary>
        /// Es sind alle Felder gemeint
        /// </summary>
        alleFelder,

        /// <summary>
        /// Betrag, Steuerschlüssel, Beleg 2
        /// </summary>
        BetragStSchlBelegNr2,

        /// <summary>
        /// Betrag, Steuerschlüssel, Beleg 2 und Buchungstext
        /// </summary>
        BetragStSchlBelegNr2Buchungstext,

        /// <summary>
        /// The XPertis layout of the posting mask
        /// </summary>
        XPertisMaske,

        /// <summary>
        /// The Blue Control layout of the posting mask
        /// </summary>
        Blue_Control,
    }
}
