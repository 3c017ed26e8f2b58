namespace Fenvito.Dal.Schema
{
	/// <summary>
	/// A column of a table; it stands for its name wherever a column name is wanted.
	/// </summary>
	public class Column
	{
		public readonly string ColumnName;

		public Column(string columnName)
		{
			ColumnName = columnName;
		}

		public static implicit operator string(Column c)
		{
			return c.ColumnName;
		}

		public override string ToString()
		{
			return ColumnName;
		}
	}
}
