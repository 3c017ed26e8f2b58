namespace PPS.Einkauf.Datenklassen
{
	/// <summary>
	/// The kinds of a purchase document as stored in its belegtyp column. A placed order is
	/// BelegeModul.BelegTyp.Bestellung; the provisional order and the return to the supplier have
	/// no BelegTyp of their own yet and take numbers no document kind uses.
	/// </summary>
	public enum Belegart
	{
		Bestellungbestellt = 6,
		Bestellungabvorläufig = 20,
		Bestellungrücklieferung = 21
	}
}
