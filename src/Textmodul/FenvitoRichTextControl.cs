using System.Windows.Forms;
using WindowsControlLibrary;

namespace Textmodul
{
	/// <summary>An editor for formatted text (RTF).</summary>
	public class FenvitoRichTextControl : UserControl, IProtectableControl
	{
		private readonly FenvitoRichTextBox rtb = new FenvitoRichTextBox();

		public FenvitoRichTextControl()
		{
			rtb.Dock = DockStyle.Fill;
			Controls.Add(rtb);
		}

		public string Rtf
		{
			get { return rtb.Rtf; }
			set
			{
				rtb.Rtf = Converter.ConvertToRtfIfNot(value);
				rtb.Modified = false;
			}
		}

		/// <summary>The text was changed since it was set.</summary>
		public bool Modified
		{
			get { return rtb.Modified; }
			set { rtb.Modified = value; }
		}

		public bool Protected
		{
			get { return rtb.Protected; }
			set { rtb.Protected = value; }
		}

		/// <summary>New text is written in the preset's font.</summary>
		public void FontVorgabe(SchriftartVoreinstellungen voreinstellungen)
		{
			if (voreinstellungen != null && voreinstellungen.Schriftart != null)
				rtb.Font = voreinstellungen.Schriftart;
		}
	}
}
