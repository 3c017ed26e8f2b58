namespace Fenvito.Dal.Schema
{
	/// <summary>Table Kunden: the customers.</summary>
	public class KundenTable : Table
	{
		public readonly Column KundenID = new Column("KundenID");
		public readonly Column Nummer = new Column("Nummer");
		public readonly Column aFirm = new Column("aFirm");
		public readonly Column aFirm1 = new Column("aFirm1");

		public KundenTable() : base("Kunden")
		{
		}
	}
}
