/*
 * Names seven Artikelstamm members with sparse explicit values; declaration order differs from
 * numeric order, as Artikelnummer2 is 185.
 */
namespace Import.FenvitoProjektTechnologieImport
{
    public enum Artikelstamm
    {
        Artikelnummer1 = 0,
        Artikelnummer2 = 185,
        Bezeichnung1 = 1,
        Bezeichnung2 = 93,
        Einkaufspreis = 19,
        LetzterEinkaufspreis = 60,
        DurchschnittlicherEinkaufspreis = 63
    }
}
