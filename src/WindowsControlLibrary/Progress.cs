using System;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A small window that shows how many of a number of steps are done.</summary>
	public class Progress : Form
	{
		private readonly ProgressBar bar = new ProgressBar();

		public Progress(int schritte)
		{
			bar.Maximum = Math.Max(1, schritte);
			bar.Dock = DockStyle.Fill;
			Controls.Add(bar);
			ClientSize = new Size(300, 24);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			StartPosition = FormStartPosition.CenterScreen;
			ControlBox = false;
		}

		/// <summary>One more step is done.</summary>
		public void Next()
		{
			if (bar.Value < bar.Maximum)
				bar.Value++;
			Refresh();
		}
	}
}
