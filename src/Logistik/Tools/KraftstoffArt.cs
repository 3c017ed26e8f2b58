/*
 * Defines the fuel types as eleven fixed instances with IDs 0 to 10, each carrying its display
 * label. Because the constructor is private, no other instances can be made. GetByID and GetValues
 * pass this type to EnumWrapper to find one by stored ID or to get all of them.
 */
namespace Logistik.Tools
{
	/// <summary>
	/// KraftstoffEnum
	/// </summary>
	public class KraftstoffArt : WindowsControlLibrary.EnumWrapper
	{
		
		public static readonly KraftstoffArt Normal = new KraftstoffArt(0, "Normal");
		public static readonly KraftstoffArt Super = new KraftstoffArt(1, "Super");
		public static readonly KraftstoffArt Superplus = new KraftstoffArt(2, "Superplus");
		public static readonly KraftstoffArt Diesel = new KraftstoffArt(3, "Diesel");
		public static readonly KraftstoffArt Gemisch = new KraftstoffArt(4, "Gemisch");
		public static readonly KraftstoffArt Autogas = new KraftstoffArt(5, "Autogas");
		public static readonly KraftstoffArt Erdgas = new KraftstoffArt(6, "Erdgas");
		public static readonly KraftstoffArt Ethanol = new KraftstoffArt(7, "Ethanol");
		public static readonly KraftstoffArt Elektro = new KraftstoffArt(8, "Elektro");
		public static readonly KraftstoffArt Wasserstoff = new KraftstoffArt(9, "Wasserstoff");
		/// <summary>
		/// Andere, ID 10, is the entry for fuels not named above.
		/// </summary>
		public static readonly KraftstoffArt Andere = new KraftstoffArt(10, "Andere");

		private KraftstoffArt(int id, string bez):base(id, bez) {}
		
		public static KraftstoffArt GetByID(int val)
		{
			return (KraftstoffArt)WindowsControlLibrary.EnumWrapper.GetByID(typeof(KraftstoffArt), val);
		}
		public static KraftstoffArt[] GetValues()
		{
			return (KraftstoffArt[])WindowsControlLibrary.EnumWrapper.GetValues(typeof(KraftstoffArt));
		}
	}
}
