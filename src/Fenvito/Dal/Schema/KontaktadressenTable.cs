/*
 * Names the columns of table kontaktadressen as plain Column objects without table qualification.
 * They carry names only and can't be passed to SelectQuery's Select or OrderBy, which take a
 * TableColumn.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table kontaktadressen: personal or shared contact addresses.</summary>
	public class KontaktadressenTable : Table
	{
		public readonly Column UserID = new Column("UserID");
		public readonly Column AnschriftID = new Column("AnschriftID");
		public readonly Column AnredeID = new Column("AnredeID");
		public readonly Column TitelID = new Column("TitelID");
		public readonly Column bPrivat = new Column("bPrivat");
		public readonly Column aName = new Column("aName");
		public readonly Column aVorname = new Column("aVorname");
		public readonly Column aFirma = new Column("aFirma");
		public readonly Column aTelefonVorw = new Column("aTelefonVorw");
		public readonly Column aTelefon = new Column("aTelefon");
		public readonly Column aFaxVorw = new Column("aFaxVorw");
		public readonly Column aFax = new Column("aFax");
		public readonly Column aMobilVorw = new Column("aMobilVorw");
		public readonly Column aMobil = new Column("aMobil");
		public readonly Column aEmail = new Column("aEmail");
		public readonly Column aWeb = new Column("aWeb");
		public readonly Column aNotizen = new Column("aNotizen");
		public readonly Column dateGeburtstag = new Column("dateGeburtstag");

		/// <summary>
		/// The key is "KontakteID" instead of the base's "kontaktadressenID"; it is not among the
		/// fields above, and a new Column is built on each read.
		/// </summary>
		public override Column PrimaryKey
		{
			get { return new Column("KontakteID"); }
		}

		public KontaktadressenTable() : base("kontaktadressen")
		{
		}
	}
}
