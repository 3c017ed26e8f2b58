using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>The program's text box.</summary>
	public class FenvitoTextBox : TextBox
	{
	}
}
