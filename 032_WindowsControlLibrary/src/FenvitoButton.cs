using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A button of the program's masks.</summary>
	public class FenvitoButton : Button
	{
	}
}
