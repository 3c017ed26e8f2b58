namespace ArtikelModul
{
	/// <summary>The production cost per piece of an article from a quantity on (table fertigungskosten), as a calculation handed it over.</summary>
	public class Fertigungskosten
	{
		public Fertigungskosten(decimal mengeAb, decimal kostenHerstellungStück, decimal kostenMaterialStück, decimal kostenLohnStück,
			decimal kostenMaschineStück, decimal kostenFremdleistungStück)
		{
			MengeAb = mengeAb;
			KostenHerstellungStück = kostenHerstellungStück;
			KostenMaterialStück = kostenMaterialStück;
			KostenLohnStück = kostenLohnStück;
			KostenMaschineStück = kostenMaschineStück;
			KostenFremdleistungStück = kostenFremdleistungStück;
		}

		public decimal MengeAb { get; }
		public decimal KostenHerstellungStück { get; }
		public decimal KostenMaterialStück { get; }
		public decimal KostenLohnStück { get; }
		public decimal KostenMaschineStück { get; }
		public decimal KostenFremdleistungStück { get; }
	}
}
