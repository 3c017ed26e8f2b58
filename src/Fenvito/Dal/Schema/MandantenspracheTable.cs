namespace Fenvito.Dal.Schema
{
	/// <summary>Table MandantenSprache: the languages of the tenant.</summary>
	public class MandantenspracheTable : Table
	{
		public MandantenspracheTable() : base("MandantenSprache")
		{
		}
	}
}
