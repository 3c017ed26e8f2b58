using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A combo box; a protected one can't be changed.</summary>
	public class FenvitoComboBox : ComboBox, IProtectableControl
	{
		public bool Protected
		{
			get { return !Enabled; }
			set { Enabled = !value; }
		}
	}
}
