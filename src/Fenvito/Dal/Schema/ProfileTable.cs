/*
 * Names the columns of table profile as unqualified Column objects, keyed by "ProfilID" rather
 * than the base's "profileID".
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table profile: the ASCII import profiles.</summary>
	public class ProfileTable : Table
	{
		public readonly Column aName = new Column("aName");
		public readonly Column dateDatum = new Column("dateDatum");
		public readonly Column aBeschreibung = new Column("aBeschreibung");
		public readonly Column aBearbeiter = new Column("aBearbeiter");
		public readonly Column bAusProfildatei = new Column("bAusProfildatei");

		/// <summary>
		/// The name matches SkripteTable's ProfilID column; a new Column is made on each read.
		/// </summary>
		public override Column PrimaryKey
		{
			get { return new Column("ProfilID"); }
		}

		public ProfileTable() : base("profile")
		{
		}
	}
}
