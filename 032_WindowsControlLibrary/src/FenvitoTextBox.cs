using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A text field; a protected field can't be edited.</summary>
	public class FenvitoTextBox : TextBox, IProtectableControl
	{
		public bool Protected
		{
			get { return ReadOnly; }
			set { ReadOnly = value; }
		}

		/// <summary>Enter moves the focus on to the next field.</summary>
		public bool TabForwardHandling { get; set; }
	}
}
