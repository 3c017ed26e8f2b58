namespace WindowsControlLibrary
{
	/// <summary>A running number of a record, as it is stored (text).</summary>
	public class LaufendeNummer
	{
		private readonly string nummer;

		public LaufendeNummer(string nummer)
		{
			this.nummer = nummer;
		}

		public override string ToString()
		{
			return nummer;
		}
	}
}
