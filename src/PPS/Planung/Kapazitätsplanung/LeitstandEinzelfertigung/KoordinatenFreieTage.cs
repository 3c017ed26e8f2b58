/*
 * A pair of x coordinates, start and end, marking a span of free days.
 */
using WindowsControlLibrary;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    public struct KoordinatenFreieTage
    {
        public int StartX;
        public int EndeX;
    }
}
