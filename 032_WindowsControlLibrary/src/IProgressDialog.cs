namespace WindowsControlLibrary
{
	/// <summary>What a job running under a progress dialog reports to it.</summary>
	public interface IProgressDialog
	{
		/// <summary>Advances the bar by <paramref name="steps"/>.</summary>
		void Increment(int steps);

		/// <summary>Closes the dialog; <paramref name="abgebrochen"/> tells whether the job was cancelled.</summary>
		void CloseDialog(bool abgebrochen);
	}
}
