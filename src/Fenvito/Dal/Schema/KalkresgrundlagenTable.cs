namespace Fenvito.Dal.Schema
{
	/// <summary>Table kalkresgrundlagen: the resource bases of a calculated operation.</summary>
	public class KalkresgrundlagenTable : Table
	{
		public override Column PrimaryKey
		{
			get { return new Column("KalkResGrundlagenID"); }
		}

		public KalkresgrundlagenTable() : base("kalkresgrundlagen")
		{
		}
	}
}
