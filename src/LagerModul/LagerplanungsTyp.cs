namespace LagerModul
{
	/// <summary>Kind of a stock planning entry (lagerplanung.ePlanungstyp): goods coming from production, or reserved for an order.</summary>
	public enum LagerplanungsTyp
	{
		Produziert = 1,
		Reserviert = 3
	}
}
