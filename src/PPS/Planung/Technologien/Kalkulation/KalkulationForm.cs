/*
 * Shows and maintains the cost calculations of one technology, lets the user run a calculation and
 * prints or archives the quantity tiers chosen in the result list. The constructor sets up the
 * designer controls, stops early when no user is logged in, runs Init to build the combo boxes,
 * toolbar buttons and event wiring, preselects the first calculation and a matching tier, then may
 * start a default or new calculation. Archiving collects the selected tiers and either exports
 * through a non-desktop report kernel on the calling thread, or shows a progress dialog while
 * CreatePDFThread builds the PDF through a PreviewForm. Both archive paths write the PDF into a
 * document folder and register it for the technology and, when the PPS settings ask for it, for
 * the base article. DatenAusDialog copies the edited fields and comment back into aktKalkulation.
 */
#region using

using System;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using Fenvito.Globalization;
using Fenvito.Mailing;
using CrystalDecisions.Shared;
using Benutzerverwaltung;
using FormularModul;
using WindowsControlLibrary;
using LicenseLibrary;
using PPS.Enumerations;
using PPS.Planung.Technologien.Kalkulation2;
using PPS.Planung.Technologien.Kalkulation2.Collections;
using PPS.Planung.Technologien.Kalkulation2.Controls;
using PPS.Planung.Technologien.Druckoptionen;
using CallaTia;


#endregion // using

namespace PPS.Planung.Technologien.Kalkulation
{
  public partial class KalkulationForm : WindowsControlLibrary.FenvitoBaseForm
  {
    /// <summary>
    /// Upper limit for the full archive file path; InsertToDocumentControl rejects any path whose
    /// length reaches this value.
    /// </summary>
    private const int MAX_PATH = 260;

