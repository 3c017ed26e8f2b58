using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A panel that paints through a back buffer, so the drawing panels don't flicker on repaint.</summary>
	public class DoubleBufferingPanel : Panel
	{
		public DoubleBufferingPanel()
		{
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
		}
	}
}
