/*
 * Names the Aufgabenhistoryzuordnung table with two table-bound columns, AufgabenID and HistoryID.
 * They are created in the constructor because each needs a reference to this table.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table Aufgabenhistoryzuordnung: a task's history entries.</summary>
	public class AufgabenhistoryzuordnungTable : Table
	{
		public readonly TableColumn AufgabenID;
		public readonly TableColumn HistoryID;

		public AufgabenhistoryzuordnungTable() : base("Aufgabenhistoryzuordnung")
		{
			AufgabenID = new TableColumn(this, "AufgabenID");
			HistoryID = new TableColumn(this, "HistoryID");
		}
	}
}
