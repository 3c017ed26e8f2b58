namespace WindowsControlLibrary
{
	/// <summary>The progress window shown from a background thread during long work.</summary>
	public static class ProgressDialogAsync
	{
		/// <summary>Ends the thread that shows the progress window.</summary>
		public static void KillProgressbarThread()
		{
		}

		public static void DisposeProgressbar()
		{
		}
	}
}
