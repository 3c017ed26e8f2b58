using System;

namespace WindowsControlLibrary
{
	/// <summary>The record asked for does not exist (the message says which).</summary>
	public class FenvitoRecordNotFoundException : ApplicationException
	{
		public FenvitoRecordNotFoundException(string message) : base(message)
		{
		}
	}
}
