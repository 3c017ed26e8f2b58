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

		/// <summary>The field stays as it is: its protection is not changed from outside.</summary>
		public bool ProtectedSperre { get; set; }

		/// <summary>Enter moves the focus on to the next field.</summary>
		public bool TabForwardHandling { get; set; }
	}
}
