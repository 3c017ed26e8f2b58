using WindowsControlLibrary;

namespace ArtikelModul.Rabatte
{
	/// <summary>A graduated purchase price of an article (a row of table rabatte): from quantity, supplier, lead time.</summary>
	public class Rabatt
	{
		public int ID;
		public int LieferantID;
		public decimal Menge;
		/// <summary>Delivery lead time (value and unit); null when none is kept.</summary>
		public WertEinheit Lieferzeit;
	}
}
