/*
 * Lists the logbook fields a search can target, as fixed instances with IDs 0 to 7, each with a
 * display label. The private constructor keeps the set closed. GetByID and GetValues pass this
 * type to EnumWrapper to find an instance by ID or to return all of them as a typed array.
 */
using WindowsControlLibrary;

namespace Logistik.Tools
{
	/// <summary>
	/// Summary description for FahrtenbuchSuchfelder.
	/// </summary>
	public class FahrtenbuchSuchfelder : EnumWrapper
	{
		
		/// <summary>
		/// ID 0 is the entry labelled for all fields rather than for a single column.
		/// </summary>
		public static readonly FahrtenbuchSuchfelder Alle = new FahrtenbuchSuchfelder(0, "Alle Felder");
		public static readonly FahrtenbuchSuchfelder KmStand = new FahrtenbuchSuchfelder(1, "Km Stand");
		public static readonly FahrtenbuchSuchfelder Abfahrt = new FahrtenbuchSuchfelder(2, "Abfahrt");
		public static readonly FahrtenbuchSuchfelder Ankunft = new FahrtenbuchSuchfelder(3, "Ankunft");
		public static readonly FahrtenbuchSuchfelder VonOrt = new FahrtenbuchSuchfelder(4, "Abfahrtsort");
		public static readonly FahrtenbuchSuchfelder NachOrt = new FahrtenbuchSuchfelder(5, "Ankunftsort");
		public static readonly FahrtenbuchSuchfelder Route = new FahrtenbuchSuchfelder(6, "Route");
		public static readonly FahrtenbuchSuchfelder Fahrer = new FahrtenbuchSuchfelder(7, "Fahrer");
			
		private FahrtenbuchSuchfelder(int id, string bez):base(id, bez) {}
		
		public static FahrtenbuchSuchfelder GetByID(int val)
		{
			return (FahrtenbuchSuchfelder)EnumWrapper.GetByID(typeof(FahrtenbuchSuchfelder), val);
		}
		public static FahrtenbuchSuchfelder[] GetValues()
		{
			return (FahrtenbuchSuchfelder[])EnumWrapper.GetValues(typeof(FahrtenbuchSuchfelder));
		}

	}
}
