using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>Shows an error with its details; its button closes the dialog (or, if set, the program).</summary>
	public class ErrorDialog : Form
	{
		private readonly TextBox tbText = new TextBox();
		private readonly Button buOK = new Button();

		public ErrorDialog(Exception ex)
		{
			Text = "Fehler";
			tbText.Multiline = true;
			tbText.ReadOnly = true;
			tbText.ScrollBars = ScrollBars.Both;
			tbText.Dock = DockStyle.Fill;
			tbText.Text = ex == null ? "" : ex.ToString();
			buOK.Text = "OK";
			buOK.Dock = DockStyle.Bottom;
			buOK.Click += new EventHandler(buOK_Click);
			Controls.Add(tbText);
			Controls.Add(buOK);
		}

		/// <summary>The error with a further detail (e.g. the query that failed) below it.</summary>
		public ErrorDialog(Exception ex, string detail) : this(ex)
		{
			tbText.Text += Environment.NewLine + detail;
		}

		/// <summary>The error under a caption, with a message above its details.</summary>
		public ErrorDialog(Exception ex, string titel, string meldung) : this(ex)
		{
			Text = titel;
			tbText.Text = meldung + Environment.NewLine + Environment.NewLine + tbText.Text;
		}

		/// <summary>Whether the button ends the program (true) or only closes the dialog.</summary>
		public bool ExitOnButtonClick { get; set; } = true;

		private void buOK_Click(object sender, EventArgs e)
		{
			if (ExitOnButtonClick)
				Application.Exit();
			else
				Close();
		}
	}
}
