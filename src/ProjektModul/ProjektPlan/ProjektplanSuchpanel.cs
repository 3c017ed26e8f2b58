/*
 * Provides a search panel for the steps of one project plan: a search text box, a field selector,
 * an extended area with a date range and a picker for staff or temporary workers, and a list of
 * matching steps. Edits in the text box are delayed by a timer, while changes to the field, the
 * dates and the pickers start a search at once, and every search runs in AbfrageBeginnen. That
 * method gets its SQL from SchrittSuche.Suchen, reads each row into a ProjektSchritt and hands the
 * list to FillListView, which rebuilds the rows and looks up person names with further queries on
 * dbConn. UpdateListView refreshes one row in place, found by the SchrittID in its Tag.
 * ProjektPlanID must be set first, because its value goes into every search and print query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Benutzerverwaltung;
using PersonalModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;

namespace ProjektModul.ProjektPlan
{
    /// <summary>
    /// Overrides Erweitern, SuchfeldFokussieren, SucheBeginnen and ActiveListView from SuchPanel.
    /// The remaining public members are for callers that fill, update or print the list directly.
    /// </summary>
    public class ProjektplanSuchpanel : SuchPanel
    {
        #region Designervariablen

        private GroupBox gbSuche;
        private FenvitoButton buErweitert;
        private FenvitoLabel laSuchbegriffe;
        private FenvitoTextBox tbSuche;
        private FenvitoComboBox cobFelder;
        private GroupBox gbProjektplan;
        private FenvitoListView listView;
        private ColumnHeader chnummer;
        private ColumnHeader chbez;
        private ColumnHeader chbearbeiter;
        private ColumnHeader chzuarbeiter;
        private ColumnHeader chstart;
        private ColumnHeader chtermin;
        private ColumnHeader chbemerkung;
        private ColumnHeader chstatus;
        private FenvitoLabel laAnzahl;
        /// <summary>
        /// Created inside the components container, so Dispose also disposes this timer. Its
        /// interval is set to 500 ms each time the text box starts it.
        /// </summary>
        private Timer suchVerzögerungsTimer;
        private FenvitoDatePicker datebis;
        private FenvitoLabel labis;
        private FenvitoDatePicker datevon;
        private FenvitoLabel lavon;
        private FenvitoLabel labearbeiter;
        private FenvitoLabel laDatensätze;

        #endregion

        #region Membervariablen
        /// <summary>
        /// Stays 0 until ProjektPlanID is assigned. It is passed unchanged as the last argument of
        /// SchrittSuche.Suchen.
        /// </summary>
        private int ppid;
        /// <summary>
        /// persPicker and leihPicker sit at the same position, (510, 29). cbFremdpers decides which
        /// of the two is visible and which one supplies the person filter.
        /// </summary>
        private PersonalPicker persPicker; 
        private LeiharbeiterPicker leihPicker;
        /// <summary>
        /// Checked selects temporary workers (type code 1). Unchecked selects staff (type code 0).
        /// </summary>
        private FenvitoCheckBox cbFremdpers;
        
        #endregion

        #region Initialisierung & Dispose

        public ProjektplanSuchpanel()
        {
            // Must run before anything below, because the column headers and pickers used next are
            // only created in InitializeComponent.
            InitializeComponent();
            // Without a current user the panel stops here, so the column types, the field
            // selection and the picker visibility stay as the designer left them.
            if (User.Current == null)
                return;
            
            // The array is sized to the full column count, so the number column keeps the default
            // value of the enum.
            FenvitoColumnTypes[] spaltenTypen = new FenvitoColumnTypes[listView.Columns.Count];
            spaltenTypen[chbez.Index] = FenvitoColumnTypes.String;
            spaltenTypen[chbearbeiter.Index] = FenvitoColumnTypes.Text;
            spaltenTypen[chzuarbeiter.Index] = FenvitoColumnTypes.Text;
            spaltenTypen[chstart.Index] = FenvitoColumnTypes.Time;
            spaltenTypen[chtermin.Index] = FenvitoColumnTypes.Time;
            spaltenTypen[chstatus.Index] = FenvitoColumnTypes.Percent;
            spaltenTypen[chbemerkung.Index] = FenvitoColumnTypes.Text;
            // The array is indexed by ColumnHeader.Index, which is the position in the Columns
            // collection. Reordering columns by drag only changes DisplayIndex, so the types stay
            // with their columns.
            listView.SetColumnTypes(spaltenTypen);

            // Selecting index 0 raises cobFelder_SelectedIndexChanged. That handler only queries
            // when user is set.
            cobFelder.SelectedIndex = 0;
            // Matches the unchecked default of cbFremdpers, so the staff picker is the one shown
            // first.
            persPicker.Visible = true;
            leihPicker.Visible = false;
        }
        #endregion
        #region Generierter Code

        
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Follows the standard designer pattern. Disposing components also disposes the search
        /// timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Wires every event handler of the panel. Both date pickers share ContentChanged, and both
        /// person pickers share picker_AuswahlGeändert.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.labearbeiter = new WindowsControlLibrary.FenvitoLabel();
            this.datebis = new WindowsControlLibrary.FenvitoDatePicker();
            this.labis = new WindowsControlLibrary.FenvitoLabel();
            this.datevon = new WindowsControlLibrary.FenvitoDatePicker();
            this.lavon = new WindowsControlLibrary.FenvitoLabel();
            this.laAnzahl = new WindowsControlLibrary.FenvitoLabel();
            this.laDatensätze = new WindowsControlLibrary.FenvitoLabel();
            this.cobFelder = new WindowsControlLibrary.FenvitoComboBox();
            this.tbSuche = new WindowsControlLibrary.FenvitoTextBox();
            this.laSuchbegriffe = new WindowsControlLibrary.FenvitoLabel();
            this.buErweitert = new WindowsControlLibrary.FenvitoButton();
            this.gbProjektplan = new System.Windows.Forms.GroupBox();
            this.listView = new WindowsControlLibrary.FenvitoListView();
            this.chnummer = new System.Windows.Forms.ColumnHeader();
            this.chbez = new System.Windows.Forms.ColumnHeader();
            this.chbearbeiter = new System.Windows.Forms.ColumnHeader();
            this.chzuarbeiter = new System.Windows.Forms.ColumnHeader();
            this.chstart = new System.Windows.Forms.ColumnHeader();
            this.chtermin = new System.Windows.Forms.ColumnHeader();
            this.chstatus = new System.Windows.Forms.ColumnHeader();
            this.chbemerkung = new System.Windows.Forms.ColumnHeader();
            this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
            this.persPicker = new PersonalModul.PersonalPicker();
            this.leihPicker = new PersonalModul.LeiharbeiterPicker();
            this.cbFremdpers = new WindowsControlLibrary.FenvitoCheckBox();
            this.gbSuche.SuspendLayout();
            this.gbProjektplan.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSuche
            // 
            this.gbSuche.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbSuche.Controls.Add(this.cbFremdpers);
            this.gbSuche.Controls.Add(this.leihPicker);
            this.gbSuche.Controls.Add(this.persPicker);
            this.gbSuche.Controls.Add(this.labearbeiter);
            this.gbSuche.Controls.Add(this.datebis);
            this.gbSuche.Controls.Add(this.labis);
            this.gbSuche.Controls.Add(this.datevon);
            this.gbSuche.Controls.Add(this.lavon);
            this.gbSuche.Controls.Add(this.laAnzahl);
            this.gbSuche.Controls.Add(this.laDatensätze);
            this.gbSuche.Controls.Add(this.cobFelder);
            this.gbSuche.Controls.Add(this.tbSuche);
            this.gbSuche.Controls.Add(this.laSuchbegriffe);
            this.gbSuche.Controls.Add(this.buErweitert);
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(882, 90);
            this.gbSuche.TabIndex = 0;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // labearbeiter
            // 
            this.labearbeiter.AutoSize = true;
            this.labearbeiter.Location = new System.Drawing.Point(415, 32);
            this.labearbeiter.Name = "labearbeiter";
            this.labearbeiter.Size = new System.Drawing.Size(88, 15);
            this.labearbeiter.TabIndex = 14;
            this.labearbeiter.Text = "Be- /Zuarbeiter";
            this.labearbeiter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // datebis
            // 
            this.datebis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.datebis.Location = new System.Drawing.Point(580, 58);
            this.datebis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.datebis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.datebis.Name = "datebis";
            this.datebis.Size = new System.Drawing.Size(86, 20);
            this.datebis.TabIndex = 61;
            this.datebis.ContentChanged += new System.EventHandler(this.ContentChanged);
            // 
            // labis
            // 
            this.labis.AutoSize = true;
            this.labis.Location = new System.Drawing.Point(550, 60);
            this.labis.Name = "labis";
            this.labis.Size = new System.Drawing.Size(24, 15);
            this.labis.TabIndex = 10;
            this.labis.Text = "bis";
            this.labis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // datevon
            // 
            this.datevon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.datevon.Location = new System.Drawing.Point(447, 58);
            this.datevon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.datevon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.datevon.Name = "datevon";
            this.datevon.Size = new System.Drawing.Size(86, 20);
            this.datevon.TabIndex = 60;
            this.datevon.ContentChanged += new System.EventHandler(this.ContentChanged);
            // 
            // lavon
            // 
            this.lavon.AutoSize = true;
            this.lavon.Location = new System.Drawing.Point(415, 60);
            this.lavon.Name = "lavon";
            this.lavon.Size = new System.Drawing.Size(26, 15);
            this.lavon.TabIndex = 8;
            this.lavon.Text = "von";
            this.lavon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laAnzahl
            // 
            this.laAnzahl.Location = new System.Drawing.Point(88, 60);
            this.laAnzahl.Name = "laAnzahl";
            this.laAnzahl.Size = new System.Drawing.Size(25, 15);
            this.laAnzahl.TabIndex = 7;
            this.laAnzahl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laDatensätze
            // 
            this.laDatensätze.AutoSize = true;
            this.laDatensätze.Location = new System.Drawing.Point(10, 60);
            this.laDatensätze.Name = "laDatensätze";
            this.laDatensätze.Size = new System.Drawing.Size(72, 15);
            this.laDatensätze.TabIndex = 6;
            this.laDatensätze.Text = "Datensätze:";
            this.laDatensätze.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobFelder
            // 
            this.cobFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobFelder.FormattingEnabled = true;
            this.cobFelder.Items.AddRange(new object[] {
            "Alle Felder",
            "Nummer",
            "Bezeichnung",
            "Bemerkung"});
            this.cobFelder.Location = new System.Drawing.Point(270, 29);
            this.cobFelder.Name = "cobFelder";
            this.cobFelder.Size = new System.Drawing.Size(104, 23);
            this.cobFelder.TabIndex = 57;
            this.cobFelder.SelectedIndexChanged += new System.EventHandler(this.cobFelder_SelectedIndexChanged);
            // 
            // tbSuche
            // 
            this.tbSuche.Location = new System.Drawing.Point(88, 30);
            this.tbSuche.Name = "tbSuche";
            this.tbSuche.Size = new System.Drawing.Size(175, 21);
            this.tbSuche.TabIndex = 56;
            this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
            // 
            // laSuchbegriffe
            // 
            this.laSuchbegriffe.AutoSize = true;
            this.laSuchbegriffe.Location = new System.Drawing.Point(6, 33);
            this.laSuchbegriffe.Name = "laSuchbegriffe";
            this.laSuchbegriffe.Size = new System.Drawing.Size(76, 15);
            this.laSuchbegriffe.TabIndex = 1;
            this.laSuchbegriffe.Text = "Suchbegriffe";
            this.laSuchbegriffe.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buErweitert
            // 
            this.buErweitert.Location = new System.Drawing.Point(299, 61);
            this.buErweitert.Name = "buErweitert";
            this.buErweitert.Size = new System.Drawing.Size(75, 23);
            this.buErweitert.TabIndex = 58;
            this.buErweitert.Text = "Erweitern";
            this.buErweitert.Click += new System.EventHandler(this.buErweitert_Click);
            // 
            // gbProjektplan
            // 
            this.gbProjektplan.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbProjektplan.Controls.Add(this.listView);
            this.gbProjektplan.Location = new System.Drawing.Point(0, 96);
            this.gbProjektplan.Name = "gbProjektplan";
            this.gbProjektplan.Size = new System.Drawing.Size(882, 439);
            this.gbProjektplan.TabIndex = 1;
            this.gbProjektplan.TabStop = false;
            this.gbProjektplan.Text = "Projektplan";
            // 
            // listView
            // 
            this.listView.AllowColumnReorder = true;
            this.listView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView.BackColor = System.Drawing.SystemColors.Window;
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chnummer,
            this.chbez,
            this.chbearbeiter,
            this.chzuarbeiter,
            this.chstart,
            this.chtermin,
            this.chstatus,
            this.chbemerkung});
            this.listView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.listView.FullRowSelect = true;
            this.listView.GridLines = true;
            this.listView.HideSelection = false;
            this.listView.Location = new System.Drawing.Point(6, 20);
            this.listView.Name = "listView";
            this.listView.Protected = false;
            this.listView.Size = new System.Drawing.Size(870, 412);
            this.listView.TabIndex = 1000;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            // 
            // chnummer
            // 
            this.chnummer.Text = "Nummer";
            this.chnummer.Width = 70;
            // 
            // chbez
            // 
            this.chbez.Text = "Bezeichnung";
            this.chbez.Width = 271;
            // 
            // chbearbeiter
            // 
            this.chbearbeiter.Text = "Bearbeiter";
            this.chbearbeiter.Width = 134;
            // 
            // chzuarbeiter
            // 
            this.chzuarbeiter.Text = "Zuarbeiter";
            this.chzuarbeiter.Width = 142;
            // 
            // chstart
            // 
            this.chstart.Text = "Starttermin";
            this.chstart.Width = 127;
            // 
            // chtermin
            // 
            this.chtermin.Text = "Termin";
            this.chtermin.Width = 123;
            // 
            // chstatus
            // 
            this.chstatus.Text = "Status";
            // 
            // chbemerkung
            // 
            this.chbemerkung.Text = "Bemerkung";
            this.chbemerkung.Width = 218;
            // 
            // suchVerzögerungsTimer
            // 
            this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
            // 
            // persPicker
            // 
            this.persPicker.Location = new System.Drawing.Point(510, 29);
            this.persPicker.Mitarbeiter = null;
            this.persPicker.Name = "persPicker";
            this.persPicker.Size = new System.Drawing.Size(232, 21);
            this.persPicker.TabIndex = 60;
            this.persPicker.AuswahlGeändert += new System.EventHandler(this.picker_AuswahlGeändert);
            // 
            // leihPicker
            // 
            this.leihPicker.Leiharbeiter = null;
            this.leihPicker.Location = new System.Drawing.Point(510, 29);
            this.leihPicker.Name = "leihPicker";
            this.leihPicker.Size = new System.Drawing.Size(232, 21);
            this.leihPicker.TabIndex = 60;
            this.leihPicker.AuswahlGeändert += new System.EventHandler(this.picker_AuswahlGeändert);
            // 
            // cbFremdpers
            // 
            this.cbFremdpers.AutoSize = true;
            this.cbFremdpers.Location = new System.Drawing.Point(748, 31);
            this.cbFremdpers.Name = "cbFremdpers";
            this.cbFremdpers.Size = new System.Drawing.Size(111, 19);
            this.cbFremdpers.TabIndex = 62;
            this.cbFremdpers.Text = "Fremdpersonal";
            this.cbFremdpers.UseVisualStyleBackColor = true;
            this.cbFremdpers.CheckedChanged += new System.EventHandler(this.cbFremdpers_CheckedChanged);
            // 
            // ProjektplanSuchpanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbProjektplan);
            this.Controls.Add(this.gbSuche);
            this.Name = "ProjektplanSuchpanel";
            this.Size = new System.Drawing.Size(885, 535);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.gbProjektplan.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        #region Ereignisse

        private void buErweitert_Click(object sender, EventArgs e)
        {
            // The button only forwards to Erweitern, so the button and any outside caller of
            // Erweitern behave the same.
            Erweitern();
        }

        #endregion

        /// <summary>
        /// The button is passed along, presumably as the control the base class uses for the expand
        /// action.
        /// </summary>
        public override void Erweitern()
        {
            OnErweitern(buErweitert);
        }

        public override void SuchfeldFokussieren()
        {
            // Gives callers a way to put the cursor into the search text without reaching the
            // private text box.
            tbSuche.Focus();
        }

        private void suchVerzögerungsTimer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped before querying so that each burst of typing produces exactly
            // one query.
            suchVerzögerungsTimer.Stop();
            // The text of the box is read at tick time, so all keystrokes typed during the 500 ms
            // wait are included in this one query.
            AbfrageBeginnen(tbSuche.Text, cobFelder.Text);           
        }

        private void tbSuche_TextChanged(object sender, EventArgs e)
        {
            // Only the first keystroke of a burst starts the timer, and further typing does not
            // restart it. The query runs 500 ms after that first keystroke, using whatever text is
            // in the box when the timer ticks.
            if (user != null && suchVerzögerungsTimer.Enabled==false)
            {
                suchVerzögerungsTimer.Interval = 500;
                suchVerzögerungsTimer.Start();
            }
        }

        private void cobFelder_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected item text, for example "Nummer" or "Alle Felder", is passed as the
            // felder argument unchanged.
            if (user != null)
            {
                AbfrageBeginnen(tbSuche.Text, cobFelder.Text);
            }
        }

        private void ContentChanged(object sender, EventArgs e)
        {
            // Date changes start a query immediately, with no delay. Changing both dates one after
            // the other therefore runs two queries.
            if (user != null)
            {
                AbfrageBeginnen(tbSuche.Text, cobFelder.Text);
            }
        }

        /// <summary>
        /// Switching between staff and temporary workers swaps which picker is visible. It also
        /// clears the ID of the picker that is being hidden.
        /// </summary>
        private void cbFremdpers_CheckedChanged(object sender, EventArgs e)
        {
            if (cbFremdpers.Checked == false)
            {
                leihPicker.Visible = false;
                persPicker.Visible = true;
                // Resetting the hidden picker to 0 means AbfrageBeginnen and the print query never
                // filter by a person the user can no longer see.
                leihPicker.LeihArbID = 0;
            }
            else if (cbFremdpers.Checked == true)
            {
                leihPicker.Visible = true;
                persPicker.Visible = false;
                persPicker.PersID = 0;
            }
            if (persPicker.PersID != 0 && leihPicker.LeihArbID != 0)
            {
                AbfrageBeginnen(tbSuche.Text, cobFelder.Text);
            }
        }        
        
        private void picker_AuswahlGeändert(object sender, EventArgs e)
        {
            // A new selection in either picker starts a query right away. Unlike the text, field
            // and date handlers, this handler does not check user first.
            AbfrageBeginnen(tbSuche.Text, cobFelder.Text);
        }
       
        public override void SucheBeginnen()
        {
        }
        /// <summary>
        /// Builds the step query through SchrittSuche and refills the list. Outside the extended
        /// mode the dates and both pickers are ignored, and 0 is passed for both the type and the
        /// person.
        /// </summary>
        public void AbfrageBeginnen(string suche, string felder)
        {
            string myquery = "";

            if (this.Extended == false)
            {
                // The two nulls stand for the start and end dates.
                myquery = SchrittSuche.Suchen(suche, felder, null, null, 0, 0, ppid);
            }

            else if (this.Extended == true)
            {
                // Type code 1 means the temporary-worker picker and 0 means the staff picker.
                // These are the same codes FillListView reads from BearbeiterTyp and
                // ZuarbeiterTyp.
                int bp = cbFremdpers.Checked ? (int)ProjektSchritt.AusführendPersonTyp.LEIHARBEITER : (int)ProjektSchritt.AusführendPersonTyp.PERSONALBEARBEITER;
                // Takes the ID from the picker that matches the checkbox. For example, checked
                // with LeihArbID 7 gives bp = 1 and p = 7. Unchecked with no staff member chosen
                // gives bp = 0 and p = 0.
                int p = cbFremdpers.Checked ? leihPicker.LeihArbID : persPicker.PersID;

                // FenvitoValue of the date pickers is passed as is. How an unset date is expressed
                // is left to SchrittSuche.
                myquery = SchrittSuche.Suchen(suche, felder, datevon.FenvitoValue, datebis.FenvitoValue, bp, p, ppid);
            }

            List<ProjektSchritt> ergebnis = new List<ProjektSchritt>();
            // All rows are read and the reader is disposed before FillListView runs its own name
            // lookups on dbConn.
            using (IDataReaderEx dr = dbConn.getResultReaderEx(myquery))
            {
                while (dr.Read())
                {
                    ProjektSchritt PS = new ProjektSchritt();
                    // Null-safe getters are used for the integer and string columns, so an empty
                    // database value arrives as the getter's default rather than throwing.
                    PS.ProjektPlanID = dr.GetNullsafeInt("ProjektplanID");
                    PS.Nummer = dr.GetNullsafeString("Schrittnummer");
                    PS.Bezeichnung = dr.GetNullsafeString("aBezeichnung");
                    PS.BearbeiterTyp = dr.GetNullsafeInt("bBearbeiterTyp");
                    PS.BearbeiterID = dr.GetNullsafeInt("BearbeiterID");
                    PS.ZuarbeiterTyp = dr.GetNullsafeInt("bZuarbeiterTyp");
                    PS.ZuarbeiterID = dr.GetNullsafeInt("ZuarbeiterID");
                    // Start and Ende are read as FenvitoDate. FillListView and UpdateListView only
                    // format the date cells when both are non-null.
                    PS.Start = dr.GetFenvitoDate("Start");
                    PS.Ende = dr.GetFenvitoDate("Ende"); 
                    PS.Notizen = dr.GetString("aBemerkung"); 
                    PS.SchrittID = dr.GetNullsafeInt("SchrittID");
                    PS.StatusInt = dr.GetNullsafeInt("Status");
                    PS.Status = dr.GetNullsafeString("aStatus");                  
                     
                    ergebnis.Add(PS);
                }
                
            }
            // FillListView also writes the count label, so laAnzahl always matches the result of
            // this query.
            FillListView(ergebnis);
            // Sorting runs after the fill, so new rows follow the current sort column.
            this.listView.SortBy();
        }

        /// <summary>
        /// The ppid is passed to every search and print query, so it has to be set before the first
        /// query runs.
        /// </summary>
        public int ProjektPlanID
        {
            // A plain pass-through to ppid with no validation. A value of 0 is passed on to the
            // queries like any other.
            get
            {
                return this.ppid;
            }
            set
            {
                this.ppid = value;
            }
        }
        
        /// <summary>
        /// Returns the same list as the ListView property, so the base class and outside callers
        /// work on one control.
        /// </summary>
        public override FenvitoListView ActiveListView
        {
            get
            {
                return listView;
            }
        }
        
        public FenvitoListView ListView
        {
            get
            {
                return listView;
            }
        }

        /// <summary>
        /// Gives callers the count label that FillListView overwrites on every fill.
        /// </summary>
        public FenvitoLabel Anzahl
        {
            get
            {
                return laAnzahl;
            }
        }

        /// <summary>
        /// The column headers are exposed so callers can find a sub-item by its Index, the same way
        /// FillListView and UpdateListView address cells.
        /// </summary>
        public ColumnHeader chBez
        {
            get { return chbez; }
        }

        public ColumnHeader chNummer
        {
            get { return chnummer; }
        }

        public ColumnHeader chBearbeiter
        {
            get { return chbearbeiter; }
        }

        public ColumnHeader chZuarbeiter
        {
            get { return chzuarbeiter; }
        }

        public ColumnHeader chStart
        {
            get { return chstart; }
        }

        public ColumnHeader chTermin
        {
            get { return chtermin; }
        }

        public ColumnHeader chStatus
        {
            get { return chstatus; }
        }

        public ColumnHeader chBemerkung
        {
            get { return chbemerkung; }
        }
        
        /// <summary>
        /// The list is cleared and the count is written before the empty check, so an empty result
        /// shows "0" and no rows.
        /// </summary>
        public void FillListView(List<ProjektSchritt> schrittliste)
        {
            listView.Items.Clear();
            laAnzahl.Text = schrittliste.Count.ToString(); 
            if (schrittliste.Count <= 0) return;
            PersonalPicker ppicker = new PersonalPicker(); LeiharbeiterPicker lpicker = new LeiharbeiterPicker();
            // A single RichTextBox is reused for all rows to turn each RTF note into plain text.
            // It is disposed after the loop.
            FenvitoRichTextBox rtb = new FenvitoRichTextBox();
            foreach (ProjektSchritt PS in schrittliste)
            {
                // An ArgumentOutOfRangeException for one step shows a translated notification, and
                // the loop moves on to the next step. Because the item is added before its cells
                // are filled, the failed row stays in the list with whatever cells were already
                // set.
                try
                {
                    // The item is created with one empty sub-item per column, so every index used
                    // below exists.
                    ListViewItem lvi = new ListViewItem(new string[listView.Columns.Count]);
                    // The row is added before its cells are filled, so it already belongs to
                    // listView while the name lookups below run.
                    listView.Items.Add(lvi);
                    // This must be false, or the per-sub-item BackColor of the status cell would
                    // not be shown.
                    lvi.UseItemStyleForSubItems = false;
                    // The SchrittID in Tag is what UpdateListView uses to find the row again.
                    lvi.Tag = PS.SchrittID;                    
                    lvi.SubItems[chnummer.Index].Text = PS.Nummer;           
                    lvi.SubItems[chbez.Index].Text = PS.Bezeichnung;          
                    // The names are reset first, so a step with no valid type and ID pair shows
                    // empty cells.
                    lvi.SubItems[chbearbeiter.Index].Text = "";
                    lvi.SubItems[chzuarbeiter.Index].Text = "";
                    if (PS.BearbeiterTyp == (int)ProjektSchritt.AusführendPersonTyp.PERSONALBEARBEITER && PS.BearbeiterID > 0)
                    {
                        // This runs one database query per person cell, so a list of n steps can
                        // need up to 2n extra queries. The name is built as first name, a space,
                        // then last name from the personal table.
                        lvi.SubItems[chbearbeiter.Index].Text = dbConn.gettext("select concat(aVName,' ',aName) from personal where personal.PersID=" + PS.BearbeiterID.ToString()).ToString();
                    }
                    else if (PS.BearbeiterTyp == (int)ProjektSchritt.AusführendPersonTyp.LEIHARBEITER && PS.BearbeiterID > 0)
                    {
                        // Type 1 reads the same name columns from the leiharbeiter table, keyed by
                        // LeihArbID instead of PersID.
                        lvi.SubItems[chbearbeiter.Index].Text = dbConn.gettext("select concat(aVName,' ',aName) from leiharbeiter where LeihArbID=" + PS.BearbeiterID.ToString()).ToString();
                    }

                    // The Zuarbeiter cell follows the same type and ID rules as the Bearbeiter
                    // cell above, independently of it.
                    if (PS.ZuarbeiterTyp == (int)ProjektSchritt.AusführendPersonTyp.PERSONALBEARBEITER && PS.ZuarbeiterID > 0)
                    {
                        lvi.SubItems[chzuarbeiter.Index].Text = dbConn.gettext("select concat(aVName,' ',aName) from personal where personal.PersID=" + PS.ZuarbeiterID.ToString()).ToString();
                    }
                    else if (PS.ZuarbeiterTyp == (int)ProjektSchritt.AusführendPersonTyp.LEIHARBEITER && PS.ZuarbeiterID > 0)
                    {
                        lvi.SubItems[chzuarbeiter.Index].Text = dbConn.gettext("select concat(aVName,' ',aName) from leiharbeiter where LeihArbID=" + PS.ZuarbeiterID.ToString()).ToString();
                    }
                    // The times are compared as the text from ToShortTimeString. A value of
                    // "00:00" shows the date only, while a value such as 14:30 shows the date
                    // followed by 14:30.
                    if (PS.Start != null && PS.Ende != null)
                    {
                        // Both the time and the date texts come from the current culture's short
                        // formats.
                        string sts = PS.Start.Date.ToShortTimeString();
                        string ets = PS.Ende.Date.ToShortTimeString();
                        string std = PS.Start.Date.ToShortDateString();
                        string etd = PS.Ende.Date.ToShortDateString();
                        if (sts != "00:00")
                        {
                            lvi.SubItems[chstart.Index].Text = PS.Start != null ? std + " " + sts : "-";
                        }
                        else
                        {
                            lvi.SubItems[chstart.Index].Text = PS.Start != null ? std : "-";
                        }
                        
                        if (ets != "00:00")
                        {

                            lvi.SubItems[chtermin.Index].Text = PS.Ende != null ? etd + " " + ets : "-";
                        }
                        else
                        {
                            lvi.SubItems[chtermin.Index].Text = PS.Ende != null ? etd : "-";
                        }                        
                    }
                    
                    // An empty status text is shown as "0%".
                    lvi.SubItems[chstatus.Index].Text = PS.Status != "" ? PS.Status : "0%";
                    
                    // Only the exact values 0, 25, 50, 75 and 100 are coloured. Any other value
                    // keeps the default cell colour.
                    switch (PS.StatusInt)
                    {
                        case 0:
                            lvi.SubItems[chstatus.Index].BackColor = Color.Red;
                            break;
                        case 25:
                            lvi.SubItems[chstatus.Index].BackColor = Color.Orange;
                            break;
                        case 50:
                            lvi.SubItems[chstatus.Index].BackColor = Color.Yellow;
                            break;
                        case 75:
                            lvi.SubItems[chstatus.Index].BackColor = Color.PaleGreen;
                            break;
                        case 100:
                            // A custom mid green separates 100 from the PaleGreen used for 75.
                            lvi.SubItems[chstatus.Index].BackColor = Color.FromArgb(0, 165, 0);
                            break;
                    }                  
                    // The notes are stored as RTF. The RichTextBox converts them to plain text,
                    // and line breaks and tabs become spaces so the note fits on one row.
                    rtb.Rtf = PS.Notizen;
                    string t = rtb.Text;
                    t = t.Replace("\n", " ");
                    t = t.Replace("\r", " ");
                    t = t.Replace("\t", " ");
                    // The note is cut to 97 characters. For example, a 150-character note shows
                    // only its first 97 characters.
                    if (t.Length > 97)
                    {
                        lvi.SubItems[chbemerkung.Index].Text = t.Substring(0, 97);
                    }
                    else
                    {
                        lvi.SubItems[chbemerkung.Index].Text = t;
                    }                                        
                }
                catch (ArgumentOutOfRangeException)
                {
                    FenvitoEvents.Notification(Sprachtools.Translate("Fehler beim Hinzufügen!"));
                }
            }
            rtb.Dispose();
            ppicker.Dispose();
            lpicker.Dispose();
            
        }

        /// <summary>
        /// Refreshes the row of one step in place. If no row carries its SchrittID, nothing in the
        /// list changes.
        /// </summary>
        public void UpdateListView(ProjektSchritt schritt)
        {
            LeiharbeiterPicker lpicker = new LeiharbeiterPicker(); PersonalPicker ppicker = new PersonalPicker();
            FenvitoRichTextBox rtb = new FenvitoRichTextBox();
            // The tag searched for is the SchrittID that FillListView stored in lvi.Tag.
            ListViewItem lvi = listView.FindByTag(schritt.SchrittID);
            if (lvi != null)
            {
                // Sub-items are padded up to the column count, so indexing by column never runs
                // past the end of an item.
                while (lvi.SubItems.Count < listView.Columns.Count)
                {
                    lvi.SubItems.Add("");
                }
                lvi.UseItemStyleForSubItems = false;
                // All cells are updated in place, so sort order and selection are left as they
                // were.
                lvi.SubItems[chnummer.Index].Text = schritt.Nummer.ToString();
                lvi.SubItems[chbez.Index].Text = schritt.Bezeichnung;  
                // Unlike FillListView, names are resolved here through the pickers. A cell whose
                // type and ID don't match a branch keeps its previous text.
                if (schritt.BearbeiterTyp == (int)ProjektSchritt.AusführendPersonTyp.PERSONALBEARBEITER && schritt.BearbeiterID > 0)
                {
                    // One picker instance serves both person cells. Its PersID is overwritten for
                    // the Zuarbeiter lookup, and the name is read from the loaded Mitarbeiter.
                    ppicker.PersID = schritt.BearbeiterID;
                    lvi.SubItems[chbearbeiter.Index].Text = ppicker.Mitarbeiter.VollName;  
                }
                else if (schritt.BearbeiterTyp == (int)ProjektSchritt.AusführendPersonTyp.LEIHARBEITER && schritt.BearbeiterID > 0)
                {
                    lpicker.LeihArbID = schritt.BearbeiterID;
                    lvi.SubItems[chbearbeiter.Index].Text = lpicker.Leiharbeiter.VollName;                      
                }

                if (schritt.ZuarbeiterTyp == (int)ProjektSchritt.AusführendPersonTyp.PERSONALBEARBEITER && schritt.ZuarbeiterID > 0)
                {
                    ppicker.PersID = schritt.ZuarbeiterID;
                    lvi.SubItems[chzuarbeiter.Index].Text = ppicker.Mitarbeiter.VollName; 
                }
                else if (schritt.ZuarbeiterTyp == (int)ProjektSchritt.AusführendPersonTyp.LEIHARBEITER && schritt.ZuarbeiterID > 0)
                {
                    lpicker.LeihArbID = schritt.ZuarbeiterID;
                    lvi.SubItems[chzuarbeiter.Index].Text = lpicker.Leiharbeiter.VollName;                          
                }
                if (schritt.Start != null && schritt.Ende != null)
                {
                    string lvis = schritt.Start.Date.ToShortTimeString(); 
                    string lvie= schritt.Ende.Date.ToShortTimeString();
                    if (lvis != "00:00")
                    {
                        lvi.SubItems[chstart.Index].Text = schritt.Start != null ? schritt.Start.Date.ToShortDateString() + " " + lvis : "-";       
                    }
                    else
                    {
                        lvi.SubItems[chstart.Index].Text = schritt.Start != null ? schritt.Start.Date.ToShortDateString() : "-";       
                    }                   
                    if (lvie != "00:00")
                    {
                        lvi.SubItems[chtermin.Index].Text = schritt.Ende != null ? schritt.Ende.Date.ToShortDateString() + " " + lvie  : "-";      
                    }
                    else
                    {
                        lvi.SubItems[chtermin.Index].Text = schritt.Ende != null ? schritt.Ende.Date.ToShortDateString() : "-";      
                    }                    
                }                                
                // The status text is written unchanged. There is no "0%" fallback for an empty
                // text as in FillListView.
                lvi.SubItems[chstatus.Index].Text = schritt.Status; 

                // The row already exists, so a StatusInt outside 0, 25, 50, 75 and 100 leaves the
                // status cell with its previous colour.
                switch (schritt.StatusInt)
                {
                    case 0:
                        lvi.SubItems[chstatus.Index].BackColor = Color.Red;
                        break;
                    case 25:
                        lvi.SubItems[chstatus.Index].BackColor = Color.Orange;
                        break;
                    case 50:
                        lvi.SubItems[chstatus.Index].BackColor = Color.Yellow;
                        break;
                    case 75:
                        lvi.SubItems[chstatus.Index].BackColor = Color.PaleGreen;
                        break;
                    case 100:
                        lvi.SubItems[chstatus.Index].BackColor = Color.FromArgb(0, 165, 0);
                        break;
                }   
                
            }
            // Here the flattened note is written in full. It is not cut to 97 characters.
            rtb.Rtf = schritt.Notizen;
            // This conversion also runs when no row was found. Its result is then simply not used.
            string t = rtb.Text;
            t = t.Replace("\n", " ");
            t = t.Replace("\r", " ");
            t = t.Replace("\t", " ");
            if (lvi != null)
            {
                lvi.SubItems[chbemerkung.Index].Text = t;
            }
            rtb.Dispose();
            ppicker.Dispose();
            lpicker.Dispose();
        }
        /// <summary>
        /// Returns the SQL text for printing the plan with the current filters. The extended mode
        /// is not checked here.
        /// </summary>
        public string ProjektplanDruckenÜberSuchpanel()
        {
            string query; 
            string from; string to;
            
            try
            {
                // Both strings come from DateTime.ToString, the same format used for MinDate
                // below. A picker left at 1 January 1900 therefore gives the same string and
                // counts as unset.
                from = datevon.Value.Date.ToString();
                to = datebis.Value.Date.ToString();
                
                // The base query selects every column of the Projektplan rows for the current
                // ProjektPlanID. The filters below append AND conditions to it.
                query= "SELECT * from Projektplan where ProjektPlanid=" + ProjektPlanID + " ";
                // A chosen person excludes any date condition, because the dates are only looked
                // at in the final else branch.
                if (cbFremdpers.Checked == false && persPicker.PersID != 0)
                {                                                          
                    // The type codes are literal here, 0 for staff. For PersID 12 this adds "AND
                    // ((BearbeiterID=12 AND bBearbeiterTyp=0) OR (ZuarbeiterID= 12 AND
                    // bZuarbeiterTyp=0))", matching the person in either role.
                    query = query + "AND ((BearbeiterID=" + persPicker.PersID + " AND bBearbeiterTyp=0) OR (ZuarbeiterID= " + persPicker.PersID + " AND "
                        + "bZuarbeiterTyp=0)) ";
                }
                else if ( cbFremdpers.Checked == true && leihPicker.LeihArbID != 0)
                {
                    // Uses the same pattern with type code 1 and the ID of the temporary-worker
                    // picker.
                    query = query + "AND ((BearbeiterID=" + leihPicker.LeihArbID + " AND bBearbeiterTyp=1) OR (ZuarbeiterID= " + leihPicker.LeihArbID + " AND "
                        + "bZuarbeiterTyp=1)) ";
                }
                else
                {
                    // A date equal to MinDate counts as unset. The end date is only applied when
                    // the start date is unset, so both are never combined.
                    if (from != "" && from != datevon.MinDate.ToString())
                    {
                        // FenvitoValue is placed inside quotes as the date literal, so the query
                        // relies on its text form being one the database accepts.
                        query = query + "AND Start>='" + datevon.FenvitoValue + "' ";
                    }
                    else if (to != "" && to != datebis.MinDate.ToString())
                    {
                        query = query + "AND Ende<='" + datebis.FenvitoValue + "' ";
                    }
                }                
            }
            catch (Exception)
            {
                // Any exception while building the query falls back to the unfiltered plan. The
                // user is told that the print preview will show all entries of this plan.
                MessageBox.Show("Ein Fehler ist aufgetreten. Bitte überprüfen sie ihre Sucheingaben.\nEs werden jetzt alle Eintragungen dieses Projektplans in der Druckvorschau angezeigt.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                query ="SELECT * from Projektplan where ProjektPlanid="+ProjektPlanID;
            }
            // The caller receives SQL text only. This method runs no query itself.
            return query;
        }
    }
}
