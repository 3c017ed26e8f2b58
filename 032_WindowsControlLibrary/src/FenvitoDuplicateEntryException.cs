using System;

namespace WindowsControlLibrary
{
	/// <summary>A record with this key exists already (a unique index refused the insert or update).</summary>
	public class FenvitoDuplicateEntryException : ApplicationException
	{
		public FenvitoDuplicateEntryException(string message) : base(message)
		{
		}
	}
}
