using System.Drawing;

namespace WindowsControlLibrary
{
	/// <summary>The colours of the masks' fields.</summary>
	public static class FenvitoColors
	{
		/// <summary>Background of a field that can't be edited.</summary>
		public static readonly Color ProtectedBackColor = SystemColors.Control;

		/// <summary>Text of a field that can't be edited.</summary>
		public static readonly Color ProtectedFontColor = SystemColors.GrayText;
	}
}
