namespace Fenvito.Dal.Schema
{
	/// <summary>Table kalkaggrundlagen: the operation bases of a cost calculation.</summary>
	public class KalkaggrundlagenTable : Table
	{
		public override Column PrimaryKey
		{
			get { return new Column("KalkAGGrundlagenID"); }
		}

		public KalkaggrundlagenTable() : base("kalkaggrundlagen")
		{
		}
	}
}
