using System;

namespace WindowsControlLibrary
{
	/// <summary>
	/// An operation the user may not do with the data as it stands (the message says why).
	/// </summary>
	public class FenvitoIllegalOperationException : ApplicationException
	{
		public FenvitoIllegalOperationException(string message) : base(message)
		{
		}

		public FenvitoIllegalOperationException()
			: base(Fenvito.Globalization.Sprachtools.Translate("Diese Operation ist nicht zulässig."))
		{
		}
	}
}
