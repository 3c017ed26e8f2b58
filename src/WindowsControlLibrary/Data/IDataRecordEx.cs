namespace WindowsControlLibrary.Data
{
	/// <summary>The current row of a result, its columns read by name (a DataReaderEx cast to it).</summary>
	public interface IDataRecordEx
	{
		string GetString(string name);
		int GetInt32(string name);
		short GetInt16(string name);
		int GetNullsafeInt(string name);
		string GetNullsafeString(string name);
		bool IsDBNull(string name);
	}
}
