using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A button of the program's masks.</summary>
	public class FenvitoButton : Button, IProtectableControl
	{
		/// <summary>A protected button can't be pressed.</summary>
		public bool Protected
		{
			get { return !Enabled; }
			set { Enabled = !value; }
		}

		/// <summary>The button stays usable while its mask is protected.</summary>
		public bool ProtectedSperre { get; set; }
	}
}
