/*
 * Lists inspection orders in a search panel and shows the selected order read-only in the tab
 * control on the right. A selection in the search list loads the order by its ID into
 * aktPrüfauftrag, fills the mask and the instruction list, and then updates the buttons. Creating
 * and editing happen in a separate PrüfauftragEditForm, and closing that form reloads this window.
 * In DialogÜberführung mode, selections in the instruction list build aktAnweisungen and set
 * komplettÜberführen. The transfer button then closes the window with OK. The constructor must
 * call InitializeComponent, create buÜberführen and only then run Init.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ArtikelModul;
using PersonalModul;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;

namespace QMModul.OBRAVO
{
	/// <summary>
	/// Window listing inspection orders with a detail tab control on the right. In
	/// DialogÜberführung mode it works as a picker that returns chosen instructions through
	/// AktAnweisungen.
	/// </summary>
	public class PrüfauftragFormular : FenvitoBaseForm
	{
        /// <summary>
        /// The order being shown, or null when none is selected or the selected one was refused.
        /// UpdateButtons, MaskenLaden, Löschen and Datensatz all branch on it.
        /// </summary>
        private Prüfauftrag aktPrüfauftrag;
        /// <summary>
        /// Instructions returned to the caller. The instruction-list selection handler rebuilds it
        /// on every change, and Überführen appends every listed instruction when komplettÜberführen
        /// is set.
        /// </summary>
        private List<Prüfanweisung> aktAnweisungen;

        /// <summary>
        /// Created in code rather than by InitializeComponent, and added to the toolbar only in
        /// DialogÜberführung mode. UpdateButtons and the selection handlers still change it in
        /// every mode.
        /// </summary>
        private ToolBarButton buÜberführen;
        /// <summary>
        /// Fixed for the form's lifetime; Init and both selection handlers read it.
        /// </summary>
        private PlanFensterModus modus;
        private UserPicker ucBearbeiter;
        private ImageList imageList2;
        private FenvitoLabel fenvitoLabel4;
        private PersonalPicker ucPrüfer;
        private ArtikelPicker ucArtikel;
        private PrüfmittelPicker ucPrüfmittel;
        /// <summary>
        /// True while no instruction is selected. Überführen then returns the whole list instead of
        /// the selection.
        /// </summary>
        private bool komplettÜberführen = false;
        private FenvitoTabControl tcPrüfauftrag;
        private TabPage tabPage1;
        private FocusableGroupBox groupBox3;
        private MehrsprachenTextTab tabSprachenKurztext;
        private FocusableGroupBox groupBox1;
        private FenvitoDatePicker zdtGültigBis;
        private FenvitoLabel fenvitoLabel7;
        private FenvitoDatePicker zdtGültigVon;
        private FenvitoLabel fenvitoLabel3;
        private FenvitoLabel fenvitoLabel12;
        private FenvitoTextBox tbVersion;
        private FenvitoLabel fenvitoLabel10;
        private FenvitoDatePicker zdtAngelegtAm;
        private FenvitoLabel fenvitoLabel6;
        private FenvitoComboBox cobStatus;
        private FenvitoLabel fenvitoLabel5;
        private FenvitoTextBox tbBezeichnung;
        private FenvitoTextBox tbNummer;
        private FenvitoLabel fenvitoLabel2;
        private FenvitoLabel fenvitoLabel1;
        private FocusableGroupBox groupBox2;
        private PrüfanweisungListView lvPrüfanweisungen;
        private PrüfauftragSuchPanel ucPrüfaufträge;
        private FenvitoComboBox cobTyp;
        private FenvitoLabel fenvitoLabel15;
        private TabPage tabPage2;
        private FenvitoTextBox tbZeichnungsnummer;
        private FenvitoLabel fenvitoLabel9;
        private PrüfplanPicker ucPrüfplan;
        private FenvitoLabel fenvitoLabel14;
        private FenvitoLabel fenvitoLabel13;
        private FenvitoTextBox tbPpmRate;
        private FenvitoLabel fenvitoLabel11;
        private TabPage tabPage3;
        private GroupBox groupBox4;
        private GroupBox groupBox5;
        private WindowsControlLibrary.SpecialControls.DocControl docControl;
        private IContainer components;

		/// <summary>
		/// Builds only the controls. It leaves modus at its default, does not create buÜberführen
		/// and does not run Init.
		/// </summary>
		private PrüfauftragFormular() : base(CallaTia.LizenzTyp.Business, "")
		{
            InitializeComponent();
		}

        public PrüfauftragFormular(PlanFensterModus modus)
            : base(CallaTia.LizenzTyp.Business, "")
		{
            // Stored before Init runs, because Init chooses the toolbar layout from it.
            this.modus = modus;
            InitializeComponent();
            buÜberführen = new ToolBarButton(Sprachtools.Translate("Komplettüberführung"));
            // Init must run after InitializeComponent and after buÜberführen is created, because
            // it reads controls and may insert that button into the toolbar.
            this.Init();
		}

        private void Init()
        {
            InitFenvitoBaseClass(ucPrüfaufträge, tcPrüfauftrag, false);
            // The detail tabs are set non-editable, since changes go through PrüfauftragEditForm.
            SetEditable(tcPrüfauftrag, false);
            aktAnweisungen = new List<Prüfanweisung>();            
            buÄnderungen.Visible = true;
            if (modus == PlanFensterModus.DialogÜberführung)
            {
                // The instruction list is still empty here, so this starts as true and nothing
                // selected means complete transfer.
                komplettÜberführen = lvPrüfanweisungen.SelectedItems.Count == 0;
                lvPrüfanweisungen.Protected = false;
                // Without New, Edit and Delete, the picker cannot change orders from the toolbar.
                toolBar.Buttons.Remove(buNeu);
                toolBar.Buttons.Remove(buBearbeiten);
                toolBar.Buttons.Remove(buLöschen);
                // The icon is copied from imageList2 into the toolbar's own image list, and its
                // new index is used.
                buÜberführen.ImageIndex = AddImageToImageList(imageList2.Images[0]);
                // Index 1 places the transfer button directly after the first remaining toolbar
                // button.
                toolBar.Buttons.Insert(1, buÜberführen);
            }
            else
            {
                // OK, Cancel and extend only make sense when the window is used as a dialog.
                buAbbrechen.Visible = false;
                buOK.Visible = false;
                buErweitern.Visible = false;
            }
            // Saving and discarding happen in the separate edit form, so these buttons are never
            // shown in this window.
            toolBar.Buttons.Remove(buSpeichern);
            toolBar.Buttons.Remove(buVerwerfen);
            // Clears any preset, runs the search at once and puts the focus into the search field.
            ucPrüfaufträge.VorauswahlSetzen(null);
            ucPrüfaufträge.SucheBeginnen();
            ucPrüfaufträge.SuchfeldFokussieren();
            
            // Reset explicitly so the following MaskenLaden and UpdateButtons see no current
            // order.
            this.aktPrüfauftrag = null;

            // These handlers are attached only after the initial search has run.
            ucPrüfaufträge.ActiveListView.SelectedIndexChanged += new EventHandler(PrüfauftragListView_SelectedIndexChanged);
            ucPrüfaufträge.ActiveListView.ItemActivate += new EventHandler(PrüfauftragListView_ItemActivate);
            // With aktPrüfauftrag null, MaskenLaden returns at once. UpdateButtons then leaves
            // only New enabled.
            MaskenLaden();
            UpdateButtons();
        }

        /// <summary>
        /// The transfer button is handled here and the method returns, so the base class never sees
        /// it. Every other button goes to the base handler.
        /// </summary>
        protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
        {
            if (e.Button == buÜberführen)
            {
                //Überführung der ausgewählten Prüfanweisungen
                this.Überführen();
                return;
            }
            base.OnToolbarButtonClick(e);
        }

        private void Überführen()
        {
            // With no instruction selected, every listed instruction is handed over. Otherwise
            // aktAnweisungen keeps what the selection handler collected.
            if (komplettÜberführen)
            {
                // Each item's Tag holds a Prüfanweisung, which FillListView is expected to have
                // set.
                foreach (ListViewItem item in lvPrüfanweisungen.Items)
                {
                    aktAnweisungen.Add((Prüfanweisung)item.Tag);
                }
            }
            // The caller reads AktAnweisungen only after the dialog closes with OK.
            this.DialogResult = DialogResult.OK;
            // Closing ends a modal ShowDialog call with the OK result set just before.
            this.Close();
        }

		protected override void Neu()
		{
            // The new empty order becomes the current one. When its editor closes,
            // PrüfauftragEditForm_Closed reloads this window.
            aktPrüfauftrag = new Prüfauftrag();
            PrüfauftragEditForm f = this.ShowPrüfauftragEditForm(aktPrüfauftrag);
            if (f != null)
            {
                // The handler removes itself when the editor closes, so each editor is listened to
                // only once.
                f.Closed += new EventHandler(PrüfauftragEditForm_Closed);
                f.Activate();
            }
		}

		protected override void Bearbeiten()
		{
            // Without a current order there is nothing to edit. This also covers orders refused in
            // DialogÜberführung mode.
            if (aktPrüfauftrag == null)
            {
                return;
            }
            try
            {
                // QueryEditmode may refuse with an ApplicationException, whose message is shown
                // instead of opening the editor.
                aktPrüfauftrag.QueryEditmode();

                PrüfauftragEditForm f = this.ShowPrüfauftragEditForm(aktPrüfauftrag);
                if (f != null)
                {
                    f.Closed += new EventHandler(PrüfauftragEditForm_Closed);
                    f.Activate();
                }
            }
            catch (ApplicationException appEx)
            {
                MessageBox.Show(appEx.Message);
            }
		}

		protected override void Löschen()
		{
            if (aktPrüfauftrag == null)
            {
                return;
            }
            DialogResult dlgRes = MessageBox.Show(Sprachtools.Translate("Wollen Sie Prüfauftrag \"" + aktPrüfauftrag.Bezeichnung + "\" wirklich löschen?"),
                Sprachtools.Translate("Prüfauftrag löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dlgRes == DialogResult.Yes)
            {
                // The record is deleted before the reference is cleared. The mask is then emptied
                // and the search re-run so the removed order leaves the list.
                aktPrüfauftrag.Delete();
                aktPrüfauftrag = null;
                // LeereMaskeLaden is needed here because MaskenLaden does nothing while
                // aktPrüfauftrag is null.
                LeereMaskeLaden(tcPrüfauftrag);
                ucPrüfaufträge.SucheBeginnen();
            }
		}

        /// <summary>
        /// Also called when an editor closes, so the mask shows the saved state of aktPrüfauftrag.
        /// </summary>
        protected override void Neuladen()
        {
            // The mask is refilled before the base reload.
            MaskenLaden();
            base.Neuladen();
        }

		/// <summary>
		/// Both overrides are empty, so these base actions do nothing in this window.
		/// </summary>
		protected override void ÄnderungsÜbersicht()
		{
		}

		protected override void ÄnderungsHistorie()
		{
		}

        /// <summary>
        /// Öffnet das Editformular für den Prüfauftrag
        /// </summary>
        /// <param name="prüfauftrag">der zu bearbeitende Prüfauftrag</param>
        private PrüfauftragEditForm ShowPrüfauftragEditForm(Prüfauftrag prüfauftrag)
        {
            // The editor gets the same Prüfauftrag instance, so changes made there show here after
            // Neuladen.
            PrüfauftragEditForm f = new PrüfauftragEditForm(prüfauftrag);
            MdiHelper.AddChild(f, this);
            return f;
        }

        /// <summary>
        /// New is enabled in both branches. Edit, Delete and transfer follow aktPrüfauftrag: for
        /// example, a refused order sets it to null and disables all three.
        /// </summary>
        protected override void UpdateButtons()
        {
            if (aktPrüfauftrag == null)
            {
                buNeu.Enabled = true;
                buBearbeiten.Enabled = false;
                buLöschen.Enabled = false;
                buÜberführen.Enabled = false;
            }
            else
            {
                buNeu.Enabled = true;
                buBearbeiten.Enabled = true;
                buLöschen.Enabled = true;
                buÜberführen.Enabled = true;
            }
        }

		protected override void MaskenLaden()
		{
			// With no current order the mask keeps its contents. Clearing is done separately by
			// LeereMaskeLaden.
			if (aktPrüfauftrag == null) return;
			tbNummer.Text = aktPrüfauftrag.Nummer;
			tbBezeichnung.Text = aktPrüfauftrag.Bezeichnung;
            // Version is shown as text in a read-only, protected box.
            tbVersion.Text = aktPrüfauftrag.Version.ToString();
			zdtAngelegtAm.FenvitoValue = aktPrüfauftrag.AngelegtAm;
			zdtGültigVon.FenvitoValue = aktPrüfauftrag.GültigVon;
			zdtGültigBis.FenvitoValue = aktPrüfauftrag.GültigBis;

            // The order type decides which picker shows the tested item, and Prüfling is cast to
            // match that type. For any other type both pickers keep their previous visibility.
            if (aktPrüfauftrag.Typ == PrüfauftragTyp.Wareneingang ||
                aktPrüfauftrag.Typ == PrüfauftragTyp.Warenausgang)
            {
                ucPrüfmittel.Visible = false;
                ucArtikel.Visible = true;
                ucArtikel.Artikel = (Artikel)aktPrüfauftrag.Prüfling;
            }
            else if (aktPrüfauftrag.Typ == PrüfauftragTyp.Prüfmittel)
            {
                ucArtikel.Visible = false;
                ucPrüfmittel.Visible = true;
                ucPrüfmittel.Prüfmittel = (Prüfmittel)aktPrüfauftrag.Prüfling;
            }
			ucBearbeiter.Mitarbeiter = aktPrüfauftrag.Bearbeiter;
			// Type and status are shown by their enum names, for example "Prüfmittel".
			cobTyp.Text = aktPrüfauftrag.Typ.ToString();
			cobStatus.Text = aktPrüfauftrag.Status.ToString();
            // An empty text stands for no inspection plan, rather than a zero rate.
            tbPpmRate.Text = aktPrüfauftrag.Prüfplan != null ? aktPrüfauftrag.Prüfplan.PpmRate.ToString() : "";
            
            ucPrüfer.Mitarbeiter = aktPrüfauftrag.Prüfer;
            // Cleared first so that a plan from the previously shown order does not remain when
            // the tested item has no PrüfplanID.
            ucPrüfplan.Prüfplan = null;

            if (aktPrüfauftrag.Prüfling != null)
            {
                tbZeichnungsnummer.Text = aktPrüfauftrag.Prüfling.Zeichnungsnummer;
                // A PrüfplanID of 0 means the tested item has no plan, so no plan is loaded.
                if (aktPrüfauftrag.Prüfling.PrüfplanID != 0)
                {
                    ucPrüfplan.Prüfplan = new Prüfplan(aktPrüfauftrag.Prüfling.PrüfplanID);
                    // The instructions come from the tested item's plan. When called from the
                    // selection handler, this list is cleared afterwards and refilled from the
                    // order's own Prüfplan.
                    lvPrüfanweisungen.FillListView(ucPrüfplan.Prüfplan);
                }
            }
		}

		/// <summary>
		/// Always true, so the base form continues without asking to save.
		/// </summary>
		protected override bool Speicherabfrage()
		{
			return true;
		}

		/// <summary>
		/// Hands the current order to the base form as its record. It is null while nothing is
		/// selected.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get
			{
				return (IDatensatz)aktPrüfauftrag;
			}
		}

        /// <summary>
        /// Returns the form's own list, not a copy, so its contents are only final once the dialog
        /// has closed.
        /// </summary>
        public List<Prüfanweisung> AktAnweisungen
        {
            get { return aktAnweisungen; }
        }

        private void PrüfauftragListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Resets the transfer label with every change of order, because the instruction list
            // is refilled or emptied below.
            buÜberführen.Text = Sprachtools.Translate("Komplettüberführung");
            if (ucPrüfaufträge.ActiveListView.SelectedItems.Count > 0)
            {
                // The list item's Tag holds the order's integer ID, and the full order is loaded
                // from it.
                Prüfauftrag auftrag = new Prüfauftrag((int)ucPrüfaufträge.ActiveListView.SelectedItems[0].Tag);
                // In selection mode only released orders may be used. Others get a notice, no
                // current order and disabled buttons; the mask and instruction list are not
                // refreshed.
                if (modus == PlanFensterModus.DialogÜberführung &&
                    auftrag.Status != PrüfauftragStatus.Freigegeben)
                {
                    DialogResult diaRes = MessageBox.Show(Sprachtools.Translate("Der ausgewählte Prüfauftrag ist nicht zur Verwendung freigegeben!"),
                        Sprachtools.Translate("Achtung!"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                    // The search list keeps its selection while the order is refused. Only
                    // aktPrüfauftrag and the buttons reflect the refusal.
                    this.aktPrüfauftrag = null;
                    UpdateButtons();
                    return;
                }
                this.aktPrüfauftrag = auftrag;
                // The first entry of the changes menu is enabled only while an order is selected.
                buÄnderungen.DropDownMenu.MenuItems[0].Enabled = true;
                this.MaskenLaden();
                // The list is cleared before refilling so that instructions of the previous order
                // do not remain.
                lvPrüfanweisungen.Items.Clear();
                if (this.aktPrüfauftrag.Prüfplan != null)
                {
                    lvPrüfanweisungen.FillListView(this.aktPrüfauftrag.Prüfplan);
                }
            }
            else
            {
                // Reached when the selection becomes empty, for example when an item is deselected
                // with Ctrl+click.
                this.aktPrüfauftrag = null;
                // Deselecting the focused item keeps the search list consistent with the cleared
                // current order.
                if (ucPrüfaufträge.ActiveListView.FocusedItem != null)
                {
                    ucPrüfaufträge.ActiveListView.FocusedItem.Selected = false;
                }
                lvPrüfanweisungen.Items.Clear();
                // The changes menu entry needs a current order, so it is disabled together with
                // the cleared mask.
                buÄnderungen.DropDownMenu.MenuItems[0].Enabled = false;
                LeereMaskeLaden(tcPrüfauftrag);
            }
            UpdateButtons();
        }

        private void PrüfauftragListView_ItemActivate(object sender, EventArgs e)
        {
            // Activation, by double-click or Enter, opens the editor. This also happens in
            // DialogÜberführung mode, where the Edit button is removed.
            if (ucPrüfaufträge.ActiveListView.SelectedItems.Count > 0)
                this.Bearbeiten();
        }

        /// <summary>
        /// Subscribed once per editor by Neu and by Bearbeiten.
        /// </summary>
        private void PrüfauftragEditForm_Closed(object sender, EventArgs e)
        {
            // The reload is skipped when the search list has no columns.
            if (ucPrüfaufträge.ActiveListView.Columns.Count > 0)
            {
                this.Neuladen();
            }
            ((PrüfauftragEditForm)sender).Closed -= new EventHandler(PrüfauftragEditForm_Closed);
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components such as imageList2 are released through the designer container only when
			// disposing explicitly.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrüfauftragFormular));
            this.tcPrüfauftrag = new WindowsControlLibrary.FenvitoTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox2 = new WindowsControlLibrary.FocusableGroupBox();
            this.lvPrüfanweisungen = new QMModul.OBRAVO.PrüfanweisungListView();
            this.groupBox3 = new WindowsControlLibrary.FocusableGroupBox();
            this.tabSprachenKurztext = new WindowsControlLibrary.MehrsprachenTextTab();
            this.groupBox1 = new WindowsControlLibrary.FocusableGroupBox();
            this.ucPrüfer = new PersonalModul.PersonalPicker();
            this.fenvitoLabel4 = new WindowsControlLibrary.FenvitoLabel();
            this.cobTyp = new WindowsControlLibrary.FenvitoComboBox();
            this.fenvitoLabel15 = new WindowsControlLibrary.FenvitoLabel();
            this.zdtGültigBis = new WindowsControlLibrary.FenvitoDatePicker();
            this.fenvitoLabel7 = new WindowsControlLibrary.FenvitoLabel();
            this.zdtGültigVon = new WindowsControlLibrary.FenvitoDatePicker();
            this.fenvitoLabel3 = new WindowsControlLibrary.FenvitoLabel();
            this.ucBearbeiter = new Benutzerverwaltung.UserPicker();
            this.fenvitoLabel12 = new WindowsControlLibrary.FenvitoLabel();
            this.tbVersion = new WindowsControlLibrary.FenvitoTextBox();
            this.fenvitoLabel10 = new WindowsControlLibrary.FenvitoLabel();
            this.zdtAngelegtAm = new WindowsControlLibrary.FenvitoDatePicker();
            this.fenvitoLabel6 = new WindowsControlLibrary.FenvitoLabel();
            this.cobStatus = new WindowsControlLibrary.FenvitoComboBox();
            this.fenvitoLabel5 = new WindowsControlLibrary.FenvitoLabel();
            this.tbBezeichnung = new WindowsControlLibrary.FenvitoTextBox();
            this.tbNummer = new WindowsControlLibrary.FenvitoTextBox();
            this.fenvitoLabel2 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.ucArtikel = new ArtikelModul.ArtikelPicker();
            this.ucPrüfmittel = new QMModul.OBRAVO.PrüfmittelPicker();
            this.fenvitoLabel13 = new WindowsControlLibrary.FenvitoLabel();
            this.tbZeichnungsnummer = new WindowsControlLibrary.FenvitoTextBox();
            this.fenvitoLabel11 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel9 = new WindowsControlLibrary.FenvitoLabel();
            this.tbPpmRate = new WindowsControlLibrary.FenvitoTextBox();
            this.ucPrüfplan = new QMModul.OBRAVO.PrüfplanPicker();
            this.fenvitoLabel14 = new WindowsControlLibrary.FenvitoLabel();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.docControl = new WindowsControlLibrary.SpecialControls.DocControl();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.ucPrüfaufträge = new QMModul.OBRAVO.PrüfauftragSuchPanel();
            this.tcPrüfauftrag.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.groupBox5.SuspendLayout();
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
            this.imageList.Images.SetKeyName(15, "Info2.gif");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "Historie.gif");
            this.imageList.Images.SetKeyName(19, "reload.gif");
            this.imageList.Images.SetKeyName(20, "lkw2.gif");
            // 
            // toolBar
            // 
            this.toolBar.Size = new System.Drawing.Size(964, 42);
            // 
            // tcPrüfauftrag
            // 
            this.tcPrüfauftrag.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcPrüfauftrag.ControlGuid = new System.Guid("81f8dd4e-de00-4862-bea6-0cfb53dcadcf");
            this.tcPrüfauftrag.Controls.Add(this.tabPage1);
            this.tcPrüfauftrag.Controls.Add(this.tabPage2);
            this.tcPrüfauftrag.Controls.Add(this.tabPage3);
            this.tcPrüfauftrag.Location = new System.Drawing.Point(396, 46);
            this.tcPrüfauftrag.Name = "tcPrüfauftrag";
            this.tcPrüfauftrag.SelectedIndex = 0;
            this.tcPrüfauftrag.Size = new System.Drawing.Size(568, 617);
            this.tcPrüfauftrag.TabIndex = 48;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Controls.Add(this.groupBox3);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Location = new System.Drawing.Point(4, 24);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(560, 589);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Prüfauftrag";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.lvPrüfanweisungen);
            this.groupBox2.Location = new System.Drawing.Point(2, 164);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(556, 232);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Prüfanweisungen";
            // 
            // lvPrüfanweisungen
            // 
            this.lvPrüfanweisungen.AllowColumnReorder = true;
            this.lvPrüfanweisungen.AllowDrop = true;
            this.lvPrüfanweisungen.BackColor = System.Drawing.SystemColors.Window;
            this.lvPrüfanweisungen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPrüfanweisungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPrüfanweisungen.FullRowSelect = true;
            this.lvPrüfanweisungen.GridLines = true;
            this.lvPrüfanweisungen.HideSelection = false;
            this.lvPrüfanweisungen.Location = new System.Drawing.Point(3, 17);
            this.lvPrüfanweisungen.MultiSelect = true;
            this.lvPrüfanweisungen.Name = "lvPrüfanweisungen";
            this.lvPrüfanweisungen.Protected = false;
            this.lvPrüfanweisungen.Size = new System.Drawing.Size(550, 212);
            this.lvPrüfanweisungen.TabIndex = 0;
            this.lvPrüfanweisungen.UseCompatibleStateImageBehavior = false;
            this.lvPrüfanweisungen.View = System.Windows.Forms.View.Details;
            this.lvPrüfanweisungen.Leave += new System.EventHandler(this.lvPrüfanweisungen_Leave);
            this.lvPrüfanweisungen.SelectedIndexChanged += new System.EventHandler(this.lvPrüfanweisungen_SelectedIndexChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.tabSprachenKurztext);
            this.groupBox3.Location = new System.Drawing.Point(2, 402);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(556, 186);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Kurztext";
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
            this.tabSprachenKurztext.Size = new System.Drawing.Size(550, 166);
            this.tabSprachenKurztext.TabIndex = 5;
            this.tabSprachenKurztext.Text = "MehrsprachenTextTab";
            this.tabSprachenKurztext.User = null;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.ucPrüfer);
            this.groupBox1.Controls.Add(this.fenvitoLabel4);
            this.groupBox1.Controls.Add(this.cobTyp);
            this.groupBox1.Controls.Add(this.fenvitoLabel15);
            this.groupBox1.Controls.Add(this.zdtGültigBis);
            this.groupBox1.Controls.Add(this.fenvitoLabel7);
            this.groupBox1.Controls.Add(this.zdtGültigVon);
            this.groupBox1.Controls.Add(this.fenvitoLabel3);
            this.groupBox1.Controls.Add(this.ucBearbeiter);
            this.groupBox1.Controls.Add(this.fenvitoLabel12);
            this.groupBox1.Controls.Add(this.tbVersion);
            this.groupBox1.Controls.Add(this.fenvitoLabel10);
            this.groupBox1.Controls.Add(this.zdtAngelegtAm);
            this.groupBox1.Controls.Add(this.fenvitoLabel6);
            this.groupBox1.Controls.Add(this.cobStatus);
            this.groupBox1.Controls.Add(this.fenvitoLabel5);
            this.groupBox1.Controls.Add(this.tbBezeichnung);
            this.groupBox1.Controls.Add(this.tbNummer);
            this.groupBox1.Controls.Add(this.fenvitoLabel2);
            this.groupBox1.Controls.Add(this.fenvitoLabel1);
            this.groupBox1.Location = new System.Drawing.Point(2, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(556, 161);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Stammdaten";
            // 
            // ucPrüfer
            // 
            this.ucPrüfer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucPrüfer.Location = new System.Drawing.Point(90, 104);
            this.ucPrüfer.Mitarbeiter = null;
            this.ucPrüfer.Name = "ucPrüfer";
            this.ucPrüfer.Size = new System.Drawing.Size(270, 21);
            this.ucPrüfer.TabIndex = 56;
            // 
            // fenvitoLabel4
            // 
            this.fenvitoLabel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fenvitoLabel4.Location = new System.Drawing.Point(8, 104);
            this.fenvitoLabel4.Name = "fenvitoLabel4";
            this.fenvitoLabel4.Size = new System.Drawing.Size(48, 21);
            this.fenvitoLabel4.TabIndex = 55;
            this.fenvitoLabel4.Text = "Prüfer";
            this.fenvitoLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobTyp
            // 
            this.cobTyp.FormattingEnabled = true;
            this.cobTyp.Location = new System.Drawing.Point(192, 20);
            this.cobTyp.Name = "cobTyp";
            this.cobTyp.Size = new System.Drawing.Size(160, 23);
            this.cobTyp.TabIndex = 54;
            // 
            // fenvitoLabel15
            // 
            this.fenvitoLabel15.Location = new System.Drawing.Point(160, 20);
            this.fenvitoLabel15.Name = "fenvitoLabel15";
            this.fenvitoLabel15.Size = new System.Drawing.Size(26, 21);
            this.fenvitoLabel15.TabIndex = 53;
            this.fenvitoLabel15.Text = "Typ";
            this.fenvitoLabel15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zdtGültigBis
            // 
            this.zdtGültigBis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zdtGültigBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.zdtGültigBis.Location = new System.Drawing.Point(462, 104);
            this.zdtGültigBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.zdtGültigBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.zdtGültigBis.Name = "zdtGültigBis";
            this.zdtGültigBis.Size = new System.Drawing.Size(86, 21);
            this.zdtGültigBis.TabIndex = 40;
            // 
            // fenvitoLabel7
            // 
            this.fenvitoLabel7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fenvitoLabel7.Location = new System.Drawing.Point(371, 104);
            this.fenvitoLabel7.Name = "fenvitoLabel7";
            this.fenvitoLabel7.Size = new System.Drawing.Size(57, 21);
            this.fenvitoLabel7.TabIndex = 39;
            this.fenvitoLabel7.Text = "gültig bis";
            this.fenvitoLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zdtGültigVon
            // 
            this.zdtGültigVon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zdtGültigVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.zdtGültigVon.Location = new System.Drawing.Point(462, 76);
            this.zdtGültigVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.zdtGültigVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.zdtGültigVon.Name = "zdtGültigVon";
            this.zdtGültigVon.Size = new System.Drawing.Size(86, 21);
            this.zdtGültigVon.TabIndex = 38;
            // 
            // fenvitoLabel3
            // 
            this.fenvitoLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fenvitoLabel3.Location = new System.Drawing.Point(371, 76);
            this.fenvitoLabel3.Name = "fenvitoLabel3";
            this.fenvitoLabel3.Size = new System.Drawing.Size(59, 21);
            this.fenvitoLabel3.TabIndex = 29;
            this.fenvitoLabel3.Text = "gültig von";
            this.fenvitoLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucBearbeiter
            // 
            this.ucBearbeiter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucBearbeiter.Location = new System.Drawing.Point(90, 76);
            this.ucBearbeiter.Name = "ucBearbeiter";
            this.ucBearbeiter.Size = new System.Drawing.Size(270, 21);
            this.ucBearbeiter.TabIndex = 28;
            // 
            // fenvitoLabel12
            // 
            this.fenvitoLabel12.Location = new System.Drawing.Point(8, 76);
            this.fenvitoLabel12.Name = "fenvitoLabel12";
            this.fenvitoLabel12.Size = new System.Drawing.Size(64, 21);
            this.fenvitoLabel12.TabIndex = 22;
            this.fenvitoLabel12.Text = "Bearbeiter";
            this.fenvitoLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbVersion
            // 
            this.tbVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbVersion.BackColor = System.Drawing.Color.Beige;
            this.tbVersion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbVersion.Location = new System.Drawing.Point(462, 132);
            this.tbVersion.Name = "tbVersion";
            this.tbVersion.Protected = true;
            this.tbVersion.ReadOnly = true;
            this.tbVersion.Size = new System.Drawing.Size(86, 21);
            this.tbVersion.TabIndex = 19;
            this.tbVersion.TabStop = false;
            // 
            // fenvitoLabel10
            // 
            this.fenvitoLabel10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fenvitoLabel10.Location = new System.Drawing.Point(371, 132);
            this.fenvitoLabel10.Name = "fenvitoLabel10";
            this.fenvitoLabel10.Size = new System.Drawing.Size(49, 21);
            this.fenvitoLabel10.TabIndex = 17;
            this.fenvitoLabel10.Text = "Version";
            this.fenvitoLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zdtAngelegtAm
            // 
            this.zdtAngelegtAm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zdtAngelegtAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.zdtAngelegtAm.Location = new System.Drawing.Point(462, 48);
            this.zdtAngelegtAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.zdtAngelegtAm.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.zdtAngelegtAm.Name = "zdtAngelegtAm";
            this.zdtAngelegtAm.Protected = true;
            this.zdtAngelegtAm.Size = new System.Drawing.Size(86, 21);
            this.zdtAngelegtAm.TabIndex = 11;
            this.zdtAngelegtAm.TabStop = false;
            // 
            // fenvitoLabel6
            // 
            this.fenvitoLabel6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fenvitoLabel6.Location = new System.Drawing.Point(371, 48);
            this.fenvitoLabel6.Name = "fenvitoLabel6";
            this.fenvitoLabel6.Size = new System.Drawing.Size(76, 21);
            this.fenvitoLabel6.TabIndex = 10;
            this.fenvitoLabel6.Text = "angelegt am";
            this.fenvitoLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobStatus
            // 
            this.cobStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cobStatus.FormattingEnabled = true;
            this.cobStatus.Location = new System.Drawing.Point(448, 20);
            this.cobStatus.Name = "cobStatus";
            this.cobStatus.Size = new System.Drawing.Size(100, 23);
            this.cobStatus.TabIndex = 9;
            // 
            // fenvitoLabel5
            // 
            this.fenvitoLabel5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fenvitoLabel5.Location = new System.Drawing.Point(371, 20);
            this.fenvitoLabel5.Name = "fenvitoLabel5";
            this.fenvitoLabel5.Size = new System.Drawing.Size(42, 21);
            this.fenvitoLabel5.TabIndex = 8;
            this.fenvitoLabel5.Text = "Status";
            this.fenvitoLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBezeichnung.Location = new System.Drawing.Point(90, 48);
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Size = new System.Drawing.Size(270, 21);
            this.tbBezeichnung.TabIndex = 4;
            // 
            // tbNummer
            // 
            this.tbNummer.Location = new System.Drawing.Point(90, 20);
            this.tbNummer.Name = "tbNummer";
            this.tbNummer.Size = new System.Drawing.Size(49, 21);
            this.tbNummer.TabIndex = 3;
            // 
            // fenvitoLabel2
            // 
            this.fenvitoLabel2.Location = new System.Drawing.Point(8, 48);
            this.fenvitoLabel2.Name = "fenvitoLabel2";
            this.fenvitoLabel2.Size = new System.Drawing.Size(78, 21);
            this.fenvitoLabel2.TabIndex = 1;
            this.fenvitoLabel2.Text = "Bezeichnung";
            this.fenvitoLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel1
            // 
            this.fenvitoLabel1.Location = new System.Drawing.Point(8, 20);
            this.fenvitoLabel1.Name = "fenvitoLabel1";
            this.fenvitoLabel1.Size = new System.Drawing.Size(56, 21);
            this.fenvitoLabel1.TabIndex = 0;
            this.fenvitoLabel1.Text = "Nummer";
            this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBox4);
            this.tabPage2.Location = new System.Drawing.Point(4, 24);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(560, 589);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Prüfling";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.ucArtikel);
            this.groupBox4.Controls.Add(this.ucPrüfmittel);
            this.groupBox4.Controls.Add(this.fenvitoLabel13);
            this.groupBox4.Controls.Add(this.tbZeichnungsnummer);
            this.groupBox4.Controls.Add(this.fenvitoLabel11);
            this.groupBox4.Controls.Add(this.fenvitoLabel9);
            this.groupBox4.Controls.Add(this.tbPpmRate);
            this.groupBox4.Controls.Add(this.ucPrüfplan);
            this.groupBox4.Controls.Add(this.fenvitoLabel14);
            this.groupBox4.Location = new System.Drawing.Point(2, 0);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(556, 133);
            this.groupBox4.TabIndex = 65;
            this.groupBox4.TabStop = false;
            // 
            // ucArtikel
            // 
            this.ucArtikel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucArtikel.Artikel = null;
            this.ucArtikel.ArtikelNummer = "";
            this.ucArtikel.ArtikelValidieren = true;
            this.ucArtikel.Location = new System.Drawing.Point(98, 20);
            this.ucArtikel.Name = "ucArtikel";
            this.ucArtikel.Size = new System.Drawing.Size(328, 21);
            this.ucArtikel.TabIndex = 66;
            // 
            // ucPrüfmittel
            // 
            this.ucPrüfmittel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucPrüfmittel.Location = new System.Drawing.Point(98, 20);
            this.ucPrüfmittel.Name = "ucPrüfmittel";
            this.ucPrüfmittel.Prüfmittel = null;
            this.ucPrüfmittel.Size = new System.Drawing.Size(328, 21);
            this.ucPrüfmittel.TabIndex = 65;
            // 
            // fenvitoLabel13
            // 
            this.fenvitoLabel13.Location = new System.Drawing.Point(8, 20);
            this.fenvitoLabel13.Name = "fenvitoLabel13";
            this.fenvitoLabel13.Size = new System.Drawing.Size(49, 21);
            this.fenvitoLabel13.TabIndex = 59;
            this.fenvitoLabel13.Text = "Prüfling";
            this.fenvitoLabel13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbZeichnungsnummer
            // 
            this.tbZeichnungsnummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbZeichnungsnummer.Location = new System.Drawing.Point(98, 76);
            this.tbZeichnungsnummer.Name = "tbZeichnungsnummer";
            this.tbZeichnungsnummer.Size = new System.Drawing.Size(328, 21);
            this.tbZeichnungsnummer.TabIndex = 64;
            // 
            // fenvitoLabel11
            // 
            this.fenvitoLabel11.Location = new System.Drawing.Point(8, 104);
            this.fenvitoLabel11.Name = "fenvitoLabel11";
            this.fenvitoLabel11.Size = new System.Drawing.Size(83, 21);
            this.fenvitoLabel11.TabIndex = 57;
            this.fenvitoLabel11.Text = "zul. ppm-Rate";
            this.fenvitoLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel9
            // 
            this.fenvitoLabel9.Location = new System.Drawing.Point(8, 76);
            this.fenvitoLabel9.Name = "fenvitoLabel9";
            this.fenvitoLabel9.Size = new System.Drawing.Size(66, 21);
            this.fenvitoLabel9.TabIndex = 63;
            this.fenvitoLabel9.Text = "Zeichn. Nr.";
            this.fenvitoLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbPpmRate
            // 
            this.tbPpmRate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tbPpmRate.Location = new System.Drawing.Point(98, 104);
            this.tbPpmRate.Name = "tbPpmRate";
            this.tbPpmRate.Size = new System.Drawing.Size(50, 21);
            this.tbPpmRate.TabIndex = 58;
            this.toolTip.SetToolTip(this.tbPpmRate, "Gibt an, wieviele Teile von 1 Mio. Teilen fehlerhaft sein dürfen.");
            // 
            // ucPrüfplan
            // 
            this.ucPrüfplan.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucPrüfplan.Location = new System.Drawing.Point(98, 48);
            this.ucPrüfplan.Name = "ucPrüfplan";
            this.ucPrüfplan.Prüfplan = null;
            this.ucPrüfplan.Size = new System.Drawing.Size(328, 21);
            this.ucPrüfplan.TabIndex = 62;
            // 
            // fenvitoLabel14
            // 
            this.fenvitoLabel14.Location = new System.Drawing.Point(8, 48);
            this.fenvitoLabel14.Name = "fenvitoLabel14";
            this.fenvitoLabel14.Size = new System.Drawing.Size(53, 21);
            this.fenvitoLabel14.TabIndex = 60;
            this.fenvitoLabel14.Text = "Prüfplan";
            this.fenvitoLabel14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.groupBox5);
            this.tabPage3.Location = new System.Drawing.Point(4, 24);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(560, 589);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Dokumente";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.docControl);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox5.Location = new System.Drawing.Point(0, 0);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(560, 589);
            this.groupBox5.TabIndex = 0;
            this.groupBox5.TabStop = false;
            // 
            // docControl
            // 
            this.docControl.DocDataTable = null;
            this.docControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.docControl.HalfProtected = false;
            this.docControl.Location = new System.Drawing.Point(3, 17);
            this.docControl.Name = "docControl";
            this.docControl.Protected = false;
            this.docControl.Size = new System.Drawing.Size(554, 569);
            this.docControl.TabIndex = 6;
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "");
            this.imageList2.Images.SetKeyName(1, "");
            // 
            // ucPrüfaufträge
            // 
            this.ucPrüfaufträge.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.ucPrüfaufträge.AutomatischeSuche = true;
            this.ucPrüfaufträge.Location = new System.Drawing.Point(0, 46);
            this.ucPrüfaufträge.Name = "ucPrüfaufträge";
            this.ucPrüfaufträge.ProtectedSperre = true;
            this.ucPrüfaufträge.Size = new System.Drawing.Size(390, 617);
            this.ucPrüfaufträge.SucheBeimStart = true;
            this.ucPrüfaufträge.TabIndex = 49;
            // 
            // PrüfauftragFormular
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(964, 664);
            this.Controls.Add(this.ucPrüfaufträge);
            this.Controls.Add(this.tcPrüfauftrag);
            this.Name = "PrüfauftragFormular";
            this.Text = "Prüfaufträge";
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.Controls.SetChildIndex(this.tcPrüfauftrag, 0);
            this.Controls.SetChildIndex(this.ucPrüfaufträge, 0);
            this.tcPrüfauftrag.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        #endregion

        /// <summary>
        /// Keeps aktAnweisungen, komplettÜberführen and the transfer button label in step with the
        /// instruction selection.
        /// </summary>
        private void lvPrüfanweisungen_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Outside DialogÜberführung mode a selection is only viewed and collects nothing.
            if (modus != PlanFensterModus.DialogÜberführung) return;
            // A single selection replaces the collected instructions with just that one.
            if(lvPrüfanweisungen.SelectedItems.Count == 1)
            {
                buÜberführen.Text = Sprachtools.Translate("Position überführen");
                this.aktAnweisungen.Clear();
                this.aktAnweisungen.Add((Prüfanweisung)lvPrüfanweisungen.SelectedItems[0].Tag);
                komplettÜberführen = false;
            }
            else if (lvPrüfanweisungen.SelectedItems.Count > 1)
            {
                // Example: selecting three rows gives "Positionen überführen", three entries in
                // aktAnweisungen and komplettÜberführen set to false.
                buÜberführen.Text = Sprachtools.Translate("Positionen überführen");
                this.aktAnweisungen.Clear();
                foreach (ListViewItem item in lvPrüfanweisungen.SelectedItems)
                {
                    this.aktAnweisungen.Add((Prüfanweisung)item.Tag);
                }
                komplettÜberführen = false;
            }
            else
            {
                // With nothing selected the list is emptied, and Überführen will later fill it
                // with every row.
                buÜberführen.Text = Sprachtools.Translate("Komplettüberführung");
                this.aktAnweisungen.Clear();
                komplettÜberführen = true;
            }
        }

        private void lvPrüfanweisungen_Leave(object sender, EventArgs e)
        {
            // Leaving the instruction list drops its selection. The handler is then called
            // directly, with null arguments it does not read, to reset the button text and switch
            // back to complete transfer.
            lvPrüfanweisungen.SelectedItems.Clear();
            // Arguments are passed as null because the handler reads only the list view's current
            // selection.
            this.lvPrüfanweisungen_SelectedIndexChanged(null, null);
        }
	}
}
