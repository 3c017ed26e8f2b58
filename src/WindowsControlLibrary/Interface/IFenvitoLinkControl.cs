namespace WindowsControlLibrary.Interface
{
	/// <summary>A link field (mail or web address) beside a text box.</summary>
	public interface IFenvitoLinkControl
	{
	}
}
