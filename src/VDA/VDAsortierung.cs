namespace VDA
{
	/// <summary>The orders the call-off dates can be sorted in.</summary>
	public enum VDAsortierung
	{
		Materialnummer,
		Auftragsnummer,
		Artikelnummer,
		Artikelbezeichnung,
		WerkAbSt,
		Menge,
		Liefertermin,
		Belegnummer,
		Positionsnummer,
		Importiert,
		Meldung
	}
}
