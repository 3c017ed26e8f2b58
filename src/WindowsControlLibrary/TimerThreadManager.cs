namespace WindowsControlLibrary
{
	/// <summary>
	/// Switches the program's background timers off while a long database job runs, and on again.
	/// </summary>
	public static class TimerThreadManager
	{
		private static int disabled;

		/// <summary>No caller has switched the timers off.</summary>
		public static bool TimerIsEnabled { get { return disabled == 0; } }

		public static void DisableTimer()
		{
			disabled++;
		}

		public static void EnableTimer()
		{
			if (disabled > 0)
				disabled--;
		}
	}
}
