/*
 * Lists clipboard notes from the database for the logged-in user and reloads the list on every
 * change of search input. Typing in tbSuchbegriff, picking a field in cobSuchfeld or toggling
 * cbPrivat all lead to Suche. Suche builds a SQL query limited to the notes this user may see,
 * filters it on the chosen columns, hands it to lvNotizen to load, and shows the hit count.
 * Selecting a row loads that note into the public fields for other code to read. Without
 * User.Current, the constructor, Load and Suche return early.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using Benutzerverwaltung;
using Fenvito.Globalization;

namespace JallaNix.Clipboard
{
    public class ClipboardSuchPanel : SuchPanel
    {
        /// <summary>
        /// The order of these labels in the Load handler's AddRange sets the combo index that
        /// Suche's switch maps to columns: 0 is all fields, 1 is number, 2 is date, 3 is user, 4 is
        /// subject and 5 is full text.
        /// </summary>
        const string alle = "Alle Felder";
        const string nr = "Nummer";        
        const string Date = "Datum";
        const string aktUsername = "Bearbeiter";
        const string aktBetreff = "betreff";
        const string vollText = "Volltext";
        private MyClipboard aktsuchClipbort;

        public int Nummer;        
        public int newid;
        public FenvitoDate date;
        public string Betreff;
        public string notiz;
        public string Vorname;
        public string Nachname;
        public string Username;
        public bool bPrivat;
        public int Bearbeiter;
        
        public MyClipboard aktClipboard;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbNotizen;
        private System.Windows.Forms.GroupBox gbSuchen;
        private WindowsControlLibrary.FenvitoLabel laSuchergebnisse;
        private WindowsControlLibrary.FenvitoComboBox cobSuchfeld;
        private WindowsControlLibrary.FenvitoCheckBox cbPrivat;
        public WindowsControlLibrary.FenvitoTextBox tbSuchbegriff;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel3;
        private System.Windows.Forms.Button buErweitern;
        public WindowsControlLibrary.FenvitoVirtualListView lvNotizen;
        private System.Windows.Forms.ColumnHeader chNummer;
        private System.Windows.Forms.ColumnHeader chDatum;
        private System.Windows.Forms.ColumnHeader chUser;
        private System.Windows.Forms.ColumnHeader chBetreff;
        private System.Windows.Forms.ColumnHeader chSichtbarkeit;

        private ArrayList aktArraylist = new ArrayList();
        private ArrayList TempArraylist = new ArrayList();
        



        /// <summary>
        /// With no current user the constructor stops after InitializeComponent, so aktsuchClipbort
        /// stays null and the search box is not focused.
        /// </summary>
        public ClipboardSuchPanel()
        {
            InitializeComponent();
            if (User.Current == null)
                return;
            aktsuchClipbort = new MyClipboard();
            this.ActiveControl = tbSuchbegriff;
            SuchfeldFokussieren();
        }


        public override void SuchfeldFokussieren()
        {
            tbSuchbegriff.Focus();
        }


        private void buErweitern_Click(object sender, EventArgs e)
        {
            Erweitern();
        }


        /// <summary>
        /// After the base handling, the panel is widened only when Extended is true; both group
        /// boxes then get the panel width minus 5.
        /// </summary>
        public override void Erweitern()
        {
            OnErweitern(buErweitern);
            if (Extended)
            {
                gbSuchen.Width = this.Width - 5;
                gbNotizen.Width = this.Width - 5;
            }
        }


        /// <summary>
        /// Setting SelectedIndex from -1 to 0 raises cobSuchfeld_SelectedIndexChanged, and that
        /// runs the first search as soon as the panel loads.
        /// </summary>
        private void ClipboardSuchPanel_Load(object sender, EventArgs e)
        {
            if (User.Current == null)
                return;
            cobSuchfeld.Items.AddRange(new Object[] { alle, nr, Date, aktUsername, aktBetreff, vollText });
            cobSuchfeld.SelectedIndex = 0;
        }


        /// <summary>
        /// Each keystroke runs the whole query again.
        /// </summary>
        private void tbSuchbegriff_TextChanged(object sender, EventArgs e)
        {
            SucheBeginnen();
        }


        //zeigt an, wie viele Notizen in lvNotizen gefunden wurden.
        private void DisplayResultStatus(int count)
        {
            // A negative count matches no branch, so the label keeps its old text.
            if (count == 0)
                laSuchergebnisse.Text = Sprachtools.Translate("keine Notizen gefunden");

            else if (count == 1)
                laSuchergebnisse.Text = Sprachtools.Translate("eine Notiz gefunden");

            else if (count > 1)
                laSuchergebnisse.Text = Sprachtools.Translate("{0} Notizen gefunden", count);
        }


        public override void SucheBeginnen()
        {
            Suche(tbSuchbegriff.Text, cobSuchfeld.SelectedIndex);
        }

        /// <summary>
        /// auswahl is a combo index that selects which columns begriff is matched against. The list
        /// is cleared first, so a query that returns nothing leaves it empty.
        /// </summary>
        public void Suche(string begriff, int auswahl)
        {
            if (User.Current == null)
                return;
            lvNotizen.Items.Clear();

            string strSQL = "";
            // The fifth column turns the bPrivat flag into display text, and ClipboardID is
            // selected as the key column named in the Init call below.
            strSQL += "SELECT c.Nummer, c.dateDatum, u.aUsername, c.aBetreff, if(bPrivat=1,'Privat','Öffentlich') as bPrivat " +
                " , c.ClipboardID "+
                "FROM Clipboard c " +
                "JOIN User u ON u.UserID = c.BearbeiterID " +
                "WHERE ";

            // When checked, only the user's own private notes are shown; otherwise public notes
            // are shown as well. For example, user 7 unchecked gives "((c.bearbeiterID = 7 AND
            // c.bPrivat = 1) OR c.bPrivat = 0)".
            if (cbPrivat.Checked)
                strSQL += "(c.bearbeiterID = " + User.Current.ID + " AND c.bPrivat = 1)";
            else
                strSQL += "((c.bearbeiterID = " + User.Current.ID + " AND c.bPrivat = 1) OR c.bPrivat = 0)";

            // An empty search term is replaced with "*", so the filter builder never gets an empty
            // string.
            if (begriff == "")
                begriff = "*";
            strSQL += " and ";
            // Only case 5 adds c.aNotiz, so full-text search is the only mode that looks into the
            // note body.
            switch (auswahl)
            {
                case 0:
                    strSQL += SucheToolkit.GetSuchString(new string[] {"c.Nummer", "c.dateDatum", "u.aUserName ", "c.aBetreff", "c.bPrivat " }, begriff);
                    break;
                case 1:
                    strSQL += SucheToolkit.GetSuchString(new string[] { "c.Nummer" }, begriff);
                    break;
                case 2:
                    strSQL += SucheToolkit.GetSuchString(new string[] { "c.dateDatum" }, begriff);
                    break;
                case 3:
                    strSQL += SucheToolkit.GetSuchString(new string[] { "u.aUserName" }, begriff);
                    break;
                case 4:
                    strSQL += SucheToolkit.GetSuchString(new string[] { "c.aBetreff" }, begriff);
                    break;
                case 5:
                    strSQL += SucheToolkit.GetSuchString(new string[] { "c.Nummer" , "c.dateDatum", "u.aUserName ", "c.aBetreff", "c.bPrivat", "c.aNotiz " }, begriff);
                    break;
            }
            
            // The count is read after Init, so the label reflects what Init loaded into the list.
            dbConn = User.Current.Datenbankverbindung;
            lvNotizen.Init(dbConn, strSQL, "ClipboardID", 100);
            DisplayResultStatus(lvNotizen.Items.Count);
        }


        private void cbPrivat_CheckedChanged(object sender, EventArgs e)
        {
            SucheBeginnen();
        }


        private void cobSuchfeld_SelectedIndexChanged(object sender, EventArgs e)
        {
            SucheBeginnen();
        }
        #region Properties
        public override FenvitoListView ActiveListView
        {
            get
            {
                // In design mode this returns null; at run time it returns the notes list.
                if (DesignMode)
                    return null;
                else
                    return lvNotizen;
            }

        }

        //Wird ausgelöst, wenn in lvNotizen ein anderes Item ausgewählt wurde   
        public void lvNotizen_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no selection the placeholder item has empty Text, the check below fails, and
            // the public fields keep the previously selected note's values.
            ListViewItem[] aktItem = new ListViewItem[] { new ListViewItem() };
            if (lvNotizen.SelectedItems.Count > 0) aktItem[0] = lvNotizen.SelectedItems[0];  // Es wird immer nur aus einem Element gelesen. Deshalb genuegt ein Array mit der Groesse 1.

            if (aktItem[0].Text != "")
            {
                // The first column's text, the note number, is used to load the full record. The
                // note goes through RTF conversion here and again in the Notiz setter.
                aktClipboard = new MyClipboard(aktItem[0].Text);
                newid = aktClipboard.newid;
                date = aktClipboard.Datum;
                Betreff = aktClipboard.Betreff;
                Bearbeiter = aktClipboard.Bearbeiter;
                Notiz = Converter.ConvertToRtfIfNot(aktClipboard.Notiz);
                bPrivat = aktClipboard.Private;
 
            }

        }
        private void lvNotizen_ItemActivate(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Public entry point that lets other code reload the list with the current search
        /// settings.
        /// </summary>
        public void lvNotizen_restart()
        {
            SucheBeginnen();
        }

        //Helper-Properties
        public string Notiz
        {
            // Both the setter and the getter convert through ConvertToRtfIfNot, so Notiz returns
            // RTF even if the notiz field was assigned plain text directly.
            set { notiz = Converter.ConvertToRtfIfNot(value); }
            get { return Converter.ConvertToRtfIfNot(notiz); }
        }
        #endregion

        /// <summary>
        /// Disposes only the container-held components, then lets the base class clean up the
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the search group at the top, anchored left, right and top, and the notes group
        /// below it, anchored on all sides. This method also wires the event handlers that drive
        /// the searches.
        /// </summary>
        private void InitializeComponent()
		{
			this.gbNotizen = new System.Windows.Forms.GroupBox();
			this.lvNotizen = new WindowsControlLibrary.FenvitoVirtualListView();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chDatum = new System.Windows.Forms.ColumnHeader();
			this.chUser = new System.Windows.Forms.ColumnHeader();
			this.chBetreff = new System.Windows.Forms.ColumnHeader();
			this.chSichtbarkeit = new System.Windows.Forms.ColumnHeader();
			this.gbSuchen = new System.Windows.Forms.GroupBox();
			this.buErweitern = new System.Windows.Forms.Button();
			this.laSuchergebnisse = new WindowsControlLibrary.FenvitoLabel();
			this.cobSuchfeld = new WindowsControlLibrary.FenvitoComboBox();
			this.cbPrivat = new WindowsControlLibrary.FenvitoCheckBox();
			this.tbSuchbegriff = new WindowsControlLibrary.FenvitoTextBox();
			this.fenvitoLabel3 = new WindowsControlLibrary.FenvitoLabel();
			this.gbNotizen.SuspendLayout();
			this.gbSuchen.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbNotizen
			// 
			this.gbNotizen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbNotizen.Controls.Add(this.lvNotizen);
			this.gbNotizen.Location = new System.Drawing.Point(0, 149);
			this.gbNotizen.Name = "gbNotizen";
			this.gbNotizen.Size = new System.Drawing.Size(390, 483);
			this.gbNotizen.TabIndex = 1;
			this.gbNotizen.TabStop = false;
			this.gbNotizen.Text = "Notizen";
			// 
			// lvNotizen
			// 
			this.lvNotizen.AllowColumnReorder = true;
			this.lvNotizen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lvNotizen.BackColor = System.Drawing.SystemColors.Window;
			this.lvNotizen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chDatum,
            this.chUser,
            this.chBetreff,
            this.chSichtbarkeit});
			this.lvNotizen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvNotizen.FullRowSelect = true;
			this.lvNotizen.GridLines = true;
			this.lvNotizen.HideSelection = false;
			this.lvNotizen.Location = new System.Drawing.Point(3, 20);
			this.lvNotizen.Name = "lvNotizen";
			this.lvNotizen.Protected = false;
			this.lvNotizen.Size = new System.Drawing.Size(384, 460);
			this.lvNotizen.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvNotizen.TabIndex = 0;
			this.lvNotizen.UseCompatibleStateImageBehavior = false;
			this.lvNotizen.View = System.Windows.Forms.View.Details;
			this.lvNotizen.SelectedIndexChanged += new System.EventHandler(this.lvNotizen_SelectedIndexChanged);
			// 
			// chNummer
			// 
			this.chNummer.Text = "Nummer";
			// 
			// chDatum
			// 
			this.chDatum.Text = "Datum";
			// 
			// chUser
			// 
			this.chUser.Text = "Bearbeiter";
			// 
			// chBetreff
			// 
			this.chBetreff.Text = "Betreff";
			// 
			// chSichtbarkeit
			// 
			this.chSichtbarkeit.Text = "Sichtbarkeit";
			// 
			// gbSuchen
			// 
			this.gbSuchen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbSuchen.Controls.Add(this.buErweitern);
			this.gbSuchen.Controls.Add(this.laSuchergebnisse);
			this.gbSuchen.Controls.Add(this.cobSuchfeld);
			this.gbSuchen.Controls.Add(this.cbPrivat);
			this.gbSuchen.Controls.Add(this.tbSuchbegriff);
			this.gbSuchen.Controls.Add(this.fenvitoLabel3);
			this.gbSuchen.Location = new System.Drawing.Point(0, 5);
			this.gbSuchen.Name = "gbSuchen";
			this.gbSuchen.Size = new System.Drawing.Size(390, 140);
			this.gbSuchen.TabIndex = 0;
			this.gbSuchen.TabStop = false;
			this.gbSuchen.Text = "Suchen";
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(274, 74);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(87, 27);
			this.buErweitern.TabIndex = 3;
			this.buErweitern.Text = "Erweitern";
			this.buErweitern.UseVisualStyleBackColor = true;
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			// 
			// laSuchergebnisse
			// 
			this.laSuchergebnisse.AutoSize = true;
			this.laSuchergebnisse.Location = new System.Drawing.Point(6, 112);
			this.laSuchergebnisse.Name = "laSuchergebnisse";
			this.laSuchergebnisse.Size = new System.Drawing.Size(0, 15);
			this.laSuchergebnisse.TabIndex = 15;
			this.laSuchergebnisse.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobSuchfeld
			// 
			this.cobSuchfeld.FormattingEnabled = true;
			this.cobSuchfeld.Location = new System.Drawing.Point(274, 32);
			this.cobSuchfeld.Name = "cobSuchfeld";
			this.cobSuchfeld.Size = new System.Drawing.Size(88, 23);
			this.cobSuchfeld.TabIndex = 1;
			this.cobSuchfeld.SelectedIndexChanged += new System.EventHandler(this.cobSuchfeld_SelectedIndexChanged);
			// 
			// cbPrivat
			// 
			this.cbPrivat.AutoSize = true;
			this.cbPrivat.Location = new System.Drawing.Point(9, 74);
			this.cbPrivat.Name = "cbPrivat";
			this.cbPrivat.Size = new System.Drawing.Size(183, 19);
			this.cbPrivat.TabIndex = 2;
			this.cbPrivat.Text = "Nur Private Notizen anzeigen";
			this.cbPrivat.UseVisualStyleBackColor = true;
			this.cbPrivat.CheckedChanged += new System.EventHandler(this.cbPrivat_CheckedChanged);
			// 
			// tbSuchbegriff
			// 
			this.tbSuchbegriff.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchbegriff.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchbegriff.Location = new System.Drawing.Point(81, 33);
			this.tbSuchbegriff.Name = "tbSuchbegriff";
			this.tbSuchbegriff.Size = new System.Drawing.Size(187, 21);
			this.tbSuchbegriff.TabIndex = 0;
			this.tbSuchbegriff.TextChanged += new System.EventHandler(this.tbSuchbegriff_TextChanged);
			// 
			// fenvitoLabel3
			// 
			this.fenvitoLabel3.Location = new System.Drawing.Point(6, 29);
			this.fenvitoLabel3.Name = "fenvitoLabel3";
			this.fenvitoLabel3.Size = new System.Drawing.Size(103, 28);
			this.fenvitoLabel3.TabIndex = 10;
			this.fenvitoLabel3.Text = "Suchbegriffe";
			this.fenvitoLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ClipboardSuchPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gbSuchen);
			this.Controls.Add(this.gbNotizen);
			this.Name = "ClipboardSuchPanel";
			this.Padding = new System.Windows.Forms.Padding(5);
			this.Size = new System.Drawing.Size(390, 637);
			this.Load += new System.EventHandler(this.ClipboardSuchPanel_Load);
			this.gbNotizen.ResumeLayout(false);
			this.gbSuchen.ResumeLayout(false);
			this.gbSuchen.PerformLayout();
			this.ResumeLayout(false);

		}

    }
}
