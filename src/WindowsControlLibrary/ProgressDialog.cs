using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A modal window with a progress bar; once shown it runs its StartThread job, which reports
	/// its steps and closes the window when it is done.
	/// </summary>
	public class ProgressDialog : Form, IProgressDialog
	{
		public delegate void OnStartThread(object sender, ProgressDialogStartEvent pdse);

		public event OnStartThread StartThread;

		private readonly ProgressBar bar = new ProgressBar();
		private readonly Button buAbbrechen = new Button();

		private bool aborted;

		/// <summary>With a text shown as the window's title.</summary>
		public ProgressDialog(string text) : this()
		{
			SetText(text);
		}

		public ProgressDialog()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			ControlBox = false;
			ClientSize = new System.Drawing.Size(360, 80);
			bar.SetBounds(10, 12, 340, 20);
			buAbbrechen.Text = Fenvito.Globalization.Sprachtools.Translate("Abbrechen");
			buAbbrechen.SetBounds(270, 45, 80, 25);
			buAbbrechen.Click += delegate { CloseDialog(true); };
			Controls.Add(bar);
			Controls.Add(buAbbrechen);
		}

		/// <summary>Shows the cancel button.</summary>
		public bool ShowChancelButton
		{
			get { return buAbbrechen.Visible; }
			set { buAbbrechen.Visible = value; }
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			if (StartThread != null)
				StartThread(this, new ProgressDialogStartEvent(this));
		}

		public void Increment(int steps)
		{
			bar.Value = Math.Min(bar.Maximum, bar.Value + steps);
		}

		public void SetMaximum(int maximum)
		{
			bar.Maximum = Math.Max(1, maximum);
		}

		public void SetText(string text)
		{
			Text = Fenvito.Globalization.Sprachtools.Translate(text);
		}

		public bool Aborted { get { return aborted; } }

		public void CloseDialog(bool abgebrochen)
		{
			aborted = abgebrochen;
			DialogResult = abgebrochen ? DialogResult.Cancel : DialogResult.OK;
			Close();
		}
	}
}
