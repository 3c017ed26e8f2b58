using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A radio button in the program's style.</summary>
	public class FenvitoRadioButton : RadioButton
	{
	}
}
