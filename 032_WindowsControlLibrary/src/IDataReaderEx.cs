using System;

namespace WindowsControlLibrary
{
	/// <summary>A forward-only result whose columns are read by name.</summary>
	public interface IDataReaderEx : IDisposable
	{
		bool Read();
		string GetString(string name);
		int GetInt32(string name);
	}
}