    #region Controls
    private WindowsControlLibrary.FenvitoTabControl tabControl1;
    private KalkulationSuchPanel kalkulationSuchPanel1;
    private System.Windows.Forms.ImageList imageList1;
    private System.Windows.Forms.GroupBox groupBox7;
    private WindowsControlLibrary.FenvitoComboBox cobKalkVerfahren;
    private WindowsControlLibrary.FenvitoComboBox cobKalkBasis;
    private WindowsControlLibrary.FenvitoLabel laKalkBasis;
    private WindowsControlLibrary.FenvitoLabel laFertigung;
    private System.Windows.Forms.Timer timer1;
    private System.Windows.Forms.ColumnHeader chMengeAb;
    private System.Windows.Forms.ColumnHeader chMaterial;
    private System.Windows.Forms.ColumnHeader chFertigung;
    private System.Windows.Forms.ColumnHeader chHerstellkosten;
    private System.Windows.Forms.ColumnHeader chVerwaltung;
    private System.Windows.Forms.ColumnHeader chVertrieb;
    private System.Windows.Forms.ColumnHeader chSelbstkosten;
    private Panel panel1;
    private EditableListView lvMengStaffel;
    private System.ComponentModel.IContainer components;
    private TabPage tpGesamtkosten;
    private TabPage tpStückkosten;
    private TabPage tpZuschlagssätze;
    private TabPage tpSondereinzelkosten;
    private FenvitoLabel label2;
    private FenvitoLabel label3;
    internal DecimalTextBox dtbFertigungsSEK;
    internal DecimalTextBox dtbVertriebsSEK;
    private FenvitoTabControl tpKostenUndSätze;
    private EditableListView lvZuschlagssätze;
    private ColumnHeader chKostenbereich;
    private ColumnHeader chZuschlagssatz;
    private GroupBox groupBox2;
    private EditableListView lvMengStaffelProStück;
    private ColumnHeader chMengeAbStk;
    private ColumnHeader chMaterialStk;
    private ColumnHeader chFertigungStk;
    private ColumnHeader chHerstellkostenStk;
    private ColumnHeader chVerwaltungStk;
    private ColumnHeader chVertriebStk;
    private ColumnHeader chSelbstkostenStk;
    private FenvitoTabControl tabControl2;
    private TabPage tpKostenbereiche;
    private TabPage tpArbeitsgänge;
    private KalkulationsTreeView lvArbeitsgänge;
    private TabPage tpMaterialRessourcen;
    private KalkulationsTreeView lvMaterialienRessourcen;
    private TabPage tabZuschlag;
    private KalkulationsTreeView lvKalkulation;
    private ToolBarButton buWaWiÜberführen;
    private ToolBarButton buGrafik;
    private ToolBarButton buArchivieren;
    private ToolBarButton buGrossAnsicht;
    private Kalkulation aktKalkulation;
    private Technologie aktTechnologie;
    private TabPage tabKalkPrintOptions;
    private GroupBox groupBox3;
    private TabPage tabGrundl;
    private FenvitoSplitter fenvitoSplitter1;
    private GroupBox groupBox5;
    private KalkulationErgebnisControl ucKalkulationErgebnis;
    private KalkulationStaffelErgebnisControl ucKalkStaffelErgebnis;
    private FocusableGroupBox focusableGroupBox2;
    private FenvitoCheckBox cbAktuell;
    private TechnologiePicker ucTechnologie;
    private FenvitoLabel label1;
    private FenvitoDatePicker ucDateLetzteWaWiÜbernahme;
    private FenvitoLabel label11;
    private FenvitoLabel label27;
    private FenvitoLabel label26;
    private UserPicker ucBearbKalk;
    private FenvitoDatePicker ucDateKalkAm;
    private GroupBox gbSeparator;
    private FenvitoCheckBox cbMaterialkosten;
    private FenvitoCheckBox cbFremdleistungkosten;
    private FenvitoCheckBox cbLohnkosten;
    private FenvitoCheckBox cbMaschinenkosten;
    private FenvitoLabel lStrategie;
    private FenvitoLabel zLabel;
    private GroupBox groupBox4;
    private FenvitoLabel label5;
    private DecimalTextBox tbZuschlagMaterial;
    private DecimalTextBox tbZuschlagFL;
    private DecimalTextBox tbZuschlagLohn;
    private DecimalTextBox tbZuschlagMaschine;
    private FenvitoLabel label13;
    private FenvitoLabel label14;
    private FenvitoLabel label15;
    private FenvitoLabel label16;
    private FenvitoLabel label12;
    private FenvitoLabel label8;
    private FenvitoLabel label9;
    private FenvitoLabel lAusschussBezug;
    private FenvitoLabel fenvitoLabel1;
    private FenvitoLabel fenvitoLabel2;
    private FenvitoTextBox tbBeschreibung;
    private FenvitoLabel fenvitoLabel3;
    private TabPage tabPage1;
    private FenvitoRichTextBox rtbKommentar;
    private KalkPrintCheckBoxes ucKalkPrintOptions;
    private FenvitoComboBox cobTechStatus;
    #endregion // Controls

    #region Membervariablen
    /// <summary>
    /// Backing field for aktEinrichtung; stays null until the property is read for the first time.
    /// </summary>
    private FenvitoEinrichtung einrichtung;    		
    private PPSEinrichtung ppseinrichtung;
    /// <summary>
    /// Builds a .NET numeric format string from the quantity decimal places, e.g. a setting of 3
    /// gives "N3". Being static, it reads GetEinrichtung on every call instead of using the cached
    /// field.
    /// </summary>
    private static string anzahlNachkomma
    {
      get { return "N" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS; }
    }

    /// <summary>
    /// Same pattern for unit prices, but reads through the cached aktEinrichtung, e.g. 2 decimal
    /// places give "N2".
    /// </summary>
    private string anzahlNachkommaGeld
    {
      get { return "N" + aktEinrichtung.EinzelpreiseNKS_PPS; }
    }

    /// <summary>
    /// Lazy loader: the first read fetches the settings and stores them, and later reads return the
    /// stored instance without fetching again.
    /// </summary>
    private FenvitoEinrichtung aktEinrichtung
    {
      get
      {
        if (einrichtung != null)
          return einrichtung;
        return einrichtung = FenvitoEinrichtung.GetEinrichtung();
      }
    }

    /// <summary>
    /// Lazy loader for the PPS settings, read by the archive code to decide whether a copy also
    /// goes to the article documents.
    /// </summary>
    private PPSEinrichtung aktPPSEinrichtung
    {
      get
      {
        if (ppseinrichtung != null)
          return ppseinrichtung;
        return ppseinrichtung = PPSEinrichtung.GetEinrichtung();
      }
    }

