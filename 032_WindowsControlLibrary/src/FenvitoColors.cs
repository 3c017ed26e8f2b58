using System.Drawing;

namespace WindowsControlLibrary
{
	/// <summary>The program's highlight colours for list rows.</summary>
	public static class FenvitoColors
	{
		/// <summary>Marks rows of a special kind (e.g. shared subreports).</summary>
		public static readonly Color SelectionColor_A = Color.FromArgb(255, 255, 210);

		/// <summary>Background and text of a field that can be edited.</summary>
		public static readonly Color DefaultBackColor = SystemColors.Window;
		public static readonly Color DefaultFontColor = SystemColors.WindowText;

		/// <summary>Background and text of a field that can't be edited.</summary>
		public static readonly Color ProtectedBackColor = SystemColors.Control;
		public static readonly Color ProtectedFontColor = SystemColors.GrayText;
	}
}
