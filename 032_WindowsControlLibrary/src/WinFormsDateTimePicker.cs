using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>The plain WinForms date and time picker as the masks use it.</summary>
	public class WinFormsDateTimePicker : DateTimePicker
	{
	}
}
