/*
 * Defines five fixed message types as static instances, each pairing an id from 0 to 4 with a
 * label; the private constructor keeps the set closed, and both lookups delegate to the base class
 * by type.
 */
namespace PPS.Enumerations
{
	/// <summary>
	/// Dieser Enumerator fungiert als Auswahl zwischen den einzelnen Meldungstypen 
	/// </summary>
	public class MeldungsTyp : WindowsControlLibrary.EnumWrapper
	{
		public static MeldungsTyp Stillstand = new MeldungsTyp(0,"Stillstand");
		public static MeldungsTyp Fehler = new MeldungsTyp(1,"Fehler");
		public static MeldungsTyp Reparatur = new MeldungsTyp(2,"Reparatur");
		public static MeldungsTyp Wartung= new MeldungsTyp(3,"Wartung");
		public static MeldungsTyp Inspektion = new MeldungsTyp(4,"Inspektion");

		private MeldungsTyp(int val, string bez): base(val,bez)
		{}

		public static MeldungsTyp[] GetValues()
		{
			return (MeldungsTyp[])WindowsControlLibrary.EnumWrapper.GetValues(typeof(MeldungsTyp));
		}

		public static MeldungsTyp GetByID(int val)
		{
			// The cast narrows the base lookup's result to this type.
			return (MeldungsTyp)WindowsControlLibrary.EnumWrapper.GetByID(typeof(MeldungsTyp),val);
		}

	}
}
