namespace Fenvito.Dal.Schema
{
	/// <summary>Table Edifactgruppen: the group reference numbers of an EDIFACT transaction's messages.</summary>
	public class EdifactgruppenTable : Table
	{
		public readonly Column EdifactgruppenreferenznummernID = new Column("EdifactgruppenreferenznummernID");

		public EdifactgruppenTable() : base("Edifactgruppen")
		{
		}

		public override Column PrimaryKey
		{
			get { return new Column("EdifactgruppenreferenznummernID"); }
		}
	}
}