    /// <summary>
    /// Quantity handed in by the caller; it picks the tier row to preselect and is required before
    /// the constructor will start a new calculation.
    /// </summary>
    private WertEinheit zeigemenge;
    private WertEinheit ZeigeMenge
    {
      get { return zeigemenge; }
    }

    /// <summary>
    /// Gibt an ob die Kalkulation abgebrochen wurde.
    /// </summary>
    private bool abbruch;
    /// <summary>
    /// Read-only view of abbruch, which the constructor resets to false.
    /// </summary>
    public bool AbbruchDurchBenutzer
    {
      get { return abbruch; }
    }

    private Zuschlagssatz[] zs;

    private bool Kalkulationsfehler;
    private bool neuKalkuliert;
    private KalkMengenStaffel kms;

    private KalkMengStaffelCollection kalkMengStaffelCollection = new KalkMengStaffelCollection();

    #endregion // Membervariablen

    #region Konstruktion
    /// <summary>
    /// Owner is assigned before InitializeComponent, and the base form is linked to the search
    /// panel and tab control before any data work starts.
    /// </summary>
    public KalkulationForm(Form owner, Technologie technologie, WertEinheit ZeigeMenge
      , KalkFormModus optionen, KalkFormAutoNeu autoNeu)
      : base(LizenzTyp.PPS, "50")
    {
      Owner = owner;
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      InitFenvitoBaseClass(kalkulationSuchPanel1, tabControl1, false);

      // Without a logged-in user the form keeps only its designer controls: Init, the toolbar
      // buttons and any automatic calculation are skipped.
      if (User.Current == null)
        return;

      PPS.Planung.Technologien.Kalkulation2.KalkulationLieferantenCache.ClearCache();

      this.optionen = optionen;

      // isLoading is true only around Init and UpdateButtons; the list selection and possible
      // calculation below run after it is reset.
      isLoading = true;
      abbruch = false;
      zeigemenge = ZeigeMenge;
      aktTechnologie = technologie;
      // Init reads optionen and aktTechnologie, so both must be assigned before this call.
      Init();
      UpdateButtons();
      isLoading = false;

      // A stored calculation exists: the first one is selected, then the tier row for ZeigeMenge;
      // if no row was chosen that way, the first tier row gets the focus.
      if (kalkulationSuchPanel1.ActiveListView.Items.Count > 0)
      {
        kalkulationSuchPanel1.ActiveListView.Items[0].Selected = true;

        if (!SelectListViewItem(ZeigeMenge)
            && ucKalkStaffelErgebnis.ActiveListView.Items.Count > 0)
        {
          ucKalkStaffelErgebnis.ActiveListView.Select();
          ucKalkStaffelErgebnis.Focus();
          ucKalkStaffelErgebnis.ActiveListView.Items[0].Selected = true;
        }

        // With an existing calculation, BeiBedarf means nothing is recalculated; e.g. BeiBedarf
        // and an empty list leads to Neu below, BeiBedarf and one listed calculation leads to no
        // calculation.
        if (autoNeu == KalkFormAutoNeu.BeiBedarf)
          autoNeu = KalkFormAutoNeu.Nie; // Kalkulation war ausgewählt -> NICHT Kalkulieren
      }

      // DefaultKalkulation wins regardless of the quantity; Neu runs only with a quantity, outside
      // search-only mode, and for Immer or a BeiBedarf that was not turned into Nie above.
      if (autoNeu == KalkFormAutoNeu.DefaultKalkulation)
      {
        DefaultKalkulation();
      }
      else if ((zeigemenge != null) && (optionen != KalkFormModus.NurKalkulationSuchen) && ((autoNeu == KalkFormAutoNeu.BeiBedarf) || (autoNeu == KalkFormAutoNeu.Immer)))
      {
        Neu();
      }
    }

    /// <summary>
    /// Form mode from the constructor; decides in Init whether the technology status may be
    /// changed.
    /// </summary>
    KalkFormModus optionen;

    #endregion // Konstruktion

    #region Init-Methoden

