/*
 * Shows a search panel of inspection plans beside a read-only tab page with the selected plan's
 * master data, its instructions and its short text, and hands editing to a separate
 * PrüfplanEditFormular. The constructor stores the window mode, builds the controls, creates the
 * transfer button and calls Init, which locks the group boxes, sets up the buttons for that mode,
 * hooks the search list's selection and activation events and loads the masks. Selecting a plan
 * builds a Prüfplan from the item's Tag, fills the masks and refreshes the buttons; closing an
 * edit form triggers Neuladen. In DialogÜberführung mode the instruction list's selection fills
 * aktAnweisungen or sets komplettÜberführen, and Überführen closes the dialog with OK so the
 * caller can read AktPrüfplan and AktAnweisungen.
 */
#region Namespace
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;
using CallaTia;
using Fenvito.Globalization;
#endregion

namespace QMModul.OBRAVO
{
    #region Class PrüfplanFormular
	/// <summary>
	/// Builds on FenvitoBaseForm and overrides its hooks (Neu, Bearbeiten, Löschen, MaskenLaden,
	/// UpdateButtons, Neuladen) to work on the plan that is currently selected.
	/// </summary>
	public class PrüfplanFormular : FenvitoBaseForm
	{
		#region Member
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabPage tabPage1;
        private FocusableGroupBox groupBox2;
        private PrüfanweisungListView lvPrüfanweisungen;
        private FocusableGroupBox groupBox1;
        private Benutzerverwaltung.UserPicker ucBearbeiter;
        private FenvitoLabel fenvitoLabel12;
        private FenvitoTextBox tbPpmRate;
        private FenvitoLabel fenvitoLabel11;
        private FenvitoTextBox tbVersion;
        private FenvitoLabel fenvitoLabel10;
        private FenvitoDatePicker zdtAngelegtAm;
        private FenvitoLabel fenvitoLabel6;
        private FenvitoComboBox cobStatus;
        private FenvitoLabel fenvitoLabel5;
        private FenvitoTextBox tbBezeichnung;
        private FenvitoTextBox tbNummer;
        private FenvitoLabel fenvitoLabel2;
        private FenvitoLabel fenvitoLabel1;
        private FenvitoTabControl tcPrüfplan;
        private FocusableGroupBox groupBox3;
        private MehrsprachenTextTab tabSprachenKurztext;
        private PrüfplanSuchPanel ucPrüfpläne;
        private FenvitoLabel fenvitoLabel3;
        private FenvitoDatePicker zdtGültigVon;
        private FenvitoDatePicker zdtGültigBis;
        private FenvitoLabel fenvitoLabel7;
        private ImageList imageList2;
        private FenvitoLabel fenvitoLabel4;
        /// <summary>
        /// Currently selected plan. It is null when nothing is selected, or when transfer mode
        /// rejected a plan that is not released; UpdateButtons, Datensatz and the edit methods all
        /// read it.
        /// </summary>
        private Prüfplan aktPrüfplan;
        /// <summary>
        /// Instructions handed to the caller. They are filled by the instruction list's selection
        /// handler, or by Überführen on a complete transfer.
        /// </summary>
        private List<Prüfanweisung> aktAnweisungen;
        /// <summary>
        /// Set once in the constructor. It decides which buttons Init shows and whether the
        /// instruction list's selection is tracked at all.
        /// </summary>
        private PlanFensterModus modus;
        /// <summary>
        /// Created in every mode, but only inserted into the toolbar in DialogÜberführung mode;
        /// UpdateButtons still sets its Enabled state in the other modes.
        /// </summary>
        private ToolBarButton buÜberführen;
        /// <summary>
        /// True means Überführen copies every instruction in the list. It becomes false as soon as
        /// one or more instructions are selected.
        /// </summary>
        private bool komplettÜberführen;
		#endregion

