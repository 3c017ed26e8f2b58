using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Mandanten
{
	/// <summary>
	/// A small borderless "please wait" window with a message. It refuses to close while
	/// bDenyClosing is set; callers clear it before Close. timer1 lets the window repaint while the
	/// caller blocks.
	/// </summary>
	public class warteWin : Form
	{
		public bool bDenyClosing = true;
		public Timer timer1;
		/// <summary>The progress a caller shows below the message.</summary>
		public ProgressBar progressBar1;
		private Label label1;

		public warteWin(string text) : this(text, true)
		{
		}

		public warteWin(string text, bool bDenyClosing)
		{
			this.bDenyClosing = bDenyClosing;
			timer1 = new Timer();
			timer1.Interval = 100;
			timer1.Tick += delegate { label1.Refresh(); };
			label1 = new Label();
			label1.Dock = DockStyle.Fill;
			label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			label1.Text = Fenvito.Globalization.Sprachtools.Translate(text);
			Controls.Add(label1);
			progressBar1 = new ProgressBar();
			progressBar1.Dock = DockStyle.Bottom;
			progressBar1.Height = 16;
			Controls.Add(progressBar1);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			ControlBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Width = 320;
			Height = 90;
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			if (bDenyClosing)
				e.Cancel = true;
			else
				timer1.Stop();
			base.OnClosing(e);
		}
	}
}
