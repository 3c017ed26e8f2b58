using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Tabs of a text in several languages: one page for the tenant's language and each further
	/// language of the text, each with a rich-text box of that language's text (kept as RTF, as the
	/// text's readers take it).
	/// </summary>
	public class MehrsprachenTextTab : TabControl, IProtectableControl
	{
		private MehrsprachenText mehrsprachenText;
		private bool geschützt;

		/// <summary>The control takes the focus when its text is updated.</summary>
		public bool StealFocusOnUpdate { get; set; }

		/// <summary>Identifies the control's text among the program's multilingual texts.</summary>
		public Guid ControlGuid { get; set; }

		/// <summary>The multilingual text shown (null: none, no page); typing changes its language's text.</summary>
		public MehrsprachenText MehrsprachenText
		{
			get { return mehrsprachenText; }
			set
			{
				mehrsprachenText = value;
				while (TabPages.Count > 0)
					TabPages[0].Dispose();
				if (value == null)
					return;
				User user = User ?? value.User;
				ArrayList sprachen = new ArrayList { user.Mandant.SprachID };
				foreach (SprachText t in value.Texte)
					if (!sprachen.Contains(t.SprachID))
						sprachen.Add(t.SprachID);
				foreach (int sprachID in sprachen)
				{
					RichTextBox tb = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = geschützt, Rtf = Converter.ConvertToRtfIfNot(value[sprachID]) };
					// Mono's box reads the closing \par of the text's RTF as one more line break (a text would grow by one a save)
					if (tb.Text.EndsWith("\n"))
					{
						tb.Select(tb.TextLength - 1, 1);
						tb.SelectedText = "";
					}
					tb.TextChanged += delegate
					{
						value[sprachID] = tb.Rtf;
						if (ContentChanged != null)
							ContentChanged(this, EventArgs.Empty);
					};
					TabPage seite = new TabPage(user.Datenbankverbindung.gettext("SELECT aSprache FROM Sprache WHERE glSprachID=@id", new Parameter("id", sprachID)));
					seite.Controls.Add(tb);
					TabPages.Add(seite);
				}
				if (StealFocusOnUpdate)
					TabPages[0].Controls[0].Focus();
			}
		}

		/// <summary>Stores the shown text in every language.</summary>
		public void Speichern()
		{
			if (MehrsprachenText != null)
				MehrsprachenText.Save();
		}

		/// <summary>The shown text was changed in one of the languages.</summary>
		public event EventHandler ContentChanged;

		public User User { get; set; }

		/// <summary>A protected control's text boxes can't be edited.</summary>
		public bool Protected
		{
			get { return geschützt; }
			set
			{
				geschützt = value;
				foreach (TabPage seite in TabPages)
					((RichTextBox)seite.Controls[0]).ReadOnly = value;
			}
		}
	}
}
