using System.Drawing;

namespace WindowsControlLibrary
{
	/// <summary>The font a kind of text is written in by default.</summary>
	public class SchriftartVoreinstellungen
	{
		public Font Schriftart;

		/// <summary>The text of appointments (the program's default font until a font is set).</summary>
		public static readonly SchriftartVoreinstellungen Termine = new SchriftartVoreinstellungen();
	}
}
