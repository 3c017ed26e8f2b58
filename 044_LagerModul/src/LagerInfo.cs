namespace LagerModul
{
	/// <summary>Stock figures of a variant: in stock, ordered, committed.</summary>
	public class LagerInfo
	{
		public decimal Bestand;
		public decimal Bestellt;
		public decimal Verfügt;
		/// <summary>Reserved for production orders.</summary>
		public decimal Reserviert;
		/// <summary>Minimum, maximum and normal stock over the variant's places.</summary>
		public decimal Min;
		public decimal Max;
		public decimal Norm;
		/// <summary>Free slot for the caller (capacity planning caches the article's open orders here).</summary>
		public object Tag;
	}
}
