using System;

namespace WindowsControlLibrary
{
	/// <summary>Handed to the job a progress dialog starts: the dialog to report to.</summary>
	public class ProgressDialogStartEvent : EventArgs
	{
		public readonly IProgressDialog IProgressDialog;

		public ProgressDialogStartEvent(IProgressDialog dialog)
		{
			IProgressDialog = dialog;
		}
	}
}