    private void Init()
    {
      // The mask is cleared before change handlers are attached a few steps later.
      LeereMaskeLaden(tabControl1);
      
      // The status combo is editable only in this mode with a technology; otherwise it is hidden
      // and the technology picker is widened to 484 by 23 pixels.
      if (optionen == KalkFormModus.KalkulierenUndStatusänderungErlauben && aktTechnologie != null)
      {
        cobTechStatus.Protected = false;
        cobTechStatus.DropDownStyle = ComboBoxStyle.DropDownList;
        cobTechStatus.Items.Clear();
        cobTechStatus.Items.AddRange(PPS.Enumerations.TechnologieStatus.GetValues());
        // The selection only matches when the technology status equals one of the values just
        // added.
        cobTechStatus.SelectedItem = aktTechnologie.Status;
      }
      else
      {
        cobTechStatus.Visible = false;
        ucTechnologie.Size = new Size(484, 23);
      }

      ChangedHandlerInstallieren(tabControl1);

      cbAktuell.Protected = true;
      ucKalkPrintOptions.Protected = true;

      kalkulationSuchPanel1.User = User.Current;
      kalkulationSuchPanel1.AktTechnologie = aktTechnologie;

      buDrucken.Visible = true;

      // Each new button takes an image from imageList1 (indices 0 to 3), which AddImageToImageList
      // appends to the toolbar images and whose returned index the button uses.
      buWaWiÜberführen = new ToolBarButton("Überführen");
      // The tooltip names the default variant of the base article; without a technology that part
      // is empty.
      buWaWiÜberführen.ToolTipText = "Überführen der Herstellkosten in den Produktionsartikel: '"
        + (aktTechnologie != null ? aktTechnologie.BasisArtikel.DefaultVariante.Bezeichnung : "") + "' - F12";
      buWaWiÜberführen.ImageIndex = AddImageToImageList(imageList1.Images[0]);

      buGrafik = new ToolBarButton("Grafik");
      buGrafik.ToolTipText = "Zeigt eine grafische Auswertung der Mengenstaffeln. - STRG+F6";
      buGrafik.ImageIndex = AddImageToImageList(imageList1.Images[1]);

      buArchivieren = new ToolBarButton("Archivieren");
      buArchivieren.ToolTipText = Sprachtools.Translate("Archiviert die aktuelle Kalkulation. - F11");
      buArchivieren.ImageIndex = AddImageToImageList(imageList1.Images[2]);

      buGrossAnsicht = new ToolBarButton("Großansicht");
      buGrossAnsicht.ToolTipText = "Zeigt eine vergrößerte Ansicht des Kalkulationsergebnisses - F6";
      buGrossAnsicht.ImageIndex = AddImageToImageList(imageList1.Images[3]);

      // The four buttons are inserted at toolbar positions 3 to 6 in this order, then the copy
      // button is removed.
      toolBar.Buttons.Insert(3, buWaWiÜberführen);
      toolBar.Buttons.Insert(4, buGrafik);
      toolBar.Buttons.Insert(5, buGrossAnsicht);
      toolBar.Buttons.Insert(6, buArchivieren);
      toolBar.Buttons.Remove(buKopieren);

      kalkulationSuchPanel1.KalkulationListView.SelectedIndexChanged
        += new EventHandler(KalkulationListView_SelectedIndexChanged);
      kalkulationSuchPanel1.KalkulationListView.ItemActivate
        += new EventHandler(KalkulationListView_ItemActivate);
      // Multi-select on the tier list lets Drucken and Archivieren act on several tiers at once.
      ucKalkStaffelErgebnis.ActiveListView.SelectedIndexChanged
        += new EventHandler(ActiveListView_SelectedIndexChanged);
      ucKalkStaffelErgebnis.ActiveListView.MultiSelect = true;

      // decimal(lo, mid, hi, negative, scale) with scale 1: 0 gives 0.0, and 9990 gives 999.0 for
      // MaxValue below, so each surcharge box accepts 0 to 999.0, shown with four decimals.
      tbZuschlagMaterial.MinValue = new decimal(0, 0, 0, false, 1);
      tbZuschlagMaschine.MinValue = new decimal(0, 0, 0, false, 1);
      tbZuschlagLohn.MinValue = new decimal(0, 0, 0, false, 1);
      tbZuschlagFL.MinValue = new decimal(0, 0, 0, false, 1);

      tbZuschlagMaterial.MaxValue = new decimal(9990, 0, 0, false, 1);
      tbZuschlagMaschine.MaxValue = new decimal(9990, 0, 0, false, 1);
      tbZuschlagLohn.MaxValue = new decimal(9990, 0, 0, false, 1);
      tbZuschlagFL.MaxValue = new decimal(9990, 0, 0, false, 1);

      tbZuschlagMaterial.Format = "n4";
      tbZuschlagMaschine.Format = "n4";
      tbZuschlagLohn.Format = "n4";
      tbZuschlagFL.Format = "n4";

      // Defaults are full costing and multi-stage calculation until a loaded calculation sets
      // other values.
      cobKalkBasis.DropDownStyle = ComboBoxStyle.DropDownList;
      cobKalkBasis.Items.Clear();
      cobKalkBasis.Items.AddRange(KalkBasis.GetValues());
      cobKalkBasis.SelectedItem = KalkBasis.Vollkosten;

      cobKalkVerfahren.DropDownStyle = ComboBoxStyle.DropDownList;
      cobKalkVerfahren.Items.Clear();
      cobKalkVerfahren.Items.AddRange(Kalkulationsverfahren.GetValues());
      cobKalkVerfahren.SelectedItem = Kalkulationsverfahren.Mehrstufig;

      SetColumnTypesForLvsZuschlagKalk();

      initZS();
     

      neuKalkuliert = false;
   }

