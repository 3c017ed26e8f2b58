using System.Windows.Forms;
using WindowsControlLibrary;

namespace Fenvito.Customizing.Controls
{
	/// <summary>Shows the properties of a dynamic control (position, size, font, colours) for editing.</summary>
	public class DynControlConfigDialog : FenvitoDialog
	{
		public DynControlConfigDialog(Control control)
		{
			Text = Fenvito.Globalization.Sprachtools.Translate("Steuerelement konfigurieren");
			ClientSize = new System.Drawing.Size(360, 420);
			PropertyGrid grid = new PropertyGrid();
			grid.SetBounds(8, 8, 344, 370);
			grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			grid.SelectedObject = control;
			Controls.Add(grid);
		}
	}
}
