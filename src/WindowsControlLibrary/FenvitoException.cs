using System;

namespace WindowsControlLibrary
{
	/// <summary>A refusal of the program's own rules, shown to the user as a notice.</summary>
	public class FenvitoException : ApplicationException
	{
		public FenvitoException(string message) : base(message)
		{
		}
	}
}
