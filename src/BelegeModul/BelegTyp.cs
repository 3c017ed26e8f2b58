namespace BelegeModul
{
	/// <summary>
	/// The kinds of documents (the BelegTyp column of the document tables). In the numbers of the
	/// invoices and credit notes, as 004's document list and EDIFACT's INVOIC store them, the flag
	/// 0x20000000 marks invoices and pro forma invoices, 0x40000000 the purchase side.
	/// </summary>
	public enum BelegTyp
	{
		/// <summary>No document kind (a link whose document is gone).</summary>
		Undefiniert = 0,
		Auftrag = 2,
		Ausgangsrechnung = 0x20000005,
		Gutschrift = 7,
		InLieferung = 5,
		Bestellung = 6,
		Eingangsrechnung = 0x60000005,
		Baueinkauf = 8,
		Einkaufsgutschrift = 0x40000007,
		Einkaufsrechnung_Proforma = 0x60000008,
		Verkaufsrechnung_Proforma = 0x20000008,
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
		/// <summary>An offer to a customer.</summary>
		Angebot = 1,
		/// <summary>A delivery to a customer.</summary>
		Lieferung = 14,
		/// <summary>A suggested purchase order.</summary>
		Bestellvorschlag = 15,
		// Names of the document import (WaWiImport): the variants with or without reference are the same kinds
		Auftragsbestätigung = Auftrag,
		Kundenauftrag = Auftrag,
		Rechnung = Ausgangsrechnung,
		Rechnung_mit_Auftragsbezug = Ausgangsrechnung,
		Rechnung_ohne_Auftragsbezug = Ausgangsrechnung,
		Proforma_Rechnung = Verkaufsrechnung_Proforma,
		Einkaufsrechnung_mit_Bestellbezug = Eingangsrechnung,
		Einkaufsrechnung_ohne_Bestellbezug = Eingangsrechnung,
		Lieferung_mit_Rechnungsbezug = Lieferung,
		Lieferung_ohne_Rechnungsbezug = Lieferung,
		Bestellvorschlag_mit_Bestellung = Bestellvorschlag,
		Bestellvorschlag_ohne_Bestellung = Bestellvorschlag,
		/// <summary>A customer's inquiry (production proposals may list its quantities).</summary>
		Anfrage = 16,
		/// <summary>A price request to a supplier.</summary>
		Lieferantenanfrage = 17,
		/// <summary>A price request for outsourced work (outsourcing's name).</summary>
		Aufwandspreisanfrage = Lieferantenanfrage,
		/// <summary>A call-off order (quantities called off a frame order).</summary>
		CallOff = 18,
		/// <summary>A call-off purchase order.</summary>
		Order = 19,
		/// <summary>Picker filter: every kind of invoice.</summary>
		AlleRechnungen = 100,
		/// <summary>Search filters that combine (BelegSuche.BelegeLaden): orders, order confirmations, deliveries, supplier invoices, price requests.</summary>
		Bestellungen = 1 << 10,
		Aufträge = 1 << 11,
		Lieferungen = 1 << 12,
		Lieferanten_Rechnungen = 1 << 13,
		Preisanfragen = 1 << 14
	}
}
