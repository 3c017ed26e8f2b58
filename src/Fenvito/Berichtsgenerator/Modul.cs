namespace Fenvito.Berichtsgenerator
{
	/// <summary>The data a report of the report generator is about.</summary>
	public enum Modul
	{
		Kunden,
		Lieferanten,
		Lieferantenkatalog,
		Artikel,
		Einkaufsbelege,
		Verkaufsbelege,
		Produktion,
		Buchungen,
		GDPdUBelege,
		GDPdUBuchungen
	}
}
