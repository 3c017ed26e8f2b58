/*
 * Edits one inspection plan and its list of inspection instructions. The constructor builds the
 * toolbar drop-downs, fills the controls through MaskenLaden and only then hooks up the change
 * handlers. User edits go through ModifiedHandler or the scope and location handlers, which mark
 * the plan modified and let UpdateButtons enable saving. Speichern copies the control values back
 * through DatenAusDialog, saves the plan and reloads the controls. Instructions are added, edited,
 * removed or taken over from another plan or order on the plan object itself, and each time the
 * list view is refilled from the plan. Closing the window ends edit mode on the plan.
 */
namespace QMModul.OBRAVO {

  using System;
  using System.Data;
  using System.Drawing;
  using System.ComponentModel;
  using System.Windows.Forms;

  using QMModul.FMEA;
  using WindowsControlLibrary;
  using WindowsControlLibrary.Data;
  using Fenvito.Globalization;
  using Benutzerverwaltung;
  using Unternehmensstruktur;
  using Fenvito.Data;
  using CallaTia;
  using WaWi;
  using Formular;

  public class PrüfplanEditFormular : FenvitoBaseForm {

    /// <summary>
    /// The plan passed to the constructor. Most members use it without a null check, so the form
    /// needs a real plan.
    /// </summary>
    private Prüfplan aktPrüfplan;
    /// <summary>
    /// Instruction behind the first selected row, or null when nothing is selected. Edit and delete
    /// are enabled only while it is set.
    /// </summary>
    private Prüfanweisung aktPrüfanweisung;
    private bool speichert;
    /// <summary>
    /// Set when the user types in the scope box, and cleared by its Validating handler once the
    /// question has been asked.
    /// </summary>
    private bool prüfumfangChanged;
    /// <summary>
    /// Set by the location picker's ContentChanged, and cleared by its Validating handler after the
    /// question.
    /// </summary>
    private bool prüfortChanged;
    /// <summary>
    /// True only while code resets the scope box, so that TextChanged does not treat the reset as a
    /// user edit.
    /// </summary>
    private bool dtbUmfangTextChangedSperre;
    /// <summary>
    /// Drop-down for the base form's new button. Its Prüfanweisung entry and the list view's own
    /// new item both lead to Neu.
    /// </summary>
    private ContextMenu cmBuNeu;
    private MenuItem miPrüfanweisung;
    private MenuItem miText;
    /// <summary>
    /// Added to the toolbar in the constructor. OnToolbarButtonClick opens its menu, and the two
    /// items take over positions from another plan or from an order.
    /// </summary>
    private ToolBarButton buÜbernehmen;
    private ContextMenu übernehmenDropDownMenü;
    private MenuItem miAusPlanÜbernehmen;
    private MenuItem miAusAuftragÜbernehmen;
    private System.ComponentModel.IContainer components;
    private WindowsControlLibrary.FenvitoTabControl tcPrüfplanEdit;
    private System.Windows.Forms.TabPage tbStammdaten;
    private System.Windows.Forms.GroupBox groupBox1;
    private WindowsControlLibrary.FenvitoTextBox tbNummer;
    private WindowsControlLibrary.FenvitoLabel fenvitoLabel1;
    private WindowsControlLibrary.FenvitoComboBox cobStatus;
    private WindowsControlLibrary.FenvitoLabel fenvitoLabel5;
    private WindowsControlLibrary.FenvitoDatePicker zdtGeändertAm;
    private WindowsControlLibrary.FenvitoLabel fenvitoLabel7;
    private WindowsControlLibrary.FenvitoDatePicker zdtAngelegtAm;
    private WindowsControlLibrary.FenvitoLabel fenvitoLabel6;
    private WindowsControlLibrary.FenvitoTextBox tbBezeichnung;
    private WindowsControlLibrary.FenvitoLabel fenvitoLabel2;
    private WindowsControlLibrary.FenvitoDatePicker zdtGültigVon;
    private WindowsControlLibrary.FenvitoLabel fenvitoLabel10;
    private WindowsControlLibrary.FenvitoLabel fenvitoLabel4;
    private Benutzerverwaltung.UserPicker ucBearbeiter;
    private WindowsControlLibrary.FenvitoLabel fenvitoLabel12;
    private WindowsControlLibrary.FenvitoDatePicker zdtGültigBis;
    private WindowsControlLibrary.FenvitoTextBox tbVersion;
    private WindowsControlLibrary.FenvitoLabel fenvitoLabel11;
    private QMModul.OBRAVO.PrüfanweisungListView lvPrüfanweisungen;
    private WindowsControlLibrary.FenvitoTextBox tbPpmRate;
    private WindowsControlLibrary.FenvitoLabel fenvitoLabel14;
    private System.Windows.Forms.TabPage tbDokumente;
    private System.Windows.Forms.GroupBox groupBox2;
    private WindowsControlLibrary.MehrsprachenTextTab tabSprachenKurztext;
    private WindowsControlLibrary.FenvitoSplitter fenvitoSplitter1;
    private WindowsControlLibrary.SpecialControls.DocControl docControl;
    private System.Windows.Forms.TabPage tbPositionen;
    private System.Windows.Forms.GroupBox groupBox4;
    private DecimalTextBox dtbSpUmfang;
    private WindowsControlLibrary.FenvitoLabel fenvitoLabel3;
    private Unternehmensstruktur.ArbeitsplatzPicker ucPrüfort;
    private WindowsControlLibrary.FenvitoLabel fenvitoLabel8;
    private System.Windows.Forms.ImageList imageList2;


