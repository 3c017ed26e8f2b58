namespace StücklistenModul
{
	/// <summary>Whether a position's article is tracked by serial or batch numbers (Stklst_Positionen.eSerialChargenType).</summary>
	public enum SerialChargenTypes
	{
		none,
		Seriennummer,
		Chargennummer
	}
}
