namespace Fenvito.Dal.Schema
{
	/// <summary>Table kontakte: contacts with a business partner.</summary>
	public class KontakteTable : Table
	{
		public readonly Column TeilnehmerID = new Column("TeilnehmerID");

		public KontakteTable() : base("kontakte")
		{
		}
	}
}
