using System;
using System.Data;
using System.Data.Common;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A forward-only result whose columns are read by name or position. The rows are fetched at
	/// once, so the connection is free again and Rows is known.
	/// </summary>
	public class DataReaderEx : IDataReaderEx
	{
		private readonly DataTable table = new DataTable();
		private readonly DbDataReader reader;

		public DataReaderEx(DbDataReader source)
		{
			using (source)
				table.Load(source);
			reader = table.CreateDataReader();
		}

		public bool Read()
		{
			return reader.Read();
		}

		/// <summary>The number of rows of the result.</summary>
		public int Rows { get { return table.Rows.Count; } }

		public int FieldCount { get { return reader.FieldCount; } }

		public object GetValue(int i)
		{
			return reader.GetValue(i);
		}

		private static string Text(object value)
		{
			return value == null || value is DBNull ? "" : Convert.ToString(value);
		}

		public string GetString(int i)
		{
			return Text(reader.GetValue(i));
		}

		public string GetString(string name)
		{
			return Text(reader[name]);
		}

		public int GetInt32(int i)
		{
			return Convert.ToInt32(reader.GetValue(i));
		}

		public int GetInt32(string name)
		{
			return Convert.ToInt32(reader[name]);
		}

		public decimal GetDecimal(string name)
		{
			object v = reader[name];
			return v is DBNull ? 0m : Convert.ToDecimal(v);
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
