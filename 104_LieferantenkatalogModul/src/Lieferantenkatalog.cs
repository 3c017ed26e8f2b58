namespace LieferantenkatalogModul
{
	/// <summary>An article of a supplier's catalogue (table lieferantenartikelstamm).</summary>
	public class Lieferantenkatalog
	{
	}
}