		#region Konstructor/Destructor
        /// <summary>
        /// Defaultkonstruktor des Prüfplanfensters.
        /// </summary>
        /// <param name="modus">Der modus, welcher vom Clientmodul genutzt wird.
        /// Normalerweise wird hier mit "Normal" gearbeitet, welches bedeutet, dass
        /// es sich um eine eigenständige Verwendung des Fensters handelt.</param>
        public PrüfplanFormular(PlanFensterModus modus)
            : base(LizenzTyp.WaWi_QMS,"")
		{
            // Must be stored before Init runs, because Init branches on the mode.
            this.modus = modus;
            InitializeComponent();
            // Created after InitializeComponent and before Init, because Init may insert it into
            // the toolbar and UpdateButtons sets its Enabled state.
            buÜberführen = new ToolBarButton(Sprachtools.Translate("Komplettüberführung"));
            Init();

		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
            }
			base.Dispose( disposing );
		}
		#endregion

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrüfplanFormular));
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox3 = new WindowsControlLibrary.FocusableGroupBox();
            this.tabSprachenKurztext = new WindowsControlLibrary.MehrsprachenTextTab();
            this.groupBox2 = new WindowsControlLibrary.FocusableGroupBox();
            this.groupBox1 = new WindowsControlLibrary.FocusableGroupBox();
            this.zdtGültigBis = new WindowsControlLibrary.FenvitoDatePicker();
            this.fenvitoLabel7 = new WindowsControlLibrary.FenvitoLabel();
            this.zdtGültigVon = new WindowsControlLibrary.FenvitoDatePicker();
            this.fenvitoLabel3 = new WindowsControlLibrary.FenvitoLabel();
            this.ucBearbeiter = new Benutzerverwaltung.UserPicker();
            this.fenvitoLabel12 = new WindowsControlLibrary.FenvitoLabel();
            this.tbPpmRate = new WindowsControlLibrary.FenvitoTextBox();
            this.fenvitoLabel11 = new WindowsControlLibrary.FenvitoLabel();
            this.tbVersion = new WindowsControlLibrary.FenvitoTextBox();
            this.fenvitoLabel10 = new WindowsControlLibrary.FenvitoLabel();
            this.zdtAngelegtAm = new WindowsControlLibrary.FenvitoDatePicker();
            this.fenvitoLabel6 = new WindowsControlLibrary.FenvitoLabel();
            this.cobStatus = new WindowsControlLibrary.FenvitoComboBox();
            this.fenvitoLabel5 = new WindowsControlLibrary.FenvitoLabel();
            this.tbBezeichnung = new WindowsControlLibrary.FenvitoTextBox();
            this.tbNummer = new WindowsControlLibrary.FenvitoTextBox();
            this.fenvitoLabel2 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
            this.tcPrüfplan = new WindowsControlLibrary.FenvitoTabControl();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.fenvitoLabel4 = new WindowsControlLibrary.FenvitoLabel();
            this.lvPrüfanweisungen = new QMModul.OBRAVO.PrüfanweisungListView();
            this.ucPrüfpläne = new QMModul.OBRAVO.PrüfplanSuchPanel();
            this.tabPage1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tcPrüfplan.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "Info2.gif");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "Historie.gif");
            this.imageList.Images.SetKeyName(19, "reload.gif");
            this.imageList.Images.SetKeyName(20, "lkw2.gif");
            // 
            // toolBar
            // 
            this.toolBar.Size = new System.Drawing.Size(964, 42);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buAbbrechen.Location = new System.Drawing.Point(276, 601);
            // 
            // buOK
            // 
            this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buOK.Location = new System.Drawing.Point(198, 601);
            // 
            // buErweitern
            // 
            this.buErweitern.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buErweitern.Location = new System.Drawing.Point(356, 601);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox3);
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Location = new System.Drawing.Point(4, 24);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(560, 552);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Prüfplan";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.tabSprachenKurztext);
            this.groupBox3.Location = new System.Drawing.Point(4, 398);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(554, 138);
            this.groupBox3.TabIndex = 14;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Kurztext";
            // 
            // tabSprachenKurztext
            // 
            this.tabSprachenKurztext.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabSprachenKurztext.ControlGuid = new System.Guid("09409dc3-19f7-430f-863a-f90050adfdba");
            this.tabSprachenKurztext.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabSprachenKurztext.ItemSize = new System.Drawing.Size(52, 18);
            this.tabSprachenKurztext.Location = new System.Drawing.Point(3, 17);
            this.tabSprachenKurztext.MehrsprachenText = null;
            this.tabSprachenKurztext.Name = "tabSprachenKurztext";
            this.tabSprachenKurztext.Protected = true;
            this.tabSprachenKurztext.SelectedIndex = 0;
            this.tabSprachenKurztext.Size = new System.Drawing.Size(548, 118);
            this.tabSprachenKurztext.TabIndex = 5;
            this.tabSprachenKurztext.Text = "MehrsprachenTextTab";
            this.tabSprachenKurztext.User = null;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.lvPrüfanweisungen);
            this.groupBox2.Location = new System.Drawing.Point(4, 134);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(554, 263);
            this.groupBox2.TabIndex = 12;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Prüfanweisungen";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.zdtGültigBis);
            this.groupBox1.Controls.Add(this.fenvitoLabel7);
            this.groupBox1.Controls.Add(this.zdtGültigVon);
            this.groupBox1.Controls.Add(this.fenvitoLabel3);
            this.groupBox1.Controls.Add(this.ucBearbeiter);
            this.groupBox1.Controls.Add(this.fenvitoLabel12);
            this.groupBox1.Controls.Add(this.tbPpmRate);
            this.groupBox1.Controls.Add(this.fenvitoLabel11);
            this.groupBox1.Controls.Add(this.tbVersion);
            this.groupBox1.Controls.Add(this.fenvitoLabel10);
            this.groupBox1.Controls.Add(this.zdtAngelegtAm);
            this.groupBox1.Controls.Add(this.fenvitoLabel6);
            this.groupBox1.Controls.Add(this.cobStatus);
            this.groupBox1.Controls.Add(this.fenvitoLabel5);
            this.groupBox1.Controls.Add(this.tbBezeichnung);
            this.groupBox1.Controls.Add(this.tbNummer);
            this.groupBox1.Controls.Add(this.fenvitoLabel2);
            this.groupBox1.Controls.Add(this.fenvitoLabel1);
            this.groupBox1.Location = new System.Drawing.Point(4, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(554, 134);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Stammdaten";
            // 
            // zdtGültigBis
            // 
            this.zdtGültigBis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zdtGültigBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.zdtGültigBis.Location = new System.Drawing.Point(450, 104);
            this.zdtGültigBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.zdtGültigBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.zdtGültigBis.Name = "zdtGültigBis";
            this.zdtGültigBis.Size = new System.Drawing.Size(86, 21);
            this.zdtGültigBis.TabIndex = 10;
            // 
            // fenvitoLabel7
            // 
            this.fenvitoLabel7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fenvitoLabel7.Location = new System.Drawing.Point(348, 104);
            this.fenvitoLabel7.Name = "fenvitoLabel7";
            this.fenvitoLabel7.Size = new System.Drawing.Size(57, 21);
            this.fenvitoLabel7.TabIndex = 39;
            this.fenvitoLabel7.Text = "gültig bis";
            this.fenvitoLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zdtGültigVon
            // 
            this.zdtGültigVon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zdtGültigVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.zdtGültigVon.Location = new System.Drawing.Point(450, 76);
            this.zdtGültigVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.zdtGültigVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.zdtGültigVon.Name = "zdtGültigVon";
            this.zdtGültigVon.Size = new System.Drawing.Size(86, 21);
            this.zdtGültigVon.TabIndex = 9;
            // 
            // fenvitoLabel3
            // 
            this.fenvitoLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fenvitoLabel3.Location = new System.Drawing.Point(348, 76);
            this.fenvitoLabel3.Name = "fenvitoLabel3";
            this.fenvitoLabel3.Size = new System.Drawing.Size(59, 21);
            this.fenvitoLabel3.TabIndex = 29;
            this.fenvitoLabel3.Text = "gültig von";
            this.fenvitoLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucBearbeiter
            // 
            this.ucBearbeiter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ucBearbeiter.Location = new System.Drawing.Point(100, 76);
            this.ucBearbeiter.Name = "ucBearbeiter";
            this.ucBearbeiter.Size = new System.Drawing.Size(242, 21);
            this.ucBearbeiter.TabIndex = 5;
            // 
            // fenvitoLabel12
            // 
            this.fenvitoLabel12.Location = new System.Drawing.Point(8, 76);
            this.fenvitoLabel12.Name = "fenvitoLabel12";
            this.fenvitoLabel12.Size = new System.Drawing.Size(64, 21);
            this.fenvitoLabel12.TabIndex = 22;
            this.fenvitoLabel12.Text = "Bearbeiter";
            this.fenvitoLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbPpmRate
            // 
            this.tbPpmRate.Location = new System.Drawing.Point(100, 104);
            this.tbPpmRate.Name = "tbPpmRate";
            this.tbPpmRate.Size = new System.Drawing.Size(50, 21);
            this.tbPpmRate.TabIndex = 6;
            this.toolTip.SetToolTip(this.tbPpmRate, "Gibt an, wieviele Teile von 1 Mio. Teilen fehlerhaft sein dürfen.");
            // 
            // fenvitoLabel11
            // 
            this.fenvitoLabel11.Location = new System.Drawing.Point(8, 104);
            this.fenvitoLabel11.Name = "fenvitoLabel11";
            this.fenvitoLabel11.Size = new System.Drawing.Size(83, 21);
            this.fenvitoLabel11.TabIndex = 20;
            this.fenvitoLabel11.Text = "zul. ppm-Rate";
            this.fenvitoLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbVersion
            // 
            this.tbVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbVersion.BackColor = System.Drawing.Color.Beige;
            this.tbVersion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbVersion.Location = new System.Drawing.Point(286, 104);
            this.tbVersion.Name = "tbVersion";
            this.tbVersion.Protected = true;
            this.tbVersion.ReadOnly = true;
            this.tbVersion.Size = new System.Drawing.Size(56, 21);
            this.tbVersion.TabIndex = 11;
            this.tbVersion.TabStop = false;
            // 
            // fenvitoLabel10
            // 
            this.fenvitoLabel10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fenvitoLabel10.Location = new System.Drawing.Point(231, 104);
            this.fenvitoLabel10.Name = "fenvitoLabel10";
            this.fenvitoLabel10.Size = new System.Drawing.Size(49, 21);
            this.fenvitoLabel10.TabIndex = 17;
            this.fenvitoLabel10.Text = "Version";
            this.fenvitoLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zdtAngelegtAm
            // 
            this.zdtAngelegtAm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zdtAngelegtAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.zdtAngelegtAm.Location = new System.Drawing.Point(450, 48);
            this.zdtAngelegtAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.zdtAngelegtAm.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.zdtAngelegtAm.Name = "zdtAngelegtAm";
            this.zdtAngelegtAm.Protected = true;
            this.zdtAngelegtAm.Size = new System.Drawing.Size(86, 21);
            this.zdtAngelegtAm.TabIndex = 8;
            this.zdtAngelegtAm.TabStop = false;
            // 
            // fenvitoLabel6
            // 
            this.fenvitoLabel6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fenvitoLabel6.Location = new System.Drawing.Point(348, 48);
            this.fenvitoLabel6.Name = "fenvitoLabel6";
            this.fenvitoLabel6.Size = new System.Drawing.Size(76, 15);
            this.fenvitoLabel6.TabIndex = 10;
            this.fenvitoLabel6.Text = "angelegt am";
            this.fenvitoLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobStatus
            // 
            this.cobStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cobStatus.FormattingEnabled = true;
            this.cobStatus.Location = new System.Drawing.Point(427, 20);
            this.cobStatus.Name = "cobStatus";
            this.cobStatus.Size = new System.Drawing.Size(109, 23);
            this.cobStatus.TabIndex = 7;
            // 
            // fenvitoLabel5
            // 
            this.fenvitoLabel5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fenvitoLabel5.Location = new System.Drawing.Point(348, 20);
            this.fenvitoLabel5.Name = "fenvitoLabel5";
            this.fenvitoLabel5.Size = new System.Drawing.Size(42, 21);
            this.fenvitoLabel5.TabIndex = 8;
            this.fenvitoLabel5.Text = "Status";
            this.fenvitoLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBezeichnung.Location = new System.Drawing.Point(100, 48);
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Size = new System.Drawing.Size(242, 21);
            this.tbBezeichnung.TabIndex = 4;
            // 
            // tbNummer
            // 
            this.tbNummer.Location = new System.Drawing.Point(100, 20);
            this.tbNummer.Name = "tbNummer";
            this.tbNummer.Size = new System.Drawing.Size(50, 21);
            this.tbNummer.TabIndex = 3;
            // 
            // fenvitoLabel2
            // 
            this.fenvitoLabel2.Location = new System.Drawing.Point(8, 48);
            this.fenvitoLabel2.Name = "fenvitoLabel2";
            this.fenvitoLabel2.Size = new System.Drawing.Size(78, 21);
            this.fenvitoLabel2.TabIndex = 1;
            this.fenvitoLabel2.Text = "Bezeichnung";
            this.fenvitoLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel1
            // 
            this.fenvitoLabel1.Location = new System.Drawing.Point(8, 20);
            this.fenvitoLabel1.Name = "fenvitoLabel1";
            this.fenvitoLabel1.Size = new System.Drawing.Size(56, 21);
            this.fenvitoLabel1.TabIndex = 0;
            this.fenvitoLabel1.Text = "Nummer";
            this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tcPrüfplan
            // 
            this.tcPrüfplan.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tcPrüfplan.ControlGuid = new System.Guid("81f8dd4e-de00-4862-bea6-0cfb53dcadcf");
            this.tcPrüfplan.Controls.Add(this.tabPage1);
            this.tcPrüfplan.Location = new System.Drawing.Point(396, 48);
            this.tcPrüfplan.Name = "tcPrüfplan";
            this.tcPrüfplan.SelectedIndex = 0;
            this.tcPrüfplan.Size = new System.Drawing.Size(568, 580);
            this.tcPrüfplan.TabIndex = 1;
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "");
            this.imageList2.Images.SetKeyName(1, "");
            // 
            // fenvitoLabel4
            // 
            this.fenvitoLabel4.AutoSize = true;
            this.fenvitoLabel4.Location = new System.Drawing.Point(12, 116);
            this.fenvitoLabel4.Name = "fenvitoLabel4";
            this.fenvitoLabel4.Size = new System.Drawing.Size(82, 15);
            this.fenvitoLabel4.TabIndex = 49;
            this.fenvitoLabel4.Text = "Datensätze: 0";
            this.fenvitoLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lvPrüfanweisungen
            // 
            this.lvPrüfanweisungen.AllowColumnReorder = true;
            this.lvPrüfanweisungen.AllowDrop = true;
            this.lvPrüfanweisungen.BackColor = System.Drawing.SystemColors.Window;
            this.lvPrüfanweisungen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPrüfanweisungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPrüfanweisungen.FullRowSelect = true;
            this.lvPrüfanweisungen.GridLines = true;
            this.lvPrüfanweisungen.HideSelection = false;
            this.lvPrüfanweisungen.Location = new System.Drawing.Point(3, 17);
            this.lvPrüfanweisungen.MultiSelect = true;
            this.lvPrüfanweisungen.Name = "lvPrüfanweisungen";
            this.lvPrüfanweisungen.Protected = false;
            this.lvPrüfanweisungen.Size = new System.Drawing.Size(548, 243);
            this.lvPrüfanweisungen.TabIndex = 13;
            this.lvPrüfanweisungen.TabStop = false;
            this.lvPrüfanweisungen.UseCompatibleStateImageBehavior = false;
            this.lvPrüfanweisungen.View = System.Windows.Forms.View.Details;
            this.lvPrüfanweisungen.Leave += new System.EventHandler(this.lvPrüfanweisungen_Leave);
            this.lvPrüfanweisungen.SelectedIndexChanged += new System.EventHandler(this.lvPrüfanweisungen_SelectedIndexChanged);
            // 
            // ucPrüfpläne
            // 
            this.ucPrüfpläne.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.ucPrüfpläne.AutomatischeSuche = true;
            this.ucPrüfpläne.Location = new System.Drawing.Point(0, 48);
            this.ucPrüfpläne.Name = "ucPrüfpläne";
            this.ucPrüfpläne.ProtectedSperre = true;
            this.ucPrüfpläne.Size = new System.Drawing.Size(394, 544);
            this.ucPrüfpläne.SucheBeimStart = true;
            this.ucPrüfpläne.TabIndex = 0;
            // 
            // PrüfplanFormular
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(964, 630);
            this.Controls.Add(this.tcPrüfplan);
            this.Controls.Add(this.ucPrüfpläne);
            this.Controls.Add(this.fenvitoLabel4);
            this.Name = "PrüfplanFormular";
            this.Text = "Prüfpläne";
            this.Controls.SetChildIndex(this.fenvitoLabel4, 0);
            this.Controls.SetChildIndex(this.ucPrüfpläne, 0);
            this.Controls.SetChildIndex(this.tcPrüfplan, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.tabPage1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tcPrüfplan.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        #endregion

        #region Methods
        /// <summary>
        /// Initialisiert die Form und die Menueinträge.
        /// </summary>
        private void Init()
        {
            InitFenvitoBaseClass(ucPrüfpläne, tcPrüfplan, false);

            // All three groups start non-editable. This window only displays a plan; changes are
            // made in PrüfplanEditFormular.
            SetEditable(groupBox1, false);
            SetEditable(groupBox2, false);
            SetEditable(groupBox3, false);

            buÄnderungen.Visible = true;

            // Created once and later only cleared and refilled, so a caller holding AktAnweisungen
            // keeps seeing the same list instance.
            aktAnweisungen = new List<Prüfanweisung>();

            // Vorauswahl setzen, Suche beginnen und Fokus setzen.

            ucPrüfpläne.VorauswahlSetzen(null);
            // Runs the search right away so the plan list is filled before the user types
            // anything.
            ucPrüfpläne.SucheBeginnen();
            ucPrüfpläne.SuchfeldFokussieren();

            // In Dialog mode the OK, Abbrechen and Erweitern buttons appear at y=601. The panel is
            // shortened by 32 pixels, from 544 to 512, so its bottom edge moves from 592 to 560
            // and stays clear of them.
            if (modus == PlanFensterModus.Dialog)
            {
                buOK.Visible = true;
                buAbbrechen.Visible = true;
                buErweitern.Visible = true;
                ucPrüfpläne.Size = new Size(ucPrüfpläne.Size.Width, ucPrüfpläne.Size.Height - 32);
            }
            else if (modus == PlanFensterModus.DialogÜberführung)
            {
                // Nothing can be selected in the instruction list yet, so this starts out true: a
                // transfer without any selection copies the whole plan.
                this.komplettÜberführen = lvPrüfanweisungen.SelectedItems.Count == 0;
                lvPrüfanweisungen.Protected = false;
                // Transfer mode only picks data, so new, edit and delete are hidden. The transfer
                // button is inserted at index 1, right after the first toolbar button.
                this.buNeu.Visible = false;
                this.buBearbeiten.Visible = false;
                this.buLöschen.Visible = false;
                // AddImageToImageList returns the index the image received in the toolbar's image
                // list, and the button uses that index.
                buÜberführen.ImageIndex = this.AddImageToImageList(imageList2.Images[0]);
                this.toolBar.Buttons.Insert(1, buÜberführen);
            }
            else
            {
                // In standalone use the buttons that return a dialog result have no purpose, so
                // they are hidden.
                buAbbrechen.Visible = false;
                buOK.Visible = false;
                buErweitern.Visible = false;
            }

            // Save and discard are removed because this window never saves anything;
            // Speicherabfrage follows the same rule.
            toolBar.Buttons.Remove(buSpeichern);
            toolBar.Buttons.Remove(buVerwerfen);

            aktPrüfplan = null;
            
            // Status Values mit Enum füllen
            cobStatus.Items.AddRange(Enum.GetNames(typeof(PrüfplanStatus)));

            ((ListView)ucPrüfpläne.ActiveListView).SelectedIndexChanged += new EventHandler(this.PrüfplanListView_SelectedIndexChanged);
            ((ListView)ucPrüfpläne.ActiveListView).ItemActivate += new EventHandler(this.PrüfplanListView_ItemActivate);

            // aktPrüfplan is still null here, so MaskenLaden changes nothing, and UpdateButtons
            // leaves only Neu enabled.
            MaskenLaden();
            UpdateButtons();
        }
        /// <summary>
        /// Eventhandler der für das Reagieren auf die Events des ListView verantwortlich ist.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PrüfplanListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Resets the caption on every plan change, because the instruction list's handler may
            // have changed it to a per-position text.
            buÜberführen.Text = Sprachtools.Translate("Komplettüberführung");
            if (ucPrüfpläne.ActiveListView.SelectedItems.Count > 0)
            {
                // The Tag of each search list item holds the plan's id as an int, and a new
                // Prüfplan is built from that id.
                aktPrüfplan = new Prüfplan((int)ucPrüfpläne.ActiveListView.SelectedItems[0].Tag);
                // In transfer mode a plan that is not released is reported and the handler returns
                // early: aktPrüfplan is dropped and the buttons are updated, while the masks and
                // the menu entry keep their previous state.
                if (this.modus == PlanFensterModus.DialogÜberführung && this.aktPrüfplan.Status != PrüfplanStatus.Freigegeben)
                {
                    MessageBox.Show(Sprachtools.Translate("Der ausgwewählte Prüfplan ist nicht zur Verwendung freigegeben!"),
                                        Sprachtools.Translate("Achtung!"),
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Asterisk);
                    aktPrüfplan = null;
                    UpdateButtons();
                    return;
                }
                // The first entry of the Änderungen dropdown is enabled only while a plan is
                // selected.
                buÄnderungen.DropDownMenu.MenuItems[0].Enabled = true;
                MaskenLaden();
            }
            else
            {
                aktPrüfplan = null;
                // Also deselects the focused item, so the list and aktPrüfplan both show that no
                // plan is selected.
                if (ucPrüfpläne.ActiveListView.FocusedItem != null)
                {
                    ucPrüfpläne.ActiveListView.FocusedItem.Selected = false;
                }
                buÄnderungen.DropDownMenu.MenuItems[0].Enabled = false;
                // LeereMaskeLaden empties the tab page; the status combo box is cleared on its own
                // because it holds the enum names.
                LeereMaskeLaden(tcPrüfplan);
                cobStatus.SelectedItem = null;
            }
            UpdateButtons();
        }
        /// <summary>
        /// Überschreibt den ItemActivate Eventhandler des ListView.
        /// Es ist ein einfacher doppelt-klick in die Liste gemeint :P
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PrüfplanListView_ItemActivate(object sender, EventArgs e)
        {
            // Opens the editor only when a plan is selected. Bearbeiten itself also returns when
            // aktPrüfplan is null, for example after transfer mode rejected a plan.
            if (ucPrüfpläne.ActiveListView.SelectedItems.Count > 0)
            {
                this.Bearbeiten();
            }
        }
        /// <summary>
        /// Lädt die Daten des aktuellen Prüfplans in die Masken.
        /// </summary>
        protected override void MaskenLaden()
        {
            // With no plan the masks keep their contents; emptying them is left to LeereMaskeLaden
            // in the selection handler.
            if (aktPrüfplan != null)
            {
                tbNummer.Text = aktPrüfplan.Nummer;
                tbBezeichnung.Text = aktPrüfplan.Bezeichnung;
                tbVersion.Text = aktPrüfplan.Version.ToString();
                // The status is matched by enum name against the names Init added, so status
                // Freigegeben selects the item "Freigegeben".
                cobStatus.SelectedItem = Enum.GetName(typeof(PrüfplanStatus), aktPrüfplan.Status);
                zdtAngelegtAm.Value = aktPrüfplan.AngelegtAm;
                zdtGültigVon.FenvitoValue = aktPrüfplan.GültigVon;
                zdtGültigBis.FenvitoValue = aktPrüfplan.GültigBis;
                ucBearbeiter.Mitarbeiter = aktPrüfplan.Bearbeiter;
                tbPpmRate.Text = aktPrüfplan.PpmRate.ToString();
                // Clears the list first so that switching plans replaces the instructions instead
                // of appending to them.
                lvPrüfanweisungen.Items.Clear();
                lvPrüfanweisungen.FillListView(aktPrüfplan);
            }
        }
        /// <summary>
        /// Aktiviert und Deaktiviert die Buttons.
        /// </summary>
        protected override void UpdateButtons()
        {
            // Neu is enabled in both branches; edit, delete and transfer need a selected plan.
            if (aktPrüfplan == null)
            {
                buNeu.Enabled = true;
                buBearbeiten.Enabled = false;
                buLöschen.Enabled = false;
                buÜberführen.Enabled = false;
            }
            else
            {
                buNeu.Enabled = true;
                buBearbeiten.Enabled = true;
                buLöschen.Enabled = true;
                buÜberführen.Enabled = true;
            }
        }
        /// <summary>
        /// keine Speicherung möglich. Wurde nur überschrieben, damit keine unnötigen 
        /// Abfragebox mehr beim Schließen erscheint.
        /// </summary>
        /// <returns></returns>
        protected override bool Speicherabfrage()
        {
            return true;
        }
        /// <summary>
        /// überschriebene Show Methode. Blendet zusaetzlich die Buttons für die Rückgabe ein & aus
        /// </summary>
        public void Show()
        {
            // A modeless Show hides the dialog-return buttons again, even though Init may have
            // shown them in Dialog mode.
            buAbbrechen.Visible = false;
            buOK.Visible = false;
            buErweitern.Visible = false;
            base.Show();
        }
        /// <summary>
        /// überschriebene Show Methode. Blendet zusätzlich die Buttons für die Rückgabe ein & aus.
        /// </summary>
        /// <param name="owner"></param>
        public void Show(IWin32Window owner)
        {
            buAbbrechen.Visible = false;
            buOK.Visible = false;
            buErweitern.Visible = false;
            base.Show(owner);
        }
        /// <summary>
        /// Legt einen neuen Prüfplan an.
        /// </summary>
        protected override void Neu()
        {
            // The new plan becomes aktPrüfplan before the editor opens, so the reload after
            // closing runs MaskenLaden on this object.
            aktPrüfplan = new Prüfplan(false);
            PrüfplanEditFormular _editForm = this.ShowPrüfplanEditFormular(aktPrüfplan);
            if (_editForm != null)
            {
                // The Closed handler reloads the masks and then unsubscribes itself.
                _editForm.Closed += new EventHandler(this.PrüfplanEditFormular_Closed);
                _editForm.Activate();
            }
        }
        /// <summary>
        /// Bearbeitet den Prüfpläne in den Masken
        /// </summary>
        protected override void Bearbeiten()
        {
            if (aktPrüfplan == null)
            {
                return;
            }
            try
            {
                // QueryEditmode may throw an ApplicationException; its message is then shown and
                // no editor opens. OnClosed calls the matching LeaveEditmode.
                this.aktPrüfplan.QueryEditmode();
                PrüfplanEditFormular _editForm = this.ShowPrüfplanEditFormular(aktPrüfplan);
                if (_editForm != null)
                {
                    _editForm.Closed += new EventHandler(this.PrüfplanEditFormular_Closed);
                    _editForm.Activate();
                }
            }
            catch(ApplicationException _e)
            {
                MessageBox.Show(_e.Message);
            }
        }
        /// <summary>
        /// Eventhandler für den Closed Event, wenn das Prüfplan-Fenster geschlossen wird.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosed(EventArgs e)
        {
            if(aktPrüfplan != null)
            {
                // Leaves edit mode for the plan that is selected when the window closes.
                this.aktPrüfplan.LeaveEditmode();
            }
            base.OnClosed(e);
        }
        protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
        {
            // Toolbar Button Click Events
            if (e.Button == buÜberführen)
            {
                // Only the transfer button is handled here; every other button goes to the base
                // form.
                this.Überführen();
            }
            else
            {
                base.OnToolbarButtonClick(e);
            }

        }
        private void Überführen()
        {
            // A complete transfer appends every instruction in the list, so a plan with 5
            // instructions and no selection yields 5 entries. Otherwise aktAnweisungen already
            // holds the selection that the handler built.
            if (komplettÜberführen)
            {
                foreach (ListViewItem _item in this.lvPrüfanweisungen.Items)
                {
                    aktAnweisungen.Add((Prüfanweisung)_item.Tag);
                }
            }
            // Setting the dialog result to OK and closing lets the calling code read AktPrüfplan
            // and AktAnweisungen.
            DialogResult = DialogResult.OK;
            Close();
        }
        /// <summary>
        /// Lädt den aktuellen Prüfplan aus der Datenbank neu in die Masken
        /// </summary>
        protected override void Neuladen()
        {
            // Refreshes the masks from aktPrüfplan before the base form reloads.
            MaskenLaden();
            base.Neuladen();
        }
        /// <summary>
        /// Löscht einen in der Datenbank enthaltenen Prüfplan.
        /// </summary>
        protected override void Löschen()
        {
            if (aktPrüfplan == null)
            {
                return;
            }
            // One line per usage is built from the first three fields of each entry.
            string _message = "* {0} ({1} - {2})\r\n";
            if (MessageBox.Show(Sprachtools.Translate("Wollen Sie Prüfplan \"" + aktPrüfplan.Bezeichnung + "\" wirklich löschen?"), Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                IList list= new List<string[]>();
                // IsInVerwendung fills the list through the ref parameter with the places where
                // the plan is used; the plan is deleted only if that call returns false.
                if (!this.aktPrüfplan.IsInVerwendung(ref list))
                {
                    aktPrüfplan.Delete();
                    // After deletion the selection and the masks are emptied, and the search is
                    // run again so the deleted plan disappears from the list.
                    aktPrüfplan = null;
                    LeereMaskeLaden(tcPrüfplan);
                    ucPrüfpläne.SucheBeginnen();
                }
                else
                {
                    string inUse = "";
                    foreach (string[] info in list)
                    {
                        // An entry {"A","B","C"} produces the line "* A (B - C)" followed by a
                        // line break.
                        inUse += Sprachtools.Translate(_message, new object[] { info[0], info[1], info[2] });
                    }
                    EventLogWindow _elw=new EventLogWindow(Sprachtools.Translate("Der Prüfplan kann nicht gelöscht werden, da er noch verwendet wird!\r\n\r\n" + inUse),
                                                           Sprachtools.Translate("Löschen"));
                    _elw.ShowDialog();
                    // Disposed explicitly because the window was shown with ShowDialog.
                    _elw.Dispose();
                }
            }
        }
        /// <summary>
        /// Öffnet ein PrüfplanMaske.
        /// </summary>
        private PrüfplanEditFormular ShowPrüfplanEditFormular(Prüfplan prüfPlan)
        {
            PrüfplanEditFormular _editForm = new PrüfplanEditFormular(prüfPlan);
            // Registers the editor as a child of this window. The editor is returned so the caller
            // can attach its Closed handler.
            MdiHelper.AddChild(_editForm, this);
            return _editForm;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gibt den Prüfplan zurück.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get
            {
                // The base form gets the current record through this property; it is null when no
                // plan is selected.
                return aktPrüfplan;
            }
        }
        /// <summary>
        /// Enthält den aktuellen Prüfplan der den Modalen-Dialog aufruft.
        /// </summary>
        public Prüfplan AktPrüfplan
        {
            get { return aktPrüfplan; }
        }
        /// <summary>
        /// Enthält die ausgewählten Prüfanweisungen.
        /// </summary>
        public List<Prüfanweisung> AktAnweisungen
        {
            // Returns the same list instance that Init created, whose contents the handlers
            // replace.
            get { return aktAnweisungen; }
        }
        #endregion

        #region Eventhandler

        /// <summary>
        /// Eventhandler des geschlossenen Editfensters.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PrüfplanEditFormular_Closed(object sender, System.EventArgs e)
        {
            // Reloads only once the search list has columns set up.
            if (ucPrüfpläne.ActiveListView.Columns.Count > 0)
            {
                Neuladen();
            }
            ((PrüfplanEditFormular)sender).Closed -= new EventHandler(this.PrüfplanEditFormular_Closed);
        }

        private void lvPrüfanweisungen_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The instruction selection matters only in transfer mode; in the other modes it is
            // ignored.
            if (modus != PlanFensterModus.DialogÜberführung)
            {
                return;
            }
            // One selected item puts exactly that instruction in the list, several selected items
            // put all of them in, and no selection switches back to a complete transfer.
            if (lvPrüfanweisungen.SelectedItems.Count == 1)
            {
                buÜberführen.Text = Sprachtools.Translate("Position überführen");
                aktAnweisungen.Clear();
                aktAnweisungen.Add((Prüfanweisung)lvPrüfanweisungen.SelectedItems[0].Tag);
                komplettÜberführen = false;
            }
            else if (lvPrüfanweisungen.SelectedItems.Count > 1)
            {
                buÜberführen.Text = Sprachtools.Translate("Positionen überführen");
                // Rebuilds the list from all currently selected items.
                aktAnweisungen.Clear();
                foreach (ListViewItem _item in lvPrüfanweisungen.SelectedItems)
                {
                    aktAnweisungen.Add((Prüfanweisung)_item.Tag);
                }
                komplettÜberführen = false;
            }
            else
            {
                buÜberführen.Text = Sprachtools.Translate("Komplettüberführung");
                aktAnweisungen.Clear();
                komplettÜberführen = true;
            }
        }
        private void lvPrüfanweisungen_Leave(object sender, EventArgs e)
        {
            // Leaving the list clears its selection and runs the handler with null arguments,
            // which it does not use, so komplettÜberführen becomes true again and the caption is
            // reset.
            lvPrüfanweisungen.SelectedItems.Clear();
            lvPrüfanweisungen_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Momentan werden keine Historie & Änderungsübersicht Fenster verwendet
        /// </summary>
        protected override void ÄnderungsÜbersicht()
        {
            
        }

        /// <summary>
        /// Momentan werden keine Historie & Änderungsübersicht Fenster verwendet
        /// </summary>
        protected override void ÄnderungsHistorie()
        {

        }
        #endregion

    }
    #endregion
}
