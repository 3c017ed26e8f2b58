using System.Drawing;

namespace WindowsControlLibrary
{
	/// <summary>The font a kind of text is written in by default.</summary>
	public class SchriftartVoreinstellungen
	{
		public Font Schriftart;
	}
}
