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
			// The state follows the focus; the designer's initial value is not kept.
			set { }
		}
	}
}
