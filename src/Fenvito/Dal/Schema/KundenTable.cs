/*
 * Lists the column names of table kunden as unqualified Column objects; with no PrimaryKey
 * override the key is the base's "kundenID".
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table kunden: customers (eTyp 1) and suppliers (eTyp 2).</summary>
	public class KundenTable : Table
	{
		/// <summary>
		/// Kept as its own field; KundenkategorienzuordnungTable names a column with the same name.
		/// </summary>
		public readonly Column KundenID = new Column("KundenID");
		public readonly Column AnschriftID = new Column("AnschriftID");
		public readonly Column Nummer = new Column("Nummer");
		public readonly Column eTyp = new Column("eTyp");
		public readonly Column aFirm1 = new Column("aFirm1");
		public readonly Column aFirm2 = new Column("aFirm2");
		public readonly Column aTelefonVorw = new Column("aTelefonVorw");
		public readonly Column aTelefon = new Column("aTelefon");
		public readonly Column aFaxVorw = new Column("aFaxVorw");
		public readonly Column aFax = new Column("aFax");
		public readonly Column aEmail = new Column("aEmail");
		public readonly Column aWeb = new Column("aWeb");

		public KundenTable() : base("kunden")
		{
		}
	}
}
