namespace Fenvito.Dal.Schema
{
	/// <summary>Table Bestellungartikelpositionen: article positions of purchase orders.</summary>
	public class BestellungartikelpositionenTable : Table
	{
		public readonly Column BestellungArtikelPositionenID = new Column("BestellungArtikelPositionenID");
		public readonly Column BestellungID = new Column("BestellungID");

		public BestellungartikelpositionenTable() : base("Bestellungartikelpositionen")
		{
		}

		public override Column PrimaryKey
		{
			get { return new Column("BestellungArtikelPositionenID"); }
		}
	}
}
