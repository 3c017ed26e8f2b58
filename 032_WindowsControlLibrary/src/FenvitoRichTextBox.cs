using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A rich-text field of the program's masks.</summary>
	public class FenvitoRichTextBox : RichTextBox
	{
	}
}
