using System;

namespace WindowsControlLibrary
{
	/// <summary>
	/// The record is still referenced (or references a missing record).
	/// </summary>
	public class FenvitoConstraintException : ApplicationException
	{
		public FenvitoConstraintException() : base()
		{
		}

		public FenvitoConstraintException(string message) : base(message)
		{
		}

		public FenvitoConstraintException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
