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
			CreateButtons();
		}

		/// <summary>The window's tool bar and its buttons, made by InitFenvitoBaseClass.</summary>
		protected FenvitoToolBar toolBar;
		protected ToolBarButton buNeu, buBearbeiten, buKopieren, buSpeichern, buVerwerfen, buLöschen, buDrucken;
		/// <summary>The OK, Abbrechen and Erweitern (show the search) buttons of the window.</summary>
		protected Button buOK, buAbbrechen, buErweitern;
		private SuchPanel suchPanel;
		private Control maske;

		/// <summary>
		/// Sets the window up: the tool bar with its buttons, the OK/Abbrechen/Erweitern buttons, the
		/// search panel and the control holding the record's fields.
		/// </summary>
		protected void InitFenvitoBaseClass(SuchPanel suchPanel, Control maske, bool erweitert)
		{
			this.suchPanel = suchPanel;
			this.maske = maske;
			if (suchPanel != null)
				suchPanel.Visible = erweitert;
		}

		private void CreateButtons()
		{
			buOK = new Button();
			buOK.Text = "OK";
			buAbbrechen = new Button();
			buAbbrechen.Text = "Abbrechen";
			buErweitern = new Button();
			buErweitern.Text = "Erweitern";
			Controls.Add(buOK);
			Controls.Add(buAbbrechen);
			Controls.Add(buErweitern);
			{
				toolBar = new FenvitoToolBar();
				buNeu = new ToolBarButton("Neu");
				buBearbeiten = new ToolBarButton("Bearbeiten");
				buKopieren = new ToolBarButton("Kopieren");
				buSpeichern = new ToolBarButton("Speichern");
				buVerwerfen = new ToolBarButton("Verwerfen");
				buLöschen = new ToolBarButton("Löschen");
				buDrucken = new ToolBarButton("Drucken");
				toolBar.Buttons.AddRange(new ToolBarButton[] { buNeu, buBearbeiten, buKopieren, buSpeichern, buVerwerfen, buLöschen, buDrucken });
				toolBar.ButtonClick += ToolBarButtonClick;
				Controls.Add(toolBar);
			}
		}

		private void ToolBarButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			if (e.Button == buNeu) Neu();
			else if (e.Button == buBearbeiten) Bearbeiten();
			else if (e.Button == buKopieren) Kopieren();
			else if (e.Button == buSpeichern) Speichern();
			else if (e.Button == buVerwerfen) Verwerfen();
			else if (e.Button == buLöschen) Löschen();
			UpdateButtons();
		}

		/// <summary>Enables the buttons for viewing (false) or editing (true) a record.</summary>
		protected void PrepareButtons(bool editiermodus)
		{
			if (toolBar == null)
				return;
			buNeu.Enabled = !editiermodus;
			buBearbeiten.Enabled = !editiermodus && Datensatz != null;
			buKopieren.Enabled = !editiermodus && Datensatz != null;
			buSpeichern.Enabled = editiermodus;
			buVerwerfen.Enabled = editiermodus;
			buLöschen.Enabled = !editiermodus && Datensatz != null;
			buDrucken.Enabled = !editiermodus && Datensatz != null;
			if (maske != null)
				maske.Enabled = editiermodus;
		}

		/// <summary>Enables the toolbar buttons for the window's state.</summary>
		protected virtual void UpdateButtons()
		{
		}

		/// <summary>Fills the window's fields from the current record.</summary>
		protected virtual void MaskenLaden()
		{
		}

		protected virtual void Neu()
		{
		}

		protected virtual void Bearbeiten()
		{
		}

		protected virtual void Kopieren()
		{
		}

		protected virtual void Verwerfen()
		{
		}

		protected virtual void Löschen()
		{
		}

		/// <summary>Saves the current record; false when it could not be saved.</summary>
		protected virtual bool Speichern()
		{
			return true;
		}

		/// <summary>The record the window shows.</summary>
		protected virtual IDatensatz Datensatz
		{
			get { return null; }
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
