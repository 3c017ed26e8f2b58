/*
 * Shows a dialog for finding production orders or offers and returns the database ID of the
 * selected row. The filter pickers, the start-record box and the tab choice each reload the active
 * list through FAsLaden, which builds a paged query and fills one of two list views. The
 * sucheAktiv flag is cleared while a load runs, so that changes made during loading do not start a
 * second load. SetInitFA must be called before ShowDialog so that the first load can preselect
 * that order; afterwards SelectedID holds the chosen row or -1.
 */
#region Using Directives

using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito;
using Fenvito.Globalization;
using Benutzerverwaltung;

using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;

using PPS.Planung.Technologien;

using KundenModul;

#endregion

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Controls
{
	using Fertigungsauftrag = PPS.Fertigungsaufträge.Fertigungsauftrag; // PPS.Fertigungsauftrag is also a namespace (its print options)
  public class FASuchenDialog : WindowsControlLibrary.FenvitoBaseDialog
  {
    private System.Windows.Forms.GroupBox groupBox1;
    private Button buOK;
    private Button buAbbrechen;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;
    private FenvitoListView lvProduktion;
    private ColumnHeader chNummer;
    /// <summary>
    /// Page size: FAsLaden shows at most this many rows but fetches one row more to detect that the
    /// list was cut off.
    /// </summary>
    private int limit = 200;
    /// <summary>
    /// Lower date bound passed to FAsLaden; a year of 1900 or earlier, including the default value,
    /// means no date filter.
    /// </summary>
    private DateTime von;
    /// <summary>
    /// Start-record text at the last load; tbAb_Leave reloads only when the box differs from it.
    /// </summary>
    private string tbAbText = "1";

    /// <summary>
    /// Guard against nested loads: every handler sets it false before loading and true again
    /// afterwards.
    /// </summary>
    private bool sucheAktiv;
    private FenvitoTextBox tbAb;
    private FenvitoTextBox tbDatum;
    private KundenPicker ucKunde;
    private TechnologiePicker ucTechnologie;
    private FertigungsauftragPicker ucFA;
    private FenvitoLabel la5;
    private FenvitoLabel la3;
    private FenvitoLabel la2;
    private FenvitoLabel fenvitoLabel1;
    private FenvitoLabel la4;
    private FenvitoLabel laErgebnisse;
    /// <summary>
    /// Order to preselect after the first load; tab_SelectedIndexChanged clears it once it has been
    /// used.
    /// </summary>
    private PPS.Fertigungsaufträge.Fertigungsauftrag initFA;
    private ColumnHeader chTyp;
    private ColumnHeader chTech;
    private ColumnHeader chMenge;
    private ColumnHeader chBeginn;
    private ColumnHeader chEnde;
    private ColumnHeader chAngelegt;
    private ColumnHeader chEingesteuert;
    private ColumnHeader chKunden;
    private FenvitoTabControl tab;
    private TabPage tabAufträge;
    private TabPage tabAngebote;
    private FenvitoListView lvPlanung;
    private ColumnHeader columnHeader1;
    private ColumnHeader columnHeader2;
    private ColumnHeader columnHeader3;
    private ColumnHeader columnHeader4;
    private ColumnHeader columnHeader5;
    private ColumnHeader columnHeader6;
    private ColumnHeader columnHeader7;
    private ColumnHeader columnHeader8;
    private ColumnHeader columnHeader9;
    /// <summary>
    /// Status list handed to the order picker; its first entry is switched between 255 and 256 by
    /// the active tab.
    /// </summary>
    private int[] suchstatus;

    /// <summary>
    /// Tag of the selected row, or -1 when no row is selected; this value enables the OK button.
    /// </summary>
    private int auftragID = -1;

    public int SelectedID { get { return this.auftragID; } }

    public FASuchenDialog()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      // Without a logged-in user, setup stops after InitializeComponent, so no column types,
      // status list or search is configured.
      if (User.Current == null) return;

      // One type array built from the production list's column indices is applied to both lists.
      FenvitoColumnTypes[] types = new FenvitoColumnTypes[lvPlanung.Columns.Count];
      types[chNummer.Index] = FenvitoColumnTypes.String;
      types[chTyp.Index] = FenvitoColumnTypes.String;
      types[chTech.Index] = FenvitoColumnTypes.String;
      types[chKunden.Index] = FenvitoColumnTypes.String;
      types[chMenge.Index] = FenvitoColumnTypes.Int;
      types[chBeginn.Index] = FenvitoColumnTypes.DateTime;
      types[chEnde.Index] = FenvitoColumnTypes.DateTime;
      types[chEingesteuert.Index] = FenvitoColumnTypes.DateTime;
      types[chAngelegt.Index] = FenvitoColumnTypes.DateTime;

      this.lvPlanung.SetColumnTypes(types);
      this.lvProduktion.SetColumnTypes(types);

      UpdateButtons();
      tbAb.Text = "1";

      // The first entry is overwritten with 255 or 256 whenever the tab changes.
      suchstatus = new int[] {
        256,
        FertigungsauftragStatus.Disponiert.ID,
        FertigungsauftragStatus.Eingesteuert.ID,
        FertigungsauftragStatus.Terminiert.ID };
      this.ucFA.SuchStatus = this.suchstatus;

      // Enabled last, so control events raised during construction start no search.
      this.sucheAktiv = true;
    }

    public void SetInitFA(Fertigungsauftrag initFA)
    {
      this.initFA = initFA;
      this.ucFA.Fertigungsauftrag = initFA;
    }

    public new DialogResult ShowDialog()
    {
      // The tab starts at index 0, so selecting the offers tab raises SelectedIndexChanged, which
      // loads. Otherwise the index does not change, and the handler is called directly to do the
      // first load.
      if (this.initFA != null && this.initFA.Fertigungsauftragtyp == FertigungsauftragTyp.Planung)
        this.tab.SelectedTab = this.tabAngebote;
      else
        this.tab_SelectedIndexChanged(null, null);

      return base.ShowDialog();
    }

    public new DialogResult ShowDialog(DateTime von)
    {
      // Clearing the guard keeps the date box update from starting a load before the tab logic
      // below.
      this.sucheAktiv = false;
      this.von = von;
      if (von.Year > 1900) this.tbDatum.Text = von.ToShortDateString();
      this.sucheAktiv = true;

      if (this.initFA != null && this.initFA.Fertigungsauftragtyp == FertigungsauftragTyp.Planung)
        this.tab.SelectedTab = this.tabAngebote;
      else
        this.tab_SelectedIndexChanged(null, null);

      return base.ShowDialog();
    }

    private void FAsLaden(FertigungsauftragTyp fatyp, DateTime von)
    {
      int ab = 0;
      // Converts the one-based box value to a zero-based offset: "5" gives 4, "0" or text that is
      // not a number gives 0, and the box is rewritten as "1".
      if (!Int32.TryParse(tbAb.Text, out ab)) ab = 0; else ab = Math.Max(ab - 1, 0);
      tbAb.Text = "" + (ab + 1);
      // Each filter is added only for a positive picker ID; an empty string adds no condition.
      string whAuftragID = this.ucFA.AuftragID > 0 ? "AND fa.auftragid = " + this.ucFA.AuftragID + " " : "";
      string whTechID = this.ucTechnologie.TechnologieID > 0 ? "AND fa.originaltechnologieid = " + this.ucTechnologie.TechnologieID + " " : "";
      string whKundenID = this.ucKunde.KundenID > 0 ? "AND eb.geschaeftspartnerID = " + this.ucKunde.KundenID + " " : "";

      // A customer filter needs inner joins so that only orders linked to that customer remain;
      // without it, left joins also keep orders that have no customer document.
      string join = this.ucKunde.KundenID > 0 ? "" : "LEFT ";

      // The filter applies to booking rows, so dateStart becomes the earliest booking on or after
      // von.
      string whDatum = von.Year > 1900 ? "AND rb.dateVon >= '" + DbTools.DateTimeToDBValue(von) + "' " : "";

      // Only orders with at least one booking row appear. Grouping by order number lets MIN and
      // MAX span all of an order's bookings, and LIMIT skips ab rows and fetches limit+1 rows.
      string sql =
          "SELECT DISTINCT fa.aAuftragNummer, fa.auftragID, fa.fpSollmenge, fa.fpSollmengeWE, fa.fpZusatzmenge, fa.fpZusatzmengeWE, fa.eArt, fa.dateEingesteuert, fa.dateAngelegt, t.atechnologienummer, t.abezeichnung, MIN(rb.dateVon) AS dateStart, MAX(rb.dateBis) AS dateEnde, kd.aFirm1 " +
          "FROM fertigungsauftrag fa " +
          "JOIN ressourcenbelegung rb ON rb.feauid = fa.auftragid AND fa.bFertigungsauftragTyp = " + (int)fatyp + " " + whAuftragID + whTechID + whDatum +
          "JOIN technologie t ON t.technologieid = fa.technologieid " +
          join + "JOIN feauftragbelegzuordnung zuo ON zuo.FEAUftragID = fa.auftragid " +
          join + "JOIN bestellungArtikelPositionen bap ON bap.BestellungArtikelPositionenID = zuo.BestellungArtikelPositionenID " +
          join + "JOIN einkaufbeleg eb ON bap.bestellungID = eb.belegID " + whKundenID +
          join + "JOIN kunden kd ON eb.geschaeftspartnerID = kd.kundenID " +
          "GROUP BY fa.aAuftragNummer " +
          "ORDER BY fa.aAuftragNummer DESC LIMIT " + ab + ", " + (this.limit + 1);

      FenvitoDataTable dt = new FenvitoDataTable(User.Current.Datenbankverbindung, sql);
      FenvitoListView lv = fatyp == FertigungsauftragTyp.Planung ? this.lvPlanung : this.lvProduktion;
      lv.Items.Clear();

      int i = 0;
      // Stops after limit rows even though one more may have been fetched; that extra row only
      // signals truncation.
      for (i = 0; i < this.limit && !dt.EOF; i++)
      {
        ListViewItem item = new ListViewItem(new string[lv.Columns.Count]);
        item.SubItems[this.chNummer.Index].Text = dt.GetString("aAuftragNummer");
        item.SubItems[this.chTyp.Index].Text = FertigungsauftragArt.GetAuftragArtKürzel(dt.GetInt16("eArt"));

        item.SubItems[this.chTech.Index].Text = dt.GetString("atechnologienummer") + " - " + dt.GetString("abezeichnung");
        item.SubItems[this.chKunden.Index].Text = dt.GetNullsafeString("aFirm1");

        WertEinheit menge = WE.GetWertEinheit(dt, "fpSollmenge");
        WertEinheit zmenge = WE.GetWertEinheit(dt, "fpZusatzmenge");
        // Additional quantity is added only when both values exist; the number of decimals comes
        // from the installation settings, so 2 gives the format "n2".
        if (menge != null && zmenge != null) menge += zmenge;
        if (menge != null) item.SubItems[this.chMenge.Index].Text = menge.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenangabenNKS);

        if (!dt.IsDBNull("dateStart")) item.SubItems[this.chBeginn.Index].Text = dt.GetDateTime("dateStart").ToString();
        if (!dt.IsDBNull("dateEnde")) item.SubItems[this.chEnde.Index].Text = dt.GetDateTime("dateEnde").ToString();
        if (!dt.IsDBNull("dateEingesteuert")) item.SubItems[this.chEingesteuert.Index].Text = dt.GetDateTime("dateEingesteuert").ToShortDateString();
        if (!dt.IsDBNull("dateAngelegt")) item.SubItems[this.chAngelegt.Index].Text = dt.GetDateTime("dateAngelegt").ToShortDateString();

        // The order ID in the Tag is what the selection handlers read into auftragID.
        item.Tag = dt.GetInt32("auftragID");

        // The offers list shows the customer as its last column, the other columns in the same order.
        if (lv == this.lvPlanung)
        {
          // Built in production-list order (number, type, technology, customer, quantity and so
          // on), the customer subitem moves from index 3 to the end, matching the offers list
          // columns.
          ListViewItem.ListViewSubItem kunde = item.SubItems[this.chKunden.Index];
          item.SubItems.RemoveAt(this.chKunden.Index);
          item.SubItems.Add(kunde);
        }

        lv.Items.Add(item);
        dt.Next();
      }

      if (i == 0)
      {
        this.laErgebnisse.Text = Sprachtools.Translate("Ergebnisse: -");
        return;
      }

      // Rows are numbered from one: offset 4 with 200 rows gives "5 bis 204". A remaining row
      // means more results exist.
      this.laErgebnisse.Text = Sprachtools.Translate("Ergebnisse: {0} bis {1}", "" + (ab + 1), "" + (ab + i));
      if (!dt.EOF) this.laErgebnisse.Text += " " + Sprachtools.Translate("(Ergebnisliste abgeschnitten)");
    }

    /// <summary>
    /// Die Button-Aktivierungen auf Gültigkeit überprüfen
    /// </summary>
    private void UpdateButtons()
    {
      // OK stays disabled until a row in either list is selected.
      this.buOK.Enabled = !(this.auftragID == -1);
    }

    private void buOK_Click(object sender, System.EventArgs e)
    {
      DialogResult = DialogResult.OK;
      Close();
    }

    private void buAbbrechen_Click(object sender, System.EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
      Close();
    }

    private void lvProduktion_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // An empty selection, also caused when the other list clears its selection, resets the ID
      // and disables OK.
      if (this.lvProduktion.SelectedItems.Count == 0)
      {
        this.auftragID = -1;
        this.UpdateButtons();
        return;
      }

      // motwendig, sonst wird die vorher im anderen LV selektierte Aktion
      // ausgeführt:
      this.lvPlanung.SelectedItems.Clear();
      // Runs after the other list is cleared; that clearing resets auftragID to -1 through the
      // other handler, so the ID must be set afterwards.
      this.auftragID = (int)this.lvProduktion.SelectedItems[0].Tag;
      this.UpdateButtons();
    }

    private void lvPlanung_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (this.lvPlanung.SelectedItems.Count == 0)
      {
        this.auftragID = -1;
        this.UpdateButtons();
        return;
      }

      // motwendig, sonst wird die vorher im anderen LV selektierte Aktion
      // ausgeführt:
      this.lvProduktion.SelectedItems.Clear();
      // Runs after the production list is cleared, for the same reason as in the production
      // handler.
      this.auftragID = (int)this.lvPlanung.SelectedItems[0].Tag;
      this.UpdateButtons();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Vom Windows Form-Designer generierter Code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FASuchenDialog));
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.tab = new WindowsControlLibrary.FenvitoTabControl();
      this.tabAufträge = new System.Windows.Forms.TabPage();
      this.lvProduktion = new WindowsControlLibrary.FenvitoListView();
      this.chNummer = new System.Windows.Forms.ColumnHeader();
      this.chTyp = new System.Windows.Forms.ColumnHeader();
      this.chTech = new System.Windows.Forms.ColumnHeader();
      this.chMenge = new System.Windows.Forms.ColumnHeader();
      this.chBeginn = new System.Windows.Forms.ColumnHeader();
      this.chEnde = new System.Windows.Forms.ColumnHeader();
      this.chAngelegt = new System.Windows.Forms.ColumnHeader();
      this.chEingesteuert = new System.Windows.Forms.ColumnHeader();
      this.chKunden = new System.Windows.Forms.ColumnHeader();
      this.tabAngebote = new System.Windows.Forms.TabPage();
      this.lvPlanung = new WindowsControlLibrary.FenvitoListView();
      this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
      this.laErgebnisse = new WindowsControlLibrary.FenvitoLabel();
      this.la4 = new WindowsControlLibrary.FenvitoLabel();
      this.la5 = new WindowsControlLibrary.FenvitoLabel();
      this.la3 = new WindowsControlLibrary.FenvitoLabel();
      this.la2 = new WindowsControlLibrary.FenvitoLabel();
      this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
      this.tbAb = new WindowsControlLibrary.FenvitoTextBox();
      this.tbDatum = new WindowsControlLibrary.FenvitoTextBox();
      this.ucKunde = new KundenModul.KundenPicker();
      this.ucTechnologie = new PPS.Planung.Technologien.TechnologiePicker();
      this.ucFA = new PPS.Fertigungsaufträge.FertigungsauftragPicker();
      this.buAbbrechen = new System.Windows.Forms.Button();
      this.buOK = new System.Windows.Forms.Button();
      this.groupBox1.SuspendLayout();
      this.tab.SuspendLayout();
      this.tabAufträge.SuspendLayout();
      this.tabAngebote.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.tab);
      this.groupBox1.Controls.Add(this.laErgebnisse);
      this.groupBox1.Controls.Add(this.la4);
      this.groupBox1.Controls.Add(this.la5);
      this.groupBox1.Controls.Add(this.la3);
      this.groupBox1.Controls.Add(this.la2);
      this.groupBox1.Controls.Add(this.fenvitoLabel1);
      this.groupBox1.Controls.Add(this.tbAb);
      this.groupBox1.Controls.Add(this.tbDatum);
      this.groupBox1.Controls.Add(this.ucKunde);
      this.groupBox1.Controls.Add(this.ucTechnologie);
      this.groupBox1.Controls.Add(this.ucFA);
      this.groupBox1.Controls.Add(this.buAbbrechen);
      this.groupBox1.Controls.Add(this.buOK);
      this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.groupBox1.Location = new System.Drawing.Point(0, 0);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(818, 484);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Fertigungsauftrag suchen";
      // 
      // tab
      // 
      this.tab.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)));
      this.tab.ControlGuid = new System.Guid("131c4d22-af43-436b-bd3c-99039a537aec");
      this.tab.Controls.Add(this.tabAufträge);
      this.tab.Controls.Add(this.tabAngebote);
      this.tab.Location = new System.Drawing.Point(8, 112);
      this.tab.Name = "tab";
      this.tab.SelectedIndex = 0;
      this.tab.Size = new System.Drawing.Size(800, 331);
      this.tab.TabIndex = 17;
      this.tab.SelectedIndexChanged += new System.EventHandler(this.tab_SelectedIndexChanged);
      // 
      // tabAufträge
      // 
      this.tabAufträge.Controls.Add(this.lvProduktion);
      this.tabAufträge.Location = new System.Drawing.Point(4, 24);
      this.tabAufträge.Name = "tabAufträge";
      this.tabAufträge.Padding = new System.Windows.Forms.Padding(3);
      this.tabAufträge.Size = new System.Drawing.Size(792, 303);
      this.tabAufträge.TabIndex = 0;
      this.tabAufträge.Text = "Fertigungsaufträge";
      this.tabAufträge.UseVisualStyleBackColor = true;
      // 
      // lvProduktion
      // 
      this.lvProduktion.AllowColumnReorder = true;
      this.lvProduktion.BackColor = System.Drawing.SystemColors.Window;
      this.lvProduktion.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chTyp,
            this.chTech,
            this.chKunden,
            this.chMenge,
            this.chBeginn,
            this.chEnde,
            this.chAngelegt,
            this.chEingesteuert});
      this.lvProduktion.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lvProduktion.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lvProduktion.FullRowSelect = true;
      this.lvProduktion.GridLines = true;
      this.lvProduktion.HideSelection = false;
      this.lvProduktion.Location = new System.Drawing.Point(3, 3);
      this.lvProduktion.Name = "lvProduktion";
      this.lvProduktion.Protected = false;
      this.lvProduktion.Size = new System.Drawing.Size(786, 297);
      this.lvProduktion.TabIndex = 0;
      this.lvProduktion.UseCompatibleStateImageBehavior = false;
      this.lvProduktion.View = System.Windows.Forms.View.Details;
      this.lvProduktion.SelectedIndexChanged += new System.EventHandler(this.lvProduktion_SelectedIndexChanged);
      // 
      // chNummer
      // 
      this.chNummer.Text = "Autrag-Nr.";
      this.chNummer.Width = 80;
      // 
      // chTyp
      // 
      this.chTyp.Text = "Typ";
      this.chTyp.Width = 40;
      // 
      // chTech
      // 
      this.chTech.Text = "Technologie";
      this.chTech.Width = 150;
      // 
      // chKunden
      // 
      this.chKunden.Text = "Kunde";
      this.chKunden.Width = 200;
      // 
      // chMenge
      // 
      this.chMenge.Text = "Menge";
      this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.chMenge.Width = 130;
      // 
      // chBeginn
      // 
      this.chBeginn.Text = "Beginn";
      this.chBeginn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.chBeginn.Width = 130;
      // 
      // chEnde
      // 
      this.chEnde.Text = "Ende";
      this.chEnde.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.chEnde.Width = 130;
      // 
      // chAngelegt
      // 
      this.chAngelegt.Text = "angelegt";
      this.chAngelegt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.chAngelegt.Width = 90;
      // 
      // chEingesteuert
      // 
      this.chEingesteuert.Text = "eingesteuert";
      this.chEingesteuert.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.chEingesteuert.Width = 90;
      // 
      // tabAngebote
      // 
      this.tabAngebote.Controls.Add(this.lvPlanung);
      this.tabAngebote.Location = new System.Drawing.Point(4, 24);
      this.tabAngebote.Name = "tabAngebote";
      this.tabAngebote.Padding = new System.Windows.Forms.Padding(3);
      this.tabAngebote.Size = new System.Drawing.Size(792, 303);
      this.tabAngebote.TabIndex = 1;
      this.tabAngebote.Text = "Fertigungsangebote";
      this.tabAngebote.UseVisualStyleBackColor = true;
      // 
      // lvPlanung
      // 
      this.lvPlanung.AllowColumnReorder = true;
      this.lvPlanung.BackColor = System.Drawing.SystemColors.Window;
      this.lvPlanung.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader9});
      this.lvPlanung.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lvPlanung.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lvPlanung.FullRowSelect = true;
      this.lvPlanung.GridLines = true;
      this.lvPlanung.HideSelection = false;
      this.lvPlanung.Location = new System.Drawing.Point(3, 3);
      this.lvPlanung.Name = "lvPlanung";
      this.lvPlanung.Protected = false;
      this.lvPlanung.Size = new System.Drawing.Size(786, 297);
      this.lvPlanung.TabIndex = 1;
      this.lvPlanung.UseCompatibleStateImageBehavior = false;
      this.lvPlanung.View = System.Windows.Forms.View.Details;
      this.lvPlanung.SelectedIndexChanged += new System.EventHandler(this.lvPlanung_SelectedIndexChanged);
      // 
      // columnHeader1
      // 
      this.columnHeader1.Text = "Autrag-Nr.";
      this.columnHeader1.Width = 80;
      // 
      // columnHeader2
      // 
      this.columnHeader2.Text = "Typ";
      this.columnHeader2.Width = 40;
      // 
      // columnHeader3
      // 
      this.columnHeader3.Text = "Technologie";
      this.columnHeader3.Width = 150;
      // 
      // columnHeader4
      // 
      this.columnHeader4.Text = "Menge";
      this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.columnHeader4.Width = 130;
      // 
      // columnHeader5
      // 
      this.columnHeader5.Text = "Beginn";
      this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.columnHeader5.Width = 130;
      // 
      // columnHeader6
      // 
      this.columnHeader6.Text = "Ende";
      this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.columnHeader6.Width = 130;
      // 
      // columnHeader7
      // 
      this.columnHeader7.Text = "angelegt";
      this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.columnHeader7.Width = 90;
      // 
      // columnHeader8
      // 
      this.columnHeader8.Text = "eingesteuert";
      this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.columnHeader8.Width = 90;
      // 
      // columnHeader9
      // 
      this.columnHeader9.Text = "Kunde";
      this.columnHeader9.Width = 200;
      // 
      // laErgebnisse
      // 
      this.laErgebnisse.Location = new System.Drawing.Point(8, 80);
      this.laErgebnisse.Name = "laErgebnisse";
      this.laErgebnisse.Size = new System.Drawing.Size(800, 24);
      this.laErgebnisse.TabIndex = 16;
      this.laErgebnisse.Text = "Ergebnisse";
      this.laErgebnisse.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // la4
      // 
      this.la4.Location = new System.Drawing.Point(416, 52);
      this.la4.Name = "la4";
      this.la4.Size = new System.Drawing.Size(96, 24);
      this.la4.TabIndex = 15;
      this.la4.Text = "ab Datensatz";
      this.la4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // la5
      // 
      this.la5.Location = new System.Drawing.Point(624, 52);
      this.la5.Name = "la5";
      this.la5.Size = new System.Drawing.Size(80, 24);
      this.la5.TabIndex = 14;
      this.la5.Text = "ab Datum";
      this.la5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // la3
      // 
      this.la3.Location = new System.Drawing.Point(416, 24);
      this.la3.Name = "la3";
      this.la3.Size = new System.Drawing.Size(96, 24);
      this.la3.TabIndex = 13;
      this.la3.Text = "Technologie";
      this.la3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // la2
      // 
      this.la2.Location = new System.Drawing.Point(8, 52);
      this.la2.Name = "la2";
      this.la2.Size = new System.Drawing.Size(96, 24);
      this.la2.TabIndex = 12;
      this.la2.Text = "Kunde";
      this.la2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // fenvitoLabel1
      // 
      this.fenvitoLabel1.Location = new System.Drawing.Point(8, 24);
      this.fenvitoLabel1.Name = "fenvitoLabel1";
      this.fenvitoLabel1.Size = new System.Drawing.Size(96, 24);
      this.fenvitoLabel1.TabIndex = 11;
      this.fenvitoLabel1.Text = "Fert.-Auftrag";
      this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbAb
      // 
      this.tbAb.Location = new System.Drawing.Point(512, 52);
      this.tbAb.Name = "tbAb";
      this.tbAb.Size = new System.Drawing.Size(97, 21);
      this.tbAb.TabIndex = 10;
      this.tbAb.Leave += new System.EventHandler(this.tbAb_Leave);
      // 
      // tbDatum
      // 
      this.tbDatum.BackColor = System.Drawing.Color.Beige;
      this.tbDatum.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbDatum.Location = new System.Drawing.Point(704, 52);
      this.tbDatum.Name = "tbDatum";
      this.tbDatum.Protected = true;
      this.tbDatum.ReadOnly = true;
      this.tbDatum.Size = new System.Drawing.Size(104, 21);
      this.tbDatum.TabIndex = 9;
      this.tbDatum.TabStop = false;
      // 
      // ucKunde
      // 
      this.ucKunde.KundenNummer = "";
      this.ucKunde.KundeValidieren = true;
      this.ucKunde.Location = new System.Drawing.Point(104, 52);
      this.ucKunde.Name = "ucKunde";
      this.ucKunde.Size = new System.Drawing.Size(280, 20);
      this.ucKunde.TabIndex = 8;
      this.ucKunde.AuswahlGeändert += new System.EventHandler(this.ucKunde_AuswahlGeändert);
      // 
      // ucTechnologie
      // 
      this.ucTechnologie.Location = new System.Drawing.Point(512, 24);
      this.ucTechnologie.Name = "ucTechnologie";
      this.ucTechnologie.Size = new System.Drawing.Size(296, 21);
      this.ucTechnologie.TabIndex = 7;
      this.ucTechnologie.AuswahlGeändert += new System.EventHandler(this.ucTechnologie_AuswahlGeändert);
      // 
      // ucFA
      // 
      this.ucFA.Fertigungsauftrag = null;
      this.ucFA.Location = new System.Drawing.Point(104, 24);
      this.ucFA.Name = "ucFA";
      this.ucFA.Size = new System.Drawing.Size(280, 21);
      this.ucFA.TabIndex = 6;
      this.ucFA.AuswahlGeändert += new System.EventHandler(this.ucFA_AuswahlGeändert);
      // 
      // buAbbrechen
      // 
      this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.buAbbrechen.Location = new System.Drawing.Point(703, 451);
      this.buAbbrechen.Name = "buAbbrechen";
      this.buAbbrechen.Size = new System.Drawing.Size(105, 24);
      this.buAbbrechen.TabIndex = 2;
      this.buAbbrechen.Text = "&Abbrechen";
      this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
      // 
      // buOK
      // 
      this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.buOK.Location = new System.Drawing.Point(528, 451);
      this.buOK.Name = "buOK";
      this.buOK.Size = new System.Drawing.Size(164, 24);
      this.buOK.TabIndex = 1;
      this.buOK.Text = "In Plantafel &suchen";
      this.buOK.Click += new System.EventHandler(this.buOK_Click);
      // 
      // FASuchenDialog
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
      this.ClientSize = new System.Drawing.Size(818, 484);
      this.Controls.Add(this.groupBox1);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "FASuchenDialog";
      this.Text = "Fertigungsauftragsübersicht";
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.tab.ResumeLayout(false);
      this.tabAufträge.ResumeLayout(false);
      this.tabAngebote.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Reloads the active tab's list with the new order filter. The guard is set back to true
    /// whether or not a load ran.
    /// </summary>
    private void ucFA_AuswahlGeändert(object sender, EventArgs e)
    {
      if (this.sucheAktiv)
      {
        this.sucheAktiv = false;
        this.tbAbText = this.tbAb.Text;
        FAsLaden(this.tab.SelectedTab == this.tabAngebote ? FertigungsauftragTyp.Planung : FertigungsauftragTyp.Standard, this.von);
      }
      this.sucheAktiv = true;
    }

    /// <summary>
    /// Same reload as the order picker, for a changed technology filter.
    /// </summary>
    private void ucTechnologie_AuswahlGeändert(object sender, EventArgs e)
    {
      if (this.sucheAktiv)
      {
        this.sucheAktiv = false;
        this.tbAbText = this.tbAb.Text;
        FAsLaden(this.tab.SelectedTab == this.tabAngebote ? FertigungsauftragTyp.Planung : FertigungsauftragTyp.Standard, this.von);
      }
      this.sucheAktiv = true;
    }

    /// <summary>
    /// Same reload as the order picker, for a changed customer filter; the join kind in FAsLaden
    /// also depends on it.
    /// </summary>
    private void ucKunde_AuswahlGeändert(object sender, EventArgs e)
    {
      if (this.sucheAktiv)
      {
        this.sucheAktiv = false;
        this.tbAbText = this.tbAb.Text;
        FAsLaden(this.tab.SelectedTab == this.tabAngebote ? FertigungsauftragTyp.Planung : FertigungsauftragTyp.Standard, this.von);
      }
      this.sucheAktiv = true;
    }

    private void tab_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (this.sucheAktiv)
      {
        this.sucheAktiv = false;
        FertigungsauftragTyp ftyp = this.tab.SelectedTab == this.tabAngebote ? FertigungsauftragTyp.Planung : FertigungsauftragTyp.Standard;
        // Makes the picker offer orders that fit the active tab.
        this.suchstatus[0] = this.tab.SelectedTab == this.tabAngebote ? 255 : 256;
        this.ucFA.SuchStatus = this.suchstatus;

        // An order already chosen in the picker whose type does not match the new tab is removed,
        // since it would filter the list down to nothing.
        if (this.ucFA.AuftragID > 0 && this.ucFA.Fertigungsauftrag.Fertigungsauftragtyp != ftyp)
          this.ucFA.Fertigungsauftrag = null;

        this.tbAbText = this.tbAb.Text;
        this.FAsLaden(ftyp, this.von);

        // Runs only on the first load: the matching row, if it is on the loaded page, is selected
        // and scrolled into view. Selecting it sets auftragID through the list's selection
        // handler.
        if (this.initFA != null)
        {
          FenvitoListView lv = ftyp == FertigungsauftragTyp.Planung ? this.lvPlanung : this.lvProduktion;
          foreach (ListViewItem item in lv.Items)
          {
            if ((int)item.Tag == this.initFA.ID)
            {
              item.Selected = true;
              lv.EnsureVisible(item.Index);
              break;
            }
          }
          this.initFA = null;
        }
      }
      this.sucheAktiv = true;
    }

    private void tbAb_Leave(object sender, EventArgs e)
    {
      if (this.sucheAktiv)
      {
        // Leaving the box without a change does not reload.
        if (this.tbAb.Text != this.tbAbText)
        {
          this.sucheAktiv = false;
          this.tbAbText = this.tbAb.Text;
          FAsLaden(this.tab.SelectedTab == this.tabAngebote ? FertigungsauftragTyp.Planung : FertigungsauftragTyp.Standard, this.von);
        }
      }
      this.sucheAktiv = true;
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      // The configured search key reloads the active tab and is consumed by returning true.
      if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Suchen))
      {
        if (this.sucheAktiv)
          FAsLaden(this.tab.SelectedTab == this.tabAngebote ? FertigungsauftragTyp.Planung : FertigungsauftragTyp.Standard, this.von);
        
        this.sucheAktiv = true;
        return true;
      }

      return base.ProcessCmdKey(ref msg, keyData);
    }
  }
}
