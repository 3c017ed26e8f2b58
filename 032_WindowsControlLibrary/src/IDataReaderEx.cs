using System;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A forward-only result whose columns are read by name or position.
	/// </summary>
	public interface IDataReaderEx : IDisposable
	{
		bool Read();

		object this[string name] { get; }

		int GetInt32(string name);

		int GetNullsafeInt(string name);
	}
}
