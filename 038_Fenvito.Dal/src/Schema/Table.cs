namespace Fenvito.Dal.Schema
{
	/// <summary>
	/// A table of the tenant database.
	/// </summary>
	public class Table
	{
		public readonly string TableName;

		public Table(string tableName)
		{
			TableName = tableName;
		}

		public override string ToString()
		{
			return TableName;
		}
	}
}
