using System;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A result read row by row whose columns are read by name.
	/// </summary>
	public interface IDataReaderEx : IDisposable, WindowsControlLibrary.Data.IDataRecordEx
	{
		bool Read();
		object this[string name] { get; }
		object this[int i] { get; }
		object GetValue(string name);
		string GetString(string name);
		char GetChar(string name);
		string GetString(int i);
		int GetInt32(string name);
		int GetInt32(int i);
		void Close();

		bool GetBoolean(string name);
		decimal GetDecimal(string name);
		DateTime GetDateTime(string name);
		long GetInt64(string name);
		FenvitoDate GetFenvitoDate(string name);
		/// <summary>Number of rows of the whole result.</summary>
		int Rows { get; }
		System.IO.MemoryStream GetStream(string name);
		int GetNullsafeInt(string name);
		decimal GetNullsafeDecimal(string name);
		short GetInt16(string name);
		byte GetByte(string name);
		string GetNullsafeString(string name);
		string GetNullsafeString(int i);
		decimal GetDecimal(int i);
		bool IsDBNull(string name);
	}
}
