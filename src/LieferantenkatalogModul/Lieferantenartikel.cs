namespace LieferantenkatalogModul
{
	/// <summary>An item of a supplier's catalogue (table lieferantenartikelstamm).</summary>
	public class Lieferantenartikel
	{
		public Lieferantenartikel(int id)
		{
			ID = id;
		}

		public int ID { get; private set; }
	}
}
