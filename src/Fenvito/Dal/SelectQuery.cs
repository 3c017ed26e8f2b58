/*
 * Collects select columns, FROM tables, WHERE conditions and ORDER BY terms as text in four lists.
 * Each call appends in call order, and the parts are joined into SQL only when QueryString is
 * read.
 */
using System.Collections.Generic;
using Fenvito.Dal.Schema;

namespace Fenvito.Dal
{
	/// <summary>A SELECT statement put together from tables, columns and conditions.</summary>
	public class SelectQuery
	{
		private bool distinct;
		private readonly List<string> columns = new List<string>();
		private readonly List<string> tables = new List<string>();
		private readonly List<string> conditions = new List<string>();
		private readonly List<string> order = new List<string>();

		public SelectQuery Distinct()
		{
			distinct = true;
			return this;
		}

		public SelectQuery Select(TableColumn column)
		{
			columns.Add(column.QualifiedName);
			return this;
		}

		/// <summary>The SQL functions a query can select.</summary>
		public QueryFunctions Functions
		{
			get { return new QueryFunctions(); }
		}

		/// <summary>
		/// Returns void, unlike the other builders, so it ends a call chain.
		/// </summary>
		public void Select(QueryFunction function)
		{
			columns.Add(function.Text);
		}

		public SelectQuery From(Table table)
		{
			tables.Add(table.TableName);
			return this;
		}

		public SelectQuery Where(Condition condition)
		{
			conditions.Add(condition.Text);
			return this;
		}

		public SelectQuery OrderBy(TableColumn column, SortOrder sortOrder)
		{
			// OrderBy(Tables.Kassenblatt.dateVerbucht, SortOrder.Desc) adds
			// "kassenblatt.dateVerbucht DESC"; any other SortOrder gives ASC.
			order.Add(column.QualifiedName + (sortOrder == SortOrder.Desc ? " DESC" : " ASC"));
			return this;
		}

		/// <summary>The statement as SQL text.</summary>
		public string QueryString
		{
			get
			{
				// With no Select call the column list becomes "*"; From must have been called,
				// since an empty table list leaves nothing after FROM.
				string sql = "SELECT " + (distinct ? "DISTINCT " : "") + (columns.Count == 0 ? "*" : string.Join(", ", columns))
					+ " FROM " + string.Join(", ", tables);
				// All conditions are joined with AND; there is no way to add OR between Where
				// calls.
				if (conditions.Count > 0)
					sql += " WHERE " + string.Join(" AND ", conditions);
				if (order.Count > 0)
					sql += " ORDER BY " + string.Join(", ", order);
				return sql;
			}
		}
	}
}
