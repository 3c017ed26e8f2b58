namespace Fenvito.Dal.Schema
{
	/// <summary>Table Aufgabenhistoryzuordnung: a task's history entries.</summary>
	public class AufgabenhistoryzuordnungTable : Table
	{
		public readonly Column AufgabenID = new Column("AufgabenID");
		public readonly Column HistoryID = new Column("HistoryID");

		public AufgabenhistoryzuordnungTable() : base("Aufgabenhistoryzuordnung")
		{
		}
	}
}
