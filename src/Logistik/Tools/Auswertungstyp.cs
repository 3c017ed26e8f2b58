namespace Logistik.Tools
{
	/// <summary>The reports of the vehicle log book: the trips, the costs, the tax view.</summary>
	public enum Auswertungstyp
	{
		Fahrtenbuch,
		Kosten,
		Steuerbetrachtung
	}
}
