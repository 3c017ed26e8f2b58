/*
 * Declares table Projekte with no column fields, only the key "ProjektID" in place of
 * "ProjekteID".
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table Projekte: projects.</summary>
	public class ProjekteTable : Table
	{
		public override Column PrimaryKey
		{
			get { return new Column("ProjektID"); }
		}

		public ProjekteTable() : base("Projekte")
		{
		}
	}
}
