namespace Fenvito.Dal.Schema
{
	/// <summary>Table bundesland: the federal states of a country.</summary>
	public class BundeslandTable : Table
	{
		public readonly Column aBundName = new Column("aBundName");
		public readonly Column LandID = new Column("LandID");

		public override Column PrimaryKey
		{
			get { return new Column("BundID"); }
		}

		public BundeslandTable() : base("bundesland")
		{
		}
	}
}
