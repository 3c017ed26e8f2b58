namespace LagerModul
{
	/// <summary>
	/// Planned stock movements of the merchandise side (lagerplanung.ePlanungstyp), beside
	/// production's LagerplanungsTyp (1 produced, 3 reserved): incoming from a purchase order,
	/// outgoing to a sales document.
	/// </summary>
	public enum LagerplanungTyp
	{
		Lagerzugang = 4,
		VKAbzug = 5
	}
}
