using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>Shows how many records a search panel found.</summary>
	public class SuchergebnisLabel : Label
	{
	}
}
