namespace BelegeModul
{
	/// <summary>The kinds of documents (the BelegTyp column of the document tables).</summary>
	public enum BelegTyp
	{
		/// <summary>No document kind (a link whose document is gone).</summary>
		Undefiniert = 0,
		Auftrag = 2,
		Ausgangsrechnung = 3,
		Gutschrift = 4,
		InLieferung = 5,
		Bestellung = 6,
		Eingangsrechnung = 7,
		Baueinkauf = 8,
		Einkaufsgutschrift = 9,
		Einkaufsrechnung_Proforma = 10,
		Verkaufsrechnung_Proforma = 11,
		/// <summary>A receipt of the point-of-sale cash desk.</summary>
		KassenBon = 12,
		/// <summary>The template a cash book's receipts are copied from.</summary>
		WaWiVorlage = 13,
		// Further names the callers use:
		Einkaufsrechnung = Eingangsrechnung,
		KundenAuftrag = Auftrag,
		KASSENBON = KassenBon,
		/// <summary>A purchase order placed with a supplier (capacity planning's names).</summary>
		Einkaufsbestellung = Bestellung,
		Lieferantenauftrag = Bestellung,
		/// <summary>Picker filter: every kind of invoice.</summary>
		AlleRechnungen = 100
	}
}
