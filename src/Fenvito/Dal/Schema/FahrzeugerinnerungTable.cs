/*
 * Names the Fahrzeugerinnerung table and seven of its columns as plain Column objects, each
 * standing for its bare name wherever a string is expected. PrimaryKey is left to the base Table.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table Fahrzeugerinnerung: the reminders of a vehicle.</summary>
	public class FahrzeugerinnerungTable : Table
	{
		public readonly Column FahrzeugErinnerungID = new Column("FahrzeugErinnerungID");
		public readonly Column FahrzeugID = new Column("FahrzeugID");
		public readonly Column aErinnerung = new Column("aErinnerung");
		public readonly Column dateErinnerungsdatum = new Column("dateErinnerungsdatum");
		public readonly Column eAnzeigen = new Column("eAnzeigen");
		public readonly Column eArt = new Column("eArt");
		public readonly Column fpKmStand = new Column("fpKmStand");

		public FahrzeugerinnerungTable() : base("Fahrzeugerinnerung")
		{
		}
	}
}
