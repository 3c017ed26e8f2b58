using System.Drawing;

namespace Benutzerverwaltung
{
	/// <summary>
	/// A user's display settings. Only the colour of protected (read-only) fields is named by the
	/// built parts; it is the system's control colour.
	/// </summary>
	public class UserKonfig
	{
		private int protectedColor = Color.FromKnownColor(KnownColor.Control).ToArgb();

		/// <summary>Colour (ARGB) of protected fields and chart backgrounds.</summary>
		public int ProtectedColor
		{
			get { return protectedColor; }
			set { protectedColor = value; }
		}
	}
}
