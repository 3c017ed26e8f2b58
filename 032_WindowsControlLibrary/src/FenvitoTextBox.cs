using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A text box that can be protected (read-only).</summary>
	public class FenvitoTextBox : TextBox
	{
		/// <summary>Enter moves on to the next control like Tab.</summary>
		public bool TabForwardHandling { get; set; }

		public bool Protected
		{
			get { return ReadOnly; }
			set { ReadOnly = value; }
		}
	}
}
