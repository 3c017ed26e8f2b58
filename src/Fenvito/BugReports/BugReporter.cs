using System;

namespace Fenvito.BugReports
{
	/// <summary>Puts the facts of a fault into text for a fault report.</summary>
	public static class BugReporter
	{
		/// <summary>Type, message and stack of the exception and of its inner exceptions.</summary>
		public static string GetExceptionInfo(Exception ex)
		{
			return ex == null ? "" : ex.ToString();
		}
	}
}
