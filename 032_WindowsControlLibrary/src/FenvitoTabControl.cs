using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A tab control of the program's masks.</summary>
	public class FenvitoTabControl : TabControl
	{
	}
}
