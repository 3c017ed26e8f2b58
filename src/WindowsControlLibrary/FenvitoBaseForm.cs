using System;
using System.Drawing;
using System.Linq;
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
		private readonly LizenzTyp lizenzTyp;
		/// <summary>The record permissions of the window's role, and the role a mask currently works in.</summary>
		protected DatensatzPermSet dsPermSet;
		protected string aktRolle;
		/// <summary>The window's tool bar and its dialog buttons, which the windows lay out themselves.</summary>
		protected ToolBar toolBar;
		protected Button buOK = new Button();
		protected Button buAbbrechen = new Button();
		protected Button buErweitern = new Button();

		/// <summary>The images of the tool bar's buttons, and the mask's commands on it.</summary>
		protected ImageList imageList;
		protected ToolBarButton buNeu;
		protected ToolBarButton buBearbeiten;
		protected ToolBarButton buSpeichern;
		protected ToolBarButton buVerwerfen;
		protected ToolBarButton buLöschen;
		/// <summary>Copies the shown record; a mask without a copy job hides or removes it.</summary>
		protected ToolBarButton buKopieren;
		protected ToolBarButton buRefresh;
		/// <summary>The menu entry that shows the record's change history.</summary>
		protected MenuItem miDatensatzÄnderungen = new MenuItem("Datensatzänderungen");
		protected ToolBarButton buTrenner;
		protected ToolBarButton buDrucken;
		protected ToolBarButton buSchnelldrucken;
		protected ToolBarButton buHilfe;
		protected ToolBarButton buBeenden;
		/// <summary>The commands of the mask's menu (new, edit, delete, copy, print).</summary>
		protected MenuItem miNeu = new MenuItem("Neu");
		protected MenuItem miBearbeiten = new MenuItem("Bearbeiten");
		protected MenuItem miLöschen = new MenuItem("Löschen");
		protected MenuItem miKopieren = new MenuItem("Kopieren");
		protected MenuItem miDrucken = new MenuItem("Drucken");
		private SuchPanel suchPanel;
		private TabControl tabControl;
		/// <summary>What edit mode opens and locks: the tab control, or the window where none is handed.</summary>
		private Control maske;
		protected bool editiermodus;
		/// <summary>Set while the mask switches between its pages or loads a record (its change handlers then keep still).</summary>
		protected bool pageflag;
		private DatensatzPermSet permSet;

		/// <summary>The chapter of the manual the window's help opens.</summary>
		public HandBuchTyp HandBuchTyp { get; set; }

		/// <summary>
		/// The mask is shown beside the search panel: in every window but a selection dialog, which
		/// starts with the search only and is extended by its ">>" button (its search panel's Erweitern).
		/// </summary>
		public bool Extended
		{
			get { return !SuchDialogModus || suchPanel != null && suchPanel.Extended; }
			set { if (suchPanel != null) suchPanel.Extended = value; }
		}

		/// <summary>What the user may do with the mask's records (its rights code).</summary>
		protected DatensatzPermSet PermSet
		{
			get
			{
				if (permSet == null)
					permSet = new DatensatzPermSet(Recht, lizenzTyp, false);
				return permSet;
			}
		}
		/// <summary>Set while the mask loads a record, and while the window closes: change handlers then do nothing.</summary>
		protected bool isLoading;
		protected bool isClosing;
		/// <summary>The tool bar button of the record's change history, and the tips of the window's controls.</summary>
		protected ToolBarButton buÄnderungen;
		protected ToolTip toolTip = new ToolTip();


		/// <summary>The mask's security level (how strictly its rights are checked); kept for the mask.</summary>
		protected int SecurityLevel { get; set; }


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
			lizenzTyp = lzt;
			lizenz = Lizenzen.OpenLicense(lzt);
			if (lizenz == null)
				throw new LicenseException(lzt);
			Aufbauen();
		}

		/// <summary>The licensed window's tool bar with the base's buttons, and its dialog buttons.</summary>
		private void Aufbauen()
		{
			toolBar = new Werkzeugleiste();
			imageList = new ImageList();
			toolBar.ImageList = imageList;
			toolBar.Appearance = ToolBarAppearance.Flat;
			// A press checks the focused field first, as Mono's bar did by taking the focus; Verwerfen discards it unchecked.
			toolBar.ButtonClick += delegate(object sender, ToolBarButtonClickEventArgs e) { if (e.Button == buVerwerfen || FokusPrüfen()) OnToolbarButtonClick(e); };
			toolBar.Invalidated += delegate { ToolBarAnordnen(); };
			buNeu = ToolbarButton("Neu");
			buBearbeiten = ToolbarButton("Bearbeiten");
			buSpeichern = ToolbarButton("Speichern");
			buVerwerfen = ToolbarButton("Verwerfen");
			buLöschen = ToolbarButton("Löschen");
			buKopieren = ToolbarButton("Kopieren");
			buRefresh = ToolbarButton("Aktualisieren");
			buRefresh.Visible = false;
			miDatensatzÄnderungen.Click += delegate { ÄnderungsHistorie(); };
			miNeu.Click += delegate { OnToolbarButtonClick(new ToolBarButtonClickEventArgs(buNeu)); };
			miBearbeiten.Click += delegate { OnToolbarButtonClick(new ToolBarButtonClickEventArgs(buBearbeiten)); };
			miLöschen.Click += delegate { OnToolbarButtonClick(new ToolBarButtonClickEventArgs(buLöschen)); };
			buTrenner = new ToolBarButton();
			buTrenner.Style = ToolBarButtonStyle.Separator;
			toolBar.Buttons.Add(buTrenner);
			buDrucken = ToolbarButton("Drucken");
			buSchnelldrucken = ToolbarButton("Schnelldrucken");
			buÄnderungen = ToolbarButton("Änderungen");
			// Its menu: the shown record's changes (the windows enable item 0 with their record) and the overview.
			buÄnderungen.Style = ToolBarButtonStyle.DropDownButton;
			buÄnderungen.DropDownMenu = new ContextMenu(new MenuItem[] { miDatensatzÄnderungen,
				new MenuItem(Fenvito.Globalization.Sprachtools.Translate("Änderungsübersicht"), delegate { ÄnderungsÜbersicht(); }) });
			buHilfe = ToolbarButton("Hilfe");
			buBeenden = ToolbarButton("Beenden");
			DialogButton(buOK, "OK", DialogResult.OK);
			DialogButton(buAbbrechen, "Abbrechen", DialogResult.Cancel);
			DialogButton(buErweitern, ">>", DialogResult.None);
			buErweitern.Click += delegate { if (suchPanel != null) suchPanel.Erweitern(); };
			Controls.Add(toolBar);
		}

		/// <summary>
		/// The tool bar takes no focus when pressed, as Windows' takes none: Mono's took it and checked
		/// the focused field before the press, so a refusal kept the press from every button (Verwerfen
		/// too) and a question or progress window shown by the check took it.
		/// </summary>
		private class Werkzeugleiste : ToolBar
		{
			public Werkzeugleiste()
			{
				SetStyle(ControlStyles.Selectable, false);
			}
		}

		/// <summary>The window's role (its rights code) and licence.</summary>
		protected string Rolle { get { return Recht; } }

		protected LizenzTyp LizenzTyp { get { return lizenzTyp; } }

		private ToolBarButton ToolbarButton(string text)
		{
			ToolBarButton b = new ToolBarButton(Fenvito.Globalization.Sprachtools.Translate(text));
			toolBar.Buttons.Add(b);
			return b;
		}

		/// <summary>
		/// The dialog buttons are hidden unless the mask is opened as a selection dialog (PrepareButtons);
		/// OK and Abbrechen are shown where the window places them (its designer sets their Location),
		/// unless it hides them or joins the base as a mask not opened to pick a record (InitFenvitoBaseClass).
		/// </summary>
		private void DialogButton(Button b, string text, DialogResult result)
		{
			b.Text = Fenvito.Globalization.Sprachtools.Translate(text);
			b.DialogResult = result;
			b.Visible = false;
			if (b != buErweitern)
				b.LocationChanged += DialogButtonPlatziert;
			Controls.Add(b);
		}

		private void DialogButtonPlatziert(object sender, EventArgs e)
		{
			((Button)sender).LocationChanged -= DialogButtonPlatziert;
			((Button)sender).Visible = true;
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
		protected virtual void InitFenvitoBaseClass(SuchPanel suchPanel, TabControl tabControl, bool suche)
		{
			this.suchPanel = suchPanel;
			this.tabControl = tabControl;
			maske = (Control)tabControl ?? this;
			SuchDialogModus = suche;
			// A mask not opened to pick a record hides the OK and Abbrechen its designer placed.
			if (!suche)
				PrepareButtons(false);
			// The settings the user kept, before the mask hands them to its search panel and controls.
			if (!DesignMode && User.Current != null)
				BenutzereinstellungenLaden();
			if (suchPanel != null)
			{
				KontextmenüAnhängen(suchPanel);
				suchPanel.User = user;
				// Mono's list counts a selected row and raises its change only once it has its handle, where
				// the windows pick a row of their search list as they are made and read at once what that
				// loaded (the costing window: a costing's breaks, then the break at its quantity); the list
				// makes its handle here.
				if (suchPanel.ActiveListView != null)
					_ = suchPanel.ActiveListView.Handle;
				if (suche)
					suchPanel.SucheBeginnen();
			}
		}

		/// <summary>
		/// The buttons are set when the window is first shown, once its constructor has made its
		/// own buttons (many windows make them after InitFenvitoBaseClass).
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The tool bar docked at the top takes its place first where the window docks controls of its
			// own, which lie beneath it; elsewhere it stays in front, where the designers put it.
			if (toolBar.Dock == DockStyle.Top && Controls.Cast<Control>().Any(c => c != toolBar && c.Dock != DockStyle.None))
				toolBar.SendToBack();
			ToolBarAnordnen();
			UpdateButtons();
			ToolBarEinzeilig();
		}

		/// <summary>
		/// Mono lays a tool bar's buttons out as wide as their texts (a flat bar's all as wide as the
		/// longest where the designer sizes them): in a window narrower than they are it wraps them
		/// into further rows, which lie under or over the controls the designers place beneath its
		/// one row. The buttons keep their own widths, and the window is made as wide as they are.
		/// </summary>
		private void ToolBarEinzeilig()
		{
			if (toolBar.Dock != DockStyle.Top || !toolBar.Visible)
				return;
			toolBar.ButtonSize = Size.Empty;
			// Mono's bar keeps two pixels on either side of its buttons.
			int breite = 4;
			foreach (ToolBarButton b in toolBar.Buttons)
				if (b.Visible)
					breite += b.Rectangle.Width;
			if (breite > ClientSize.Width)
				Width += breite - ClientSize.Width;
		}

		/// <summary>
		/// Mono's tool bar lays out, draws and hits only the buttons it is the parent of, and its
		/// Buttons.Insert, unlike Add, makes it the parent of none: a button the window inserted is
		/// set in its place again (the indexer makes the bar its parent and lays it out). Done once
		/// the constructor has made its buttons (OnLoad) and as the bar redraws after a button is
		/// inserted later (Invalidated).
		/// </summary>
		private void ToolBarAnordnen()
		{
			for (int i = 0; i < toolBar.Buttons.Count; i++)
				if (toolBar.Buttons[i].Parent != toolBar)
					toolBar.Buttons[i] = toolBar.Buttons[i];
		}

		/// <summary>As above; with <paramref name="sucheBeimStart"/> the search panel searches when it is shown (the window lists its records).</summary>
		protected void InitFenvitoBaseClass(SuchPanel suchPanel, TabControl tabControl, bool suche, bool sucheBeimStart)
		{
			if (sucheBeimStart && suchPanel != null)
				suchPanel.SucheBeimStart = true;
			InitFenvitoBaseClass(suchPanel, tabControl, suche);
		}

		/// <summary>Sets the mask up without a search panel and tab control.</summary>
		protected void InitFenvitoBaseClass()
		{
			InitFenvitoBaseClass(null, null, false);
		}

		/// <summary>
		/// The mask does not offer to discard changes when it leaves edit mode (kept for the masks
		/// that set it; discarding is only offered through the Verwerfen button).
		/// </summary>
		protected bool IgnoreVerwerfenLeaveEditmode { get; set; }

		/// <summary>Joins the mask to its search panel, without a tab control and without a first search.</summary>
		protected void InitFenvitoBaseClass(SuchPanel suchPanel)
		{
			InitFenvitoBaseClass(suchPanel, null, false);
		}

		private Fenvito.Customizing.Record customizing;
		private readonly System.Collections.Generic.List<ListView> listViews = new System.Collections.Generic.List<ListView>();

		/// <summary>The tenant's own fields of the record the mask shows (after InitializeCustomizing).</summary>
		public Fenvito.Customizing.Record Customizing
		{
			get { return customizing; }
		}

		/// <summary>Joins the mask to the tenant's own fields of the table it shows.</summary>
		protected void InitializeCustomizing(Fenvito.Dal.Schema.Table tabelle)
		{
			customizing = new Fenvito.Customizing.Record(this, tabelle);
		}

		/// <summary>The mask's lists whose columns it keeps (registered by the mask).</summary>
		protected void RegisterListView(ListView lv)
		{
			if (lv != null && !listViews.Contains(lv))
				listViews.Add(lv);
		}

		/// <summary>The mask was opened to pick a record (InitFenvitoBaseClass with suche).</summary>
		protected bool SuchDialogModus { get; private set; }

		/// <summary>Called when an edit window the mask opened is closed; the base has nothing to update.</summary>
		protected void EditForm_Closed(object sender, EventArgs e)
		{
		}

		/// <summary>Shows the OK and Cancel buttons when the mask is opened to pick a record (suche).</summary>
		protected void PrepareButtons(bool suche)
		{
			buOK.LocationChanged -= DialogButtonPlatziert;
			buAbbrechen.LocationChanged -= DialogButtonPlatziert;
			buOK.Visible = suche;
			buAbbrechen.Visible = suche;
		}

		/// <summary>The mask's search panel.</summary>
		protected SuchPanel SuchPanel
		{
			get { return suchPanel; }
		}

		/// <summary>
		/// Lets every input field in the control (and its children) mark the shown record changed
		/// when the user edits it in edit mode (not while isLoading).
		/// </summary>
		public void ChangedHandlerInstallieren(Control container)
		{
			FenvitoDialogHelper.ChangedHandlerInstallieren(container, DatensatzWurdeVerändert);
		}

		/// <summary>Unhooks the input fields in the control again (a control taken off the mask).</summary>
		public void ChangedHandlerDeinstallieren(Control container)
		{
			FenvitoDialogHelper.ChangedHandlerDeinstallieren(container, DatensatzWurdeVerändert);
		}

		/// <summary>The user changed the record shown.</summary>
		protected void DatensatzWurdeVerändert()
		{
			DatensatzWurdeVerändert(this, EventArgs.Empty);
		}

		/// <summary>
		/// Marks the record shown as changed, in edit mode only (the masks fill their fields with it
		/// switched off) and not while the mask is being loaded or the window closes.
		/// </summary>
		public void DatensatzWurdeVerändert(object sender, EventArgs e)
		{
			IDatensatz ds = Datensatz;
			if (isLoading || isClosing || !editiermodus || ds == null) return;
			ds.SetModified();
			UpdateButtons();
		}

		/// <summary>The list of the search panel that selects the record shown.</summary>
		public virtual FenvitoListView ActiveListView
		{
			get { return suchPanel == null ? null : suchPanel.ActiveListView; }
		}

		/// <summary>The record the mask shows, or null.</summary>
		protected virtual IDatensatz Datensatz { get { return null; } }

		protected virtual void MaskenLaden() { }

		protected virtual void Neu() { }

		protected virtual void Bearbeiten()
		{
			Editiermodus(true);
		}

		protected virtual bool Speichern()
		{
			return true;
		}

		protected virtual void Verwerfen() { }

		/// <summary>Asks before the changes are discarded.</summary>
		protected virtual void Verwerfenabfrage()
		{
			if (MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Wollen Sie Ihre Änderungen wirklich verwerfen?"),
				Fenvito.Globalization.Sprachtools.Translate("Verwerfen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				Verwerfen();
		}

		protected virtual void Löschen() { }

		/// <summary>Archives the shown record (a window with nothing to archive leaves it empty).</summary>
		public virtual void Archivieren() { }

		protected virtual void Kopieren() { }

		protected virtual void Drucken() { }

		protected virtual void Schnelldrucken() { }

		/// <summary>True while the quick-print button's command runs (print without a dialog).</summary>
		protected bool Schnelldruck;

		/// <summary>Runs the tenant's own steps for the action (e.g. "Speichern") before the window does it; false stops the action. None are set up, so true.</summary>
		protected bool InitializeSynapse(string aktion)
		{
			return true;
		}

		/// <summary>Sets the buttons to what the record and the edit mode allow.</summary>
		protected virtual void UpdateButtons()
		{
			IDatensatz ds = Datensatz;
			buBearbeiten.Enabled = ds != null && !editiermodus;
			buSpeichern.Enabled = ds != null && ds.Modified;
			buVerwerfen.Enabled = ds != null && ds.Modified;
			buLöschen.Enabled = ds != null;
		}

		/// <summary>Shows or hides the mask's tab pages.</summary>
		protected void SetTabControlAnzeigen(bool anzeigen)
		{
			if (tabControl != null)
				tabControl.Visible = anzeigen;
		}

		/// <summary>
		/// The role codes of the window and its tab pages (a null ends the list); the window works
		/// in the first one until a tab page sets aktRolle.
		/// </summary>
		protected void RolleBeimStartFestlegen(params string[] rollen)
		{
			if (rollen != null && rollen.Length > 0)
				aktRolle = rollen[0];
		}

		/// <summary>
		/// Role codes, then tab pages, paired by position (nulls end the lists): a page whose role
		/// the user holds no right under is taken off the tab control.
		/// </summary>
		protected void TabPagesAnzeigeAnpassen(TabControl tabControl, params object[] rollenUndSeiten)
		{
			System.Collections.Generic.List<string> rollen = new System.Collections.Generic.List<string>();
			System.Collections.Generic.List<TabPage> seiten = new System.Collections.Generic.List<TabPage>();
			foreach (object o in rollenUndSeiten)
			{
				if (o is string)
					rollen.Add((string)o);
				else if (o is TabPage)
					seiten.Add((TabPage)o);
			}
			for (int i = 0; i < rollen.Count && i < seiten.Count; i++)
				if (!user.RolePermission(rollen[i], RoleAccess.None))
					tabControl.TabPages.Remove(seiten[i]);
		}

		private bool buttonsAnpassen;

		/// <summary>
		/// Sets New, Edit and Delete to what the current role (aktRolle) allows; Edit and Delete
		/// also need a selected row in the list and start from what the record and the edit mode allow
		/// (UpdateButtons, whose overrides end here), not from what the last tab's role left them.
		/// </summary>
		protected void ButtonsAnpassen(ListView listView, ToolBarButton bearbeiten)
		{
			if (!buttonsAnpassen)
			{
				buttonsAnpassen = true;
				try { UpdateButtons(); }
				finally { buttonsAnpassen = false; }
			}
			bool markiert = listView != null && listView.SelectedItems.Count > 0;
			buNeu.Enabled = user.RolePermission(aktRolle, RoleAccess.New);
			bearbeiten.Enabled = bearbeiten.Enabled && markiert && user.RolePermission(aktRolle, RoleAccess.Edit);
			buLöschen.Enabled = buLöschen.Enabled && markiert && user.RolePermission(aktRolle, RoleAccess.Delete);
		}

		/// <summary>Calls the handler when the control or one of its children gets the focus.</summary>
		protected void GotFocusHandlerInstallieren(Control control, EventHandler handler)
		{
			control.GotFocus += handler;
			foreach (Control c in control.Controls)
				GotFocusHandlerInstallieren(c, handler);
		}

		/// <summary>Calls the handler when the control or one of its children loses the focus.</summary>
		protected void LostFocusHandlerInstallieren(Control control, EventHandler handler)
		{
			control.LostFocus += handler;
			foreach (Control c in control.Controls)
				LostFocusHandlerInstallieren(c, handler);
		}

		/// <summary>
		/// Empties the mask's input fields in the control and all its children, a picker picks none
		/// (while isLoading and without a combo box's ContentChanged, so the windows' handlers take
		/// it for no change of the user's); a search panel keeps its search, and a control that
		/// empties itself (IEmptyableControl) is left to do so (the print options keep their tree).
		/// </summary>
		protected void LeereMaskeLaden(Control control)
		{
			bool laden = isLoading;
			isLoading = true;
			foreach (Control c in control.Controls)
			{
				if (c is SuchPanel)
					continue;
				if (c is IEmptyableControl)
				{
					((IEmptyableControl)c).Empty();
					continue;
				}
				if (c is TextBoxBase)
					c.Text = "";
				else if (c is FenvitoComboBox && ((FenvitoComboBox)c).FireDirtyOn)
				{
					((FenvitoComboBox)c).FireDirtyOn = false;
					((ComboBox)c).SelectedIndex = -1;
					((FenvitoComboBox)c).FireDirtyOn = true;
				}
				else if (c is ComboBox)
					((ComboBox)c).SelectedIndex = -1;
				else if (c is TreeView)
					((TreeView)c).Nodes.Clear();
				else if (c is FenvitoDatePicker)
					((FenvitoDatePicker)c).FenvitoValue = null;
				else if (c is BasePicker)
					((BasePicker)c).DatensatzID = 0;
				LeereMaskeLaden(c);
			}
			isLoading = laden;
		}

		/// <summary>
		/// Locks or unlocks the input fields of the control and all its children; a search panel
		/// and a field whose protection is fixed (ProtectedSperre) stay as they are, and a field made
		/// of fields (a picker, the order tracking) switches its own parts.
		/// </summary>
		protected void SetEditable(Control control, bool editable)
		{
			if (control is SuchPanel || control is FenvitoTextBox { ProtectedSperre: true } || control is FenvitoRichTextBox { ProtectedSperre: true }
				|| control is FenvitoDatePicker { ProtectedSperre: true } || control is FenvitoButton { ProtectedSperre: true })
				return;
			if (control is IProtectableControl)
				((IProtectableControl)control).Protected = !editable;
			else
				foreach (Control c in control.Controls)
					SetEditable(c, editable);
		}

		/// <summary>
		/// Ends editing the current record: the mask leaves edit mode and a lockable record its lock
		/// (as when the window closes); setprotected also makes the mask read-only (Editiermodus).
		/// </summary>
		protected virtual void BearbeitenVerlassen(bool setprotected)
		{
			if (Datensatz is ILockableDatensatz)
				((ILockableDatensatz)Datensatz).LeaveEditmode();
			if (setprotected)
				Editiermodus(false);
			else
				editiermodus = false;
		}

		/// <summary>Called when the window leaves edit mode on its own (when it closes): a lockable record leaves its lock.</summary>
		protected virtual void OnAutoLeaveEditmode()
		{
			if (Datensatz is ILockableDatensatz)
				((ILockableDatensatz)Datensatz).LeaveEditmode();
		}

		/// <summary>
		/// Switches the mask into or out of edit mode: the fields of its tab control (given to
		/// InitFenvitoBaseClass), or of the window where it hands none, are opened or locked (its
		/// search panel stays as it is); the window then locks what it keeps locked.
		/// </summary>
		protected virtual void Editiermodus(bool an)
		{
			editiermodus = an;
			if (maske != null)
				SetEditable(maske, an);
			UpdateButtons();
		}

		/// <summary>
		/// Before the shown record is left: unsaved changes are saved (Yes) or discarded (No);
		/// false (Cancel, or a failed save) keeps the record.
		/// </summary>
		protected virtual bool Speicherabfrage()
		{
			IDatensatz ds = Datensatz;
			if (ds == null || !ds.Modified)
				return true;
			DialogResult res = MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Wollen Sie die vorgenommenen Änderungen speichern?"),
				Fenvito.Globalization.Sprachtools.Translate("Speichern"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if (res == DialogResult.Yes)
				return Speichern();
			if (res == DialogResult.No)
			{
				Verwerfen();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Asks whether the changed record is to be saved before going on (Yes saves, No goes on
		/// without saving and without discarding, Cancel stops); true when the caller may go on.
		/// </summary>
		protected bool SpeicherabfrageOhneVerwerfen()
		{
			IDatensatz ds = Datensatz;
			if (ds == null || !ds.Modified)
				return true;
			DialogResult res = MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Wollen Sie die vorgenommenen Änderungen speichern?"),
				Fenvito.Globalization.Sprachtools.Translate("Speichern"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if (res == DialogResult.Yes)
				return Speichern();
			return res == DialogResult.No;
		}

		/// <summary>The mask is loading a record (its change handlers don't count the edits).</summary>
		protected internal bool IsLoading
		{
			get { return isLoading; }
			set { isLoading = value; }
		}

		/// <summary>Validates the input fields inside the control; false if one refuses its input.</summary>
		protected bool ValidateAllControls(Control container)
		{
			return FenvitoDialogHelper.ValidateAllControls(container);
		}

		/// <summary>Loads the shown record anew.</summary>
		protected virtual void Neuladen()
		{
			UpdateButtons();
		}

		/// <summary>
		/// Called before a list's context menu opens (right click), to set up its entries: the mask's
		/// New, Edit and Delete as its buttons allow, then the mask's own (OnContextMenuAnpassen).
		/// </summary>
		protected virtual void BeforeShowContextMenu(FenvitoListView listView)
		{
			itemMenu.MenuItems.Clear();
			Func<ToolBarButton, bool> nutzbar = bu => bu.Enabled && bu.Visible && toolBar.Buttons.Contains(bu);
			miNeu.Enabled = nutzbar(buNeu);
			miBearbeiten.Enabled = nutzbar(buBearbeiten);
			miLöschen.Enabled = nutzbar(buLöschen);
			itemMenu.MenuItems.AddRange(new MenuItem[] { miNeu, miBearbeiten, miLöschen });
			OnContextMenuAnpassen(listView);
		}

		/// <summary>The entries of itemMenu put on the list menu opened last.</summary>
		private readonly System.Collections.Generic.List<MenuItem> kontextEinträge = new System.Collections.Generic.List<MenuItem>();

		/// <summary>
		/// Every list inside the control shows the mask's context menu (itemMenu) after its own
		/// entries: as its menu opens, the entries of the last one opened are taken off, the mask
		/// sets itemMenu up (BeforeShowContextMenu) and its entries go onto the list's menu.
		/// </summary>
		private void KontextmenüAnhängen(Control control)
		{
			foreach (Control c in control.Controls)
			{
				FenvitoListView lv = c as FenvitoListView;
				if (lv != null && lv.ContextMenu != null)
					lv.ContextMenu.Popup += delegate
					{
						foreach (MenuItem mi in kontextEinträge)
							if (mi.Parent != null)
								mi.Parent.MenuItems.Remove(mi);
						BeforeShowContextMenu(lv);
						kontextEinträge.Clear();
						foreach (MenuItem mi in itemMenu.MenuItems)
							kontextEinträge.Add(mi);
						lv.ContextMenu.MenuItems.AddRange(kontextEinträge.ToArray());
					};
				KontextmenüAnhängen(c);
			}
		}

		/// <summary>The lists' context menu; a mask adds its own entries in OnContextMenuAnpassen.</summary>
		protected ContextMenu itemMenu = new ContextMenu();

		/// <summary>Adds the mask's own entries to the context menu of the given list.</summary>
		protected virtual void OnContextMenuAnpassen(FenvitoListView lv) { }

		/// <summary>Takes over the settings the user kept for the mask.</summary>
		protected virtual void BenutzereinstellungenLaden() { }

		/// <summary>Keeps the mask's settings for the user; called when the mask is disposed.</summary>
		protected virtual void BenutzereinstellungenSpeichern() { }

		/// <summary>Shows the overview of the record's changes.</summary>
		protected virtual void ÄnderungsÜbersicht() { }

		/// <summary>Shows the history of the record's changes.</summary>
		protected virtual void ÄnderungsHistorie() { }

		/// <summary>Opens the window's chapter of the manual.</summary>
		protected virtual void OnHilfe()
		{
			WindowsControlLibrary.Base.HilfeToolkit.HilfeForm(this, HandBuchTyp, Name);
		}

		/// <summary>Puts the dialog buttons (OK, Cancel, extend) at the window's lower right corner.</summary>
		public virtual void UpdateButtonLocation()
		{
			int x = ClientSize.Width - 8;
			foreach (Button b in new Button[] { buAbbrechen, buOK })
			{
				x -= b.Width;
				b.Location = new Point(x, ClientSize.Height - b.Height - 8);
				b.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
				x -= 6;
			}
			buErweitern.Location = new Point(8, ClientSize.Height - buErweitern.Height - 8);
			buErweitern.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		}

		/// <summary>Runs the command of a toolbar button.</summary>
		protected virtual void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			if (e.Button == buNeu) Neu();
			else if (e.Button == buBearbeiten) Bearbeiten();
			else if (e.Button == buSpeichern)
			{
				// A saved record leaves edit mode and its lock (the masks' Speichern leave that to the button);
				// a mask that was in edit mode becomes read-only and is loaded again, as the masks' Verwerfen
				// loads it, which opens again what they keep usable outside edit mode (the machine's time filters).
				if (Speichern())
				{
					bool geschützt = editiermodus;
					BearbeitenVerlassen(geschützt);
					if (geschützt)
						MaskenLaden();
				}
			}
			else if (e.Button == buVerwerfen) Verwerfenabfrage();
			else if (e.Button == buLöschen) Löschen();
			else if (e.Button == buKopieren) Kopieren();
			else if (e.Button == buRefresh) Neuladen();
			else if (e.Button == buDrucken) Drucken();
			else if (e.Button == buSchnelldrucken)
			{
				Schnelldruck = true;
				try { Schnelldrucken(); }
				finally { Schnelldruck = false; }
			}
			else if (e.Button == buÄnderungen) ÄnderungsHistorie();
			else if (e.Button == buHilfe) OnHilfe();
			else if (e.Button == buBeenden) Close();
			// A window the close disposed is read no more; one the close left open (cancelled, or modal) keeps its buttons set.
			if (!IsDisposed)
				UpdateButtons();
		}

		/// <summary>
		/// The window closes from its close message on (WM_CLOSE), on which Mono validates the fields
		/// (ValidateChildren) before OnClosing; it stays open if the close was refused or cancelled.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == 0x0010)
				isClosing = schließenPrüfen = true;
			base.WndProc(ref m);
			schließenPrüfen = false;
			if (m.Msg == 0x0010 && !IsDisposed && Visible)
				isClosing = false;
		}

		/// <summary>Set from the close message until its closing events: Mono checks the fields in between.</summary>
		private bool schließenPrüfen;

		/// <summary>
		/// Validates the window's fields. On the close message only the focused field and the controls
		/// that hold it are validated, as Windows does when a window closes; Mono's Form would validate
		/// every field there, whose handlers expect a record or refuse what the user never entered.
		/// </summary>
		public override bool ValidateChildren()
		{
			return schließenPrüfen ? FokusPrüfen() : base.ValidateChildren();
		}

		/// <summary>The field that has the focus within the control: down through the containers' active controls.</summary>
		internal static Control FokussiertesFeld(Control c)
		{
			while (c is ContainerControl && ((ContainerControl)c).ActiveControl != null)
				c = ((ContainerControl)c).ActiveControl;
			return c;
		}

		/// <summary>Validates the focused field and the controls that hold it; false if one refuses its input.</summary>
		private bool FokusPrüfen()
		{
			Control c = FokussiertesFeld(ActiveControl);
			// A field disabled while it had the focus (a mask locked) has lost it on Windows: none is checked.
			if (c != null && !c.Enabled)
				return true;
			for (; c != null && c != this; c = c.Parent)
			{
				if (!c.CausesValidation)
					continue;
				System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
				((Action<System.ComponentModel.CancelEventArgs>)Delegate.CreateDelegate(typeof(Action<System.ComponentModel.CancelEventArgs>), c, "OnValidating"))(e);
				if (e.Cancel)
					return false;
				((Action<EventArgs>)Delegate.CreateDelegate(typeof(Action<EventArgs>), c, "OnValidated"))(EventArgs.Empty);
			}
			return true;
		}

		/// <summary>Closing asks to save a changed record (Cancel keeps the window open), then leaves its edit mode.</summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			isClosing = true;
			schließenPrüfen = false;
			base.OnClosing(e);
			if (!e.Cancel && !Speicherabfrage())
				e.Cancel = true;
			if (e.Cancel)
				isClosing = false;
			else
				OnAutoLeaveEditmode();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && !DesignMode && User.Current != null && lizenz != null)
				BenutzereinstellungenSpeichern();
			if (lizenz != null)
			{
				Lizenzen.CloseLicense(lizenz);
				lizenz = null;
			}
			base.Dispose(disposing);
		}
	}
}
