/*
 * Names the basisartikel table and its single column, BasisArtikelID.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table basisartikel: base articles.</summary>
	public class BasisartikelTable : Table
	{
		public readonly Column BasisArtikelID = new Column("BasisArtikelID");

		public BasisartikelTable() : base("basisartikel")
		{
		}
	}
}
