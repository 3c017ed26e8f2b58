namespace Fenvito.Dal.Schema
{
	/// <summary>Table kalkbggrundlagen: the sub-assembly bases of a calculated operation.</summary>
	public class KalkbggrundlagenTable : Table
	{
		public override Column PrimaryKey
		{
			get { return new Column("KalkBGGrundlagenID"); }
		}

		public KalkbggrundlagenTable() : base("kalkbggrundlagen")
		{
		}
	}
}
