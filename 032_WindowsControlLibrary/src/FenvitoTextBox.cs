using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A text box in the program's style.</summary>
	public class FenvitoTextBox : TextBox
	{
		/// <summary>Write-protected: the user cannot change the value.</summary>
		public bool Protected { get { return !Enabled; } set { Enabled = !value; } }

		/// <summary>Enter moves the focus to the next control.</summary>
		public bool TabForwardHandling { get; set; }

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (TabForwardHandling && keyData == Keys.Enter && !Multiline)
			{
				SelectNextControl(this, true, true, true, true);
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
	}
}
