/*
 * Names the bestellungartikelpositionen table and three of its columns, and overrides the primary
 * key to BestellungArtikelPositionenID.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table bestellungartikelpositionen: the article lines of purchase orders.</summary>
	public class BestellungartikelpositionenTable : Table
	{
		public readonly Column LieferantenArtikelstammID = new Column("LieferantenArtikelstammID");
		public readonly Column BestellungArtikelPositionenID = new Column("BestellungArtikelPositionenID");
		public readonly Column BestellungID = new Column("BestellungID");

		public BestellungartikelpositionenTable() : base("bestellungartikelpositionen")
		{
		}

		/// <summary>
		/// Builds a new Column on each read instead of returning the field of the same name, so
		/// compare it by ColumnName and not by reference.
		/// </summary>
		public override Column PrimaryKey
		{
			get { return new Column("BestellungArtikelPositionenID"); }
		}
	}
}
