namespace Betriebskalender.Betriebskalender
{
	/// <summary>Kind of a deviation from a shift (abweichung.eStatus): extra work or time off.</summary>
	public enum AbweichungStatus
	{
		MehrArbeit = 0,
		Frei = 1
	}
}
