/*
 * Defines three fixed values on top of EnumWrapper, with IDs 0 automatisch, 1 manuell and 2 keine;
 * GetValues and GetByID cast the wrapper's lookups back to this type. These IDs are what the
 * dialog stores per user.
 */
using WindowsControlLibrary;

namespace PPS.Fertigungsaufträge
{
	public class EinsteuernVoreinstellung : WindowsControlLibrary.EnumWrapper
	{
		private EinsteuernVoreinstellung(int val, string bez):base(val, bez) { }

		public static EinsteuernVoreinstellung[] GetValues()
		{
			return (EinsteuernVoreinstellung[])EnumWrapper.GetValues(typeof(EinsteuernVoreinstellung));
		}

		public static EinsteuernVoreinstellung GetByID(int val)
		{
			return (EinsteuernVoreinstellung)EnumWrapper.GetByID(typeof(EinsteuernVoreinstellung), val);
		}

		public static EinsteuernVoreinstellung automatisch = new EinsteuernVoreinstellung(0,"automatisch");
		public static EinsteuernVoreinstellung manuell = new EinsteuernVoreinstellung(1,"manuell");
		public static EinsteuernVoreinstellung keine = new EinsteuernVoreinstellung(2,"keine");
	}
}
