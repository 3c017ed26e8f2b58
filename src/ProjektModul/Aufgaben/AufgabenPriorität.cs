using System.Collections;
using WindowsControlLibrary;

namespace ProjektModul.Aufgaben
{
	/// <summary>
	/// AufgabenPriorität
	/// </summary>
	public class AufgabenPriorität : EnumWrapper
	{
		/// <summary>
		/// Maps each numeric value to its instance; it is filled by the constructor while the
		/// static fields are set up.
		/// </summary>
		private static Hashtable table = new Hashtable();

		/// <summary>niedrig</summary>
		public static readonly AufgabenPriorität Niedrig = new AufgabenPriorität(0, "Niedrig");
		/// <summary>normal</summary>
		public static readonly AufgabenPriorität Normal = new AufgabenPriorität(50, "Normal");
		/// <summary>hoch</summary>
		public static readonly AufgabenPriorität Hoch = new AufgabenPriorität(100, "Hoch");


		/// <summary>
		/// The values 0, 50 and 100 are the keys used by GetByID.
		/// </summary>
		private AufgabenPriorität(int val, string name) : base(val, name)
		{
			table[val] = this;
		}

		/// <summary>
		/// gibt ein AufgabenPriorität anhand der id zurück
		/// </summary>
		/// <param name="val">int</param>
		/// <returns>AufgabenPriorität</returns>
		public static AufgabenPriorität GetByID(int val)
		{
			// Returns null for a value that is not registered, for example 25.
			return (AufgabenPriorität)table[val];
		}
		/// <summary>
		/// gibt alle AufgabenPriorität als array zurück
		/// </summary>
		/// <returns>AufgabenPriorität[]</returns>
		public static AufgabenPriorität[] GetValues()
		{
			return (AufgabenPriorität[])EnumWrapper.GetValues(typeof(AufgabenPriorität));
		}
	}
}
