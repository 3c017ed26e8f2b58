using System;

namespace WindowsControlLibrary
{
	/// <summary>The database refused a change because other records refer to the record (foreign key).</summary>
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
