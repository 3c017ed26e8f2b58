using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A panel that paints through a back buffer, so redrawing it does not flicker.</summary>
	public class DoubleBufferingPanel : Panel
	{
		public DoubleBufferingPanel()
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}
	}
}
