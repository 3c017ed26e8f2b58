/*
 * Edits the objects of report subforms and stores them both as a report file and as one database
 * row per object. A subreport is loaded either from an .rpt file (Neu, the toolbar load button) or
 * from the formulartor_subrpt table (search list selection) into doc_sr and zdt_sr through
 * kernel_sr. Bearbeiten or Neu then fills lvDetails with the report objects. Selecting an object
 * sets _ro, and UpdateControls copies its values into the edit controls. UpdateRO_ZDT writes the
 * controls back into the object and serializes it into its formulartor_obj row. Speichern first
 * writes pending edits, then exports the report to a temporary file and reloads it, so every held
 * ReportObject reference must be renewed after a save.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using Fenvito.Globalization;

using CallaTia;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Data;

using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports;
using CrystalDecisions.CrystalReports.Engine;
using crv = CrystalDecisions.Windows.Forms.CrystalReportViewer;

using System.Resources;



namespace FormularModul
{
	/// <summary>
	/// Overrides the base form's Neu, Bearbeiten, Speichern and Löschen hooks. Button states are
	/// driven by the numbered modes of SwitchButtons, and the Details tab by SwitchProtected.
	/// </summary>
	public class Formulartor : WindowsControlLibrary.FenvitoBaseForm
	{
		#region MessageIDs

		/// <summary>
		/// Windows message IDs used by WndProc. WM_PARENTNOTIFY reaches the form when a child
		/// control gets a mouse click, and WParam then carries the WM_LBUTTONDOWN code.
		/// </summary>
		private const int WM_LBUTTONDOWN =		    0x0201;
        	private const int WM_PARENTNOTIFY =		    0x0210;

		#endregion

		private System.ComponentModel.IContainer components;
		private Datensatz datensatz;
		/// <summary>
		/// The subreport being edited. It is replaced on every load and again after each save, so
		/// ReportObject instances taken from an older document must not be kept.
		/// </summary>
		private ReportDocument doc_sr;

		/// <summary>
		/// zdt_obj holds one row per report object, found by the upper-cased aName. zdt_sr holds
		/// the subreport record whose SubRptID links those rows.
		/// </summary>
		private WindowsControlLibrary.Data.FenvitoDataTable zdt_obj, zdt_sr;
        	/// <summary>
        	/// kernel is used for parameters, data binding and the full refresh. kernel_sr, created
        	/// with the extra true flag, performs every subreport load from file or database.
        	/// </summary>
        	private Kernel kernel, kernel_sr;
		private static System.Type _boxObj, _drawObj;
		/// <summary>
		/// bNeu is true while the current subreport has no database row yet. bUpdate is set by Neu
		/// to stop the search list handler from reloading while Neu moves the selection.
		/// </summary>
		private bool bNeu, bUpdate;
		/// <summary>
		/// The viewer zoom taken at save time. crToolbar_CR_Loaded and ZoomTimer_Tick restore it
		/// after the reload resets the viewer.
		/// </summary>
		private short zoom;

		private static PropertyInfo piBoxObj;	// Attribut spiegelt die CrBoxObject-Attribute wieder
		private static PropertyInfo piDrawObj;	// dto für CrDrawingObject

		private SortedList slTexte = new SortedList();		// [Field/Text-ObjektNamen:Texte]
		private SortedList slZDT   = new SortedList();
		/// <summary>
		/// Starts true, so the first save always writes zdt_obj and refreshes the document. After
		/// that only pictureHolder1_ContentChanged sets it again.
		/// </summary>
		private bool bPictChanged = true;
		/// <summary>
		/// The remembered page index of tabControl1. It defaults to the second page, so a freshly
		/// chosen object opens on its kind-specific page.
		/// </summary>
		private int tpidx = 1;

		/// <summary>
		/// The characters UpdateControls strips from both ends of each formula line: the CR left by
		/// splitting on '\n' and the quotes around string literals.
		/// </summary>
		private char[] trim = new char[]{'\r','\''};

		private CR_Toolbar crToolbar;
		private System.Windows.Forms.ListView lvDetails;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chTyp;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private FenvitoTabControl tabControl1;
		private System.Windows.Forms.TabPage tpAllgemein;
		private System.Windows.Forms.TabPage tpText;
		private System.Windows.Forms.TextBox textBox1;
		private WindowsControlLibrary.ColorComboBox colorComboBox1;
		private WindowsControlLibrary.FontsComboBox fontsComboBox1;
		private WindowsControlLibrary.FenvitoLabel label1;
		private WindowsControlLibrary.FenvitoLabel label2;
		private WindowsControlLibrary.FenvitoLabel label3;
		private WindowsControlLibrary.FenvitoLabel label4;
		private WindowsControlLibrary.FenvitoLabel label5;
		private WindowsControlLibrary.FenvitoLabel label6;
		private WindowsControlLibrary.IntegerTextBox itbY;
		private WindowsControlLibrary.IntegerTextBox itbH;
		private WindowsControlLibrary.IntegerTextBox itbW;
		private WindowsControlLibrary.IntegerTextBox itbX;
		private System.Windows.Forms.Button btAktualisieren;
		private System.Windows.Forms.CheckBox cbCanGrow;
		private System.Windows.Forms.CheckBox cbKeepTogether;
		private System.Windows.Forms.CheckBox cbCloseAtPageBreak;
		private System.Windows.Forms.CheckBox cbSuppress;
		private System.Windows.Forms.ComboBox comboBox1;
		private WindowsControlLibrary.FenvitoLabel label7;
		private System.Windows.Forms.TabPage tpDrwObj;
        private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ImageList imageList2;
		private System.Windows.Forms.ToolBarButton tbbBorder;
        private System.Windows.Forms.ToolBarButton toolBarButton7;
        private System.Windows.Forms.ToolBarButton toolBarButton8;
        private System.Windows.Forms.ToolBarButton toolBarButton9;
        private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton tbbBrdFull;
		private System.Windows.Forms.ToolBarButton separator1;
		private System.Windows.Forms.ToolBarButton tbbBrdLeft;
		private System.Windows.Forms.ToolBarButton tbbBrdTop;
		private System.Windows.Forms.ToolBarButton tbbBrdRight;
		private System.Windows.Forms.ToolBarButton tbbBrdBottom;
		private System.Windows.Forms.ToolBarButton separator2;
		private System.Windows.Forms.ToolBarButton tbbBrdNone;
		private System.Windows.Forms.ToolBar tbBorder;
		private System.Windows.Forms.ToolBarButton separator4;
		private System.Windows.Forms.ToolBarButton separator5;
		private System.Windows.Forms.ToolBarButton separator3;
		private System.Windows.Forms.ToolBarButton separator6;
		private System.Windows.Forms.ToolBarButton tbbBold;
		private System.Windows.Forms.ToolBarButton tbbItalic;
		private System.Windows.Forms.ToolBarButton tbbUnderline;
		private System.Windows.Forms.ToolBarButton tbbStrikeout;
		private System.Windows.Forms.ColorDialog colorDialog1;
		private System.Windows.Forms.ToolBar toolBar2;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ToolBar toolBar3;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolBarButton tbbFarbe;
		private System.Windows.Forms.ToolBarButton tbbC0;
		private System.Windows.Forms.ToolBarButton tbbC1;
		private System.Windows.Forms.ToolBarButton tbbC2;
		private System.Windows.Forms.ToolBarButton tbbC3;
		private System.Windows.Forms.ToolBarButton tbbC4;
		private System.Windows.Forms.ToolBarButton tbbC5;
		private System.Windows.Forms.ToolBarButton tbbC6;
		private System.Windows.Forms.ToolBarButton tbbC7;
		private System.Windows.Forms.ToolBarButton tbbC8;
		private System.Windows.Forms.ToolBarButton tbbC9;
		private System.Windows.Forms.ToolBarButton tbbC10;
		private System.Windows.Forms.ToolBarButton tbbC11;
		private System.Windows.Forms.ToolBarButton tbbC12;
		private System.Windows.Forms.ToolBarButton tbbC13;
		private System.Windows.Forms.ToolBarButton tbbC14;
		private System.Windows.Forms.ToolBarButton tbbC15;
		private System.Windows.Forms.PictureBox pbDummy;
		private System.Windows.Forms.TabPage tpPicture;
		private WindowsControlLibrary.PictureHolder pictureHolder1;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.Button btFullRefreshEx;
		private FenvitoTabControl tabControl2;
		private FormulartorSuchPanel formulartorSuchPanel1;
		private System.Windows.Forms.TabPage tpSuche;
		private System.Windows.Forms.TabPage tpDetails;
		private string filename="";
		/// <summary>
		/// The object selected in lvDetails. While it is null, UpdateControls and
		/// UpdateReportObject do nothing, and pending control edits are not written anywhere.
		/// </summary>
		private ReportObject _ro;
		/// <summary>
		/// Bit mask of the pushed style buttons, built from their tags 1, 2, 4 and 8. It is seeded
		/// from the object's font in UpdateControls.
		/// </summary>
		private byte fontStyle;
		/// <summary>
		/// True while the colour panel is open. WndProc only closes the panel on outside clicks
		/// while this is set.
		/// </summary>
		private bool bHook1 = false;
		private System.Windows.Forms.Timer ZoomTimer = new System.Windows.Forms.Timer();
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButton2;

        	/// <summary>
        	/// Finds, by reflection, the non-public instance properties of BoxObject and
        	/// DrawingObject whose types are the ReportAppServer box and drawing interfaces. These
        	/// give access to Top, Left, Right, Bottom and corner settings that the public engine
        	/// API does not offer. Each field stays null if no property of that type exists.
        	/// </summary>
        	static	Formulartor()
		{
			_boxObj = typeof(BoxObject);
			_drawObj = typeof(DrawingObject);
			Formulartor.piBoxObj = null;
			Formulartor.piDrawObj = null;

			// Only the first property of the wanted interface type is kept, because the loop
			// breaks on a match.
			PropertyInfo[] pi = _boxObj.GetProperties(BindingFlags.NonPublic | BindingFlags.Instance);
			foreach(PropertyInfo p in pi)
			    if(p.PropertyType.Equals(typeof(CrystalDecisions.ReportAppServer.ReportDefModel.ISCRBoxObject)))
			    {
				    Formulartor.piBoxObj = p;
				    break;
			    }

			pi = _drawObj.GetProperties(BindingFlags.NonPublic | BindingFlags.Instance);
			foreach(PropertyInfo p in pi)
			    if(p.PropertyType.Equals(typeof(CrystalDecisions.ReportAppServer.ReportDefModel.ISCRDrawingObject)))
			    {
				    Formulartor.piDrawObj = p;
				    break;
			    }
        	}

		/// <summary>
		/// Needs a logged-in user at runtime. The empty subreport table created here means zdt_sr
		/// is not null before the first load.
		/// </summary>
		public Formulartor()
			: base(LizenzTyp.Professional, "45")
		{
			InitializeComponent();
			// In the designer the rest is skipped, because it needs a logged-in user and a
			// database.
			if(base.DesignMode) return;

			this.user  = Benutzerverwaltung.User.Current;
			this.dbConn = user.Datenbankverbindung;

			formulartorSuchPanel1.Init(user);

			this.kernel = new Kernel(user);
			this.kernel_sr = new Kernel(user, true);

			// WHERE FALSE returns no rows, so this only yields a table with the right columns for
			// later loads to fill.
			this.zdt_sr = new FenvitoDataTable(dbConn, "formulartor_subrpt",
				"SELECT * FROM formulartor_subrpt WHERE FALSE", null, false, "SubRptID");
			// Selecting a search entry loads its subreport. Activating it (double-click or Enter)
			// goes straight to Bearbeiten.
			this.formulartorSuchPanel1.fenvitoListView1.SelectedIndexChanged += this.fenvitoListView1_SelectedIndexChanged;
			this.formulartorSuchPanel1.fenvitoListView1.ItemActivate += this.fenvitoListView1_ItemActivate;

			InitFenvitoBaseClass(formulartorSuchPanel1, tabControl1, false);
			// Mode 0 enables only Neu. SwitchProtected(true) hides the Details tab until a
			// subreport is opened for editing.
			this.SwitchButtons(0);
			this.SwitchProtected(true);

			this.crToolbar.AutoZoom = false;

			// Only the Allgemein page stays; ZweiteSeiteSetzen adds the page for the selected object kind
			// later.
			while( this.tabControl1.TabPages.Count > 1)
				this.tabControl1.TabPages.RemoveAt(1);

			// The timer is only started by crToolbar_CR_Loaded, and only when a saved zoom other
			// than 100 has to be restored.
			this.ZoomTimer.Interval = 250;
			this.ZoomTimer.Tick += this.ZoomTimer_Tick;
			this.crToolbar.CR_Loaded2 += this.crToolbar_CR_Loaded;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Designer layout. Several Tag values carry meaning: the palette button Tags are integer
		/// colours read by toolBar3_ButtonClick. The border buttons use letter Tags read by
		/// tbBorder_ButtonClick, and the font buttons use bit Tags read by toolBar1_ButtonClick.
		/// The comboBox1 item order must match the Alignment enum values.
		/// </summary>
		private void InitializeComponent()
		{
            components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Formulartor));
            this.crToolbar = new FormularModul.CR_Toolbar();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.tabControl1 = new WindowsControlLibrary.FenvitoTabControl();
            this.tpAllgemein = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pbDummy = new System.Windows.Forms.PictureBox();
            this.button5 = new System.Windows.Forms.Button();
            this.toolBar3 = new System.Windows.Forms.ToolBar();
            this.tbbC0 = new System.Windows.Forms.ToolBarButton();
            this.tbbC1 = new System.Windows.Forms.ToolBarButton();
            this.tbbC2 = new System.Windows.Forms.ToolBarButton();
            this.tbbC3 = new System.Windows.Forms.ToolBarButton();
            this.tbbC4 = new System.Windows.Forms.ToolBarButton();
            this.tbbC5 = new System.Windows.Forms.ToolBarButton();
            this.tbbC6 = new System.Windows.Forms.ToolBarButton();
            this.tbbC7 = new System.Windows.Forms.ToolBarButton();
            this.tbbC8 = new System.Windows.Forms.ToolBarButton();
            this.tbbC9 = new System.Windows.Forms.ToolBarButton();
            this.tbbC10 = new System.Windows.Forms.ToolBarButton();
            this.tbbC11 = new System.Windows.Forms.ToolBarButton();
            this.tbbC12 = new System.Windows.Forms.ToolBarButton();
            this.tbbC13 = new System.Windows.Forms.ToolBarButton();
            this.tbbC14 = new System.Windows.Forms.ToolBarButton();
            this.tbbC15 = new System.Windows.Forms.ToolBarButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolBar2 = new System.Windows.Forms.ToolBar();
            this.tbbFarbe = new System.Windows.Forms.ToolBarButton();
            this.label7 = new WindowsControlLibrary.FenvitoLabel();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.cbSuppress = new System.Windows.Forms.CheckBox();
            this.cbCloseAtPageBreak = new System.Windows.Forms.CheckBox();
            this.cbKeepTogether = new System.Windows.Forms.CheckBox();
            this.cbCanGrow = new System.Windows.Forms.CheckBox();
            this.itbY = new WindowsControlLibrary.IntegerTextBox();
            this.label6 = new WindowsControlLibrary.FenvitoLabel();
            this.itbH = new WindowsControlLibrary.IntegerTextBox();
            this.label5 = new WindowsControlLibrary.FenvitoLabel();
            this.itbW = new WindowsControlLibrary.IntegerTextBox();
            this.label4 = new WindowsControlLibrary.FenvitoLabel();
            this.itbX = new WindowsControlLibrary.IntegerTextBox();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.tpText = new System.Windows.Forms.TabPage();
            this.tbBorder = new System.Windows.Forms.ToolBar();
            this.tbbBrdFull = new System.Windows.Forms.ToolBarButton();
            this.separator1 = new System.Windows.Forms.ToolBarButton();
            this.tbbBrdLeft = new System.Windows.Forms.ToolBarButton();
            this.tbbBrdTop = new System.Windows.Forms.ToolBarButton();
            this.tbbBrdRight = new System.Windows.Forms.ToolBarButton();
            this.tbbBrdBottom = new System.Windows.Forms.ToolBarButton();
            this.separator2 = new System.Windows.Forms.ToolBarButton();
            this.tbbBrdNone = new System.Windows.Forms.ToolBarButton();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.toolBar1 = new System.Windows.Forms.ToolBar();
            this.separator3 = new System.Windows.Forms.ToolBarButton();
            this.tbbBorder = new System.Windows.Forms.ToolBarButton();
            this.separator4 = new System.Windows.Forms.ToolBarButton();
            this.tbbBold = new System.Windows.Forms.ToolBarButton();
            this.tbbItalic = new System.Windows.Forms.ToolBarButton();
            this.tbbUnderline = new System.Windows.Forms.ToolBarButton();
            this.tbbStrikeout = new System.Windows.Forms.ToolBarButton();
            this.separator5 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton7 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton8 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton9 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.separator6 = new System.Windows.Forms.ToolBarButton();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.fontsComboBox1 = new WindowsControlLibrary.FontsComboBox();
            this.colorComboBox1 = new WindowsControlLibrary.ColorComboBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.tpDrwObj = new System.Windows.Forms.TabPage();
            this.tpPicture = new System.Windows.Forms.TabPage();
            this.pictureHolder1 = new WindowsControlLibrary.PictureHolder();
            this.btAktualisieren = new System.Windows.Forms.Button();
            this.lvDetails = new System.Windows.Forms.ListView();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.button4 = new System.Windows.Forms.Button();
            this.btFullRefreshEx = new System.Windows.Forms.Button();
            this.tabControl2 = new WindowsControlLibrary.FenvitoTabControl();
            this.tpSuche = new System.Windows.Forms.TabPage();
            this.formulartorSuchPanel1 = new FormularModul.FormulartorSuchPanel();
            this.tpDetails = new System.Windows.Forms.TabPage();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.tabControl1.SuspendLayout();
            this.tpAllgemein.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tpText.SuspendLayout();
            this.tpDrwObj.SuspendLayout();
            this.tpPicture.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.tpSuche.SuspendLayout();
            this.tpDetails.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolBar
            // 
            this.toolBar.Name = "toolBar";
            this.toolBar.Size = new System.Drawing.Size(851, 44);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(221, 379);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(86, 25);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(125, 379);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(86, 25);
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(317, 379);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(38, 25);
            // 
            // crToolbar
            // 
            this.crToolbar.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left) 
                | AnchorStyles.Right);
            this.crToolbar.Font = new System.Drawing.Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((Byte)(0)));
            this.crToolbar.Location = new System.Drawing.Point(407, 72);
            this.crToolbar.Name = "crToolbar";
            this.crToolbar.ShowLoadButton = true;
            this.crToolbar.Size = new System.Drawing.Size(444, 440);
            this.crToolbar.TabIndex = 46;
            this.crToolbar.Zoom = 100;
            this.crToolbar.CR_TB_Click += new ToolBarButtonEventHandler(crToolbar_CR_TB_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "rpt";
            this.openFileDialog.Filter = "Crystal Reports (*.rpt)|*.rpt|Alle Dateien (*.*)|*.*";
            this.openFileDialog.Title = " Formular laden";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left));
            this.tabControl1.Controls.Add(this.tpAllgemein);
            this.tabControl1.Controls.Add(this.tpText);
            this.tabControl1.Controls.Add(this.tpDrwObj);
            this.tabControl1.Controls.Add(this.tpPicture);
            this.tabControl1.Location = new System.Drawing.Point(8, 104);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(377, 297);
            this.tabControl1.TabIndex = 48;
            // 
            // tpAllgemein
            // 
            this.tpAllgemein.Controls.Add(this.panel1);
            this.tpAllgemein.Controls.Add(this.toolBar2);
            this.tpAllgemein.Controls.Add(this.label7);
            this.tpAllgemein.Controls.Add(this.comboBox1);
            this.tpAllgemein.Controls.Add(this.cbSuppress);
            this.tpAllgemein.Controls.Add(this.cbCloseAtPageBreak);
            this.tpAllgemein.Controls.Add(this.cbKeepTogether);
            this.tpAllgemein.Controls.Add(this.cbCanGrow);
            this.tpAllgemein.Controls.Add(this.itbY);
            this.tpAllgemein.Controls.Add(this.label6);
            this.tpAllgemein.Controls.Add(this.itbH);
            this.tpAllgemein.Controls.Add(this.label5);
            this.tpAllgemein.Controls.Add(this.itbW);
            this.tpAllgemein.Controls.Add(this.label4);
            this.tpAllgemein.Controls.Add(this.itbX);
            this.tpAllgemein.Controls.Add(this.label3);
            this.tpAllgemein.Location = new System.Drawing.Point(4, 24);
            this.tpAllgemein.Name = "tpAllgemein";
            this.tpAllgemein.Size = new System.Drawing.Size(369, 269);
            this.tpAllgemein.TabIndex = 2;
            this.tpAllgemein.Text = "Allgemein";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pbDummy);
            this.panel1.Controls.Add(this.button5);
            this.panel1.Controls.Add(this.toolBar3);
            this.panel1.ForeColor = SystemColors.ControlText;
            this.panel1.Location = new System.Drawing.Point(121, 196);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(191, 77);
            this.panel1.TabIndex = 53;
            this.panel1.Visible = false;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // pbDummy
            // 
            this.pbDummy.Image = ((System.Drawing.Image)(resources.GetObject("pbDummy.Image")));
            this.pbDummy.Location = new System.Drawing.Point(10, 54);
            this.pbDummy.Name = "pbDummy";
            this.pbDummy.Size = new System.Drawing.Size(16, 16);
            this.pbDummy.TabIndex = 19;
            this.pbDummy.TabStop = false;
            this.pbDummy.Visible = false;
            // 
            // button5
            // 
            this.button5.FlatStyle = FlatStyle.Popup;
            this.button5.Location = new System.Drawing.Point(3, 50);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(184, 23);
            this.button5.TabIndex = 18;
            this.button5.Text = "Weitere Farben ...";
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // toolBar3
            // 
            this.toolBar3.Appearance = ToolBarAppearance.Flat;
            this.toolBar3.AutoSize = false;
            this.toolBar3.Buttons.AddRange(new ToolBarButton[] {
                this.tbbC0,
                this.tbbC1,
                this.tbbC2,
                this.tbbC3,
                this.tbbC4,
                this.tbbC5,
                this.tbbC6,
                this.tbbC7,
                this.tbbC8,
                this.tbbC9,
                this.tbbC10,
                this.tbbC11,
                this.tbbC12,
                this.tbbC13,
                this.tbbC14,
                this.tbbC15});
            this.toolBar3.ButtonSize = new System.Drawing.Size(23, 23);
            this.toolBar3.Divider = false;
            this.toolBar3.Dock = DockStyle.None;
            this.toolBar3.DropDownArrows = true;
            this.toolBar3.ImageList = this.imageList1;
            this.toolBar3.Location = new System.Drawing.Point(3, 3);
            this.toolBar3.Name = "toolBar3";
            this.toolBar3.ShowToolTips = true;
            this.toolBar3.Size = new System.Drawing.Size(184, 46);
            this.toolBar3.TabIndex = 17;
            this.toolBar3.ButtonClick += new ToolBarButtonClickEventHandler(this.toolBar3_ButtonClick);
            // 
            // tbbC0
            // 
            this.tbbC0.ImageIndex = 0;
            this.tbbC0.Style = ToolBarButtonStyle.ToggleButton;
            this.tbbC0.Tag = "0";
            // 
            // tbbC1
            // 
            this.tbbC1.ImageIndex = 1;
            this.tbbC1.Style = ToolBarButtonStyle.ToggleButton;
            this.tbbC1.Tag = "8388608";
            // 
            // tbbC2
            // 
            this.tbbC2.ImageIndex = 2;
            this.tbbC2.Style = ToolBarButtonStyle.ToggleButton;
            this.tbbC2.Tag = "32768";
            // 
            // tbbC3
            // 
            this.tbbC3.ImageIndex = 3;
            this.tbbC3.Style = ToolBarButtonStyle.ToggleButton;
            this.tbbC3.Tag = "8421376";
            // 
            // tbbC4
            // 
            this.tbbC4.ImageIndex = 4;
            this.tbbC4.Style = ToolBarButtonStyle.ToggleButton;
            this.tbbC4.Tag = "128";
            // 
            // tbbC5
            // 
            this.tbbC5.ImageIndex = 5;
            this.tbbC5.Style = ToolBarButtonStyle.ToggleButton;
            this.tbbC5.Tag = "8388736";
            // 
            // tbbC6
            // 
            this.tbbC6.ImageIndex = 6;
            this.tbbC6.Style = ToolBarButtonStyle.ToggleButton;
            this.tbbC6.Tag = "32896";
            // 
            // tbbC7
            // 
            this.tbbC7.ImageIndex = 7;
            this.tbbC7.Style = ToolBarButtonStyle.ToggleButton;
            this.tbbC7.Tag = "12632256";
            // 
            // tbbC8
            // 
            this.tbbC8.ImageIndex = 8;
            this.tbbC8.Style = ToolBarButtonStyle.ToggleButton;
            this.tbbC8.Tag = "8421504";
            // 
            // tbbC9
            // 
            this.tbbC9.ImageIndex = 9;
            this.tbbC9.Style = ToolBarButtonStyle.ToggleButton;
            this.tbbC9.Tag = "16711680";
            // 
            // tbbC10
            // 
            this.tbbC10.ImageIndex = 10;
            this.tbbC10.Style = ToolBarButtonStyle.ToggleButton;
            this.tbbC10.Tag = "65280";
            // 
            // tbbC11
            // 
            this.tbbC11.ImageIndex = 11;
            this.tbbC11.Style = ToolBarButtonStyle.ToggleButton;
            this.tbbC11.Tag = "16776960";
            // 
            // tbbC12
            // 
            this.tbbC12.ImageIndex = 12;
            this.tbbC12.Style = ToolBarButtonStyle.ToggleButton;
            this.tbbC12.Tag = "255";
            // 
            // tbbC13
            // 
            this.tbbC13.ImageIndex = 13;
            this.tbbC13.Style = ToolBarButtonStyle.ToggleButton;
            this.tbbC13.Tag = "16711935";
            // 
            // tbbC14
            // 
            this.tbbC14.ImageIndex = 14;
            this.tbbC14.Style = ToolBarButtonStyle.ToggleButton;
            this.tbbC14.Tag = "65535";
            // 
            // tbbC15
            // 
            this.tbbC15.ImageIndex = 15;
            this.tbbC15.Style = ToolBarButtonStyle.ToggleButton;
            this.tbbC15.Tag = "16777215";
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // toolBar2
            // 
            this.toolBar2.AutoSize = false;
            this.toolBar2.Buttons.AddRange(new ToolBarButton[] {
                this.tbbFarbe});
            this.toolBar2.ButtonSize = new System.Drawing.Size(60, 23);
            this.toolBar2.Divider = false;
            this.toolBar2.Dock = DockStyle.None;
            this.toolBar2.DropDownArrows = true;
            this.toolBar2.ImageList = this.imageList1;
            this.toolBar2.Location = new System.Drawing.Point(232, 64);
            this.toolBar2.Name = "toolBar2";
            this.toolBar2.ShowToolTips = true;
            this.toolBar2.Size = new System.Drawing.Size(73, 25);
            this.toolBar2.TabIndex = 15;
            this.toolBar2.TextAlign = ToolBarTextAlign.Right;
            this.toolBar2.ButtonDropDown += new ToolBarButtonClickEventHandler(this.toolBar2_ButtonDropDown);
            // 
            // tbbFarbe
            // 
            this.tbbFarbe.ImageIndex = 16;
            this.tbbFarbe.Style = ToolBarButtonStyle.DropDownButton;
            this.tbbFarbe.Text = "Farbe";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 168);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(105, 23);
            this.label7.TabIndex = 13;
            this.label7.Text = "Horiz. Ausrichtung";
            this.label7.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Items.AddRange(new object[] {
                "DefaultAlign",
                "LeftAlign",
                "HorizontalCenterAlign",
                "RightAlign",
                "Justified",
                "Decimal"});
            this.comboBox1.Location = new System.Drawing.Point(120, 168);
            this.comboBox1.MaxDropDownItems = 6;
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(192, 23);
            this.comboBox1.TabIndex = 12;
            // 
            // cbSuppress
            // 
            this.cbSuppress.Location = new System.Drawing.Point(16, 64);
            this.cbSuppress.Name = "cbSuppress";
            this.cbSuppress.Size = new System.Drawing.Size(98, 21);
            this.cbSuppress.TabIndex = 11;
            this.cbSuppress.Text = "Unterdrücken";
            // 
            // cbCloseAtPageBreak
            // 
            this.cbCloseAtPageBreak.Location = new System.Drawing.Point(16, 136);
            this.cbCloseAtPageBreak.Name = "cbCloseAtPageBreak";
            this.cbCloseAtPageBreak.Size = new System.Drawing.Size(232, 21);
            this.cbCloseAtPageBreak.TabIndex = 10;
            this.cbCloseAtPageBreak.Text = "Rahmen vor Seitenwechsel schließen";
            // 
            // cbKeepTogether
            // 
            this.cbKeepTogether.Location = new System.Drawing.Point(16, 112);
            this.cbKeepTogether.Name = "cbKeepTogether";
            this.cbKeepTogether.Size = new System.Drawing.Size(158, 21);
            this.cbKeepTogether.TabIndex = 9;
            this.cbKeepTogether.Text = "Objekt zusammenhalten";
            // 
            // cbCanGrow
            // 
            this.cbCanGrow.Location = new System.Drawing.Point(16, 88);
            this.cbCanGrow.Name = "cbCanGrow";
            this.cbCanGrow.Size = new System.Drawing.Size(136, 21);
            this.cbCanGrow.TabIndex = 8;
            this.cbCanGrow.Text = "Kann größer werden";
            // 
            // itbY
            // 
            this.itbY.BackColor = SystemColors.Window;
            this.itbY.ForeColor = SystemColors.ControlText;
            this.itbY.Format = null;
            this.itbY.Location = new System.Drawing.Point(232, 8);
            this.itbY.MaxLength = 11;
            this.itbY.MaxValue = 2147483647;
            this.itbY.MinValue = -2147483647;
            this.itbY.Name = "itbY";
            this.itbY.Protected = false;
            this.itbY.Size = new System.Drawing.Size(80, 21);
            this.itbY.TabForwardHandling = true;
            this.itbY.TabIndex = 7;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(184, 8);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(44, 21);
            this.label6.TabIndex = 6;
            this.label6.Text = "Y";
            this.label6.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // itbH
            // 
            this.itbH.BackColor = SystemColors.Window;
            this.itbH.ForeColor = SystemColors.ControlText;
            this.itbH.Format = null;
            this.itbH.Location = new System.Drawing.Point(232, 32);
            this.itbH.MaxLength = 11;
            this.itbH.MaxValue = 2147483647;
            this.itbH.MinValue = -2147483647;
            this.itbH.Name = "itbH";
            this.itbH.Protected = false;
            this.itbH.Size = new System.Drawing.Size(80, 21);
            this.itbH.TabForwardHandling = true;
            this.itbH.TabIndex = 5;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(184, 32);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(44, 21);
            this.label5.TabIndex = 4;
            this.label5.Text = "Höhe";
            this.label5.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // itbW
            // 
            this.itbW.BackColor = SystemColors.Window;
            this.itbW.ForeColor = SystemColors.ControlText;
            this.itbW.Format = null;
            this.itbW.Location = new System.Drawing.Point(56, 32);
            this.itbW.MaxLength = 11;
            this.itbW.MaxValue = 2147483647;
            this.itbW.MinValue = -2147483647;
            this.itbW.Name = "itbW";
            this.itbW.Protected = false;
            this.itbW.Size = new System.Drawing.Size(80, 21);
            this.itbW.TabForwardHandling = true;
            this.itbW.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 32);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(44, 21);
            this.label4.TabIndex = 2;
            this.label4.Text = "Breite";
            this.label4.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // itbX
            // 
            this.itbX.BackColor = SystemColors.Window;
            this.itbX.ForeColor = SystemColors.ControlText;
            this.itbX.Format = null;
            this.itbX.Location = new System.Drawing.Point(56, 8);
            this.itbX.MaxLength = 11;
            this.itbX.MaxValue = 2147483647;
            this.itbX.MinValue = -2147483647;
            this.itbX.Name = "itbX";
            this.itbX.Protected = false;
            this.itbX.Size = new System.Drawing.Size(80, 21);
            this.itbX.TabForwardHandling = true;
            this.itbX.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(44, 21);
            this.label3.TabIndex = 0;
            this.label3.Text = "X";
            this.label3.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tpText
            // 
            this.tpText.Controls.Add(this.tbBorder);
            this.tpText.Controls.Add(this.toolBar1);
            this.tpText.Controls.Add(this.label2);
            this.tpText.Controls.Add(this.label1);
            this.tpText.Controls.Add(this.fontsComboBox1);
            this.tpText.Controls.Add(this.colorComboBox1);
            this.tpText.Controls.Add(this.textBox1);
            this.tpText.Location = new System.Drawing.Point(4, 24);
            this.tpText.Name = "tpText";
            this.tpText.Size = new System.Drawing.Size(369, 269);
            this.tpText.TabIndex = 3;
            this.tpText.Text = "Text";
            // 
            // tbBorder
            // 
            this.tbBorder.Appearance = ToolBarAppearance.Flat;
            this.tbBorder.AutoSize = false;
            this.tbBorder.BorderStyle = BorderStyle.FixedSingle;
            this.tbBorder.Buttons.AddRange(new ToolBarButton[] {
                this.tbbBrdFull,
                this.separator1,
                this.tbbBrdLeft,
                this.tbbBrdTop,
                this.tbbBrdRight,
                this.tbbBrdBottom,
                this.separator2,
                this.tbbBrdNone});
            this.tbBorder.Divider = false;
            this.tbBorder.Dock = DockStyle.None;
            this.tbBorder.DropDownArrows = true;
            this.tbBorder.ImageList = this.imageList2;
            this.tbBorder.Location = new System.Drawing.Point(29, 47);
            this.tbBorder.Name = "tbBorder";
            this.tbBorder.ShowToolTips = true;
            this.tbBorder.Size = new System.Drawing.Size(154, 24);
            this.tbBorder.TabIndex = 12;
            this.tbBorder.Visible = false;
            this.tbBorder.ButtonClick += new ToolBarButtonClickEventHandler(this.tbBorder_ButtonClick);
            // 
            // tbbBrdFull
            // 
            this.tbbBrdFull.ImageIndex = 0;
            this.tbbBrdFull.Style = ToolBarButtonStyle.ToggleButton;
            this.tbbBrdFull.Tag = "F";
            // 
            // separator1
            // 
            this.separator1.Style = ToolBarButtonStyle.Separator;
            // 
            // tbbBrdLeft
            // 
            this.tbbBrdLeft.ImageIndex = 1;
            this.tbbBrdLeft.Style = ToolBarButtonStyle.ToggleButton;
            this.tbbBrdLeft.Tag = "L";
            // 
            // tbbBrdTop
            // 
            this.tbbBrdTop.ImageIndex = 2;
            this.tbbBrdTop.Style = ToolBarButtonStyle.ToggleButton;
            this.tbbBrdTop.Tag = "T";
            // 
            // tbbBrdRight
            // 
            this.tbbBrdRight.ImageIndex = 3;
            this.tbbBrdRight.Style = ToolBarButtonStyle.ToggleButton;
            this.tbbBrdRight.Tag = "R";
            // 
            // tbbBrdBottom
            // 
            this.tbbBrdBottom.ImageIndex = 4;
            this.tbbBrdBottom.Style = ToolBarButtonStyle.ToggleButton;
            this.tbbBrdBottom.Tag = "B";
            // 
            // separator2
            // 
            this.separator2.Style = ToolBarButtonStyle.Separator;
            // 
            // tbbBrdNone
            // 
            this.tbbBrdNone.ImageIndex = 5;
            this.tbbBrdNone.Tag = "N";
            // 
            // imageList2
            // 
            this.imageList2.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Silver;
            // 
            // toolBar1
            // 
            this.toolBar1.Appearance = ToolBarAppearance.Flat;
            this.toolBar1.Buttons.AddRange(new ToolBarButton[] {
                this.separator3,
                this.tbbBorder,
                this.separator4,
                this.tbbBold,
                this.tbbItalic,
                this.tbbUnderline,
                this.tbbStrikeout,
                this.separator5,
                this.toolBarButton7,
                this.toolBarButton8,
                this.toolBarButton9,
                this.toolBarButton1,
                this.separator6});
            this.toolBar1.Divider = false;
            this.toolBar1.DropDownArrows = true;
            this.toolBar1.ImageList = this.imageList2;
            this.toolBar1.Location = new System.Drawing.Point(0, 0);
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.ShowToolTips = true;
            this.toolBar1.Size = new System.Drawing.Size(369, 26);
            this.toolBar1.TabIndex = 9;
            this.toolBar1.ButtonDropDown += new ToolBarButtonClickEventHandler(this.toolBar1_ButtonDropDown);
            this.toolBar1.ButtonClick += new ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
            // 
            // separator3
            // 
            this.separator3.Style = ToolBarButtonStyle.Separator;
            // 
            // tbbBorder
            // 
            this.tbbBorder.ImageIndex = 0;
            this.tbbBorder.Style = ToolBarButtonStyle.DropDownButton;
            // 
            // separator4
            // 
            this.separator4.Style = ToolBarButtonStyle.Separator;
            // 
            // tbbBold
            // 
            this.tbbBold.ImageIndex = 6;
            this.tbbBold.Style = ToolBarButtonStyle.ToggleButton;
            this.tbbBold.Tag = "1";
            // 
            // tbbItalic
            // 
            this.tbbItalic.ImageIndex = 7;
            this.tbbItalic.Style = ToolBarButtonStyle.ToggleButton;
            this.tbbItalic.Tag = "2";
            // 
            // tbbUnderline
            // 
            this.tbbUnderline.ImageIndex = 8;
            this.tbbUnderline.Style = ToolBarButtonStyle.ToggleButton;
            this.tbbUnderline.Tag = "4";
            // 
            // tbbStrikeout
            // 
            this.tbbStrikeout.ImageIndex = 9;
            this.tbbStrikeout.Style = ToolBarButtonStyle.ToggleButton;
            this.tbbStrikeout.Tag = "8";
            // 
            // separator5
            // 
            this.separator5.Style = ToolBarButtonStyle.Separator;
            // 
            // toolBarButton7
            // 
            this.toolBarButton7.ImageIndex = 10;
            // 
            // toolBarButton8
            // 
            this.toolBarButton8.ImageIndex = 11;
            // 
            // toolBarButton9
            // 
            this.toolBarButton9.ImageIndex = 12;
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.ImageIndex = 13;
            // 
            // separator6
            // 
            this.separator6.Style = ToolBarButtonStyle.Separator;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 208);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 22);
            this.label2.TabIndex = 4;
            this.label2.Text = "Font";
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 184);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 22);
            this.label1.TabIndex = 3;
            this.label1.Text = "Farbe";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // fontsComboBox1
            // 
            this.fontsComboBox1.DrawMode = DrawMode.OwnerDrawVariable;
            this.fontsComboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.fontsComboBox1.Location = new System.Drawing.Point(56, 208);
            this.fontsComboBox1.Name = "fontsComboBox1";
            this.fontsComboBox1.Protected = false;
            this.fontsComboBox1.Size = new System.Drawing.Size(239, 22);
            this.fontsComboBox1.TabIndex = 2;
            // 
            // colorComboBox1
            // 
            this.colorComboBox1.DrawMode = DrawMode.OwnerDrawFixed;
            this.colorComboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.colorComboBox1.Location = new System.Drawing.Point(56, 184);
            this.colorComboBox1.Name = "colorComboBox1";
            this.colorComboBox1.Protected = false;
            this.colorComboBox1.Size = new System.Drawing.Size(239, 22);
            this.colorComboBox1.TabIndex = 1;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(8, 32);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(344, 112);
            this.textBox1.TabIndex = 0;
            this.textBox1.Text = "";
            // 
            // tpDrwObj
            // 
            this.tpDrwObj.Controls.Add(this.groupBox1);
            this.tpDrwObj.Location = new System.Drawing.Point(4, 24);
            this.tpDrwObj.Name = "tpDrwObj";
            this.tpDrwObj.Size = new System.Drawing.Size(369, 269);
            this.tpDrwObj.TabIndex = 4;
            this.tpDrwObj.Text = "Linie";
            // 
            // tpPicture
            // 
            this.tpPicture.Controls.Add(this.pictureHolder1);
            this.tpPicture.Location = new System.Drawing.Point(4, 24);
            this.tpPicture.Name = "tpPicture";
            this.tpPicture.Size = new System.Drawing.Size(369, 269);
            this.tpPicture.TabIndex = 5;
            this.tpPicture.Text = "Bild";
            // 
            // pictureHolder1
            // 
            this.pictureHolder1.BackColor = SystemColors.Window;
            this.pictureHolder1.Cursor = Cursors.Hand;
            this.pictureHolder1.ForeColor = SystemColors.ControlText;
            this.pictureHolder1.ImageData = null;
            this.pictureHolder1.Location = new System.Drawing.Point(8, 8);
            this.pictureHolder1.Name = "pictureHolder1";
            this.pictureHolder1.Protected = false;
            this.pictureHolder1.TabIndex = 0;
            this.pictureHolder1.Title = "Bild";
            this.pictureHolder1.ContentChanged += new System.EventHandler(this.pictureHolder1_ContentChanged);
            // 
            // btAktualisieren
            // 
            this.btAktualisieren.Location = new System.Drawing.Point(8, 48);
            this.btAktualisieren.Name = "btAktualisieren";
            this.btAktualisieren.Size = new System.Drawing.Size(101, 23);
            this.btAktualisieren.TabIndex = 49;
            this.btAktualisieren.Text = "Aktualisieren";
            this.btAktualisieren.Click += new System.EventHandler(this.btAktualisieren_Click);
            // 
            // lvDetails
            // 
            this.lvDetails.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left));
            this.lvDetails.Columns.AddRange(new ColumnHeader[] {
                this.chName,
                this.chTyp});
            this.lvDetails.FullRowSelect = true;
            this.lvDetails.GridLines = true;
            this.lvDetails.HideSelection = false;
            this.lvDetails.Location = new System.Drawing.Point(8, 8);
            this.lvDetails.MultiSelect = false;
            this.lvDetails.Name = "lvDetails";
            this.lvDetails.Size = new System.Drawing.Size(377, 90);
            this.lvDetails.Sorting = SortOrder.Ascending;
            this.lvDetails.TabIndex = 50;
            this.lvDetails.View = View.Details;
            this.lvDetails.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // chName
            // 
            this.chName.Text = "Name";
            this.chName.Width = 150;
            // 
            // chTyp
            // 
            this.chTyp.Text = "Typ";
            this.chTyp.Width = 150;
            // 
            // colorDialog1
            // 
            this.colorDialog1.AnyColor = true;
            this.colorDialog1.FullOpen = true;
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(119, 48);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(134, 23);
            this.button4.TabIndex = 53;
            this.button4.Text = "Aktualisieren/Refresh";
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // btFullRefreshEx
            // 
            this.btFullRefreshEx.BackColor = Color.FromArgb(((Byte)(255)), ((Byte)(32)), ((Byte)(0)));
            this.btFullRefreshEx.Font = new System.Drawing.Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Pixel);
            this.btFullRefreshEx.ForeColor = Color.White;
            this.btFullRefreshEx.Location = new System.Drawing.Point(263, 48);
            this.btFullRefreshEx.Name = "btFullRefreshEx";
            this.btFullRefreshEx.Size = new System.Drawing.Size(114, 23);
            this.btFullRefreshEx.TabIndex = 55;
            this.btFullRefreshEx.Text = "FullRefresh Ex";
            this.btFullRefreshEx.Click += new System.EventHandler(this.btFullRefreshEx_Click);
            // 
            // tabControl2
            // 
            this.tabControl2.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left));
            this.tabControl2.Controls.Add(this.tpSuche);
            this.tabControl2.Controls.Add(this.tpDetails);
            this.tabControl2.Location = new System.Drawing.Point(0, 72);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(402, 438);
            this.tabControl2.SizeMode = TabSizeMode.Fixed;
            this.tabControl2.TabIndex = 56;
            // 
            // tpSuche
            // 
            this.tpSuche.Controls.Add(this.formulartorSuchPanel1);
            this.tpSuche.Location = new System.Drawing.Point(4, 24);
            this.tpSuche.Name = "tpSuche";
            this.tpSuche.Size = new System.Drawing.Size(394, 410);
            this.tpSuche.TabIndex = 0;
            this.tpSuche.Text = "Suche";
            // 
            // formulartorSuchPanel1
            // 
            this.formulartorSuchPanel1.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left) 
                | AnchorStyles.Right);
            this.formulartorSuchPanel1.Extended = true;
            this.formulartorSuchPanel1.Font = new System.Drawing.Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((Byte)(0)));
            this.formulartorSuchPanel1.Location = new System.Drawing.Point(0, 0);
            this.formulartorSuchPanel1.Name = "formulartorSuchPanel1";
            this.formulartorSuchPanel1.Size = new System.Drawing.Size(394, 410);
            this.formulartorSuchPanel1.TabIndex = 0;
            // 
            // tpDetails
            // 
            this.tpDetails.Controls.Add(this.tabControl1);
            this.tpDetails.Controls.Add(this.lvDetails);
            this.tpDetails.Location = new System.Drawing.Point(4, 24);
            this.tpDetails.Name = "tpDetails";
            this.tpDetails.Size = new System.Drawing.Size(394, 410);
            this.tpDetails.TabIndex = 1;
            this.tpDetails.Text = "Details";
            // 
            // radioButton1
            // 
            this.radioButton1.Location = new System.Drawing.Point(8, 16);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(88, 24);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.Text = "waagerecht";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButton2);
            this.groupBox1.Controls.Add(this.radioButton1);
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(112, 72);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = " Linientyp";
            // 
            // radioButton2
            // 
            this.radioButton2.Location = new System.Drawing.Point(8, 40);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(80, 24);
            this.radioButton2.TabIndex = 1;
            this.radioButton2.Text = "senkrecht";
            // 
            // Formulartor
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(851, 510);
            this.Controls.Add(this.tabControl2);
            this.Controls.Add(this.btFullRefreshEx);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.btAktualisieren);
            this.Controls.Add(this.crToolbar);
            this.Name = "Formulartor";
            this.Text = "Formulartor";
            this.Controls.SetChildIndex(this.crToolbar, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.Controls.SetChildIndex(this.btAktualisieren, 0);
            this.Controls.SetChildIndex(this.button4, 0);
            this.Controls.SetChildIndex(this.btFullRefreshEx, 0);
            this.Controls.SetChildIndex(this.tabControl2, 0);
            this.tabControl1.ResumeLayout(false);
            this.tpAllgemein.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tpText.ResumeLayout(false);
            this.tpDrwObj.ResumeLayout(false);
            this.tpPicture.ResumeLayout(false);
            this.tabControl2.ResumeLayout(false);
            this.tpSuche.ResumeLayout(false);
            this.tpDetails.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		protected override WindowsControlLibrary.IDatensatz Datensatz
		{
			get
			{
				return datensatz;
			}
		}

		/// <summary>
		/// Does nothing. Button states in this form are set through SwitchButtons instead.
		/// </summary>
		protected override void UpdateButtons()
		{}

		/// <summary>
		/// Opens the selected subreport for editing. It lists only the report objects that have a
		/// row in formulartor_obj and caches the stored UTF-8 text of text objects in slTexte.
		/// </summary>
		protected override void Bearbeiten()
		{
			// If the document was closed, only a message with its path is shown, and the edit mode
			// is not entered.
			if( !doc_sr.IsLoaded )
			{
				MessageBox.Show( Fenvito.Globalization.Sprachtools.Translate("Der Report ist nicht mehr geladen !\r\n{0}", doc_sr.FilePath ) );
				return;
			}

			FenvitoListView zlv = formulartorSuchPanel1.fenvitoListView1;
			if( zlv.SelectedItems.Count > 0 )
			{
				// The search list item Tag holds the SubRptID as an int.
				int subrptid = (int)zlv.SelectedItems[0].Tag;
				// Object rows are reloaded from the database for this subreport, which replaces
				// any zdt_obj held in memory.
				this.zdt_obj = new FenvitoDataTable(dbConn, "formulartor_obj",
				        	"SELECT * FROM formulartor_obj WHERE SubRptID=" + subrptid, null, "ObjectID");
				zdt_obj.AutoInc = true;

				lvDetails.Items.Clear();
				slTexte.Clear();

				foreach( CrystalDecisions.CrystalReports.Engine.ReportObject ro in this.doc_sr.ReportDefinition.ReportObjects )
				{
					// Object names are compared upper-case everywhere, because rows are stored
					// under the upper-cased name.
					string name = ro.Name.ToUpper();
					// Only objects that already have a row are listed. Locate also moves the table
					// onto that row, so the GetArray call below reads this object's blob.
					if( zdt_obj.Locate("aName", name ) )
					{
						ReportObjectKind kind = ro.Kind;

						ListViewItem lvi = new ListViewItem( name );
						lvi.SubItems.Add( kind.ToString() );
						lvi.Tag = ro;
						lvDetails.Items.Add( lvi );

						// For text objects slTexte gets the text stored in the database, not the
						// live object text. UpdateControls shows this cached value.
						if( kind == ReportObjectKind.TextObject )
							slTexte.Add( name, System.Text.Encoding.UTF8.GetString( zdt_obj.GetArray("blobDaten") ) );
					}
				}

				// Mode 3 is edit mode. The Details tab is shown and selected, and the subreport
				// counts as already saved.
				SwitchButtons(3);
				SwitchProtected(false);
				this.bNeu = false;
			}
		}

		/// <summary>
		/// true hides the Details tab, false shows and selects it. The page count is checked first,
		/// so repeated calls neither add the page twice nor remove a missing page.
		/// </summary>
		private void SwitchProtected( bool b )
		{
			if( b )
			{
				if(this.tabControl2.TabPages.Count == 2)
			  		this.tabControl2.TabPages.Remove(this.tpDetails);
			}
			else
			{
				if( this.tabControl2.TabPages.Count == 1 )
				   this.tabControl2.TabPages.Add(this.tpDetails);
				this.tabControl2.SelectedIndex = 1;
			}
		}

		/// <summary>
		/// Writes edits back to the objects and rows, then round-trips the report through a
		/// temporary .rpt file. Kernel reloads it into zdt_sr and a fresh doc_sr, so list entries
		/// must be re-pointed at the new ReportObject instances.
		/// </summary>
		protected override bool Speichern()
		{
			// Pending edits are written back first; then _ro is cleared, because the report is
			// reopened below.
			this.zoom = crToolbar.Zoom;
			// Writing back must come before the export below, otherwise the last edits to the
			// selected object would be missing from the saved file.
			UpdateRO_ZDT();
			UpdateControls();
			this._ro = null;

			if( zdt_sr != null )
			{
				if(bNeu)
				{
					// The insert must run first so the generated SubRptID can be read back on the
					// next line.
					zdt_sr.Update();
					// For a new subreport, the SubRptID generated on insert is copied into the
					// search list item and every object row, so the rows link to the saved
					// subreport.
					int i = zdt_sr.GetInt32("SubRptID");

					ListView lv = this.formulartorSuchPanel1.fenvitoListView1;
					if( lv.SelectedItems != null && lv.SelectedItems.Count > 0)
					{
						ListViewItem lvi = lv.SelectedItems[0];
						lvi.Text = i.ToString();
						lvi.Tag = i;
					}

					if(this.zdt_obj != null)
					{
						// Every object row in memory is walked, so rows added by ScanSubreport
						// before the ID existed get linked too.
						zdt_obj.First();
						while(!zdt_obj.EOF)
						{
							zdt_obj[ "SubRptID"] = i;
							zdt_obj.Next();
						}
					}
				}

				// Object rows are written only when the flag is set, and the document is refreshed
				// so the viewer shows the new pictures.
				if( bPictChanged )
				{
					if(this.zdt_obj != null)
						this.zdt_obj.Update();
					this.doc_sr.Refresh();
					bPictChanged = false;
				}

				string string_path_to_tmp_file = Path.GetTempFileName();

				try
				{
					this.kernel.SetParameter( this.doc_sr, false);
					// Saved data, preview pictures and summaries are left out of the exported
					// file.
					this.doc_sr.ReportOptions.EnableSaveDataWithReport = false;
					this.doc_sr.ReportOptions.EnableSavePreviewPicture = false;
					this.doc_sr.ReportOptions.EnableSaveSummariesWithReport = false;
					// The report is saved by exporting it as a report file to the temporary path
					// and then loading that file back. Close must run before the reload.
					this.doc_sr.ExportToDisk( ExportFormatType.CrystalReport, string_path_to_tmp_file);
					this.doc_sr.Close();

					// The load writes into zdt_sr through the ref parameter, and the Update on the
					// following line stores that in the database.
					ReportDocumentHolder rdh = kernel_sr.LoadFormularFromFile( ref zdt_sr, false, string_path_to_tmp_file, 0 );
					this.doc_sr = rdh.ReportDoc as ReportDocument;
					zdt_sr.Update();

					foreach( ReportObject ro in this.doc_sr.ReportDefinition.ReportObjects )
					{
						string name = ro.Name.ToUpper();
						// The report was reopened from the temp file, so the old ReportObject
						// references held in lvDetails are replaced by name.
						foreach( ListViewItem lvi in this.lvDetails.Items )
						{
							if( lvi.Text == name )
							{
								lvi.Tag = ro;
								break;
							}
						}
					}
				}
				catch( Exception e )
				{
					string s = e.Message;
					WindowsControlLibrary.FenvitoEvents.Notification(e,Fenvito.Globalization.Sprachtools.Translate("Nix Save"));
					Trace.WriteLine( "Nix Save" );
					try { File.Delete( string_path_to_tmp_file ); }catch{};
					return false;
				}

				// A failed delete is ignored so that the save still returns true.
				try { File.Delete( string_path_to_tmp_file ); }catch{};
			}

			// Runs on every successful path, whether or not the picture branch above already
			// updated the rows.
			if(this.zdt_obj != null)
				zdt_obj.Update();

			// After the first save the entry is no longer new, so the form switches to plain edit
			// mode.
			if(bNeu)
			{
				this.bNeu = false;
				SwitchButtons(3);
			}

			return true;
		}

		/// <summary>
		/// Starts a new subreport from an .rpt file. The FORMCODE text object gives the subreport
		/// name. If that name already exists and the user agrees, the existing record is
		/// overwritten instead of a new one being inserted.
		/// </summary>
		protected override void Neu()
		{
			// Stays 0 unless an existing record with object rows is reused. It is then written
			// into every object row after ScanSubreport.
			int subrptid = 0;
			string formcode = "";

      			this.slTexte.Clear();
			this.lvDetails.Items.Clear();

			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				ListView lv = this.formulartorSuchPanel1.fenvitoListView1;
				// Deselecting raises the search list's SelectedIndexChanged. That handler runs
				// here, before the new file is loaded.
				if( lv.SelectedItems != null && lv.SelectedItems.Count > 0)
					lv.SelectedItems[0].Selected = false;

				// A fresh, empty subreport table is created on each Neu, with AutoInc set so the
				// insert in Speichern gets a generated ID.
				this.zdt_sr = new FenvitoDataTable(dbConn, "Formulartor_SubRpt",
					"SELECT * FROM Formulartor_SubRpt WHERE FALSE", null, false, "SubRptID");
				this.zdt_sr.AutoInc = true;

				if( this.doc_sr != null )
					this.doc_sr.Close();
				// The true flag is passed only from Neu. A null holder ends Neu without changing
				// the lists, and bUpdate is left as it was.
				ReportDocumentHolder rdh_sr = kernel_sr.LoadFormularFromFile( ref zdt_sr, true, openFileDialog.FileName, 0 );
				if( rdh_sr == null ) return;
				this.doc_sr = rdh_sr.ReportDoc as ReportDocument;
             				zdt_sr["aFilename"] = Path.GetFileName( openFileDialog.FileName );

				// Every text object is cached in slTexte under its upper-cased name with its
				// current text. FORMCODE is also used to find an existing record.
				foreach( ReportObject ro in this.doc_sr.ReportDefinition.ReportObjects )
				{
					string name = ro.Name.ToUpper();
					if( ro.Kind == ReportObjectKind.TextObject)
					{
						TextObject to = (TextObject)ro;

						if( name == "FORMCODE" )
						{
							// The form code is the first space-separated word of the FORMCODE
							// text.
							formcode = to.Text.Split(' ')[0];

							FenvitoDataTable zdtTemp = new FenvitoDataTable(dbConn, "Formulartor_SubRpt",
									"SELECT * FROM Formulartor_SubRpt WHERE aName='" + formcode.Replace("'", "''") + @"'",
									null, false, "SubRptID");

							// A record with the same name exists. Declining the question ends Neu
							// with the newly loaded document still in doc_sr.
							if(zdtTemp.RowCount > 0)
							{
								if( MessageBox.Show( Fenvito.Globalization.Sprachtools.Translate("Es existiert bereits ein SubReport mit diesem Formcode.\r\nMöchten sie diesen überschreiben?"),
										Fenvito.Globalization.Sprachtools.Translate(" Doppelter Formcode"),
										MessageBoxButtons.YesNo, MessageBoxIcon.Question,
										MessageBoxDefaultButton.Button2 ) == DialogResult.No)
									return;

								this.zdt_obj = new FenvitoDataTable(dbConn, "formulartor_obj",
									"SELECT * FROM formulartor_obj WHERE SubRptID=" + zdtTemp.GetInt32("SubRptID"), null, "ObjectID");
								this.zdt_obj.AutoInc = true;
								// The existing record is reused only if it already has object
								// rows. It then takes over the new file name and report blob and
								// replaces zdt_sr, and the save becomes an update.
								if( zdt_obj.RowCount > 0 )
								{
									subrptid = zdtTemp.GetInt32("SubRptID");
									zdt_obj.DeleteAllRows();
									zdtTemp[ "aFilename" ] = zdt_sr[ "aFilename" ];
									zdtTemp[ "blobDaten" ] = zdt_sr[ "blobDaten" ];
									this.zdt_sr = zdtTemp;

									bNeu = false;
									bUpdate = true;
								} else {
									// With no object rows the existing record is not reused, and a
									// new record is inserted on save.
									zdt_sr[ "SubRptID" ] = subrptid;
									this.bNeu = true;
								}
							} else {
								zdt_sr[ "SubRptID" ] = subrptid;
								this.bNeu = true;
							}

							// Whichever record zdt_sr now points to gets the form code as its
							// name.
							zdt_sr[ "aName" ] = formcode;
						}
						this.slTexte.Add( name, to.Text);
					}
				}

				// Without a FORMCODE text object the form code stays empty. The file is then
				// loaded, but nothing is listed and the Details tab stays hidden.
				if( formcode!="")
				{
					this.SwitchProtected(false);

					if(this.bNeu)
					{
						this.SwitchButtons(2);
						// New entries show "-1" with Tag -1 until Speichern replaces them with the
						// generated ID.
						ListViewItem lvi = new ListViewItem("-1");
						lvi.SubItems.Add( formcode );
						lvi.Selected = true;
						lvi.Tag = -1;
						// Form codes starting with SF_ get the selection colour in the search
						// list.
						if( formcode.StartsWith("SF_") )
							lvi.BackColor = FenvitoColors.SelectionColor_A;
						lv.Items.Add(lvi);
					} else {
						this.SwitchButtons(3);

						// The existing search entry is found by the form code in its second column
						// and selected. bUpdate is still true here, so the selection handler
						// returns without reloading.
						foreach( ListViewItem lvi in lv.Items )
						{
							if( lvi.SubItems[1].Text == formcode )
							{
								lv.Items[lvi.Index].Selected = true;
								break;
							}
						}
					}

					// ScanSubreport reads the ID from zdt_sr: 0 for a new record, or the reused
					// record's ID. It then adds and serializes a row for each object.
					ScanSubreport();
					if(!this.bNeu)
					{
                       				this.zdt_obj.First();
                       				while(!this.zdt_obj.EOF)
                       				{
							this.zdt_obj[ "SubRptID" ] = subrptid;
							this.zdt_obj.Next();
						}
					}

					kernel.SetData( ref doc_sr, zdt_obj );

					// Unlike Bearbeiten, every report object is listed here, and the kind is
					// shortened by dropping "Object", for example TextObject becomes Text.
					foreach( ReportObject ro in this.doc_sr.ReportDefinition.ReportObjects )
					{
						string name = ro.Name.ToUpper();
						ListViewItem lvi = new ListViewItem(name);
						lvi.SubItems.Add( ro.Kind.ToString().Replace("Object","") );
						lvi.Tag = ro;
						lvDetails.Items.Add(lvi);
					}
				}			
			}
          		// Reached on most paths, so later search list selections load subreports again.
          		bUpdate = false;
		}

		/// <summary>
		/// Deletes the selected subreport record after a Yes. No and Cancel both leave everything
		/// unchanged.
		/// </summary>
		protected override void Löschen()
		{
			FenvitoListView zlv = formulartorSuchPanel1.fenvitoListView1;

			if( zlv.SelectedIndices != null && zlv.SelectedIndices.Count > 0)
			{
				int idx = zlv.SelectedIndices[0];

				if( MessageBox.Show( Fenvito.Globalization.Sprachtools.Translate("Soll dieses SubFormular gelöscht werden?"),
						Fenvito.Globalization.Sprachtools.Translate(" Löschen bestätigen"),
						MessageBoxButtons.YesNoCancel,
						MessageBoxIcon.Question ) == DialogResult.Yes)
				{
			         	// The row is deleted by the item's Tag. After removal, the item at the
			         	// same index is selected, or the last item if the removed one was at the
			         	// end.
			         	dbConn.DeleteRow( "formulartor_subrpt", "SubRptID=" + zlv.Items[idx].Tag );
					zlv.Items[idx].Remove();

					int count = zlv.Items.Count;
					if( count > 0)
					{
						// Example: with 5 entries and the last one (index 4) removed, 4 remain, so
						// index 3 is selected.
						if( count <= idx ) idx = count-1;
						zlv.Items[idx].Selected = true;
					}
				}
			}
		}

		private void crToolbar_CR_TB_Click(object sender, ToolBarButtonClickEventArgs e)
		{
			// Only the load and exit buttons are handled. Any other tag is ignored.
			switch( e.Button.Tag.ToString() )
			{
				case"tbLoad":
					this.ReloadDoc();
					break;
				case"tbExit":
					this.Close();
					break;
			}
		}

		/// <summary>
		/// Returns false only when the dialog is cancelled. Once a file is chosen it returns true,
		/// whether or not the loader gave back a document.
		/// </summary>
		private bool LoadFromDisk()
		{
			if( openFileDialog.ShowDialog() != DialogResult.OK)
				return false;

			Cursor = Cursors.WaitCursor;
			this.filename = openFileDialog.FileName;

			// The previous document is closed before loading, so doc_sr keeps the closed document
			// if the load returns null.
			if( doc_sr != null )
				doc_sr.Close();
			ReportDocumentHolder rdh_sr = kernel_sr.LoadFormularFromFile( ref zdt_sr, false, this.filename, 0 );
			if( rdh_sr != null )
				doc_sr = rdh_sr.ReportDoc as ReportDocument;

			Cursor = Cursors.Default;

			return true;
		}

		private void ReloadDoc()
		{
			if( this.LoadFromDisk() )
			{
				this.crToolbar.Zoom = 1;
				// Save and discard are enabled directly, without changing the SwitchButtons mode.
				buSpeichern.Enabled = true;
				buVerwerfen.Enabled = true;
			}
		}

		/// <summary>
		/// Sets the base form's buttons for four modes (0 selection, 1 record chosen, 2 new, 3
		/// editing). Any other value changes nothing.
		/// </summary>
		private void SwitchButtons( int i )
		{
			switch(i)
			{
				case 0:	// Auswahl
					buNeu.Enabled = true;
					buBearbeiten.Enabled = false;
					buKopieren.Enabled = false;
					buSpeichern.Enabled = false;
					buVerwerfen.Enabled = false;
					buLöschen.Enabled = false;
					buDrucken.Enabled = false;

					this.crToolbar.ShowLoadButton = false;
					this.editiermodus = false;
					break;
				case 1: // Tabellenauswahl
					buNeu.Enabled = true;
					buBearbeiten.Enabled = true;
					buKopieren.Enabled = true;
					buSpeichern.Enabled = false;
					buVerwerfen.Enabled = false;
					buLöschen.Enabled = true;
					buDrucken.Enabled = true;

					this.crToolbar.ShowLoadButton = false;
					this.editiermodus = false;
					break;
				case 2: // Neuanlage
					buNeu.Enabled = false;
					buBearbeiten.Enabled = false;
					buKopieren.Enabled = false;
					buSpeichern.Enabled = true;
					buVerwerfen.Enabled = true;
					buLöschen.Enabled = false;
					buDrucken.Enabled = false;

					this.crToolbar.ShowLoadButton = true;
					this.editiermodus = true;
					break;
				case 3: // Bearbeiten
					buNeu.Enabled = true;
					buBearbeiten.Enabled = false;
					buKopieren.Enabled = false;
					buSpeichern.Enabled = true;
					buVerwerfen.Enabled = true;
					buLöschen.Enabled = true;
					buDrucken.Enabled = true;
					this.editiermodus = true;
					this.crToolbar.ShowLoadButton = true;
					break;
			}
		}

		//# Erneute Übernahme aus der DB:
		private void btAktualisieren_Click(object sender, System.EventArgs e)
		{
			// Writes pending control values into the object and its row, then reads them back, so
			// the controls show what the object actually holds.
			UpdateRO_ZDT();
			UpdateControls();
		}

		private void UpdateRO_ZDT()
		{
			// UpdateReportObject runs first so WriteROFormat serializes the edited values. The row
			// is rewritten only if the object has one, because Locate also positions the table.
			// Text objects store the box text. Other kinds pass null, so their data is read from
			// the object itself.
			if( this._ro != null )
			{
				UpdateReportObject();
				if( zdt_obj.Locate( "aName",this._ro.Name.ToUpper()))
				{
					if( this._ro is TextObject )
              					 WriteROFormat( this._ro, textBox1.Text );
					else WriteROFormat( this._ro, null );
				}
			}
		}

		private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// When the selection moves from one item to another, the list first raises this event
			// with nothing selected. The else branch then saves the previously selected object
			// before the new one is taken.
			if( this.lvDetails.SelectedItems.Count > 0 )
			{
				this._ro = (ReportObject) this.lvDetails.SelectedItems[0].Tag;
				UpdateControls();
			}
			else
			{
				UpdateRO_ZDT();
				UpdateControls();
				this._ro = null;
			}
		}

		/// <summary>
		/// Copies the values from the edit controls back onto the selected report object. Boxes and
		/// lines are moved through their reflected implementation objects, and every other object
		/// through Top, Left, Width and Height.
		/// </summary>
		private void UpdateReportObject()
		{
			if( this._ro == null) return;
			string name = this._ro.Name.ToUpper();

			if( this._ro is DrawingObject )
			{
				if( this._ro is BoxObject )
				{
					// Boxes are positioned through the non-public implementation object found by
					// the static constructor, because that exposes the Right and Bottom edges.
					CrystalDecisions.ReportAppServer.ReportDefModel.ISCRBoxObject boxObj = (CrystalDecisions.ReportAppServer.ReportDefModel.ISCRBoxObject)Formulartor.piBoxObj.GetValue( this._ro, null );
					boxObj.Top    = this.itbY.Value;
					boxObj.Left   = this.itbX.Value;
					// Boxes are stored as edges, so width and height become Right = X + W and
					// Bottom = Y + H. Example: X=100, W=50 gives Right=150.
					boxObj.Right  = this.itbX.Value + this.itbW.Value;
					boxObj.Bottom = this.itbY.Value + this.itbH.Value;
				}
				else	// LineObject
				{
					CrystalDecisions.ReportAppServer.ReportDefModel.ISCRLineObject drwObj = (CrystalDecisions.ReportAppServer.ReportDefModel.ISCRLineObject)Formulartor.piDrawObj.GetValue( this._ro, null );
					// EMPIRISCH ermittelt! Kann nur aus Erfahrung heraus erfolgen,
					// da 1.kind=Line und 2.ARStyle=3.renders
					drwObj.Top = this.itbY.Value;
					drwObj.Left = this.itbX.Value;
					// A line with a top border is treated as horizontal: only the width is applied
					// and Bottom stays equal to Top. Otherwise the line is vertical: only the
					// height is applied and Right stays equal to Left.
					if( drwObj.Border.TopLineStyle != CrystalDecisions.ReportAppServer.ReportDefModel.CrLineStyleEnum.crLineStyleNoLine ) // waagerechte Linie?
					{
						drwObj.Right = this.itbX.Value + this.itbW.Value;
						drwObj.Bottom = this.itbY.Value;
					}
					else
					{
						drwObj.Bottom = this.itbY.Value + this.itbH.Value;
						drwObj.Right = this.itbX.Value;
					}
				}
			}
			else
			{
				this._ro.Top = this.itbY.Value;
				this._ro.Left = this.itbX.Value;
				this._ro.Width = this.itbW.Value;
				this._ro.Height = this.itbH.Value;
			}

			CrystalDecisions.CrystalReports.Engine.ObjectFormat of = this._ro.ObjectFormat;
			of.EnableCanGrow = cbCanGrow.Checked;
			of.EnableSuppress = cbSuppress.Checked;
			of.EnableKeepTogether = cbKeepTogether.Checked;
			of.EnableCloseAtPageBreak = cbCloseAtPageBreak.Checked;
			// This cast relies on the combo items being in the same order as the Alignment enum
			// values, starting at 0.
			of.HorizontalAlignment = (CrystalDecisions.Shared.Alignment) comboBox1.SelectedIndex;

			// The new text is also put into slTexte, so it shows again when the object is selected
			// later.
			switch (this._ro.Kind)
			{
				case ReportObjectKind.TextObject:
					TextObject tro = (TextObject) this._ro;
					tro.Text = textBox1.Text;
					this.slTexte[name] = textBox1.Text;
					break;
				// Field objects are edited only when they are backed by a formula. Other data
				// sources keep their values unchanged.
				case ReportObjectKind.FieldObject:
					FieldObject fro = (FieldObject) this._ro;
					CrystalDecisions.CrystalReports.Engine.FormulaFieldDefinition fod = fro.DataSource as CrystalDecisions.CrystalReports.Engine.FormulaFieldDefinition;
					if (fod != null)
					{
						// Each text line becomes a quoted string literal, and the literals are
						// joined with +ChrW(13)+ and a line break. Example: the lines "a" and "b"
						// become 'a'+ChrW(13)+ followed by a newline and 'b'. UpdateControls
						// reverses this.
						string[] zeilen = textBox1.Text.Split('\n');

						string txt = "";
						for (int i = 0; i < zeilen.Length; i++)
						{
							txt += "'" + zeilen[i].Trim('\r') + "'";
							if (i + 1 < zeilen.Length)
								txt += @"+ChrW(13)+" + "\r\n";
						}
						this.slTexte[name] =  textBox1.Text;
						fod.Text = txt;
					}
					break;
			}
		}

		/// <summary>
		/// Keeps tabControl1 at two pages at most: page 0 is fixed, and page 1 is swapped for the
		/// requested page unless it is already that one.
		/// </summary>
		private void ZweiteSeiteSetzen( TabPage tp )
		{
			// Example: with the pages Allgemein and Text and a request for Bild, Text is removed
			// and Bild added. A request for Text leaves both pages unchanged.
			TabControl.TabPageCollection tpc = this.tabControl1.TabPages;
			if( tpc.Count == 2 && tpc[1].Name != tp.Name )
				tpc.RemoveAt(1);
			if( tpc.Count == 1 )
				tpc.Add(tp);
		}

		/// <summary>
		/// Loads the edit controls from the selected report object and shows only the second tab
		/// page that fits its kind. The tab index chosen before is restored when that page still
		/// exists.
		/// </summary>
		private void UpdateControls()
		{
			if( this._ro == null ) return;

			string name = this._ro.Name.ToUpper();

			// Every kind reads its geometry from the public Left, Top, Width and Height, even
			// though boxes and lines are written back through their edges.
			itbX.Value = this._ro.Left;
			itbY.Value = this._ro.Top;
			itbW.Value = this._ro.Width;
			itbH.Value = this._ro.Height;

			CrystalDecisions.CrystalReports.Engine.ObjectFormat of = this._ro.ObjectFormat;
			cbCanGrow.Checked = of.EnableCanGrow;
			cbSuppress.Checked = of.EnableSuppress;
			cbKeepTogether.Checked = of.EnableKeepTogether;
			cbCloseAtPageBreak.Checked = of.EnableCloseAtPageBreak;
			comboBox1.SelectedIndex = (int)of.HorizontalAlignment;

			Border b = this._ro.Border;
			tbbBrdTop.Pushed = b.TopLineStyle == LineStyle.SingleLine;
			tbbBrdLeft.Pushed = b.LeftLineStyle == LineStyle.SingleLine;
			tbbBrdRight.Pushed = b.RightLineStyle == LineStyle.SingleLine;
			tbbBrdBottom.Pushed = b.BottomLineStyle == LineStyle.SingleLine;
			// The full and main border buttons are derived from the four sides: full only when all
			// four are set, main when any one is.
			tbbBrdFull.Pushed = tbbBrdLeft.Pushed & tbbBrdTop.Pushed & tbbBrdRight.Pushed & tbbBrdBottom.Pushed;
			tbbBorder.Pushed = tbbBrdFull.Pushed | tbbBrdLeft.Pushed | tbbBrdTop.Pushed | tbbBrdRight.Pushed | tbbBrdBottom.Pushed;

			// The current page index is saved only while a second page exists, so it survives an
			// object that shows just Allgemein.
			if( this.tabControl1.TabPages.Count > 1 )
				tpidx = this.tabControl1.SelectedIndex;

			switch (this._ro.Kind)
			{
				case ReportObjectKind.FieldObject:
					FieldObject fro = this._ro as FieldObject;
					CrystalDecisions.CrystalReports.Engine.FormulaFieldDefinition fod = fro.DataSource as CrystalDecisions.CrystalReports.Engine.FormulaFieldDefinition;
					if (fod != null)
					{
						ZweiteSeiteSetzen(this.tpText);
						this.textBox1.Tag = name;

						string txt = "";
						string[] zeilen;
						if( fod.Text != null)
						{
							zeilen = fod.Text.Split('\n');
							for (int i = 0; i < zeilen.Length; i++)
							{
								// This strips the quotes and CR that UpdateReportObject adds. The
								// 11 characters removed are the trailing "'+ChrW(13)+" suffix.
								// Lines in some other formula syntax are shown as they are, minus
								// quotes at either end.
								string s = zeilen[i].Trim(this.trim);
								if( s.EndsWith("'+ChrW(13)+") )
									txt += s.Remove( s.Length-11, 11 );
								else txt += s;
								if (i + 1 < zeilen.Length) txt += "\r\n";
							}
						}
						this.textBox1.Text = txt;

						Font f = fro.Font;
						// The style buttons and the mask start from the object's font, so toggling
						// one button keeps the other styles.
						this.fontStyle = (byte)f.Style;
						this.tbbBold.Pushed = f.Bold;
						this.tbbItalic.Pushed = f.Italic;
						this.tbbUnderline.Pushed = f.Underline;
						this.tbbStrikeout.Pushed = f.Strikeout;
						ColorButton_SetColor( fro.Color );
					}
					break;
				case ReportObjectKind.TextObject:
					ZweiteSeiteSetzen(this.tpText);
					this.textBox1.Tag = name;
					// Shows the cached text from slTexte, which Bearbeiten filled from the
					// database and Neu from the file.
					this.textBox1.Text = (string)slTexte[name];

					TextObject tro = this._ro as TextObject;
					Font f1 = tro.Font;
					this.fontStyle = (byte)f1.Style;
					this.tbbBold.Pushed = f1.Bold;
					this.tbbItalic.Pushed = f1.Italic;
					this.tbbUnderline.Pushed = f1.Underline;
					this.tbbStrikeout.Pushed = f1.Strikeout;
					ColorButton_SetColor( tro.Color );

					break;
				case ReportObjectKind.PictureObject:
					// Only picture objects whose name contains BILD get the picture page and a
					// blob from the database.
					if( name.IndexOf("BILD") >-1 )
					{
						ZweiteSeiteSetzen(this.tpPicture);
						if( zdt_obj.Locate( "aName",name ))
						{
							try{pictureHolder1.ImageData = zdt_obj.GetArray( "blobDaten" );}
				            			catch{pictureHolder1.ImageData = null;}
				        		}
				    	}
				    	break;
				case ReportObjectKind.BoxObject:
				case ReportObjectKind.LineObject:
 					ZweiteSeiteSetzen(this.tpDrwObj);
					break;

				// Other kinds have no second page, so it is removed.
				default:
					if( this.tabControl1.TabPages.Count == 2 )
						this.tabControl1.TabPages.RemoveAt(1);
					break;
			}
			// Example: if the Text page was selected (index 1) and the next object is a plain
			// field with one page, the index is not applied and Allgemein stays shown.
			if( tpidx < this.tabControl1.TabPages.Count )
				this.tabControl1.SelectedIndex = tpidx;
		}

		private void toolBar1_ButtonDropDown(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// The flyout is placed below the border button only when it opens. A second drop-down
			// just hides it.
			if( !this.tbBorder.Visible )
			{
				this.tbBorder.Left = this.tbbBorder.Rectangle.Left;
				this.tbBorder.Top = this.tbbBorder.Rectangle.Bottom + 4;
			}
			this.tbBorder.Visible = ! this.tbBorder.Visible;
		}

		/// <summary>
		/// Throws when no object is selected. Any other line style the object had becomes
		/// SingleLine or NoLine.
		/// </summary>
		private void UpdateBorderStyle()
		{
			Border b = this._ro.Border;
			b.TopLineStyle = tbbBrdTop.Pushed ? LineStyle.SingleLine : LineStyle.NoLine ;
			b.LeftLineStyle = tbbBrdLeft.Pushed ? LineStyle.SingleLine : LineStyle.NoLine ;
			b.RightLineStyle = tbbBrdRight.Pushed ? LineStyle.SingleLine : LineStyle.NoLine ;
			b.BottomLineStyle = tbbBrdBottom.Pushed ? LineStyle.SingleLine : LineStyle.NoLine ;
		}

		private void tbBorder_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// All cases apply UpdateBorderStyle, which needs a selected object. With _ro null it
			// throws.
			tbBorder.Visible = false;
			string tag = e.Button.Tag.ToString();
			// N clears all sides. F copies the full button's new state to all four sides. A side
			// button only recomputes whether all four are set.
			if( tag == "N" )
			{
				tbbBrdTop.Pushed = false;
				tbbBrdFull.Pushed = false;
				tbbBrdLeft.Pushed = false;
				tbbBrdRight.Pushed = false;
				tbbBrdBottom.Pushed = false;
			}
			else if( tag == "F" )
			{
				bool p = this.tbbBrdFull.Pushed;
				tbbBrdTop.Pushed = p;
				tbbBrdLeft.Pushed = p;
				tbbBrdRight.Pushed = p;
				tbbBrdBottom.Pushed = p;
			}
			else {  tbbBrdFull.Pushed = tbbBrdLeft.Pushed & tbbBrdRight.Pushed & tbbBrdTop.Pushed & tbbBrdBottom.Pushed; }

			tbbBorder.Pushed = tbbBrdFull.Pushed | tbbBrdLeft.Pushed | tbbBrdRight.Pushed | tbbBrdTop.Pushed | tbbBrdBottom.Pushed;
			UpdateBorderStyle();
		}

		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// A click on the main border button switches all four sides on or off together,
			// depending on its previous state.
			if( e.Button == this.tbbBorder )
			{
				tbBorder.Visible = false;
				if (tbbBorder.Pushed)
				{
					tbbBorder.Pushed = false;
					tbbBrdTop.Pushed = false;
					tbbBrdFull.Pushed = false;
					tbbBrdLeft.Pushed = false;
					tbbBrdRight.Pushed = false;
					tbbBrdBottom.Pushed = false;
				}
				else
				{
					tbbBorder.Pushed = true;
					tbbBrdTop.Pushed = true;
					tbbBrdFull.Pushed = true;
					tbbBrdLeft.Pushed = true;
					tbbBrdRight.Pushed = true;
					tbbBrdBottom.Pushed = true;
				}
				UpdateBorderStyle();
                		return;
           		}

			// FontStyles:
			if( e.Button == this.tbbBold || e.Button == this.tbbItalic || e.Button == this.tbbUnderline || e.Button == this.tbbStrikeout)
			{
				byte val = Convert.ToByte(e.Button.Tag);
				// fontStyle is a byte mask whose bits are the button tags 1, 2, 4 and 8. These are
				// also the values of the matching FontStyle flags, so the mask is cast directly.
				if( e.Button.Pushed ) fontStyle |= val;
				else fontStyle &= (byte)~val;

				// Example: with fontStyle 1 (bold), pushing italic gives 1|2 = 3, and releasing
				// bold afterwards gives 2. The toolBarButton7 to toolBarButton1 buttons have no
				// effect in this handler.
				if( this._ro != null )
				{
					if( this._ro.Kind == ReportObjectKind.TextObject )
					{
						TextObject to = (TextObject)this._ro;
						// A new Font is built from the current name and point size with only the
						// style changed.
						to.ApplyFont( new Font(to.Font.Name, to.Font.SizeInPoints, (FontStyle)fontStyle));
					}
					else if( this._ro.Kind == ReportObjectKind.FieldObject )
					{
						FieldObject fo = (FieldObject)this._ro;
						fo.ApplyFont( new Font(fo.Font.Name, fo.Font.SizeInPoints, (FontStyle)fontStyle));
					}
				}
			}
		}

		/// <summary>
		/// Collects, by form code, the embedded subreports that contain a FORMCODE text object. Any
		/// exception ends the scan and returns what was found so far.
		/// </summary>
		private SortedList ScanReport( ReportDocument docu )
		{
			string formcode;
			string formcodekatalog = "";

			SortedList ret = new SortedList();

			try
			{
				foreach( ReportObject roi in docu.ReportDefinition.ReportObjects )
				{
					if( roi is SubreportObject )
					{
						SubreportObject soo = (SubreportObject) roi;
						// Each subreport is opened by name and searched for its first FORMCODE
						// text object. The break stops at the first one found.
						ReportDocument ssrpt = soo.OpenSubreport( soo.SubreportName );
						foreach( ReportObject roii in ssrpt.ReportDefinition.ReportObjects)
						{
							string name = roii.Name.ToUpper();
							if( roii is TextObject && name == "FORMCODE" )
							{
								// Pipes are removed because the catalog written to the trace uses
								// '|' as separator. A repeated form code throws in SortedList.Add,
								// which ends the scan.
								formcode = (((TextObject)roii).Text.Split(' '))[0].Replace("|","");
								formcodekatalog += formcode.Trim() + "|";
								ret.Add( formcode, ssrpt);
								break;
							}
						}
					}
				}
			}
			catch( Exception e )
			{
				string s = e.Message;
			}
			Trace.WriteLine( formcodekatalog.TrimEnd('|'), "ScanRpt" );
			return ret;
		}

		/// <summary>
		/// Serializes the current object's geometry and formatting into the zdt_obj row the table
		/// is positioned on, so the caller must Locate or AddRow first. Layout of blobFormat: Top,
		/// Left, Width, Height as 4-byte ints, one format byte, background and border colour as
		/// ARGB ints, then a drop-shadow byte and four line-style bytes in the order bottom, right,
		/// left, top, followed by a kind-specific tail. Any reader must consume the fields in
		/// exactly this order.
		/// </summary>
		private void WriteROFormat( ReportObject ro, object obj )
		{
			// The kind is stored in its own column as a signed byte, next to the serialized
			// format.
			zdt_obj["ROKind"] = (sbyte)ro.Kind;

			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			// Ints are written with BitConverter in the machine byte order. Example: the common
			// part is 16 + 1 + 4 + 4 + 1 + 4 = 30 bytes before the kind-specific tail.
			ms.Write( BitConverter.GetBytes(ro.Top), 0, 4);
			ms.Write( BitConverter.GetBytes(ro.Left), 0, 4);
			ms.Write( BitConverter.GetBytes(ro.Width), 0, 4);
			ms.Write( BitConverter.GetBytes(ro.Height), 0, 4);

			CrystalDecisions.CrystalReports.Engine.ObjectFormat of = ro.ObjectFormat;
			// The flags sit in the high nibble (0x10 CanGrow, 0x20 Suppress, 0x40 KeepTogether,
			// 0x80 CloseAtPageBreak) and the alignment index sits in the low nibble. Example:
			// CanGrow plus Suppress with alignment 3 gives 0x10|0x20|3 = 0x33. An alignment value
			// of 16 or more would run into the flag bits.
			int objectFormat = (of.EnableCanGrow ?0x10 : 0x00) |
				(of.EnableSuppress ?0x20 : 0x00) |
				(of.EnableKeepTogether ?0x40 : 0x00) |
				(of.EnableCloseAtPageBreak ?0x80 : 0x00) |
				(((int)of.HorizontalAlignment));
			ms.WriteByte( (byte)objectFormat );

			Border b = ro.Border;
			ms.Write( BitConverter.GetBytes(b.BackgroundColor.ToArgb()), 0, 4 );
			ms.Write( BitConverter.GetBytes(b.BorderColor.ToArgb()), 0, 4 );
			ms.WriteByte( b.HasDropShadow ? (byte)1:(byte)0 );
			ms.WriteByte( (byte)b.BottomLineStyle );
			ms.WriteByte( (byte)b.RightLineStyle  );
			ms.WriteByte( (byte)b.LeftLineStyle   );
			ms.WriteByte( (byte)b.TopLineStyle    );

			switch( ro.Kind )
			{
				case ReportObjectKind.BoxObject:
					BoxObject boxObj = (BoxObject)ro;
					// CornerEllipseHeight is read through the non-public implementation property
					// that the static constructor finds by reflection. If that lookup found
					// nothing, piBoxObj is null and this line throws.
					CrystalDecisions.ReportAppServer.ReportDefModel.ISCRBoxObject boxObjImpl = (CrystalDecisions.ReportAppServer.ReportDefModel.ISCRBoxObject) Formulartor.piBoxObj.GetValue( boxObj, null );
					ms.Write( BitConverter.GetBytes(boxObjImpl.CornerEllipseHeight), 0, 4);
					ms.Write( BitConverter.GetBytes(boxObj.FillColor.ToArgb()), 0, 4);
					ms.Write( BitConverter.GetBytes(boxObj.LineColor.ToArgb()), 0, 4);
					ms.Write( BitConverter.GetBytes(boxObj.LineThickness), 0, 4);
					ms.WriteByte( (byte) boxObj.LineStyle );
					break;
				case ReportObjectKind.LineObject:
					LineObject lineObj = (LineObject)ro;
					ms.Write( BitConverter.GetBytes(lineObj.LineColor.ToArgb()), 0, 4);
					ms.Write( BitConverter.GetBytes(lineObj.LineThickness), 0, 4);
					ms.WriteByte( (byte) lineObj.LineStyle );
					break;
				case ReportObjectKind.TextObject:
					TextObject textObj = (TextObject)ro;
					ms.Write( BitConverter.GetBytes(textObj.Color.ToArgb()), 0, 4);
					// With obj null the text comes from the object. Otherwise it comes from the
					// passed string, which is the box text in UpdateRO_ZDT.
					if( obj == null)
						zdt_obj[ "blobDaten"] = System.Text.Encoding.UTF8.GetBytes(textObj.Text);
					else zdt_obj[ "blobDaten"] = System.Text.Encoding.UTF8.GetBytes((string)obj);

					Font ft = textObj.Font;
					System.Text.Encoding enc = System.Text.Encoding.Default;
					// The font name is written with a one-byte length prefix in the system default
					// encoding, so a name longer than 255 bytes would give a wrong length byte.
					int len = enc.GetByteCount( ft.Name );
					ms.WriteByte( (byte)len );
					ms.Write( enc.GetBytes(ft.Name), 0, len );
					// The point size is stored as an int scaled by 1000 to keep three decimals.
					// Example: 10.5 pt is stored as 10500.
					ms.Write( BitConverter.GetBytes(Convert.ToInt32( ft.SizeInPoints * 1000 )), 0, 4 );
					ms.WriteByte( (byte) ft.Style );
					break;
				case ReportObjectKind.FieldObject:
					FieldObject fieldObj = (FieldObject)ro;
					ms.Write( BitConverter.GetBytes(fieldObj.Color.ToArgb()), 0, 4);
					// With obj null and a field that is not backed by a formula, blobDaten is left
					// as it was.
					if( obj == null)
					{
						CrystalDecisions.CrystalReports.Engine.FormulaFieldDefinition fod = fieldObj.DataSource as CrystalDecisions.CrystalReports.Engine.FormulaFieldDefinition;
						if (fod != null)
						{
							if( fod.Text != null )
								zdt_obj[ "blobDaten"] = System.Text.Encoding.UTF8.GetBytes(fod.Text);
							else zdt_obj[ "blobDaten" ] = "";
						}
					}
					else zdt_obj[ "blobDaten"] = System.Text.Encoding.UTF8.GetBytes((string)obj);

					Font ft2 = fieldObj.Font;
					System.Text.Encoding enc2 = System.Text.Encoding.Default;
					int len2 = enc2.GetByteCount( ft2.Name );
					ms.WriteByte( (byte)len2 );
					ms.Write( enc2.GetBytes(ft2.Name), 0, len2 );
					ms.Write( BitConverter.GetBytes(Convert.ToInt32( ft2.SizeInPoints * 1000 )), 0, 4 );
					ms.WriteByte( (byte) ft2.Style );
					break;
			}

			zdt_obj[ "blobFormat"] = ms.ToArray();
			ms.Close();
		}

		/// <summary>
		/// Rebuilds zdt_obj for the current subreport: it adds a row for each report object that
		/// has none and rewrites the format of every object. The ID is 0 when zdt_sr has no row.
		/// </summary>
		internal void ScanSubreport()
		{
			int subrptid;

			if( this.zdt_sr.RowCount == 0 )
				subrptid = 0;
			else subrptid = zdt_sr.GetInt32("SubRptID");

			zdt_obj = new FenvitoDataTable(dbConn, "formulartor_obj",
			        	"SELECT * FROM formulartor_obj WHERE SubRptID=" + subrptid, null, "ObjectID");
			zdt_obj.AutoInc = true;

			// Locate positions zdt_obj on the matching row, or AddRow makes the new row current,
			// so WriteROFormat writes into the right row.
			foreach( ReportObject ro in this.doc_sr.ReportDefinition.ReportObjects )
			{
				string name = ro.Name.ToUpper();
                		if( !this.zdt_obj.Locate("aName", name ) )
				{
					zdt_obj.AddRow();
					// ObjectID is set to DBNull so the auto-increment column assigns it on insert.
					zdt_obj[ "ObjectID" ] = DBNull.Value;
					zdt_obj[ "aName" ] = name;
				}

				WriteROFormat( ro, null );
			}

		}

		/// <summary>
		/// Repaints the inner 14x14 pixels of the dummy bitmap in the given colour and swaps it in
		/// as image 16, the image of the Farbe button. The image list must keep exactly 17 images
		/// for the index to stay right.
		/// </summary>
		private void ColorButton_SetColor( Color col )
		{
			Bitmap bmpClut = this.pbDummy.Image as Bitmap;
			// Only pixels 1 to 14 in each direction are painted, which keeps the outer one-pixel
			// frame of the 16x16 bitmap. The pbDummy image itself is changed.
			for( int row=1; row<15; row++)
			for( int col2=1; col2<15; col2++)
				bmpClut.SetPixel( col2, row, col );

			this.imageList1.Images.RemoveAt(16);
			this.imageList1.Images.Add( bmpClut );
			this.toolBar2.Invalidate();
		}

		/// <summary>
		/// Makes the palette behave like radio buttons. Each button Tag is an integer colour value
		/// passed to Color.FromArgb.
		/// </summary>
		private void toolBar3_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			foreach( ToolBarButton tbb in this.toolBar3.Buttons )
				if(tbb != e.Button)
					if( tbb.Pushed ) tbb.Pushed = false;

			if( e.Button.Pushed )
			{
				// Color.FromArgb(int) takes alpha from the top byte of the value. Wrapping it with
				// 255 makes the colour opaque whatever that byte holds.
				Color c = Color.FromArgb( 255, Color.FromArgb( Convert.ToInt32(e.Button.Tag) ) );
				this.ColorButton_SetColor(c);
			}
			// Choosing a palette colour only recolours the Farbe button and closes the panel.
			SetHook(false);
		}

		private void button5_Click(object sender, System.EventArgs e)
		{
			// The dialog's custom colours are loaded from the user's configuration and written
			// back after OK.
			this.colorDialog1.CustomColors = this.user.Konfig.Farbsatz;

			if( this.colorDialog1.ShowDialog() == DialogResult.OK)
			{
				foreach( ToolBarButton tbb in this.toolBar3.Buttons )
					if( tbb.Pushed ) tbb.Pushed = false;

				Color c = this.colorDialog1.Color;
				this.ColorButton_SetColor(c);
				this.user.Konfig.Farbsatz = this.colorDialog1.CustomColors;

				// The chosen colour is applied to the selected object only when it is a text
				// object.
				if( this._ro != null )
					if( this._ro.Kind == ReportObjectKind.TextObject)
						((TextObject)this._ro).Color = c;
			}
			SetHook(false);
		}

		/// <summary>
		/// A second drop-down while the panel is open closes it. Otherwise the panel opens
		/// right-aligned just under toolBar2.
		/// </summary>
		private void toolBar2_ButtonDropDown(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if( bHook1 )
			{
				SetHook(false);
				return;
			}

			// Example: with toolBar2 from x=232 to 305 and the panel 191 wide, the panel's left
			// edge is at 305 - 191 = 114.
			Rectangle r = this.toolBar2.Bounds;
			this.panel1.Left = r.Right - this.panel1.Width;
		       	this.panel1.Top  = r.Bottom;
			SetHook(true);
		}

		/// <summary>
		/// Watches child-window clicks through WM_PARENTNOTIFY and closes the colour panel when a
		/// click lands outside it. All exceptions are swallowed so that message handling never
		/// fails.
		/// </summary>
		[DebuggerStepThrough]
		protected override void WndProc(ref Message m)
		{
			try
			{
				// The base handler runs first, so normal processing happens before the panel
				// check.
				base.WndProc(ref m);
				if( m.Msg == WM_PARENTNOTIFY )
				{
					IntPtr i = m.WParam;
					if(i.ToInt32() == WM_LBUTTONDOWN)
					{
          						if( !bHook1) return;
						IntPtr i1 = m.LParam;
						// LParam packs the click position: the low 16 bits are x and the high 16
						// bits are y, in client coordinates.
						int x = i1.ToInt32() & 0xffff;
						int y = m.LParam.ToInt32() >>16;
						Point pt1 = this.PointToScreen( new Point(x,y) );
						if(this.panel1.Visible)
						{
							Point pt2 = this.panel1.PointToScreen( new Point(0,0) );
							// Both points are compared in screen coordinates. A click exactly on
							// the right or bottom edge counts as inside.
							if( pt1.X < pt2.X || pt1.Y < pt2.Y || pt1.X > pt2.X + this.panel1.Width || pt1.Y > pt2.Y + this.panel1.Height)
			    					this.panel1.Visible = false;
						}
					}
				}
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// The hook flag and the panel's visibility are always switched together.
		/// </summary>
		private void SetHook(bool Active)
		{
			if(Active)
			{
				this.bHook1 = true;
				this.panel1.Visible = true;
			}
			else
			{
				this.bHook1 = false;
				this.panel1.Visible = false;
			}
		}

		/// <summary>
		/// Draws a raised 3D frame: light lines on the top and left edges, and dark lines on the
		/// bottom and right edges, one pixel further in.
		/// </summary>
		[DebuggerStepThrough]
		private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// The check is on the form, not the panel. Nothing is drawn while the form has no
			// parent or is disabled.
			if(this.Parent == null || !this.Enabled) return;

			Graphics g = e.Graphics;
			int panelHB1 = this.panel1.Height - 1,
			panelWB1 = this.panel1.Width - 1;

			Point[] pnts = new Point[3];
			pnts[0] = new Point(panelWB1, 0);
			pnts[1] = new Point(0, 0);
			pnts[2] = new Point(0, panelHB1);
			g.DrawLines(SystemPens.ControlLightLight, pnts);
			pnts[0].Y = 1;
			pnts[1] = new Point(1, 1);
			pnts[2].X = 1;
			g.DrawLines(SystemPens.ControlLightLight, pnts);

			// Example: for the 191x77 panel the outer dark corner is at (190,76), and the inner
			// dark line runs at x=189 and y=75.
			pnts[0].Y = 0;
			// The post-decrement leaves the outer dark corner at the full size and moves the inner
			// dark line one pixel inside it.
			pnts[1] = new Point(panelWB1--, panelHB1--);
			pnts[2].X = 0;
			g.DrawLines(SystemPens.ControlDarkDark, pnts);
			pnts[0] = new Point(panelWB1, 1);
			pnts[1] = new Point(panelWB1, panelHB1);
			pnts[2] = new Point(1, panelHB1);
			g.DrawLines(SystemPens.ControlDark, pnts);
		}

		private void button4_Click(object sender, System.EventArgs e)
		{
			// The document is refreshed before the pending edits are written, and the controls are
			// then reloaded from the object.
			this.doc_sr.Refresh();
			UpdateRO_ZDT();
			UpdateControls();
		}

		private void pictureHolder1_ContentChanged(object sender, System.EventArgs e)
		{
			// The image is stored in the row of the selected object, found by the item text, which
			// is the upper-cased object name. The flag makes Speichern write the rows and refresh
			// the report.
			if( this.zdt_obj != null && lvDetails.SelectedItems != null && lvDetails.SelectedItems.Count > 0)
			{
				if(this.zdt_obj.Locate("aName", this.lvDetails.SelectedItems[0].Text))
				{
					this.zdt_obj[ "blobDaten"] = this.pictureHolder1.ImageData;
					bPictChanged = true;
				}
			}
		}

		private void btFullRefreshEx_Click(object sender, System.EventArgs e)
		{
			// Calls the kernel's full refresh with false. Nothing on this form changes.
			kernel.FullRefresh(false);
		}

		/// <summary>
		/// bUpdate blocks reloading while Neu changes the selection. In edit mode, switching is
		/// refused for a new entry or when the save prompt is declined.
		/// </summary>
		private void fenvitoListView1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// While Neu moves the selection, this handler returns at once.
			if(bUpdate) return;

			FenvitoListView zlv = formulartorSuchPanel1.fenvitoListView1;

			if(this.editiermodus)
			{
				if(this.bNeu || zlv.FocusedItem == null || !this.Speicherabfrage()) return;
			}

			if(zlv.SelectedItems.Count > 0)
			{
				Cursor = Cursors.WaitCursor;

				ListViewItem lvi = zlv.SelectedItems[0];

				// The entry's Tag holds the SubRptID. The load fills zdt_sr by reference and
				// replaces doc_sr, and mode 1 then allows editing, copying and deleting.
				doc_sr = kernel_sr.LoadFormularFromDB( ref zdt_sr, (int)lvi.Tag, true ).ReportDoc as ReportDocument;
				SwitchButtons(1);

				Cursor = Cursors.Default;
			}
			else
			{
				// With nothing selected the viewer is cleared and the Details tab is hidden again.
				crToolbar.Document = null;
				SwitchButtons(0);
				SwitchProtected(true);
			}
		}

		private void fenvitoListView1_ItemActivate(object sender, System.EventArgs e)
		{
			// Activating a search entry opens it for editing, just like the edit button.
			this.Bearbeiten();
		}

		/// <summary>
		/// The timer restores the zoom after loading, which resets it to 100. The 250 ms delay lets
		/// that reset happen first.
		/// </summary>
		private void ZoomTimer_Tick(object sender, System.EventArgs e)
		{
			this.ZoomTimer.Stop();

			// setzt letzten Zoomwert (wird im CR_Refresh auf 100 gesetzt):
			if( this.zoom != 100 )
				this.crToolbar.Zoom = this.zoom;
		}

		/// <summary>
		/// Start the timer only when a zoom other than 100 was saved. The tick then sets the zoom
		/// once and stops the timer.
		/// </summary>
		private void crToolbar_CR_Loaded(object sender, System.EventArgs e)
		{
			if( this.zoom != 100 )
				this.ZoomTimer.Start();
		}
	}
}
