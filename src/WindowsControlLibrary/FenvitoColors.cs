using System.Drawing;

namespace WindowsControlLibrary
{
	/// <summary>The program's highlight colours for list rows.</summary>
	public static class FenvitoColors
	{
		/// <summary>Marks rows of a special kind (e.g. shared subreports).</summary>
		public static readonly Color SelectionColor_A = Color.FromArgb(255, 255, 210);

		/// <summary>The background and text colours of input fields, protected and editable.</summary>
		public static readonly Color ProtectedBackColor = SystemColors.Control;
		public static readonly Color ProtectedFontColor = SystemColors.GrayText;
		public static readonly Color DefaultBackColor = SystemColors.Window;
		public static readonly Color DefaultFontColor = SystemColors.WindowText;
	}
}
