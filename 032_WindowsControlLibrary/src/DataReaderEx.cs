using System;
using System.Data.Common;
using WindowsControlLibrary.Data;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A forward-only result whose columns are read by name or position.
	/// </summary>
	public class DataReaderEx : DataRecordEx, IDataReaderEx, IDisposable
	{
		private readonly DbDataReader reader;

		public DataReaderEx(DbDataReader reader) : base(reader)
		{
			this.reader = reader;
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

		/// <summary>The column as a date; NULL gives null.</summary>
		public FenvitoDate GetFenvitoDate(string name)
		{
			object v = reader[name];
			return v is DBNull ? null : new FenvitoDate(Convert.ToDateTime(v));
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
