using System.Windows.Forms;

namespace FormularModul
{
	/// <summary>A click on one of CR_Toolbar's buttons; the button's Tag names it ("tbLoad", "tbExportRPT", "tbExit", ...).</summary>
	public delegate void ToolBarButtonEventHandler(object sender, ToolBarButtonClickEventArgs e);
}
