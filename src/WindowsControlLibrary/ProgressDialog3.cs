using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A small progress window: a bar up to a maximum, the current step in its caption.
	/// </summary>
	public class ProgressDialog3 : Form
	{
		private readonly ProgressBar progress = new ProgressBar();

		public ProgressDialog3()
		{
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			StartPosition = FormStartPosition.CenterScreen;
			ShowInTaskbar = false;
			ClientSize = new System.Drawing.Size(360, 40);
			progress.SetBounds(10, 10, 340, 20);
			Controls.Add(progress);
		}

		/// <summary>The bar itself (callers save and restore its range).</summary>
		public ProgressBar ProgressBar
		{
			get { return progress; }
		}

		/// <summary>Whether the window offers to cancel; the window has no cancel button, so it only keeps the setting.</summary>
		public bool ShowCancelButton { get; set; }

		/// <summary>Sets the bar to the value, within its range.</summary>
		public void SetValue(int wert)
		{
			progress.Value = Math.Max(progress.Minimum, Math.Min(progress.Maximum, wert));
			Application.DoEvents();
		}

		public void SetMaximum(int maximum)
		{
			progress.Maximum = Math.Max(0, maximum);
		}

		public void SetMinimum(int minimum)
		{
			progress.Minimum = Math.Max(0, minimum);
		}

		/// <summary>The steps PerformStep moves the bar on.</summary>
		public void SetStep(int schritt)
		{
			progress.Step = schritt;
		}

		public void PerformStep()
		{
			Increment(progress.Step);
		}

		/// <summary>Moves the bar on, not past its end.</summary>
		public void Increment(int schritte)
		{
			progress.Value = Math.Min(progress.Maximum, progress.Value + schritte);
			Application.DoEvents();
		}

		/// <summary>The user closed the window while the work was running: the work stops after its current step.</summary>
		public bool Aborted { get; private set; }

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing && DialogResult == DialogResult.None)
				Aborted = true;
			base.OnFormClosing(e);
		}

		/// <summary>Closes the window; with ergebnis its dialog result is OK, else Cancel.</summary>
		public void CloseDialog(bool ergebnis)
		{
			DialogResult = ergebnis ? DialogResult.OK : DialogResult.Cancel;
			Close();
		}
	}
}
