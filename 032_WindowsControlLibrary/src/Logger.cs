using System;
using System.Diagnostics;

namespace WindowsControlLibrary
{
	/// <summary>The program's trace log.</summary>
	public static class Logger
	{
		public static void Log(string text, bool error)
		{
			Trace.WriteLine((error ? "ERROR " : "") + DateTime.Now.ToString("s") + " " + text);
		}
	}
}
