/*
 * Shows one row per customer or supplier for the dunning process, with columns for number,
 * company, dunning level, count of open items, amount, interest, fee and last dunning date.
 * FillListView builds each row from a MahnVorschlag computed by a per-partner aggregate query.
 * FillListViewMahnung fills the rows straight from a query over existing dunning records.
 * UpdateKundenListView rewrites a single row that is already shown. Every path colours
 * non-positive amounts blue and picks an icon by comparing the dunning level with the maximum
 * level from FiBuParameter.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using GeschäftspartnerModul;
using Benutzerverwaltung;
using FiBuModul;
using Fenvito.Globalization;

namespace MahnwesenModul
{
  public class KundenListView : FenvitoListView
  {
    bool isVerkauf;

    /// <summary>
    /// Only relabels the company and number column headers; the rows already shown are left as they
    /// are.
    /// </summary>
    public bool IsVerkauf
    {
      get {return this.isVerkauf;}
      set
      {
        this.isVerkauf = value;
        this.chFiName.Text = isVerkauf ? "Kunde" : "Lieferant";
        this.chKuNr.Text = isVerkauf ? "KundenNr" : "Lief.Nr";
      }
    }

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ToolTip toolTip; // ControlLib. Members
    public System.Windows.Forms.ColumnHeader chKuNr;
    public System.Windows.Forms.ColumnHeader chFiName;
    public System.Windows.Forms.ColumnHeader chAnzahlOP;
    public System.Windows.Forms.ColumnHeader chBetrag;
    public System.Windows.Forms.ColumnHeader chLM;
    public System.Windows.Forms.ColumnHeader chZinsenM;
    public System.Windows.Forms.ColumnHeader chGebührM;
    private System.Windows.Forms.ImageList imageList;
    public System.Windows.Forms.ColumnHeader chMahnStM;
    /// <summary>
    /// Icon indexes into imageList. They are chosen by comparing a row's dunning level with the
    /// maximum level: 0 when it is below, 1 when equal, 2 when above.
    /// </summary>
    int ImageIndexG = 0;
    int ImageIndexY = 1;
    int ImageIndexR = 2;

    #region Konstruktor und Initialisierung

    /// <summary>
    /// The columnTypes array is sized by Columns.Count and filled by each header's Index, so it
    /// only works after InitializeComponent has added the headers. Any new column needs an entry
    /// here, or it keeps the enum's default value.
    /// </summary>
    public KundenListView()
    {
      InitializeComponent();
      // Sortierungsart der Spalten eintragen
      FenvitoColumnTypes[] columnTypes = 
        new FenvitoColumnTypes[Columns.Count];    
      columnTypes[this.chKuNr.Index] = FenvitoColumnTypes.Text;
      columnTypes[this.chFiName.Index] = FenvitoColumnTypes.Textnocase;
      columnTypes[this.chMahnStM.Index] = FenvitoColumnTypes.Text;
      columnTypes[this.chAnzahlOP.Index] = FenvitoColumnTypes.Text;
      columnTypes[this.chBetrag.Index] = FenvitoColumnTypes.Decimal;
      columnTypes[this.chZinsenM.Index] = FenvitoColumnTypes.Decimal;
      columnTypes[this.chGebührM.Index] = FenvitoColumnTypes.Decimal;
      columnTypes[this.chLM.Index] = FenvitoColumnTypes.Datum;
      SetColumnTypes(columnTypes);     
    }

    /// <summary>
    /// Disposing components also releases imageList and toolTip, since both were created with that
    /// container.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
        toolTip.Dispose();
        toolTip = null;
      }
      base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
      this.components = new Container();
      System.Resources.ResourceManager rm = 
        new System.Resources.ResourceManager(typeof(KundenListView));
      this.imageList = new System.Windows.Forms.ImageList(this.components);
      this.chKuNr = new System.Windows.Forms.ColumnHeader();
      this.chFiName = new System.Windows.Forms.ColumnHeader();
      this.chMahnStM = new System.Windows.Forms.ColumnHeader();
      this.chAnzahlOP = new System.Windows.Forms.ColumnHeader();
      this.chBetrag = new System.Windows.Forms.ColumnHeader();
      this.chZinsenM = new System.Windows.Forms.ColumnHeader();
      this.chGebührM = new System.Windows.Forms.ColumnHeader();
      this.chLM = new System.Windows.Forms.ColumnHeader();
      this.toolTip = new System.Windows.Forms.ToolTip(this.components);
      // 
      // imageList
      // 
      this.imageList.ImageSize = new System.Drawing.Size(16, 16);
      this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(rm.GetObject("imageList.ImageStream")));      
      this.imageList.TransparentColor = System.Drawing.Color.Transparent;

      // 
      // chKuNr
      // 
      this.chKuNr.Text = "Ku/LiNr.";
      this.chKuNr.Width = 80;
      // 
      // chFiName
      // 
      this.chFiName.Text = "Firma";
      this.chFiName.Width = 150;
      // 
      // chMahnStM
      // 
      this.chMahnStM.Text = "MahnSt";
      // 
      // chAnzahlOP
      // 
      this.chAnzahlOP.Text = "Anzahl OPs";
      this.chAnzahlOP.TextAlign = HorizontalAlignment.Right;
      this.chAnzahlOP.Width = 70;
      // 
      // chBetrag
      // 
      this.chBetrag.Text = "Mahnbetrag";
      this.chBetrag.TextAlign = HorizontalAlignment.Right;
      this.chBetrag.Width = 80;
      // 
      // chZinsenM
      // 
      this.chZinsenM.Text = "Zinsen";
      this.chZinsenM.TextAlign = HorizontalAlignment.Right;
      // 
      // chGebührM
      // 
      this.chGebührM.Text = "Gebühr";
      this.chGebührM.TextAlign = HorizontalAlignment.Right;
      // 
      // chLM
      // 
      this.chLM.Text = "LtzMahn";
      this.chLM.Width = 90;
      // 
      // columnHeaders
      // 
      this.Columns.AddRange(new[] {this.chKuNr, 
                                    this.chFiName, 
                                    this.chMahnStM,
                                    this.chAnzahlOP, this.chBetrag, this.chZinsenM, 
                                    this.chGebührM, this.chLM});

      this.SmallImageList = this.imageList;
    }
    #endregion

    /// <summary>
    /// query is a fragment placed after the select list and before "group by". The per-partner
    /// query also appends " and op.KundenID = …" to it, so the fragment must end in a WHERE clause.
    /// Rows are gathered in memory first and then swapped in all at once.
    /// </summary>
    public void FillListView(User user, string query)
    {
      int gesetzlZahlungsfrist = 
        FiBuParameter.GetFibuParameter().Zahlungsfrist;
      
      int maxMahnStufe =
      FiBuParameter.GetFibuParameter().MaxMahnStufe;

      ArrayList listItems = new ArrayList(1000);
      using (IDataReaderEx dr = user.Datenbankverbindung.getResultReaderEx(
        "select op.KundenID , ku.Nummer " + query + " group by op.KundenID  order by ku.Nummer "))
      {
        while (dr.Read())
        {
          // Liste der Gesch. zu Ermittlung der MahnStufe anlegen
          Geschäftspartner kunde = Geschäftspartner.CreateGeschäftspartner(dr.GetInt32("KundenID"));

          // Each open item is converted with op.fpKurs and rounded to two decimals before summing.
          // For example, a balance of 100.00 at a rate of 1.1 adds 110.00. Only items with
          // bMahnstatus=1 count.
          string s = 
            "select max(op.MahnStufe) as Stufe, " +
            "sum(ROUND(fpZinsen*op.fpKurs,2)) as Zinsen, " +
            " sum(ROUND((fpRestbetragSoll - fpRestbetragHaben)*op.fpKurs,2)) as Restbetrag, " +
            "count(*) as anzahl, op.WaehrungID as WaehrungID " +
            query + " and op.KundenID = " + kunde.ID + " and bMahnstatus=1 group by op.KundenID";

          MahnVorschlag mahnv = new MahnVorschlag(user, kunde, s, gesetzlZahlungsfrist);

          ListViewItem item = new ListViewItem(new string[Columns.Count]);
          item.SubItems[this.chKuNr.Index].Text = dr.GetInt32("Nummer").ToString();
          item.SubItems[this.chFiName.Index].Text = kunde.Firmenname;
          item.SubItems[this.chMahnStM.Index].Text = mahnv.MahnStufe.ToString();
          item.SubItems[this.chAnzahlOP.Index].Text = mahnv.AnzahlOPs.ToString();
          item.SubItems[this.chBetrag.Index].Text = mahnv.BetragOPs.ToString("n2");
          item.SubItems[this.chZinsenM.Index].Text = mahnv.ZinsenOPs.ToString("n2");
          item.SubItems[this.chGebührM.Index].Text = mahnv.Gebühr.ToString("n2");
          // The cell stays empty when the date equals DateTime.MinValue (1/1/0001), which stands
          // for no dunning yet.
          item.SubItems[this.chLM.Index].Text = kunde.MahnungDate == null ||
            kunde.MahnungDate.Date == new DateTime(1,1,1) ?
            "" :
            kunde.MahnungDate.Date.ToShortDateString();

          // The Tag holds the MahnVorschlag ID, which lets the row be matched back to its
          // proposal.
          item.Tag = mahnv.ID;
          listItems.Add(item);
          // Blue marks a partner whose dunning amount is zero or negative, such as a credit
          // balance.
          if (mahnv.BetragOPs <= 0)
          {
            item.ForeColor = Color.Blue;
          }

          // With a maximum level of 3, level 4 gets icon 2, level 3 gets icon 1, and levels 0 to 2
          // get icon 0.
          if (mahnv.MahnStufe > maxMahnStufe)
            item.ImageIndex = ImageIndexR;
          else if (mahnv.MahnStufe == maxMahnStufe)
            item.ImageIndex = ImageIndexY;
          else
            item.ImageIndex = ImageIndexG;
        }
      }

      // Clearing, then adding every item in one AddRange between BeginUpdate and EndUpdate, avoids
      // repainting after each item.
      this.Items.Clear();
      this.BeginUpdate();
      this.Items.AddRange((ListViewItem[])
        listItems.ToArray(typeof(ListViewItem)));
      this.EndUpdate();
    }

    /// <summary>
    /// Unlike FillListView, query here is a complete statement. It must return the columns Nummer,
    /// aFirma, MahnStufe, AnzahlOP, fpBetragM, fpZinsenM, fpGebuehrM, dateMahnung and MahnungID,
    /// and the Tag gets MahnungID.
    /// </summary>
    public void FillListViewMahnung(User user, string query)
    {
      int maxMahnStufe =
        FiBuParameter.GetFibuParameter().MaxMahnStufe;

      ArrayList itemlist = new ArrayList(1000);
      using (IDataReaderEx dr = user.Datenbankverbindung.getResultReaderEx(query))
      {
        while (dr.Read())
        {
          ListViewItem item = new ListViewItem(new string[Columns.Count]);
          item.SubItems[this.chKuNr.Index].Text = dr.GetInt32("Nummer").ToString();
          item.SubItems[this.chFiName.Index].Text = dr.GetString("aFirma");
          item.SubItems[this.chMahnStM.Index].Text = dr.GetInt32("MahnStufe").ToString();
          item.SubItems[this.chAnzahlOP.Index].Text = dr.GetInt32("AnzahlOP").ToString();
          item.SubItems[this.chBetrag.Index].Text = dr.GetDecimal("fpBetragM").ToString("n2");
          item.SubItems[this.chZinsenM.Index].Text = dr.GetDecimal("fpZinsenM").ToString("n2");
          item.SubItems[this.chGebührM.Index].Text = dr.GetDecimal("fpGebuehrM").ToString("n2");
          item.SubItems[this.chLM.Index].Text = dr.GetDateTime("dateMahnung").ToShortDateString();
          item.Tag = dr.GetInt32("MahnungID");

          itemlist.Add(item);

          if (dr.GetDecimal("fpBetragM") <= 0)
          {
            item.ForeColor = Color.Blue;
          }

          if (dr.GetInt32("MahnStufe") > maxMahnStufe)
            item.ImageIndex = ImageIndexR;
          else if (dr.GetInt32("MahnStufe") == maxMahnStufe)
            item.ImageIndex = ImageIndexY;
          else
            item.ImageIndex = ImageIndexG;
        }
      }

      this.Items.Clear();
      this.BeginUpdate();
      this.Items.AddRange((ListViewItem[])
        itemlist.ToArray(typeof(ListViewItem)));
      this.EndUpdate();
    }

    /// <summary>
    /// Looks up the row whose Tag equals aktFirma.ID and does nothing when no such row exists.
    /// Missing subitems are padded first, so every column index used below is valid.
    /// </summary>
    public void UpdateKundenListView(Geschäftspartner aktFirma, MahnVorschlag mvorschlag)
    {
      int maxMahnStufe = FiBuParameter.GetFibuParameter().MaxMahnStufe;

      ListViewItem item = this.FindByTag(aktFirma.ID);
      if (item != null)
      {
        while (item.SubItems.Count < this.Columns.Count)
          item.SubItems.Add("");

        item.SubItems[this.chKuNr.Index].Text = Sprachtools.Translate("{0}", aktFirma.KontoNr);
        item.SubItems[this.chFiName.Index].Text = Sprachtools.Translate("{0}", mvorschlag.Firmenname);
        item.SubItems[this.chMahnStM.Index].Text = Sprachtools.Translate("{0}", mvorschlag.MahnStufe);
        item.SubItems[this.chAnzahlOP.Index].Text = Sprachtools.Translate("{0}", mvorschlag.AnzahlOPs);
        item.SubItems[this.chBetrag.Index].Text = Sprachtools.Translate("{0}", mvorschlag.BetragOPs.ToString("n2"));
        item.SubItems[this.chZinsenM.Index].Text = mvorschlag.ZinsenOPs.ToString("n2");
        item.SubItems[this.chGebührM.Index].Text = Sprachtools.Translate("{0}", mvorschlag.Gebühr);
        item.SubItems[this.chLM.Index].Text = aktFirma.MahnungDate == null ||
          aktFirma.MahnungDate.Date == new DateTime(1,1,1) ?
          "" : aktFirma.MahnungDate.Date.ToShortDateString();

        // Uses the same icon thresholds as the fill methods; the row's colour is left unchanged.
        if (mvorschlag.MahnStufe > maxMahnStufe)
          item.ImageIndex = ImageIndexR;
        else if (mvorschlag.MahnStufe == maxMahnStufe)
          item.ImageIndex = ImageIndexY;
        else
          item.ImageIndex = ImageIndexG;
      }
    }
  }
}
