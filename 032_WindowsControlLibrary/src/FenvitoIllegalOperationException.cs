using System;

namespace WindowsControlLibrary
{
	/// <summary>The operation is not allowed for this record.</summary>
	public class FenvitoIllegalOperationException : ApplicationException
	{
		public FenvitoIllegalOperationException() : base("Diese Operation ist nicht erlaubt.")
		{
		}
	}
}
