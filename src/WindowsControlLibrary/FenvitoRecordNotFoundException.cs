using System;

namespace WindowsControlLibrary
{
	/// <summary>The record asked for is not in the database.</summary>
	public class FenvitoRecordNotFoundException : ApplicationException
	{
		public FenvitoRecordNotFoundException()
		{
		}

		public FenvitoRecordNotFoundException(string message) : base(message)
		{
		}
	}
}
