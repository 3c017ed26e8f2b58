using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A window that lists messages (e.g. why a record can't be deleted) under a title.</summary>
	public class EventLogWindow : Form
	{
		private readonly TextBox tbMeldungen = new TextBox();
		private readonly Button buOK = new Button();

		/// <summary>The messages under the title "Meldungen".</summary>
		public EventLogWindow(string meldungen) : this(meldungen, "Meldungen")
		{
		}

		public EventLogWindow(string meldungen, string titel)
		{
			Text = titel;
			tbMeldungen.Multiline = true;
			tbMeldungen.ReadOnly = true;
			tbMeldungen.ScrollBars = ScrollBars.Vertical;
			tbMeldungen.Dock = DockStyle.Fill;
			tbMeldungen.Text = meldungen;
			buOK.Text = "OK";
			buOK.DialogResult = DialogResult.OK;
			buOK.Dock = DockStyle.Bottom;
			AcceptButton = buOK;
			Controls.Add(tbMeldungen);
			Controls.Add(buOK);
		}
	}
}
