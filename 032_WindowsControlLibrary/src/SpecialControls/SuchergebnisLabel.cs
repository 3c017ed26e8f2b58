using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>Shows how many hits a search found.</summary>
	public class SuchergebnisLabel : Label
	{
	}
}
