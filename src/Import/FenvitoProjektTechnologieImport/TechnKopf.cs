/*
 * Numbers the same member names as DatenTechnologieKopf, plus LangText, but contiguously from 0 to
 * 26 in declaration order.
 */
namespace Import.FenvitoProjektTechnologieImport
{
    public enum TechnKopf
    {
        MandantenNummer = 0,
        TechnologieNummer = 1,
        Suchbegriff = 2,
        Bezeichnung1 = 3,
        Bezeichnung2 = 4,
        ISOFormular = 5,
        Mengeneinheit = 6,
        Art = 7,
        lfdnr = 8,
        Bearbeiter = 9,
        LangTextAdresse = 10,
        /// <summary>
        /// Only this enum has LangText; placed at 11, it puts Textmode at 12 here, while
        /// DatenTechnologieKopf gives Textmode 70.
        /// </summary>
        LangText = 11,
        Textmode = 12,
        Lager = 13,
        KalkulationsVerkaufsKosten1 = 14,
        KalkulationsVerkaufsKosten2 = 15,
        KalkulationsVerkaufsKosten3 = 16,
        KalkulationsVerkaufsKosten4 = 17,
        KalkulationsVerkaufsKosten5 = 18,
        KalkulationsVerkaufsKosten6 = 19,
        Verkaufskosten1 = 20,
        Verkaufskosten2 = 21,
        Verkaufskosten3 = 22,
        Verkaufskosten4 = 23,
        Verkaufskosten5 = 24,
        IstKopieVon = 25,
        GeändertAm = 26
    }
}
