using System.Drawing;

namespace WindowsControlLibrary
{
	/// <summary>The program's highlight colours for list rows.</summary>
	public static class FenvitoColors
	{
		/// <summary>Marks rows of a special kind (e.g. shared subreports).</summary>
		public static readonly Color SelectionColor_A = Color.FromArgb(255, 255, 210);
	}
}
