using System.Windows.Forms;

namespace Fenvito
{
	public partial class FensterlistePanel
	{
		private ToolTip toolTip = new ToolTip();
	}
}
