using System;
using System.Diagnostics;

namespace Fenvito
{
	/// <summary>
	/// Writes errors the program catches and carries on from to the trace output.
	/// </summary>
	public class Logger
	{
		public static void Log(Exception e)
		{
			Trace.WriteLine(DateTime.Now + " " + e);
		}

		public static void Log(string text, bool fehler)
		{
			Trace.WriteLine(DateTime.Now + (fehler ? " Fehler: " : " ") + text);
		}
	}
}
