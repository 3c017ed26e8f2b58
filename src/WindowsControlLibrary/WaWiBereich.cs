namespace WindowsControlLibrary
{
	/// <summary>The trade area a document belongs to: purchase or sales.</summary>
	public class WaWiBereich : EnumWrapper
	{
		public static readonly WaWiBereich Einkauf = new WaWiBereich(0, "Einkauf");
		public static readonly WaWiBereich Verkauf = new WaWiBereich(1, "Verkauf");

		private WaWiBereich(int id, string bezeichnung) : base(id, bezeichnung)
		{
		}
	}
}
