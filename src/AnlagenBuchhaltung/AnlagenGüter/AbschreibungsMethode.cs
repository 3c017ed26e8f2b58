/*
 * Lists the depreciation methods as EnumWrapper values with IDs 0 to 5: linear, declining, by
 * output, none, immediate write-off of low-value goods and the low-value-goods pool. The two
 * static helpers hand this type to EnumWrapper's lookups and cast what comes back to
 * AbschreibungsMethode, so callers get typed values without casting.
 */
using WindowsControlLibrary;

namespace AnlagenBuchhaltung.AnlagenGüter
{
	public class AbschreibungsMethode : EnumWrapper
	{
		public AbschreibungsMethode(int val, string bez)
			: base(val, bez)
		{
		}

		#region Vorgegebene Werte

		public static AbschreibungsMethode linear = new AbschreibungsMethode(0, "Linear");
		public static AbschreibungsMethode degressiv = new AbschreibungsMethode(1, "Degressiv");
		public static AbschreibungsMethode nachLeistung = new AbschreibungsMethode(2, "Nach Leistung");
        public static AbschreibungsMethode keineAbschreibung = new AbschreibungsMethode(3, "Keine Abschreibung");
        public static AbschreibungsMethode SofortabschreibungGWG = new AbschreibungsMethode(4, "Sofortabschreibung GWG");
        public static AbschreibungsMethode AbschreibungGWGseit2008 = new AbschreibungsMethode(5, "Abschreibung GWG-Pool");
		#endregion

		#region Instanziierungen

		public static AbschreibungsMethode[] GetValues()
		{
			return (AbschreibungsMethode[]) EnumWrapper.GetValues(typeof (AbschreibungsMethode));
		}

		public static AbschreibungsMethode GetByID(int val)
		{
			return (AbschreibungsMethode) EnumWrapper.GetByID(typeof (AbschreibungsMethode), val);
		}
		#endregion
	}
}
