/*
 * Names the Fahrtenbuch table and twenty-three of its columns as plain Column objects built by
 * field initializers. C# runs field initializers ahead of the base constructor, so the columns are
 * ready before base("Fahrtenbuch") runs. The key is left to the base Table.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table Fahrtenbuch: the trips of the vehicle log book.</summary>
	public class FahrtenbuchTable : Table
	{
		/// <summary>
		/// A Column carries only a name, so a query that joins Fahrtenbuch with another table
		/// having a column of the same name, such as FahrzeugID in Fahrzeug or ReiseID in
		/// Fahrtenbuchreise, must add the table prefix itself.
		/// </summary>
		public readonly Column FahrtenbuchID = new Column("FahrtenbuchID");
		public readonly Column AnschriftNachID = new Column("AnschriftNachID");
		public readonly Column AnschriftVonID = new Column("AnschriftVonID");
		public readonly Column DatetimeAbfahrt = new Column("DatetimeAbfahrt");
		public readonly Column DatetimeAnkunft = new Column("DatetimeAnkunft");
		public readonly Column FahrzeugID = new Column("FahrzeugID");
		public readonly Column KategorieID = new Column("KategorieID");
		public readonly Column LeihArbID = new Column("LeihArbID");
		public readonly Column NutzungsID = new Column("NutzungsID");
		public readonly Column PersID = new Column("PersID");
		public readonly Column ReiseID = new Column("ReiseID");
		public readonly Column aBemerkungen = new Column("aBemerkungen");
		public readonly Column aFahrerName = new Column("aFahrerName");
		public readonly Column aFahrerVorname = new Column("aFahrerVorname");
		public readonly Column aNachOrt = new Column("aNachOrt");
		public readonly Column aNutzung = new Column("aNutzung");
		public readonly Column aRoute = new Column("aRoute");
		public readonly Column aVonOrt = new Column("aVonOrt");
		public readonly Column bStorniert = new Column("bStorniert");
		public readonly Column bVerbucht = new Column("bVerbucht");
		public readonly Column fpEntfernung = new Column("fpEntfernung");
		public readonly Column fpKmStandAnfang = new Column("fpKmStandAnfang");
		public readonly Column fpKmStandEnde = new Column("fpKmStandEnde");

		public FahrtenbuchTable() : base("Fahrtenbuch")
		{
		}
	}
}
