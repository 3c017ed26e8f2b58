using System.Collections;

namespace WindowsControlLibrary.DruckEinstellungen
{
	/// <summary>The period a printout covers: everything, or the dates the user entered.</summary>
	public class Zeitraum : EnumWrapper
	{
		private static Hashtable table = new Hashtable();

		private Zeitraum(int id, string bezeichnung) : base(id, bezeichnung)
		{
			table[id] = this;
		}

		public static readonly Zeitraum Alle = new Zeitraum(0, "Alle");
		public static readonly Zeitraum Benutzerdefiniert = new Zeitraum(1, "Benutzerdefiniert");

		/// <summary>An unknown number gives Alle.</summary>
		public static Zeitraum GetByID(int id)
		{
			return (Zeitraum)table[id] ?? Alle;
		}
	}
}
