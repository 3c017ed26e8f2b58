/*
 * Wraps three print options of a calculation as an EnumWrapper with IDs 1, 2 and 4, and adds ID
 * lookup and implicit conversions to and from int.
 */
using WindowsControlLibrary;
namespace PPS.Planung.Technologien.Druckoptionen
{
	/// <summary>
	/// Drucktyp der aktuellen KalkulationGML.
	/// </summary>
	public class KalkPrintOptions : EnumWrapper
	{
		#region ctors
		public KalkPrintOptions(int ID, string bezeichnung)
			: base(ID, bezeichnung, true)
		{}

		/// <summary>
		/// Only the int conversion uses this overload, passing autoAdd false; the public
		/// constructor always passes true.
		/// </summary>
		private KalkPrintOptions(int ID, string bezeichnung, bool autoAdd)
			: base (ID, bezeichnung, autoAdd)
		{}
		#endregion

		#region Statics
		public static readonly KalkPrintOptions TechnologiePosition = new KalkPrintOptions(1, "Technologiepositionen");
		public static readonly KalkPrintOptions UnterPositionen     = new KalkPrintOptions(2, "Unterpositionen");
		public static readonly KalkPrintOptions TechnologieKurztext = new KalkPrintOptions(4, "Technologiekurztext");
			//Die Kurztextausgabe der TPs (im Gegensatz zur Ausgabe eines manuelles Kurztextes der TP)

		public static KalkPrintOptions GetByID(int val)
		{return(KalkPrintOptions)GetByID(typeof(KalkPrintOptions), val);}
		public static KalkPrintOptions[] GetValues()
		{return(KalkPrintOptions[])GetValues(typeof(KalkPrintOptions));}
		
		/// <summary>
		/// A null option converts to 0.
		/// </summary>
		public static implicit operator int(KalkPrintOptions kpo)
		{
			if(kpo != null)
				return kpo.ID;
			return 0;
		}
		/// <summary>
		/// Each conversion builds a new instance labelled "combined"; e.g. 3 (1 plus 2) gives an
		/// option with ID 3, not one of the static instances.
		/// </summary>
		public static implicit operator KalkPrintOptions(int ID)
		{return new KalkPrintOptions(ID, "combined", false);}
		#endregion
	}
}