    /// <summary>
    /// One type per column, in column order: the quantity is a plain decimal and the six cost
    /// columns are currency.
    /// </summary>
    private void SetColumnTypesForLvsZuschlagKalk()
    {
      FenvitoColumnTypes[] ct = new FenvitoColumnTypes[7];
      ct[0] = FenvitoColumnTypes.Decimal;   // Menge ab
      ct[1] = FenvitoColumnTypes.Currency;  // Material
      ct[2] = FenvitoColumnTypes.Currency;  // Fertigung    
      ct[3] = FenvitoColumnTypes.Currency;  // Herstellkosten
      ct[4] = FenvitoColumnTypes.Currency;  // Verwaltung
      ct[5] = FenvitoColumnTypes.Currency;  // Vertrieb
      ct[6] = FenvitoColumnTypes.Currency;  // Selbstkosten

      // Both tier lists share the same type array and are sorted by the chMengeAb column.
      lvMengStaffel.SetColumnTypes(ct);
      lvMengStaffel.SortBy(chMengeAb, true);

      lvMengStaffelProStück.SetColumnTypes(ct);
      lvMengStaffelProStück.SortBy(chMengeAb, true);
    }

    /// <summary>
    /// Selects the tier that applies to zeigeMenge and returns false only when there is no quantity
    /// or no row. The loop assumes rows sorted by increasing MengeAb and stops at the first later
    /// row of the same unit category whose threshold exceeds the quantity; the row before it is
    /// selected. Example: rows 1, 10, 100 and quantity 50 select 10; quantity 5 selects 1; quantity
    /// 500 selects 100.
    /// </summary>
    private bool SelectListViewItem(WertEinheit zeigeMenge)
    {
      if (zeigeMenge == null || ucKalkStaffelErgebnis.ActiveListView.Items.Count == 0)
        return false;

      ListViewItem firstItem = null;

      foreach (ListViewItem item in ucKalkStaffelErgebnis.ActiveListView.Items)
      {
        KalkMengenStaffel ms = item.Tag as KalkMengenStaffel;
        // The firstItem check means the first row is always taken, so a quantity below every
        // threshold still selects the first row; rows of another unit category never stop the
        // loop.
        if (ms != null && firstItem != null && ms.MengeAb.AktEinheit.Kategorie == zeigeMenge.AktEinheit.Kategorie && ms.MengeAb > zeigeMenge)
          break;
        firstItem = item;
      }

      if (firstItem != null)
      {
        ucKalkStaffelErgebnis.ActiveListView.Select();
        ucKalkStaffelErgebnis.ActiveListView.Focus();
        firstItem.Selected = true;
        firstItem.EnsureVisible();
      }

      return true;
    }

    #endregion // Init-Methoden

    #region Speicherung

