using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>The program's label.</summary>
	public class FenvitoLabel : Label
	{
	}
}
