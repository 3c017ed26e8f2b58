using System;

namespace WindowsControlLibrary
{
	/// <summary>
	/// The table was not locked as the operation needs.
	/// </summary>
	public class FenvitoTableNotLockedException : ApplicationException
	{
		public FenvitoTableNotLockedException() : base()
		{
		}

		public FenvitoTableNotLockedException(string message) : base(message)
		{
		}

		public FenvitoTableNotLockedException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
