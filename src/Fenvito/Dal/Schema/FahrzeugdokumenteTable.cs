/*
 * Names the Fahrzeugdokumente table and three columns. DokumentenID and FahrzeugID are plain names
 * with no link to the other tables that use the same names.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table Fahrzeugdokumente: the documents filed with a vehicle.</summary>
	public class FahrzeugdokumenteTable : Table
	{
		public readonly Column FahrzeugdokumenteID = new Column("FahrzeugdokumenteID");
		public readonly Column DokumentenID = new Column("DokumentenID");
		public readonly Column FahrzeugID = new Column("FahrzeugID");

		public FahrzeugdokumenteTable() : base("Fahrzeugdokumente")
		{
		}
	}
}
