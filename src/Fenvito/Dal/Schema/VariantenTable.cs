namespace Fenvito.Dal.Schema
{
	/// <summary>Table varianten: the variants of a base article.</summary>
	public class VariantenTable : Table
	{
		public readonly Column VariantenID = new Column("VariantenID");
		public readonly Column BasisArtikelID = new Column("BasisArtikelID");

		public VariantenTable() : base("varianten")
		{
		}
	}
}
