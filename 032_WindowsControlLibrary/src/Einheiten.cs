using System.Collections;

namespace WindowsControlLibrary
{
	/// <summary>The list of units of measure (Einheit) the program knows, one shared list, by number.</summary>
	public class Einheiten : ArrayList
	{
		private static readonly Einheiten alle = new Einheiten();
		private static readonly Hashtable nachID = new Hashtable();

		public static Einheiten GetEinheiten()
		{
			return alle;
		}

		/// <summary>The unit with this number; null for a number no unit has.</summary>
		public static Einheit GetEinheitByID(int id)
		{
			return (Einheit)nachID[id];
		}
	}
}
