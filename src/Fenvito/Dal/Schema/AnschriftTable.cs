/*
 * Names the Anschrift table and six of its columns as Column objects. Each Column converts
 * implicitly to its bare column name wherever a string is expected.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table Anschrift: anschrift: the postal addresses the records point at.</summary>
	public class AnschriftTable : Table
	{
		public readonly Column AnschriftID = new Column("AnschriftID");
		public readonly Column aStrasse = new Column("aStrasse");
		public readonly Column aPLZ = new Column("aPLZ");
		public readonly Column aOrt = new Column("aOrt");
		public readonly Column aPostfach = new Column("aPostfach");
		public readonly Column aBundesland = new Column("aBundesland");

		public AnschriftTable() : base("Anschrift")
		{
		}
	}
}
