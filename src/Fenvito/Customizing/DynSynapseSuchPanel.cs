/*
 * Shows DynSynapse database rows in a searchable list. The user picks a field in a combobox and
 * types a search text. The panel builds a SQL filter for that field, reports the hit count and
 * fills the list with at most DisplayMax rows. Typing starts a 500 ms timer whose tick runs the
 * search, while changing the field stops that timer and searches at once. Both paths end in the
 * parameterless SucheBeginnen, and a connection must be assigned through DataBase before any
 * search has an effect.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Fenvito.Data;
using Fenvito.Globalization;
using WindowsControlLibrary;
using Fenvito;
using Fenvito.Interfaces;
using WindowsControlLibrary.SpecialControls;


namespace Fenvito.Customizing
{
	/// <summary>
	/// Search panel for the DynSynapse entries.
	/// </summary>
	public class DynSynapseSuchPanel : SuchPanel
	{
		#region variables, menu strings

		// menu translations
		const string AlleFelder = "Alle Felder";
		/// <summary>
		/// These texts are both shown in the combobox and compared in the switch of SucheBeginnen,
		/// so changing one of them changes which case a selection reaches; a text that matches no
		/// case appends no filter.
		/// </summary>
		const string ID = "ID";
		const string Modul = "Modul";
		const string Formular = "Formular";
		const string Kartei = "Kartei";
		const string Typ = "Typ";
		const string DynControlDestination = "Datenziel";
		const string DynControlSource = "Datenquelle";
		const string DynControlOption1 = "Option1";
		const string DynControlOption2 = "Option2";
		/// <summary>
		/// DynControlTabIndex doubles as the raw column name TabIndex in the select, in the filter
		/// and in the reader lookup.
		/// </summary>
		const string DynControlTabIndex = "TabIndex";
		const string Beschriftung = "Beschriftung";
		const string Status = "Status";
		const string Pfad = "Pfad";
		const string Klasse = "Klasse";
		const string Beschreibung = "Beschreibung";
		
		private SuchergebnisLabel tbSearchResult;
		private ColumnHeader chID;
		private ColumnHeader chModul;
		private ColumnHeader chFormular;
		private ColumnHeader chKartei;
		private ColumnHeader chTyp;
		private ColumnHeader chDynControlDestination;
		private ColumnHeader chDynControlSource;
		private ColumnHeader chDynControlConfig;
		private ColumnHeader chDynControlOption2;
		private ColumnHeader chTabIndex;
		private ColumnHeader chBeschriftung;
		private ColumnHeader chStatus;
		private ColumnHeader chPfad;
		private ColumnHeader chKlasse;
		private ColumnHeader chBeschreibung;
		public FenvitoListView DynSynapseListView;
		public GroupBox SynapseGroupBox;
		private Panel panel1;
		public GroupBox groupBox1;
		public FenvitoTextBox tbSuchText;
		private FenvitoLabel label1;
	    private FenvitoComboBox cobSuchFelder;
		/// <summary>
		/// Upper bound on the rows read into the list; it starts at 5000 and can be changed through
		/// DisplayMax.
		/// </summary>
		private int displayMax = 5000;

		private Button buErweitern;
		/// <summary>
		/// Delays the search while typing; its interval is set to 500 ms each time it is started.
		/// </summary>
		private System.Windows.Forms.Timer suchVerzögerungsTimer;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion
		#region constructors, overrides
		/// <summary>
		/// Constructor
		/// </summary>
		public DynSynapseSuchPanel()
		{
			InitializeComponent();

			// provide all elements in the searchfield combobox to the current user
			//  here you can add additional values, if the database contains more usefull columns
			// field 0 in the combobox is reserved for "all fields search"
			cobSuchFelder.Items.Clear();
			// Index 0 holds the all-fields entry, and each following entry names a single field.
			cobSuchFelder.Items.Add(AlleFelder);
			cobSuchFelder.Items.Add(Modul);
			cobSuchFelder.Items.Add(Formular);
			cobSuchFelder.Items.Add(Kartei);
			cobSuchFelder.Items.Add(Typ);
			cobSuchFelder.Items.Add(DynControlDestination);
			cobSuchFelder.Items.Add(DynControlSource);
			cobSuchFelder.Items.Add(DynControlOption1);
			cobSuchFelder.Items.Add(DynControlOption2);
			cobSuchFelder.Items.Add(DynControlTabIndex);
			cobSuchFelder.Items.Add(Beschriftung);
			cobSuchFelder.Items.Add(Status);
			cobSuchFelder.Items.Add(Pfad);
			cobSuchFelder.Items.Add(Klasse);
			cobSuchFelder.Items.Add(Beschreibung);
			cobSuchFelder.Text = AlleFelder;

			// The type array is sized to the column count and indexed by each header's Index, so
			// it follows the header order set in InitializeComponent rather than the order of
			// these lines; all fifteen columns are marked String.
			FenvitoColumnTypes[] colTypes = new FenvitoColumnTypes[DynSynapseListView.Columns.Count];
			colTypes[chID.Index] = FenvitoColumnTypes.String;
			colTypes[chModul.Index] = FenvitoColumnTypes.String;
			colTypes[chFormular.Index] = FenvitoColumnTypes.String;
			colTypes[chKartei.Index] = FenvitoColumnTypes.String;
			colTypes[chTyp.Index] = FenvitoColumnTypes.String;
			colTypes[chDynControlDestination.Index] = FenvitoColumnTypes.String;
			colTypes[chDynControlSource.Index] = FenvitoColumnTypes.String;
			colTypes[chDynControlConfig.Index] = FenvitoColumnTypes.String;
			colTypes[chDynControlOption2.Index] = FenvitoColumnTypes.String;
			colTypes[chTabIndex.Index] = FenvitoColumnTypes.String;
			colTypes[chBeschriftung.Index] = FenvitoColumnTypes.String;
			colTypes[chStatus.Index] = FenvitoColumnTypes.String;
			colTypes[chPfad.Index] = FenvitoColumnTypes.String;
			colTypes[chKlasse.Index] = FenvitoColumnTypes.String;
			colTypes[chBeschreibung.Index] = FenvitoColumnTypes.String;
			
		    // PersonalListView returns DynSynapseListView, so the types apply to the same list
		    // that SucheBeginnen fills.
		    PersonalListView.SetColumnTypes(colTypes);
		}
	
		#endregion
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SynapseGroupBox = new System.Windows.Forms.GroupBox();
            this.DynSynapseListView = new WindowsControlLibrary.FenvitoListView();
            this.chID = new System.Windows.Forms.ColumnHeader();
            this.chModul = new System.Windows.Forms.ColumnHeader();
            this.chFormular = new System.Windows.Forms.ColumnHeader();
            this.chKartei = new System.Windows.Forms.ColumnHeader();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.chDynControlDestination = new System.Windows.Forms.ColumnHeader();
            this.chDynControlSource = new System.Windows.Forms.ColumnHeader();
            this.chDynControlConfig = new System.Windows.Forms.ColumnHeader();
            this.chDynControlOption2 = new System.Windows.Forms.ColumnHeader();
            this.chTabIndex = new System.Windows.Forms.ColumnHeader();
            this.chBeschriftung = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.chPfad = new System.Windows.Forms.ColumnHeader();
            this.chKlasse = new System.Windows.Forms.ColumnHeader();
            this.chBeschreibung = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buErweitern = new System.Windows.Forms.Button();
            this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
            this.tbSuchText = new WindowsControlLibrary.FenvitoTextBox();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.cobSuchFelder = new WindowsControlLibrary.FenvitoComboBox();
            this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.SynapseGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.SynapseGroupBox);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(392, 504);
            this.panel1.TabIndex = 18;
            // 
            // SynapseGroupBox
            // 
            this.SynapseGroupBox.Controls.Add(this.DynSynapseListView);
            this.SynapseGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SynapseGroupBox.ForeColor = System.Drawing.Color.Black;
            this.SynapseGroupBox.Location = new System.Drawing.Point(0, 88);
            this.SynapseGroupBox.Name = "SynapseGroupBox";
            this.SynapseGroupBox.Size = new System.Drawing.Size(392, 416);
            this.SynapseGroupBox.TabIndex = 1;
            this.SynapseGroupBox.TabStop = false;
            this.SynapseGroupBox.Text = "DynSynapse";
            // 
            // DynSynapseListView
            // 
            this.DynSynapseListView.AllowColumnReorder = true;
            this.DynSynapseListView.BackColor = System.Drawing.SystemColors.Window;
            this.DynSynapseListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chID,
            this.chModul,
            this.chFormular,
            this.chKartei,
            this.chTyp,
            this.chDynControlDestination,
            this.chDynControlSource,
            this.chDynControlConfig,
            this.chDynControlOption2,
            this.chTabIndex,
            this.chBeschriftung,
            this.chStatus,
            this.chPfad,
            this.chKlasse,
            this.chBeschreibung});
            this.DynSynapseListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DynSynapseListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DynSynapseListView.FullRowSelect = true;
            this.DynSynapseListView.GridLines = true;
            this.DynSynapseListView.HideSelection = false;
            this.DynSynapseListView.Location = new System.Drawing.Point(3, 17);
            this.DynSynapseListView.Name = "DynSynapseListView";
            this.DynSynapseListView.Protected = false;
            this.DynSynapseListView.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.DynSynapseListView.Size = new System.Drawing.Size(386, 396);
            this.DynSynapseListView.TabIndex = 0;
            this.DynSynapseListView.View = System.Windows.Forms.View.Details;
            // 
            // chID
            // 
            this.chID.Text = "ID";
            this.chID.Width = 35;
            // 
            // chModul
            // 
            this.chModul.Text = "Modul";
            this.chModul.Width = 80;
            // 
            // chFormular
            // 
            this.chFormular.Text = "Formular";
            this.chFormular.Width = 80;
            // 
            // chKartei
            // 
            this.chKartei.Text = "Kartei";
            this.chKartei.Width = 80;
            // 
            // chTyp
            // 
            this.chTyp.Text = "Typ";
            this.chTyp.Width = 80;
            // 
            // chDynControlDestination
            // 
            this.chDynControlDestination.Text = "Datenziel";
            this.chDynControlDestination.Width = 80;
            // 
            // chDynControlSource
            // 
            this.chDynControlSource.Text = "Datenquelle";
            this.chDynControlSource.Width = 80;
            // 
            // chDynControlConfig
            // 
            this.chDynControlConfig.Text = "Option1";
            this.chDynControlConfig.Width = 80;
            // 
            // chDynControlOption2
            // 
            this.chDynControlOption2.Text = "Option2";
            this.chDynControlOption2.Width = 80;
            // 
            // chTabIndex
            // 
            this.chTabIndex.Text = "TabIndex";
            this.chTabIndex.Width = 80;
            // 
            // chBeschriftung
            // 
            this.chBeschriftung.Text = "Beschriftung";
            this.chBeschriftung.Width = 40;
            // 
            // chStatus
            // 
            this.chStatus.Text = "Status";
            this.chStatus.Width = 100;
            // 
            // chPfad
            // 
            this.chPfad.Text = "Pfad";
            this.chPfad.Width = 100;
            // 
            // chKlasse
            // 
            this.chKlasse.Text = "Namespace.Klasse";
            this.chKlasse.Width = 80;
            // 
            // chBeschreibung
            // 
            this.chBeschreibung.Text = "Beschreibung";
            this.chBeschreibung.Width = 100;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buErweitern);
            this.groupBox1.Controls.Add(this.tbSearchResult);
            this.groupBox1.Controls.Add(this.tbSuchText);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cobSuchFelder);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(392, 88);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Suche";
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(280, 56);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(104, 24);
            this.buErweitern.TabIndex = 20;
            this.buErweitern.Text = "Erweitern";
            this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
            // 
            // tbSearchResult
            // 
            this.tbSearchResult.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.tbSearchResult.Location = new System.Drawing.Point(8, 56);
            this.tbSearchResult.Name = "tbSearchResult";
            this.tbSearchResult.Size = new System.Drawing.Size(248, 16);
            this.tbSearchResult.TabIndex = 19;
            // 
            // tbSuchText
            // 
            this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchText.Location = new System.Drawing.Point(96, 24);
            this.tbSuchText.Name = "tbSuchText";
            this.tbSuchText.Size = new System.Drawing.Size(176, 21);
            this.tbSuchText.TabIndex = 0;
            this.tbSuchText.Text = "";
            this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 24);
            this.label1.TabIndex = 17;
            this.label1.Text = "Suchbegriffe";
            // 
            // cobSuchFelder
            // 
            this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchFelder.Items.AddRange(new object[] {
            ""});
            this.cobSuchFelder.Location = new System.Drawing.Point(280, 24);
            this.cobSuchFelder.Name = "cobSuchFelder";
            this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
            this.cobSuchFelder.TabIndex = 1;
            this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
            // 
            // suchVerzögerungsTimer
            // 
            this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
            // 
            // DynSynapseSuchPanel
            // 
            this.Controls.Add(this.panel1);
            this.Name = "DynSynapseSuchPanel";
            this.Size = new System.Drawing.Size(392, 504);
            this.panel1.ResumeLayout(false);
            this.SynapseGroupBox.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
		#region" Public Properties"
		/// <summary>
		/// Gets/Sets the maximum of data to be displayed.
		/// </summary>
		public int DisplayMax
		{
			get
			{
				return displayMax;
			}
			set
			{
				// There is no range check: with 0 or less, every search leaves the list empty
				// while the status text still reports the full count.
				displayMax=value;
			}
		}

		/// <summary>
		/// Writeonly, sets database.
		/// </summary>
		public DB_Connection DataBase
		{
			set
			{
				// Stores the connection that SucheBeginnen queries; while it is null, every search
				// returns before touching the status label or the list.
				dbConn = value;
			}
		}
		
		/// <summary>
		/// Gets the ListView of this SuchPanel.
		/// </summary>
		public FenvitoListView PersonalListView
		{
			get
			{
				return DynSynapseListView;
			}
		}

		/// <summary>
		/// Gets the active listview of this SuchPanel.
		/// </summary>
		public override FenvitoListView ActiveListView
		{
			get
			{
				// This is the same list as PersonalListView, exposed through the base class's
				// overridable member.
				return DynSynapseListView;
			}
		}

		#endregion
		#region public Methods
		/// <summary>
		/// Displays the number of results by setting the text attribute of the tbSearchResult label.
		/// </summary>
		/// <param name="count"></param>
		private void DisplayResultStatus(int count)
		{
			// The found count is passed as the {0} argument and DisplayMax as {1}. For example,
			// 7200 hits with DisplayMax 5000 report 7200 found and say only the first 5000 are shown.
			if (count > DisplayMax)
			{
				tbSearchResult.Text = Sprachtools.Translate("Zu viele Datensätze gefunden({0}). Es werden nur die ersten {1} angezeigt.", count, DisplayMax);
			}
			else
			{
				// Reached only when count is at most DisplayMax; a count exactly equal to
				// DisplayMax gets the plain count text, since every row fits.
				if (count == 0)
				{
					tbSearchResult.Text = Sprachtools.Translate("Keine Datensätze gefunden.");                
				}
				else
				{
					tbSearchResult.Text = Sprachtools.Translate("Datensätze: {0}",count);
				}
			}
		}

		/// <summary>
		/// Sets the focus in the textbox.
		/// </summary>
		public override void SuchfeldFokussieren()
		{
			tbSuchText.Focus();
		}

		/// <summary>
		/// Begin the search.
		/// </summary>
		public override void SucheBeginnen()
		{
			// Reads the text and the selected field at call time, so the timer and the combobox
			// handler both search with whatever the controls hold when they fire.
			SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
		}
		#endregion
		#region private Methods

		/// <summary>
		/// Builds the query for the selected search field and fills the listview.
		/// </summary>
		/// <param name="search"></param>
		/// <param name="searchLocation"></param>
		private void SucheBeginnen(string search, string searchLocation)
		{
			// Without a connection, nothing is queried and the list and status keep their previous
			// content.
			if (dbConn == null) return;
	        // The select list and the from/where string are kept apart so that one filter serves
	        // both the count query and the row query.
	        string query = " select dynSynapseID, aModul, aFormular, aKartei, aTyp,  aDynControlDestination, aDynControlSource, aDynControlConfig, TabIndex, aPfad, aKlasse, aBeschreibung, aBeschriftung,  bSynapseEnabled ";
			string where = " from DynSynapse where ";

	        // get the number of results
			int count;
			// Matches the combobox text against the menu constants and appends the filter that
			// GetSuchString builds for the chosen columns to the shared from clause.
			switch (searchLocation)
			{
				// The all-fields case passes every searched column at once, including the enabled
				// flag and TabIndex, for GetSuchString to combine.
				case AlleFelder:
					where += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] {"aModul", "aFormular", "aKartei", "aTyp", "aDynControlDestination", "aDynControlSource", "aDynControlConfig", DynControlTabIndex, "bSynapseEnabled", "aPfad", "aKlasse", "aBeschreibung", "aBeschriftung"},  search);
					break;

				case Modul:
					where += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] {"aModul"}, search);
					break;

				case Formular:
					where += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "aFormular" }, search);
					break;

				case Kartei:
					where += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "aKartei" }, search);
					break;

				case Typ:
					where += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "aTyp" }, search);
					break;
				case DynControlDestination:
					where += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "aDynControlDestination" }, search);
					break;

				case DynControlSource:
					where += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "aDynControlSource" }, search);
					break;
				case DynControlOption1:
					where += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "aDynControlConfig" }, search);
					break;
				case DynControlOption2:
					// DynSynapse has no column for Option2, whose list column stays empty: the
					// search matches the empty text.
					where += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "''" }, search);
					break;
				case DynControlTabIndex:
					where += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { DynControlTabIndex }, search);
					break;
				case Status:
					where += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "bSynapseEnabled" }, search);
					break;
				case Pfad:
					where += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "aPfad" }, search);
					break;
				case Klasse:
					where += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "aKlasse" }, search);
					break;
				case Beschreibung:
					where += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "aBeschreibung" }, search);
					break;

				case Beschriftung:
					where += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "aBeschriftung" }, search);
					break;
			}
			// The count runs over the whole filter regardless of DisplayMax, so the status can
			// report more hits than the list shows; int.Parse throws if the returned text is not
			// an integer.
			count = int.Parse(dbConn.gettext("select count(distinct dynSynapseID) " +where));
			DisplayResultStatus(count);
			
			ArrayList arl = new ArrayList(100);
			// Ordering by ID means the rows kept under the DisplayMax limit are those with the
			// lowest IDs.
			using (IDataReaderEx reader = dbConn.getResultReaderEx(query + where + " order by dynSynapseID"))
			{
				// The count check comes first, so once DisplayMax items are collected the reader
				// is not advanced again; for example, with DisplayMax 5000 and 7200 matches,
				// exactly 5000 rows are read.
				while (arl.Count < DisplayMax && reader.Read())
				{
					// Creating one empty string per column gives the item a subitem at every
					// header index, so the indexed assignments below stay in range.
					ListViewItem lvi = new ListViewItem(new string[DynSynapseListView.Columns.Count]);
					lvi.SubItems[chID.Index].Text = reader.GetString("dynSynapseID");
					lvi.SubItems[chModul.Index].Text = reader.GetString("aModul");
					lvi.SubItems[chFormular.Index].Text = reader.GetString("aFormular");
					lvi.SubItems[chKartei.Index].Text = reader.GetString("aKartei");
					lvi.SubItems[chTyp.Index].Text = reader.GetString("aTyp");
					lvi.SubItems[chDynControlDestination.Index].Text = reader.GetString("aDynControlDestination");
					lvi.SubItems[chDynControlSource.Index].Text = reader.GetString("aDynControlSource");
					lvi.SubItems[chDynControlConfig.Index].Text = reader.GetString("aDynControlConfig");
					lvi.SubItems[chTabIndex.Index].Text = reader.GetString(DynControlTabIndex);
					lvi.SubItems[chBeschriftung.Index].Text = reader.GetString("aBeschriftung");

					// set Status by inspecting the synapse contents
					if (reader.GetString("aTyp") == "Button")
					{
						// A Button row shows as activated only when its flag is set and both path
						// and class are non-empty; for example, an enabled row with an empty class
						// shows DEAKTIVIERT. Rows of any other type get a translated empty status.
						if (reader.GetBoolean("bSynapseEnabled") && reader.GetString("aPfad") != "" && reader.GetString("aKlasse") != "")
						{
							lvi.SubItems[chStatus.Index].Text = Sprachtools.Translate("Aktiviert");
						}
						else
						{
							lvi.SubItems[chStatus.Index].Text = Sprachtools.Translate("DEAKTIVIERT");
						}
					} 
					else
					{
						lvi.SubItems[chStatus.Index].Text = Sprachtools.Translate("");
					}

					lvi.SubItems[chPfad.Index].Text = reader.GetString("aPfad");
					lvi.SubItems[chKlasse.Index].Text = reader.GetString("aKlasse");
					lvi.SubItems[chBeschreibung.Index].Text = reader.GetString("aBeschreibung");
					// The Tag keeps the numeric ID, while the ID column shows it as text.
					lvi.Tag = reader.GetInt32("dynSynapseID");

					arl.Add(lvi);
				}
			}

			// clear listview
			DynSynapseListView.Items.Clear();
			// Items are collected first and added in one AddRange between BeginUpdate and
			// EndUpdate, so the list repaints once rather than once per row.
			DynSynapseListView.BeginUpdate();

			// display arraylist
			DynSynapseListView.Items.AddRange((ListViewItem[])arl.ToArray(typeof(ListViewItem)));
			DynSynapseListView.EndUpdate();
		}	
		#endregion

		#region event Methods
		/// <summary>
		/// Start searching.
		/// </summary>
		private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A pending typing search is cancelled because the search below already uses the
			// current text.
			if (this.suchVerzögerungsTimer.Enabled)
			{
				this.suchVerzögerungsTimer.Stop();
			}

			SucheBeginnen();	
		}


		#region suchen im tbSuchText_TextChanged-Event

		/// <summary>
		/// start the timer for the delayed search
		/// </summary>
		private void tbSuchText_TextChanged(object sender, System.EventArgs e)
		{
			// The timer is only started when idle, so further keystrokes don't restart it. The
			// search fires 500 ms after the first change of a burst, and later changes are either
			// read by that search or start a new delay once it has stopped.
			if (!this.suchVerzögerungsTimer.Enabled)
			{
				this.suchVerzögerungsTimer.Interval = 500;
				this.suchVerzögerungsTimer.Start();
			}
		}

		/// <summary>
		/// Performs the delayed search.
		/// </summary>
		private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
		{
			// Stopping first makes each start a single delayed search and lets the next keystroke
			// begin a fresh delay.
			this.suchVerzögerungsTimer.Stop();
			
			SucheBeginnen();
		}
		#endregion
		
		private void buErweitern_Click(object sender, System.EventArgs e)
		{
			Erweitern();
		}

		/// <summary>
		/// Erweitert den User-Interface
		/// </summary>
		public override void Erweitern()
		{
			// Passes the button to the base class's OnErweitern.
			base.OnErweitern(buErweitern);
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer components, among them the search timer, are released only on explicit
			// disposal.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
