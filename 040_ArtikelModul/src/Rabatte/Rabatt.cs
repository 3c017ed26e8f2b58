namespace ArtikelModul.Rabatte
{
	/// <summary>A price agreement (row of table rabatte): its prices of the six price lists.</summary>
	public class Rabatt
	{
		private readonly RabattCollection collection;

		public Rabatt(RabattCollection collection)
		{
			this.collection = collection;
		}

		/// <summary>The agreed unit prices, one a price list (fpPL1 … fpPL6).</summary>
		public decimal[] Preisliste { get; } = new decimal[6];

		public int ID;
		public int LieferantID;
		/// <summary>The quantity from which the agreement holds.</summary>
		public decimal Menge;
		/// <summary>Delivery lead time (value and unit) of a purchase price.</summary>
		public WindowsControlLibrary.WertEinheit Lieferzeit;
	}
}
