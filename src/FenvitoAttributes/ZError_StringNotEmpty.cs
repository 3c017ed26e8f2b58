namespace FenvitoAttributes
{
	/// <summary>The check a ZAttribute names: the text must not be empty.</summary>
	public class ZError_StringNotEmpty
	{
	}
}
