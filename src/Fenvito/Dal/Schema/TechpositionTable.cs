namespace Fenvito.Dal.Schema
{
	/// <summary>Table techposition: the positions of technologies.</summary>
	public class TechpositionTable : Table
	{
		public override Column PrimaryKey
		{
			get { return new Column("PositionID"); }
		}

		public TechpositionTable() : base("techposition")
		{
		}
	}
}
