/*
 * Fixed set of reminder kinds with IDs 0 to 3: by date, by mileage, by both, or by either. The
 * private constructor means only these four instances exist, and GetByID and GetValues look them
 * up through EnumWrapper by this type.
 */
using WindowsControlLibrary;

namespace Logistik.Tools
{
	/// <summary>
	/// Summary description for ErinnerungsArt.
	/// </summary>
	public class ErinnerungsArt : EnumWrapper
	{
		public static readonly ErinnerungsArt Datum = new ErinnerungsArt(0, "Datum");
		public static readonly ErinnerungsArt KmStand = new ErinnerungsArt(1, "Km Stand");
		public static readonly ErinnerungsArt DatumUNDKmStand = new ErinnerungsArt(2, "Datum und Km Stand");
		public static readonly ErinnerungsArt DatumODERKmStand = new ErinnerungsArt(3, "Datum oder Km Stand");

		private ErinnerungsArt(int id, string bez):base(id, bez) {}

		public static ErinnerungsArt GetByID(int val)
		{
			return (ErinnerungsArt)EnumWrapper.GetByID(typeof(ErinnerungsArt), val);
		}

		public static ErinnerungsArt[] GetValues()
		{
			return (ErinnerungsArt[])EnumWrapper.GetValues(typeof(ErinnerungsArt));
		}

	}
}
