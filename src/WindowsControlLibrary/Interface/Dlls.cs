namespace WindowsControlLibrary.Interface
{
	/// <summary>The program's module libraries, from which ObjectSupport loads classes (aDll of awmodule holds the number).</summary>
	public class Dlls : EnumWrapper
	{
		public static readonly Dlls TextModul = new Dlls(0, "TextModul");
		public static readonly Dlls WaWi = new Dlls(1, "WaWi");
		public static readonly Dlls PimModul = new Dlls(3, "PimModul");
		public static readonly Dlls ProjektModul = new Dlls(4, "ProjektModul");
		public static readonly Dlls AnlagenBuchhaltung = new Dlls(2, "AnlagenBuchhaltung");
		public static readonly Dlls PPS = new Dlls(3, "PPS");

		private Dlls(int val, string bez) : base(val, bez)
		{
		}

		public static Dlls GetByID(byte id)
		{
			return (Dlls)EnumWrapper.GetByID(typeof(Dlls), id);
		}
	}
}
