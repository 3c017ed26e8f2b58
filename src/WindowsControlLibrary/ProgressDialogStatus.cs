namespace WindowsControlLibrary
{
	/// <summary>The state of the progress window (ProgressDialogAsync.Status).</summary>
	public enum ProgressDialogStatus
	{
		/// <summary>No progress window.</summary>
		Stopped,
		/// <summary>The window is made but not shown (not shown yet, or hidden while a dialog of the job is open).</summary>
		dialogCreate,
		/// <summary>The window is shown.</summary>
		Running
	}
}
