using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Base of every module window: it opens the module's licence when it is created and closes it
	/// when it is disposed. Without a free licence it cannot be created (LicenseException).
	/// </summary>
	public class FenvitoBaseForm : Form
	{
		/// <summary>The program's main window, parent of all module windows.</summary>
		public static Form MainWindow;

		protected User user;
		protected DB_Connection dbConn;
		/// <summary>The rights code whose role permissions apply to this window.</summary>
		protected readonly string Recht;
		private Lizenz lizenz;
		/// <summary>The window's tool bar and its dialog buttons, which the windows lay out themselves.</summary>
		protected ToolBar toolBar = new ToolBar();
		protected Button buOK = new Button();
		protected Button buAbbrechen = new Button();
		protected Button buErweitern = new Button();

		public FenvitoBaseForm(LizenzTyp lzt, string recht) : this(User.Current, lzt, recht)
		{
		}

		public FenvitoBaseForm(User user, LizenzTyp lzt) : this(user, lzt, "")
		{
		}

		public FenvitoBaseForm(User user, LizenzTyp lzt, string recht)
		{
			this.user = user;
			dbConn = user == null ? null : user.Datenbankverbindung;
			Recht = recht;
			lizenz = Lizenzen.OpenLicense(lzt);
			if (lizenz == null)
				throw new LicenseException(lzt);
		}

		/// <summary>
		/// Asks whether changes of the current record may be left; true lets the caller go on.
		/// </summary>
		protected virtual bool Speicherabfrage()
		{
			return true;
		}

		/// <summary>Starts editing the current record.</summary>
		protected virtual void Bearbeiten()
		{
			Editiermodus(true);
		}

		/// <summary>Enables the tool bar buttons that fit the window's state.</summary>
		protected virtual void UpdateButtons()
		{
		}

		/// <summary>Makes the input controls inside the control editable or read-only.</summary>
		protected void SetEditable(Control parent, bool editable)
		{
			foreach (Control c in parent.Controls)
			{
				if (c is FenvitoTextBox)
					((FenvitoTextBox)c).Protected = !editable;
				else if (c is ComboBox || c is CheckBox || c is RadioButton || c is CheckedListBox)
					c.Enabled = editable;
				else if (!(c is SuchPanel))
					SetEditable(c, editable);
			}
		}

		/// <summary>Switches the mask between editable and read-only.</summary>
		protected virtual void Editiermodus(bool editable)
		{
		}

		/// <summary>Ends editing the current record; setprotected makes the mask read-only.</summary>
		protected virtual void BearbeitenVerlassen(bool setprotected)
		{
			if (setprotected)
				Editiermodus(false);
		}

		/// <summary>Called when the window leaves edit mode on its own (e.g. when it closes).</summary>
		protected virtual void OnAutoLeaveEditmode()
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (lizenz != null)
			{
				Lizenzen.CloseLicense(lizenz);
				lizenz = null;
			}
			base.Dispose(disposing);
		}
	}
}
