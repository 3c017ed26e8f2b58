using System;

namespace WindowsControlLibrary
{
	/// <summary>Frees unused memory and handles at once.</summary>
	public static class GC_Support
	{
		public static void ForceGC()
		{
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();
		}
	}
}
