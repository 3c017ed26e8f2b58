/*
 * Drag states: no resize (0), or dragging the start (1) or the end (2).
 */
namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    public enum LEFdragMode
    {
        NORESIZE = 0,
        DRAGSTART = 1,
        DRAGEND = 2
    }
}
