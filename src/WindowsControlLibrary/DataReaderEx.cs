using System;
using System.Data.Common;
using WindowsControlLibrary.Data;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A forward-only result whose columns are read by name or position.
	/// </summary>
	public class DataReaderEx : DataRecordEx, IDataReaderEx, IDataRecordEx, IDisposable
	{
		private readonly DbDataReader reader;

		public DataReaderEx(DbDataReader reader) : base(reader)
		{
			this.reader = reader;
		}

		/// <summary>A result read at once, which knows how many rows it has.</summary>
		public DataReaderEx(System.Data.DataTable table) : this(table.CreateDataReader())
		{
			rows = table.Rows.Count;
		}

		private readonly int rows;

		/// <summary>The number of rows of the result.</summary>
		public int Rows { get { return rows; } }

		public object this[int i]
		{
			get { return reader[i]; }
		}

		public string GetString(int i)
		{
			return reader.IsDBNull(i) ? null : Convert.ToString(reader.GetValue(i));
		}

		/// <summary>A blob column to read from; NULL gives an empty stream.</summary>
		public System.IO.MemoryStream GetStream(string name)
		{
			object v = reader[name];
			byte[] data = v is byte[] ? (byte[])v : v is DBNull ? new byte[0] : System.Text.Encoding.GetEncoding(1252).GetBytes(Convert.ToString(v));
			return new System.IO.MemoryStream(data);
		}

		public int GetInt32(int i)
		{
			object v = reader.GetValue(i);
			return v is DBNull ? 0 : Convert.ToInt32(v);
		}

		public short GetInt16(string name)
		{
			object v = reader[name];
			return v is DBNull ? (short)0 : Convert.ToInt16(v);
		}

		public byte GetByte(string name)
		{
			object v = reader[name];
			return v is DBNull ? (byte)0 : Convert.ToByte(v);
		}

		/// <summary>A binary column's bytes; null where it is NULL.</summary>
		public byte[] GetArray(int i)
		{
			object v = reader.GetValue(i);
			return v is DBNull ? null : v as byte[] ?? System.Text.Encoding.GetEncoding(1252).GetBytes(Convert.ToString(v));
		}

		public bool Read()
		{
			return reader.Read();
		}

		public int FieldCount { get { return reader.FieldCount; } }

		public object GetValue(int i)
		{
			return reader.GetValue(i);
		}

		public object this[string name]
		{
			get { return reader[name]; }
		}

		/// <summary>The column as a number; NULL gives 0.</summary>
		/// <summary>The first character of a text column (a one-letter status); NULL or empty gives '\0'.</summary>
		public char GetChar(string name)
		{
			object v = reader[name];
			string t = v is DBNull ? "" : Convert.ToString(v);
			return t.Length == 0 ? '\0' : t[0];
		}

		public int GetInt32(string name)
		{
			object v = reader[name];
			return v is DBNull ? 0 : Convert.ToInt32(v);
		}

		public bool GetBoolean(string name)
		{
			object v = reader[name];
			return !(v is DBNull) && Convert.ToBoolean(v);
		}

		public decimal GetDecimal(string name)
		{
			object v = reader[name];
			return v is DBNull ? 0m : Convert.ToDecimal(v);
		}

		public DateTime GetDateTime(string name)
		{
			object v = reader[name];
			return v is DBNull ? DateTime.MinValue : Convert.ToDateTime(v);
		}

		public long GetInt64(string name)
		{
			object v = reader[name];
			return v is DBNull ? 0L : Convert.ToInt64(v);
		}

		public string GetName(int i)
		{
			return reader.GetName(i);
		}

		/// <summary>A date column; NULL gives null.</summary>
		/// <summary>The text of the column; NULL gives "".</summary>
		public string GetNullsafeString(string name)
		{
			return GetString(name);
		}

		public FenvitoDate GetFenvitoDate(string name)
		{
			return GetFenvitoDate(reader.GetOrdinal(name));
		}

		/// <summary>The date of the column; null where it is NULL. A time (a TIME value, which the driver gives as a TimeSpan) is that time of day on the first day.</summary>
		public FenvitoDate GetFenvitoDate(int i)
		{
			object v = reader.GetValue(i);
			return reader.IsDBNull(i) ? null : new FenvitoDate(v is TimeSpan ? DateTime.MinValue + (TimeSpan)v : Convert.ToDateTime(v));
		}

		/// <summary>The column as a number; 0 for NULL.</summary>
		/// <summary>The decimal of the column; 0 where it is NULL.</summary>
		public decimal GetNullsafeDecimal(string name)
		{
			return GetDecimal(name);
		}

		public int GetNullsafeInt(string name)
		{
			object v = reader[name];
			return v == null || v is DBNull ? 0 : Convert.ToInt32(v);
		}

		/// <summary>Whether the column is NULL.</summary>
		public bool IsDBNull(string name)
		{
			return reader.IsDBNull(reader.GetOrdinal(name));
		}

		public string GetNullsafeString(int i)
		{
			return reader.IsDBNull(i) ? "" : Convert.ToString(reader.GetValue(i));
		}

		public decimal GetDecimal(int i)
		{
			return reader.IsDBNull(i) ? 0 : Convert.ToDecimal(reader.GetValue(i));
		}

		public DateTime GetDateTime(int i)
		{
			return Convert.ToDateTime(reader.GetValue(i));
		}

		public void Close()
		{
			reader.Close();
		}

		public void Dispose()
		{
			reader.Dispose();
		}
	}
}
