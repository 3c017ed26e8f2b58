/*
 * Shows and edits projects in a dialog: a search panel lists the projects, and a tab control with
 * seven pages shows the one selected. Selecting a row first asks whether to save pending changes.
 * It then builds a Projekt from the ID in the row's Tag and has tabLoader fill only the visible
 * page; other pages load when they are shown or just before saving. All handlers share the fields
 * aktProjekt, editiermodus and inserting, and inserting stops the list's selection handler from
 * reacting while code adds, selects or rewrites rows. Saving validates the controls, loads any
 * unloaded tabs, copies the controls into the project, checks the dates, stores the project and
 * then refreshes the list row and the tabs. Budget figures come from ProjektBudgets over month and
 * year ranges taken either from the local calendar or from FiBu booking periods.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using CallaTia;
using PersonalModul;

namespace ProjektModul
{
	/// <summary>
	/// Project dialog built on FenvitoBaseForm. The base class supplies the toolbar buttons,
	/// PermSet, user, dbConn and the editiermodus flag, and this class drives them by overriding
	/// Neu, Bearbeiten, Speichern, Verwerfen, Löschen, Kopieren, Drucken and UpdateButtons.
	/// </summary>
	public class ProjektFormular : WindowsControlLibrary.FenvitoBaseForm
	{
		/// <summary>
		/// Column labels for the budget tab. The designer assigns the Akt/Vor pairs, which describe
		/// calendar periods. cbBuchungsmonat_CheckedChanged swaps between them and the Lfd/Folge
		/// pairs below.
		/// </summary>
		private const string AktMonat = "akt. Monat";
		private const string AktJahr = "akt. Jahr";

		private const string VorMonat = "Vormonat";
		private const string VorJahr = "Vorjahr";

		/// <summary>
		/// Labels used while the FiBu booking month is active: the "current" columns show the
		/// running period and the "Vor" columns show the following one.
		/// </summary>
		private const string LfdMonat = "lfd. Monat";
		private const string LfdJahr = "lfd. Jahr";

		private const string FolgeMonat = "Folgemonat";
		private const string FolgeJahr = "Folgejahr";


		#region Variable(n)
		/// <summary>
		/// The project shown in the tabs. It is null when no row is selected or after a delete.
		/// Several tab loaders dereference it without a check, so they rely on their callers having
		/// set it first.
		/// </summary>
		private Projekt				aktProjekt;
		/// <summary>
		/// Discount lists created at runtime from another module. This form sets only ProjektID on
		/// them, through the interface.
		/// </summary>
		private WindowsControlLibrary.Interface.IProjektRabatteControl	ucEinkaufsRabatte;
		private WindowsControlLibrary.Interface.IProjektRabatteControl	ucVerkaufsRabatte;
		/// <summary>
		/// Documents panel created at runtime. TabPageBelegeLaden fills it by project ID.
		/// </summary>
		private WindowsControlLibrary.Interface.IBelegInfoPanel belegInfoSuchPanel;
		/// <summary>
		/// Set while code adds, selects or rewrites list rows, or writes budget fields.
		/// ProjektListView_SelectedIndexChanged and Neu return at once while it is true, so every
		/// path that sets it must clear it again.
		/// </summary>
		private bool				inserting;
		/// <summary>
		/// True when the form was opened as a search dialog. It is passed to InitFenvitoBaseClass
		/// and PrepareButtons.
		/// </summary>
		private bool				suche;
		/// <summary>
		/// True when at least one RW licence exists. It is read once in the constructor, and
		/// BerechneBudget checks it before it uses booking periods.
		/// </summary>
		private	bool				fiBuLizenz;

		/// <summary>
		/// termine and kontakte are interface views of the same objects held in ucTermine and
		/// ucKontakte. They are used only to set ProjektID.
		/// </summary>
		private WindowsControlLibrary.Interface.ITermineControl		termine;
		private WindowsControlLibrary.Interface.IKontaktControl		kontakte;

		private WindowsControlLibrary.FenvitoTabControl tcProjekt;
		private System.Windows.Forms.TabPage tabProjekt;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.FenvitoLabel label1;
		private WindowsControlLibrary.FenvitoLabel label2;
		private WindowsControlLibrary.FenvitoLabel label3;
		private WindowsControlLibrary.FenvitoLabel label4;
		private System.Windows.Forms.GroupBox groupBox2;
		private WindowsControlLibrary.FenvitoLabel label5;
		private WindowsControlLibrary.FenvitoRichTextBox tbBeschreibung;
		private WindowsControlLibrary.FenvitoTextBox tbNummer;
		private WindowsControlLibrary.FenvitoTextBox tbBezeichnung;
		private WindowsControlLibrary.FenvitoDatePicker dateStart;
		private WindowsControlLibrary.FenvitoDatePicker dateAbschluss;
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.FenvitoCheckBox cbSperre;
		private WindowsControlLibrary.FenvitoLabel label6;
		private System.Windows.Forms.ToolBarButton buTagebuch;
		private System.Windows.Forms.ToolBarButton buProjektPlan;
		private System.Windows.Forms.TabPage tabDokumente;
		private System.Windows.Forms.GroupBox groupBox3;
		private WindowsControlLibrary.FocusableGroupBox groupBox4;
		private WindowsControlLibrary.FenvitoSplitter fenvitoSplitter1;
		private WindowsControlLibrary.SpecialControls.DocControl docControl1;
		private WindowsControlLibrary.FenvitoTextBox rtbText;
		private PersonalModul.PersonalPicker ppBearbeiter;
		private ProjektSuchPanel ucSuchPanel;
		private System.Windows.Forms.TabPage tabBudget;
		private System.Windows.Forms.GroupBox gbPlanung;
		private System.Windows.Forms.GroupBox gbKosten;
		private System.Windows.Forms.GroupBox gbSaldo;
		private WindowsControlLibrary.FenvitoLabel label9;
		private WindowsControlLibrary.FenvitoLabel label10;
		private WindowsControlLibrary.FenvitoLabel label11;
		private WindowsControlLibrary.FenvitoLabel label12;
		private WindowsControlLibrary.FenvitoLabel label13;
		private WindowsControlLibrary.FenvitoLabel label14;
		private WindowsControlLibrary.FenvitoLabel label19;
		private WindowsControlLibrary.FenvitoLabel label22;
		private WindowsControlLibrary.DecimalTextBox tbSPersGesamt;
		private WindowsControlLibrary.DecimalTextBox tbSPersVorJahr;
		private WindowsControlLibrary.DecimalTextBox tbSMatGesamt;
		private WindowsControlLibrary.DecimalTextBox tbSMatVorJahr;
		private WindowsControlLibrary.DecimalTextBox tbSPersAktJahr;
		private WindowsControlLibrary.DecimalTextBox tbSMatAktJahr;
		private WindowsControlLibrary.DecimalTextBox tbPlanPers;
		private WindowsControlLibrary.DecimalTextBox tbPlanMaterial;
		private WindowsControlLibrary.DecimalTextBox tbKPersVorMonat;
		private WindowsControlLibrary.DecimalTextBox tbKPersAktMonat;
		private WindowsControlLibrary.DecimalTextBox tbKPersAktJahr;
		private WindowsControlLibrary.DecimalTextBox tbKMatGesamt;
		private WindowsControlLibrary.DecimalTextBox tbKPersVorJahr;
		private WindowsControlLibrary.DecimalTextBox tbKMatAktJahr;
		private WindowsControlLibrary.DecimalTextBox tbKPersGesamt;
		private WindowsControlLibrary.DecimalTextBox tbKMatVorMonat;
		private WindowsControlLibrary.DecimalTextBox tbKMatVorJahr;
		private WindowsControlLibrary.DecimalTextBox tbKMatAktMonat;
		private System.Windows.Forms.GroupBox gbZeitraum;
		private System.Windows.Forms.CheckBox cbBuchungsmonat;
		private WindowsControlLibrary.FenvitoLabel laAktMonat;
		private WindowsControlLibrary.FenvitoLabel laVorMonat;
		private WindowsControlLibrary.FenvitoTextBox tbAktMonat;
		private WindowsControlLibrary.FenvitoTextBox tbVorMonat;
		private WindowsControlLibrary.FenvitoLabel laSVorJahr;
		private WindowsControlLibrary.FenvitoLabel laSAktJahr;
		private WindowsControlLibrary.FenvitoLabel laKVorJahr;
		private WindowsControlLibrary.FenvitoLabel laKAktJahr;
		private WindowsControlLibrary.FenvitoLabel laKVorMonat;
		private WindowsControlLibrary.FenvitoLabel laKAktMonat;
		private System.Windows.Forms.TabPage tabPageKonditionen;
		private WindowsControlLibrary.FocusableGroupBox groupBox5;
		private WindowsControlLibrary.FenvitoLabel laVerkaufsRabatteListView;
		private WindowsControlLibrary.FenvitoSplitter fenvitoSplitter2;
		private WindowsControlLibrary.FocusableGroupBox groupBox6;
		private WindowsControlLibrary.FenvitoLabel laEinkaufsRabatteListView;
		private System.Windows.Forms.TabPage tabBelege;
		private WindowsControlLibrary.FenvitoLabel laBelege;
		private System.Windows.Forms.TabPage tabKontakte;
		private WindowsControlLibrary.FocusableGroupBox fgbKontakte;
		/// <summary>
		/// Placeholder in the Kontakte group that SwapControls replaces with the loaded contact
		/// control.
		/// </summary>
		private WindowsControlLibrary.FenvitoUserControl ucKontakteDummy;
		/// <summary>
		/// The designer creates an empty control here. The constructor replaces it with the control
		/// loaded from the other module.
		/// </summary>
		private WindowsControlLibrary.FenvitoUserControl ucKontakte;
		private WindowsControlLibrary.FenvitoSplitter splPersonalTermineKontakte;
		private WindowsControlLibrary.FocusableGroupBox fgbTermine;
		private WindowsControlLibrary.FenvitoUserControl ucTermineDummy;
		private WindowsControlLibrary.FenvitoUserControl ucTermine;
		private System.Windows.Forms.TabPage tabStunden;
		private System.Windows.Forms.GroupBox gbProjektstunden;
		private WindowsControlLibrary.FenvitoLabel label8;
		private WindowsControlLibrary.FenvitoLabel label7;
		private WindowsControlLibrary.DecimalTextBox tbIstStunden;
		private WindowsControlLibrary.DecimalTextBox tbSollStunden;
		/// <summary>
		/// Hour and resource list on the Zeitkonto tab. Its Änderung event is wired in
		/// InitializeComponent to ucRessourcen_Änderung, which recalculates actual hours and
		/// budgets.
		/// </summary>
		private ProjektModul.Ressourcen.RessourcenListView ucRessourcen;
		#endregion

		#region Konstruktoren
		/// <summary>
		/// Opens the form as a normal project dialog, not as a search dialog.
		/// </summary>
		public ProjektFormular() : this(false) {}
		
		///<summary>Lädt eine Projekt-Such-Dialog</summary>
		public ProjektFormular(bool suche) : base(LizenzTyp.WaWi_Management, "60")
		{
			//
			// Erforderlich für Windows Form-Designer-Unterstützung
			//
			InitializeComponent();

			// In the designer, no user, database or runtime controls are available, so everything
			// after this line is skipped.
			if (DesignMode) return;

			user = Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;
			// This is only a starting state; UpdateButtons further down sets the save button again
			// from the project and the permissions.
			buSpeichern.Enabled = ucSuchPanel.lvProjekt.Focused && PermSet.Edit;

			// The diary and plan buttons are created here rather than in the designer. They are
			// inserted at fixed positions 7 and 8 of the inherited toolbar, and their image
			// indices 21 and 22 must exist in imageList.
			buTagebuch = new ToolBarButton("Tagebuch");
			buTagebuch.ToolTipText = "Tagebuch zu aktuell gewähltem Projekt aufrufen";
			buTagebuch.ImageIndex = 21;
			buTagebuch.Enabled = true;
			buTagebuch.Visible = true;
			toolBar.Buttons.Insert(7, buTagebuch);

			buProjektPlan = new ToolBarButton("Projektplan");
			buProjektPlan.ToolTipText = "Projektplan zum aktuell gewählten Projekt aufrufen";
			buProjektPlan.ImageIndex = 22;
			buProjektPlan.Enabled = true;
			buProjektPlan.Visible = true;
			toolBar.Buttons.Insert(8, buProjektPlan);

			// Copy and change-history buttons are switched on here. UpdateButtons later makes the
			// copy button depend on a current project and edit permission.
			buKopieren.Enabled = true;
			buKopieren.Visible = true;
			buÄnderungen.Enabled = true;
			buÄnderungen.Visible = true;
			this.suche = suche;
			SecurityLevel = 2;
			InitFenvitoBaseClass(ucSuchPanel, tcProjekt, suche);

			// Counting RW licences once here means BerechneBudget does not query licences on every
			// recalculation.
			fiBuLizenz = Lizenzen.GetLicenseCount(LizenzTyp.RW) > 0;
			ppBearbeiter.User = user;

			// Selecting a row loads that project; activating a row (double-click or Enter) starts
			// editing it through Bearbeiten.
			ucSuchPanel.ProjektListView.SelectedIndexChanged += new EventHandler(ProjektListView_SelectedIndexChanged);
			ucSuchPanel.ProjektListView.ItemActivate += new EventHandler(ProjektListView_ItemActivate);
			// Leaving either planning field saves the project at once, see tbPlanPers_Leave.
			tbPlanPers.Leave +=new EventHandler(tbPlanPers_Leave);
			tbPlanMaterial.Leave +=new EventHandler(tbPlanMaterial_Leave);
			cbBuchungsmonat.CheckedChanged += new EventHandler(cbBuchungsmonat_CheckedChanged);

			// The discount, document, contact and appointment controls are created by type name
			// from another module. Each one replaces a placeholder in the designer layout, so the
			// placeholder must stay in place.
			ucEinkaufsRabatte = (WindowsControlLibrary.Interface.IProjektRabatteControl)WindowsControlLibrary.Interface.ObjectSupport.ObjectLoader(WindowsControlLibrary.Interface.Dlls.WaWi, "ArtikelModul.Rabatte.EinkaufProjektArtikelpreiseControl");
			WindowsControlLibrary.Interface.ObjectSupport.SwapControls(laEinkaufsRabatteListView, (Control)ucEinkaufsRabatte);
			ucVerkaufsRabatte = (WindowsControlLibrary.Interface.IProjektRabatteControl)WindowsControlLibrary.Interface.ObjectSupport.ObjectLoader(WindowsControlLibrary.Interface.Dlls.WaWi, "ArtikelModul.Rabatte.VerkaufProjektArtikelpreiseControl");
			WindowsControlLibrary.Interface.ObjectSupport.SwapControls(laVerkaufsRabatteListView, (Control)ucVerkaufsRabatte);

			belegInfoSuchPanel = (WindowsControlLibrary.Interface.IBelegInfoPanel)WindowsControlLibrary.Interface.ObjectSupport.ObjectLoader(WindowsControlLibrary.Interface.Dlls.WaWi, "GeschäftspartnerModul.BelegInfoSuchPanel");
			WindowsControlLibrary.Interface.ObjectSupport.SwapControls(laBelege, (Control)belegInfoSuchPanel);

			//Kontakte laden
			ucKontakte = (WindowsControlLibrary.FenvitoUserControl)WindowsControlLibrary.Interface.ObjectSupport.ObjectLoader(WindowsControlLibrary.Interface.Dlls.WaWi, "MarketingModul.ucKontaktControl");
			WindowsControlLibrary.Interface.ObjectSupport.SwapControls(ucKontakteDummy, ucKontakte);
			// The cast goes through object because FenvitoUserControl does not implement
			// IKontaktControl at compile time. The interface is checked only at runtime, on the
			// loaded control.
			kontakte = (WindowsControlLibrary.Interface.IKontaktControl)(object)ucKontakte;

			//Termine laden
			ucTermine = (WindowsControlLibrary.FenvitoUserControl)WindowsControlLibrary.Interface.ObjectSupport.ObjectLoader(WindowsControlLibrary.Interface.Dlls.WaWi, "PIMModul.TermineControl");
			WindowsControlLibrary.Interface.ObjectSupport.SwapControls(ucTermineDummy, ucTermine);
			termine = (WindowsControlLibrary.Interface.ITermineControl)(object)ucTermine;

			// The empty mask, button states and read-only mode are set before change tracking is
			// installed two lines below.
			LeereMaskeLaden(this);
			UpdateButtons();
			Editiermodus(false);
			// Change tracking covers every control on the tab control except the appointment and
			// contact controls, which are excluded.
			ChangedHandlerInstallieren(tcProjekt);
			ChangedHandlerDeinstallieren(ucTermine);
			ChangedHandlerDeinstallieren(ucKontakte);

			// The search starts with "*", so the list is filled when the dialog opens.
			ucSuchPanel.AbfrageBeginnen("*", "");

			// Each tab has a loader that runs only when its page is shown and not yet loaded.
			// Handlers mark pages unloaded to force a reload.
			tabLoader.Add(tabProjekt, new MethodInvoker(TabAllgemeinLaden));
			tabLoader.Add(tabDokumente, new MethodInvoker(TabDokumenteLaden));
			tabLoader.Add(tabPageKonditionen, new MethodInvoker(TabKonditionenLaden));
			tabLoader.Add(tabBelege, new MethodInvoker(TabPageBelegeLaden));
			tabLoader.Add(tabBudget, new MethodInvoker(TabBudgetLaden));
			tabLoader.Add(tabStunden, new MethodInvoker(TabRessourcenLaden));
			tabLoader.Add(tabKontakte, new MethodInvoker(TabKontakteLaden));

			// The document control is bound to the project path from the user's DocPfad.
			// TabDokumenteLaden later activates it for each project ID.
			WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPfad pfade = new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPfad(user);

			docControl1.Initialize("projektdokumente", 1, pfade.Projekte);

			// The dialog always opens on the general project tab.
			tcProjekt.SelectedTab = tabProjekt;
		}
		#endregion

		#region Eigenschaften
		/// <summary>
		/// Gives the base class the current project as a generic record. It is null when none is
		/// selected.
		/// </summary>
		protected override WindowsControlLibrary.IDatensatz Datensatz
		{
			get { return aktProjekt; }
		}

		/// <summary>
		/// Read-only access to the current project for callers outside the form, such as a search
		/// dialog reading the selected result.
		/// </summary>
		public Projekt AktProjekt
		{
			get { return aktProjekt; }
		}
		#endregion
	
		#region TabchangeEvents
		/// <summary>
		/// Keeps the loader for each tab page together with its loaded state.
		/// SichtbareTabpageAnzeigen runs the visible page's loader only when that page is not yet
		/// loaded.
		/// </summary>
		WindowsControlLibrary.TabPageLadeToolkit tabLoader = new WindowsControlLibrary.TabPageLadeToolkit();

		/// <summary>
		/// Fills the documents list with the entries of the current project.
		/// </summary>
		private void TabPageBelegeLaden()
		{
			belegInfoSuchPanel.FillProjektBelege(aktProjekt.ID);
		}

		/// <summary>
		/// Filters the contact and appointment controls to the current project; both sit on the
		/// Kontakte tab.
		/// </summary>
		private void TabKontakteLaden()
		{
			kontakte.ProjektID = aktProjekt.ID;
			termine.ProjektID  = aktProjekt.ID;
		}

		/// <summary>
		/// Copies the project's general fields into the controls of the first tab. DatenAusDialog
		/// reads the same controls back.
		/// </summary>
		private void TabAllgemeinLaden()
		{
			tbNummer.Text = aktProjekt.Nummer;
			ppBearbeiter.Mitarbeiter = aktProjekt.Bearbeiter;
			tbBezeichnung.Text = aktProjekt.Bezeichnung;
			tbBeschreibung.Rtf = aktProjekt.Beschreibung;
			dateStart.FenvitoValue = aktProjekt.Start;
			dateAbschluss.FenvitoValue = aktProjekt.Abschluss;
			cbSperre.Checked = aktProjekt.Sperre;
		}

		/// <summary>
		/// Shows target hours and loads the project's resources and booked hours into the list for
		/// this project ID.
		/// </summary>
		private void TabRessourcenLaden()
		{
			tbSollStunden.Value = AktProjekt.Sollstunden;
			ucRessourcen.Laden(AktProjekt.ID, 0, AktProjekt.Ressourcen, AktProjekt.Stunden);
			// Ist-Stunden are recalculated at once from the project's hours, which also refreshes
			// the budget figures.
			ucRessourcen_Änderung(this, EventArgs.Empty);
		}

		/// <summary>
		/// Shows the stored planning values, then recalculates the cost and balance figures. The
		/// planning fields' Leave handlers call it again after saving.
		/// </summary>
		private void TabBudgetLaden()
		{
			tbPlanPers.Value = aktProjekt.ProjektPlanung.Personalkosten;
			tbPlanMaterial.Value = aktProjekt.ProjektPlanung.Materialkosten;
			BerechneBudget();
		}

		/// <summary>
		/// The documents tab is also loaded directly from the selection handler, so it checks for a
		/// project itself.
		/// </summary>
		private void TabDokumenteLaden()
		{
			if (aktProjekt != null)
			{
				docControl1.Activate(aktProjekt.ID, aktProjekt.Nummer.ToString());
				rtbText.Text = aktProjekt.Text;
			}
		}

		/// <summary>
		/// Points both discount lists at the current project.
		/// </summary>
		private void TabKonditionenLaden()
		{
			ucEinkaufsRabatte.ProjektID = AktProjekt.ID;
			ucVerkaufsRabatte.ProjektID = AktProjekt.ID;
		}

		#endregion

		#region Sonstige Methoden
		///<summary>Projektdetails anzeigen/aktualisieren</summary>
		protected override void MaskenLaden()
		{
			// With no current project, nothing is loaded and the button states are left as they
			// were.
			if (aktProjekt != null)
			{
				// Loading the visible tab must run with editiermodus off. The previous mode is
				// restored afterwards, so reloading does not end an edit that is in progress.
				bool edit = editiermodus;
				editiermodus = false;
				tabLoader.SichtbareTabpageAnzeigen();
				editiermodus = edit;
				UpdateButtons();
			}
		}

		///<summary>Buttonstatus prüfen und setzen</summary>
		protected override void UpdateButtons()
		{
			// Example: a loaded, unmodified project with edit permission, outside edit mode,
			// enables Neu and Bearbeiten and disables Speichern and Verwerfen. Once it is
			// modified, Neu turns off and Speichern turns on.
			bool valid = aktProjekt != null,
				 modified = valid && aktProjekt.Modified,
				 permEdit = PermSet.Edit;

			// Saving and discarding need both pending changes and edit permission.
			buVerwerfen.Enabled = (modified == false) ? false:permEdit;
			buSpeichern.Enabled = (modified == false) ? false:permEdit;
			buNeu.Enabled = (modified == true) ? false:permEdit;
			// Bearbeiten is offered only when a project exists and the form is not already in edit
			// mode.
			buBearbeiten.Enabled = (valid == false || editiermodus == true) ? false:permEdit;
			buKopieren.Enabled = (valid && PermSet.New);
			buLöschen.Enabled = (valid && PermSet.Delete);

			// PrepareButtons may overwrite the states set above, so the lines after it reapply the
			// rules that must win. Verwerfen follows Speichern, and Kopieren depends on edit
			// permission, not on new permission.
			PrepareButtons(suche);
			buVerwerfen.Enabled = buSpeichern.Enabled;
			buKopieren.Enabled = (valid && PermSet.Edit);
			// Change history exists only for a loaded project.
			miDatensatzÄnderungen.Enabled = (aktProjekt != null);
			buTagebuch.Enabled = valid;
			buProjektPlan.Enabled = valid;
		}

		/// <summary>
		/// Only delegates to the base class. Any project-specific rule for switching edit mode
		/// would go here.
		/// </summary>
		protected override void Editiermodus(bool editable)
		{
			base.Editiermodus(editable);

		}

		///<summary>Controlwerte den einzelnen Propertys der klasse Projekt zuweisen</summary>
		private void DatenAusDialog()
		{
			// Reads the controls of several tabs: general, hours, budget and documents. Unloaded
			// tabs would still hold the previous project's values, which is why Speichern loads
			// them all first.
			aktProjekt.Nummer = tbNummer.Text;
			aktProjekt.Bearbeiter = ppBearbeiter.Mitarbeiter;
			// The ID is copied only when an employee is selected. Clearing the picker leaves the
			// previous bearbeiterID on the project.
			if (aktProjekt.Bearbeiter != null)
				aktProjekt.bearbeiterID = ppBearbeiter.PersID;
			aktProjekt.Bezeichnung = tbBezeichnung.Text;
			aktProjekt.Beschreibung = tbBeschreibung.Rtf;
			aktProjekt.Start = dateStart.FenvitoValue;
			aktProjekt.Abschluss = dateAbschluss.FenvitoValue;
			// The status is derived from the dates and the server time each time the dialog data
			// is taken over. It is never entered by the user.
			aktProjekt.status = Projekt.GetStatus(aktProjekt.Start, aktProjekt.Abschluss, dbConn.GetDateTime());
			aktProjekt.Sperre = cbSperre.Checked;
			// Target hours come from the Zeitkonto tab, and the planning values below come from
			// the budget tab.
			aktProjekt.Sollstunden = tbSollStunden.Value;

			aktProjekt.ProjektPlanung.Materialkosten = tbPlanMaterial.Value;
			aktProjekt.ProjektPlanung.Personalkosten = tbPlanPers.Value;

			// The free text is taken from the documents tab.
			aktProjekt.Text = rtbText.Text;
		}

		///<summary>Das Abschlußdatum muss nach Startdatum liegen!</summary>
		private bool ValidateDatumsangabe()
		{
			// A project without a start date is rejected outright.
			if (aktProjekt.Start == null)
				return false;

			// A missing end date is replaced on the project itself by the largest date the pickers
			// allow, so it always passes the order check and is saved that way.
			if (aktProjekt.Abschluss == null)
				aktProjekt.Abschluss = new WindowsControlLibrary.FenvitoDate(new DateTime(9999, 1, 1));

			// Equal start and end dates count as valid. Only an end date before the start date
			// fails.
			if (aktProjekt.Start.Date > aktProjekt.Abschluss.Date)
				return false;
			else
				return true;

		}

		///<summary>Update Listview</summary>
		private void UpdateListView()
		{
			// Flag the update so that re-sorting and editing items does not reach
			// ProjektListView_SelectedIndexChanged and reload the project.
			inserting = true;
			// Rows are found by the project ID stored in their Tag. If no row carries this ID,
			// nothing is written and only the guard is cleared.
			ListViewItem item = ucSuchPanel.ProjektListView.FindByTag(aktProjekt.ID);
			if (item != null)
			{
				// A freshly added row from Neu or Kopieren has only one subitem, so it is padded
				// up to the column count before indices 1 to 5 are written.
				while(item.SubItems.Count < ucSuchPanel.ProjektListView.Columns.Count)
					item.SubItems.Add("");

				// Column order: 0 number, 1 designation, 2 status, 3 start, 4 end, 5 employee's
				// full name.
				item.SubItems[0].Text = aktProjekt.Nummer.ToString();
				item.SubItems[1].Text = aktProjekt.Bezeichnung.ToString();
				// The status is computed from the database server's time, not the local clock, so
				// it matches the status stored by DatenAusDialog.
				item.SubItems[2].Text= Projekt.GetStatus(aktProjekt.Start, aktProjekt.Abschluss, dbConn.GetDateTime()).ToString();
				// A project without dates shows empty cells instead of a date.
				if (aktProjekt.Start == null)
					item.SubItems[3].Text = "";
				else
					item.SubItems[3].Text = aktProjekt.Start.Date.ToShortDateString();

				if (aktProjekt.Abschluss == null)
					item.SubItems[4].Text = "";
				else
					item.SubItems[4].Text = aktProjekt.Abschluss.Date.ToShortDateString();
				
				if (aktProjekt.Bearbeiter != null)
					item.SubItems[5].Text = aktProjekt.Bearbeiter.VollName;
				else
					item.SubItems[5].Text = "";
				
				// Re-sorting by number puts a new or renamed project in its place.
				ucSuchPanel.ProjektListView.SortBy(0, true);
			}
			// Cleared whether or not a row was found.
			inserting = false;
		}

		/// <summary>
		/// Fills the cost and balance fields for total, current month, previous month, current year
		/// and previous year. In calendar mode in month 5 of year Y, the month ranges are 5/Y and
		/// 4/Y and the year ranges are Y and Y-1. In booking mode with current period 11/Y and next
		/// period 12/Y, the ranges are 11/Y, 12/Y, Y and Y+1.
		/// </summary>
		private void BerechneBudget()
		{
			// Budgets need a saved project; with the FiBu-Buchungsmonat option checked, they also
			// need a FiBu licence, or the method returns and leaves the fields as they were.
			if (aktProjekt == null || aktProjekt.IsNew) return;
			if (!fiBuLizenz && cbBuchungsmonat.Checked) return;

			// By default the periods come from the local clock: "current" is this month and year,
			// and "previous" is the month before and the year before.
			int iCurrYear = DateTime.Now.Year;
			int iCurrMonth = DateTime.Now.Month;
			// In calendar mode, the second year column always covers the year before the current
			// one.
			int iYear, iMonth, iLastYear = iCurrYear-1;

			// January has no earlier month in the same year, so it rolls back to December of the
			// year before. For example, month 1 of year Y gives month 12 of year Y-1.
			if (iCurrMonth == 1)
			{
				iYear = iCurrYear-1;
				iMonth = 12;
			}
			else
			{
				iYear = iCurrYear;
				iMonth = iCurrMonth-1;
			}

			// With the booking-month option, both period pairs come from FiBu. The "current" slots
			// take the current booking period and the "Vor" slots take the next period. The labels
			// switched in cbBuchungsmonat_CheckedChanged name them lfd./Folge to match.
			if (cbBuchungsmonat.Checked)
			{
				try
				{
					FiBuModul.BuchungPeriode current = new FiBuModul.BuchungPeriode(user, WindowsControlLibrary.BPStatus.Aktuell);
					FiBuModul.BuchungPeriode next = new FiBuModul.BuchungPeriode(user, WindowsControlLibrary.BPStatus.Folgeperiode);

					if (current != null && next != null)
					{
						// The booking periods replace the calendar values for every range computed
						// below.
						iCurrYear = current.Jahr;
						iCurrMonth = current.Monat;

						iYear = next.Jahr;
						iMonth = next.Monat;

						// In this mode the second year slot holds the year after the current
						// booking year, not the one before it.
						iLastYear = iCurrYear +1;
					}
				}
				catch(ApplicationException)
				{
					// Constructing a booking period throws ApplicationException when none exists
					// yet. Unchecking the box here fires CheckedChanged again, which resets the
					// labels and reloads in calendar mode.
					MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Der FiBu-Buchungsmonat kann nicht benutzt werden, da noch keine Buchungsperiode angelegt wurde."), Fenvito.Globalization.Sprachtools.Translate("Achtung"));
					cbBuchungsmonat.Checked = false;
					return;
				}
			}

			// Both period boxes show month/year, for example 4/Y for the previous month in
			// calendar mode.
			tbAktMonat.Text = Fenvito.Globalization.Sprachtools.Translate( "{0}/{1}", iCurrMonth, iCurrYear );
			tbVorMonat.Text = Fenvito.Globalization.Sprachtools.Translate( "{0}/{1}", iMonth, iYear );
			
			// Every range runs from the first to the last day of its month or year. DaysInMonth
			// gives the correct last day, for example 29 for February in a leap year.
			DateTime curFirst = new DateTime(iCurrYear, iCurrMonth, 1);
			// Each month range runs from day 1 to the month's last day. For month 4 that is day
			// 30.
			DateTime curLast = new DateTime(iCurrYear, iCurrMonth, DateTime.DaysInMonth(iCurrYear, iCurrMonth));

			DateTime curYearFirst = new DateTime(iCurrYear, 1, 1);
			DateTime curYearLast = new DateTime(iCurrYear, 12, DateTime.DaysInMonth(iCurrYear, 12));

			DateTime lastFirst = new DateTime(iYear, iMonth, 1);
			DateTime lastLast = new DateTime(iYear, iMonth, DateTime.DaysInMonth(iYear, iMonth));

			DateTime lastYearFirst = new DateTime(iLastYear, 1, 1);
			DateTime lastYearLast = new DateTime(iLastYear, 12, DateTime.DaysInMonth(iLastYear, 12));

			// inserting stays set while the figures are written, so handlers that check it ignore
			// these programmatic changes.
			inserting = true;

			// MinValue and MaxValue stand for the whole lifetime of the project in the "Gesamt"
			// columns.
			tbKPersGesamt.Value = ProjektBudgets.Personalkosten(aktProjekt, DateTime.MinValue, DateTime.MaxValue);
			tbKPersAktMonat.Value = ProjektBudgets.Personalkosten(aktProjekt, curFirst, curLast);
			tbKPersVorMonat.Value = ProjektBudgets.Personalkosten(aktProjekt, lastFirst, lastLast);
			tbKPersAktJahr.Value = ProjektBudgets.Personalkosten(aktProjekt, curYearFirst, curYearLast);
			tbKPersVorJahr.Value = ProjektBudgets.Personalkosten(aktProjekt, lastYearFirst, lastYearLast);

			tbKMatGesamt.Value = ProjektBudgets.Materialkosten(aktProjekt, DateTime.MinValue, DateTime.MaxValue);
			tbKMatAktMonat.Value = ProjektBudgets.Materialkosten(aktProjekt, curFirst, curLast);
			tbKMatVorMonat.Value = ProjektBudgets.Materialkosten(aktProjekt, lastFirst, lastLast);
			tbKMatAktJahr.Value = ProjektBudgets.Materialkosten(aktProjekt, curYearFirst, curYearLast);
			tbKMatVorJahr.Value = ProjektBudgets.Materialkosten(aktProjekt, lastYearFirst, lastYearLast);

			// Balances have no month columns; only total and the two year ranges are computed.
			tbSPersGesamt.Value = ProjektBudgets.SaldoPersonalkosten(aktProjekt, DateTime.MinValue, DateTime.MaxValue);
			tbSPersAktJahr.Value = ProjektBudgets.SaldoPersonalkosten(aktProjekt, curYearFirst, curYearLast);
			tbSPersVorJahr.Value = ProjektBudgets.SaldoPersonalkosten(aktProjekt, lastYearFirst, lastYearLast);

			tbSMatGesamt.Value = ProjektBudgets.SaldoMaterialkosten(aktProjekt, DateTime.MinValue, DateTime.MaxValue);
			tbSMatAktJahr.Value = ProjektBudgets.SaldoMaterialkosten(aktProjekt, curYearFirst, curYearLast);
			tbSMatVorJahr.Value = ProjektBudgets.SaldoMaterialkosten(aktProjekt, lastYearFirst, lastYearLast);

			// The planning group shows the year currently used for the "current" columns, which
			// may be the booking year.
			gbPlanung.Text = Fenvito.Globalization.Sprachtools.Translate("Planung {0}", iCurrYear);
			
			// Cleared at the end. The early returns above happen before the guard is set, so they
			// never leave it set.
			inserting = false;
		}
		#endregion Methoden

		#region Toolbarevents
		///<summary>Protokoll aufrufen</summary>
		private void Tagebuch()
		{
			// An open edit is saved before the diary opens, so the diary works with the stored
			// project.
			if (aktProjekt == null || !buTagebuch.Enabled) return;
			if (editiermodus)
				Speichern();
			
			// The diary dialog gets the user and the current project, and it is disposed once it
			// closes.
			ProjektModul.ProjektTagebuch.ProjektTagebuchFormular	pt = new ProjektModul.ProjektTagebuch.ProjektTagebuchFormular(user, aktProjekt);
			pt.ShowDialog(this);
			pt.Dispose();
		}

		private void ProjektPlan()
		{
			if (aktProjekt == null || !buProjektPlan.Enabled) return;
			// Unlike Tagebuch, this asks the user whether to save; the plan still opens whatever
			// the answer is.
			if (editiermodus)
				Speicherabfrage();

			// The plan dialog is modal and gets the same project instance that the form holds.
			ProjektModul.ProjektPlan.ProjektPlanForm pt = new ProjektModul.ProjektPlan.ProjektPlanForm(user, aktProjekt);
			pt.ShowDialog(this);
			pt.Dispose();

			// The main window is selected again after the modal plan dialog closes.
			WindowsControlLibrary.FenvitoBaseForm.MainWindow.Select();
		}

		///<summary>Erzeugt einen neuen Projekt-Datensatz</summary>
		protected override void Neu()
		{
			// While code is adding or selecting rows, a new record is not started.
			if (inserting) 
				return;

			// The button is disabled while the current project has changes or the user lacks edit
			// permission.
			if (buNeu.Enabled == false)
				return;

			// Only a positive answer from Speicherabfrage continues. Otherwise the current project
			// and the mask stay unchanged.
			if (Speicherabfrage())
			{
				// Ends editing of the previous project before it is replaced.
				BearbeitenVerlassen(true);
				tcProjekt.SelectedTab = tabProjekt;

				// The new project is still unsaved and IsNew, so the budget loader leaves the cost
				// fields unchanged until after it is saved.
				aktProjekt = new Projekt();

				editiermodus = false;
                // Every tab is reset and loaded against the new empty project with editiermodus
                // off, so the loaders fill the controls without marking the record as changed.
                // Editing is enabled only afterwards.
                tabLoader.AlleTabpagesAufUngeladenZurücksetzen();
				tabLoader.AlleUngeladenenTabpagesLaden();
				editiermodus = true;

				// The defaults are set after the tab loaders run, because loading would overwrite
				// them with the empty project's values. Both dates default to the server's current
				// day.
				tbSollStunden.Value = 0;
				tbPlanMaterial.Value = 0;
				tbPlanPers.Value = 0;
				dateStart.Value = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime().Date;
				dateAbschluss.Value = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime().Date;

				Editiermodus(true);

				// The new row is added under the inserting guard. Selecting it would otherwise
				// trigger a Speicherabfrage and reload the unsaved project from the database.
				inserting = true;
				ListViewItem item = new ListViewItem();
				// The row gets only the number and the ID. UpdateListView pads and fills the other
				// columns after the first save.
				item.SubItems[0].Text = aktProjekt.Nummer;
				item.Tag = aktProjekt.ID;
				ucSuchPanel.ProjektListView.Items.Add(item);
				item.Selected = true;
				item.Focused = true;
				inserting = false;

                // Focus goes to the number field, the first field the user fills in.
                tbNummer.Focus();
			}
		}

		///<summary>aktuell gewählten Projekt-Datensatz bearbeiten</summary>
		protected override void Bearbeiten()
		{
			try
			{
				// When QueryEditmode returns true, the mask is reloaded before editing starts, so
				// the controls show the project's current values.
				if (AktProjekt.QueryEditmode())
				{
					MaskenLaden();
				}

				if (!editiermodus && buBearbeiten.Enabled)
				{
					Editiermodus(true);
				}

				// When the tab control is hidden, the search panel is expanded so that the edit
				// fields become visible.
				if ( !tcProjekt.Visible )
					ucSuchPanel.Erweitern();

				// Without the management licence, every tab except the first is made read-only. A
				// tooltip explains why.
				if (Lizenzen.GetLicenseCount(LizenzTyp.WaWi_Management) <= 0)
				{
					string msg = "Sie benötigen das Zusatzmodul Management für diese Funktionalität.";
					WindowsControlLibrary.FenvitoDialogHelper.SetEditable(tabBudget, false, toolTip, msg);
					WindowsControlLibrary.FenvitoDialogHelper.SetEditable(tabStunden, false, toolTip, msg);
					WindowsControlLibrary.FenvitoDialogHelper.SetEditable(tabPageKonditionen, false, toolTip, msg);
					WindowsControlLibrary.FenvitoDialogHelper.SetEditable(tabBelege, false, toolTip, msg);
					WindowsControlLibrary.FenvitoDialogHelper.SetEditable(tabDokumente, false, toolTip, msg);
					WindowsControlLibrary.FenvitoDialogHelper.SetEditable(this.tabKontakte, false, toolTip, msg);
				}

				// Editing starts on the designation field.
				tbBezeichnung.Focus();
				UpdateButtons();
			}
			catch(WindowsControlLibrary.EditmodeFailedException ex)
			{
				// A failed switch to edit mode is reported through the application's notification
				// channel, not a message box.
				WindowsControlLibrary.FenvitoEvents.Notification(ex);
			}
			catch(ApplicationException ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		///<summary>aktuelle Änderungen am aktuellen Projekt-Datensatz speichern</summary>
		protected override bool Speichern()
		{
            // The controls on all tabs are validated first. If validation fails, only the buttons
            // are refreshed and nothing is written to the project.
            if (this.ValidateAllControls(this.tcProjekt))
			{
			    try
			    {
				    // Tabs the user never opened still hold the values from the last project
				    // shown. Loading them first makes DatenAusDialog read this project's values
				    // instead.
				    tabLoader.AlleUngeladenenTabpagesLaden();

					DatenAusDialog();

					// The date check runs after DatenAusDialog, because it inspects the project's
					// properties, not the pickers.
					if (ValidateDatumsangabe() == false)
					{
						DialogResult result = MessageBox.Show(this, Fenvito.Globalization.Sprachtools.Translate("Das Abschlußdatum muss nach Startdatum liegen!"), Fenvito.Globalization.Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
						if ( result == DialogResult.OK )
						{
							dateStart.Focus();
							return false;	
						}
					}

					// The list row and the tabs are refreshed only after a successful save. When
					// SaveFirst returns false, the method falls through and returns false with no
					// message.
					if (aktProjekt.SaveFirst())
					{
					    // The buttons are refreshed first, then the list row gets the saved
					    // values, and finally the visible tab is reloaded from the stored project.
					    UpdateButtons();
					    UpdateListView();
						MaskenLaden();
						return true;
					}
				}
					
				catch (ApplicationException ex)
				{
					// Errors during saving are reported and the method returns false. The project
					// keeps the values DatenAusDialog copied into it.
					WindowsControlLibrary.FenvitoEvents.Notification(ex, Fenvito.Globalization.Sprachtools.Translate("Fehler beim Speichern"));
					return false;
				}
			}
			else
			{
				UpdateButtons();
				return false;
			}

			return false;
	
		}

		///<summary>Änderung am aktuellen Datensatz verwerfen</summary>
		protected override void Verwerfen()
		{
			// Without a current project there is nothing to discard.
			if (aktProjekt == null) return;

			// Reject runs only when there are real changes. Otherwise the dialog just leaves edit
			// mode. A project rejected back to a deleted state loses its list row.
			if (editiermodus && buVerwerfen.Enabled && aktProjekt.Modified)
			{
				aktProjekt.Reject();
				MaskenLaden();
				Editiermodus(false);
				if (aktProjekt.Deleted)
					ucSuchPanel.ProjektListView.DeleteItem(aktProjekt.ID);
			}
			else
				Editiermodus(false);

			// The mask is reloaded on both paths, so the controls show the project's current
			// values after edit mode ends.
			UpdateButtons();
			MaskenLaden();
		}

		protected override void Löschen()
		{
			// The button state, set by UpdateButtons from the current project and the delete
			// permission, decides whether anything is deleted.
			if (!buLöschen.Enabled)
				return;
				
			// Outside edit mode this deletes the whole project. Inside edit mode on the Zeitkonto
			// tab, it deletes the selected resource entry instead.
			if (editiermodus == false && ucSuchPanel.ProjektListView.SelectedItems.Count > 0)
			{
				// The default button is No, so pressing Enter does not delete.
				DialogResult result = MessageBox.Show(this, Fenvito.Globalization.Sprachtools.Translate("Dieses Projekt samt zugeordneten Ressourcen wirklich löschen?"), Fenvito.Globalization.Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if (result == DialogResult.Yes)
				{
					try
					{
						// The document column is removed while the project ID is still known,
						// before the project row is deleted.
						docControl1.Activate(aktProjekt.ID, "");
						docControl1.KillColumn(aktProjekt.ID);
						aktProjekt.Delete();
						// The field is cleared before the list row is removed, so the selection
						// change that follows finds no current project to ask about saving.
						aktProjekt = null;
						// The row is removed by the ID in the selected row's Tag, because
						// aktProjekt has already been cleared.
						ucSuchPanel.ProjektListView.DeleteItem(ucSuchPanel.ProjektListView.SelectedItems[0].Tag);
					}
					catch(ApplicationException e)
					{
						WindowsControlLibrary.FenvitoEvents.Notification(e, Fenvito.Globalization.Sprachtools.Translate("Achtung"));
					}
				}
			}
			else
			{
				if (editiermodus == true && tcProjekt.SelectedTab == tabStunden)
				{
					// In edit mode on the Zeitkonto tab, only the selected resource entry is
					// deleted; the project stays.
					ucRessourcen.Löschen();
				}
				else
					return;
			}

			// Not reached when edit mode on another tab makes the method return early.
			UpdateButtons();
		}

		protected override void Kopieren()
		{
			// Copying needs a selected row; without one, the method does nothing.
			if( ucSuchPanel.ProjektListView.SelectedItems.Count > 0 )
			{
				if ( Speicherabfrage() == false ) return;

				// The copy dialog supplies the day and year offsets; only a Yes result makes the
				// copy.
				ProjektKopierenDlg diag = new ProjektKopierenDlg();
				DialogResult result = diag.ShowDialog( this );
				if( result == DialogResult.Yes )
				{
					// The day and year offsets from the copy dialog shift the copy's dates and
					// every plan step's dates by the same amount, except that an open end date
					// (stored as year 9999) stays open. Years are added before days, so
					// with 1 year and 10 days a start on the 5th of a month moves to the 15th of
					// that month one year later.
					int days = diag.itbDay.Value,
						years = diag.itbYear.Value,
						oldID = aktProjekt.ID;
				
					BearbeitenVerlassen(true);
					// oldID is read before this line, because the copy replaces aktProjekt and the
					// plan steps must come from the original.
					aktProjekt = new Projekt( aktProjekt );
					// A project without dates (as Neu writes it) is copied without them.
					if (aktProjekt.Start != null)
						aktProjekt.Start = (WindowsControlLibrary.FenvitoDate)aktProjekt.Start.Date.AddYears(years).AddDays(days);
					if (aktProjekt.Abschluss != null && aktProjekt.Abschluss.Date.Year < 9999)
						aktProjekt.Abschluss = (WindowsControlLibrary.FenvitoDate)aktProjekt.Abschluss.Date.AddYears(years).AddDays(days);
					try
					{
						// The copy must be saved to get its own ID. If SaveFirst fails, the copy
						// is deleted again and the list is not changed.
						if( aktProjekt.SaveFirst() )
						{
							new ProjektModul.ProjektPlan.Projektplan( );
							// Plan steps are copied only after the copy has been saved, because
							// each step needs the new project's ID. Every copied step starts again
							// at status 0 and "0%".
							var schritte = ProjektModul.ProjektPlan.Projektplan.Load( oldID );
							for( int i = 0; i < schritte.Count; i++ )
							{
								    ProjektModul.ProjektPlan.ProjektSchritt schritt = new ProjektModul.ProjektPlan.ProjektSchritt( schritte[i], true );
									// Each copied step is attached to the new project's ID, not to
									// oldID.
									schritt.ProjektPlanID = aktProjekt.ID;
									// A step without dates is copied without them.
									if (schritt.Start != null)
										schritt.Start = (WindowsControlLibrary.FenvitoDate)schritt.Start.Date.AddYears(years).AddDays(days);
									if (schritt.Ende != null)
										schritt.Ende = (WindowsControlLibrary.FenvitoDate)schritt.Ende.Date.AddYears(years).AddDays(days);
									schritt.StatusInt = 0;
									schritt.Status = "0%";
									schritt.Save();
							}

							ListViewItem item = new ListViewItem();
							// The Tag is set after Selected, so under the inserting guard no
							// selection handler reads the row before it is complete.
							// UpdateListView then fills its columns.
							inserting = true;
							// The row is added and selected under the guard, so the selection
							// handler does not reload or ask to save.
							ucSuchPanel.ProjektListView.Items.Add( item );
							item.Selected = true;
							item.Focused = true;
							item.Tag = aktProjekt.ID;
							inserting = false;
							
							// Fills the new row's columns from the copy and re-sorts the list by
							// number.
							UpdateListView();
							// Every tab is marked unloaded so that each tab shows the copy, not
							// the original's cached controls.
							tabLoader.AlleTabpagesAufUngeladenZurücksetzen();
							tcProjekt.SelectedTab = tabProjekt;
							MaskenLaden();
						}
						else
							aktProjekt.Delete();						
					}
					catch ( Exception ex )
					{
						// Any exception during copying is shown as a translated message. The
						// dialog is still disposed afterwards.
						WindowsControlLibrary.FenvitoEvents.Notification(Fenvito.Globalization.Sprachtools.Translate( ex.Message ));
					}
				}
				// Disposed whatever the dialog result was.
				diag.Dispose();
			}
		}

		protected override void Drucken()
		{
			// A project in edit mode must be saved before printing. If the save fails, nothing is
			// printed.
			if (AktProjekt != null && AktProjekt.Editiermodus == true )
			{
				if ( this.Speichern() == false ) return;
			}
			// The print job takes the search panel's current criteria, so it covers the same
			// projects as the list.
			ProjektDruck druck = new ProjektDruck();
			druck.SetSuchParams( ucSuchPanel.SuchBegriffe,
				ucSuchPanel.SuchArt,
				ucSuchPanel.Aktive,
				ucSuchPanel.Offene,
				ucSuchPanel.Abgeschlossene,
				ucSuchPanel.Betreuer,
				ucSuchPanel.DateVon,
				ucSuchPanel.DateBis );
			druck.AktProjekt = this.AktProjekt;
			// The settings dialog is told how many projects the list currently holds.
			ProjektDruckeinstellungen dialog = new ProjektDruckeinstellungen( druck, ucSuchPanel.lvProjekt.Items.Count );
			if( dialog.ShowDialog() == DialogResult.OK )
			{
				// Only preview and XML export are handled here. Any other action prints nothing
				// but still reaches Save.
				switch( dialog.DruckAction )
				{
					case WindowsControlLibrary.DruckEinstellungen.DruckAction.DruckVorschau:
						druck.DruckVorschau();
						break;
					case WindowsControlLibrary.DruckEinstellungen.DruckAction.XmlExport:
						DataSet ds = druck.DataSetErzeugen();
						ds.WriteXml( dialog.XmlExportFileName );
						break;			
				}
				// Save is called for both actions, preview and XML export.
				druck.Save();
			}
		}

		///<summary>Protokollaufruf über shortcut F6</summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// F6 opens the diary from anywhere in the dialog and consumes the key.
			if (keyData == Keys.F6)
			{
				Tagebuch();
				UpdateButtons();
				return true;
			}

			// All other keys go through the base class's normal handling.
			return base.ProcessCmdKey (ref msg, keyData);
		}
		#endregion Toolbarevents

		#region Toolbar Override
		protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			// The base class handles the standard buttons first. The two buttons added in the
			// constructor are checked only afterwards.
			base.OnToolbarButtonClick (e);

			try
			{								
				if (e.Button == buTagebuch)
				{
					Tagebuch();
					UpdateButtons();
				}

				if (e.Button == buProjektPlan)
				{
					ProjektPlan();
					UpdateButtons();
				}
			}
			catch (CallaTia.LicenseException){}
		}
		#endregion

		void cbBuchungsmonat_CheckedChanged(object sender, EventArgs e)
		{
			// In booking mode, "current" columns read "lfd." and the second columns read "Folge";
			// in calendar mode they read "akt." and "Vor".
			if (cbBuchungsmonat.Checked)
			{
				laAktMonat.Text = LfdMonat;
				laKAktMonat.Text = LfdMonat;
				laKAktJahr.Text = LfdJahr;
				laSAktJahr.Text = LfdJahr;
				
				laKVorMonat.Text = FolgeMonat;
				laVorMonat.Text = FolgeMonat;
				laKVorJahr.Text = FolgeJahr;
				laSVorJahr.Text = FolgeJahr;
			}
			else
			{
				laAktMonat.Text = AktMonat;
				laKAktMonat.Text = AktMonat;
				laKAktJahr.Text = AktJahr;
				laSAktJahr.Text = AktJahr;

				laKVorMonat.Text = VorMonat;
				laVorMonat.Text = VorMonat;
				laKVorJahr.Text = VorJahr;
				laSVorJahr.Text = VorJahr;
			}

			// Both the labels and the period basis change, so the budget tab is marked unloaded
			// and recalculated.
			tabLoader.TabPageAlsNichtGeladenMarkieren(tabBudget);
			// MaskenLaden recalculates only if the budget tab is the visible one; otherwise the
			// unloaded mark makes it recalculate when the tab is next shown.
			MaskenLaden();
		}

		void ucRessourcen_Änderung(object sender, EventArgs e)
		{
			// Example: hour entries of 2.5 and 3 give 5.5 actual hours.
			decimal istStunden = new decimal(0);
			// The actual hours are the sum of all booked hour entries of the project. An empty
			// list gives 0.
			foreach(ProjektModul.Ressourcen.Projektstunde stunden in AktProjekt.Stunden)
				istStunden += stunden.Stunden;

			tbIstStunden.Value = istStunden;

			// The costs depend on the booked hours, so the budget figures are refreshed as well.
			BerechneBudget();
		}

		///<summary>Änderungshistorie anzeigen</summary>
		protected override void ÄnderungsHistorie()
		{
			// History is shown only for a loaded project. The using block disposes the dialog
			// after it closes.
			if (aktProjekt != null)
			{
				using (Fenvito.Änderungsverfolgung.HistoryAnzeigeDialog hi = new Fenvito.Änderungsverfolgung.HistoryAnzeigeDialog(aktProjekt.History))
				{
					hi.ShowDialog(this);
				}
			}
		}

		protected override void ÄnderungsÜbersicht()
		{
			// Shows the change overview for the whole project module, independent of the current
			// project.
			using (Fenvito.Änderungsverfolgung.ÄnderungsübersichtFormular dlg = new Fenvito.Änderungsverfolgung.ÄnderungsübersichtFormular(Fenvito.Änderungsverfolgung.HistoryModul.Projekt))
			{
				dlg.ShowDialog(this);
			}
		}

		#region Suche Änderung
		private void ProjektListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Selections made by code under the inserting guard are ignored here.
			if (inserting) return;

			// If the user cancels the save prompt, the form keeps the current project. The list
			// selection is not reverted here.
			if ( Speicherabfrage() )
			{
				if ( ucSuchPanel.ProjektListView.SelectedItems.Count > 0 )
				{
					// The previous project leaves edit mode before the newly selected one is
					// loaded by its ID, which is stored in the row's Tag.
					BearbeitenVerlassen(true);
					if (aktProjekt != null)
						aktProjekt.LeaveEditmode();
			
					// The row's Tag holds the project ID as an int, so each selection reloads the
					// project from its ID.
					aktProjekt = new Projekt((int)ucSuchPanel.ProjektListView.SelectedItems[0].Tag);
					// The newly loaded project starts outside edit mode.
					BearbeitenVerlassen(false);
					MaskenLaden();

					// When the base class's pageflag is set, edit mode is requested for the new
					// project at once.
					if ( pageflag == true )
						AktProjekt.QueryEditmode();

					// The documents tab is loaded directly. Any other visible tab is marked
					// unloaded and reloaded, so it shows the new project.
					if (tcProjekt.SelectedTab == tabDokumente)
						TabDokumenteLaden();
					else
					{
						tabLoader.TabPageAlsNichtGeladenMarkieren(tcProjekt.SelectedTab);
						tabLoader.SichtbareTabpageAnzeigen();
					}

					UpdateButtons();
				}
				else
				{
					BearbeitenVerlassen(true);
					// With no selection, the form holds no project; the mask is emptied only when
					// pageflag is not set.
					aktProjekt = null;
					if ( pageflag == false )
						LeereMaskeLaden(tcProjekt);
					Editiermodus(false);

					// With no selection, the document control is locked and every tab is marked
					// unloaded, so nothing from the previous project remains editable.
					docControl1.Protected = true;

					tabLoader.AlleTabpagesAufUngeladenZurücksetzen();

					UpdateButtons();
				}
			}
		}
		#endregion

		private void tcProjekt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Without the management licence, only the project tab may be used. The other tabs are
			// hidden and a message is shown.
			if ( Lizenzen.GetLicenseCount(LizenzTyp.WaWi_Management) <= 0 && tcProjekt.SelectedTab != tabProjekt )
			{
				tabBudget.Hide();
				tabStunden.Hide();
				tabPageKonditionen.Hide();
				tabBelege.Hide();
				tabDokumente.Hide();
				tabKontakte.Hide();
				MessageBox.Show("Sie benötigen das Zusatzmodul Management für diese Funktionalität.");
			}
			// MaskenLaden runs the loader for the newly visible tab if that tab is not yet loaded.
			MaskenLaden();
			UpdateButtons();
		}

		private void ProjektListView_ItemActivate(object sender, EventArgs e)
		{
			// Activating a row starts editing the project that the selection already loaded.
			Bearbeiten();
			UpdateButtons();
		}

		private void tbPlanPers_Leave(object sender, EventArgs e)
		{
			// Leaving a planning field saves the whole project at once and then recalculates the
			// budget figures.
			if ( aktProjekt == null ) return;
			aktProjekt.ProjektPlanung.Personalkosten = tbPlanPers.Value;
			Speichern();
			TabBudgetLaden();
		}

		private void tbPlanMaterial_Leave(object sender, EventArgs e)
		{
			// Same flow as tbPlanPers_Leave, for the material planning value.
			if ( aktProjekt == null ) return;
			aktProjekt.ProjektPlanung.Materialkosten = tbPlanMaterial.Value;
			Speichern();
			// Reloading the budget tab shows the saved planning value and recalculates the
			// balances.
			TabBudgetLaden();
		}

		protected override void Dispose(bool disposing)
		{
			// Disposes the designer's component container before the base class disposes the form.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Designer layout: search panel on the left, tab control on the right. Labels and empty
		/// user controls serve as placeholders for the controls loaded in the constructor. Budget
		/// and actual-hour boxes are read-only. Both date pickers run up to the same largest date
		/// that ValidateDatumsangabe uses for an open end. The tab change and resource change
		/// handlers are wired here.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjektFormular));
			this.tcProjekt = new WindowsControlLibrary.FenvitoTabControl();
			this.tabProjekt = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.tbBeschreibung = new WindowsControlLibrary.FenvitoRichTextBox();
			this.label5 = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label6 = new WindowsControlLibrary.FenvitoLabel();
			this.cbSperre = new WindowsControlLibrary.FenvitoCheckBox();
			this.dateAbschluss = new WindowsControlLibrary.FenvitoDatePicker();
			this.dateStart = new WindowsControlLibrary.FenvitoDatePicker();
			this.tbBezeichnung = new WindowsControlLibrary.FenvitoTextBox();
			this.tbNummer = new WindowsControlLibrary.FenvitoTextBox();
			this.label4 = new WindowsControlLibrary.FenvitoLabel();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.ppBearbeiter = new PersonalModul.PersonalPicker();
			this.tabBudget = new System.Windows.Forms.TabPage();
			this.gbZeitraum = new System.Windows.Forms.GroupBox();
			this.tbVorMonat = new WindowsControlLibrary.FenvitoTextBox();
			this.tbAktMonat = new WindowsControlLibrary.FenvitoTextBox();
			this.laVorMonat = new WindowsControlLibrary.FenvitoLabel();
			this.laAktMonat = new WindowsControlLibrary.FenvitoLabel();
			this.cbBuchungsmonat = new System.Windows.Forms.CheckBox();
			this.gbSaldo = new System.Windows.Forms.GroupBox();
			this.tbSPersGesamt = new WindowsControlLibrary.DecimalTextBox();
			this.tbSPersVorJahr = new WindowsControlLibrary.DecimalTextBox();
			this.tbSMatGesamt = new WindowsControlLibrary.DecimalTextBox();
			this.tbSMatVorJahr = new WindowsControlLibrary.DecimalTextBox();
			this.label22 = new WindowsControlLibrary.FenvitoLabel();
			this.laSVorJahr = new WindowsControlLibrary.FenvitoLabel();
			this.laSAktJahr = new WindowsControlLibrary.FenvitoLabel();
			this.tbSPersAktJahr = new WindowsControlLibrary.DecimalTextBox();
			this.tbSMatAktJahr = new WindowsControlLibrary.DecimalTextBox();
			this.label14 = new WindowsControlLibrary.FenvitoLabel();
			this.label13 = new WindowsControlLibrary.FenvitoLabel();
			this.gbKosten = new System.Windows.Forms.GroupBox();
			this.tbKPersVorMonat = new WindowsControlLibrary.DecimalTextBox();
			this.tbKPersAktMonat = new WindowsControlLibrary.DecimalTextBox();
			this.tbKPersAktJahr = new WindowsControlLibrary.DecimalTextBox();
			this.tbKMatGesamt = new WindowsControlLibrary.DecimalTextBox();
			this.tbKPersVorJahr = new WindowsControlLibrary.DecimalTextBox();
			this.tbKMatAktJahr = new WindowsControlLibrary.DecimalTextBox();
			this.tbKPersGesamt = new WindowsControlLibrary.DecimalTextBox();
			this.tbKMatVorMonat = new WindowsControlLibrary.DecimalTextBox();
			this.label19 = new WindowsControlLibrary.FenvitoLabel();
			this.laKVorJahr = new WindowsControlLibrary.FenvitoLabel();
			this.laKAktJahr = new WindowsControlLibrary.FenvitoLabel();
			this.laKVorMonat = new WindowsControlLibrary.FenvitoLabel();
			this.laKAktMonat = new WindowsControlLibrary.FenvitoLabel();
			this.tbKMatVorJahr = new WindowsControlLibrary.DecimalTextBox();
			this.tbKMatAktMonat = new WindowsControlLibrary.DecimalTextBox();
			this.label12 = new WindowsControlLibrary.FenvitoLabel();
			this.label11 = new WindowsControlLibrary.FenvitoLabel();
			this.gbPlanung = new System.Windows.Forms.GroupBox();
			this.tbPlanPers = new WindowsControlLibrary.DecimalTextBox();
			this.tbPlanMaterial = new WindowsControlLibrary.DecimalTextBox();
			this.label10 = new WindowsControlLibrary.FenvitoLabel();
			this.label9 = new WindowsControlLibrary.FenvitoLabel();
			this.tabStunden = new System.Windows.Forms.TabPage();
			this.ucRessourcen = new ProjektModul.Ressourcen.RessourcenListView();
			this.gbProjektstunden = new System.Windows.Forms.GroupBox();
			this.label8 = new WindowsControlLibrary.FenvitoLabel();
			this.label7 = new WindowsControlLibrary.FenvitoLabel();
			this.tbIstStunden = new WindowsControlLibrary.DecimalTextBox();
			this.tbSollStunden = new WindowsControlLibrary.DecimalTextBox();
			this.tabPageKonditionen = new System.Windows.Forms.TabPage();
			this.groupBox6 = new WindowsControlLibrary.FocusableGroupBox();
			this.laEinkaufsRabatteListView = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoSplitter2 = new WindowsControlLibrary.FenvitoSplitter();
			this.groupBox5 = new WindowsControlLibrary.FocusableGroupBox();
			this.laVerkaufsRabatteListView = new WindowsControlLibrary.FenvitoLabel();
			this.tabBelege = new System.Windows.Forms.TabPage();
			this.laBelege = new WindowsControlLibrary.FenvitoLabel();
			this.tabDokumente = new System.Windows.Forms.TabPage();
			this.groupBox4 = new WindowsControlLibrary.FocusableGroupBox();
			this.docControl1 = new WindowsControlLibrary.SpecialControls.DocControl();
			this.fenvitoSplitter1 = new WindowsControlLibrary.FenvitoSplitter();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.rtbText = new WindowsControlLibrary.FenvitoTextBox();
			this.tabKontakte = new System.Windows.Forms.TabPage();
			this.fgbKontakte = new WindowsControlLibrary.FocusableGroupBox();
			this.ucKontakteDummy = new WindowsControlLibrary.FenvitoUserControl();
			this.ucKontakte = new WindowsControlLibrary.FenvitoUserControl();
			this.splPersonalTermineKontakte = new WindowsControlLibrary.FenvitoSplitter();
			this.fgbTermine = new WindowsControlLibrary.FocusableGroupBox();
			this.ucTermineDummy = new WindowsControlLibrary.FenvitoUserControl();
			this.ucTermine = new WindowsControlLibrary.FenvitoUserControl();
			this.ucSuchPanel = new ProjektSuchPanel();
			this.tcProjekt.SuspendLayout();
			this.tabProjekt.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabBudget.SuspendLayout();
			this.gbZeitraum.SuspendLayout();
			this.gbSaldo.SuspendLayout();
			this.gbKosten.SuspendLayout();
			this.gbPlanung.SuspendLayout();
			this.tabStunden.SuspendLayout();
			this.gbProjektstunden.SuspendLayout();
			this.tabPageKonditionen.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.tabBelege.SuspendLayout();
			this.tabDokumente.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.tabKontakte.SuspendLayout();
			this.fgbKontakte.SuspendLayout();
			this.fgbTermine.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			this.imageList.Images.SetKeyName(2, "");
			this.imageList.Images.SetKeyName(3, "");
			this.imageList.Images.SetKeyName(4, "");
			this.imageList.Images.SetKeyName(5, "");
			this.imageList.Images.SetKeyName(6, "");
			this.imageList.Images.SetKeyName(7, "");
			this.imageList.Images.SetKeyName(8, "");
			this.imageList.Images.SetKeyName(9, "");
			this.imageList.Images.SetKeyName(10, "");
			this.imageList.Images.SetKeyName(11, "");
			this.imageList.Images.SetKeyName(12, "");
			this.imageList.Images.SetKeyName(13, "");
			this.imageList.Images.SetKeyName(14, "");
			this.imageList.Images.SetKeyName(15, "");
			this.imageList.Images.SetKeyName(16, "");
			this.imageList.Images.SetKeyName(17, "");
			this.imageList.Images.SetKeyName(18, "");
			this.imageList.Images.SetKeyName(19, "");
			this.imageList.Images.SetKeyName(20, "");
			this.imageList.Images.SetKeyName(21, "");
			this.imageList.Images.SetKeyName(22, "");
			// 
			// buDrucken
			// 
			this.buDrucken.Visible = true;
			// 
			// toolBar
			// 
			this.toolBar.Dock = System.Windows.Forms.DockStyle.None;
			this.toolBar.Size = new System.Drawing.Size(928, 42);
			this.toolBar.TabIndex = 1;
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(272, 520);
			this.buAbbrechen.TabIndex = 5;
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(192, 520);
			this.buOK.TabIndex = 4;
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(352, 520);
			this.buErweitern.TabIndex = 6;
			// 
			// tcProjekt
			// 
			this.tcProjekt.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tcProjekt.ControlGuid = new System.Guid("c17f7105-62b4-499e-8775-49d7a3977eef");
			this.tcProjekt.Controls.Add(this.tabProjekt);
			this.tcProjekt.Controls.Add(this.tabBudget);
			this.tcProjekt.Controls.Add(this.tabStunden);
			this.tcProjekt.Controls.Add(this.tabPageKonditionen);
			this.tcProjekt.Controls.Add(this.tabBelege);
			this.tcProjekt.Controls.Add(this.tabDokumente);
			this.tcProjekt.Controls.Add(this.tabKontakte);
			this.tcProjekt.Location = new System.Drawing.Point(392, 48);
			this.tcProjekt.Name = "tcProjekt";
			this.tcProjekt.SelectedIndex = 0;
			this.tcProjekt.Size = new System.Drawing.Size(536, 496);
			this.tcProjekt.TabIndex = 3;
			this.tcProjekt.SelectedIndexChanged += new System.EventHandler(this.tcProjekt_SelectedIndexChanged);
			// 
			// tabProjekt
			// 
			this.tabProjekt.Controls.Add(this.groupBox2);
			this.tabProjekt.Controls.Add(this.groupBox1);
			this.tabProjekt.Location = new System.Drawing.Point(4, 24);
			this.tabProjekt.Name = "tabProjekt";
			this.tabProjekt.Size = new System.Drawing.Size(528, 468);
			this.tabProjekt.TabIndex = 0;
			this.tabProjekt.Text = "Projekt";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.tbBeschreibung);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox2.Location = new System.Drawing.Point(0, 160);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(528, 308);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			// 
			// tbBeschreibung
			// 
			this.tbBeschreibung.AcceptsTab = true;
			this.tbBeschreibung.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tbBeschreibung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBeschreibung.HideSelection = false;
			this.tbBeschreibung.Location = new System.Drawing.Point(96, 32);
			this.tbBeschreibung.MaxLength = 65000;
			this.tbBeschreibung.Name = "tbBeschreibung";
			this.tbBeschreibung.Protected = false;
			this.tbBeschreibung.Size = new System.Drawing.Size(416, 264);
			this.tbBeschreibung.TabIndex = 1;
			this.tbBeschreibung.TabStop = false;
			this.tbBeschreibung.Text = "";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 24);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(88, 21);
			this.label5.TabIndex = 0;
			this.label5.Text = "Beschreibung";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.cbSperre);
			this.groupBox1.Controls.Add(this.dateAbschluss);
			this.groupBox1.Controls.Add(this.dateStart);
			this.groupBox1.Controls.Add(this.tbBezeichnung);
			this.groupBox1.Controls.Add(this.tbNummer);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.ppBearbeiter);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(528, 160);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 120);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(80, 21);
			this.label6.TabIndex = 9;
			this.label6.Text = "Bearbeiter";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbSperre
			// 
			this.cbSperre.Location = new System.Drawing.Point(408, 88);
			this.cbSperre.Name = "cbSperre";
			this.cbSperre.Size = new System.Drawing.Size(96, 24);
			this.cbSperre.TabIndex = 8;
			this.cbSperre.Text = "Sperre";
			// 
			// dateAbschluss
			// 
			this.dateAbschluss.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
			this.dateAbschluss.Location = new System.Drawing.Point(272, 88);
			this.dateAbschluss.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateAbschluss.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateAbschluss.Name = "dateAbschluss";
			this.dateAbschluss.Size = new System.Drawing.Size(88, 24);
			this.dateAbschluss.TabIndex = 7;
			// 
			// dateStart
			// 
			this.dateStart.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
			this.dateStart.Location = new System.Drawing.Point(96, 88);
			this.dateStart.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateStart.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateStart.Name = "dateStart";
			this.dateStart.Size = new System.Drawing.Size(88, 24);
			this.dateStart.TabIndex = 5;
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung.Location = new System.Drawing.Point(96, 56);
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Size = new System.Drawing.Size(408, 21);
			this.tbBezeichnung.TabIndex = 3;
			// 
			// tbNummer
			// 
			this.tbNummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbNummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNummer.Location = new System.Drawing.Point(96, 24);
			this.tbNummer.Name = "tbNummer";
			this.tbNummer.Size = new System.Drawing.Size(112, 21);
			this.tbNummer.TabIndex = 1;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(200, 88);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 21);
			this.label4.TabIndex = 6;
			this.label4.Text = "Abschluss";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 88);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 21);
			this.label3.TabIndex = 4;
			this.label3.Text = "Start";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(120, 21);
			this.label2.TabIndex = 2;
			this.label2.Text = "Bezeichnung";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 21);
			this.label1.TabIndex = 0;
			this.label1.Text = "Nummer";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ppBearbeiter
			// 
			this.ppBearbeiter.Location = new System.Drawing.Point(96, 120);
			this.ppBearbeiter.Mitarbeiter = null;
			this.ppBearbeiter.Name = "ppBearbeiter";
			this.ppBearbeiter.Size = new System.Drawing.Size(408, 21);
			this.ppBearbeiter.TabIndex = 10;
			// 
			// tabBudget
			// 
			this.tabBudget.Controls.Add(this.gbZeitraum);
			this.tabBudget.Controls.Add(this.gbSaldo);
			this.tabBudget.Controls.Add(this.gbKosten);
			this.tabBudget.Controls.Add(this.gbPlanung);
			this.tabBudget.Location = new System.Drawing.Point(4, 24);
			this.tabBudget.Name = "tabBudget";
			this.tabBudget.Size = new System.Drawing.Size(528, 468);
			this.tabBudget.TabIndex = 3;
			this.tabBudget.Text = "Budgets";
			// 
			// gbZeitraum
			// 
			this.gbZeitraum.Controls.Add(this.tbVorMonat);
			this.gbZeitraum.Controls.Add(this.tbAktMonat);
			this.gbZeitraum.Controls.Add(this.laVorMonat);
			this.gbZeitraum.Controls.Add(this.laAktMonat);
			this.gbZeitraum.Controls.Add(this.cbBuchungsmonat);
			this.gbZeitraum.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbZeitraum.Location = new System.Drawing.Point(0, 320);
			this.gbZeitraum.Name = "gbZeitraum";
			this.gbZeitraum.Size = new System.Drawing.Size(528, 148);
			this.gbZeitraum.TabIndex = 3;
			this.gbZeitraum.TabStop = false;
			this.gbZeitraum.Text = " Planungszeitraum";
			// 
			// tbVorMonat
			// 
			this.tbVorMonat.BackColor = System.Drawing.Color.Beige;
			this.tbVorMonat.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbVorMonat.Location = new System.Drawing.Point(312, 24);
			this.tbVorMonat.Name = "tbVorMonat";
			this.tbVorMonat.Protected = true;
			this.tbVorMonat.ProtectedSperre = true;
			this.tbVorMonat.ReadOnly = true;
			this.tbVorMonat.Size = new System.Drawing.Size(72, 21);
			this.tbVorMonat.TabIndex = 4;
			this.tbVorMonat.TabStop = false;
			// 
			// tbAktMonat
			// 
			this.tbAktMonat.BackColor = System.Drawing.Color.Beige;
			this.tbAktMonat.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAktMonat.Location = new System.Drawing.Point(104, 24);
			this.tbAktMonat.Name = "tbAktMonat";
			this.tbAktMonat.Protected = true;
			this.tbAktMonat.ProtectedSperre = true;
			this.tbAktMonat.ReadOnly = true;
			this.tbAktMonat.Size = new System.Drawing.Size(72, 21);
			this.tbAktMonat.TabIndex = 3;
			this.tbAktMonat.TabStop = false;
			// 
			// laVorMonat
			// 
			this.laVorMonat.Location = new System.Drawing.Point(232, 24);
			this.laVorMonat.Name = "laVorMonat";
			this.laVorMonat.Size = new System.Drawing.Size(80, 21);
			this.laVorMonat.TabIndex = 2;
			this.laVorMonat.Text = VorMonat;
			this.laVorMonat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laAktMonat
			// 
			this.laAktMonat.Location = new System.Drawing.Point(8, 24);
			this.laAktMonat.Name = "laAktMonat";
			this.laAktMonat.Size = new System.Drawing.Size(64, 21);
			this.laAktMonat.TabIndex = 1;
			this.laAktMonat.Text = AktMonat;
			this.laAktMonat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbBuchungsmonat
			// 
			this.cbBuchungsmonat.Location = new System.Drawing.Point(8, 56);
			this.cbBuchungsmonat.Name = "cbBuchungsmonat";
			this.cbBuchungsmonat.Size = new System.Drawing.Size(168, 24);
			this.cbBuchungsmonat.TabIndex = 0;
			this.cbBuchungsmonat.Text = "Buchungsmonat benutzen";
			// 
			// gbSaldo
			// 
			this.gbSaldo.Controls.Add(this.tbSPersGesamt);
			this.gbSaldo.Controls.Add(this.tbSPersVorJahr);
			this.gbSaldo.Controls.Add(this.tbSMatGesamt);
			this.gbSaldo.Controls.Add(this.tbSMatVorJahr);
			this.gbSaldo.Controls.Add(this.label22);
			this.gbSaldo.Controls.Add(this.laSVorJahr);
			this.gbSaldo.Controls.Add(this.laSAktJahr);
			this.gbSaldo.Controls.Add(this.tbSPersAktJahr);
			this.gbSaldo.Controls.Add(this.tbSMatAktJahr);
			this.gbSaldo.Controls.Add(this.label14);
			this.gbSaldo.Controls.Add(this.label13);
			this.gbSaldo.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSaldo.Location = new System.Drawing.Point(0, 184);
			this.gbSaldo.Name = "gbSaldo";
			this.gbSaldo.Size = new System.Drawing.Size(528, 136);
			this.gbSaldo.TabIndex = 2;
			this.gbSaldo.TabStop = false;
			this.gbSaldo.Text = " Saldo";
			// 
			// tbSPersGesamt
			// 
			this.tbSPersGesamt.BackColor = System.Drawing.Color.Beige;
			this.tbSPersGesamt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSPersGesamt.Location = new System.Drawing.Point(312, 88);
			this.tbSPersGesamt.MaxValue = new decimal(new int[] {1316134902, 2328, 0, 65536});
			this.tbSPersGesamt.MinValue = new decimal(new int[] {1316134902, 2328, 0, -2147418112});
			this.tbSPersGesamt.Name = "tbSPersGesamt";
			this.tbSPersGesamt.Protected = true;
			this.tbSPersGesamt.ProtectedSperre = true;
			this.tbSPersGesamt.ReadOnly = true;
			this.tbSPersGesamt.Size = new System.Drawing.Size(72, 21);
			this.tbSPersGesamt.TabIndex = 10;
			this.tbSPersGesamt.TabStop = false;
			this.tbSPersGesamt.Value = new decimal(new int[] {0, 0, 0, 131072});
			// 
			// tbSPersVorJahr
			// 
			this.tbSPersVorJahr.BackColor = System.Drawing.Color.Beige;
			this.tbSPersVorJahr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSPersVorJahr.Location = new System.Drawing.Point(208, 88);
			this.tbSPersVorJahr.MaxValue = new decimal(new int[] {1316134902, 2328, 0, 65536});
			this.tbSPersVorJahr.MinValue = new decimal(new int[] {1316134902, 2328, 0, -2147418112});
			this.tbSPersVorJahr.Name = "tbSPersVorJahr";
			this.tbSPersVorJahr.Protected = true;
			this.tbSPersVorJahr.ProtectedSperre = true;
			this.tbSPersVorJahr.ReadOnly = true;
			this.tbSPersVorJahr.Size = new System.Drawing.Size(72, 21);
			this.tbSPersVorJahr.TabIndex = 9;
			this.tbSPersVorJahr.TabStop = false;
			this.tbSPersVorJahr.Value = new decimal(new int[] {0, 0, 0, 131072});
			// 
			// tbSMatGesamt
			// 
			this.tbSMatGesamt.BackColor = System.Drawing.Color.Beige;
			this.tbSMatGesamt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSMatGesamt.Location = new System.Drawing.Point(312, 48);
			this.tbSMatGesamt.MaxValue = new decimal(new int[] {1316134902, 2328, 0, 65536});
			this.tbSMatGesamt.MinValue = new decimal(new int[] {1316134902, 2328, 0, -2147418112});
			this.tbSMatGesamt.Name = "tbSMatGesamt";
			this.tbSMatGesamt.Protected = true;
			this.tbSMatGesamt.ProtectedSperre = true;
			this.tbSMatGesamt.ReadOnly = true;
			this.tbSMatGesamt.Size = new System.Drawing.Size(72, 21);
			this.tbSMatGesamt.TabIndex = 8;
			this.tbSMatGesamt.TabStop = false;
			this.tbSMatGesamt.Value = new decimal(new int[] {0, 0, 0, 131072});
			// 
			// tbSMatVorJahr
			// 
			this.tbSMatVorJahr.BackColor = System.Drawing.Color.Beige;
			this.tbSMatVorJahr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSMatVorJahr.Location = new System.Drawing.Point(208, 48);
			this.tbSMatVorJahr.MaxValue = new decimal(new int[] {1316134902, 2328, 0, 65536});
			this.tbSMatVorJahr.MinValue = new decimal(new int[] {1316134902, 2328, 0, -2147418112});
			this.tbSMatVorJahr.Name = "tbSMatVorJahr";
			this.tbSMatVorJahr.Protected = true;
			this.tbSMatVorJahr.ProtectedSperre = true;
			this.tbSMatVorJahr.ReadOnly = true;
			this.tbSMatVorJahr.Size = new System.Drawing.Size(72, 21);
			this.tbSMatVorJahr.TabIndex = 7;
			this.tbSMatVorJahr.TabStop = false;
			this.tbSMatVorJahr.Value = new decimal(new int[] {0, 0, 0, 131072});
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(312, 24);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(72, 21);
			this.label22.TabIndex = 6;
			this.label22.Text = "Gesamt";
			this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laSVorJahr
			// 
			this.laSVorJahr.Location = new System.Drawing.Point(208, 24);
			this.laSVorJahr.Name = "laSVorJahr";
			this.laSVorJahr.Size = new System.Drawing.Size(72, 21);
			this.laSVorJahr.TabIndex = 5;
			this.laSVorJahr.Text = VorJahr;
			this.laSVorJahr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laSAktJahr
			// 
			this.laSAktJahr.Location = new System.Drawing.Point(104, 24);
			this.laSAktJahr.Name = "laSAktJahr";
			this.laSAktJahr.Size = new System.Drawing.Size(72, 21);
			this.laSAktJahr.TabIndex = 4;
			this.laSAktJahr.Text = AktJahr;
			this.laSAktJahr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSPersAktJahr
			// 
			this.tbSPersAktJahr.BackColor = System.Drawing.Color.Beige;
			this.tbSPersAktJahr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSPersAktJahr.Location = new System.Drawing.Point(104, 88);
			this.tbSPersAktJahr.MaxValue = new decimal(new int[] {1316134902, 2328, 0, 65536});
			this.tbSPersAktJahr.MinValue = new decimal(new int[] {1316134902, 2328, 0, -2147418112});
			this.tbSPersAktJahr.Name = "tbSPersAktJahr";
			this.tbSPersAktJahr.Protected = true;
			this.tbSPersAktJahr.ProtectedSperre = true;
			this.tbSPersAktJahr.ReadOnly = true;
			this.tbSPersAktJahr.Size = new System.Drawing.Size(72, 21);
			this.tbSPersAktJahr.TabIndex = 3;
			this.tbSPersAktJahr.TabStop = false;
			this.tbSPersAktJahr.Value = new decimal(new int[] {0, 0, 0, 131072});
			// 
			// tbSMatAktJahr
			// 
			this.tbSMatAktJahr.BackColor = System.Drawing.Color.Beige;
			this.tbSMatAktJahr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSMatAktJahr.Location = new System.Drawing.Point(104, 48);
			this.tbSMatAktJahr.MaxValue = new decimal(new int[] {1316134902, 2328, 0, 65536});
			this.tbSMatAktJahr.MinValue = new decimal(new int[] {1316134902, 2328, 0, -2147418112});
			this.tbSMatAktJahr.Name = "tbSMatAktJahr";
			this.tbSMatAktJahr.Protected = true;
			this.tbSMatAktJahr.ProtectedSperre = true;
			this.tbSMatAktJahr.ReadOnly = true;
			this.tbSMatAktJahr.Size = new System.Drawing.Size(72, 21);
			this.tbSMatAktJahr.TabIndex = 2;
			this.tbSMatAktJahr.TabStop = false;
			this.tbSMatAktJahr.Value = new decimal(new int[] {0, 0, 0, 131072});
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(8, 88);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(88, 21);
			this.label14.TabIndex = 1;
			this.label14.Text = "Saldo Personal";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(8, 48);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(88, 21);
			this.label13.TabIndex = 0;
			this.label13.Text = "Saldo Material";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbKosten
			// 
			this.gbKosten.Controls.Add(this.tbKPersVorMonat);
			this.gbKosten.Controls.Add(this.tbKPersAktMonat);
			this.gbKosten.Controls.Add(this.tbKPersAktJahr);
			this.gbKosten.Controls.Add(this.tbKMatGesamt);
			this.gbKosten.Controls.Add(this.tbKPersVorJahr);
			this.gbKosten.Controls.Add(this.tbKMatAktJahr);
			this.gbKosten.Controls.Add(this.tbKPersGesamt);
			this.gbKosten.Controls.Add(this.tbKMatVorMonat);
			this.gbKosten.Controls.Add(this.label19);
			this.gbKosten.Controls.Add(this.laKVorJahr);
			this.gbKosten.Controls.Add(this.laKAktJahr);
			this.gbKosten.Controls.Add(this.laKVorMonat);
			this.gbKosten.Controls.Add(this.laKAktMonat);
			this.gbKosten.Controls.Add(this.tbKMatVorJahr);
			this.gbKosten.Controls.Add(this.tbKMatAktMonat);
			this.gbKosten.Controls.Add(this.label12);
			this.gbKosten.Controls.Add(this.label11);
			this.gbKosten.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbKosten.Location = new System.Drawing.Point(0, 56);
			this.gbKosten.Name = "gbKosten";
			this.gbKosten.Size = new System.Drawing.Size(528, 128);
			this.gbKosten.TabIndex = 1;
			this.gbKosten.TabStop = false;
			this.gbKosten.Text = " Kosten";
			// 
			// tbKPersVorMonat
			// 
			this.tbKPersVorMonat.BackColor = System.Drawing.Color.Beige;
			this.tbKPersVorMonat.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKPersVorMonat.Location = new System.Drawing.Point(184, 88);
			this.tbKPersVorMonat.MaxValue = new decimal(new int[] {1316134902, 2328, 0, 65536});
			this.tbKPersVorMonat.MinValue = new decimal(new int[] {1316134902, 2328, 0, -2147418112});
			this.tbKPersVorMonat.Name = "tbKPersVorMonat";
			this.tbKPersVorMonat.Protected = true;
			this.tbKPersVorMonat.ProtectedSperre = true;
			this.tbKPersVorMonat.ReadOnly = true;
			this.tbKPersVorMonat.Size = new System.Drawing.Size(72, 21);
			this.tbKPersVorMonat.TabIndex = 16;
			this.tbKPersVorMonat.TabStop = false;
			this.tbKPersVorMonat.Value = new decimal(new int[] {0, 0, 0, 131072});
			// 
			// tbKPersAktMonat
			// 
			this.tbKPersAktMonat.BackColor = System.Drawing.Color.Beige;
			this.tbKPersAktMonat.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKPersAktMonat.Location = new System.Drawing.Point(104, 88);
			this.tbKPersAktMonat.MaxValue = new decimal(new int[] {1316134902, 2328, 0, 65536});
			this.tbKPersAktMonat.MinValue = new decimal(new int[] {1316134902, 2328, 0, -2147418112});
			this.tbKPersAktMonat.Name = "tbKPersAktMonat";
			this.tbKPersAktMonat.Protected = true;
			this.tbKPersAktMonat.ProtectedSperre = true;
			this.tbKPersAktMonat.ReadOnly = true;
			this.tbKPersAktMonat.Size = new System.Drawing.Size(72, 21);
			this.tbKPersAktMonat.TabIndex = 15;
			this.tbKPersAktMonat.TabStop = false;
			this.tbKPersAktMonat.Value = new decimal(new int[] {0, 0, 0, 131072});
			// 
			// tbKPersAktJahr
			// 
			this.tbKPersAktJahr.BackColor = System.Drawing.Color.Beige;
			this.tbKPersAktJahr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKPersAktJahr.Location = new System.Drawing.Point(264, 88);
			this.tbKPersAktJahr.MaxValue = new decimal(new int[] {1316134902, 2328, 0, 65536});
			this.tbKPersAktJahr.MinValue = new decimal(new int[] {1316134902, 2328, 0, -2147418112});
			this.tbKPersAktJahr.Name = "tbKPersAktJahr";
			this.tbKPersAktJahr.Protected = true;
			this.tbKPersAktJahr.ProtectedSperre = true;
			this.tbKPersAktJahr.ReadOnly = true;
			this.tbKPersAktJahr.Size = new System.Drawing.Size(72, 21);
			this.tbKPersAktJahr.TabIndex = 14;
			this.tbKPersAktJahr.TabStop = false;
			this.tbKPersAktJahr.Value = new decimal(new int[] {0, 0, 0, 131072});
			// 
			// tbKMatGesamt
			// 
			this.tbKMatGesamt.BackColor = System.Drawing.Color.Beige;
			this.tbKMatGesamt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKMatGesamt.Location = new System.Drawing.Point(424, 48);
			this.tbKMatGesamt.MaxValue = new decimal(new int[] {1316134902, 2328, 0, 65536});
			this.tbKMatGesamt.MinValue = new decimal(new int[] {1316134902, 2328, 0, -2147418112});
			this.tbKMatGesamt.Name = "tbKMatGesamt";
			this.tbKMatGesamt.Protected = true;
			this.tbKMatGesamt.ProtectedSperre = true;
			this.tbKMatGesamt.ReadOnly = true;
			this.tbKMatGesamt.Size = new System.Drawing.Size(72, 21);
			this.tbKMatGesamt.TabIndex = 13;
			this.tbKMatGesamt.TabStop = false;
			this.tbKMatGesamt.Value = new decimal(new int[] {0, 0, 0, 131072});
			// 
			// tbKPersVorJahr
			// 
			this.tbKPersVorJahr.BackColor = System.Drawing.Color.Beige;
			this.tbKPersVorJahr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKPersVorJahr.Location = new System.Drawing.Point(344, 88);
			this.tbKPersVorJahr.MaxValue = new decimal(new int[] {1316134902, 2328, 0, 65536});
			this.tbKPersVorJahr.MinValue = new decimal(new int[] {1316134902, 2328, 0, -2147418112});
			this.tbKPersVorJahr.Name = "tbKPersVorJahr";
			this.tbKPersVorJahr.Protected = true;
			this.tbKPersVorJahr.ProtectedSperre = true;
			this.tbKPersVorJahr.ReadOnly = true;
			this.tbKPersVorJahr.Size = new System.Drawing.Size(72, 21);
			this.tbKPersVorJahr.TabIndex = 12;
			this.tbKPersVorJahr.TabStop = false;
			this.tbKPersVorJahr.Value = new decimal(new int[] {0, 0, 0, 131072});
			// 
			// tbKMatAktJahr
			// 
			this.tbKMatAktJahr.BackColor = System.Drawing.Color.Beige;
			this.tbKMatAktJahr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKMatAktJahr.Location = new System.Drawing.Point(264, 48);
			this.tbKMatAktJahr.MaxValue = new decimal(new int[] {1316134902, 2328, 0, 65536});
			this.tbKMatAktJahr.MinValue = new decimal(new int[] {1316134902, 2328, 0, -2147418112});
			this.tbKMatAktJahr.Name = "tbKMatAktJahr";
			this.tbKMatAktJahr.Protected = true;
			this.tbKMatAktJahr.ProtectedSperre = true;
			this.tbKMatAktJahr.ReadOnly = true;
			this.tbKMatAktJahr.Size = new System.Drawing.Size(72, 21);
			this.tbKMatAktJahr.TabIndex = 11;
			this.tbKMatAktJahr.TabStop = false;
			this.tbKMatAktJahr.Value = new decimal(new int[] {0, 0, 0, 131072});
			// 
			// tbKPersGesamt
			// 
			this.tbKPersGesamt.BackColor = System.Drawing.Color.Beige;
			this.tbKPersGesamt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKPersGesamt.Location = new System.Drawing.Point(424, 88);
			this.tbKPersGesamt.MaxValue = new decimal(new int[] {1316134902, 2328, 0, 65536});
			this.tbKPersGesamt.MinValue = new decimal(new int[] {1316134902, 2328, 0, -2147418112});
			this.tbKPersGesamt.Name = "tbKPersGesamt";
			this.tbKPersGesamt.Protected = true;
			this.tbKPersGesamt.ProtectedSperre = true;
			this.tbKPersGesamt.ReadOnly = true;
			this.tbKPersGesamt.Size = new System.Drawing.Size(72, 21);
			this.tbKPersGesamt.TabIndex = 10;
			this.tbKPersGesamt.TabStop = false;
			this.tbKPersGesamt.Value = new decimal(new int[] {0, 0, 0, 131072});
			// 
			// tbKMatVorMonat
			// 
			this.tbKMatVorMonat.BackColor = System.Drawing.Color.Beige;
			this.tbKMatVorMonat.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKMatVorMonat.Location = new System.Drawing.Point(184, 48);
			this.tbKMatVorMonat.MaxValue = new decimal(new int[] {1316134902, 2328, 0, 65536});
			this.tbKMatVorMonat.MinValue = new decimal(new int[] {1316134902, 2328, 0, -2147418112});
			this.tbKMatVorMonat.Name = "tbKMatVorMonat";
			this.tbKMatVorMonat.Protected = true;
			this.tbKMatVorMonat.ProtectedSperre = true;
			this.tbKMatVorMonat.ReadOnly = true;
			this.tbKMatVorMonat.Size = new System.Drawing.Size(72, 21);
			this.tbKMatVorMonat.TabIndex = 9;
			this.tbKMatVorMonat.TabStop = false;
			this.tbKMatVorMonat.Value = new decimal(new int[] {0, 0, 0, 131072});
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(424, 24);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(72, 21);
			this.label19.TabIndex = 8;
			this.label19.Text = "Gesamt";
			this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laKVorJahr
			// 
			this.laKVorJahr.Location = new System.Drawing.Point(344, 24);
			this.laKVorJahr.Name = "laKVorJahr";
			this.laKVorJahr.Size = new System.Drawing.Size(72, 21);
			this.laKVorJahr.TabIndex = 7;
			this.laKVorJahr.Text = VorJahr;
			this.laKVorJahr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laKAktJahr
			// 
			this.laKAktJahr.Location = new System.Drawing.Point(264, 24);
			this.laKAktJahr.Name = "laKAktJahr";
			this.laKAktJahr.Size = new System.Drawing.Size(72, 21);
			this.laKAktJahr.TabIndex = 6;
			this.laKAktJahr.Text = AktJahr;
			this.laKAktJahr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laKVorMonat
			// 
			this.laKVorMonat.Location = new System.Drawing.Point(184, 24);
			this.laKVorMonat.Name = "laKVorMonat";
			this.laKVorMonat.Size = new System.Drawing.Size(72, 21);
			this.laKVorMonat.TabIndex = 5;
			this.laKVorMonat.Text = VorMonat;
			this.laKVorMonat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laKAktMonat
			// 
			this.laKAktMonat.Location = new System.Drawing.Point(104, 24);
			this.laKAktMonat.Name = "laKAktMonat";
			this.laKAktMonat.Size = new System.Drawing.Size(72, 21);
			this.laKAktMonat.TabIndex = 4;
			this.laKAktMonat.Text = AktMonat;
			this.laKAktMonat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKMatVorJahr
			// 
			this.tbKMatVorJahr.BackColor = System.Drawing.Color.Beige;
			this.tbKMatVorJahr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKMatVorJahr.Location = new System.Drawing.Point(344, 48);
			this.tbKMatVorJahr.MaxValue = new decimal(new int[] {1316134902, 2328, 0, 65536});
			this.tbKMatVorJahr.MinValue = new decimal(new int[] {1316134902, 2328, 0, -2147418112});
			this.tbKMatVorJahr.Name = "tbKMatVorJahr";
			this.tbKMatVorJahr.Protected = true;
			this.tbKMatVorJahr.ProtectedSperre = true;
			this.tbKMatVorJahr.ReadOnly = true;
			this.tbKMatVorJahr.Size = new System.Drawing.Size(72, 21);
			this.tbKMatVorJahr.TabIndex = 3;
			this.tbKMatVorJahr.TabStop = false;
			this.tbKMatVorJahr.Value = new decimal(new int[] {0, 0, 0, 131072});
			// 
			// tbKMatAktMonat
			// 
			this.tbKMatAktMonat.BackColor = System.Drawing.Color.Beige;
			this.tbKMatAktMonat.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKMatAktMonat.Location = new System.Drawing.Point(104, 48);
			this.tbKMatAktMonat.MaxValue = new decimal(new int[] {1316134902, 2328, 0, 65536});
			this.tbKMatAktMonat.MinValue = new decimal(new int[] {1316134902, 2328, 0, -2147418112});
			this.tbKMatAktMonat.Name = "tbKMatAktMonat";
			this.tbKMatAktMonat.Protected = true;
			this.tbKMatAktMonat.ProtectedSperre = true;
			this.tbKMatAktMonat.ReadOnly = true;
			this.tbKMatAktMonat.Size = new System.Drawing.Size(72, 21);
			this.tbKMatAktMonat.TabIndex = 2;
			this.tbKMatAktMonat.TabStop = false;
			this.tbKMatAktMonat.Value = new decimal(new int[] {0, 0, 0, 131072});
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(8, 88);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(96, 21);
			this.label12.TabIndex = 1;
			this.label12.Text = "Personalkosten";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(8, 48);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(88, 21);
			this.label11.TabIndex = 0;
			this.label11.Text = "Materialkosten";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbPlanung
			// 
			this.gbPlanung.Controls.Add(this.tbPlanPers);
			this.gbPlanung.Controls.Add(this.tbPlanMaterial);
			this.gbPlanung.Controls.Add(this.label10);
			this.gbPlanung.Controls.Add(this.label9);
			this.gbPlanung.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbPlanung.Location = new System.Drawing.Point(0, 0);
			this.gbPlanung.Name = "gbPlanung";
			this.gbPlanung.Size = new System.Drawing.Size(528, 56);
			this.gbPlanung.TabIndex = 0;
			this.gbPlanung.TabStop = false;
			this.gbPlanung.Text = " Planung";
			// 
			// tbPlanPers
			// 
			this.tbPlanPers.BackColor = System.Drawing.SystemColors.Window;
			this.tbPlanPers.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPlanPers.Location = new System.Drawing.Point(344, 24);
			this.tbPlanPers.MaxValue = new decimal(new int[] {1316134902, 2328, 0, 65536});
			this.tbPlanPers.MinValue = new decimal(new int[] {1316134902, 2328, 0, -2147418112});
			this.tbPlanPers.Name = "tbPlanPers";
			this.tbPlanPers.Size = new System.Drawing.Size(72, 21);
			this.tbPlanPers.TabIndex = 3;
			this.tbPlanPers.Value = new decimal(new int[] {0, 0, 0, 131072});
			// 
			// tbPlanMaterial
			// 
			this.tbPlanMaterial.BackColor = System.Drawing.SystemColors.Window;
			this.tbPlanMaterial.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPlanMaterial.Location = new System.Drawing.Point(104, 24);
			this.tbPlanMaterial.MaxValue = new decimal(new int[] {1316134902, 2328, 0, 65536});
			this.tbPlanMaterial.MinValue = new decimal(new int[] {1316134902, 2328, 0, -2147418112});
			this.tbPlanMaterial.Name = "tbPlanMaterial";
			this.tbPlanMaterial.Size = new System.Drawing.Size(72, 21);
			this.tbPlanMaterial.TabIndex = 2;
			this.tbPlanMaterial.Value = new decimal(new int[] {0, 0, 0, 131072});
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(248, 24);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(96, 21);
			this.label10.TabIndex = 1;
			this.label10.Text = "Personalkosten";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 24);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(88, 21);
			this.label9.TabIndex = 0;
			this.label9.Text = "Materialkosten";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabStunden
			// 
			this.tabStunden.Controls.Add(this.ucRessourcen);
			this.tabStunden.Controls.Add(this.gbProjektstunden);
			this.tabStunden.Location = new System.Drawing.Point(4, 24);
			this.tabStunden.Name = "tabStunden";
			this.tabStunden.Size = new System.Drawing.Size(528, 468);
			this.tabStunden.TabIndex = 8;
			this.tabStunden.Text = "Zeitkonto";
			// 
			// ucRessourcen
			// 
			this.ucRessourcen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucRessourcen.Location = new System.Drawing.Point(0, 56);
			this.ucRessourcen.Name = "ucRessourcen";
			this.ucRessourcen.Size = new System.Drawing.Size(528, 412);
			this.ucRessourcen.TabIndex = 3;
			this.ucRessourcen.Änderung += new System.EventHandler(this.ucRessourcen_Änderung);
			// 
			// gbProjektstunden
			// 
			this.gbProjektstunden.Controls.Add(this.label8);
			this.gbProjektstunden.Controls.Add(this.label7);
			this.gbProjektstunden.Controls.Add(this.tbIstStunden);
			this.gbProjektstunden.Controls.Add(this.tbSollStunden);
			this.gbProjektstunden.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbProjektstunden.Location = new System.Drawing.Point(0, 0);
			this.gbProjektstunden.Name = "gbProjektstunden";
			this.gbProjektstunden.Size = new System.Drawing.Size(528, 56);
			this.gbProjektstunden.TabIndex = 2;
			this.gbProjektstunden.TabStop = false;
			this.gbProjektstunden.Text = " Projektstunden";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(320, 24);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(64, 21);
			this.label8.TabIndex = 3;
			this.label8.Text = "Iststunden";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(16, 24);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(80, 21);
			this.label7.TabIndex = 2;
			this.label7.Text = "Sollstunden";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbIstStunden
			// 
			this.tbIstStunden.BackColor = System.Drawing.Color.Beige;
			this.tbIstStunden.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbIstStunden.Location = new System.Drawing.Point(392, 24);
			this.tbIstStunden.MaxValue = new decimal(new int[] {1316134902, 2328, 0, 65536});
			this.tbIstStunden.MinValue = new decimal(new int[] {1316134902, 2328, 0, -2147418112});
			this.tbIstStunden.Name = "tbIstStunden";
			this.tbIstStunden.Protected = true;
			this.tbIstStunden.ProtectedSperre = true;
			this.tbIstStunden.ReadOnly = true;
			this.tbIstStunden.Size = new System.Drawing.Size(88, 21);
			this.tbIstStunden.TabIndex = 1;
			this.tbIstStunden.TabStop = false;
			this.tbIstStunden.Value = new decimal(new int[] {0, 0, 0, 131072});
			// 
			// tbSollStunden
			// 
			this.tbSollStunden.BackColor = System.Drawing.SystemColors.Window;
			this.tbSollStunden.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSollStunden.Location = new System.Drawing.Point(104, 24);
			this.tbSollStunden.MaxValue = new decimal(new int[] {1316134902, 2328, 0, 65536});
			this.tbSollStunden.MinValue = new decimal(new int[] {1316134902, 2328, 0, -2147418112});
			this.tbSollStunden.Name = "tbSollStunden";
			this.tbSollStunden.Size = new System.Drawing.Size(96, 21);
			this.tbSollStunden.TabIndex = 0;
			this.tbSollStunden.Value = new decimal(new int[] {0, 0, 0, 131072});
			// 
			// tabPageKonditionen
			// 
			this.tabPageKonditionen.Controls.Add(this.groupBox6);
			this.tabPageKonditionen.Controls.Add(this.fenvitoSplitter2);
			this.tabPageKonditionen.Controls.Add(this.groupBox5);
			this.tabPageKonditionen.Location = new System.Drawing.Point(4, 24);
			this.tabPageKonditionen.Name = "tabPageKonditionen";
			this.tabPageKonditionen.Size = new System.Drawing.Size(528, 468);
			this.tabPageKonditionen.TabIndex = 5;
			this.tabPageKonditionen.Text = "Konditionen";
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.laEinkaufsRabatteListView);
			this.groupBox6.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox6.Location = new System.Drawing.Point(0, 233);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(528, 235);
			this.groupBox6.TabIndex = 2;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Projektspezifische Einkaufspreise && Konditionen";
			// 
			// laEinkaufsRabatteListView
			// 
			this.laEinkaufsRabatteListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.laEinkaufsRabatteListView.Location = new System.Drawing.Point(3, 17);
			this.laEinkaufsRabatteListView.Name = "laEinkaufsRabatteListView";
			this.laEinkaufsRabatteListView.Size = new System.Drawing.Size(522, 215);
			this.laEinkaufsRabatteListView.TabIndex = 0;
			this.laEinkaufsRabatteListView.Text = "<Rabattelistview via ObjectLoader>";
			this.laEinkaufsRabatteListView.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// fenvitoSplitter2
			// 
			this.fenvitoSplitter2.Dock = System.Windows.Forms.DockStyle.Top;
			this.fenvitoSplitter2.Location = new System.Drawing.Point(0, 224);
			this.fenvitoSplitter2.MinExtra = 50;
			this.fenvitoSplitter2.MinSize = 50;
			this.fenvitoSplitter2.Name = "fenvitoSplitter2";
			this.fenvitoSplitter2.Size = new System.Drawing.Size(528, 9);
			this.fenvitoSplitter2.TabIndex = 1;
			this.fenvitoSplitter2.TabStop = false;
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.laVerkaufsRabatteListView);
			this.groupBox5.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox5.Location = new System.Drawing.Point(0, 0);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(528, 224);
			this.groupBox5.TabIndex = 0;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Projektspezifische Verkaufspreise && Konditionen";
			// 
			// laVerkaufsRabatteListView
			// 
			this.laVerkaufsRabatteListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.laVerkaufsRabatteListView.Location = new System.Drawing.Point(3, 17);
			this.laVerkaufsRabatteListView.Name = "laVerkaufsRabatteListView";
			this.laVerkaufsRabatteListView.Size = new System.Drawing.Size(522, 204);
			this.laVerkaufsRabatteListView.TabIndex = 0;
			this.laVerkaufsRabatteListView.Text = "<Rabattelistview via ObjectLoader>";
			this.laVerkaufsRabatteListView.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tabBelege
			// 
			this.tabBelege.Controls.Add(this.laBelege);
			this.tabBelege.Location = new System.Drawing.Point(4, 24);
			this.tabBelege.Name = "tabBelege";
			this.tabBelege.Size = new System.Drawing.Size(528, 468);
			this.tabBelege.TabIndex = 6;
			this.tabBelege.Text = "Belege";
			// 
			// laBelege
			// 
			this.laBelege.Dock = System.Windows.Forms.DockStyle.Fill;
			this.laBelege.Location = new System.Drawing.Point(0, 0);
			this.laBelege.Name = "laBelege";
			this.laBelege.Size = new System.Drawing.Size(528, 468);
			this.laBelege.TabIndex = 1;
			this.laBelege.Text = "<Belegelistview via ObjectLoader>";
			this.laBelege.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tabDokumente
			// 
			this.tabDokumente.Controls.Add(this.groupBox4);
			this.tabDokumente.Controls.Add(this.fenvitoSplitter1);
			this.tabDokumente.Controls.Add(this.groupBox3);
			this.tabDokumente.Location = new System.Drawing.Point(4, 24);
			this.tabDokumente.Name = "tabDokumente";
			this.tabDokumente.Size = new System.Drawing.Size(528, 468);
			this.tabDokumente.TabIndex = 1;
			this.tabDokumente.Text = "Dokumente";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.docControl1);
			this.groupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox4.ForeColor = System.Drawing.Color.Black;
			this.groupBox4.Location = new System.Drawing.Point(0, 233);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(528, 235);
			this.groupBox4.TabIndex = 1;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = " Dokumente";
			// 
			// docControl1
			// 
			this.docControl1.DocDataTable = null;
			this.docControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.docControl1.HalfProtected = false;
			this.docControl1.Location = new System.Drawing.Point(3, 17);
			this.docControl1.Name = "docControl1";
			this.docControl1.Protected = false;
			this.docControl1.Size = new System.Drawing.Size(522, 215);
			this.docControl1.TabIndex = 0;
			// 
			// fenvitoSplitter1
			// 
			this.fenvitoSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.fenvitoSplitter1.Location = new System.Drawing.Point(0, 224);
			this.fenvitoSplitter1.MinExtra = 50;
			this.fenvitoSplitter1.MinSize = 50;
			this.fenvitoSplitter1.Name = "fenvitoSplitter1";
			this.fenvitoSplitter1.Size = new System.Drawing.Size(528, 9);
			this.fenvitoSplitter1.TabIndex = 2;
			this.fenvitoSplitter1.TabStop = false;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.rtbText);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox3.Location = new System.Drawing.Point(0, 0);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(528, 224);
			this.groupBox3.TabIndex = 0;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = " Beschreibung";
			// 
			// rtbText
			// 
			this.rtbText.AcceptsReturn = true;
			this.rtbText.AcceptsTab = true;
			this.rtbText.BackColor = System.Drawing.SystemColors.Window;
			this.rtbText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtbText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rtbText.HideSelection = false;
			this.rtbText.Location = new System.Drawing.Point(3, 17);
			this.rtbText.MaxLength = 65000;
			this.rtbText.Multiline = true;
			this.rtbText.Name = "rtbText";
			this.rtbText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.rtbText.Size = new System.Drawing.Size(522, 204);
			this.rtbText.TabForwardHandling = false;
			this.rtbText.TabIndex = 0;
			// 
			// tabKontakte
			// 
			this.tabKontakte.Controls.Add(this.fgbKontakte);
			this.tabKontakte.Controls.Add(this.splPersonalTermineKontakte);
			this.tabKontakte.Controls.Add(this.fgbTermine);
			this.tabKontakte.Location = new System.Drawing.Point(4, 24);
			this.tabKontakte.Name = "tabKontakte";
			this.tabKontakte.Size = new System.Drawing.Size(528, 468);
			this.tabKontakte.TabIndex = 7;
			this.tabKontakte.Text = "Kontakte";
			// 
			// fgbKontakte
			// 
			this.fgbKontakte.Controls.Add(this.ucKontakteDummy);
			this.fgbKontakte.Controls.Add(this.ucKontakte);
			this.fgbKontakte.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fgbKontakte.ForeColor = System.Drawing.Color.Black;
			this.fgbKontakte.Location = new System.Drawing.Point(0, 193);
			this.fgbKontakte.Name = "fgbKontakte";
			this.fgbKontakte.Size = new System.Drawing.Size(528, 275);
			this.fgbKontakte.TabIndex = 17;
			this.fgbKontakte.TabStop = false;
			this.fgbKontakte.Text = "Kontakte";
			// 
			// ucKontakteDummy
			// 
			this.ucKontakteDummy.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucKontakteDummy.ForeColor = System.Drawing.Color.Black;
			this.ucKontakteDummy.Location = new System.Drawing.Point(3, 17);
			this.ucKontakteDummy.Name = "ucKontakteDummy";
			this.ucKontakteDummy.Size = new System.Drawing.Size(522, 255);
			this.ucKontakteDummy.TabIndex = 2;
			// 
			// ucKontakte
			// 
			this.ucKontakte.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucKontakte.ForeColor = System.Drawing.Color.Black;
			this.ucKontakte.Location = new System.Drawing.Point(3, 17);
			this.ucKontakte.Name = "ucKontakte";
			this.ucKontakte.Size = new System.Drawing.Size(522, 255);
			this.ucKontakte.TabIndex = 1;
			// 
			// splPersonalTermineKontakte
			// 
			this.splPersonalTermineKontakte.Dock = System.Windows.Forms.DockStyle.Top;
			this.splPersonalTermineKontakte.Location = new System.Drawing.Point(0, 184);
			this.splPersonalTermineKontakte.MinExtra = 50;
			this.splPersonalTermineKontakte.MinSize = 50;
			this.splPersonalTermineKontakte.Name = "splPersonalTermineKontakte";
			this.splPersonalTermineKontakte.Size = new System.Drawing.Size(528, 9);
			this.splPersonalTermineKontakte.TabIndex = 16;
			this.splPersonalTermineKontakte.TabStop = false;
			// 
			// fgbTermine
			// 
			this.fgbTermine.Controls.Add(this.ucTermineDummy);
			this.fgbTermine.Controls.Add(this.ucTermine);
			this.fgbTermine.Dock = System.Windows.Forms.DockStyle.Top;
			this.fgbTermine.ForeColor = System.Drawing.Color.Black;
			this.fgbTermine.Location = new System.Drawing.Point(0, 0);
			this.fgbTermine.Name = "fgbTermine";
			this.fgbTermine.Size = new System.Drawing.Size(528, 184);
			this.fgbTermine.TabIndex = 15;
			this.fgbTermine.TabStop = false;
			this.fgbTermine.Text = "Termine";
			// 
			// ucTermineDummy
			// 
			this.ucTermineDummy.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucTermineDummy.Location = new System.Drawing.Point(3, 17);
			this.ucTermineDummy.Name = "ucTermineDummy";
			this.ucTermineDummy.Size = new System.Drawing.Size(522, 164);
			this.ucTermineDummy.TabIndex = 3;
			// 
			// ucTermine
			// 
			this.ucTermine.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucTermine.Location = new System.Drawing.Point(3, 17);
			this.ucTermine.Name = "ucTermine";
			this.ucTermine.Size = new System.Drawing.Size(522, 164);
			this.ucTermine.TabIndex = 2;
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.ucSuchPanel.AutomatischeSuche = true;
			this.ucSuchPanel.DisplayMax = 500;
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 48);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.ProtectedSperre = true;
			this.ucSuchPanel.Size = new System.Drawing.Size(384, 464);
			this.ucSuchPanel.SucheBeimStart = true;
			this.ucSuchPanel.TabIndex = 2;
			// 
			// ProjektFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(928, 549);
			this.Controls.Add(this.tcProjekt);
			this.Controls.Add(this.ucSuchPanel);
			this.Name = "ProjektFormular";
			this.Text = "Projekte";
			this.Controls.SetChildIndex(this.ucSuchPanel, 0);
			this.Controls.SetChildIndex(this.tcProjekt, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.tcProjekt.ResumeLayout(false);
			this.tabProjekt.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.tabBudget.ResumeLayout(false);
			this.gbZeitraum.ResumeLayout(false);
			this.gbZeitraum.PerformLayout();
			this.gbSaldo.ResumeLayout(false);
			this.gbSaldo.PerformLayout();
			this.gbKosten.ResumeLayout(false);
			this.gbKosten.PerformLayout();
			this.gbPlanung.ResumeLayout(false);
			this.gbPlanung.PerformLayout();
			this.tabStunden.ResumeLayout(false);
			this.gbProjektstunden.ResumeLayout(false);
			this.gbProjektstunden.PerformLayout();
			this.tabPageKonditionen.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.tabBelege.ResumeLayout(false);
			this.tabDokumente.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.tabKontakte.ResumeLayout(false);
			this.fgbKontakte.ResumeLayout(false);
			this.fgbTermine.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
