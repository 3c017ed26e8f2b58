using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A list of the program's masks.</summary>
	public class FenvitoListView : ListView
	{
	}
}
