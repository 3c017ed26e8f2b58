using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>The small "i" button of the masks that shows more about the record (e.g. its change history).</summary>
	public class FenvitoInfoButton : Button, IProtectableControl
	{
		public FenvitoInfoButton()
		{
			Text = "i";
		}

		/// <summary>A protected button can't be pressed.</summary>
		public bool Protected
		{
			get { return !Enabled; }
			set { Enabled = !value; }
		}
	}
}
