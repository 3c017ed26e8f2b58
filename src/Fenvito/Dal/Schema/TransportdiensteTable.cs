/*
 * Names the columns of table Transportdienste as unqualified Column objects, keyed by
 * "glTransportdienstID", a name TransportartenTable also uses for a column.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table Transportdienste: the carriers.</summary>
	public class TransportdiensteTable : Table
	{
		public readonly Column glTransportdienstID = new Column("glTransportdienstID");
		public readonly Column GlAnschriftID = new Column("GlAnschriftID");
		public readonly Column aBezeichnung = new Column("aBezeichnung");
		public readonly Column aEmail = new Column("aEmail");
		public readonly Column aFax = new Column("aFax");
		public readonly Column aFaxVorw = new Column("aFaxVorw");
		public readonly Column aHomepage = new Column("aHomepage");
		public readonly Column aMatchcode = new Column("aMatchcode");
		public readonly Column aNotizen = new Column("aNotizen");
		public readonly Column aTel = new Column("aTel");
		public readonly Column aVorw = new Column("aVorw");

		public TransportdiensteTable() : base("Transportdienste")
		{
		}

		/// <summary>
		/// Builds a new Column on each read rather than returning the field glTransportdienstID;
		/// the base default would be "TransportdiensteID".
		/// </summary>
		public override Column PrimaryKey
		{
			get { return new Column("glTransportdienstID"); }
		}
	}
}
