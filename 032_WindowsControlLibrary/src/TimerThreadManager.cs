using System;

namespace WindowsControlLibrary
{
	/// <summary>Switches the program's background timers off and on (e.g. while a tenant is changed).</summary>
	public static class TimerThreadManager
	{
		private static bool enabled = true;

		public static bool TimerIsEnabled { get { return enabled; } }

		public static void DisableTimer()
		{
			enabled = false;
		}

		public static void EnableTimer()
		{
			enabled = true;
		}
	}
}
