/*
 * Names two members; BaugruppenAktiviert carries the explicit value 359, not 1.
 */
namespace Import.FenvitoProjektTechnologieImport
{
    public enum Mandantenstamm
    {
        Mandantennummer=0,
        BaugruppenAktiviert=359
    }
}
