using System;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A write the database refused because the row's key is taken or the row is still referenced.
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
