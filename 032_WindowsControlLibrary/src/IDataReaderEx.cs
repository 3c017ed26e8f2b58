using System;

namespace WindowsControlLibrary
{
	/// <summary>A forward-only query result (see DataReaderEx).</summary>
	public interface IDataReaderEx : IDisposable
	{
		bool Read();
		int Rows { get; }
		string GetString(string name);
		int GetInt32(string name);
		decimal GetDecimal(string name);
	}
}