    /// <summary>
    /// Copies date, editor, print flags, title and comment from the controls into aktKalkulation;
    /// does nothing when no calculation is loaded.
    /// </summary>
    private void DatenAusDialog()        
    {
      if (aktKalkulation != null)
      {
        // The calculation date comes from the database server, not the local clock.
        aktKalkulation.ZuletztKalkAm = new FenvitoDate(User.Current.Datenbankverbindung.GetDate());
        aktKalkulation.Bearbeiter = ucBearbKalk.Mitarbeiter;
        // Kalkulationstyp bleibt gleich, wurde bereits über den Konstruktor übergeben
        aktKalkulation.DruckFlags = (int)ucKalkPrintOptions.Flags;
        aktKalkulation.Bezeichnung = tbBeschreibung.Text; 

        // An empty comment creates no text object; an existing one is still overwritten below, so
        // clearing the box empties the stored comment.
        if (rtbKommentar.Text.Trim().Length == 0 && aktKalkulation.LangText == null)
          return;
				
        // Kalkulation hat noch keine Mehrsprachentextliste -> erstellen und speichern
        if (aktKalkulation.LangText == null)
        {
          // A new multilingual text is saved right away, before any language entry is attached.
          aktKalkulation.LangText = new MehrsprachenText(User.Current);
          aktKalkulation.LangText.Save();
        }

        // texteste besitzt keinen Rtf-Text -> als Sprache Standartsprache verwenden
        SprachText spr = null;
        // Without any entry a new one is built in the client's language; otherwise only the first
        // entry receives the RTF, and an entry that is not a SprachText leaves the comment
        // unchanged.
        if (aktKalkulation.LangText.Texte.Count == 0)
        {
          spr = new SprachText(aktKalkulation.LangText, User.Current.Mandant.SprachID);
        }
        else spr = aktKalkulation.LangText.Texte[0] as SprachText;
        if (spr != null)
        {
          spr.Rtf = rtbKommentar.Rtf;
        }
      }
}

    #endregion // Speicherung

    #region Drucken / Archivieren
		
    /// <summary>
    /// Prints only the tiers selected in the result list; rows whose Tag is null are skipped and
    /// nothing happens when none remain.
    /// </summary>
    protected override void Drucken()
    {
      if (ucKalkStaffelErgebnis.ActiveListView.SelectedItems.Count == 0)
        return;

      ArrayList kms2Print = new ArrayList();
      foreach (ListViewItem li in ucKalkStaffelErgebnis.ActiveListView.SelectedItems)
      {
        KalkMengenStaffel ms = (KalkMengenStaffel)li.Tag;
        if (ms != null)
          kms2Print.Add(ms);
      }

      if (kms2Print.Count == 0)
        return;

      TechnologieDruck.KalkulationDrucken(kms2Print, aktKalkulation, this);
    }

    /// <summary>
    /// Collects the selected tiers like Drucken, then chooses the export path from the report
    /// kernel's viewer type.
    /// </summary>
    private void Archivieren()
    {
      if (ucKalkStaffelErgebnis.ActiveListView.SelectedItems.Count == 0)
        return;

      ArrayList kms2Print = new ArrayList();
      foreach (ListViewItem li in ucKalkStaffelErgebnis.ActiveListView.SelectedItems)
      {
        KalkMengenStaffel ms = (KalkMengenStaffel)li.Tag;
        if (ms != null)
          kms2Print.Add(ms);
      }

      if (kms2Print.Count == 0)
        return;
			
      try
      {
        IKernel kernel = KernelBase.CreateKernel(User.Current);
        // A non-desktop viewer exports on this thread without the progress dialog; a null kernel
        // falls through to the dialog path.
        if ((kernel != null) && (kernel.CRViewerType != CRViewerType.Desktop))
        {
          CreatePDFNoThread(null, kms2Print, kernel);
          return;
        }

        using (TimeProgressDialog tpdlg = new TimeProgressDialog(false, false, true))
        {
          // The tier list travels to CreatePDFThread through the dialog's Tag.
          tpdlg.Tag = kms2Print;
          // With its own thread the export runs on the thread pool while the dialog is shown here;
          // otherwise it runs directly on this thread.
          if (PROGRESS_DLG_HAS_OWN_THREAD)
          {
            ThreadPool.QueueUserWorkItem(new WaitCallback(CreatePDFThread), tpdlg);
            tpdlg.ShowProgressDialog();
          }
          else
          {
            CreatePDFThread(tpdlg);
          }
        }
      }
      catch (Exception ex)
      {
        // Exceptions raised on this thread are shown as a warning rather than passed on.
        MessageBox.Show(ex.Message, Sprachtools.Translate("Kalkulation"),
          MessageBoxButtons.OK, MessageBoxIcon.Warning,
          MessageBoxDefaultButton.Button1);
      }
    }

