using System.Drawing;

namespace WindowsControlLibrary
{
	/// <summary>The colours of the masks' fields.</summary>
	public static class FenvitoColors
	{
		/// <summary>Background and text of a field that can be edited.</summary>
		public static readonly Color DefaultBackColor = SystemColors.Window;
		public static readonly Color DefaultFontColor = SystemColors.WindowText;

		/// <summary>Background of a field that can't be edited.</summary>
		public static readonly Color ProtectedBackColor = SystemColors.Control;

		/// <summary>Text of a field that can't be edited.</summary>
		public static readonly Color ProtectedFontColor = SystemColors.GrayText;
	}
}
