/*
 * Defines the six kinds of write-down, write-up and disposal as EnumWrapper values with IDs 0 to
 * 5, each paired with a display text. GetValues and GetByID pass this type to the matching
 * EnumWrapper lookups and cast the result back, so callers get typed values.
 */
using WindowsControlLibrary;

namespace AnlagenBuchhaltung.AnlagenGüter
{
	public class AbZuschreibungsArt : EnumWrapper
	{
		public AbZuschreibungsArt(int val, string bez)
			: base(val, bez)
		{
		}

		#region Vorgegebene Werte

		public static AbZuschreibungsArt Außerplanmäßig = new AbZuschreibungsArt(0, "Außerplanmäßige Abschreibung");
		public static AbZuschreibungsArt Zuschreibung = new AbZuschreibungsArt(1, "Zuschreibung");
		public static AbZuschreibungsArt Sonderabschreibung = new AbZuschreibungsArt(2, "Sonderabschreibung");
		public static AbZuschreibungsArt Verschrottung = new AbZuschreibungsArt(3, "Verschrottung");
		public static AbZuschreibungsArt Verkauf = new AbZuschreibungsArt(4, "Verkauf");
		public static AbZuschreibungsArt Teilwert = new AbZuschreibungsArt(5, "Teilwertabschreibung");

		#endregion

		#region Instanziierungen

		public static AbZuschreibungsArt[] GetValues()
		{
			return (AbZuschreibungsArt[]) EnumWrapper.GetValues(typeof(AbZuschreibungsArt));
		}

		/// <summary>
		/// The cast throws if EnumWrapper returns an object of another type; a null result passes
		/// through unchanged.
		/// </summary>
		public static AbZuschreibungsArt GetByID(int val)
		{
			return (AbZuschreibungsArt) EnumWrapper.GetByID(typeof(AbZuschreibungsArt), val);
		}

		#endregion
	}
}
