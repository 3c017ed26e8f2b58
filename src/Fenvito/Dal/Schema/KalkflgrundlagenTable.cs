namespace Fenvito.Dal.Schema
{
	/// <summary>Table kalkflgrundlagen: the outsourcing bases of a calculated operation.</summary>
	public class KalkflgrundlagenTable : Table
	{
		public override Column PrimaryKey
		{
			get { return new Column("KalkFLGrundlagenID"); }
		}

		public KalkflgrundlagenTable() : base("kalkflgrundlagen")
		{
		}
	}
}
