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

		/// <summary>Both conditions hold.</summary>
		public static Condition operator &(Condition a, Condition b)
		{
			return new Condition("(" + a.Text + " AND " + b.Text + ")");
		}
	}
}
