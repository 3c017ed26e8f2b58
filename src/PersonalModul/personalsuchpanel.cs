/*
 * Provides a search panel for staff and applicant records, with results in a detail list. Each
 * change to the search text, field choice or check boxes calls the inherited OnBenutzereingabe,
 * and SucheBeginnen runs the search. SucheBeginnen builds one shared SQL filter from the check
 * boxes and the chosen field. It uses that filter first for a row count and then for a reader that
 * fills list items, up to DisplayMax of them. Which cells are filled and which columns are hidden
 * depend on role checks that also test the parent form's exact type. DataBase must be assigned
 * before searching; without a connection a search does nothing.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

using CallaTia;
using Fenvito;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace PersonalModul
{
    /// <summary>
    /// Overrides ActiveListView, SuchfeldFokussieren, SucheBeginnen and Erweitern of SuchPanel;
    /// dbConn is inherited and only set through DataBase.
    /// </summary>
    public class PersonalSuchPanel : WindowsControlLibrary.SuchPanel
    {
        #region Suchoption
        /// <summary>
        /// These strings are both the visible combo entries and the case labels in SucheBeginnen,
        /// so editing one changes the displayed text and the matching together; they must stay
        /// distinct from each other.
        /// </summary>
        private const string AlleFelder = "Alle Felder";
        private const string PersonalNr = "Personal-Nr.";
        private const string Vorname = "Vorname";
        private const string Nachname = "Nachname";
        private const string Abteilung = "Bereich";
        private const string Funktion = "Funktion";
        private const string Matchcode = "Matchcode";
        #endregion
        /// <summary>
        /// Set only by the NurBewerber setter and never reset; while true, the query is restricted
        /// to rows with bBewerber = 1.
        /// </summary>
        private bool nurBewerber = false;
        /// <summary>
        /// Upper limit of rows loaded into the list; with 7000 matches and the default 5000, the
        /// status shows the too-many message and only the first 5000 rows by number are listed.
        /// </summary>
        private int displayMax = 5000; 
        private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
        public WindowsControlLibrary.FenvitoCheckBox cbNurAusgeschiedeneAnzeigen;
        private System.Windows.Forms.ColumnHeader chFunktion;
        private System.Windows.Forms.ColumnHeader chPN;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader chVorname;
        private System.Windows.Forms.ColumnHeader chAbteilung;
        private WindowsControlLibrary.FenvitoListView lvPrimary;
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
        private WindowsControlLibrary.FenvitoComboBox cobSuchFelder;
        public System.Windows.Forms.Button buErweitern;
        public WindowsControlLibrary.FenvitoCheckBox cbBewerber;
        private System.Windows.Forms.ColumnHeader chStatus;

        /// <summary>
        /// The order of AddRange on lvPrimary fixes each ColumnHeader.Index, which the constructor,
        /// the row filling and the hide/show methods all use to address cells. The placeholder
        /// combo item set here is replaced in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.PersonalGroupBox = new WindowsControlLibrary.FocusableGroupBox();
            this.lvPrimary = new WindowsControlLibrary.FenvitoListView();
            this.chPN = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chVorname = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.chAbteilung = new System.Windows.Forms.ColumnHeader();
            this.chFunktion = new System.Windows.Forms.ColumnHeader();
            this.chBeschäftigtSeit = new System.Windows.Forms.ColumnHeader();
            this.chStraße = new System.Windows.Forms.ColumnHeader();
            this.chWohnort = new System.Windows.Forms.ColumnHeader();
            this.chTelefonPrivat = new System.Windows.Forms.ColumnHeader();
            this.chMobil = new System.Windows.Forms.ColumnHeader();
            this.chEmailPrivat = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbBewerber = new WindowsControlLibrary.FenvitoCheckBox();
            this.buErweitern = new System.Windows.Forms.Button();
            this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
            this.cbNurAusgeschiedeneAnzeigen = new WindowsControlLibrary.FenvitoCheckBox();
            this.tbSuchText = new WindowsControlLibrary.FenvitoTextBox();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.cobSuchFelder = new WindowsControlLibrary.FenvitoComboBox();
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
            this.panel1.Size = new System.Drawing.Size(752, 504);
            this.panel1.TabIndex = 0;
            // 
            // PersonalGroupBox
            // 
            this.PersonalGroupBox.Controls.Add(this.lvPrimary);
            this.PersonalGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PersonalGroupBox.ForeColor = System.Drawing.Color.Black;
            this.PersonalGroupBox.Location = new System.Drawing.Point(0, 88);
            this.PersonalGroupBox.Name = "PersonalGroupBox";
            this.PersonalGroupBox.Size = new System.Drawing.Size(752, 416);
            this.PersonalGroupBox.TabIndex = 1;
            this.PersonalGroupBox.TabStop = false;
            this.PersonalGroupBox.Text = "Personal";
            // 
            // lvPrimary
            // 
            this.lvPrimary.AllowColumnReorder = true;
            this.lvPrimary.BackColor = System.Drawing.SystemColors.Window;
            this.lvPrimary.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPN,
            this.chName,
            this.chVorname,
            this.chStatus,
            this.chAbteilung,
            this.chFunktion,
            this.chBeschäftigtSeit,
            this.chStraße,
            this.chWohnort,
            this.chTelefonPrivat,
            this.chMobil,
            this.chEmailPrivat});
            this.lvPrimary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPrimary.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPrimary.FullRowSelect = true;
            this.lvPrimary.GridLines = true;
            this.lvPrimary.HideSelection = false;
            this.lvPrimary.Location = new System.Drawing.Point(3, 17);
            this.lvPrimary.Name = "lvPrimary";
            this.lvPrimary.Protected = false;
            this.lvPrimary.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lvPrimary.Size = new System.Drawing.Size(746, 396);
            this.lvPrimary.TabIndex = 0;
            this.lvPrimary.UseCompatibleStateImageBehavior = false;
            this.lvPrimary.View = System.Windows.Forms.View.Details;
            // 
            // chPN
            // 
            this.chPN.Text = "PN";
            this.chPN.Width = 40;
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
            // chStatus
            // 
            this.chStatus.Text = "Status";
            this.chStatus.Width = 70;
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
            this.chBeschäftigtSeit.Text = "beschäftigt seit";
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
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbNurAusgeschiedeneAnzeigen);
            this.groupBox1.Controls.Add(this.cbBewerber);
            this.groupBox1.Controls.Add(this.buErweitern);
            this.groupBox1.Controls.Add(this.tbSearchResult);
            this.groupBox1.Controls.Add(this.tbSuchText);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cobSuchFelder);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(752, 88);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Suche";
            // 
            // cbBewerber
            // 
            this.cbBewerber.Location = new System.Drawing.Point(464, 56);
            this.cbBewerber.Name = "cbBewerber";
            this.cbBewerber.Size = new System.Drawing.Size(272, 24);
            this.cbBewerber.TabIndex = 6;
            this.cbBewerber.Text = "Bewerber anzeigen";
            this.cbBewerber.CheckedChanged += new System.EventHandler(this.cbBewerber_CheckedChanged);
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(280, 56);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(96, 24);
            this.buErweitern.TabIndex = 4;
            this.buErweitern.Text = "Erweitern";
            this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
            // 
            // tbSearchResult
            // 
            this.tbSearchResult.Location = new System.Drawing.Point(8, 56);
            this.tbSearchResult.Name = "tbSearchResult";
            this.tbSearchResult.Size = new System.Drawing.Size(248, 16);
            this.tbSearchResult.TabIndex = 3;
            // 
            // cbNurAusgeschiedeneAnzeigen
            // 
            this.cbNurAusgeschiedeneAnzeigen.Location = new System.Drawing.Point(464, 24);
            this.cbNurAusgeschiedeneAnzeigen.Name = "cbNurAusgeschiedeneAnzeigen";
            this.cbNurAusgeschiedeneAnzeigen.Size = new System.Drawing.Size(272, 24);
            this.cbNurAusgeschiedeneAnzeigen.TabIndex = 5;
            this.cbNurAusgeschiedeneAnzeigen.Text = "nur ausgeschiedene Mitarbeiter anzeigen";
            this.cbNurAusgeschiedeneAnzeigen.CheckedChanged += new System.EventHandler(this.cbAktiveMitarbeiter_Checked);
            // 
            // tbSuchText
            // 
            this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchText.Location = new System.Drawing.Point(96, 24);
            this.tbSuchText.Name = "tbSuchText";
            this.tbSuchText.Size = new System.Drawing.Size(176, 21);
            this.tbSuchText.SucheBeginnenBeiEnter = false;
            this.tbSuchText.TabIndex = 1;
            this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 24);
            this.label1.TabIndex = 0;
            this.label1.Text = "Suchbegriffe";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobSuchFelder
            // 
            this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchFelder.Items.AddRange(new object[] {
            ""});
            this.cobSuchFelder.Location = new System.Drawing.Point(280, 24);
            this.cobSuchFelder.Name = "cobSuchFelder";
            this.cobSuchFelder.Size = new System.Drawing.Size(96, 23);
            this.cobSuchFelder.TabIndex = 2;
            this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
            // 
            // PersonalSuchPanel
            // 
            this.Controls.Add(this.panel1);
            this.Name = "PersonalSuchPanel";
            this.Size = new System.Drawing.Size(752, 504);
            this.panel1.ResumeLayout(false);
            this.PersonalGroupBox.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Fills the field combo, assigns column sort types and puts focus on the search text box.
        /// </summary>
        public PersonalSuchPanel()
        {
            // Must run first because the combo, the list and all column headers are created there.
            InitializeComponent();

            // Add Suchfelder to cobo.setUp in runtime
            this.cobSuchFelder.Items.Clear();
            // Alle Felder is added first and is then chosen as the default, so a search the user
            // has not narrowed covers all fields.
            this.cobSuchFelder.Items.Add(AlleFelder);
            this.cobSuchFelder.Items.Add(PersonalNr);
            this.cobSuchFelder.Items.Add(Vorname);
            this.cobSuchFelder.Items.Add(Nachname);
            this.cobSuchFelder.Items.Add(Matchcode);
            this.cobSuchFelder.Items.Add(Abteilung);
            this.cobSuchFelder.Items.Add(Funktion);
            this.cobSuchFelder.Text = AlleFelder;

            // Spaltentyp festlegen für richtige Sortierung
            FenvitoColumnTypes[] columnTypes = new FenvitoColumnTypes[lvPrimary.Columns.Count];
            // The array is indexed by ColumnHeader.Index, so it follows the designer column order.
            // chStatus gets no assignment and keeps the enum's default value.
            columnTypes[chPN.Index] = FenvitoColumnTypes.TextNumber;
            columnTypes[chName.Index] = FenvitoColumnTypes.Text;
            columnTypes[chVorname.Index] = FenvitoColumnTypes.Text;
            columnTypes[chAbteilung.Index] = FenvitoColumnTypes.Text;
            columnTypes[chFunktion.Index] = FenvitoColumnTypes.Text;
            columnTypes[chBeschäftigtSeit.Index] = FenvitoColumnTypes.TextDate;
            columnTypes[chStraße.Index] = FenvitoColumnTypes.Text;
            columnTypes[chWohnort.Index] = FenvitoColumnTypes.Text;
            columnTypes[chTelefonPrivat.Index] = FenvitoColumnTypes.Text;
            columnTypes[chMobil.Index] = FenvitoColumnTypes.Text;
            columnTypes[chEmailPrivat.Index] = FenvitoColumnTypes.Text;
            // PersonalListView returns lvPrimary, so this configures the list built above.
            PersonalListView.SetColumnTypes(columnTypes);
            ActiveControl = tbSuchText;
        }
        /// <summary>
        /// Not validated; with 0, no rows are loaded and any positive count shows the too-many
        /// message.
        /// </summary>
        public int DisplayMax
        {
            get{ return displayMax; }
            set { displayMax = value; }
        }
        /// <summary>
        /// The assigned value is not read: any assignment switches to applicant mode, checks
        /// cbBewerber and locks it via Protected, and relabels the check box and group box through
        /// Sprachtools.Translate.
        /// </summary>
        public bool NurBewerber
        {
            set 
            { 
                this.nurBewerber = true;
                this.cbBewerber.Protected = true;
                this.cbBewerber.Checked = true;
                this.cbNurAusgeschiedeneAnzeigen.Text = Sprachtools.Translate("nur ausgeschiedene Bewerber anzeigen");
                PersonalGroupBox.Text = Sprachtools.Translate("Bewerber");
            }
        }
        /// <summary>
        /// Only true has an effect: it checks cbBewerber so applicants are included; false leaves
        /// the box as it is.
        /// </summary>
        public bool Suche
        {
            set
            {
                if (value)
                {
                    this.cbBewerber.Checked = true;
                }
            }
        }
        /// <summary>
        /// Write-only; stores the connection in the inherited dbConn field, which SucheBeginnen
        /// needs before it does anything.
        /// </summary>
        public DB_Connection DataBase
        {
            set { dbConn = value; }
        }
        public FenvitoListView PersonalListView 
        {
            get
            { 
                return this.lvPrimary;
            } 
        }
        
        public override FenvitoListView ActiveListView { get { return lvPrimary; } }

        /// <summary>
        /// When count exceeds DisplayMax, shows a translated message with both numbers; otherwise
        /// hands over to the base overload. Example: count 5000 with DisplayMax 5000 is not
        /// greater, so the base text is used.
        /// </summary>
        private void DisplayResultStatus(int count)
        {
            if (count > this.DisplayMax) 
            {
                this.tbSearchResult.Text = Sprachtools.Translate("Zu viele Datensätze gefunden({0}). Es werden nur die ersten {1} angezeigt.", count, DisplayMax); 
            }
            else
            {
                base.DisplayResultStatus(tbSearchResult, count);
            }
        }
        public override void SuchfeldFokussieren()
        {
            this.tbSuchText.Focus();
        }

        /// <summary>
        /// cobSuchFelder is a DropDownList, so its text is always one of the constant entries.
        /// </summary>
        public override void SucheBeginnen()
        {
            string search = this.tbSuchText.Text; // Suchtext
            string searchLocation = this.cobSuchFelder.Text; // Suchort
            
            this.SucheBeginnen(search, searchLocation);
            
        }
        /// <summary>
        /// Public entry for callers that supply text and field directly; Suchart is matched only
        /// against the seven constant strings.
        /// </summary>
        public void SuchenNach(string SuchText, string Suchart)
        {
            this.SucheBeginnen(SuchText, Suchart);
        }

        /// <summary>
        /// Builds the filter, updates the status label, then replaces the list content with the
        /// rows read.
        /// </summary>
        private void SucheBeginnen(string search, string searchLocation)
        {

            // Without a connection the list and status label are left unchanged.
            if (dbConn == null) return;

            // PersID is selected so it can be stored in each item's Tag; AnschriftID is selected
            // but no cell reads it.
            string SelectString = " select p.Nummer, p.aName,p.aVName, a.aBez,  f.aFunktion, p.dateEintritt,p.AnschriftID, p.aprivtelvorw,  p.aprivtel, p.aprivHandyVorw, p.aprivHandy, p.aPrivEmail,  p.PersID, an.aOrt, an.aStrasse ";
            // The clause ends in "where ", and every optional filter below appends "... and ", so
            // the text from GetSuchString closes the chain.
            string FromWhere = " from Personal p  left join Anschrift an on p.AnschriftID=an.AnschriftID left join Bereiche a on p.BereichID=a.BereicheID left join Funktion f on p.FunkID=f.FunkID where ";

            // Checked lists only rows whose bMitarbeiternochaktiv is not 1; unchecked lists only
            // rows where it is 1.
            if (this.cbNurAusgeschiedeneAnzeigen.Checked)
            {
                FromWhere += " p.bMitarbeiternochaktiv <> 1 and ";
            }
            else
            {
                FromWhere += " p.bMitarbeiternochaktiv = 1 and ";
            }

            // Unchecked excludes applicants; checked adds no applicant condition, so staff and
            // applicants are both listed.
            if (!this.cbBewerber.Checked)
            {
                FromWhere += " p.bBewerber = 0 and ";
            }

            // In applicant mode cbBewerber is locked checked, so the bBewerber = 0 condition is
            // not added and this one alone restricts to applicants.
            if (nurBewerber)
            {
                FromWhere += " p.bBewerber = 1 and ";
            }

            // Alle Felder passes six columns to SucheToolkit.GetSuchString; each other choice
            // passes exactly one.
            switch (searchLocation)
            {
                case AlleFelder:
                    FromWhere += SucheToolkit.GetSuchString(new string[] { "p.aVName", "p.aName", "p.Matchcode", "f.aFunktion", "a.aBez", "p.Nummer" }, search);
                    break;
                case Vorname:
                    FromWhere += SucheToolkit.GetSuchString(new string[] { "p.aVName" }, search);
                    break;
                case Nachname:
                    FromWhere += SucheToolkit.GetSuchString(new string[] { "p.aName" }, search);
                    break;
                case Matchcode:
                    FromWhere += SucheToolkit.GetSuchString(new string[] { "p.Matchcode" }, search);
                    break;
                case PersonalNr:
                    FromWhere += SucheToolkit.GetSuchString(new string[] { "p.Nummer" }, search);
                    break;
                case Funktion:
                    FromWhere += SucheToolkit.GetSuchString(new string[] { "f.aFunktion" }, search);
                    break;
                case Abteilung:
                    FromWhere += SucheToolkit.GetSuchString(new string[] { "a.aBez" }, search);
                    break;
            }


            // Read once before the loop, since each property evaluates several role lookups and
            // the parent type.
            bool showPersonal = ShowPersonal;
            bool showVertrauliches = ShowVertrauliches;
            bool mindEinLeseRecht = MindEinLeseRecht;

            // The count query reuses FromWhere, so it counts the same distinct persons the reader
            // returns, before the DisplayMax cap.
            int count = int.Parse(dbConn.gettext("select count(distinct p.PersID) " + FromWhere));
            this.DisplayResultStatus(count);

            // Items are collected first and added in a single AddRange between BeginUpdate and
            // EndUpdate.
            ArrayList itemlist = new ArrayList(100);

            using(IDataReaderEx dr = dbConn.getResultReaderEx(SelectString + FromWhere + " order by nummer"))
            {
                // Stops at DisplayMax items or at the end of the reader; because of the order by
                // nummer clause, the cap keeps the first rows in that order.
                while (itemlist.Count < this.DisplayMax && dr.Read())
                {
                    // Personal.GetStatus is called once per row read; its result sets the status
                    // text and the row colour.
                    PersonalStatus status = Personal.GetStatus(dr.GetInt32("PersID"));
                    // Creating one string per column makes every SubItems index valid; cells not
                    // filled below stay empty.
                    ListViewItem lvItem = new ListViewItem(new string[this.lvPrimary.Columns.Count]);
                    lvItem.SubItems[chName.Index].Text = dr.GetString("aName");
                    lvItem.SubItems[chPN.Index].Text = dr.GetString("Nummer");
                    lvItem.SubItems[chVorname.Index].Text = dr.GetString("aVName");
                    // Number, name and first name are always filled; Bereich and Funktion only
                    // with ShowPersonal.
                    if (showPersonal)
                    {
                        lvItem.SubItems[chAbteilung.Index].Text = dr.GetString("aBez");
                        lvItem.SubItems[chFunktion.Index].Text = dr.GetString("aFunktion");
                    }

                    if (showVertrauliches)
                    {
                        // A null date gives an empty cell instead of a formatted short date.
                        lvItem.SubItems[chBeschäftigtSeit.Index].Text = dr.GetFenvitoDate("dateEintritt") != null ? dr.GetFenvitoDate("dateEintritt").Date.ToShortDateString() : "";
                        lvItem.SubItems[chStraße.Index].Text = dr.GetString("aStrasse");
                        lvItem.SubItems[chWohnort.Index].Text = dr.GetString("aOrt");
                        // Fenvito.Format.Telefonnummer builds the cell from the area code and
                        // number columns.
                        lvItem.SubItems[chTelefonPrivat.Index].Text = Fenvito.Format.Telefonnummer(dr.GetString("aprivtelvorw"), dr.GetString("aprivtel"));
                        lvItem.SubItems[chMobil.Index].Text = Fenvito.Format.Telefonnummer(dr.GetString("aprivHandyVorw"), dr.GetString("aprivHandy"));
                        lvItem.SubItems[chEmailPrivat.Index].Text = dr.GetString("aPrivEmail");

                    }
                    // The status text is shown only when MindEinLeseRecht is true; the colouring
                    // below applies regardless.
                    if (mindEinLeseRecht)
                    {
                        lvItem.SubItems[chStatus.Index].Text = status.ToString();
                    }
                    // The Tag holds the PersID as a boxed int.
                    lvItem.Tag = dr.GetInt32("PersID");
                    if ((int)lvItem.Tag == 1)
                    {
                        lvItem.ForeColor = Color.Blue;
                    }
                    // Persons with status Anwesend or AußerHaus get a pale green background.
                    if (status == PersonalStatus.Anwesend || status == PersonalStatus.AußerHaus)
                    {
                        lvItem.BackColor = Color.PaleGreen;
                    }
                    itemlist.Add(lvItem);
                }
            }
            // Old items are removed even when nothing new matched, so an empty result leaves an
            // empty list.
            this.lvPrimary.Items.Clear();

            this.lvPrimary.BeginUpdate();
            this.lvPrimary.Items.AddRange((ListViewItem[])itemlist.ToArray(typeof(ListViewItem)));
            this.lvPrimary.EndUpdate();

            // After a real search the next item is selected; an empty search or "*" leaves nothing
            // selected.
            if ((search != "") && (search != "*"))
            {
                this.lvPrimary.SelectNextItem();
            }

        }

        /// <summary>
        /// The text box, combo and both check boxes all route through the inherited
        /// OnBenutzereingabe.
        /// </summary>
        private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.OnBenutzereingabe(sender, e);
        }

        private void tbSuchText_TextChanged(object sender, System.EventArgs e)
        {
            this.OnBenutzereingabe(sender, e);
        }
        private void cbAktiveMitarbeiter_Checked(object sender, System.EventArgs e)
        {
            this.OnBenutzereingabe(sender, e);
        }

        private void buErweitern_Click(object sender, System.EventArgs e)
        {
            this.Erweitern();
        }
        /// <summary>
        /// Passes the button to the base OnErweitern.
        /// </summary>
        public override void Erweitern()
        {
            base.OnErweitern(this.buErweitern);
        }

        private void cbBewerber_CheckedChanged(object sender, System.EventArgs e)
        {
            this.OnBenutzereingabe(sender, e);
        }

        #region "Spaltensichtbarkeit"
        /// <summary>
        /// Hides every column except number, name and first name.
        /// </summary>
        public void SpaltenAusblenden()
        {
            this.lvPrimary.HideColumn(chStatus);
            this.lvPrimary.HideColumn(chAbteilung);
            this.lvPrimary.HideColumn(chFunktion);
            this.lvPrimary.HideColumn(chBeschäftigtSeit);
            this.lvPrimary.HideColumn(chStraße);
            this.lvPrimary.HideColumn(chWohnort);
            this.lvPrimary.HideColumn(chTelefonPrivat);
            this.lvPrimary.HideColumn(chMobil);
            this.lvPrimary.HideColumn(chEmailPrivat);
        }
        public void SpaltenEinblenden()
        {
        }

        /// <summary>
        /// Hides columns according to the role checks and shows or hides Status from
        /// MindEinLeseRecht. It reads Parent, so the panel must already be placed in its form.
        /// </summary>
        public void SpaltenOhneRechtAusblenden()
        {
            if (!this.ShowPersonal)
            {
                lvPrimary.HideColumn(this.chPN);   
                lvPrimary.HideColumn(this.chName);      
                lvPrimary.HideColumn(this.chVorname);
                lvPrimary.HideColumn(this.chAbteilung);
                lvPrimary.HideColumn(this.chFunktion);
            }
            if (!this.ShowVertrauliches)
            {
                lvPrimary.HideColumn(this.chBeschäftigtSeit);
                lvPrimary.HideColumn(this.chStraße);
                lvPrimary.HideColumn(this.chWohnort);
                lvPrimary.HideColumn(this.chTelefonPrivat);
                lvPrimary.HideColumn(this.chMobil);
                lvPrimary.HideColumn(this.chEmailPrivat);
            }
            if (this.MindEinLeseRecht)
            {
                lvPrimary.ShowColumn(this.chStatus);
            }
            else
            {
                lvPrimary.HideColumn(this.chStatus);
            }
        }


        /// <summary>
        /// True when, on a PersonalFormular, role A2 is missing or its permission check against
        /// None holds; or the same with A8 on a BewerberFormular. GetType compares exact types, so
        /// derived forms match neither.
        /// </summary>
        private bool HidePersonal
        {
            get
            {
                return (
                    (Benutzerverwaltung.User.Current.RolePermission("A2", RoleAccess.None) || 
                    !Benutzerverwaltung.User.Current.IsInRole("A2")) && 
                    this.Parent.GetType() == typeof(PersonalFormular))
                    ||
                    (
                    (Benutzerverwaltung.User.Current.RolePermission("A8", RoleAccess.None) ||
                    !Benutzerverwaltung.User.Current.IsInRole("A8")) && 
                    this.Parent.GetType() == typeof(BewerberFormular))
                    ;
            }
        }
        /// <summary>
        /// Needs both the ReadOnly permission check and membership in A2 (PersonalFormular) or A8
        /// (BewerberFormular); for any other parent type the result is false.
        /// </summary>
        private bool ShowPersonal
        {
            get
            {
                return (
                    Benutzerverwaltung.User.Current.RolePermission("A2", RoleAccess.ReadOnly) && 
                    Benutzerverwaltung.User.Current.IsInRole("A2") && 
                    this.Parent.GetType() == typeof(PersonalFormular))
                    ||
                    (Benutzerverwaltung.User.Current.RolePermission("A8", RoleAccess.ReadOnly) && 
                    Benutzerverwaltung.User.Current.IsInRole("A8") && 
                    this.Parent.GetType() == typeof(BewerberFormular));
            }
        }
        /// <summary>
        /// Same pattern as HidePersonal with A6 for PersonalFormular and E1 for BewerberFormular.
        /// </summary>
        private bool HideVertrauliches
        {
            get
            {
                return (
                    (Benutzerverwaltung.User.Current.RolePermission("A6", RoleAccess.None) ||
                    !Benutzerverwaltung.User.Current.IsInRole("A6")) && 
                    this.Parent.GetType() == typeof(PersonalFormular))
                    ||
                    (
                    (Benutzerverwaltung.User.Current.RolePermission("E1", RoleAccess.None) ||
                    !Benutzerverwaltung.User.Current.IsInRole("E1")) && 
                    this.Parent.GetType() == typeof(BewerberFormular));
            }
        }
        /// <summary>
        /// Same pattern as ShowPersonal with A6 for PersonalFormular and E1 for BewerberFormular;
        /// this gates the date, address, phone and e-mail cells.
        /// </summary>
        private bool ShowVertrauliches
        {
            get
            {
                return (
                    Benutzerverwaltung.User.Current.RolePermission("A6", RoleAccess.ReadOnly) &&
                    Benutzerverwaltung.User.Current.IsInRole("A6") &&
                    this.Parent.GetType() == typeof(PersonalFormular))
                    ||
                    (
                    Benutzerverwaltung.User.Current.RolePermission("E1", RoleAccess.ReadOnly) &&
                    Benutzerverwaltung.User.Current.IsInRole("E1") &&
                    this.Parent.GetType() == typeof(BewerberFormular));
            }
        }
        /// <summary>
        /// Returns false only when every group lacks read access for the current form. On a
        /// PersonalFormular the groups are A2, A6, A7, A3, A4 and A5. On a BewerberFormular they
        /// are A8, E1, E5, E3 and E4; its last group is met by the form type alone. If the parent
        /// is neither form, every group is false, so the result is true.
        /// </summary>
        private bool MindEinLeseRecht
        {
            get
            {
                if (
                    ((  (!Benutzerverwaltung.User.Current.RolePermission("A2", RoleAccess.ReadOnly) || 
                    !Benutzerverwaltung.User.Current.IsInRole("A2")) && 
                    this.Parent.GetType() == typeof(PersonalFormular))
                    ||
                    (   (!Benutzerverwaltung.User.Current.RolePermission("A8", RoleAccess.ReadOnly) || 
                    !Benutzerverwaltung.User.Current.IsInRole("A8")) && 
                    this.Parent.GetType() == typeof(BewerberFormular)))
                    &&
                    (
                    (
                    (!Benutzerverwaltung.User.Current.RolePermission("A6", RoleAccess.ReadOnly) ||
                    !Benutzerverwaltung.User.Current.IsInRole("A6")) &&
                    this.Parent.GetType() == typeof(PersonalFormular))
                    ||
                    (
                    (!Benutzerverwaltung.User.Current.RolePermission("E1", RoleAccess.ReadOnly) ||
                    !Benutzerverwaltung.User.Current.IsInRole("E1")) &&
                    this.Parent.GetType() == typeof(BewerberFormular))
                    )
                    &&
                    (
                    (   (!Benutzerverwaltung.User.Current.RolePermission("A7", RoleAccess.ReadOnly) ||
                    !Benutzerverwaltung.User.Current.IsInRole("A7")) &&
                    this.Parent.GetType() == typeof(PersonalFormular))
                    ||
                    (
                    (!Benutzerverwaltung.User.Current.RolePermission("E5", RoleAccess.ReadOnly) ||
                    !Benutzerverwaltung.User.Current.IsInRole("E5")) &&
                    this.Parent.GetType() == typeof(BewerberFormular))
                    )
                    &&
                    (
                    (
                    (!Benutzerverwaltung.User.Current.RolePermission("A3", RoleAccess.ReadOnly) ||
                    !Benutzerverwaltung.User.Current.IsInRole("A3")) &&
                    this.Parent.GetType() == typeof(PersonalFormular))
                    ||
                    (
                    (!Benutzerverwaltung.User.Current.RolePermission("E3", RoleAccess.ReadOnly) ||
                    !Benutzerverwaltung.User.Current.IsInRole("E3")) &&
                    this.Parent.GetType() == typeof(BewerberFormular))
                    )
                    &&
                    (
                    (
                    (!Benutzerverwaltung.User.Current.RolePermission("A4", RoleAccess.ReadOnly) ||
                    !Benutzerverwaltung.User.Current.IsInRole("A4")) &&
                    this.Parent.GetType() == typeof(PersonalFormular))
                    ||
                    (
                    (!Benutzerverwaltung.User.Current.RolePermission("E4", RoleAccess.ReadOnly) ||
                    !Benutzerverwaltung.User.Current.IsInRole("E4")) &&
                    this.Parent.GetType() == typeof(BewerberFormular))
                    )
                    &&
                    (
                    (
                    (!Benutzerverwaltung.User.Current.RolePermission("A5", RoleAccess.ReadOnly) ||
                    !Benutzerverwaltung.User.Current.IsInRole("A5")) &&
                    this.Parent.GetType() == typeof(PersonalFormular))
                    ||
                    (
                    this.Parent.GetType() == typeof(BewerberFormular))
                    ))
                    return false;
                else
                    return true;
                    
            }
        }

        #endregion
    }
}
