namespace VDA
{
	/// <summary>What the date field of a call-off slot means (VDA 4905 special dates).</summary>
	public enum VDAdatumSchlüssel
	{
		Normal,
		Rückstand,
		Sofort,
		Vorschau,
		Zeitraum
	}
}
