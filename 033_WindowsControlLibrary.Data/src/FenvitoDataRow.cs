using System;
using System.Data;

namespace WindowsControlLibrary.Data
{
	/// <summary>One row of a FenvitoDataTable, as its enumeration hands it out.</summary>
	public class FenvitoDataRow
	{
		private readonly DataRow row;

		public FenvitoDataRow(DataRow row)
		{
			this.row = row;
		}

		/// <summary>The position of the column "object", which keeps the object built of the row.</summary>
		public int ObjektIndex
		{
			get { return row.Table.Columns.IndexOf("object"); }
		}

		/// <summary>The column at this position; null where it is empty.</summary>
		public object this[int column]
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
