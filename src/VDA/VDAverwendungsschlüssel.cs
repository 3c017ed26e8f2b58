namespace VDA
{
	/// <summary>The usage key of a call-off (record 512, position 109).</summary>
	public enum VDAverwendungsschlüssel
	{
		Serie,
		Ersatz_allgemein,
		Serie_und_Ersatz,
		Versuch,
		Pilot,
		Zusatzbedarf,
		Erstmuster,
		Muster,
		Sonstige
	}
}
