/*
 * Edits one Prüfauftrag in a Windows Forms window. Tabs for master data, the Prüfling, bulk
 * settings for positions and documents sit above a list of the Prüfanweisungen held in the order's
 * own Prüfplan. MaskenLaden copies the order into the controls and DatenAusDialog copies them
 * back; Speichern runs validation, DatenAusDialog, Save and a reload in that order. Edits are
 * tracked on three records (the order, its Prüfplan and the Prüfling), each marked through
 * SetModified, which also refreshes the buttons from their Modified flags, while isLoading,
 * isClosing and a few per-field flags keep programmatic control changes from counting as edits.
 * Picking an article, measuring device or plan appends that plan's instructions to the order's
 * Prüfplan, and toolbar buttons, list menu items and keys lead to the same Neu, Löschen,
 * Bearbeiten and Prüfen actions.
 */
namespace QMModul.OBRAVO
{
    using ArtikelModul;
    using Benutzerverwaltung;
    using Drucken;
    using FormularModul;
    using PersonalModul;
    using PPS.Planung.Arbeitsgänge;
    using QMModul.QDE.GUI;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Unternehmensstruktur;
    using WindowsControlLibrary;
    using WindowsControlLibrary.SpecialControls;
    using Fenvito.Globalization;
    using Fenvito.Mailing;
    using CallaTia;

    /// <summary>
    /// Members used here but not declared in this class, such as toolBar, the bu* buttons,
    /// imageList, isLoading, isClosing and dbConn, come from the base form.
    /// </summary>
    public class PrüfauftragEditForm : FenvitoBaseForm
    {
        /// <summary>
        /// The order being edited. It is assigned only in the constructor, and every other method
        /// works on this one object.
        /// </summary>
        private Prüfauftrag aktPrüfauftrag;
        /// <summary>
        /// The current instruction. It is the first selected row, set on selection changes and in
        /// Bearbeiten, and it is cleared after Löschen. While it is null, edit, delete and test are
        /// disabled.
        /// </summary>
        private Prüfanweisung aktPrüfanweisung;
        /// <summary>
        /// 0 stands for no plan, the same value the Prüfling uses in PrüfplanID.
        /// </summary>
        private int oldPrüfplanID;
        private MenuItem miAusAuftragÜbernehmen;
        private MenuItem miPrüfanweisung;
        private MenuItem miText;
        private ContextMenu cmBuNeu;
        /// <summary>
        /// Set by a user change of the location picker and cleared after the apply-to-all question,
        /// so each change asks once.
        /// </summary>
        private bool prüfortChanged;
        /// <summary>
        /// Set by a user edit of the scope field and cleared after the apply-to-all question, which
        /// is asked when the field is left.
        /// </summary>
        private bool prüfumfangChanged;
        private bool dtbUmfangTextChangedSperre;
        private FenvitoComboBox cobTyp;
        private FenvitoLabel fenvitoLabel17;
        private bool speichert;
        private ToolBarButton buPrüfen;
        private TabPage tpPrüfling;
        private TabPage tabPage3;
        private IntegerTextBox tbPpmRate;
        private FenvitoLabel fenvitoLabel14;
        private PrüfplanPicker ucPrüfplan;
        private FenvitoLabel fenvitoLabel18;
        private FenvitoLabel fenvitoLabel19;
        private GroupBox groupBox3;
        private GroupBox groupBox2;
        private MehrsprachenTextTab tabSprachenKurztext;
        private ArtikelPicker ucArtikel;
        private PrüfmittelPicker ucPrüfmittel;
        private ArbeitsgangPicker ucArbeitsgang;
        private DocControl docControl;
        private FenvitoTextBox tbZeichnungsnummer;
        private FenvitoLabel fenvitoLabel13;
        private FenvitoPanel fenvitoPanel1;
        private FenvitoSplitter fenvitoSplitter1;
        private ImageList imageList2;
        private ToolBarButton buÜbernehmen;
        private ContextMenu übernehmenDropDownMenü;
        private MenuItem miAusPlanÜbernehmen;
        private PersonalPicker ucPrüfer;
        private FenvitoLabel fenvitoLabel9;
        private TabPage tabPage4;
        private GroupBox groupBox4;
        private DecimalTextBox dtbSpUmfang;
        private FenvitoLabel fenvitoLabel3;
        private ArbeitsplatzPicker ucPrüfort;
        private FenvitoLabel fenvitoLabel8;
        private IContainer components;
        private PrüfanweisungListView lvPrüfanweisungen;
        private FenvitoTabControl tcPrüfauftragEdit;
        private TabPage tabPage1;
        private GroupBox groupBox1;
        private FenvitoLabel fenvitoLabel11;
        private FenvitoTextBox tbVersion;
        private FenvitoDatePicker zdtGültigBis;
        private FenvitoDatePicker zdtGültigVon;
        private FenvitoLabel fenvitoLabel10;
        private FenvitoLabel fenvitoLabel4;
        private UserPicker ucBearbeiter;
        private FenvitoLabel fenvitoLabel12;
        private FenvitoLabel fenvitoLabel2;
        private FenvitoTextBox tbBezeichnung;
        private FenvitoDatePicker zdtGeändertAm;
        private FenvitoLabel fenvitoLabel7;
        private FenvitoDatePicker zdtAngelegtAm;
        private FenvitoLabel fenvitoLabel6;
        private FenvitoComboBox cobStatus;
        private FenvitoLabel fenvitoLabel5;
        private FenvitoTextBox tbNummer;
        private FenvitoLabel fenvitoLabel1;

        public PrüfauftragEditForm(Prüfauftrag prüfauftrag) : base((LizenzTyp) 0xf90041L, "")
        {
            // isLoading stays true until the end of the constructor. While it is set, filling the
            // controls neither marks the order modified nor runs the type change handler.
            this.isLoading = true;
            this.InitializeComponent();
            base.InitFenvitoBaseClass(null, this.tcPrüfauftragEdit, false);
            this.buDrucken.Visible = true;
            // The Neu button gets a drop-down. Its Prüfanweisung item calls the same Neu override
            // through MiNeu_Click.
            this.cmBuNeu = new ContextMenu();
            this.buNeu.Style = ToolBarButtonStyle.DropDownButton;
            this.buNeu.DropDownMenu = this.cmBuNeu;
            this.miPrüfanweisung = new MenuItem(Sprachtools.Translate("Prüfanweisung", new object[0]));
            this.miPrüfanweisung.Click += new EventHandler(this.MiNeu_Click);
            this.cmBuNeu.MenuItems.Add(this.miPrüfanweisung);
            this.miText = new MenuItem(Sprachtools.Translate("Text", new object[0]));
            this.cmBuNeu.MenuItems.Add(this.miText);
            this.buPrüfen = new ToolBarButton("Prüfen");
            this.buPrüfen.ImageIndex = 0x15;
            this.buPrüfen.ToolTipText = Sprachtools.Translate("Erfassung von Messwerten in Stichproben - Strg + P", new object[0]);
            // The two extra buttons go to positions 1 and 2 of the inherited toolbar.
            // OnToolbarButtonClick recognises them by reference.
            this.toolBar.Buttons.Insert(1, this.buPrüfen);
            this.übernehmenDropDownMenü = new ContextMenu();
            this.miAusPlanÜbernehmen = new MenuItem(Sprachtools.Translate("Aus Prüfplan", new object[0]));
            this.miAusAuftragÜbernehmen = new MenuItem(Sprachtools.Translate("Aus Prüfauftrag", new object[0]));
            this.übernehmenDropDownMenü.MenuItems.Add(this.miAusPlanÜbernehmen);
            this.übernehmenDropDownMenü.MenuItems.Add(this.miAusAuftragÜbernehmen);
            this.buÜbernehmen = new ToolBarButton("Übernehmen");
            this.buÜbernehmen.ToolTipText = Sprachtools.Translate("Positionen aus einem Prüfplan oder einem Prüfauftrag übernehmen.", new object[0]);
            // The icon comes from the form's second image list. It is added to the toolbar's image
            // list, and the index returned for it is used for the button.
            this.buÜbernehmen.ImageIndex = base.AddImageToImageList(this.imageList2.Images[1]);
            this.buÜbernehmen.Style = ToolBarButtonStyle.DropDownButton;
            this.buÜbernehmen.DropDownMenu = this.übernehmenDropDownMenü;
            this.miAusPlanÜbernehmen.Click += new EventHandler(this.miAusPlanÜbernehmen_Click);
            this.miAusAuftragÜbernehmen.Click += new EventHandler(this.miAusAuftragÜbernehmen_Click);
            this.toolBar.Buttons.Insert(2, this.buÜbernehmen);
            this.buVerwerfen.Visible = false;
            // The combos hold the enum names. DatenAusDialog parses them back with Enum.Parse, and
            // MaskenLaden selects them through ToString.
            this.cobStatus.Items.AddRange(Enum.GetNames(typeof(PrüfauftragStatus)));
            this.aktPrüfauftrag = prüfauftrag;
            this.speichert = false;
            // The title is built once from the name at opening. Later renames in tbBezeichnung do
            // not change it here.
            this.Text = Sprachtools.Translate("Prüfauftrag ", new object[0]) + this.aktPrüfauftrag.Bezeichnung;
            this.cobTyp.Items.AddRange(Enum.GetNames(typeof(PrüfauftragTyp)));
            // These are defaults for type and ppm rate. MaskenLaden below overwrites both from the
            // order.
            this.cobTyp.SelectedItem = Enum.GetName(typeof(PrüfauftragTyp), PrüfauftragTyp.Wareneingang);
            this.tbPpmRate.Text = "0";
            if (this.aktPrüfauftrag.Prüfplan != null)
            {
                // The list is filled here only when the order already has a Prüfplan.
                this.lvPrüfanweisungen.FillListView(this.aktPrüfauftrag.Prüfplan);
            }
            // The list view's context menu items run the same actions as the toolbar buttons.
            this.lvPrüfanweisungen.MiNeu.Click += new EventHandler(this.MiNeu_Click);
            this.lvPrüfanweisungen.MiLöschen.Click += new EventHandler(this.MiLöschen_Click);
            this.lvPrüfanweisungen.MiPrüfen.Click += new EventHandler(this.MiPrüfen_Click);
            this.MaskenLaden();
            // Change handlers are registered only after the first load, so loading does not count
            // as an edit.
            this.RegisterModifiedHandler();
            this.UpdateButtons();
            this.isLoading = false;
        }

