using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>The program's combo box.</summary>
	public class FenvitoComboBox : ComboBox
	{
	}
}
