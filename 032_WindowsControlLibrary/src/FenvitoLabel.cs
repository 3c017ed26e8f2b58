using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A label of the program's forms.</summary>
	public class FenvitoLabel : Label
	{
	}
}
