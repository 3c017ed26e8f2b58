using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A number field with arrows; a protected field can't be edited.</summary>
	public class FenvitoNumericUpDown : NumericUpDown, IProtectableControl
	{
		public bool Protected
		{
			get { return ReadOnly; }
			set { ReadOnly = value; }
		}
	}
}
