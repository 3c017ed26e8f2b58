namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// The tags of the two nodes under an order in the status evaluation's tree (its documents,
	/// its operations); above every order ID, so a node's tag tells its kind.
	/// </summary>
	public enum EFauswnode : ulong
	{
		Belege = 0xFFFFFFFF00000001,
		Arbeitsgaenge = 0xFFFFFFFF00000002
	}
}
