namespace Fenvito.Dal.Schema
{
	/// <summary>Table termine: appointments.</summary>
	public class TermineTable : Table
	{
		public readonly Column TeilnehmerID = new Column("TeilnehmerID");

		public TermineTable() : base("termine")
		{
		}
	}
}
