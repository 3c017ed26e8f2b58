using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>The small "..." button beside a field that opens a search or picker.</summary>
	public class FenvitoSuchButton : FenvitoButton
	{
		public FenvitoSuchButton()
		{
			Text = "...";
		}
	}
}
