using System;
using System.Collections.Generic;
using System.Data;
using WindowsControlLibrary;

namespace WindowsControlLibrary.Data
{
	/// <summary>
	/// A column the table holds beside those its query returns.
	/// </summary>
	public class ColumnDescriptor
	{
		public readonly string Name;
		public readonly string Type;

		public ColumnDescriptor(string name)
		{
			Name = name;
		}

		public ColumnDescriptor(string name, string type)
		{
			Name = name;
			Type = type;
		}
	}

	/// <summary>
	/// The rows of one table, loaded by a query, walked with a cursor and written back to the table
	/// by its key columns.
	/// </summary>
	public class FenvitoDataTable
	{
		private readonly DB_Connection dbc;
		private readonly string table;
		private readonly string sql;
		private readonly ColumnDescriptor[] columns;
		private readonly string[] keys;
		private DataTable dt;
		private List<DataRow> rows;
		private readonly List<DataRow> deleted = new List<DataRow>();
		private int pos;

		public FenvitoDataTable(DB_Connection dbc, string table, string sql, ColumnDescriptor[] columns, string[] keys)
		{
			this.dbc = dbc;
			this.table = table;
			this.sql = sql;
			this.columns = columns ?? new ColumnDescriptor[0];
			this.keys = keys ?? new string[0];
			Load(dbc.Fill(sql));
		}

		/// <summary>A read-only result of a query.</summary>
		public FenvitoDataTable(DB_Connection dbc, string sql) : this(dbc, null, sql, null, null)
		{
		}

		private FenvitoDataTable(FenvitoDataTable source, DB_Connection dbc)
		{
			this.dbc = dbc;
			table = source.table;
			sql = source.sql;
			columns = source.columns;
			keys = source.keys;
			Load(source.dt.Clone());
		}

		private void Load(DataTable data)
		{
			dt = data;
			foreach (ColumnDescriptor cd in columns)
				if (!dt.Columns.Contains(cd.Name))
					dt.Columns.Add(cd.Name, typeof(object));
			dt.PrimaryKey = null;
			dt.Constraints.Clear();
			foreach (DataColumn c in dt.Columns)
			{
				c.ReadOnly = false;
				c.AllowDBNull = true;
				c.AutoIncrement = false;
			}
			dt.AcceptChanges();
			rows = new List<DataRow>();
			foreach (DataRow r in dt.Rows)
				rows.Add(r);
			deleted.Clear();
			pos = 0;
		}

		/// <summary>An empty table of the same columns, to collect rows in.</summary>
		public FenvitoDataTable CreateTemplate(DB_Connection dbc)
		{
			return new FenvitoDataTable(this, dbc);
		}

		public int RowCount { get { return rows.Count; } }

		public bool EOF { get { return rows.Count == 0 || pos >= rows.Count; } }

		public bool BOF { get { return rows.Count == 0 || pos < 0; } }

		public void First() { pos = 0; }

		public void Last() { pos = rows.Count - 1; }

		public void Next() { if (pos < rows.Count) pos++; }

		public void Prior() { if (pos >= 0) pos--; }

		private DataRow Current { get { return EOF || BOF ? null : rows[pos]; } }

		private static string Text(object value)
		{
			return value == null || value is DBNull ? "" : Convert.ToString(value);
		}

		/// <summary>Moves to the first row whose column holds the value; false leaves the cursor.</summary>
		public bool Locate(string column, string value)
		{
			return LocateEx(new string[] { column }, new string[] { value });
		}

		public bool LocateEx(string[] columns, string[] values)
		{
			for (int i = 0; i < rows.Count; i++)
			{
				bool match = true;
				for (int j = 0; j < columns.Length && match; j++)
					match = Text(rows[i][columns[j]]) == values[j];
				if (match)
				{
					pos = i;
					return true;
				}
			}
			return false;
		}

		/// <summary>Index of the row the cursor stands on.</summary>
		public int Cursor { get { return pos; } }

		public void MoveTo(int cursor) { pos = cursor; }

		public bool LocateEx(string column, string value)
		{
			return LocateEx(new string[] { column }, new string[] { value });
		}

		public int GetOrdinal(string column)
		{
			return dt.Columns.IndexOf(column);
		}

		public object this[int column]
		{
			get { return this[dt.Columns[column].ColumnName]; }
			set { this[dt.Columns[column].ColumnName] = value; }
		}

		public object GetValue(string column)
		{
			return this[column];
		}

		public string GetString(int column)
		{
			return Text(this[column]);
		}

		public int GetInt32(int column)
		{
			object v = this[column];
			return v == null ? 0 : Convert.ToInt32(v);
		}

		/// <summary>The current row was added and is not written yet.</summary>
		public bool IsNew()
		{
			DataRow r = Current;
			return r != null && r.RowState == DataRowState.Added;
		}

