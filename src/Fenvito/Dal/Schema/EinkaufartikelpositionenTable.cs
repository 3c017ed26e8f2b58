/*
 * Names the Einkaufartikelpositionen table and four columns, and sets its primary key to
 * EinkaufArtikelPositionenID.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table Einkaufartikelpositionen: article positions of purchase documents.</summary>
	public class EinkaufartikelpositionenTable : Table
	{
		public readonly Column EinkaufArtikelPositionenID = new Column("EinkaufArtikelPositionenID");
		public readonly Column BelegID = new Column("BelegID");
		public readonly Column BestellungArtikelPositionenID = new Column("BestellungArtikelPositionenID");
		public readonly Column VorgaengerPositionID = new Column("VorgaengerPositionID");

		public EinkaufartikelpositionenTable() : base("Einkaufartikelpositionen")
		{
		}

		/// <summary>
		/// Returns a fresh Column on each read with the same name as the field, so only a
		/// comparison by name will match it.
		/// </summary>
		public override Column PrimaryKey
		{
			get { return new Column("EinkaufArtikelPositionenID"); }
		}
	}
}
