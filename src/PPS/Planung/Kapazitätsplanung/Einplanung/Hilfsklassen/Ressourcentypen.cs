/*
 * Returns a new object array of the six resource structure types, from single workers and machines
 * to their groups, pools and work centres.
 */
using WindowsControlLibrary.SpecialControls;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen
{
	public class Ressourcentypen
	{
		public static object[] GetRessourcentypen()
		{
			return new object[]
			{
				StrukturTyp.Arbeitskraft,
				StrukturTyp.ArbeitskraftGruppe,
				StrukturTyp.LohnPool,
				StrukturTyp.Maschine,
				StrukturTyp.MaschinenPool,
				StrukturTyp.Arbeitszentrum
			};
		}
	}
}
