/*
 * Adds to the KalkulationForm partial class one read-only static flag set to true.
 */
using System.Windows.Forms;

namespace PPS.Planung.Technologien.Kalkulation
{
    public partial class KalkulationForm : WindowsControlLibrary.FenvitoBaseForm
    {
        static private readonly bool PROGRESS_DLG_HAS_OWN_THREAD = true;
    }
}
