/*
 * Enumeration-style wrapper with exactly two fixed instances, Minute with id 1 and Stunde with id
 * 60; lookups by id return these shared objects.
 */
namespace PersonalModul
{
	using WindowsControlLibrary;
	using Fenvito.Globalization;

	/// <summary>
	/// Zusammenfassung für Kostensatzeinheit.
	/// </summary>
	public class Kostensatzeinheit: EnumWrapper
	{
		public static readonly Kostensatzeinheit Minute  = new Kostensatzeinheit(1, "Minute");
		public static readonly Kostensatzeinheit Stunde = new Kostensatzeinheit(60, "Stunde");
		/// <summary>
		/// The private constructor means the two static fields are the only instances.
		/// </summary>
		private  Kostensatzeinheit(int id, string bez ): base( id, bez )
		{}
		/// <summary>
		/// Hides the untyped base lookup and casts its result, so GetByID(60) returns Stunde
		/// directly.
		/// </summary>
		public static new Kostensatzeinheit GetByID(int val)
		{
			return (Kostensatzeinheit) EnumWrapper.GetByID(typeof(Kostensatzeinheit), val);
		}
		public static new Kostensatzeinheit[] GetValues()
		{
			return (Kostensatzeinheit[]) EnumWrapper.GetValues(typeof(Kostensatzeinheit));
		}
	}
}
