/*
 * Names four columns of table Schnittstellendefinition as unqualified Column objects. Its key is
 * the base's "SchnittstellendefinitionID", which is also the name of its field
 * SchnittstellendefinitionID.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table Schnittstellendefinition: interface paths over document types.</summary>
	public class SchnittstellendefinitionTable : Table
	{
		public readonly Column SchnittstellendefinitionID = new Column("SchnittstellendefinitionID");
		public readonly Column aBezeichner = new Column("aBezeichner");
		public readonly Column aInternebezeichnung = new Column("aInternebezeichnung");
		public readonly Column aBeschreibung = new Column("aBeschreibung");

		public SchnittstellendefinitionTable() : base("Schnittstellendefinition")
		{
		}
	}
}
