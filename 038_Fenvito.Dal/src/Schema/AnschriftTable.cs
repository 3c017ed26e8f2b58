namespace Fenvito.Dal.Schema
{
	/// <summary>Table Anschrift: anschrift: the postal addresses the records point at.</summary>
	public class AnschriftTable : Table
	{
		public readonly Column AnschriftID = new Column("AnschriftID");
		public readonly Column aPLZ = new Column("aPLZ");

		public AnschriftTable() : base("Anschrift")
		{
		}
	}
}
