/*
 * Names the Edifactsegment table and four columns, EdifactsegmentID, aTag, aVersion and
 * bLobsegment, and leaves the key to the base Table.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table Edifactsegment: the loaded UN/EDIFACT segment definitions.</summary>
	public class EdifactsegmentTable : Table
	{
		public readonly Column EdifactsegmentID = new Column("EdifactsegmentID");
		public readonly Column aTag = new Column("aTag");
		public readonly Column aVersion = new Column("aVersion");
		public readonly Column bLobsegment = new Column("bLobsegment");

		public EdifactsegmentTable() : base("Edifactsegment")
		{
		}
	}
}
