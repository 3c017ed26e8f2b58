using Fenvito.Globalization;

namespace LagerModul
{
	/// <summary>
	/// How serial numbers are filled in for further pieces: not at all, counted on, or counted on
	/// behind a fixed leading part (Addon). The choices are single instances, compared by reference.
	/// </summary>
	public class SerialVorgabe
	{
		public static readonly SerialVorgabe Keine = new SerialVorgabe("Keine");
		public static readonly SerialVorgabe Fortlaufend = new SerialVorgabe("Fortlaufend");
		public static readonly SerialVorgabe Addon = new SerialVorgabe("Addon");

		private readonly string name;

		private SerialVorgabe(string name)
		{
			this.name = name;
		}

		/// <summary>The choices, for a combo box.</summary>
		public static object[] GetValues()
		{
			return new object[] { Keine, Fortlaufend, Addon };
		}

		public override string ToString()
		{
			return Sprachtools.Translate(name);
		}
	}
}
