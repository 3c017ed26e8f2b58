namespace Fenvito.Dal.Schema
{
	/// <summary>Table Mandant: the tenant's own company.</summary>
	public class MandantTable : Table
	{

		public MandantTable() : base("Mandant")
		{
		}
	}
}
