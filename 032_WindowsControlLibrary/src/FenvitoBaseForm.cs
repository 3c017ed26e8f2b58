using System;
using System.Drawing;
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
		protected ImageList imageList = new ImageList();
		protected ToolBarButton buNeu;
		protected ToolBarButton buBearbeiten;
		protected ToolBarButton buSpeichern;
		protected ToolBarButton buVerwerfen;
		protected ToolBarButton buLöschen;
		protected ToolBarButton buDrucken;
		protected ToolBarButton buHilfe;
		protected ToolBarButton buBeenden;
		private SuchPanel suchPanel;
		private TabControl tabControl;
		private bool editiermodus;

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
			toolBar.ImageList = imageList;
			toolBar.Appearance = ToolBarAppearance.Flat;
			toolBar.ButtonClick += delegate(object sender, ToolBarButtonClickEventArgs e) { OnToolbarButtonClick(e); };
			buNeu = ToolbarButton("Neu");
			buBearbeiten = ToolbarButton("Bearbeiten");
			buSpeichern = ToolbarButton("Speichern");
			buVerwerfen = ToolbarButton("Verwerfen");
			buLöschen = ToolbarButton("Löschen");
			buDrucken = ToolbarButton("Drucken");
			buHilfe = ToolbarButton("Hilfe");
			buBeenden = ToolbarButton("Beenden");
			Controls.Add(toolBar);
		}

		private ToolBarButton ToolbarButton(string text)
		{
			ToolBarButton b = new ToolBarButton(Fenvito.Globalization.Sprachtools.Translate(text));
			toolBar.Buttons.Add(b);
			return b;
		}

		/// <summary>Adds an image for a toolbar button and returns its index.</summary>
		protected int AddImageToImageList(Image image)
		{
			imageList.Images.Add(image);
			return imageList.Images.Count - 1;
		}

		/// <summary>
		/// Joins the mask to its search panel and tab control; with <paramref name="suche"/> the
		/// panel searches at once.
		/// </summary>
		protected void InitFenvitoBaseClass(SuchPanel suchPanel, TabControl tabControl, bool suche)
		{
			this.suchPanel = suchPanel;
			this.tabControl = tabControl;
			if (suchPanel != null)
			{
				if (suche)
					suchPanel.SucheBeginnen();
			}
			UpdateButtons();
		}

		/// <summary>The record the mask shows, or null.</summary>
		protected virtual IDatensatz Datensatz { get { return null; } }

		protected virtual void MaskenLaden() { }

		/// <summary>Sets the buttons to what the record and the edit mode allow.</summary>
		protected virtual void UpdateButtons()
		{
			IDatensatz ds = Datensatz;
			buBearbeiten.Enabled = ds != null && !editiermodus;
			buSpeichern.Enabled = ds != null && ds.Modified;
			buVerwerfen.Enabled = ds != null && ds.Modified;
			buLöschen.Enabled = ds != null;
		}

		/// <summary>Runs the command of a toolbar button.</summary>
		protected virtual void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			if (e.Button == buBeenden) Close();
			UpdateButtons();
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
