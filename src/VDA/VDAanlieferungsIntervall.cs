namespace VDA
{
	/// <summary>The delivery interval of a call-off.</summary>
	public enum VDAanlieferungsIntervall
	{
		Tageweise
	}
}
