namespace Fenvito.Dal.Schema
{
	/// <summary>Table kundendokumente: documents linked to a customer.</summary>
	public class KundendokumenteTable : Table
	{
		public readonly Column DokumentenID = new Column("DokumentenID");
		public readonly Column aZielVerzeichnis = new Column("aZielVerzeichnis");

		public KundendokumenteTable() : base("kundendokumente")
		{
		}
	}
}
