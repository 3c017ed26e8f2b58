/*
 * Names the Edifactmessage table and four columns, with the primary key set to EdifactmessagesID.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table Edifactmessage: the loaded UN/EDIFACT message definitions.</summary>
	public class EdifactmessageTable : Table
	{
		public readonly Column EdifactmessagesID = new Column("EdifactmessagesID");
		public readonly Column aTyp = new Column("aTyp");
		public readonly Column aVersion = new Column("aVersion");
		public readonly Column bLobmessage = new Column("bLobmessage");

		public EdifactmessageTable() : base("Edifactmessage")
		{
		}

		/// <summary>
		/// Returns a new Column on each read, which equals the EdifactmessagesID field only by
		/// name.
		/// </summary>
		public override Column PrimaryKey
		{
			get { return new Column("EdifactmessagesID"); }
		}
	}
}
