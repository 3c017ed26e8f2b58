using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>The tool bar of a module window.</summary>
	public class FenvitoToolBar : ToolBar
	{
	}
}
