using System;
using System.Diagnostics;

namespace Fenvito
{
	/// <summary>Writes faults the program passes over to the trace output.</summary>
	public static class Logger
	{
		public static void Log(Exception e)
		{
			Trace.WriteLine(e);
		}
	}
}
