/*
 * Numbers seven Maschinen members contiguously from 0 to 6, with MandantenNummer as the default
 * value.
 */
namespace Import.FenvitoProjektTechnologieImport
{
    public enum Maschinen
    {
        MandantenNummer = 0,
        MaschinenNummer = 1,
        Bezeichnung = 2,
        d620MaDMproTa=3,
        d620MaDMproTS=4,
        d620MaFaktorVK=5,
        d620MaFix=6
    }
}
