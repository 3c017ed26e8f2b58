/*
 * Names the Edifacttransaktionen table and twelve of its columns as plain Column objects. These
 * carry only a name and no link to this table, so they give unqualified names when used in SQL.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table Edifacttransaktionen: EDIFACT export transactions.</summary>
	public class EdifacttransaktionenTable : Table
	{
		public readonly Column EdifacttransaktionenID = new Column("EdifacttransaktionenID");
		public readonly Column aNummer = new Column("aNummer");
		public readonly Column aBezeichnung = new Column("aBezeichnung");
		public readonly Column dateErstelldatum = new Column("dateErstelldatum");
		public readonly Column dateExportdatum = new Column("dateExportdatum");
		public readonly Column aStatus = new Column("aStatus");
		public readonly Column Profil = new Column("Profil");
		public readonly Column Kunde = new Column("Kunde");
		public readonly Column aDateiname = new Column("aDateiname");
		public readonly Column bLobinterchange = new Column("bLobinterchange");
		public readonly Column aLog = new Column("aLog");
		public readonly Column Versionhash = new Column("Versionhash");

		/// <summary>
		/// The constructor only passes the table name, because field initializers have already set
		/// every column before it runs.
		/// </summary>
		public EdifacttransaktionenTable() : base("Edifacttransaktionen")
		{
		}
	}
}
