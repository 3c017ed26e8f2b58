namespace Fenvito.Dal.Schema
{
	/// <summary>Table kontaktadressenbild: the picture of a contact address.</summary>
	public class KontaktadressenbildTable : Table
	{
		public readonly Column blobBild = new Column("blobBild");

		public override Column PrimaryKey
		{
			get { return new Column("KontakteID"); }
		}

		public KontaktadressenbildTable() : base("kontaktadressenbild")
		{
		}
	}
}
