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

		/// <summary>The key column: the table's name + "ID", unless the table names another.</summary>
		public virtual Column PrimaryKey
		{
			get { return new Column(TableName + "ID"); }
		}

		public override string ToString()
		{
			return TableName;
		}
	}
}
