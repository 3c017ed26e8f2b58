/*
 * Sort keys: start time, end time or midpoint.
 */
using System.Windows.Forms;
using PPS.Fertigungsaufträge;
using PPS.Ressourcen;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    public enum LEFsortierung { STARTZEIT, ENDEZEIT, MITTE }
}
