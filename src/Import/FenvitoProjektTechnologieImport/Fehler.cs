/*
 * Names seven error areas, numbered 0 to 6 in declaration order, with Mandantenstamm as the
 * default value.
 */
namespace Import.FenvitoProjektTechnologieImport
{
    public enum Fehler
    {
        Mandantenstamm=0,
        Arbeitsgang=1,
        Maschinen=2,
        Werkzeuge=3,
        Kalkulation=4,
        TechnologieKopf=5,
        TechnologiePosition=6
    }
}
