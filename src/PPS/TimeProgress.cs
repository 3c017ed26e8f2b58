using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace PPS
{
	/// <summary>
	/// A progress window for long runs: a description, a detail line, a bar over a range and the
	/// time spent and left; with abbrechbar it offers a cancel button that sets IsAborting.
	/// </summary>
	public class TimeProgress : Form
	{
		private readonly Label lbDescription = new Label();
		private readonly Label lbDetail = new Label();
		private readonly Label lbZeit = new Label();
		private readonly ProgressBar progress = new ProgressBar();
		private readonly Button buAbbrechen = new Button();
		private readonly Stopwatch uhr = Stopwatch.StartNew();
		private readonly bool zeitAnzeigen;
		private bool aborting;

		public TimeProgress(bool abbrechbar, bool zeitAnzeigen, bool modal)
		{
			this.zeitAnzeigen = zeitAnzeigen;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			ControlBox = false;
			ShowInTaskbar = false;
			ClientSize = new System.Drawing.Size(400, 130);
			lbDescription.SetBounds(10, 10, 380, 20);
			lbDetail.SetBounds(10, 32, 380, 20);
			progress.SetBounds(10, 56, 380, 20);
			lbZeit.SetBounds(10, 80, 280, 20);
			buAbbrechen.SetBounds(300, 96, 90, 26);
			buAbbrechen.Text = Fenvito.Globalization.Sprachtools.Translate("Abbrechen");
			buAbbrechen.Visible = abbrechbar;
			buAbbrechen.Click += delegate { aborting = true; };
			Controls.AddRange(new Control[] { lbDescription, lbDetail, progress, lbZeit, buAbbrechen });
		}

		/// <summary>The user has asked to cancel the run.</summary>
		public bool IsAborting { get { return aborting; } }

		public void SetDescription(string text)
		{
			lbDescription.Text = text;
		}

		public void SetDetailDescription(string text)
		{
			lbDetail.Text = text;
		}

		public void SetRange(int min, int max)
		{
			progress.Minimum = min;
			progress.Maximum = Math.Max(min, max);
			progress.Value = min;
		}

		/// <summary>Moves the bar on (not past its end) and updates the time left.</summary>
		public void Increment(int schritte)
		{
			progress.Value = Math.Min(progress.Maximum, progress.Value + schritte);
			if (zeitAnzeigen && progress.Value > progress.Minimum)
			{
				double jeSchritt = uhr.Elapsed.TotalSeconds / (progress.Value - progress.Minimum);
				TimeSpan rest = TimeSpan.FromSeconds(jeSchritt * (progress.Maximum - progress.Value));
				lbZeit.Text = Fenvito.Globalization.Sprachtools.Translate("Restzeit: {0}", rest.ToString(@"hh\:mm\:ss"));
			}
			Application.DoEvents();
		}
	}
}
