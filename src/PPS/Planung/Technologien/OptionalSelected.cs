/*
 * Combines whether a position is optional and, if so, whether it is selected; NonOptional is 0,
 * the default.
 */
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Logging;
using static PPS.Planung.Technologien.PositionsTyp;

namespace PPS.Planung.Technologien
{
    public enum OptionalSelected
    {
        NonOptional,
        OptionalAndNonSelected,
        OptionalAndSelected
    }
}
