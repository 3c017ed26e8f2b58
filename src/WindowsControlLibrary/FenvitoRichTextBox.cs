using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A rich-text field of the program's masks.</summary>
	public class FenvitoRichTextBox : RichTextBox, IProtectableControl, IContentchangeableControl
	{
		/// <summary>The user changed the content.</summary>
		public event System.EventHandler ContentChanged;

		protected override void OnTextChanged(System.EventArgs e)
		{
			base.OnTextChanged(e);
			if (ContentChanged != null)
				ContentChanged(this, e);
		}

		/// <summary>A protected field can't be edited.</summary>
		public bool Protected
		{
			get { return ReadOnly; }
			set { ReadOnly = value; }
		}

		/// <summary>The field stays protected even when its mask is edited.</summary>
		public bool ProtectedSperre { get; set; }

		/// <summary>New text is written in the preset's font.</summary>
		public void FontVorgabe(SchriftartVoreinstellungen voreinstellungen)
		{
			if (voreinstellungen != null && voreinstellungen.Schriftart != null)
				Font = voreinstellungen.Schriftart;
		}

		/// <summary>Appends a line with the date, time and user, where the next entry begins.</summary>
		public void MarkerEinfügen()
		{
			Benutzerverwaltung.User u = Benutzerverwaltung.User.Current;
			string marker = "--- " + DateTime.Now.ToString("dd.MM.yyyy HH:mm") + (u == null ? "" : " " + u.Username) + " ---\n";
			Select(TextLength, 0);
			SelectedText = (TextLength > 0 ? "\n" : "") + marker;
		}
	}
}
