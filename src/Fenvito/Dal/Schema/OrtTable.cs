/*
 * Names the columns of table ort as unqualified Column objects. The key is the base's "ortID", and
 * LandID has the same name as LandTable's field LandID.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table ort: places with their postcode and dialling code.</summary>
	public class OrtTable : Table
	{
		public readonly Column aOrt = new Column("aOrt");
		public readonly Column aPLZ = new Column("aPLZ");
		public readonly Column aVorwahl = new Column("aVorwahl");
		public readonly Column BundID = new Column("BundID");
		public readonly Column LandID = new Column("LandID");
		public readonly Column bBenutzerdefiniert = new Column("bBenutzerdefiniert");

		public OrtTable() : base("ort")
		{
		}
	}
}
