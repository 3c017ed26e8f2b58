/*
 * Names the Fahrzeugereignisse table and nine of its columns as Column objects, and leaves the key
 * to the base Table.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table Fahrzeugereignisse: the cost events of a vehicle.</summary>
	public class FahrzeugereignisseTable : Table
	{
		public readonly Column FahrzeugEreignisseID = new Column("FahrzeugEreignisseID");
		public readonly Column DatetimeDatum = new Column("DatetimeDatum");
		public readonly Column FahrzeugID = new Column("FahrzeugID");
		public readonly Column aBearbeiterName = new Column("aBearbeiterName");
		public readonly Column aBearbeiterVorname = new Column("aBearbeiterVorname");
		public readonly Column aBelegNr = new Column("aBelegNr");
		public readonly Column aBezeichnung = new Column("aBezeichnung");
		public readonly Column fpKosten = new Column("fpKosten");
		/// <summary>
		/// fpUST is also a column of Fahrzeug, and both convert to the same string, so a join of
		/// the two tables must qualify it with the table name.
		/// </summary>
		public readonly Column fpUST = new Column("fpUST");

		public FahrzeugereignisseTable() : base("Fahrzeugereignisse")
		{
		}
	}
}
