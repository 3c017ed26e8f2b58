namespace Fenvito.Dal.Schema
{
	/// <summary>Table lagereinzelobjekte: single stock objects (serial numbers) of an article variant.</summary>
	public class LagereinzelobjekteTable : Table
	{
		public readonly Column VariantenID = new Column("VariantenID");

		public LagereinzelobjekteTable() : base("lagereinzelobjekte")
		{
		}
	}
}
