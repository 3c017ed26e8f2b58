/*
 * Numbers the header members with sparse explicit values between 0 and 93, and declaration order
 * is not ascending.
 */
namespace Import.FenvitoProjektTechnologieImport
{
    public enum DatenTechnologieKopf
    {
        MandantenNummer = 0,
        TechnologieNummer = 1,
        Suchbegriff = 2,
        Bezeichnung1 = 3,
        /// <summary>
        /// Shares member names with TechnKopf but not values, e.g. Bezeichnung2 is 93 here and 4
        /// there, so casting one enum to the other by number pairs different members.
        /// </summary>
        Bezeichnung2 = 93,
        ISOFormular = 4,
        Mengeneinheit = 5,
        Art = 6,
        lfdnr = 7,
        Bearbeiter = 67,
        LangTextAdresse = 69,
        Textmode = 70,
        Lager = 79,
        KalkulationsVerkaufsKosten1 = 37,
        KalkulationsVerkaufsKosten2 = 38,
        KalkulationsVerkaufsKosten3 = 39,
        KalkulationsVerkaufsKosten4 = 40,
        KalkulationsVerkaufsKosten5 = 41,
        /// <summary>
        /// KalkulationsVerkaufsKosten6 jumps to 64, while its five siblings run from 37 to 41.
        /// </summary>
        KalkulationsVerkaufsKosten6 = 64,
        Verkaufskosten1 = 42,
        Verkaufskosten2 = 43,
        Verkaufskosten3 = 44,
        Verkaufskosten4 = 45,
        Verkaufskosten5 = 46,
        IstKopieVon = 83,
        GeändertAm = 91
    }
}
