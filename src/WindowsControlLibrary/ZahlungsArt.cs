/*
 * Defines the fixed payment types of open items as static instances of an EnumWrapper subclass,
 * each with a number and a German display name. The private constructor keeps these five as the
 * only instances, and lookup by number or listing all of them calls the base helpers with this
 * type and casts the result.
 */
namespace WindowsControlLibrary
{
	/// <summary>
	/// How an open item is paid (column eZahlungsart).
	/// </summary>
	public class ZahlungsArt : EnumWrapper
	{
		public static readonly ZahlungsArt Kein = new ZahlungsArt(0, "Keine");
		public static readonly ZahlungsArt Überweisung = new ZahlungsArt(1, "Überweisung");
		public static readonly ZahlungsArt Lastschrift = new ZahlungsArt(2, "Lastschrift");
		public static readonly ZahlungsArt Scheck = new ZahlungsArt(3, "Scheck");
		public static readonly ZahlungsArt Auslandsüberweisung = new ZahlungsArt(4, "Auslandsüberweisung");

		private ZahlungsArt(int id, string bezeichnung) : base(id, bezeichnung)
		{
		}

		public static ZahlungsArt GetByID(int id)
		{
			return (ZahlungsArt)GetByID(typeof(ZahlungsArt), id);
		}

		public static ZahlungsArt[] GetValues()
		{
			return (ZahlungsArt[])GetValues(typeof(ZahlungsArt));
		}
	}
}
