using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A radio button; a protected one can't be changed.</summary>
	public class FenvitoRadioButton : RadioButton, IProtectableControl
	{
		public bool Protected
		{
			get { return !AutoCheck; }
			set { AutoCheck = !value; }
		}
	}
}
