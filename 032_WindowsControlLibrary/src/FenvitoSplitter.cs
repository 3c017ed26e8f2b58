using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A splitter of the program's forms.</summary>
	public class FenvitoSplitter : Splitter
	{
	}
}
