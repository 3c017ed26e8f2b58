/*
 * Lets the user browse EDIFACT transactions, fill each one's message list from a profile of type
 * "rahmen", save the transaction with its messages, preview the generated interchange and write it
 * to a file. DatensatzLaden fills the nachricht array, and TabAllgemeinLaden with
 * ProfilDatenAktualisieren rebuilds the rows of lvProfildaten; row i and nachricht[i] stand for
 * the same message. Speichern first runs the base save and then creates, updates or deletes
 * messages, while the speichern flag keeps the reload from clearing the rows it still reads.
 * TabEdifactLaden either rebuilds the structure tree from the profile in a fixed order
 * (StrukturErzeugen, ProgressBarAktivieren, WerteBerechnen, NachrichtErzeugen) or reloads the XML
 * stored in TA.Interchange. WerteBerechnen shares counters and reference numbers with the parser
 * through static EdifactFunktionen fields, and Exportieren writes the preview text and saves the
 * resulting status.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using EDIFACT.Controls;
using BelegeModul;
using EDIFACT.Dialoge;
using EDIFACT.Tools;
using GeschäftspartnerModul;
using Fenvito.Base;
using Fenvito.Dal;
using Fenvito.Dal.Schema;
using Fenvito.Globalization;
using CallaTia;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using Benutzerverwaltung;
using EdifactEnums = EDIFACT.EdifactEnums;
namespace EDIFACT
{
	/// <summary>
	/// Zusammenfassung für EdifactExportDialog.
	/// </summary>
	public class EdifactExportDialog : FenvitoFormular
	{
		#region Designer Code
		private System.ComponentModel.IContainer components;
		#region Interface-Elemente
		private TabPage tab;
		private ImageList imageList1;
		private Button button1;
		private TransaktionenSuchPanel transaktionenSuchPanel1;
		#endregion //Interface-Elemente
		#region Interface-Variablen
		private WindowsControlLibrary.FenvitoTabControl tabControl1;
		private TabPage tabTransaktion;
		private WindowsControlLibrary.FenvitoLabel label1;
		private GroupBox groupBox1;
		private WindowsControlLibrary.FenvitoTextBox tbTaID;
		private WindowsControlLibrary.FenvitoLabel label2;
		private WindowsControlLibrary.FenvitoLabel label3;
		private WindowsControlLibrary.FenvitoLabel label4;
		private GroupBox groupBox2;
		private WindowsControlLibrary.FenvitoTextBox tbTaErstelldatum;
		private WindowsControlLibrary.FenvitoTextBox tbTaExportDatum;
		private WindowsControlLibrary.FenvitoLabel label5;
		private WindowsControlLibrary.FenvitoLabel label6;
		private WindowsControlLibrary.FenvitoTextBox tbTaStatus;
		private GroupBox groupBox3;
		private WindowsControlLibrary.FenvitoLabel label7;
		private WindowsControlLibrary.FenvitoListView lvProfildaten;
		private System.Windows.Forms.ColumnHeader colPDNachrichtenNr;
		private System.Windows.Forms.ColumnHeader colPDNachrichtenTyp;
		private System.Windows.Forms.ColumnHeader colPDNachrichtenVersion;
		private System.Windows.Forms.ColumnHeader colPDNachrichtenProfil;
		private TabPage tabEdifact;
		private ProfilPicker profilPicker1;
		private Button buVerzeichnisImport;
		private System.Windows.Forms.ColumnHeader colNachrichtenZuordnung;
		private ImageList imageList3;
		private WindowsControlLibrary.FenvitoTextBox tbTaDateiname;
		private WindowsControlLibrary.FenvitoButton buDatei;
		private SaveFileDialog saveFileDialog1;
		private WindowsControlLibrary.FenvitoTextBox tbTaEmpfängerName;
		private WindowsControlLibrary.FenvitoTextBox tbTaEmpfängerNummer;
		private WindowsControlLibrary.FenvitoRichTextBox tbFehler;
		private WindowsControlLibrary.FenvitoSplitter fenvitoSplitter1;
		private WindowsControlLibrary.FenvitoRichTextBox tbEdifactNachricht;
		private TabPage tabFehler;
		private GroupBox groupBox6;
		private WindowsControlLibrary.FenvitoTextBox tbTaBezeichnung;
		private WindowsControlLibrary.FenvitoLabel label8;
		private Button button2;
		private TreeListView tlvEdifactStruktur;
		private System.Windows.Forms.ColumnHeader colStruktur;
		private System.Windows.Forms.ColumnHeader colWert;
		private GroupBox gbStruktur;
		private GroupBox gbInterchange;
		private ToolBarButton buExport;
		private Panel panelFortschritt;
		private ProgressBar progressBar;
		private WindowsControlLibrary.FenvitoLabel labelFortschritt;
		private ToolBarButton buAktualisieren;
		private System.Windows.Forms.ColumnHeader colNr;
		#endregion //Interface-Variablen
		#region Members
		/// <summary>
		/// Maps the structure tree's logical columns (struktur, Nummer, Zuordnung, Typ, Min, Max
		/// and others) to sub-item positions. Both constructors set it, and it is handed to the
		/// parser calls that read or write the tree.
		/// </summary>
		private TreeListViewColumnIndex tlvColInd;
		/// <summary>
		/// Set once the user answers Yes to the invalid-character prompt. WerteBerechnen resets it
		/// to false at the start of each run.
		/// </summary>
		private bool zeichenfehlerErsetzen;
		/// <summary>
		/// Collects the invalid characters of the current WerteBerechnen run that could not be
		/// converted, each followed by a space. It is reset per run and reported in red at the end.
		/// </summary>
		private string FehlerZeichen;
		/// <summary>
		/// Business object resolved from the assignment code of the current message at each UNH
		/// item. The assignment helpers receive it for every element until the next UNH.
		/// </summary>
		private object objekt;
		/// <summary>
		/// Messages of the loaded transaction in the order of their IDs. Neu sets it to null, and
		/// Speichern then creates it; index i matches row i of lvProfildaten.
		/// </summary>
		private Nachricht[] nachricht;
		/// <summary>
		/// True while Speichern runs. TabAllgemeinLaden then skips ProfilDatenAktualisieren, and
		/// TabEdifactLaden skips loading the tree.
		/// </summary>
		private bool speichern;
		/// <summary>
		/// Step that IncrementProgressBar adds for each visited tree item. ProgressBarAktivieren
		/// sets it to 1.
		/// </summary>
		private int progressValue;
		/// <summary>
		/// Marks the preview tree as stale, so TabEdifactLaden clears it before loading. Neu,
		/// Bearbeiten, Löschen and profile changes set it; a full rebuild clears it.
		/// </summary>
		private bool geändert;
		private System.Windows.Forms.ColumnHeader colPDNachrichtenPos;
		private Button buSchnittstelle;
		/// <summary>
		/// Set around TabEdifactLaden calls from the Aktualisieren button, or when the stored
		/// interchange is empty. It forces a rebuild or reload even when the tree already has
		/// items.
		/// </summary>
		private bool aktualisieren;
		#endregion //Members

		#region Constructors
		/// <summary>
		/// Opens the dialog under the EDIFACT license with the transaction search panel as its
		/// record list. TabLoader fills the three tabs through their loader methods.
		/// </summary>
		public EdifactExportDialog(User user)
			: base(LizenzTyp.WaWi_EDIFACT, "43")
		{
			tlvColInd = new TreeListViewColumnIndex(0, 3, 4, 5, 6, 7, 8, 2, 1);
			FehlerZeichen = "";
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			HandBuchTyp = HandBuchTyp.EdifactImport;

			// Needs the toolbar buttons that InitializeComponent has just created.
			ButtonHinzufügen();
			profilPicker1.ProfilTyp = "rahmen";
			InitFenvitoBaseClass(transaktionenSuchPanel1, tabControl1, false, true);

			// Routes selection changes in the search list to the base form's
			// ActiveListView_SelectedIndexChanged.
			transaktionenSuchPanel1.LvTransaktion.SelectedIndexChanged += new EventHandler(ActiveListView_SelectedIndexChanged);

			//TabLoader initialisieren
			TabLoader.Add(tabTransaktion, new MethodInvoker(TabAllgemeinLaden));
			// Each tab is paired with the method that fills it.
			TabLoader.Add(tabEdifact, new MethodInvoker(TabEdifactLaden));
			TabLoader.Add(tabFehler, new MethodInvoker(TabProtokollLaden));

		}

		/// <summary>
		/// Differs from the other constructor only in passing LizenzTyp.Base to the base form and
		/// in not setting HandBuchTyp.
		/// </summary>
		public EdifactExportDialog(User user, IBeleg beleg)
			: base(LizenzTyp.Base, "43")
		{
			tlvColInd = new TreeListViewColumnIndex(0, 3, 4, 5, 6, 7, 8, 2, 1);
			FehlerZeichen = "";
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			ButtonHinzufügen();
			profilPicker1.ProfilTyp = "rahmen";
			InitFenvitoBaseClass(transaktionenSuchPanel1, tabControl1, false, true);

			transaktionenSuchPanel1.LvTransaktion.SelectedIndexChanged += new EventHandler(ActiveListView_SelectedIndexChanged);

			//TabLoader initialisieren
			TabLoader.Add(tabTransaktion, new MethodInvoker(TabAllgemeinLaden));
			TabLoader.Add(tabEdifact, new MethodInvoker(TabEdifactLaden));
			TabLoader.Add(tabFehler, new MethodInvoker(TabProtokollLaden));
		}
		#endregion //Constructors

		#region Component-Initialize
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EdifactExportDialog));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.button1 = new System.Windows.Forms.Button();
			this.tab = new System.Windows.Forms.TabPage();
			this.transaktionenSuchPanel1 = new EDIFACT.Controls.TransaktionenSuchPanel();
			this.tabControl1 = new WindowsControlLibrary.FenvitoTabControl();
			this.tabTransaktion = new System.Windows.Forms.TabPage();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.lvProfildaten = new WindowsControlLibrary.FenvitoListView();
			this.colPDNachrichtenPos = new System.Windows.Forms.ColumnHeader();
			this.colPDNachrichtenNr = new System.Windows.Forms.ColumnHeader();
			this.colPDNachrichtenTyp = new System.Windows.Forms.ColumnHeader();
			this.colPDNachrichtenVersion = new System.Windows.Forms.ColumnHeader();
			this.colPDNachrichtenProfil = new System.Windows.Forms.ColumnHeader();
			this.colNachrichtenZuordnung = new System.Windows.Forms.ColumnHeader();
			this.label7 = new WindowsControlLibrary.FenvitoLabel();
			this.profilPicker1 = new EDIFACT.ProfilPicker();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.buDatei = new WindowsControlLibrary.FenvitoButton();
			this.label6 = new WindowsControlLibrary.FenvitoLabel();
			this.tbTaDateiname = new WindowsControlLibrary.FenvitoTextBox();
			this.label5 = new WindowsControlLibrary.FenvitoLabel();
			this.tbTaStatus = new WindowsControlLibrary.FenvitoTextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label8 = new WindowsControlLibrary.FenvitoLabel();
			this.tbTaBezeichnung = new WindowsControlLibrary.FenvitoTextBox();
			this.tbTaEmpfängerName = new WindowsControlLibrary.FenvitoTextBox();
			this.tbTaEmpfängerNummer = new WindowsControlLibrary.FenvitoTextBox();
			this.label4 = new WindowsControlLibrary.FenvitoLabel();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.tbTaExportDatum = new WindowsControlLibrary.FenvitoTextBox();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.tbTaErstelldatum = new WindowsControlLibrary.FenvitoTextBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.tbTaID = new WindowsControlLibrary.FenvitoTextBox();
			this.tabEdifact = new System.Windows.Forms.TabPage();
			this.panelFortschritt = new System.Windows.Forms.Panel();
			this.labelFortschritt = new WindowsControlLibrary.FenvitoLabel();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.gbStruktur = new System.Windows.Forms.GroupBox();
			this.tlvEdifactStruktur = new System.Windows.Forms.TreeListView();
			this.colStruktur = new System.Windows.Forms.ColumnHeader();
			this.colNr = new System.Windows.Forms.ColumnHeader();
			this.colWert = new System.Windows.Forms.ColumnHeader();
			this.fenvitoSplitter1 = new WindowsControlLibrary.FenvitoSplitter();
			this.gbInterchange = new System.Windows.Forms.GroupBox();
			this.tbEdifactNachricht = new WindowsControlLibrary.FenvitoRichTextBox();
			this.tabFehler = new System.Windows.Forms.TabPage();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.tbFehler = new WindowsControlLibrary.FenvitoRichTextBox();
			this.imageList3 = new System.Windows.Forms.ImageList(this.components);
			this.buVerzeichnisImport = new System.Windows.Forms.Button();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.button2 = new System.Windows.Forms.Button();
			this.buExport = new System.Windows.Forms.ToolBarButton();
			this.buAktualisieren = new System.Windows.Forms.ToolBarButton();
			this.buSchnittstelle = new System.Windows.Forms.Button();
			this.tabControl1.SuspendLayout();
			this.tabTransaktion.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabEdifact.SuspendLayout();
			this.panelFortschritt.SuspendLayout();
			this.gbStruktur.SuspendLayout();
			this.gbInterchange.SuspendLayout();
			this.tabFehler.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolBar
			// 
			this.toolBar.Name = "toolBar";
			this.toolBar.Size = new System.Drawing.Size(880, 42);
			this.toolBar.Wrappable = true;
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(304, 600);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(72, 22);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(224, 600);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(72, 22);
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(320, 112);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(32, 22);
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// button1
			// 
			this.button1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.button1.Location = new System.Drawing.Point(736, 0);
			this.button1.Name = "button1";
			this.button1.TabIndex = 1;
			this.button1.Text = "button1";
			this.button1.Visible = false;
			// 
			// tab
			// 
			this.tab.Location = new System.Drawing.Point(0, 0);
			this.tab.Name = "tab";
			this.tab.TabIndex = 0;
			// 
			// transaktionenSuchPanel1
			// 
			this.transaktionenSuchPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.transaktionenSuchPanel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.transaktionenSuchPanel1.Location = new System.Drawing.Point(0, 48);
			this.transaktionenSuchPanel1.Name = "transaktionenSuchPanel1";
			this.transaktionenSuchPanel1.ProtectedSperre = true;
			this.transaktionenSuchPanel1.Size = new System.Drawing.Size(360, 576);
			this.transaktionenSuchPanel1.TabIndex = 49;
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tabTransaktion);
			this.tabControl1.Controls.Add(this.tabEdifact);
			this.tabControl1.Controls.Add(this.tabFehler);
			this.tabControl1.Location = new System.Drawing.Point(368, 48);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(512, 576);
			this.tabControl1.TabIndex = 50;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tabTransaktion
			// 
			this.tabTransaktion.Controls.Add(this.groupBox3);
			this.tabTransaktion.Controls.Add(this.groupBox2);
			this.tabTransaktion.Controls.Add(this.groupBox1);
			this.tabTransaktion.Location = new System.Drawing.Point(4, 24);
			this.tabTransaktion.Name = "tabTransaktion";
			this.tabTransaktion.Size = new System.Drawing.Size(504, 548);
			this.tabTransaktion.TabIndex = 0;
			this.tabTransaktion.Text = "Allgemein";
			// 
			// groupBox3
			// 
			this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox3.Controls.Add(this.lvProfildaten);
			this.groupBox3.Controls.Add(this.label7);
			this.groupBox3.Controls.Add(this.profilPicker1);
			this.groupBox3.Location = new System.Drawing.Point(0, 208);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(505, 336);
			this.groupBox3.TabIndex = 4;
			this.groupBox3.TabStop = false;
			this.groupBox3.Tag = "";
			this.groupBox3.Text = "Nachrichten";
			// 
			// lvProfildaten
			// 
			this.lvProfildaten.AllowColumnReorder = true;
			this.lvProfildaten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lvProfildaten.BackColor = System.Drawing.Color.Beige;
			this.lvProfildaten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colPDNachrichtenPos,
            this.colPDNachrichtenNr,
            this.colPDNachrichtenTyp,
            this.colPDNachrichtenVersion,
            this.colPDNachrichtenProfil,
            this.colNachrichtenZuordnung});
			this.lvProfildaten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvProfildaten.FullRowSelect = true;
			this.lvProfildaten.GridLines = true;
			this.lvProfildaten.HideSelection = false;
			this.lvProfildaten.Location = new System.Drawing.Point(0, 83);
			this.lvProfildaten.Name = "lvProfildaten";
			this.lvProfildaten.Protected = true;
			this.lvProfildaten.Size = new System.Drawing.Size(505, 253);
			this.lvProfildaten.TabIndex = 4;
			this.lvProfildaten.View = System.Windows.Forms.View.Details;
			// 
			// colPDNachrichtenPos
			// 
			this.colPDNachrichtenPos.Text = "Pos";
			this.colPDNachrichtenPos.Width = 40;
			// 
			// colPDNachrichtenNr
			// 
			this.colPDNachrichtenNr.Text = "Nr";
			this.colPDNachrichtenNr.Width = 68;
			// 
			// colPDNachrichtenTyp
			// 
			this.colPDNachrichtenTyp.Text = "Typ";
			this.colPDNachrichtenTyp.Width = 72;
			// 
			// colPDNachrichtenVersion
			// 
			this.colPDNachrichtenVersion.Text = "Version";
			// 
			// colPDNachrichtenProfil
			// 
			this.colPDNachrichtenProfil.Text = "Profil";
			this.colPDNachrichtenProfil.Width = 120;
			// 
			// colNachrichtenZuordnung
			// 
			this.colNachrichtenZuordnung.Text = "Zuordnung";
			this.colNachrichtenZuordnung.Width = 180;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(16, 24);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(88, 24);
			this.label7.TabIndex = 3;
			this.label7.Text = "Profil-Rahmen";
			// 
			// profilPicker1
			// 
			this.profilPicker1.AllowEmpty = true;
			this.profilPicker1.Bezeichnung = "";
			this.profilPicker1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.profilPicker1.Location = new System.Drawing.Point(112, 24);
			this.profilPicker1.Name = "profilPicker1";
			this.profilPicker1.Nummer = "";
			this.profilPicker1.ProfilID = 0;
			this.profilPicker1.ProfilName = "";
			this.profilPicker1.ProfilTyp = "rahmen";
			this.profilPicker1.Protected = true;
			this.profilPicker1.Size = new System.Drawing.Size(232, 21);
			this.profilPicker1.TabIndex = 5;
			this.profilPicker1.TabStop = false;
			this.profilPicker1.XDoc = null;
            this.profilPicker1.Load += new System.EventHandler(this.profilPicker1_Load);
			this.profilPicker1.ContentChanged += new System.EventHandler(this.profilPicker1_AuswahlGeändert);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.buDatei);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.tbTaDateiname);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.tbTaStatus);
			this.groupBox2.Location = new System.Drawing.Point(0, 144);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(504, 56);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Export";
			// 
			// buDatei
			// 
			this.buDatei.Image = ((System.Drawing.Image)(resources.GetObject("buDatei.Image")));
			this.buDatei.Location = new System.Drawing.Point(472, 24);
			this.buDatei.Name = "buDatei";
			this.buDatei.Protected = true;
			this.buDatei.Size = new System.Drawing.Size(21, 21);
			this.buDatei.TabIndex = 6;
			this.toolTip.SetToolTip(this.buDatei, "Leertaste drücken, um den Button zu aktivieren");
			this.buDatei.Click += new System.EventHandler(this.buDatei_Click);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(207, 24);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(64, 23);
			this.label6.TabIndex = 5;
			this.label6.Text = "Dateiname";
			// 
			// tbTaDateiname
			// 
			this.tbTaDateiname.BackColor = System.Drawing.Color.Beige;
			this.tbTaDateiname.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.tbTaDateiname.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbTaDateiname.Location = new System.Drawing.Point(279, 24);
			this.tbTaDateiname.Name = "tbTaDateiname";
			this.tbTaDateiname.Protected = true;
			this.tbTaDateiname.ReadOnly = true;
			this.tbTaDateiname.Size = new System.Drawing.Size(185, 21);
			this.tbTaDateiname.TabIndex = 4;
			this.tbTaDateiname.TabStop = false;
			this.tbTaDateiname.Text = "";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(15, 24);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(40, 23);
			this.label5.TabIndex = 3;
			this.label5.Text = "Status";
			// 
			// tbTaStatus
			// 
			this.tbTaStatus.BackColor = System.Drawing.Color.Beige;
			this.tbTaStatus.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbTaStatus.Location = new System.Drawing.Point(112, 24);
			this.tbTaStatus.Name = "tbTaStatus";
			this.tbTaStatus.Protected = true;
			this.tbTaStatus.ReadOnly = true;
			this.tbTaStatus.Size = new System.Drawing.Size(80, 21);
			this.tbTaStatus.TabIndex = 2;
			this.tbTaStatus.TabStop = false;
			this.tbTaStatus.Text = "";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.tbTaBezeichnung);
			this.groupBox1.Controls.Add(this.tbTaEmpfängerName);
			this.groupBox1.Controls.Add(this.tbTaEmpfängerNummer);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.tbTaExportDatum);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.tbTaErstelldatum);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.tbTaID);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(504, 136);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Transaktion";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(200, 24);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(80, 23);
			this.label8.TabIndex = 11;
			this.label8.Text = "Bezeichner";
			// 
			// tbTaBezeichnung
			// 
			this.tbTaBezeichnung.BackColor = System.Drawing.Color.Beige;
			this.tbTaBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbTaBezeichnung.Location = new System.Drawing.Point(296, 24);
			this.tbTaBezeichnung.Name = "tbTaBezeichnung";
			this.tbTaBezeichnung.Protected = true;
			this.tbTaBezeichnung.ReadOnly = true;
			this.tbTaBezeichnung.Size = new System.Drawing.Size(200, 21);
			this.tbTaBezeichnung.TabIndex = 10;
			this.tbTaBezeichnung.TabStop = false;
			this.tbTaBezeichnung.Text = "";
			// 
			// tbTaEmpfängerName
			// 
			this.tbTaEmpfängerName.BackColor = System.Drawing.Color.Beige;
			this.tbTaEmpfängerName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbTaEmpfängerName.Location = new System.Drawing.Point(184, 104);
			this.tbTaEmpfängerName.Name = "tbTaEmpfängerName";
			this.tbTaEmpfängerName.Protected = true;
			this.tbTaEmpfängerName.ReadOnly = true;
			this.tbTaEmpfängerName.Size = new System.Drawing.Size(312, 21);
			this.tbTaEmpfängerName.TabIndex = 9;
			this.tbTaEmpfängerName.TabStop = false;
			this.tbTaEmpfängerName.Text = "";
			// 
			// tbTaEmpfängerNummer
			// 
			this.tbTaEmpfängerNummer.BackColor = System.Drawing.Color.Beige;
			this.tbTaEmpfängerNummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbTaEmpfängerNummer.Location = new System.Drawing.Point(112, 104);
			this.tbTaEmpfängerNummer.Name = "tbTaEmpfängerNummer";
			this.tbTaEmpfängerNummer.Protected = true;
			this.tbTaEmpfängerNummer.ReadOnly = true;
			this.tbTaEmpfängerNummer.Size = new System.Drawing.Size(72, 21);
			this.tbTaEmpfängerNummer.TabIndex = 8;
			this.tbTaEmpfängerNummer.TabStop = false;
			this.tbTaEmpfängerNummer.Text = "";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(15, 104);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 23);
			this.label4.TabIndex = 7;
			this.label4.Text = "Empfänger";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(200, 64);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(88, 23);
			this.label3.TabIndex = 5;
			this.label3.Text = "Export-Datum";
			// 
			// tbTaExportDatum
			// 
			this.tbTaExportDatum.BackColor = System.Drawing.Color.Beige;
			this.tbTaExportDatum.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbTaExportDatum.Location = new System.Drawing.Point(296, 64);
			this.tbTaExportDatum.Name = "tbTaExportDatum";
			this.tbTaExportDatum.Protected = true;
			this.tbTaExportDatum.ReadOnly = true;
			this.tbTaExportDatum.Size = new System.Drawing.Size(72, 21);
			this.tbTaExportDatum.TabIndex = 4;
			this.tbTaExportDatum.TabStop = false;
			this.tbTaExportDatum.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 23);
			this.label2.TabIndex = 3;
			this.label2.Text = "Erstell-Datum";
			// 
			// tbTaErstelldatum
			// 
			this.tbTaErstelldatum.BackColor = System.Drawing.Color.Beige;
			this.tbTaErstelldatum.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbTaErstelldatum.Location = new System.Drawing.Point(112, 64);
			this.tbTaErstelldatum.Name = "tbTaErstelldatum";
			this.tbTaErstelldatum.Protected = true;
			this.tbTaErstelldatum.ReadOnly = true;
			this.tbTaErstelldatum.Size = new System.Drawing.Size(72, 21);
			this.tbTaErstelldatum.TabIndex = 2;
			this.tbTaErstelldatum.TabStop = false;
			this.tbTaErstelldatum.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 23);
			this.label1.TabIndex = 1;
			this.label1.Text = "Referenz Nr.";
			// 
			// tbTaID
			// 
			this.tbTaID.BackColor = System.Drawing.Color.Beige;
			this.tbTaID.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbTaID.Location = new System.Drawing.Point(112, 24);
			this.tbTaID.Name = "tbTaID";
			this.tbTaID.Protected = true;
			this.tbTaID.ReadOnly = true;
			this.tbTaID.Size = new System.Drawing.Size(72, 21);
			this.tbTaID.TabIndex = 0;
			this.tbTaID.TabStop = false;
			this.tbTaID.Text = "";
			// 
			// tabEdifact
			// 
			this.tabEdifact.Controls.Add(this.panelFortschritt);
			this.tabEdifact.Controls.Add(this.gbStruktur);
			this.tabEdifact.Controls.Add(this.fenvitoSplitter1);
			this.tabEdifact.Controls.Add(this.gbInterchange);
			this.tabEdifact.Location = new System.Drawing.Point(4, 24);
			this.tabEdifact.Name = "tabEdifact";
			this.tabEdifact.Size = new System.Drawing.Size(504, 548);
			this.tabEdifact.TabIndex = 1;
			this.tabEdifact.Text = "Vorschau";
			// 
			// panelFortschritt
			// 
			this.panelFortschritt.Controls.Add(this.labelFortschritt);
			this.panelFortschritt.Controls.Add(this.progressBar);
			this.panelFortschritt.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelFortschritt.Location = new System.Drawing.Point(0, 344);
			this.panelFortschritt.Name = "panelFortschritt";
			this.panelFortschritt.Size = new System.Drawing.Size(504, 64);
			this.panelFortschritt.TabIndex = 6;
			this.panelFortschritt.Visible = false;
			// 
			// labelFortschritt
			// 
			this.labelFortschritt.Location = new System.Drawing.Point(0, 8);
			this.labelFortschritt.Name = "labelFortschritt";
			this.labelFortschritt.Size = new System.Drawing.Size(360, 23);
			this.labelFortschritt.TabIndex = 7;
			this.labelFortschritt.Text = "Konvertierung läuft...";
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(0, 32);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(504, 24);
			this.progressBar.TabIndex = 6;
			this.progressBar.Visible = false;
			// 
			// gbStruktur
			// 
			this.gbStruktur.Controls.Add(this.tlvEdifactStruktur);
			this.gbStruktur.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbStruktur.Location = new System.Drawing.Point(0, 344);
			this.gbStruktur.Name = "gbStruktur";
			this.gbStruktur.Size = new System.Drawing.Size(504, 204);
			this.gbStruktur.TabIndex = 4;
			this.gbStruktur.TabStop = false;
			this.gbStruktur.Text = "Struktur";
			// 
			// tlvEdifactStruktur
			// 
			this.tlvEdifactStruktur.AllowColumnReorder = true;
			this.tlvEdifactStruktur.AutoArrange = false;
			this.tlvEdifactStruktur.BackColor = System.Drawing.Color.Beige;
			this.tlvEdifactStruktur.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colStruktur,
            this.colNr,
            this.colWert});
			this.tlvEdifactStruktur.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlvEdifactStruktur.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tlvEdifactStruktur.GridLines = true;
			this.tlvEdifactStruktur.HideSelection = false;
			this.tlvEdifactStruktur.Location = new System.Drawing.Point(3, 17);
			this.tlvEdifactStruktur.Name = "tlvEdifactStruktur";
			this.tlvEdifactStruktur.Protected = true;
			this.tlvEdifactStruktur.Size = new System.Drawing.Size(498, 184);
			this.tlvEdifactStruktur.SmallImageList = this.imageList1;
			this.tlvEdifactStruktur.Sorting = System.Windows.Forms.SortOrder.None;
			this.tlvEdifactStruktur.SucheErmöglichen = false;
			this.tlvEdifactStruktur.TabIndex = 2;
			// 
			// colStruktur
			// 
			this.colStruktur.Text = "Element";
			this.colStruktur.Width = 229;
			// 
			// colNr
			// 
			this.colNr.Text = "Nr";
			this.colNr.Width = 20;
			// 
			// colWert
			// 
			this.colWert.Text = "Wert";
			this.colWert.Width = 266;
			// 
			// fenvitoSplitter1
			// 
			this.fenvitoSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.fenvitoSplitter1.Location = new System.Drawing.Point(0, 328);
			this.fenvitoSplitter1.MinExtra = 50;
			this.fenvitoSplitter1.MinSize = 50;
			this.fenvitoSplitter1.Name = "fenvitoSplitter1";
			this.fenvitoSplitter1.Size = new System.Drawing.Size(504, 16);
			this.fenvitoSplitter1.TabIndex = 2;
			this.fenvitoSplitter1.TabStop = false;
			// 
			// gbInterchange
			// 
			this.gbInterchange.Controls.Add(this.tbEdifactNachricht);
			this.gbInterchange.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbInterchange.Location = new System.Drawing.Point(0, 0);
			this.gbInterchange.Name = "gbInterchange";
			this.gbInterchange.Size = new System.Drawing.Size(504, 328);
			this.gbInterchange.TabIndex = 1;
			this.gbInterchange.TabStop = false;
			this.gbInterchange.Text = "Interchange";
			// 
			// tbEdifactNachricht
			// 
			this.tbEdifactNachricht.AcceptsTab = true;
			this.tbEdifactNachricht.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbEdifactNachricht.HideSelection = false;
			this.tbEdifactNachricht.Location = new System.Drawing.Point(3, 17);
			this.tbEdifactNachricht.Name = "tbEdifactNachricht";
			this.tbEdifactNachricht.Protected = false;
			this.tbEdifactNachricht.Size = new System.Drawing.Size(498, 308);
			this.tbEdifactNachricht.TabIndex = 2;
			this.tbEdifactNachricht.Text = "";
			// 
			// tabFehler
			// 
			this.tabFehler.Controls.Add(this.groupBox6);
			this.tabFehler.Location = new System.Drawing.Point(4, 24);
			this.tabFehler.Name = "tabFehler";
			this.tabFehler.Size = new System.Drawing.Size(504, 548);
			this.tabFehler.TabIndex = 3;
			this.tabFehler.Text = "Protokoll";
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.tbFehler);
			this.groupBox6.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox6.Location = new System.Drawing.Point(0, 0);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(504, 548);
			this.groupBox6.TabIndex = 6;
			this.groupBox6.TabStop = false;
			// 
			// tbFehler
			// 
			this.tbFehler.AcceptsTab = true;
			this.tbFehler.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbFehler.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.tbFehler.HideSelection = false;
			this.tbFehler.Location = new System.Drawing.Point(3, 17);
			this.tbFehler.Name = "tbFehler";
			this.tbFehler.Protected = false;
			this.tbFehler.Size = new System.Drawing.Size(498, 528);
			this.tbFehler.TabIndex = 2;
			this.tbFehler.Text = "";
			// 
			// imageList3
			// 
			this.imageList3.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList3.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList3.ImageStream")));
			this.imageList3.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// buVerzeichnisImport
			// 
			this.buVerzeichnisImport.Location = new System.Drawing.Point(768, 8);
			this.buVerzeichnisImport.Name = "buVerzeichnisImport";
			this.buVerzeichnisImport.Size = new System.Drawing.Size(56, 23);
			this.buVerzeichnisImport.TabIndex = 10;
			this.buVerzeichnisImport.Text = "Verzeichnis-Import";
			this.buVerzeichnisImport.Visible = false;
			this.buVerzeichnisImport.Click += new System.EventHandler(this.buVerzeichnisImport_Click);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(712, 8);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(56, 23);
			this.button2.TabIndex = 51;
			this.button2.Text = "button2";
			this.button2.Visible = false;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// buExport
			// 
			this.buExport.Text = "Exportieren";
			this.buExport.ToolTipText = "Exportiert die EDIFACT-Nachricht in die Export-Datei";
			// 
			// buAktualisieren
			// 
			this.buAktualisieren.Text = "Aktualisieren";
			this.buAktualisieren.ToolTipText = "Aktualisiert die Vorschau";
			// 
			// buSchnittstelle
			// 
			this.buSchnittstelle.Location = new System.Drawing.Point(824, 8);
			this.buSchnittstelle.Name = "buSchnittstelle";
			this.buSchnittstelle.TabIndex = 52;
			this.buSchnittstelle.Text = "Schnittstelle";
			this.buSchnittstelle.Visible = false;
			this.buSchnittstelle.Click += new System.EventHandler(this.buSchnittstellenDef_Click);
			// 
			// EdifactExportDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(880, 628);
			this.Controls.Add(this.buSchnittstelle);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.buVerzeichnisImport);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.transaktionenSuchPanel1);
			this.Controls.Add(this.button1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "EdifactExportDialog";
			this.Text = "EDIFACT Export";
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.button1, 0);
			this.Controls.SetChildIndex(this.transaktionenSuchPanel1, 0);
			this.Controls.SetChildIndex(this.tabControl1, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.Controls.SetChildIndex(this.buVerzeichnisImport, 0);
			this.Controls.SetChildIndex(this.button2, 0);
			this.Controls.SetChildIndex(this.buSchnittstelle, 0);
			this.tabControl1.ResumeLayout(false);
			this.tabTransaktion.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.tabEdifact.ResumeLayout(false);
			this.panelFortschritt.ResumeLayout(false);
			this.gbStruktur.ResumeLayout(false);
			this.gbInterchange.ResumeLayout(false);
			this.tabFehler.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion //Component-Initialize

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
		#endregion
		#region Properties
		/// <summary>
		/// The search panel's transaction list serves as the base form's record list. UpdateButtons
		/// reads its FocusedItem.
		/// </summary>
		public override FenvitoListView ActiveListView
		{
			get
			{
				return transaktionenSuchPanel1.LvTransaktion;
			}
		}
		/// <summary>
		/// Typed view of the base form's current record. The tab handlers check it for null before
		/// loading.
		/// </summary>
		public Transaktion TA
		{
			get
			{
				return (Transaktion)Datensatz;
			}
		}
		/// <summary>
		/// Returns the live array rather than a copy; Speichern assigns elements through this
		/// property as well as through the field.
		/// </summary>
		public Nachricht[] Nachricht
		{
			get
			{
				return nachricht;
			}
		}
		#endregion

		/// <summary>
		/// Aktualisiert die Trefferliste durch eine neue Suche
		/// </summary>
		protected override void UpdateListViewItem(ListViewItem item)
		{
			// Refreshes by running the panel's search again instead of updating the one item
			// passed in.
			transaktionenSuchPanel1.SucheBeginnen();
		}

		/// <summary>
		/// Lädt die Transaktion samt ihrer Nachrichten
		/// </summary>
		protected override FenvitoLockableDatenklasse DatensatzLaden(int id)
		{
			// Loads the transaction by ID, then one Nachricht for each message ID the parser
			// returns. The order is kept so that index i lines up with row i of lvProfildaten.
			Transaktion transaktion = new Transaktion(id);
			int[] nachrichtenIDs = EdifactParser.GetNachrichtenIDs(dbConn, transaktion.TransaktionenID);
			// An empty ID list leaves a zero-length array, which Speichern handles like a
			// transaction without messages.
			nachricht = new Nachricht[nachrichtenIDs.Length];
			for (int i = 0; i < nachrichtenIDs.Length; i++)
			{
				nachricht[i] = new Nachricht(transaktion, nachrichtenIDs[i]);
			}
			return transaktion;
		}

		#region Buttonleisten-Funktionen
		/// <summary>
		/// Buttonleistenfunktion Neu
		/// </summary>
		protected override void Neu()
		{
			try
			{
				// When the message list has focus in edit mode, Neu edits the message assignments
				// instead of creating a transaction.
				if (lvProfildaten.ContainsFocus && editiermodus)
				{
					// Cloned rows are handed to the assignment dialog, so cancelling it leaves the
					// visible list untouched.
					ListViewItem[] lvItems = new ListViewItem[lvProfildaten.Items.Count];
					int i = 0;
					foreach (ListViewItem item in lvProfildaten.Items)
					{
						lvItems[i] = (ListViewItem)item.Clone();
						i++;
					}

					// The dialog works on copies of the rows. The list is replaced only when it
					// returns OK.
					BelegZuordnungDialog dialog = new BelegZuordnungDialog(user, lvItems, profilPicker1.ProfilID.ToString(), profilPicker1.Bezeichnung, lvProfildaten.Items.Count.ToString());
					// The dialog also receives the profile ID, its name and the current row count.
					if (dialog.ShowDialog() == DialogResult.OK)
					{
						lvProfildaten.Items.Clear();
						lvProfildaten.Items.AddRange(dialog.LvNachrichten); 
					}

				}
				else
				{
					// Dropping the loaded messages makes the next Speichern create fresh ones with
					// new running numbers.
					nachricht = null;
					base.Neu();
				}
			}
			catch (Exception exc)
			{
				// License errors are swallowed here. All other exceptions are rethrown.
				if (!(exc is CallaTia.LicenseException))
					throw;
			}
			finally
			{
				UpdateButtons();
			}

			// Marks the preview as stale even after a cancelled dialog or a swallowed license
			// error, because this line runs after the try block either way.
			geändert = true;

		}
		
		/// <summary>
		/// UpdateButtons
		/// </summary>
		protected override void UpdateButtons()
		{
			// Disables everything except Neu, then enables buttons by state. A focused record
			// allows Bearbeiten, and Löschen only when the search list itself has focus. Edit mode
			// adds Speichern, Verwerfen and Export, and Aktualisieren only on the preview tab.
			buNeu.Enabled = true;

			buBearbeiten.Enabled = false;
			buLöschen.Enabled = false;

			buSpeichern.Enabled = false;
			buVerwerfen.Enabled = false;

			buExport.Enabled = false;
			buAktualisieren.Enabled = false;

			if (ActiveListView.FocusedItem != null)
			{
				buBearbeiten.Enabled = true;
				if (transaktionenSuchPanel1.LvTransaktion.ContainsFocus)
					buLöschen.Enabled = true;

				if (editiermodus)
				{
					buSpeichern.Enabled = true;
					buVerwerfen.Enabled = true;
					buExport.Enabled = true;

					if (tabControl1.SelectedTab == tabEdifact)
						buAktualisieren.Enabled = true;
				}
			}
			else if (editiermodus)
			{
				// Without a focused record, edit mode still allows saving and discarding, but
				// never export or refresh.
				buSpeichern.Enabled = true;
				buVerwerfen.Enabled = true;
			}
		}
		#endregion

		/// <summary>
		/// Erstellt einen neuen Datensatz vom Typ Transaktion
		/// </summary>
		/// <returns></returns>
		protected override FenvitoLockableDatenklasse DatensatzErstellen()
		{
			return new Transaktion();
		}

		/// <summary>
		/// Bei Klick auf Button Speichern wird der Funktion DatenÜbernehmen aufgerufen.
		/// Es werden die in der Maske angezeigten Daten in die zugehörenden Eigenschaften der Klasse Transaktion geschrieben.
		/// </summary>
		protected override void DatenÜbernehmen()
		{
			TA.Nummer = tbTaID.Text;
			// The creation date text must parse under the current culture. An empty export date
			// leaves TA.ExportDatum unchanged.
			TA.ErstellDatum = new FenvitoDate(DateTime.Parse(tbTaErstelldatum.Text));
			if (!tbTaExportDatum.Text.Equals(""))
				TA.ExportDatum = new FenvitoDate(DateTime.Parse(tbTaExportDatum.Text));
			// The status text must be a member name of TransaktionsStatus. Its numeric value is
			// stored as a char.
			TA.Status = (char)(int)Enum.Parse(typeof(EdifactEnums.TransaktionsStatus), tbTaStatus.Text.Trim());
			TA.DateiName = tbTaDateiname.Text;

			string ID = "";
			if (!tbTaEmpfängerNummer.Text.Equals(""))
			{
				// The recipient is stored by the business partner's ID, looked up from the number
				// shown. An empty number stores an empty string.
				ID = Geschäftspartner.GeschäftspartnerLaden(tbTaEmpfängerNummer.Text).ID.ToString();
			}
			TA.KundenID = ID;

			//Struktur in XML-Datei schreiben
			if (tlvEdifactStruktur.ItemsCount > 0)
			{
				// The first tree item is the root Transaktion node, so the whole structure with
				// its current values goes into Interchange as profile XML. Without a tree, a
				// single ASCII space is stored instead, which leaves Interchange non-empty.
				TA.Interchange = EdifactParser.XMLProfilErzeugen(dbConn, "transaktion", tlvEdifactStruktur.Items[0], tlvColInd);
			}
			else
				TA.Interchange = Encoding.ASCII.GetBytes(" ");

			// profilPicker1.Nummer must be an integer; an empty profile throws here.
			TA.ProfilID = Int32.Parse(profilPicker1.Nummer);
			TA.Log = tbFehler.Text;
			TA.Bezeichnung = tbTaBezeichnung.Text;
		}		

		protected override bool Speichern()
		{
			// Must be set before the base save, whose reload of the record reaches
			// TabAllgemeinLaden and TabEdifactLaden.
			speichern = true;
			if (base.Speichern())
			{
				// Null and empty arrays are both handled as "no messages yet", and one message
				// with a new running number is created per row. Only the null branch also writes
				// that number back into the Nr column.
				if (Nachricht == null)
				{
					// No messages loaded yet means a new transaction. Each row gets a fresh
					// running number, which is also written back into the "Nr" column.
					nachricht = new Nachricht[lvProfildaten.Items.Count];
					for (int i = 0; i < lvProfildaten.Items.Count; i++)
					{
						Nachricht[i] = new Nachricht(Datensatz);
						Nachricht[i].TransaktionenID = Datensatz.ID;
						// Objekt takes the text of the Zuordnung column, and ProfilID takes the
						// row's Tag, which ProfilDatenAktualisieren copied from the profile entry.
						Nachricht[i].Objekt = lvProfildaten.Items[i].SubItems[colNachrichtenZuordnung.Index].Text;
						Nachricht[i].ProfilID = int.Parse(lvProfildaten.Items[i].Tag.ToString());
						// Creates and saves the next running number for the Nummer column of the
						// messages table, then reads it back.
						LaufendeNummer next = new LaufendeNummer(dbConn, true, Tables.Edifactnachrichten.TableName, Tables.Edifactnachrichten.TableName + "." + Tables.Edifactnachrichten.Nummer.ColumnName, "1");
						next.Save();
						nachricht[i].Nummer = next.Nummer;
						lvProfildaten.Items[i].SubItems[colPDNachrichtenNr.Index].Text = next.Nummer;
						// editiermodus is switched on only for the duration of each message's Save
						// and switched off right after.
						editiermodus = true;
						Nachricht[i].Save();
						editiermodus = false;
					}
				}
				else if (Nachricht.Length == 0)
				{
					// Same as the null branch, except that the Nr column keeps its old text.
					nachricht = new Nachricht[lvProfildaten.Items.Count];
					for (int i = 0; i < lvProfildaten.Items.Count; i++)
					{						
						nachricht[i] = new Nachricht(Datensatz);
						nachricht[i].TransaktionenID = Datensatz.ID;
						nachricht[i].Objekt = lvProfildaten.Items[i].SubItems[colNachrichtenZuordnung.Index].Text;
						nachricht[i].ProfilID = int.Parse(lvProfildaten.Items[i].Tag.ToString());
						LaufendeNummer next = new LaufendeNummer(dbConn, true, Tables.Edifactnachrichten.TableName, Tables.Edifactnachrichten.TableName + "." + Tables.Edifactnachrichten.Nummer.ColumnName, "1");
						next.Save();
						nachricht[i].Nummer = next.Nummer;

						editiermodus = true;
						nachricht[i].Save();
						editiermodus = false;
					}
				}
				else
				{
					// The array is grown to the row count while existing entries keep their
					// positions. The new slots stay null and are filled in the loop below.
					if (nachricht.Length < lvProfildaten.Items.Count)
					{
						Nachricht[] alteNachrichten = (Nachricht[])nachricht.Clone();
						nachricht = new Nachricht[lvProfildaten.Items.Count];
						for (int i = 0; i < alteNachrichten.Length; i++)
						{
							Nachricht[i] = alteNachrichten[i];
						}

					}
					else if (Nachricht.Length > lvProfildaten.Items.Count)
					{
						// Surplus messages are deleted from the database, but the array keeps its
						// length. The loop below only touches the first Count entries.
						for (int i = Nachricht.Length - 1; i >= lvProfildaten.Items.Count; i--)
						{
							Nachricht[i].Delete();
						}
					}
					// Updates each row's message in place, matched by position: new assignment,
					// profile ID and number.
					for (int i = 0; i < lvProfildaten.Items.Count; i++)
					{
						if (Nachricht[i] == null)
							Nachricht[i] = new Nachricht(Datensatz);

						Nachricht[i].TransaktionenID = Datensatz.ID;
						Nachricht[i].Objekt = lvProfildaten.Items[i].SubItems[colNachrichtenZuordnung.Index].Text;
						Nachricht[i].ProfilID = int.Parse(lvProfildaten.Items[i].Tag.ToString());
						// Existing messages take their number from the "Nr" column. Rows that are
						// new there hold "0" or the number assigned earlier.
						Nachricht[i].Nummer = lvProfildaten.Items[i].SubItems[colPDNachrichtenNr.Index].Text;

						editiermodus = true;
						Nachricht[i].Save();
						editiermodus = false;
					}

				}


				// Both outcomes clear the flag and take TA out of edit mode.
				speichern = false;
				TA.LeaveEditmode();
				return true;
			}

			// A failed base save creates or changes no message.
			speichern = false;
			TA.LeaveEditmode();
			return false;
		}

		protected override void AktionenBeiBearbeiten()
		{
			// Editing starts on the message list, so a following Neu with that focus opens the
			// assignment dialog.
			lvProfildaten.Focus();
			geändert = true;
		}

		protected override void AktionenBeiNeu()
		{
			// A new transaction starts with an empty profile. Choosing one fills the message rows
			// through profilPicker1_AuswahlGeändert.
			profilPicker1.Focus();
			profilPicker1.EintragLöschen();
			geändert = true;
		}

		protected override void Löschen()
		{
			// Dependent data is deleted first. The transaction record is removed only when that
			// succeeds.
			if (EdifactParser.LöscheTransaktionsDaten(dbConn, TA.TransaktionenID))
				base.Löschen();
			else
				MessageBox.Show(Sprachtools.Translate("Das Löschen der Transaktion ist fehlgeschlagen. \nVon der Transaktion abhängige Daten konnten nicht gelöscht werden."), Sprachtools.Translate("Fehler beim Löschen"));
			geändert = true;
		}

		/// <summary>
		/// Ruft zuerst OnToolbarButtonClick der Basisklasse auf.
		/// Klick auf Aktualisieren erzeugt die Vorschau neu,
		/// Klick auf Exportieren schreibt die Nachricht in die Export-Datei.
		/// </summary>
		/// <param name="e">Der geklickte Button</param>
		protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{			
			// The base form handles the standard buttons first. The two added buttons are then
			// matched by reference.
			base.OnToolbarButtonClick(e);
			if(e.Button == buAktualisieren)
			{
				// The flag forces TabEdifactLaden to rebuild even when the tree is filled. It
				// takes effect only when the preview tab is selected and the transaction is not
				// new.
				aktualisieren = true;
				TabEdifactLaden();
				aktualisieren = false;
			}
			else if (e.Button == buExport)
			{				
				// Exports the current preview text as it is; it is not rebuilt first.
				Exportieren();
			}
		}
		#region Control-Events		
		private void buVerzeichnisImport_Click(object sender, EventArgs e)
		{
			VerzeichnisseEintragenDialog dlg = new VerzeichnisseEintragenDialog(this.user);
			dlg.ShowDialog();
		}
		
		private void buSchnittstellenDef_Click(object sender, EventArgs e)
		{
			// OK opens the EDIFACT interface dialog, and Cancel opens the general interface
			// editor.
			if (MessageBox.Show(Sprachtools.Translate("Edifact?") , Sprachtools.Translate(""), MessageBoxButtons.OKCancel) == DialogResult.OK)
			{
				EdifactSchnittstellenDialog dlg = new EdifactSchnittstellenDialog();
				dlg.ShowDialog();
			}
			else
			{
				SchnittstellenEditor dlg = new SchnittstellenEditor(this.user);
				dlg.ShowDialog();				
			}
		}		
	
		private void profilPicker1_AuswahlGeändert(object sender, EventArgs e)
		{
			// Outside edit mode, a picker change leaves the message rows alone.
			if (editiermodus)
				ProfilDatenAktualisieren();
			geändert = true;
		}

		private void buTest_Click(object sender, EventArgs e)
		{
		}
		
		private void buDatei_Click(object sender, EventArgs e)
		{
			// The chosen path is only shown here. DatenÜbernehmen stores it, and Exportieren
			// writes to it.
			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				tbTaDateiname.Text = saveFileDialog1.FileName;
			}
		}

		protected override void Verwerfen()
		{
			// The lock is left before the base drops a new transaction (the mask then shows none).
			TA.LeaveEditmode();
			base.Verwerfen();
		}
		#endregion
		#region Datenanzeige-Funktionen

		private void profilPicker1_Load(object sender, EventArgs e)
		{
		
		}
		private void LvTransaktion_SelectedIndexChanged(object Sender, EventArgs e)
		{
			// Sets the shared interchange reference to the selected transaction's ID before the
			// general tab is refreshed.
			EdifactFunktionen.interchangeReferenceNumber = transaktionenSuchPanel1.TAID;
			TabAllgemeinLaden();
		}
		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(tabControl1.SelectedTab == tabTransaktion)
			{
				if(TA == null)
					return;
				TabAllgemeinLaden();
			}
			else if(tabControl1.SelectedTab == tabEdifact)
			{
				if(TA == null)
					return;
				// A missing or empty stored interchange forces a rebuild through the aktualisieren
				// flag. Otherwise the existing tree is reused or reloaded.
				if (TA.Interchange == null || TA.Interchange.Length == 0)
				{
					aktualisieren = true;
					TabEdifactLaden();
					aktualisieren = false;
				}
				else
					TabEdifactLaden();
			}
			else if(tabControl1.SelectedTab == tabFehler)
			{
				if(TA == null)
					return;
				TabProtokollLaden();
			}

			// Whether Aktualisieren is enabled depends on the selected tab, so the buttons are
			// recomputed after every switch.
			UpdateButtons();
		}		

		private void tlvEdifactStruktur_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Highlighting needs generated interchange text and a focused tree item.
			if (!tbEdifactNachricht.Text.Equals("") && tlvEdifactStruktur.FocusedItem != null)
				EdifactElementSelektieren();
		}

		private void button2_Click(object sender, EventArgs e)
		{
			EdifactMappingEditor dlg = new EdifactMappingEditor(user, EdifactEnums.Bearbeitungstyp.nachricht);
			// The editor is shown only when its constructor has not already set Cancel.
			if (dlg.DialogResult != DialogResult.Cancel)
				dlg.ShowDialog();

		}		
		#endregion
		#region allgemeine Funktionen
		/// <summary>
		/// Diese Funktion erzeugt die Funktionalität für zusätzliche Buttons in der Buttonleiste
		/// </summary>
		private void ButtonHinzufügen()
		{
			// Inserted at toolbar positions 4 and 5. ImageIndex refers to the toolbar's own image
			// list.
			toolBar.Buttons.Insert(4, buExport);
			buExport.ImageIndex = 11;

			toolBar.Buttons.Insert(5, buAktualisieren);
			buAktualisieren.ImageIndex = 7;
		}

		/// <summary>
		/// Lädt die Daten der Registerkarte Allgemein
		/// </summary>
		private void TabAllgemeinLaden()
		{
			// For a new transaction a running reference number is reserved and saved at once.
			// Opening a new record therefore uses up a number even if it is never saved.
			if (TA.IsNew)
			{
				// A new transaction gets today's date and status Entwurf. It returns before the
				// message rows or the recipient fields are touched.
				FenvitoDate d = new FenvitoDate(DateTime.Now);
				tbTaErstelldatum.Text = d.Date.ToShortDateString();
				tbTaStatus.Text = EdifactEnums.TransaktionsStatus.Entwurf.ToString();
				//Eintrag Referenz-Nummer
				if (String.IsNullOrEmpty(TA.Nummer))
				{
					LaufendeNummer next = new LaufendeNummer(dbConn, true, Tables.Edifacttransaktionen.TableName, Tables.Edifacttransaktionen.TableName + "." + Tables.Edifacttransaktionen.aNummer.ColumnName,"1");
					next.Save();
					TA.Nummer = next.Nummer;
				}
				tbTaID.Text = TA.Nummer;
				// The default Bezeichnung is the translated "Transaktion{0}" text filled with the
				// new number.
				tbTaBezeichnung.Text = Sprachtools.Translate("Transaktion{0}", TA.Nummer);
				return;
			}
			else
			{
				tbTaErstelldatum.Text = TA.ErstellDatum.ToString();
				// Status is stored as a char holding the enum's numeric value. This maps it back
				// to the member name that DatenÜbernehmen parses again.
				tbTaStatus.Text = Enum.GetName(typeof(EdifactEnums.TransaktionsStatus), (int)TA.Status);
				tbTaID.Text = TA.Nummer;
				tbTaBezeichnung.Text = TA.Bezeichnung;

				if (transaktionenSuchPanel1.LvTransaktion.SelectedItems.Count > 0)
				{
					// The profile ID and name come from the selected search row, not from
					// TA.ProfilID.
					profilPicker1.DatensatzID = Int32.Parse(transaktionenSuchPanel1.ProfilID);					
					profilPicker1.Bezeichnung = transaktionenSuchPanel1.ProfilName;
				}

				if (TA.ExportDatum != null)
				{
					// A missing export date leaves the previous text in the box.
					tbTaExportDatum.Text = TA.ExportDatum.ToString();
				}				
				tbTaDateiname.Text = TA.DateiName;
			}

			// Skipped while saving, so the reload after the base save does not clear the message
			// rows that Speichern still reads.
			if (!speichern)
			{
				ProfilDatenAktualisieren();
			}
		}

		private void TabProtokollLaden()
		{
			if(TA == null)
				return;
		}

		/// <summary>
		/// Rebuilds the message rows. For each message in the chosen profile it adds one row per
		/// object assignment that the parser returns for the selected transaction, and then fills
		/// the recipient fields.
		/// </summary>
		private void ProfilDatenAktualisieren()
		{
			lvProfildaten.Items.Clear();
			// With a null result the list stays empty, but the recipient fields are still set
			// below.
			FenvitoListView profilDaten = EdifactParser.GetNachrichtenImProfil(dbConn, profilPicker1.Nummer);

			if (profilDaten != null)
			{				
				foreach (ListViewItem profilEintrag in profilDaten.Items)
				{
					// Each assignment yields one row. For example, a message with three assigned
					// objects appears three times with the same Tag and with Pos 0, 1 and 2.
					string[] objektZuordnungen = EdifactParser.GetObjectZuordnung(dbConn, profilEintrag.Tag.ToString(), transaktionenSuchPanel1.TAID);
					for (int i = 0; i < objektZuordnungen.Length; i++)
					{
						ListViewItem item = new ListViewItem(new string[lvProfildaten.Columns.Count]);
						// Pos counts within one message. The loaded message number, by contrast,
						// is picked by position in the whole list.
						item.SubItems[colPDNachrichtenPos.Index].Text = i.ToString();
						// With loaded messages, each row takes the number of the message at its
						// position in the whole list. Rows beyond the loaded messages show "0".
						if (Nachricht != null && lvProfildaten.Items.Count < Nachricht.Length)
							item.SubItems[colPDNachrichtenNr.Index].Text = Nachricht[lvProfildaten.Items.Count].Nummer;
						else
							item.SubItems[colPDNachrichtenNr.Index].Text = Sprachtools.Translate("0");
						// Type, version and profile come from sub-items 2, 3 and 4 of the parser's
						// profile entry.
						item.SubItems[colPDNachrichtenTyp.Index].Text = profilEintrag.SubItems[2].Text;
						item.SubItems[colPDNachrichtenVersion.Index].Text = profilEintrag.SubItems[3].Text;
						item.SubItems[colPDNachrichtenProfil.Index].Text = profilEintrag.SubItems[4].Text;
						// Speichern parses the Tag into ProfilID, and GetNachrichtenIDs and
						// StrukturErzeugen use it as the message ID.
						item.Tag = profilEintrag.Tag;
						item.SubItems[colNachrichtenZuordnung.Index].Text = objektZuordnungen[i];
						lvProfildaten.Items.Add(item);
					}
				}
				lvProfildaten.SelectNextItem();
			}

			// With a search row selected, the recipient comes from that row. Otherwise it comes
			// from the profile's recipient identification, or stays empty when the profile has
			// none.
			if (transaktionenSuchPanel1.LvTransaktion.SelectedItems.Count > 0)
			{
				tbTaEmpfängerNummer.Text = transaktionenSuchPanel1.KundenNummer;
				tbTaEmpfängerName.Text = transaktionenSuchPanel1.KundenName;
			}
			else
			{
				string[] ident = EdifactParser.GetEmpfängerIdentifikation(dbConn, profilPicker1.Nummer);
				if (ident != null)
				{
					tbTaEmpfängerNummer.Text = ident[0];
					tbTaEmpfängerName.Text = ident[1];
				}
				else
				{
					tbTaEmpfängerNummer.Text = Sprachtools.Translate("");
					tbTaEmpfängerName.Text = Sprachtools.Translate("");
				}
			}
		}

		/// <summary>
		/// Returns one entry per row that is non-empty only at the start of each Tag run, so
		/// StrukturErzeugen handles each message ID once.
		/// </summary>
		private string[] GetNachrichtenIDs()
		{
			string[] ids = new string[lvProfildaten.Items.Count];
			// With no rows, an empty array is returned before Items[0] is read.
			if (ids.Length == 0)
				return ids;
			ids[0] = lvProfildaten.Items[0].Tag.ToString();
			for (int i = 1; i < lvProfildaten.Items.Count; i++)
			{
				// Only the first row of each run of equal Tags keeps its ID; the other rows get
				// "". Rows are assumed to be grouped by Tag. For example, Tags A,A,B give
				// "A","","B".
				if (lvProfildaten.Items[i].Tag.ToString() != lvProfildaten.Items[i - 1].Tag.ToString())
				{
					ids[i] = lvProfildaten.Items[i].Tag.ToString();
				}
				else
					ids[i] = "";
			}
			return ids;
		}

		/// <summary>
		/// Counts the rows with the given Tag across the whole list, not only within one run.
		/// </summary>
		private int GetNachrichtenZahlProID(string nachrichtenID)
		{
			int anzahl = 0;
			for (int i = 0; i < lvProfildaten.Items.Count; i++)
			{
				if (lvProfildaten.Items[i].Tag.ToString() == nachrichtenID)
					anzahl++;
			}
			return anzahl;
		}

		/// <summary>
		/// Loads the profile XML, inserts extra copies for each message ID, turns the document into
		/// tree items under a new root Transaktion item, and lets the parser remove superfluous
		/// elements.
		/// </summary>
		private void StrukturErzeugen()
		{
			labelFortschritt.Text = Sprachtools.Translate("Struktur wird erzeugt...");
			// Lets the label repaint before the long-running parser calls.
			Application.DoEvents();

			EdifactParser p = new EdifactParser();
			XmlDocument doc = EdifactParser.ProfilLaden(dbConn, profilPicker1.Nummer);
			string[] nachrichtenIDs = GetNachrichtenIDs();
			foreach (string id in nachrichtenIDs)
			{
				if (!id.Equals(""))
				{
					// Passes one less than the number of rows for this message ID, which is taken
					// to be the count of extra copies. For example, 3 rows with the same Tag give
					// 2.
					doc = EdifactParser.InsertNachrichtenInProfil(doc, id, GetNachrichtenZahlProID(id) - 1, tlvColInd);
				}
			}
			TreeListViewItem strukturListe = EdifactParser.EdifactStrukturAusProfil(dbConn, doc, tlvColInd, true, "0");
			strukturListe.Items.Sortable = false;

			Application.DoEvents();
			Console.Out.WriteLine(doc.OuterXml.ToString());
			tlvEdifactStruktur.Items.Clear();
			tlvEdifactStruktur.Items.Sortable = false;
			TreeListViewItem transaktionItem = new TreeListViewItem(new string[tlvEdifactStruktur.Columns.Count]);
			transaktionItem.SubItems[tlvColInd.struktur].Text = Sprachtools.Translate("Transaktion");
			// The root item's assignment column holds the transaction's ID.
			transaktionItem.SubItems[tlvColInd.Zuordnung].Text = TA.ID.ToString();

			transaktionItem.Items.Sortable = false;
			transaktionItem.Items.AddRange(strukturListe.Items);

			tlvEdifactStruktur.Items.Add(transaktionItem);
			tlvEdifactStruktur.Visible = false;
			labelFortschritt.Text = Sprachtools.Translate("Überflüssige Elemente werden entfernt...");
			// The bar's Maximum is set only later in ProgressBarAktivieren. Here 10 must fit the
			// current Maximum.
			progressBar.Value = 10;
			Application.DoEvents();
			// The tree stays hidden during the cleanup and is shown again right after.
			EdifactParser.CleanEdifactStruktur(tlvEdifactStruktur, tlvColInd);
			tlvEdifactStruktur.Visible = true;
		}

		private void NachrichtErzeugen()
		{
			labelFortschritt.Text = Sprachtools.Translate("Nachricht wird erzeugt...");
			Application.DoEvents();
			TreeListViewItem tempList = new TreeListViewItem(new string[tlvEdifactStruktur.Columns.Count]);
			tempList.Items.Sortable = false;
			tempList.Items.AddRange(tlvEdifactStruktur.Items);
			// The text is generated from the root item alone, with the parser's current
			// separators, which the UNA step in WerteBerechnen may have changed.
			tbEdifactNachricht.Text = EdifactParser.EdifactNachrichtErzeugen("", tlvEdifactStruktur.Items[0], tlvColInd, EdifactParser.Trennzeichen);
		}

		/// <summary>
		/// Walks every item of the expanded structure once. It counts messages and segments in the
		/// shared EdifactFunktionen fields, resolves #LS, #PS and #FS assignments against the
		/// current object, and tests each value's characters and data type, logging the findings to
		/// the protocol.
		/// </summary>
		private void WerteBerechnen()
		{
			labelFortschritt.Text = Sprachtools.Translate("Konvertierung der Daten...");
			Application.DoEvents();
			zeichenfehlerErsetzen = false;
			// The interchange reference for this run is the transaction number.
			EdifactFunktionen.interchangeReferenceNumber = TA.Nummer;
			// An empty tree adds nothing to the protocol.
			if (tlvEdifactStruktur.Items.Count > 0)
			{
				FehlerZeichen = "";
				tbFehler.Text += NeuerProtokollAbschnitt();

				bool filterAktiv = false;
				// The shared group and message counters restart for each run.
				EdifactFunktionen.anzahlGruppen = 0;
				EdifactFunktionen.anzahlNachrichten = 0;

				//Identifikationsstring des Sender (bzw Empfängers) holen
				string[] ident = EdifactParser.GetInterchangeIdentifikation(dbConn, profilPicker1.Nummer);


				tlvEdifactStruktur.TopItem.Selected = true;
				tlvEdifactStruktur.TopItem.Focused = true;
                // Steps back from the top item until a root item is selected, so the walk below
                // starts at the root "Transaktion" node. This needs at least one selected item,
                // which the two lines above make sure of.
                while (tlvEdifactStruktur.SelectedItems[0].Parent != null)
                    tlvEdifactStruktur.SelectPrevItem();
				// Focuses the control and expands every node, so the walk below also visits
				// children.
				tlvEdifactStruktur.Select();
				tlvEdifactStruktur.ExpandAll();

				// The walk continues while SelectNextItem returns true. Because it is called
				// before the first check, the body starts at the item after the root.
				while (tlvEdifactStruktur.SelectNextItem())
				{
					// Walks the expanded tree item by item through SelectNextItem, so every step
					// below reads FocusedItem. Helpers such as TrennzeichenSetzen or
					// Zuordnung_Liste may move the focus themselves, and the next step then starts
					// from wherever they left it.
					if (tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.struktur].Text.IndexOf("UNA") != -1)
					{
						// After the UNA item has set the separators, the cursor is moved one extra
						// step. The item right after UNA is therefore checked by the tests below
						// in place of UNA itself.
						EdifactParser.TrennzeichenSetzen(tlvEdifactStruktur, tlvColInd);
						tlvEdifactStruktur.SelectNextItem();
					}
					
					if (tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.struktur].Text.IndexOf("UNH") != -1)
					{
						// Each UNH item counts as one message.
						if (!filterAktiv)
							EdifactFunktionen.anzahlNachrichten++;
						// Starts at -1 because the UNH item itself also carries the "segment" tag
						// and is counted just below. The count for the message therefore starts at
						// zero.
						EdifactFunktionen.anzahlSegmenteInNachricht = -1;
						// The Nummer column must hold an integer that is a valid row index of
						// lvProfildaten.
						string index = tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Nummer].Text;
						// The Nummer column of an UNH item holds the message's row position. That
						// position picks both the assignment row in lvProfildaten and the matching
						// entry in the nachricht array. Rows without a loaded message use the
						// number shown in their "Nr" column.
						objekt = EdifactParser.GetObjektFromCode(user, lvProfildaten.Items[int.Parse(index)].SubItems[colNachrichtenZuordnung.Index].Text);
						int nr = int.Parse(index);
						EdifactFunktionen.nachrichtenReferenceNumber = (Nachricht != null && nr < Nachricht.Length && Nachricht[nr] != null) ? Nachricht[nr].Nummer : lvProfildaten.Items[nr].SubItems[colPDNachrichtenNr.Index].Text;
					}
					// For a message whose segments follow as UNH, S1, S2, the counter reads 0, 1
					// and 2 when each segment's own assignments are resolved.
					if (tlvEdifactStruktur.FocusedItem.Tag.Equals("segment"))
					{
						EdifactFunktionen.anzahlSegmenteInNachricht++;
					}
					
					string zuordnung = "";
					//Element hat #LS Zuordnung
					if (tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text.IndexOf("#LS") != -1)
					{
						// List assignments receive the tree and may change items and the focus
						// themselves. No result is checked here.
						EdifactParser.Zuordnung_Liste(dbConn, tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text, objekt, tlvEdifactStruktur, tlvColInd);
					}

					//Element hat #PS Zuordnung
					if (tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text.IndexOf("#PS") != -1)
					{
						zuordnung = EdifactParser.Zuordnung_Pfad(dbConn, tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text, objekt);
						// When the returned path value equals the input, the assignment could not
						// be resolved and is logged as an error. Any other value replaces the
						// assignment text in place.
						if (tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text.Equals(zuordnung))
						{
							tbFehler.Text = tbFehler.Text + "Zuordnungsfehler: " + zuordnung + "   (" + tlvEdifactStruktur.FocusedItem.FullPath + ")\n";
						}
						else
							tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text = zuordnung;
					}

					//Element hat #FS Zuordnung
					if (tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text.IndexOf("#FS") != -1)
					{
						// Function assignments also receive the tree. An unchanged result is
						// logged the same way as for #PS.
						zuordnung = EdifactParser.Zuordnung_Funktion(dbConn, tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text, objekt, tlvEdifactStruktur);
						if (tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text.Equals(zuordnung))
						{
							tbFehler.Text = tbFehler.Text + "Zuordnungsfehler: " + zuordnung + "   (" + tlvEdifactStruktur.FocusedItem.FullPath + ")\n";
						}
						else
							tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text = zuordnung;						
					}

					//Datentyptest
					EdifactDataTyp datentyp = new EdifactDataTyp("", 0, 0);
					// Only "field" items carry type, min and max columns. All other items keep the
					// empty default type with length 0..0.
					if (tlvEdifactStruktur.FocusedItem.Tag.Equals("field"))
					{
						// Min and Max must parse as integers on every field item.
						datentyp = new EdifactDataTyp(tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Typ].Text,
							Int32.Parse(tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Min].Text),
							Int32.Parse(tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Max].Text));
					}
					// Items with an empty assignment skip both the character test and the type
					// test.
					if (tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text.Length > 0)
					{
						//Zeichen-Syntax-Test
						string[] fehlerListe = EdifactParser.SyntaxTest(tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text, ident[0], datentyp);

						//Fehler werden ersetzt
						if (fehlerListe != null)
						{
							//Sollen alle Fehler automatisch ersetzt werden?
							bool machen = false;
							// Once the user has answered Yes, zeichenfehlerErsetzen stays true for
							// the rest of this run. All later invalid characters are then replaced
							// without asking again.
							if (!zeichenfehlerErsetzen)
							{
								// Builds the text shown to the user, with each distinct non-empty
								// character once and each preceded by a space. For the errors a,
								// b, a it reads " a b".
								string fehlerZeichen = "";
								foreach (string s in fehlerListe)
								{
									//doppelte Anzeige der Zeichen verhindern
									if (s.Length > 0)
									{
										if (fehlerZeichen.IndexOf(s) == -1)
										{
											fehlerZeichen = fehlerZeichen + " " + s;
										}
									}
								}
                                // Yes replaces these characters and every later set without
                                // asking. No replaces only this element's characters. Cancel
                                // leaves them as they are.
                                DialogResult result = MessageBox.Show(Sprachtools.Translate("Während der Konvertierung wurden ungültige Zeichen gefunden: {0}\n Alle Fehler korrigieren = Ja\n Nur diesenFehler korrigieren = Nein\n Fehler nicht korrigieren = Abbrechen", fehlerZeichen), Sprachtools.Translate("Konvertierungsfehler"), MessageBoxButtons.YesNoCancel);								
								if (result == DialogResult.Yes)
								{
									machen = true;
									zeichenfehlerErsetzen = true;
								}
								else if (result == DialogResult.No)
								{
									machen = true;
								}
							}
							else
							{
								machen = true;
							}

							if (machen)
							{
								// Replaces each failing character in the item's value and logs
								// every successful replacement with the item's path.
								foreach (string fehlerElement in fehlerListe)
								{
									//leere Fehlereinträge überspringen
									if (fehlerElement.Length > 0)
									{
										// The conversion gets the same identification and data
										// type as the syntax test.
										string ersetzung = EdifactParser.ZeichenKonvertierung(fehlerElement, ident[0], datentyp);
										// If the conversion returns the same text, the character
										// has no replacement. It is collected in FehlerZeichen
										// once and reported at the end of the run.
										if (!ersetzung.Equals(fehlerElement))
										{
											//Fehlerelement wurde im Elementinhalt erfolgreich ersetzt
											tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text = tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text.Replace(fehlerElement, ersetzung);
											tbFehler.Text = tbFehler.Text + "Ersetzung: " + fehlerElement + "-->" + ersetzung + "   (" + tlvEdifactStruktur.FocusedItem.FullPath + ")\n";
										}
										else
										{										
											if (FehlerZeichen.IndexOf(fehlerElement) == -1)
											{
												FehlerZeichen = FehlerZeichen + fehlerElement + " ";
											}
										}
									}
								}
								machen = false;
							}
						}

						if (tlvEdifactStruktur.FocusedItem.Tag.Equals("field"))
						{
							// The type test runs on the value after any replacements above.
							int datentypError = EdifactParser.DatentypTest(tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text, datentyp);
							if (datentypError < 0)
							{
								string errorText = "";
								// DatentypTest returns -1 when the value is shorter than the
								// minimum length, -2 when it is longer than the maximum, and -3
								// when a numeric value is expected. Any other negative value logs
								// an empty error text.
								switch (datentypError)
								{
									case -1:
										errorText = "Fehler: Min-Länge (" + datentyp.minLength.ToString() + ") unterschritten!";
										break;
									case -2:
										errorText = "Fehler: Max-Länge (" + datentyp.maxLength.ToString() + ") überschritten! ";
										break;
									case -3:
										errorText = "Fehler: Numerischer Wert erwartet!";
										break;
								}
								// Each type error opens its own timestamped protocol section.
								tbFehler.Text = tbFehler.Text + NeuerProtokollAbschnitt();
								tbFehler.Text = tbFehler.Text + errorText + "   (" + tlvEdifactStruktur.FocusedItem.FullPath + ")\n";
							}
						}
					}
					// One progress step per visited item, matching the range set in
					// ProgressBarAktivieren.
					IncrementProgressBar();
				}


				//Fehlerzeichen werden angezeigt
				if (FehlerZeichen.Length > 0)
				{
					// Remembers where the closing block starts, so only that part is colored.
					int fehlerAnfang = tbFehler.TextLength;
					tbFehler.Text = tbFehler.Text + NeuerProtokollAbschnitt();
					tbFehler.Text = tbFehler.Text + "Fehler: Es konnten nicht alle illegalen Zeichen ersetzt werden!\n";
					// Colors the closing error block red after the final text has been set.
					tbFehler.Text = Sprachtools.Translate("{0}   Zeichen: {1}", new object[2]{tbFehler.Text, FehlerZeichen});
					tbFehler.Select(fehlerAnfang, tbFehler.TextLength - fehlerAnfang);
					tbFehler.SelectionColor = Color.Red;
					// Clears the selection again after coloring.
					tbFehler.Select(0, 0);
				}
			}
		}

		private string NeuerProtokollAbschnitt()
		{
			// The time parts are not zero-padded. For example, 9:05:03 is written as 9:5:3.
			return "==========\n" + 
				new FenvitoDate(DateTime.Now).ToString() + " " + 
				DateTime.Now.TimeOfDay.Hours + ":" + 
				DateTime.Now.TimeOfDay.Minutes + ":" +
				DateTime.Now.TimeOfDay.Seconds +
				"\n----------\n";
		}

		private void ProgressBarAktivieren()
		{
			progressValue = 1;
			progressBar.Minimum = 0;
			// The range covers all tree items, matching the one-step-per-item walk in
			// WerteBerechnen.
			progressBar.Maximum = tlvEdifactStruktur.ItemsCount;			
			// Starts at 20 within the range 0..ItemsCount, or at the maximum for smaller trees.
			progressBar.Value = Math.Min(20, progressBar.Maximum);
		}

		private void IncrementProgressBar()
		{
			// Pumps window messages so the bar repaints during the synchronous walk.
			progressBar.Increment(progressValue);
			Application.DoEvents();
		}

		/// <summary>
		/// In edit mode it rebuilds the structure from the profile and computes the values.
		/// Otherwise it reloads the structure stored in TA.Interchange. In both cases the
		/// interchange text is then generated from the tree.
		/// </summary>
		private void TabEdifactLaden()
		{
			// The placeholder stays when one of the early returns below is taken.
			tbEdifactNachricht.Text = Sprachtools.Translate("Es existiert noch keine Zuordnung.");
			// The interchange is built from the saved transaction's messages (Speichern makes them): its tab
			// is loaded as it is shown (tabControl1_SelectedIndexChanged), a new transaction's once it is saved.
			if (tabControl1.SelectedTab != tabEdifact || TA.IsNew)
				return;
			// This shortcut applies only when the stored interchange exists but is empty and no
			// message has an assignment. Otherwise the code below runs and may build or load the
			// structure.
			if (TA.Interchange != null)
			{
				if (lvProfildaten.Items.Count == 0 || 
					lvProfildaten.Items[0].SubItems[colNachrichtenZuordnung.Index].Text.Equals(""))
				{
					//keine Nachrichten vorhanden
					if (TA.Interchange.Length == 0)
					{
						tbEdifactNachricht.Text = Sprachtools.Translate("Es existiert noch keine Zuordnung.");
						return;
					}
				}
			}
			Application.DoEvents();
			// Nothing is loaded while Speichern runs.
			if (!speichern)
			{
				// Dropping a stale tree also makes ItemsCount zero, which forces the
				// rebuild-or-reload branch below.
				if (geändert)
					tlvEdifactStruktur.Items.Clear();

				// When the dialog is editable, the structure is rebuilt from the profile.
				// Otherwise the XML stored in TA.Interchange is reloaded, as long as it is not
				// empty.
				if (aktualisieren || tlvEdifactStruktur.ItemsCount == 0)
				{
					if (editiermodus)
					{
						gbInterchange.Visible = false;
						gbStruktur.Visible = false;
						fenvitoSplitter1.Visible = false;
						panelFortschritt.Visible = true;
						progressBar.Visible = true;
						// Value 1 must fit the bar's current range. ProgressBarAktivieren sets the
						// real range once the structure exists.
						progressBar.Value = 1;
						tbEdifactNachricht.Text = Sprachtools.Translate("");
						// The order matters. Structure first, then the progress range over its
						// items, then value calculation, then text generation from the filled
						// tree.
						StrukturErzeugen();
						ProgressBarAktivieren();
						EdifactFunktionen.interchangeReferenceNumber = TA.Nummer;
						WerteBerechnen();
						NachrichtErzeugen();
						
						progressBar.Visible = false;
						panelFortschritt.Visible = false;
						// The fresh tree stays current until the next change marks it stale again.
						geändert = false;

						gbInterchange.Visible = true;
						gbStruktur.Visible = true;
						fenvitoSplitter1.Visible = true;
					}
					else
					{
						if (TA.Interchange != null && TA.Interchange.Length > 0)
						{
							// The stored bytes are the XML that DatenÜbernehmen wrote. They are
							// parsed back into the same kind of tree that StrukturErzeugen builds,
							// but no values are recomputed.
							MemoryStream strm = new MemoryStream(TA.Interchange);
							strm.Position = 0;
							XmlDocument doc = new XmlDocument();
							doc.Load(strm);
							TreeListViewItem strukturListe = EdifactParser.EdifactStrukturAusProfil(dbConn, doc, tlvColInd, true, "0");
							strukturListe.Items.Sortable = false;

							tlvEdifactStruktur.Items.Clear();
							tlvEdifactStruktur.Items.Sortable = false;
							TreeListViewItem transaktionItem = new TreeListViewItem(new string[tlvEdifactStruktur.Columns.Count]);
							transaktionItem.SubItems[tlvColInd.struktur].Text = Sprachtools.Translate("Transaktion");
							// Here the root's assignment column takes the search panel's TAID
							// rather than TA.ID.
							transaktionItem.SubItems[tlvColInd.Zuordnung].Text = transaktionenSuchPanel1.TAID;
							transaktionItem.Items.Sortable = false;
							transaktionItem.Items.AddRange(strukturListe.Items);

							tlvEdifactStruktur.Items.Add(transaktionItem);
							tlvEdifactStruktur.Items[0].Expand();
							
							NachrichtErzeugen();
						}
					}
				}
				else
				{
					// Reached when the tree already has items and no rebuild is forced. The tree
					// is still replaced by the stored structure.
					if (TA.Interchange.Length > 0)
					{
						MemoryStream strm = new MemoryStream(TA.Interchange);
						strm.Position = 0;
						XmlDocument doc = new XmlDocument();
						doc.Load(strm);
						TreeListViewItem strukturListe = EdifactParser.EdifactStrukturAusProfil(dbConn, doc, tlvColInd, true, "0");
						strukturListe.Items.Sortable = false;

						tlvEdifactStruktur.Items.Clear();
						tlvEdifactStruktur.Items.Sortable = false;
						TreeListViewItem transaktionItem = new TreeListViewItem(new string[tlvEdifactStruktur.Columns.Count]);
						transaktionItem.SubItems[tlvColInd.struktur].Text = Sprachtools.Translate("Transaktion");
						transaktionItem.SubItems[tlvColInd.Zuordnung].Text = transaktionenSuchPanel1.TAID;
						transaktionItem.Items.Sortable = false;
						transaktionItem.Items.AddRange(strukturListe.Items);

						tlvEdifactStruktur.Items.Add(transaktionItem);
						tlvEdifactStruktur.Items[0].Expand();

						NachrichtErzeugen();
					}
				}
			}
		}

		/// <summary>
		/// Markiert das ausgewählte Strukturelement in der Nachrichtenvorschau
		/// </summary>
		private void EdifactElementSelektieren()
		{
			int start = 0;
			int length = -1;
			string searchElement = tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.struktur].Text;
			// Structure names end in an underscore and an occurrence index. For NAD_2, pos is 2
			// and the loop below finds the third occurrence.
			int pos = int.Parse(searchElement.Substring(searchElement.IndexOf("_") + 1));

			// Segments are searched by their name without the suffix. Other items are searched by
			// their value, whose length then sets the selection length.
			if (tlvEdifactStruktur.FocusedItem.Tag.Equals("segment"))
			{
				searchElement = searchElement.Substring(0, searchElement.IndexOf("_"));
			}
			else
			{
				searchElement = tlvEdifactStruktur.FocusedItem.SubItems[tlvColInd.Zuordnung].Text;
				length = searchElement.Length;
			}

			for (int i = 0; i <= pos; i++)
			{
				// Each pass searches on from the previous match, so this finds the pos-th
				// occurrence.
				start = tbEdifactNachricht.Text.IndexOf(searchElement, i == 0 ? 0 : start + 1);
			}

			if (length == -1)
			{
				// For a segment, the selection runs up to the next segment separator after the
				// match.
				length = tbEdifactNachricht.Text.IndexOf(EdifactParser.Trennzeichen[tzPos.SEG], start) - start;
			}
			tbEdifactNachricht.SelectionStart = start;
			tbEdifactNachricht.SelectionLength = length;
		}
		/// <summary>
		/// Setzt den Status der Transaktion, speichert sie und aktualisiert die Trefferliste
		/// </summary>
		/// <param name="neuerStatus"></param>
		private void StatusÄndern(EdifactEnums.TransaktionsStatus neuerStatus)
		{
			// Saves TA directly, outside the base form's save path.
			TA.Status = (char)neuerStatus;
			TA.Save();
			// The list's selected row is updated with the saved transaction. A row must be
			// selected here, or SelectedItems[0] throws.
			int index = transaktionenSuchPanel1.LvTransaktion.SelectedItems[0].Index;
			// Refreshes the selected row so the list shows the new status.
			transaktionenSuchPanel1.UpdateListViewItem(transaktionenSuchPanel1.LvTransaktion.SelectedItems[0], TA);
		}
		/// <summary>
		/// Speichert den Interchange in eine Textdatei ab       
		/// </summary>      
		private void Exportieren()
		{
			try
			{
				// Lines are written without line breaks between them, so the file holds the
				// interchange as one continuous text.
				using (StreamWriter wr = File.CreateText(tbTaDateiname.Text))
				{
					foreach (string line in tbEdifactNachricht.Lines)
						wr.Write(line);
					wr.Close();
				}
				// The status becomes exportiert only after the whole file has been written and
				// closed.
				StatusÄndern(EdifactEnums.TransaktionsStatus.exportiert);
				FenvitoEvents.Notification(Sprachtools.Translate("Der Exportvorgang war erfolgreich."), Sprachtools.Translate("Exportvorgang"));
			}
			catch (Exception exc)
			{
				// Any failure, including an empty file name, marks the transaction as failed and
				// saves that status.
				StatusÄndern(EdifactEnums.TransaktionsStatus.fehlgeschlagen);
				MessageBox.Show(Sprachtools.Translate("Der Exportvorgang war nicht erfolgreich.\nFehler: {0}", exc.Message), Sprachtools.Translate("Exportvorgang"));
			}
		}
		#endregion

		
		
	}
}
