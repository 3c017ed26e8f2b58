/*
 * Numbers the calculation schemes 0 to 8; Unbekannt is 0, so a field left unset holds that value.
 */
using WindowsControlLibrary;

namespace PPS
{
    public enum PPSEinrichtungKalkSchema
    {
        Unbekannt = 0,
        BilligsterAnbieter = 1,
        FesterAnbieter = 2,
        Lagerdurchschnitt = 3,
        Hauptlieferant = 4,
        MinimaleLieferzeit = 5,
        EKPDurchschnitt =6,
        EKPManuell = 7,

        EKP = 8,
    }
}
