using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A check box in the program's style.</summary>
	public class FenvitoCheckBox : CheckBox
	{
		/// <summary>Write-protected: the user cannot change the value.</summary>
		public bool Protected { get { return !Enabled; } set { Enabled = !value; } }
	}
}
