using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A label of the program's masks.</summary>
	public class FenvitoLabel : Label
	{
	}
}
