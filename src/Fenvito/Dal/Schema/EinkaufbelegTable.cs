/*
 * Names the einkaufbeleg table and its single column GeschaeftspartnerID, and takes the key from
 * the base Table.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table einkaufbeleg: purchase documents.</summary>
	public class EinkaufbelegTable : Table
	{
		public readonly Column GeschaeftspartnerID = new Column("GeschaeftspartnerID");

		public EinkaufbelegTable() : base("einkaufbeleg")
		{
		}
	}
}
