using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>Shows the progress of a longer piece of work (steps done of a number of steps).</summary>
	public class WaitForm : Form
	{
		private readonly ProgressBar fortschrittsBalken = new ProgressBar();

		public WaitForm(string titel, int schritte, Form owner)
		{
			Text = Fenvito.Globalization.Sprachtools.Translate(titel);
			Owner = owner;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			ControlBox = false;
			ClientSize = new System.Drawing.Size(300, 40);
			fortschrittsBalken.SetBounds(10, 10, 280, 20);
			fortschrittsBalken.Maximum = System.Math.Max(schritte, 1);
			Controls.Add(fortschrittsBalken);
		}

		/// <summary>Shows that this many steps are done.</summary>
		public void fortschritt(int schritt)
		{
			fortschrittsBalken.Value = System.Math.Min(System.Math.Max(schritt, 0), fortschrittsBalken.Maximum);
			Application.DoEvents();
		}
	}
}
