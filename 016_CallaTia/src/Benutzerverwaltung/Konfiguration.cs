using System.Drawing;

namespace Benutzerverwaltung
{
	/// <summary>The user's display settings.</summary>
	public class Konfiguration
	{
		/// <summary>Background colour (ARGB) of fields that can't be changed.</summary>
		public int ProtectedColor
		{
			get { return SystemColors.Control.ToArgb(); }
		}
	}
}
