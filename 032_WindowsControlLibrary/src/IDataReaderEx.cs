using System;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A forward-only query result whose columns are read by name.
	/// </summary>
	public interface IDataReaderEx : IDisposable
	{
		bool Read();
		object this[string name] { get; }
		int GetInt32(string name);
		bool GetBoolean(string name);
		decimal GetDecimal(string name);
		string GetString(string name);
		DateTime GetDateTime(string name);
	}
}
