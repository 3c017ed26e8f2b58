using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A check box; a protected one can't be changed.</summary>
	public class FenvitoCheckBox : CheckBox, IProtectableControl
	{
		public bool Protected
		{
			get { return !AutoCheck; }
			set { AutoCheck = !value; }
		}
	}
}
