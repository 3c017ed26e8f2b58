/*
 * Drives a browse window for technologies. A search panel on the left lists them, and selecting a
 * row makes that technologie the active record; the read-only tabbed mask on the right then shows
 * it. The active record is held in the field technologie, which every handler shares. MaskenLaden
 * and TabPageLaden fill only the tab that is currently selected, and UpdateButtons enables the
 * toolbar depending on whether a record is active. New, Edit and Copy do not edit in place: each
 * opens a TechnologieEditForm as an MDI child. When that form's Closed handler runs, it releases
 * edit mode, takes over the edited record and reruns the search. Search options are read from the
 * user settings, copied into the panel in Initialize, and written back from the panel when
 * settings are saved.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Benutzerverwaltung;
using PPS.Ressourcen;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Data;
using WindowsControlLibrary.Logging;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using Fenvito;
using Fenvito.Änderungsverfolgung;
using Fenvito.Globalization;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Fills in the FenvitoBaseForm hooks (Neu, Bearbeiten, Löschen, Kopieren, Verwerfen, Drucken,
	/// the history dialogs) for technologies. Saving is left to the edit forms, so this window only
	/// displays, deletes and starts edit sessions.
	/// </summary>
	public class TechnologieFormular : FenvitoBaseForm
	{
		/// <summary>
		/// Supplies the list of technologies; its AktuelleTechnologie becomes the active
		/// technologie when the selection changes.
		/// </summary>
		private TechnologieSuchPanel technologieSuchPanel;
		private TabPage technologiePage;
		private TabPage dokumentPage;
		private TabPage historyPage;

		private FenvitoLabel labelSuchbegriff;
		private FenvitoLabel labelNummer;
		private FenvitoLabel labelBezeichnung;
		private GroupBox historyBox;

		private FenvitoTabControl tabControl;
		private GroupBox gbStammdaten;
        private FenvitoTextBox tbBezeichnung;
        private FenvitoTextBox tbMatchcode;
        private FenvitoTextBox tbNummer;
        private EinheitenControl ucLosgröße;
        private FenvitoLabel label5;
        private IntegerTextBox tbVersion;
        private FenvitoLabel label1;
		private FenvitoLabel label2;
		private FenvitoLabel label3;
        private FenvitoComboBox cobStatus;
        private Benutzerverwaltung.UserPicker ucBearbeiter;

		private MehrsprachenTextTab tabSprachenKurztext;
		/// <summary>
		/// The active record shared by all handlers. Null means nothing is selected, which empties
		/// the mask and disables every toolbar button except New, Help and Exit.
		/// </summary>
		private Technologie technologie;
		/// <summary>
		/// Set only while a new list row is being built in Neu or Kopieren. The selection handler
		/// ignores list events while it is true, and Neu refuses to start a second insert.
		/// </summary>
		private bool inserting;
		/// <summary>
		/// Search-mode flag from the constructor; passed to InitFenvitoBaseClass and to
		/// PrepareButtons on every button update.
		/// </summary>
		private bool suche;
		private GroupBox groupBox2;
		private GroupBox gbBeschreibung;
		private FenvitoSplitter fenvitoSplitter1;
		private GroupBox gbBaugruppe;
		private TechnologieTreeView technologieTreeView1;
		private TabPage tabKalkulation;
		private Benutzerverwaltung.UserPicker ucBearbeiterKalk;
		private FenvitoLabel label9;
		private FenvitoDatePicker dateKalkAm;
		private FenvitoLabel label10;
		private FenvitoLabel label11;
		private FenvitoDatePicker dateInWaWiAm;
		private LogControl logControl1;
		/// <summary>
		/// Created in Initialize rather than by the designer; OnToolbarButtonClick recognises it by
		/// reference to open the article form.
		/// </summary>
		private ToolBarButton buWawi;
        private FenvitoCheckBox ucTeilbar;
        /// <summary>
        /// Checked in TabPageLaden; while it is false, each visit to the document tab reloads the
        /// long text and rebinds the document control.
        /// </summary>
        private bool dokumentegeladen;
		private ImageList imageList1;
		private System.ComponentModel.IContainer components;
        private GroupBox groupBox1;
        private MehrsprachenTextTab tapSprachenLangText;
        private GroupBox dokumentBox;
        private DocControl docControl1;
        private TabPage tabVerantwortungsbereiche;
        private TechVerantwortungBereich controlTechVerantwortungBereich;

		/// <summary>
		/// Die Einrichtung.
		/// </summary>
		FenvitoEinrichtung einrichtung;
        private GroupBox groupBox3;
        private FenvitoLabel label4;
        private FenvitoLabel label12;
        private FenvitoLabel label6;
        private DecimalTextBox tbKalkRess;
        private FenvitoLabel label8;
        private FenvitoLabel label7;
        private DecimalTextBox tbKalkLohn;
        private FenvitoLabel label13;
        private FenvitoLabel label14;
        private DecimalTextBox tbKalkFremd;
        private FenvitoLabel label15;
        private FenvitoLabel label25;
        private DecimalTextBox tbKalkBetriebsm;

        #region Property aktEinrichtung
        /// <summary>
        /// Zugriffsmethode auf die Einrichtung des Benutzers.
        /// </summary>
        /// <remarks>
        /// Stellt sicher, dass die Einrichtung nur einmal geladen wird.
        /// </remarks>
        FenvitoEinrichtung aktEinrichtung
        {
            // Loads the facility on first access and caches it in the field for later calls.
            get
            {
                if(einrichtung != null)
                    return einrichtung;

                return einrichtung =  FenvitoEinrichtung.GetEinrichtung();
            }
        }

        #endregion

        /// <summary>
        /// Shows the calculation tiers of the active technologie; filled by KalkulationLaden and
        /// emptied there first on every load.
        /// </summary>
        Kalkulation2.Controls.KalkulationStaffelErgebnisControl ucKalkStaffelErgebnis;
        private FenvitoLabel label16;
        private FenvitoTextBox tbZeichnungsNummer;
        private FenvitoLabel label17;
        private FenvitoInfoButton buHistoryInfo;
        private FenvitoTextBox tbZeichnNrVersion;
        private FenvitoLabel labelBezeichnung2;
        private FenvitoTextBox tbBezeichnung2;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private TabPage tabPage4;
        /// <summary>
        /// True once the responsibility areas of the active technologie have been handed to their
        /// control; reset on selection change and when an edit form closes.
        /// </summary>
        private bool verantwortungsbereicheLoad;
        private bool sucheBeimStart;
        private FenvitoDatePicker zdpGeändertAm;
        private FenvitoDatePicker zdpAngelegtAm;
        private FenvitoLabel laGeändertAm;
        private FenvitoLabel laAngelegtAm;
        private TabPage tabKopien;
        private GroupBox gbKopien;
        private FenvitoListView lvKopien;
        private ColumnHeader chKopien;
        private ColumnHeader chKopienGeändert;
        /// <summary>
        /// Read from the user settings in BenutzereinstellungenLaden and copied into the search
        /// panel by Initialize.
        /// </summary>
        private bool automatischeSuche;
        /// <summary>
        /// Holds every edit form opened through ShowTechEditForm, so their Closed handlers can be
        /// detached when this window closes; null afterwards.
        /// </summary>
        private ArrayList formList = new ArrayList();

		#region Konstruktor
		/// <summary>
		/// Opens the window outside search mode, with no preselected number and with all
		/// technologies, certified or not.
		/// </summary>
		public TechnologieFormular():base((CallaTia.LizenzTyp)196649,"53")
		{
            Initialize(false, null, false);
		}
        /// <summary>
        /// Opens the window in the given search mode, with the list preselected at nummer.
        /// </summary>
        public TechnologieFormular(bool suche, string nummer)
            : base((CallaTia.LizenzTyp)196649, "53")
        {
            Initialize(suche, nummer, false);
        }


        /// <summary>
        /// Like the two-argument constructor; nurZertifizierte is passed to the search panel to
        /// hide technologies that are not certified.
        /// </summary>
        public TechnologieFormular(bool suche, string nummer, bool nurZertifizierte)
			: base((CallaTia.LizenzTyp)196649, "53")
		{
            Initialize(suche, nummer, nurZertifizierte);
		}
		#endregion

        // Eigenschaft zu kapseln ist unnötig, da dieser Wrapper bereits eine Eigenschaft kapselt.
        // Trotzdem ist diese Eigenschaft aus Zugreifbarkeitsgründen so ausgelegt.
		public bool Editiermodus
		{
			get {return editiermodus;}
			set
			{
				// The setter acts only on a real change of state, so repeated assignments of the
				// same value are ignored. Entering edit mode needs an active technologie. A new
				// one skips QueryEditmode because there is no stored record to lock.
				if(value == true && editiermodus == false)
				{
					if(technologie == null)
						throw new InvalidOperationException(Sprachtools.Translate("Es ist keine Technologie aktiv die bearbeitet werden könnte."));
					
					if(technologie.IsNew == true)
					{
						MakeProtected(false);
						editiermodus = true;
					}
					else
					{
						technologie.QueryEditmode();
						MakeProtected(false);
						editiermodus = true;
					}
				}
				else if(value == false && editiermodus == true)
				{
                    // Leaving edit mode without a technologie is an inconsistent state and is
                    // reported as an error rather than ignored.
                    if(technologie == null)
                        throw new InvalidOperationException(Sprachtools.Translate("Schwerer Fehler: Sie haben den Editiermodus für einen nicht vorhandenen Datensatz. Bitte melden Sie diesen Anwendungsfehler dem Hersteller."));
                    
                        technologie.LeaveEditmode();
                        MakeProtected(true);

                        this.editiermodus = false;
				}
			}
        }

        protected override void BenutzereinstellungenLaden()
        {
            base.BenutzereinstellungenLaden();
            // Both search options default to true when the user has no stored setting. They are
            // saved back from the search panel on close.
            this.automatischeSuche = User.Current.GetBoolValue(this.GetType(), "TechFormularAutoSuche", true);
            this.sucheBeimStart = User.Current.GetBoolValue(this.GetType(), "TechFormularSucheBeimStart", true);
        }

        /// <summary>
        /// Writes the options only when the search panel exists, and reads them from the panel so
        /// that changes the user made there during the session are kept.
        /// </summary>
        protected override void BenutzereinstellungenSpeichern()
        {
            base.BenutzereinstellungenSpeichern();
            if (this.technologieSuchPanel != null)
            {
                User.Current.SetBoolValue(this.GetType(), "TechFormularSucheBeimStart", this.technologieSuchPanel.SucheBeimStart);
                User.Current.SetBoolValue(this.GetType(), "TechFormularAutoSuche", this.technologieSuchPanel.AutomatischeSuche);
            }
        }
		/// <summary>
		/// Shared by all three constructors. The order matters: the designer controls must exist
		/// before the history tab can be removed, before the base class is wired to the panel and
		/// tab control, and before the panel and toolbar are configured. Everything after the user
		/// check is skipped when no user is logged in.
		/// </summary>
		private void Initialize(bool suche, string nummer, bool nurZertifizierte)
		{
			editiermodus = false;
			technologie = null;
            this.suche = suche;

			InitializeComponent();

            // The history tab is built by the designer but removed at start. The FillHistory
            // branch in TabPageLaden can therefore only run if the page is added back.
            tabControl.TabPages.Remove(historyPage);

			// Hands the search panel and tab control, both created by InitializeComponent just
			// above, to the base class together with the search-mode flag.
			InitFenvitoBaseClass(technologieSuchPanel, tabControl, suche);
			tabSprachenKurztext.User = User.Current;				

			// Without a current user the form keeps only its designer state: no search, no toolbar
			// changes, no unit settings.
			if(User.Current != null)
			{
                technologieSuchPanel.AutomatischeSuche = this.automatischeSuche;
                technologieSuchPanel.SucheBeimStart = this.sucheBeimStart;

				technologieSuchPanel.NichtZertifizierteAusblenden(nurZertifizierte);

                // The number may be null when the default constructor was used; the panel then
                // starts its start-up search without a preselection.
                technologieSuchPanel.VorauswahlSetzen(nummer);
                    technologieSuchPanel.SucheBeginnenBeimStart();
                technologieSuchPanel.SuchfeldFokussieren();
			
				buKopieren.Visible = true;
				buDrucken.Visible = true;
                buÄnderungen.Visible = true;

                // Range and category for the lot size. The four decimal places set here are
                // replaced further down by the facility setting.
                ucLosgröße.MaxNachkommaStellen = 4;
                ucLosgröße.MaxValue = 999999999999;
                ucLosgröße.MinValue = 0;
                ucLosgröße.EinheitKategorie = EinheitKategorie.Menge;
                ucLosgröße.User = User.Current;

					// Definition der SuchPanel-Events
					technologieSuchPanel.ActiveListView.SelectedIndexChanged += new EventHandler(this.technologieSuchPanel_SelectedIndexChanged);
					technologieSuchPanel.ActiveListView.ItemActivate += new EventHandler(this.technologieSuchPanel_ItemActivate);

				// Saving and discarding happen in the separate edit form, so those buttons are
				// removed. Speichern always returns false. The article button is inserted at
				// position 3 after the removals.
				buWawi = new ToolBarButton("Artikeldaten");
				// The article button's image is taken from imageList1 and appended to the
				// toolbar's image list; the returned index is what the button uses.
				buWawi.ImageIndex = AddImageToImageList(this.imageList1.Images[0]);
				buWawi.ToolTipText = Sprachtools.Translate("Zur Technologie gehörenden Produktionsartikel bearbeiten");
				this.toolBar.Buttons.Remove(this.buSpeichern);
				this.toolBar.Buttons.Remove(this.buVerwerfen);
				this.toolBar.Buttons.Insert(3, buWawi);

				// The document control is bound only when a technologie is already active;
				// otherwise TabPageLaden binds it when the document tab is opened.
				DocPfad dp = new DocPfad(this.user);
				docControl1.TreeViewVisible = true;
				if(technologie != null)
				{
					docControl1.Initialize("TechnologieDokumente");
					docControl1.Activate(technologie.ID, technologie.Nummer.ToString(),
						dp.Artikel,
						1); //Artikel Immer Knoten 1
				}
				//wir benötigen immer einen NKS Wert, daher verwenden wir hier den Default
				ucLosgröße.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;

				this.tapSprachenLangText.User = User.Current;
				// The window starts with an empty mask, read-only controls, and buttons set for
				// the case without a record.
				LeereMaskeLaden();
				MakeProtected(true);
				UpdateButtons();

                // The history info button stays locked until MaskenLaden loads a technologie.
                buHistoryInfo.Protected = true;
			}
		}

        /// <summary>
        /// Gives the base class the active technologie as its generic record; null when nothing is
        /// selected.
        /// </summary>
        protected override IDatensatz Datensatz
		{
			get {return technologie;}
		}

		/// <summary>
		/// Only New, Help and Exit stay enabled when no technologie is selected. The first entry of
		/// the changes menu follows the same rule as Edit.
		/// </summary>
		protected override void UpdateButtons()
		{
			if(technologie == null)
			{
				buNeu.Enabled = true;
				buBearbeiten.Enabled = false;
				buKopieren.Enabled = false;
				buLöschen.Enabled = false;
				buDrucken.Enabled = false;
				buWawi.Enabled = false;
				buHilfe.Enabled = true;
				buBeenden.Enabled = true;
                buÄnderungen.DropDownMenu.MenuItems[0].Enabled = false;
			}
			else
			{
				buNeu.Enabled = true;
				buBearbeiten.Enabled = true;
				buKopieren.Enabled = true;
				buLöschen.Enabled = true;
				buDrucken.Enabled = true;
				buHilfe.Enabled = true;
				buWawi.Enabled = true;
				buBeenden.Enabled = true;
                buÄnderungen.DropDownMenu.MenuItems[0].Enabled = true;
			}
			// PrepareButtons runs after the per-record enabling, so the search-mode adjustments of
			// the base class are applied last.
			PrepareButtons(suche);
		}

		/// <summary>
		/// With a record, only the currently selected tab is filled; without one, every field is
		/// cleared. In both cases the history info button follows the same null check.
		/// </summary>
		protected override void MaskenLaden()
		{
			if(technologie != null)
			{
				TabPageLaden();
                buHistoryInfo.Protected = false;
			}
			else
			{
				LeereMaskeLaden();
                buHistoryInfo.Protected = true;
			}
		}

		/// <summary>
		/// Printing does nothing without an active technologie; any error is reported as a
		/// notification and not passed on.
		/// </summary>
		protected override void Drucken()
		{
			try 
			{
				if(technologie != null)
				{
					TechnologieDruck.TechDrucken(technologie, this);
				}
			}
			catch(Exception e) 
			{
				FenvitoEvents.Notification(e);
			}
		}

		/// <summary>
		/// Shows the change history of the active technologie by its ID, modal to the main window;
		/// nothing happens when none is selected.
		/// </summary>
		protected override void ÄnderungsHistorie()
		{
			if(technologie != null)
			{
                using(PPSHistoryAnzeigeDialog dlg = new PPSHistoryAnzeigeDialog(HistoryTables.Technologie, technologie.ID))
					dlg.ShowDialog(MainWindow);
			}
		}

		/// <summary>
		/// Shows the change overview for all technologies; unlike the history dialog it does not
		/// depend on the selection.
		/// </summary>
		protected override void ÄnderungsÜbersicht()
		{
            using (PPSÄnderungsübersichtFormular dlg = new PPSÄnderungsübersichtFormular(HistoryTables.Technologie))
				dlg.ShowDialog(MainWindow);
		}

		/// <summary>
		/// Needs a selected list row. After confirmation, NummernVergabeDlg builds the copy from
		/// the active technologie, and the copy replaces it as the active record before its row is
		/// added and its edit form opened.
		/// </summary>
		protected override void Kopieren()
		{
			if(this.technologieSuchPanel.LvTechnologie.SelectedItems.Count > 0)
			{
				try
				{
					// The second button, No, is the default, so pressing Enter does not start a
					// copy.
					if(MessageBox.Show(this, Sprachtools.Translate("Diese Technologie kopieren?"), Sprachtools.Translate("Achtung"), 
						MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes )
					{
                        using (NummernVergabeDlg dlg = new NummernVergabeDlg(technologie))
                        if (dlg.ShowDialog() == DialogResult.OK)
                        {
                            technologie = dlg.ZielTechnologie;

                            // A copy that already has a database ID counts as existing, so the
                            // edit form treats it as stored rather than new.
                            if(technologie.ID != 0)
                            technologie.IsNew = false;
                            
                            // While inserting is set, technologieSuchPanel_SelectedIndexChanged
                            // does nothing. Without it, inserting the row could swap the active
                            // technologie and reload the mask halfway through building the row.
                            inserting = true;

                            ListViewItem item =  new ListViewItem(new string[this.technologieSuchPanel.LvTechnologie.Columns.Count]);
                            // The item created just above is discarded. Only the row returned by
                            // InsertNewItem is in the list, so the sub items must be written to
                            // that row.
                            item = technologieSuchPanel.LvTechnologie.InsertNewItem(technologie.ID);
                            
                            // Columns 0, 1 and 4 to 8 of the new row are written; the validity
                            // columns are filled only when the copy has those dates.
                            item.SubItems[0].Text = technologie.TechnologieNummer;
                            item.SubItems[1].Text = technologie.Bezeichnung;
                            item.SubItems[4].Text = Format.NKSMinAnzeige(technologie.Losgröße.Wert);
                            item.SubItems[5].Text = technologie.Status.ToString();
                            if (technologie.GültigAb != (FenvitoDate)null)
                                item.SubItems[6].Text = technologie.GültigAb.Date.ToShortDateString();
                            if (technologie.GültigBis != (FenvitoDate)null)
                                item.SubItems[7].Text = technologie.GültigBis.Date.ToShortDateString();

                            item.SubItems[8].Text = technologie.Version.ToString();
                            
                            inserting = false;

                            UpdateButtons();

                            // If the edit form for the copy cannot be opened, ShowTechEditForm
                            // reports it and returns null; the saved copy and its list row stay.
                            // Only an exception thrown past it deletes the copy and removes its
                            // row, and is then rethrown so the outer handler shows the copy error.
                            try
                            {
                                ShowTechEditForm(technologie);
                            }
                            catch (Exception)
                            {
                                if (!technologie.IsDeleted)
                                    technologie.Delete();
                                technologieSuchPanel.LvTechnologie.DeleteItem(technologieSuchPanel.LvTechnologie.SelectedItems[0].Tag);
                                throw;
                            }
                        }
					}
				}
				catch(System.ApplicationException e)
				{
					FenvitoEvents.Notification(e.Message);
				}
				catch(Exception)
				{
					FenvitoEvents.Notification(Sprachtools.Translate("Es ist ein Fehler beim kopieren der Technologie aufgetreten!"));
				}
			}
		}

		/// <summary>
		/// Always false: this window never saves, because changes are saved in TechnologieEditForm.
		/// </summary>
		protected override bool Speichern()
		{
			return false;
		}

		protected override void Bearbeiten()
		{   
			// Returns without action if no technologie is active or it is already being edited.
			// This keeps a second edit form from opening for the same record.
			if(technologie == null)
				return;

			if(technologie.Editiermodus == true)
				return;

			try 
			{
				// QueryEditmode claims the record for editing. When it returns true, the mask is
				// refreshed at once, so the checked data is shown without being fetched again.
				bool editMode = technologie.QueryEditmode();
				// nach holen des editmodus wird die maske aktualisiert damit geprüfte daten nicht doppelt geholt werden müssen
				if(editMode == true)
				{
					MaskenLaden();
				}

				// IsNew is cleared because an existing record is being edited, so the edit form
				// treats it as stored.
				if(technologie != null)
				{
				    technologie.IsNew = false;
                    // Both collections are cleared before the edit form gets the technologie.
                    technologie.VerantwortBereiche = null;
                    technologie.Positioncollection = null;
					// A null result means ShowTechEditForm has already reported the error;
					// activation and focus are then skipped.
					TechnologieEditForm ef = ShowTechEditForm(technologie);

					if(ef != null)
					{
						ef.Activate();
						ef.FokussiereEditForm();
					}
				}
			}
			catch(ApplicationException e)
			{
				technologie.LeaveEditmode();
				FenvitoEvents.Notification(e);
			}
            catch
            {
                technologie.LeaveEditmode();
                FenvitoEvents.Notification(Sprachtools.Translate("#PPS001 Es ist ein Fehler während des Öffnens der Technologie aufgetreten!"));
            }
		}

		/// <summary>
		/// Returns null when the form cannot be created. The error has then already been reported,
		/// so callers only check for null. Each opened form is kept in formList so its Closed
		/// handler can be detached when this window closes.
		/// </summary>
		private TechnologieEditForm ShowTechEditForm(Technologie techn)
		{
            try
            {
                // The Closed handler is attached before the form is shown as an MDI child, so even
                // a form closed right away reports back to this window.
                TechnologieEditForm ef = new TechnologieEditForm(techn);
                ef.Closed += new EventHandler(EditForm_Closed);

                MdiHelper.AddChild(ef, this);

                formList.Add(ef);
                return ef;
            }
            catch(Exception e)
            {
                FenvitoEvents.Notification(e);
                return null;
            }
		}

		/// <summary>
		/// Bearbeiten ist grundsätzlich nicht über AutoLeaveEditmode zu schliessen.
		/// </summary>
		protected override void OnAutoLeaveEditmode()
		{}

		/// <summary>
		/// Runs once per edit form, since the handler detaches itself first. It releases edit mode
		/// on the technologie shown here, not on the edit form's own reference.
		/// </summary>
		private void EditForm_Closed(object sender, EventArgs e)
		{
			TechnologieEditForm ef = (TechnologieEditForm)sender;
			ef.Closed -= new EventHandler(EditForm_Closed);
			
			if(technologie != null)
			{
				technologie.LeaveEditmode();
			}

			// A hidden form skips reloading the list and the mask. Edit mode is still released
			// above.
			if(this.Visible == false)
				return;

			ListView lv = ActiveListView;

			// After the edit form closes, its current technologie replaces the shown one unless
			// the shown one was deleted. A deleted one leaves an empty mask instead. The search is
			// then rerun so the list reflects the changes.
			if(technologie == null || technologie.IsDeleted == false) // Existiert technologie und ist sie nicht gelöscht
				technologie = ef.AktuelleTechnologie;
			else
				LeereMaskeLaden(); // Ist technologie gelöscht so werden die felder gelöscht

            technologieSuchPanel.SucheBeginnen();

			// Forces the responsibility areas to be reloaded the next time their tab is opened,
			// because the edit form may have changed them.
			verantwortungsbereicheLoad = false; // Soll bei änderung SV-Bereiche neu geladen werden
			UpdateButtons();
		}

		/// <summary>
		/// Always true, so switching the selection or activating a row never waits for a save
		/// decision.
		/// </summary>
		protected override bool Speicherabfrage()
		{
				return true;
		}

		/// <summary>
		/// Creates a technologie with Technologie(true), puts its number into the mask, adds a list
		/// row for its ID under the inserting guard, and opens it in an edit form.
		/// </summary>
		protected override void Neu() 
		{
			// Blocks a second New while a row is still being inserted.
			if(inserting) return;
			
					if(Speicherabfrage())
					{
                        technologie = new Technologie(true);
                        tbNummer.Text = technologie.TechnologieNummer;

						inserting = true;

						ListViewItem item =  new ListViewItem();
						
						item = this.technologieSuchPanel.LvTechnologie.InsertNewItem(technologie.ID);
                        item.SubItems[0].Text = technologie.TechnologieNummer;

						inserting = false;

						UpdateButtons();
					}
                    // The new technologie is marked new right before the edit form opens. The form
                    // therefore treats it as unsaved.
                    technologie.IsNew = true; 
					TechnologieEditForm ef = ShowTechEditForm(technologie);
					if(ef != null)
					{
						ef.Activate();
						ef.FokussiereEditForm();
					}
		}


		/// <summary>
		/// Works only outside edit mode, with the delete button enabled and a row selected; No is
		/// the default answer. UpdateButtons runs at the end on every path, whether the delete was
		/// cancelled or failed.
		/// </summary>
		protected override void Löschen()
		{
			if(this.editiermodus == false)
			{
				if(buLöschen.Enabled && technologieSuchPanel.LvTechnologie.SelectedItems.Count>0)
				{
					DialogResult dr = MessageBox.Show(this, Sprachtools.Translate("Diese Technologie wirklich löschen?"), Sprachtools.Translate("Achtung"), 
						MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
					if(dr == DialogResult.Yes)
					{
                        try
                        {
                            // The long text is taken from the technologie here. The document tab
                            // may never have been opened, so it cannot be relied on to have loaded
                            // it.
                            tapSprachenLangText.MehrsprachenText = technologie.LangBeschreibung;
                            DocPfad dp = new DocPfad(this.user);
                            docControl1.TreeViewVisible = true;
                            docControl1.Initialize("TechnologieDokumente");
                            docControl1.Activate(technologie.ID, technologie.Nummer.ToString(),
                                dp.Artikel,
                                1); //Artikel Immer Knoten 1
                            // Order matters here. Edit mode is taken before Delete. The document
                            // column is removed only once Delete has not refused the technologie,
                            // while the document control is still bound to it. The long text is
                            // deleted after the technologie.
                            technologie.QueryEditmode();
                            technologie.Delete();
                            docControl1.KillColumn(technologie.ID);
                            tapSprachenLangText.MehrsprachenText.Delete();
                            // The list row removed is the one currently selected, identified by
                            // its Tag.
                            technologieSuchPanel.LvTechnologie.DeleteItem(technologieSuchPanel.LvTechnologie.SelectedItems[0].Tag);
                        }
                        catch(ApplicationException e)
                        {
                            FenvitoEvents.Notification(e);
                        }
						catch(Exception e)
						{
							MessageBox.Show(Sprachtools.Translate("Fehler beim Löschen der Technologie aufgetreten!\nDetails:{0}", e.ToString()));
						}
						finally
						{
							// Edit mode is released in every case, including when deletion fails,
							// so the record is not left locked.
							if(technologie != null)
								technologie.LeaveEditmode();
						}
					}
				}
			}
			UpdateButtons();
		}

		/// <summary>
		/// Acts only when the active technologie is in edit mode. Reject restores its data, and
		/// going through the Editiermodus property releases the lock and makes the mask read-only
		/// again. A discarded new record is dropped, so the mask and buttons fall back to the
		/// no-record state before the search reruns.
		/// </summary>
		protected override void Verwerfen()
		{
			if(technologie != null && technologie.Editiermodus == true)
			{
				try
				{
					technologie.Reject();
					Editiermodus = false;
					if(technologie.IsNew == true)
						technologie = null;

					MaskenLaden();
					UpdateButtons();

					this.technologieSuchPanel.SucheBeginnen();
				}
				catch(Exception e)
				{
					FenvitoEvents.Notification(e);
				}
			}
		}

		/// <summary>
		/// Passes this form to the base overload, which clears the controls in it.
		/// </summary>
		protected void LeereMaskeLaden()
		{
			LeereMaskeLaden(this);
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// The switch key moves the focus between the two main areas of the current tab. It is
			// always consumed here and never passed on to the base class.
			if(keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Wechsel))
			{
				if(tabControl.SelectedTab == technologiePage)
				{
					if(technologieTreeView1.Focused)
					{
						tbNummer.Focus();
					}
					else
					{
						technologieTreeView1.Focus();
					}
				}
				else if(tabControl.SelectedTab == tabKalkulation)
				{
					// The calculation control may have no list yet, so the focus test checks for
					// null first; if it is null, the focus goes to the control itself.
					if(ucKalkStaffelErgebnis.ActiveListView != null && ucKalkStaffelErgebnis.ActiveListView.Focused)
					{
						dateKalkAm.Focus();
					}
					else
					{
						ucKalkStaffelErgebnis.Focus();
					}
				}
				else if(tabControl.SelectedTab == dokumentPage)
				{
					if(docControl1.Focused)
					{
						tapSprachenLangText.Focus();
					}
					else
					{
						docControl1.Focus();
					}
				}
				return true;
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}

		/// <summary>
		/// Only replaces the active record. The caller must reload the mask and buttons afterwards.
		/// </summary>
		private void ChangeTechnologie(Technologie t)
		{
			technologie = t;
		}

		/// <summary>
		/// Read-only public access to the active technologie; the article toolbar button also reads
		/// the number from it.
		/// </summary>
		public Technologie GewaehlteTechnologie
		{
			get {return technologie;}
		}

		private void MakeChanged()
		{
			UpdateButtons();
		}

		#region TabPageLaden
		/// <summary>
		/// Each block checks the selected tab, so one call fills only the page being shown. With no
		/// active technologie the method returns before touching any control.
		/// </summary>
		private void TabPageLaden()
		{
			if(technologie == null)
				return;
			if(tabControl.SelectedTab == technologiePage)
			{
                tbNummer.Text = technologie.TechnologieNummer;
				tbMatchcode.Text = technologie.Suchbegriff;
				tbBezeichnung.Text = technologie.Bezeichnung;
                // The second description comes from the base article's default variant. It is set
                // only when the article, the variant and the description are all present.
                if (technologie.BasisArtikel != null
                    && technologie.BasisArtikel.DefaultVariante != null
                    && technologie.BasisArtikel.DefaultVariante.Beschreibung != null)
                    tbBezeichnung2.Text = technologie.BasisArtikel.DefaultVariante.Beschreibung;
                
                tbVersion.Text = technologie.Version.ToString();
                ucLosgröße.WertEinheit = technologie.Losgröße;
                // The status combo shows the status name as text; no list item is selected for it.
                cobStatus.Text = technologie.Status.Bezeichnung;
                      
                        // Shows the change date only when it is later than the creation date.
                        // Otherwise the creation date is shown, so a record that was never changed
                        // still displays a sensible date.
                        if(technologie.GeändertAm.CompareTo(technologie.AngelegtAm)>0)
                            zdpGeändertAm.Value  = technologie.GeändertAm;
                        else
                            zdpGeändertAm.Value  = technologie.AngelegtAm;
                           
                         zdpAngelegtAm.Value  = technologie.AngelegtAm;
                ucBearbeiter.Mitarbeiter = technologie.Bearbeiter; 
				tabSprachenKurztext.MehrsprachenText = technologie.KurzBeschreibung;

                ucTeilbar.Checked = technologie.MengeTeilbar;
				//Zeichnung wird aus Artikel geholt
                if (technologie.BasisArtikel != null)
                {
				tbZeichnungsNummer.Text = technologie.BasisArtikel.Zeichnungsnummer;
                tbZeichnNrVersion.Text = technologie.BasisArtikel.Version;
                }

                // The tree view fill reads resources, suppliers, machines, workers and plant areas
                // for every position. The five global cache flags are saved, forced on for the
                // fill, and restored in the finally block. Any new cache flag switched here must
                // also be restored there, or the setting leaks to other forms.
                bool alterFullCache = RessourcenFactory.CacheDataFromDB;
                bool alterPreisCache = LieferantenModul.Lieferant.CacheDataFromDB_Lieferanten;
                bool alterMaschinenCache = Maschine.CacheDataFromDB;
                bool altePKCache = Arbeitskraft.CacheDataFromDB;
                bool werkbereicheCache = Stammdaten.Werkbereich.CacheDataFromDB;

                RessourcenFactory.CacheDataFromDB = true;
                LieferantenModul.Lieferant.CacheDataFromDB_Lieferanten = true;
                Maschine.CacheDataFromDB = true;
                Arbeitskraft.CacheDataFromDB = true;
                Stammdaten.Werkbereich.CacheDataFromDB = true;
            
                try
                {
                    // EndUpdate sits in the finally block with the cache restores, so the tree
                    // repaints even when adding a position throws.
                    technologieTreeView1.BeginUpdate();
                    technologieTreeView1.Items.Clear();
                    foreach(TechnologiePosition tp  in technologie.Positioncollection)
                    {
                        technologieTreeView1.PositionAnfügen(tp,this.technologie);
                    }
              }
                finally
                {
                    technologieTreeView1.EndUpdate();
                    RessourcenFactory.CacheDataFromDB = alterFullCache;
                    LieferantenModul.Lieferant.CacheDataFromDB_Lieferanten = alterPreisCache;
                    Maschine.CacheDataFromDB = alterMaschinenCache;
                    Arbeitskraft.CacheDataFromDB = altePKCache;
                    Stammdaten.Werkbereich.CacheDataFromDB = werkbereicheCache;
                }
			}

			if(tabControl.SelectedTab == historyPage)
			{
				this.FillHistory();
			}
			
			// The long text is assigned before the document control is rebound, so both halves of
			// the tab show the same technologie.
			if(tabControl.SelectedTab == dokumentPage && !dokumentegeladen)
			{
                tapSprachenLangText.MehrsprachenText = technologie.LangBeschreibung;
                DocPfad dp = new DocPfad(this.user);
				docControl1.TreeViewVisible = true;
				if(technologie != null)
				{
					docControl1.Initialize("TechnologieDokumente");
					docControl1.Activate(technologie.ID, technologie.Nummer.ToString(),
						dp.Artikel,
						1); //Artikel Immer Knoten 1
				}
			}
			if(tabControl.SelectedTab == this.tabKalkulation)
			{
                // A failure while loading the calculation is reported as a missing calculation,
                // and the tab stays open.
                try
                {
                    KalkulationLaden();
                }
                catch (Exception)
                {
                    FenvitoEvents.Notification(Sprachtools.Translate("Zu dieser Technologie exisitiert keine Kalkulation öffenen Sie die Technologie und speichern Sie sie erneut!"));
                }
			}
            
            
            // Responsibility areas are loaded once per selected technologie. The flag is reset
            // when the selection changes and when an edit form closes.
            if (!verantwortungsbereicheLoad && tabControl.SelectedTab == this.tabVerantwortungsbereiche)
            {
                // The collection is loaded from the technologie only on the first visit to this
                // tab after a selection change.
                this.controlTechVerantwortungBereich.InitTechnologie(this.technologie.VerantwortBereiche);
                verantwortungsbereicheLoad = true;
            }
            // The copies list has no load flag and is rebuilt on every visit to its tab.
            if (tabControl.SelectedTab == this.tabKopien)
            {
                this.KopienListViewLaden();
            }
		}

        /// <summary>
        /// Builds one optional row for the master technologie, then one row for each related
        /// assembly. Each row's Tag holds a technologie ID for lvKopien_ItemActivate. For example,
        /// a master ID of 0 and two related assemblies give exactly two rows. Without an active
        /// technologie the list stays empty and is locked.
        /// </summary>
        private void KopienListViewLaden()
        {
            this.lvKopien.Items.Clear();
            
            if(technologie != null)
            {
                this.lvKopien.Protected = false;
                ArrayList verwandeBaugruppen = technologie.GetVerwandeBaugruppen();
                // An ID of 0 means there is no master technologie, so no row is added for it.
                int stammID = technologie.GetStammtechnologieID();
                
                if (stammID != 0)
                {
                    // The row gets one empty cell per column, so the cells can be addressed
                    // through each column header's Index.
                    ListViewItem lviStammTech =  new ListViewItem(new string[this.lvKopien.Columns.Count]);
                    lviStammTech.Tag = stammID;
                    lviStammTech.SubItems[this.chKopien.Index].Text = Sprachtools.Translate("Stammtechnologie");
                    // Dates with a year up to 1970 are treated as unset and shown blank.
                    lviStammTech.SubItems[this.chKopienGeändert.Index].Text = this.technologie.GeändertAm.Year > 1970 ? this.technologie.GeändertAm.ToString() : "";
                    this.lvKopien.Items.Add(lviStammTech);
                }
                foreach (BaugruppenTechnologieEntry bte in verwandeBaugruppen)
                {
                    ListViewItem lviBaugruppe =  new ListViewItem(new string[this.lvKopien.Columns.Count]);
                    lviBaugruppe.Tag = bte.TechnologieID;
                    lviBaugruppe.SubItems[this.chKopien.Index].Text = Sprachtools.Translate("Baugruppe {0}", bte.Pfad);
                    lviBaugruppe.SubItems[this.chKopienGeändert.Index].Text = bte.GeändertAm.ToString();
                    this.lvKopien.Items.Add(lviBaugruppe);
                }
            }
            else
                this.lvKopien.Protected = true;
            
        }
        
        /// <summary>
        /// Called only from TabPageLaden, which has already checked the technologie for null. The
        /// factor fields, dates and editor are written only when a current calculation exists.
        /// </summary>
        private void KalkulationLaden()
		{
            // The result grid is emptied first, so a technologie without a calculation shows no
            // rows from the previous selection.
            ucKalkStaffelErgebnis.ActiveListView.Empty();

            if(technologie.AktKalkulation!=null)
            {
                tbKalkBetriebsm.Value = technologie.AktKalkulation.FaktorMaterial;
                tbKalkFremd.Value = technologie.AktKalkulation.FaktorFremdleistung;
                tbKalkLohn.Value = technologie.AktKalkulation.FaktorPersonal;
                tbKalkRess.Value = technologie.AktKalkulation.FaktorRessourcen;
                this.dateKalkAm.FenvitoValue = this.technologie.AktKalkulation.ZuletztKalkAm;
                this.ucBearbeiterKalk.Mitarbeiter = technologie.AktKalkulation.Bearbeiter;
                dateInWaWiAm.FenvitoValue = this.technologie.AktKalkulation.ZuletztInWawiÜbernommen;
                ucKalkStaffelErgebnis.Init(technologie.AktKalkulation);
            }
              
		}
		#endregion

		/// <summary>
		/// Loads the log entries stored for the technologie's ID in the technologie history table.
		/// </summary>
		private void FillHistory()
		{
			if(technologie != null)
			{
				logControl1.Init(technologie.ID, HistoryTables.Technologie, null);
			}
		}

		/// <summary>
		/// The flag is inverted: true makes every control in the tab control read-only, false makes
		/// them editable.
		/// </summary>
		private void MakeProtected(bool yes)
		{
			SetEditable(tabControl, !yes);
		}

		#region toolbarButtonClick
		/// <summary>
		/// The article button opens the article form modally for the active technologie's number.
		/// The base handler is still called afterwards for every button, including this one.
		/// </summary>
		protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			if(e.Button == buWawi)
			{
				if(this.GewaehlteTechnologie != null)
				{
					using (ArtikelModul.ArtikelFormular af = new ArtikelModul.ArtikelFormular(ArtikelModul.Suche.SuchePPSinWaWi.SearchAll, true, this.GewaehlteTechnologie.Nummer))
						af.ShowDialog();
				}
			}
			base.OnToolbarButtonClick (e);
		}
		#endregion

		/// <summary>
		/// Shows the change history of the technologie's base article, not of the technologie
		/// itself.
		/// </summary>
		private void buHistoryInfo_Click(object sender, EventArgs e)
		{
            if (technologie != null)
            {
                using (HistoryAnzeigeDialog dlg = new HistoryAnzeigeDialog(technologie.BasisArtikel.History))
                    dlg.ShowDialog(this);
            }
		}

		/// <summary>
		/// Switching tabs reloads the mask, and this is how the tabs load lazily.
		/// </summary>
		private void tabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			MaskenLaden();
		}

		/// <summary>
		/// Detaches the Closed handler from every edit form still open, so closing them later does
		/// not call into this disposed window. Setting formList to null also makes a second call do
		/// nothing.
		/// </summary>
		private void TechnologieFormular_Closed(object sender, EventArgs e)
		{
			if(formList != null)
			{
				foreach(TechnologieEditForm ef in formList)
				{
					ef.Closed -= new EventHandler(EditForm_Closed);
				}
				formList = null;
			}
		}
        /// <summary>
        /// Worked example with the designer sizes: a page height of 567, Stammdaten 184 and a
        /// splitter of 16 give Max(96, 567 - 184 - 96 - 16) = 271 for the short text, which leaves
        /// exactly 96 pixels for the details.
        /// </summary>
        private void tabControl_Resize(object sender, EventArgs e)
        {
   			// When the details group is smaller than 96 pixels, the short text group is shrunk so
   			// the details get room back. The short text group never goes below 96 pixels, which
   			// matches the splitter minimums.
   			if(gbBaugruppe.Height < 96)
                gbBeschreibung.Height = Math.Max(96, technologiePage.Height - gbStammdaten.Height - 96 - this.fenvitoSplitter1.Height);
        }
		
		/// <summary>
		/// Attached to the search list in Initialize; the new modifier hides a base-class member of
		/// the same name. Setting Editiermodus to false first releases any lock on the old record.
		/// The new record then becomes active with its responsibility areas marked for reloading,
		/// and the mask and buttons are refreshed.
		/// </summary>
		public new void technologieSuchPanel_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(!inserting)
			{
				//Konnte eine Änderung gespeichert bzw. verworfen werden
				if((this.Editiermodus == false) || this.Speicherabfrage())
				{
					Editiermodus = false;

					// Remembers whether the list had the focus. Reloading the mask can move the
					// focus away, and it is given back afterwards.
					bool fokusLös = this.technologieSuchPanel.LvTechnologie.Focused;

					ChangeTechnologie(technologieSuchPanel.AktuelleTechnologie);
                    verantwortungsbereicheLoad = false;

					MaskenLaden();
					UpdateButtons();
					if(fokusLös == true)
						this.technologieSuchPanel.LvTechnologie.Focus();
				}
			}
		}

		/// <summary>
		/// Activating a row reloads the mask and then opens the edit form for the selected
		/// technologie.
		/// </summary>
		public new void technologieSuchPanel_ItemActivate(object sender, EventArgs e)
		{
				//Konnte eine Änderung gespeichert bzw. verworfen werden
				if((this.Editiermodus == false) || this.Speicherabfrage())
				{
					Editiermodus = false;

					MaskenLaden();
					UpdateButtons();
					// Bearbeiten opens the edit form for the record just loaded; it returns at
					// once if that record is already in edit mode.
					this.Bearbeiten();
				}
		}

		private void lvKopien_ItemActivate(object sender, EventArgs e)
		{
			if(this.lvKopien.SelectedItems.Count <= 0)
				return;
			// Row tags hold technologie IDs. A tag of 0 opens nothing. The active technologie's ID
			// reuses the loaded instance instead of loading it again.
			int id = (int)this.lvKopien.SelectedItems[0].Tag;
			if(id == 0)
				return;
			if(this.technologie.ID == id)
				this.ShowTechEditForm(this.technologie);
			else
				this.ShowTechEditForm(new Technologie(id));
            // The list is rebuilt after the form has opened, so its rows match the current state
            // of the related technologies.
            this.KopienListViewLaden();
		}

		#region Erzeugter Code
        /// <summary>
        /// Designer layout: the search panel on the left and a six-page tab control on the right.
        /// The technologie page stacks Stammdaten at the top, the details tree filling the middle,
        /// and a splitter and the short text at the bottom, with the 96-pixel minimums that
        /// tabControl_Resize relies on. Controls are created first, then configured, then layout is
        /// resumed.
        /// </summary>
        private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TechnologieFormular));
            System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1 = new System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            this.tabControl = new WindowsControlLibrary.FenvitoTabControl();
            this.technologiePage = new System.Windows.Forms.TabPage();
            this.gbBaugruppe = new System.Windows.Forms.GroupBox();
            this.technologieTreeView1 = new PPS.Planung.Technologien.TechnologieTreeView();
            this.fenvitoSplitter1 = new WindowsControlLibrary.FenvitoSplitter();
            this.gbStammdaten = new System.Windows.Forms.GroupBox();
            this.laGeändertAm = new WindowsControlLibrary.FenvitoLabel();
            this.laAngelegtAm = new WindowsControlLibrary.FenvitoLabel();
            this.zdpGeändertAm = new WindowsControlLibrary.FenvitoDatePicker();
            this.zdpAngelegtAm = new WindowsControlLibrary.FenvitoDatePicker();
            this.tbBezeichnung2 = new WindowsControlLibrary.FenvitoTextBox();
            this.labelBezeichnung2 = new WindowsControlLibrary.FenvitoLabel();
            this.buHistoryInfo = new WindowsControlLibrary.SpecialControls.FenvitoInfoButton();
            this.tbZeichnNrVersion = new WindowsControlLibrary.FenvitoTextBox();
            this.label17 = new WindowsControlLibrary.FenvitoLabel();
            this.tbZeichnungsNummer = new WindowsControlLibrary.FenvitoTextBox();
            this.label16 = new WindowsControlLibrary.FenvitoLabel();
            this.ucTeilbar = new WindowsControlLibrary.FenvitoCheckBox();
            this.ucBearbeiter = new Benutzerverwaltung.UserPicker();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.cobStatus = new WindowsControlLibrary.FenvitoComboBox();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.tbVersion = new WindowsControlLibrary.IntegerTextBox();
            this.label5 = new WindowsControlLibrary.FenvitoLabel();
            this.ucLosgröße = new WindowsControlLibrary.EinheitenControl();
            this.tbBezeichnung = new WindowsControlLibrary.FenvitoTextBox();
            this.labelBezeichnung = new WindowsControlLibrary.FenvitoLabel();
            this.tbNummer = new WindowsControlLibrary.FenvitoTextBox();
            this.labelNummer = new WindowsControlLibrary.FenvitoLabel();
            this.tbMatchcode = new WindowsControlLibrary.FenvitoTextBox();
            this.labelSuchbegriff = new WindowsControlLibrary.FenvitoLabel();
            this.gbBeschreibung = new System.Windows.Forms.GroupBox();
            this.tabSprachenKurztext = new WindowsControlLibrary.MehrsprachenTextTab();
            this.tabKalkulation = new System.Windows.Forms.TabPage();
            this.ucKalkStaffelErgebnis = new PPS.Planung.Technologien.Kalkulation2.Controls.KalkulationStaffelErgebnisControl();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label4 = new WindowsControlLibrary.FenvitoLabel();
            this.label12 = new WindowsControlLibrary.FenvitoLabel();
            this.label6 = new WindowsControlLibrary.FenvitoLabel();
            this.tbKalkRess = new WindowsControlLibrary.DecimalTextBox();
            this.label8 = new WindowsControlLibrary.FenvitoLabel();
            this.label7 = new WindowsControlLibrary.FenvitoLabel();
            this.tbKalkLohn = new WindowsControlLibrary.DecimalTextBox();
            this.label13 = new WindowsControlLibrary.FenvitoLabel();
            this.label14 = new WindowsControlLibrary.FenvitoLabel();
            this.tbKalkFremd = new WindowsControlLibrary.DecimalTextBox();
            this.label15 = new WindowsControlLibrary.FenvitoLabel();
            this.label25 = new WindowsControlLibrary.FenvitoLabel();
            this.tbKalkBetriebsm = new WindowsControlLibrary.DecimalTextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label11 = new WindowsControlLibrary.FenvitoLabel();
            this.dateInWaWiAm = new WindowsControlLibrary.FenvitoDatePicker();
            this.label10 = new WindowsControlLibrary.FenvitoLabel();
            this.dateKalkAm = new WindowsControlLibrary.FenvitoDatePicker();
            this.label9 = new WindowsControlLibrary.FenvitoLabel();
            this.ucBearbeiterKalk = new Benutzerverwaltung.UserPicker();
            this.dokumentPage = new System.Windows.Forms.TabPage();
            this.dokumentBox = new System.Windows.Forms.GroupBox();
            this.docControl1 = new WindowsControlLibrary.SpecialControls.DocControl();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tapSprachenLangText = new WindowsControlLibrary.MehrsprachenTextTab();
            this.historyPage = new System.Windows.Forms.TabPage();
            this.historyBox = new System.Windows.Forms.GroupBox();
            this.logControl1 = new WindowsControlLibrary.Logging.LogControl();
            this.tabVerantwortungsbereiche = new System.Windows.Forms.TabPage();
            this.controlTechVerantwortungBereich = new PPS.Planung.Technologien.TechVerantwortungBereich();
            this.tabKopien = new System.Windows.Forms.TabPage();
            this.gbKopien = new System.Windows.Forms.GroupBox();
            this.lvKopien = new WindowsControlLibrary.FenvitoListView();
            this.chKopien = new System.Windows.Forms.ColumnHeader();
            this.chKopienGeändert = new System.Windows.Forms.ColumnHeader();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.technologieSuchPanel = new PPS.Planung.Technologien.TechnologieSuchPanel();
            this.tabControl.SuspendLayout();
            this.technologiePage.SuspendLayout();
            this.gbBaugruppe.SuspendLayout();
            this.gbStammdaten.SuspendLayout();
            this.gbBeschreibung.SuspendLayout();
            this.tabKalkulation.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.dokumentPage.SuspendLayout();
            this.dokumentBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.historyPage.SuspendLayout();
            this.historyBox.SuspendLayout();
            this.tabVerantwortungsbereiche.SuspendLayout();
            this.tabKopien.SuspendLayout();
            this.gbKopien.SuspendLayout();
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
            // 
            // toolBar
            // 
            this.toolBar.Size = new System.Drawing.Size(992, 42);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(256, 622);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(176, 622);
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(336, 622);
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.ControlGuid = new System.Guid("23a942f9-9274-4086-8065-77c31ede80ac");
            this.tabControl.Controls.Add(this.technologiePage);
            this.tabControl.Controls.Add(this.tabKalkulation);
            this.tabControl.Controls.Add(this.dokumentPage);
            this.tabControl.Controls.Add(this.historyPage);
            this.tabControl.Controls.Add(this.tabVerantwortungsbereiche);
            this.tabControl.Controls.Add(this.tabKopien);
            this.tabControl.Location = new System.Drawing.Point(383, 53);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(610, 595);
            this.tabControl.TabIndex = 47;
            this.tabControl.Resize += new System.EventHandler(this.tabControl_Resize);
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // technologiePage
            // 
            this.technologiePage.Controls.Add(this.gbBaugruppe);
            this.technologiePage.Controls.Add(this.fenvitoSplitter1);
            this.technologiePage.Controls.Add(this.gbStammdaten);
            this.technologiePage.Controls.Add(this.gbBeschreibung);
            this.technologiePage.Location = new System.Drawing.Point(4, 24);
            this.technologiePage.Name = "technologiePage";
            this.technologiePage.Size = new System.Drawing.Size(602, 567);
            this.technologiePage.TabIndex = 0;
            this.technologiePage.Text = "Technologie";
            this.technologiePage.UseVisualStyleBackColor = true;
            // 
            // gbBaugruppe
            // 
            this.gbBaugruppe.Controls.Add(this.technologieTreeView1);
            this.gbBaugruppe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbBaugruppe.Location = new System.Drawing.Point(0, 184);
            this.gbBaugruppe.Name = "gbBaugruppe";
            this.gbBaugruppe.Size = new System.Drawing.Size(602, 271);
            this.gbBaugruppe.TabIndex = 5;
            this.gbBaugruppe.TabStop = false;
            this.gbBaugruppe.Text = "Details";
            // 
            // technologieTreeView1
            // 
            this.technologieTreeView1.AllowColumnReorder = true;
            this.technologieTreeView1.BackColor = System.Drawing.SystemColors.Window;
            this.technologieTreeView1.CollapseOnDblClick = false;
            treeListViewItemCollectionComparer1.Column = 0;
            treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.technologieTreeView1.Comparer = treeListViewItemCollectionComparer1;
            this.technologieTreeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.technologieTreeView1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.technologieTreeView1.GridLines = true;
            this.technologieTreeView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.technologieTreeView1.HideSelection = false;
            this.technologieTreeView1.IsSortable = false;
            this.technologieTreeView1.Location = new System.Drawing.Point(3, 17);
            this.technologieTreeView1.MultiSelect = true;
            this.technologieTreeView1.Name = "technologieTreeView1";
            this.technologieTreeView1.NeuItemActivated = true;
            this.technologieTreeView1.Protected = false;
            this.technologieTreeView1.Size = new System.Drawing.Size(596, 251);
            this.technologieTreeView1.SucheErmöglichen = false;
            this.technologieTreeView1.TabIndex = 0;
            this.technologieTreeView1.UseCompatibleStateImageBehavior = false;
            // 
            // fenvitoSplitter1
            // 
            this.fenvitoSplitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.fenvitoSplitter1.Location = new System.Drawing.Point(0, 455);
            this.fenvitoSplitter1.MinExtra = 96;
            this.fenvitoSplitter1.MinSize = 96;
            this.fenvitoSplitter1.Name = "fenvitoSplitter1";
            this.fenvitoSplitter1.Size = new System.Drawing.Size(602, 16);
            this.fenvitoSplitter1.TabIndex = 4;
            this.fenvitoSplitter1.TabStop = false;
            // 
            // gbStammdaten
            // 
            this.gbStammdaten.Controls.Add(this.laGeändertAm);
            this.gbStammdaten.Controls.Add(this.laAngelegtAm);
            this.gbStammdaten.Controls.Add(this.zdpGeändertAm);
            this.gbStammdaten.Controls.Add(this.zdpAngelegtAm);
            this.gbStammdaten.Controls.Add(this.tbBezeichnung2);
            this.gbStammdaten.Controls.Add(this.labelBezeichnung2);
            this.gbStammdaten.Controls.Add(this.buHistoryInfo);
            this.gbStammdaten.Controls.Add(this.tbZeichnNrVersion);
            this.gbStammdaten.Controls.Add(this.label17);
            this.gbStammdaten.Controls.Add(this.tbZeichnungsNummer);
            this.gbStammdaten.Controls.Add(this.label16);
            this.gbStammdaten.Controls.Add(this.ucTeilbar);
            this.gbStammdaten.Controls.Add(this.ucBearbeiter);
            this.gbStammdaten.Controls.Add(this.label3);
            this.gbStammdaten.Controls.Add(this.label2);
            this.gbStammdaten.Controls.Add(this.cobStatus);
            this.gbStammdaten.Controls.Add(this.label1);
            this.gbStammdaten.Controls.Add(this.tbVersion);
            this.gbStammdaten.Controls.Add(this.label5);
            this.gbStammdaten.Controls.Add(this.ucLosgröße);
            this.gbStammdaten.Controls.Add(this.tbBezeichnung);
            this.gbStammdaten.Controls.Add(this.labelBezeichnung);
            this.gbStammdaten.Controls.Add(this.tbNummer);
            this.gbStammdaten.Controls.Add(this.labelNummer);
            this.gbStammdaten.Controls.Add(this.tbMatchcode);
            this.gbStammdaten.Controls.Add(this.labelSuchbegriff);
            this.gbStammdaten.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbStammdaten.Location = new System.Drawing.Point(0, 0);
            this.gbStammdaten.Name = "gbStammdaten";
            this.gbStammdaten.Size = new System.Drawing.Size(602, 184);
            this.gbStammdaten.TabIndex = 1;
            this.gbStammdaten.TabStop = false;
            this.gbStammdaten.Text = "Stammdaten";
            // 
            // laGeändertAm
            // 
            this.laGeändertAm.Location = new System.Drawing.Point(392, 102);
            this.laGeändertAm.Name = "laGeändertAm";
            this.laGeändertAm.Size = new System.Drawing.Size(104, 24);
            this.laGeändertAm.TabIndex = 70;
            this.laGeändertAm.Text = "geändert am";
            this.laGeändertAm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laAngelegtAm
            // 
            this.laAngelegtAm.Location = new System.Drawing.Point(392, 76);
            this.laAngelegtAm.Name = "laAngelegtAm";
            this.laAngelegtAm.Size = new System.Drawing.Size(104, 24);
            this.laAngelegtAm.TabIndex = 69;
            this.laAngelegtAm.Text = "angelegt am";
            this.laAngelegtAm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zdpGeändertAm
            // 
            this.zdpGeändertAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.zdpGeändertAm.Location = new System.Drawing.Point(504, 102);
            this.zdpGeändertAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.zdpGeändertAm.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.zdpGeändertAm.Name = "zdpGeändertAm";
            this.zdpGeändertAm.Protected = true;
            this.zdpGeändertAm.Size = new System.Drawing.Size(86, 20);
            this.zdpGeändertAm.TabIndex = 68;
            this.zdpGeändertAm.TabStop = false;
            // 
            // zdpAngelegtAm
            // 
            this.zdpAngelegtAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.zdpAngelegtAm.Location = new System.Drawing.Point(504, 78);
            this.zdpAngelegtAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.zdpAngelegtAm.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.zdpAngelegtAm.Name = "zdpAngelegtAm";
            this.zdpAngelegtAm.Protected = true;
            this.zdpAngelegtAm.Size = new System.Drawing.Size(86, 20);
            this.zdpAngelegtAm.TabIndex = 67;
            this.zdpAngelegtAm.TabStop = false;
            // 
            // tbBezeichnung2
            // 
            this.tbBezeichnung2.BackColor = System.Drawing.SystemColors.Window;
            this.tbBezeichnung2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBezeichnung2.Location = new System.Drawing.Point(96, 76);
            this.tbBezeichnung2.Name = "tbBezeichnung2";
            this.tbBezeichnung2.Size = new System.Drawing.Size(288, 21);
            this.tbBezeichnung2.TabIndex = 2;
            // 
            // labelBezeichnung2
            // 
            this.labelBezeichnung2.Location = new System.Drawing.Point(8, 76);
            this.labelBezeichnung2.Name = "labelBezeichnung2";
            this.labelBezeichnung2.Size = new System.Drawing.Size(88, 24);
            this.labelBezeichnung2.TabIndex = 66;
            this.labelBezeichnung2.Text = "Bezeichnung 2";
            this.labelBezeichnung2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buHistoryInfo
            // 
            this.buHistoryInfo.Location = new System.Drawing.Point(568, 153);
            this.buHistoryInfo.Name = "buHistoryInfo";
            this.buHistoryInfo.Size = new System.Drawing.Size(24, 23);
            this.buHistoryInfo.TabIndex = 11;
            this.toolTip.SetToolTip(this.buHistoryInfo, "Klicken Sie hier, um die Änderungen dieses Artikel anzuzeigen");
            this.buHistoryInfo.Click += new System.EventHandler(this.buHistoryInfo_Click);
            // 
            // tbZeichnNrVersion
            // 
            this.tbZeichnNrVersion.BackColor = System.Drawing.SystemColors.Window;
            this.tbZeichnNrVersion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZeichnNrVersion.Location = new System.Drawing.Point(504, 154);
            this.tbZeichnNrVersion.Name = "tbZeichnNrVersion";
            this.tbZeichnNrVersion.Size = new System.Drawing.Size(64, 21);
            this.tbZeichnNrVersion.TabIndex = 10;
            this.toolTip.SetToolTip(this.tbZeichnNrVersion, "Die Version dieses Artikels");
            // 
            // label17
            // 
            this.label17.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label17.Location = new System.Drawing.Point(392, 154);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(112, 24);
            this.label17.TabIndex = 29;
            this.label17.Text = "Zeichn. Nr. Version";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbZeichnungsNummer
            // 
            this.tbZeichnungsNummer.BackColor = System.Drawing.SystemColors.Window;
            this.tbZeichnungsNummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZeichnungsNummer.Location = new System.Drawing.Point(96, 154);
            this.tbZeichnungsNummer.Name = "tbZeichnungsNummer";
            this.tbZeichnungsNummer.Size = new System.Drawing.Size(288, 21);
            this.tbZeichnungsNummer.TabIndex = 5;
            // 
            // label16
            // 
            this.label16.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label16.Location = new System.Drawing.Point(8, 154);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(72, 24);
            this.label16.TabIndex = 27;
            this.label16.Text = "Zeichn. Nr.";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucTeilbar
            // 
            this.ucTeilbar.Location = new System.Drawing.Point(488, 88);
            this.ucTeilbar.Name = "ucTeilbar";
            this.ucTeilbar.Size = new System.Drawing.Size(64, 24);
            this.ucTeilbar.TabIndex = 8;
            this.ucTeilbar.Text = "Teilbar";
            this.ucTeilbar.Visible = false;
            // 
            // ucBearbeiter
            // 
            this.ucBearbeiter.Location = new System.Drawing.Point(96, 128);
            this.ucBearbeiter.Name = "ucBearbeiter";
            this.ucBearbeiter.Size = new System.Drawing.Size(288, 24);
            this.ucBearbeiter.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label3.Location = new System.Drawing.Point(8, 128);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 24);
            this.label3.TabIndex = 26;
            this.label3.Text = "Bearbeiter";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(392, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 24);
            this.label2.TabIndex = 25;
            this.label2.Text = "Status";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobStatus
            // 
            this.cobStatus.Location = new System.Drawing.Point(472, 50);
            this.cobStatus.Name = "cobStatus";
            this.cobStatus.Size = new System.Drawing.Size(120, 23);
            this.cobStatus.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label1.Location = new System.Drawing.Point(392, 128);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 24);
            this.label1.TabIndex = 23;
            this.label1.Text = "Tech. Version";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbVersion
            // 
            this.tbVersion.BackColor = System.Drawing.SystemColors.Window;
            this.tbVersion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbVersion.Location = new System.Drawing.Point(504, 128);
            this.tbVersion.MaxLength = 11;
            this.tbVersion.Name = "tbVersion";
            this.tbVersion.Size = new System.Drawing.Size(88, 21);
            this.tbVersion.TabIndex = 9;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label5.Location = new System.Drawing.Point(8, 102);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(64, 24);
            this.label5.TabIndex = 19;
            this.label5.Text = "Losgröße";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucLosgröße
            // 
            this.ucLosgröße.CausesValidation = false;
            this.ucLosgröße.ComboboxProtected = false;
            this.ucLosgröße.EinheitenListe = null;
            this.ucLosgröße.Location = new System.Drawing.Point(96, 100);
            this.ucLosgröße.Name = "ucLosgröße";
            this.ucLosgröße.Protected = false;
            this.ucLosgröße.Size = new System.Drawing.Size(288, 24);
            this.ucLosgröße.TabIndex = 3;
            this.ucLosgröße.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucLosgröße.TextboxProtected = false;
            this.ucLosgröße.TextboxProtectedSperre = false;
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
            this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBezeichnung.Location = new System.Drawing.Point(96, 50);
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Size = new System.Drawing.Size(288, 21);
            this.tbBezeichnung.TabIndex = 1;
            // 
            // labelBezeichnung
            // 
            this.labelBezeichnung.Location = new System.Drawing.Point(8, 50);
            this.labelBezeichnung.Name = "labelBezeichnung";
            this.labelBezeichnung.Size = new System.Drawing.Size(88, 24);
            this.labelBezeichnung.TabIndex = 20;
            this.labelBezeichnung.Text = "Bezeichnung 1";
            this.labelBezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbNummer
            // 
            this.tbNummer.BackColor = System.Drawing.SystemColors.Window;
            this.tbNummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNummer.Location = new System.Drawing.Point(96, 24);
            this.tbNummer.Name = "tbNummer";
            this.tbNummer.Size = new System.Drawing.Size(288, 21);
            this.tbNummer.TabIndex = 0;
            // 
            // labelNummer
            // 
            this.labelNummer.Location = new System.Drawing.Point(8, 24);
            this.labelNummer.Name = "labelNummer";
            this.labelNummer.Size = new System.Drawing.Size(80, 24);
            this.labelNummer.TabIndex = 17;
            this.labelNummer.Text = "Nummer";
            this.labelNummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbMatchcode
            // 
            this.tbMatchcode.BackColor = System.Drawing.SystemColors.Window;
            this.tbMatchcode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMatchcode.Location = new System.Drawing.Point(472, 24);
            this.tbMatchcode.Name = "tbMatchcode";
            this.tbMatchcode.Size = new System.Drawing.Size(120, 21);
            this.tbMatchcode.TabIndex = 6;
            // 
            // labelSuchbegriff
            // 
            this.labelSuchbegriff.Location = new System.Drawing.Point(392, 24);
            this.labelSuchbegriff.Name = "labelSuchbegriff";
            this.labelSuchbegriff.Size = new System.Drawing.Size(72, 24);
            this.labelSuchbegriff.TabIndex = 20;
            this.labelSuchbegriff.Text = "Matchcode";
            this.labelSuchbegriff.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbBeschreibung
            // 
            this.gbBeschreibung.Controls.Add(this.tabSprachenKurztext);
            this.gbBeschreibung.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gbBeschreibung.Location = new System.Drawing.Point(0, 471);
            this.gbBeschreibung.Name = "gbBeschreibung";
            this.gbBeschreibung.Size = new System.Drawing.Size(602, 96);
            this.gbBeschreibung.TabIndex = 3;
            this.gbBeschreibung.TabStop = false;
            this.gbBeschreibung.Text = "Kurztext";
            // 
            // tabSprachenKurztext
            // 
            this.tabSprachenKurztext.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabSprachenKurztext.ControlGuid = new System.Guid("09409dc3-19f7-430f-863a-f90050adfdba");
            this.tabSprachenKurztext.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabSprachenKurztext.ItemSize = new System.Drawing.Size(52, 18);
            this.tabSprachenKurztext.Location = new System.Drawing.Point(3, 17);
            this.tabSprachenKurztext.MehrsprachenText = null;
            this.tabSprachenKurztext.Name = "tabSprachenKurztext";
            this.tabSprachenKurztext.Protected = true;
            this.tabSprachenKurztext.SelectedIndex = 0;
            this.tabSprachenKurztext.Size = new System.Drawing.Size(596, 76);
            this.tabSprachenKurztext.TabIndex = 4;
            this.tabSprachenKurztext.Text = "MehrsprachenTextTab";
            this.tabSprachenKurztext.User = null;
            // 
            // tabKalkulation
            // 
            this.tabKalkulation.Controls.Add(this.ucKalkStaffelErgebnis);
            this.tabKalkulation.Controls.Add(this.groupBox3);
            this.tabKalkulation.Controls.Add(this.groupBox2);
            this.tabKalkulation.Location = new System.Drawing.Point(4, 24);
            this.tabKalkulation.Name = "tabKalkulation";
            this.tabKalkulation.Size = new System.Drawing.Size(602, 567);
            this.tabKalkulation.TabIndex = 4;
            this.tabKalkulation.Text = "Kalkulation";
            this.tabKalkulation.UseVisualStyleBackColor = true;
            // 
            // ucKalkStaffelErgebnis
            // 
            this.ucKalkStaffelErgebnis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucKalkStaffelErgebnis.Location = new System.Drawing.Point(0, 128);
            this.ucKalkStaffelErgebnis.Name = "ucKalkStaffelErgebnis";
            this.ucKalkStaffelErgebnis.Size = new System.Drawing.Size(602, 439);
            this.ucKalkStaffelErgebnis.TabIndex = 11;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.tbKalkRess);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.tbKalkLohn);
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Controls.Add(this.tbKalkFremd);
            this.groupBox3.Controls.Add(this.label15);
            this.groupBox3.Controls.Add(this.label25);
            this.groupBox3.Controls.Add(this.tbKalkBetriebsm);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.Location = new System.Drawing.Point(0, 80);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(602, 48);
            this.groupBox3.TabIndex = 10;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Zuschlagfaktoren auf";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(8, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(64, 23);
            this.label4.TabIndex = 89;
            this.label4.Text = "Maschine";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label12
            // 
            this.label12.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(440, 16);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(16, 24);
            this.label12.TabIndex = 88;
            this.label12.Text = "%";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(-108, 28);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(78, 23);
            this.label6.TabIndex = 77;
            this.label6.Text = "Maschinen";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbKalkRess
            // 
            this.tbKalkRess.BackColor = System.Drawing.Color.Beige;
            this.tbKalkRess.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbKalkRess.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKalkRess.Format = "";
            this.tbKalkRess.Location = new System.Drawing.Point(88, 16);
            this.tbKalkRess.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbKalkRess.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbKalkRess.Name = "tbKalkRess";
            this.tbKalkRess.Protected = true;
            this.tbKalkRess.ReadOnly = true;
            this.tbKalkRess.Size = new System.Drawing.Size(72, 21);
            this.tbKalkRess.TabIndex = 81;
            this.tbKalkRess.TabStop = false;
            this.tbKalkRess.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(160, 16);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(16, 24);
            this.label8.TabIndex = 86;
            this.label8.Text = "%";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(464, 16);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(32, 23);
            this.label7.TabIndex = 79;
            this.label7.Text = "Lohn";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbKalkLohn
            // 
            this.tbKalkLohn.BackColor = System.Drawing.Color.Beige;
            this.tbKalkLohn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbKalkLohn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKalkLohn.Format = "";
            this.tbKalkLohn.Location = new System.Drawing.Point(504, 16);
            this.tbKalkLohn.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbKalkLohn.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbKalkLohn.Name = "tbKalkLohn";
            this.tbKalkLohn.Protected = true;
            this.tbKalkLohn.ReadOnly = true;
            this.tbKalkLohn.Size = new System.Drawing.Size(72, 21);
            this.tbKalkLohn.TabIndex = 83;
            this.tbKalkLohn.TabStop = false;
            this.tbKalkLohn.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label13
            // 
            this.label13.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(576, 16);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(16, 24);
            this.label13.TabIndex = 87;
            this.label13.Text = "%";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label14
            // 
            this.label14.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(184, 16);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(24, 23);
            this.label14.TabIndex = 78;
            this.label14.Text = "FL";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbKalkFremd
            // 
            this.tbKalkFremd.BackColor = System.Drawing.Color.Beige;
            this.tbKalkFremd.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbKalkFremd.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKalkFremd.Format = "";
            this.tbKalkFremd.Location = new System.Drawing.Point(216, 16);
            this.tbKalkFremd.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbKalkFremd.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbKalkFremd.Name = "tbKalkFremd";
            this.tbKalkFremd.Protected = true;
            this.tbKalkFremd.ReadOnly = true;
            this.tbKalkFremd.Size = new System.Drawing.Size(72, 21);
            this.tbKalkFremd.TabIndex = 82;
            this.tbKalkFremd.TabStop = false;
            this.tbKalkFremd.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label15
            // 
            this.label15.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label15.Location = new System.Drawing.Point(288, 16);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(16, 24);
            this.label15.TabIndex = 85;
            this.label15.Text = "%";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label25
            // 
            this.label25.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label25.Location = new System.Drawing.Point(312, 16);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(48, 23);
            this.label25.TabIndex = 80;
            this.label25.Text = "Material";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbKalkBetriebsm
            // 
            this.tbKalkBetriebsm.BackColor = System.Drawing.Color.Beige;
            this.tbKalkBetriebsm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbKalkBetriebsm.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKalkBetriebsm.Format = "";
            this.tbKalkBetriebsm.Location = new System.Drawing.Point(368, 16);
            this.tbKalkBetriebsm.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbKalkBetriebsm.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbKalkBetriebsm.Name = "tbKalkBetriebsm";
            this.tbKalkBetriebsm.Protected = true;
            this.tbKalkBetriebsm.ReadOnly = true;
            this.tbKalkBetriebsm.Size = new System.Drawing.Size(72, 21);
            this.tbKalkBetriebsm.TabIndex = 84;
            this.tbKalkBetriebsm.TabStop = false;
            this.tbKalkBetriebsm.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.dateInWaWiAm);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.dateKalkAm);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.ucBearbeiterKalk);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(602, 80);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Stamm";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(184, 16);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(168, 24);
            this.label11.TabIndex = 29;
            this.label11.Text = "zuletzt in WaWi übernommen";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateInWaWiAm
            // 
            this.dateInWaWiAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateInWaWiAm.Location = new System.Drawing.Point(360, 16);
            this.dateInWaWiAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateInWaWiAm.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateInWaWiAm.Name = "dateInWaWiAm";
            this.dateInWaWiAm.Size = new System.Drawing.Size(86, 20);
            this.dateInWaWiAm.TabIndex = 28;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(8, 16);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(80, 23);
            this.label10.TabIndex = 27;
            this.label10.Text = "kalkuliert am";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateKalkAm
            // 
            this.dateKalkAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateKalkAm.Location = new System.Drawing.Point(88, 16);
            this.dateKalkAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateKalkAm.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateKalkAm.Name = "dateKalkAm";
            this.dateKalkAm.Size = new System.Drawing.Size(86, 20);
            this.dateKalkAm.TabIndex = 26;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(8, 48);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(56, 23);
            this.label9.TabIndex = 25;
            this.label9.Text = "durch";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucBearbeiterKalk
            // 
            this.ucBearbeiterKalk.Location = new System.Drawing.Point(88, 48);
            this.ucBearbeiterKalk.Name = "ucBearbeiterKalk";
            this.ucBearbeiterKalk.Size = new System.Drawing.Size(504, 20);
            this.ucBearbeiterKalk.TabIndex = 24;
            // 
            // dokumentPage
            // 
            this.dokumentPage.Controls.Add(this.dokumentBox);
            this.dokumentPage.Controls.Add(this.groupBox1);
            this.dokumentPage.Location = new System.Drawing.Point(4, 24);
            this.dokumentPage.Name = "dokumentPage";
            this.dokumentPage.Size = new System.Drawing.Size(602, 567);
            this.dokumentPage.TabIndex = 2;
            this.dokumentPage.Text = "Dokumente";
            this.dokumentPage.UseVisualStyleBackColor = true;
            // 
            // dokumentBox
            // 
            this.dokumentBox.Controls.Add(this.docControl1);
            this.dokumentBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dokumentBox.Location = new System.Drawing.Point(0, 168);
            this.dokumentBox.Name = "dokumentBox";
            this.dokumentBox.Size = new System.Drawing.Size(602, 399);
            this.dokumentBox.TabIndex = 3;
            this.dokumentBox.TabStop = false;
            // 
            // docControl1
            // 
            this.docControl1.DocDataTable = null;
            this.docControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.docControl1.HalfProtected = false;
            this.docControl1.Location = new System.Drawing.Point(3, 17);
            this.docControl1.Name = "docControl1";
            this.docControl1.Protected = false;
            this.docControl1.Size = new System.Drawing.Size(596, 379);
            this.docControl1.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tapSprachenLangText);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(602, 168);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Langtext";
            // 
            // tapSprachenLangText
            // 
            this.tapSprachenLangText.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tapSprachenLangText.ControlGuid = new System.Guid("ee70a9e1-4a96-4209-a564-e670334d5552");
            this.tapSprachenLangText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tapSprachenLangText.ItemSize = new System.Drawing.Size(52, 18);
            this.tapSprachenLangText.Location = new System.Drawing.Point(3, 17);
            this.tapSprachenLangText.MehrsprachenText = null;
            this.tapSprachenLangText.Name = "tapSprachenLangText";
            this.tapSprachenLangText.Protected = false;
            this.tapSprachenLangText.SelectedIndex = 0;
            this.tapSprachenLangText.Size = new System.Drawing.Size(596, 148);
            this.tapSprachenLangText.TabIndex = 0;
            this.tapSprachenLangText.Text = "MehrsprachenTextTab";
            this.tapSprachenLangText.User = null;
            // 
            // historyPage
            // 
            this.historyPage.Controls.Add(this.historyBox);
            this.historyPage.Location = new System.Drawing.Point(4, 24);
            this.historyPage.Name = "historyPage";
            this.historyPage.Size = new System.Drawing.Size(602, 567);
            this.historyPage.TabIndex = 3;
            this.historyPage.Text = "Historie";
            this.historyPage.UseVisualStyleBackColor = true;
            // 
            // historyBox
            // 
            this.historyBox.Controls.Add(this.logControl1);
            this.historyBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.historyBox.Location = new System.Drawing.Point(0, 0);
            this.historyBox.Name = "historyBox";
            this.historyBox.Size = new System.Drawing.Size(602, 567);
            this.historyBox.TabIndex = 3;
            this.historyBox.TabStop = false;
            this.historyBox.Text = "Historie-Einträge";
            // 
            // logControl1
            // 
            this.logControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logControl1.Location = new System.Drawing.Point(3, 17);
            this.logControl1.Name = "logControl1";
            this.logControl1.Size = new System.Drawing.Size(596, 547);
            this.logControl1.TabIndex = 0;
            // 
            // tabVerantwortungsbereiche
            // 
            this.tabVerantwortungsbereiche.Controls.Add(this.controlTechVerantwortungBereich);
            this.tabVerantwortungsbereiche.Location = new System.Drawing.Point(4, 24);
            this.tabVerantwortungsbereiche.Name = "tabVerantwortungsbereiche";
            this.tabVerantwortungsbereiche.Size = new System.Drawing.Size(602, 567);
            this.tabVerantwortungsbereiche.TabIndex = 5;
            this.tabVerantwortungsbereiche.Text = "Verantwortungsbereiche";
            this.tabVerantwortungsbereiche.UseVisualStyleBackColor = true;
            // 
            // controlTechVerantwortungBereich
            // 
            this.controlTechVerantwortungBereich.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlTechVerantwortungBereich.Location = new System.Drawing.Point(0, 0);
            this.controlTechVerantwortungBereich.Name = "controlTechVerantwortungBereich";
            this.controlTechVerantwortungBereich.Protected = false;
            this.controlTechVerantwortungBereich.Size = new System.Drawing.Size(602, 567);
            this.controlTechVerantwortungBereich.TabIndex = 0;
            // 
            // tabKopien
            // 
            this.tabKopien.Controls.Add(this.gbKopien);
            this.tabKopien.Location = new System.Drawing.Point(4, 24);
            this.tabKopien.Name = "tabKopien";
            this.tabKopien.Size = new System.Drawing.Size(602, 567);
            this.tabKopien.TabIndex = 6;
            this.tabKopien.Text = "Kopien";
            this.tabKopien.UseVisualStyleBackColor = true;
            // 
            // gbKopien
            // 
            this.gbKopien.Controls.Add(this.lvKopien);
            this.gbKopien.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbKopien.Location = new System.Drawing.Point(0, 0);
            this.gbKopien.Name = "gbKopien";
            this.gbKopien.Size = new System.Drawing.Size(602, 567);
            this.gbKopien.TabIndex = 0;
            this.gbKopien.TabStop = false;
            // 
            // lvKopien
            // 
            this.lvKopien.AllowColumnReorder = true;
            this.lvKopien.BackColor = System.Drawing.SystemColors.Window;
            this.lvKopien.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chKopien,
            this.chKopienGeändert});
            this.lvKopien.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvKopien.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvKopien.FullRowSelect = true;
            this.lvKopien.GridLines = true;
            this.lvKopien.HideSelection = false;
            this.lvKopien.Location = new System.Drawing.Point(3, 17);
            this.lvKopien.Name = "lvKopien";
            this.lvKopien.Protected = false;
            this.lvKopien.Size = new System.Drawing.Size(596, 547);
            this.lvKopien.TabIndex = 0;
            this.lvKopien.UseCompatibleStateImageBehavior = false;
            this.lvKopien.View = System.Windows.Forms.View.Details;
            this.lvKopien.ItemActivate += new System.EventHandler(this.lvKopien_ItemActivate);
            // 
            // chKopien
            // 
            this.chKopien.Text = "Kopien dieser Technologie (Baugruppen)";
            this.chKopien.Width = 452;
            // 
            // chKopienGeändert
            // 
            this.chKopienGeändert.Text = "letzte Änderung";
            this.chKopienGeändert.Width = 140;
            // 
            // tabPage3
            // 
            this.tabPage3.ImageIndex = 0;
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(588, 50);
            this.tabPage3.TabIndex = 0;
            this.tabPage3.Text = "Neu";
            this.tabPage3.Visible = false;
            // 
            // tabPage4
            // 
            this.tabPage4.ImageIndex = 0;
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(292, 274);
            this.tabPage4.TabIndex = 0;
            this.tabPage4.Text = "Neu";
            this.tabPage4.Visible = false;
            // 
            // tabPage1
            // 
            this.tabPage1.ImageIndex = 0;
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(292, 274);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Neu";
            this.tabPage1.Visible = false;
            // 
            // tabPage2
            // 
            this.tabPage2.ImageIndex = 0;
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(292, 274);
            this.tabPage2.TabIndex = 0;
            this.tabPage2.Text = "Neu";
            this.tabPage2.Visible = false;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "pps.gif");
            // 
            // technologieSuchPanel
            // 
            this.technologieSuchPanel.AktuelleTechnologie = null;
            this.technologieSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.technologieSuchPanel.AutomatischeSuche = true;
            this.technologieSuchPanel.Location = new System.Drawing.Point(0, 48);
            this.technologieSuchPanel.Name = "technologieSuchPanel";
            this.technologieSuchPanel.ProtectedSperre = true;
            this.technologieSuchPanel.Size = new System.Drawing.Size(374, 568);
            this.technologieSuchPanel.SucheBeimStart = true;
            this.technologieSuchPanel.TabIndex = 46;
            // 
            // TechnologieFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(992, 653);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.technologieSuchPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TechnologieFormular";
            this.Text = "Technologien";
            this.Closed += new System.EventHandler(this.TechnologieFormular_Closed);
            this.Controls.SetChildIndex(this.technologieSuchPanel, 0);
            this.Controls.SetChildIndex(this.tabControl, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.tabControl.ResumeLayout(false);
            this.technologiePage.ResumeLayout(false);
            this.gbBaugruppe.ResumeLayout(false);
            this.gbStammdaten.ResumeLayout(false);
            this.gbStammdaten.PerformLayout();
            this.gbBeschreibung.ResumeLayout(false);
            this.tabKalkulation.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.dokumentPage.ResumeLayout(false);
            this.dokumentBox.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.historyPage.ResumeLayout(false);
            this.historyBox.ResumeLayout(false);
            this.tabVerantwortungsbereiche.ResumeLayout(false);
            this.tabKopien.ResumeLayout(false);
            this.gbKopien.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        #endregion
    }
}
