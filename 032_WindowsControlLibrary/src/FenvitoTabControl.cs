using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A tab control of the program's forms.</summary>
	public class FenvitoTabControl : TabControl
	{
	}
}
