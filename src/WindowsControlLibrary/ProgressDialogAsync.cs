using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A progress window shown beside a long job of the window that starts it; the job runs on
	/// the caller's thread and closes it when done.
	/// </summary>
	public static class ProgressDialogAsync
	{
		private static Form fenster;

		/// <summary>Whether a progress window exists and is shown.</summary>
		public static ProgressDialogStatus Status
		{
			get
			{
				if (fenster == null)
					return ProgressDialogStatus.Stopped;
				return fenster.Visible ? ProgressDialogStatus.Running : ProgressDialogStatus.dialogCreate;
			}
		}

		public static void StartProgressbar(Form owner, string text)
		{
			DisposeProgressbar();
			fenster = new Form();
			fenster.Text = text;
			fenster.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			fenster.StartPosition = FormStartPosition.CenterParent;
			fenster.ShowInTaskbar = false;
			fenster.ClientSize = new System.Drawing.Size(300, 40);
			ProgressBar bar = new ProgressBar();
			bar.Style = ProgressBarStyle.Marquee;
			bar.SetBounds(10, 10, 280, 20);
			fenster.Controls.Add(bar);
			if (owner != null && owner.Visible)
				fenster.Show(owner);
		}

		/// <summary>Ends the progress window (shown from the window's thread here, so there is no thread of its own to end).</summary>
		public static void KillProgressbarThread()
		{
			DisposeProgressbar();
		}

		/// <summary>Hides the progress window while a dialog of the job is shown.</summary>
		public static Form SuspendProgressbar()
		{
			if (fenster != null)
				fenster.Hide();
			return fenster;
		}

		/// <summary>Shows the progress window again after SuspendProgressbar (owner: the window it belongs to, null: as before).</summary>
		public static void ResumeProgressbar(Form owner)
		{
			ResumeProgressbar();
		}

		/// <summary>ResumeProgressbar with a new text.</summary>
		public static void ResumeProgressbar(Form owner, string text)
		{
			if (fenster != null)
				fenster.Text = text;
			ResumeProgressbar();
		}

		/// <summary>Shows the progress window again after SuspendProgressbar.</summary>
		public static void ResumeProgressbar()
		{
			if (fenster != null && fenster.Owner != null)
				fenster.Show();
		}

		public static void DisposeProgressbar()
		{
			if (fenster != null)
			{
				Control fokus = fenster.Owner;
				fenster.Dispose();
				fenster = null;
				// The window it was shown for gets the focus back, in the control it was in (as Windows does when an owned window closes).
				fokus = FenvitoBaseForm.FokussiertesFeld(fokus);
				if (fokus != null)
					fokus.Focus();
			}
		}
	}
}
