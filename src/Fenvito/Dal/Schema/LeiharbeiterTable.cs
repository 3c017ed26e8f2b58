/*
 * Names table Leiharbeiter's ID and name columns as unqualified Column objects.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table Leiharbeiter: the temporary workers.</summary>
	public class LeiharbeiterTable : Table
	{
		public readonly Column LeihArbID = new Column("LeihArbID");
		public readonly Column aName = new Column("aName");
		public readonly Column aVName = new Column("aVName");

		public LeiharbeiterTable() : base("Leiharbeiter")
		{
		}

		/// <summary>
		/// Builds a new Column "LeihArbID" on each read rather than returning the field LeihArbID.
		/// </summary>
		public override Column PrimaryKey
		{
			get { return new Column("LeihArbID"); }
		}
	}
}
