namespace Fenvito.Dal.Schema
{
	/// <summary>Table artikeloption: options of a base article.</summary>
	public class ArtikeloptionTable : Table
	{
		public readonly Column BasisartikelID = new Column("BasisartikelID");
		public readonly Column Position = new Column("Position");

		public ArtikeloptionTable() : base("artikeloption")
		{
		}
	}
}
