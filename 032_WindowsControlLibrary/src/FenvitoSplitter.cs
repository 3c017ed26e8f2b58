using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A splitter of the program's masks.</summary>
	public class FenvitoSplitter : Splitter
	{
	}
}
