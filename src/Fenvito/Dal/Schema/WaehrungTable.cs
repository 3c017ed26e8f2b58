namespace Fenvito.Dal.Schema
{
	/// <summary>Table Waehrung: the currencies.</summary>
	public class WaehrungTable : Table
	{

		public WaehrungTable() : base("Waehrung")
		{
		}
	}
}
