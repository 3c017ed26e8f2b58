/*
 * Names the columns of table land as unqualified Column objects. With no PrimaryKey override the
 * key is the base's "landID", while the field LandID names "LandID".
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table land: countries.</summary>
	public class LandTable : Table
	{
		/// <summary>
		/// OrtTable also has a column LandID with this name.
		/// </summary>
		public readonly Column LandID = new Column("LandID");
		public readonly Column SprachID = new Column("SprachID");
		public readonly Column aLandname = new Column("aLandname");
		public readonly Column aVorwahl = new Column("aVorwahl");
		public readonly Column aKrzZeichen = new Column("aKrzZeichen");
		public readonly Column aIntrastatKrzZeichen = new Column("aIntrastatKrzZeichen");
		public readonly Column WaehrungID = new Column("WaehrungID");
		public readonly Column LandArtID = new Column("LandArtID");
		public readonly Column LandRegionID = new Column("LandRegionID");
		public readonly Column BundeslandBezeichnungID = new Column("BundeslandBezeichnungID");
		public readonly Column BlobFlagge = new Column("BlobFlagge");

		public LandTable() : base("land")
		{
		}
	}
}
