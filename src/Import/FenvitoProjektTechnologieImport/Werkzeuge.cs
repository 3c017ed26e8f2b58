/*
 * Numbers seven tool members contiguously from 0 to 6, with Mandantennummer as the default value.
 */
namespace Import.FenvitoProjektTechnologieImport
{
    public enum Werkzeuge
    {
        Mandantennummer = 0,
        Werkzeugnummer = 1,
        Bezeichnung = 2,
        Preis = 3,
        Standzeit = 4,
        Kosten = 5,
        Notiz = 6
    }
}