        /// <summary>
        /// This reads the type from the order, not from the combo. For that reason
        /// cobTyp_SelectedIndexChanged stores the type before calling it.
        /// </summary>
        private void UpdatePrüflingPicker()
        {
            // All three pickers sit at the same position on the Prüfling tab, and exactly one is
            // shown for these types. Any other type leaves visibility unchanged.
            if ((this.aktPrüfauftrag.Typ == PrüfauftragTyp.Wareneingang) || (this.aktPrüfauftrag.Typ == PrüfauftragTyp.Warenausgang))
            {
                this.ucArtikel.Visible = true;
                this.ucPrüfmittel.Visible = false;
                this.ucArbeitsgang.Visible = false;
            }
            else if (this.aktPrüfauftrag.Typ == PrüfauftragTyp.Prüfmittel)
            {
                this.ucArtikel.Visible = false;
                this.ucPrüfmittel.Visible = true;
                this.ucArbeitsgang.Visible = false;
            }
            else if (this.aktPrüfauftrag.Typ == PrüfauftragTyp.Arbeitsgang)
            {
                this.ucArtikel.Visible = false;
                this.ucPrüfmittel.Visible = false;
                this.ucArbeitsgang.Visible = true;
            }
        }

        protected override void Neu()
        {
            // One dialog instance serves every round of the loop and is disposed once after
            // Cancel.
            PrüfanweisungAddDlg dlg = new PrüfanweisungAddDlg(this.aktPrüfauftrag.Prüfplan);
            DialogResult dialogResult = DialogResult.Ignore;
            // After each OK the dialog is shown again, so several instructions can be added in a
            // row. Only Cancel ends the loop.
            while (dialogResult != DialogResult.Cancel)
            {
                dialogResult = dlg.ShowNeuDialog();
                if (dialogResult == DialogResult.OK)
                {
                    // Each confirmed instruction goes into the order's own Prüfplan. The list is
                    // then refilled from that plan, so the new row appears at once.
                    this.aktPrüfauftrag.Prüfplan.AddAnweisung(dlg.Anweisung);
                    this.lvPrüfanweisungen.FillListView(this.aktPrüfauftrag.Prüfplan);
                    this.SetModified(this.aktPrüfauftrag.Prüfplan);
                    this.UpdateButtons();
                }
            }
            dlg.Dispose();
        }

