/*
 * Names table termine's columns: TerminID and AufgabenID as TableColumns tied to this instance,
 * and TeilnehmerID as a plain, unqualified Column.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table termine: appointments.</summary>
	public class TermineTable : Table
	{
		public readonly TableColumn TerminID;
		public readonly TableColumn AufgabenID;
		public readonly Column TeilnehmerID = new Column("TeilnehmerID");

		public override Column PrimaryKey
		{
			get { return TerminID; }
		}

		public TermineTable() : base("termine")
		{
			TerminID = new TableColumn(this, "TerminID");
			AufgabenID = new TableColumn(this, "AufgabenID");
		}
	}
}
