using System;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace FormularModul
{
	/// <summary>
	/// Shows the stored form (formulare) chosen by its ID; the name is read from the database when
	/// the ID is set.
	/// </summary>
	public class FormularPicker : UserControl, IProtectableControl
	{
		/// <summary>Which forms can be picked: Keines restricts nothing.</summary>
		public enum FormularJokerID
		{
			Keines = 0
		}

		/// <summary>The bits of a form ID that name the form without its variant.</summary>
		public const int maskForMainID = Tools.FormularBits;

		private readonly FenvitoTextBox tbName;
		private int formularID;
		private string bezeichnung = "";

		public event EventHandler ContentChanged;

		public FormularPicker()
		{
			tbName = new FenvitoTextBox();
			tbName.Dock = DockStyle.Fill;
			tbName.ReadOnly = true;
			Controls.Add(tbName);
			Height = tbName.Height;
		}

		public FormularJokerID FormularFilter { get; set; }

		public bool Protected { get; set; }

		public string Bezeichnung { get { return bezeichnung; } }

		public int FormularID
		{
			get { return formularID; }
			set
			{
				formularID = value;
				bezeichnung = "";
				if (value != 0 && Benutzerverwaltung.User.Current != null)
					bezeichnung = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("SELECT aName FROM formulare WHERE FormularID=" + value) ?? "";
				tbName.Text = bezeichnung;
				if (ContentChanged != null)
					ContentChanged(this, EventArgs.Empty);
			}
		}
	}
}
