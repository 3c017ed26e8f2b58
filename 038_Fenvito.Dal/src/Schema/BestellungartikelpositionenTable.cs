namespace Fenvito.Dal.Schema
{
	/// <summary>Table bestellungartikelpositionen: the article lines of purchase orders.</summary>
	public class BestellungartikelpositionenTable : Table
	{
		public readonly Column LieferantenArtikelstammID = new Column("LieferantenArtikelstammID");

		public BestellungartikelpositionenTable() : base("bestellungartikelpositionen")
		{
		}
	}
}
