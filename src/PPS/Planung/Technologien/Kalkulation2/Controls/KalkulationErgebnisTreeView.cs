using WindowsControlLibrary.SpecialControls;

namespace PPS.Planung.Technologien.Kalkulation2.Controls
{
    /// <summary>
    /// Result tree of one quantity break in KalkulationErgebnisControl: operations with their
    /// resources, materials, sub-assemblies and outsourcing, as the control fills it.
    /// </summary>
    public class KalkulationErgebnisTreeView : PPSComponentTreeView
    {
    }
}
