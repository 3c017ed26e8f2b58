using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A group box of the program's masks.</summary>
	public class FocusableGroupBox : GroupBox
	{
		/// <summary>A control of the group has the focus.</summary>
		public bool Activated
		{
			get { return ContainsFocus; }
		}
	}
}
