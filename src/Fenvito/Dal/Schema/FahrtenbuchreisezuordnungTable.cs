/*
 * Names the Fahrtenbuchreisezuordnung table and ten of its columns as Column objects, and leaves
 * PrimaryKey to the base Table.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table Fahrtenbuchreisezuordnung: the legs of a trip template.</summary>
	public class FahrtenbuchreisezuordnungTable : Table
	{
		public readonly Column FahrtenbuchReiseZuordnungID = new Column("FahrtenbuchReiseZuordnungID");
		public readonly Column AnschriftNachID = new Column("AnschriftNachID");
		public readonly Column AnschriftVonID = new Column("AnschriftVonID");
		public readonly Column DatetimeFahrtzeit = new Column("DatetimeFahrtzeit");
		public readonly Column NutzungsID = new Column("NutzungsID");
		/// <summary>
		/// ReiseID shares its name with the key column of Fahrtenbuchreise. A Column carries no
		/// table name, so a join between the two must write out the table names.
		/// </summary>
		public readonly Column ReiseID = new Column("ReiseID");
		public readonly Column Sequence = new Column("Sequence");
		public readonly Column aBemerkungen = new Column("aBemerkungen");
		public readonly Column aRoute = new Column("aRoute");
		public readonly Column fpEntfernung = new Column("fpEntfernung");

		public FahrtenbuchreisezuordnungTable() : base("Fahrtenbuchreisezuordnung")
		{
		}
	}
}
