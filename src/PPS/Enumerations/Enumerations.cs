//////////////////////////////////////////////////////////////////
//     NAMESPACE FÜR ENUMERATIONEN
//////////////////////////////////////////////////////////////////

namespace PPS.Enumerations
{
	/// <summary>
	/// Zusammenfassung für StücklistenTyp.
	/// </summary>
	public class StücklistenTyp:WindowsControlLibrary.EnumWrapper
	{
		/// <summary>
		/// The constructor is private, so the only instances are the three static fields below.
		/// GetValues and GetByID find them through EnumWrapper by type.
		/// </summary>
		private StücklistenTyp(int val, string bez): base(val,bez){}

		public static StücklistenTyp[] GetValues()
		{
			return (StücklistenTyp[])WindowsControlLibrary.EnumWrapper.GetValues(typeof(StücklistenTyp));
		}
		public static StücklistenTyp GetByID(int val)
		{
			return(StücklistenTyp)WindowsControlLibrary.EnumWrapper.GetByID(typeof(StücklistenTyp),val);
		}

		/// <summary>
		/// The IDs do not follow declaration order: Mengenliste is 18, Strukturliste is 19 and
		/// Baukasten is 20. For example, GetByID(18) returns Mengenliste.
		/// </summary>
		public static readonly StücklistenTyp Strukturliste = new StücklistenTyp(19,"Strukturstückliste");
		public static readonly StücklistenTyp Mengenliste = new StücklistenTyp(18,"Mengenübersichtsliste");
		public static readonly StücklistenTyp Baukasten = new StücklistenTyp(20,"Baukastenliste");
	}

	/// <summary>
	/// Zusammenfassung für AgWerteAus.
	/// </summary>
	public class AgWerteAus:WindowsControlLibrary.EnumWrapper
	{
		public AgWerteAus(int val, string bez): base(val,bez){}

		public static AgWerteAus[] GetValues()
		{
			return (AgWerteAus[])WindowsControlLibrary.EnumWrapper.GetValues(typeof(AgWerteAus));
		}
		public static AgWerteAus GetByID(int val)
		{
			return(AgWerteAus)WindowsControlLibrary.EnumWrapper.GetByID(typeof(AgWerteAus),val);
		}

		/// <summary>
		/// Value 0 takes resource costs from the master data, and value 1 means they are entered by
		/// hand.
		/// </summary>
		public static AgWerteAus AusStamm = new AgWerteAus(0,"Kosten der Ressourcen aus Stamm heranziehen");
		public static AgWerteAus Fix = new AgWerteAus(1,"Kosten der Ressourcen fix eingeben");
	}
}
