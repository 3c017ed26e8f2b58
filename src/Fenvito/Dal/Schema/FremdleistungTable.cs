namespace Fenvito.Dal.Schema
{
	/// <summary>Table fremdleistung: an outsourced operation's purchase order (document, article and text position).</summary>
	public class FremdleistungTable : Table
	{
		public override Column PrimaryKey
		{
			get { return new Column("FLID"); }
		}

		public FremdleistungTable() : base("fremdleistung")
		{
		}
	}
}
