using System;

namespace WindowsControlLibrary
{
	/// <summary>
	/// An operation the record does not allow (e.g. deleting a settings record).
	/// </summary>
	public class FenvitoIllegalOperationException : ApplicationException
	{
		public FenvitoIllegalOperationException()
			: base(Fenvito.Globalization.Sprachtools.Translate("Diese Operation ist nicht zulässig."))
		{
		}
	}
}
