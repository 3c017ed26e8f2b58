using System;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A record with the same key is in the database already.
	/// </summary>
	public class FenvitoDuplicateEntryException : ApplicationException
	{
		public FenvitoDuplicateEntryException(string message) : base(message)
		{
		}
	}
}
