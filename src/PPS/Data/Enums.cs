namespace PPS.Data
{
	/// <summary>The enumerations of the production data sets (none is called yet).</summary>
	public static class Enums
	{
	}
}
