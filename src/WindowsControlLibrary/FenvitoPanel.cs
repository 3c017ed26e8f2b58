using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>The library's panel.</summary>
	public class FenvitoPanel : Panel
	{
	}
}
