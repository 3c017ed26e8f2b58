/*
 * Names the columns of table projektressourcen as TableColumns tied to this instance, so each can
 * be selected, sorted and compared in a SelectQuery.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table projektressourcen: staff or temporary workers assigned to a project or task, with target hours.</summary>
	public class ProjektressourcenTable : Table
	{
		public readonly TableColumn ProjektRessourcenID;
		public readonly TableColumn fpSollstunden;
		public readonly TableColumn ProjektID;
		public readonly TableColumn AufgabenID;
		public readonly TableColumn PersID;
		public readonly TableColumn LeihArbID;

		/// <summary>
		/// Returns the field itself, so every read gives the same instance, qualified as
		/// projektressourcen.ProjektRessourcenID.
		/// </summary>
		public override Column PrimaryKey
		{
			get { return ProjektRessourcenID; }
		}

		public ProjektressourcenTable() : base("projektressourcen")
		{
			ProjektRessourcenID = new TableColumn(this, "ProjektRessourcenID");
			fpSollstunden = new TableColumn(this, "fpSollstunden");
			ProjektID = new TableColumn(this, "ProjektID");
			AufgabenID = new TableColumn(this, "AufgabenID");
			PersID = new TableColumn(this, "PersID");
			LeihArbID = new TableColumn(this, "LeihArbID");
		}
	}
}
