namespace Fenvito.Dal.Schema
{
	/// <summary>Table rabatte: discounts of an article variant.</summary>
	public class RabatteTable : Table
	{
		public readonly Column VariantenID = new Column("VariantenID");

		public RabatteTable() : base("rabatte")
		{
		}
	}
}
