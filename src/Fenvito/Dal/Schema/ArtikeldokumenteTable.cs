namespace Fenvito.Dal.Schema
{
	/// <summary>Table artikeldokumente: documents linked to an article.</summary>
	public class ArtikeldokumenteTable : Table
	{
		public readonly Column DokumentenID = new Column("DokumentenID");
		public readonly Column aZielVerzeichnis = new Column("aZielVerzeichnis");

		public ArtikeldokumenteTable() : base("artikeldokumente")
		{
		}
	}
}
