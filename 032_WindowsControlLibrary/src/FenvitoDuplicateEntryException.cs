using System;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A row with this key exists already.
	/// </summary>
	public class FenvitoDuplicateEntryException : ApplicationException
	{
		public FenvitoDuplicateEntryException() : base()
		{
		}

		public FenvitoDuplicateEntryException(string message) : base(message)
		{
		}

		public FenvitoDuplicateEntryException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
