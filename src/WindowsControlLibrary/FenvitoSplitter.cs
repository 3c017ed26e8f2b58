using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A splitter of the program's masks.</summary>
	public class FenvitoSplitter : Splitter
	{
		/// <summary>The distance of the splitter from where the layout puts it (-1: where it puts it).</summary>
		public int Offset { get; set; } = -1;

		/// <summary>Whether the splitter draws its grip bar.</summary>
		public bool BalkenZeichnen { get; set; } = true;
	}
}
