namespace Fenvito.Dal
{
	/// <summary>An SQL function call a query selects, as SQL text.</summary>
	public class QueryFunction
	{
		public readonly string Text;

		public QueryFunction(string text)
		{
			Text = text;
		}
	}
}
