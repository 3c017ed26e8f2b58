/*
 * Input tax deduction levels as three fixed instances: ID 0 for none, 1 for 50% and 2 for 100%.
 * The private constructor keeps the set closed, and GetByID and GetValues resolve them through
 * EnumWrapper by this type.
 */
using WindowsControlLibrary;

namespace Logistik.Tools
{
	/// <summary>
	/// Summary description for VorsteuerabzugsArt.
	/// </summary>
	public class VorsteuerabzugsArt : EnumWrapper
	{
		public static readonly VorsteuerabzugsArt Keine = new VorsteuerabzugsArt(0, "Kein Abzug");
		public static readonly VorsteuerabzugsArt Fünfzig = new VorsteuerabzugsArt(1, "50%");
		public static readonly VorsteuerabzugsArt Hundert = new VorsteuerabzugsArt(2, "100%");
		
		private VorsteuerabzugsArt(int id, string bez):base(id, bez) {}

		public static VorsteuerabzugsArt GetByID(int val)
		{
			return (VorsteuerabzugsArt)EnumWrapper.GetByID(typeof(VorsteuerabzugsArt), val);
		}
		public static VorsteuerabzugsArt[] GetValues()
		{
			return (VorsteuerabzugsArt[])EnumWrapper.GetValues(typeof(VorsteuerabzugsArt));
		}

	}
}
