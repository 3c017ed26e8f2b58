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
	}
}
