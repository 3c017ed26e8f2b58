using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A progress window for work done on another thread: the worker sets the range, the texts and
	/// the progress and closes it; ShowProgressDialog shows it modally until then.
	/// </summary>
	public class TimeProgressDialog : Form
	{
		private readonly Label lbDescription = new Label();
		private readonly Label lbDetail = new Label();
		private readonly ProgressBar progress = new ProgressBar();

		/// <summary>The flags choose cancel button, time display and detail line of the original library; they do not change this window.</summary>
		public TimeProgressDialog(bool abbrechbar, bool zeitAnzeigen, bool detailAnzeigen)
		{
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			StartPosition = FormStartPosition.CenterScreen;
			ShowInTaskbar = false;
			ClientSize = new System.Drawing.Size(400, 80);
			lbDescription.SetBounds(10, 5, 380, 18);
			lbDetail.SetBounds(10, 25, 380, 18);
			progress.SetBounds(10, 50, 380, 20);
			Controls.Add(lbDescription);
			Controls.Add(lbDetail);
			Controls.Add(progress);
		}

		/// <summary>
		/// hatFenster: the window has its handle (from ShowDialog on until it ends), set on the
		/// window's thread; schließen: the worker asked to close it. Both under sperre, so that a
		/// close asked for before the window has its handle is done once it has it.
		/// </summary>
		private readonly object sperre = new object();
		private bool hatFenster, schließen;

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			lock (sperre)
			{
				hatFenster = true;
				if (schließen)
					BeginInvoke(new Action(Schließen));
			}
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			lock (sperre)
				hatFenster = false;
			base.OnHandleDestroyed(e);
		}

		/// <summary>On the window's thread, in order, while the window has its handle; before (and after) at once.</summary>
		private void Invoke(Action a)
		{
			lock (sperre)
			{
				if (hatFenster)
					BeginInvoke(a);
				else
					a();
			}
		}

		/// <summary>The user closed the window before the worker finished, or the worker gave up (the work should stop).</summary>
		public bool IsAborting { get; set; }

		private bool schließtSelbst;

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (!schließtSelbst && e.CloseReason == CloseReason.UserClosing)
				IsAborting = true;
			base.OnFormClosing(e);
		}

		public void ShowProgressDialog()
		{
			ShowDialog();
		}

		public void SetDescription(string text)
		{
			Invoke(() => lbDescription.Text = text);
		}

		public void SetDetailDescription(string text)
		{
			Invoke(() => lbDetail.Text = text);
		}

		public void SetRange(int von, int bis)
		{
			Invoke(() => { progress.Minimum = von; progress.Maximum = Math.Max(von, bis); });
		}

		/// <summary>Moves the bar on, not past its end.</summary>
		public void Increment(int schritte)
		{
			Invoke(() => progress.Value = Math.Min(progress.Maximum, progress.Value + schritte));
		}

		/// <summary>Closes the window (from the worker's thread too): on the window's thread, once it is shown.</summary>
		public void CloseProgressDialog()
		{
			lock (sperre)
			{
				schließen = true;
				if (hatFenster)
					BeginInvoke(new Action(Schließen));
			}
		}

		private void Schließen()
		{
			schließtSelbst = true;
			Close();
		}
	}
}
