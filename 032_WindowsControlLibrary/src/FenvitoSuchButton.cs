using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>The small button beside a field that opens a search.</summary>
	public class FenvitoSuchButton : Button
	{
		public FenvitoSuchButton()
		{
			this.Text = "...";
		}
	}
}
