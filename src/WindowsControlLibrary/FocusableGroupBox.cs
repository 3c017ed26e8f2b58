using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A group box of the program's masks.</summary>
	public class FocusableGroupBox : GroupBox
	{
		private bool activated;

		/// <summary>A control of the group has the focus (or the mask marked the group as the active one).</summary>
		public bool Activated
		{
			get { return activated || ContainsFocus; }
			set { activated = value; }
		}
	}
}
