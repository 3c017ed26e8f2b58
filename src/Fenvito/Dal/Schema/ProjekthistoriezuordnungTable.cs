/*
 * Names both columns of table Projekthistoriezuordnung as TableColumns tied to this instance, so
 * they qualify as Projekthistoriezuordnung.ProjektID and Projekthistoriezuordnung.HistoryID.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table Projekthistoriezuordnung: a project's history entries.</summary>
	public class ProjekthistoriezuordnungTable : Table
	{
		public readonly TableColumn ProjektID;
		public readonly TableColumn HistoryID;

		public ProjekthistoriezuordnungTable() : base("Projekthistoriezuordnung")
		{
			ProjektID = new TableColumn(this, "ProjektID");
			HistoryID = new TableColumn(this, "HistoryID");
		}
	}
}
