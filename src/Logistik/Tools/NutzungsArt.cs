/*
 * Usage kinds of a trip with IDs 0 to 3, each with a label and a short code; the trip dialog turns
 * a stored NutzungsID into text through GetByID.
 */
namespace Logistik.Tools
{
	/// <summary>
	/// NutzungsEnum
	/// </summary>
	public class NutzungsArt : WindowsControlLibrary.EnumWrapper
	{
		public static readonly NutzungsArt Keiner = new NutzungsArt(0, "Keine Vorgabe","-");
		public static readonly NutzungsArt Privat = new NutzungsArt(1, "Privat","P");
		public static readonly NutzungsArt Geschäftlich = new NutzungsArt(2, "Geschäftlich","G");
		public static readonly NutzungsArt Wohnung = new NutzungsArt(3, "Wohnung <-> Arbeit","WA");

		/// <summary>
		/// Short code per kind, such as P for Privat or WA for Wohnung &lt;-&gt; Arbeit, set once
		/// in the constructor.
		/// </summary>
		public readonly string KurzBez;

		private NutzungsArt(int id, string bez, string Kurzbez):base(id, bez) 
		{
			KurzBez = Kurzbez;
		}
		
		public static NutzungsArt GetByID(int val)
		{
			return (NutzungsArt)WindowsControlLibrary.EnumWrapper.GetByID(typeof(Logistik.Tools.NutzungsArt), val);
		}
		public static NutzungsArt[] GetValues()
		{
			return (NutzungsArt[])WindowsControlLibrary.EnumWrapper.GetValues(typeof(Logistik.Tools.NutzungsArt));
		}
	}
}
