/*
 * Provides a search panel for delivery terms: the search text and the chosen field build a LIKE
 * filter on Lieferbedingung, left-joined to its text in the default language, and the hits fill a
 * two-column list capped at DisplayMax rows. Typing starts a short delay timer, while changing the
 * field searches at once; both paths end in the private SucheBeginnen. A code set with
 * VorauswahlSetzen is selected during the next search only. DataBase must be set first, otherwise
 * searches do nothing.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using L=Fenvito.Globalization.Sprachtools;

namespace LieferbedingungsModul
{
	public class LieferbedingungSuchPanel : SuchPanel
	{
		/// <summary>
		/// Choices for the field combo box; SucheBeginnen switches on the combo text against these
		/// same strings, so labels and cases must stay identical. Funktion is not added to the
		/// combo.
		/// </summary>
		private const string AlleFelder = "Alle Felder";
		private const string Code       = "Code";
		private const string Bezeichnung= "Bezeichnung";
		private const string Funktion   = "Funktion";

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer suchVerzögerungsTimer;
		/// <summary>
		/// Code to preselect on the next search; cleared when that search ends.
		/// </summary>
		private string lieferbedingung;
		/// <summary>
		/// Upper bound on rows added to the list and threshold for the too-many status text.
		/// </summary>
		private int displayMax = 5000;
		private int defaultSprachID = 1;
        public GroupBox groupBox1;
        private SuchergebnisLabel tbSearchResult;
        private FenvitoLabel label1;
        private ColumnHeader chBezeichnung;
        private ColumnHeader chSkontoTage;
        private ColumnHeader chNettoTage;
        private ColumnHeader chSkontoSatz;
        public GroupBox ZahlungsbedingungGroupBox;
        public FocusableGroupBox LieferbedingungGroupBox;
        public FenvitoListView LieferbedingungListView;
        private ColumnHeader chCode;
        private ColumnHeader chBeschreibung;
        public FenvitoComboBox cobSuchFelder;
        public FenvitoTextBox tbSuchText;


		public override void SuchfeldFokussieren()
		{
			this.tbSuchText.Focus();
		}
		public override void Listenwechsel()
		{
			LieferbedingungListView.Focus();
		}
		public override WindowsControlLibrary.FenvitoListView ActiveListView
		{
			get { return this.LieferbedingungListView; }
		}

		public LieferbedingungSuchPanel()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // AlleFelder is added first and set as the initial text, so searches start over both
            // code and description.
            cobSuchFelder.Items.Add(AlleFelder);
			cobSuchFelder.Items.Add(Code);
			cobSuchFelder.Items.Add(Bezeichnung);
			this.cobSuchFelder.Text = AlleFelder;
		}

		public int DisplayMax
		{
			get{return displayMax;}
			set{displayMax = value;}
		}
        public DB_Connection DataBase
        {
            set { dbConn = value; }
        }
		public WindowsControlLibrary.FenvitoListView LieferbedingungsListView
		{
			get{return LieferbedingungListView;}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region Tabelleninformationen

		public void VorauswahlSetzen(string lieferbedingung)
		{
			this.lieferbedingung = lieferbedingung;
		}
		#endregion

		public override void SucheBeginnen()
		{
			SucheBeginnen(this.tbSuchText.Text, this.cobSuchFelder.Text);
		}

		private void SucheBeginnen(String search, String searchLocation)
		{
			if (dbConn == null) return;

			// Backslash is escaped first so the backslashes added for _, % and quotes are not
			// doubled again; * and ? become the LIKE wildcards only afterwards, so they survive
			// while literal % and _ match literally. Example: A*_1 becomes A%\_1.
			search=search.Replace("\\","\\\\");
			search=search.Replace("_","\\_");
			search=search.Replace(' ',' ');
			search=search.Replace("%","\\%");
			// Quotes are doubled because each part is placed inside a '...' literal.
			search=search.Replace("'","''");
			search=search.Replace("\"","\\\"");
			search=search.Replace('*','%');
			search=search.Replace('?','_');

			LieferbedingungListView.Items.Clear();

			IList liste = null;
			String searchStatement = " from Lieferbedingung l left join SprachText t on l.LieferbedingungID = t.TexteID" + 
				" and t.SprachID=" + this.defaultSprachID + " where 0=0 ";
			// Each slash-separated part adds its own AND group, so ab/cd needs both parts to
			// prefix-match; 0=0 lets every group start with and.
			String[] searchParts = search.Split('/');
			foreach (string searchPart in searchParts)
			{
				searchStatement+="and(";
				switch(searchLocation)
				{
					case AlleFelder:
						searchStatement+=
							"l.aCode like '" + searchPart + "%' or " + 
							"l.aBeschreibung like '" + searchPart + "%'";
						break;
					case Code:
						searchStatement+=
							"l.aCode like '" + searchPart + "%'";
						break;
					case Bezeichnung:
						searchStatement+=
							"l.aBeschreibung like '" + searchPart + "%'";
						break;
				}
				searchStatement+=")";
			}
			// Counts over the full filter without the DisplayMax cap, so the status can report
			// more hits than are listed.
			int count = Int32.Parse(dbConn.gettext(
				" select count(distinct l.LieferbedingungID) " +
				searchStatement));

			this.DisplayResultStatus(count);

			// Grouping on the ID yields one row per delivery term.
			liste = dbConn.getmore(
						" select l.LieferbedingungID, l.aCode, l.aBeschreibung " + 
						searchStatement +
						" group by l.LieferbedingungID");

			foreach (IList element in liste)
			{
				if (LieferbedingungListView.Items.Count >= this.DisplayMax) break;
				ListViewItem ListItem = new ListViewItem(element[1].ToString());
				ListItem.SubItems.Add(element[2].ToString());
				ListItem.Tag = int.Parse(element[0].ToString());
				// Rows with ID 0 are shown in blue.
				if((int)ListItem.Tag==0)
				{
					ListItem.ForeColor=Color.Blue;
				}
				LieferbedingungListView.Items.Add(ListItem);
				// Case-insensitive comparison of the Code column with the preset code.
				if(string.Compare(ListItem.SubItems[this.chCode.Index].Text, this.lieferbedingung, true)==0)
				{
					ListItem.Selected = true;
				}
			}
			lieferbedingung=null;
		}

		private void DisplayResultStatus(int count)
		{
			// Example: 6000 hits with DisplayMax 5000 show the too-many text with both numbers.
			if(count > this.DisplayMax)
			{
                this.tbSearchResult.Text = L.Translate("Zu viele Datensätze gefunden({0}). Es werden nur die ersten {1} angezeigt.", count, this.DisplayMax);
			}
			else if(count==0)
			{
                this.tbSearchResult.Text = L.Translate("Keine Datensätze gefunden.");
			}
			else
			{
                this.tbSearchResult.Text = L.Translate("Datensätze: {0}", count);
			}
		}

		private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.SucheBeginnen(this.tbSuchText.Text, this.cobSuchFelder.Text);
		}


		/// <summary>
		/// Starts the 500 ms timer only if it is not running; further keystrokes do not restart it,
		/// so the search fires 500 ms after the first keystroke of a burst.
		/// </summary>
		private void tbSuchText_TextChanged(object sender, System.EventArgs e)
		{
			this.tbSearchResult.Text=L.Translate("");
			if(!this.suchVerzögerungsTimer.Enabled)
			{
				this.suchVerzögerungsTimer.Interval = 500;
				this.suchVerzögerungsTimer.Start();
			}
		}

		private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
		{
			// Stopped before searching so the next keystroke can start a fresh delay.
			this.suchVerzögerungsTimer.Stop();
			this.SucheBeginnen();
		}
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chSkontoTage = new System.Windows.Forms.ColumnHeader();
            this.chNettoTage = new System.Windows.Forms.ColumnHeader();
            this.chSkontoSatz = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cobSuchFelder = new WindowsControlLibrary.FenvitoComboBox();
            this.tbSuchText = new WindowsControlLibrary.FenvitoTextBox();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
            this.LieferbedingungGroupBox = new WindowsControlLibrary.FocusableGroupBox();
            this.LieferbedingungListView = new WindowsControlLibrary.FenvitoListView();
            this.chCode = new System.Windows.Forms.ColumnHeader();
            this.chBeschreibung = new System.Windows.Forms.ColumnHeader();
            this.groupBox1.SuspendLayout();
            this.LieferbedingungGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // suchVerzögerungsTimer
            // 
            this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 100;
            // 
            // chSkontoTage
            // 
            this.chSkontoTage.Text = "Skonto Tage";
            this.chSkontoTage.Width = 90;
            // 
            // chNettoTage
            // 
            this.chNettoTage.Text = "Netto Tage";
            this.chNettoTage.Width = 90;
            // 
            // chSkontoSatz
            // 
            this.chSkontoSatz.Text = "Skonto Satz";
            this.chSkontoSatz.Width = 90;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cobSuchFelder);
            this.groupBox1.Controls.Add(this.tbSuchText);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tbSearchResult);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(392, 80);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Suche";
            // 
            // cobSuchFelder
            // 
            this.cobSuchFelder.BackColor = System.Drawing.SystemColors.Window;
            this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchFelder.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobSuchFelder.Location = new System.Drawing.Point(280, 24);
            this.cobSuchFelder.Name = "cobSuchFelder";
            this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
            this.cobSuchFelder.TabIndex = 2;
            this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
            // 
            // tbSuchText
            // 
            this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchText.Location = new System.Drawing.Point(96, 24);
            this.tbSuchText.MaxLength = 100;
            this.tbSuchText.Name = "tbSuchText";
            this.tbSuchText.Size = new System.Drawing.Size(184, 21);
            this.tbSuchText.TabIndex = 1;
            this.tbSuchText.Text = "";
            this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 24);
            this.label1.TabIndex = 0;
            this.label1.Text = "Suchbegriffe";
            // 
            // tbSearchResult
            // 
            this.tbSearchResult.Location = new System.Drawing.Point(8, 56);
            this.tbSearchResult.Name = "tbSearchResult";
            this.tbSearchResult.Size = new System.Drawing.Size(304, 16);
            this.tbSearchResult.TabIndex = 3;
            this.tbSearchResult.TabStop = false;
            this.tbSearchResult.Text = "";
            // 
            // LieferbedingungGroupBox
            // 
            this.LieferbedingungGroupBox.Controls.Add(this.LieferbedingungListView);
            this.LieferbedingungGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LieferbedingungGroupBox.ForeColor = System.Drawing.Color.Black;
            this.LieferbedingungGroupBox.Location = new System.Drawing.Point(0, 80);
            this.LieferbedingungGroupBox.Name = "LieferbedingungGroupBox";
            this.LieferbedingungGroupBox.Size = new System.Drawing.Size(392, 320);
            this.LieferbedingungGroupBox.TabIndex = 1;
            this.LieferbedingungGroupBox.TabStop = false;
            this.LieferbedingungGroupBox.Text = "Lieferbedingung";
            // 
            // LieferbedingungListView
            // 
            this.LieferbedingungListView.AllowColumnReorder = true;
            this.LieferbedingungListView.BackColor = System.Drawing.SystemColors.Window;
            this.LieferbedingungListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chCode,
            this.chBeschreibung});
            this.LieferbedingungListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LieferbedingungListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.LieferbedingungListView.FullRowSelect = true;
            this.LieferbedingungListView.GridLines = true;
            this.LieferbedingungListView.HideSelection = false;
            this.LieferbedingungListView.Location = new System.Drawing.Point(3, 17);
            this.LieferbedingungListView.Name = "LieferbedingungListView";
            this.LieferbedingungListView.Protected = false;
            this.LieferbedingungListView.Scrolled = false;
            this.LieferbedingungListView.Size = new System.Drawing.Size(386, 300);
            this.LieferbedingungListView.TabIndex = 0;
            this.LieferbedingungListView.View = System.Windows.Forms.View.Details;
            // 
            // chCode
            // 
            this.chCode.Text = "Code";
            this.chCode.Width = 85;
            // 
            // chBeschreibung
            // 
            this.chBeschreibung.Text = "Bezeichnung";
            this.chBeschreibung.Width = 135;
            // 
            // LieferbedingungSuchPanel
            // 
            this.Controls.Add(this.LieferbedingungGroupBox);
            this.Controls.Add(this.groupBox1);
            this.Name = "LieferbedingungSuchPanel";
            this.Size = new System.Drawing.Size(392, 400);
            this.groupBox1.ResumeLayout(false);
            this.LieferbedingungGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
	}
}