    public PrüfplanEditFormular(Prüfplan prüfPlan) : base(LizenzTyp.WaWi_QMS, "") {
      InitializeComponent();
      InitFenvitoBaseClass(null, tcPrüfplanEdit, false);

      // Context Menü für BuNeu initialisieren
      cmBuNeu = new ContextMenu();
      // The Prüfanweisung entry and the list view's new item share MiNeu_Click, so both open the
      // same add loop.
      miPrüfanweisung = new MenuItem(Sprachtools.Translate("Prüfanweisung"));
      miPrüfanweisung.Click += this.MiNeu_Click;
      cmBuNeu.MenuItems.Add(miPrüfanweisung);
      miText = new MenuItem(Sprachtools.Translate("Text"));
      cmBuNeu.MenuItems.Add(miText);
      buNeu.Style = ToolBarButtonStyle.DropDownButton;
      buNeu.DropDownMenu = cmBuNeu;

      // ContextMenü für Button Übernehmen initialisieren
      übernehmenDropDownMenü = new ContextMenu();
      miAusPlanÜbernehmen = new MenuItem(Sprachtools.Translate("Aus Prüfplan"));
      miAusAuftragÜbernehmen = new MenuItem(Sprachtools.Translate("Aus Prüfauftrag"));
      übernehmenDropDownMenü.MenuItems.Add(miAusPlanÜbernehmen);
      übernehmenDropDownMenü.MenuItems.Add(miAusAuftragÜbernehmen);
      buÜbernehmen = new ToolBarButton("Übernehmen");
      buÜbernehmen.ToolTipText = Sprachtools.Translate("Positionen aus einem Prüfplan oder einem Prüfauftrag übernehmen.");
      // The image at index 1 of imageList2 is added to the base form's image list, and the index
      // it returns is given to the button.
      buÜbernehmen.ImageIndex = base.AddImageToImageList(imageList2.Images[1]);
      buÜbernehmen.Style = ToolBarButtonStyle.DropDownButton;
      buÜbernehmen.DropDownMenu = übernehmenDropDownMenü;
      miAusPlanÜbernehmen.Click += miAusPlanÜbernehmen_Click;
      miAusAuftragÜbernehmen.Click += miAusAuftragÜbernehmen_Click;
      // Index 2 places this button third in the toolbar created by the base form.
      this.toolBar.Buttons.Insert(2, buÜbernehmen);

      this.aktPrüfplan = prüfPlan;
      this.speichert = false;
      // The caption reads the plan's number, so a null plan already fails here.
      this.Text = Sprachtools.Translate("Prüfplan ") + aktPrüfplan.Nummer;

      // Input Lists mit Einträgen füllen
      cobStatus.Items.AddRange(Enum.GetNames(typeof(PrüfplanStatus)));
      // Default rate until MaskenLaden loads the plan's own value.
      tbPpmRate.Text = "0";

      // Ereignishandler registrieren
      lvPrüfanweisungen.MiNeu.Click += this.MiNeu_Click;
      lvPrüfanweisungen.MiLöschen.Click += this.MiLöschen_Click;
      // Maske initialisieren
      buVerwerfen.Visible = false;
      // Controls are filled before RegisterModifiedHandler runs, so the first load never reaches
      // ModifiedHandler. UpdateButtons then shows the plan's initial modified state.
      MaskenLaden();
      RegisterModifiedHandler();
      UpdateButtons();
    }


    // *********** Datenanzeige **************************
    // Formular-Controls mit den Objektdaten laden


    protected override void MaskenLaden() {
      // With no plan, the controls keep their designer defaults.
      if (aktPrüfplan != null) {
        tbNummer.Text = aktPrüfplan.Nummer;
        tbBezeichnung.Text = aktPrüfplan.Bezeichnung;
        tbVersion.Text = aktPrüfplan.Version.ToString();
        cobStatus.SelectedItem = Enum.GetName(typeof(PrüfplanStatus), aktPrüfplan.Status);
        // The created and changed dates are cut to the date part. The validity dates are shown as
        // stored.
        zdtAngelegtAm.FenvitoValue = aktPrüfplan.AngelegtAm.Date;
        zdtGeändertAm.FenvitoValue = aktPrüfplan.GeändertAm.Date;
        zdtGültigVon.FenvitoValue = aktPrüfplan.GültigVon;
        zdtGültigBis.FenvitoValue = aktPrüfplan.GültigBis;
        ucBearbeiter.Mitarbeiter = aktPrüfplan.Bearbeiter;
        tbPpmRate.Text = aktPrüfplan.PpmRate.ToString();
        // The list is rebuilt from the plan's instructions, and each row's Tag holds its
        // Prüfanweisung.
        lvPrüfanweisungen.FillListView(aktPrüfplan);
        tbBezeichnung.Select();
      }
    }


    // *********** Buttons **************************
    
    private void Übernehmen() {
      // The drop-down opens just below the toolbar button, 3 pixels under its bottom edge.
      Point p = new Point(buÜbernehmen.Rectangle.X, buÜbernehmen.Rectangle.Y + buÜbernehmen.Rectangle.Height + 3);
      ((ContextMenu)buÜbernehmen.DropDownMenu).Show(this, p);
    }

    #region Input Control Event-Handling

    /// <summary>
    /// Delete is handled here as well as through the menu, while the instruction list has the
    /// focus. The key is still passed to the base class afterwards, so controls can also handle it.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
      if (keyData == Keys.Delete && lvPrüfanweisungen.Focused) {
        Löschen();
      }
      return base.ProcessCmdKey(ref msg, keyData);
    }


    /// <summary>
    /// Only the Übernehmen button is handled here. Every click, including that one, is still passed
    /// to the base form for its own buttons.
    /// </summary>
    protected override void OnToolbarButtonClick(System.Windows.Forms.ToolBarButtonClickEventArgs e) {
      if (e.Button == buÜbernehmen) {
        Übernehmen();
      }
      base.OnToolbarButtonClick(e);
    }

    /// <summary>
    /// Only these six controls mark the plan through ModifiedHandler. The scope box and the
    /// location picker mark it through their own handlers.
    /// </summary>
    private void RegisterModifiedHandler() {
      // Ereignishandler registrieren
      tbNummer.TextChanged += ModifiedHandler;
      tbBezeichnung.TextChanged += ModifiedHandler;
      tbPpmRate.TextChanged += ModifiedHandler;
      zdtGültigVon.ContentChanged += ModifiedHandler;
      zdtGültigBis.ContentChanged += ModifiedHandler;
      cobStatus.ContentChanged += ModifiedHandler;
    }
    private void ModifiedHandler(object sender, EventArgs args) {
      // Once the plan is marked modified, later events return early, so SetModified and
      // UpdateButtons run once per edit session. Events raised while loading or closing never mark
      // the plan.
      if ((aktPrüfplan == null) || (aktPrüfplan.Modified)) return;
      if ((!isLoading) && (!isClosing)) {
        aktPrüfplan.SetModified();
        UpdateButtons();
      }
    }

