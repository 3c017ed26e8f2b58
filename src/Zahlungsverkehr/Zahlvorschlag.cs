namespace Zahlungsverkehr
{
	/// <summary>
	/// How the payment proposal picks the items (zahlverkehreinrichtung.eZahlvorschlag).
	/// </summary>
	public enum Zahlvorschlag
	{
		Skonto
	}
}
