/*
 * Names the two columns of table kundenkategorienzuordnung as unqualified Column objects; its key
 * is the base default, "kundenkategorienzuordnungID".
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table kundenkategorienzuordnung: categories a customer belongs to.</summary>
	public class KundenkategorienzuordnungTable : Table
	{
		public readonly Column KundenID = new Column("KundenID");
		public readonly Column KategorienID = new Column("KategorienID");

		public KundenkategorienzuordnungTable() : base("kundenkategorienzuordnung")
		{
		}
	}
}
