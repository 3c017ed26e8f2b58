/*
 * Defines three fixed priorities. Each constructor stores its instance in table under its id, and
 * GetByID looks it up there.
 */
using System.Collections;

namespace WindowsControlLibrary
{
	/// <summary>The priority of an appointment.</summary>
	public class Priorität : EnumWrapper
	{
		/// <summary>
		/// Declared above the three instances because static initializers run in text order, so
		/// table exists when their constructors fill it.
		/// </summary>
		private static Hashtable table = new Hashtable();

		private Priorität(int id, string bezeichnung) : base(id, bezeichnung)
		{
			table[id] = this;
		}

		public static readonly Priorität Niedrig = new Priorität(0, "Niedrig");
		public static readonly Priorität Mittel = new Priorität(1, "Mittel");
		public static readonly Priorität Hoch = new Priorität(2, "Hoch");

		/// <summary>Null for a number that names no priority.</summary>
		public static Priorität GetByID(int id)
		{
			return (Priorität)table[id];
		}

		public static Priorität[] GetValues()
		{
			return new Priorität[] { Niedrig, Mittel, Hoch };
		}
	}
}
