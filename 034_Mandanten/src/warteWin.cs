using System;
using System.Drawing;
using System.Windows.Forms;

namespace Mandanten
{
	/// <summary>A small window that asks the user to wait, with a running progress bar.</summary>
	public class warteWin : Form
	{
		public ProgressBar progressBar1;
		public Timer timer1;
		/// <summary>While set, the user cannot close the window.</summary>
		public bool bDenyClosing = true;

		public warteWin(string text)
		{
			Label label = new Label();
			label.Text = text;
			label.Dock = DockStyle.Top;
			label.Height = 30;
			label.TextAlign = ContentAlignment.MiddleCenter;
			progressBar1 = new ProgressBar();
			progressBar1.Dock = DockStyle.Bottom;
			timer1 = new Timer();
			timer1.Interval = 100;
			timer1.Tick += delegate { progressBar1.Value = progressBar1.Value >= progressBar1.Maximum ? progressBar1.Minimum : progressBar1.Value + 1; };
			Controls.Add(label);
			Controls.Add(progressBar1);
			ClientSize = new Size(300, 60);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			StartPosition = FormStartPosition.CenterScreen;
			ControlBox = false;
			Text = "FENVITO";
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (bDenyClosing && e.CloseReason == CloseReason.UserClosing && Visible)
				e.Cancel = true;
			base.OnFormClosing(e);
		}
	}
}