    private void CreatePDFThread(object obj)
    {
      TimeProgressDialog dlg = obj as TimeProgressDialog;
      if (dlg == null)
        return;

      ArrayList kms2Print = dlg.Tag as ArrayList;

      string status;
      // Progress steps: data prepared, technology copy, and article copy only when
      // ArchivToArtikelstamm is set, giving 3 steps, else 2.
      dlg.SetRange(0, aktPPSEinrichtung.ArchivToArtikelstamm ? 3 : 2);
      dlg.SetDescription(Sprachtools.Translate("Kalkulationsdokumente erstellen und zu den Dokumenten hinzufügen!"));


      try
      {
        status = Sprachtools.Translate("Die Daten werden vorbereitet.");
        dlg.SetDetailDescription(status);

        // Create the Dataset "PrintDataset".
        Druckoptionen.KalkulationDataSet dsPrinting
            = TechnologieDruck.CreateDataSet(aktTechnologie, aktKalkulation, kms2Print);
        
        status = Sprachtools.Translate("Die Dokumente werden erstellt.");
        dlg.SetDetailDescription(status);
        dlg.Increment(1);

        DataSet dsTeileTechno = new DataSet();
        // DataTable.Clone copies only the columns, so the subreport receives an empty table with
        // the layout of NichtKalkPositionen.
        DataTable t = dsPrinting.Tables["NichtKalkPositionen"].Clone();
        dsTeileTechno.Tables.Add(t);

        SubreportDataSource[] subreportDataSources =
                new SubreportDataSource[] { new SubreportDataSource("KalkulationTeilbericht.rpt", dsTeileTechno) };

        using (PreviewForm pf = new PreviewForm(User.Current, 13, 1, 2, 0
                                                , null, dsPrinting, null, true, subreportDataSources))
        {
          //Create the reportdocument and insert it to the Documentcontrol of the Technologie und to
          //the Documentcontrol of the Artikelstammdata
          status = Sprachtools.Translate("Einfügen zu den Technologiedokumenten.");
          dlg.SetDetailDescription(status);
          dlg.Increment(1);

          bool b = InsertToDocumentControl(pf, aktTechnologie.Bezeichnung, aktTechnologie.Nummer
                                              , aktKalkulation.Nummer, aktTechnologie.ID, "TechnologieDokumente");

          // The article copy is attempted only when the technology copy succeeded.
          if (b && aktPPSEinrichtung.ArchivToArtikelstamm)
          {
            status = Sprachtools.Translate("Einfügen zu den Artikelstammdokumenten.");
            dlg.SetDetailDescription(status);
            dlg.Increment(1);
            InsertToDocumentControl(pf, aktTechnologie.Bezeichnung, aktTechnologie.Nummer
                                      , aktKalkulation.Nummer, aktTechnologie.BasisArtikel.ID, "ArtikelDokumente");
          }
        }
      }
      catch (Exception ex)
      {
        throw ex;
      }
      finally
      {
        // The progress dialog is closed whether the export succeeded or threw.
        dlg.CloseProgressDialog();
      }
    }