        protected override void Löschen()
        {
            // With three rows marked the plural question is asked. With zero or one row the
            // singular one is asked, and on Yes with nothing selected nothing is removed, but the
            // list is still refilled and the plan marked modified.
            string frage;
            if (this.lvPrüfanweisungen.SelectedItems.Count > 1)
            {
                frage = "Wollen Sie die markierten Positionen wirklich löschen?";
            }
            else
            {
                frage = "Wollen Sie die markierte Position wirklich löschen?";
            }
            if (MessageBox.Show(Sprachtools.Translate(frage, new object[0]), Sprachtools.Translate("Positionen löschen", new object[0]), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Items are removed from the Prüfplan only. The list view keeps them until
                // FillListView below, so iterating SelectedItems stays valid.
                foreach (ListViewItem item in this.lvPrüfanweisungen.SelectedItems)
                {
                    Prüfanweisung tag = (Prüfanweisung) item.Tag;
                    this.aktPrüfauftrag.Prüfplan.RemoveAnweisung(tag);
                }
                this.lvPrüfanweisungen.FillListView(this.aktPrüfauftrag.Prüfplan);
                // Refilling drops the selection, so the current instruction is cleared and the
                // dependent buttons are disabled.
                this.aktPrüfanweisung = null;
                this.UpdateButtons();
                this.SetModified(this.aktPrüfauftrag.Prüfplan);
            }
        }

        protected override void MaskenLaden()
        {
            // Runs in the constructor, after each successful save and from ucPrüfplan_Validating.
            // Only the last call runs without isLoading set.
            this.tbNummer.Text = this.aktPrüfauftrag.Nummer;
            this.tbBezeichnung.Text = this.aktPrüfauftrag.Bezeichnung;
            this.tbVersion.Text = this.aktPrüfauftrag.Version.ToString();
            // With no Prüfling, the drawing number, the Prüfling pickers, the plan picker and
            // oldPrüfplanID all keep their previous values.
            if (this.aktPrüfauftrag.Prüfling != null)
            {
                this.tbZeichnungsnummer.Text = this.aktPrüfauftrag.Prüfling.Zeichnungsnummer;
            }
            // Creation and change dates, Version and Bearbeiter are only displayed. DatenAusDialog
            // never writes them back.
            this.zdtAngelegtAm.FenvitoValue = (FenvitoDate) this.aktPrüfauftrag.AngelegtAm;
            this.zdtGeändertAm.FenvitoValue = (FenvitoDate) this.aktPrüfauftrag.GeändertAm;
            this.zdtGültigVon.FenvitoValue = this.aktPrüfauftrag.GültigVon;
            this.zdtGültigBis.FenvitoValue = this.aktPrüfauftrag.GültigBis;
            this.ucBearbeiter.Mitarbeiter = this.aktPrüfauftrag.Bearbeiter;
            if (this.aktPrüfauftrag.Prüfling != null)
            {
                int prüfplanID;
                int prüfmittelPrüfplanID;
                // The loaded plan ID is remembered so ucPrüfplan_Validating can tell a newly
                // picked plan from the stored one.
                this.oldPrüfplanID = this.aktPrüfauftrag.Prüfling.PrüfplanID;
                // Only article and measuring-device orders load their picker and plan here. For
                // Arbeitsgang orders neither ucArbeitsgang nor the plan picker is set.
                if ((this.aktPrüfauftrag.Typ == PrüfauftragTyp.Wareneingang) || (this.aktPrüfauftrag.Typ == PrüfauftragTyp.Warenausgang))
                {
                    this.ucArtikel.Artikel = (Artikel) this.aktPrüfauftrag.Prüfling;
                    prüfplanID = this.aktPrüfauftrag.Prüfling.PrüfplanID;
                    if (prüfplanID != 0)
                    {
                        // The picker gets a plan object built from the stored ID. For example,
                        // PrüfplanID 42 shows plan 42, and ID 0 clears the picker.
                        this.ucPrüfplan.Prüfplan = new Prüfplan(prüfplanID);
                    }
                    else
                    {
                        this.ucPrüfplan.Prüfplan = null;
                    }
                }
                else if (this.aktPrüfauftrag.Typ == PrüfauftragTyp.Prüfmittel)
                {
                    this.ucPrüfmittel.Prüfmittel = (Prüfmittel) this.aktPrüfauftrag.Prüfling;
                    prüfmittelPrüfplanID = this.aktPrüfauftrag.Prüfling.PrüfplanID;
                    if (prüfmittelPrüfplanID != 0)
                    {
                        this.ucPrüfplan.Prüfplan = new Prüfplan(prüfmittelPrüfplanID);
                    }
                    else
                    {
                        this.ucPrüfplan.Prüfplan = null;
                    }
                    this.oldPrüfplanID = prüfmittelPrüfplanID;
                }
            }
            // The ppm box shows the rate of the order's own Prüfplan, not that of the plan in the
            // picker. ucPrüfplan_Validating copies the picked plan's rate across before it
            // reloads.
            this.tbPpmRate.Text = this.aktPrüfauftrag.Prüfplan.PpmRate.ToString();
            this.ucPrüfer.Mitarbeiter = this.aktPrüfauftrag.Prüfer;
            this.cobTyp.SelectedItem = this.aktPrüfauftrag.Typ.ToString();
            this.cobStatus.SelectedItem = this.aktPrüfauftrag.Status.ToString();
            this.UpdatePrüflingPicker();
        }

        private void DatenAusDialog()
        {
            // Only the editable fields go back into the order. The plan choice does not pass
            // through here, because it is written to the Prüfling's PrüfplanID in
            // ucPrüfplan_Validating.
            this.aktPrüfauftrag.Nummer = this.tbNummer.Text;
            this.aktPrüfauftrag.Bezeichnung = this.tbBezeichnung.Text;
            this.aktPrüfauftrag.GültigVon = this.zdtGültigVon.FenvitoValue;
            this.aktPrüfauftrag.GültigBis = this.zdtGültigBis.FenvitoValue;
            // Both combos are DropDownList boxes filled with the enum names, so the selected text
            // parses back to the same value. With no selection, ToString on null throws.
            this.aktPrüfauftrag.Typ = (PrüfauftragTyp) Enum.Parse(typeof(PrüfauftragTyp), this.cobTyp.SelectedItem.ToString());
            this.aktPrüfauftrag.Status = (PrüfauftragStatus) Enum.Parse(typeof(PrüfauftragStatus), this.cobStatus.SelectedItem.ToString());
            // An empty ppm field leaves the plan's previous rate in place.
            if (this.tbPpmRate.Text != "")
            {
                // For the text "250" the plan's PpmRate becomes 250. Text beyond the int range
                // makes int.Parse throw; inside Speichern this lands in its catch block and the
                // save returns false.
                this.aktPrüfauftrag.Prüfplan.PpmRate = int.Parse(this.tbPpmRate.Text);
            }
            this.aktPrüfauftrag.Prüfer = this.ucPrüfer.Mitarbeiter;
            // For Arbeitsgang orders the Prüfling is left unchanged.
            if ((this.aktPrüfauftrag.Typ == PrüfauftragTyp.Wareneingang) || (this.aktPrüfauftrag.Typ == PrüfauftragTyp.Warenausgang))
            {
                // The Prüfling comes from the picker for the current type. A cleared picker
                // therefore sets it to null.
                this.aktPrüfauftrag.Prüfling = this.ucArtikel.Artikel;
            }
            else if (this.aktPrüfauftrag.Typ == PrüfauftragTyp.Prüfmittel)
            {
                this.aktPrüfauftrag.Prüfling = this.ucPrüfmittel.Prüfmittel;
            }
        }

        protected override bool Speicherabfrage()
        {
            // Changes on the Prüfling count as well, because the plan assignment is stored on the
            // Prüfling as PrüfplanID.
            bool prüflingGeändert = (this.aktPrüfauftrag.Prüfling == null) ? false : this.aktPrüfauftrag.Prüfling.Modified;
            if ((this.aktPrüfauftrag.Modified || prüflingGeändert) || this.aktPrüfauftrag.Prüfplan.Modified)
            {
                DialogResult result = MessageBox.Show(Sprachtools.Translate("Wollen Sie die vorgenommenen Änderungen speichern?", new object[0]), Sprachtools.Translate("Speichern", new object[0]), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                // Yes returns the result of Speichern, so a failed save keeps the form open. No
                // discards the changes and allows closing. Cancel returns false.
                switch (result)
                {
                    case DialogResult.Yes:
                        return this.Speichern();

                    case DialogResult.No:
                        return true;
                }
                return false;
            }
            return true;
        }

        public void Prüfen()
        {
            StichprobenFormular formular;
            // Samples need a Prüfling, so the user is taken to the Prüfling tab instead.
            if (this.aktPrüfauftrag.Prüfling == null)
            {
                MessageBox.Show(Sprachtools.Translate("Bitte wählen Sie zunächst einen Prüfling aus!", new object[0]), Sprachtools.Translate("Achtung!", new object[0]), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.tcPrüfauftragEdit.SelectedTab = this.tpPrüfling;
            }
            else if (this.aktPrüfanweisung != null)
            {
                // The sample form gets the Prüfer stored in the order, not the one in ucPrüfer.
                // The picker value is written back only by DatenAusDialog, that is on save or when
                // a plan is applied. With a Prüfling but no current instruction, Prüfen does
                // nothing.
                formular = new StichprobenFormular(this.aktPrüfauftrag.Prüfling, this.aktPrüfanweisung, this.aktPrüfauftrag.Prüfer);
                MdiHelper.AddChild(formular, this);
                if (formular != null)
                {
                    // Closing the sample window refreshes the toolbar state.
                    formular.FormClosed += new FormClosedEventHandler(this.Stichproben_FormClosed);
                    formular.Activate();
                    formular.Focus();
                }
            }
        }

        public void LvPrüfanweisungenModified(object sender, EventArgs args)
        {
            this.SetModified(this.aktPrüfauftrag.Prüfplan);
        }

        protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
        {
            if (e.Button == this.buPrüfen)
            {
                this.Prüfen();
            }
            else if (e.Button == this.buÜbernehmen)
            {
                this.Übernehmen();
            }
            else
            {
                // Every other button is left to the base form.
                base.OnToolbarButtonClick(e);
            }
        }

        protected override void BearbeitenVerlassen(bool setprotected)
        {
            // The order stays in edit mode after Speichern (its Save takes the lock again); the
            // window leaves the lock as it closes.
        }

        public void Stichproben_FormClosed(object sender, EventArgs e)
        {
            this.UpdateButtons();
        }

        private void Übernehmen()
        {
            // The menu opens 3 pixels below the button, so clicking the button body offers the
            // same choice as its arrow.
            Point location = this.buÜbernehmen.Rectangle.Location;
            // For a button rectangle at (120, 2) with height 36, the menu opens at (120, 2 + 36 +
            // 3) = (120, 41).
            location = new Point(location.X, this.buÜbernehmen.Rectangle.Location.Y + (this.buÜbernehmen.Rectangle.Height + 3));
            ((ContextMenu) this.buÜbernehmen.DropDownMenu).Show(this, location);
        }

        public void miAusPlanÜbernehmen_Click(object sender, EventArgs args)
        {
            // The plan window opens as a modal picker in DialogÜberführung mode. On OK the
            // instructions it reports in AktAnweisungen are appended to the order's plan, existing
            // rows stay, and the window is disposed after either answer.
            PrüfplanFormular formular = new PrüfplanFormular(PlanFensterModus.DialogÜberführung);
            if (formular.ShowDialog() == DialogResult.OK)
            {
                this.aktPrüfauftrag.Prüfplan.AddAnweisungen(formular.AktAnweisungen);
                this.lvPrüfanweisungen.FillListView(this.aktPrüfauftrag.Prüfplan);
                this.SetModified(this.aktPrüfauftrag.Prüfplan);
            }
            formular.Dispose();
        }

        public void miAusAuftragÜbernehmen_Click(object sender, EventArgs args)
        {
            // This is the same flow as the plan takeover, but the instructions come from another
            // inspection order chosen in its own window.
            PrüfauftragFormular formular = new PrüfauftragFormular(PlanFensterModus.DialogÜberführung);
            if (formular.ShowDialog() == DialogResult.OK)
            {
                this.aktPrüfauftrag.Prüfplan.AddAnweisungen(formular.AktAnweisungen);
                this.lvPrüfanweisungen.FillListView(this.aktPrüfauftrag.Prüfplan);
                this.SetModified(this.aktPrüfauftrag.Prüfplan);
            }
            formular.Dispose();
        }

        protected override void Bearbeiten()
        {
            // At least one row must be selected. ItemActivate checks this before calling, and the
            // toolbar button is enabled only while there is a current instruction.
            ListViewItem item = this.lvPrüfanweisungen.SelectedItems[0];
            this.aktPrüfanweisung = (Prüfanweisung) item.Tag;
            // The using block disposes the dialog on every path, including after the caught
            // exception.
            using (PrüfanweisungAddDlg dlg = new PrüfanweisungAddDlg(this.aktPrüfauftrag, this.aktPrüfanweisung))
            {
                try
                {
                    DialogResult dialogResult = dlg.ShowDialog();
                    if (dialogResult == DialogResult.OK)
                    {
                        // UpdateLvi refreshes the selected row from the edited instruction instead
                        // of refilling the whole list. Cancel leaves both the row and the modified
                        // flags untouched.
                        this.lvPrüfanweisungen.UpdateLvi(dlg.Anweisung, ref item);
                        this.lvPrüfanweisungen.Update();
                        this.SetModified(this.aktPrüfauftrag.Prüfplan);
                    }
                    this.UpdateButtons();
                }
                catch (ApplicationException exception1)
                {
                    // Only an ApplicationException is caught here. Its message is shown and the
                    // Prüfling tab is brought forward; other exception types pass on to the
                    // caller.
                    MessageBox.Show(exception1.Message, Sprachtools.Translate("Achtung!", new object[0]), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.tcPrüfauftragEdit.SelectedTab = this.tpPrüfling;
                }
            }
        }

        protected override void Drucken()
        {
            try
            {
                // The report gets the order data from PrüfauftragDruck and its positions as a
                // subreport source named "Positionen". Any exception, including one raised while
                // building the print data, goes to FenvitoEvents.Notification instead of being
                // thrown.
                PrüfauftragDruck druck = new PrüfauftragDruck(this.aktPrüfauftrag);
                PreviewForm form = new PreviewForm(User.Current, 0x11, 1, 1, 0, null, druck.Prüfauftrag, null, true, new SubreportDataSource[] { new SubreportDataSource("Positionen", druck.Positionen) });
                // In quick print mode no preview window is opened.
                if (!form.Schnelldruck)
                {
                    MdiHelper.AddChild(form);
                }
            }
            catch (Exception exception)
            {
                FenvitoEvents.Notification(exception);
            }
        }

        protected override bool Speichern()
        {
            if ((this.aktPrüfauftrag != null) && !this.speichert)
            {
                try
                {
                    // Nothing is written into the order unless validation of the tab control's
                    // controls succeeds. A failed validation refreshes the buttons and returns
                    // false.
                    if (base.ValidateAllControls(this.tcPrüfauftragEdit))
                    {
                        // speichert blocks a nested call while a save is running. Every return
                        // path below resets it.
                        this.speichert = true;
                        // Control values are written into the order before the number check. The
                        // order holds the edited values even when the save is then refused.
                        this.DatenAusDialog();
                        if (this.tbNummer.Text == "")
                        {
                            // No message appears while the number box has focus or the form is
                            // closing, but the save is still refused.
                            if (!(this.tbNummer.Focused || this.isClosing))
                            {
                                MessageBox.Show(Sprachtools.Translate("Bitte geben Sie eine Nummer ein.", new object[0]), Sprachtools.Translate("Prüfauftrag bearbeiten", new object[0]), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            this.UpdateButtons();
                            this.speichert = false;
                            return false;
                        }
                        this.aktPrüfauftrag.Save();
                        // Reloading the mask after Save shows the values as stored, such as
                        // version and change date. isLoading keeps the change handlers still, as
                        // in the constructor, so the saved order is not marked changed again.
                        this.isLoading = true;
                        this.MaskenLaden();
                        this.isLoading = false;
                        this.UpdateButtons();
                        this.speichert = false;
                        return true;
                    }
                    this.UpdateButtons();
                    this.speichert = false;
                    return false;
                }
                catch (Exception exception)
                {
                    // On any exception the number box is made editable again, the guard is reset
                    // and the error is reported. The method then returns false, so Speicherabfrage
                    // keeps the window open.
                    this.tbNummer.Protected = false;
                    this.speichert = false;
                    FenvitoEvents.Notification(exception);
                    return false;
                }
            }
            // This line is reached when the order is null or a save is already running, and it
            // reports failure.
            this.speichert = false;
            return false;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Both keys run their actions whatever the button state is, the delete key only while
            // the instruction list has the focus. The key is still passed on to the base class
            // afterwards.
            if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Löschen) && this.lvPrüfanweisungen.Focused)
            {
                this.Löschen();
            }
            else if (keyData == (Keys.Control | Keys.P))
            {
                // Without a current instruction, Prüfen does nothing beyond the missing-Prüfling
                // check.
                this.Prüfen();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void UpdateButtons()
        {
            if (this.aktPrüfauftrag.Prüfling == null)
            {
                // Saving is enabled as soon as the order, its plan or, when set, the Prüfling is
                // modified.
                this.buSpeichern.Enabled = this.aktPrüfauftrag.Modified || this.aktPrüfauftrag.Prüfplan.Modified;
            }
            else
            {
                this.buSpeichern.Enabled = ((this.aktPrüfauftrag.Modified || this.aktPrüfauftrag.Prüfplan.Modified) || this.aktPrüfauftrag.Prüfling.Modified);
            }
            // Edit, delete and test, on the toolbar and in the list menu, depend only on whether
            // there is a current instruction, not on how many rows are selected. Neu is not
            // touched here.
            if (this.aktPrüfanweisung != null)
            {
                this.buBearbeiten.Enabled = true;
                this.buLöschen.Enabled = true;
                this.buPrüfen.Enabled = true;
                this.lvPrüfanweisungen.MiLöschen.Enabled = true;
                this.lvPrüfanweisungen.MiPrüfen.Enabled = true;
            }
            else
            {
                this.buBearbeiten.Enabled = false;
                this.buLöschen.Enabled = false;
                this.buPrüfen.Enabled = false;
                this.lvPrüfanweisungen.MiLöschen.Enabled = false;
                this.lvPrüfanweisungen.MiPrüfen.Enabled = false;
            }
        }

        private void UpdateSpUmfangAnweisungen()
        {
            // This walks the list rows rather than the plan, so it reaches the instructions as the
            // list was last filled. The value stays within the field's range of 0 to 100.
            foreach (ListViewItem item in this.lvPrüfanweisungen.Items)
            {
                Prüfanweisung tag = (Prüfanweisung) item.Tag;
                // Every listed instruction gets the same scope value, overwriting its own.
                tag.SpUmfang = this.dtbSpUmfang.Value;
            }
        }

        public void UpdatePrüfortAnweisungen()
        {
            foreach (ListViewItem item in this.lvPrüfanweisungen.Items)
            {
                Prüfanweisung tag = (Prüfanweisung) item.Tag;
                // Every listed instruction gets the same location. A cleared picker sets the
                // location to null on all of them.
                tag.Prüfort = this.ucPrüfort.Arbeitsplatz;
            }
        }

        public void RegisterModifiedHandler()
        {
            // The plan picker, the location picker and the scope field are left out of this list.
            // They mark the plan or the Prüfling through their own handlers.
            this.tbNummer.TextChanged += new EventHandler(this.ModifiedHandler);
            this.tbBezeichnung.TextChanged += new EventHandler(this.ModifiedHandler);
            this.tbZeichnungsnummer.TextChanged += new EventHandler(this.ModifiedHandler);
            this.tbPpmRate.TextChanged += new EventHandler(this.ModifiedHandler);
            this.zdtGültigBis.ContentChanged += new EventHandler(this.ModifiedHandler);
            this.zdtGültigVon.ContentChanged += new EventHandler(this.ModifiedHandler);
            this.ucArtikel.ContentChanged += new EventHandler(this.ModifiedHandler);
            this.ucPrüfmittel.ContentChanged += new EventHandler(this.ModifiedHandler);
            this.ucArbeitsgang.ContentChanged += new EventHandler(this.ModifiedHandler);
            this.ucPrüfer.ContentChanged += new EventHandler(this.ModifiedHandler);
            this.cobStatus.ContentChanged += new EventHandler(this.ModifiedHandler);
            this.cobTyp.ContentChanged += new EventHandler(this.ModifiedHandler);
        }

        public void ModifiedHandler(object sender, EventArgs args)
        {
            // Only the first change marks the order; later ones skip SetModified. Changes made
            // while loading or closing are ignored.
            if ((this.aktPrüfauftrag != null) && !this.aktPrüfauftrag.Modified)
            {
                if (!this.isLoading && !this.isClosing)
                {
                    this.SetModified(this.aktPrüfauftrag);
                }
            }
        }

        private void SetModified(IDatensatz datensatz)
        {
            // Every mark goes through here, so the Save button follows at once. UpdateButtons
            // reads the Modified flags of the order, the plan and the Prüfling.
            datensatz.SetModified();
            this.UpdateButtons();
        }

        protected override IDatensatz Datensatz
        {
            get
            {
                // Exposes the order as the record of this form.
                return this.aktPrüfauftrag;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the second image list, which InitializeComponent creates with it, so
            // disposing components also releases that list.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The tab control starts at y 56 (0x38) with height 164 (0xa4), so it
        /// ends at 220, and the instruction list starts at y 222 (0xde), anchored on all sides, so
        /// it takes the extra height when the window grows. The three Prüfling pickers share one
        /// position. Date pickers accept 1900 to 9999. The scope box allows 0 to 100 and starts at
        /// 0.00, a decimal with scale 2. Each SetChildIndex(…, 0) moves a control to the front, so
        /// the list, moved last, ends frontmost.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager manager = new ComponentResourceManager(typeof(PrüfauftragEditForm));
            this.tcPrüfauftragEdit = new FenvitoTabControl();
            this.tabPage1 = new TabPage();
            this.groupBox1 = new GroupBox();
            this.ucPrüfer = new PersonalPicker();
            this.fenvitoLabel9 = new FenvitoLabel();
            this.cobTyp = new FenvitoComboBox();
            this.fenvitoLabel17 = new FenvitoLabel();
            this.fenvitoLabel11 = new FenvitoLabel();
            this.tbVersion = new FenvitoTextBox();
            this.zdtGültigBis = new FenvitoDatePicker();
            this.zdtGültigVon = new FenvitoDatePicker();
            this.fenvitoLabel10 = new FenvitoLabel();
            this.fenvitoLabel4 = new FenvitoLabel();
            this.ucBearbeiter = new UserPicker();
            this.fenvitoLabel12 = new FenvitoLabel();
            this.fenvitoLabel2 = new FenvitoLabel();
            this.tbBezeichnung = new FenvitoTextBox();
            this.zdtGeändertAm = new FenvitoDatePicker();
            this.fenvitoLabel7 = new FenvitoLabel();
            this.zdtAngelegtAm = new FenvitoDatePicker();
            this.fenvitoLabel6 = new FenvitoLabel();
            this.cobStatus = new FenvitoComboBox();
            this.fenvitoLabel5 = new FenvitoLabel();
            this.tbNummer = new FenvitoTextBox();
            this.fenvitoLabel1 = new FenvitoLabel();
            this.tpPrüfling = new TabPage();
            this.groupBox3 = new GroupBox();
            this.tbZeichnungsnummer = new FenvitoTextBox();
            this.fenvitoLabel13 = new FenvitoLabel();
            this.ucArbeitsgang = new ArbeitsgangPicker();
            this.ucArtikel = new ArtikelPicker();
            this.ucPrüfmittel = new PrüfmittelPicker();
            this.fenvitoLabel19 = new FenvitoLabel();
            this.tbPpmRate = new IntegerTextBox();
            this.fenvitoLabel18 = new FenvitoLabel();
            this.fenvitoLabel14 = new FenvitoLabel();
            this.ucPrüfplan = new PrüfplanPicker();
            this.tabPage4 = new TabPage();
            this.groupBox4 = new GroupBox();
            this.dtbSpUmfang = new DecimalTextBox();
            this.fenvitoLabel3 = new FenvitoLabel();
            this.ucPrüfort = new ArbeitsplatzPicker();
            this.fenvitoLabel8 = new FenvitoLabel();
            this.tabPage3 = new TabPage();
            this.fenvitoPanel1 = new FenvitoPanel();
            this.groupBox2 = new GroupBox();
            this.tabSprachenKurztext = new MehrsprachenTextTab();
            this.fenvitoSplitter1 = new FenvitoSplitter();
            this.docControl = new DocControl();
            this.imageList2 = new ImageList(this.components);
            this.lvPrüfanweisungen = new PrüfanweisungListView();
            this.tcPrüfauftragEdit.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tpPrüfling.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.fenvitoPanel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            base.SuspendLayout();
            this.imageList.ImageStream = (ImageListStreamer) manager.GetObject("imageList.ImageStream");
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
            this.imageList.Images.SetKeyName(0x10, "");
            this.imageList.Images.SetKeyName(0x11, "");
            this.imageList.Images.SetKeyName(0x12, "");
            this.imageList.Images.SetKeyName(0x13, "");
            this.imageList.Images.SetKeyName(20, "");
            this.imageList.Images.SetKeyName(0x15, "");
            this.toolBar.Size = new Size(0x3ad, 0x2a);
            this.tcPrüfauftragEdit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tcPrüfauftragEdit.ControlGuid = new Guid("9d2e3123-1426-49df-bf20-3bd4a6c658b9");
            this.tcPrüfauftragEdit.Controls.Add(this.tabPage1);
            this.tcPrüfauftragEdit.Controls.Add(this.tpPrüfling);
            this.tcPrüfauftragEdit.Controls.Add(this.tabPage4);
            this.tcPrüfauftragEdit.Controls.Add(this.tabPage3);
            this.tcPrüfauftragEdit.Location = new Point(0, 0x38);
            this.tcPrüfauftragEdit.Name = "tcPrüfauftragEdit";
            this.tcPrüfauftragEdit.SelectedIndex = 0;
            this.tcPrüfauftragEdit.Size = new Size(0x3ad, 0xa4);
            this.tcPrüfauftragEdit.TabIndex = 0x31;
            this.tcPrüfauftragEdit.TabStop = false;
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Location = new Point(4, 0x18);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(0x3a5, 0x88);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Stammdaten";
            this.tabPage1.UseVisualStyleBackColor = true;
            this.groupBox1.Controls.Add(this.ucPrüfer);
            this.groupBox1.Controls.Add(this.fenvitoLabel9);
            this.groupBox1.Controls.Add(this.cobTyp);
            this.groupBox1.Controls.Add(this.fenvitoLabel17);
            this.groupBox1.Controls.Add(this.fenvitoLabel11);
            this.groupBox1.Controls.Add(this.tbVersion);
            this.groupBox1.Controls.Add(this.zdtGültigBis);
            this.groupBox1.Controls.Add(this.zdtGültigVon);
            this.groupBox1.Controls.Add(this.fenvitoLabel10);
            this.groupBox1.Controls.Add(this.fenvitoLabel4);
            this.groupBox1.Controls.Add(this.ucBearbeiter);
            this.groupBox1.Controls.Add(this.fenvitoLabel12);
            this.groupBox1.Controls.Add(this.fenvitoLabel2);
            this.groupBox1.Controls.Add(this.tbBezeichnung);
            this.groupBox1.Controls.Add(this.zdtGeändertAm);
            this.groupBox1.Controls.Add(this.fenvitoLabel7);
            this.groupBox1.Controls.Add(this.zdtAngelegtAm);
            this.groupBox1.Controls.Add(this.fenvitoLabel6);
            this.groupBox1.Controls.Add(this.cobStatus);
            this.groupBox1.Controls.Add(this.fenvitoLabel5);
            this.groupBox1.Controls.Add(this.tbNummer);
            this.groupBox1.Controls.Add(this.fenvitoLabel1);
            this.groupBox1.Location = new Point(2, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(0x298, 0x88);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.ucPrüfer.Location = new Point(0x5c, 0x62);
            this.ucPrüfer.Mitarbeiter = null;
            this.ucPrüfer.Name = "ucPrüfer";
            this.ucPrüfer.Size = new Size(0xf1, 0x15);
            this.ucPrüfer.TabIndex = 5;
            this.fenvitoLabel9.Location = new Point(8, 0x62);
            this.fenvitoLabel9.Name = "fenvitoLabel9";
            this.fenvitoLabel9.Size = new Size(40, 0x15);
            this.fenvitoLabel9.TabIndex = 0x3a;
            this.fenvitoLabel9.Text = "Prüfer";
            this.fenvitoLabel9.TextAlign = ContentAlignment.MiddleLeft;
            this.cobTyp.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cobTyp.FormattingEnabled = true;
            this.cobTyp.Location = new Point(0x173, 0x10);
            this.cobTyp.Name = "cobTyp";
            this.cobTyp.Size = new Size(0x72, 0x17);
            this.cobTyp.TabIndex = 2;
            this.cobTyp.SelectedIndexChanged += new EventHandler(this.cobTyp_SelectedIndexChanged);
            this.fenvitoLabel17.Location = new Point(0x155, 0x10);
            this.fenvitoLabel17.Name = "fenvitoLabel17";
            this.fenvitoLabel17.Size = new Size(0x1a, 0x15);
            this.fenvitoLabel17.TabIndex = 0x37;
            this.fenvitoLabel17.Text = "Typ";
            this.fenvitoLabel17.TextAlign = ContentAlignment.MiddleLeft;
            this.fenvitoLabel11.Location = new Point(0x158, 0x62);
            this.fenvitoLabel11.Name = "fenvitoLabel11";
            this.fenvitoLabel11.Size = new Size(0x31, 0x15);
            this.fenvitoLabel11.TabIndex = 0x2a;
            this.fenvitoLabel11.Text = "Version";
            this.fenvitoLabel11.TextAlign = ContentAlignment.MiddleLeft;
            this.tbVersion.BackColor = Color.Beige;
            this.tbVersion.ForeColor = SystemColors.ControlText;
            this.tbVersion.Location = new Point(0x18f, 0x62);
            this.tbVersion.Name = "tbVersion";
            this.tbVersion.Protected = true;
            this.tbVersion.ReadOnly = true;
            this.tbVersion.Size = new Size(0x55, 0x15);
            this.tbVersion.TabIndex = 6;
            this.tbVersion.TabStop = false;
            this.zdtGültigBis.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.zdtGültigBis.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            this.zdtGültigBis.Location = new Point(0x23b, 0x62);
            this.zdtGültigBis.MaxDate = new DateTime(0x270f, 1, 1, 0, 0, 0, 0);
            this.zdtGültigBis.MinDate = new DateTime(0x76c, 1, 1, 0, 0, 0, 0);
            this.zdtGültigBis.Name = "zdtGültigBis";
            this.zdtGültigBis.Size = new Size(0x56, 0x15);
            this.zdtGültigBis.TabIndex = 10;
            this.zdtGültigBis.Validating += new CancelEventHandler(this.zdtGültigBis_Validating);
            this.zdtGültigVon.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.zdtGültigVon.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            this.zdtGültigVon.Location = new Point(0x23b, 70);
            this.zdtGültigVon.MaxDate = new DateTime(0x270f, 1, 1, 0, 0, 0, 0);
            this.zdtGültigVon.MinDate = new DateTime(0x76c, 1, 1, 0, 0, 0, 0);
            this.zdtGültigVon.Name = "zdtGültigVon";
            this.zdtGültigVon.Size = new Size(0x56, 0x15);
            this.zdtGültigVon.TabIndex = 9;
            this.fenvitoLabel10.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.fenvitoLabel10.Location = new Point(0x1eb, 0x62);
            this.fenvitoLabel10.Name = "fenvitoLabel10";
            this.fenvitoLabel10.Size = new Size(0x39, 0x15);
            this.fenvitoLabel10.TabIndex = 0x24;
            this.fenvitoLabel10.Text = "gültig bis";
            this.fenvitoLabel10.TextAlign = ContentAlignment.MiddleLeft;
            this.fenvitoLabel4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.fenvitoLabel4.Location = new Point(0x1eb, 70);
            this.fenvitoLabel4.Name = "fenvitoLabel4";
            this.fenvitoLabel4.Size = new Size(0x3b, 0x15);
            this.fenvitoLabel4.TabIndex = 0x23;
            this.fenvitoLabel4.Text = "gültig von";
            this.fenvitoLabel4.TextAlign = ContentAlignment.MiddleLeft;
            this.ucBearbeiter.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ucBearbeiter.Location = new Point(0x5c, 70);
            this.ucBearbeiter.Name = "ucBearbeiter";
            this.ucBearbeiter.Protected = true;
            this.ucBearbeiter.Size = new Size(0x188, 0x18);
            this.ucBearbeiter.TabIndex = 4;
            this.ucBearbeiter.TabStop = false;
            this.fenvitoLabel12.Location = new Point(8, 70);
            this.fenvitoLabel12.Name = "fenvitoLabel12";
            this.fenvitoLabel12.Size = new Size(0x40, 0x15);
            this.fenvitoLabel12.TabIndex = 0x21;
            this.fenvitoLabel12.Text = "Bearbeiter";
            this.fenvitoLabel12.TextAlign = ContentAlignment.MiddleLeft;
            this.fenvitoLabel2.Location = new Point(8, 0x2a);
            this.fenvitoLabel2.Name = "fenvitoLabel2";
            this.fenvitoLabel2.Size = new Size(0x4e, 0x15);
            this.fenvitoLabel2.TabIndex = 20;
            this.fenvitoLabel2.Text = "Bezeichnung";
            this.fenvitoLabel2.TextAlign = ContentAlignment.MiddleLeft;
            this.tbBezeichnung.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbBezeichnung.Location = new Point(0x5c, 0x2a);
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Size = new Size(0x188, 0x15);
            this.tbBezeichnung.TabIndex = 3;
            this.zdtGeändertAm.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.zdtGeändertAm.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            this.zdtGeändertAm.Location = new Point(0x23b, 0x2a);
            this.zdtGeändertAm.MaxDate = new DateTime(0x270f, 1, 1, 0, 0, 0, 0);
            this.zdtGeändertAm.MinDate = new DateTime(0x76c, 1, 1, 0, 0, 0, 0);
            this.zdtGeändertAm.Name = "zdtGeändertAm";
            this.zdtGeändertAm.Protected = true;
            this.zdtGeändertAm.Size = new Size(0x56, 0x15);
            this.zdtGeändertAm.TabIndex = 8;
            this.zdtGeändertAm.TabStop = false;
            this.fenvitoLabel7.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.fenvitoLabel7.Location = new Point(0x1eb, 0x2a);
            this.fenvitoLabel7.Name = "fenvitoLabel7";
            this.fenvitoLabel7.Size = new Size(0x4d, 0x15);
            this.fenvitoLabel7.TabIndex = 0x10;
            this.fenvitoLabel7.Text = "geändert am";
            this.fenvitoLabel7.TextAlign = ContentAlignment.MiddleLeft;
            this.zdtAngelegtAm.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.zdtAngelegtAm.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            this.zdtAngelegtAm.Location = new Point(0x23b, 0x10);
            this.zdtAngelegtAm.MaxDate = new DateTime(0x270f, 1, 1, 0, 0, 0, 0);
            this.zdtAngelegtAm.MinDate = new DateTime(0x76c, 1, 1, 0, 0, 0, 0);
            this.zdtAngelegtAm.Name = "zdtAngelegtAm";
            this.zdtAngelegtAm.Protected = true;
            this.zdtAngelegtAm.Size = new Size(0x56, 0x15);
            this.zdtAngelegtAm.TabIndex = 7;
            this.zdtAngelegtAm.TabStop = false;
            this.fenvitoLabel6.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.fenvitoLabel6.Location = new Point(0x1eb, 0x10);
            this.fenvitoLabel6.Name = "fenvitoLabel6";
            this.fenvitoLabel6.Size = new Size(0x4c, 0x15);
            this.fenvitoLabel6.TabIndex = 14;
            this.fenvitoLabel6.Text = "angelegt am";
            this.fenvitoLabel6.TextAlign = ContentAlignment.MiddleLeft;
            this.cobStatus.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cobStatus.FormattingEnabled = true;
            this.cobStatus.Location = new Point(0xd3, 0x10);
            this.cobStatus.Name = "cobStatus";
            this.cobStatus.Size = new Size(0x7a, 0x17);
            this.cobStatus.TabIndex = 1;
            this.fenvitoLabel5.Location = new Point(0xa5, 0x10);
            this.fenvitoLabel5.Name = "fenvitoLabel5";
            this.fenvitoLabel5.Size = new Size(0x2a, 0x15);
            this.fenvitoLabel5.TabIndex = 10;
            this.fenvitoLabel5.Text = "Status";
            this.fenvitoLabel5.TextAlign = ContentAlignment.MiddleLeft;
            this.tbNummer.Location = new Point(0x5c, 0x10);
            this.tbNummer.Name = "tbNummer";
            this.tbNummer.Size = new Size(0x42, 0x15);
            this.tbNummer.TabIndex = 0;
            this.fenvitoLabel1.Location = new Point(8, 0x10);
            this.fenvitoLabel1.Name = "fenvitoLabel1";
            this.fenvitoLabel1.Size = new Size(0x38, 0x15);
            this.fenvitoLabel1.TabIndex = 4;
            this.fenvitoLabel1.Text = "Nummer";
            this.fenvitoLabel1.TextAlign = ContentAlignment.MiddleLeft;
            this.tpPrüfling.Controls.Add(this.groupBox3);
            this.tpPrüfling.Location = new Point(4, 0x18);
            this.tpPrüfling.Name = "tpPrüfling";
            this.tpPrüfling.Size = new Size(0x3a5, 0x88);
            this.tpPrüfling.TabIndex = 1;
            this.tpPrüfling.Text = "Prüfling";
            this.tpPrüfling.UseVisualStyleBackColor = true;
            this.groupBox3.Controls.Add(this.tbZeichnungsnummer);
            this.groupBox3.Controls.Add(this.fenvitoLabel13);
            this.groupBox3.Controls.Add(this.ucArbeitsgang);
            this.groupBox3.Controls.Add(this.ucArtikel);
            this.groupBox3.Controls.Add(this.ucPrüfmittel);
            this.groupBox3.Controls.Add(this.fenvitoLabel19);
            this.groupBox3.Controls.Add(this.tbPpmRate);
            this.groupBox3.Controls.Add(this.fenvitoLabel18);
            this.groupBox3.Controls.Add(this.fenvitoLabel14);
            this.groupBox3.Controls.Add(this.ucPrüfplan);
            this.groupBox3.Location = new Point(2, 0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(0x298, 0x88);
            this.groupBox3.TabIndex = 0x41;
            this.groupBox3.TabStop = false;
            this.tbZeichnungsnummer.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbZeichnungsnummer.BackColor = Color.Beige;
            this.tbZeichnungsnummer.ForeColor = SystemColors.ControlText;
            this.tbZeichnungsnummer.Location = new Point(0x60, 0x48);
            this.tbZeichnungsnummer.Name = "tbZeichnungsnummer";
            this.tbZeichnungsnummer.Protected = true;
            this.tbZeichnungsnummer.ReadOnly = true;
            this.tbZeichnungsnummer.Size = new Size(0x142, 0x15);
            this.tbZeichnungsnummer.TabIndex = 13;
            this.tbZeichnungsnummer.TabStop = false;
            this.fenvitoLabel13.Location = new Point(8, 0x48);
            this.fenvitoLabel13.Name = "fenvitoLabel13";
            this.fenvitoLabel13.Size = new Size(0x42, 0x15);
            this.fenvitoLabel13.TabIndex = 0x44;
            this.fenvitoLabel13.Text = "Zeichn. Nr.";
            this.fenvitoLabel13.TextAlign = ContentAlignment.MiddleLeft;
            this.ucArbeitsgang.Arbeitsgang = null;
            this.ucArbeitsgang.ArbeitsgangNummer = "";
            this.ucArbeitsgang.Location = new Point(0x60, 0x10);
            this.ucArbeitsgang.Name = "ucArbeitsgang";
            this.ucArbeitsgang.Size = new Size(0x142, 0x15);
            this.ucArbeitsgang.TabIndex = 11;
            this.ucArbeitsgang.Validating += new CancelEventHandler(this.ucArbeitsgang_Validating);
            this.ucArtikel.Artikel = null;
            this.ucArtikel.ArtikelNummer = "";
            this.ucArtikel.ArtikelValidieren = true;
            this.ucArtikel.Location = new Point(0x60, 0x10);
            this.ucArtikel.Name = "ucArtikel";
            this.ucArtikel.Size = new Size(0x142, 0x15);
            this.ucArtikel.TabIndex = 0x42;
            this.ucArtikel.Validating += new CancelEventHandler(this.ucArtikel_Validating);
            this.ucPrüfmittel.Location = new Point(0x60, 0x10);
            this.ucPrüfmittel.Name = "ucPrüfmittel";
            this.ucPrüfmittel.Prüfmittel = null;
            this.ucPrüfmittel.Size = new Size(0x142, 0x15);
            this.ucPrüfmittel.TabIndex = 0x41;
            this.ucPrüfmittel.Validating += new CancelEventHandler(this.ucPrüfmittel_Validating);
            this.fenvitoLabel19.Location = new Point(8, 0x10);
            this.fenvitoLabel19.Name = "fenvitoLabel19";
            this.fenvitoLabel19.Size = new Size(0x31, 0x15);
            this.fenvitoLabel19.TabIndex = 0x3b;
            this.fenvitoLabel19.Text = "Prüfling";
            this.fenvitoLabel19.TextAlign = ContentAlignment.MiddleLeft;
            this.tbPpmRate.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbPpmRate.Location = new Point(0x60, 100);
            this.tbPpmRate.MaxLength = 11;
            this.tbPpmRate.Name = "tbPpmRate";
            this.tbPpmRate.Size = new Size(0x33, 0x15);
            this.tbPpmRate.TabIndex = 14;
            this.fenvitoLabel18.Location = new Point(8, 0x2c);
            this.fenvitoLabel18.Name = "fenvitoLabel18";
            this.fenvitoLabel18.Size = new Size(0x35, 0x15);
            this.fenvitoLabel18.TabIndex = 60;
            this.fenvitoLabel18.Text = "Prüfplan";
            this.fenvitoLabel18.TextAlign = ContentAlignment.MiddleLeft;
            this.fenvitoLabel14.Location = new Point(8, 100);
            this.fenvitoLabel14.Name = "fenvitoLabel14";
            this.fenvitoLabel14.Size = new Size(0x53, 0x15);
            this.fenvitoLabel14.TabIndex = 0x3f;
            this.fenvitoLabel14.Text = "zul. ppm-Rate";
            this.fenvitoLabel14.TextAlign = ContentAlignment.MiddleLeft;
            this.ucPrüfplan.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ucPrüfplan.Location = new Point(0x60, 0x2c);
            this.ucPrüfplan.Name = "ucPrüfplan";
            this.ucPrüfplan.Prüfplan = null;
            this.ucPrüfplan.Size = new Size(0x142, 0x15);
            this.ucPrüfplan.TabIndex = 12;
            this.ucPrüfplan.Validating += new CancelEventHandler(this.ucPrüfplan_Validating);
            this.tabPage4.Controls.Add(this.groupBox4);
            this.tabPage4.Location = new Point(4, 0x18);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new Size(0x3a5, 0x88);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Positionen";
            this.tabPage4.UseVisualStyleBackColor = true;
            this.groupBox4.Controls.Add(this.dtbSpUmfang);
            this.groupBox4.Controls.Add(this.fenvitoLabel3);
            this.groupBox4.Controls.Add(this.ucPrüfort);
            this.groupBox4.Controls.Add(this.fenvitoLabel8);
            this.groupBox4.Location = new Point(2, 0);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(0x298, 0x88);
            this.groupBox4.TabIndex = 0;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Einstellungen für alle Positionen";
            this.dtbSpUmfang.Location = new Point(0x60, 0x2c);
            DecimalTextBox ctl = this.dtbSpUmfang;
            int[] bits = new int[4];
            bits[0] = 100;
            ctl.MaxValue = new decimal(bits);
            this.dtbSpUmfang.MinValue = new decimal(new int[4]);
            this.dtbSpUmfang.Name = "dtbSpUmfang";
            this.dtbSpUmfang.Size = new Size(0x3d, 0x15);
            this.dtbSpUmfang.TabIndex = 0x10;
            DecimalTextBox valueBox = this.dtbSpUmfang;
            int[] valueBits = new int[4];
            valueBits[3] = 0x20000;
            valueBox.Value = new decimal(valueBits);
            this.dtbSpUmfang.TextChanged += new EventHandler(this.dtbSpUmfang_TextChanged);
            this.dtbSpUmfang.Validating += new CancelEventHandler(this.dtbSpUmfang_Validating);
            this.fenvitoLabel3.Location = new Point(8, 0x2c);
            this.fenvitoLabel3.Name = "fenvitoLabel3";
            this.fenvitoLabel3.Size = new Size(0x55, 0x15);
            this.fenvitoLabel3.TabIndex = 0x3d;
            this.fenvitoLabel3.Text = "Prüfumfang %";
            this.fenvitoLabel3.TextAlign = ContentAlignment.MiddleLeft;
            this.ucPrüfort.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ucPrüfort.Arbeitsplatz = null;
            this.ucPrüfort.ArbeitsplatzNummer = "";
            this.ucPrüfort.Location = new Point(0x60, 0x10);
            this.ucPrüfort.Name = "ucPrüfort";
            this.ucPrüfort.Size = new Size(0xc0, 0x15);
            this.ucPrüfort.TabIndex = 15;
            this.ucPrüfort.ContentChanged += new EventHandler(this.ucPrüfort_ContentChanged);
            this.ucPrüfort.Validating += new CancelEventHandler(this.ucPrüfort_Validating);
            this.fenvitoLabel8.Location = new Point(8, 0x10);
            this.fenvitoLabel8.Name = "fenvitoLabel8";
            this.fenvitoLabel8.Size = new Size(0x2b, 0x15);
            this.fenvitoLabel8.TabIndex = 0x20;
            this.fenvitoLabel8.Text = "Prüfort";
            this.fenvitoLabel8.TextAlign = ContentAlignment.MiddleLeft;
            this.tabPage3.Controls.Add(this.fenvitoPanel1);
            this.tabPage3.Controls.Add(this.fenvitoSplitter1);
            this.tabPage3.Controls.Add(this.docControl);
            this.tabPage3.Location = new Point(4, 0x18);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new Size(0x3a5, 0x88);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Dokumente";
            this.tabPage3.UseVisualStyleBackColor = true;
            this.fenvitoPanel1.Controls.Add(this.groupBox2);
            this.fenvitoPanel1.Dock = DockStyle.Fill;
            this.fenvitoPanel1.Location = new Point(0x185, 0);
            this.fenvitoPanel1.Name = "fenvitoPanel1";
            this.fenvitoPanel1.Size = new Size(0x220, 0x88);
            this.fenvitoPanel1.TabIndex = 7;
            this.groupBox2.Controls.Add(this.tabSprachenKurztext);
            this.groupBox2.Dock = DockStyle.Fill;
            this.groupBox2.Location = new Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(0x220, 0x88);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Kurztext";
            this.tabSprachenKurztext.Appearance = TabAppearance.FlatButtons;
            this.tabSprachenKurztext.ControlGuid = new Guid("09409dc3-19f7-430f-863a-f90050adfdba");
            this.tabSprachenKurztext.Dock = DockStyle.Fill;
            this.tabSprachenKurztext.ItemSize = new Size(0x34, 0x12);
            this.tabSprachenKurztext.Location = new Point(3, 0x11);
            this.tabSprachenKurztext.MehrsprachenText = null;
            this.tabSprachenKurztext.Name = "tabSprachenKurztext";
            this.tabSprachenKurztext.Protected = true;
            this.tabSprachenKurztext.SelectedIndex = 0;
            this.tabSprachenKurztext.Size = new Size(0x21a, 0x74);
            this.tabSprachenKurztext.TabIndex = 0x12;
            this.tabSprachenKurztext.Text = "MehrsprachenTextTab";
            this.tabSprachenKurztext.User = null;
            this.fenvitoSplitter1.Location = new Point(0x171, 0);
            this.fenvitoSplitter1.MinExtra = 50;
            this.fenvitoSplitter1.MinSize = 50;
            this.fenvitoSplitter1.Name = "fenvitoSplitter1";
            this.fenvitoSplitter1.Size = new Size(20, 0x88);
            this.fenvitoSplitter1.TabIndex = 20;
            this.fenvitoSplitter1.TabStop = false;
            this.docControl.DocDataTable = null;
            this.docControl.Dock = DockStyle.Left;
            this.docControl.HalfProtected = false;
            this.docControl.Location = new Point(0, 0);
            this.docControl.Name = "docControl";
            this.docControl.Protected = false;
            this.docControl.Size = new Size(0x171, 0x88);
            this.docControl.TabIndex = 0x11;
            this.imageList2.ImageStream = (ImageListStreamer) manager.GetObject("imageList2.ImageStream");
            this.imageList2.TransparentColor = Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "");
            this.imageList2.Images.SetKeyName(1, "");
            this.imageList2.Images.SetKeyName(2, "");
            this.lvPrüfanweisungen.AllowColumnReorder = true;
            this.lvPrüfanweisungen.AllowDrop = true;
            this.lvPrüfanweisungen.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvPrüfanweisungen.BackColor = SystemColors.Window;
            this.lvPrüfanweisungen.ForeColor = SystemColors.ControlText;
            this.lvPrüfanweisungen.FullRowSelect = true;
            this.lvPrüfanweisungen.GridLines = true;
            this.lvPrüfanweisungen.HideSelection = false;
            this.lvPrüfanweisungen.Location = new Point(4, 0xde);
            this.lvPrüfanweisungen.MultiSelect = true;
            this.lvPrüfanweisungen.Name = "lvPrüfanweisungen";
            this.lvPrüfanweisungen.Protected = false;
            this.lvPrüfanweisungen.Size = new Size(0x3a5, 0x13c);
            this.lvPrüfanweisungen.TabIndex = 0x13;
            this.lvPrüfanweisungen.UseCompatibleStateImageBehavior = false;
            this.lvPrüfanweisungen.View = View.Details;
            this.lvPrüfanweisungen.SelectedIndexChanged += new EventHandler(this.lvPrüfanweisungen_SelectedIndexChanged);
            this.lvPrüfanweisungen.ItemActivate += new EventHandler(this.lvPrüfanweisungen_ItemActivate);
            base.AutoScaleDimensions = new SizeF(7f, 15f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x3ad, 0x21e);
            base.Controls.Add(this.lvPrüfanweisungen);
            base.Controls.Add(this.tcPrüfauftragEdit);
            base.Name = "PrüfauftragEditForm";
            this.Text = "PrüfauftragEditForm";
            base.Controls.SetChildIndex(this.buErweitern, 0);
            base.Controls.SetChildIndex(this.buOK, 0);
            base.Controls.SetChildIndex(this.buAbbrechen, 0);
            base.Controls.SetChildIndex(this.toolBar, 0);
            base.Controls.SetChildIndex(this.tcPrüfauftragEdit, 0);
            base.Controls.SetChildIndex(this.lvPrüfanweisungen, 0);
            this.tcPrüfauftragEdit.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tpPrüfling.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.fenvitoPanel1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void lvPrüfanweisungen_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.lvPrüfanweisungen.SelectedItems.Count > 0)
            {
                // When several rows are selected, the first one becomes the current instruction.
                this.aktPrüfanweisung = (Prüfanweisung) this.lvPrüfanweisungen.SelectedItems[0].Tag;
            }
            else
            {
                // An empty selection, such as the one after a refill, clears the current
                // instruction and disables the dependent buttons.
                this.aktPrüfanweisung = null;
            }
            this.UpdateButtons();
        }

        private void lvPrüfanweisungen_ItemActivate(object sender, EventArgs e)
        {
            // Activating a row opens the editor only while the edit button is enabled, so it
            // follows the same rule as the toolbar.
            if ((this.lvPrüfanweisungen.SelectedItems.Count > 0) && this.buBearbeiten.Enabled)
            {
                this.Bearbeiten();
            }
        }

        private void tbPpmRate_Validating(object sender, CancelEventArgs e)
        {
            if (!this.isLoading && (this.tbPpmRate.Text == ""))
            {
                this.tbPpmRate.Text = "0";
            }
        }

        private void cobTyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.isLoading)
            {
                // The type is stored at once so the matching Prüfling picker appears before
                // saving.
                this.aktPrüfauftrag.Typ = (PrüfauftragTyp) Enum.Parse(typeof(PrüfauftragTyp), (string) this.cobTyp.SelectedItem);
                this.UpdatePrüflingPicker();
            }
        }

        private void ucPrüfplan_Validating(object sender, CancelEventArgs e)
        {
            if (!(this.isLoading || this.isClosing))
            {
                if (this.ucPrüfplan.Prüfplan != null)
                {
                    // A plan is applied only when its ID differs from oldPrüfplanID. Validating
                    // the same plan again therefore does not append its instructions a second
                    // time.
                    if (this.ucPrüfplan.Prüfplan.ID != this.oldPrüfplanID)
                    {
                        // DatenAusDialog first copies the mask into the order. Because of this,
                        // the MaskenLaden call below shows the user's unsaved edits again instead
                        // of overwriting them with the old values, and the Prüfling comes from the
                        // current picker.
                        this.DatenAusDialog();
                        if (this.aktPrüfauftrag.Prüfling != null)
                        {
                            this.aktPrüfauftrag.Prüfling.PrüfplanID = this.ucPrüfplan.Prüfplan.ID;
                            this.SetModified((IDatensatz) this.aktPrüfauftrag.Prüfling);
                        }
                        // The picked plan's instructions are appended to the order's own Prüfplan;
                        // nothing is replaced. Instructions already in the list stay, and clearing
                        // the plan later does not remove them.
                        this.aktPrüfauftrag.Prüfplan.AddAnweisungen(this.ucPrüfplan.Prüfplan.Anweisungen);
                        // The picked plan's rate replaces whatever DatenAusDialog just wrote. If
                        // the ppm box showed 500 and the picked plan has 200, the order's plan
                        // ends at 200, and the reload shows 200.
                        this.aktPrüfauftrag.Prüfplan.PpmRate = this.ucPrüfplan.Prüfplan.PpmRate;
                        this.SetModified(this.aktPrüfauftrag.Prüfplan);
                        this.lvPrüfanweisungen.FillListView(this.aktPrüfauftrag.Prüfplan);
                        // MaskenLaden rereads the mask from the order and resets oldPrüfplanID
                        // from the Prüfling. The picked ID is therefore written back after it.
                        this.MaskenLaden();
                        this.oldPrüfplanID = this.ucPrüfplan.Prüfplan.ID;
                    }
                }
                else
                {
                    // A cleared picker sets PrüfplanID to 0, which MaskenLaden treats as no plan.
                    // Setting oldPrüfplanID to 0 as well makes any plan picked afterwards count as
                    // new, even the one just cleared, so its instructions are appended.
                    if (this.aktPrüfauftrag.Prüfling != null)
                    {
                        this.aktPrüfauftrag.Prüfling.PrüfplanID = 0;
                        this.SetModified((IDatensatz) this.aktPrüfauftrag.Prüfling);
                    }
                    this.oldPrüfplanID = 0;
                }
            }
        }

        private void ucArtikel_Validating(object sender, CancelEventArgs e)
        {
            if (!(this.isLoading || this.isClosing))
            {
                // The Prüfling is replaced even when the article did not change. With no article
                // it becomes null, and the plan picker is cleared without changing the PrüfplanID
                // of the previous article.
                this.aktPrüfauftrag.Prüfling = this.ucArtikel.Artikel;
                if (this.aktPrüfauftrag.Prüfling != null)
                {
                    if (this.aktPrüfauftrag.Prüfling.PrüfplanID != 0)
                    {
                        this.ucPrüfplan.Prüfplan = new Prüfplan(this.aktPrüfauftrag.Prüfling.PrüfplanID);
                        // The handler is called directly with null arguments, and it reads neither
                        // sender nor e. This pulls in the article's plan instructions at once.
                        // When the article has no plan (ID 0), the plan picker keeps whatever plan
                        // it showed before.
                        this.ucPrüfplan_Validating(null, null);
                    }
                }
                else
                {
                    this.ucPrüfplan.Prüfplan = null;
                }
            }
        }

        /// <summary>
        /// These three handlers let the list's context menu and the Neu drop-down run the toolbar
        /// actions. Each one ignores its arguments.
        /// </summary>
        private void MiNeu_Click(object sender, EventArgs args)
        {
            this.Neu();
        }

        private void MiLöschen_Click(object sender, EventArgs args)
        {
            this.Löschen();
        }

        private void MiPrüfen_Click(object sender, EventArgs args)
        {
            this.Prüfen();
        }

        private void ucArbeitsgang_Validating(object sender, CancelEventArgs e)
        {
        }

        private void ucPrüfmittel_Validating(object sender, CancelEventArgs e)
        {
            if (!(this.isLoading || this.isClosing))
            {
                if (this.ucPrüfmittel.Prüfmittel != null)
                {
                    // A chosen device replaces the Prüfling at once. A device without a plan (ID
                    // 0) leaves the plan picker as it was.
                    this.aktPrüfauftrag.Prüfling = this.ucPrüfmittel.Prüfmittel;
                    int prüfplanID = this.aktPrüfauftrag.Prüfling.PrüfplanID;
                    if (prüfplanID != 0)
                    {
                        this.ucPrüfplan.Prüfplan = new Prüfplan(prüfplanID);
                        // This is the same direct call as for an article. A measuring device that
                        // has a plan gets its instructions appended at once.
                        this.ucPrüfplan_Validating(null, null);
                    }
                }
                else
                {
                    // Only the Prüfling is cleared. The plan picker and any instructions already
                    // taken over stay.
                    this.aktPrüfauftrag.Prüfling = null;
                }
            }
        }

        private void zdtGültigBis_Validating(object sender, CancelEventArgs e)
        {
            if (!(this.isLoading || this.isClosing))
            {
                // If the end date is yesterday by the database clock, the status combo switches to
                // Überfällig. Today's date leaves it, because the comparison is strictly greater.
                // Only the combo changes here; the order gets the status through DatenAusDialog.
                DateTime dateTime = this.dbConn.GetDateTime();
                // The date part is compared against the database clock, not the local one. A past
                // end date sets the status to Überfällig, but a later date never resets it.
                if (dateTime.Date > this.zdtGültigBis.Value.Date)
                {
                    this.cobStatus.SelectedItem = Enum.GetName(typeof(PrüfauftragStatus), PrüfauftragStatus.Überfällig);
                }
            }
        }

        private void dtbSpUmfang_Validating(object sender, CancelEventArgs e)
        {
            if ((!this.isLoading && !this.isClosing) && this.prüfumfangChanged)
            {
                // Yes writes the value to every listed instruction and refills the list. Either
                // answer clears the flag, so the question comes once per edit.
                if (MessageBox.Show(Sprachtools.Translate("Wollen Sie den Prüfumfang für alle Positionen übernehmen?", new object[0]), Sprachtools.Translate("Achtung", new object[0]), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    this.UpdateSpUmfangAnweisungen();
                    this.lvPrüfanweisungen.FillListView(this.aktPrüfauftrag.Prüfplan);
                }
                this.prüfumfangChanged = false;
                // The lock keeps the reset to 0 from counting as a user edit in TextChanged.
                // Without it, prüfumfangChanged would be set again and the plan marked modified.
                this.dtbUmfangTextChangedSperre = true;
                // The field only feeds the bulk update and is reset after every prompt, whether
                // the answer was Yes or No. The percentage itself is kept on each instruction.
                this.dtbSpUmfang.Value = 0M;
                this.dtbUmfangTextChangedSperre = false;
            }
        }

        private void ucPrüfort_Validating(object sender, CancelEventArgs e)
        {
            if ((!this.isLoading && !this.isClosing) && this.prüfortChanged)
            {
                if (MessageBox.Show(Sprachtools.Translate("Wollen Sie den Prüfort für alle Positionen übernehmen?", new object[0]), Sprachtools.Translate("Achtung", new object[0]), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Yes writes the picked location to every listed instruction and refills the
                    // list so the rows show it.
                    this.UpdatePrüfortAnweisungen();
                    this.lvPrüfanweisungen.FillListView(this.aktPrüfauftrag.Prüfplan);
                }
                // Unlike the scope field, the chosen location stays in the picker after the
                // prompt.
                this.prüfortChanged = false;
            }
        }

        private void dtbSpUmfang_TextChanged(object sender, EventArgs e)
        {
            // The initial 0.00 is assigned in InitializeComponent before this handler is attached,
            // so it never counts as an edit.
            if (!this.dtbUmfangTextChangedSperre)
            {
                // This flags the scope as changed, so leaving the field asks whether to apply it
                // to all instructions.
                this.prüfumfangChanged = true;
                this.SetModified(this.aktPrüfauftrag.Prüfplan);
                this.UpdateButtons();
            }
        }

        private void ucPrüfort_ContentChanged(object sender, EventArgs e)
        {
            // This sets the same kind of flag for the location, and ucPrüfort_Validating asks on
            // leave.
            this.prüfortChanged = true;
            // Unlike the scope field, this handler has no lock. In this form ucPrüfort is set only
            // before the handler is attached, so only user input reaches it.
            this.SetModified(this.aktPrüfauftrag.Prüfplan);
        }
    }
}
