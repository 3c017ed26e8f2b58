/*
 * Names the Fahrzeugroute table and seven columns. aRoute and fpEntfernung share their names with
 * Fahrtenbuch columns, and because a Column holds only a name, both tables yield identical strings
 * for them.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table Fahrzeugroute: the stored routes of the log book.</summary>
	public class FahrzeugrouteTable : Table
	{
		public readonly Column FahrzeugRouteID = new Column("FahrzeugRouteID");
		public readonly Column aNachOrt = new Column("aNachOrt");
		public readonly Column aNachPLZ = new Column("aNachPLZ");
		public readonly Column aRoute = new Column("aRoute");
		public readonly Column aVonOrt = new Column("aVonOrt");
		public readonly Column aVonPLZ = new Column("aVonPLZ");
		public readonly Column fpEntfernung = new Column("fpEntfernung");

		public FahrzeugrouteTable() : base("Fahrzeugroute")
		{
		}
	}
}
