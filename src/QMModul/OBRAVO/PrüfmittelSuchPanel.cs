/*
 * Searches the pruefmittel table and lists the matching equipment in a list view. The constructor
 * fills the search-type combo, turns on automatic search and routes text changes to
 * OnBenutzereingabe. SucheBeginnen clears the list and, once a user is set, calls AbfrageBeginnen.
 * That method builds a WHERE clause from the search text and type, adds the number range while
 * Extended is set, and reads each row into an item tagged with its pruefmittelID. It finally
 * updates the record count label. The code relies on the inherited user, dbConn, Extended and
 * automatischeSuche.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;

namespace QMModul.OBRAVO;

public class PrüfmittelSuchPanel : SuchPanel
{
    /// <summary>
    /// These three strings are both the combo entries and the switch case labels in
    /// AbfrageBeginnen, so changing one without the other sends that selection to the default
    /// branch.
    /// </summary>
    private const string AlleFelder = "Alle Felder";
    private const string Nummer = "Nummer";
    private const string Bezeichnung = "Bezeichnung";
    private FenvitoLabel lblDatensätze;
    private System.ComponentModel.IContainer components;
    private GroupBox gbSuche;
    private FenvitoTextBox tbNummerBis;
    private FenvitoTextBox tbNummerVon;
    private FenvitoLabel label2;
    private FenvitoLabel label1;
    private FenvitoComboBox cobSuchArt;
    private FenvitoTextBox tbSuche;
    private FenvitoLabel laSuche;
    private GroupBox groupBox1;
    private FenvitoListView lvPrüfmittel;
    private System.Windows.Forms.ColumnHeader chNummer;
    private System.Windows.Forms.ColumnHeader chBezeichnung;
    private System.Windows.Forms.ColumnHeader chZeichnungsnummer;
    private FenvitoButton buErweitern;
    private System.Windows.Forms.ColumnHeader chRessource;

    public PrüfmittelSuchPanel()
    {
        InitializeComponent();

        cobSuchArt.Items.AddRange(new string[]{AlleFelder,
													  Nummer,
													  Bezeichnung});

        // Preselecting AlleFelder makes the first search cover both number and description.
        cobSuchArt.SelectedItem = AlleFelder;

        automatischeSuche = true;

        // Every text change raises OnBenutzereingabe, which with automatischeSuche set can start a
        // new search per keystroke.
        tbSuche.TextChanged += OnBenutzereingabe;
    }

    /// <summary>
    /// Assigning Text raises TextChanged, so a preselection takes the same OnBenutzereingabe path
    /// as typing. A null number becomes the translated empty string rather than null.
    /// </summary>
    public void VorauswahlSetzen(string nummer)
    {
        if (nummer != null)
        {
            tbSuche.Text = nummer;
        }
        else
        {
            tbSuche.Text = Sprachtools.Translate("");
        }
    }

    public override void SucheBeginnen()
    {
        // The list is cleared first, so an early return still leaves no stale results.
        lvPrüfmittel.Items.Clear();

        // Without a user no query runs, so the initial ShowPanel leaves the list empty instead of
        // loading every piece of equipment.
        if (user == null)
            return; //Damit nicht zu viele Prüfmittel beim initialen ShowPanel geladen werden

        AbfrageBeginnen(tbSuche.Text, cobSuchArt.Text);
    }

    private void AbfrageBeginnen(string search, string art)
    {
        String whereClause = "";
        String sql = "SELECT * FROM pruefmittel WHERE ";

        // An empty term becomes "*" so the search string matches every record instead of none.
        if (search == "")
            search = "*";

        // A null art leaves the where clause empty, so the statement ends in "WHERE " with nothing
        // after it.
        if (art != null)
        {
            switch (art)
            {
                case AlleFelder:
                    whereClause += SucheToolkit.GetSuchString(["aNummer", "aBez"], search);
                    break;
                case Nummer:
                    whereClause += SucheToolkit.GetSuchString(["aNummer"], search);
                    break;
                case Bezeichnung:
                    whereClause += SucheToolkit.GetSuchString(["aBez"], search);
                    break;
                // Any other art, such as a translated entry, falls back to "1 = 1", so the query
                // still has a valid WHERE clause and returns all rows.
                default:
                    whereClause += "1 = 1";
                    break;
            }
        }

        // The number range applies while the panel is extended, where its fields show.
        if (Extended && tbNummerVon.Text != "")
            whereClause += " and aNummer >= @nummerVon";
        if (Extended && tbNummerBis.Text != "")
            whereClause += " and aNummer <= @nummerBis";

        // Both parameters are always passed, even when their condition was not appended, so only
        // the clause decides whether they take effect. The using block disposes the reader after
        // the last row.
        using (IDataReaderEx r = dbConn.getResultReaderEx(sql + whereClause, new Parameter("nummerVon", tbNummerVon.Text), new Parameter("nummerBis", tbNummerBis.Text)))
        {
            while (r.Read())
            {
                // Sub-items are pre-sized to the column count and addressed by header index, so
                // reordered or added columns still receive the right values; the Ressource column
                // stays empty.
                ListViewItem item = new ListViewItem(new String[lvPrüfmittel.Columns.Count]);
                item.SubItems[chNummer.Index].Text = r.GetString("aNummer");
                item.SubItems[chBezeichnung.Index].Text = r.GetString("aBez");
                item.SubItems[chZeichnungsnummer.Index].Text = r.GetString("aZeichnNummer");
                // The Tag holds the pruefmittelID, for callers that identify the selected
                // equipment.
                item.Tag = r.GetInt32("pruefmittelID");

                lvPrüfmittel.Items.Add(item);
            }
        }

        // The count is taken after the loop, so the label shows exactly the rows this query added.
        lblDatensätze.Text = Sprachtools.Translate("Datensätze: {0}", lvPrüfmittel.Items.Count);
    }

    /// <summary>
    /// Moves input focus to the search box so the user can type a term straight away.
    /// </summary>
    public override void SuchfeldFokussieren()
    {
        tbSuche.Focus();
        tbSuche.Select();
    }

    /// <summary>
    /// Callers reading the selection use this list, whose item Tags hold the pruefmittelID set in
    /// AbfrageBeginnen.
    /// </summary>
    public override FenvitoListView ActiveListView => lvPrüfmittel;

    /// <summary> 
    /// Verwendete Ressourcen bereinigen.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // Designer components are released only on explicit disposal, while base.Dispose runs in
        // both cases.
        if (disposing)
        {           
            if (components != null) 
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

                #region Vom Komponenten-Designer generierter Code
                /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.lblDatensätze = new WindowsControlLibrary.FenvitoLabel();
            this.buErweitern = new WindowsControlLibrary.FenvitoButton();
            this.tbNummerBis = new WindowsControlLibrary.FenvitoTextBox();
            this.tbNummerVon = new WindowsControlLibrary.FenvitoTextBox();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.cobSuchArt = new WindowsControlLibrary.FenvitoComboBox();
            this.tbSuche = new WindowsControlLibrary.FenvitoTextBox();
            this.laSuche = new WindowsControlLibrary.FenvitoLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lvPrüfmittel = new WindowsControlLibrary.FenvitoListView();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chZeichnungsnummer = new System.Windows.Forms.ColumnHeader();
            this.chRessource = new System.Windows.Forms.ColumnHeader();
            this.gbSuche.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.lblDatensätze);
            this.gbSuche.Controls.Add(this.buErweitern);
            this.gbSuche.Controls.Add(this.tbNummerBis);
            this.gbSuche.Controls.Add(this.tbNummerVon);
            this.gbSuche.Controls.Add(this.label2);
            this.gbSuche.Controls.Add(this.label1);
            this.gbSuche.Controls.Add(this.cobSuchArt);
            this.gbSuche.Controls.Add(this.tbSuche);
            this.gbSuche.Controls.Add(this.laSuche);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(768, 82);
            this.gbSuche.TabIndex = 2;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // lblDatensätze
            // 
            this.lblDatensätze.Location = new System.Drawing.Point(8, 48);
            this.lblDatensätze.Name = "lblDatensätze";
            this.lblDatensätze.Size = new System.Drawing.Size(82, 21);
            this.lblDatensätze.TabIndex = 10;
            this.lblDatensätze.Text = "Datensätze: 0";
            this.lblDatensätze.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(280, 48);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(96, 25);
            this.buErweitern.TabIndex = 9;
            this.buErweitern.Text = "Erweitern";
            this.buErweitern.UseVisualStyleBackColor = true;
            this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
            // 
            // tbNummerBis
            // 
            this.tbNummerBis.BackColor = System.Drawing.SystemColors.Window;
            this.tbNummerBis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNummerBis.Location = new System.Drawing.Point(648, 48);
            this.tbNummerBis.Name = "tbNummerBis";
            this.tbNummerBis.Size = new System.Drawing.Size(112, 21);
            this.tbNummerBis.TabIndex = 8;
            // 
            // tbNummerVon
            // 
            this.tbNummerVon.BackColor = System.Drawing.SystemColors.Window;
            this.tbNummerVon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNummerVon.Location = new System.Drawing.Point(462, 48);
            this.tbNummerVon.Name = "tbNummerVon";
            this.tbNummerVon.Size = new System.Drawing.Size(112, 21);
            this.tbNummerVon.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(594, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 21);
            this.label2.TabIndex = 6;
            this.label2.Text = "Nr. bis:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(408, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 21);
            this.label1.TabIndex = 5;
            this.label1.Text = "Nr. von:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobSuchArt
            // 
            this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchArt.Location = new System.Drawing.Point(280, 20);
            this.cobSuchArt.Name = "cobSuchArt";
            this.cobSuchArt.Size = new System.Drawing.Size(96, 23);
            this.cobSuchArt.TabIndex = 1;
            // 
            // tbSuche
            // 
            this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuche.Location = new System.Drawing.Point(88, 20);
            this.tbSuche.Name = "tbSuche";
            this.tbSuche.Size = new System.Drawing.Size(184, 21);
            this.tbSuche.TabIndex = 0;
            // 
            // laSuche
            // 
            this.laSuche.Location = new System.Drawing.Point(8, 20);
            this.laSuche.Name = "laSuche";
            this.laSuche.Size = new System.Drawing.Size(80, 21);
            this.laSuche.TabIndex = 0;
            this.laSuche.Text = "Suchbegriffe";
            this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lvPrüfmittel);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 82);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(768, 534);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Prüfmittel";
            // 
            // lvPrüfmittel
            // 
            this.lvPrüfmittel.AllowColumnReorder = true;
            this.lvPrüfmittel.BackColor = System.Drawing.SystemColors.Window;
            this.lvPrüfmittel.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chBezeichnung,
            this.chZeichnungsnummer,
            this.chRessource});
            this.lvPrüfmittel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPrüfmittel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPrüfmittel.FullRowSelect = true;
            this.lvPrüfmittel.GridLines = true;
            this.lvPrüfmittel.HideSelection = false;
            this.lvPrüfmittel.Location = new System.Drawing.Point(3, 17);
            this.lvPrüfmittel.Name = "lvPrüfmittel";
            this.lvPrüfmittel.Protected = false;
            this.lvPrüfmittel.Size = new System.Drawing.Size(762, 514);
            this.lvPrüfmittel.TabIndex = 1;
            this.lvPrüfmittel.UseCompatibleStateImageBehavior = false;
            this.lvPrüfmittel.View = System.Windows.Forms.View.Details;
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nr.";
            this.chNummer.Width = 61;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 180;
            // 
            // chZeichnungsnummer
            // 
            this.chZeichnungsnummer.Text = "Zeichnungsnummer";
            this.chZeichnungsnummer.Width = 135;
            // 
            // chRessource
            // 
            this.chRessource.Text = "Ressource";
            this.chRessource.Width = 93;
            // 
            // PrüfmittelSuchPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gbSuche);
            this.Name = "PrüfmittelSuchPanel";
            this.Size = new System.Drawing.Size(768, 616);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
                #endregion

        private void buErweitern_Click(object sender, EventArgs e)
        {
            // The clicked button is passed on to OnErweitern. The range fields only affect queries
            // while Extended is set.
            OnErweitern(buErweitern);
        }
    }
