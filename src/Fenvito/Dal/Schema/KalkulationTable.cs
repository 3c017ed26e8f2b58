namespace Fenvito.Dal.Schema
{
	/// <summary>Table kalkulation: the cost calculations of technologies.</summary>
	public class KalkulationTable : Table
	{
		public readonly Column Nummer = new Column("Nummer");

		public override Column PrimaryKey
		{
			get { return new Column("KalkulationsID"); }
		}

		public KalkulationTable() : base("kalkulation")
		{
		}
	}
}
