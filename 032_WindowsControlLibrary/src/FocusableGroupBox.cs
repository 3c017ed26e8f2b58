using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A group box of the program's masks.</summary>
	public class FocusableGroupBox : GroupBox
	{
		/// <summary>The group holds the focused part of the mask.</summary>
		public bool Activated { get; set; }
	}
}
