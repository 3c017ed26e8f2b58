/*
 * Names the buchung table and three columns, BuchungID, KontoSoll and KontoHaben, and leaves the
 * primary key to the base Table.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table buchung: bookings.</summary>
	public class BuchungTable : Table
	{
		public readonly Column BuchungID = new Column("BuchungID");
		public readonly Column KontoSoll = new Column("KontoSoll");
		public readonly Column KontoHaben = new Column("KontoHaben");

		public BuchungTable() : base("buchung")
		{
		}
	}
}
