namespace ArtikelModul
{
	/// <summary>The stock figures of an article variant in one store.</summary>
	public class LagerVariante
	{
		public decimal Bestand { get; set; }
		public decimal Norm { get; set; }
		public decimal Min { get; set; }
		public decimal Max { get; set; }
		public decimal Bestellt { get; set; }
		public decimal Verfügt { get; set; }
	}
}
