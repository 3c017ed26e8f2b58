/*
 * Numbers position members sparsely from 0 to 61; the later declarations do not follow ascending
 * order.
 */
namespace Import.FenvitoProjektTechnologieImport
{
    public enum DatenTechnologiePosition
    {
        MandantenNummer=0,
        TechnologieNummer=1,
        Position=2,
        Art=3,
        Menge=4,
        Nummer=5,
        Bezeichnung=6,
        Zusatztext1=7,
        Zusatztext2=8,
        Zusatztext3=9,
        Zusatztext4=10,
        Zusatztext5=11,
        Einheit=24,
        LfdNummer=33,
        LangtextAdresse=60,
        Bauvorschrift=61,
        /// <summary>
        /// MaschinenNr at 20 lies below Einheit at 24, so Enum.GetValues, which sorts by value,
        /// lists members in a different order than declared.
        /// </summary>
        MaschinenNr = 20,
        WerkzeugNr = 28,
        WerkzeugKosten = 29,
        WerkzeugEinheit = 30,
        Tag = 31
    }
}
