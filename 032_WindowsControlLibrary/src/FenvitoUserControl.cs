using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A user control of the program's masks.</summary>
	public class FenvitoUserControl : UserControl
	{
	}
}
