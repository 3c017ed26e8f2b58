using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>Base of the program's modal dialogs (no licence of its own).</summary>
	public class FenvitoBaseDialog : Form
	{
		public FenvitoBaseDialog()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
		}
	}
}
