/*
 * Names the ansprechpartner table and three of its columns as plain Column objects, and the
 * primary key is whatever the base Table supplies.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table ansprechpartner: contact persons of a customer.</summary>
	public class AnsprechpartnerTable : Table
	{
		public readonly Column AnsprechpartnerID = new Column("AnsprechpartnerID");
		public readonly Column KundenID = new Column("KundenID");
		public readonly Column Nummer = new Column("Nummer");

		public AnsprechpartnerTable() : base("ansprechpartner")
		{
		}
	}
}
