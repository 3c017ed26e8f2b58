/*
 * Fixed status values that register themselves by number in a shared table for lookup and listing.
 */
using System.Collections;
using System.Windows.Forms;

using WindowsControlLibrary;


namespace ProjektModul
{
	public class StatusTyp : EnumWrapper
	{
		private StatusTyp(int val, string name) : base(val, name)
		{
			table[val] = this;
		}

		/// <summary>
		/// Declared before the instances, since static fields initialize in textual order and the
		/// constructor fills this table.
		/// </summary>
		private static Hashtable table = new Hashtable();

		public static readonly StatusTyp offen  		= new StatusTyp(1, "Offen");
		public static readonly StatusTyp aktiv    	= new StatusTyp(2, "Aktiv");
		public static readonly StatusTyp abgeschlossen   = new StatusTyp(3, "Abgeschlossen");

		public static StatusTyp GetByID(int val)
		{
			// An unknown number, such as 4, returns null.
			return (StatusTyp) table[val];
		}
		public static StatusTyp[] GetValues()
		{
			// Hashtable order isn't fixed, so the values may come back unsorted.
			return (StatusTyp[]) new System.Collections.ArrayList(table.Values).ToArray(typeof(StatusTyp));
		}
	}
}
