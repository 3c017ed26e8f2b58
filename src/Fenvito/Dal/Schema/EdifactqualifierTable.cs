/*
 * Names the Edifactqualifier table and four columns. The primary key is not overridden here, so it
 * comes from the base Table.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table Edifactqualifier: the loaded UN/EDIFACT qualifier lists.</summary>
	public class EdifactqualifierTable : Table
	{
		public readonly Column EdifactqualifierID = new Column("EdifactqualifierID");
		public readonly Column aCode = new Column("aCode");
		public readonly Column aVersion = new Column("aVersion");
		public readonly Column bLobqualifier = new Column("bLobqualifier");

		public EdifactqualifierTable() : base("Edifactqualifier")
		{
		}
	}
}
