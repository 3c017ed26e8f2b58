/*
 * Numbers position members from 0 to 18; Zusatztext is one member at 7 and Einheit follows at 12,
 * leaving 8 to 11 unnamed.
 */
namespace Import.FenvitoProjektTechnologieImport
{
    public enum TechnPosition
    {
        MandantenNummer=0,
        TechnologieNummer=1,
        Position=2,
        Art=3,
        Menge=4,
        Nummer=5,
        Bezeichnung=6,
        Zusatztext=7,
        Einheit=12,
        LfdNummer=13,
        TechnologieReferenz=14,
        LangtextAdresse=15,
        Langtext=16,
        Bauvorschrift=17,
        ÜbergeordneteTechnologie = 18
    }
}
