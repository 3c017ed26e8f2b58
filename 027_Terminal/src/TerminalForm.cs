using Terminal.BaseForm;

namespace Terminal
{
	/// <summary>The terminal's operating-data capture (BDE) screen, opened from the start menu.</summary>
	public class TerminalForm : TerminalBaseForm
	{
		public TerminalForm()
		{
			Text = "Betriebsdatenerfassung";
		}
	}
}
