namespace Fenvito.Dal.Schema
{
	/// <summary>Table fremdleistungtechposzuo: the outsourcing data of technology positions.</summary>
	public class FremdleistungtechposzuoTable : Table
	{
		public override Column PrimaryKey
		{
			get { return new Column("ZuordnungID"); }
		}

		public FremdleistungtechposzuoTable() : base("fremdleistungtechposzuo")
		{
		}
	}
}
