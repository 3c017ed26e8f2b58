using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A combo box in the program's style.</summary>
	public class FenvitoComboBox : ComboBox
	{
		/// <summary>Write-protected: the user cannot change the value.</summary>
		public bool Protected { get { return !Enabled; } set { Enabled = !value; } }
	}
}