		public bool IsTableModified()
		{
			if (deleted.Count > 0)
				return true;
			foreach (DataRow r in rows)
				if (r.RowState != DataRowState.Unchanged)
					return true;
			return false;
		}

		private bool IsOwnColumn(DataColumn c)
		{
			foreach (ColumnDescriptor cd in columns)
				if (cd.Name == c.ColumnName)
					return true;
			return false;
		}

		/// <summary>The value of a row's column as it was read (DBNull for NULL).</summary>
		public object this[int row, int column]
		{
			get { return rows[row][column]; }
		}

		/// <summary>The value of a row's column as it was read (DBNull for NULL).</summary>
		public object this[int row, string column]
		{
			get { return rows[row][column]; }
		}

		public object this[string column]
		{
			get { DataRow r = Current; return r == null || r[column] is DBNull ? null : r[column]; }
			set { Current[column] = value ?? DBNull.Value; }
		}

		public string GetString(string column)
		{
			return Text(this[column]);
		}

		public int GetInt32(string column)
		{
			object v = this[column];
			return v == null ? 0 : Convert.ToInt32(v);
		}

		public bool GetBoolean(string column)
		{
			object v = this[column];
			return v != null && Convert.ToBoolean(v);
		}

		public decimal GetDecimal(string column)
		{
			object v = this[column];
			return v == null ? 0m : Convert.ToDecimal(v);
		}

		/// <summary>The column's time; DateTime.MinValue where it is empty.</summary>
		public DateTime GetDateTime(string column)
		{
			object v = this[column];
			return v == null ? DateTime.MinValue : Convert.ToDateTime(v);
		}

		/// <summary>The column's date, or null where it is empty.</summary>
		public FenvitoDate GetFenvitoDate(string column)
		{
			object v = this[column];
			return v == null ? null : new FenvitoDate(Convert.ToDateTime(v));
		}

		/// <summary>Appends an empty row and moves to it.</summary>
		public void AddRow()
		{
			DataRow r = dt.NewRow();
			dt.Rows.Add(r);
			rows.Add(r);
			pos = rows.Count - 1;
		}

		/// <summary>Removes the current row; the cursor stays at its place, or on the new last row.</summary>
		public void DeleteRow()
		{
			DataRow r = Current;
			if (r == null)
				return;
			rows.RemoveAt(pos);
			if (r.RowState == DataRowState.Added)
				dt.Rows.Remove(r);
			else
				deleted.Add(r);
			if (pos >= rows.Count)
				pos = rows.Count - 1;
		}

		private string KeyCondition(DataRow r, List<Parameter> param)
		{
			string cond = "";
			foreach (string k in keys)
			{
				cond += (cond == "" ? "`" : " AND `") + k + "`=@k_" + k;
				param.Add(new Parameter("k_" + k, r[k, r.RowState == DataRowState.Added ? DataRowVersion.Current : DataRowVersion.Original]));
			}
			return cond;
		}

		/// <summary>Writes deleted, changed and new rows back to the table by their key columns.</summary>
		public bool Update()
		{
			foreach (DataRow r in deleted)
			{
				List<Parameter> param = new List<Parameter>();
				string cond = KeyCondition(r, param);
				dbc.nonquery("DELETE FROM " + table + " WHERE " + cond, param.ToArray());
			}
			deleted.Clear();
			foreach (DataRow r in rows)
			{
				if (r.RowState == DataRowState.Unchanged)
					continue;
				List<Parameter> values = new List<Parameter>();
				foreach (DataColumn c in dt.Columns)
					if (IsOwnColumn(c))
						continue;
					else if (r.RowState == DataRowState.Added ? !(r[c] is DBNull)
						: !Equals(r[c, DataRowVersion.Original], r[c, DataRowVersion.Current]))
						values.Add(new Parameter(c.ColumnName, r[c]));
				if (r.RowState == DataRowState.Added && keys.Length == 1 && r[keys[0]] is DBNull)
					r[keys[0]] = dbc.InsertValues_ID(table, values.ToArray());
				else if (r.RowState == DataRowState.Added)
					dbc.InsertValues(table, values.ToArray());
				else if (values.Count > 0)
				{
					string set = "";
					foreach (Parameter p in values)
						set += (set == "" ? "`" : ",`") + p.Name + "`=@" + p.Name;
					string cond = KeyCondition(r, values);
					dbc.nonquery("UPDATE " + table + " SET " + set + " WHERE " + cond, values.ToArray());
				}
			}
			dt.AcceptChanges();
			return true;
		}

		/// <summary>Loads the rows anew from the database.</summary>
		public void Resync()
		{
			Load(dbc.Fill(sql));
		}
	}
}
