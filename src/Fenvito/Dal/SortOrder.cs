namespace Fenvito.Dal
{
	/// <summary>The direction a query sorts a column in.</summary>
	public enum SortOrder
	{
		Asc,
		Desc
	}
}
