namespace WindowsControlLibrary
{
	/// <summary>
	/// Switches the program's background timers off while a long database job runs, and on again.
	/// </summary>
	public static class TimerThreadManager
	{
		private static int disabled;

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
