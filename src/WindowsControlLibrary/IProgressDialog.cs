namespace WindowsControlLibrary
{
	/// <summary>What a job running under a progress dialog reports to it.</summary>
	public interface IProgressDialog
	{
		/// <summary>Advances the bar by <paramref name="steps"/>.</summary>
		void Increment(int steps);

		/// <summary>Closes the dialog; <paramref name="abgebrochen"/> tells whether the job was cancelled.</summary>
		void CloseDialog(bool abgebrochen);

		/// <summary>Sets the number of steps of the whole job.</summary>
		void SetMaximum(int maximum);

		/// <summary>Shows a text above the bar.</summary>
		void SetText(string text);

		/// <summary>The user has cancelled the job.</summary>
		bool Aborted { get; }
	}
}
