/*
 * Loads the asset-accounting parameter record for the current user, shows its scalar values on the
 * general tab, and lists special and building depreciation entries on two further tabs. The
 * constructor tries to load the stored parameters; on any exception it obtains an instance through
 * the overload with true and offers "Erste Einrichtung" (first setup) instead of Bearbeiten
 * (edit). Button states follow the record's IsNew and Modified flags and the base form's
 * editiermodus flag, so UpdateButtons is called after every step that changes one of them.
 * Speichern writes only the four scalar values back. The list handlers open separate forms, delete
 * records immediately and rebuild the lists themselves.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary;
using CallaTia;
using Fenvito.Globalization;
using Benutzerverwaltung;

namespace AnlagenBuchhaltung.AbuEinrichtung
{
  #region Class AbuEinrichtungDialog
  /// <summary>
  /// Formular zur Verwaltung der AbuParameter.
  /// </summary>
	public class AbuEinrichtungDialog : FenvitoBaseForm
	{
    #region Variablen
    /// <summary>
    /// The constructor and Speichern both walk every page of this tab control. A page added here
    /// therefore gets change handlers, starts read-only and is validated before saving without
    /// further code.
    /// </summary>
    private FenvitoTabControl tcFormular;
    private TabPage tabAllgemein;
    private GroupBox gbAllgemein;
    private FenvitoLabel label1;
    private DecimalTextBox tbAfaDegressiv;
    private FenvitoLabel label2;
    private TabPage tabSonderAfa, tabGebaeudeAfa;
    private FenvitoLabel label3;
    private DecimalTextBox tbGwgBetrag;
    private FenvitoCheckBox cbErinnerungswert;
    private FenvitoLabel laErinnerungswert;
    private FocusableGroupBox gbSonderAfA;
    private EditableListView lvSonderAfA;
    private ColumnHeader chGueltigVon;
    private ColumnHeader chGueltigBis;
    private ColumnHeader chMaxSatz;
    private ColumnHeader chZeitraum;
    private ColumnHeader chMindestverbleib;
    private ColumnHeader chAfaArt;
    private FocusableGroupBox gbGebaeudeAfA;
    private EditableListView lvGebaeudeAfA;
    private ColumnHeader chAfaArt2;
    private ColumnHeader chGueltigVon2;
    private ColumnHeader chGueltigBis2;
    private ColumnHeader chStufenAnzahl;
    private System.ComponentModel.Container components = null;


		/// <summary>
		/// This is the record behind the mask. UpdateButtons, MaskenLaden, Speichern and Verwerfen
		/// each check it for null before use.
		/// </summary>
		private AbuParameter abuParameter;
    private FenvitoLabel laWährung;
    private FenvitoLabel label4;
    private DecimalTextBox tbKalkZinssatz;
    private FenvitoLabel label5;
    /// <summary>
    /// Holds the list entry last opened in a sub-form and is replaced on every add or edit. After a
    /// cancelled add it still references the blank record that the handler deleted.
    /// </summary>
    private SonderGebäudeAfa aktSonderGebäudeAfa;
    #endregion

    #region Konstruktoren
    /// <summary>
    /// Konstruktor mit Suchoption.
    /// </summary>
    public AbuEinrichtungDialog(User user, bool suche) : base(user, LizenzTyp.RW_AlgBh, "4B")
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      // This must follow InitializeComponent, because tcFormular is only created there.
      InitFenvitoBaseClass(null, tcFormular, suche);

      //
      // Check- und AugabeFeld-Handler installieren
      //
      foreach (TabPage tp in tcFormular.TabPages)
      {
        // Runs per tab page, so every control on every page is hooked and then made read-only
        // until Editiermodus(true) is called.
        ChangedHandlerInstallieren(tp);
        SetEditable(tp, false);
      }

      // Parameter laden
      try
      {
        // If this lookup or the following mask load throws any exception, the catch path takes
        // over with a fresh instance.
        abuParameter = AbuParameter.GetAbuParameter(user);
        MaskenLaden();
        UpdateButtons();
      }
      catch (Exception)
      {
        // When loading failed, Modified is cleared after the mask is emptied. Speichern and
        // Verwerfen then stay disabled until the user clicks the renamed Neu button, whose handler
        // sets Modified.
        abuParameter = AbuParameter.GetAbuParameter(user, true);
        buNeu.Text = Sprachtools.Translate("Erste Einrichtung");
        LeereMaskeLaden(tcFormular);
        // Benutzer löst NEU aus!
        abuParameter.Modified = false;
      }
      // Runs after both the success and the catch path, so the first-setup state also gets its
      // button flags.
      UpdateButtons();
      Editiermodus(false);
    }

    public AbuEinrichtungDialog(User user) : this(user, false)
    {}

    #endregion

    #region Properties
    /// <summary>
    /// Gibt die akutell gewählte AbuParameter-Instanz zurück.
    /// </summary>
    public AbuParameter AbuParameter
    {
      get {return abuParameter;}
    }

    /// <summary>
    /// Gibt die akutell gewählte SonderGebäudeAfa-Instanz zurück.
    /// </summary>
    public SonderGebäudeAfa AktSonderGebäudeAfa
    {
      get {return aktSonderGebäudeAfa;}
    }
    #endregion

    #region Dispose - Methode
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

    /// <summary>
    /// Laden der Standard-Button-Leiste
    /// </summary>
    private void LoadDefaultButtons()
    {
      toolBar.Buttons.Clear();
      toolBar.Buttons.AddRange(new ToolBarButton[]{buNeu, buBearbeiten, buSpeichern,
                                                 buVerwerfen, buLöschen, buDrucken, buHilfe, buBeenden});
    } // LoadDefaultButtons
    #endregion

    #region UpdateButtons
    /// <summary>
    /// Abhängig vom Status werden die Buttons aktualisiert.
    /// </summary>
    protected override void UpdateButtons()
    {
      if (abuParameter != null)
      {
        // Neu and Bearbeiten are mutually exclusive: a new record offers only Neu, a stored one
        // only Bearbeiten. Each is enabled only outside edit mode.
        buNeu.Visible = abuParameter.IsNew;
        buNeu.Enabled = abuParameter.IsNew && !editiermodus;

        buBearbeiten.Visible = !abuParameter.IsNew;
        buBearbeiten.Enabled = !editiermodus;
        
        // Discard and save are possible only while the record reports unsaved changes.
        buVerwerfen.Enabled = abuParameter.Modified;
        buSpeichern.Enabled = abuParameter.Modified;

        // Delete needs edit mode plus a selected row in either list that carries a record ID in
        // its Tag. Example: in edit mode with nothing selected in both lists, both operands are
        // false, so the button stays disabled.
        buLöschen.Enabled = (editiermodus) && ((lvGebaeudeAfA.SelectedItems.Count > 0 && lvGebaeudeAfA.SelectedItems[0].Tag != null) ||
          (lvSonderAfA.SelectedItems.Count > 0 && lvSonderAfA.SelectedItems[0].Tag != null));
      }
      else // nicht vorhanden!
      {
        buNeu.Visible = true;
        buNeu.Text = Sprachtools.Translate("Erste Einrichtung");
        buBearbeiten.Enabled = false;
        buVerwerfen.Enabled = false;
        buSpeichern.Enabled = false;
      }
    }
    #endregion

    #region Datenbank - Eigenschaften
    /// <summary>
    /// Liefert den aktuellen AbuParameter - Datensatz
    /// </summary>
    protected override IDatensatz Datensatz
    {
      get {return abuParameter;}
    }
    #endregion

    #region Maske laden
    /// <summary>
    /// Die Maske wird mit den Daten geladen und der aktuelle 
    /// Index wird gerichtet
    /// </summary>
    protected override void MaskenLaden()
    {
      try
      {
        if (abuParameter != null)
        {
          // isLoading brackets the programmatic assignments. It is cleared again in the catch, so
          // an ApplicationException from a list reload does not leave it set.
          isLoading = true;

          tbAfaDegressiv.Value = abuParameter.AfaDegressiv;
          tbGwgBetrag.Value = abuParameter.BetragGwG;
          cbErinnerungswert.Checked = abuParameter.Erinnerungswert;
          tbKalkZinssatz.Value = abuParameter.KalkulatorischerZinssatz;
          // Both lists are fetched by user from their own lookups, not from abuParameter, so they
          // reload even when only the scalar fields matter.
          UpdateLvGebaeudeAfA();
          UpdateLvSonderAfA();
  
          isLoading = false;
        }
      }
      catch (ApplicationException exc)
      {
        isLoading = false;
        FenvitoEvents.Notification(exc);
      }
    }
    #endregion

    #region Neu
    /// <summary>
    /// Legt eine neue AbuParameter-Instanz an.
    /// </summary>
    protected override void Neu()
    {
      // This guard makes calls from outside the toolbar do nothing while the button is disabled.
      if (!buNeu.Enabled)
        return;
      MaskenLaden();
      Editiermodus(true);
      // Modified is set even though no field has changed yet, so that Speichern and Verwerfen
      // become enabled for the first save.
      abuParameter.Modified = true;
      UpdateButtons();
    } 
    #endregion

    #region Bearbeiten
    /// <summary>
    /// Ein Parameter kann bearbeitet werden!.
    /// </summary>
    protected override void Bearbeiten()
    {
      // Nur aktiv	wenn der Button aktiv ist
      if (!buBearbeiten.Enabled)
        return;

      // Schutz !
      if (abuParameter.Editiermodus)
        return;

      try
      {
        // The mask is reloaded only when QueryEditmode returns true. Edit mode is entered in
        // either case unless an ApplicationException occurs, in which case only a notification is
        // shown.
        if (abuParameter.QueryEditmode())
        {
          MaskenLaden();
        }
        Editiermodus(true);
        UpdateButtons();
      }
      catch (ApplicationException exc)
      {
        FenvitoEvents.Notification(exc);
      }
    } 
    #endregion

    #region Speichern
    /// <summary>
    /// Speichert einen Parameter.
    /// </summary>
    protected override bool  Speichern()
    {
      // bevor gespeichert wird, alle Felder prüfen
      foreach (TabPage tp in tcFormular.TabPages)
      {
        // Every tab is validated before any value is copied into the record. The first failing tab
        // aborts with false and leaves the record untouched.
        if (!ValidateAllControls(tp))
          return false;
      }
      if (abuParameter != null)
      {
        try
        {
          // Only these four scalar values are transferred. List entries are stored or deleted by
          // their own handlers.
          abuParameter.AfaDegressiv = tbAfaDegressiv.Value;
          abuParameter.BetragGwG = tbGwgBetrag.Value;
          abuParameter.Erinnerungswert = cbErinnerungswert.Checked;
          abuParameter.KalkulatorischerZinssatz = tbKalkZinssatz.Value;

          // Daten speichern
          abuParameter.Save();
          // Modified is cleared only after Save returns. If Save throws, the copied values stay in
          // the record and Modified keeps its previous value.
          abuParameter.Modified = false;
          UpdateButtons();
          return true;
        }
        catch (ApplicationException exc)
        {
          FenvitoEvents.Notification(exc);
          return false;
        }
      }
      else 
        return false;
    } 
    #endregion

    #region Verwerfen
    /// <summary>
    /// Änderungen verwerfen.
    /// </summary>
    protected override void Verwerfen()
    {
      if (abuParameter == null)
        return;

      // The record itself was not changed by editing, because values are copied only in Speichern.
      // Reloading the mask therefore restores the controls from the record before edit mode is
      // left.
      abuParameter.Modified = false;
      MaskenLaden();
      BearbeitenVerlassen(true);
    }
    #endregion

    #region Löschen
    /// <summary>
    /// Löschen wird hier deaktiviert
    /// </summary>
    protected override void Löschen()
    {
    }
    #endregion
  
    #region Schnelldrucken
    /// <summary>
    /// Schnelldrucken wird hier deaktiviert
    /// </summary>
    protected override void Schnelldrucken()
    {
    }
    #endregion

    #region Sonstige Methoden
    /// <summary>
    /// Kopieren
    /// </summary>
    protected override void Kopieren()
    {}

    /// <summary>
    /// Drucken
    /// </summary>
    protected override void Drucken()
    {}

    /// <summary>
    /// Aktualisiert die Liste mit den Sonderabschreibungen
    /// </summary>
    private void UpdateLvSonderAfA()
    {
      // The list is emptied and rebuilt from the lookup. Each row's Tag receives the record ID
      // that the edit and delete handlers and UpdateButtons rely on.
      lvSonderAfA.Empty();

      IList liste = SonderGebäudeAfa.GetSonderAfaListe(user);

      foreach (SonderGebäudeAfa sAfa in liste)
      {
        // The string array is sized to the column count so that every column index below addresses
        // an existing subitem. Columns can be reordered because AllowColumnReorder is set, so
        // values are placed by each header's Index rather than by a fixed position.
        ListViewItem lvi = new ListViewItem(new string[lvSonderAfA.Columns.Count]);
        lvi.Tag = sAfa.ID;
        lvi.SubItems[chAfaArt.Index].Text = sAfa.AfaArt;
        lvi.SubItems[chGueltigVon.Index].Text = sAfa.DateGültigVon != null ? sAfa.DateGültigVon.Date.ToShortDateString() : "";
        lvi.SubItems[chGueltigBis.Index].Text = sAfa.DateGültigBis != null ? sAfa.DateGültigBis.Date.ToShortDateString() : "";
        lvi.SubItems[chMaxSatz.Index].Text = sAfa.SatzMaximal.ToString();
        lvi.SubItems[chZeitraum.Index].Text = sAfa.Zeitraum.ToString();
        lvi.SubItems[chMindestverbleib.Index].Text = sAfa.Mindestverbleib.ToString();
        lvSonderAfA.Items.Add(lvi);
      }
    }

    /// <summary>
    /// Update lvGebaeude
    /// </summary>
    private void UpdateLvGebaeudeAfA()
    {
      lvGebaeudeAfA.Empty();

      IList liste = SonderGebäudeAfa.GetGebäudeAfaListe(user);

      foreach (SonderGebäudeAfa sAfa in liste)
      {
        ListViewItem lvi = new ListViewItem(new string[lvGebaeudeAfA.Columns.Count]);
        lvi.Tag = sAfa.ID;
        lvi.SubItems[chAfaArt2.Index].Text = sAfa.AfaArt;
        lvi.SubItems[chGueltigVon2.Index].Text = sAfa.DateGültigVon != null ? sAfa.DateGültigVon.Date.ToShortDateString() : "";
        lvi.SubItems[chGueltigBis2.Index].Text = sAfa.DateGültigBis != null ? sAfa.DateGültigBis.Date.ToShortDateString() : "";
        // The step count is computed per record by GetStufenAnzahl rather than read from a stored
        // field.
        lvi.SubItems[chStufenAnzahl.Index].Text = sAfa.GetStufenAnzahl().ToString();
        lvGebaeudeAfA.Items.Add(lvi);
      }
    }
    #endregion

    #region Vom Windows-Forms-Designer generierter Code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
		private void InitializeComponent()
		{
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AbuEinrichtungDialog));
      this.tcFormular = new WindowsControlLibrary.FenvitoTabControl();
      this.tabAllgemein = new System.Windows.Forms.TabPage();
      this.gbAllgemein = new System.Windows.Forms.GroupBox();
      this.label4 = new WindowsControlLibrary.FenvitoLabel();
      this.tbKalkZinssatz = new WindowsControlLibrary.DecimalTextBox();
      this.label5 = new WindowsControlLibrary.FenvitoLabel();
      this.laWährung = new WindowsControlLibrary.FenvitoLabel();
      this.cbErinnerungswert = new WindowsControlLibrary.FenvitoCheckBox();
      this.laErinnerungswert = new WindowsControlLibrary.FenvitoLabel();
      this.tbGwgBetrag = new WindowsControlLibrary.DecimalTextBox();
      this.label3 = new WindowsControlLibrary.FenvitoLabel();
      this.label2 = new WindowsControlLibrary.FenvitoLabel();
      this.tbAfaDegressiv = new WindowsControlLibrary.DecimalTextBox();
      this.label1 = new WindowsControlLibrary.FenvitoLabel();
      this.tabSonderAfa = new System.Windows.Forms.TabPage();
      this.gbSonderAfA = new WindowsControlLibrary.FocusableGroupBox();
      this.lvSonderAfA = new WindowsControlLibrary.EditableListView();
      this.chAfaArt = new System.Windows.Forms.ColumnHeader();
      this.chGueltigVon = new System.Windows.Forms.ColumnHeader();
      this.chGueltigBis = new System.Windows.Forms.ColumnHeader();
      this.chMaxSatz = new System.Windows.Forms.ColumnHeader();
      this.chZeitraum = new System.Windows.Forms.ColumnHeader();
      this.chMindestverbleib = new System.Windows.Forms.ColumnHeader();
      this.tabGebaeudeAfa = new System.Windows.Forms.TabPage();
      this.gbGebaeudeAfA = new WindowsControlLibrary.FocusableGroupBox();
      this.lvGebaeudeAfA = new WindowsControlLibrary.EditableListView();
      this.chAfaArt2 = new System.Windows.Forms.ColumnHeader();
      this.chGueltigVon2 = new System.Windows.Forms.ColumnHeader();
      this.chGueltigBis2 = new System.Windows.Forms.ColumnHeader();
      this.chStufenAnzahl = new System.Windows.Forms.ColumnHeader();
      this.tcFormular.SuspendLayout();
      this.tabAllgemein.SuspendLayout();
      this.gbAllgemein.SuspendLayout();
      this.tabSonderAfa.SuspendLayout();
      this.gbSonderAfA.SuspendLayout();
      this.tabGebaeudeAfa.SuspendLayout();
      this.gbGebaeudeAfA.SuspendLayout();
      this.SuspendLayout();
      // 
      // toolBar
      // 
      this.toolBar.Name = "toolBar";
      this.toolBar.Size = new System.Drawing.Size(584, 44);
      // 
      // buAbbrechen
      // 
      this.buAbbrechen.Location = new System.Drawing.Point(544, 584);
      this.buAbbrechen.Name = "buAbbrechen";
      // 
      // buOK
      // 
      this.buOK.Location = new System.Drawing.Point(464, 584);
      this.buOK.Name = "buOK";
      // 
      // buErweitern
      // 
      this.buErweitern.Location = new System.Drawing.Point(624, 584);
      this.buErweitern.Name = "buErweitern";
      // 
      // tcFormular
      // 
      this.tcFormular.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right);
      this.tcFormular.Controls.Add(this.tabAllgemein);
      this.tcFormular.Controls.Add(this.tabSonderAfa);
      this.tcFormular.Controls.Add(this.tabGebaeudeAfa);
      this.tcFormular.Location = new System.Drawing.Point(0, 48);
      this.tcFormular.Name = "tcFormular";
      this.tcFormular.SelectedIndex = 0;
      this.tcFormular.Size = new System.Drawing.Size(584, 320);
      this.tcFormular.TabIndex = 46;
      // 
      // tabAllgemein
      // 
      this.tabAllgemein.Controls.Add(this.gbAllgemein);
      this.tabAllgemein.Location = new System.Drawing.Point(4, 24);
      this.tabAllgemein.Name = "tabAllgemein";
      this.tabAllgemein.Size = new System.Drawing.Size(576, 292);
      this.tabAllgemein.TabIndex = 0;
      this.tabAllgemein.Text = "Allgemein";
      // 
      // gbAllgemein
      // 
      this.gbAllgemein.Controls.Add(this.label4);
      this.gbAllgemein.Controls.Add(this.tbKalkZinssatz);
      this.gbAllgemein.Controls.Add(this.label5);
      this.gbAllgemein.Controls.Add(this.laWährung);
      this.gbAllgemein.Controls.Add(this.cbErinnerungswert);
      this.gbAllgemein.Controls.Add(this.laErinnerungswert);
      this.gbAllgemein.Controls.Add(this.tbGwgBetrag);
      this.gbAllgemein.Controls.Add(this.label3);
      this.gbAllgemein.Controls.Add(this.label2);
      this.gbAllgemein.Controls.Add(this.tbAfaDegressiv);
      this.gbAllgemein.Controls.Add(this.label1);
      this.gbAllgemein.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gbAllgemein.Location = new System.Drawing.Point(0, 0);
      this.gbAllgemein.Name = "gbAllgemein";
      this.gbAllgemein.Size = new System.Drawing.Size(576, 292);
      this.gbAllgemein.TabIndex = 0;
      this.gbAllgemein.TabStop = false;
      this.gbAllgemein.Text = "Allgemeine Angaben";
      // 
      // label4
      // 
      this.label4.Location = new System.Drawing.Point(384, 120);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(16, 16);
      this.label4.TabIndex = 10;
      this.label4.Text = "%";
      this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbKalkZinssatz
      // 
      this.tbKalkZinssatz.BackColor = System.Drawing.SystemColors.Window;
      this.tbKalkZinssatz.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbKalkZinssatz.Format = "n2";
      this.tbKalkZinssatz.Location = new System.Drawing.Point(280, 120);
      this.tbKalkZinssatz.MaxLength = 18;
      this.tbKalkZinssatz.MaxValue = new System.Decimal(new int[] {
                                                                    1316134902,
                                                                    2328,
                                                                    0,
                                                                    65536});
      this.tbKalkZinssatz.MinValue = new System.Decimal(new int[] {
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    0});
      this.tbKalkZinssatz.Name = "tbKalkZinssatz";
      this.tbKalkZinssatz.Size = new System.Drawing.Size(96, 21);
      this.tbKalkZinssatz.TabIndex = 3;
      this.tbKalkZinssatz.Text = "0,00";
      this.tbKalkZinssatz.Value = new System.Decimal(new int[] {
                                                                 0,
                                                                 0,
                                                                 0,
                                                                 0});
      // 
      // label5
      // 
      this.label5.Location = new System.Drawing.Point(8, 120);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(184, 24);
      this.label5.TabIndex = 8;
      this.label5.Text = "kalkulatorischer Zinssatz";
      this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // laWährung
      // 
      this.laWährung.Font = new System.Drawing.Font("Times New Roman", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.laWährung.Location = new System.Drawing.Point(384, 56);
      this.laWährung.Name = "laWährung";
      this.laWährung.Size = new System.Drawing.Size(48, 24);
      this.laWährung.TabIndex = 7;
      this.laWährung.Text = "€";
      this.laWährung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // cbErinnerungswert
      // 
      this.cbErinnerungswert.Location = new System.Drawing.Point(280, 88);
      this.cbErinnerungswert.Name = "cbErinnerungswert";
      this.cbErinnerungswert.Size = new System.Drawing.Size(24, 16);
      this.cbErinnerungswert.TabIndex = 2;
      // 
      // laErinnerungswert
      // 
      this.laErinnerungswert.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.laErinnerungswert.Location = new System.Drawing.Point(8, 88);
      this.laErinnerungswert.Name = "laErinnerungswert";
      this.laErinnerungswert.Size = new System.Drawing.Size(160, 24);
      this.laErinnerungswert.TabIndex = 5;
      this.laErinnerungswert.Text = "Erinnerungswert belassen";
      this.laErinnerungswert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbGwgBetrag
      // 
      this.tbGwgBetrag.BackColor = System.Drawing.SystemColors.Window;
      this.tbGwgBetrag.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbGwgBetrag.Format = "n2";
      this.tbGwgBetrag.Location = new System.Drawing.Point(280, 56);
      this.tbGwgBetrag.MaxLength = 18;
      this.tbGwgBetrag.MaxValue = new System.Decimal(new int[] {
                                                                 1316134902,
                                                                 2328,
                                                                 0,
                                                                 65536});
      this.tbGwgBetrag.MinValue = new System.Decimal(new int[] {
                                                                 0,
                                                                 0,
                                                                 0,
                                                                 0});
      this.tbGwgBetrag.Name = "tbGwgBetrag";
      this.tbGwgBetrag.Size = new System.Drawing.Size(96, 21);
      this.tbGwgBetrag.TabIndex = 1;
      this.tbGwgBetrag.Text = "0,00";
      this.tbGwgBetrag.Value = new System.Decimal(new int[] {
                                                              0,
                                                              0,
                                                              0,
                                                              0});
      // 
      // label3
      // 
      this.label3.Location = new System.Drawing.Point(8, 56);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(264, 24);
      this.label3.TabIndex = 3;
      this.label3.Text = "Grenzbetrag für geringwertige Wirschaftsgüter";
      this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(384, 24);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(16, 16);
      this.label2.TabIndex = 2;
      this.label2.Text = "%";
      this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbAfaDegressiv
      // 
      this.tbAfaDegressiv.BackColor = System.Drawing.SystemColors.Window;
      this.tbAfaDegressiv.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbAfaDegressiv.Format = "n2";
      this.tbAfaDegressiv.Location = new System.Drawing.Point(280, 24);
      this.tbAfaDegressiv.MaxLength = 18;
      this.tbAfaDegressiv.MaxValue = new System.Decimal(new int[] {
                                                                    1316134902,
                                                                    2328,
                                                                    0,
                                                                    65536});
      this.tbAfaDegressiv.MinValue = new System.Decimal(new int[] {
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    0});
      this.tbAfaDegressiv.Name = "tbAfaDegressiv";
      this.tbAfaDegressiv.Size = new System.Drawing.Size(96, 21);
      this.tbAfaDegressiv.TabIndex = 0;
      this.tbAfaDegressiv.Text = "0,00";
      this.tbAfaDegressiv.Value = new System.Decimal(new int[] {
                                                                 0,
                                                                 0,
                                                                 0,
                                                                 0});
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(8, 24);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(184, 24);
      this.label1.TabIndex = 0;
      this.label1.Text = "degressiver Abschreibungssatz";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tabSonderAfa
      // 
      this.tabSonderAfa.Controls.Add(this.gbSonderAfA);
      this.tabSonderAfa.Location = new System.Drawing.Point(4, 24);
      this.tabSonderAfa.Name = "tabSonderAfa";
      this.tabSonderAfa.Size = new System.Drawing.Size(576, 292);
      this.tabSonderAfa.TabIndex = 1;
      this.tabSonderAfa.Text = "Sonder-AfA";
      // 
      // gbSonderAfA
      // 
      this.gbSonderAfA.Controls.Add(this.lvSonderAfA);
      this.gbSonderAfA.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gbSonderAfA.ForeColor = System.Drawing.Color.Black;
      this.gbSonderAfA.Location = new System.Drawing.Point(0, 0);
      this.gbSonderAfA.Name = "gbSonderAfA";
      this.gbSonderAfA.Size = new System.Drawing.Size(576, 292);
      this.gbSonderAfA.TabIndex = 0;
      this.gbSonderAfA.TabStop = false;
      this.gbSonderAfA.Text = "Sonderabschreibung";
      // 
      // lvSonderAfA
      // 
      this.lvSonderAfA.AllowColumnReorder = true;
      this.lvSonderAfA.BackColor = System.Drawing.SystemColors.Window;
      this.lvSonderAfA.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                   this.chAfaArt,
                                                                                   this.chGueltigVon,
                                                                                   this.chGueltigBis,
                                                                                   this.chMaxSatz,
                                                                                   this.chZeitraum,
                                                                                   this.chMindestverbleib});
      this.lvSonderAfA.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lvSonderAfA.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lvSonderAfA.FullRowSelect = true;
      this.lvSonderAfA.GridLines = true;
      this.lvSonderAfA.HideSelection = false;
      this.lvSonderAfA.ItemActivateAktion = WindowsControlLibrary.ItemActivateAktion.BearbeiteListViewItem;
      this.lvSonderAfA.Location = new System.Drawing.Point(3, 17);
      this.lvSonderAfA.Name = "lvSonderAfA";
      this.lvSonderAfA.Protected = false;
      this.lvSonderAfA.Size = new System.Drawing.Size(570, 272);
      this.lvSonderAfA.TabIndex = 0;
      this.lvSonderAfA.View = System.Windows.Forms.View.Details;
      this.lvSonderAfA.ItemLöschen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvSonderAfA_ItemLöschen);
      this.lvSonderAfA.ItemBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.lvSonderAfA_ItemBearbeiten);
      this.lvSonderAfA.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvSonderAfA_ItemHinzufügen);
      this.lvSonderAfA.SelectedIndexChanged += new System.EventHandler(this.lvSonderAfA_SelectedIndexChanged);
      // 
      // chAfaArt
      // 
      this.chAfaArt.Text = "Afa-Art";
      this.chAfaArt.Width = 130;
      // 
      // chGueltigVon
      // 
      this.chGueltigVon.Text = "Gültig von";
      this.chGueltigVon.Width = 73;
      // 
      // chGueltigBis
      // 
      this.chGueltigBis.Text = "Gültig bis";
      this.chGueltigBis.Width = 71;
      // 
      // chMaxSatz
      // 
      this.chMaxSatz.Text = "max. Satz";
      this.chMaxSatz.Width = 72;
      // 
      // chZeitraum
      // 
      this.chZeitraum.Text = "Begünstigungszeitraum";
      this.chZeitraum.Width = 147;
      // 
      // chMindestverbleib
      // 
      this.chMindestverbleib.Text = "Mindestverbleib";
      this.chMindestverbleib.Width = 104;
      // 
      // tabGebaeudeAfa
      // 
      this.tabGebaeudeAfa.Controls.Add(this.gbGebaeudeAfA);
      this.tabGebaeudeAfa.Location = new System.Drawing.Point(4, 24);
      this.tabGebaeudeAfa.Name = "tabGebaeudeAfa";
      this.tabGebaeudeAfa.Size = new System.Drawing.Size(576, 292);
      this.tabGebaeudeAfa.TabIndex = 2;
      this.tabGebaeudeAfa.Text = "Gebäude-AfA";
      // 
      // gbGebaeudeAfA
      // 
      this.gbGebaeudeAfA.Controls.Add(this.lvGebaeudeAfA);
      this.gbGebaeudeAfA.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gbGebaeudeAfA.ForeColor = System.Drawing.Color.Black;
      this.gbGebaeudeAfA.Location = new System.Drawing.Point(0, 0);
      this.gbGebaeudeAfA.Name = "gbGebaeudeAfA";
      this.gbGebaeudeAfA.Size = new System.Drawing.Size(576, 292);
      this.gbGebaeudeAfA.TabIndex = 2;
      this.gbGebaeudeAfA.TabStop = false;
      this.gbGebaeudeAfA.Text = "Gebäudeabschreibung";
      // 
      // lvGebaeudeAfA
      // 
      this.lvGebaeudeAfA.AllowColumnReorder = true;
      this.lvGebaeudeAfA.BackColor = System.Drawing.SystemColors.Window;
      this.lvGebaeudeAfA.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                    this.chAfaArt2,
                                                                                    this.chGueltigVon2,
                                                                                    this.chGueltigBis2,
                                                                                    this.chStufenAnzahl});
      this.lvGebaeudeAfA.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lvGebaeudeAfA.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lvGebaeudeAfA.FullRowSelect = true;
      this.lvGebaeudeAfA.GridLines = true;
      this.lvGebaeudeAfA.HideSelection = false;
      this.lvGebaeudeAfA.ItemActivateAktion = WindowsControlLibrary.ItemActivateAktion.BearbeiteListViewItem;
      this.lvGebaeudeAfA.Location = new System.Drawing.Point(3, 17);
      this.lvGebaeudeAfA.Name = "lvGebaeudeAfA";
      this.lvGebaeudeAfA.Protected = false;
      this.lvGebaeudeAfA.Size = new System.Drawing.Size(570, 272);
      this.lvGebaeudeAfA.TabIndex = 1;
      this.lvGebaeudeAfA.View = System.Windows.Forms.View.Details;
      this.lvGebaeudeAfA.ItemLöschen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvGebaeudeAfA_ItemLöschen);
      this.lvGebaeudeAfA.ItemBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.lvGebaeudeAfA_ItemBearbeiten);
      this.lvGebaeudeAfA.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvGebaeudeAfA_ItemHinzufügen);
      this.lvGebaeudeAfA.SelectedIndexChanged += new System.EventHandler(this.lvGebaeudeAfA_SelectedIndexChanged);
      // 
      // chAfaArt2
      // 
      this.chAfaArt2.Text = "Afa-Art";
      this.chAfaArt2.Width = 86;
      // 
      // chGueltigVon2
      // 
      this.chGueltigVon2.Text = "Gültig von";
      this.chGueltigVon2.Width = 80;
      // 
      // chGueltigBis2
      // 
      this.chGueltigBis2.Text = "Gültig bis";
      this.chGueltigBis2.Width = 81;
      // 
      // chStufenAnzahl
      // 
      this.chStufenAnzahl.Text = "Stufenanzahl";
      this.chStufenAnzahl.Width = 109;
      // 
      // AbuEinrichtungDialog
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
      this.ClientSize = new System.Drawing.Size(584, 373);
      this.Controls.Add(this.tcFormular);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "AbuEinrichtungDialog";
      this.Text = "Anlagenbuchhaltung-Einrichtung";
      this.Controls.SetChildIndex(this.tcFormular, 0);
      this.Controls.SetChildIndex(this.buErweitern, 0);
      this.Controls.SetChildIndex(this.buOK, 0);
      this.Controls.SetChildIndex(this.buAbbrechen, 0);
      this.Controls.SetChildIndex(this.toolBar, 0);
      this.tcFormular.ResumeLayout(false);
      this.tabAllgemein.ResumeLayout(false);
      this.gbAllgemein.ResumeLayout(false);
      this.tabSonderAfa.ResumeLayout(false);
      this.gbSonderAfA.ResumeLayout(false);
      this.tabGebaeudeAfa.ResumeLayout(false);
      this.gbGebaeudeAfA.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    #region ListView-Events
    private void lvSonderAfA_ItemHinzufügen(object sender, ListViewEditEventArgs e)
    {
      // A blank record is created and its row inserted first, so the list shows the pending entry
      // while the detail form is open; on cancel the row and the blank record are removed again.
      aktSonderGebäudeAfa = new SonderGebäudeAfa();
      lvSonderAfA.InsertNewItem(aktSonderGebäudeAfa.ID);
      SonderabschreibungForm saf = new SonderabschreibungForm(aktSonderGebäudeAfa);
      if (saf.ShowDialog() == DialogResult.OK)
      {
        // The form's instance replaces the blank one. The whole list is then rebuilt, so the
        // provisional row inserted above is replaced by the stored rows.
        aktSonderGebäudeAfa = saf.AktSonderGebäudeAfa;
        UpdateLvSonderAfA();
      }
      else
      {
        lvSonderAfA.DeleteItem(aktSonderGebäudeAfa.ID);
        aktSonderGebäudeAfa.Delete();
      }
    }

    private void lvSonderAfA_ItemLöschen(object sender, ListViewEditEventArgs e)
    {
      // The confirmation is asked before the selection is checked, so with no row selected the
      // user confirms and nothing happens.
      DialogResult result = MessageBox.Show(Sprachtools.Translate(
        "Möchten Sie diese Sonderabschreibung wirklich löschen?"), Sprachtools.Translate(
        "Löschen"), MessageBoxButtons.YesNo);
      if (result == DialogResult.Yes)
      {
        if (lvSonderAfA.SelectedItems.Count == 0)
          return;
        // The Tag is cast to int, which assumes the row was created by UpdateLvSonderAfA or
        // InsertNewItem with an integer ID.
        SonderGebäudeAfa sAfa = new SonderGebäudeAfa((int)lvSonderAfA.SelectedItems[0].Tag);
        try
        {
          // The record is deleted first; the row goes only when that succeeds.
          sAfa.Delete();
          lvSonderAfA.DeleteItem(sAfa.ID);
        }
        catch (ApplicationException ex)
        {
          FenvitoEvents.Notification(ex, Sprachtools.Translate("Fehler beim Löschen"));
        }
      }
    }

    private void lvSonderAfA_ItemBearbeiten(object sender, ListViewEditEventArgs e)
    {
      // Rows without a Tag are ignored, so activating such a row opens no form.
      if (lvSonderAfA.SelectedItems.Count > 0 && lvSonderAfA.SelectedItems[0].Tag != null)
      {
        int ID = (int)lvSonderAfA.SelectedItems[0].Tag;
        // The entry is loaded fresh by ID rather than taken from the row, so the form edits the
        // stored values. After OK the list is rebuilt from storage.
        aktSonderGebäudeAfa = new SonderGebäudeAfa(ID);
        SonderabschreibungForm saf = new SonderabschreibungForm(aktSonderGebäudeAfa);
        if (saf.ShowDialog() == DialogResult.OK)
        {
          aktSonderGebäudeAfa = saf.AktSonderGebäudeAfa;
          UpdateLvSonderAfA();
        }
      }
    }

    /// <summary>
    /// This follows the same provisional-row pattern as the special depreciation add. Here the
    /// form's instance is not read back, and only the list is rebuilt on OK.
    /// </summary>
    private void lvGebaeudeAfA_ItemHinzufügen(object sender, ListViewEditEventArgs e)
    {
      aktSonderGebäudeAfa = new SonderGebäudeAfa();
      lvGebaeudeAfA.InsertNewItem(aktSonderGebäudeAfa.ID);
      GebäudeabschreibungForm gaf = new GebäudeabschreibungForm(aktSonderGebäudeAfa);
      if (gaf.ShowDialog() == DialogResult.OK)
        UpdateLvGebaeudeAfA();
      else
      {
        lvGebaeudeAfA.DeleteItem(aktSonderGebäudeAfa.ID);
        aktSonderGebäudeAfa.Delete();
      }
    }

    private void lvGebaeudeAfA_ItemLöschen(object sender, ListViewEditEventArgs e)
    {
      DialogResult result = MessageBox.Show(Sprachtools.Translate(
        "Möchten Sie diese Gebäudeabschreibung wirklich löschen?"), Sprachtools.Translate(
        "Löschen"), MessageBoxButtons.YesNo);
      if (result == DialogResult.Yes)
      {
        if (lvGebaeudeAfA.SelectedItems.Count == 0)
          return;
        SonderGebäudeAfa sAfa = new SonderGebäudeAfa((int)lvGebaeudeAfA.SelectedItems[0].Tag);
        try
        {
          // The record is deleted before its row is removed, so a failing delete leaves the row
          // visible and shows a notification.
          sAfa.Delete();
          lvGebaeudeAfA.DeleteItem(sAfa.ID);
        }
        catch (ApplicationException ex)
        {
          FenvitoEvents.Notification(ex, Sprachtools.Translate("Fehler beim Löschen"));
        }
      }
    }

    private void lvGebaeudeAfA_ItemBearbeiten(object sender, ListViewEditEventArgs e)
    {
      if (lvGebaeudeAfA.SelectedItems.Count > 0 && lvGebaeudeAfA.SelectedItems[0].Tag != null)
      {
        int ID = (int)lvGebaeudeAfA.SelectedItems[0].Tag;
        // The building entry is reloaded by ID for the form, and the list is refreshed only when
        // the form returns OK.
        aktSonderGebäudeAfa = new SonderGebäudeAfa(ID);
        GebäudeabschreibungForm gaf = new GebäudeabschreibungForm(aktSonderGebäudeAfa);
        if (gaf.ShowDialog() == DialogResult.OK)
        {
          UpdateLvGebaeudeAfA();
        }
      }
    }

    private void lvSonderAfA_SelectedIndexChanged(object sender, EventArgs e)
    {
      // A selection change can alter whether Löschen may be enabled, so the button states are
      // recomputed.
      UpdateButtons();
    }

    private void lvGebaeudeAfA_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The building list affects the delete button in the same way as the special list, so both
      // selection handlers call UpdateButtons.
      UpdateButtons();
    }
    #endregion
	}
  #endregion
}
