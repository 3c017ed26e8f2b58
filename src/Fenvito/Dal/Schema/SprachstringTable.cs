namespace Fenvito.Dal.Schema
{
	/// <summary>Table SprachString: the text of a key in one tenant language.</summary>
	public class SprachstringTable : Table
	{
		public readonly Column aText = new Column("aText");

		public SprachstringTable() : base("SprachString")
		{
		}
	}
}
