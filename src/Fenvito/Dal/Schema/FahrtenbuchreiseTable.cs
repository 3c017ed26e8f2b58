/*
 * Names the Fahrtenbuchreise table and four columns, with ReiseID as the primary key.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table Fahrtenbuchreise: the trip templates.</summary>
	public class FahrtenbuchreiseTable : Table
	{
		public readonly Column ReiseID = new Column("ReiseID");
		public readonly Column aNummer = new Column("aNummer");
		public readonly Column DatetimeAufschlag = new Column("DatetimeAufschlag");
		public readonly Column aReiseName = new Column("aReiseName");

		public FahrtenbuchreiseTable() : base("Fahrtenbuchreise")
		{
		}

		/// <summary>
		/// Makes a new Column on each read, which equals the ReiseID field only by name.
		/// </summary>
		public override Column PrimaryKey
		{
			get { return new Column("ReiseID"); }
		}
	}
}
