/*
 * Provides the two planning methods for pools, cheapest resource first with ID 1 and fastest
 * completion with ID 2, as static instances of an EnumWrapper subclass whose private constructor
 * allows no further instances from outside.
 */
using WindowsControlLibrary;

namespace PPS.Ressourcen.Pool
{
	/// <summary>
	/// Planungsmethoden für Pools.
	/// </summary>
	internal class Planungsmethode : EnumWrapper
	{
		/// <summary>
		/// Kostengünstigste Ressource bevorzugen
		/// </summary>
		public static Planungsmethode billigst = 
			new Planungsmethode(1, "Kostengünstigste Ressource bevorzugen");

		/// <summary>
		/// Schnellstmögliche Umsetzung
		/// </summary>
		public static Planungsmethode schnellst = 
			new Planungsmethode(2, "Schnellstmögliche Umsetzung");

		private Planungsmethode(int val, string bez) : base(val, bez)
		{
		}

		public static Planungsmethode[] GetValues()
		{
			return (Planungsmethode[])EnumWrapper.GetValues(typeof (Planungsmethode));
		}

		public static Planungsmethode GetByID(int val)
		{
			// Casts the EnumWrapper lookup for this type back to Planungsmethode.
			return (Planungsmethode)EnumWrapper.GetByID(typeof (Planungsmethode), val);
		}
	}
}