    /// <summary>
    /// Left empty on purpose, and the Verwerfen button is hidden in the constructor.
    /// </summary>
    protected override void Verwerfen() {
    }

    protected override void BearbeitenVerlassen(bool setprotected) {
      // The plan stays in edit mode after Speichern (its Save takes the lock again); the window
      // leaves the lock as it closes.
    }

    /// <summary>
    /// Ends edit mode on the plan however the form is closed. This assumes a plan was passed in,
    /// since aktPrüfplan is used here without a null check.
    /// </summary>
    protected override void OnClosed(EventArgs e) {
      aktPrüfplan.LeaveEditmode();
      base.OnClosed(e);
    }

    /// <summary>
    /// Called after selection changes, edits and saves, so that the button states follow the plan's
    /// Modified flag and the current instruction.
    /// </summary>
    protected override void UpdateButtons() {
      // Save is enabled only while the plan is modified. Edit and delete need a current
      // instruction.
      buSpeichern.Enabled = (aktPrüfplan.Modified);
      if (aktPrüfanweisung != null) {
        buBearbeiten.Enabled = true;
        buLöschen.Enabled = true;
        lvPrüfanweisungen.MiLöschen.Enabled = true;
      }
      else {
        buBearbeiten.Enabled = false;
        buLöschen.Enabled = false;
        lvPrüfanweisungen.MiLöschen.Enabled = false;
      }
    }

