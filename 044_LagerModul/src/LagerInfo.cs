namespace LagerModul
{
	/// <summary>Stock figures of a variant: in stock, ordered, committed.</summary>
	public class LagerInfo
	{
		public decimal Bestand;
		public decimal Bestellt;
		public decimal Verfügt;
	}
}
