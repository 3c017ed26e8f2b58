namespace Fenvito.Dal.Schema
{
	/// <summary>Table Projekthistoriezuordnung: a project's history entries.</summary>
	public class ProjekthistoriezuordnungTable : Table
	{
		public readonly Column ProjektID = new Column("ProjektID");
		public readonly Column HistoryID = new Column("HistoryID");

		public ProjekthistoriezuordnungTable() : base("Projekthistoriezuordnung")
		{
		}
	}
}
