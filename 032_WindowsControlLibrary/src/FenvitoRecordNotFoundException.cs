using System;

namespace WindowsControlLibrary
{
	/// <summary>The record asked for does not exist.</summary>
	public class FenvitoRecordNotFoundException : ApplicationException
	{
		public FenvitoRecordNotFoundException(string message) : base(message)
		{
		}
	}
}
