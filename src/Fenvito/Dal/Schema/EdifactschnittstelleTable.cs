/*
 * Names the Edifactschnittstelle table and four columns as Column objects, whose implicit string
 * conversion lets them stand for their column names in SQL text.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table Edifactschnittstelle: links of interface paths to EDIFACT message types.</summary>
	public class EdifactschnittstelleTable : Table
	{
		public readonly Column EdifactschnittstelleID = new Column("EdifactschnittstelleID");
		public readonly Column SchnittstellenID = new Column("SchnittstellenID");
		public readonly Column aNachrichtentyp = new Column("aNachrichtentyp");
		public readonly Column aNachrichtenversion = new Column("aNachrichtenversion");

		public EdifactschnittstelleTable() : base("Edifactschnittstelle")
		{
		}
	}
}
