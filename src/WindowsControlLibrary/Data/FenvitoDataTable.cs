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
	public class FenvitoDataTable : System.Collections.IEnumerable
	{
		private readonly DB_Connection dbc;
		private readonly string table;
		private string sql;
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

		/// <summary>A table with a single key column.</summary>
		public FenvitoDataTable(DB_Connection dbConn, string table, string query, ColumnDescriptor[] colDesk, string keyColumns)
			: this(dbConn, table, query, colDesk, new string[] { keyColumns })
		{
		}

		/// <summary>As the five-argument form; the flag is not used by this table.</summary>
		public FenvitoDataTable(DB_Connection dbc, string table, string sql, ColumnDescriptor[] columns, bool flag, string key)
			: this(dbc, table, sql, columns, new string[] { key })
		{
		}

		public FenvitoDataTable(DB_Connection dbc, string table, string sql, ColumnDescriptor[] columns, bool flag, string[] keys)
			: this(dbc, table, sql, columns, keys)
		{
		}

		/// <summary>The table rows are written to.</summary>
		public string TableName { get { return table; } }

		/// <summary>A new row whose key is 0 gets its key from the database (taken back by Update), as one whose key is empty; on unless a table sets it off.</summary>
		public bool AutoInc { get; set; } = true;

		/// <summary>A read-only result of a query.</summary>
		public FenvitoDataTable(DB_Connection dbc, string sql) : this(dbc, null, sql, null, (string[])null)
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

		/// <summary>The rows in their order, each as a FenvitoDataRow.</summary>
		public System.Collections.IEnumerator GetEnumerator()
		{
			foreach (DataRow r in rows.ToArray())
				if (r.RowState != DataRowState.Deleted)
					yield return new FenvitoDataRow(r, this);
		}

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

		/// <summary>Moves to the row at the position; false when there is none.</summary>
		public bool MoveTo(int cursor)
		{
			pos = cursor;
			return cursor >= 0 && cursor < RowCount;
		}

		/// <summary>The column at the position as text, "" for NULL.</summary>
		public string GetNullsafeString(int column)
		{
			return GetString(column) ?? "";
		}

		public byte GetByte(string column)
		{
			object v = this[column];
			return v == null || v is DBNull ? (byte)0 : Convert.ToByte(v);
		}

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

		/// <summary>The value in a row (by index) and column (by index), without moving the cursor.</summary>
		public object this[int row, int column]
		{
			get { object v = rows[row][column]; return v is DBNull ? null : v; }
			set { rows[row][column] = value ?? DBNull.Value; }
		}

		/// <summary>The value in a row (by index) and column (by name), without moving the cursor.</summary>
		public object this[int row, string column]
		{
			get { object v = rows[row][column]; return v is DBNull ? null : v; }
			set { rows[row][column] = value ?? DBNull.Value; }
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

		private HashSet<string> tabellenSpalten;

		/// <summary>
		/// A column that is not one of the target table's (one the table holds beside its query's,
		/// or a computed one of the query): it is not written back.
		/// </summary>
		private bool IsOwnColumn(DataColumn c)
		{
			if (tabellenSpalten == null)
			{
				tabellenSpalten = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
				foreach (object name in dbc.getSingleColumn("SHOW COLUMNS FROM " + table))
					tabellenSpalten.Add((string)name);
			}
			return !tabellenSpalten.Contains(c.ColumnName);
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

		public decimal GetDecimal(int column)
		{
			object v = this[column];
			return v == null ? 0m : Convert.ToDecimal(v);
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

		/// <summary>Appends an empty row, moves to it and returns it.</summary>
		public FenvitoDataRow AddDataRow()
		{
			AddRow();
			return new FenvitoDataRow(Current, this);
		}

		/// <summary>The current row; null before the first and after the last.</summary>
		public FenvitoDataRow CurrentDataRow
		{
			get { return Current == null ? null : new FenvitoDataRow(Current, this); }
		}

		/// <summary>The columns the table was built with (the "object" column and the like).</summary>
		public ColumnDescriptor[] Columns
		{
			get { return columns; }
		}

		/// <summary>Extra columns of the rows, for values shown with them but not stored (SetHilfsfelder adds them).</summary>
		public System.Collections.ArrayList Hilfsfelder { get; } = new System.Collections.ArrayList();

		/// <summary>Adds these columns to the rows; Update skips them (they are no columns of the table).</summary>
		public void SetHilfsfelder(System.Collections.ArrayList felder)
		{
			foreach (string feld in felder)
				if (!dt.Columns.Contains(feld))
					dt.Columns.Add(feld, typeof(object));
		}

		/// <summary>A flag of the original library's save diagnostics; Update does not read it.</summary>
		public bool Fehlerdiagnose_SpeichernErlauben { get; set; }

		/// <summary>The position of the row in the table; -1 if it is not in it.</summary>
		internal int IndexOf(DataRow r)
		{
			return rows.IndexOf(r);
		}

		/// <summary>Removes the row at this position (as DeleteRow on it).</summary>
		public void DeleteRow(int cursor)
		{
			if (MoveTo(cursor))
				DeleteRow();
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

		/// <summary>
		/// Writes deleted, changed and new rows back to the table by their key columns; a key that
		/// is already taken gives FenvitoDuplicateEntryException.
		/// </summary>
		public bool Update()
		{
			try
			{
				return UpdateRows();
			}
			catch (MySqlConnector.MySqlException ex) when (ex.ErrorCode == MySqlConnector.MySqlErrorCode.DuplicateKeyEntry)
			{
				throw new FenvitoDuplicateEntryException(ex.Message, ex);
			}
		}

		private bool UpdateRows()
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
				if (r.RowState == DataRowState.Deleted)
				{
					List<Parameter> param = new List<Parameter>();
					dbc.nonquery("DELETE FROM " + table + " WHERE " + KeyCondition(r, param), param.ToArray());
					continue;
				}
				List<Parameter> values = new List<Parameter>();
				foreach (DataColumn c in dt.Columns)
					if (IsOwnColumn(c))
						continue;
					else if (r.RowState == DataRowState.Added ? !(r[c] is DBNull)
						: !Equals(r[c, DataRowVersion.Original], r[c, DataRowVersion.Current]))
						values.Add(new Parameter(c.ColumnName, r[c]));
				if (r.RowState == DataRowState.Added && keys.Length == 1 && (r[keys[0]] is DBNull || AutoInc && Convert.ToInt64(r[keys[0]]) == 0))
				{
					values.RemoveAll(p => p.Name == keys[0]);
					r[keys[0]] = dbc.InsertValues_ID(table, values.ToArray());
				}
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
			rows.RemoveAll(r => r.RowState == DataRowState.Detached);
			return true;
		}

		public bool Update(bool transaktion)
		{
			return Update();
		}

		/// <summary>
		/// Writes the rows back; with TransMode.Transaction the caller has begun a transaction on
		/// the connection and the writes run inside it.
		/// </summary>
		public bool Update(TransMode mode)
		{
			return Update();
		}

		/// <summary>Loads the rows of another query of the same table.</summary>
		public void Resync(string sql)
		{
			this.sql = sql;
			Resync();
		}

		/// <summary>Drops all rows from the table in memory (nothing is deleted in the database).</summary>
		public void Clear()
		{
			dt.Rows.Clear();
			rows.Clear();
			deleted.Clear();
			pos = 0;
		}

		/// <summary>Marks every row for deletion at the next Update.</summary>
		public void DeleteAllRows()
		{
			pos = 0;
			while (rows.Count > 0)
				DeleteRow();
		}

		/// <summary>The number of columns changed in the current row (all set ones for a new row).</summary>
		public int ModifiedCols()
		{
			DataRow r = Current;
			if (r == null || r.RowState == DataRowState.Unchanged)
				return 0;
			int n = 0;
			foreach (DataColumn c in dt.Columns)
				if (r.RowState == DataRowState.Added ? !(r[c] is DBNull) : !Equals(r[c, DataRowVersion.Original], r[c, DataRowVersion.Current]))
					n++;
			return n;
		}

		/// <summary>A binary column's bytes; null where it is empty.</summary>
		public byte[] GetArray(string column)
		{
			object v = this[column];
			return v == null ? null : v as byte[] ?? System.Text.Encoding.GetEncoding(1252).GetBytes(Convert.ToString(v));
		}

		public byte[] GetArray(int column)
		{
			return GetArray(dt.Columns[column].ColumnName);
		}

		/// <summary>A binary column to read from; an empty one gives an empty stream.</summary>
		public System.IO.MemoryStream GetStream(string column)
		{
			return new System.IO.MemoryStream(GetArray(column) ?? new byte[0]);
		}

		/// <summary>
		/// As IDataRecord.GetBytes: copies up to length bytes from fieldOffset into buffer and returns
		/// how many; with a null buffer it returns the column's length.
		/// </summary>
		public long GetBytes(int column, long fieldOffset, byte[] buffer, int bufferOffset, int length)
		{
			byte[] data = GetArray(column) ?? new byte[0];
			if (buffer == null)
				return data.Length;
			int n = (int)Math.Max(0, Math.Min(length, data.Length - fieldOffset));
			Array.Copy(data, fieldOffset, buffer, bufferOffset, n);
			return n;
		}

		public bool GetBoolean(int column)
		{
			return GetBoolean(dt.Columns[column].ColumnName);
		}

		public DateTime GetDateTime(int column)
		{
			return GetDateTime(dt.Columns[column].ColumnName);
		}

		/// <summary>The column's number; 0 where it is empty.</summary>
		public int GetNullsafeInt(string column)
		{
			object v = this[column];
			return v == null ? 0 : Convert.ToInt32(v);
		}

		/// <summary>The column as text, "" for NULL.</summary>
		public string GetNullsafeString(string column)
		{
			return GetString(column) ?? "";
		}

		public short GetInt16(string column)
		{
			object v = this[column];
			return v == null ? (short)0 : Convert.ToInt16(v);
		}

		/// <summary>The column is NULL in the current row.</summary>
		public bool IsDBNull(string column)
		{
			return this[column] == null;
		}

		/// <summary>Loads the rows anew from the database.</summary>
		public void Resync()
		{
			Load(dbc.Fill(sql));
		}
	}
}