    private void CreatePDFNoThread(object obj, ArrayList kms2Print, IKernel kernel)
    {
      string status;
      try
      {
        // Create the Dataset "PrintDataset".
        Druckoptionen.KalkulationDataSet dsPrinting
            = TechnologieDruck.CreateDataSet(aktTechnologie, aktKalkulation, kms2Print);


        status = Sprachtools.Translate("PDF-Datei wird erstellt...");

        ProgressDialogAsync.StartProgressbar(this, status);

        //Create the reportdocument and insert it to the Documentcontrol of the Technologie und to
        //the Documentcontrol of the Artikelstammdata
        int intID = Tools.EncodeID(13, 1, 2, 1);
        // The ID built by EncodeID is passed through GetPrefForm with the database connection, and
        // the result picks the form the kernel loads.
        intID = Tools.GetPrefForm(dbConn, intID, "");
        DateTime PrefFormChangedDate;
        ReportDocumentHolder doc = kernel.LoadFormular(intID, out PrefFormChangedDate);

        DataSet dsTeileTechno = new DataSet();
        DataTable t = dsPrinting.Tables["NichtKalkPositionen"].Clone();
        dsTeileTechno.Tables.Add(t);

        SubreportDataSource[] subreportDataSources =
                new SubreportDataSource[] { new SubreportDataSource("KalkulationTeilbericht.rpt", dsTeileTechno) };

        kernel.PrepareReport(doc, false, true, null
                          , dsPrinting, subreportDataSources, null, "report");

        InsertToDocumentControl(kernel, doc, aktTechnologie.Bezeichnung, aktTechnologie.Nummer
                                            , aktKalkulation.Nummer, aktTechnologie.ID, "TechnologieDokumente");

        // Here the article copy does not depend on the result of the technology copy.
        if (aktPPSEinrichtung.ArchivToArtikelstamm)
          InsertToDocumentControl(kernel, doc, aktTechnologie.Bezeichnung, aktTechnologie.Nummer
                              , aktKalkulation.Nummer, aktTechnologie.BasisArtikel.ID, "ArtikelDokumente");

        // The progress bar is removed before the confirmation box, and again in finally so a
        // failure also clears it; exceptions reach the handler in Archivieren.
        ProgressDialogAsync.DisposeProgressbar();
        MessageBox.Show(Sprachtools.Translate("Die Kalkulation wurde den Dokumenten der Technologie hinzugefügt.")
                        , Sprachtools.Translate("Archivieren")
                        , MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      finally
      {
        ProgressDialogAsync.DisposeProgressbar();
      }
    }

    /// <summary>
    /// Exports the report as PDF into the document folder for ID and records it in TableName;
    /// returns false after showing any error, true otherwise.
    /// </summary>
    private bool InsertToDocumentControl(PreviewForm pf, string Name, string techNumber
                                              , int kalkNumber, int ID, string TableName)
    {
      string strFile = "";
      string strFilePath = "";
      try
      {
        // The base name is title, number and calculation number joined by underscores, then made
        // valid for the file system.
        strFile = Name.Trim() + "_" + techNumber.Trim() + "_" + kalkNumber;       // Dateiname
        // Dateinamen gültig machen
        strFile = ValidateFileName(strFile);

        string strPath = GetDocumentPath("Artikel", ID);

				// A missing folder is created; an empty path or a folder that still does not exist
				// ends in DirectoryNotFoundException.
				if (strPath.Length>0 && !Directory.Exists(strPath))
					Directory.CreateDirectory(strPath);

        if (!Directory.Exists(strPath))
          throw new DirectoryNotFoundException(Sprachtools.Translate("Der Dokumentenpfad ist ungültig."));

        string strFileName = strFile + ".pdf";

        int i = 0;
        // The folder path is joined without a separator, so it must end with one. Existing names
        // get a counter: if A_B_3.pdf exists, A_B_3(0).pdf is tried, then A_B_3(1).pdf and so on.
        while (File.Exists(strPath + strFileName))
          strFileName = strFile + "(" + i++ + ").pdf";

        strFile = strFileName;
        strFilePath = strPath + strFile;

        if (strFilePath.Length >= MAX_PATH)
          throw new PathTooLongException(Sprachtools.Translate("Der Dokumentenpfad ist länger als {0} Zeichen.", MAX_PATH));

        // create LocalDiskFile, export report as pdf-file
        pf.ExportToDisk(ExportFormatType.PortableDocFormat, strFilePath);

        InsertFileToDocumentTable(TableName, ID, strFilePath);
      }
      catch (Exception ex)
      {
        // The message names the exception type and shows the full path once it was built,
        // otherwise just the file name.
        string msg = ex.Message + "\r\rAusnahme: " + ex.GetType().ToString() +
                    "\rDateiname: " + ((strFilePath == "") ? strFile : strFilePath);

        MessageBox.Show(msg, "Fehler"
                       , MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
        return false; 
      }
      return true;
    }


    #endregion // Drucken / Archivieren

  }

}
