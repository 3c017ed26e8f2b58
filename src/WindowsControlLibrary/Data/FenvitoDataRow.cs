using System;
using System.Data;

namespace WindowsControlLibrary.Data
{
	/// <summary>One row of a FenvitoDataTable, as its enumeration hands it out.</summary>
	public class FenvitoDataRow : DataRecord, IDataReaderEx
	{
		private readonly DataRow row;
		private readonly FenvitoDataTable table;

		public FenvitoDataRow(DataRow row)
		{
			this.row = row;
		}

		/// <summary>A row of this table (Table and Cursor work on it).</summary>
		public FenvitoDataRow(DataRow row, FenvitoDataTable table)
		{
			this.row = row;
			this.table = table;
		}

		/// <summary>The table the row belongs to.</summary>
		public FenvitoDataTable Table
		{
			get { return table; }
		}

		/// <summary>The row's position in its table.</summary>
		public int Cursor
		{
			get { return table.IndexOf(row); }
		}

		/// <summary>Added to the table and not stored yet.</summary>
		public bool IsNew
		{
			get { return row.RowState == DataRowState.Added; }
		}

		public bool IsDBNull(string column)
		{
			return this[column] == null;
		}

		public short GetInt16(string column)
		{
			object v = this[column];
			return v == null ? (short)0 : Convert.ToInt16(v);
		}

		// The row read like a reader standing on it (for LoadFields and the value readers).
		bool IDataReaderEx.Read() { return false; }
		object IDataReaderEx.this[string name] { get { return this[name]; } }
		public object GetValue(string name) { return this[name]; }
		char IDataReaderEx.GetChar(string name) { return GetString(name)[0]; }
		string IDataReaderEx.GetString(int i) { object v = this[i]; return v == null ? "" : Convert.ToString(v); }
		int IDataReaderEx.GetInt32(int i) { object v = this[i]; return v == null ? 0 : Convert.ToInt32(v); }
		void IDataReaderEx.Close() { }
		void IDisposable.Dispose() { }
		long IDataReaderEx.GetInt64(string name) { object v = this[name]; return v == null ? 0 : Convert.ToInt64(v); }
		int IDataReaderEx.Rows { get { return 1; } }
		System.IO.MemoryStream IDataReaderEx.GetStream(string name) { byte[] b = this[name] as byte[]; return b == null ? null : new System.IO.MemoryStream(b); }
		byte IDataReaderEx.GetByte(string name) { object v = this[name]; return v == null ? (byte)0 : Convert.ToByte(v); }
		public string GetNullsafeString(string name) { return GetString(name); }
		string IDataReaderEx.GetNullsafeString(int i) { object v = this[i]; return v == null ? "" : Convert.ToString(v); }
		decimal IDataReaderEx.GetDecimal(int i) { object v = this[i]; return v == null ? 0m : Convert.ToDecimal(v); }
		decimal IDataReaderEx.GetNullsafeDecimal(string name) { object v = this[name]; return v == null ? 0m : Convert.ToDecimal(v); }

		/// <summary>The position of the column "object", which keeps the object built of the row.</summary>
		public int ObjektIndex
		{
			get { return row.Table.Columns.IndexOf("object"); }
		}

		/// <summary>The column at this position; null where it is empty.</summary>
		public override object this[int column]
		{
			get { return row[column] is DBNull ? null : row[column]; }
			set { row[column] = value ?? DBNull.Value; }
		}

		public DateTime GetDateTime(string column)
		{
			return Convert.ToDateTime(this[column]);
		}

		public object this[string column]
		{
			get { return row[column] is DBNull ? null : row[column]; }
			set { row[column] = value ?? DBNull.Value; }
		}

		public string GetString(string column)
		{
			object v = this[column];
			return v == null ? "" : Convert.ToString(v);
		}

		public int GetInt32(string column)
		{
			object v = this[column];
			return v == null ? 0 : Convert.ToInt32(v);
		}

		/// <summary>The row has this column.</summary>
		public decimal GetDecimal(string column)
		{
			object v = this[column];
			return v == null ? 0m : Convert.ToDecimal(v);
		}

		/// <summary>The column's date, or null where it is empty.</summary>
		public FenvitoDate GetFenvitoDate(string column)
		{
			object v = this[column];
			return v == null ? null : new FenvitoDate(Convert.ToDateTime(v));
		}

		public bool HasColumn(string column)
		{
			return row.Table.Columns.Contains(column);
		}

		/// <summary>Marks a loaded row as new: the table's Update inserts it into its target table.</summary>
		public void SetAdded()
		{
			if (row.RowState == DataRowState.Unchanged)
				row.SetAdded();
		}

		/// <summary>Marks the row deleted: the table's Update deletes it from its target table.</summary>
		public void Delete()
		{
			row.Delete();
		}

		/// <summary>The column's number; 0 where it is empty.</summary>
		public int GetNullsafeInt(string column)
		{
			object v = this[column];
			return v == null ? 0 : Convert.ToInt32(v);
		}

		public bool GetBoolean(string column)
		{
			object v = this[column];
			return v != null && Convert.ToBoolean(v);
		}
	}
}
