namespace BelegeModul
{
	/// <summary>Groups of document kinds.</summary>
	public static class BelegTypen
	{
		/// <summary>True for purchase documents (booked against cost accounts), false for sales.</summary>
		public static bool IsEinkaufbeleg(BelegTyp typ)
		{
			return typ == BelegTyp.Eingangsrechnung || typ == BelegTyp.Baueinkauf
				|| typ == BelegTyp.Einkaufsgutschrift || typ == BelegTyp.Einkaufsrechnung_Proforma;
		}

		/// <summary>True for the documents to customers (offer, order, delivery, invoice, credit note, receipt).</summary>
		public static bool IsVerkaufbeleg(BelegTyp typ)
		{
			return typ == BelegTyp.Angebot || typ == BelegTyp.Auftrag || typ == BelegTyp.Ausgangsrechnung
				|| typ == BelegTyp.Gutschrift || typ == BelegTyp.InLieferung || typ == BelegTyp.Lieferung
				|| typ == BelegTyp.Verkaufsrechnung_Proforma || typ == BelegTyp.KassenBon || typ == BelegTyp.WaWiVorlage;
		}
	}
}
