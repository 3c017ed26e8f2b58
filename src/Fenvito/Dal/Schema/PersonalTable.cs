/*
 * Names table Personal's ID and name columns as unqualified Column objects.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table Personal: the staff.</summary>
	public class PersonalTable : Table
	{
		public readonly Column PersID = new Column("PersID");
		public readonly Column aName = new Column("aName");
		public readonly Column aVName = new Column("aVName");

		public PersonalTable() : base("Personal")
		{
		}

		/// <summary>
		/// Returns a new Column "PersID" on each read, not the field PersID.
		/// </summary>
		public override Column PrimaryKey
		{
			get { return new Column("PersID"); }
		}
	}
}
