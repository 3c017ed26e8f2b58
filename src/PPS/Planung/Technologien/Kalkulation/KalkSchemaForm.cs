/*
 * Lets the user search calculation schemes, load one, edit its description and quantity tiers, and
 * save, discard or delete it. Selecting a row in the search panel's list drives loading: the row's
 * Tag gives a scheme ID, a new Kalkulation is built from it, and MaskenLaden fills the fields and
 * the tier list. The loaded scheme, aktKalkulation, is the state that UpdateButtons and every
 * toolbar handler read. The inserting flag makes the selection handler ignore the form's own list
 * updates, and bearbeiten makes MaskenLaden fill the fields in edit mode. Each constructor must
 * run InitializeComponent, then InitFenvitoBaseClass, then Init, because Init uses the toolbar and
 * the search panel that the first two set up.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using Benutzerverwaltung;
using Fenvito.Globalization;

namespace PPS.Planung.Technologien.Kalkulation
{
	/// <summary>
	/// Form for maintaining calculation schemes: a search panel on the left, and on the right the
	/// scheme's number, description and quantity tiers.
	/// </summary>
	public class KalkSchemaForm : FenvitoBaseForm
	{
        /// <summary>
        /// Hands the loaded scheme to the base form as its record; it is null whenever no scheme is
        /// loaded.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get
            {
                return aktKalkulation;
            }
        }

        private WindowsControlLibrary.FenvitoTabControl tabControl1;
        private System.Windows.Forms.TabPage tabKalk;
        private System.Windows.Forms.GroupBox groupBox1;
        private FenvitoLabel label1;
        private FenvitoLabel label2;
        private KalkulationSuchPanel kalkulationSuchPanel1;
        private FenvitoTextBox tbBezeichnung;
        private IntegerTextBox tbNummer;
        private System.ComponentModel.IContainer components;
        private FocusableGroupBox focusableGroupBox2;
        public EditableListView lvMengenstaffel;
        private System.Windows.Forms.ColumnHeader chMgAb;
        private System.Windows.Forms.ToolBarButton buStaffelGenerator;
        /// <summary>
        /// Replaced on each selection and by Neu, and set to null by KeineKalkulationAusgewaehlt.
        /// </summary>
        private Kalkulation aktKalkulation;
        /// <summary>
        /// inserting is true only while UpdateListView or Neu changes the search list. bearbeiten
        /// is set by Bearbeiten and cleared by Verwerfen and KeineKalkulationAusgewaehlt.
        /// </summary>
        private bool inserting, bearbeiten;
        private System.Windows.Forms.ImageList ilGenerator;

        /// <summary>
        /// The search term becomes the search panel's preselection in Init.
        /// </summary>
        public KalkSchemaForm(bool suche, string suchbegriff)
            : base(CallaTia.LizenzTyp.PPS, "53")
        {
            user = User.Current;
            InitializeComponent();
            InitFenvitoBaseClass(kalkulationSuchPanel1, tabControl1, suche);
            Init(true, suchbegriff);
        }

        /// <summary>
        /// Opens without search-dialog mode and passes null as the preselection.
        /// </summary>
        public KalkSchemaForm()
            : base(CallaTia.LizenzTyp.PPS, "53")
        {
            user = User.Current;
            InitializeComponent();
            InitFenvitoBaseClass(kalkulationSuchPanel1, tabControl1, false);
            Init(false, null);            
        }

        /// <summary>
        /// Runs after InitFenvitoBaseClass; the toolbar and search panel must exist before the
        /// generator button is inserted and the search is started.
        /// </summary>
        private void Init(bool suche, string nummer)
        {
            buStaffelGenerator = new System.Windows.Forms.ToolBarButton("Staffel gener.");
            buStaffelGenerator.ToolTipText = Sprachtools.Translate("Öffnet den Staffelgenerator");
            // The first image of ilGenerator is added to the base image list, and the index it
            // gets there becomes the button's ImageIndex.
            buStaffelGenerator.ImageIndex = base.AddImageToImageList(this.ilGenerator.Images[0]);
            // Placed at position 5 of the base toolbar; moving it changes where it appears among
            // the inherited buttons.
            this.toolBar.Buttons.Insert(5, buStaffelGenerator);

            // The preselection is set before the search starts, so the first search uses it.
            this.kalkulationSuchPanel1.VorauswahlSetzen(nummer);
            this.kalkulationSuchPanel1.SucheBeginnen();
            this.kalkulationSuchPanel1.SuchfeldFokussieren();

            LeereMaskeLaden(this.tabControl1);
            UpdateButtons();
            Editiermodus(false);            

            // Installed after the empty mask is loaded, so filling the fields during startup does
            // not count as a user change.
            base.ChangedHandlerInstallieren(this.tabControl1);

            this.kalkulationSuchPanel1.KalkulationListView.SelectedIndexChanged += new EventHandler(KalkulationListView_SelectedIndexChanged);
            this.kalkulationSuchPanel1.KalkulationListView.ItemActivate += new EventHandler(KalkulationListView_ItemActivate);

            this.SetColumnTypes();
        }

        private void SetColumnTypes()
        {
            this.lvMengenstaffel.SetColumnTypes(FenvitoColumnTypes.Numeric_Name);
        }

        /// <summary>
        /// Returns the same object as Datensatz, or null when no scheme is loaded.
        /// </summary>
        public Kalkulation GewaehlteKalkulation
        {
            get
            {
                return aktKalkulation;
            }
        }

        #region Eventhandler

        private void KalkulationListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selection changes raised by this form's own list updates are ignored while inserting
            // is set.
            if (inserting)
                return;
            // If the user cancels the save prompt, the current scheme stays loaded.
            if (!Speicherabfrage())
                return;

            // Leaves edit mode and clears the old scheme before loading the new one, so no edit
            // state carries over to the next selection.
            KeineKalkulationAusgewaehlt();

            if (this.kalkulationSuchPanel1.KalkulationListView.SelectedItems.Count > 0)
            {
                // The list item's Tag holds the scheme ID as an int; the scheme is reloaded from
                // that ID.
                aktKalkulation = new Kalkulation((int)kalkulationSuchPanel1.KalkulationListView.Items[this.kalkulationSuchPanel1.KalkulationListView.SelectedIndices[0]].Tag);
                MaskenLaden();
            }
            else
                KeineKalkulationAusgewaehlt();

            UpdateButtons();
        }

        /// <summary>
        /// Activating a row starts editing; while the form is already editing, it does nothing.
        /// </summary>
        private void KalkulationListView_ItemActivate(object sender, EventArgs e)
        {
            if (!editiermodus)
                Bearbeiten();
        }

        protected override void MaskenLaden()
        {            
            if (aktKalkulation != null)
            {
                // Fields are only filled when the data tab is visible or when editing, so
                // switching selection is cheap on other tabs.
                if ((this.tabControl1.SelectedTab == tabKalk) || bearbeiten)
                {
                    tbBezeichnung.Text = aktKalkulation.Bezeichnung;                    
                    // The number is always shown from the object and is never read back into it.
                    tbNummer.Text = aktKalkulation.Nummer.ToString();
                    SchemaLaden();
                }
            }
            else            
                LeereMaskeLaden(this.tabControl1);

            // The number is never user-editable, even in edit mode.
            tbNummer.Protected = true;

        }

        /// <summary>
        /// Rebuilds the tier list from aktKalkulation.KalkulationCollection, so aktKalkulation must
        /// not be null. MaskenLaden, the generator button and the three tier handlers call it after
        /// each change.
        /// </summary>
        private void SchemaLaden()
        {
            lvMengenstaffel.Empty();            
            if (aktKalkulation.KalkulationCollection != null)
            {
                    ListViewItem lvi;
                    foreach (KalkMengenStaffel mgst in aktKalkulation.KalkulationCollection)
                    {
                        // The array has one empty string per column, so SubItems has an entry at
                        // chMgAb's index before it is written.
                        lvi = new ListViewItem(new String[this.lvMengenstaffel.Columns.Count]);
                        // Quantities use the configured number of decimal places; with 2 places,
                        // 1500 shows as "1,500.00" (group and decimal signs follow the current
                        // culture).
                        lvi.SubItems[this.chMgAb.Index].Text = mgst.MengeAb.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
                        // The tier object itself is kept on the row, for the delete and edit
                        // handlers.
                        lvi.Tag = mgst;
                        lvMengenstaffel.Items.Add(lvi);
                    }
            }

            // Tiers are always shown in ascending order of their starting quantity, whatever order
            // the collection holds.
            lvMengenstaffel.SortBy(chMgAb.Index, true);
        }

        /// <summary>
        /// Derives every toolbar state from aktKalkulation, the edit flag and the search list's
        /// selection. Example: a new, unsaved scheme being edited with its row selected enables
        /// Save and Discard (IsNew), disables Edit (editing) and Delete (IsNew), and enables the
        /// generator.
        /// </summary>
        protected override void UpdateButtons()
        {
            // Modified or IsNew both count as unsaved, so a fresh scheme can be saved before any
            // field is typed in.
            bool aktKalkulationModifiziert = (aktKalkulation != null) && (aktKalkulation.Modified || aktKalkulation.IsNew);

            buVerwerfen.Enabled = aktKalkulationModifiziert;
            buSpeichern.Enabled = aktKalkulationModifiziert;
            // Overridden to false below when no row is selected.
            buBearbeiten.Enabled = (aktKalkulation != null) && !editiermodus;

            if (this.kalkulationSuchPanel1.KalkulationListView.SelectedItems.Count > 0)
            {
                // A scheme that was never saved cannot be deleted, and nothing can be deleted
                // while editing.
                buLöschen.Enabled = (aktKalkulation != null) && !aktKalkulation.IsNew && !editiermodus;
                buNeu.Enabled = (aktKalkulation != null);
                buKopieren.Enabled = (aktKalkulation != null && !editiermodus);
                // The generator changes the object directly, so it is offered only in edit mode.
                buStaffelGenerator.Enabled = aktKalkulation != null && editiermodus;
            }
            else
            {
                buBearbeiten.Enabled = false;
                buLöschen.Enabled = false;
                buNeu.Enabled = true;
                buKopieren.Enabled = false;
                buStaffelGenerator.Enabled = false;
            }

            // The scheme with ID 1 can never be deleted, whatever the selection state.
            if (aktKalkulation != null && aktKalkulation.ID == 1)
                buLöschen.Enabled = false;

            base.PrepareButtons(SuchDialogModus);
        }

        /// <summary>
        /// Writes number, description and the four factors into columns 0 to 5 of the scheme's row,
        /// then re-sorts by number. It does nothing but toggle inserting if no row has the scheme's
        /// ID as its Tag.
        /// </summary>
        private void UpdateListView()
        {
            // Keeps the SelectedIndexChanged handler from reacting to the re-sort below.
            inserting = true;
            ListViewItem lv = kalkulationSuchPanel1.KalkulationListView.FindByTag(aktKalkulation.ID);
            if(lv != null)
            {
                // Pads the row to the column count so the fixed indices 0 to 5 below exist.
                while (lv.SubItems.Count < this.kalkulationSuchPanel1.KalkulationListView.Columns.Count)
                    lv.SubItems.Add("");                         
                    
                lv.SubItems[0].Text = aktKalkulation.Nummer.ToString();
                lv.SubItems[1].Text = aktKalkulation.Bezeichnung.ToString();
                lv.SubItems[2].Text = aktKalkulation.FaktorPersonal.ToString();
                lv.SubItems[3].Text = aktKalkulation.FaktorMaterial.ToString();
                lv.SubItems[4].Text = aktKalkulation.FaktorFremdleistung.ToString();
                lv.SubItems[5].Text = aktKalkulation.FaktorRessourcen.ToString();
                // Sorting by column 0 ascending moves the row to the place that matches its
                // number.
                kalkulationSuchPanel1.KalkulationListView.SortBy(0, true); 
            }
            inserting = false;
        }
        #endregion

        #region private Methoden        

        /// <summary>
        /// Resets the form to the no-scheme state: edit mode off, bearbeiten cleared,
        /// aktKalkulation null, buttons refreshed.
        /// </summary>
        private void KeineKalkulationAusgewaehlt()
        {
            // Leaves edit mode before clearing aktKalkulation, because clearing it afterwards
            // would leave the form editing a null scheme.
            BearbeitenVerlassen(true);
            if(!pageflag) LeereMaskeLaden(this);
            bearbeiten = false;
            aktKalkulation = null;

            UpdateButtons();
        }
        #endregion

        #region Button-Eventhandler

        /// <summary>
        /// The base handler is still called for every button, including the generator button.
        /// </summary>
        protected override void OnToolbarButtonClick(System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            if(e.Button == this.buStaffelGenerator)
            {
                // The generator edits aktKalkulation directly, so the tier list and buttons are
                // refreshed whatever the dialog result is.
                Kalkulation2.Controls.KalkStaffelGenerator kG = new PPS.Planung.Technologien.Kalkulation2.Controls.KalkStaffelGenerator(this.aktKalkulation);
                kG.ShowDialog();
                kG.Dispose();
                this.SchemaLaden();
                this.UpdateButtons();
            }
            
            base.OnToolbarButtonClick (e);
        }
        #endregion

        #region Methoden zu den Buttons

        /// <summary>
        /// Only the description is copied into the object: the number is protected, and the tier
        /// dialogs change the object directly.
        /// </summary>
        private void DatenAusDialog()
		{
            aktKalkulation.Bezeichnung = this.tbBezeichnung.Text;
		}

        /// <summary>
        /// Creates a new unsaved scheme and adds a row for it to the search list.
        /// </summary>
        protected override void Neu()
        {            
            if (inserting)
                return;
            // Nothing happens if the user cancels the save prompt or the New button is disabled.
            if (Speicherabfrage() && buNeu.Enabled)
            {
                // Any edit on the previous scheme is ended before it is replaced.
                BearbeitenVerlassen(true);
                
                //Standardbelegung der Felder im Detailformular

                LeereMaskeLaden(this.tabControl1);

                Editiermodus(true);

                aktKalkulation = new Kalkulation();
                // New schemes start inactive so that copies taken into an order are also inactive.
                aktKalkulation.Status = false;//neu in den Daten, damit auch der Status bei neuer Kalkulation 
                                              //auf Inaktiv geändert wird wenn in den Auftrag kopiert wird
                MaskenLaden();
                
                //ListView einfügen
                inserting = true;
                ListViewItem lv = new ListViewItem();
                // The new row is keyed by the new object's ID, and only its number column is
                // filled; Speichern fills the rest through UpdateListView.
                lv = kalkulationSuchPanel1.KalkulationListView.InsertNewItem(aktKalkulation.ID);
                lv.SubItems[0].Text = aktKalkulation.Nummer.ToString();                
                inserting = false;

                UpdateButtons();
            }
        }

        /// <summary>
        /// Returns early when no scheme is loaded or the object is already in edit mode. If
        /// QueryEditmode throws an ApplicationException, the user is notified, bearbeiten and edit
        /// mode stay unset, and the buttons are refreshed either way.
        /// </summary>
        protected override void Bearbeiten()
        {
            if (aktKalkulation == null)
                return;

            if (aktKalkulation.Editiermodus)
                return;

            try
            {
                // If the edit lock reports changed data, the mask is reloaded first so the user
                // edits current values.
                if (aktKalkulation.QueryEditmode())
                    MaskenLaden();

                // Set before the reload so MaskenLaden fills the fields even when another tab is
                // selected.
                bearbeiten = true;
                Editiermodus(true);
                // editiermodus is briefly false so MaskenLaden fills the fields as in view mode,
                // then edit mode is restored.
                editiermodus = false; MaskenLaden();
                editiermodus = true;
            }
            catch (ApplicationException asex)
            {
                FenvitoEvents.Notification(asex);
            }
            finally
            {
                UpdateButtons();
            }
        }

        /// <summary>
        /// Returns true only when every control validates and SaveKalkulationSchema does not throw
        /// an ApplicationException; on any false result the form stays as it is.
        /// </summary>
        protected override bool Speichern()
        {
            if (ValidateAllControls(tabControl1))
            {
                try
                {

                    DatenAusDialog();
                    // The description is copied into the object first; a save that fails leaves
                    // the form in edit mode with the user's input.
                    aktKalkulation.SaveKalkulationSchema();
                    
                    // Runs after the save, so the buttons see the saved state.
                    UpdateButtons();
                    // Refreshes the row text, including the number assigned when the scheme was
                    // saved.
                    UpdateListView();

                    return true;
                }
                catch (ApplicationException asex)
                {
                    FenvitoEvents.Notification(asex);
                    return false;
                }                
            }
            else
            {
                UpdateButtons();
                return false;
            }

        }

        /// <summary>
        /// Calls Reject only when the object reports Modified; otherwise it just leaves edit mode.
        /// Either way, bearbeiten is cleared and the buttons are refreshed.
        /// </summary>
        protected override void Verwerfen()
        {
            if (editiermodus && buVerwerfen.Enabled && aktKalkulation.Modified)
            {
                aktKalkulation.Reject();
                Editiermodus(false);
                bearbeiten = false;

                // Rejecting an unsaved new scheme marks it deleted, so its placeholder row is
                // removed.
                if (aktKalkulation.Deleted)
                    kalkulationSuchPanel1.KalkulationListView.DeleteItem(aktKalkulation.ID);
            }
            else
            {
                Editiermodus(false);
                bearbeiten = false;
            }
            UpdateButtons();
        }

        /// <summary>
        /// Acts only outside edit mode, with Delete enabled and a row selected. Answering No
        /// returns without refreshing the buttons.
        /// </summary>
        protected override void Löschen()
        {
            if (!editiermodus && buLöschen.Enabled && kalkulationSuchPanel1.KalkulationListView.SelectedItems.Count > 0)
            {

                // The second button, No, is the default, so pressing Enter does not delete.
                DialogResult dr = MessageBox.Show(Sprachtools.Translate("Dieses Kalkulationsschema wirklich löschen?"), Sprachtools.Translate("Achtung"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, MessageBoxOptions.DefaultDesktopOnly, false);

                if (dr == DialogResult.Yes)
                {

                    try
                    {
                        aktKalkulation.Delete();
                        
                        // The row is removed only after Delete succeeds; if it throws, the row
                        // stays.
                        kalkulationSuchPanel1.KalkulationListView.DeleteItem(this.kalkulationSuchPanel1.KalkulationListView.SelectedItems[0].Tag);
                    }
                    catch (ApplicationException aEx)
                    {
                        // An ApplicationException from Delete is shown to the user, and the row
                        // and the loaded scheme stay in place.
                        MessageBox.Show(aEx.Message, Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Error,
                            MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, false);
                    }
                }
                else
                    return;
            }

            UpdateButtons();
        }
        #endregion

        #region ManageEvents

        /// <summary>
        /// Passing null as the tier opens the dialog for a new tier on aktKalkulation; the list is
        /// rebuilt after each confirmed tier.
        /// </summary>
        private void lvMengenstaffel_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            MengenStaffelZuoDlg s = new MengenStaffelZuoDlg(null, aktKalkulation);
            // Keeps reopening the add dialog after each confirmed tier so several tiers can be
            // entered in a row; Cancel ends the loop.
            while (s.ShowDialog() == DialogResult.OK)
            {
                SchemaLaden();
                s.Dispose();
                s = new MengenStaffelZuoDlg(null, aktKalkulation);
            }
            // Disposes the dialog that ended the loop.
            s.Dispose();
        }

        /// <summary>
        /// Any exception from RemoveStaffel or the reload is shown as a notification. Unlike
        /// deleting a scheme, this prompt defaults to Yes.
        /// </summary>
        private void lvMengenstaffel_ItemLöschen(object sender, ListViewEditEventArgs e)
        {

            if (this.lvMengenstaffel.SelectedItems.Count > 0)
            {
                try
                {
                    if (MessageBox.Show(Sprachtools.Translate("Wollen Sie diesen Eintrag wirklich löschen?"), Sprachtools.Translate("Wirklich löschen?"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, false) == DialogResult.Yes)
                    {
                        // Tag holds the KalkMengenStaffel object itself, unlike the search list,
                        // which holds IDs.
                        aktKalkulation.RemoveStaffel((KalkMengenStaffel)this.lvMengenstaffel.SelectedItems[0].Tag);
                        SchemaLaden();
                    }
                }
                catch (Exception exc)
                {
                    FenvitoEvents.Notification(exc);
                }
            }
        }

        /// <summary>
        /// The dialog edits the row's tier object; it is disposed before its result is checked, and
        /// the list is rebuilt only on OK.
        /// </summary>
        private void lvMengenstaffel_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            if (this.lvMengenstaffel.SelectedItems.Count > 0)
            {
                MengenStaffelZuoDlg s = new MengenStaffelZuoDlg((KalkMengenStaffel)this.lvMengenstaffel.SelectedItems[0].Tag, this.aktKalkulation);
                DialogResult dr = s.ShowDialog();
                s.Dispose();
                if (dr != DialogResult.OK)
                    return;
                SchemaLaden();
            }
        }
        #endregion
        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Disposes the components container, which holds ilGenerator, before the base form
        /// disposes the controls.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		/// <summary>
		/// Lays out the search panel on the left and the tab control from x 328, with one data tab
		/// holding the number, the description and the one-column tier list. The generator button
		/// is not created here; Init adds it. tbNummer's MaxLength of 11 fits a signed 32-bit
		/// integer of up to ten digits plus a sign.
		/// </summary>
		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(KalkSchemaForm));
            this.tabControl1 = new WindowsControlLibrary.FenvitoTabControl();
            this.tabKalk = new System.Windows.Forms.TabPage();
            this.focusableGroupBox2 = new WindowsControlLibrary.FocusableGroupBox();
            this.lvMengenstaffel = new WindowsControlLibrary.EditableListView();
            this.chMgAb = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.tbBezeichnung = new WindowsControlLibrary.FenvitoTextBox();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.tbNummer = new WindowsControlLibrary.IntegerTextBox();
            this.kalkulationSuchPanel1 = new PPS.Planung.Technologien.Kalkulation.KalkulationSuchPanel();
            this.ilGenerator = new System.Windows.Forms.ImageList(this.components);
            this.tabControl1.SuspendLayout();
            this.tabKalk.SuspendLayout();
            this.focusableGroupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolBar
            // 
            this.toolBar.Name = "toolBar";
            this.toolBar.Size = new System.Drawing.Size(880, 44);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(208, 448);
            this.buAbbrechen.Name = "buAbbrechen";
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(128, 448);
            this.buOK.Name = "buOK";
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(288, 448);
            this.buErweitern.Name = "buErweitern";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabKalk);
            this.tabControl1.Location = new System.Drawing.Point(328, 48);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(552, 424);
            this.tabControl1.TabIndex = 46;
            // 
            // tabKalk
            // 
            this.tabKalk.Controls.Add(this.focusableGroupBox2);
            this.tabKalk.Controls.Add(this.groupBox1);
            this.tabKalk.Location = new System.Drawing.Point(4, 24);
            this.tabKalk.Name = "tabKalk";
            this.tabKalk.Size = new System.Drawing.Size(544, 396);
            this.tabKalk.TabIndex = 0;
            this.tabKalk.Text = "Daten";
            // 
            // focusableGroupBox2
            // 
            this.focusableGroupBox2.Controls.Add(this.lvMengenstaffel);
            this.focusableGroupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.focusableGroupBox2.ForeColor = System.Drawing.Color.Black;
            this.focusableGroupBox2.Location = new System.Drawing.Point(0, 48);
            this.focusableGroupBox2.Name = "focusableGroupBox2";
            this.focusableGroupBox2.Size = new System.Drawing.Size(544, 348);
            this.focusableGroupBox2.TabIndex = 6;
            this.focusableGroupBox2.TabStop = false;
            this.focusableGroupBox2.Text = "Mengenstaffeln";
            // 
            // lvMengenstaffel
            // 
            this.lvMengenstaffel.AllowColumnReorder = true;
            this.lvMengenstaffel.BackColor = System.Drawing.SystemColors.Window;
            this.lvMengenstaffel.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chMgAb});
            this.lvMengenstaffel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvMengenstaffel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvMengenstaffel.FullRowSelect = true;
            this.lvMengenstaffel.GridLines = true;
            this.lvMengenstaffel.HideSelection = false;
            this.lvMengenstaffel.ItemActivateAktion = WindowsControlLibrary.ItemActivateAktion.Bearbeiten;
            this.lvMengenstaffel.Location = new System.Drawing.Point(3, 17);
            this.lvMengenstaffel.Name = "lvMengenstaffel";
            this.lvMengenstaffel.Protected = false;
            this.lvMengenstaffel.Size = new System.Drawing.Size(538, 328);
            this.lvMengenstaffel.TabIndex = 0;
            this.lvMengenstaffel.View = System.Windows.Forms.View.Details;
            this.lvMengenstaffel.ItemLöschen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvMengenstaffel_ItemLöschen);
            this.lvMengenstaffel.ItemBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.lvMengenstaffel_ItemBearbeiten);
            this.lvMengenstaffel.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvMengenstaffel_ItemHinzufügen);
            // 
            // chMgAb
            // 
            this.chMgAb.Text = "Menge ab";
            this.chMgAb.Width = 127;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.tbBezeichnung);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tbNummer);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(544, 48);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(200, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 23);
            this.label2.TabIndex = 3;
            this.label2.Text = "Bezeichnung";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
            this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBezeichnung.Location = new System.Drawing.Point(288, 16);
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Size = new System.Drawing.Size(248, 21);
            this.tbBezeichnung.TabIndex = 1;
            this.tbBezeichnung.Text = "";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 23);
            this.label1.TabIndex = 1;
            this.label1.Text = "Nummer";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbNummer
            // 
            this.tbNummer.BackColor = System.Drawing.SystemColors.Window;
            this.tbNummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNummer.Location = new System.Drawing.Point(88, 16);
            this.tbNummer.MaxLength = 11;
            this.tbNummer.Name = "tbNummer";
            this.tbNummer.Size = new System.Drawing.Size(104, 21);
            this.tbNummer.TabIndex = 0;
            // 
            // kalkulationSuchPanel1
            // 
            this.kalkulationSuchPanel1.AktTechnologie = null;
            this.kalkulationSuchPanel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.kalkulationSuchPanel1.Location = new System.Drawing.Point(0, 48);
            this.kalkulationSuchPanel1.Name = "kalkulationSuchPanel1";
            this.kalkulationSuchPanel1.ProtectedSperre = true;
            this.kalkulationSuchPanel1.Size = new System.Drawing.Size(320, 392);
            this.kalkulationSuchPanel1.TabIndex = 47;
            // 
            // ilGenerator
            // 
            this.ilGenerator.ImageSize = new System.Drawing.Size(16, 16);
            this.ilGenerator.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilGenerator.ImageStream")));
            this.ilGenerator.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // KalkSchemaForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(880, 477);
            this.Controls.Add(this.kalkulationSuchPanel1);
            this.Controls.Add(this.tabControl1);
            this.Name = "KalkSchemaForm";
            this.Text = "Kalkulationsvorgabe";
            this.Controls.SetChildIndex(this.tabControl1, 0);
            this.Controls.SetChildIndex(this.kalkulationSuchPanel1, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.tabControl1.ResumeLayout(false);
            this.tabKalk.ResumeLayout(false);
            this.focusableGroupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
