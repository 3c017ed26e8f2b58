using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A tree of the program's masks; a protected tree can't be changed by dragging.</summary>
	public class FenvitoTreeView : TreeView, IProtectableControl
	{
		public bool Protected
		{
			get { return !AllowDrop; }
			set { AllowDrop = !value; }
		}
	}
}
