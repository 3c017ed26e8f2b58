using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A group box of the program's masks.</summary>
	public class FocusableGroupBox : GroupBox
	{
		/// <summary>Whether the focus is inside the group.</summary>
		public bool Activated
		{
			get { return ContainsFocus; }
		}
	}
}
