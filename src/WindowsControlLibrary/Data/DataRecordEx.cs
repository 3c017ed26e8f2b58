using System;
using System.Data;

namespace WindowsControlLibrary.Data
{
	/// <summary>
	/// One row of a result whose columns are read by name or position.
	/// </summary>
	public class DataRecordEx
	{
		private IDataRecord record;

		public DataRecordEx(IDataRecord record)
		{
			this.record = record;
		}

		public object GetValue(int i)
		{
			return record.GetValue(i);
		}

		public object GetValue(string name)
		{
			return record[name];
		}

		/// <summary>The column as text; NULL gives "".</summary>
		public string GetString(string name)
		{
			object v = record[name];
			return v is DBNull ? "" : Convert.ToString(v);
		}

		public int GetInt32(string name)
		{
			return Convert.ToInt32(record[name]);
		}

		/// <summary>The column as text; NULL gives "".</summary>
		public string GetNullsafeString(string name)
		{
			return GetString(name);
		}

		/// <summary>The column as a date; NULL gives null.</summary>
		public FenvitoDate GetFenvitoDate(string name)
		{
			object v = record[name];
			return v is DBNull ? null : new FenvitoDate(Convert.ToDateTime(v));
		}

		public bool GetBoolean(string name)
		{
			object v = record[name];
			return !(v is DBNull) && Convert.ToBoolean(v);
		}

		public DateTime GetDateTime(string name)
		{
			return Convert.ToDateTime(record[name]);
		}

		public bool IsDBNull(string name)
		{
			return record[name] is DBNull;
		}

		/// <summary>The column as a number; NULL gives 0.</summary>
		public int GetNullsafeInt(string name)
		{
			object v = record[name];
			return v is DBNull ? 0 : Convert.ToInt32(v);
		}

		public decimal GetDecimal(string name)
		{
			object v = record[name];
			return v is DBNull ? 0m : Convert.ToDecimal(v);
		}
	}
}
