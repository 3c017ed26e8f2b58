/*
 * Names the Edifactprofil table and four columns, from EdifactprofilID to bLobprofil, and each one
 * can be used directly as its column-name string.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table Edifactprofil: EDIFACT profiles (interchange frames and messages).</summary>
	public class EdifactprofilTable : Table
	{
		public readonly Column EdifactprofilID = new Column("EdifactprofilID");
		public readonly Column aName = new Column("aName");
		public readonly Column aTyp = new Column("aTyp");
		public readonly Column bLobprofil = new Column("bLobprofil");

		public EdifactprofilTable() : base("Edifactprofil")
		{
		}
	}
}
