namespace Fenvito.Dal
{
	/// <summary>A condition of a query's WHERE clause, as SQL text.</summary>
	public class Condition
	{
		public readonly string Text;

		public Condition(string text)
		{
			Text = text;
		}
	}
}
