/*
 * Names three columns of table lieferantenartikelstamm as unqualified Column objects. The key is
 * the base's "lieferantenartikelstammID", not the field LieferantenArtikelstammID.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table lieferantenartikelstamm: the items of the supplier catalogues.</summary>
	public class LieferantenartikelstammTable : Table
	{
		public readonly Column LieferantenArtikelstammID = new Column("LieferantenArtikelstammID");
		public readonly Column LieferantID = new Column("LieferantID");
		public readonly Column VariantenID = new Column("VariantenID");

		public LieferantenartikelstammTable() : base("lieferantenartikelstamm")
		{
		}
	}
}
