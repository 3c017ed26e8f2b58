namespace Fenvito.Dal.Schema
{
	/// <summary>
	/// A table of the tenant database.
	/// </summary>
	public class Table
	{
		public readonly string TableName;

		/// <summary>The key column: the table name + "ID" unless the table names another.</summary>
		public readonly string KeyName;

		public Table(string tableName) : this(tableName, tableName + "ID")
		{
		}

		public Table(string tableName, string keyName)
		{
			TableName = tableName;
			KeyName = keyName;
		}

		public override string ToString()
		{
			return TableName;
		}
	}
}
