namespace LagerModul
{
	/// <summary>
	/// Planned stock movements of the merchandise side (lagerplanung.ePlanungstyp), beside
	/// production's LagerplanungsTyp (1 produced, 2 reserved): incoming from a purchase order,
	/// outgoing to a sales document.
	/// </summary>
	public enum LagerplanungTyp
	{
		Lagerzugang = 3,
		VKAbzug = 4
	}
}
