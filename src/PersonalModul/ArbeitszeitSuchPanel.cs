/*
 * Searches own staff and agency workers and shows both in one list view. The filters are a search
 * text, a chosen search field, an active-or-left flag and an optional date on which the person
 * must have no entry. Changes to the text box, combo box and checkboxes go to OnBenutzereingabe,
 * while a date change and the public SucheBeginnen start the search directly. The private
 * SucheBeginnen builds the from-and-where text for each kind of staff in queryStringPers and
 * queryStringLeih, lets ErweiterteAbfragen append the date filter, runs each query and collects
 * the rows before filling lvPrimary once. The column methods show or hide fixed groups of columns,
 * the last of them by the current user's roles.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary;

using Fenvito.Globalization;

namespace PersonalModul
{
  /// <summary>
  /// Zusammenfassung für ArbeitszeitSuchPanel.
  /// </summary>
  public class ArbeitszeitSuchPanel : WindowsControlLibrary.SuchPanel
  {
    /// <summary>
    /// These texts are both the combo box items and the case labels that SucheBeginnen compares the
    /// combo box text against. Changing one value changes both ends together. Note that Abteilung
    /// holds the text "Bereich".
    /// </summary>
    private const string AlleFelder = "Alle Felder";
    private const string Nummer = "Nummer";
    private const string Vorname = "Vorname";
    private const string Nachname = "Nachname";
    private const string Abteilung = "Bereich";
    private const string Funktion = "Funktion";
    private const string Matchcode = "Matchcode";

    /// <summary>
    /// These are kept as fields rather than locals because ErweiterteAbfragen appends its date
    /// filter to them after SucheBeginnen has built the rest.
    /// </summary>
    private string queryStringPers;
    private string queryStringLeih;
    
    private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
    private System.Windows.Forms.ColumnHeader chFunktion;
    private System.Windows.Forms.ColumnHeader chPN;
    private System.Windows.Forms.ColumnHeader chName;
    private System.Windows.Forms.ColumnHeader chVorname;
    private System.Windows.Forms.ColumnHeader chAbteilung;
    /// <summary>
    /// Erforderliche Designervariable.
    /// </summary>
    public WindowsControlLibrary.FenvitoListView lvPrimary;
    public WindowsControlLibrary.FocusableGroupBox PersonalGroupBox;
    private System.Windows.Forms.ColumnHeader chBeschäftigtSeit;
    private System.Windows.Forms.ColumnHeader chEmailPrivat;
    private System.Windows.Forms.ColumnHeader chTelefonPrivat;
    private System.Windows.Forms.ColumnHeader chWohnort;
    private System.Windows.Forms.ColumnHeader chStraße;
    private System.Windows.Forms.ColumnHeader chMobil;
    private System.Windows.Forms.Panel panel1;
    public System.Windows.Forms.GroupBox groupBox1;
    public WindowsControlLibrary.FenvitoTextBox tbSuchText;
    private WindowsControlLibrary.FenvitoLabel label1;
    private System.ComponentModel.IContainer components;
    public System.Windows.Forms.Button buErweitern;
    private WindowsControlLibrary.FenvitoComboBox cobSuchFelder;
    private System.Windows.Forms.CheckBox cbMitarbeiter;
    private System.Windows.Forms.CheckBox cbLeiharbeiter;
    private System.Windows.Forms.ColumnHeader chArt;
    private WindowsControlLibrary.FenvitoLabel label2;
    public WindowsControlLibrary.FenvitoCheckBox cbNurAusgeschiedeneAnzeigen;
    private System.Windows.Forms.ColumnHeader chAustritt;
    private WindowsControlLibrary.FenvitoDatePicker ucAuswahlDatum;

    #region Komponenten-Designer-generierter Code
    /// <summary> 
    /// Erforderliche Methode für die Designerunterstützung. 
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this.panel1 = new System.Windows.Forms.Panel();
      this.PersonalGroupBox = new WindowsControlLibrary.FocusableGroupBox();
      this.lvPrimary = new WindowsControlLibrary.FenvitoListView();
      this.chArt = new System.Windows.Forms.ColumnHeader();
      this.chPN = new System.Windows.Forms.ColumnHeader();
      this.chName = new System.Windows.Forms.ColumnHeader();
      this.chVorname = new System.Windows.Forms.ColumnHeader();
      this.chAbteilung = new System.Windows.Forms.ColumnHeader();
      this.chFunktion = new System.Windows.Forms.ColumnHeader();
      this.chBeschäftigtSeit = new System.Windows.Forms.ColumnHeader();
      this.chStraße = new System.Windows.Forms.ColumnHeader();
      this.chWohnort = new System.Windows.Forms.ColumnHeader();
      this.chTelefonPrivat = new System.Windows.Forms.ColumnHeader();
      this.chMobil = new System.Windows.Forms.ColumnHeader();
      this.chEmailPrivat = new System.Windows.Forms.ColumnHeader();
      this.chAustritt = new System.Windows.Forms.ColumnHeader();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.cbNurAusgeschiedeneAnzeigen = new WindowsControlLibrary.FenvitoCheckBox();
      this.ucAuswahlDatum = new WindowsControlLibrary.FenvitoDatePicker();
      this.label2 = new WindowsControlLibrary.FenvitoLabel();
      this.cbLeiharbeiter = new System.Windows.Forms.CheckBox();
      this.cbMitarbeiter = new System.Windows.Forms.CheckBox();
      this.cobSuchFelder = new WindowsControlLibrary.FenvitoComboBox();
      this.buErweitern = new System.Windows.Forms.Button();
      this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
      this.tbSuchText = new WindowsControlLibrary.FenvitoTextBox();
      this.label1 = new WindowsControlLibrary.FenvitoLabel();
      this.panel1.SuspendLayout();
      this.PersonalGroupBox.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.PersonalGroupBox);
      this.panel1.Controls.Add(this.groupBox1);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(1008, 504);
      this.panel1.TabIndex = 18;
      // 
      // PersonalGroupBox
      // 
      this.PersonalGroupBox.Controls.Add(this.lvPrimary);
      this.PersonalGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.PersonalGroupBox.ForeColor = System.Drawing.Color.Black;
      this.PersonalGroupBox.Location = new System.Drawing.Point(0, 112);
      this.PersonalGroupBox.Name = "PersonalGroupBox";
      this.PersonalGroupBox.Size = new System.Drawing.Size(1008, 392);
      this.PersonalGroupBox.TabIndex = 1;
      this.PersonalGroupBox.TabStop = false;
      this.PersonalGroupBox.Text = "Personal/Fremdpersonal";
      // 
      // lvPrimary
      // 
      this.lvPrimary.AllowColumnReorder = true;
      this.lvPrimary.BackColor = System.Drawing.SystemColors.Window;
      this.lvPrimary.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chArt,
            this.chPN,
            this.chName,
            this.chVorname,
            this.chAbteilung,
            this.chFunktion,
            this.chBeschäftigtSeit,
            this.chStraße,
            this.chWohnort,
            this.chTelefonPrivat,
            this.chMobil,
            this.chEmailPrivat,
            this.chAustritt});
      this.lvPrimary.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lvPrimary.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lvPrimary.FullRowSelect = true;
      this.lvPrimary.GridLines = true;
      this.lvPrimary.HideSelection = false;
      this.lvPrimary.Location = new System.Drawing.Point(3, 17);
      this.lvPrimary.Name = "lvPrimary";
      this.lvPrimary.Protected = false;
      this.lvPrimary.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.lvPrimary.Size = new System.Drawing.Size(1002, 372);
      this.lvPrimary.TabIndex = 0;
      this.lvPrimary.UseCompatibleStateImageBehavior = false;
      this.lvPrimary.View = System.Windows.Forms.View.Details;
      this.lvPrimary.SelectedIndexChanged += new System.EventHandler(this.lvPrimary_SelectedIndexChanged);
      // 
      // chArt
      // 
      this.chArt.Text = "Art";
      this.chArt.Width = 30;
      // 
      // chPN
      // 
      this.chPN.Text = "Nr.";
      // 
      // chName
      // 
      this.chName.Text = "Name";
      this.chName.Width = 80;
      // 
      // chVorname
      // 
      this.chVorname.Text = "Vorname";
      this.chVorname.Width = 80;
      // 
      // chAbteilung
      // 
      this.chAbteilung.Text = "Bereich";
      this.chAbteilung.Width = 90;
      // 
      // chFunktion
      // 
      this.chFunktion.Text = "Funktion";
      this.chFunktion.Width = 70;
      // 
      // chBeschäftigtSeit
      // 
      this.chBeschäftigtSeit.Text = "Eintritt";
      this.chBeschäftigtSeit.Width = 80;
      // 
      // chStraße
      // 
      this.chStraße.Text = "Straße";
      this.chStraße.Width = 80;
      // 
      // chWohnort
      // 
      this.chWohnort.Text = "Wohnort";
      this.chWohnort.Width = 80;
      // 
      // chTelefonPrivat
      // 
      this.chTelefonPrivat.Text = "Telefon privat";
      this.chTelefonPrivat.Width = 80;
      // 
      // chMobil
      // 
      this.chMobil.Text = "Mobiltelefon privat";
      this.chMobil.Width = 80;
      // 
      // chEmailPrivat
      // 
      this.chEmailPrivat.Text = "E-Mail privat";
      this.chEmailPrivat.Width = 80;
      // 
      // chAustritt
      // 
      this.chAustritt.Text = "Austritt";
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.cbNurAusgeschiedeneAnzeigen);
      this.groupBox1.Controls.Add(this.ucAuswahlDatum);
      this.groupBox1.Controls.Add(this.label2);
      this.groupBox1.Controls.Add(this.cbLeiharbeiter);
      this.groupBox1.Controls.Add(this.cbMitarbeiter);
      this.groupBox1.Controls.Add(this.cobSuchFelder);
      this.groupBox1.Controls.Add(this.buErweitern);
      this.groupBox1.Controls.Add(this.tbSearchResult);
      this.groupBox1.Controls.Add(this.tbSuchText);
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
      this.groupBox1.Location = new System.Drawing.Point(0, 0);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(1008, 112);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Suche";
      // 
      // cbNurAusgeschiedeneAnzeigen
      // 
      this.cbNurAusgeschiedeneAnzeigen.Location = new System.Drawing.Point(408, 56);
      this.cbNurAusgeschiedeneAnzeigen.Name = "cbNurAusgeschiedeneAnzeigen";
      this.cbNurAusgeschiedeneAnzeigen.Size = new System.Drawing.Size(296, 24);
      this.cbNurAusgeschiedeneAnzeigen.TabIndex = 28;
      this.cbNurAusgeschiedeneAnzeigen.Text = "nur ausgeschiedenes Personal anzeigen";
      this.cbNurAusgeschiedeneAnzeigen.CheckedChanged += new System.EventHandler(this.cbNurAusgeschiedeneAnzeigen_CheckedChanged);
      // 
      // ucAuswahlDatum
      // 
      this.ucAuswahlDatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
      this.ucAuswahlDatum.Location = new System.Drawing.Point(664, 24);
      this.ucAuswahlDatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
      this.ucAuswahlDatum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
      this.ucAuswahlDatum.Name = "ucAuswahlDatum";
      this.ucAuswahlDatum.Size = new System.Drawing.Size(88, 24);
      this.ucAuswahlDatum.TabIndex = 27;
      this.ucAuswahlDatum.ContentChanged += new System.EventHandler(this.ucAuswahlDatum_ContentChanged);
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(408, 24);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(256, 16);
      this.label2.TabIndex = 24;
      this.label2.Text = "Alle Mitarbeiter, die keinen Eintrag haben für:";
      this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // cbLeiharbeiter
      // 
      this.cbLeiharbeiter.Location = new System.Drawing.Point(168, 56);
      this.cbLeiharbeiter.Name = "cbLeiharbeiter";
      this.cbLeiharbeiter.Size = new System.Drawing.Size(112, 24);
      this.cbLeiharbeiter.TabIndex = 23;
      this.cbLeiharbeiter.Text = "Fremdpersonal";
      this.cbLeiharbeiter.CheckedChanged += new System.EventHandler(this.cbLeiharbeiter_CheckedChanged);
      // 
      // cbMitarbeiter
      // 
      this.cbMitarbeiter.Location = new System.Drawing.Point(88, 56);
      this.cbMitarbeiter.Name = "cbMitarbeiter";
      this.cbMitarbeiter.Size = new System.Drawing.Size(72, 24);
      this.cbMitarbeiter.TabIndex = 22;
      this.cbMitarbeiter.Text = "Personal";
      this.cbMitarbeiter.CheckedChanged += new System.EventHandler(this.cbMitarbeiter_CheckedChanged);
      // 
      // cobSuchFelder
      // 
      this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cobSuchFelder.Location = new System.Drawing.Point(280, 24);
      this.cobSuchFelder.Name = "cobSuchFelder";
      this.cobSuchFelder.Size = new System.Drawing.Size(96, 23);
      this.cobSuchFelder.TabIndex = 21;
      this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
      // 
      // buErweitern
      // 
      this.buErweitern.Location = new System.Drawing.Point(280, 56);
      this.buErweitern.Name = "buErweitern";
      this.buErweitern.Size = new System.Drawing.Size(96, 24);
      this.buErweitern.TabIndex = 20;
      this.buErweitern.Text = "Erweitern";
      this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
      // 
      // tbSearchResult
      // 
      this.tbSearchResult.Location = new System.Drawing.Point(8, 88);
      this.tbSearchResult.Name = "tbSearchResult";
      this.tbSearchResult.Size = new System.Drawing.Size(368, 16);
      this.tbSearchResult.TabIndex = 19;
      // 
      // tbSuchText
      // 
      this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
      this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbSuchText.Location = new System.Drawing.Point(88, 24);
      this.tbSuchText.Name = "tbSuchText";
      this.tbSuchText.Size = new System.Drawing.Size(184, 21);
      this.tbSuchText.TabIndex = 0;
      this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(8, 24);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(80, 24);
      this.label1.TabIndex = 17;
      this.label1.Text = "Suchbegriffe";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // ArbeitszeitSuchPanel
      // 
      this.Controls.Add(this.panel1);
      this.Name = "ArbeitszeitSuchPanel";
      this.Size = new System.Drawing.Size(1008, 504);
      this.panel1.ResumeLayout(false);
      this.PersonalGroupBox.ResumeLayout(false);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Read only by DisplayResultStatus. The search itself does not cut the result at this number.
    /// </summary>
    private int displayMax = 5000;

    /// <summary>
    /// isLoading stays true until the end so that the CheckedChanged and SelectedIndexChanged
    /// events raised here do not reach SucheBeginnen while the control is only half set up.
    /// </summary>
    public ArbeitszeitSuchPanel()
    {
      isLoading = true;
      InitializeComponent();

      this.cobSuchFelder.Items.Clear();
      this.cobSuchFelder.Items.Add(AlleFelder);
      this.cobSuchFelder.Items.Add(Nummer);
      this.cobSuchFelder.Items.Add(Vorname);
      this.cobSuchFelder.Items.Add(Nachname);
      this.cobSuchFelder.Items.Add(Matchcode);
      this.cobSuchFelder.Items.Add(Abteilung);
      this.cobSuchFelder.Items.Add(Funktion);
      // "Alle Felder" is the default, so a new panel searches across all fields.
      this.cobSuchFelder.Text = AlleFelder;
      
      
      
      // The array is sized to the column count and filled by ColumnHeader.Index. Reordering the
      // columns in the designer therefore keeps each type with its column. chArt and chAustritt
      // keep the enum's default value.
      FenvitoColumnTypes[] columntypes = new FenvitoColumnTypes[lvPrimary.Columns.Count];

      columntypes[chPN.Index] = FenvitoColumnTypes.Nummer;
      columntypes[chName.Index] = FenvitoColumnTypes.String;
      columntypes[chVorname.Index] = FenvitoColumnTypes.String;
      columntypes[chAbteilung.Index] = FenvitoColumnTypes.String;
      columntypes[chFunktion.Index] = FenvitoColumnTypes.String;
      columntypes[chBeschäftigtSeit.Index] = FenvitoColumnTypes.String;
      columntypes[chStraße.Index] = FenvitoColumnTypes.String;
      columntypes[chWohnort.Index] = FenvitoColumnTypes.String;
      columntypes[chTelefonPrivat.Index] = FenvitoColumnTypes.String;
      columntypes[chMobil.Index] = FenvitoColumnTypes.String;
      columntypes[chEmailPrivat.Index] = FenvitoColumnTypes.String;

      // Both kinds of staff are searched by default.
      cbLeiharbeiter.Checked = true;
      cbMitarbeiter.Checked = true;

      ArbeitszeitListView.SetColumnTypes(columntypes);
      isLoading = false;
    }

    /// <summary>
    /// The setter stores any value without a range check. A value of 0 makes every positive count
    /// take the "too many" branch in DisplayResultStatus.
    /// </summary>
    public int DisplayMax
    {
      get{return displayMax;}
      set{
        displayMax = value;
      }
    }

    /// <summary>
    /// Write-only. Until a connection is set here, SucheBeginnen returns at its first guard and the
    /// list keeps its current content.
    /// </summary>
    public DB_Connection DataBase
    {
      set { dbConn = value; }
    }
    /// <summary>
    /// Returns the same lvPrimary as ActiveListView. The constructor uses it to pass the column
    /// types to the list.
    /// </summary>
    public FenvitoListView ArbeitszeitListView
    {
      get
      {
        return lvPrimary;
      }
    }

    public override FenvitoListView ActiveListView
    {
      get { return lvPrimary; }
    }

    public override void SuchfeldFokussieren()
    {
      // Assigning Text after the focus raises TextChanged, which tbSuchText_TextChanged forwards
      // to OnBenutzereingabe.
      this.tbSuchText.Focus();
      // Puts the translated "*" into the search box each time it gets focus.
      this.tbSuchText.Text = "*".Translate();
    }

    public override void SucheBeginnen()
    {
      // Because cobSuchFelder is a DropDownList, its text is one of the seven constants added in
      // the constructor, starting with AlleFelder.
      SucheBeginnen(this.tbSuchText.Text, this.cobSuchFelder.Text);
    }

    /// <summary>
    /// Runs one query for own staff and one for agency workers, depending on the two checkboxes,
    /// and shows both result sets together in lvPrimary. Returns without a search while there is no
    /// connection or while the constructor is still running.
    /// </summary>
    private void SucheBeginnen(string search, string searchLocation)
    {
      // A missing connection is checked first, so a panel without DataBase set never reaches
      // isLoading or the queries.
      if (dbConn == null) return;
      if (isLoading) return;

      // 1000 is only the starting capacity. The list grows past it, and the rows of both queries
      // end up here in query order.
      ArrayList resultitems = new ArrayList(1000);
      if (cbMitarbeiter.Checked)
      {
        // Assigned, not appended, so each search starts from a fresh from-clause. The aliases a
        // and f are the ones named in the search column lists below, so renaming a join alias
        // means changing those lists too.
        queryStringPers = " from Personal p " 
          + " left join Bereiche a on p.BereichID=a.BereicheID " 
          + " left join Funktion f on p.FunkID=f.FunkID " 
          + " left join fehlzeit fehl on p.persid=fehl.persid "
          + " left join urlaub url on p.persid=url.persid " 
          + " left join krankmeldungen kr on p.persid=kr.persid " 
          + " left join Anschrift an on p.AnschriftID=an.AnschriftID "
          + " where ";

         // The clause ends in "and " because the text from SucheToolkit.GetSuchString is appended
         // directly after it.
         if (this.cbNurAusgeschiedeneAnzeigen.Checked)
         {
            queryStringPers += " bMitarbeiternochaktiv = 0 and ";
         }
         else
         {
            queryStringPers += " bMitarbeiternochaktiv = 1 and ";
         }
        
         // Each case appends exactly one GetSuchString result after the "and " written above.
         // AlleFelder passes all six searchable columns, the other cases one column each.
         switch (searchLocation)
         {
           case AlleFelder:
             queryStringPers += SucheToolkit.GetSuchString(new string[]{"p.aVName","p.aName","p.Matchcode","f.aFunktion","a.aBez", "p.Nummer"},search);
             break;
           case Vorname:
             queryStringPers += SucheToolkit.GetSuchString(new string[]{"p.aVName"}, search);
             break;
           case Nachname:
             queryStringPers += SucheToolkit.GetSuchString(new string[]{"p.aName"}, search);
             break;
           case Matchcode:
             queryStringPers += SucheToolkit.GetSuchString(new string[]{"p.Matchcode"}, search);
             break;
           case Nummer:
             queryStringPers += SucheToolkit.GetSuchString(new string[]{"p.Nummer"}, search);
             break;
            case Funktion:
             queryStringPers += SucheToolkit.GetSuchString(new string[] { "f.aFunktion" }, search);
             break;
            case Abteilung:
            queryStringPers += SucheToolkit.GetSuchString(new string[]{"a.aBez"}, search);
             break;
         }

         // Excludes PersID 0 and 1 and applicants from every own-staff result.
         queryStringPers += " and p.PersID>1 and bBewerber = 0 ";

         // Must run after the from-clause and before the select, since the date filter it appends
         // uses the alias p. When no date is chosen, nothing is appended.
         this.ErweiterteAbfragen();


        // DISTINCT is used because the left joins on fehlzeit, urlaub and krankmeldungen can
        // return one row per entry for the same person.
        using (IDataReaderEx reader = dbConn.getResultReaderEx(
          " select DISTINCT p.Nummer, p.aName,p.aVName, a.aBez, f.aFunktion, p.dateEintritt,p.dateAustritt, an.aStrasse, an.aOrt"
          + ", p.aprivtelvorw, p.aprivtel, p.aprivHandyVorw, p.aprivHandy, p.aPrivEmail, p.PersID "
          + queryStringPers
          ))
        {
          while (reader.Read())
          {
            // The string array gives the item one subitem per column, so every
            // SubItems[column.Index] below exists, whatever order the columns are in.
            ListViewItem item = new ListViewItem(new string[lvPrimary.Columns.Count]);

            // The constant Nummer doubles as the column name here, so it has to stay equal to the
            // name of the selected column p.Nummer.
            item.SubItems[chPN.Index].Text = reader.GetString(Nummer);
            item.SubItems[chName.Index].Text = reader.GetString("aName");
            item.SubItems[chVorname.Index].Text = reader.GetString("aVName");
            item.SubItems[chAbteilung.Index].Text = reader.GetString("aBez");
            item.SubItems[chFunktion.Index].Text = reader.GetString("aFunktion");
            // GetFenvitoDate is read twice, once for the null test and once for the value. An empty
            // date shows as an empty cell.
            item.SubItems[chBeschäftigtSeit.Index].Text = reader.GetFenvitoDate("dateEintritt") == null ? "" : reader.GetFenvitoDate("dateEintritt").Date.ToShortDateString();
            item.SubItems[chAustritt.Index].Text = reader.GetFenvitoDate("dateAustritt") == null ? "" : reader.GetFenvitoDate("dateAustritt").Date.ToShortDateString();
            item.SubItems[chArt.Index].Text = "P".Translate();
            item.SubItems[chEmailPrivat.Index].Text = reader.GetString("aPrivEmail");
            // The area code and the number are joined with a space through the translated format.
            // For example, "0711" and "123456" show as "0711 123456".
            item.SubItems[chMobil.Index].Text = "{0} {1}".Translate(reader.GetString("aprivHandyVorw"), reader.GetString("aprivHandy"));
            item.SubItems[chStraße.Index].Text = reader.GetString("aStrasse");
            item.SubItems[chTelefonPrivat.Index].Text = "{0} {1}".Translate(reader.GetString("aprivtelvorw"), reader.GetString("aprivtel"));
            item.SubItems[chWohnort.Index].Text = reader.GetString("aOrt");
            // The Tag holds a PersID here but a LeihArbID for agency rows, so the Art column ("P"
            // or "FP") is what tells the two kinds of id apart.
            item.Tag = reader.GetInt32("PersID");
            resultitems.Add(item);
          }
        }
      }
          // This block runs independently of the own-staff block. With both checkboxes cleared, no
          // query runs, and the list is cleared and shows a count of 0.
          if (cbLeiharbeiter.Checked)
          {
            // Rebuilt from scratch on every search, like queryStringPers, so the text appended by
            // ErweiterteAbfragen never carries over to the next search.
            queryStringLeih = " from Leiharbeiter l "
              + " left join Bereiche a on l.BereichID=a.BereicheID " 
              + " left join Funktion f on l.FunkID=f.FunkID"
              + " left join Kunden k on k.kundenID=l.LieferantID" 
              + " left join Anschrift an on l.AnschriftID=an.AnschriftID "
              + " where ";

            if (this.cbNurAusgeschiedeneAnzeigen.Checked)
            {
              // The active flag on Leiharbeiter is bNochaktiv, not bMitarbeiternochaktiv as on
              // Personal. The checkbox picks 0 or 1 the same way for both.
              queryStringLeih += " bNochaktiv = 0 and ";
            }
            else
            {
              queryStringLeih += " bNochaktiv = 1 and ";
            }
        
            // Same mapping as for own staff, but on the l alias. Under AlleFelder, l.Nummer sits
            // in the middle of the column list instead of at the end.
            switch (searchLocation)
            {
              case AlleFelder:
                queryStringLeih += SucheToolkit.GetSuchString(new string[] {"l.aVName","l.aName","l.Matchcode","l.Nummer","f.aFunktion","a.aBez"}, search);
                break;
              case Vorname:
                queryStringLeih += SucheToolkit.GetSuchString(new string[]{"l.aVName"}, search);
                break;
              case Nachname:
                queryStringLeih += SucheToolkit.GetSuchString(new string[]{"l.aName"}, search);
                break;
              case Matchcode:
                queryStringLeih += SucheToolkit.GetSuchString(new string[]{"l.Matchcode"}, search);
                break;
              case Nummer:
                queryStringLeih += SucheToolkit.GetSuchString(new string[]{"l.Nummer"}, search);
                break;
              case Funktion:
                queryStringLeih += SucheToolkit.GetSuchString(new string[]{"f.aFunktion"}, search);
                break;
              case Abteilung:
                queryStringLeih += SucheToolkit.GetSuchString(new string[]{"a.aBez"}, search);
                break;
            }

            // Excludes LeihArbID 0 and 1 from every agency result.
            queryStringLeih += " and l.LeihArbID>1 ";

            // Appends to both query fields. Only the queryStringLeih part matters at this point,
            // because queryStringPers has already been run.
            this.ErweiterteAbfragen();


            // Unlike the own-staff select, this one has no DISTINCT. Its select list ends with
            // LeihArbID, which becomes the item Tag.
            using (IDataReaderEx reader = dbConn.getResultReaderEx(
              " select l.Nummer, l.aName,l.aVName,  a.aBez, f.aFunktion, l.dateEintritt,l.dateAustritt,an.aStrasse, an.aOrt"
              + ", l.aprivtelvorw, l.aprivtel, l.aprivHandyVorw, l.aprivHandy, l.aPrivEmail, l.LeihArbID " + queryStringLeih
              ))
            {
              while (reader.Read())
              {
                ListViewItem item = new ListViewItem(new string[lvPrimary.Columns.Count]);
                // Art is set first here, while the own-staff loop sets it later. The order does
                // not matter because each cell is addressed by its column index.
                item.SubItems[chArt.Index].Text = "FP".Translate();
                // As above, the constant Nummer is used as the column name l.Nummer.
                item.SubItems[chPN.Index].Text = reader.GetString(Nummer);
                item.SubItems[chName.Index].Text = reader.GetString("aName");
                item.SubItems[chVorname.Index].Text = reader.GetString("aVName");
                item.SubItems[chAbteilung.Index].Text = reader.GetString("aBez");
                item.SubItems[chFunktion.Index].Text = reader.GetString("aFunktion");
                item.SubItems[chBeschäftigtSeit.Index].Text = reader.GetFenvitoDate("dateEintritt") == null ? "" : reader.GetFenvitoDate("dateEintritt").Date.ToShortDateString();
                item.SubItems[chAustritt.Index].Text = reader.GetFenvitoDate("dateAustritt") == null ? "" : reader.GetFenvitoDate("dateAustritt").Date.ToShortDateString();
                item.SubItems[chEmailPrivat.Index].Text = reader.GetString("aPrivEmail");
                item.SubItems[chMobil.Index].Text = "{0} {1}".Translate(reader.GetString("aprivHandyVorw"), reader.GetString("aprivHandy"));
                item.SubItems[chStraße.Index].Text = reader.GetString("aStrasse");
                item.SubItems[chTelefonPrivat.Index].Text = "{0} {1}".Translate(reader.GetString("aprivtelvorw"), reader.GetString("aprivtel"));
                item.SubItems[chWohnort.Index].Text = reader.GetString("aOrt");
                item.Tag = reader.GetInt32("LeihArbID");
                resultitems.Add(item);
              }
            }
          }
          // All rows are collected first and added in one AddRange between BeginUpdate and
          // EndUpdate. This way the list repaints once instead of once per item.
          lvPrimary.Items.Clear();
          lvPrimary.BeginUpdate();
          lvPrimary.Items.AddRange((ListViewItem[])resultitems.ToArray(typeof(ListViewItem)));
          lvPrimary.EndUpdate();
          // The count is taken from the list after filling. For example, 12 own-staff rows plus 3
          // agency rows give "Datensätze: 15".
          tbSearchResult.Text = "Datensätze: {0}".Translate(lvPrimary.Items.Count);
      
        if (lvPrimary.Items.Count > 0)
        {
          // Scrolls to the last row, which is an agency worker whenever both kinds are shown.
          lvPrimary.EnsureVisible(lvPrimary.Items.Count - 1);
        }
      }

    /// <summary>
    /// Adds the "no entry on the chosen date" filter. For own staff it covers absence, leave, sick
    /// notes and attendance. For agency workers it covers attendance only. The date is written into
    /// the SQL text through DB_Connection.DateTimeToDBString.
    /// </summary>
    private void ErweiterteAbfragen()
    {
      // This starting value is only replaced. It is never used when the date picker is empty,
      // because then no clause is added.
      FenvitoDate AuswählenD = new FenvitoDate(DateTime.MinValue);
      // An empty date picker gives a null FenvitoValue. In that case neither query gets a date
      // filter.
      if (this.ucAuswahlDatum.FenvitoValue != null)
      {
        AuswählenD = new FenvitoDate(this.ucAuswahlDatum.FenvitoValue.Date);
        // An absence, leave or sick-note entry hides the person when the chosen date equals its
        // start or lies between start and end inclusive. For example, leave from the 3rd to the
        // 7th drops the person for the 5th but not for the 8th. The separate equality test still
        // matches an entry with no end date, where the range comparison would not hold. Attendance
        // is matched on the exact day only.
        queryStringPers +=
          " and not exists (select 1 from fehlzeit fz where p.persid=fz.persid and (fz.dateVon='" + DB_Connection.DateTimeToDBString(AuswählenD.Date) + "' "
          + "OR ('" + DB_Connection.DateTimeToDBString(AuswählenD.Date) + "'>=fz.dateVon " + " and '" + DB_Connection.DateTimeToDBString(AuswählenD.Date) + "'<= fz.dateBis))) "
          + "and not exists (select 1 from urlaub ur where p.persid=ur.persid and (ur.dateVon='" + DB_Connection.DateTimeToDBString(AuswählenD.Date) + "' "
          + "OR ('" + DB_Connection.DateTimeToDBString(AuswählenD.Date) + "'>=ur.dateVon" + " and '" + DB_Connection.DateTimeToDBString(AuswählenD.Date) + "'<= ur.dateBis))) "
          + "and not exists (select 1 from krankmeldungen km where p.persid=km.persid and (km.dateKrankVon='" + DB_Connection.DateTimeToDBString(AuswählenD.Date) + "' "
          + "OR ('" + DB_Connection.DateTimeToDBString(AuswählenD.Date) + "'>=km.dateKrankVon" + " and '" + DB_Connection.DateTimeToDBString(AuswählenD.Date) + "'<= km.dateKrankBis))) "
          + "and not exists (select 1 from Anwesenheit anw where p.persid=anw.persid and anw.dateDatum='" + DB_Connection.DateTimeToDBString(AuswählenD.Date) + "')";


        // For agency workers only an attendance row on exactly that day, matched by leiharbid,
        // removes the person.
        queryStringLeih +=
          " and not exists (select 1 from Anwesenheit anw where l.leiharbid=anw.leiharbid and anw.dateDatum='" + DB_Connection.DateTimeToDBString(AuswählenD.Date) + "')";

      }
    }          
      



    /// <summary>
    /// Example: with DisplayMax 5000 and count 6000, the message reports 6000 found and says the
    /// first 5000 are shown. A count of 0 gives the "none found" text. Any other count gives the
    /// plain record count.
    /// </summary>
    private void DisplayResultStatus(int count)
    {
      if (count > this.DisplayMax)
      {
        // The count is joined into the text before Translate is called, so the text passed to
        // Translate already contains the number, and only {0} is filled with DisplayMax.
        this.tbSearchResult.Text = string.Concat("Zu viele Datensätze gefunden(", count, "). Es werden nur die ersten {0} angezeigt.").Translate(this.DisplayMax);
        return;
      }
      if (count == 0)
      {
        this.tbSearchResult.Text = "Keine Datensätze gefunden.".Translate();
        return;
      }
      this.tbSearchResult.Text = "Datensätze: {0}".Translate(count);
    }

    /// <summary>
    /// Leaves only Art, Nr., Name and Vorname visible.
    /// </summary>
    public void SpaltenAusblenden()
    { 
      // Art, Nr., Name and Vorname are not touched here, so their visibility stays as it was.
      this.lvPrimary.HideColumn(chAbteilung);
      this.lvPrimary.HideColumn(chFunktion);
      this.lvPrimary.HideColumn(chBeschäftigtSeit);
      this.lvPrimary.HideColumn(chStraße);
      this.lvPrimary.HideColumn(chWohnort);
      this.lvPrimary.HideColumn(chTelefonPrivat);
      this.lvPrimary.HideColumn(chMobil);
      this.lvPrimary.HideColumn(chAustritt);
      this.lvPrimary.HideColumn(chEmailPrivat);
    }

    /// <summary>
    /// The exact reverse of SpaltenAusblenden, working on the same nine columns. It shows them
    /// regardless of the user's roles, so calling it after SpaltenOhneRechtAusblenden undoes that
    /// method's hiding.
    /// </summary>
    public void SpaltenEinblenden()
    {
      this.lvPrimary.ShowColumn(chAbteilung);
      this.lvPrimary.ShowColumn(chFunktion);
      this.lvPrimary.ShowColumn(chBeschäftigtSeit);
      this.lvPrimary.ShowColumn(chStraße);
      this.lvPrimary.ShowColumn(chWohnort);
      this.lvPrimary.ShowColumn(chTelefonPrivat);
      this.lvPrimary.ShowColumn(chMobil);
      this.lvPrimary.ShowColumn(chAustritt);
      this.lvPrimary.ShowColumn(chEmailPrivat);
    }

    /// <summary>
    /// For each column group, the hide test runs before the show test. If the user lacks the role
    /// or has no access in either of two roles, the group is hidden. The group is shown only when
    /// both roles are held with Read. If neither test matches, the columns keep whatever state they
    /// already had.
    /// </summary>
    public void SpaltenOhneRechtAusblenden()
    {
        if ((Benutzerverwaltung.User.Current.RolePermission("A2",CallaTia.RoleAccess.None))
              || !(Benutzerverwaltung.User.Current.IsInRole("A2"))
              || (Benutzerverwaltung.User.Current.RolePermission("A9", CallaTia.RoleAccess.None))
              || !(Benutzerverwaltung.User.Current.IsInRole("A9")))
        {
            // This first group needs both roles A2 and A9.
            this.lvPrimary.HideColumn(chPN);
            this.lvPrimary.HideColumn(chName);
            this.lvPrimary.HideColumn(chVorname);
            this.lvPrimary.HideColumn(chAbteilung);
            this.lvPrimary.HideColumn(chFunktion);
            this.lvPrimary.HideColumn(chArt);
        }
        // For example, a user who holds A2 and A9 but has None for A9 meets the hide test. Here
        // the group is then not shown again, so it stays hidden.
        if((Benutzerverwaltung.User.Current.RolePermission("A2", CallaTia.RoleAccess.Read))
        && (Benutzerverwaltung.User.Current.IsInRole("A2"))
        && (Benutzerverwaltung.User.Current.RolePermission("A9", CallaTia.RoleAccess.Read))
        && (Benutzerverwaltung.User.Current.IsInRole("A9")))
        {
            
             this.lvPrimary.ShowColumn(chPN);
             this.lvPrimary.ShowColumn(chName);
             this.lvPrimary.ShowColumn(chVorname);
             this.lvPrimary.ShowColumn(chAbteilung);
             this.lvPrimary.ShowColumn(chFunktion);
             this.lvPrimary.ShowColumn(chArt);
            
        }

        // The personal data group needs both roles A6 and AD.
        if ((Benutzerverwaltung.User.Current.RolePermission("A6", CallaTia.RoleAccess.None))
             || !(Benutzerverwaltung.User.Current.IsInRole("A6"))
             || (Benutzerverwaltung.User.Current.RolePermission("AD", CallaTia.RoleAccess.None))
             || !(Benutzerverwaltung.User.Current.IsInRole("AD")))
        {
            this.lvPrimary.HideColumn(chBeschäftigtSeit);
            this.lvPrimary.HideColumn(chAustritt);
            this.lvPrimary.HideColumn(chStraße);
            this.lvPrimary.HideColumn(chWohnort);
            this.lvPrimary.HideColumn(chTelefonPrivat);
            this.lvPrimary.HideColumn(chMobil);
            this.lvPrimary.HideColumn(chEmailPrivat);
        }

        // Same pattern as the first group. Each group is decided on its own, so a user can see the
        // first group without the personal data columns.
        if ((Benutzerverwaltung.User.Current.RolePermission("A6", CallaTia.RoleAccess.Read))
            && (Benutzerverwaltung.User.Current.IsInRole("A6"))
            && (Benutzerverwaltung.User.Current.RolePermission("AD", CallaTia.RoleAccess.Read))
            && (Benutzerverwaltung.User.Current.IsInRole("AD")))
        {
            this.lvPrimary.ShowColumn(chBeschäftigtSeit);
            this.lvPrimary.ShowColumn(chAustritt);
            this.lvPrimary.ShowColumn(chStraße);
            this.lvPrimary.ShowColumn(chWohnort);
            this.lvPrimary.ShowColumn(chTelefonPrivat);
            this.lvPrimary.ShowColumn(chMobil);
            this.lvPrimary.ShowColumn(chEmailPrivat);
        }
    }

    /// <summary>
    /// The combo box, text box and three checkboxes all forward to OnBenutzereingabe with the
    /// original sender. Only the date picker handler calls SucheBeginnen itself.
    /// </summary>
    private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      this.OnBenutzereingabe(sender, e);
    }

    private void tbSuchText_TextChanged(object sender, System.EventArgs e)
    {
      this.OnBenutzereingabe(sender, e);
    }

    private void cbLeiharbeiter_CheckedChanged(object sender, System.EventArgs e)
    {
      this.OnBenutzereingabe(sender, e);
    }

    private void cbMitarbeiter_CheckedChanged(object sender, System.EventArgs e)
    {
      this.OnBenutzereingabe(sender, e);
    }

    private void raAktDatum_CheckedChanged(object sender, System.EventArgs e)
    {
      this.SucheBeginnen();
    }

    private void raAuswahlDatum_CheckedChanged(object sender, System.EventArgs e)
    {
      // Sets the picker to the database server's current date and then searches again.
      this.ucAuswahlDatum.FenvitoValue = new FenvitoDate(this.dbConn.GetDate());
      this.SucheBeginnen();
    }

    /// <summary>
    /// A date change searches at once with the current text and field, because it calls the public
    /// SucheBeginnen without going through OnBenutzereingabe.
    /// </summary>
    private void ucAuswahlDatum_ContentChanged(object sender, System.EventArgs e)
    {
      this.SucheBeginnen();
    }
    /// <summary>
    /// The button and the public Erweitern take the same path. Both end in OnErweitern with
    /// buErweitern as the argument.
    /// </summary>
    private void buErweitern_Click(object sender, System.EventArgs e)
    {
      this.Erweitern();
    }
    public override void Erweitern()
    {
      this.OnErweitern(this.buErweitern);
    }

    /// <summary> 
    /// Verwendete Ressourcen bereinigen.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Only the designer container is disposed here. Child controls are left to the base Dispose.
      if( disposing )
      {
          if (components != null)
          {
              components.Dispose();
          }
      }
      base.Dispose( disposing );
    }

    private void cbNurAusgeschiedeneAnzeigen_CheckedChanged(object sender, System.EventArgs e)
    {
      this.OnBenutzereingabe(sender, e);
    }

    private void lvPrimary_SelectedIndexChanged(object sender, System.EventArgs e)
    {

    }
  }
}
