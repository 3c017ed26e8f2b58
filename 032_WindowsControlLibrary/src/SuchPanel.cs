using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>The search panel of a mask; its fields are not part of the record.</summary>
	public class SuchPanel : UserControl
	{
	}
}
