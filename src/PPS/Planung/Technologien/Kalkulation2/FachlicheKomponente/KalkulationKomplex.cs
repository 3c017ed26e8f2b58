namespace PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente
{
	/// <summary>
	/// Base of the surcharge calculations: the cost blocks from material to cost price and the
	/// surcharge rates (in %) they are built with.
	/// </summary>
	public abstract class KalkulationKomplex : KalkulationK
	{
		public decimal Materialeinzelkosten { get; set; }
		public decimal Materialgemeinkostenzuschlagssatz { get; set; }
		public decimal Materialgemeinkosten { get; set; }
		public decimal Materialkosten { get; set; }
		public decimal Fertigungseinzelkosten { get; set; }
		public decimal Fertigungssondereinzelkosten { get; set; }
		public decimal Fertigungskosten { get; set; }
		public decimal Herstellkosten { get; set; }
		public decimal Verwaltungsgemeinkostenzuschlagssatz { get; set; }
		public decimal Verwaltungsgemeinkosten { get; set; }
		public decimal Verwaltungskosten { get; set; }
		public decimal Vertriebsgemeinkostenzuschlagssatz { get; set; }
		public decimal Vertriebsgemeinkosten { get; set; }
		public decimal Vertriebssondereinzelkosten { get; set; }
		public decimal Vertriebskosten { get; set; }
	}
}
