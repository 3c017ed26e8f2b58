/*
 * Provides a mapping editor form. The left tree lists interface objects with their assignment IDs.
 * The right tree shows the segment, group, composite and field structure of an EDIFACT message, a
 * stored profile or a fixed interchange frame, and each leaf's Zuordnung cell holds a mapping
 * string. A constructor stores the profile identity and then calls InitTVEdifactstruktur and
 * InitTVDatenstruktur; addTlvItem builds the structure tree from parser XML, stripping metadata
 * children before it recurses. Mapping strings use markers: #PS#id#PE# for an interface object,
 * #FS#call#FE# for a function and #LS#...#LE# for a position list. SaveNodes rebuilds XML in the
 * child order addTlvItem reads, and ProfilSpeichern stores it as a UTF-8 blob by insert or update.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Data;
using WindowsControlLibrary;
using Benutzerverwaltung;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.IO;
using System.Text;
using System.Reflection;
using System.Drawing.Imaging;
using BelegeModul;
using static Fenvito.Dal.Schema.Tables;
using Fenvito.Dal;
using Fenvito.Globalization;

namespace EDIFACT
{
	/// <summary>
	/// Zusammenfassung für Edifakt-Mapping-Editor.
	/// Der Mapping-Editor ordnet die Schnittstellenobjekte den Elementen von EDIFACT-Profilen, Nachrichten und Rahmen zu
	/// und speichert die Profile in der Datenbank.
	/// </summary>
	public class EdifactMappingEditor : WindowsControlLibrary.FenvitoBaseForm
	{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ContextMenu cmEdifactStruktur;
    private System.Windows.Forms.MenuItem miAufheben;
    private System.Windows.Forms.ColumnHeader colStruktur;
    private System.Windows.Forms.TreeListView tlvEdifactStruktur;
    private System.Windows.Forms.ColumnHeader colMK;
    private System.Windows.Forms.ColumnHeader colTyp;
		private System.Windows.Forms.ColumnHeader colMin;
    private System.Windows.Forms.ColumnHeader colMax;
    private System.Windows.Forms.ColumnHeader colWiederholung;
    private System.Windows.Forms.ColumnHeader colBeschreibung;
    private System.Windows.Forms.ColumnHeader colZuordnung;
    
    private System.Windows.Forms.MenuItem miFunktion;
    private System.Windows.Forms.ColumnHeader colNummer;
    private System.Windows.Forms.MenuItem miWiederholen;
    private System.Windows.Forms.MenuItem miElementLöschen;
    private System.Windows.Forms.MenuItem miZuordnungKopieren;
    private System.Windows.Forms.MenuItem miZuordnungEinfügen;
    private System.Windows.Forms.MenuItem miUnterknotenErweitern;
    private System.Windows.Forms.MenuItem miNachrichtEinfügen;
    private System.Windows.Forms.MenuItem miNachrichtLöschen;
    private System.Windows.Forms.ColumnHeader colStrukturName;
    private System.Windows.Forms.ColumnHeader colStrukturID;
    private System.Windows.Forms.TreeListView tvDatenstruktur;
    private System.Windows.Forms.ImageList imageList1;
    private System.Windows.Forms.ImageList imageList2;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.GroupBox groupBox4;
    protected BelegeModul.IBeleg beleg;
    protected System.Type belegArt;
    /// <summary>
    /// Background restored on every cell of a row when its mapping is removed; it equals the Beige
    /// background that InitializeComponent gives both trees.
    /// </summary>
    private Color notSelectColor = Color.Beige;
    /// <summary>
    /// True when the form was opened on a stored profile, so ProfilSpeichern first offers to
    /// overwrite that row instead of inserting a new one; the frame branch of InitTVEdifactstruktur
    /// sets it back to false.
    /// </summary>
    private bool geladenesProfil = false;
    /// <summary>
    /// Chooses what InitTVEdifactstruktur loads: a stored profile, a message definition, the fixed
    /// frame, or a message profile inserted at the focused row.
    /// </summary>
    private EdifactEnums.Bearbeitungstyp bearbeitungsTyp;
    private WindowsControlLibrary.FenvitoButton buÜbertragen;
    private WindowsControlLibrary.FenvitoButton buÜbertragenAufheben;
    private WindowsControlLibrary.FenvitoTextBox tbObjektSuche;
    private WindowsControlLibrary.FenvitoLabel label1;
    /// <summary>
    /// Profile ID shown in the Nr box; new profiles get "0", and for a loaded profile it is
    /// concatenated into the update condition in ProfilSpeichern.
    /// </summary>
    private string profilID;
    private string profilTyp;
    private string profilName;
    /// <summary>
    /// msgVersion and msgRelease are always used joined: "D" and "96A" give the key "D96A" that
    /// goes to the parser, the interface object source and the function texts.
    /// </summary>
    private string msgTyp;
    private string msgVersion;
    private string msgRelease;
    private string msgContrAgency;
    /// <summary>
    /// Set by each editing action; UpdateButtons enables the save button only while this is true,
    /// and no method in this class sets it back to false.
    /// </summary>
    private bool bearbeitet = false;
    private WindowsControlLibrary.FenvitoButton buSuchen;
    private WindowsControlLibrary.FenvitoTextBox tbProfilID;
    private WindowsControlLibrary.FenvitoLabel label2;
    private WindowsControlLibrary.FenvitoLabel label3;
    private WindowsControlLibrary.FenvitoTextBox tbProfilName;
    private WindowsControlLibrary.FenvitoLabel label5;
    private WindowsControlLibrary.FenvitoTextBox tbProfilTyp;
    private WindowsControlLibrary.FenvitoLabel labelNachricht;
    private WindowsControlLibrary.FenvitoTextBox tbNachrichtenTyp;
    private WindowsControlLibrary.FenvitoTextBox tbNachrichtenVersion;
    private WindowsControlLibrary.FenvitoComboBox cbZielobjekt;

    /// <summary>
    /// Opens the editor without a profile: bearbeitungsTyp keeps its default value, and after the
    /// tree setup the user is asked whether to register the directories, which opens
    /// VerzeichnisseEintragenDialog.
    /// </summary>
    public EdifactMappingEditor(Benutzerverwaltung.User user)
        : base(user, CallaTia.LizenzTyp.WaWi_EDIFACT, "43")
    {
      this.user = user;
      InitializeComponent();

      this.HandBuchTyp = HandBuchTyp.Edifact;

      beleg = null;
      // Must not be null before InitTVEdifactstruktur, which calls profilTyp.Equals; with "" the
      // non-message branch runs and the message fields stay hidden.
      profilTyp = "";

      InitTVEdifactstruktur();

      if (MessageBox.Show(Sprachtools.Translate("Eintragen?"), Sprachtools.Translate("Eintragen"), MessageBoxButtons.YesNo) == DialogResult.Yes)
      {
        Tools.VerzeichnisseEintragenDialog VEDialog = new EDIFACT.Tools.VerzeichnisseEintragenDialog(user, @"C:\Dokumente und Einstellungen\entwickler\Eigene Dateien\dipl\Arbeit\Directories");
        VEDialog.ShowDialog();
      }
    }

    /// <summary>
    /// Opens a stored profile: its name and, for message profiles, type, version, release and
    /// agency are read from the database before both trees are filled from them.
    /// </summary>
    public EdifactMappingEditor(Benutzerverwaltung.User user, string profilID, string profilTyp)
        : base(user, CallaTia.LizenzTyp.WaWi_EDIFACT, "43")
    {
      this.user = user;
      InitializeComponent();

      this.profilID = profilID;
      this.profilTyp = profilTyp;
      this.profilName = EdifactParser.GetProfilName(dbConn, profilID);
      this.bearbeitungsTyp = EdifactEnums.Bearbeitungstyp.profil;
      if (profilTyp.Equals(EdifactEnums.ProfilTypen.message))
      {
        // GetNachrichtenInfo returns type, version, release and controlling agency at indexes 0 to
        // 3.
        string[] nachrichtenInfo = EdifactParser.GetNachrichtenInfo(dbConn, profilID);
        msgTyp = nachrichtenInfo[0];
        msgVersion = nachrichtenInfo[1];
        msgRelease = nachrichtenInfo[2];
        msgContrAgency = nachrichtenInfo[3];
      }

      InitTVEdifactstruktur();
      InitTVDatenstruktur();

      // Set after the trees are filled, so a later save asks whether to overwrite this profile's
      // row rather than insert a new one.
      geladenesProfil = true;


    }

    /// <summary>
    /// Starts a new profile with ID "0": a message after the type dialog, or the fixed frame. Any
    /// other Bearbeitungstyp leaves both trees empty.
    /// </summary>
    public EdifactMappingEditor(Benutzerverwaltung.User user, EdifactEnums.Bearbeitungstyp bearbeitungsTyp)
        : base(user, CallaTia.LizenzTyp.WaWi_EDIFACT, "43")
    {
      this.user = user;
      InitializeComponent();

      this.bearbeitungsTyp = bearbeitungsTyp;

      if (bearbeitungsTyp == EDIFACT.EdifactEnums.Bearbeitungstyp.nachricht)
      {
        profilTyp = "message";
        profilName = "Neue_Nachricht";
        profilID = "0";
        Dialoge.NachrichtenTypDialog dbty = new Dialoge.NachrichtenTypDialog(user);
        // Only on OK are the trees filled; on cancel they stay empty and the form's DialogResult
        // is set to Cancel.
        if (dbty.ShowDialog() == DialogResult.OK)
        {
          msgTyp = dbty.NachrichtenTyp;
          // The dialog's combined version is split after its first character, so "D96A" gives
          // version "D" and release "96A"; an empty string makes Substring(0, 1) throw.
          msgVersion = (dbty.NachrichtenVersion).Substring(0, 1);
          msgRelease = (dbty.NachrichtenVersion).Substring(1);
          msgContrAgency = "UN";
          InitTVEdifactstruktur();
          InitTVDatenstruktur();
        }
        else
          this.DialogResult = DialogResult.Cancel;
      }
      else if (bearbeitungsTyp == EDIFACT.EdifactEnums.Bearbeitungstyp.rahmen)
      {
        profilTyp = EdifactEnums.ProfilTypen.rahmen;
        profilName = "Neuer_Rahmen";
        profilID = "0";
        // InitTVEdifactstruktur already rebuilds the interface tree in its frame branch, so the
        // next call fills it once more after clearing it.
        InitTVEdifactstruktur();
        InitTVDatenstruktur();
      }


    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Designer-generated: creates the controls, sets the tool tips and texts of the inherited tool
    /// buttons, and wires the context menu items and tree events to the handlers below; each menu
    /// item's Index matches its place in the AddRange list.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EdifactMappingEditor));
      this.cmEdifactStruktur = new System.Windows.Forms.ContextMenu();
      this.miFunktion = new System.Windows.Forms.MenuItem();
      this.miWiederholen = new System.Windows.Forms.MenuItem();
      this.miElementLöschen = new System.Windows.Forms.MenuItem();
      this.miAufheben = new System.Windows.Forms.MenuItem();
      this.miZuordnungKopieren = new System.Windows.Forms.MenuItem();
      this.miZuordnungEinfügen = new System.Windows.Forms.MenuItem();
      this.miUnterknotenErweitern = new System.Windows.Forms.MenuItem();
      this.miNachrichtEinfügen = new System.Windows.Forms.MenuItem();
      this.miNachrichtLöschen = new System.Windows.Forms.MenuItem();
      this.tlvEdifactStruktur = new System.Windows.Forms.TreeListView();
      this.colStruktur = new System.Windows.Forms.ColumnHeader();
      this.colMK = new System.Windows.Forms.ColumnHeader();
      this.colWiederholung = new System.Windows.Forms.ColumnHeader();
      this.colTyp = new System.Windows.Forms.ColumnHeader();
      this.colMin = new System.Windows.Forms.ColumnHeader();
      this.colMax = new System.Windows.Forms.ColumnHeader();
      this.colBeschreibung = new System.Windows.Forms.ColumnHeader();
      this.colZuordnung = new System.Windows.Forms.ColumnHeader();
      this.colNummer = new System.Windows.Forms.ColumnHeader();
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.tvDatenstruktur = new System.Windows.Forms.TreeListView();
      this.colStrukturName = new System.Windows.Forms.ColumnHeader();
      this.colStrukturID = new System.Windows.Forms.ColumnHeader();
      this.imageList2 = new System.Windows.Forms.ImageList(this.components);
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.tbNachrichtenVersion = new WindowsControlLibrary.FenvitoTextBox();
      this.labelNachricht = new WindowsControlLibrary.FenvitoLabel();
      this.tbNachrichtenTyp = new WindowsControlLibrary.FenvitoTextBox();
      this.label5 = new WindowsControlLibrary.FenvitoLabel();
      this.tbProfilTyp = new WindowsControlLibrary.FenvitoTextBox();
      this.label3 = new WindowsControlLibrary.FenvitoLabel();
      this.tbProfilName = new WindowsControlLibrary.FenvitoTextBox();
      this.label2 = new WindowsControlLibrary.FenvitoLabel();
      this.tbProfilID = new WindowsControlLibrary.FenvitoTextBox();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.buSuchen = new WindowsControlLibrary.FenvitoButton();
      this.label1 = new WindowsControlLibrary.FenvitoLabel();
      this.tbObjektSuche = new WindowsControlLibrary.FenvitoTextBox();
      this.groupBox4 = new System.Windows.Forms.GroupBox();
      this.buÜbertragen = new WindowsControlLibrary.FenvitoButton();
      this.buÜbertragenAufheben = new WindowsControlLibrary.FenvitoButton();
      this.cbZielobjekt = new WindowsControlLibrary.FenvitoComboBox();
      this.groupBox1.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.groupBox4.SuspendLayout();
      this.SuspendLayout();
      // 
      // buNeu
      // 
      this.buNeu.ToolTipText = "Fügt eine neue Funktion ein.";
      // 
      // buBearbeiten
      // 
      this.buBearbeiten.ToolTipText = "Bearbeitet eine Funktion oder Zuordnung.";
      // 
      // buKopieren
      // 
      this.buKopieren.Text = "Wiederholen";
      this.buKopieren.ToolTipText = "Wiederholt das ausgewählte Element.";
      this.buKopieren.Visible = true;
      // 
      // buSpeichern
      // 
      this.buSpeichern.ToolTipText = "Speichert das Profil";
      // 
      // buVerwerfen
      // 
      this.buVerwerfen.Visible = false;
      // 
      // buLöschen
      // 
      this.buLöschen.ToolTipText = "Löscht eine Zuordnung bzw. ein Element.";
      // 
      // toolBar
      // 
      this.toolBar.Name = "toolBar";
      this.toolBar.Size = new System.Drawing.Size(952, 42);
      this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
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
      this.buErweitern.Location = new System.Drawing.Point(280, 376);
      this.buErweitern.Name = "buErweitern";
      this.buErweitern.Size = new System.Drawing.Size(38, 25);
      // 
      // miNeu
      // 
      this.miNeu.Click += new System.EventHandler(this.miNeu_Click);
      // 
      // cmEdifactStruktur
      // 
      this.cmEdifactStruktur.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                      this.miFunktion,
                                                                                      this.miWiederholen,
                                                                                      this.miElementLöschen,
                                                                                      this.miAufheben,
                                                                                      this.miZuordnungKopieren,
                                                                                      this.miZuordnungEinfügen,
                                                                                      this.miUnterknotenErweitern,
                                                                                      this.miNachrichtEinfügen,
                                                                                      this.miNachrichtLöschen});
      this.cmEdifactStruktur.RightToLeft = System.Windows.Forms.RightToLeft.No;
      // 
      // miFunktion
      // 
      this.miFunktion.Index = 0;
      this.miFunktion.Text = "Funktion";
      this.miFunktion.Click += new System.EventHandler(this.miFunktion_Click);
      // 
      // miWiederholen
      // 
      this.miWiederholen.Index = 1;
      this.miWiederholen.Text = "Element Wiederholen";
      this.miWiederholen.Click += new System.EventHandler(this.miWiederholen_Click);
      // 
      // miElementLöschen
      // 
      this.miElementLöschen.Index = 2;
      this.miElementLöschen.Text = "Element Löschen";
      this.miElementLöschen.Click += new System.EventHandler(this.miElementLöschen_Click);
      // 
      // miAufheben
      // 
      this.miAufheben.Index = 3;
      this.miAufheben.Text = "Zuordnung aufheben";
      this.miAufheben.Click += new System.EventHandler(this.miAufheben_Click);
      // 
      // miZuordnungKopieren
      // 
      this.miZuordnungKopieren.Index = 4;
      this.miZuordnungKopieren.Text = "Zuordnung kopieren";
      this.miZuordnungKopieren.Click += new System.EventHandler(this.miZuordnungKopieren_Click);
      // 
      // miZuordnungEinfügen
      // 
      this.miZuordnungEinfügen.Index = 5;
      this.miZuordnungEinfügen.Text = "Zuordnung einfügen";
      this.miZuordnungEinfügen.Click += new System.EventHandler(this.miZuordnungEinfügen_Click);
      // 
      // miUnterknotenErweitern
      // 
      this.miUnterknotenErweitern.Index = 6;
      this.miUnterknotenErweitern.Text = "Alle Unterknoten erweitern";
      this.miUnterknotenErweitern.Click += new System.EventHandler(this.miUnterknotenErweitern_Click);
      // 
      // miNachrichtEinfügen
      // 
      this.miNachrichtEinfügen.Index = 7;
      this.miNachrichtEinfügen.Text = "Nachrichtenprofil einfügen";
      this.miNachrichtEinfügen.Click += new System.EventHandler(this.miNachrichtEinfügen_Click);
      // 
      // miNachrichtLöschen
      // 
      this.miNachrichtLöschen.Index = 8;
      this.miNachrichtLöschen.Text = "Nachrichtenprofil löschen";
      this.miNachrichtLöschen.Click += new System.EventHandler(this.miNachrichtLöschen_Click);
      // 
      // tlvEdifactStruktur
      // 
      this.tlvEdifactStruktur.AllowColumnReorder = true;
      this.tlvEdifactStruktur.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this.tlvEdifactStruktur.BackColor = System.Drawing.Color.Beige;
      this.tlvEdifactStruktur.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                         this.colStruktur,
                                                                                         this.colMK,
                                                                                         this.colWiederholung,
                                                                                         this.colTyp,
                                                                                         this.colMin,
                                                                                         this.colMax,
                                                                                         this.colBeschreibung,
                                                                                         this.colZuordnung,
                                                                                         this.colNummer});
      this.tlvEdifactStruktur.ContextMenu = this.cmEdifactStruktur;
      this.tlvEdifactStruktur.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tlvEdifactStruktur.GridLines = true;
      this.tlvEdifactStruktur.HideSelection = false;
      this.tlvEdifactStruktur.Location = new System.Drawing.Point(0, 19);
      this.tlvEdifactStruktur.Name = "tlvEdifactStruktur";
      this.tlvEdifactStruktur.Protected = true;
      this.tlvEdifactStruktur.Size = new System.Drawing.Size(544, 389);
      this.tlvEdifactStruktur.SmallImageList = this.imageList1;
      this.tlvEdifactStruktur.Sorting = System.Windows.Forms.SortOrder.None;
      this.tlvEdifactStruktur.SucheErmöglichen = false;
      this.tlvEdifactStruktur.TabIndex = 57;
      this.tlvEdifactStruktur.DoubleClick += new System.EventHandler(this.tlvEdifactStruktur_DoubleClick);
      this.tlvEdifactStruktur.SelectedIndexChanged += new System.EventHandler(this.tlvEdifactStruktur_SelectedIndexChanged);
      // 
      // colStruktur
      // 
      this.colStruktur.Text = "Struktur";
      this.colStruktur.Width = 141;
      // 
      // colMK
      // 
      this.colMK.Text = "M/K";
      this.colMK.Width = 33;
      // 
      // colWiederholung
      // 
      this.colWiederholung.Text = "W";
      this.colWiederholung.Width = 27;
      // 
      // colTyp
      // 
      this.colTyp.Text = "Typ";
      this.colTyp.Width = 32;
      // 
      // colMin
      // 
      this.colMin.Text = "Min";
      this.colMin.Width = 34;
      // 
      // colMax
      // 
      this.colMax.Text = "Max";
      this.colMax.Width = 34;
      // 
      // colBeschreibung
      // 
      this.colBeschreibung.Text = "Beschreibung";
      this.colBeschreibung.Width = 134;
      // 
      // colZuordnung
      // 
      this.colZuordnung.Text = "Zuordnung";
      this.colZuordnung.Width = 74;
      // 
      // colNummer
      // 
      this.colNummer.Text = "Nr";
      this.colNummer.Width = 31;
      // 
      // imageList1
      // 
      this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
      this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
      this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // tvDatenstruktur
      // 
      this.tvDatenstruktur.AllowColumnReorder = true;
      this.tvDatenstruktur.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left)));
      this.tvDatenstruktur.BackColor = System.Drawing.Color.Beige;
      this.tvDatenstruktur.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                      this.colStrukturName,
                                                                                      this.colStrukturID});
      this.tvDatenstruktur.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tvDatenstruktur.GridLines = true;
      this.tvDatenstruktur.HideSelection = false;
      this.tvDatenstruktur.Location = new System.Drawing.Point(0, 60);
      this.tvDatenstruktur.Name = "tvDatenstruktur";
      this.tvDatenstruktur.Protected = true;
      this.tvDatenstruktur.Size = new System.Drawing.Size(344, 436);
      this.tvDatenstruktur.SmallImageList = this.imageList2;
      this.tvDatenstruktur.SucheErmöglichen = false;
      this.tvDatenstruktur.TabIndex = 60;
      this.toolTip.SetToolTip(this.tvDatenstruktur, "fgdsf");
      this.tvDatenstruktur.DoubleClick += new System.EventHandler(this.tvDatenstruktur_DoubleClick);
      this.tvDatenstruktur.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tvDatenstruktur_MouseMove);
      // 
      // colStrukturName
      // 
      this.colStrukturName.Text = "Name";
      this.colStrukturName.Width = 247;
      // 
      // colStrukturID
      // 
      this.colStrukturID.Text = "ZuordnungsID";
      this.colStrukturID.Width = 92;
      // 
      // imageList2
      // 
      this.imageList2.ImageSize = new System.Drawing.Size(16, 16);
      this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.cbZielobjekt);
      this.groupBox1.Controls.Add(this.tbNachrichtenVersion);
      this.groupBox1.Controls.Add(this.labelNachricht);
      this.groupBox1.Controls.Add(this.tbNachrichtenTyp);
      this.groupBox1.Controls.Add(this.label5);
      this.groupBox1.Controls.Add(this.tbProfilTyp);
      this.groupBox1.Controls.Add(this.label3);
      this.groupBox1.Controls.Add(this.tbProfilName);
      this.groupBox1.Controls.Add(this.label2);
      this.groupBox1.Controls.Add(this.tbProfilID);
      this.groupBox1.Location = new System.Drawing.Point(408, 48);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(544, 88);
      this.groupBox1.TabIndex = 63;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Profil";
      // 
      // tbNachrichtenVersion
      // 
      this.tbNachrichtenVersion.BackColor = System.Drawing.SystemColors.Info;
      this.tbNachrichtenVersion.Enabled = false;
      this.tbNachrichtenVersion.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbNachrichtenVersion.Location = new System.Drawing.Point(272, 56);
      this.tbNachrichtenVersion.Name = "tbNachrichtenVersion";
      this.tbNachrichtenVersion.Size = new System.Drawing.Size(40, 21);
      this.tbNachrichtenVersion.TabIndex = 8;
      this.tbNachrichtenVersion.Text = "";
      // 
      // labelNachricht
      // 
      this.labelNachricht.Location = new System.Drawing.Point(136, 56);
      this.labelNachricht.Name = "labelNachricht";
      this.labelNachricht.Size = new System.Drawing.Size(64, 23);
      this.labelNachricht.TabIndex = 7;
      this.labelNachricht.Text = "Nachricht";
      // 
      // tbNachrichtenTyp
      // 
      this.tbNachrichtenTyp.BackColor = System.Drawing.SystemColors.Info;
      this.tbNachrichtenTyp.Enabled = false;
      this.tbNachrichtenTyp.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbNachrichtenTyp.Location = new System.Drawing.Point(200, 56);
      this.tbNachrichtenTyp.Name = "tbNachrichtenTyp";
      this.tbNachrichtenTyp.Size = new System.Drawing.Size(72, 21);
      this.tbNachrichtenTyp.TabIndex = 6;
      this.tbNachrichtenTyp.Text = "";
      // 
      // label5
      // 
      this.label5.Location = new System.Drawing.Point(16, 56);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(32, 23);
      this.label5.TabIndex = 5;
      this.label5.Text = "Typ";
      // 
      // tbProfilTyp
      // 
      this.tbProfilTyp.BackColor = System.Drawing.SystemColors.Info;
      this.tbProfilTyp.Enabled = false;
      this.tbProfilTyp.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbProfilTyp.Location = new System.Drawing.Point(56, 56);
      this.tbProfilTyp.Name = "tbProfilTyp";
      this.tbProfilTyp.Size = new System.Drawing.Size(64, 21);
      this.tbProfilTyp.TabIndex = 4;
      this.tbProfilTyp.Text = "";
      // 
      // label3
      // 
      this.label3.Location = new System.Drawing.Point(136, 24);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(40, 23);
      this.label3.TabIndex = 3;
      this.label3.Text = "Name";
      // 
      // tbProfilName
      // 
      this.tbProfilName.Location = new System.Drawing.Point(200, 24);
      this.tbProfilName.Name = "tbProfilName";
      this.tbProfilName.Size = new System.Drawing.Size(256, 21);
      this.tbProfilName.TabIndex = 2;
      this.tbProfilName.Text = "";
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(16, 24);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(32, 23);
      this.label2.TabIndex = 1;
      this.label2.Text = "Nr";
      // 
      // tbProfilID
      // 
      this.tbProfilID.BackColor = System.Drawing.SystemColors.Info;
      this.tbProfilID.Enabled = false;
      this.tbProfilID.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbProfilID.Location = new System.Drawing.Point(56, 24);
      this.tbProfilID.Name = "tbProfilID";
      this.tbProfilID.Size = new System.Drawing.Size(64, 21);
      this.tbProfilID.TabIndex = 0;
      this.tbProfilID.Text = "";
      // 
      // groupBox2
      // 
      this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left)));
      this.groupBox2.Controls.Add(this.buSuchen);
      this.groupBox2.Controls.Add(this.label1);
      this.groupBox2.Controls.Add(this.tbObjektSuche);
      this.groupBox2.Controls.Add(this.tvDatenstruktur);
      this.groupBox2.Location = new System.Drawing.Point(0, 48);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(344, 496);
      this.groupBox2.TabIndex = 64;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "Schnittstellenobjekte";
      // 
      // buSuchen
      // 
      this.buSuchen.Location = new System.Drawing.Point(256, 24);
      this.buSuchen.Name = "buSuchen";
      this.buSuchen.Size = new System.Drawing.Size(80, 23);
      this.buSuchen.TabIndex = 63;
      this.buSuchen.Text = "Suchen";
      this.toolTip.SetToolTip(this.buSuchen, "Leertaste drücken, um den Button zu aktivieren");
      this.buSuchen.Click += new System.EventHandler(this.buSuchen_Click);
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(8, 24);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(72, 23);
      this.label1.TabIndex = 62;
      this.label1.Text = "Suchbegriff";
      // 
      // tbObjektSuche
      // 
      this.tbObjektSuche.AcceptsReturn = true;
      this.tbObjektSuche.AcceptsTab = true;
      this.tbObjektSuche.Location = new System.Drawing.Point(88, 24);
      this.tbObjektSuche.Name = "tbObjektSuche";
      this.tbObjektSuche.Size = new System.Drawing.Size(160, 21);
      this.tbObjektSuche.TabIndex = 61;
      this.tbObjektSuche.Text = "*";
      this.tbObjektSuche.TextChanged += new System.EventHandler(this.tbObjektSuche_TextChanged);
      // 
      // groupBox4
      // 
      this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox4.Controls.Add(this.tlvEdifactStruktur);
      this.groupBox4.Location = new System.Drawing.Point(408, 136);
      this.groupBox4.Name = "groupBox4";
      this.groupBox4.Size = new System.Drawing.Size(544, 408);
      this.groupBox4.TabIndex = 66;
      this.groupBox4.TabStop = false;
      this.groupBox4.Text = "Struktur";
      // 
      // buÜbertragen
      // 
      this.buÜbertragen.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.buÜbertragen.Location = new System.Drawing.Point(352, 200);
      this.buÜbertragen.Name = "buÜbertragen";
      this.buÜbertragen.Size = new System.Drawing.Size(48, 23);
      this.buÜbertragen.TabIndex = 67;
      this.buÜbertragen.Text = ">";
      this.toolTip.SetToolTip(this.buÜbertragen, "Leertaste drücken, um den Button zu aktivieren");
      this.buÜbertragen.Click += new System.EventHandler(this.buÜbertragen_Click);
      // 
      // buÜbertragenAufheben
      // 
      this.buÜbertragenAufheben.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.buÜbertragenAufheben.Location = new System.Drawing.Point(352, 232);
      this.buÜbertragenAufheben.Name = "buÜbertragenAufheben";
      this.buÜbertragenAufheben.Size = new System.Drawing.Size(48, 23);
      this.buÜbertragenAufheben.TabIndex = 68;
      this.buÜbertragenAufheben.Text = "<";
      this.toolTip.SetToolTip(this.buÜbertragenAufheben, "Leertaste drücken, um den Button zu aktivieren");
      this.buÜbertragenAufheben.Click += new System.EventHandler(this.buÜbertragenAufheben_Click);
      // 
      // cbZielobjekt
      // 
      this.cbZielobjekt.Location = new System.Drawing.Point(320, 56);
      this.cbZielobjekt.Name = "cbZielobjekt";
      this.cbZielobjekt.Size = new System.Drawing.Size(136, 23);
      this.cbZielobjekt.TabIndex = 9;
      this.cbZielobjekt.Text = "Zielobjekt";
      this.cbZielobjekt.SelectedIndexChanged += new System.EventHandler(this.cbZielobjekt_SelectedIndexChanged);
      // 
      // EdifactMappingEditor
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
      this.ClientSize = new System.Drawing.Size(952, 547);
      this.Controls.Add(this.buÜbertragenAufheben);
      this.Controls.Add(this.buÜbertragen);
      this.Controls.Add(this.groupBox4);
      this.Controls.Add(this.groupBox2);
      this.Controls.Add(this.groupBox1);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "EdifactMappingEditor";
      this.Text = "Mapping Editor";
      this.Load += new System.EventHandler(this.EdifactMappingEditor_Load);
      this.Controls.SetChildIndex(this.groupBox1, 0);
      this.Controls.SetChildIndex(this.buErweitern, 0);
      this.Controls.SetChildIndex(this.buOK, 0);
      this.Controls.SetChildIndex(this.buAbbrechen, 0);
      this.Controls.SetChildIndex(this.toolBar, 0);
      this.Controls.SetChildIndex(this.groupBox2, 0);
      this.Controls.SetChildIndex(this.groupBox4, 0);
      this.Controls.SetChildIndex(this.buÜbertragen, 0);
      this.Controls.SetChildIndex(this.buÜbertragenAufheben, 0);
      this.groupBox1.ResumeLayout(false);
      this.groupBox2.ResumeLayout(false);
      this.groupBox4.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Fills the profile header boxes and then the structure tree from the source that
    /// bearbeitungsTyp names; message profiles also show the message fields and the target object
    /// box.
    /// </summary>
    protected void InitTVEdifactstruktur()
    {

      tbProfilID.Text = profilID;
      tbProfilName.Text = profilName;
      tbProfilTyp.Text = profilTyp;
      if (profilTyp.Equals(EdifactEnums.ProfilTypen.message))
      {
        labelNachricht.Visible = true;
        tbNachrichtenTyp.Visible = true;
        tbNachrichtenVersion.Visible = true;
        tbNachrichtenTyp.Text = msgTyp;
        tbNachrichtenVersion.Text = msgVersion + msgRelease;

        cbZielobjekt.Visible = true;

        // "+" separates a nested type in a CLR type name, so for msgTyp "ORDERS" this looks up the
        // enum EdifactEnums.ORDERS; Type.GetType gives null when no such nested type exists, and
        // Enum.GetNames then throws ArgumentNullException.
        string fullObjektName = "EDIFACT.EdifactEnums+" + msgTyp;
        Type objektTyp = Type.GetType(fullObjektName);
        string[] objektobjekte = Enum.GetNames(objektTyp);

        // Names are appended, so each call adds them again to whatever the box already holds.
        foreach (string o in objektobjekte)
          cbZielobjekt.Items.Add(o);
      }
      else
      {
        labelNachricht.Visible = false;
        tbNachrichtenTyp.Visible = false;
        tbNachrichtenVersion.Visible = false;

        cbZielobjekt.Visible = false;
      }

      // profil and insert pass the profile ID as populateTreeview's second argument; nachricht
      // passes the joined version key.
      if (bearbeitungsTyp == EdifactEnums.Bearbeitungstyp.profil)
         populateTreeview(EdifactEnums.ProfilTypen.profil, profilID);
      else if (bearbeitungsTyp == EdifactEnums.Bearbeitungstyp.insert)
        populateTreeview(EdifactEnums.ProfilTypen.insert, profilID);
      else if (bearbeitungsTyp == EdifactEnums.Bearbeitungstyp.nachricht)
        populateTreeview(msgTyp, msgVersion + msgRelease);
      else if (bearbeitungsTyp == EdifactEnums.Bearbeitungstyp.rahmen)
      {
        // The frame is built in code rather than loaded; geladenesProfil is cleared so that saving
        // inserts a new row.
        EdifactRahmenErzeugen();
        geladenesProfil = false;
        InitTVDatenstruktur();
      }
    }
    /// <summary>
    /// Rebuilds the interface object tree: frames use the source built from the frame type with
    /// "----" as version, all other profiles the message type and joined version key.
    /// </summary>
    protected void InitTVDatenstruktur()
    {
      tvDatenstruktur.Items.Clear();
      EdifactSchnittstelle schn;

      if (profilTyp.Equals(EdifactEnums.ProfilTypen.rahmen))
        schn = new EdifactSchnittstelle(EdifactEnums.ProfilTypen.rahmen, "----");
      else
        schn = new EdifactSchnittstelle(msgTyp, msgVersion + msgRelease);

      DatenstrukturEintragen(schn.Elemente);
    }
    #region TVDatenstruktur
    /// <summary>
    /// Moves the children of the given root item into the left tree; the root row itself is not
    /// shown.
    /// </summary>
    private void DatenstrukturEintragen(TreeListViewItem item)
     {

       tvDatenstruktur.Items.Clear();

       foreach (TreeListViewItem elementTLVItem in item.Items)
       {
         tvDatenstruktur.Items.Add(elementTLVItem);
       }
      
     }
    #endregion

    #region TVEdifactstruktur
    /// <summary>
    /// Reads the stored XML definition of one segment and returns the fifth top-level child, whose
    /// children addTlvItem turns into composite and field rows. UNS, UNH, UNT and UNA are looked up
    /// by tag alone, other tags by tag and version. Any exception goes to the notification helper
    /// and gives null.
    /// </summary>
    private XmlNode SegmentStrukturLesen(string segType, string msgVersion)
    {
       try
       {
         XmlDocument segDoc = new XmlDocument();
         string queryText = "";
         if (!(segType.Equals("UNS") || segType.Equals("UNH") || segType.Equals("UNT") || segType.Equals("UNA")))
         {
           // Single quotes in the values are doubled so they stay inside the SQL string literals.
           queryText = "SELECT " + Edifactsegment.bLobsegment.ColumnName + " FROM " + Edifactsegment.TableName +
             " WHERE " + Edifactsegment.aTag.ColumnName + " = '" + segType.Replace("'", "''") + "' AND " +
             Edifactmessage.aVersion + " = '" + msgVersion.Replace("'", "''") + "'";
         }
         else
         {
           queryText = "SELECT " + Edifactsegment.bLobsegment.ColumnName + " FROM " + Edifactsegment.TableName +
             " WHERE " + Edifactsegment.aTag.ColumnName + " = '" + segType.Replace("'", "''") + "'";
         }
         // Each call takes the connection from the user object before querying.
         dbConn = user.Datenbankverbindung;
         IDataReaderEx dr = dbConn.getResultReaderEx(queryText, null);

         dr.Read();
         StreamReader sr = new StreamReader(dr.GetStream("blobSegment"));
         segDoc.Load(sr.BaseStream);
         return segDoc.DocumentElement.ChildNodes[4];
       }
       catch (XmlException ex)
       {
         FenvitoEvents.Notification(ex);		
		 return null;
       }
       catch (Exception ex)
       {
         FenvitoEvents.Notification(ex);		
		 return null;
       }
       finally
       {
           // The cursor is reset on every call, also while populateTreeview is still showing its
           // wait cursor.
           this.Cursor = Cursors.Default;
       }
    }
    /// <summary>
    /// Loads a stored profile (for profil and insert; msgVersion then holds the profile ID) or a
    /// message definition, and builds rows from it. In insert mode only the focused row changes or
    /// one row is added behind it. Other modes clear the tree and rebuild it under a single root
    /// row. Exceptions go to the notification helper, leaving the tree as far as it got.
    /// </summary>
    private void populateTreeview(string msgType, string msgVersion)
    {
       try
       {
         this.Cursor = Cursors.WaitCursor;

         XmlDocument segDoc = new XmlDocument();

         if (msgType.Equals("profil") || msgType.Equals("insert"))
           segDoc = EdifactParser.ProfilLaden(dbConn, msgVersion);
         else
           segDoc = EdifactParser.NachrichtLaden(dbConn, msgType, msgVersion);

         TreeListViewItem segTLVItem = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);

         // Insert mode needs a focused row, normally a Nachricht row of a frame.
         if (msgType.Equals("insert"))
         {
           // An empty description marks a message slot not yet filled, which is filled in place;
           // an already filled slot gets a new row behind it.
           if (this.tlvEdifactStruktur.FocusedItem.SubItems[colBeschreibung.Index].Text.Equals(""))
           {
             this.tlvEdifactStruktur.FocusedItem.SubItems[colStruktur.Index].Text = Sprachtools.Translate("Nachricht");
             this.tlvEdifactStruktur.FocusedItem.SubItems[colMK.Index].Text = Sprachtools.Translate("M");
             // The description joins the loaded document's name and version, the texts of its
             // first two top-level children, with ": ".
             this.tlvEdifactStruktur.FocusedItem.SubItems[colBeschreibung.Index].Text = segDoc.DocumentElement.ChildNodes[0].ChildNodes[0].Value + ": " + segDoc.DocumentElement.ChildNodes[1].ChildNodes[0].Value;
             // For Nachricht rows the Zuordnung cell holds the inserted profile's ID, which
             // SaveNodes stores as the segment's mapping child.
             this.tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text = msgVersion;
             this.tlvEdifactStruktur.FocusedItem.SubItems[colNummer.Index].Text = LetzteNummerElement(this.tlvEdifactStruktur.FocusedItem).ToString();

           }
           else
           {
             TreeListViewItem nachrTLVItem = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
             nachrTLVItem.ImageIndex = (int)EdifactEnums.SegmentOderComposite.Nachricht;
             nachrTLVItem.SubItems[colStruktur.Index].Text = Sprachtools.Translate("Nachricht");
             nachrTLVItem.SubItems[colMK.Index].Text = Sprachtools.Translate("C");
             nachrTLVItem.SubItems[colBeschreibung.Index].Text = segDoc.DocumentElement.ChildNodes[0].ChildNodes[0].Value + ": " + segDoc.DocumentElement.ChildNodes[1].ChildNodes[0].Value;
             nachrTLVItem.SubItems[colZuordnung.Index].Text = msgVersion;
             // The new row's Nr is one more than the last Nr in the run of same-named rows from
             // the focused row on, so with Nr 0 and 1 present it gets 2.
             nachrTLVItem.SubItems[colNummer.Index].Text = (LetzteNummerElement(this.tlvEdifactStruktur.FocusedItem) + 1).ToString();

             this.tlvEdifactStruktur.FocusedItem.Parent.Items.InsertBehind(this.tlvEdifactStruktur.FocusedItem, nachrTLVItem);
             (tlvEdifactStruktur as FenvitoListView).SelectNextItem();


           }

         }
         else
         {
           tlvEdifactStruktur.Items.Clear();
           // Only a stored frame profile gets the "Rahmen:" root caption; other documents use name
           // and version.
           if (msgType.Equals("profil") && profilTyp.Equals(EdifactEnums.ProfilTypen.rahmen))
           {
             tbProfilTyp.Text = Sprachtools.Translate(EdifactEnums.ProfilTypen.rahmen);
             segTLVItem.SubItems[colStruktur.Index].Text = Sprachtools.Translate("Rahmen:");
           }
           else
           {
             string version = segDoc.DocumentElement.ChildNodes[1].ChildNodes[0].Value;
             segTLVItem.SubItems[colStruktur.Index].Text = segDoc.DocumentElement.ChildNodes[0].ChildNodes[0].Value + ": " + version;
           }
           tlvEdifactStruktur.Items.Add(segTLVItem);
           tlvEdifactStruktur.ExpandAll();

           // Removes the four header children from the highest index down so each remaining index
           // stays valid; removing [0] first would shift the rest and the next call would hit the
           // original [2]. What remains are the structure children.
           segDoc.DocumentElement.RemoveChild(segDoc.DocumentElement.ChildNodes[3]);
           segDoc.DocumentElement.RemoveChild(segDoc.DocumentElement.ChildNodes[2]);
           segDoc.DocumentElement.RemoveChild(segDoc.DocumentElement.ChildNodes[1]);
           segDoc.DocumentElement.RemoveChild(segDoc.DocumentElement.ChildNodes[0]);

           TreeListViewItem tlvNachrItem = new TreeListViewItem();
           tlvNachrItem = tlvEdifactStruktur.Items[0];

           // Stored profiles carry each node's children and mapping inline; for message
           // definitions each segment's fields are fetched with SegmentStrukturLesen.
           if (msgType.Equals(EdifactEnums.ProfilTypen.profil))
             addTlvItem(segDoc.DocumentElement, tlvNachrItem, true);
           else
            addTlvItem(segDoc.DocumentElement, tlvNachrItem, false);
        }
       }
       catch (XmlException ex)
       {
         FenvitoEvents.Notification(ex);		
		
       }
       catch (Exception ex)
       {
         FenvitoEvents.Notification(ex);		
		
       }
       finally
       {
         this.Cursor = Cursors.Default;
       }

    }
    /// <summary>
    /// Appends item under the root row (colStruktur is the first column, so its Index is 0) and
    /// fills its children. pos must be the index the item just received, since the segment's rows
    /// go to Items[0].Items[pos]. Real service segments load from ServiceSegmentLaden, UNA gets six
    /// fixed rows, and the Nachricht row stays empty.
    /// </summary>
    private void ServiceSegmentEintragen(TreeListViewItem item, int pos)
    {
      tlvEdifactStruktur.Items[colStruktur.Index].Items.Add(item);
      if (!(item.SubItems[colStruktur.Index].Text.Equals(EdifactEnums.SegmentOderComposite.Nachricht.ToString()) || item.SubItems[colStruktur.Index].Text.Equals("UNA")))
      {
        XmlDocument segDoc = new XmlDocument();

        segDoc = EdifactParser.ServiceSegmentLaden(dbConn, item.SubItems[colStruktur.Index].Text);

        XmlNode segNode = segDoc.DocumentElement;
        // As in SegmentStrukturLesen, the fifth child holds the element structure.
        segNode = segNode.ChildNodes[4];

        TreeListViewItem tlvElementItem = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
        tlvElementItem = tlvEdifactStruktur.Items[0].Items[pos];

        tlvElementItem.ImageIndex = (int)EdifactEnums.SegmentOderComposite.Segment;

        addTlvItem(segNode, tlvElementItem, false);
      }

      else if (item.SubItems[colStruktur.Index].Text.Equals("UNA"))
      {
        item.ImageIndex = (int)EdifactEnums.SegmentOderComposite.Segment;
        // UNA gets six one-character mandatory elements, each M, type a, length 1 to 1, W 1 and Nr
        // 0; WiederholungenElement then gives 0, so none of them can be repeated.
        for (int l = 0; l < 6; l++)
        {
          TreeListViewItem elementTLVItem = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
          switch (l)
          {
            case 0:
              elementTLVItem.SubItems[colStruktur.Index].Text = Sprachtools.Translate("Component Data Element Separator");
              break;
            case 1:
              elementTLVItem.SubItems[colStruktur.Index].Text = Sprachtools.Translate("Data Element Separator");
              break;
            case 2:
              elementTLVItem.SubItems[colStruktur.Index].Text = Sprachtools.Translate("Decimal Mark");
              break;
            case 3:
              elementTLVItem.SubItems[colStruktur.Index].Text = Sprachtools.Translate("Release Character");
              break;
            case 4:
              elementTLVItem.SubItems[colStruktur.Index].Text = Sprachtools.Translate("Repetition Character (ab Syntax Version 4)");
              break;
            case 5:
              elementTLVItem.SubItems[colStruktur.Index].Text = Sprachtools.Translate("Segment Terminator");
              break;
          }
          elementTLVItem.SubItems[colMK.Index].Text = Sprachtools.Translate("M");
          elementTLVItem.SubItems[colTyp.Index].Text = Sprachtools.Translate("a");
          elementTLVItem.SubItems[colMin.Index].Text = Sprachtools.Translate("1");
          elementTLVItem.SubItems[colMax.Index].Text = Sprachtools.Translate("1");
          elementTLVItem.SubItems[colWiederholung.Index].Text = Sprachtools.Translate("1");
          elementTLVItem.SubItems[colNummer.Index].Text = Sprachtools.Translate("0");
          item.Items.Add(elementTLVItem);
        }
      }
    }
    /// <summary>
    /// Builds the interchange frame in fixed order: root "Rahmen:", then UNA, UNB, UNG, Nachricht,
    /// UNE and UNZ, each with Nr 0. The pos arguments 0 to 5 equal the order of insertion, which
    /// ServiceSegmentEintragen relies on.
    /// </summary>
    private void EdifactRahmenErzeugen()
    {
      tlvEdifactStruktur.Items.Clear();
      TreeListViewItem segTLVItem = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
      segTLVItem.SubItems[colStruktur.Index].Text = Sprachtools.Translate("Rahmen:");
      tlvEdifactStruktur.Items.Add(segTLVItem);
      tlvEdifactStruktur.ExpandAll();

      segTLVItem = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
      segTLVItem.SubItems[colStruktur.Index].Text = Sprachtools.Translate("UNA");
      segTLVItem.SubItems[colMK.Index].Text = Sprachtools.Translate("C");
      segTLVItem.SubItems[colBeschreibung.Index].Text = Sprachtools.Translate("SERVICE STRING ADVICE");
      segTLVItem.SubItems[colNummer.Index].Text = Sprachtools.Translate("0");
      ServiceSegmentEintragen(segTLVItem, 0);
      segTLVItem = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
      segTLVItem.SubItems[colStruktur.Index].Text = Sprachtools.Translate("UNB");
      segTLVItem.SubItems[colMK.Index].Text = Sprachtools.Translate("M");
      segTLVItem.SubItems[colBeschreibung.Index].Text = Sprachtools.Translate("INTERCHANGE HEADER");
      segTLVItem.SubItems[colNummer.Index].Text = Sprachtools.Translate("0");
      ServiceSegmentEintragen(segTLVItem, 1);
      segTLVItem = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
      segTLVItem.SubItems[colStruktur.Index].Text = Sprachtools.Translate("UNG");
      segTLVItem.SubItems[colMK.Index].Text = Sprachtools.Translate("C");
      segTLVItem.SubItems[colBeschreibung.Index].Text = Sprachtools.Translate("GROUP HEADER");
      segTLVItem.SubItems[colNummer.Index].Text = Sprachtools.Translate("0");
      ServiceSegmentEintragen(segTLVItem, 2);
      segTLVItem = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
      // The Nachricht row has no description, the mark of an empty message slot that
      // NachrichtEinfügen or insert mode fills.
      segTLVItem.SubItems[colStruktur.Index].Text = Sprachtools.Translate("Nachricht");
      segTLVItem.SubItems[colMK.Index].Text = Sprachtools.Translate("M");
      segTLVItem.SubItems[colBeschreibung.Index].Text = Sprachtools.Translate("");
      segTLVItem.SubItems[colNummer.Index].Text = Sprachtools.Translate("0");
      segTLVItem.ImageIndex = (int)EdifactEnums.SegmentOderComposite.Nachricht;
      ServiceSegmentEintragen(segTLVItem, 3);
      segTLVItem = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
      segTLVItem.SubItems[colStruktur.Index].Text = Sprachtools.Translate("UNE");
      segTLVItem.SubItems[colMK.Index].Text = Sprachtools.Translate("C");
      segTLVItem.SubItems[colBeschreibung.Index].Text = Sprachtools.Translate("GROUP TRAILER");
      segTLVItem.SubItems[colNummer.Index].Text = Sprachtools.Translate("0");
      ServiceSegmentEintragen(segTLVItem, 4);
      segTLVItem = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
      segTLVItem.SubItems[colStruktur.Index].Text = Sprachtools.Translate("UNZ");
      segTLVItem.SubItems[colMK.Index].Text = Sprachtools.Translate("M");
      segTLVItem.SubItems[colBeschreibung.Index].Text = Sprachtools.Translate("INTERCHANGE TRAILER");
      segTLVItem.SubItems[colNummer.Index].Text = Sprachtools.Translate("0");
      ServiceSegmentEintragen(segTLVItem, 5);
    }
    /// <summary>
    /// Writes val into the focused row's Zuordnung cell, lifting the list's Protected flag only for
    /// the write. With no focused row or a null value nothing is written, but the buttons are still
    /// refreshed.
    /// </summary>
    private void ZuordnungEdifact(string val)
    {
      if (this.tlvEdifactStruktur.FocusedItem != null && val != null)
      {
        (this.tlvEdifactStruktur as WindowsControlLibrary.FenvitoListView).Protected = false;

        this.tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text = val;

        (this.tlvEdifactStruktur as WindowsControlLibrary.FenvitoListView).Protected = true;

      }
      UpdateButtons();
    }
    /// <summary>
    /// True when the member carries the non-serialisable attribute, also searching inherited
    /// declarations.
    /// </summary>
    private bool checkSerializable(MemberInfo info)
    {
      return info.IsDefined(typeof(FenvitoNonSerialisableAttribute), true);
    }
    /// <summary>
    /// True when the type of a property or field has its full name in felder; other member kinds
    /// give false. The loop runs on after a match, so duplicate names don't change the result.
    /// </summary>
    private bool CheckInfo(MemberInfo info, ArrayList felder)
    {
      bool serialisierbar = false;

      if (info is PropertyInfo)
      {
        foreach (string name in felder)
        {
          if (name.Equals(((PropertyInfo)info).PropertyType.FullName))
          {
            serialisierbar = true;
          }
        }
      }
      else if (info is FieldInfo)
      {
        foreach (string name in felder)
        {
          if (name.Equals(((FieldInfo)info).FieldType.FullName))
          {
            serialisierbar = true;
          }
        }
      }

      return serialisierbar;
    }
    /// <summary>
    /// Turns the children of xmlNode into rows under tlvItem, one branch per element name,
    /// recursing for containers. In profile mode each node's metadata children are removed before
    /// recursion, so the node passed down holds only structural children; this changes the source
    /// document. A node without children is accepted only when tlvItem's text is Nachricht;
    /// otherwise ApplicationException is thrown.
    /// </summary>
    private void addTlvItem(XmlNode xmlNode, TreeListViewItem tlvItem, bool profil)
    {
        XmlNode childXmlNode;
        XmlNodeList childList;
      TreeListViewItem granTLVItem = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);

      if (xmlNode.HasChildNodes  || tlvItem.Text.Equals(EdifactEnums.SegmentOderComposite.Nachricht.ToString()))
      {
        childList = xmlNode.ChildNodes;
        for(int i = 0; i <= childList.Count-1;i++) 
      {
          childXmlNode = xmlNode.ChildNodes[i];
          // structure elements add no row; their children are placed directly under the current
          // parent.
          if (childXmlNode.Name.Equals("structure"))
          {
            addTlvItem(childXmlNode, tlvItem, profil);
          }
          else if (childXmlNode.Name.Equals("segment"))
          {
            TreeListViewItem elementTLVItem = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
            // For segments the first attribute is the tag, and children 0 to 2 are description,
            // condition and repetition; child 3, the mapping, is read only for Nachricht rows.
            elementTLVItem.SubItems[colStruktur.Index].Text = childXmlNode.Attributes[0].Value;
            elementTLVItem.SubItems[colBeschreibung.Index].Text = childXmlNode.ChildNodes[0].InnerText;
            elementTLVItem.SubItems[colMK.Index].Text = childXmlNode.ChildNodes[1].InnerText;
            if (childXmlNode.Attributes[0].Value.Equals(EdifactEnums.SegmentOderComposite.Nachricht.ToString()))
            {
              elementTLVItem.SubItems[colZuordnung.Index].Text = childXmlNode.ChildNodes[3].InnerText;
            }
            if (childXmlNode.PreviousSibling != null)
            {
              // A segment following one with the same tag continues the Nr of the last row added,
              // so three LIN segments in a row get 0, 1 and 2; any other tag starts at 0.
              if (childXmlNode.Attributes[0].Value.Equals(childXmlNode.PreviousSibling.Attributes[0].Value))
              {
                int nummer = int.Parse((tlvItem.Items[tlvItem.Items.Count - 1] as ListViewItem).SubItems[colNummer.Index].Text) + 1;
                elementTLVItem.SubItems[colNummer.Index].Text = nummer.ToString();
              }
              else

                elementTLVItem.SubItems[colNummer.Index].Text = Sprachtools.Translate("0");
            }
            else
              elementTLVItem.SubItems[colNummer.Index].Text = Sprachtools.Translate("0");

            // W stays empty when the repetition node has no content.
            if (childXmlNode.ChildNodes[2].HasChildNodes)
              elementTLVItem.SubItems[colWiederholung.Index].Text = childXmlNode.ChildNodes[2].InnerText;
            tlvItem.Items.Add(elementTLVItem);
           
            // Takes the row at position i as the one just added, which holds while every earlier
            // child in this call added exactly one row to a parent that started empty.
            granTLVItem = tlvItem.Items[i];

            if (childXmlNode.Attributes[0].Value.Equals(EdifactEnums.SegmentOderComposite.Nachricht.ToString()))
            {
              granTLVItem.ImageIndex = (int)EdifactEnums.SegmentOderComposite.Nachricht;
            }
            else
            {
              granTLVItem.ImageIndex = (int)EdifactEnums.SegmentOderComposite.Segment;
            }

            if (profil)
            {
              // The five removed children are description, condition, repetition, mapping and
              // occurrence as SaveNodes writes them; removing from index 4 down keeps each index
              // valid.
              childXmlNode.RemoveChild(childXmlNode.ChildNodes[4]);
              childXmlNode.RemoveChild(childXmlNode.ChildNodes[3]);
              childXmlNode.RemoveChild(childXmlNode.ChildNodes[2]);
              childXmlNode.RemoveChild(childXmlNode.ChildNodes[1]);
              childXmlNode.RemoveChild(childXmlNode.ChildNodes[0]);

              addTlvItem(childXmlNode, granTLVItem, true);
            }
            else
            {
              // Outside profile mode the segment's content comes from the segment table for the
              // joined version key.
              addTlvItem(this.SegmentStrukturLesen(childXmlNode.Attributes[0].Value, msgVersion + msgRelease), granTLVItem, false);
            }
          }
          else if (childXmlNode.Name.Equals("segmentgroup"))
          {
            TreeListViewItem segroupTLVItem = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
            // The group number from the second attribute, trimmed, fills the "SEG GROUP {0}"
            // caption, and SaveNodes reads it back from that caption.
            segroupTLVItem.SubItems[colStruktur.Index].Text = Sprachtools.Translate("SEG GROUP {0}", childXmlNode.Attributes[1].Value.Trim());
            segroupTLVItem.SubItems[colMK.Index].Text = childXmlNode.ChildNodes[0].InnerText;
            segroupTLVItem.SubItems[colWiederholung.Index].Text = childXmlNode.ChildNodes[1].InnerText;
            segroupTLVItem.SubItems[colNummer.Index].Text = Sprachtools.Translate("0");

            if (childXmlNode.PreviousSibling != null)
            {
              if (childXmlNode.PreviousSibling.Name.Equals("segmentgroup"))
              {
                // A group following a group with the same number attribute continues its Nr;
                // otherwise it keeps 0.
                if (childXmlNode.Attributes["number"].Value.Equals(childXmlNode.PreviousSibling.Attributes["number"].Value))
                {
                  int nummer = int.Parse((tlvItem.Items[tlvItem.Items.Count - 1] as ListViewItem).SubItems[colNummer.Index].Text) + 1;
                  segroupTLVItem.SubItems[colNummer.Index].Text = nummer.ToString();
                }
              }
            }
            tlvItem.Items.Add(segroupTLVItem);
            // Profiles store five leading children for a group (condition, repetition, title,
            // description, occurrence), message definitions four, so index 4 is removed only in
            // profile mode before [3] to [0].
            if (profil)
              childXmlNode.RemoveChild(childXmlNode.ChildNodes[4]);
            childXmlNode.RemoveChild(childXmlNode.ChildNodes[3]);
            childXmlNode.RemoveChild(childXmlNode.ChildNodes[2]);
            childXmlNode.RemoveChild(childXmlNode.ChildNodes[1]);
            childXmlNode.RemoveChild(childXmlNode.ChildNodes[0]);

            granTLVItem = tlvItem.Items[i];
            granTLVItem.ImageIndex = (int)EdifactEnums.SegmentOderComposite.SegmentGroup;

            addTlvItem(childXmlNode, granTLVItem, profil);
          }
          else if (childXmlNode.Name.Equals("composite"))
          {
            // Composites whose ID starts with S are read without a repetition value; four leading
            // children are removed for them in profile mode, otherwise two.
            if (childXmlNode.Attributes[0].Value.Substring(0, 1).Equals("S"))
            {
              TreeListViewItem simpleTLVItem = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
              simpleTLVItem.SubItems[colStruktur.Index].Text = childXmlNode.Attributes[0].Value; 
              simpleTLVItem.SubItems[colBeschreibung.Index].Text = childXmlNode.ChildNodes[0].InnerText;
              simpleTLVItem.SubItems[colMK.Index].Text = childXmlNode.ChildNodes[1].InnerText;
              simpleTLVItem.SubItems[colNummer.Index].Text = Sprachtools.Translate("0");
              if (childXmlNode.PreviousSibling != null)
              {
                if (childXmlNode.PreviousSibling.Name.Equals("composite"))
                {
                  if (childXmlNode.Attributes["id"].Value.Equals(childXmlNode.PreviousSibling.Attributes["id"].Value))
                  {
                    int nummer = int.Parse((tlvItem.Items[tlvItem.Items.Count - 1] as ListViewItem).SubItems[colNummer.Index].Text) + 1;
                    simpleTLVItem.SubItems[colNummer.Index].Text = nummer.ToString();
                  }
                }
              }
              tlvItem.Items.Add(simpleTLVItem);
              if (profil)
              {
                childXmlNode.RemoveChild(childXmlNode.ChildNodes[3]);
                childXmlNode.RemoveChild(childXmlNode.ChildNodes[2]);
              }
              childXmlNode.RemoveChild(childXmlNode.ChildNodes[1]);
              childXmlNode.RemoveChild(childXmlNode.ChildNodes[0]);
            }
            else
            {
              // Other composites also take W from their third child; profile mode removes four
              // leading children, otherwise three.
              TreeListViewItem compositeTLVItem = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
              compositeTLVItem.SubItems[colStruktur.Index].Text = childXmlNode.Attributes[0].Value;
              compositeTLVItem.SubItems[colBeschreibung.Index].Text = childXmlNode.ChildNodes[0].InnerText;
              compositeTLVItem.SubItems[colMK.Index].Text = childXmlNode.ChildNodes[1].InnerText;
              compositeTLVItem.SubItems[colWiederholung.Index].Text = childXmlNode.ChildNodes[2].InnerText;
              compositeTLVItem.SubItems[colNummer.Index].Text = Sprachtools.Translate("0");
              if (childXmlNode.PreviousSibling != null)
              {
                if (childXmlNode.PreviousSibling.Name.Equals("composite"))
                {
                  if (childXmlNode.Attributes["id"].Value.Equals(childXmlNode.PreviousSibling.Attributes["id"].Value))
                  {
                    int nummer = int.Parse((tlvItem.Items[tlvItem.Items.Count - 1] as ListViewItem).SubItems[colNummer.Index].Text) + 1;
                    compositeTLVItem.SubItems[colNummer.Index].Text = nummer.ToString();
                  }
                }
              }
              tlvItem.Items.Add(compositeTLVItem);
              if (profil)
                childXmlNode.RemoveChild(childXmlNode.ChildNodes[3]);
              childXmlNode.RemoveChild(childXmlNode.ChildNodes[2]);
              childXmlNode.RemoveChild(childXmlNode.ChildNodes[1]);
              childXmlNode.RemoveChild(childXmlNode.ChildNodes[0]);
            }

            // Position i again identifies the row just added; the recursion then adds the
            // composite's fields below it.
            granTLVItem = tlvItem.Items[i];
            granTLVItem.ImageIndex = (int)EdifactEnums.SegmentOderComposite.Composite;

            addTlvItem(childXmlNode, granTLVItem, profil);
          }
          else if (childXmlNode.Name.Equals("qualifier") || childXmlNode.Name.Equals("field"))
          {
            TreeListViewItem feldTLVItem = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
            feldTLVItem.SubItems[colStruktur.Index].Text = childXmlNode.Attributes[0].Value;
            feldTLVItem.SubItems[colBeschreibung.Index].Text = childXmlNode.ChildNodes[0].InnerText;
            feldTLVItem.SubItems[colMK.Index].Text = childXmlNode.ChildNodes[1].InnerText;
            feldTLVItem.ImageIndex = (int)EdifactEnums.SegmentOderComposite.Field;
            // A field named like the Nachricht row has only description and condition; other
            // fields also take W, type, min and max length from children 2 to 5.
            if (!childXmlNode.Attributes[0].Value.Equals(EdifactEnums.SegmentOderComposite.Nachricht.ToString()))
            {
              feldTLVItem.SubItems[colWiederholung.Index].Text = childXmlNode.ChildNodes[2].InnerText;
              feldTLVItem.SubItems[colTyp.Index].Text = childXmlNode.ChildNodes[3].InnerText;
              feldTLVItem.SubItems[colMin.Index].Text = childXmlNode.ChildNodes[4].InnerText;
              feldTLVItem.SubItems[colMax.Index].Text = childXmlNode.ChildNodes[5].InnerText;
            }
            // In profiles child 6 holds the mapping, and a mapped field is expanded.
            if (profil)
            {
              string mapping = childXmlNode.ChildNodes[6].InnerText;
              feldTLVItem.SubItems[colZuordnung.Index].Text = mapping;
              if (!mapping.Equals(""))
                feldTLVItem.Expand();
            }
            feldTLVItem.SubItems[colNummer.Index].Text = Sprachtools.Translate("0");
            if (childXmlNode.PreviousSibling != null)
            {
              // qualifier and field siblings with the same id are numbered up as segments are.
              if (childXmlNode.PreviousSibling.Name.Equals("qualifier")
                  || childXmlNode.PreviousSibling.Name.Equals("field"))
              {
                if (childXmlNode.Attributes["id"].Value.Equals(childXmlNode.PreviousSibling.Attributes["id"].Value))
                {
                  int nummer = int.Parse((tlvItem.Items[tlvItem.Items.Count - 1] as ListViewItem).SubItems[colNummer.Index].Text) + 1;
                  feldTLVItem.SubItems[colNummer.Index].Text = nummer.ToString();
                }
              }
            }
            // Fields are leaves, so nothing below them is read.
            tlvItem.Items.Add(feldTLVItem);
          }
        }
      
      }
      else
      {
        throw new ApplicationException(Sprachtools.Translate("Fehler in der Nachrichtenstruktur!"));
      }
    }
    /// <summary>
    /// Clears the focused row's mapping and resets the background of all its cells; a focused row
    /// is required, and Protected is lifted only during the change.
    /// </summary>
    private void ZuordnungAufheben()
    {
      (this.tlvEdifactStruktur as WindowsControlLibrary.FenvitoListView).Protected = false;

      for (int i = 0; i < this.tlvEdifactStruktur.FocusedItem.SubItems.Count; i++)
        this.tlvEdifactStruktur.FocusedItem.SubItems[i].BackColor = notSelectColor;

      this.tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text = Sprachtools.Translate("");

      (this.tlvEdifactStruktur as WindowsControlLibrary.FenvitoListView).Protected = true;

    }
    /// <summary>
    /// wiederholt das selektierte Element, erstellt dabei eine Kopie mit allen Unterknoten
    /// </summary>
    /// <param name="focusedItem"></param>
    private void ElementWiederholen(TreeListViewItem focusedItem, TreeListViewItem item)
    {
      TreeListViewItem kopieItem = new TreeListViewItem(new string[this.tlvEdifactStruktur.Columns.Count]);
      // Unsorted, so child copies keep the order in which they are appended.
      kopieItem.Items.Sortable = false;
      kopieItem.ImageIndex = focusedItem.ImageIndex;
      kopieItem.SubItems[colStruktur.Index].Text = focusedItem.SubItems[colStruktur.Index].Text;
      kopieItem.SubItems[colMK.Index].Text = focusedItem.SubItems[colMK.Index].Text; 
      kopieItem.SubItems[colWiederholung.Index].Text = focusedItem.SubItems[colWiederholung.Index].Text;
     
      kopieItem.SubItems[colTyp.Index].Text = focusedItem.SubItems[colTyp.Index].Text;
      kopieItem.SubItems[colMin.Index].Text = focusedItem.SubItems[colMin.Index].Text;
      kopieItem.SubItems[colMax.Index].Text = focusedItem.SubItems[colMax.Index].Text;
      kopieItem.SubItems[colBeschreibung.Index].Text = focusedItem.SubItems[colBeschreibung.Index].Text;
      kopieItem.SubItems[colNummer.Index].Text = focusedItem.SubItems[colNummer.Index].Text;

      if (item == null)
      {
        // An empty Nr on the original is set to 0 so the pair reads 0 and 1.
        if (focusedItem.SubItems[colNummer.Index].Text.Equals(""))
        {
          focusedItem.SubItems[colNummer.Index].Text = Sprachtools.Translate("0");
          kopieItem.SubItems[colNummer.Index].Text = Sprachtools.Translate("1");
        }
        else
        {
          int anwnummer = int.Parse(focusedItem.SubItems[colNummer.Index].Text);
          anwnummer = anwnummer + 1;
          kopieItem.SubItems[colNummer.Index].Text = anwnummer.ToString();
        }

        if (focusedItem.Items.Count > 0)
        {
          foreach (TreeListViewItem knoten in focusedItem.Items)
            ElementWiederholen(knoten, kopieItem);
        }

        focusedItem.Parent.Items.InsertBehind(focusedItem, kopieItem);
      }
      else
      {
        if (focusedItem.Items.Count > 0)
        {
          foreach (TreeListViewItem knoten in focusedItem.Items)
            ElementWiederholen(knoten, kopieItem);
        }

        item.Items.Add(kopieItem);

      }
    }
    /// <summary>
    /// gibt true zurück wenn das selektierte Element gleichzeitig das letzte ist 
    /// </summary>
    /// <param name="focusedItem"></param>
    /// <returns></returns>
    private bool LetztesElement(TreeListViewItem focusedItem)
    {
      // Collapsing first makes the next visible row a sibling rather than the row's own child; the
      // row is last unless that sibling has the same text. The collapse stays visible in the tree.
      focusedItem.Collapse();

      if (focusedItem.NextVisibleItem != null)
      {
        if (focusedItem.Text.Equals(focusedItem.NextVisibleItem.Text))
        {
          return false;
        }
        else
          return true;
      }
      else
        return true;

    }
    /// <summary>
    /// löscht das selektiert Element
    /// </summary>
    /// <param name="focusedItem"></param>
    private void ElementLöschen(TreeListViewItem focusedItem)
    {
      focusedItem.Parent.Items.Remove(focusedItem);
    }
    /// <summary>
    /// Writes the rows below xNode as XML in the child order addTlvItem reads back. Rows with
    /// children, or named Nachricht, become segment (three-letter text or Nachricht), segmentgroup
    /// (text containing SEG) or composite (first letter S or C). Every leaf becomes field, so
    /// qualifiers are saved as fields.
    /// </summary>
    private void SaveNodes(XmlNode xNode, TreeListViewItemCollection CurrentNodes)
    {
      foreach (TreeListViewItem item in CurrentNodes)
      {
        if (item.ChildrenCount > 0 || item.Text.Equals(EdifactEnums.SegmentOderComposite.Nachricht.ToString()))
        {
          if (item.Text.Length == 3 || item.Text.Equals(EdifactEnums.SegmentOderComposite.Nachricht.ToString()))
          {
            XmlNode newXmlNode = xNode.OwnerDocument.CreateElement("segment");
            newXmlNode.Attributes.Append(xNode.OwnerDocument.CreateAttribute("tag"));
            newXmlNode.Attributes["tag"].Value = item.Text;
            newXmlNode.AppendChild(xNode.OwnerDocument.CreateElement("description"));
            newXmlNode.LastChild.InnerText = (item as ListViewItem).SubItems[colBeschreibung.Index].Text;
            newXmlNode.AppendChild(xNode.OwnerDocument.CreateElement("condition"));
            newXmlNode.LastChild.InnerText = (item as ListViewItem).SubItems[colMK.Index].Text; ;
            newXmlNode.AppendChild(xNode.OwnerDocument.CreateElement("repeatition"));
            newXmlNode.LastChild.InnerText = (item as ListViewItem).SubItems[colWiederholung.Index].Text; ;
            newXmlNode.AppendChild(xNode.OwnerDocument.CreateElement("mapping"));
            newXmlNode.LastChild.InnerText = (item as ListViewItem).SubItems[colZuordnung.Index].Text;
            newXmlNode.AppendChild(xNode.OwnerDocument.CreateElement("occurrence"));
            newXmlNode.LastChild.InnerText = (item as ListViewItem).SubItems[colNummer.Index].Text; ;

            SaveNodes(xNode.AppendChild(newXmlNode), item.Items);
          }
          else if (item.Text.IndexOf("SEG") >= 0)
          {
            XmlNode newXmlNode = xNode.OwnerDocument.CreateElement("segmentgroup");
            newXmlNode.Attributes.Append(xNode.OwnerDocument.CreateAttribute("keysegment"));
            // keysegment is the text of the group's first child row.
            newXmlNode.Attributes["keysegment"].Value = item.Items[0].Text;
            newXmlNode.Attributes.Append(xNode.OwnerDocument.CreateAttribute("number"));
            // Substring(9) of "SEG GROUP 12" is " 12" with its leading space; addTlvItem trims it
            // when reading.
            newXmlNode.Attributes["number"].Value = item.Text.Substring(9);
            newXmlNode.AppendChild(xNode.OwnerDocument.CreateElement("condition"));
            newXmlNode.LastChild.InnerText = (item as ListViewItem).SubItems[colMK.Index].Text; 
            newXmlNode.AppendChild(xNode.OwnerDocument.CreateElement("repeatition"));
            newXmlNode.LastChild.InnerText = (item as ListViewItem).SubItems[colWiederholung.Index].Text;
            // title is written empty but keeps the group at five leading children, which
            // addTlvItem removes in profile mode.
            newXmlNode.AppendChild(xNode.OwnerDocument.CreateElement("title"));
            newXmlNode.AppendChild(xNode.OwnerDocument.CreateElement("description"));
            newXmlNode.LastChild.InnerText = (item as ListViewItem).SubItems[colBeschreibung.Index].Text;
            newXmlNode.AppendChild(xNode.OwnerDocument.CreateElement("occurrence"));
            newXmlNode.LastChild.InnerText = (item as ListViewItem).SubItems[colNummer.Index].Text; ;
            SaveNodes(xNode.AppendChild(newXmlNode), item.Items);
          }
          else if (item.Text[0] == 'S' || item.Text[0] == 'C')
          {
            XmlNode newXmlNode = xNode.OwnerDocument.CreateElement("composite");
            newXmlNode.Attributes.Append(xNode.OwnerDocument.CreateAttribute("id"));
            newXmlNode.Attributes["id"].Value = item.Text;
            newXmlNode.AppendChild(xNode.OwnerDocument.CreateElement("description"));
            newXmlNode.LastChild.InnerText = (item as ListViewItem).SubItems[colBeschreibung.Index].Text;
            newXmlNode.AppendChild(xNode.OwnerDocument.CreateElement("condition"));
            newXmlNode.LastChild.InnerText = (item as ListViewItem).SubItems[colMK.Index].Text;
            newXmlNode.AppendChild(xNode.OwnerDocument.CreateElement("repeatition"));
            newXmlNode.LastChild.InnerText = (item as ListViewItem).SubItems[colWiederholung.Index].Text;
            newXmlNode.AppendChild(xNode.OwnerDocument.CreateElement("occurrence"));
            newXmlNode.LastChild.InnerText = (item as ListViewItem).SubItems[colNummer.Index].Text; ;
            SaveNodes(xNode.AppendChild(newXmlNode), item.Items);
          }
        }
        else
        {
          XmlNode newXmlNode = xNode.OwnerDocument.CreateElement("field");
          newXmlNode.Attributes.Append(xNode.OwnerDocument.CreateAttribute("id"));
          newXmlNode.Attributes["id"].Value = item.Text;
          newXmlNode.AppendChild(xNode.OwnerDocument.CreateElement("description"));
          newXmlNode.LastChild.InnerText = (item as ListViewItem).SubItems[colBeschreibung.Index].Text;
          newXmlNode.AppendChild(xNode.OwnerDocument.CreateElement("condition"));
          newXmlNode.LastChild.InnerText = (item as ListViewItem).SubItems[colMK.Index].Text;
          newXmlNode.AppendChild(xNode.OwnerDocument.CreateElement("repeatition"));
          newXmlNode.LastChild.InnerText = (item as ListViewItem).SubItems[colWiederholung.Index].Text;
          newXmlNode.AppendChild(xNode.OwnerDocument.CreateElement("type"));
          newXmlNode.LastChild.InnerText = (item as ListViewItem).SubItems[colTyp.Index].Text;
          newXmlNode.AppendChild(xNode.OwnerDocument.CreateElement("minlength"));
          newXmlNode.LastChild.InnerText = (item as ListViewItem).SubItems[colMin.Index].Text;
          newXmlNode.AppendChild(xNode.OwnerDocument.CreateElement("maxlength"));
          newXmlNode.LastChild.InnerText = (item as ListViewItem).SubItems[colMax.Index].Text;
          newXmlNode.AppendChild(xNode.OwnerDocument.CreateElement("mapping"));
          newXmlNode.LastChild.InnerText = (item as ListViewItem).SubItems[colZuordnung.Index].Text;
          newXmlNode.AppendChild(xNode.OwnerDocument.CreateElement("occurrence"));
          newXmlNode.LastChild.InnerText = (item as ListViewItem).SubItems[colNummer.Index].Text; ;

          // Field elements have no nested children.
          xNode.AppendChild(newXmlNode);
        }
      }
    }
    /// <summary>
    /// A loaded profile first offers to overwrite its row. Declining, or a new profile, asks for a
    /// name in SpeichernDialog and inserts a new row. Returns true only when something was written;
    /// cancelling gives false.
    /// </summary>
    private bool ProfilSpeichern()
    {
      bool profilUeberschreiben = false;
      bool speichern = false;

      if (geladenesProfil == true)
      {
        WarningDialog WDialog = new WarningDialog();
        WDialog.Warnung = "Vorhandenes Profil überschreiben?";
        if (WDialog.ShowDialog() == DialogResult.OK)
        {
          profilUeberschreiben = true;
          speichern = true;
        }
      }

      if (!profilUeberschreiben)
      {
        SpeichernDialog SDialog = new SpeichernDialog(this.tbProfilName.Text);
        if (SDialog.ShowDialog() == DialogResult.OK)
        {
          profilName = SDialog.ProfilName;
          speichern = true;
        }
      }

      if (speichern)
      {
        XmlDocument xProfil = new XmlDocument();
        XmlNode xNode;
        // Frames write empty name and version, messages the type and joined key; with description,
        // text and structure the root has five children, the first four being what
        // populateTreeview removes before reading the structure.
        if (profilTyp.Equals(EdifactEnums.ProfilTypen.rahmen))
        {
          xNode = xProfil.CreateElement(EdifactEnums.ProfilTypen.rahmen);
          xNode.AppendChild(xProfil.CreateElement("name"));
          xNode.AppendChild(xProfil.CreateElement("version"));
          profilTyp = EdifactEnums.ProfilTypen.rahmen;
        }
        else
        {
          xNode = xProfil.CreateElement(EdifactEnums.ProfilTypen.message);
          xNode.AppendChild(xProfil.CreateElement("name"));
          xNode.LastChild.InnerText = msgTyp;
          xNode.AppendChild(xProfil.CreateElement("version"));
          xNode.LastChild.InnerText = msgVersion + msgRelease;
          profilTyp = EdifactEnums.ProfilTypen.message;
        }
        xNode.AppendChild(xProfil.CreateElement("description"));
        xNode.AppendChild(xProfil.CreateElement("text"));
        xNode.AppendChild(xProfil.CreateElement("structure"));


        xProfil.AppendChild(xNode);

        // The root row itself is not saved; its children go into the structure element.
        SaveNodes(xProfil.DocumentElement.LastChild, tlvEdifactStruktur.Items[0].Items);

        MemoryStream stream = new MemoryStream();
        // The document is written as UTF-8 into memory and the bytes go into the blob column.
        XmlTextWriter xw = new XmlTextWriter(stream, Encoding.UTF8);
        xw.WriteStartDocument();
        xProfil.CreateXmlDeclaration("1.0", "UTF8", "");

        xProfil.WriteTo(xw);

        xw.Flush();
        stream = (MemoryStream)xw.BaseStream;
        byte[] xmlContent = new byte[stream.Length - 1];
        // The array allocated just above is replaced by the written data.
        xmlContent = stream.ToArray();

        if (!profilUeberschreiben)
        {
          // A new row gets name, type and content.
          Parameter[] profilParam = {new Parameter(Edifactprofil.aName.ColumnName, profilName),
                  new Parameter(Edifactprofil.aTyp.ColumnName, profilTyp),
                  new Parameter(Edifactprofil.bLobprofil.ColumnName, xmlContent)};


          dbConn.InsertValues(Edifactprofil.TableName, profilParam);
          
        }
        else
        {
          // Overwriting replaces only the content blob of the row whose ID equals profilID; name
          // and type stay as they were.
          Parameter[] profilParam = {new Parameter(Edifactprofil.bLobprofil.ColumnName, xmlContent)};
          dbConn.UpdateValues(Edifactprofil.TableName, Edifactprofil.EdifactprofilID.ColumnName +
            " = " + profilID, profilParam);
        }
        // The writer is closed only after the bytes have been stored.
        xw.Close();

        
        return true;
      }
      return false;
    }
    #endregion
    #region Events 

    private void EdifactMappingEditor_Load(object sender, System.EventArgs e)
    {

    }

    private void bNachrichtWählenOK_Click(object sender, System.EventArgs e)
    {

    }

    /// <summary>
    /// Double-clicking an interface object maps it like the &gt; button; bearbeitet is set even
    /// when the mapping is refused.
    /// </summary>
    private void tvDatenstruktur_DoubleClick(object sender, System.EventArgs e)
    {
      if (ZuordnungMöglich())
      {
        ElementZuordnen();
      }
      else
        FenvitoEvents.Notification(Sprachtools.Translate("Zuordnung nicht möglich!"));
      bearbeitet = true;
      UpdateButtons();
    }

		private void miNeu_Click(object sender, System.EventArgs e)
		{
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
		}

		private void miKonstante_Click(object sender, System.EventArgs e)
		{
			FunktionEinfügen();
		}

		private void miAufheben_Click(object sender, System.EventArgs e)
		{
			ZuordnungAufheben();
			bearbeitet = true;
			UpdateButtons();
		}

    private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
    {

    }

    /// <summary>
    /// Repeating is allowed on the last row of a run while its Nr is below W minus 1, or on any
    /// Nachricht row. With W 3, Nr 0 and 1 may be repeated, so the run ends with Nr 2 and three
    /// rows.
    /// </summary>
    private void miWiederholen_Click(object sender, System.EventArgs e)
    {
      if ((LetztesElement(tlvEdifactStruktur.FocusedItem) && NummerElement(tlvEdifactStruktur.FocusedItem) < WiederholungenElement(tlvEdifactStruktur.FocusedItem)) ||
        (tlvEdifactStruktur.FocusedItem.SubItems[colStruktur.Index].Text.Equals(EdifactEnums.SegmentOderComposite.Nachricht.ToString())))
      {
        ElementWiederholen(tlvEdifactStruktur.FocusedItem, null);
        bearbeitet = true;
      }
      else
        FenvitoEvents.Notification(Sprachtools.Translate("Fehler! Maximale Anzahl der Wiederholungen erreicht oder nicht das letzte Element für die Wiederholung gewählt!"));
      UpdateButtons();

    }

    private void miElementLöschen_Click(object sender, System.EventArgs e)
    {
      // Only the last row of a run can be deleted, and never the first occurrence with Nr 0.
      if (LetztesElement(tlvEdifactStruktur.FocusedItem) && NummerElement(tlvEdifactStruktur.FocusedItem) > 0)
      {
        ElementLöschen(tlvEdifactStruktur.FocusedItem);
        bearbeitet = true;
      }
      else
        FenvitoEvents.Notification(Sprachtools.Translate("Fehler! Minimale Anzahl der Wiederholungen erreicht oder nicht das letzte Element zum Löschen gewählt!"));
      UpdateButtons();

    }

    private void tlvEdifactStruktur_DoubleClick(object sender, System.EventArgs e)
    {
      // Double-clicking a structure row opens the function dialog for it.
      FunktionEinfügen();

    }

    private void tlvEdifactStruktur_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      UpdateButtons();
    }

    private void miFunktion_Click(object sender, System.EventArgs e)
    {
      FunktionEinfügen();
      bearbeitet = true;
      UpdateButtons();

    }

    private void miZuordnungKopieren_Click(object sender, System.EventArgs e)
    {
      ZuordnungKopieren();
      bearbeitet = true;
      UpdateButtons();
    }

    private void miZuordnungEinfügen_Click(object sender, System.EventArgs e)
    {
      ZuordnungEinfügen();
      bearbeitet = true;
      UpdateButtons();
    }

    private void miUnterknotenErweitern_Click(object sender, System.EventArgs e)
    {
      // Toggles between collapsing and expanding all subnodes of the focused row.
      if (tlvEdifactStruktur.FocusedItem.IsExpanded)
        tlvEdifactStruktur.FocusedItem.CollapseAll();
      else
        tlvEdifactStruktur.FocusedItem.ExpandAll();

      UpdateButtons();
    }

    private void miNachrichtEinfügen_Click(object sender, System.EventArgs e)
    {
      // A message profile can only be put into the last row of a run.
      if (LetztesElement(tlvEdifactStruktur.FocusedItem))
      {
        NachrichtEinfügen();
        bearbeitet = true;
      }
      else
        FenvitoEvents.Notification(Sprachtools.Translate("Fehler! Nicht das letzte Element gewählt!"));
      UpdateButtons();

    }

    private void miNachrichtLöschen_Click(object sender, System.EventArgs e)
    {
      NachrichtLöschen();
      bearbeitet = true;
      UpdateButtons();
    }
    private void tvDatenstruktur_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      // The hovered interface object's Tag string becomes the tool tip; it is cleared when the
      // pointer is over no row.
      TreeListViewItem currentelementitem = tvDatenstruktur.GetItemAt(e.X, e.Y);

      if (currentelementitem == null)
      {
        this.toolTip.SetToolTip(this.tvDatenstruktur, Sprachtools.Translate(""));
      }
      else
      {
        this.toolTip.SetToolTip(this.tvDatenstruktur, (string)(currentelementitem as ListViewItem).Tag);
      }
    }
    private void buÜbertragen_Click(object sender, System.EventArgs e)
    {
      if (ZuordnungMöglich())
      {
        ElementZuordnen();
        bearbeitet = true;
      }
      else
        FenvitoEvents.Notification(Sprachtools.Translate("Zuordnung nicht möglich!"));
      UpdateButtons();
    }

    private void buÜbertragenAufheben_Click(object sender, System.EventArgs e)
    {
      // The < button removes the focused row's mapping only when one exists.
      if (ZuordnungExistiert())
      {
        ZuordnungAufheben();
        bearbeitet = true;
      }
      else
        FenvitoEvents.Notification(Sprachtools.Translate("Aufheben nicht möglich!"));
      UpdateButtons();
    }




    
    private void buSuchen_Click(object sender, System.EventArgs e)
    {
      // The first press searches from the top and relabels the button Weiter; later presses
      // continue after the current row. An empty list does nothing.
      if (tvDatenstruktur.Items.Count > 0)
      {
        if (buSuchen.Text.Equals("Suchen"))
        {
          ObjektSuche(tbObjektSuche.Text.Trim(), true);
          buSuchen.Text = Sprachtools.Translate("Weiter");
        }
        else
          ObjektSuche(tbObjektSuche.Text.Trim(), false);
      }
    }

    private void tbObjektSuche_TextChanged(object sender, System.EventArgs e)
    {
      // Any change to the search term makes the next press start at the top again.
      buSuchen.Text = Sprachtools.Translate("Suchen");
    }

    private void cbZielobjekt_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // Writes the chosen target object name into the Zuordnung cell of the first row below the
      // root, the first segment of the message.
      tlvEdifactStruktur.Items[0].Items[0].SubItems[colZuordnung.Index].Text = cbZielobjekt.Text;
    }


    #endregion

    #region Dispose
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is disposed only on explicit disposal; the base form then
			// releases its own resources.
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
    #region Überschriebene Methoden
    protected override  bool Speichern()
    {
        // The base form's save hook delegates to the dialog-driven profile save.
        return ProfilSpeichern();
    }

    /// <summary>
    /// Disables all five tool buttons and enables them from the focused row: Delete for any row,
    /// Repeat under the rule Kopieren uses, New for an unmapped leaf, Edit for a mapped leaf, Save
    /// only after an edit. A focused row with Index 0 leaves all disabled.
    /// </summary>
    protected override void UpdateButtons()
    {
      buNeu.Enabled = false;
      buBearbeiten.Enabled = false;
      buLöschen.Enabled = false;
      buSpeichern.Enabled = false;
      buKopieren.Enabled = false;
      if (tlvEdifactStruktur.FocusedItem != null)
      {
        if (tlvEdifactStruktur.FocusedItem.Index == 0)
          return;

        buLöschen.Enabled = true;

        if ((LetztesElement(tlvEdifactStruktur.FocusedItem) && NummerElement(tlvEdifactStruktur.FocusedItem) < WiederholungenElement(tlvEdifactStruktur.FocusedItem)) ||
          (tlvEdifactStruktur.FocusedItem.SubItems[colStruktur.Index].Text.Equals(EdifactEnums.SegmentOderComposite.Nachricht.ToString()) &&
          (LetztesElement(tlvEdifactStruktur.FocusedItem))))
          buKopieren.Enabled = true;

        if (tlvEdifactStruktur.FocusedItem.Items.Count == 0)
        {
          if (tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text.Equals(""))
            buNeu.Enabled = true;
          else
            buBearbeiten.Enabled = true;
        }

        if (bearbeitet)
        {
          buSpeichern.Enabled = true;
        }
      }
    }


    protected override void Neu()
    {
      // New and Edit open the same dialogs.
      Bearbeiten();
    }

    protected override void Bearbeiten()
    {
      // Nachricht rows pick a message profile, all other rows a function.
      if (tlvEdifactStruktur.FocusedItem.SubItems[colStruktur.Index].Text.Equals(EdifactEnums.SegmentOderComposite.Nachricht.ToString()))
        this.NachrichtEinfügen();
      else
        FunktionEinfügen();

      bearbeitet = true;
      UpdateButtons();
    }

    protected override void Kopieren()
    {
      // Unlike miWiederholen, a Nachricht row must also be the last of its run here.
      if ((LetztesElement(tlvEdifactStruktur.FocusedItem) && NummerElement(tlvEdifactStruktur.FocusedItem) < WiederholungenElement(tlvEdifactStruktur.FocusedItem)) ||
        (tlvEdifactStruktur.FocusedItem.SubItems[colStruktur.Index].Text.Equals(EdifactEnums.SegmentOderComposite.Nachricht.ToString()) &&
          (LetztesElement(tlvEdifactStruktur.FocusedItem))))
      {
        ElementWiederholen(tlvEdifactStruktur.FocusedItem, null);
        // The copy sits directly behind the focused row, which LetztesElement collapsed, so it is
        // the next visible row; its description is cleared to mark an empty message slot.
        if (tlvEdifactStruktur.FocusedItem.SubItems[colStruktur.Index].Text.Equals(EdifactEnums.SegmentOderComposite.Nachricht.ToString()))
          tlvEdifactStruktur.FocusedItem.NextVisibleItem.SubItems[colBeschreibung.Index].Text = Sprachtools.Translate("");

        bearbeitet = true;
      }
      else
        FenvitoEvents.Notification(Sprachtools.Translate("Fehler! Maximale Anzahl der Wiederholungen erreicht oder nicht das letzte Element für die Wiederholung gewählt!"));
      UpdateButtons();

    }

    protected override void Löschen()
    {
      // A mapped row loses its mapping (Nachricht rows through NachrichtLöschen); an unmapped row
      // is deleted when it is the last of its run and its Nr is above 0.
      if (!tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text.Equals(""))
      {
        if (tlvEdifactStruktur.FocusedItem.SubItems[colStruktur.Index].Text.Equals(EdifactEnums.SegmentOderComposite.Nachricht.ToString()))
          NachrichtLöschen();

        else
          ZuordnungAufheben();
        bearbeitet = true;
      }
      else if (LetztesElement(tlvEdifactStruktur.FocusedItem) && NummerElement(tlvEdifactStruktur.FocusedItem) > 0)
      {
        ElementLöschen(tlvEdifactStruktur.FocusedItem);
        bearbeitet = true;
      }

      else
        FenvitoEvents.Notification(Sprachtools.Translate("Fehler! Minimale Anzahl der Wiederholungen erreicht oder nicht das letzte Element zum Löschen gewählt!"));
      UpdateButtons();
    }


    protected override IDatensatz Datensatz
    {
      get
      {
        // This form has no record for the base form's data handling.
        return null;
      }
    }

    #endregion
    #region Hilfsmethoden 
    /// <summary>
    /// gibt true zurück wenn das selektierte Element muss ist
    /// </summary>
    /// <param name="focusedItem"></param>
    /// <returns></returns>
    private bool MussElement(TreeListViewItem focusedItem)
    {
      // Only the exact text M counts; C or an empty cell gives false.
      if (focusedItem.SubItems[colMK.Index].Text.Equals("M"))
        return true;
      return false;
    }
    /// <summary>
    /// Gibt die Nummer des letzten Elements zurück
    /// </summary>
    /// <param name="focusedItem"></param>
    /// <returns></returns>
    private int LetzteNummerElement(TreeListViewItem focusedItem)
    {
      // Both branches collapse, so the following visible rows are siblings. The walk follows rows
      // with the same text and returns the Nr of the last, so NAD rows with Nr 0, 1 and 2 and
      // focus on the first give 2.
      if (focusedItem.IsExpanded)
      {
        focusedItem.Collapse();
      }
      else
      {
        focusedItem.Collapse();
      }
      

      if (focusedItem.NextVisibleItem != null)
      {
        if (focusedItem.NextVisibleItem.Text.Equals(focusedItem.Text))
        {
          return LetzteNummerElement(focusedItem.NextVisibleItem);
        }
        else
          return NummerElement(focusedItem);
      }
      else
        return NummerElement(focusedItem);
    }
    /// <summary>
    /// gibt die wievielte Wiederholung das Element darstellt
    /// </summary>
    /// <param name="focusedItem"></param>
    /// <returns></returns>
    private int NummerElement(TreeListViewItem focusedItem)
    {
      // An empty Nr counts as 0; non-numeric text makes int.Parse throw FormatException.
      if (!focusedItem.SubItems[colNummer.Index].Text.Equals(""))
      {
        return int.Parse(focusedItem.SubItems[colNummer.Index].Text);
      }
      return 0;

    }
    /// <summary>
    /// gibt die Anzahl der Wiederholumgen des Elements zurück
    /// </summary>
    /// <param name="focusedItem"></param>
    /// <returns></returns>
    private int WiederholungenElement(TreeListViewItem focusedItem)
    {
      // Returns W minus 1, the highest Nr allowed since numbering starts at 0: W 3 gives 2, and an
      // empty W gives 0, so the element can't be repeated.
      if (!focusedItem.SubItems[colWiederholung.Index].Text.Equals(""))
      {
        int wdANZ = int.Parse(focusedItem.SubItems[colWiederholung.Index].Text);
        wdANZ--;
        return wdANZ;
      }
      return 0;
    }
    /// <summary>
    /// Builds the call text for a function without argument. Date functions also get qualifier
    /// code, qualifier and joined key: Datum with code q, qualifier x and key D96A gives
    /// "AktuellesDatum(q, x, D96A)". Functions without a case give their enum name plus "()".
    /// </summary>
    private string FunktionsAuswahl(EdifactEnums.Funktionen funktion,string qualifierCode, string qualifier)
    {

      string funktionsname = Enum.GetName(typeof(EdifactEnums.Funktionen), funktion);
      switch (funktion)
      {


        case EdifactEnums.Funktionen.Datum: //Funktion Datum (ohne Parameter)
          return "AktuellesDatum(" + qualifierCode + ", " 
              + qualifier + ", " + msgVersion + msgRelease +")";

        case EdifactEnums.Funktionen.DatumFormatieren: //Funktion DatumFormatieren (ohne Parameter)
          return "DatumFormatieren(" + qualifierCode + ", " 
                  + qualifier + ", " + msgVersion + msgRelease + ")";

        case EdifactEnums.Funktionen.NachrichtenAnzahl: //Funktion AnzahlNachrichtenOderGruppen (ohne Parameter)
            return "AnzahlNachrichtenOderGruppen()";

        case EdifactEnums.Funktionen.InterchangeReferenzNummer: //Funktion InterchangeReferenzNummer (ohne Parameter)
            return "InterchangeReferenzNummer()";

        case EdifactEnums.Funktionen.NachrichtenReferenzNummer: //Funktion NachrichtenReferenzNummer (ohne Parameter)
            return "NachrichtenReferenzNummer()";

        default:
            return funktionsname + "()";

     }
    }
    /// <summary>
    /// Builds the call text for a function that takes the mapped object as argument. Positionsliste
    /// wraps the argument in #LS# and #LE# without a function name, and VorgängerBelegNummer uses
    /// only the qualifier code.
    /// </summary>
    private string FunktionsAuswahl(EdifactEnums.Funktionen funktion, string argument,string qualifierCode, string qualifier)
    {
      string funktionsname = Enum.GetName(typeof(EdifactEnums.Funktionen), funktion);
      switch (funktion)
      {

        case EdifactEnums.Funktionen.DatumFormatieren: //Funktion DatumFormatieren (mit Parameter)
          return "DatumFormatieren(" + argument + ", " + qualifierCode + ", " 
                  + qualifier + ", " + msgVersion + msgRelease + ")";

        case EdifactEnums.Funktionen.Positionsliste: //Funktion Positionsliste (mit Parameter)
            return "#LS#" + argument + "#LE#";

        case EdifactEnums.Funktionen.VorgängerBelegNummer: //Funktion VorgängerBelegNummer (mit Parameter)
            return "VorgängerBelegNummer(" + qualifierCode + ")";
        
        // Callers concatenate the result, so null adds nothing: "#FS#" + null + "#FE#" is
        // "#FS##FE#".
        default:
               return null;
      }
    }
    /// <summary>
    /// fügt eine neue Funktion ein, an einer Stelle im Mapping
    /// </summary>
    private void NeueFunktionEinfügen(string davor, string dahinter)
    {

      // Frames have no message version, so the dialog gets "RAHM" instead.
      string version = "RAHM";
      if (!profilTyp.Equals(EdifactEnums.ProfilTypen.rahmen))
        version = msgVersion + msgRelease;

      FunktionDialog FDialog = new FunktionDialog(version);
      FDialog.ShowDialog();

      if (FDialog.DialogResult == DialogResult.OK)
      {
        // An empty choice is reported and leaves the mapping unchanged.
        if (FDialog.GewählteFunktion.Equals(""))
        {
          FenvitoEvents.Notification(Sprachtools.Translate("Es wurde keine Funktion gewählt!"));
          return;
        }
        // The old mapping is cleared first; davor and dahinter already hold its text when
        // combining.
        ZuordnungAufheben();
        if (FDialog.Berechnet)
        {
          // Computed functions are stored as the dialog text; others are parsed as Funktionen
          // names, where Enum.Parse throws for unknown ones, and wrapped in #FS# and #FE#.
          ZuordnungEdifact(davor + FDialog.GewählteFunktion + dahinter);
        }
        else
        {
          string val = FunktionsAuswahl((EdifactEnums.Funktionen)Enum.Parse(typeof(EdifactEnums.Funktionen),
                    FDialog.GewählteFunktion), FDialog.GewählterQualifierCode, FDialog.GewählterQualifier);
          ZuordnungEdifact(davor + "#FS#" + val + "#FE#" + dahinter);
        }

      }
    }
    /// <summary>
    /// eine Funktion einfügen, öffnet Dialog
    /// </summary>
    private void FunktionEinfügen()
    {
      string davor = "";
      string dahinter = "";
      bool zAbgebrochen = false;
        
      // With an existing mapping, KombinationDialog decides: Dahinter keeps the old text in front,
      // Davor keeps it after, neither replaces it, and cancel stops. Old "#PS#12#PE#" with
      // Dahinter and a new call F() gives "#PS#12#PE##FS#F()#FE#".
      if (!this.tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text.Equals(""))
      {
        KombinationDialog KDialog = new KombinationDialog();
        KDialog.ShowDialog();

        if (KDialog.DialogResult == DialogResult.OK)
        {
          if (KDialog.Dahinter)
            davor = this.tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text;
          else if (KDialog.Davor)
            dahinter = this.tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text;
        }
        else
          zAbgebrochen = true;
      }
      if (!zAbgebrochen)
      {
        NeueFunktionEinfügen(davor, dahinter);
      }
    }
    /// <summary>
    /// fügt ein Nachrichtenprofil ein, öffnet Dialog
    /// </summary>
    private void NachrichtEinfügen()
    {
        Dialoge.EdifactProfilDialog ed = new EDIFACT.Dialoge.EdifactProfilDialog(this.user, EdifactEnums.ProfilTypen.message);
      ed.MdiParent = this.MdiParent;
      if (ed.ShowDialog() == DialogResult.OK)
      {
        string[] nachrichtenTitel = EdifactParser.GetNachrichtenInfo(dbConn, ed.ProfilID.ToString());
        // The description joins type, ":" and version plus release, such as "ORDERS:D96A"; the
        // Zuordnung cell gets the chosen profile ID, as insert mode in populateTreeview stores it.
        this.tlvEdifactStruktur.FocusedItem.SubItems[colBeschreibung.Index].Text = nachrichtenTitel[0] + ":" + nachrichtenTitel[1] + nachrichtenTitel[2];
        this.tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text = ed.ProfilID.ToString();
      }

    }
    /// <summary>
    /// kopiert die Zuordnung
    /// </summary>
    private void ZuordnungKopieren()
    {
      if (!this.tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text.Equals(""))
      {
        // Passing true keeps the text on the clipboard after the application exits.
        Clipboard.SetDataObject(this.tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text, true);
      }

    }
    /// <summary>
    /// fügt die Zuordnung ein
    /// </summary>
    private void ZuordnungEinfügen()
    {

      IDataObject clip = Clipboard.GetDataObject();
      // Overwrites the mapping without asking; GetData returns null when the clipboard holds no
      // string.
      this.tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text = (string)clip.GetData(typeof(string));

    }
    /// <summary>
    /// löscht Nachricht
    /// </summary>
    private void NachrichtLöschen()
    {

      // Repeated message rows with Nr above 0 are removed whether or not they are last; the first
      // occurrence is only emptied, and only when it is the last of its run.
      if (NummerElement(tlvEdifactStruktur.FocusedItem) > 0)
      {
        ElementLöschen(tlvEdifactStruktur.FocusedItem);
      }
      else if (LetztesElement(tlvEdifactStruktur.FocusedItem))
      {

        (this.tlvEdifactStruktur as WindowsControlLibrary.FenvitoListView).Protected = false;

        this.tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text = Sprachtools.Translate("");
        this.tlvEdifactStruktur.FocusedItem.SubItems[colBeschreibung.Index].Text = Sprachtools.Translate("");

        (this.tlvEdifactStruktur as WindowsControlLibrary.FenvitoListView).Protected = true;

      }
      else
        FenvitoEvents.Notification(Sprachtools.Translate("Es kann muss immer das letzte Element eines Typs gelöscht werden!"));
      UpdateButtons();
    }
    /// <summary>
    /// ordnet ein Element des Soll-Satzes zu, mappt es 
    /// </summary>
    private void ElementZuordnen()
    {
      string davor = "";
      string dahinter = "";
      bool zAbgebrochen = false;

      // Same combination rule as FunktionEinfügen: the old mapping can be kept in front of or
      // behind the new one.
      if (!this.tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text.Equals(""))
      {
        KombinationDialog KDialog = new KombinationDialog();
        KDialog.ShowDialog();

        if (KDialog.DialogResult == DialogResult.OK)
        {
          if (KDialog.Dahinter)
            davor = this.tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text;
          else if (KDialog.Davor)
            dahinter = this.tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text;
        }
        else
          zAbgebrochen = true;
      }
      if (!zAbgebrochen)
      {
        string val = "";
        // The source ID comes from the left tree's ZuordnungsID column. As a plain mapping it
        // becomes #PS#id#PE#; with Positionsliste it becomes #LS##PS#id#PE##LE# without a #FS#
        // wrapper; computed functions give the dialog text alone. If the function dialog is
        // cancelled, val stays empty and only the kept old text is written back.
        if (MessageBox.Show(Sprachtools.Translate("Soll die Zuordnung Argument einer Funktion sein?"),
          Sprachtools.Translate("Funktionsargument?"), MessageBoxButtons.YesNo) == DialogResult.Yes)
        {
          FunktionDialog FDialog = new FunktionDialog(msgVersion + msgRelease,
            tvDatenstruktur.FocusedItem.SubItems[colStrukturID.Index].Text);
          if (FDialog.ShowDialog() == DialogResult.OK)
          {
            if (FDialog.Berechnet)
              val = FDialog.GewählteFunktion;
            else if (FDialog.GewählteFunktion.Equals(EdifactEnums.Funktionen.Positionsliste.ToString()))
              val = FunktionsAuswahl((EdifactEnums.Funktionen)Enum.Parse(typeof(EdifactEnums.Funktionen),
              FDialog.GewählteFunktion), "#PS#" + tvDatenstruktur.FocusedItem.SubItems[colStrukturID.Index].Text + "#PE#", FDialog.GewählterQualifierCode, FDialog.GewählterQualifier);
            else
              val = "#FS#" + FunktionsAuswahl((EdifactEnums.Funktionen)Enum.Parse(typeof(EdifactEnums.Funktionen),
                   FDialog.GewählteFunktion), "#PS#" + tvDatenstruktur.FocusedItem.SubItems[colStrukturID.Index].Text + "#PE#", FDialog.GewählterQualifierCode, FDialog.GewählterQualifier) + "#FE#";
          }
        }
        else
          val = "#PS#" + tvDatenstruktur.FocusedItem.SubItems[colStrukturID.Index].Text + "#PE#";

        ZuordnungAufheben();
        ZuordnungEdifact(davor + val + dahinter);
      }
      bearbeitet = true;
      UpdateButtons();
    }
    /// <summary>
    /// Mapping needs a focused leaf row in both trees.
    /// </summary>
    private bool ZuordnungMöglich()
    {
      if (tvDatenstruktur.FocusedItem == null)
        return false;

      if (tvDatenstruktur.FocusedItem.Items.Count > 0)
        return false;

      if (tlvEdifactStruktur.FocusedItem == null)
        return false;

      if (tlvEdifactStruktur.FocusedItem.Items.Count > 0)
        return false;

      return true;
    }
    private bool ZuordnungExistiert()
    {
      if (tlvEdifactStruktur.FocusedItem != null)
        if (!tlvEdifactStruktur.FocusedItem.SubItems[colZuordnung.Index].Text.Equals(""))
          return true;
      return false;
    }

    /// <summary>
    /// Finds the next row in the left tree whose text contains objekt, ignoring case. top first
    /// selects the first row, and "*" skips the search, which the No answer at the end uses to
    /// return to the top.
    /// </summary>
    private void ObjektSuche(string objekt, bool top)
    {

      if (top)
      {
        tvDatenstruktur.Items[0].EnsureVisible();
        (tvDatenstruktur as FenvitoListView).TopItem.Selected = true;
        (tvDatenstruktur as FenvitoListView).TopItem.Focused = true;
      }

      if (!objekt.Equals("*"))
      {
        tvDatenstruktur.Select();
        tvDatenstruktur.ExpandAll();

        // SelectNextItem moves before the test, so the row selected by top is never compared
        // itself.
        while ((tvDatenstruktur as FenvitoListView).SelectNextItem())
        {
          if (tvDatenstruktur.FocusedItem.Text.ToLower().IndexOf(objekt.ToLower()) != -1)
          {
            tvDatenstruktur.FocusedItem.Selected = true;
            return;
          }
        }

        if (MessageBox.Show(Sprachtools.Translate("Das Ende der Liste wurde erreicht.\nDie Suche am Listenanfang fortsetzen?"),
  Sprachtools.Translate("Listenende"), MessageBoxButtons.YesNo) == DialogResult.Yes)
        {
          // Yes restarts from the first row and asks again if the term still isn't found.
          ObjektSuche(objekt, true);
        }
        else
        {
          ObjektSuche("*", true);
        }
      }
    }
    #endregion






  
	}
}
