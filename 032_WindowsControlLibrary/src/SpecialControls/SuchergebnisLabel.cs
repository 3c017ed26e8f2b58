using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>The line under a search field that shows the number of records found.</summary>
	public class SuchergebnisLabel : Label
	{
	}
}
