/*
 * Fixed kinds of storage area, each an EnumWrapper instance with its stored number. GetByID maps a
 * stored eTyp back to its instance through the base class lookup.
 */
using WindowsControlLibrary;

namespace LagerModul
{
	/// <summary>Kind of a storage area (lagerbereich.eTyp).</summary>
	public class LagerTyp : EnumWrapper
	{
		public static LagerTyp Normal = new LagerTyp(0, "Normal");
		public static LagerTyp Wareneingangslager = new LagerTyp(1, "Wareneingangslager");
		public static LagerTyp Warenausgangslager = new LagerTyp(2, "Warenausgangslager");
		public static LagerTyp Kundenbeistelllager = new LagerTyp(3, "Kundenbeistelllager");

		private LagerTyp(int val, string bez) : base(val, bez)
		{
		}

		public static LagerTyp GetByID(int val)
		{
			return (LagerTyp)EnumWrapper.GetByID(typeof(LagerTyp), val);
		}
	}
}
