using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>Base of the program's composite controls.</summary>
	public class FenvitoUserControl : UserControl
	{
	}
}
