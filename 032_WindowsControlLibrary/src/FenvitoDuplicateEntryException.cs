using System;

namespace WindowsControlLibrary
{
	/// <summary>A row could not be written because its key is already taken (MySQL error 1062).</summary>
	public class FenvitoDuplicateEntryException : ApplicationException
	{
		public FenvitoDuplicateEntryException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
