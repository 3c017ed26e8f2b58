/*
 * Binds a column name to the Table instance that owns it. Its overloaded comparison operators
 * build SQL Condition text from the qualified name, and SelectQuery's Where collects these
 * conditions.
 */
using Fenvito.Dal.Schema;

namespace Fenvito.Dal
{
	/// <summary>A column of a table in a query (written qualified by its table).</summary>
	public class TableColumn : Column
	{
		public readonly Table Table;

		public TableColumn(Table table, string columnName) : base(columnName)
		{
			Table = table;
		}

		/// <summary>The column qualified by its table.</summary>
		public string QualifiedName { get { return Table.TableName + "." + ColumnName; } }

		/// <summary>
		/// The int operand is appended in decimal: Tables.Kassenblatt.PeriodeID &gt; 3 passes
		/// "kassenblatt.PeriodeID&gt;3".
		/// </summary>
		public static Condition operator >(TableColumn column, int value)
		{
			return new Condition(column.QualifiedName + ">" + value);
		}

		public static Condition operator <(TableColumn column, int value)
		{
			return new Condition(column.QualifiedName + "<" + value);
		}

		public static Condition operator ==(TableColumn column, int value)
		{
			return new Condition(column.QualifiedName + "=" + value);
		}

		public static Condition operator !=(TableColumn column, int value)
		{
			// Inequality is written with SQL's "<>" rather than "!=".
			return new Condition(column.QualifiedName + "<>" + value);
		}

		public static Condition operator ==(TableColumn column, TableColumn other)
		{
			return new Condition(column.QualifiedName + "=" + other.QualifiedName);
		}

		public static Condition operator !=(TableColumn column, TableColumn other)
		{
			return new Condition(column.QualifiedName + "<>" + other.QualifiedName);
		}

		/// <summary>
		/// Because == is overloaded to build conditions, equality goes through Equals, which
		/// matches only the same instance.
		/// </summary>
		public override bool Equals(object obj)
		{
			return ReferenceEquals(this, obj);
		}

		/// <summary>
		/// Two distinct columns with the same qualified name share a hash but are not equal.
		/// </summary>
		public override int GetHashCode()
		{
			return QualifiedName.GetHashCode();
		}
	}
}
