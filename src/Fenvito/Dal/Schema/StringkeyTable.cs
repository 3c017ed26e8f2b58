namespace Fenvito.Dal.Schema
{
	/// <summary>Table StringKey: the keys of the translatable texts.</summary>
	public class StringkeyTable : Table
	{
		public readonly Column StringKeyID = new Column("StringKeyID");
		public readonly Column aKey = new Column("aKey");

		public StringkeyTable() : base("StringKey")
		{
		}
	}
}
