/*
 * Names the Edifactnachrichten table and six columns as Column objects. It does not override
 * PrimaryKey, so the key is whatever the base Table gives.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table Edifactnachrichten: the messages of an EDIFACT transaction.</summary>
	public class EdifactnachrichtenTable : Table
	{
		public readonly Column EdifactnachrichtenID = new Column("EdifactnachrichtenID");
		public readonly Column Profil = new Column("Profil");
		public readonly Column Transaktion = new Column("Transaktion");
		public readonly Column aObjekt = new Column("aObjekt");
		public readonly Column Nummer = new Column("Nummer");
		public readonly Column Gruppe = new Column("Gruppe");

		public EdifactnachrichtenTable() : base("Edifactnachrichten")
		{
		}
	}
}
