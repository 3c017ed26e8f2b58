/*
 * Searches booking periods and lists them in a grid. The search text and the chosen field build a
 * query on BuchungsPeriode joined with user. Each result row keeps its period ID in the item's
 * Tag. Changing the field searches at once, while typing starts a 500 ms timer whose tick runs the
 * search. Selecting a row stores that ID, and the overrides tell the host panel which list is
 * active and where focus goes.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;

namespace AuswertungModul
{
	public class BilanzSuchPanel : SuchPanel
	{
		#region String constants
		/// <summary>
		/// Combo entries and switch cases share these constants, so renaming one changes both the
		/// visible option and the branch it selects.
		/// </summary>
		private const string AlleFelder = "Alle Felder";
		private const string Bezeichnung = "Bezeichnung";
		private const string Periode = "Periode";
		private const string Monat = "Monat";
		private const string Jahr = "Jahr";
		/// <summary>
		/// Shown as the field option, but the branch it selects searches bp.dateAbschluss.
		/// </summary>
		private const string Datum = "DatumAbschl";
		#endregion
		private Panel panel1;
		public GroupBox groupBox1;
		public FenvitoTextBox tbSuchText;
		private FenvitoLabel label1;
		private FenvitoComboBox cobSuchFelder;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#region declared variables
		private System.Windows.Forms.Timer suchVerzögerungsTimer;
		private GroupBox groupBox3;
		public TabPage tabPeriode;
		private FenvitoListView lvPeriodeListView;
		private ColumnHeader chMonat;
		private ColumnHeader chJahr;
		private ColumnHeader chStatus;
		private ColumnHeader chGesperrt;
		private ColumnHeader chDatumAbschl;
		private ColumnHeader chVorlJahr;
		private ColumnHeader chEndJahr;
		private FenvitoLabel label2;
		private FenvitoDatePicker dateBJvon;
		private FenvitoLabel label3;
		private FenvitoDatePicker dateBJbis;
		private GroupBox gbBWA;
		public FenvitoTabControl tcBilanz;
		private int periodeID;
        private int displayMax = 5000;
		#endregion
		/// <summary>
		/// Clears and refills the field combo, then sets defaults; the Text assignments may already
		/// trigger a search or the timer, and the null-connection guard in SucheBeginnen covers the
		/// case where no connection exists yet.
		/// </summary>
		public BilanzSuchPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			// Suchfelder initialisieren
			cobSuchFelder.Items.Clear();
			cobSuchFelder.Items.Add(AlleFelder);
			cobSuchFelder.Items.Add(Bezeichnung);
			cobSuchFelder.Items.Add(Periode);
			cobSuchFelder.Items.Add(Monat);
			cobSuchFelder.Items.Add(Jahr);
			cobSuchFelder.Items.Add(Datum);
			cobSuchFelder.Text = AlleFelder;

			// Suche initialisieren
			tbSuchText.Text = Sprachtools.Translate("*");

			// Listview initialisieren
			lvPeriodeListView.SetColumnTypes(new [] {
			    FenvitoColumnTypes.String,
			    FenvitoColumnTypes.String,
			    FenvitoColumnTypes.String,
			    FenvitoColumnTypes.String,
			    FenvitoColumnTypes.Date,
			    FenvitoColumnTypes.Integer,
			    FenvitoColumnTypes.String
			                                 });
			
		}

        public int DisplayMax
        {
            get{return displayMax;}
            set{displayMax=value;}
        }

        public FenvitoListView PeriodeListView
        {
            get{return lvPeriodeListView;}
        }
		public FenvitoDatePicker DateBJvon
		{
			get{return dateBJvon;}
		}
		public FenvitoDatePicker DateBJbis
		{
			get{return dateBJbis;}
		}

		public override void SuchfeldFokussieren()
		{
		    tbSuchText.Focus();
		}

		/// <summary>
		/// Moves focus to the period list unless its group box has focus, and preselects the first
		/// row when the list has rows.
		/// </summary>
		public override void Listenwechsel()
		{
		    if(! gbBWA.Focused)
		    {
		        lvPeriodeListView.Focus();
		        lvPeriodeListView.Select();
		        if(lvPeriodeListView.Items.Count>0)
		        {
		            lvPeriodeListView.Items[0].Selected = true;
		        }    
		    }
		 }

		/// <summary>
		/// Returns the period list only while focus is inside its group box, otherwise null.
		/// </summary>
		public override FenvitoListView ActiveListView
		{
			get 
			{
				if(gbBWA.ContainsFocus)
				{
					return lvPeriodeListView;
				}
			    return null;
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
		    components = new System.ComponentModel.Container();
		    panel1 = new Panel();
		    groupBox3 = new GroupBox();
		    tcBilanz = new FenvitoTabControl();
		    tabPeriode = new TabPage();
		    gbBWA = new GroupBox();
		    lvPeriodeListView = new FenvitoListView();
		    chMonat = new ColumnHeader();
		    chJahr = new ColumnHeader();
		    chStatus = new ColumnHeader();
		    chGesperrt = new ColumnHeader();
		    chDatumAbschl = new ColumnHeader();
		    chVorlJahr = new ColumnHeader();
		    chEndJahr = new ColumnHeader();
		    groupBox1 = new GroupBox();
		    dateBJbis = new FenvitoDatePicker();
		    label3 = new FenvitoLabel();
		    dateBJvon = new FenvitoDatePicker();
		    label2 = new FenvitoLabel();
		    tbSuchText = new FenvitoTextBox();
		    label1 = new FenvitoLabel();
		    cobSuchFelder = new FenvitoComboBox();
		    suchVerzögerungsTimer = new System.Windows.Forms.Timer(components);
		    panel1.SuspendLayout();
		    groupBox3.SuspendLayout();
		    tcBilanz.SuspendLayout();
		    tabPeriode.SuspendLayout();
		    gbBWA.SuspendLayout();
		    groupBox1.SuspendLayout();
		    SuspendLayout();
		    // 
		    // panel1
		    // 
		    panel1.Controls.Add(groupBox3);
		    panel1.Controls.Add(groupBox1);
		    panel1.Dock = DockStyle.Fill;
		    panel1.Location = new System.Drawing.Point(0, 0);
		    panel1.Name = "panel1";
		    panel1.Size = new System.Drawing.Size(432, 544);
		    panel1.TabIndex = 18;
		    // 
		    // groupBox3
		    // 
		    groupBox3.Controls.Add(tcBilanz);
		    groupBox3.Dock = DockStyle.Fill;
		    groupBox3.Location = new System.Drawing.Point(0, 96);
		    groupBox3.Name = "groupBox3";
		    groupBox3.Size = new System.Drawing.Size(432, 448);
		    groupBox3.TabIndex = 1;
		    groupBox3.TabStop = false;
		    // 
		    // tcBilanz
		    // 
		    tcBilanz.Controls.Add(tabPeriode);
		    tcBilanz.Dock = DockStyle.Fill;
		    tcBilanz.ItemSize = new System.Drawing.Size(86, 18);
		    tcBilanz.Location = new System.Drawing.Point(3, 17);
		    tcBilanz.Name = "tcBilanz";
		    tcBilanz.SelectedIndex = 0;
		    tcBilanz.Size = new System.Drawing.Size(426, 428);
		    tcBilanz.TabIndex = 15;
		    // 
		    // tabPeriode
		    // 
		    tabPeriode.Controls.Add(gbBWA);
		    tabPeriode.Location = new System.Drawing.Point(4, 22);
		    tabPeriode.Name = "tabPeriode";
		    tabPeriode.Size = new System.Drawing.Size(418, 402);
		    tabPeriode.TabIndex = 1;
		    tabPeriode.Text = "Bilanz";
		    // 
		    // gbBWA
		    // 
		    gbBWA.Controls.Add(lvPeriodeListView);
		    gbBWA.Dock = DockStyle.Fill;
		    gbBWA.Location = new System.Drawing.Point(0, 0);
		    gbBWA.Name = "gbBWA";
		    gbBWA.Size = new System.Drawing.Size(418, 402);
		    gbBWA.TabIndex = 0;
		    gbBWA.TabStop = false;
		    gbBWA.Text = "Übersicht";
		    // 
		    // lvPeriodeListView
		    // 
		    lvPeriodeListView.AllowColumnReorder = true;
		    lvPeriodeListView.BackColor = System.Drawing.SystemColors.Window;
		    lvPeriodeListView.Columns.AddRange(new [] {chMonat, chJahr, chStatus, chGesperrt, chDatumAbschl, chVorlJahr, chEndJahr});
		    lvPeriodeListView.Dock = DockStyle.Fill;
		    lvPeriodeListView.ForeColor = System.Drawing.SystemColors.ControlText;
		    lvPeriodeListView.FullRowSelect = true;
		    lvPeriodeListView.GridLines = true;
		    lvPeriodeListView.HideSelection = false;
		    lvPeriodeListView.Location = new System.Drawing.Point(3, 17);
		    lvPeriodeListView.MultiSelect = false;
		    lvPeriodeListView.Name = "lvPeriodeListView";
		    lvPeriodeListView.Protected = false;
		    lvPeriodeListView.Size = new System.Drawing.Size(412, 382);
		    lvPeriodeListView.TabIndex = 0;
		    lvPeriodeListView.View = View.Details;
		    lvPeriodeListView.SelectedIndexChanged +=
		        new System.EventHandler(lvPeriodeListView_SelectedIndexChanged);
		    // 
		    // chMonat
		    // 
		    chMonat.Text = Monat;
		    chMonat.Width = 45;
		    // 
		    // chJahr
		    // 
		    chJahr.Text = Jahr;
		    // 
		    // chStatus
		    // 
		    chStatus.Text = "Status";
		    // 
		    // chGesperrt
		    // 
		    chGesperrt.Text = "Gesperrt";
		    // 
		    // chDatumAbschl
		    // 
		    chDatumAbschl.Text = "Abgeschl. am";
		    chDatumAbschl.Width = 70;
		    //
		    // chVorlJahr
		    //
		    chVorlJahr.Text = "VorlJahrAb";
		    //
		    // chEndJahr
		    //
		    chEndJahr.Text = "EndJahrAb";
		    // 
		    // groupBox1
		    // 
		    groupBox1.Controls.Add(dateBJbis);
		    groupBox1.Controls.Add(label3);
		    groupBox1.Controls.Add(dateBJvon);
		    groupBox1.Controls.Add(label2);
		    groupBox1.Controls.Add(tbSuchText);
		    groupBox1.Controls.Add(label1);
		    groupBox1.Controls.Add(cobSuchFelder);
		    groupBox1.Dock = DockStyle.Top;
		    groupBox1.Location = new System.Drawing.Point(0, 0);
		    groupBox1.Name = "groupBox1";
		    groupBox1.Size = new System.Drawing.Size(432, 96);
		    groupBox1.TabIndex = 0;
		    groupBox1.TabStop = false;
		    groupBox1.Text = "Suche";
		    // 
		    // dateBJbis
		    // 
		    dateBJbis.AllowEmpty = true;
		    dateBJbis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel,
		                                             (byte) (0));
		    dateBJbis.Location = new System.Drawing.Point(256, 56);
		    dateBJbis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
		    dateBJbis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
		    dateBJbis.Name = "dateBJbis";
		    dateBJbis.Protected = false;
		    dateBJbis.Size = new System.Drawing.Size(88, 24);
		    dateBJbis.TabIndex = 4;
		    // 
		    // label3
		    // 
		    label3.Location = new System.Drawing.Point(224, 64);
		    label3.Name = "label3";
		    label3.Size = new System.Drawing.Size(24, 16);
		    label3.TabIndex = 23;
		    label3.Text = "bis";
		    // 
		    // dateBJvon
		    // 
		    dateBJvon.AllowEmpty = true;
		    dateBJvon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel,
		                                             (byte) (0));
		    dateBJvon.Location = new System.Drawing.Point(136, 56);
		    dateBJvon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
		    dateBJvon.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
		    dateBJvon.Name = "dateBJvon";
		    dateBJvon.Protected = false;
		    dateBJvon.Size = new System.Drawing.Size(88, 24);
		    dateBJvon.TabIndex = 3;
		    // 
		    // label2
		    // 
		    label2.Location = new System.Drawing.Point(8, 64);
		    label2.Name = "label2";
		    label2.Size = new System.Drawing.Size(120, 16);
		    label2.TabIndex = 21;
		    label2.Text = "Belegdatum von";
		    // 
		    // tbSuchText
		    // 
		    tbSuchText.BackColor = System.Drawing.SystemColors.Window;
		    tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
		    tbSuchText.Location = new System.Drawing.Point(96, 24);
		    tbSuchText.MaxLength = 100;
		    tbSuchText.Name = "tbSuchText";
		    tbSuchText.Protected = false;
		    tbSuchText.Size = new System.Drawing.Size(152, 21);
		    tbSuchText.TabForwardHandling = true;
		    tbSuchText.TabIndex = 0;
		    tbSuchText.Text = "";
		    tbSuchText.TextChanged += new System.EventHandler(tbSuchText_TextChanged);
		    // 
		    // label1
		    // 
		    label1.Location = new System.Drawing.Point(8, 32);
		    label1.Name = "label1";
		    label1.Size = new System.Drawing.Size(80, 16);
		    label1.TabIndex = 17;
		    label1.Text = "Suchbegriffe";
		    // 
		    // cobSuchFelder
		    // 
		    cobSuchFelder.DropDownStyle = ComboBoxStyle.DropDownList;
		    cobSuchFelder.Location = new System.Drawing.Point(256, 24);
		    cobSuchFelder.Name = "cobSuchFelder";
		    cobSuchFelder.Protected = false;
		    cobSuchFelder.Size = new System.Drawing.Size(88, 23);
		    cobSuchFelder.TabIndex = 1;
		    cobSuchFelder.SelectedIndexChanged += new System.EventHandler(cobSuchFelder_SelectedIndexChanged);
		    // 
		    // suchVerzögerungsTimer
		    // 
		    suchVerzögerungsTimer.Tick += new System.EventHandler(suchVerzögerungsTimer_Tick);
		    // 
		    // BilanzSuchPanel
		    // 
		    Controls.Add(panel1);
		    Name = "BilanzSuchPanel";
		    Size = new System.Drawing.Size(432, 544);
		    panel1.ResumeLayout(false);
		    groupBox3.ResumeLayout(false);
		    tcBilanz.ResumeLayout(false);
		    tabPeriode.ResumeLayout(false);
		    gbBWA.ResumeLayout(false);
		    groupBox1.ResumeLayout(false);
		    ResumeLayout(false);
		}
		#endregion

		public override void SucheBeginnen()
		{
			SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
		}
		
        /// <summary>
        /// Returns without touching the list when there is no database connection.
        /// </summary>
        private void SucheBeginnen(string search, string searchLocation)
        {
            if (dbConn == null)
            {
                return;
            }
            // The query ends in "1=1 and " so the condition from SucheToolkit can be appended
            // directly.
            string suchstr = "Select bp.*, ue.*  from BuchungsPeriode bp  left join user ue on bp.EndeBearbeiterID = ue.UserID  where " + " 1=1 and ";
            
            // searchLocation is the combo text, so each case must match one of the constants added
            // in the constructor.
            switch (searchLocation)
            {
            case AlleFelder:
                suchstr += SucheToolkit.GetSuchString(new[] {"bp.dateAbschluss","bp.Nummer","bp.aBezeichnung","bp.Monat","bp.Jahr"}, search);
                break;
            case Datum:
                suchstr += SucheToolkit.GetSuchString(new[]{"bp.dateAbschluss"}, search);
                break;
            case Periode:
                suchstr += SucheToolkit.GetSuchString(new[]{"bp.Nummer"}, search);
                break;
            case Monat:
                suchstr += SucheToolkit.GetSuchString(new[]{"bp.Monat"}, search);
                break;
            case Jahr:
                suchstr += SucheToolkit.GetSuchString(new[]{"bp.Jahr"}, search);
                break;
            case Bezeichnung:
                suchstr += SucheToolkit.GetSuchString(new[]{"bp.aBezeichnung"}, search);
                break;
            }

            ArrayList al = new ArrayList(100);
            using (var akshowReader = dbConn.getResultReaderEx(suchstr))
            {
                while (akshowReader.Read())
                {
                    // One empty subitem per column lets each value be placed by its header's
                    // Index, which stays correct even after the user reorders columns.
                    var kontalvitem = new ListViewItem(new string[lvPeriodeListView.Columns.Count]);
                    // A missing closing date shows as an empty cell instead of a formatted date.
                    kontalvitem.SubItems[chDatumAbschl.Index].Text = (akshowReader.GetFenvitoDate("dateAbschluss") == null) ? ("") 
                        : (akshowReader.GetFenvitoDate("dateAbschluss").Date.ToShortDateString());
                    kontalvitem.SubItems[chGesperrt.Index].Text = akshowReader.GetBoolean("bGesperrt").ToString();
                    kontalvitem.SubItems[chEndJahr.Index].Text = Jahresabschluss.GetByID(akshowReader.GetInt32("eJahresabschluss")).Bezeichnung;
                    // Monat and Jahr double as reader column names here.
                    kontalvitem.SubItems[chJahr.Index].Text = akshowReader.GetString(Jahr);
                    kontalvitem.SubItems[chMonat.Index].Text = akshowReader.GetString(Monat);
                    kontalvitem.SubItems[chStatus.Index].Text = BPStatus.GetByID(akshowReader.GetInt32("eStatus")).Bezeichnung;
                    // The period ID stored here is what the selection handler later reads back.
                    kontalvitem.Tag = akshowReader.GetInt32("PeriodeID");
                    al.Add(kontalvitem);
                }
            }
            lvPeriodeListView.Items.Clear();
            lvPeriodeListView.BeginUpdate();
            // Rows are gathered first and added in one batch between BeginUpdate and EndUpdate, so
            // the grid redraws once.
            lvPeriodeListView.Items.AddRange((ListViewItem[]) al.ToArray(typeof (ListViewItem)));
            
            lvPeriodeListView.EndUpdate();
        }

		private void cobSuchFelder_SelectedIndexChanged(object sender, EventArgs e)
		{
			SucheBeginnen();
		}

		private void tbSuchText_TextChanged(object sender, EventArgs e)
		{
			// Triggert Start des Verzögerungstimers
			if(! suchVerzögerungsTimer.Enabled)
			{
				suchVerzögerungsTimer.Interval = 500;
				suchVerzögerungsTimer.Start();
			}
		}

		private void suchVerzögerungsTimer_Tick(object sender, EventArgs e)
		{
			// Stopping first makes each timer run trigger exactly one search and lets the next
			// keystroke start a fresh delay.
			suchVerzögerungsTimer.Stop();
			SucheBeginnen();
		}


		private void lvPeriodeListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				// When the selection becomes empty, SelectedItems[0] throws; the catch then leaves
				// periodeID at its previous value.
				periodeID = (int)lvPeriodeListView.SelectedItems[0].Tag;
			}
			catch(Exception)
			{
			}
		}
	}
}
