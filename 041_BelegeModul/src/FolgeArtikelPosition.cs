namespace BelegeModul
{
	/// <summary>A position of a follow-up document (e.g. the goods receipt of an order position) with its quantity.</summary>
	public class FolgeArtikelPosition
	{
		public int BelegID { get; set; }
		public int PositionID { get; set; }
		public decimal Menge { get; set; }
	}
}
