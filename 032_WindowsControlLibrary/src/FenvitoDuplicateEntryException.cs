using System;

namespace WindowsControlLibrary
{
	/// <summary>A record with the same unique key already exists.</summary>
	public class FenvitoDuplicateEntryException : ApplicationException
	{
		public FenvitoDuplicateEntryException(string message) : base(message)
		{
		}
	}
}
