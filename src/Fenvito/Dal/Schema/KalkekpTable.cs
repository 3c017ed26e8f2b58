/*
 * Names the kalkekp table and eight columns, with KalkEKPID as the primary key.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>Table kalkekp: the purchase prices of a calculation's quantity break.</summary>
	public class KalkekpTable : Table
	{
		public readonly Column KalkEKPID = new Column("KalkEKPID");
		public readonly Column KalkMengenStaffelID = new Column("KalkMengenStaffelID");
		public readonly Column KalkBGGundlagenID = new Column("KalkBGGundlagenID");
		public readonly Column KalkMatGrundlagenID = new Column("KalkMatGrundlagenID");
		public readonly Column KalkFLGrundlagenID = new Column("KalkFLGrundlagenID");
		public readonly Column KatalogartikelID = new Column("KatalogartikelID");
		public readonly Column fpEK = new Column("fpEK");
		public readonly Column aLieferant = new Column("aLieferant");

		/// <summary>
		/// Builds a new Column on each read, which equals the KalkEKPID field by name but is not
		/// the same object.
		/// </summary>
		public override Column PrimaryKey
		{
			get { return new Column("KalkEKPID"); }
		}

		public KalkekpTable() : base("kalkekp")
		{
		}
	}
}
