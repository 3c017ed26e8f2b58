using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A combo box that can be protected (disabled).</summary>
	public class FenvitoComboBox : ComboBox
	{
		public bool Protected
		{
			get { return !Enabled; }
			set { Enabled = !value; }
		}
	}
}
