/*
 * Tells whether a write-down is given as an amount (ID 0) or as a percentage (ID 1). GetValues and
 * GetByID forward to EnumWrapper with this type and cast the result back.
 */
using WindowsControlLibrary;

namespace AnlagenBuchhaltung.AnlagenGüter
{
	public class Abschrsatz:EnumWrapper
	{
		public Abschrsatz(int val, string bez)
			: base(val, bez)
		{
		}

		#region Vorgegebene Werte

		public static Abschrsatz Betrag = new Abschrsatz(0, "Betrag");
		public static Abschrsatz Prozent = new Abschrsatz(1, "Prozentsatz");

		#endregion

		#region Instanziierungen

		public static Abschrsatz[] GetValues()
		{
			return (Abschrsatz[]) EnumWrapper.GetValues(typeof(Abschrsatz));
		}

		public static Abschrsatz GetByID(int val)
		{
			return (Abschrsatz) EnumWrapper.GetByID(typeof(Abschrsatz), val);
		}

		#endregion
	}
}
