namespace Fenvito.Dal.Schema
{
	/// <summary>Table kalkmatgrundlagen: the material bases of a calculated operation.</summary>
	public class KalkmatgrundlagenTable : Table
	{
		public override Column PrimaryKey
		{
			get { return new Column("KalkMatGrundlagenID"); }
		}

		public KalkmatgrundlagenTable() : base("kalkmatgrundlagen")
		{
		}
	}
}
