using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Import
{
	/// <summary>
	/// The window an import shows while it runs: what is imported, from where, and a progress bar
	/// over the records of the transfer file.
	/// </summary>
	public class Statusdialog : Form
	{
		private readonly Label lblText = new Label();
		private readonly Label lblInfo = new Label();
		private readonly ProgressBar progressBar = new ProgressBar();

		public Statusdialog()
		{
			Text = "Import";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ClientSize = new Size(400, 90);
			lblText.SetBounds(10, 10, 380, 20);
			lblInfo.SetBounds(10, 32, 380, 20);
			progressBar.SetBounds(10, 58, 380, 20);
			Controls.AddRange(new Control[] { lblText, lblInfo, progressBar });
		}

		/// <summary>Names what is imported.</summary>
		public void UpdateTextBox(string text)
		{
			lblText.Text = text;
			Refresh();
		}

		public void Info(string text)
		{
			lblInfo.Text = text;
			Refresh();
		}

		/// <summary>The bar runs over the lines of the transfer file; art is the short name of the data.</summary>
		public void ProgressbarWerteSetzen(string datei, string art)
		{
			int zeilen = 0;
			if (datei != null && File.Exists(datei))
				zeilen = File.ReadAllLines(datei).Length;
			progressBar.Minimum = 0;
			progressBar.Maximum = zeilen;
			progressBar.Value = 0;
			lblInfo.Text = art + ": " + datei;
		}

		/// <summary>One record done. The bar grows to the larger of max and its maximum.</summary>
		public void Schritt(int max, int min)
		{
			if (progressBar.Maximum < max)
				progressBar.Maximum = max;
			if (progressBar.Value < progressBar.Maximum)
				progressBar.Value++;
			Application.DoEvents();
		}
	}
}