    /// <summary>
    /// A single dialog object is built for the plan and reused on every pass of the loop.
    /// </summary>
    protected override void Neu() {

      // Prüfanweisungen hinzufügen
      PrüfanweisungAddDlg dlgArt = new PrüfanweisungAddDlg(aktPrüfplan);
      DialogResult dr = DialogResult.Ignore;
      // The add dialog is shown again after each OK, so several instructions can be added in a
      // row. Only Cancel ends the loop, and every accepted instruction is added and shown at once.
      while (dr != DialogResult.Cancel) {
        dr = dlgArt.ShowNeuDialog();
        if (dr == DialogResult.OK) {
          aktPrüfplan.AddAnweisung(dlgArt.Anweisung);
          lvPrüfanweisungen.FillListView(aktPrüfplan);
          // The null arguments are fine here, since ModifiedHandler ignores sender and args. It
          // marks the plan only if it is not already modified.
          ModifiedHandler(null, null);
        }
      }
      dlgArt.Dispose();
    }
    protected override void Löschen() {
      string fragetext;
      // The text follows the selection count: two or more rows give the plural, one row or none
      // gives the singular.
      if (lvPrüfanweisungen.SelectedItems.Count > 1)
        fragetext = "Wollen Sie die markierten Positionen wirklich löschen?";
      else
        fragetext = "Wollen Sie die markierte Position wirklich löschen?";
      // With no row selected, a Yes answer removes nothing. The list is still refilled.
      if (MessageBox.Show(Sprachtools.Translate(fragetext), Sprachtools.Translate("Positionen löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question)
        == DialogResult.Yes) {
        Prüfanweisung pa;
        // Every selected row is removed after a single confirmation. The list is refilled once
        // after the loop, because refilling inside it would change SelectedItems while they are
        // being enumerated.
        foreach (ListViewItem lvi in lvPrüfanweisungen.SelectedItems) {
          // Each row's Tag holds the instruction object, so removal works on the plan's own
          // objects and not on copies of the row text.
          pa = (Prüfanweisung)lvi.Tag;
          aktPrüfplan.RemoveAnweisung(pa);
          aktPrüfanweisung = null;
          UpdateButtons();
          ModifiedHandler(null, null);
        }
      }
      // The refill runs after both answers, so the list always matches the plan's current
      // instructions.
      lvPrüfanweisungen.FillListView(aktPrüfplan);
    }

    protected override void Bearbeiten() {
      // The guard also covers an empty selection, since the selection handler clears
      // aktPrüfanweisung when no row is selected.
      if (aktPrüfanweisung == null) return;
      // The first selected row is the one refreshed in place after editing, even when several rows
      // are selected.
      ListViewItem lvi = lvPrüfanweisungen.SelectedItems[0];
      // The dialog works on the current instruction. On OK, UpdateLvi redraws the row from
      // dlgArt.Anweisung, and the row is passed by ref.
      using (PrüfanweisungAddDlg dlgArt = new PrüfanweisungAddDlg(aktPrüfanweisung)) {
        DialogResult dr = dlgArt.ShowDialog();
        if (dr == DialogResult.OK) {
          lvPrüfanweisungen.UpdateLvi(dlgArt.Anweisung, ref lvi);
          // Control.Update repaints the list at once, so the changed row appears without a full
          // refill.
          lvPrüfanweisungen.Update();
          ModifiedHandler(null, null);
          UpdateButtons();
        }
      }
    }


    protected override bool Speichern() {
      // The speichert flag stops a second save from starting while one is running. Every exit path
      // resets it to false, so an early return that skips this reset would block all later saves.
      if ((aktPrüfplan != null) && (!speichert))
      {
        try
        {
          // If any control on the tab pages fails validation, the plan is neither changed nor
          // saved.
          if (ValidateAllControls(tcPrüfplanEdit))
          {
            speichert = true;
            this.DatenAusDialog();
            // The number is checked only after DatenAusDialog has copied it into the plan. On
            // failure the plan already holds the empty number and Save is not called. The message
            // is skipped while the number box has focus or the form is closing.
            if (tbNummer.Text == "")
            {
              if (!tbNummer.Focused && !isClosing)
                MessageBox.Show(Sprachtools.Translate("Bitte geben Sie eine Nummer ein."), Sprachtools.Translate("Prüfplan bearbeiten"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
              UpdateButtons();
              speichert = false;
              return false;
            }
            // Save runs only after every control value has been copied into the plan.
            aktPrüfplan.Save();
            UpdateButtons();
            speichert = false;
            // Reloading after a successful save shows values the save may have changed, such as
            // the version or the changed-on date.
            MaskenLaden();
            return true;
          }
          else
          {
            UpdateButtons();
            speichert = false;
            return false;
          }
        }
        catch (Exception ex)
        {
          // After a failed save the number box is set unprotected again, and the error is reported
          // through FenvitoEvents instead of being thrown further.
          tbNummer.Protected = false;
          speichert = false;
          WindowsControlLibrary.FenvitoEvents.Notification(ex);
          return false;
        }
      }
      else
      {
        // Reached when there is no plan or a save is already running. Neither case saves anything.
        speichert = false;
        return false;
      }
    }

    /// <summary>
    /// Copies the editable header fields into the plan. The version, the dates of creation and
    /// change and the editor are read-only here and are not copied back.
    /// </summary>
    private void DatenAusDialog() {
      aktPrüfplan.Nummer = tbNummer.Text;
      aktPrüfplan.Bezeichnung = tbBezeichnung.Text;
      // A null SelectedItem would throw here. Since this runs inside Speichern's try block, the
      // save is then reported as failed.
      aktPrüfplan.Status = (PrüfplanStatus)Enum.Parse(typeof(PrüfplanStatus), cobStatus.SelectedItem.ToString());
      aktPrüfplan.GültigVon = zdtGültigVon.FenvitoValue;
      aktPrüfplan.GültigBis = zdtGültigBis.FenvitoValue;
      // An empty ppm box keeps the plan's previous rate. Text that is not a whole number makes
      // int.Parse throw, and Speichern's catch block reports it.
      if (tbPpmRate.Text != "")
        aktPrüfplan.PpmRate = int.Parse(tbPpmRate.Text);
    }

    /// <summary>
    /// The scope is written straight into each position object through the item Tag. Rows not
    /// loaded into the list view are not touched.
    /// </summary>
    private void UpdateSpUmfangAnweisungen() {
      Prüfanweisung pa;
      // Only the rows in the list view are visited, and each Tag is changed in place.
      foreach (ListViewItem lvi in lvPrüfanweisungen.Items) {
        pa = (Prüfanweisung) lvi.Tag;
        pa.SpUmfang = dtbSpUmfang.Value;
      }
    }

    /// <summary>
    /// The same applies here. If nothing is picked, every position gets a null location.
    /// </summary>
    private void UpdatePrüfortAnweisungen() {
      Prüfanweisung pa;
      // As with the scope, the picker's current value goes onto every listed instruction.
      foreach (ListViewItem lvi in lvPrüfanweisungen.Items) {
        pa = (Prüfanweisung)lvi.Tag;
        pa.Prüfort = ucPrüfort.Arbeitsplatz;
      }
    }

    #endregion

    #region Eigenschaften

    /// <summary>
    /// Gives the base form the plan as its record, so its shared handling works on this plan.
    /// </summary>
    protected override WindowsControlLibrary.IDatensatz Datensatz
    {
      get
      {
        return aktPrüfplan;
      }
    }

    #endregion

    #region Eigene Ereignisprozeduren

    private void lvPrüfanweisungen_SelectedIndexChanged(object sender, EventArgs e) {
      // With multi-select, only the first selected row sets the current instruction. Delete still
      // acts on every selected row.
      if( lvPrüfanweisungen.SelectedItems.Count > 0 ) {
        // The first selected row becomes the current instruction for editing.
        aktPrüfanweisung = (Prüfanweisung)lvPrüfanweisungen.SelectedItems[0].Tag;
      }
      else {
        aktPrüfanweisung = null;
      }
      UpdateButtons();
    }
    /// <summary>
    /// Double-click or Enter on a row opens the same edit dialog as the edit button.
    /// </summary>
    private void lvPrüfanweisungen_ItemActivate(object sender, System.EventArgs e) {
      // Activating a row opens the edit dialog only when the edit button is enabled.
      if (lvPrüfanweisungen.SelectedItems.Count > 0 && buBearbeiten.Enabled)
        this.Bearbeiten();
    }
    /// <summary>
    /// Instructions from the chosen plan are appended to this plan. The plan is marked modified
    /// directly, without the once-per-session check in ModifiedHandler.
    /// </summary>
    public void miAusPlanÜbernehmen_Click(object sender, System.EventArgs args) {
      // The plan window opens in transfer mode. On OK, its AktAnweisungen are added to this plan
      // and the list is refilled.
      PrüfplanFormular planFrm = new PrüfplanFormular(PlanFensterModus.DialogÜberführung);
      if (planFrm.ShowDialog() == DialogResult.OK) {
        aktPrüfplan.AddAnweisungen(planFrm.AktAnweisungen);
        lvPrüfanweisungen.FillListView(aktPrüfplan);
        aktPrüfplan.SetModified();
        UpdateButtons();
      }
      // The window is disposed after both OK and Cancel.
      planFrm.Dispose();
    }
    /// <summary>
    /// Same steps as taking over from a plan, but the instructions come from a Prüfauftrag window
    /// in transfer mode.
    /// </summary>
    public void miAusAuftragÜbernehmen_Click(object sender, System.EventArgs args) {
      PrüfauftragFormular aufFrm = new PrüfauftragFormular(PlanFensterModus.DialogÜberführung);
      if (aufFrm.ShowDialog() == DialogResult.OK) {
        aktPrüfplan.AddAnweisungen(aufFrm.AktAnweisungen);
        lvPrüfanweisungen.FillListView(aktPrüfplan);
        aktPrüfplan.SetModified();
        UpdateButtons();
      }
      aufFrm.Dispose();
    }

    /// <summary>
    /// An empty ppm box becomes 0 on leaving it, so the rate is written as 0 instead of being
    /// skipped at save time.
    /// </summary>
    private void tbPpmRate_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
      if (tbPpmRate.Text == "")
        tbPpmRate.Text = "0";
    }

    /// <summary>
    /// Shared by the Prüfanweisung menu entry and the list view's new item.
    /// </summary>
    private void MiNeu_Click(object sender, System.EventArgs args) {
      Neu();
    }

    /// <summary>
    /// The list view's delete item uses the same confirmation as the toolbar and the Delete key.
    /// </summary>
    private void MiLöschen_Click(object sender, System.EventArgs args) {
      Löschen();
    }

    private void cobStatus_SelectedIndexChanged(object sender, EventArgs e) {
      // Setting the status to Freigegeben sets the valid-from date to the time read from the
      // database connection. The loading and closing checks keep MaskenLaden and form teardown
      // from overwriting the stored date.
      if (!isLoading && !isClosing && (string)cobStatus.SelectedItem == Enum.GetName(typeof(PrüfplanStatus), PrüfplanStatus.Freigegeben))
        zdtGültigVon.Value = dbConn.GetDateTime();
    }

    private void dtbSpUmfang_Validating(object sender, CancelEventArgs e) {
      // This runs only after the user has typed in the scope box. After the question, the flag is
      // cleared and the box goes back to 0 whatever the answer, so the box never holds a lasting
      // value. It only pushes a value onto every position once.
      if (!isLoading && !isClosing && prüfumfangChanged) {
        // Yes writes the typed scope into every listed instruction and refills the list. No only
        // drops the value.
        if (MessageBox.Show(Sprachtools.Translate("Wollen Sie den Prüfumfang für alle Positionen übernehmen?"), Sprachtools.Translate("Achtung"), 
            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
          this.UpdateSpUmfangAnweisungen();
          lvPrüfanweisungen.FillListView(aktPrüfplan);
        }
        prüfumfangChanged = false;
        dtbUmfangTextChangedSperre = true;
        dtbSpUmfang.Value = 0;
        dtbUmfangTextChangedSperre = false;
      }
    }

    /// <summary>
    /// Programmatic resets of the scope box set the lock flag first, so the reset to 0 does not
    /// count as a user edit or mark the plan modified again.
    /// </summary>
    private void dtbSpUmfang_TextChanged(object sender, EventArgs e) {
      if (!dtbUmfangTextChangedSperre) {
        prüfumfangChanged = true;
        aktPrüfplan.SetModified();
        UpdateButtons();
      }
    }

    /// <summary>
    /// Works like the scope box, except that the picker keeps the chosen location after the
    /// question instead of being reset.
    /// </summary>
    private void ucPrüfort_Validating(object sender, CancelEventArgs e) {
      if (!isLoading && !isClosing && prüfortChanged) {
        if (MessageBox.Show(Sprachtools.Translate("Wollen Sie den Prüfort für alle Positionen übernehmen?"), Sprachtools.Translate("Achtung"),
            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
          // Every listed instruction gets the same location object, including null when nothing is
          // picked.
          this.UpdatePrüfortAnweisungen();
          lvPrüfanweisungen.FillListView(aktPrüfplan);
        }
        prüfortChanged = false;
      }
    }

    /// <summary>
    /// Only marks the change. Asking whether to apply the location to all positions is left to the
    /// Validating handler, which runs when focus leaves the picker.
    /// </summary>
    private void ucPrüfort_ContentChanged(object sender, EventArgs e) {
      // Any change, including clearing the picker, counts as a user change.
      prüfortChanged = true;
      aktPrüfplan.SetModified();
    }

    #endregion


    /// <summary>
    /// components owns imageList2. The base form disposes its own toolbar and controls.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Sets up the three tab pages above the instruction list. Only the header controls, the status
    /// combo, the scope box, the location picker and the list view get event handlers here. The
    /// scope box is limited to values from 0 to 100.
    /// </summary>
    private void InitializeComponent() {
      components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrüfplanEditFormular));
      this.tcPrüfplanEdit = new WindowsControlLibrary.FenvitoTabControl();
      this.tbStammdaten = new System.Windows.Forms.TabPage();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.tbPpmRate = new WindowsControlLibrary.FenvitoTextBox();
      this.fenvitoLabel14 = new WindowsControlLibrary.FenvitoLabel();
      this.fenvitoLabel11 = new WindowsControlLibrary.FenvitoLabel();
      this.tbVersion = new WindowsControlLibrary.FenvitoTextBox();
      this.zdtGültigBis = new WindowsControlLibrary.FenvitoDatePicker();
      this.zdtGültigVon = new WindowsControlLibrary.FenvitoDatePicker();
      this.fenvitoLabel10 = new WindowsControlLibrary.FenvitoLabel();
      this.fenvitoLabel4 = new WindowsControlLibrary.FenvitoLabel();
      this.ucBearbeiter = new Benutzerverwaltung.UserPicker();
      this.fenvitoLabel12 = new WindowsControlLibrary.FenvitoLabel();
      this.fenvitoLabel2 = new WindowsControlLibrary.FenvitoLabel();
      this.tbBezeichnung = new WindowsControlLibrary.FenvitoTextBox();
      this.zdtGeändertAm = new WindowsControlLibrary.FenvitoDatePicker();
      this.fenvitoLabel7 = new WindowsControlLibrary.FenvitoLabel();
      this.zdtAngelegtAm = new WindowsControlLibrary.FenvitoDatePicker();
      this.fenvitoLabel6 = new WindowsControlLibrary.FenvitoLabel();
      this.cobStatus = new WindowsControlLibrary.FenvitoComboBox();
      this.fenvitoLabel5 = new WindowsControlLibrary.FenvitoLabel();
      this.tbNummer = new WindowsControlLibrary.FenvitoTextBox();
      this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
      this.tbPositionen = new System.Windows.Forms.TabPage();
      this.groupBox4 = new System.Windows.Forms.GroupBox();
      this.dtbSpUmfang = new WindowsControlLibrary.DecimalTextBox();
      this.fenvitoLabel3 = new WindowsControlLibrary.FenvitoLabel();
      this.ucPrüfort = new Unternehmensstruktur.ArbeitsplatzPicker();
      this.fenvitoLabel8 = new WindowsControlLibrary.FenvitoLabel();
      this.tbDokumente = new System.Windows.Forms.TabPage();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.tabSprachenKurztext = new WindowsControlLibrary.MehrsprachenTextTab();
      this.fenvitoSplitter1 = new WindowsControlLibrary.FenvitoSplitter();
      this.docControl = new WindowsControlLibrary.SpecialControls.DocControl();
      this.lvPrüfanweisungen = new QMModul.OBRAVO.PrüfanweisungListView();
      this.imageList2 = new System.Windows.Forms.ImageList(this.components);
      this.tcPrüfplanEdit.SuspendLayout();
      this.tbStammdaten.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.tbPositionen.SuspendLayout();
      this.groupBox4.SuspendLayout();
      this.tbDokumente.SuspendLayout();
      this.groupBox2.SuspendLayout();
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
      this.toolBar.Size = new System.Drawing.Size(945, 42);
      // 
      // tcPrüfplanEdit
      // 
      this.tcPrüfplanEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tcPrüfplanEdit.ControlGuid = new System.Guid("9d2e3123-1426-49df-bf20-3bd4a6c658b9");
      this.tcPrüfplanEdit.Controls.Add(this.tbStammdaten);
      this.tcPrüfplanEdit.Controls.Add(this.tbPositionen);
      this.tcPrüfplanEdit.Controls.Add(this.tbDokumente);
      this.tcPrüfplanEdit.Location = new System.Drawing.Point(0, 56);
      this.tcPrüfplanEdit.Name = "tcPrüfplanEdit";
      this.tcPrüfplanEdit.SelectedIndex = 0;
      this.tcPrüfplanEdit.Size = new System.Drawing.Size(945, 169);
      this.tcPrüfplanEdit.TabIndex = 47;
      this.tcPrüfplanEdit.TabStop = false;
      // 
      // tbStammdaten
      // 
      this.tbStammdaten.Controls.Add(this.groupBox1);
      this.tbStammdaten.Location = new System.Drawing.Point(4, 24);
      this.tbStammdaten.Name = "tbStammdaten";
      this.tbStammdaten.Padding = new System.Windows.Forms.Padding(3);
      this.tbStammdaten.Size = new System.Drawing.Size(937, 141);
      this.tbStammdaten.TabIndex = 0;
      this.tbStammdaten.Text = "Stammdaten";
      this.tbStammdaten.UseVisualStyleBackColor = true;
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.tbPpmRate);
      this.groupBox1.Controls.Add(this.fenvitoLabel14);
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
      this.groupBox1.Location = new System.Drawing.Point(4, 0);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(612, 135);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      // 
      // tbPpmRate
      // 
      this.tbPpmRate.Location = new System.Drawing.Point(118, 106);
      this.tbPpmRate.Name = "tbPpmRate";
      this.tbPpmRate.Size = new System.Drawing.Size(52, 21);
      this.tbPpmRate.TabIndex = 4;
      this.toolTip.SetToolTip(this.tbPpmRate, "Gibt an, wieviele Teile von 1 Mio. Teilen fehlerhaft sein dürfen.");
      this.tbPpmRate.Validating += new System.ComponentModel.CancelEventHandler(this.tbPpmRate_Validating);
      // 
      // fenvitoLabel14
      // 
      this.fenvitoLabel14.Location = new System.Drawing.Point(8, 106);
      this.fenvitoLabel14.Name = "fenvitoLabel14";
      this.fenvitoLabel14.Size = new System.Drawing.Size(83, 21);
      this.fenvitoLabel14.TabIndex = 43;
      this.fenvitoLabel14.Text = "zul. ppm-Rate";
      this.fenvitoLabel14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // fenvitoLabel11
      // 
      this.fenvitoLabel11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.fenvitoLabel11.Location = new System.Drawing.Point(244, 106);
      this.fenvitoLabel11.Name = "fenvitoLabel11";
      this.fenvitoLabel11.Size = new System.Drawing.Size(49, 21);
      this.fenvitoLabel11.TabIndex = 42;
      this.fenvitoLabel11.Text = "Version";
      this.fenvitoLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbVersion
      // 
      this.tbVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.tbVersion.BackColor = System.Drawing.Color.Beige;
      this.tbVersion.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbVersion.Location = new System.Drawing.Point(300, 106);
      this.tbVersion.Name = "tbVersion";
      this.tbVersion.Protected = true;
      this.tbVersion.ReadOnly = true;
      this.tbVersion.Size = new System.Drawing.Size(119, 21);
      this.tbVersion.TabIndex = 10;
      this.tbVersion.TabStop = false;
      // 
      // zdtGültigBis
      // 
      this.zdtGültigBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.zdtGültigBis.Location = new System.Drawing.Point(518, 106);
      this.zdtGültigBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
      this.zdtGültigBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
      this.zdtGültigBis.Name = "zdtGültigBis";
      this.zdtGültigBis.Size = new System.Drawing.Size(86, 21);
      this.zdtGültigBis.TabIndex = 9;
      // 
      // zdtGültigVon
      // 
      this.zdtGültigVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.zdtGültigVon.Location = new System.Drawing.Point(518, 76);
      this.zdtGültigVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
      this.zdtGültigVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
      this.zdtGültigVon.Name = "zdtGültigVon";
      this.zdtGültigVon.Size = new System.Drawing.Size(86, 21);
      this.zdtGültigVon.TabIndex = 8;
      // 
      // fenvitoLabel10
      // 
      this.fenvitoLabel10.Location = new System.Drawing.Point(436, 106);
      this.fenvitoLabel10.Name = "fenvitoLabel10";
      this.fenvitoLabel10.Size = new System.Drawing.Size(57, 21);
      this.fenvitoLabel10.TabIndex = 36;
      this.fenvitoLabel10.Text = "gültig bis";
      this.fenvitoLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // fenvitoLabel4
      // 
      this.fenvitoLabel4.Location = new System.Drawing.Point(436, 76);
      this.fenvitoLabel4.Name = "fenvitoLabel4";
      this.fenvitoLabel4.Size = new System.Drawing.Size(59, 21);
      this.fenvitoLabel4.TabIndex = 35;
      this.fenvitoLabel4.Text = "gültig von";
      this.fenvitoLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // ucBearbeiter
      // 
      this.ucBearbeiter.Location = new System.Drawing.Point(118, 76);
      this.ucBearbeiter.Name = "ucBearbeiter";
      this.ucBearbeiter.Protected = true;
      this.ucBearbeiter.Size = new System.Drawing.Size(301, 21);
      this.ucBearbeiter.TabIndex = 3;
      this.ucBearbeiter.TabStop = false;
      // 
      // fenvitoLabel12
      // 
      this.fenvitoLabel12.Location = new System.Drawing.Point(8, 76);
      this.fenvitoLabel12.Name = "fenvitoLabel12";
      this.fenvitoLabel12.Size = new System.Drawing.Size(64, 21);
      this.fenvitoLabel12.TabIndex = 33;
      this.fenvitoLabel12.Text = "Bearbeiter";
      this.fenvitoLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // fenvitoLabel2
      // 
      this.fenvitoLabel2.Location = new System.Drawing.Point(8, 46);
      this.fenvitoLabel2.Name = "fenvitoLabel2";
      this.fenvitoLabel2.Size = new System.Drawing.Size(78, 21);
      this.fenvitoLabel2.TabIndex = 20;
      this.fenvitoLabel2.Text = "Bezeichnung";
      this.fenvitoLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbBezeichnung
      // 
      this.tbBezeichnung.Location = new System.Drawing.Point(118, 46);
      this.tbBezeichnung.Name = "tbBezeichnung";
      this.tbBezeichnung.Size = new System.Drawing.Size(301, 21);
      this.tbBezeichnung.TabIndex = 2;
      // 
      // zdtGeändertAm
      // 
      this.zdtGeändertAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.zdtGeändertAm.Location = new System.Drawing.Point(518, 46);
      this.zdtGeändertAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
      this.zdtGeändertAm.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
      this.zdtGeändertAm.Name = "zdtGeändertAm";
      this.zdtGeändertAm.Protected = true;
      this.zdtGeändertAm.Size = new System.Drawing.Size(86, 21);
      this.zdtGeändertAm.TabIndex = 7;
      this.zdtGeändertAm.TabStop = false;
      // 
      // fenvitoLabel7
      // 
      this.fenvitoLabel7.Location = new System.Drawing.Point(436, 46);
      this.fenvitoLabel7.Name = "fenvitoLabel7";
      this.fenvitoLabel7.Size = new System.Drawing.Size(77, 21);
      this.fenvitoLabel7.TabIndex = 16;
      this.fenvitoLabel7.Text = "geändert am";
      this.fenvitoLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // zdtAngelegtAm
      // 
      this.zdtAngelegtAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.zdtAngelegtAm.Location = new System.Drawing.Point(518, 16);
      this.zdtAngelegtAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
      this.zdtAngelegtAm.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
      this.zdtAngelegtAm.Name = "zdtAngelegtAm";
      this.zdtAngelegtAm.Protected = true;
      this.zdtAngelegtAm.Size = new System.Drawing.Size(86, 21);
      this.zdtAngelegtAm.TabIndex = 6;
      this.zdtAngelegtAm.TabStop = false;
      // 
      // fenvitoLabel6
      // 
      this.fenvitoLabel6.Location = new System.Drawing.Point(436, 16);
      this.fenvitoLabel6.Name = "fenvitoLabel6";
      this.fenvitoLabel6.Size = new System.Drawing.Size(76, 21);
      this.fenvitoLabel6.TabIndex = 14;
      this.fenvitoLabel6.Text = "angelegt am";
      this.fenvitoLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // cobStatus
      // 
      this.cobStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cobStatus.FormattingEnabled = true;
      this.cobStatus.Location = new System.Drawing.Point(300, 16);
      this.cobStatus.Name = "cobStatus";
      this.cobStatus.Size = new System.Drawing.Size(119, 23);
      this.cobStatus.TabIndex = 1;
      this.cobStatus.SelectedIndexChanged += new System.EventHandler(this.cobStatus_SelectedIndexChanged);
      // 
      // fenvitoLabel5
      // 
      this.fenvitoLabel5.Location = new System.Drawing.Point(251, 16);
      this.fenvitoLabel5.Name = "fenvitoLabel5";
      this.fenvitoLabel5.Size = new System.Drawing.Size(42, 23);
      this.fenvitoLabel5.TabIndex = 10;
      this.fenvitoLabel5.Text = "Status";
      this.fenvitoLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbNummer
      // 
      this.tbNummer.Location = new System.Drawing.Point(118, 16);
      this.tbNummer.Name = "tbNummer";
      this.tbNummer.Size = new System.Drawing.Size(125, 21);
      this.tbNummer.TabIndex = 0;
      // 
      // fenvitoLabel1
      // 
      this.fenvitoLabel1.Location = new System.Drawing.Point(8, 16);
      this.fenvitoLabel1.Name = "fenvitoLabel1";
      this.fenvitoLabel1.Size = new System.Drawing.Size(56, 21);
      this.fenvitoLabel1.TabIndex = 4;
      this.fenvitoLabel1.Text = "Nummer";
      this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbPositionen
      // 
      this.tbPositionen.Controls.Add(this.groupBox4);
      this.tbPositionen.Location = new System.Drawing.Point(4, 24);
      this.tbPositionen.Name = "tbPositionen";
      this.tbPositionen.Size = new System.Drawing.Size(937, 141);
      this.tbPositionen.TabIndex = 2;
      this.tbPositionen.Text = "Positionen";
      this.tbPositionen.UseVisualStyleBackColor = true;
      // 
      // groupBox4
      // 
      this.groupBox4.Controls.Add(this.dtbSpUmfang);
      this.groupBox4.Controls.Add(this.fenvitoLabel3);
      this.groupBox4.Controls.Add(this.ucPrüfort);
      this.groupBox4.Controls.Add(this.fenvitoLabel8);
      this.groupBox4.Location = new System.Drawing.Point(4, 0);
      this.groupBox4.Name = "groupBox4";
      this.groupBox4.Size = new System.Drawing.Size(612, 135);
      this.groupBox4.TabIndex = 1;
      this.groupBox4.TabStop = false;
      this.groupBox4.Text = "Einstellungen für alle Positionen";
      // 
      // dtbSpUmfang
      // 
      this.dtbSpUmfang.Location = new System.Drawing.Point(100, 48);
      this.dtbSpUmfang.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
      this.dtbSpUmfang.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.dtbSpUmfang.Name = "dtbSpUmfang";
      this.dtbSpUmfang.Size = new System.Drawing.Size(61, 21);
      this.dtbSpUmfang.TabIndex = 16;
      this.dtbSpUmfang.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
      this.dtbSpUmfang.TextChanged += new System.EventHandler(this.dtbSpUmfang_TextChanged);
      this.dtbSpUmfang.Validating += new System.ComponentModel.CancelEventHandler(this.dtbSpUmfang_Validating);
      // 
      // fenvitoLabel3
      // 
      this.fenvitoLabel3.Location = new System.Drawing.Point(8, 48);
      this.fenvitoLabel3.Name = "fenvitoLabel3";
      this.fenvitoLabel3.Size = new System.Drawing.Size(85, 21);
      this.fenvitoLabel3.TabIndex = 61;
      this.fenvitoLabel3.Text = "Prüfumfang %";
      this.fenvitoLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // ucPrüfort
      // 
      this.ucPrüfort.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ucPrüfort.Arbeitsplatz = null;
      this.ucPrüfort.ArbeitsplatzNummer = "";
      this.ucPrüfort.Location = new System.Drawing.Point(100, 20);
      this.ucPrüfort.Name = "ucPrüfort";
      this.ucPrüfort.Size = new System.Drawing.Size(278, 21);
      this.ucPrüfort.TabIndex = 15;
      this.ucPrüfort.ContentChanged += new System.EventHandler(this.ucPrüfort_ContentChanged);
      this.ucPrüfort.Validating += new System.ComponentModel.CancelEventHandler(this.ucPrüfort_Validating);
      // 
      // fenvitoLabel8
      // 
      this.fenvitoLabel8.Location = new System.Drawing.Point(8, 20);
      this.fenvitoLabel8.Name = "fenvitoLabel8";
      this.fenvitoLabel8.Size = new System.Drawing.Size(43, 21);
      this.fenvitoLabel8.TabIndex = 32;
      this.fenvitoLabel8.Text = "Prüfort";
      this.fenvitoLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbDokumente
      // 
      this.tbDokumente.Controls.Add(this.groupBox2);
      this.tbDokumente.Controls.Add(this.fenvitoSplitter1);
      this.tbDokumente.Controls.Add(this.docControl);
      this.tbDokumente.Location = new System.Drawing.Point(4, 24);
      this.tbDokumente.Name = "tbDokumente";
      this.tbDokumente.Size = new System.Drawing.Size(937, 141);
      this.tbDokumente.TabIndex = 1;
      this.tbDokumente.Text = "Dokumente";
      this.tbDokumente.UseVisualStyleBackColor = true;
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.tabSprachenKurztext);
      this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.groupBox2.Location = new System.Drawing.Point(441, 0);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(496, 141);
      this.groupBox2.TabIndex = 12;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "Kurztext";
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
      this.tabSprachenKurztext.Size = new System.Drawing.Size(490, 121);
      this.tabSprachenKurztext.TabIndex = 5;
      this.tabSprachenKurztext.Text = "MehrsprachenTextTab";
      this.tabSprachenKurztext.User = null;
      // 
      // fenvitoSplitter1
      // 
      this.fenvitoSplitter1.Location = new System.Drawing.Point(423, 0);
      this.fenvitoSplitter1.MinExtra = 50;
      this.fenvitoSplitter1.MinSize = 50;
      this.fenvitoSplitter1.Name = "fenvitoSplitter1";
      this.fenvitoSplitter1.Size = new System.Drawing.Size(18, 141);
      this.fenvitoSplitter1.TabIndex = 1;
      this.fenvitoSplitter1.TabStop = false;
      // 
      // docControl
      // 
      this.docControl.DocDataTable = null;
      this.docControl.Dock = System.Windows.Forms.DockStyle.Left;
      this.docControl.HalfProtected = false;
      this.docControl.Location = new System.Drawing.Point(0, 0);
      this.docControl.Name = "docControl";
      this.docControl.Protected = false;
      this.docControl.Size = new System.Drawing.Size(423, 141);
      this.docControl.TabIndex = 11;
      // 
      // lvPrüfanweisungen
      // 
      this.lvPrüfanweisungen.AllowColumnReorder = true;
      this.lvPrüfanweisungen.AllowDrop = true;
      this.lvPrüfanweisungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.lvPrüfanweisungen.BackColor = System.Drawing.SystemColors.Window;
      this.lvPrüfanweisungen.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lvPrüfanweisungen.FullRowSelect = true;
      this.lvPrüfanweisungen.GridLines = true;
      this.lvPrüfanweisungen.HideSelection = false;
      this.lvPrüfanweisungen.Location = new System.Drawing.Point(4, 227);
      this.lvPrüfanweisungen.MultiSelect = true;
      this.lvPrüfanweisungen.Name = "lvPrüfanweisungen";
      this.lvPrüfanweisungen.Protected = false;
      this.lvPrüfanweisungen.Size = new System.Drawing.Size(937, 283);
      this.lvPrüfanweisungen.TabIndex = 13;
      this.lvPrüfanweisungen.UseCompatibleStateImageBehavior = false;
      this.lvPrüfanweisungen.View = System.Windows.Forms.View.Details;
      this.lvPrüfanweisungen.SelectedIndexChanged += new System.EventHandler(this.lvPrüfanweisungen_SelectedIndexChanged);
      this.lvPrüfanweisungen.ItemActivate += new System.EventHandler(this.lvPrüfanweisungen_ItemActivate);
      // 
      // imageList2
      // 
      this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
      this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
      this.imageList2.Images.SetKeyName(0, "");
      this.imageList2.Images.SetKeyName(1, "");
      this.imageList2.Images.SetKeyName(2, "");
      // 
      // PrüfplanEditFormular
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(945, 520);
      this.Controls.Add(this.lvPrüfanweisungen);
      this.Controls.Add(this.tcPrüfplanEdit);
      this.Name = "PrüfplanEditFormular";
      this.Text = "PrüfplanEditFormular";
      this.Controls.SetChildIndex(this.tcPrüfplanEdit, 0);
      this.Controls.SetChildIndex(this.buErweitern, 0);
      this.Controls.SetChildIndex(this.buOK, 0);
      this.Controls.SetChildIndex(this.buAbbrechen, 0);
      this.Controls.SetChildIndex(this.toolBar, 0);
      this.Controls.SetChildIndex(this.lvPrüfanweisungen, 0);
      this.tcPrüfplanEdit.ResumeLayout(false);
      this.tbStammdaten.ResumeLayout(false);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.tbPositionen.ResumeLayout(false);
      this.groupBox4.ResumeLayout(false);
      this.groupBox4.PerformLayout();
      this.tbDokumente.ResumeLayout(false);
      this.groupBox2.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
  }
}
