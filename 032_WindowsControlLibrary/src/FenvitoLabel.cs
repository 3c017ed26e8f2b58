using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A label in the program's style.</summary>
	public class FenvitoLabel : Label
	{
	}
}
