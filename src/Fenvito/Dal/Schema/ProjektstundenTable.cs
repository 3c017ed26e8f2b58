/*
 * Names the columns of table projektstunden as TableColumns tied to this instance, keyed by its
 * ProjektstundenID field.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table projektstunden: hours booked on a project resource.</summary>
	public class ProjektstundenTable : Table
	{
		public readonly TableColumn ProjektstundenID;
		/// <summary>
		/// Tables.Projektstunden.ProjektRessourcenID ==
		/// Tables.Projektressourcen.ProjektRessourcenID passes
		/// "projektstunden.ProjektRessourcenID=projektressourcen.ProjektRessourcenID" to a new
		/// Condition.
		/// </summary>
		public readonly TableColumn ProjektRessourcenID;
		public readonly TableColumn aBemerkungen;
		public readonly TableColumn dateDatum;
		public readonly TableColumn fpStunden;

		public override Column PrimaryKey
		{
			get { return ProjektstundenID; }
		}

		public ProjektstundenTable() : base("projektstunden")
		{
			ProjektstundenID = new TableColumn(this, "ProjektstundenID");
			ProjektRessourcenID = new TableColumn(this, "ProjektRessourcenID");
			aBemerkungen = new TableColumn(this, "aBemerkungen");
			dateDatum = new TableColumn(this, "dateDatum");
			fpStunden = new TableColumn(this, "fpStunden");
		}
	}
}
