namespace WindowsControlLibrary
{
	/// <summary>The kind of values a list column shows.</summary>
	public enum FenvitoColumnTypes
	{
		text
	}
}
