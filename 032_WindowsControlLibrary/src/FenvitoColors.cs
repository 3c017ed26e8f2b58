using System.Drawing;

namespace WindowsControlLibrary
{
	/// <summary>The program's colours.</summary>
	public static class FenvitoColors
	{
		/// <summary>Background of marked list rows.</summary>
		public static readonly Color SelectionColor_A = Color.FromArgb(255, 224, 192);
	}
}
