/*
 * Names the feldzuordnung table and five columns, and sets the primary key to FeldzuordnungsID.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table feldzuordnung: the column mappings of an import script.</summary>
	public class FeldzuordnungTable : Table
	{
		public readonly Column Quellfeldindex = new Column("Quellfeldindex");
		public readonly Column aQuellfeldname = new Column("aQuellfeldname");
		public readonly Column Zielfeldindex = new Column("Zielfeldindex");
		public readonly Column aZielfeldname = new Column("aZielfeldname");
		public readonly Column SkriptID = new Column("SkriptID");

		/// <summary>
		/// FeldzuordnungsID has no field of its own here, so PrimaryKey is the only way to reach
		/// that name. Each read builds a new Column.
		/// </summary>
		public override Column PrimaryKey
		{
			get { return new Column("FeldzuordnungsID"); }
		}

		public FeldzuordnungTable() : base("feldzuordnung")
		{
		}
	}
}
