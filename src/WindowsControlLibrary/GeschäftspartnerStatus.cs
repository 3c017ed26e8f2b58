namespace WindowsControlLibrary
{
	/// <summary>The standing of a business partner: a customer or supplier, or only a prospect.</summary>
	public enum GeschäftspartnerStatus
	{
		Aktiv = 0,
		Interessent = 1
	}
}
