using System.Collections;

namespace WindowsControlLibrary
{
	/// <summary>The list of units of measure (Einheit) the program knows, one shared list.</summary>
	public class Einheiten : ArrayList
	{
		private static readonly Einheiten alle = new Einheiten();

		public static Einheiten GetEinheiten()
		{
			return alle;
		}
	}
}
